using System;

namespace Framework.FieldTypes
{
	/// <summary>
	/// Summary description for CustomPropertyInfo.
	/// </summary>
	[AttributeUsage (AttributeTargets.Field, AllowMultiple=false)]
	public class CustomPropertyInfo: Attribute
	{
		/// <summary>
		/// AllowMultiple is false, so a field maps to at most one custom field id and data table.
		/// </summary>
		private int iID;
		private string dataTbName;
		/// <summary>
		/// Neither argument is checked; a null or empty table name is stored as given.
		/// </summary>
		public CustomPropertyInfo(int IDCustomField,string dataTableName)
		{
			iID=IDCustomField;
			dataTbName=dataTableName;
		}
		/// <summary>
		/// Represent the current ID for the custom field
		/// </summary>
		public int ID
		{
			get
			{
				return iID;
			}
		}
		/// <summary>
		/// Represent the name of the related table in database
		/// </summary>
		public string DataTableName
		{
			get
			{
				return dataTbName;
			}
		}
	}
}
