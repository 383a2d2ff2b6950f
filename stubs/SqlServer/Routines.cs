// Stand-in for SQL Server, for testing the project on machines without SQL Server.
// Stored procedures are kept as T-SQL text in the table __tsql_routines of their database (with
// their parameters in __tsql_parameters) and run statement by statement when called. Scalar
// functions become MariaDB functions, with their T-SQL names kept in the same tables.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using MySqlConnector;

namespace SqlServerStandIn
{
	public sealed partial class Session
	{
		private readonly HashSet<string> routineTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		public void EnsureRoutineTables()
		{
			if (database == null || routineTables.Contains(database))
				return;
			using (MySqlCommand command = Maria("SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = '__tsql_parameters'"))
				if (Convert.ToInt32(command.ExecuteScalar()) == 0)
					Sql(Schema.CreateRoutineTables);
			routineTables.Add(database);
		}

		/// <summary>CREATE|ALTER [OR ALTER] PROC|PROCEDURE|FUNCTION name params [RETURNS type] [WITH ...] AS body.</summary>
		public static RoutineHeader ParseHeader(List<Token> all)
		{
			List<Token> t = all.Where(k => !k.Blank).ToList();
			RoutineHeader h = new RoutineHeader { Create = t[0].Is("CREATE") };
			int p = 1;
			for (; p < t.Count && (t[p].Is("OR") || t[p].Is("ALTER") || t[p].Is("REPLACE")); p++)
				h.Replace = true;
			TsqlError Error(int at) => new TsqlError(102, "Incorrect syntax near '" + (at < t.Count ? t[at].Text : t[t.Count - 1].Text) + "'.", at < t.Count ? t[at].Line : t[t.Count - 1].Line);
			if (p >= t.Count) throw Error(p);
			h.Kind = t[p].Is("FUNCTION") ? "FUNCTION" : "PROCEDURE";
			for (p++; p < t.Count && (t[p].Kind == Tk.Word || t[p].Kind == Tk.Quoted); p += 2)
			{
				h.Name = t[p].Name;
				if (p + 1 >= t.Count || !t[p + 1].IsSymbol(".")) { p++; break; }
			}
			if (h.Name == null) throw Error(p);
			bool parens = p < t.Count && t[p].IsSymbol("(");
			if (parens) p++;
			while (p < t.Count && t[p].Kind == Tk.Var)
			{
				string name = t[p++].Text;
				if (p < t.Count && t[p].Is("AS")) p++;
				TsType type = TSql.ReadType(t, ref p) ?? throw Error(p);
				if (p < t.Count && t[p].Is("VARYING")) p++;
				bool hasDefault = false, output = false;
				object value = null;
				if (p < t.Count && t[p].IsSymbol("="))
				{
					hasDefault = true;
					bool negative = ++p < t.Count && t[p].IsSymbol("-");
					if (negative) p++;
					if (p >= t.Count) throw Error(p);
					value = Literal(t[p++]);
					if (negative) value = -Convert.ToDecimal(value, CultureInfo.InvariantCulture);
				}
				for (; p < t.Count && (t[p].Is("OUT") || t[p].Is("OUTPUT") || t[p].Is("READONLY")); p++)
					output |= !t[p].Is("READONLY");
				h.Parameters.Add((name, type, output, hasDefault, value));
				if (p < t.Count && t[p].IsSymbol(",")) p++;
				else break;
			}
			if (parens)
			{
				if (p >= t.Count || !t[p].IsSymbol(")")) throw Error(p);
				p++;
			}
			if (h.Kind == "FUNCTION")
			{
				if (p >= t.Count || !t[p].Is("RETURNS")) throw Error(p);
				p++;
				h.Returns = TSql.ReadType(t, ref p) ?? throw Error(p);
			}
			if (p < t.Count && t[p].Is("WITH"))
				for (p++; p < t.Count && !t[p].Is("AS"); p++) { }
			if (p >= t.Count || !t[p].Is("AS")) throw Error(p);
			h.Body = all.Skip(all.IndexOf(t[p]) + 1).ToList();
			return h;
		}

