/*
 * Maps one CustomFieldsTableColumn row onto fields for its key, owning table, column name, type id
 * and type-id column name, and runs stored procedures to insert, update, delete and load it. Every
 * command opens its own connection and closes it in a finally block, and takes its parameter
 * values from the fields, so set the properties before calling. Add returns the generated PKColumn
 * through an output parameter; Read loads by key and ReadByFKTable by owning table, both copying
 * the first row found into the fields. The last method returns every column of a table as a
 * DataTable instead of loading fields.
 */
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
namespace DACBuilder.CustomFields
{ 
	///<sumary>
	/// Title: CustomFieldsTableColumn DAC for dealing with table CustomFieldsTableColumn
	/// Description: Data Access Class for the table 'CustomFieldsTableColumn'
	///</sumary>
	public class DACCustomFieldsTableColumn
	{
		/// <summary>
		/// Row last loaded by Read or ReadByFKTable; null until one of them finds a match.
		/// </summary>
		System.Data.DataRow xCustomFieldsTableColumnRow;
		SqlConnection cnn;
		string cnnString = ConfigurationSettings.AppSettings["ConnectionString"];
		/// <summary>
		/// -1 and empty strings mark values not yet set or loaded and are sent as they are.
		/// </summary>
		int xPKColumn = -1;
		int xFKTable = -1;
		string xColumnName = string.Empty;
		int xTypeId = -1;
		string xTypeIdColumnName = string.Empty;

		public DACCustomFieldsTableColumn()
		{
		}

		public int PKColumn
		{
			get { return xPKColumn; } 
			set { xPKColumn = value; } 
		}

		public int FKTable
		{
			get { return xFKTable; } 
			set { xFKTable = value; } 
		}

		public string ColumnName
		{
			get { return xColumnName; } 
			set { xColumnName = value; } 
		}

		public int TypeId
		{
			get { return xTypeId; } 
			set { xTypeId = value; } 
		}

		public string TypeIdColumnName
		{
			get { return xTypeIdColumnName; } 
			set { xTypeIdColumnName = value; } 
		}

		public System.Data.DataRow CustomFieldsTableColumnRow
		{
			get { return xCustomFieldsTableColumnRow; } 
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
				SqlCommand cmd = new SqlCommand("Customfieldstablecolumn_INSERT", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				// Output-only key; the procedure fills it and Add copies it into PKColumn.
				param = new SqlParameter("@PKColumn", System.Data.SqlDbType.Int);
				param.Direction = ParameterDirection.Output;
				cmd.Parameters.Add(param);
				// Inputs use valueParam so param keeps referring to @PKColumn for the read after
				// ExecuteNonQuery.
				SqlParameter valueParam = new SqlParameter("@FKTable", System.Data.SqlDbType.Int); 
				valueParam.Value = xFKTable;
				cmd.Parameters.Add(valueParam);
				valueParam = new SqlParameter("@ColumnName", System.Data.SqlDbType.NVarChar, 50); 
				valueParam.Value = xColumnName;
				cmd.Parameters.Add(valueParam);
				valueParam = new SqlParameter("@TypeId", System.Data.SqlDbType.Int); 
				valueParam.Value = xTypeId;
				cmd.Parameters.Add(valueParam);
				valueParam = new SqlParameter("@TypeIdColumnName", System.Data.SqlDbType.NVarChar, 50); 
				valueParam.Value = xTypeIdColumnName;
				cmd.Parameters.Add(valueParam);
				int result = cmd.ExecuteNonQuery();
				// The output value is only set once the command has run, so this read must follow
				// ExecuteNonQuery.
				xPKColumn = (int)param.Value;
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
				SqlCommand cmd = new SqlCommand("CustomFieldsTableColumn_UPDATE", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@PKColumn", System.Data.SqlDbType.Int); 
				// The row is chosen by PKColumn; all other fields overwrite the stored columns.
				param.Value = xPKColumn;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@FKTable", System.Data.SqlDbType.Int); 
				param.Value = xFKTable;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@ColumnName", System.Data.SqlDbType.NVarChar, 50); 
				param.Value = xColumnName;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@TypeId", System.Data.SqlDbType.Int); 
				param.Value = xTypeId;
				cmd.Parameters.Add(param);
				param = new SqlParameter("@TypeIdColumnName", System.Data.SqlDbType.NVarChar, 50); 
				param.Value = xTypeIdColumnName;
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
				SqlCommand cmd = new SqlCommand("CustomFieldsTableColumn_DELETE", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				// Only PKColumn is sent; the object's fields and cached row keep their values.
				SqlParameter param = new SqlParameter("@PKColumn", System.Data.SqlDbType.Int); 
				param.Value = xPKColumn;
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
				SqlCommand cmd = new SqlCommand("CustomFieldsTableColumn_SELECT", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@PKColumn", System.Data.SqlDbType.Int); 
				param.Value = xPKColumn;
				cmd.Parameters.Add(param);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				DataTable dt = new DataTable("CustomFieldsTableColumn");
				da.Fill(dt);
				// No match leaves every field and the cached row as they were and returns false.
				if( dt.Rows.Count > 0 ) 
				{
					System.Data.DataRow dr = dt.Rows[0];
					this.xCustomFieldsTableColumnRow = dr;
					xPKColumn = (int)dr["PKColumn"];
					xFKTable = (int)dr["FKTable"];
					xColumnName = dr["ColumnName"].ToString();
					// TypeId is cast directly, so the column must hold an int.
					xTypeId = (int)dr["TypeId"];
					xTypeIdColumnName = dr["TypeIdColumnName"].ToString();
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
		public bool ReadByFKTable()
		{
			OpenConnection();
			try
			{
				// A table can own several columns, but only the first row returned is loaded; use
				// the last method for all of them.
				SqlCommand cmd = new SqlCommand("CustomFieldsTableColumn_SELECT_ByFKTable", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@FKTable", System.Data.SqlDbType.Int); 
				param.Value = xFKTable;
				cmd.Parameters.Add(param);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				DataTable dt = new DataTable("CustomFieldsTableColumn");
				da.Fill(dt);
				if( dt.Rows.Count > 0 ) 
				{
					System.Data.DataRow dr = dt.Rows[0];
					this.xCustomFieldsTableColumnRow = dr;
					// PKColumn is overwritten, so later Edit or Delete act on this first column.
					xPKColumn = (int)dr["PKColumn"];
					xFKTable = (int)dr["FKTable"];
					xColumnName = dr["ColumnName"].ToString();
					xTypeId = (int)dr["TypeId"];
					xTypeIdColumnName = dr["TypeIdColumnName"].ToString();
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
		/// LLBLGen generated method to read all rows related with CustomFieldsTableColumn objects from the CustomFieldsTableColumn table by they're PKColumn, FKTable foreign key(Foreign key constraint 'CustomFi_referen_CustomF3')
		///</summary>
		public DataTable ReadCustomFieldsTableCustomFieldsTableColumn()
		{
			OpenConnection();
			try
			{
				// Returns all columns whose FKTable equals the field, as an empty table when none
				// match; the object's fields are not changed.
				SqlCommand cmd = new SqlCommand("CustomFieldsTableColumn_CustomFieldsTable_S", cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				SqlParameter param;
				param = new SqlParameter("@FKTable", System.Data.SqlDbType.Int); 
				param.Value = xFKTable;
				cmd.Parameters.Add(param);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				DataTable dt = new DataTable("CustomFieldsTable_CustomFieldsTableColumn");
				da.Fill(dt);
				return dt;
			}
			finally
			{
				CloseConnection();
			}
		}
	} // End of Class CustomFieldsTableColumn
}
