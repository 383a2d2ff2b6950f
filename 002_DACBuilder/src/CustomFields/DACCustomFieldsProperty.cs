/*
 * Maps one row of the CustomFieldsProperty table onto private fields and runs stored procedures
 * against SQL Server to insert, update, delete and load that row, plus three lookups that return
 * every row sharing one foreign key. Callers set the properties first, because every command takes
 * its parameter values from the fields, and Read copies a found row back into them. Each command
 * method opens a new connection, runs one procedure and closes the connection in its finally
 * block. Key fields use -1 as the unset value; on insert and update FKPropertyList turns -1 into a
 * database NULL, and Read turns a NULL back into -1.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
namespace DACBuilder.CustomFields
{ 
	///<sumary>
	/// Title: CustomFieldsProperty DAC for dealing with table CustomFieldsProperty
	/// Description: Data Access Class for the table 'CustomFieldsProperty'
	///</sumary>
	public class DACCustomFieldsProperty
	{
		/// <summary>
		/// Row last loaded by Read and exposed through CustomFieldsPropertyRow; it stays null until
		/// a Read finds a match.
		/// </summary>
		System.Data.DataRow xCustomFieldsPropertyRow;
		SqlConnection cnn;
		/// <summary>
		/// Read from the ConnectionString app setting when the object is built; OpenConnection
		/// reads this field on every call, so a value set through ConnectionString applies to every
		/// later command.
		/// </summary>
		string cnnString = ConfigurationSettings.AppSettings["ConnectionString"];
		/// <summary>
		/// -1 marks a key that has not been set or loaded; Add, Edit, Read and Delete pass it as
		/// -1.
		/// </summary>
		int xPKProperty = -1;
		int xFKPropertyType = -1;
		int xFKColumn = -1;
		string xDefaultValue = string.Empty;
		string xPropertyName = string.Empty;
		int xFKPropertyList = -1;

		public DACCustomFieldsProperty()
		{
		}

		public int PKProperty
		{
			get { return xPKProperty; } 
			set { xPKProperty = value; } 
		}

		public int FKPropertyType
		{
			get { return xFKPropertyType; } 
			set { xFKPropertyType = value; } 
		}

		public int FKColumn
		{
			get { return xFKColumn; } 
			set { xFKColumn = value; } 
		}

		public string DefaultValue
		{
			get { return xDefaultValue; } 
			set { xDefaultValue = value; } 
		}

		public string PropertyName
		{
			get { return xPropertyName; } 
			set { xPropertyName = value; } 
		}

		public int FKPropertyList
		{
			get { return xFKPropertyList; } 
			set { xFKPropertyList = value; } 
		}

		public System.Data.DataRow CustomFieldsPropertyRow
		{
			get { return xCustomFieldsPropertyRow; } 
		}

		///<summary> 
		/// Opens the connection. 
		///</summary>
		void OpenConnection()
		{
			// Each call replaces the connection held in cnn, so at most one connection per object
			// is tracked at a time.
			cnn = new SqlConnection(cnnString);
			cnn.Open();
		}

		///<summary> 
		/// Closes the connection. 
		///</summary>
		void CloseConnection()
		{
			// Each method calls this in a finally block, so the connection opened by OpenConnection
			// is closed when the command throws too.
			cnn.Close();
		}

		public string ConnectionString
		{
			get { return cnnString; } 
			set { cnnString = value; } 
		}
 
		///<summary> 
		/// Performs the actual 'Add' method 
		///</summary>
		public bool Add()
		{
			// OpenConnection runs before the try, so if opening fails no finally block runs and
			// the exception reaches the caller.
			OpenConnection();
			try
			{
				SqlCommand cmd = new SqlCommand("CustomFieldsProperty_INSERT", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@FKPropertyType", System.Data.SqlDbType.Int); 
				param.Value = xFKPropertyType;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@FKColumn", System.Data.SqlDbType.Int); 
				param.Value = xFKColumn;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@DefaultValue", System.Data.SqlDbType.NVarChar, 1000); 
				param.Value = xDefaultValue;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@PropertyName", System.Data.SqlDbType.NVarChar, 100); 
				param.Value = xPropertyName;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@FKPropertyList", System.Data.SqlDbType.Int); 
				// -1 maps to DBNull so the row is stored with no list; for example, leaving
				// FKPropertyList at -1 writes NULL, while a value of 7 writes 7.
				if (xFKPropertyList == -1) param.Value = System.DBNull.Value; else 			param.Value = xFKPropertyList;
				cmd.Parameters.Add(param);
				// ExecuteNonQuery returns the count of affected rows, so true means at least one
				// row was written; a procedure that suppresses row counts yields -1 and Add
				// reports false. PKProperty is not read back and keeps its prior value.
				int result = cmd.ExecuteNonQuery();
				return (result > 0);
			}
			finally
			{
				CloseConnection();
			}
		}

		///<summary> 
		/// Performs the actual 'Edit' method 
		///</summary>
		public bool Edit()
		{
			OpenConnection();
			try
			{
				// The row is chosen by PKProperty, so set it or call Read first; every other field
				// overwrites the stored columns, including defaults left at -1 or empty.
				SqlCommand cmd = new SqlCommand("CustomFieldsProperty_UPDATE", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@PKProperty", System.Data.SqlDbType.Int); 
				param.Value = xPKProperty;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@FKPropertyType", System.Data.SqlDbType.Int); 
				param.Value = xFKPropertyType;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@FKColumn", System.Data.SqlDbType.Int); 
				param.Value = xFKColumn;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@DefaultValue", System.Data.SqlDbType.NVarChar, 1000); 
				param.Value = xDefaultValue;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@PropertyName", System.Data.SqlDbType.NVarChar, 100); 
				param.Value = xPropertyName;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@FKPropertyList", System.Data.SqlDbType.Int); 
				if (xFKPropertyList == -1) param.Value = System.DBNull.Value; else 			param.Value = xFKPropertyList;
				cmd.Parameters.Add(param);
				int result = cmd.ExecuteNonQuery();
				return (result > 0);
			}
			finally
			{
				CloseConnection();
			}
		}

		///<summary> 
		/// Performs the actual 'Delete' method 
		///</summary>
		public bool Delete()
		{
			OpenConnection();
			try
			{
				// Only PKProperty is sent; the object's fields and the cached row keep their
				// values after the delete.
				SqlCommand cmd = new SqlCommand("CustomFieldsProperty_DELETE", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param = new SqlParameter("@PKProperty", System.Data.SqlDbType.Int); 
				param.Value = xPKProperty;
				cmd.Parameters.Add(param);
				int result = cmd.ExecuteNonQuery();
				return (result > 0);
			}
			finally
			{
				CloseConnection();
			}
		}

		///<summary> 
		/// Performs the actual 'Load' method 
		///</summary>
		public bool Read()
		{
			OpenConnection();
			try
			{
				SqlCommand cmd = new SqlCommand("CustomFieldsProperty_SELECT", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@PKProperty", System.Data.SqlDbType.Int); 
				param.Value = xPKProperty;
				cmd.Parameters.Add(param);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				DataTable dt = new DataTable("CustomFieldsProperty");
				// Fill runs on the connection already opened here, and CloseConnection still
				// closes it afterwards.
				da.Fill(dt);
				// With no match the fields and the cached row keep their previous values and the
				// method returns false.
				if( dt.Rows.Count > 0 ) 
				{
					System.Data.DataRow dr = dt.Rows[0];
					this.xCustomFieldsPropertyRow = dr;
					// Only FKPropertyList is checked for DBNull; the other int columns are cast
					// directly.
					xPKProperty = (int)dr["PKProperty"];
					xFKPropertyType = (int)dr["FKPropertyType"];
					xFKColumn = (int)dr["FKColumn"];
					// ToString turns a DBNull into an empty string, so a NULL DefaultValue loads
					// as empty.
					xDefaultValue = dr["DefaultValue"].ToString();
					xPropertyName = dr["PropertyName"].ToString();
					xFKPropertyList = dr["FKPropertyList"] == System.DBNull.Value ? -1 : (int)dr["FKPropertyList"];
					return true;
				}
				else 
				{
					return false;
				}
			}
			finally
			{
				CloseConnection();
			}
		}

		///<summary> 
		/// LLBLGen generated method to read all rows related with CustomFieldsProperty objects from the CustomFieldsProperty table by they're PKProperty, FKPropertyType foreign key(Foreign key constraint 'CustomFi_referen_CustomF1')
		///</summary>
		public DataTable ReadCustomFieldsTypeCustomFieldsProperty()
		{
			OpenConnection();
			try
			{
				// Returns all rows whose FKPropertyType equals the field, as an empty table when
				// none match.
				SqlCommand cmd = new SqlCommand("CustomFieldsProperty_CustomFieldsType_S", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@FKPropertyType", System.Data.SqlDbType.Int); 
				param.Value = xFKPropertyType;
				cmd.Parameters.Add(param);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				DataTable dt = new DataTable("CustomFieldsType_CustomFieldsProperty");
				da.Fill(dt);
				return dt;
			}
			finally
			{
				CloseConnection();
			}
		}

		///<summary> 
		/// LLBLGen generated method to read all rows related with CustomFieldsProperty objects from the CustomFieldsProperty table by they're PKProperty, FKColumn foreign key(Foreign key constraint 'CustomFi_referen_CustomF2')
		///</summary>
		public DataTable ReadCustomFieldsTableColumnCustomFieldsProperty()
		{
			OpenConnection();
			try
			{
				// Filters on the FKColumn field; the instance's own fields and cached row are left
				// unchanged.
				SqlCommand cmd = new SqlCommand("CustomFieldsProperty_CustomFieldsTableColumn_S", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@FKColumn", System.Data.SqlDbType.Int); 
				param.Value = xFKColumn;
				cmd.Parameters.Add(param);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				DataTable dt = new DataTable("CustomFieldsTableColumn_CustomFieldsProperty");
				da.Fill(dt);
				return dt;
			}
			finally
			{
				CloseConnection();
			}
		}

		///<summary> 
		/// LLBLGen generated method to read all rows related with CustomFieldsProperty objects from the CustomFieldsProperty table by they're PKProperty, FKPropertyList foreign key(Foreign key constraint 'Reference_6')
		///</summary>
		public DataTable ReadCustomFieldsPropertyListCustomFieldsProperty()
		{
			OpenConnection();
			try
			{
				SqlCommand cmd = new SqlCommand("CustomFieldsProperty_CustomFieldsPropertyList_S", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@FKPropertyList", System.Data.SqlDbType.Int); 
				// The field is passed as is, so -1 is sent as -1 here rather than as NULL as in
				// Add and Edit.
				param.Value = xFKPropertyList;
				cmd.Parameters.Add(param);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				DataTable dt = new DataTable("CustomFieldsPropertyList_CustomFieldsProperty");
				da.Fill(dt);
				return dt;
			}
			finally
			{
				CloseConnection();
			}
		}
	} // End of Class CustomFieldsProperty
}
