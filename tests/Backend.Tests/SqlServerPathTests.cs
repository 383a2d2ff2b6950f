/*
 * Exercises the SQL Server path of the form against an empty database, backend_i4. One test
 * executes a three-batch script and reads the result back through the structure menus, DBHelper's
 * data export and the routine menus. The other checks that Parse reports errors for each batch
 * without creating anything, and that Execute reports a missing table. Open drops and recreates
 * the database, so each test starts empty. Errors joins each status line with its second column so
 * the asserts can check both.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Framework.DACCreator;
using Xunit;

namespace Backend.Tests
{
	public class SqlServerPathTests
	{
		const string Conn = "Data Source=127.0.0.1,14330;Initial Catalog=backend_i4;User ID=backend;Password=backend";

		static string[] Errors(FormHarness h)
		{
			return h.Get<ListView>("lvOperationsState").Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[1].Text).ToArray();
		}

		static FormHarness Open()
		{
			FormHarness.MysqlExec("DROP DATABASE IF EXISTS backend_i4; CREATE DATABASE backend_i4;");
			return new FormHarness(h => { h.Set("dbType", DBTypes.SqlServer); h.Set("ConnectionString", Conn); });
		}

		[Fact]
		public void ExecutedScriptIsReadBackAsStructureRoutineAndData()
		{
			using (FormHarness h = Open())
			{
				// Three batches split by GO: the table, one row with a doubled quote and a NULL
				// price, and a procedure with an OUTPUT parameter. The last batch has no trailing
				// GO.
				h.Get<RichTextBox>("txtCode").Text = "CREATE TABLE [dbo].[Item] ([ItemId] int IDENTITY(1,1) NOT NULL PRIMARY KEY, [Title] nvarchar(40) NOT NULL, [Price] decimal(9,2) NULL)\r\nGO\r\n" +
					"INSERT INTO Item (Title, Price) VALUES ('It''s', NULL)\r\nGO\r\n" +
					"CREATE PROCEDURE Item_INSERT @Title nvarchar(40), @ItemId int OUTPUT AS INSERT INTO Item (Title) VALUES (@Title); SET @ItemId = SCOPE_IDENTITY();";
				h.Answer = f => DialogResult.Yes;
				h.Call("mnuSpExecute_Click");
				// A single success line is expected, with -1 in its second column.
				Assert.Equal(new[] { "The command(s) completed succesfully.|-1" }, Errors(h));

				h.Call("mnuStructureRefresh_Click");
				ComboBox tables = h.Get<ComboBox>("cboTables");
				Assert.Equal(new object[] { "Item" }, ((DataTable)tables.DataSource).Rows.Cast<DataRow>().Select(r => r["Name"]).ToArray());
				h.Call("mnuStructureGetTable_Click");
				DataSet ds = h.Get<DataSet>("dsTable");
				Assert.Equal(new object[] { "Item", "Item", "DataContainer" }, new[] { ds.Tables[0].Rows[0]["name"], ds.Tables[0].Rows[0]["friendly_name"], ds.Tables[0].Rows[0]["base"] });
				// The double spaces are the empty character_maximum_length of int and decimal;
				// only nvarchar reports 40.
				Assert.Equal(new[] { "ItemId int  NO YES YES", "Title nvarchar 40 NO NO NO", "Price decimal  YES NO NO" }, ds.Tables[1].Rows.Cast<DataRow>().Select(r =>
					r["column_name"] + " " + r["data_type"] + " " + r["character_maximum_length"] + " " + r["is_nullable"] + " " + r["is_identity"] + " " + r["is_primary_key"]).ToArray());
				Assert.Equal("2", ds.Tables[1].Rows[2]["numeric_scale"]);

				XmlDocument data = new DBHelper(Conn, DBTypes.Mssql).GetTableDataXml("Item");
				// Price is NULL and has no element. Spaces are stripped before comparing, which is
				// only safe while no value contains one.
				Assert.Equal("<data><row><ItemId>1</ItemId><Title>It's</Title></row></data>", data.OuterXml.Replace("\n", "").Replace(" ", ""));

				// After the tables and views lists, the routines list reuses the same combo, so
				// cboTables now holds Item_INSERT.
				h.Call("mnuStructureTables_Click");
				h.Call("mnuStructureViews_Click");
				h.Call("mnuStructureRefreshRoutinesList_Click");
				Assert.Equal(new object[] { "Item_INSERT" }, ((DataTable)tables.DataSource).Rows.Cast<DataRow>().Select(r => r["Name"]).ToArray());
				h.Call("mnuStructureGetRoutine_Click");
				ds = h.Get<DataSet>("dsTable");
				Assert.Equal("PROCEDURE", ds.Tables[0].Rows[0]["routine_type"]);
				// The OUTPUT parameter is reported with mode INOUT.
				Assert.Equal(new[] { "@Title nvarchar IN", "@ItemId int INOUT" }, ds.Tables[1].Rows.Cast<DataRow>().Select(r => r["parameter_name"] + " " + r["data_type"] + " " + r["parameter_mode"]).ToArray());
				// Across the whole test, the execute confirmation is the only dialog.
				Assert.Equal(new[] { "Are you sure you want to execute SQL code on current server?" }, h.Dialogs);
			}
		}

		[Fact]
		public void ParseChecksEachBatchWithoutRunningItAndListsErrorsWithLines()
		{
			using (FormHarness h = Open())
			{
				RichTextBox code = h.Get<RichTextBox>("txtCode");
				// The second batch misspells SELECT and FROM, and the last batch lacks its closing
				// parenthesis. Each must yield one status line whose second column the asserts
				// pin.
				code.Text = "CREATE TABLE Parsed (Id int)\r\nGO\r\nSELECT 1\r\nSELEC * FORM Parsed\r\nGO\r\nCREATE TABLE Never (Id int";
				h.Call("mnuSpParse_Click");
				string[] errors = Errors(h);
				Assert.Equal(2, errors.Length);
				Assert.EndsWith("|4", errors[0]);
				Assert.EndsWith("|3", errors[1]);
				h.Call("mnuStructureRefresh_Click");
				// No table exists afterwards, so Parse did not run even the valid first batch.
				Assert.Empty(((DataTable)h.Get<ComboBox>("cboTables").DataSource).Rows);

				code.Text = "SELECT * FROM Missing\r\nGO\r\n";
				h.Answer = f => DialogResult.Yes;
				h.Call("mnuSpExecute_Click");
				// Executing a query on an absent table yields one status line that names it.
				Assert.Contains("Missing", Errors(h).Single());
			}
		}
	}
}
