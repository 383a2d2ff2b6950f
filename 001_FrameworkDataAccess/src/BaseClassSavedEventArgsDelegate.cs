namespace Framework.DataAccess
{
  using System;

	/// <summary>
	/// Delegate declaration
	/// </summary>
	public delegate void BaseClassSaved(object sender, BaseClassSavedEventArgs e);
}