		private static object Literal(Token k)
		{
			switch (k.Kind)
			{
				case Tk.String: return TSql.StringValue(k);
				case Tk.Number:
					if (k.Text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
						return Convert.FromHexString(k.Text.Substring(2).PadLeft((k.Text.Length - 1) / 2 * 2, '0'));
					if (long.TryParse(k.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long whole))
						return whole;
					return decimal.Parse(k.Text, NumberStyles.Float, CultureInfo.InvariantCulture);
				default: return k.Is("NULL") ? null : k.Name;
			}
		}

		private (string Name, string Type, string Definition) LoadRoutine(string name)
		{
			try
			{
				using MySqlCommand command = Maria(Schema.SelectRoutine, "@name", name);
				using MySqlDataReader reader = command.ExecuteReader();
				if (reader.Read())
					return (reader.GetString(0), reader.GetString(1), reader.GetString(2));
			}
			catch (MySqlException e) when (e.Number == 1146)
			{
			}
			return (null, null, null);
		}

		private void StoreRoutine(Stmt s)
		{
			RoutineHeader h = ParseHeader(s.All);
			List<Stmt> body = TSql.Parse(h.Body);
			EnsureRoutineTables();
			string existing = LoadRoutine(h.Name).Name;
			if (existing != null && h.Create && !h.Replace)
				throw new TsqlError(2714, "There is already an object named '" + h.Name + "' in the database.", s.Line);
			if (existing == null && !h.Create && !h.Replace)
				throw new TsqlError(208, "Invalid object name '" + h.Name + "'.", s.Line);
			if (h.Kind == "FUNCTION")
			{
				if (existing != null)
					Sql("DROP FUNCTION IF EXISTS `" + h.Name.Replace("`", "``") + "`");
				CreateFunction(h, body, s.Line);
			}
			string name = existing ?? h.Name;
			using (MySqlCommand command = Maria(Schema.DeleteRoutine + ";" + Schema.InsertRoutine, "@name", name, "@type", h.Kind, "@dataType", h.Returns?.Name, "@definition", string.Concat(s.All.Select(k => k.Text))))
				command.ExecuteNonQuery();
			var rows = h.Parameters.Select((x, i) => (Ordinal: i + 1, x.Name, x.Type, Mode: x.Output ? "INOUT" : "IN")).ToList();
			if (h.Returns != null)
				rows.Insert(0, (0, "", h.Returns, "OUT"));
			foreach (var row in rows)
				using (MySqlCommand insert = Maria(Schema.InsertParameter, "@name", name, "@ordinal", row.Ordinal, "@mode", row.Mode, "@result", row.Ordinal == 0 ? "YES" : "NO",
					"@parameter", row.Name, "@dataType", row.Type.Name, "@length", row.Type.MaxLength))
					insert.ExecuteNonQuery();
		}

		private void DropRoutines(Stmt s, bool function)
		{
			List<Token> t = s.Tokens;
			int p = 2;
			bool ifExists = s.Word(2) == "IF" && s.Word(3) == "EXISTS";
			if (ifExists) p = 4;
			for (; p < t.Count; p++)
			{
				if (t[p].IsSymbol(",") || (p + 1 < t.Count && t[p + 1].IsSymbol(".")) || t[p].IsSymbol("."))
					continue;
				// The kept routine is looked up by name only, whatever its kind. So DROP PROCEDURE
				// also removes a function of that name and DROP FUNCTION also removes a procedure,
				// where SQL Server refuses both with an error.
				string name = LoadRoutine(t[p].Name).Name;
				if (name == null)
				{
					if (!ifExists)
						throw new TsqlError(3701, "Cannot drop the " + (function ? "function" : "procedure") + " '" + t[p].Name + "', because it does not exist or you do not have permission.", s.Line);
					continue;
				}
				if (function)
					Sql("DROP FUNCTION IF EXISTS `" + name.Replace("`", "``") + "`");
				using MySqlCommand command = Maria(Schema.DeleteRoutine, "@name", name);
				command.ExecuteNonQuery();
			}
		}

