using System;

namespace Framework.FieldTypes
{
    /// <summary>
	/// Summary description for PrimaryKeyAttribute.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	public class  PrimaryKeyAttribute: Attribute
	{
		private string _strPrimaryKey;
		/// <summary>
		/// Defaults to true, so the one-argument constructor treats the key as auto incremented.
		/// </summary>
		private bool bIsAutoIncremented=true;

		public PrimaryKeyAttribute(string strPrimaryKey)
		{
			// An empty key name is rejected, but null is accepted.
			if(strPrimaryKey != string.Empty)
			{
				_strPrimaryKey = strPrimaryKey;
			}
			else
			{
				throw new PrimaryKeyUnspecifiedException();
			}
		}

		public PrimaryKeyAttribute(string strPrimaryKey,bool isAutoIncrementedInDB)
		{
			if(strPrimaryKey != string.Empty)
			{
				_strPrimaryKey = strPrimaryKey;
			}
			else
			{
				throw new PrimaryKeyUnspecifiedException();
			}
			bIsAutoIncremented=isAutoIncrementedInDB;
		}

        /// <summary>
		/// Summary description for PrimaryKeyAttribute.
		/// </summary>
		/// <returns>Returns primary key as string</returns>
		public override string ToString()
		{
			return _strPrimaryKey;
		}

		/// <summary>
		/// Set and get PrimaryKey attribute
		/// </summary>
		public string PrimaryKey
		{
			get
			{
				return _strPrimaryKey;
			}
			// The setter bypasses the empty check done in the constructors.
			set
			{
				_strPrimaryKey = value;
			}
		}

		public bool IsAutoIncrement
		{
			get
			{
				return bIsAutoIncremented;
			}
		}
	}
}
