using System.Data;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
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
				FormHarness.MysqlExec("CREATE TABLE IF NOT EXISTS Added (Id INT PRIMARY KEY)");
				h.Call("mnuStructureRefresh_Click");
				Assert.Equal(new object[] { "Added", "Person" }, ((DataTable)tables.DataSource).Rows.Cast<DataRow>().Select(r => r["Name"]).ToArray());
				FormHarness.MysqlExec("DROP TABLE Added");
				h.Call("mnuStructureRefresh_Click");
				tables.SelectedValue = "Person";

				h.Call("mnuStructureGetTable_Click");
				DataSet ds = h.Get<DataSet>("dsTable");
				Assert.Equal("Person", ds.Tables[0].Rows[0]["name"]);
				Assert.Same(ds.Tables[0].DefaultView, h.Get<DataGrid>("dgColumns").DataSource);
				DataRow id = ds.Tables[1].Rows[0];
				Assert.Equal(new object[] { "PersonId", "int", "NO", "YES", "YES" }, new object[] { id["column_name"], id["data_type"], id["is_nullable"], id["is_identity"], id["is_primary_key"] });
				DataRow salary = ds.Tables[1].Rows[2];
				Assert.Equal(new object[] { "decimal", "10", "2", "YES", "NO" }, new object[] { salary["data_type"], salary["numeric_precision"], salary["numeric_scale"], salary["is_nullable"], salary["is_identity"] });
				Assert.Equal("50", ds.Tables[1].Rows[1]["character_maximum_length"]);

				h.Call("mnuToolsGetXML_Click");
				Assert.Contains("<table name=\"Person\"", h.Code);
				Assert.Contains("column_name=\"Salary\"", h.Code);
			}
		}
	}
}
