/*
 * Drives the form's .NET DAC and stored procedure templates against backend_dac over the SQL
 * Server connection and tests what the code they write does. Open loads a table's structure and
 * references, a menu writes code into the editor, Execute runs SQL and expects one success
 * message, and Compile builds C# into a library in the test folder and loads it. Since the
 * generated types are known only by name, Run, Field and Set reach their members by reflection.
 * SaveThroughComponent is the round trip shared by the plain and historic container tests.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using DACBuilder;
using DotNetScripting;
using Framework.DACCreator;
using Framework.DataAccess;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// The .NET DAC and stored procedure templates, driven through the form's menus against the
	/// SQL Server stand-in (database backend_dac, as the test config's ConnString).
	/// </summary>
	public class DacTemplateTests
	{
		const string Dac = "Data Source=127.0.0.1,14330;Initial Catalog=backend_dac;User ID=backend;Password=backend";
		/// <summary>
		/// The test assembly's folder: Framework libraries are referenced from here and compiled
		/// libraries are written here.
		/// </summary>
		static readonly string Bin = Path.GetDirectoryName(typeof(DacTemplateTests).Assembly.Location);

		/// <summary>
		/// Runs one non-query on a new connection that is closed again.
		/// </summary>
		static void Sql(string sql)
		{
			using (SqlConnection c = new SqlConnection(Dac))
			{
				c.Open();
				new SqlCommand(sql, c).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The form on the stand-in, the table's structure loaded and its base set; dialogs are
		/// answered Yes and the parameter dialog OK.
		/// </summary>
		static FormHarness Open(string table, string baseClass)
		{
			FormHarness h = new FormHarness(x => { x.Set("dbType", DBTypes.SqlServer); x.Set("ConnectionString", Dac); });
			h.Answer = f => f is frmParameters ? DialogResult.OK : DialogResult.Yes;
			// Without a table nothing is loaded or referenced; the key tables test needs only the
			// connection.
			if (table == null)
				return h;
			h.Get<ComboBox>("cboTables").SelectedValue = table;
			h.Call("mnuStructureGetTable_Click");
			h.Get<DataSet>("dsTable").Tables[0].Rows[0]["base"] = baseClass;
			// References the generated code compiles against; the container test later adds the
			// compiled container too.
			h.Get<ArrayList>("optionalAssemblies").AddRange(new[] { "System.dll", "System.Data.dll", "System.Xml.dll", Path.Combine(Bin, "Framework.dll"), Path.Combine(Bin, "Framework.DataAccess.dll") });
			return h;
		}

		/// <summary>
		/// Answers the parameter dialog with OK after setting its first parameter's value.
		/// </summary>
		static Func<Form, DialogResult> Parameter(string value)
		{
			return f =>
			{
				if (!(f is frmParameters))
					return DialogResult.Yes;
				((DataTable)typeof(frmParameters).GetField("dtParameters", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).Rows[0]["value"] = value;
				typeof(frmParameters).GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty });
				return DialogResult.OK;
			};
		}

		static string[] Errors(FormHarness h)
		{
			return h.Get<ListView>("lvOperationsState").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
		}

		static void Execute(FormHarness h)
		{
			h.Call("mnuSpExecute_Click");
			// The single expected entry is the program's success text as it spells it.
			Assert.Equal(new[] { "The command(s) completed succesfully." }, Errors(h));
		}

		/// <summary>
		/// Compiles the editor's code with the program's Compile, then into a library beside the
		/// tests through the same dnml, which it loads.
		/// </summary>
		static Assembly Compile(FormHarness h, string file)
		{
			// Clearing dialogs makes the success dialog checked next come from this compile.
			h.Dialogs.Clear();
			h.Call("mnuDACCompile_Click");
			Assert.Equal(new string[0], Errors(h));
			Assert.Contains("Compile successful!", h.Dialogs);
			string path = Path.Combine(Bin, file + ".dll");
			// dnmlCode is called through the harness and its text compiled to path; a failed
			// compile fails the assert before LoadFrom.
			Assert.True(new DotNetScriptEngine().Compile((string)h.Call("dnmlCode"), path));
			return Assembly.LoadFrom(path);
		}

		static object Run(object target, string method, params object[] args)
		{
			// The overload is found by the arguments' runtime types, so Read(id) looks for
			// Read(Int32) and no argument may be null.
			return target.GetType().GetMethod(method, args.Select(a => a.GetType()).ToArray()).Invoke(target, args);
		}

		/// <summary>
		/// Generated properties return field objects; the value is their Value property.
		/// </summary>
		static object Field(object row, string property)
		{
			object field = row.GetType().GetProperty(property).GetValue(row, null);
			return field.GetType().GetProperty("Value").GetValue(field, null);
		}

		static void Set(object row, string property, object value)
		{
			object field = row.GetType().GetProperty(property).GetValue(row, null);
			field.GetType().GetProperty("Value").SetValue(field, value, null);
		}

		/// <summary>
		/// Procedures from sp_sql (or sp_sql_historic), a container and a component compiled by the
		/// program; they insert, read, update and delete a row. Returns the row's last state.
		/// </summary>
		static object SaveThroughComponent(string table, string baseClass, string columns)
		{
			// The table always has Id, Name and Salary; columns starts with a comma when it adds
			// more.
			Sql("DROP TABLE IF EXISTS " + table + "; CREATE TABLE " + table + " (Id int IDENTITY(1,1) PRIMARY KEY, Name varchar(50) NOT NULL, Salary decimal(10,2) NULL" + columns + ")");
			using (FormHarness h = Open(table, baseClass))
			{
				h.Call("mnuSpGenerate_Click");
				Execute(h);
				h.Call("mnuDACDataAccessContainer_SQL_Click");
				Assembly container = Compile(h, table + "Container");
				// The component is compiled against the container just built, so its location is
				// added to the references first.
				h.Get<ArrayList>("optionalAssemblies").Add(container.Location);
				h.Call("mnuDACDataAccessComponent_SQL_Click");
				Assembly component = Compile(h, table + "Component");

				// The 7 and 3 passed to the component reappear in the historic test as UserInsert,
				// UserUpdate and CodeID.
				object dac = Activator.CreateInstance(component.GetType("Framework.Common." + table + "Component"), 7, 3);
				object row = Activator.CreateInstance(container.GetType("Framework.Common." + table));
				Set(row, "Name", "Ann");
				Set(row, "Salary", 10.5m);
				Run(dac, "Insert", row);
				// Insert fills Id on the row it was given.
				int id = (int)Field(row, "Id");
				Assert.True(id > 0);
				object read = Run(dac, "Read", id);
				Assert.Equal("Ann", Field(read, "Name"));
				Assert.Equal(10.5m, Field(read, "Salary"));
				Set(read, "Name", "Bob");
				Run(dac, "Update", read);
				Assert.Equal("Bob", Field(Run(dac, "Read", id), "Name"));
				Run(dac, "Delete", read);
				// Read after Delete: null for a plain container, the kept row for a historic one.
				return Run(dac, "Read", id);
			}
		}

		[Fact]
		public void ContainerAndComponentSaveARowThroughTheSpSqlProcedures()
		{
			Assert.Null(SaveThroughComponent("i5_person", "DataContainer", ""));
		}

		[Fact]
		public void HistoricContainerKeepsTheDeletedRowWithItsEndDate()
		{
			// Extra columns for the historic container: users, audit dates, code and validity
			// dates.
			object row = SaveThroughComponent("i5_historic", "HistoricDataContainer", ", InsUsr int NULL, UpdUsr int NULL, InsDt datetime NULL, UpdDt datetime NULL, code int NULL, dtIni datetime NULL, dtFin datetime NULL");
			Assert.Equal("Bob", Field(row, "Name"));
			Assert.Equal(7, Field(row, "UserInsert"));
			Assert.Equal(7, Field(row, "UserUpdate"));
			Assert.Equal(3, Field(row, "CodeID"));
			// DataFin is set no earlier than DataIni.
			Assert.True((DateTime)Field(row, "DataFin") >= (DateTime)Field(row, "DataIni"));
		}
	
		/// <summary>
		/// The simple DAC's round trip; a NULL reads as the field's default, and the -1 of an
		/// integer column goes back as NULL.
		/// </summary>
		[Fact]
		public void SimpleDacAddsReadsEditsAndDeletesARow()
		{
			Sql("DROP TABLE IF EXISTS i5_simple; CREATE TABLE i5_simple (Id int IDENTITY(1,1) PRIMARY KEY, Name varchar(50) NOT NULL, Born datetime NOT NULL, Boss int NULL, Pay decimal(9,2) NULL, Hired datetime NULL)");
			using (FormHarness h = Open("i5_simple", "DataContainer"))
			{
				h.Call("mnuSpGenerate_Click");
				Execute(h);
				h.Call("mnuSpSelectByPK_Click");
				Execute(h);
				h.Call("mnuDACSimpleDAC_Click");
				Type type = Compile(h, "i5_simpleDAC").GetType("Framework.Common.DACi5_simple");
				object dac = Activator.CreateInstance(type);
				type.GetProperty("ConnectionString").SetValue(dac, Dac, null);
				type.GetProperty("Name").SetValue(dac, "Ann", null);
				Assert.True((bool)Run(dac, "Add"));
				// Pay and Hired are set to NULL in the database so Read meets NULLs: Boss gives
				// -1, Pay gives 0.
				Sql("UPDATE i5_simple SET Pay = NULL, Hired = NULL");
				int id = (int)type.GetProperty("Id").GetValue(dac, null);
				object other = Activator.CreateInstance(type);
				type.GetProperty("ConnectionString").SetValue(other, Dac, null);
				type.GetProperty("Id").SetValue(other, id, null);
				Assert.True((bool)Run(other, "Read"));
				Assert.Equal("Ann", type.GetProperty("Name").GetValue(other, null));
				Assert.Equal(-1, type.GetProperty("Boss").GetValue(other, null));
				Assert.Equal(0m, type.GetProperty("Pay").GetValue(other, null));
				type.GetProperty("Name").SetValue(other, "Bob", null);
				// Edit writes Boss's -1 back, which the query below reads as NULL.
				Assert.True((bool)Run(other, "Edit"));
				using (SqlConnection c = new SqlConnection(Dac))
				{
					c.Open();
					Assert.Equal(DBNull.Value, new SqlCommand("SELECT Boss FROM i5_simple", c).ExecuteScalar());
				}
				// The first object, still holding its Id, rereads the row edited by the second.
				Assert.True((bool)Run(dac, "Read"));
				Assert.Equal("Bob", type.GetProperty("Name").GetValue(dac, null));
				Assert.True((bool)Run(dac, "Delete"));
				// Read reports false once the row is gone.
				Assert.False((bool)Run(dac, "Read"));
			}
		}

		/// <summary>
		/// File > Save as writes the editor's text as it is, long lines unwrapped, and the saved
		/// schema declares the encoding it is written in.
		/// </summary>
		[Fact]
		public void SavedFilesHoldTheEditorsTextAndTheSchemaLoads()
		{
			Sql("DROP TABLE IF EXISTS i12_invoice; CREATE TABLE i12_invoice (InvoiceId int IDENTITY(1,1) PRIMARY KEY, Customer nvarchar(60) NOT NULL, Amount decimal(10,2) NULL)");
			string cs = Path.Combine(Path.GetTempPath(), "i12_invoice.cs"), xsd = Path.ChangeExtension(cs, "xsd");
			// Earlier files are deleted so the comparisons read this run's output.
			File.Delete(cs);
			File.Delete(xsd);
			using (FormHarness h = Open("i12_invoice", "DataContainer"))
			{
				foreach (string file in new[] { cs, xsd })
				{
					// Reset each pass because the save dialog answer below replaces it.
					h.Answer = f => f is frmParameters ? DialogResult.OK : DialogResult.Yes;
					h.Call(file == cs ? "mnuDACDataAccessContainer_SQL_Click" : "mnuDACGenerateSchema_Click");
					h.Answer = EditorToolsTests.Choose(file);
					h.Call("mnuFileSaveAs_Click");
					Assert.Equal(h.Code, File.ReadAllText(file));
				}
				// The container's text names the procedures it calls.
				Assert.Contains("i12_invoice_INSERT, _UPDATE and _DELETE", File.ReadAllText(cs));
				using (XmlReader reader = XmlReader.Create(xsd))
					Assert.NotNull(XmlSchema.Read(reader, null).Elements);
			}
		}

		/// <summary>
		/// KeyTables and GET_NEXT_ID under the table name edited in the parameter dialog (Cancel
		/// generates nothing); GetNextId and the generated execRoutine class count from 1.
		/// </summary>
		[Fact]
		public void GetNextIdCountsInTheKeyTablesOfTheParameterDialog()
		{
			Sql("DROP TABLE IF EXISTS I5_KeyTables");
			using (FormHarness h = Open(null, null))
			{
				// Cancel in the parameter dialog leaves the editor empty.
				h.Answer = f => DialogResult.Cancel;
				h.Call("mnuSpKeyTables_tbl_Click");
				Assert.Equal("", h.Code.Trim());
				h.Answer = Parameter("I5_KeyTables");
				h.Call("mnuSpKeyTables_tbl_Click");
				Execute(h);
				h.Call("mnuSpGET_NEXT_ID_sp_Click");
				Assert.Contains("[dbo].[I5_KeyTables]", h.Code);
				Execute(h);
				// GetNextId gives 1 then 2 from the key table just created.
				Assert.Equal(1, DataAccessComponent.GetNextId(typeof(PersonContainer)));
				Assert.Equal(2, DataAccessComponent.GetNextId(typeof(PersonContainer)));

				h.Call("mnuStructureRefreshRoutinesList_Click");
				h.Get<ComboBox>("cboTables").SelectedValue = "GBL_GETNEXTID";
				h.Call("mnuStructureGetRoutine_Click");
				h.Answer = f => f is frmParameters ? DialogResult.OK : DialogResult.Yes;
				h.Get<ArrayList>("optionalAssemblies").AddRange(new[] { "System.dll", "System.Data.dll", "System.Xml.dll" });
				h.Call("mnuDACExecRoutine_Click");
				MethodInfo execute = Compile(h, "i5_exec").GetType("Framework.Common.ExecGBL_GETNEXTID").GetMethod("Execute");
				// args[2] is read back after Invoke, so Execute returns the value by reference; 3
				// follows the 1 and 2 already taken.
				object[] args = { Dac, "Person", 0 };
				execute.Invoke(null, args);
				Assert.Equal(3, args[2]);
				// Languages 1 to 4 are checked only as text, not compiled.
				for (int language = 1; language < 5; language++)
				{
					h.Get<ComboBox>("cboLanguages").SelectedIndex = language;
					h.Call("mnuDACExecRoutine_Click");
					Assert.Contains("GBL_GETNEXTID", h.Code);
					Assert.Contains("LastVal", h.Code);
				}
			}
		}

		/// <summary>
		/// Every language and provider: the DAC templates give text naming the columns, and the
		/// namespace edited in the parameter dialog; the schema loads as the table's DataSet.
		/// </summary>
		[Fact]
		public void EveryLanguageAndProviderNamesTheColumns()
		{
			Sql("DROP TABLE IF EXISTS i5_text; CREATE TABLE i5_text (Code varchar(10) NOT NULL PRIMARY KEY, Amount decimal(9,2) NULL, Seen datetime NULL)");
			using (FormHarness h = Open("i5_text", "DataContainer"))
			{
				// The parameter answer sets the namespace to My.Space, so each text must contain
				// My.
				h.Answer = Parameter("My.Space");
				string[] menus = { "mnuDACSimpleDAC_Click", "mnuDACSimpleDACOleDb_Click", "mnuDACSimpleDACOdbc_Click", "mnuDACDataAccessContainer_SQL_Click",
					"mnuDACDataAccessContainer_OleDb_Click", "mnuDACDataAccessContainer_Odbc_Click", "mnuToolsDACExample_Click" };
				// Five languages, index 0 to 4, each through every container and simple DAC menu
				// and then the component menus.
				for (int language = 0; language < 5; language++)
				{
					h.Get<ComboBox>("cboLanguages").SelectedIndex = language;
					foreach (string menu in menus)
					{
						h.Call(menu);
						Assert.Equal(new string[0], Errors(h));
						Assert.Contains("My", h.Code);
						Assert.Contains("Amount", h.Code);
						Assert.Contains("Seen", h.Code);
					}
					foreach (string menu in new[] { "mnuDACDataAccessComponent_SQL_Click", "mnuDACDataAccessComponent_OleDb_Click", "mnuDataAccessComponent_Odbc_Click" })
					{
						h.Call(menu);
						Assert.Equal(new string[0], Errors(h));
						Assert.Contains("i5_textComponent", h.Code);
					}
				}
				h.Call("mnuDACGenerateSchema_Click");
				DataSet schema = new DataSet();
				// The schema text must load into a DataSet with the table's columns in order,
				// Amount as decimal and Code as key.
				schema.ReadXmlSchema(new StringReader(h.Code));
				DataTable table = schema.Tables["i5_text"];
				Assert.Equal(new[] { "Code", "Amount", "Seen" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
				Assert.Equal(typeof(decimal), table.Columns["Amount"].DataType);
				Assert.Equal("Code", table.PrimaryKey.Single().ColumnName);
			}
		}
	}
}
