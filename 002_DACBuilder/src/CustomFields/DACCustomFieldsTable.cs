/*
 * Maps one CustomFieldsTable row onto the PKTable and TableName fields and runs stored procedures
 * to insert, update, delete and load it, each over a connection opened per call and closed in a
 * finally block. Add reads the new key from an output parameter into PKTable, so a later Edit,
 * Delete or Read on the same object targets the inserted row. Rows can be loaded by key with Read
 * or by name with ReadByTableName, and both copy the first row returned into the fields.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
namespace DACBuilder.CustomFields
{ 
	///<sumary>
	/// Title: CustomFieldsTable DAC for dealing with table CustomFieldsTable
	/// Description: Data Access Class for the table 'CustomFieldsTable'
	///</sumary>
	public class DACCustomFieldsTable
	{
		/// <summary>
		/// Set by Read or ReadByTableName when a row is found; otherwise null.
		/// </summary>
		System.Data.DataRow xCustomFieldsTableRow;
		SqlConnection cnn;
		string cnnString = ConfigurationSettings.AppSettings["ConnectionString"];
		int xPKTable = -1;
		string xTableName = string.Empty;

		public DACCustomFieldsTable()
		{
		}

		public int PKTable
		{
			get { return xPKTable; } 
			set { xPKTable = value; } 
		}

		public string TableName
		{
			get { return xTableName; } 
			set { xTableName = value; } 
		}

		public System.Data.DataRow CustomFieldsTableRow
		{
			get { return xCustomFieldsTableRow; } 
		}

		///<summary> 
		/// Opens the connection. 
		///</summary>
		void OpenConnection()
		{
			cnn = new SqlConnection(cnnString);
			cnn.Open();
		}

		///<summary> 
		/// Closes the connection. 
		///</summary>
		void CloseConnection()
		{
			cnn.Close();
		}

		/// <summary>
		/// Changing this affects only later calls, since each command opens a fresh connection from
		/// it.
		/// </summary>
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
			OpenConnection();
			try
			{
				SqlCommand cmd = new SqlCommand("Customfieldstable_INSERT", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				// The key is output-only, so nothing is sent for it and the procedure supplies the
				// value.
				param = new SqlParameter("@PKTable", System.Data.SqlDbType.Int);
				param.Direction = ParameterDirection.Output;
				cmd.Parameters.Add(param);
				// A separate variable keeps param pointing at the output parameter so its value
				// can be read after execution.
				SqlParameter nameParam = new SqlParameter("@TableName", System.Data.SqlDbType.NVarChar, 50); 
				nameParam.Value = xTableName;
				cmd.Parameters.Add(nameParam);
				int result = cmd.ExecuteNonQuery();
				// A NULL output would make this cast throw.
				xPKTable = (int)param.Value;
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
				SqlCommand cmd = new SqlCommand("CustomFieldsTable_UPDATE", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@PKTable", System.Data.SqlDbType.Int); 
				// Edit relies on PKTable, from Add, Read or ReadByTableName, to find the row;
				// TableName is the only column changed.
				param.Value = xPKTable;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@TableName", System.Data.SqlDbType.NVarChar, 50); 
				param.Value = xTableName;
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
				SqlCommand cmd = new SqlCommand("CustomFieldsTable_DELETE", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param = new SqlParameter("@PKTable", System.Data.SqlDbType.Int); 
				param.Value = xPKTable;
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
				SqlCommand cmd = new SqlCommand("CustomFieldsTable_SELECT", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@PKTable", System.Data.SqlDbType.Int); 
				param.Value = xPKTable;
				cmd.Parameters.Add(param);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				DataTable dt = new DataTable("CustomFieldsTable");
				da.Fill(dt);
				// No row leaves PKTable, TableName and the cached row unchanged and returns false.
				if( dt.Rows.Count > 0 ) 
				{
					System.Data.DataRow dr = dt.Rows[0];
					this.xCustomFieldsTableRow = dr;
					xPKTable = (int)dr["PKTable"];
					xTableName = dr["TableName"].ToString();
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
		/// Performs the actual 'Load' method 
		///</summary>
		public bool ReadByTableName()
		{
			OpenConnection();
			try
			{
				// Looks up by the TableName field; if several rows share the name, only the first
				// returned is kept.
				SqlCommand cmd = new SqlCommand("CustomFieldsTable_SELECT_ByName", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				// Declared with size 255 here, while Add and Edit declare 50.
				param = new SqlParameter("@TableName", System.Data.SqlDbType.NVarChar, 255); 
				param.Value = xTableName;
				cmd.Parameters.Add(param);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				DataTable dt = new DataTable("CustomFieldsTable");
				da.Fill(dt);
				if( dt.Rows.Count > 0 ) 
				{
					System.Data.DataRow dr = dt.Rows[0];
					this.xCustomFieldsTableRow = dr;
					// Loading by name also sets PKTable, so Edit and Delete afterwards work by
					// key.
					xPKTable = (int)dr["PKTable"];
					xTableName = dr["TableName"].ToString();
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
	} // End of Class CustomFieldsTable
}