		/// <summary>EXEC [@status =] name [@p =] value [OUTPUT], ... inside a batch or body.</summary>
		private void ExecProcedure(Stmt s, Frame frame)
		{
			List<Token> t = s.Tokens;
			int p = 1;
			string statusVariable = null;
			if (p + 1 < t.Count && t[p].Kind == Tk.Var && t[p + 1].IsSymbol("="))
			{
				statusVariable = t[p].Text;
				p += 2;
			}
			string name = null;
			for (; p < t.Count && (t[p].Kind == Tk.Word || t[p].Kind == Tk.Quoted); p += 2)
			{
				name = t[p].Name;
				if (p + 1 >= t.Count || !t[p + 1].IsSymbol(".")) { p++; break; }
			}
			if (name == null)
				throw new TsqlError(102, "Incorrect syntax near '" + t[Math.Min(p, t.Count - 1)].Text + "'.", s.Line);
			List<Arg> args = new List<Arg>();
			while (p < t.Count)
			{
				Arg arg = new Arg();
				if (p + 1 < t.Count && t[p].Kind == Tk.Var && t[p + 1].IsSymbol("="))
				{
					arg.Name = t[p].Text;
					p += 2;
				}
				bool negative = p < t.Count && t[p].IsSymbol("-");
				if (negative) p++;
				if (p >= t.Count) throw new TsqlError(102, "Incorrect syntax near the end of the statement.", s.Line);
				Token value = t[p++];
				if (value.Kind == Tk.Var)
				{
					arg.Variable = value.Text;
					arg.Value = frame.Vars.TryGetValue(value.Text, out Variable v) ? v.Value : throw new TsqlError(137, "Must declare the scalar variable \"" + value.Text + "\".", s.Line);
				}
				else if (value.Is("DEFAULT"))
					arg.IsDefault = true;
				else
					arg.Value = negative ? -Convert.ToDecimal(Literal(value), CultureInfo.InvariantCulture) : Literal(value);
				for (; p < t.Count && (t[p].Is("OUT") || t[p].Is("OUTPUT")); p++)
					arg.Output = true;
				args.Add(arg);
				if (p < t.Count && !t[p++].IsSymbol(","))
					throw new TsqlError(102, "Incorrect syntax near '" + t[p - 1].Text + "'.", t[p - 1].Line);
			}
			int status = CallProcedure(name, args, s.Line);
			foreach (Arg arg in args)
				if (arg.Output && arg.Variable != null)
					Assign(frame, arg.Variable, arg.Value);
			if (statusVariable != null)
				Assign(frame, statusVariable, status);
		}

		/// <summary>Runs a kept procedure; OUTPUT arguments get their values back in Arg.Value.</summary>
		private int CallProcedure(string name, List<Arg> args, int line)
		{
			var routine = LoadRoutine(name);
			if (routine.Name == null || routine.Type != "PROCEDURE")
				throw new TsqlError(2812, "Could not find stored procedure '" + name + "'.", line);
			RoutineHeader h = ParseHeader(TSql.Tokenize(routine.Definition));
			Frame frame = new Frame { InProcedure = true, Procedure = routine.Name };
			int position = 0;
			foreach (Arg arg in args)
			{
				// Positional arguments may follow named ones here; each takes the next position
				// counted from the unnamed arguments only. SQL Server instead rejects any unnamed
				// argument after a named one.
				int index = string.IsNullOrEmpty(arg.Name) ? position++ : h.Parameters.FindIndex(x => x.Name.Equals(arg.Name, StringComparison.OrdinalIgnoreCase));
				if (index < 0 || index >= h.Parameters.Count)
					throw new TsqlError(8144, string.IsNullOrEmpty(arg.Name) ? "Procedure or function " + routine.Name + " has too many arguments specified." : arg.Name + " is not a parameter for procedure " + routine.Name + ".", line) { Procedure = routine.Name };
				arg.Name = h.Parameters[index].Name;
				if (!arg.IsDefault)
					frame.Vars[arg.Name] = new Variable { Type = h.Parameters[index].Type, Value = h.Parameters[index].Type.Convert(arg.Value) };
			}
			foreach (var parameter in h.Parameters.Where(x => !frame.Vars.ContainsKey(x.Name)))
			{
				if (!parameter.HasDefault)
					throw new TsqlError(201, "Procedure or function '" + routine.Name + "' expects parameter '" + parameter.Name + "', which was not supplied.", 1) { Procedure = routine.Name };
				frame.Vars[parameter.Name] = new Variable { Type = parameter.Type, Value = parameter.Type.Convert(parameter.Default) };
			}
			bool savedNocount = nocount;
			try
			{
				ExecList(TSql.Parse(h.Body), frame);
			}
			finally
			{
				nocount = savedNocount;
			}
			// Every argument marked OUTPUT gets the parameter's final value back, even when the
			// procedure did not declare that parameter OUTPUT, where SQL Server fails the call
			// with error 8162.
			foreach (Arg arg in args)
				if (arg.Output)
					arg.Value = frame.Vars[arg.Name].Value;
			return frame.Status;
		}

