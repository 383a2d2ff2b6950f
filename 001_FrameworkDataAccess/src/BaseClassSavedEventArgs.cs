namespace Framework.DataAccess
{
	using System;
	using System.Runtime.CompilerServices;
	using Framework.Common;
	using ObroVik.Dal.Xdo;

	/// <summary>
	/// The EventArgs class that is raised after a DataContainer object has been saved
	/// </summary>
	public class BaseClassSavedEventArgs : System.EventArgs
	{
		#region Member Variables
		/// <summary>
		/// Stays null when the default constructor is used, so listeners must allow for a null
		/// Source.
		/// </summary>
		private DataContainer _BaseClass = null;

		/// <summary>
		/// Null unless the two-argument constructor supplied output values, so OutputParams can be
		/// null.
		/// </summary>
		private object[] outputParams = null;
		#endregion

		#region Constructors
		/// <summary>
		/// default constructor
		/// </summary>
		public BaseClassSavedEventArgs()
		{
			// do nothing
		}


		/// <summary>
		/// Constructor that sets the DataContainer parameter
		/// </summary>
		/// <param name="objSource"></param>
		public BaseClassSavedEventArgs(DataContainer objSource)
		{
			_BaseClass = objSource;
		}


		/// <summary>
		/// Constructor that sets DataContainer and output values
		/// </summary>
		/// <param name="objSource"></param>
		/// <param name="_outputParams"></param>
		public BaseClassSavedEventArgs( DataContainer objSource, object[] _outputParams )
		{
			_BaseClass = objSource;
			outputParams = _outputParams;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// DataContainer property
		/// </summary>
		public DataContainer Source
		{
			get	{ return _BaseClass; }
		}


		/// <summary>
		/// Output parameters from stored procedure
		/// </summary>
		public object[] OutputParams
		{
			// The array is returned as stored, not copied, so changes a listener makes to its
			// elements are visible to other listeners of the same event.
			get { return outputParams; }
		}
		#endregion

	}
}
