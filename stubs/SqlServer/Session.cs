// Stand-in for SQL Server, for testing the project on machines without SQL Server.
// Listens on 127.0.0.1:<port>, speaks enough TDS 7.4 for System.Data.SqlClient and hands the work
// on to MariaDB, in the database named at login, with the login's user and password.
// Start: dotnet run --project stubs/SqlServer -- <port> [mariadbHost[:port]]
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MySqlConnector;

namespace SqlServerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1 || !int.TryParse(args[0], out int port))
			{
				Console.Error.WriteLine("usage: SqlServer <port> [mariadbHost[:port]]");
				return 2;
			}
			string[] maria = (args.Length > 1 ? args[1] : "127.0.0.1:3306").Split(':');
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port + ", MariaDB at " + maria[0] + ":" + (maria.Length > 1 ? maria[1] : "3306"));
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Session session = new Session(client, maria[0], maria.Length > 1 ? int.Parse(maria[1]) : 3306);
				new Thread(session.Run) { IsBackground = true }.Start();
			}
		}
	}

	/// <summary>An error as SQL Server reports it.</summary>
	public sealed class TsqlError : Exception
	{
		public int Number, Severity, Line;
		public string Procedure;

		public TsqlError(int number, string message, int line, int severity = 16) : base(message)
		{
			Number = number;
			Line = line;
			Severity = severity;
		}
	}

	/// <summary>One client connection and its MariaDB connection.</summary>
	public sealed partial class Session
	{
		private static readonly string ServerName = Environment.MachineName;
		private readonly TcpClient client;
		private readonly Stream net;
		private readonly TdsOut output;
		private readonly string mariaHost;
		private readonly int mariaPort;
		private MySqlConnection db;
		private string user, password, loginDatabase, database;
		private bool nocount, inTransaction;
		private HashSet<string> stringNames;
		private long transactionId, rowCount;

		public Session(TcpClient client, string mariaHost, int mariaPort)
		{
			this.client = client;
			this.mariaHost = mariaHost;
			this.mariaPort = mariaPort;
			net = client.GetStream();
			output = new TdsOut(net);
		}

		public void Run()
		{
			try
			{
				while (true)
				{
					byte[] payload = ReadMessage(out int type, out int status);
					if (payload == null || !Handle(type, status, payload))
						break;
				}
			}
			catch (IOException)
			{
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
			finally
			{
				db?.Dispose();
				client.Close();
			}
		}

		private byte[] ReadMessage(out int type, out int status)
		{
			MemoryStream body = new MemoryStream();
			byte[] header = new byte[8];
			type = status = -1;
			do
			{
				if (net.ReadAtLeast(header, 8, false) < 8)
					return null;
				if (type < 0)
				{
					type = header[0];
					status = header[1];
				}
				byte[] part = new byte[((header[2] << 8) | header[3]) - 8];
				net.ReadExactly(part, 0, part.Length);
				body.Write(part, 0, part.Length);
			}
			while ((header[1] & 1) == 0);
			return body.ToArray();
		}

		private bool Handle(int type, int status, byte[] payload)
		{
			switch (type)
			{
				case 0x12:
					output.Bytes(new byte[] { 0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 15, 0, 0x07, 0xD0, 0, 0, 2, 0, 0 });
					output.Flush(true);
					return true;
				case 0x10:
					return Login(payload);
				case 0x06:
					// SqlClient on Mono sends its attention after the response has come; it is acknowledged here.
					output.Done(0xFD, 0x20, 0, 0);
					output.Flush(true);
					return true;
				case 0x01:
				case 0x03:
				case 0x0E:
					try
					{
						if ((status & 0x18) != 0)
							Reset((status & 0x10) != 0);
						TdsIn input = new TdsIn(payload);
						input.SkipHeaders();
						if (type == 0x01)
						{
							RunBatch(input.Unicode((payload.Length - input.Pos) / 2), new Frame());
							output.Done(0xFD, 0, 0, 0);
						}
						else if (type == 0x03)
							RunRpc(input);
						else
							RunTransactionRequest(input);
					}
					catch (Exception e) when (e is not IOException)
					{
						SendError(e as TsqlError ?? (e is MySqlException m ? Translate(m, 1, null) : new TsqlError(50000, e.Message, 1)));
						output.Done(0xFD, 0x02, 0, 0);
					}
					output.Flush(true);
					return true;
				// Other message types, bulk load among them, end the connection here, where SQL
				// Server would serve them.
				default:
					return false;
			}
		}

		#region login
		private bool Login(byte[] p)
		{
			string Field(int at) => System.Text.Encoding.Unicode.GetString(p, BitConverter.ToUInt16(p, at), BitConverter.ToUInt16(p, at + 2) * 2);
			int requested = BitConverter.ToInt32(p, 8);
			user = Field(40);
			byte[] secret = new byte[BitConverter.ToUInt16(p, 46) * 2];
			Array.Copy(p, BitConverter.ToUInt16(p, 44), secret, 0, secret.Length);
			for (int i = 0; i < secret.Length; i++)
			{
				int b = secret[i] ^ 0xA5;
				secret[i] = (byte)(((b << 4) | (b >> 4)) & 0xFF);
			}
			password = System.Text.Encoding.Unicode.GetString(secret);
			loginDatabase = database = Field(68);
			try
			{
				Connect();
			}
			catch (MySqlException e)
			{
				bool noDatabase = e.Number == 1049;
				// The login-failure text ends with MariaDB's own message, which SQL Server's error
				// 18456 does not carry.
				output.Message(true, noDatabase ? 4060 : 18456, 1, noDatabase ? 11 : 14,
					noDatabase ? "Cannot open database \"" + database + "\" requested by the login. The login failed." : "Login failed for user '" + user + "'. " + e.Message,
					ServerName, "", 1);
				output.Done(0xFD, 0x02, 0, 0);
				output.Flush(true);
				return false;
			}
			int size = requested >= 512 && requested <= 32767 ? requested : 4096;
			output.EnvChange(1, database ?? "", "master");
			output.EnvChange(7, TdsOut.Collation, new byte[0]);
			output.EnvChange(2, "us_english", "");
			string program = "Microsoft SQL Server";
			output.Byte(0xAD);
			output.UShort(10 + program.Length * 2);
			output.Byte(1);
			output.Bytes(new byte[] { 0x74, 0, 0, 4 });
			output.BVarChar(program);
			output.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
			output.EnvChange(4, size.ToString(), "4096");
			output.Done(0xFD, 0, 0, 0);
			output.Flush(true);
			output.PacketSize = size;
			return true;
		}

		private void Connect()
		{
			MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder
			{
				Server = mariaHost,
				Port = (uint)mariaPort,
				UserID = user,
				Password = password,
				Database = loginDatabase ?? "",
				AllowUserVariables = true,
				ConvertZeroDateTime = true,
				DefaultCommandTimeout = 0,
				SslMode = MySqlSslMode.None,
				CharacterSet = "utf8mb4",
				IgnoreCommandTransaction = true,
			};
			db = new MySqlConnection(builder.ConnectionString);
			db.Open();
			Sql("SET SESSION sql_mode = CONCAT(@@sql_mode, ',PIPES_AS_CONCAT')");
		}

		/// <summary>The reset-connection flag of a pooled connection's next request.</summary>
		private void Reset(bool keepTransaction)
		{
			// With the keep-transaction flag only nocount is reset and the current database is
			// left as it is. SQL Server resets the other session state as well.
			if (!keepTransaction)
			{
				if (inTransaction)
					Sql("ROLLBACK");
				inTransaction = false;
				db.Dispose();
				database = loginDatabase;
				Connect();
			}
			nocount = false;
			output.EnvChange(18, new byte[0], new byte[0]);
		}
		#endregion

		#region transactions
		private void RunTransactionRequest(TdsIn input)
		{
			int request = input.UShort();
			// Only begin (5), commit (7) and rollback (8) are served; save-point and
			// distributed-transaction requests end in error 50000 here.
			if (request == 5)
			{
				int level = input.Byte();
				input.BVarChar();
				BeginTransaction(level);
			}
			else if (request == 7 || request == 8)
			{
				input.BVarChar();
				int flags = input.Byte();
				EndTransaction(request == 7);
				if ((flags & 1) != 0)
				{
					int level = input.Byte();
					input.BVarChar();
					BeginTransaction(level);
				}
			}
			else
				throw new TsqlError(50000, "Transaction manager request " + request + " is not supported by the stand-in.", 1);
			output.Done(0xFD, 0, 0, 0);
		}

		private void BeginTransaction(int level)
		{
			// TDS isolation level 5 is snapshot; here it runs as MariaDB REPEATABLE READ, not with
			// SQL Server's row versioning.
			string[] levels = { null, "READ UNCOMMITTED", "READ COMMITTED", "REPEATABLE READ", "SERIALIZABLE", "REPEATABLE READ" };
			if (level > 0 && level < levels.Length)
				Sql("SET TRANSACTION ISOLATION LEVEL " + levels[level]);
			Sql("START TRANSACTION");
			inTransaction = true;
			transactionId++;
			output.EnvChange(8, BitConverter.GetBytes(transactionId), new byte[0]);
		}

		private void EndTransaction(bool commit)
		{
			if (!inTransaction)
				throw new TsqlError(commit ? 3902 : 3903, "The " + (commit ? "COMMIT" : "ROLLBACK") + " TRANSACTION request has no corresponding BEGIN TRANSACTION.", 1);
			Sql(commit ? "COMMIT" : "ROLLBACK");
			inTransaction = false;
			output.EnvChange(commit ? 9 : 10, new byte[0], BitConverter.GetBytes(transactionId));
		}
		#endregion

		#region rpc
		public sealed class Arg
		{
			public string Name;
			public object Value;
			public bool Output, IsDefault;
			public ColType Wire;
			public string Variable;
		}

		private void RunRpc(TdsIn input)
		{
			while (!input.AtEnd)
			{
				int length = input.UShort();
				// Of the well-known procedure numbers only 10, sp_executesql, is known here; any
				// other, sp_prepare or sp_execute among them, gives an empty name.
				string procedure = length == 0xFFFF ? (input.UShort() == 10 ? "sp_executesql" : "") : input.Unicode(length);
				input.UShort();
				List<Arg> args = new List<Arg>();
				while (!input.AtEnd)
				{
					int peek = input.Byte();
					if (peek == 0xFF || peek == 0xFE)
						break;
					input.Pos--;
					Arg arg = new Arg { Name = input.BVarChar() };
					int flags = input.Byte();
					arg.Output = (flags & 1) != 0;
					arg.IsDefault = (flags & 2) != 0;
					arg.Value = input.TypedValue(out arg.Wire);
					args.Add(arg);
				}
				int more = input.AtEnd ? 0 : 1;
				Frame frame = new Frame { InProcedure = true };
				try
				{
					int status = 0;
					string name = RoutineName(procedure);
					if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
						ExecuteSql(args, frame);
					else
						status = CallProcedure(name, args, 1);
					output.Byte(0x79);
					output.Int(status);
					for (int i = 0; i < args.Count; i++)
						if (args[i].Output)
							output.ReturnValue(i, args[i].Name, args[i].Wire, args[i].Value);
					output.Done(0xFE, more, 0, 0);
				}
				catch (TsqlError e)
				{
					SendError(e);
					output.Done(0xFE, 0x02 | more, 0, 0);
				}
			}
		}

		/// <summary>sp_executesql: statement, declarations, then the declared parameters by name.</summary>
		private void ExecuteSql(List<Arg> args, Frame frame)
		{
			Dictionary<string, TsType> declared = new Dictionary<string, TsType>(StringComparer.OrdinalIgnoreCase);
			if (args.Count > 1 && args[1].Value is string declarations)
			{
				List<Token> t = TSql.Tokenize(declarations).FindAll(k => !k.Blank);
				for (int p = 0; p < t.Count; p++)
					if (t[p].Kind == Tk.Var)
					{
						string name = t[p].Text;
						p++;
						declared[name] = TSql.ReadType(t, ref p);
					}
			}
			for (int i = 2; i < args.Count; i++)
			{
				declared.TryGetValue(args[i].Name, out TsType type);
				frame.Vars[args[i].Name] = new Variable { Type = type, Value = type == null ? args[i].Value : type.Convert(args[i].Value) };
			}
			RunBatch(args.Count > 0 ? args[0].Value as string ?? "" : "", frame);
			for (int i = 2; i < args.Count; i++)
				if (args[i].Output)
					args[i].Value = frame.Vars[args[i].Name].Value;
		}

		private static string RoutineName(string name)
		{
			List<Token> parts = TSql.Tokenize(name).FindAll(k => k.Kind == Tk.Word || k.Kind == Tk.Quoted);
			return parts.Count == 0 ? name : parts[parts.Count - 1].Name;
		}
		#endregion

		private void SendError(TsqlError e)
		{
			output.Message(true, e.Number, 1, e.Severity, e.Message, ServerName, e.Procedure ?? "", Math.Max(1, e.Line));
		}
	}
}
