using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Xml;

using MySqlConnector;

namespace Framework.DACCreator
{
	/// <summary>
	/// Reads lists of objects, structures and data from the database, in the same shapes for
	/// every DBType (Mysql and Access structures first in their own shape, which
	/// mysql_2_sql.xsl and msaccess_2_sql.xsl turn into the common one):
	///   lists:      a DataTable with a column Name.
	///   structure:  &lt;table name friendly_name base namespace abbreviation&gt; with one
	///               &lt;column column_name column_friendly_name ordinal_position data_type
	///               character_maximum_length numeric_precision numeric_scale is_nullable
	///               is_identity is_primary_key/&gt; per column.
	///               Mysql's own shape: &lt;mysql_table name&gt;&lt;COLUMNS&gt; per column with the
	///               INFORMATION_SCHEMA.COLUMNS fields as elements (COLUMN_KEY, EXTRA too).
	///               Access's own shape: &lt;msaccess_table name&gt;&lt;Columns&gt; per column with the
	///               OleDb schema fields as elements, PRIMARY_KEY true for a key column.
	///   routine:    &lt;routine name routine_type&gt; with &lt;parameter parameter_name
	///               ordinal_position data_type character_maximum_length parameter_mode/&gt;.
	///   data:       &lt;data&gt; with a &lt;row&gt; per row and an element per column that is not NULL,
	///               named as the column (XmlConvert-encoded).
	///   custom fields: &lt;table name key&gt; (key: its primary key column) with a &lt;property id name
	///               type type_name value_table/&gt; per custom property of the table (type: the
	///               CustomFieldsType value, value_table: the CustomFieldsValues table of its values),
	///               as the procedure GetTableCustomFieldsXML reads them.
	/// </summary>
	public class DBHelper
	{
		private string connectionString;
		private DBTypes dbType;

		public DBHelper(string connectionString, DBTypes dbType)
		{
			this.connectionString = connectionString;
			this.dbType = dbType;
		}

		#region lists
		public DataTable GetTables()
		{
			return this.GetObjects("TABLES", "TABLE_NAME", "TABLE_TYPE", null);
		}

		public DataTable GetBaseTables()
		{
			return this.GetObjects("TABLES", "TABLE_NAME", "TABLE_TYPE", this.dbType == DBTypes.Access ? "TABLE" : "BASE TABLE");
		}

		public DataTable GetViews()
		{
			return this.GetObjects("TABLES", "TABLE_NAME", "TABLE_TYPE", "VIEW");
		}

		public DataTable GetRoutines()
		{
			return this.GetObjects("ROUTINES", "ROUTINE_NAME", "ROUTINE_TYPE", null);
		}

		public DataTable GetStoredProcedures()
		{
			return this.GetObjects("ROUTINES", "ROUTINE_NAME", "ROUTINE_TYPE", "PROCEDURE");
		}

		public DataTable GetFunctions()
		{
			return this.GetObjects("ROUTINES", "ROUTINE_NAME", "ROUTINE_TYPE", "FUNCTION");
		}

		private DataTable GetObjects(string view, string nameColumn, string typeColumn, string type)
		{
			if (this.dbType == DBTypes.Access)
			{
				return this.GetAccessObjects(view == "TABLES" ? OleDbSchemaGuid.Tables : OleDbSchemaGuid.Procedures, view == "TABLES" ? nameColumn : "PROCEDURE_NAME", typeColumn, type);
			}
			string sql = "SELECT " + nameColumn + " AS Name FROM INFORMATION_SCHEMA." + view + " WHERE 1 = 1";
			if (this.dbType == DBTypes.Mysql)
			{
				sql += " AND " + (view == "TABLES" ? "TABLE_SCHEMA" : "ROUTINE_SCHEMA") + " = DATABASE()";
			}
			if (type != null)
			{
				sql += " AND " + typeColumn + " = @type";
			}
			return this.Query(sql + " ORDER BY " + nameColumn, "@type", type);
		}

