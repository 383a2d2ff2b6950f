/*
 * Opens the DACBuilder form on the configured MySQL database, whose Person table and PersonView
 * view the static constructor rebuilds, and checks what the form lists at start, how the Structure
 * menus filter and fill tables, views and column details, the XML of a table, Create table from
 * string, and the Compile menu.
 */
using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MySqlConnector;
using Framework.DACCreator;
using Xunit;

namespace Backend.Tests
{
	public class DACBuilderStartTests
	{
		static DACBuilderStartTests()
		{
			FormHarness.MysqlExec("DROP VIEW IF EXISTS PersonView; DROP TABLE IF EXISTS Person;" +
				"CREATE TABLE Person (PersonId INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(50) NOT NULL, Salary DECIMAL(10,2) NULL);" +
				"CREATE VIEW PersonView AS SELECT PersonId, Name FROM Person; INSERT INTO Person (Name, Salary) VALUES ('Ann', 10.5);");
		}

		[Fact]
		public void StartListsTablesLanguagesMenusAndTheSavedFont()
		{
			// The saved font is written under HKCU before the form opens and deleted afterwards,
			// so other tests start without it.
			RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\DACBuilder");
			key.SetValue("keyFontSize", 14);
			key.SetValue("keyFontStyle", (int)FontStyle.Bold);
			key.Close();
			try
			{
				using (FormHarness h = new FormHarness())
				{
					Assert.Empty(h.Dialogs);
					DataTable tables = (DataTable)h.Get<ComboBox>("cboTables").DataSource;
					// At start both kinds are listed: the table Person and the view PersonView.
					Assert.Equal(new object[] { "Person", "PersonView" }, tables.Rows.Cast<DataRow>().Select(r => r["Name"]).ToArray());
					ComboBox languages = h.Get<ComboBox>("cboLanguages");
					Assert.Equal(new object[] { "CSharp", "VisualBasic", "JScript", "VJSharp", "VisualC", "SQL" }, new System.Collections.ArrayList(languages.Items).ToArray());
					Assert.Contains(h.Get<ContextMenu>("standardAssembliesMenu").MenuItems.Cast<MenuItem>(), m => m.Text == "System.Data.dll");
					Assert.Contains(h.Get<MenuItem>("mnuToolsConnectionStrings").MenuItems.Cast<MenuItem>(), m => m.Text == "MySql");
					Font font = h.Get<RichTextBox>("txtCode").Font;
					Assert.Equal(14f, font.Size);
					Assert.True(font.Bold);
				}
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKey("SOFTWARE\\DACBuilder");
			}
		}

		[Fact]
		public void MysqlStructureTogglesRefreshGetTableAndGetXml()
		{
			using (FormHarness h = new FormHarness())
			{
				// Each of the two menus toggles its kind: Views off leaves Person; Views back on
				// and Tables off leaves PersonView; Views off too leaves nothing, so DataSource is
				// null.
				h.Call("mnuStructureViews_Click");
				ComboBox tables = h.Get<ComboBox>("cboTables");
				Assert.Equal(1, ((DataTable)tables.DataSource).Rows.Count);
				h.Call("mnuStructureViews_Click");
				h.Call("mnuStructureTables_Click");
				Assert.Equal(1, ((DataTable)tables.DataSource).Rows.Count);
				Assert.Equal("PersonView", ((DataTable)tables.DataSource).Rows[0]["Name"]);
				h.Call("mnuStructureViews_Click");
				Assert.Null(tables.DataSource);
				h.Call("mnuStructureTables_Click");
				// A table made after the form opened shows only after Refresh; views are still
				// off, so the list is Added and Person.
				FormHarness.MysqlExec("CREATE TABLE IF NOT EXISTS Added (Id INT PRIMARY KEY)");
				h.Call("mnuStructureRefresh_Click");
				Assert.Equal(new object[] { "Added", "Person" }, ((DataTable)tables.DataSource).Rows.Cast<DataRow>().Select(r => r["Name"]).ToArray());
				FormHarness.MysqlExec("DROP TABLE Added");
				h.Call("mnuStructureRefresh_Click");
				tables.SelectedValue = "Person";

				// dsTable's first table holds the table's row and its second one row per column in
				// column order, with flags as YES or NO and sizes as strings, e.g. 10 and 2 for
				// DECIMAL(10,2) and 50 for VARCHAR(50).
				h.Call("mnuStructureGetTable_Click");
				DataSet ds = h.Get<DataSet>("dsTable");
				Assert.Equal("Person", ds.Tables[0].Rows[0]["name"]);
				// The columns grid is bound to the default view of the first table.
				Assert.Same(ds.Tables[0].DefaultView, h.Get<DataGrid>("dgColumns").DataSource);
				DataRow id = ds.Tables[1].Rows[0];
				Assert.Equal(new object[] { "PersonId", "int", "NO", "YES", "YES" }, new object[] { id["column_name"], id["data_type"], id["is_nullable"], id["is_identity"], id["is_primary_key"] });
				DataRow salary = ds.Tables[1].Rows[2];
				Assert.Equal(new object[] { "decimal", "10", "2", "YES", "NO" }, new object[] { salary["data_type"], salary["numeric_precision"], salary["numeric_scale"], salary["is_nullable"], salary["is_identity"] });
				Assert.Equal("50", ds.Tables[1].Rows[1]["character_maximum_length"]);

				// GetXML puts the loaded table and its columns into the editor as XML.
				h.Call("mnuToolsGetXML_Click");
				Assert.Contains("<table name=\"Person\"", h.Code);
				Assert.Contains("column_name=\"Salary\"", h.Code);
			}
		}

