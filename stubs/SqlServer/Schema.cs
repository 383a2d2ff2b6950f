// Stand-in for SQL Server, for testing the project on machines without SQL Server.
// T-SQL types, CREATE/ALTER TABLE in MariaDB terms, and INFORMATION_SCHEMA as SQL Server shows it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
	/// <summary>A declared T-SQL type: name in lower case, Length (-1 for max), Precision and Scale.</summary>
	public sealed class TsType
	{
		public string Name;
		public int Length;
		public int Precision;
		public int Scale;

		public bool IsText => IsChar || Name is "text" or "ntext" or "xml";
		private bool IsChar => Name is "char" or "nchar" or "varchar" or "nvarchar" or "sysname";
		private bool IsBinary => Name is "binary" or "varbinary";

		/// <summary>The name as INFORMATION_SCHEMA shows it, with (n|max) for sized character and binary types.</summary>
		public string Declared => IsChar || IsBinary ? Name + "(" + (Length < 0 ? "max" : Math.Max(1, Length).ToString()) + ")" : Name;

		public int? MaxLength => IsChar || IsBinary ? (Length == 0 ? 1 : Length) : Name is "text" or "image" ? int.MaxValue : Name == "ntext" ? 1073741823 : Name == "xml" ? -1 : null;

		private int N => Length == 0 ? (Name == "sysname" ? 128 : 1) : Length;

		public string MariaType => Name switch
		{
			"int" or "integer" => "int",
			"tinyint" => "tinyint unsigned",
			"bit" => "tinyint(1)",
			"decimal" or "numeric" or "dec" => "decimal(" + (Precision > 0 ? Precision : 18) + "," + Scale + ")",
			"money" => "decimal(19,4)",
			"smallmoney" => "decimal(10,4)",
			"float" => Length > 0 && Length <= 24 ? "float" : "double",
			"real" => "float",
			"datetime" => "datetime(3)",
			"smalldatetime" => "datetime",
			"datetime2" or "datetimeoffset" => "datetime(6)",
			"time" => "time(6)",
			"char" or "nchar" => N <= 255 ? "char(" + N + ")" : "text",
			"varchar" or "nvarchar" or "sysname" => N < 0 ? "longtext" : N <= 255 ? "varchar(" + N + ")" : "text",
			"text" or "ntext" or "xml" or "sql_variant" => "longtext",
			"binary" => N <= 255 ? "binary(" + N + ")" : "blob",
			"varbinary" => N < 0 ? "longblob" : N <= 1000 ? "varbinary(" + N + ")" : "blob",
			"image" => "longblob",
			"uniqueidentifier" => "char(36)",
			"timestamp" or "rowversion" => "binary(8)",
			_ => Name,
		};

		/// <summary>
		/// Every integer type casts to SIGNED, so no range is checked: a cast of 300 to tinyint
		/// gives 300 and bit keeps any integer. SQL Server raises an arithmetic overflow for
		/// tinyint and turns a nonzero bit into 1.
		/// </summary>
		public string CastTarget => Name switch
		{
			"int" or "integer" or "bigint" or "smallint" or "tinyint" or "bit" => "SIGNED",
			"decimal" or "numeric" or "dec" or "money" or "smallmoney" => MariaType.ToUpperInvariant(),
			"float" or "real" => "DOUBLE",
			"datetime" or "smalldatetime" or "datetime2" or "datetimeoffset" => "DATETIME(3)",
			"date" or "time" => Name.ToUpperInvariant(),
			"binary" or "varbinary" or "image" => "BINARY",
			"uniqueidentifier" => "CHAR(36)",
			_ => Length > 0 ? "CHAR(" + Length + ")" : "CHAR",
		};

		/// <summary>The value as a variable of this type holds it.</summary>
		public object Convert(object value)
		{
			if (value == null || value is DBNull)
				return null;
			CultureInfo inv = CultureInfo.InvariantCulture;
			try
			{
				// The decimal types are rounded to the scale, but the precision is never checked.
				// So 12345.6 fits decimal(3,1) here, where SQL Server raises an arithmetic
				// overflow. Unlike in SQL Server, time falls to the text branch and stays a
				// string, datetimeoffset becomes a DateTime without its offset, and char(n) is cut
				// to n but not padded with spaces.
				return Name switch
				{
					"int" or "integer" => System.Convert.ToInt32(Numeric(value), inv),
					"bigint" => System.Convert.ToInt64(Numeric(value), inv),
					"smallint" => System.Convert.ToInt16(Numeric(value), inv),
					"tinyint" => System.Convert.ToByte(Numeric(value), inv),
					"bit" => TdsOut.ToBool(value),
					"decimal" or "numeric" or "dec" or "money" or "smallmoney" => Math.Round(System.Convert.ToDecimal(value, inv), Name.EndsWith("money") ? 4 : Scale, MidpointRounding.AwayFromZero),
					"float" => System.Convert.ToDouble(value, inv),
					"real" => System.Convert.ToSingle(value, inv),
					"datetime" or "smalldatetime" or "datetime2" or "date" or "datetimeoffset" => value is DateTime ? value : DateTime.Parse(TdsOut.ToText(value), inv),
					"binary" or "varbinary" or "image" => value is byte[] ? value : Encoding.UTF8.GetBytes(TdsOut.ToText(value)),
					"uniqueidentifier" => value is Guid ? value : Guid.Parse(TdsOut.ToText(value)),
					_ => IsChar && Length > 0 && TdsOut.ToText(value).Length > Length ? TdsOut.ToText(value).Substring(0, Length) : TdsOut.ToText(value),
				};
			}
			catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
			{
				// SQL Server's text for error 245 also names the source type, as in "the varchar
				// value"; this message leaves it out.
				throw new TsqlError(245, "Conversion failed when converting the value '" + TdsOut.ToText(value) + "' to data type " + Name + ".", 0);
			}
		}

		/// <summary>
		/// A string goes through decimal.Parse, so '1.5' is accepted and then rounded to even by
		/// the integer conversion, giving 2. SQL Server fails such a string-to-int conversion with
		/// error 245.
		/// </summary>
		private static object Numeric(object value) => value is string s ? decimal.Parse(s, CultureInfo.InvariantCulture) : value is bool b ? (b ? 1 : 0) : value is decimal d ? Math.Truncate(d) : value;
	}

	public static class Schema
	{
		public static readonly HashSet<string> Keywords = new HashSet<string> {
			"WHERE", "JOIN", "INNER", "LEFT", "RIGHT", "FULL", "CROSS", "OUTER", "ON", "ORDER", "GROUP", "HAVING", "UNION", "LIMIT", "WITH" };

		private const string RoutinesTable = "__tsql_routines";
		private const string ParametersTable = "__tsql_parameters";

		public const string CreateRoutineTables =
			"CREATE TABLE IF NOT EXISTS " + RoutinesTable + " (ROUTINE_NAME varchar(128) NOT NULL PRIMARY KEY, ROUTINE_TYPE varchar(20) NOT NULL, "
			+ "DATA_TYPE varchar(128) NULL, DEFINITION longtext NOT NULL, CREATED datetime NOT NULL, LAST_ALTERED datetime NOT NULL) DEFAULT CHARSET=utf8mb4;"
			+ "CREATE TABLE IF NOT EXISTS " + ParametersTable + " (SPECIFIC_NAME varchar(128) NOT NULL, ORDINAL_POSITION int NOT NULL, PARAMETER_MODE varchar(10) NOT NULL, "
			+ "IS_RESULT varchar(3) NOT NULL, PARAMETER_NAME varchar(128) NOT NULL, DATA_TYPE varchar(128) NOT NULL, CHARACTER_MAXIMUM_LENGTH int NULL, "
			+ "PRIMARY KEY (SPECIFIC_NAME, ORDINAL_POSITION)) DEFAULT CHARSET=utf8mb4";

		public const string SelectRoutine = "SELECT ROUTINE_NAME, ROUTINE_TYPE, DEFINITION FROM " + RoutinesTable + " WHERE ROUTINE_NAME = @name";
		public const string DeleteRoutine = "DELETE FROM " + RoutinesTable + " WHERE ROUTINE_NAME = @name; DELETE FROM " + ParametersTable + " WHERE SPECIFIC_NAME = @name";
		public const string InsertRoutine = "INSERT INTO " + RoutinesTable + " VALUES (@name, @type, @dataType, @definition, NOW(), NOW())";
		public const string InsertParameter = "INSERT INTO " + ParametersTable + " VALUES (@name, @ordinal, @mode, @result, @parameter, @dataType, @length)";

		/// <summary>
		/// Only these six views exist here, and View gives null for any other name. Every object is
		/// shown under schema dbo, a primary key is named PK_ plus the table name rather than SQL
		/// Server's generated name, and COLUMNS carries an extra IS_IDENTITY__ column.
		/// </summary>
		private static readonly Dictionary<string, string> Views = new Dictionary<string, string> {
			["TABLES"] = "SELECT DATABASE() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, TABLE_NAME, IF(TABLE_TYPE = 'VIEW', 'VIEW', 'BASE TABLE') AS TABLE_TYPE "
				+ "FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME NOT LIKE '\\_\\_tsql%'",
			["COLUMNS"] = "SELECT DATABASE() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION, COLUMN_DEFAULT, IS_NULLABLE, "
				+ "SUBSTRING_INDEX(T, '(', 1) AS DATA_TYPE, "
				+ "CASE WHEN T LIKE '%(max)' THEN -1 WHEN T LIKE '%(%' THEN CAST(SUBSTRING_INDEX(SUBSTRING_INDEX(T, '(', -1), ')', 1) AS SIGNED) "
				+ "WHEN T IN ('char', 'varchar', 'binary', 'varbinary') THEN IF(L > 8000, -1, L) WHEN T IN ('text', 'image') THEN 2147483647 "
				+ "WHEN T = 'ntext' THEN 1073741823 WHEN T = 'xml' THEN -1 END AS CHARACTER_MAXIMUM_LENGTH, "
				+ "CASE WHEN T IN ('tinyint', 'smallint', 'int', 'bigint', 'decimal', 'numeric', 'money', 'smallmoney') THEN P WHEN T = 'float' THEN 53 WHEN T = 'real' THEN 24 END AS NUMERIC_PRECISION, "
				+ "CASE WHEN T IN ('tinyint', 'smallint', 'int', 'bigint', 'decimal', 'numeric', 'money', 'smallmoney') THEN S END AS NUMERIC_SCALE, "
				+ "IS_IDENTITY__ "
				+ "FROM (SELECT TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION, COLUMN_DEFAULT, IS_NULLABLE, CHARACTER_MAXIMUM_LENGTH AS L, NUMERIC_PRECISION AS P, NUMERIC_SCALE AS S, "
				+ "IF(EXTRA LIKE '%auto_increment%', 1, 0) AS IS_IDENTITY__, "
				+ "IF(COLUMN_COMMENT LIKE 'tsql:%', SUBSTRING(COLUMN_COMMENT, 6), CASE WHEN COLUMN_TYPE LIKE 'tinyint(1)%' OR COLUMN_TYPE = 'bit(1)' THEN 'bit' "
				+ "WHEN DATA_TYPE = 'double' THEN 'float' WHEN DATA_TYPE = 'float' THEN 'real' WHEN DATA_TYPE = 'mediumint' THEN 'int' WHEN DATA_TYPE = 'timestamp' THEN 'datetime' "
				+ "WHEN DATA_TYPE LIKE '%text' THEN 'text' WHEN DATA_TYPE LIKE '%blob' THEN 'image' ELSE DATA_TYPE END) AS T "
				+ "FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE()) AS __c",
			["TABLE_CONSTRAINTS"] = "SELECT DATABASE() AS CONSTRAINT_CATALOG, 'dbo' AS CONSTRAINT_SCHEMA, IF(CONSTRAINT_NAME = 'PRIMARY', CONCAT('PK_', TABLE_NAME), CONSTRAINT_NAME) AS CONSTRAINT_NAME, "
				+ "DATABASE() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, TABLE_NAME, CONSTRAINT_TYPE "
				+ "FROM information_schema.TABLE_CONSTRAINTS WHERE CONSTRAINT_SCHEMA = DATABASE()",
			["KEY_COLUMN_USAGE"] = "SELECT DATABASE() AS CONSTRAINT_CATALOG, 'dbo' AS CONSTRAINT_SCHEMA, IF(CONSTRAINT_NAME = 'PRIMARY', CONCAT('PK_', TABLE_NAME), CONSTRAINT_NAME) AS CONSTRAINT_NAME, "
				+ "DATABASE() AS TABLE_CATALOG, 'dbo' AS TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION "
				+ "FROM information_schema.KEY_COLUMN_USAGE WHERE TABLE_SCHEMA = DATABASE()",
			["ROUTINES"] = "SELECT ROUTINE_NAME AS SPECIFIC_NAME, DATABASE() AS ROUTINE_CATALOG, 'dbo' AS ROUTINE_SCHEMA, "
				+ "ROUTINE_NAME, ROUTINE_TYPE, DATA_TYPE, DEFINITION AS ROUTINE_DEFINITION, CREATED, LAST_ALTERED FROM " + RoutinesTable,
			["PARAMETERS"] = "SELECT DATABASE() AS SPECIFIC_CATALOG, 'dbo' AS SPECIFIC_SCHEMA, SPECIFIC_NAME, ORDINAL_POSITION, PARAMETER_MODE, IS_RESULT, "
				+ "PARAMETER_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH FROM " + ParametersTable,
		};

		public static string View(string name) => Views.TryGetValue(name, out string sql) ? sql : null;

		/// <summary>
		/// CREATE TABLE and ALTER TABLE ADD/ALTER COLUMN: T-SQL types become MariaDB types with the
		/// declared type kept in the column comment, IDENTITY becomes AUTO_INCREMENT, and options
		/// MariaDB lacks (CLUSTERED, ON [PRIMARY], WITH (...), named column constraints) are dropped.
		/// </summary>
		public static string RewriteTableDdl(Stmt stmt)
		{
			List<Token> all = stmt.All;
			List<int> sig = Enumerable.Range(0, all.Count).Where(i => !all[i].Blank).ToList();
			List<Token> st = sig.Select(i => all[i]).ToList();
			string[] output = all.Select(k => k.Text).ToArray();
			void Clear(int from, int to) { for (int m = from; m < to; m++) output[sig[m]] = ""; }
			List<string> identities = new List<string>(), keys = new List<string>();
			int start = st.FindIndex(k => k.IsSymbol("(")), end = st.Count;
			bool create = stmt.First == "CREATE";
			if (!create)
			{
				start = st.FindIndex(k => k.Is("ADD") || k.Is("ALTER") && st.IndexOf(k) > 0);
				if (start < 0)
					return null;
				if (st[start].Is("ALTER"))
				{
					output[sig[start]] = "MODIFY";
				}
			}
			else
			{
				if (start < 0)
					return null;
				int depth = 0;
				for (end = start; end < st.Count; end++)
				{
					if (st[end].IsSymbol("(")) depth++;
					if (st[end].IsSymbol(")") && --depth == 0) break;
				}
				Clear(end + 1, st.Count);
			}
			int p = start + 1;
			while (p < end)
			{
				int itemEnd = p, depth = 0;
				for (; itemEnd < end; itemEnd++)
				{
					if (st[itemEnd].IsSymbol("(")) depth++;
					if (st[itemEnd].IsSymbol(")")) depth--;
					if (depth == 0 && st[itemEnd].IsSymbol(",")) break;
				}
				string head = st[p].Upper;
				if (!create && p > start + 1 && st[start].Is("ADD"))
					output[sig[p]] = "ADD " + output[sig[p]];
				if (head == "COLUMN")
					p++;
				bool constraint = head is "CONSTRAINT" or "PRIMARY" or "UNIQUE" or "FOREIGN" or "CHECK" or "INDEX" or "KEY";
				int q = p + 1;
				if (!constraint)
				{
					TsType type = TSql.ReadType(st, ref q);
					if (type == null)
						throw new TsqlError(102, "Incorrect syntax near '" + st[p].Text + "'.", st[p].Line);
					output[sig[p + 1]] = type.MariaType + " COMMENT 'tsql:" + type.Declared + "'";
					Clear(p + 2, q);
				}
				for (int m = constraint ? p : q; m < itemEnd; m++)
				{
					Token k = st[m];
					if (k.Is("IDENTITY"))
					{
						// The seed and increment in IDENTITY(seed, increment) are cleared, so the
						// column counts from MariaDB's defaults and not from the declared seed.
						output[sig[m]] = "AUTO_INCREMENT";
						identities.Add(st[p].Name);
						if (m + 1 < itemEnd && st[m + 1].IsSymbol("("))
						{
							int close = st.FindIndex(m, x => x.IsSymbol(")"));
							Clear(m + 1, close + 1);
							m = close;
						}
					}
					else if (k.Is("CLUSTERED") || k.Is("NONCLUSTERED") || k.Is("ROWGUIDCOL"))
						output[sig[m]] = "";
					else if (k.Is("COLLATE"))
						Clear(m, ++m + 1);
					else if (k.Is("CONSTRAINT") && !constraint)
						Clear(m, ++m + 1);
					else if (k.Is("WITH") && m + 1 < itemEnd && st[m + 1].IsSymbol("("))
					{
						int close = st.FindIndex(m, x => x.IsSymbol(")"));
						Clear(m, close + 1);
						m = close;
					}
					else if (k.Is("ON") && m + 1 < itemEnd && (st[m + 1].Name.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)))
						Clear(m, ++m + 1);
					else if (k.Is("PRIMARY"))
					{
						if (!constraint)
							keys.Add(st[p].Name);
						else
							for (int r = m; r < itemEnd && !st[r].IsSymbol(")"); r++)
								if (st[r].Kind == Tk.Word || st[r].Kind == Tk.Quoted)
									keys.Add(st[r].Name);
					}
				}
				p = itemEnd + 1;
			}
			string extra = string.Concat(identities.Where(c => !keys.Contains(c, StringComparer.OrdinalIgnoreCase)).Select(c => ", KEY (`" + c + "`)"));
			if (create && extra.Length > 0)
				output[sig[end]] = extra + ")";
			return string.Concat(output);
		}
	}
}
