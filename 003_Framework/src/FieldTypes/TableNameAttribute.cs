using System;

namespace Framework.FieldTypes
{
	/// <summary>
	/// Summary description for TableNameAttribute.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	public class  TableNameAttribute: Attribute
	{
		private string _strTableName;
		private string _Caption;
		private bool bIsGeneral=false;

		/// <summary>
		/// Constuctor that takes a string parameter as tablename
		/// </summary>
		/// <param name="strTableName">Tablename for any class</param>
		public TableNameAttribute(string strTableName)
		{
			// Only the empty string is rejected here; a null table name passes this check and is
			// stored as null.
			if(strTableName != string.Empty)
			{
				_strTableName = strTableName;
				// Caption is set to empty rather than left null, so Description never returns null
				// for this constructor.
				_Caption = string.Empty;
			}
			else
			{
				throw new TableNameEmptyException();
			}
		}

		public TableNameAttribute(string strTableName,string s_Description)
		{
			if(strTableName != string.Empty)
			{
				_strTableName = strTableName;
				_Caption = s_Description;
			}
			else
			{
				throw new TableNameEmptyException();
			}
		}

		/// <summary>
		/// The general table flag can only be set through this constructor; the other two leave it
		/// false.
		/// </summary>
		public TableNameAttribute(string strTableName,string s_Description,bool generalTable)
		{
			if(strTableName != string.Empty)
			{
				_strTableName = strTableName;
				_Caption = s_Description;
				bIsGeneral = generalTable;
			}
			else
			{
				throw new TableNameEmptyException();
			}
		}

		/// <summary>
		/// Returns table name as string for any class
		/// </summary>
		/// <returns>String</returns>
		public override string ToString()
		{
			return _strTableName;
		}

		/// <summary>
		/// Same value as ToString, so either can be used to read the table name.
		/// </summary>
		public string TableName
		{
			get
			{
				return _strTableName;
			}
		}

		public string Description
		{
			get
			{
				return _Caption;
			}
		}

		public bool GeneralTable
		{
			get
			{
				return bIsGeneral;	
			}
		}
	}
}