		/// <summary>
		/// A scalar function as a MariaDB function: @names become v_names, DECLAREs move to the top,
		/// SELECT @x = e FROM ... becomes SELECT e INTO v_x FROM ..., IF takes its THEN form.
		/// </summary>
		private void CreateFunction(RoutineHeader h, List<Stmt> body, int line)
		{
			List<string> declarations = new List<string>();
			StringBuilder code = new StringBuilder();
			string Text(List<Token> tokens) => TSql.Rewrite(tokens.Select(k => k.Kind == Tk.Var ? new Token(Tk.Word, "v_" + k.Text.TrimStart('@'), k.Line) : k).ToList(), this, out _);
			void Emit(Stmt s)
			{
				switch (s.Kind)
				{
					case StmtKind.Block:
						s.Body.ForEach(Emit);
						return;
					case StmtKind.If:
						code.Append("IF ").Append(Text(s.All)).Append(" THEN ");
						Emit(s.Then);
						if (s.Else != null)
						{
							code.Append(" ELSE ");
							Emit(s.Else);
						}
						code.Append(" END IF;\n");
						return;
				}
				if (s.First == "DECLARE")
					foreach (var d in Declarations(s))
					{
						string name = "v_" + d.Name.TrimStart('@');
						declarations.Add("DECLARE " + name + " " + d.Type.MariaType + ";\n");
						if (d.Type.IsText)
							stringNames.Add(name);
						if (d.Init != null)
							code.Append("SET " + name + " = ").Append(Text(d.Init)).Append(";\n");
					}
				else if (s.First == "SET" && s.Tokens.Count > 2 && s.Tokens[1].Kind == Tk.Var)
					code.Append(Text(s.All)).Append(";\n");
				else if (s.First == "SELECT" && AssignedVariables(s, out List<Token> sql) is List<string> targets)
				{
					int from = sql.FindIndex(k => k.Is("FROM"));
					string into = " INTO " + string.Join(", ", targets.Select(x => "v_" + x.TrimStart('@'))) + " ";
					code.Append(Text(from < 0 ? sql : sql.Take(from).ToList())).Append(into).Append(from < 0 ? "" : Text(sql.Skip(from).ToList())).Append(";\n");
				}
				else
					code.Append(Text(s.All)).Append(";\n");
			}
			stringNames = new HashSet<string>(h.Parameters.Where(x => x.Type.IsText).Select(x => "v_" + x.Name.TrimStart('@')), StringComparer.OrdinalIgnoreCase);
			body.ForEach(Emit);
			string parameters = string.Join(", ", h.Parameters.Select(x => "v_" + x.Name.TrimStart('@') + " " + x.Type.MariaType));
			string sqlText = "CREATE FUNCTION `" + h.Name.Replace("`", "``") + "`(" + parameters + ") RETURNS " + h.Returns.MariaType
				+ " READS SQL DATA BEGIN\n" + string.Concat(declarations) + code + "END";
			try
			{
				Sql(sqlText);
			}
			catch (MySqlException e)
			{
				throw Translate(e, line, null);
			}
		}
	}
}