		private DataTable GetAccessObjects(Guid schema, string nameColumn, string typeColumn, string type)
		{
			DataTable list = new DataTable();
			list.Columns.Add("Name", typeof(string));
			using (OleDbConnection connection = new OleDbConnection(this.connectionString))
			{
				connection.Open();
				DataTable objects = connection.GetOleDbSchemaTable(schema, null);
				foreach (DataRow row in objects.Select(type == null || schema != OleDbSchemaGuid.Tables ? "" : typeColumn + " = '" + type + "'", nameColumn))
				{
					list.Rows.Add(row[nameColumn]);
				}
			}
			return list;
		}
		#endregion

		#region structure
		public XmlDocument GetTableStructure(string tableName)
		{
			switch (this.dbType)
			{
				case DBTypes.Mysql:
					return this.ToXml("mysql_table", "COLUMNS", tableName, this.Query("SELECT COLUMN_NAME, ORDINAL_POSITION, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, IS_NULLABLE, COLUMN_KEY, EXTRA FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @name ORDER BY ORDINAL_POSITION", "@name", tableName));
				case DBTypes.Access:
					return this.ToXml("msaccess_table", "Columns", tableName, this.GetAccessColumns(tableName));
				default:
					DataTable columns = this.Query("SELECT COLUMN_NAME, ORDINAL_POSITION, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE, IS_NULLABLE, COLUMNPROPERTY(OBJECT_ID(TABLE_NAME), COLUMN_NAME, 'IsIdentity') AS IS_IDENTITY FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = @name ORDER BY ORDINAL_POSITION", "@name", tableName);
					DataTable keys = this.Query("SELECT k.COLUMN_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS c JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k ON k.CONSTRAINT_NAME = c.CONSTRAINT_NAME AND k.TABLE_NAME = c.TABLE_NAME WHERE c.CONSTRAINT_TYPE = 'PRIMARY KEY' AND c.TABLE_NAME = @name", "@name", tableName);
					XmlDocument doc = NewTableDocument(tableName);
					foreach (DataRow row in columns.Rows)
					{
						XmlElement column = doc.CreateElement("column");
						column.SetAttribute("column_name", row["COLUMN_NAME"].ToString());
						column.SetAttribute("column_friendly_name", row["COLUMN_NAME"].ToString());
						column.SetAttribute("ordinal_position", row["ORDINAL_POSITION"].ToString());
						column.SetAttribute("data_type", row["DATA_TYPE"].ToString());
						column.SetAttribute("character_maximum_length", row["CHARACTER_MAXIMUM_LENGTH"].ToString());
						column.SetAttribute("numeric_precision", row["NUMERIC_PRECISION"].ToString());
						column.SetAttribute("numeric_scale", row["NUMERIC_SCALE"].ToString());
						column.SetAttribute("is_nullable", row["IS_NULLABLE"].ToString());
						column.SetAttribute("is_identity", Convert.ToInt32(row["IS_IDENTITY"]) == 1 ? "YES" : "NO");
						column.SetAttribute("is_primary_key", keys.Select("COLUMN_NAME = '" + row["COLUMN_NAME"].ToString().Replace("'", "''") + "'").Length > 0 ? "YES" : "NO");
						doc.DocumentElement.AppendChild(column);
					}
					return doc;
			}
		}

		/// <summary>
		/// The table element with the defaults of the attributes the grid lets the user edit.
		/// </summary>
		private static XmlDocument NewTableDocument(string tableName)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement table = doc.CreateElement("table");
			table.SetAttribute("name", tableName);
			table.SetAttribute("friendly_name", tableName);
			table.SetAttribute("base", "DataContainer");
			table.SetAttribute("namespace", "Framework.Common");
			table.SetAttribute("abbreviation", tableName.Length > 3 ? tableName.Substring(0, 3) : tableName);
			doc.AppendChild(table);
			return doc;
		}

