/*
 * Drives the generator form against a SQL Server database holding one table, Item, and checks the
 * SQL, Misc DAC and UI menu templates. One test runs every menu item and compares the output, the
 * object type and the keyword colouring with the Templates key files. Another runs the create
 * table, search and insert rows scripts on a second, empty database and compares its rows and
 * search results with the source. The remaining tests cover the user-picked template path and a
 * round trip of the generated resx through the resources editor. Each test opens its own form with
 * Item already loaded. They share the rows the static constructor writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using DACBuilder;
using Framework.DACCreator;
using MySqlConnector;
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// The SQL, Misc DAC and UI menus' templates on a table read through the SQL Server stand-in
	/// (database backend_i8; backend_i8b is the second database the SQL is executed on).
	/// </summary>
	public class SqlMiscUiTemplateTests
	{
		/// <summary>
		/// Runs once before the first test. It recreates both databases, so the second one starts
		/// without Item for the execute test.
		/// </summary>
		static SqlMiscUiTemplateTests()
		{
			FormHarness.Maria("DROP DATABASE IF EXISTS backend_i8; CREATE DATABASE backend_i8; DROP DATABASE IF EXISTS backend_i8b; CREATE DATABASE backend_i8b");
			Exec("backend_i8", "CREATE TABLE [dbo].[Item] ([Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY, [Name] nvarchar(50) NOT NULL, [Price] decimal(10,2) NULL, [Added] datetime NULL, [Active] bit NULL)");
			// Adding and deleting Gone leaves ids 1, 2 and 4, with the identity already past 3.
			// The copy must therefore keep explicit ids, and its next insert yields 5. O'Brien
			// checks quote doubling, and Ann leaves nullable columns NULL.
			Exec("backend_i8", "INSERT INTO Item (Name, Price, Added, Active) VALUES (N'O''Brien', 10.50, '2001-02-03 04:05:06', 1); INSERT INTO Item (Name) VALUES (N'Ann'); INSERT INTO Item (Name) VALUES (N'Gone'); DELETE FROM Item WHERE Name = N'Gone'; INSERT INTO Item (Name, Active) VALUES (N'Bo', 0)");
		}

		private static string Standin(string database)
		{
			// Only the catalog differs between the two databases, so resetting ConnectionString
			// with this is enough to point the form at the other one.
			return "Data Source=127.0.0.1,14330;Initial Catalog=" + database + ";User ID=backend;Password=backend";
		}

		/// <summary>
		/// Fill opens and closes the connection itself and keeps the first result set. A batch
		/// whose leading statements return nothing, such as the INSERT before SELECT
		/// SCOPE_IDENTITY, still yields the later SELECT's rows.
		/// </summary>
		private static DataTable Exec(string database, string sql)
		{
			using (SqlConnection c = new SqlConnection(Standin(database)))
			{
				DataTable t = new DataTable();
				new SqlDataAdapter(sql, c).Fill(t);
				return t;
			}
		}

		private static string[] Rows(DataTable t)
		{
			// Joins each row's values with | using the invariant culture, so decimals and dates
			// compare the same on any machine; DBNull converts to an empty string.
			return t.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray.Select(v => Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)))).ToArray();
		}

		/// <summary>The form on backend_i8 through the stand-in, with the table Item loaded.</summary>
		private static FormHarness Open()
		{
			FormHarness h = new FormHarness(f => { f.Set("dbType", DBTypes.SqlServer); f.Set("ConnectionString", Standin("backend_i8")); });
			// Every generator handler tested below works from the structure this handler loads, so
			// Open always runs it first.
			h.Get<ComboBox>("cboTables").SelectedValue = "Item";
			h.Call("mnuStructureGetTable_Click");
			return h;
		}

		/// <summary>Runs a menu handler on a clean editor; returns the code, with no dialog but the parameter dialog (answered OK) and no error shown.</summary>
		private static string Generate(FormHarness h, string handler)
		{
			// Clearing the dirty flag, the dialog log and the status list, and answering every
			// dialog OK, lets the two asserts below attribute any extra dialog or status line to
			// this handler alone.
			h.Set("bIsDirty", false);
			h.Dialogs.Clear();
			h.Get<ListView>("lvOperationsState").Items.Clear();
			h.Answer = f => DialogResult.OK;
			h.Call(handler);
			Assert.Empty(h.Dialogs.Where(d => d != "Parameters"));
			Assert.Empty(h.Get<ListView>("lvOperationsState").Items);
			return h.Code;
		}

		private static List<string> Errors(FormHarness h)
		{
			return h.Get<ListView>("lvOperationsState").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
		}

		/// <summary>Answers a file dialog as a user would: types the path and presses Open.</summary>
		private static DialogResult Pick(Form dialog, string path)
		{
			List<Control> all = new List<Control>();
			// Breadth-first walk that collects every nested control, since the file name box and
			// the Open button sit inside child containers.
			for (Queue<Control> q = new Queue<Control>(new Control[] { dialog }); q.Count > 0; )
				foreach (Control c in q.Dequeue().Controls) { all.Add(c); q.Enqueue(c); }
			// The exact-type check skips ComboBox subclasses, leaving the editable DropDown box
			// that accepts a typed path.
			all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
			// The Replace drops the & accelerator marker so a label such as &Open still matches.
			all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
			return DialogResult.OK;
		}

		[Fact]
		public void EveryMenuItemGeneratesFromTheLoadedTableWithItsColourCoding()
		{
			string[] columns = { "Id", "Name", "Price", "Added", "Active" };
			// Each entry gives the handler, the suffix of its Templates key file, the ObjectType
			// it must set, and whether the output must name every column. The three fixed SQL
			// routines are false; their headers are checked after the loop.
			var items = new List<Tuple<string, string, ObjectTypes, bool>>
			{
				Tuple.Create("mnuSpSearch_Click", "SQL", ObjectTypes.SQL, true),
				Tuple.Create("mnuSpSQLCreateTable_Click", "SQL", ObjectTypes.SQL, true),
				Tuple.Create("mnuSpSQLGenerateInsertRows_Click", "SQL", ObjectTypes.SQL, true),
				Tuple.Create("mnuSpOracleProcedures_Click", "SQL", ObjectTypes.SQL, true),
				Tuple.Create("mnuSpfnGetExtendedProperty_fn_Click", "SQL", ObjectTypes.SQL, false),
				Tuple.Create("mnuSpGetTableColumnsXML_sp_Click", "SQL", ObjectTypes.SQL, false),
				Tuple.Create("mnuSpGetRoutineParametersXML_sp_Click", "SQL", ObjectTypes.SQL, false),
				Tuple.Create("mnuMiscDACPHPDAC_Click", "CSharp", ObjectTypes.PHP_DAC, true),
				Tuple.Create("mnuMiscDACPHPDataAccess_Click", "CSharp", ObjectTypes.PHP_DAC, true),
				Tuple.Create("mnuMiscDACVB60DAC_Click", "VisualBasic", ObjectTypes.VB60_DAC, true),
				Tuple.Create("mnuMiscDACVBScriptDAC_Click", "VisualBasic", ObjectTypes.VBScript_DAC, true),
				Tuple.Create("mnuMiscDACJScriptDAC_Click", "CSharp", ObjectTypes.JScript_DAC, true),
				Tuple.Create("mnuUIGenerateWebForm_Click", "UI_ASPX", ObjectTypes.UI_ASPX, true),
				Tuple.Create("mnuUIGenerateWebUserControl_Click", "UI_ASCX", ObjectTypes.UI_ASCX, true),
				Tuple.Create("mnuUIGenerateHTML_Click", "UI_HTML", ObjectTypes.UI_HTML, true),
				Tuple.Create("mnuUIGenerateWindowsForm_resx_Click", "XML", ObjectTypes.UI_RESX, true),
			};
			string[] languages = { "CSharp", "VisualBasic", "JScript", "VJSharp", "VisualC" };
			using (FormHarness h = Open())
			{
				// For language index i, both UI DAC handlers run once. The methods variant expects
				// ObjectType i + 1, so VisualC at index 4 expects (ObjectTypes)5.
				foreach (var item in items.Concat(languages.SelectMany((l, i) => new[] {
					Tuple.Create("mnuUISimpleDAC_Click#" + i, l, ObjectTypes.UI_DAC, true),
					Tuple.Create("mnuUISimpleDACMethods_win_Click#" + i, l, (ObjectTypes)(i + 1), true) })))
				{
					// The part after # is the cboLanguages index to select before the handler
					// runs.
					string[] handler = item.Item1.Split('#');
					if (handler.Length > 1) h.Get<ComboBox>("cboLanguages").SelectedIndex = int.Parse(handler[1]);
					string code = Generate(h, handler[0]);
					Assert.True(code.Length > 100, item.Item1);
					// When Item4 is false, the filter yields no columns and nothing is required.
					foreach (string column in columns.Where(c => item.Item4))
						Assert.True(code.Contains(column), item.Item1 + " lacks " + column);
					Assert.Equal(item.Item3, h.Get<ObjectTypes>("ObjectType"));
					XmlDocument keys = new XmlDocument();
					keys.Load("Templates/keys_" + item.Item2 + ".xml");
					// The coding regex must contain all keys of the file joined by | in file
					// order, and the editor colour must be the named colour in the root's color
					// attribute.
					Assert.Contains(string.Join("|", keys.SelectNodes("//key").Cast<XmlNode>().Select(k => k.InnerText)), h.Get<Regex>("reCoding").ToString());
					Assert.Equal(Color.FromName(((XmlElement)keys.DocumentElement).GetAttribute("color")), h.Get<Color>("color"));
				}
				Assert.Contains("CREATE FUNCTION [dbo].[fnGetExtendedProperty]", Generate(h, "mnuSpfnGetExtendedProperty_fn_Click"));
				Assert.Contains("FOR XML PATH('table')", Generate(h, "mnuSpGetTableColumnsXML_sp_Click"));
				Assert.Contains("FOR XML PATH('routine')", Generate(h, "mnuSpGetRoutineParametersXML_sp_Click"));
			}
		}

		[Fact]
		public void CreateTableSearchAndInsertRowsExecutedOnASecondDatabaseRecreateTheTableAndItsRows()
		{
			using (FormHarness h = Open())
			{
				// The rows script is generated while the form still points at backend_i8, then
				// replayed on the second database after the table and search procedure exist.
				string rows = Generate(h, "mnuSpSQLGenerateInsertRows_Click");
				// The name's quote stays doubled, the decimal keeps two places, and the datetime
				// is written with a T between date and time.
				Assert.Contains("N'O''Brien', 10.50, '2001-02-03T04:05:06', 1)", rows);
				// Bo keeps id 4 across the gap, and its unset Price and Added are written as
				// explicit NULLs.
				Assert.Contains("(4, N'Bo', NULL, NULL, 0);", rows);
				h.Set("ConnectionString", Standin("backend_i8b"));
				// The order matters: the rows need the table, and the search procedure is checked
				// against those rows.
				foreach (string script in new[] { Generate(h, "mnuSpSQLCreateTable_Click"), Generate(h, "mnuSpSearch_Click"), rows })
				{
					Assert.EndsWith("\nGO", script.TrimEnd('\n'));
					h.Get<RichTextBox>("txtCode").Text = script;
					// Yes answers the confirmation prompt before execution; the status list must
					// then hold only the success line.
					h.Answer = f => DialogResult.Yes;
					h.Call("mnuSpExecute_Click");
					Assert.Equal(new[] { "The command(s) completed succesfully." }, Errors(h));
				}
			}
			string[] source = Rows(Exec("backend_i8", "SELECT * FROM Item ORDER BY Id"));
			Assert.Equal(3, source.Length);
			// With no arguments, Item_SEARCH must return every row in the same order as the
			// source.
			Assert.Equal(source, Rows(Exec("backend_i8b", "EXEC Item_SEARCH")));
			// The Name argument acts as a LIKE pattern. O'% matches only O'Brien, and Active = 0
			// with %o matches only Bo, the third source row.
			Assert.Equal(new[] { source[0] }, Rows(Exec("backend_i8b", "EXEC Item_SEARCH @Name = N'O''%'")));
			Assert.Equal(new[] { source[2] }, Rows(Exec("backend_i8b", "EXEC Item_SEARCH @Active = 0, @Name = N'%o'")));
			// The copied ids end at 4, so an insert on the copy gets 5, which shows the identity
			// was carried past the explicit ids.
			Assert.Equal(new[] { "5" }, Rows(Exec("backend_i8b", "INSERT INTO Item (Name) VALUES (N'New'); SELECT SCOPE_IDENTITY()")));
		}

		[Fact]
		public void OtherSqlTemplatesAppliesTheTemplateTheUserPicksAndNothingWhenCancelled()
		{
			string template = Path.GetFullPath("Templates/sp_sql_create_table.xsl");
			using (FormHarness h = Open())
			{
				h.Get<RichTextBox>("txtCode").Text = "kept";
				h.Set("bIsDirty", false);
				// With no answer that picks a file, the template dialog opens once and the editor
				// text stays as it was.
				h.Call("mnuSpOtherSqlTemplates_Click");
				Assert.Equal("kept", h.Code);
				Assert.Equal(new[] { "SQL procedure templates files" }, h.Dialogs);
				h.Dialogs.Clear();
				h.Answer = f => Pick(f, template);
				h.Call("mnuSpOtherSqlTemplates_Click");
				Assert.Equal(new[] { "SQL procedure templates files" }, h.Dialogs);
				// Kept before calling Generate, which replaces the editor text.
				string code = h.Code;
				// The picked file is the create table template, so its output must equal that
				// menu's output.
				Assert.Equal(Generate(h, "mnuSpSQLCreateTable_Click"), code);
			}
		}

		[Fact]
		public void WindowsFormResxOpensInTheResourcesEditor()
		{
			string file = Path.Combine(Path.GetTempPath(), "backend_i8_Item.resx");
			using (FormHarness h = Open())
			{
				File.WriteAllText(file, Generate(h, "mnuUIGenerateWindowsForm_resx_Click"));
				// Only the ResX open dialog receives the file; any other dialog is cancelled and
				// would show up in the dialog log.
				h.Answer = f => f.Text == "Open ResX file" ? Pick(f, file) : DialogResult.Cancel;
				using (frmResources editor = new frmResources())
				{
					editor.Show();
					// The handler is non-public, so it is invoked by reflection with a null
					// sender.
					typeof(frmResources).GetMethod("mnuResourcesOpen_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(editor, new object[] { null, EventArgs.Empty });
					// Lets pending window messages run before the grid is read.
					Application.DoEvents();
					Assert.Equal(new[] { "Open ResX file" }, h.Dialogs);
					DataTable data = ((DataView)((DataGrid)editor.Controls.Find("dgResources", true)[0]).DataSource).Table;
					Assert.Equal("Name", data.Select("name = 'lblName.Text'")[0]["value"]);
					// The grid shows values as text, so the Location entry appears as 120, 120.
					Assert.Equal("120, 120", data.Select("name = 'txtActive.Location'")[0]["value"]);
				}
			}
			// Reading the file directly checks the stored value is a Point, not just text.
			using (System.Resources.ResXResourceReader reader = new System.Resources.ResXResourceReader(file))
				Assert.Equal(new Point(8, 36), reader.Cast<System.Collections.DictionaryEntry>().First(e => (string)e.Key == "lblName.Location").Value);
		}
	}
}