		/// <summary>
		/// Structure > Create table from string: Table1 with the editor's columns, in the layout of
		/// the selected table as the configured MySQL gives it; its CREATE TABLE runs on the stand-in.
		/// </summary>
		[Fact]
		public void CreateTableFromStringGivesTable1WhoseCreateTableRuns()
		{
			FormHarness.Maria("CREATE DATABASE IF NOT EXISTS backend_i14; DROP TABLE IF EXISTS backend_i14.Table1");
			using (FormHarness h = new FormHarness())
			{
				h.Answer = f => DialogResult.Yes;
				h.Get<ComboBox>("cboTables").SelectedValue = "Person";
				// Each column is name#type, with #length where the type takes one, ended by |.
				h.Get<RichTextBox>("txtCode").Text = "Code#varchar#10|Qty#int|";
				h.Get<MenuItem>("mnuStructureCreateTableFromString").PerformClick();
				h.Call("mnuSpSQLCreateTable_Click");
				Assert.Contains("CREATE TABLE [dbo].[Table1] (\n\t[Code] varchar(10) NULL,\n\t[Qty] int NULL\n)", h.Code);
				// The script is run on the SQL Server connection into backend_i14, then checked
				// straight through MySQL on port 3306.
				h.Set("ConnectionString", "Data Source=127.0.0.1,14330;Initial Catalog=backend_i14;User ID=backend;Password=backend");
				h.Call("mnuSpExecute_Click");
				using (MySqlConnection c = new MySqlConnection("Server=127.0.0.1;Port=3306;Database=backend_i14;User ID=backend;Password=backend"))
				{
					c.Open();
					MySqlDataReader r = new MySqlCommand("SELECT GROUP_CONCAT(COLUMN_NAME, ' ', DATA_TYPE, ' ', IFNULL(CHARACTER_MAXIMUM_LENGTH, '') ORDER BY ORDINAL_POSITION) FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = 'backend_i14' AND TABLE_NAME = 'Table1'", c).ExecuteReader();
					r.Read();
					// Qty has no maximum length, so IFNULL gives an empty string and a trailing
					// space.
					Assert.Equal("Code varchar 10,Qty int ", r.GetString(0));
				}
				// Three columns of Person carry a data_type, as read by CommonGenerator.
				Assert.Equal(3, new CommonGenerator("Person").GetTableStructure().SelectNodes("/table/column[@data_type]").Count);
				h.Get<RichTextBox>("txtCode").Text = "class A {}";
				// The UI Compile menu on a bare class reports success as its last dialog.
				h.Get<MenuItem>("mnuUICompile").PerformClick();
				Assert.Equal("Compile successful!", h.Dialogs.Last());
			}
		}
	}
}
