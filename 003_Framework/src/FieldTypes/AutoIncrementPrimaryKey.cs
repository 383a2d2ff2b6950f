using System;

namespace Framework.FieldTypes
{
	/// <summary>
	/// Summary description for AutoIncrementPrimaryKey.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	public class AutoIncrementPrimaryKey : Attribute
	{
		/// <summary>
		/// Defaults to true so the parameterless constructor marks the key as auto incremented
		/// without setting anything.
		/// </summary>
		private bool bAutoIncrementInTable = true;

		/// <summary>
		/// Indicates the primary key is auto incremental,true = incremental,false = not incremental
		/// </summary>
		/// <param name="_autoincrementInTable"></param>
		public AutoIncrementPrimaryKey(bool _autoincrementInTable)
		{
			bAutoIncrementInTable = _autoincrementInTable;
		}

		/// <summary>
		/// Assumes that the primary key is auto incremental, true = incremental
		/// </summary>
		public AutoIncrementPrimaryKey()
		{
			
		}

		/// <summary>
		/// Read-only after construction; the value is fixed by whichever constructor the attribute
		/// was declared with.
		/// </summary>
		public bool AutoIncrement
		{
			get { return bAutoIncrementInTable; }
		}
	}
}
