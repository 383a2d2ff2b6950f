// Stand-in for SQL Server, for testing the project on machines without SQL Server.
// Runs batches and stored procedures statement by statement on MariaDB; variables and parameters
// always travel as MySqlConnector parameters.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn
{
	public sealed class Variable
	{
		public TsType Type;
		public object Value;
	}

	public sealed class Frame
	{
		public Dictionary<string, Variable> Vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase);
		public bool InProcedure, Returned;
		public string Procedure;
		public int Status;
	}

	/// <summary>A routine's header: name, parameters and where its body starts.</summary>
	public sealed class RoutineHeader
	{
		public string Name, Kind;
		public bool Create, Replace;
		public TsType Returns;
		public List<(string Name, TsType Type, bool Output, bool HasDefault, object Default)> Parameters = new();
		public List<Token> Body;
	}

	public sealed partial class Session
	{
		#region batches
		/// <summary>A batch, or the statement of sp_executesql with its parameters in the frame.</summary>
		private void RunBatch(string text, Frame frame)
		{
			List<Stmt> statements = TSql.Parse(TSql.Tokenize(text));
			bool parseOnly = statements.Count > 0 && statements[0].First == "SET" && statements[0].Word(1) == "PARSEONLY" && statements[0].Word(2) == "ON";
			if (parseOnly)
				statements.RemoveAt(0);
			List<TsqlError> errors = new List<TsqlError>();
			Check(statements, errors);
			if (errors.Count > 0)
			{
				errors.Take(errors.Count - 1).ToList().ForEach(SendError);
				throw errors[errors.Count - 1];
			}
			if (!parseOnly)
				ExecList(statements, frame);
		}

		private void ExecList(List<Stmt> list, Frame frame)
		{
			foreach (Stmt s in list)
			{
				if (frame.Returned)
					return;
				Exec(s, frame);
			}
		}

		private void Exec(Stmt s, Frame frame)
		{
			stringNames = new HashSet<string>(frame.Vars.Where(v => v.Value.Type?.IsText ?? v.Value.Value is string).Select(v => v.Key), StringComparer.OrdinalIgnoreCase);
			switch (s.Kind)
			{
				case StmtKind.Block:
					ExecList(s.Body, frame);
					return;
				case StmtKind.If:
					Stmt branch = Condition(s, frame) ? s.Then : s.Else;
					if (branch != null)
						Exec(branch, frame);
					return;
			}
			string second = s.Word(1);
			switch (s.First)
			{
				case "SET":
					if (s.Tokens.Count > 2 && s.Tokens[1].Kind == Tk.Var && s.Tokens[2].IsSymbol("="))
						Assign(frame, s.Tokens[1].Text, Scalar(After(s, s.Tokens[2]), frame, s.Line));
					else if (second == "NOCOUNT")
						nocount = s.Word(2) == "ON";
					else if (second == "TRANSACTION")
						Run(TSql.Rewrite(s.All, this, out _), frame, s.Line, "", false);
					// Every SET option other than NOCOUNT and TRANSACTION, such as XACT_ABORT or
					// ROWCOUNT, is accepted here and has no effect, unlike SQL Server, which
					// applies it.
					return;
				case "DECLARE":
					foreach (var d in Declarations(s))
					{
						frame.Vars[d.Name] = new Variable { Type = d.Type };
						if (d.Init != null)
							Assign(frame, d.Name, Scalar(d.Init, frame, s.Line));
					}
					return;
				case "SELECT":
					if (AssignedVariables(s, out List<Token> sql) is List<string> targets)
						AssignFromSelect(sql, targets, frame, s.Line);
					else
						Generic(s, frame);
					return;
				case "EXEC":
				case "EXECUTE":
					ExecProcedure(s, frame);
					return;
				case "RETURN":
					// A RETURN with a value is accepted outside a procedure too, setting the
					// frame's status, where SQL Server rejects it with error 178.
					if (s.Tokens.Count > 1)
						frame.Status = Convert.ToInt32(Scalar(After(s, s.Tokens[0]), frame, s.Line) ?? 0, CultureInfo.InvariantCulture);
					frame.Returned = true;
					return;
				case "BEGIN":
					BeginTransaction(0);
					return;
				case "COMMIT":
				case "ROLLBACK":
					EndTransaction(s.First == "COMMIT");
					return;
				case "PRINT":
					// PRINT sends nothing to the client here, unlike SQL Server, which returns the
					// printed text as an informational message.
					return;
				case "CREATE":
				case "ALTER":
				case "DROP":
					string kind = s.Tokens.Skip(1).Select(k => k.Upper).FirstOrDefault(w => w != "OR" && w != "ALTER" && w != "REPLACE");
					if (kind == "PROC" || kind == "PROCEDURE" || kind == "FUNCTION")
					{
						if (s.First == "DROP")
							DropRoutines(s, kind == "FUNCTION");
						else
							StoreRoutine(s);
						return;
					}
					if (kind == "TABLE" && s.First != "DROP" && Schema.RewriteTableDdl(s) is string ddl)
					{
						Run(TSql.Rewrite(TSql.Tokenize(ddl, s.Line), this, out _), frame, s.Line, "", false);
						return;
					}
					break;
			}
			Generic(s, frame);
		}

		private void Generic(Stmt s, Frame frame)
		{
			string sql = TSql.Rewrite(s.All, this, out bool schemaQuery);
			Run(sql, frame, s.Line, s.First, schemaQuery);
		}

		private static List<Token> After(Stmt s, Token token) => s.All.Skip(s.All.IndexOf(token) + 1).ToList();

		private bool Condition(Stmt s, Frame frame)
		{
			object value = Scalar(TSql.Tokenize("CASE WHEN ").Concat(s.All).Concat(TSql.Tokenize(" THEN 1 ELSE 0 END")).ToList(), frame, s.Line);
			return Convert.ToInt32(value, CultureInfo.InvariantCulture) == 1;
		}

		/// <summary>DECLARE @a [AS] type [= expression], ...: each variable with its type and its initial expression.</summary>
		private static List<(string Name, TsType Type, List<Token> Init)> Declarations(Stmt s)
		{
			var list = new List<(string, TsType, List<Token>)>();
			List<Token> t = s.Tokens;
			for (int p = 1; p < t.Count; p++)
			{
				if (t[p].Kind != Tk.Var)
					throw new TsqlError(102, "Incorrect syntax near '" + t[p].Text + "'.", t[p].Line);
				string name = t[p++].Text;
				if (p < t.Count && t[p].Is("AS"))
					p++;
				TsType type = TSql.ReadType(t, ref p);
				if (type == null || type.Name == "table")
					throw new TsqlError(102, "Incorrect syntax near '" + name + "' (table variables are not supported by the stand-in).", s.Line);
				List<Token> init = null;
				if (p < t.Count && t[p].IsSymbol("="))
				{
					int start = p + 1, depth = 0;
					for (p = start; p < t.Count && !(depth == 0 && t[p].IsSymbol(",")); p++)
						depth += t[p].IsSymbol("(") ? 1 : t[p].IsSymbol(")") ? -1 : 0;
					int from = s.All.IndexOf(t[start]), to = p < t.Count ? s.All.IndexOf(t[p]) : s.All.Count;
					init = s.All.GetRange(from, to - from);
				}
				list.Add((name, type, init));
			}
			return list;
		}

		private void Assign(Frame frame, string name, object value)
		{
			if (!frame.Vars.TryGetValue(name, out Variable v))
				throw new TsqlError(137, "Must declare the scalar variable \"" + name + "\".", 0);
			v.Value = v.Type == null ? value : v.Type.Convert(value);
		}

		/// <summary>For SELECT @a = x, @b = y FROM ...: the variables, and the select without them.</summary>
		private static List<string> AssignedVariables(Stmt s, out List<Token> sql)
		{
			sql = null;
			List<Token> t = s.Tokens;
			int p = 1;
			if (s.Word(p) == "DISTINCT" || s.Word(p) == "ALL") p++;
			if (s.Word(p) == "TOP") p += t[p + 1].IsSymbol("(") ? 4 : 2;
			if (p + 1 >= t.Count || t[p].Kind != Tk.Var || !t[p + 1].IsSymbol("="))
				return null;
			List<string> targets = new List<string>();
			HashSet<Token> drop = new HashSet<Token>();
			int depth = 0;
			for (bool itemStart = true; p < t.Count; p++)
			{
				if (depth == 0 && t[p].Is("FROM")) break;
				if (itemStart && t[p].Kind == Tk.Var && p + 1 < t.Count && t[p + 1].IsSymbol("="))
				{
					targets.Add(t[p].Text);
					drop.Add(t[p]);
					drop.Add(t[++p]);
				}
				itemStart = depth == 0 && t[p].IsSymbol(",");
				depth += t[p].IsSymbol("(") ? 1 : t[p].IsSymbol(")") ? -1 : 0;
			}
			sql = s.All.Where(k => !drop.Contains(k)).ToList();
			return targets;
		}

		private void AssignFromSelect(List<Token> sql, List<string> targets, Frame frame, int line)
		{
			using MySqlCommand command = Command(TSql.Rewrite(sql, this, out _), frame);
			long rows = 0;
			try
			{
				using MySqlDataReader reader = command.ExecuteReader();
				while (reader.Read())
				{
					rows++;
					for (int i = 0; i < targets.Count && i < reader.FieldCount; i++)
						Assign(frame, targets[i], reader.IsDBNull(i) ? null : reader.GetValue(i));
				}
			}
			catch (MySqlException e)
			{
				throw Translate(e, line, frame);
			}
			rowCount = rows;
			Done(frame, 0xC1, rows, true);
		}
		#endregion

		#region running SQL on MariaDB
		/// <summary>Whether a token stands for a string: a literal, or a variable declared with a character type.</summary>
		public bool IsString(Token k) => k.Kind == Tk.String || ((k.Kind == Tk.Var || k.Kind == Tk.Word) && stringNames != null && stringNames.Contains(k.Text));

		private MySqlCommand Command(string sql, Frame frame)
		{
			MySqlCommand command = Maria(sql, "@__rowcount", rowCount, "@__trancount", inTransaction ? 1 : 0);
			foreach (KeyValuePair<string, Variable> v in frame.Vars)
				command.Parameters.AddWithValue(v.Key, v.Value.Value ?? DBNull.Value);
			return command;
		}

		/// <summary>A command on MariaDB with parameters given as name, value, name, value, ...</summary>
		private MySqlCommand Maria(string sql, params object[] parameters)
		{
			MySqlCommand command = new MySqlCommand(sql, db);
			for (int i = 0; i < parameters.Length; i += 2)
				command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
			return command;
		}

		/// <summary>
		/// The database's tables, found by name in any case: SQL Server matches names in any case,
		/// MariaDB on this machine does not.
		/// </summary>
		public Dictionary<string, string> TableNames()
		{
			Dictionary<string, string> names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			using MySqlCommand command = Maria("SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()");
			using MySqlDataReader reader = command.ExecuteReader();
			while (reader.Read())
				names[reader.GetString(0)] = reader.GetString(0);
			return names;
		}

		private void Sql(string sql)
		{
			using MySqlCommand command = Maria(sql);
			command.ExecuteNonQuery();
		}

		private object Scalar(List<Token> expression, Frame frame, int line)
		{
			string sql = "SELECT " + TSql.Rewrite(expression, this, out _);
			try
			{
				using MySqlCommand command = Command(sql, frame);
				object value = command.ExecuteScalar();
				return value is DBNull ? null : value;
			}
			catch (MySqlException e)
			{
				throw Translate(e, line, frame);
			}
		}

		/// <summary>Runs one statement and sends its result sets and its DONE.</summary>
		private void Run(string sql, Frame frame, int line, string first, bool narrow)
		{
			try
			{
				using MySqlCommand command = Command(sql, frame);
				using MySqlDataReader reader = command.ExecuteReader();
				bool results = false;
				do
				{
					if (reader.FieldCount > 0)
					{
						rowCount = SendResult(reader, narrow);
						Done(frame, 0xC1, rowCount, true);
						results = true;
					}
				}
				while (reader.NextResult());
				if (results)
					return;
				int code = first == "INSERT" ? 0xC3 : first == "DELETE" ? 0xC4 : first == "UPDATE" ? 0xC5 : 0;
				rowCount = Math.Max(0, reader.RecordsAffected);
				Done(frame, code, rowCount, code != 0);
			}
			catch (MySqlException e)
			{
				throw Translate(e, line, frame);
			}
		}

		private void Done(Frame frame, int command, long count, bool counted)
		{
			output.Done(frame.InProcedure ? 0xFF : 0xFD, 0x01 | (counted && !nocount ? 0x10 : 0), command, count);
		}

		private long SendResult(MySqlDataReader reader, bool narrow)
		{
			var columns = reader.GetColumnSchema();
			ColType[] types = columns.Select(c => WireType((MySqlDbColumn)c, narrow)).ToArray();
			output.ColMetadata(types, columns.Select(c => c.ColumnName).ToArray());
			object[] values = new object[types.Length];
			long rows = 0;
			while (reader.Read())
			{
				for (int i = 0; i < values.Length; i++)
					values[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
				output.Row(types, values);
				rows++;
			}
			return rows;
		}

		private static ColType WireType(MySqlDbColumn c, bool narrow)
		{
			int size = c.ColumnSize ?? -1;
			ColType type = c.ProviderType switch
			{
				MySqlDbType.Bool => new ColType(Kind.Bit),
				MySqlDbType.Bit => new ColType(size == 1 ? Kind.Bit : Kind.Int8),
				MySqlDbType.UByte => new ColType(Kind.Int1),
				MySqlDbType.Byte or MySqlDbType.Int16 or MySqlDbType.Year => new ColType(Kind.Int2),
				MySqlDbType.UInt16 or MySqlDbType.Int24 or MySqlDbType.UInt24 or MySqlDbType.Int32 => new ColType(Kind.Int4),
				MySqlDbType.UInt32 or MySqlDbType.Int64 => new ColType(Kind.Int8),
				MySqlDbType.UInt64 => new ColType(Kind.Decimal, 0, 38, 0),
				MySqlDbType.Decimal or MySqlDbType.NewDecimal => new ColType(Kind.Decimal, 0, c.NumericPrecision ?? 38, c.NumericScale ?? 0),
				MySqlDbType.Double => new ColType(Kind.Float),
				MySqlDbType.Float => new ColType(Kind.Real),
				MySqlDbType.DateTime or MySqlDbType.Date or MySqlDbType.Newdate or MySqlDbType.Timestamp => new ColType(Kind.DateTime),
				MySqlDbType.Guid => new ColType(Kind.Guid),
				MySqlDbType.Null => new ColType(Kind.Int4),
				MySqlDbType.Binary or MySqlDbType.VarBinary or MySqlDbType.TinyBlob or MySqlDbType.Blob or MySqlDbType.MediumBlob or MySqlDbType.LongBlob
					=> new ColType(Kind.VarBinary, size > 0 && size <= 8000 ? size : -1),
				_ => new ColType(Kind.NVarChar, size > 0 && size <= 4000 ? size : -1),
			};
			if (narrow && (type.Kind == Kind.Int8 || type.Kind == Kind.Int2 || type.Kind == Kind.Int1 || (type.Kind == Kind.Decimal && type.Scale == 0)))
				type.Kind = Kind.Int4;
			return type;
		}

		/// <summary>A MariaDB error as SQL Server would number and word it, at its line in the batch.</summary>
		private TsqlError Translate(MySqlException e, int line, Frame frame)
		{
			string message = e.Message;
			Match quoted = Regex.Match(message, "'([^']*)'");
			string name = quoted.Success ? quoted.Groups[1].Value : "";
			int number;
			switch (e.Number)
			{
				case 1064:
					Match near = Regex.Match(message, "near '(.*)' at line (\\d+)", RegexOptions.Singleline);
					if (near.Success)
					{
						line += int.Parse(near.Groups[2].Value) - 1;
						string token = near.Groups[1].Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
						message = token == null ? "Incorrect syntax near the end of the statement." : "Incorrect syntax near '" + token + "'.";
					}
					number = 102;
					break;
				case 1146: number = 208; message = "Invalid object name '" + name.Substring(name.IndexOf('.') + 1) + "'."; break;
				case 1054: number = 207; message = "Invalid column name '" + name + "'."; break;
				// Every MariaDB duplicate-key error becomes 2627 here, while SQL Server gives 2627
				// only for PRIMARY KEY and UNIQUE constraints and 2601 for a unique index.
				case 1062: number = 2627; message = "Violation of PRIMARY KEY or UNIQUE KEY constraint. " + message; break;
				case 1451: case 1452: number = 547; message = "The statement conflicted with a FOREIGN KEY constraint. " + message; break;
				case 1048: number = 515; message = "Cannot insert the value NULL into column '" + name + "'; column does not allow nulls."; break;
				case 1050: number = 2714; message = "There is already an object named '" + name + "' in the database."; break;
				case 1051: number = 3701; message = "Cannot drop the table '" + name.Substring(name.IndexOf('.') + 1) + "', because it does not exist or you do not have permission."; break;
				case 1406: number = 8152; message = "String or binary data would be truncated."; break;
				case 1292: case 1366: number = 245; message = "Conversion failed. " + message; break;
				// An error not listed keeps MariaDB's wording and takes 50000, the number SQL
				// Server gives RAISERROR messages without one, not the number SQL Server would
				// raise for that failure.
				default: number = 50000; break;
			}
			return new TsqlError(number, message, line) { Procedure = frame?.Procedure };
		}

		/// <summary>Checks a statement list's syntax with MariaDB's PREPARE, running nothing.</summary>
		private void Check(List<Stmt> list, List<TsqlError> errors)
		{
			foreach (Stmt s in list)
			{
				try
				{
					if (s.Kind == StmtKind.Block)
						Check(s.Body, errors);
					else if (s.Kind != StmtKind.Simple)
					{
						CheckSql("SELECT 1 FROM DUAL WHERE " + TSql.Rewrite(s.All, this, out _), s.Line);
						Check(new List<Stmt> { s.Then, s.Else }.Where(b => b != null).ToList(), errors);
					}
					else
						CheckSimple(s, errors);
				}
				catch (TsqlError e)
				{
					errors.Add(e);
				}
			}
		}

		private void CheckSimple(Stmt s, List<TsqlError> errors)
		{
			string kind = s.Tokens.Skip(1).Select(k => k.Upper).FirstOrDefault(w => w != "OR" && w != "ALTER" && w != "REPLACE");
			switch (s.First)
			{
				case "SET":
					if (s.Tokens.Count > 2 && s.Tokens[1].Kind == Tk.Var)
						CheckSql("SELECT " + TSql.Rewrite(After(s, s.Tokens[2]), this, out _), s.Line);
					return;
				case "SELECT":
					AssignedVariables(s, out List<Token> sql);
					CheckSql(TSql.Rewrite(sql ?? s.All, this, out _), s.Line);
					return;
				case "RETURN":
					if (s.Tokens.Count > 1)
						CheckSql("SELECT " + TSql.Rewrite(After(s, s.Tokens[0]), this, out _), s.Line);
					return;
				case "DECLARE": case "EXEC": case "EXECUTE": case "BEGIN": case "COMMIT": case "ROLLBACK": case "PRINT":
					return;
				case "CREATE":
				case "ALTER":
					if (kind == "PROC" || kind == "PROCEDURE" || kind == "FUNCTION")
					{
						Check(TSql.Parse(ParseHeader(s.All).Body), errors);
						return;
					}
					if (kind == "TABLE" && Schema.RewriteTableDdl(s) is string ddl)
					{
						CheckSql(TSql.Rewrite(TSql.Tokenize(ddl, s.Line), this, out _), s.Line);
						return;
					}
					break;
				case "DROP":
					if (kind == "PROC" || kind == "PROCEDURE" || kind == "FUNCTION")
						return;
					break;
			}
			CheckSql(TSql.Rewrite(s.All, this, out _), s.Line);
		}

		private void CheckSql(string sql, int line)
		{
			try
			{
				using MySqlCommand command = Maria("PREPARE __tsql_check FROM @sql", "@sql", sql);
				command.ExecuteNonQuery();
				Sql("DEALLOCATE PREPARE __tsql_check");
			}
			catch (MySqlException e) when (e.Number == 1064)
			{
				throw Translate(e, line, null);
			}
			catch (MySqlException)
			{
			}
		}
		#endregion
	}
}