		private DataTable GetAccessColumns(string tableName)
		{
			using (OleDbConnection connection = new OleDbConnection(this.connectionString))
			{
				connection.Open();
				DataTable columns = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, tableName, null });
				DataTable keys = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys, new object[] { null, null, tableName });
				columns.Columns.Add("PRIMARY_KEY", typeof(bool));
				foreach (DataRow row in columns.Rows)
				{
					row["PRIMARY_KEY"] = keys.Select("COLUMN_NAME = '" + row["COLUMN_NAME"].ToString().Replace("'", "''") + "'").Length > 0;
				}
				columns.DefaultView.Sort = "ORDINAL_POSITION";
				return columns.DefaultView.ToTable();
			}
		}

		public XmlDocument GetTableDataXml(string tableName)
		{
			string quoted = this.dbType == DBTypes.Mysql ? "`" + tableName.Replace("`", "``") + "`" : "[" + tableName.Replace("]", "]]") + "]";
			return this.ToXml("data", "row", null, this.Query("SELECT * FROM " + quoted, null, null));
		}

		public XmlDocument GetRoutineParameters(string routineName)
		{
			DataTable type = this.Query("SELECT ROUTINE_TYPE FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_NAME = @name" + (this.dbType == DBTypes.Mysql ? " AND ROUTINE_SCHEMA = DATABASE()" : ""), "@name", routineName);
			DataTable parameters = this.Query("SELECT PARAMETER_NAME, ORDINAL_POSITION, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, PARAMETER_MODE FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME = @name" + (this.dbType == DBTypes.Mysql ? " AND SPECIFIC_SCHEMA = DATABASE()" : "") + " ORDER BY ORDINAL_POSITION", "@name", routineName);
			XmlDocument doc = new XmlDocument();
			XmlElement routine = doc.CreateElement("routine");
			routine.SetAttribute("name", routineName);
			routine.SetAttribute("routine_type", type.Rows.Count > 0 ? type.Rows[0][0].ToString() : string.Empty);
			doc.AppendChild(routine);
			foreach (DataRow row in parameters.Rows)
			{
				XmlElement parameter = doc.CreateElement("parameter");
				foreach (DataColumn column in parameters.Columns)
				{
					parameter.SetAttribute(column.ColumnName.ToLower(), row[column].ToString());
				}
				routine.AppendChild(parameter);
			}
			return doc;
		}

		/// <summary>
		/// The custom properties of the table; null when the table has none. Custom fields live on
		/// SQL Server only.
		/// </summary>
		public XmlDocument GetTableCustomFieldsStructure(string tableName)
		{
			if (this.dbType != DBTypes.SqlServer)
			{
				return null;
			}
			DataTable properties = this.Query("EXEC GetTableCustomFieldsXML @TableName", "@TableName", tableName);
			if (properties.Rows.Count == 0)
			{
				return null;
			}
			foreach (DataColumn column in properties.Columns)
			{
				column.ColumnMapping = MappingType.Attribute;
			}
			XmlDocument doc = this.ToXml("table", "property", tableName, properties);
			XmlNode key = this.GetTableStructure(tableName).SelectSingleNode("/table/column[@is_primary_key = 'YES']/@column_name");
			doc.DocumentElement.SetAttribute("key", key == null ? string.Empty : key.Value);
			return doc;
		}
		#endregion

		#region database access
		private XmlDocument ToXml(string rootName, string rowName, string tableName, DataTable table)
		{
			DataSet set = new DataSet(rootName);
			table.TableName = rowName;
			set.Tables.Add(table);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(set.GetXml());
			if (tableName != null)
			{
				doc.DocumentElement.SetAttribute("name", tableName);
			}
			return doc;
		}

		/// <summary>
		/// Runs a query with at most one parameter (skipped when its value is null).
		/// </summary>
		private DataTable Query(string sql, string parameterName, string parameterValue)
		{
			DbConnection connection;
			DbDataAdapter adapter;
			switch (this.dbType)
			{
				case DBTypes.Mysql:
					connection = new MySqlConnection(this.connectionString);
					adapter = new MySqlDataAdapter();
					break;
				case DBTypes.Access:
					connection = new OleDbConnection(this.connectionString);
					adapter = new OleDbDataAdapter();
					break;
				default:
					connection = new SqlConnection(this.connectionString);
					adapter = new SqlDataAdapter();
					break;
			}
			using (connection)
			{
				DbCommand command = connection.CreateCommand();
				command.CommandText = sql;
				if (parameterValue != null)
				{
					DbParameter parameter = command.CreateParameter();
					parameter.ParameterName = parameterName;
					parameter.Value = parameterValue;
					command.Parameters.Add(parameter);
				}
				adapter.SelectCommand = command;
				DataTable table = new DataTable();
				adapter.Fill(table);
				return table;
			}
		}
		#endregion
	}
}
