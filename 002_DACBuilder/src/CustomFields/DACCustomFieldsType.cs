/*
 * Maps one CustomFieldsType row onto the PKType and TypeName fields and runs stored procedures to
 * insert, update, delete and load it. Each method opens a connection from the connection string,
 * runs one procedure and closes the connection in a finally block. Unlike an insert that returns a
 * generated key, Add sends PKType as an input, so the caller chooses the key before adding. Read
 * copies the found row into the fields and caches it in CustomfieldstypeRow.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
namespace DACBuilder.CustomFields
{ 
	///<sumary>
	/// Title: CustomFieldsType DAC for dealing with table CustomFieldsType
	/// Description: Data Access Class for the table 'CustomFieldsType'
	///</sumary>
	public class DACCustomFieldsType
	{
		/// <summary>
		/// Set only when Read finds a row; otherwise null.
		/// </summary>
		System.Data.DataRow xCustomfieldstypeRow;
		SqlConnection cnn;
		string cnnString = ConfigurationSettings.AppSettings["ConnectionString"];
		int xPKType = -1;
		string xTypeName = string.Empty;

		public DACCustomFieldsType()
		{
		}

		public int PKType
		{
			get { return xPKType; } 
			set { xPKType = value; } 
		}

		public string TypeName
		{
			get { return xTypeName; } 
			set { xTypeName = value; } 
		}

		public System.Data.DataRow CustomfieldstypeRow
		{
			get { return xCustomfieldstypeRow; } 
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
				SqlCommand cmd = new SqlCommand("Customfieldstype_INSERT", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				// The key is an input here, so PKType must be set before Add; left at its default,
				// -1 is sent.
				param = new SqlParameter("@PKType", System.Data.SqlDbType.Int); 
				param.Value = xPKType;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@TypeName", System.Data.SqlDbType.NVarChar, 50); 
				param.Value = xTypeName;
				cmd.Parameters.Add(param);
				// True means at least one row was written; a procedure that suppresses row counts
				// makes ExecuteNonQuery return -1 and Add report false.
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
				SqlCommand cmd = new SqlCommand("Customfieldstype_UPDATE", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@PKType", System.Data.SqlDbType.Int); 
				// Identifies the row to change; TypeName is the only column updated.
				param.Value = xPKType;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@TypeName", System.Data.SqlDbType.NVarChar, 50); 
				param.Value = xTypeName;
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
				SqlCommand cmd = new SqlCommand("Customfieldstype_DELETE", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				// Only PKType is sent; the fields keep their values after the delete.
				SqlParameter param = new SqlParameter("@PKType", System.Data.SqlDbType.Int); 
				param.Value = xPKType;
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
				SqlCommand cmd = new SqlCommand("Customfieldstype_SELECT", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@PKType", System.Data.SqlDbType.Int); 
				param.Value = xPKType;
				cmd.Parameters.Add(param);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				DataTable dt = new DataTable("Customfieldstype");
				da.Fill(dt);
				// No match leaves the fields and cached row unchanged and returns false.
				if( dt.Rows.Count > 0 ) 
				{
					System.Data.DataRow dr = dt.Rows[0];
					this.xCustomfieldstypeRow = dr;
					xPKType = (int)dr["PKType"];
					// ToString turns a DBNull TypeName into an empty string.
					xTypeName = dr["TypeName"].ToString();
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
	} // End of Class CustomFieldsType
}
