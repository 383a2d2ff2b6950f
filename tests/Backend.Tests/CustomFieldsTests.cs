using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DACBuilder;
using Framework.Common;
using Framework.DACCreator;
using Framework.DataAccess;
using Framework.FieldTypes;
using Microsoft.CSharp;
using MySqlConnector;
using Xunit;

namespace Backend.Tests
{
	[Serializable, TableName("I9_Person"), PrimaryKey("PersonId", true), AutoIncrementPrimaryKey(true), OperationInfoClass("I9_Person_INSERT", OperationTypes.Insert, 2)]
	public class I9Person : DataContainer
	{
		[TargetName("PersonId", true, "PersonId"), OperationInfoFields(OperationTypes.Insert, 0, ParameterDirection.Output)] public FieldTypeInteger xPersonId = new FieldTypeInteger();
		[TargetName("Name", true, "Name"), OperationInfoFields(OperationTypes.Insert, 1)] public FieldTypeString xName = new FieldTypeString();
		public FieldTypeInteger PersonId { get { return xPersonId; } set { xPersonId = value; } }
		public FieldTypeString Name { get { return xName; } set { xName = value; } }
	}

	/// <summary>
	/// The Custom fields menu on the SQL Server stand-in, in the databases backend_i9 and (for
	/// DataAccessComponent, whose connection string names it) backend_dac.
	/// </summary>
	public class CustomFieldsTests
	{
		/// <summary>
		/// Keyed by database name; holds the messages Schema got from its two executions, shared by
		/// every test in the class.
		/// </summary>
		private static Dictionary<string, string[]> schemas = new Dictionary<string, string[]>();

		/// <summary>
		/// backend_i9 is dropped and recreated each run, while backend_dac keeps its contents apart
		/// from I9_Person; backend_i9none never gets the custom fields tables. I9_Order holds one
		/// row, OrderId 7, and I9_Plain is never registered for custom fields.
		/// </summary>
		static CustomFieldsTests()
		{
			FormHarness.Maria("DROP DATABASE IF EXISTS backend_i9; CREATE DATABASE backend_i9; CREATE DATABASE IF NOT EXISTS backend_i9none; CREATE DATABASE IF NOT EXISTS backend_dac; DROP TABLE IF EXISTS backend_dac.I9_Person;" +
				"CREATE TABLE backend_i9.I9_Person (PersonId INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(50));" +
				"CREATE TABLE backend_i9.I9_Order (OrderId INT AUTO_INCREMENT PRIMARY KEY); INSERT INTO backend_i9.I9_Order VALUES (7);" +
				"CREATE TABLE backend_i9.I9_Plain (Id INT PRIMARY KEY);" +
				"CREATE TABLE backend_dac.I9_Person (PersonId INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(50))");
		}

		/// <summary>
		/// Fills a table from a query on the given database through SqlClient; statements that
		/// return no rows give an empty table.
		/// </summary>
		private static DataTable Sql(string db, string sql)
		{
			DataTable t = new DataTable();
			new SqlDataAdapter(sql, "Data Source=127.0.0.1,14330;User ID=backend;Password=backend;Initial Catalog=" + db).Fill(t);
			return t;
		}

		/// <summary>
		/// Sets database type and connection string in the callback passed to the constructor,
		/// answers every dialog Yes, and selects a table only when one is given.
		/// </summary>
		private static FormHarness Open(string db, string table)
		{
			FormHarness h = new FormHarness(x => { x.Set("dbType", DBTypes.SqlServer); x.Set("ConnectionString", "Data Source=127.0.0.1,14330;User ID=backend;Password=backend;Initial Catalog=" + db); });
			h.Answer = f => DialogResult.Yes;
			if (table != null) h.Get<ComboBox>("cboTables").SelectedValue = table;
			return h;
		}

		private static string[] Messages(FormHarness h)
		{
			return h.Get<ListView>("lvOperationsState").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
		}

		/// <summary>
		/// DB Entities > All and Insert custom fields types, each run by SQL > Execute, once per
		/// database; the messages of both runs.
		/// </summary>
		private static string[] Schema(string db)
		{
			// The lock keeps concurrent calls from running a database's scripts twice; if a run
			// throws, nothing is cached and the next call starts again.
			lock (schemas)
			{
				if (!schemas.ContainsKey(db))
					using (FormHarness h = Open(db, null))
					{
						h.Call("mnuCustomFieldsDBEntitiesAll_Click");
						// The generated script must end in a GO batch separator before it is
						// executed.
						Assert.EndsWith("\nGO", h.Code.TrimEnd());
						h.Call("mnuSpExecute_Click");
						string[] all = Messages(h);
						h.Call("mnuCustomFieldsCustomFieldsType_insert_Click");
						h.Call("mnuSpExecute_Click");
						// The messages of both executions are joined; the first test expects two
						// success messages in all.
						schemas[db] = all.Concat(Messages(h)).ToArray();
					}
				return schemas[db];
			}
		}

		/// <summary>
		/// Custom fields > Management... on the selected table; work edits the dialog's rows once it
		/// is open, then Save is clicked.
		/// </summary>
		private static void Manage(FormHarness h, Action<frmCustomFieldsManagement, DataTable> work)
		{
			// The management dialog is answered None every time, but work runs and Save is queued
			// only on its first appearance; any other form is answered OK.
			bool done = false;
			h.Answer = f =>
			{
				frmCustomFieldsManagement m = f as frmCustomFieldsManagement;
				if (m == null) return DialogResult.OK;
				if (!done)
				{
					done = true;
					// dtProperties is a private field of the dialog, reached by reflection; the
					// tests add rows as DBNull, then property name, then type id.
					work(m, (DataTable)typeof(frmCustomFieldsManagement).GetField("dtProperties", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m));
					// Save runs from the dialog's own loop, where the harness answers its message boxes.
					m.BeginInvoke(new MethodInvoker(() => Click(m, "btnSave_Click")));
				}
				return DialogResult.None;
			};
			// done stays false, and the assert fails, if the management dialog never opened.
			h.Call("mnuCustomFieldsManagement_Click");
			Assert.True(done);
		}

		/// <summary>
		/// Calls a private event handler by name with a null sender and empty arguments.
		/// </summary>
		private static void Click(frmCustomFieldsManagement m, string handler)
		{
			typeof(frmCustomFieldsManagement).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(m, new object[] { null, EventArgs.Empty });
		}

		[Fact]
		public void AllSchemaAndTypesExecuteThroughTheStandIn()
		{
			Assert.Equal(new[] { "The command(s) completed succesfully.", "The command(s) completed succesfully." }, Schema("backend_i9"));
			Assert.Equal(12, Sql("backend_i9", "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME LIKE 'CustomFields%'").Rows.Count);
			Assert.Equal(new object[] { "String", "ValueList" }, Sql("backend_i9", "SELECT TypeName FROM CustomFieldsType WHERE PKType IN (1, 6) ORDER BY PKType").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
			Assert.Equal("PersonId", Sql("backend_i9", "EXEC GetPrimaryKeyColumnName 'I9_Person'").Rows[0][0]);
			// A value list row written straight through MySQL under FKPropertyList 9 must come
			// back from GetPropertyListValues over the SQL Server connection.
			FormHarness.Maria("USE backend_i9; INSERT INTO CustomFieldsValueList (FKPropertyList, ListValue) VALUES (9, 'red')");
			Assert.Equal("red", Sql("backend_i9", "SELECT dbo.GetPropertyListValues(9)").Rows[0][0]);
		}

		[Fact]
		public void ManagementAddsEditsDeletesPropertiesAndRefusesABadName()
		{
			Schema("backend_i9");
			using (FormHarness h = Open("backend_i9", "I9_Person"))
			{
				Manage(h, (m, dt) =>
				{
					// Type id 1 displays as String and 4 as Integer, as the second Manage checks.
					dt.Rows.Add(DBNull.Value, "Color", 1);
					dt.Rows.Add(DBNull.Value, "Size", 4);
				});
				Manage(h, (m, dt) =>
				{
					DataGrid grid = (DataGrid)m.Controls["CustomFieldsGrid"];
					DataGridColumnStyle type = grid.TableStyles[0].GridColumnStyles["TypeID"];
					// DisplayText is the column style's private method turning a TypeID into the
					// text shown in the grid.
					MethodInfo display = type.GetType().GetMethod("DisplayText", BindingFlags.Instance | BindingFlags.NonPublic);
					Assert.Equal(new object[] { "Color", "String", "Size", "Integer" }, dt.Rows.Cast<DataRow>().SelectMany(r => new[] { r["PropertyName"], display.Invoke(type, new[] { r["TypeID"] }) }).ToArray());
					// Renames Color and deletes Size; the Save queued by Manage writes both
					// changes.
					dt.Rows[0]["PropertyName"] = "Colour";
					dt.Rows[1].Delete();
				});
				// Opened as the handler opens it, shown modeless: the harness answers the message box.
				// The row before the bad name is saved by the first click and not again by the second.
				using (frmCustomFieldsManagement m = new frmCustomFieldsManagement("I9_Person", h.Get<string>("ConnectionString")))
				{
					m.Show();
					DataTable dt = (DataTable)((DataGrid)m.Controls["CustomFieldsGrid"]).DataSource;
					dt.Rows.Add(DBNull.Value, "Weight", 1);
					dt.Rows.Add(DBNull.Value, "a b", 1);
					Click(m, "btnSave_Click");
					// Rows at this point: 0 is Colour from the database, 1 is Weight, 2 is the
					// refused name "a b", which is now renamed.
					dt.Rows[2]["PropertyName"] = "Height";
					Click(m, "btnSave_Click");
				}
				Assert.Contains("Insert a valid Property Name! Only letters and digits are accepted!", h.Dialogs);
				// A database without the custom fields tables: the error is shown and the dialog is made, empty.
				int shown = h.Dialogs.Count;
				using (frmCustomFieldsManagement m = new frmCustomFieldsManagement("I9_Person", "Data Source=127.0.0.1,14330;User ID=backend;Password=backend;Initial Catalog=backend_i9none")) {}
				Assert.Equal(shown + 1, h.Dialogs.Count);
			}
			// Final properties in order: Colour kept, Size deleted, Weight saved once, Height
			// after the rename.
			Assert.Equal(new object[] { "Colour", "Weight", "Height" }, Sql("backend_i9", "EXEC GetTableCustomFieldsXML 'I9_Person'").Rows.Cast<DataRow>().Select(r => r["name"]).ToArray());
			// The table was not registered before the first Save, which made its key column's record.
			Assert.Equal(new object[] { "PersonId", 4, "Integer" }, Sql("backend_i9", "SELECT ColumnName, TypeId, TypeIdColumnName FROM CustomFieldsTableColumn c JOIN CustomFieldsTable t ON t.PKTable = c.FKTable WHERE t.TableName = 'I9_Person'").Rows.Cast<DataRow>().Single().ItemArray);
		}

		[Fact]
		public void GenerateViewReadSpAndClassUseTheTablesProperties()
		{
			Schema("backend_i9");
			// Registers I9_Order by hand: key column OrderId of type 4, Integer, a String property
			// Note (type 1) with values for records 7 and 8, and a ValueList property Kind (type
			// 6) with none.
			FormHarness.Maria("USE backend_i9; DELETE FROM CustomFieldsTable WHERE TableName = 'I9_Order'; INSERT INTO CustomFieldsTable (TableName) VALUES ('I9_Order'); SET @t = LAST_INSERT_ID();" +
				"INSERT INTO CustomFieldsTableColumn (FKTable, ColumnName, TypeId, TypeIdColumnName) VALUES (@t, 'OrderId', 4, 'Integer'); SET @c = LAST_INSERT_ID();" +
				"INSERT INTO CustomFieldsProperty (FKPropertyType, FKColumn, PropertyName) VALUES (1, @c, 'Note'); SET @p = LAST_INSERT_ID();" +
				"INSERT INTO CustomFieldsProperty (FKPropertyType, FKColumn, PropertyName) VALUES (6, @c, 'Kind');" +
				"INSERT INTO CustomFieldsValuesString VALUES (@p, 7, 'urgent'), (@p, 8, 'other')");
			using (FormHarness h = Open("backend_i9", "I9_Order"))
			{
				h.Call("mnuCustomFieldsGenerateView_Click");
				// Kind, the ValueList, is joined through the integer value table as v2, and the
				// generated class gives it an integer custom field.
				Assert.Contains("LEFT JOIN dbo.[CustomFieldsValuesInteger] v2", h.Code);
				h.Call("mnuSpExecute_Click");
				h.Call("mnuCustomFieldsGenerateRead_sp_Click");
				h.Call("mnuSpExecute_Click");
				// The only I9_Order row, 7, gets Note urgent and no Kind; the value for record 8
				// has no order row to join.
				Assert.Equal(new object[] { 7, "urgent", DBNull.Value }, Sql("backend_i9", "SELECT * FROM vwCustomFieldsI9_Order").Rows[0].ItemArray);
				Assert.Equal(new object[] { 7, "urgent", DBNull.Value }, Sql("backend_i9", "EXEC CustomFieldsI9_Order_SELECT 7").Rows[0].ItemArray);
				h.Call("mnuCustomFieldsGenerateClass_Click");
				Assert.Contains("public FieldTypeIntegerCustom xKind = new FieldTypeIntegerCustom();", h.Code);
				// I9_Plain has no custom field rows, so Read sp reports that to the operations
				// list instead of writing code.
				h.Get<ComboBox>("cboTables").SelectedValue = "I9_Plain";
				h.Call("mnuCustomFieldsGenerateRead_sp_Click");
				Assert.Contains("The table I9_Plain has no custom field defined!", Messages(h));
			}
		}

		[Fact]
		public void GeneratedClassCompilesAndAContainerSavesAndReadsItsCustomValue()
		{
			Schema("backend_dac");
			// In backend_dac, I9_Person gets one String property, Color, on its key column
			// PersonId.
			FormHarness.Maria("USE backend_dac; INSERT INTO CustomFieldsTable (TableName) VALUES ('I9_Person'); SET @t = LAST_INSERT_ID();" +
				"INSERT INTO CustomFieldsTableColumn (FKTable, ColumnName, TypeId, TypeIdColumnName) VALUES (@t, 'PersonId', 4, 'Integer');" +
				"INSERT INTO CustomFieldsProperty (FKPropertyType, FKColumn, PropertyName) VALUES (1, LAST_INSERT_ID(), 'Color')");
			Sql("backend_dac", "DROP PROCEDURE IF EXISTS I9_Person_INSERT");
			// Written in T-SQL for the SQL Server connection; SCOPE_IDENTITY returns the new key
			// through @PersonId.
			Sql("backend_dac", "CREATE PROCEDURE I9_Person_INSERT @PersonId int OUTPUT, @Name nvarchar(50) AS INSERT INTO I9_Person (Name) VALUES (@Name); SET @PersonId = SCOPE_IDENTITY();");
			string code;
			using (FormHarness h = Open("backend_dac", "I9_Person"))
			{
				h.Call("mnuCustomFieldsGenerateClass_Click");
				code = h.Code;
			}
			// The generated source must compile against System.dll and the assembly holding
			// DataContainer; warnings are ignored.
			CompilerParameters options = new CompilerParameters(new[] { "System.dll", typeof(DataContainer).Assembly.Location });
			options.GenerateInMemory = true;
			CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options, code);
			Assert.Empty(compiled.Errors.Cast<CompilerError>().Where(e => !e.IsWarning));
			Assert.NotNull(compiled.CompiledAssembly);

			I9Person person = new I9Person();
			person.Name.Value = "Ann";
			// The type of CustomFieldsData is not known to this code, so its Color property and
			// xColor field are reached by reflection.
			FieldTypeStringCustom color = (FieldTypeStringCustom)person.CustomFieldsData.GetType().GetProperty("Color").GetValue(person.CustomFieldsData, null);
			color.Value = "red";
			// The custom field is marked for the insert along with the container; the test then
			// expects red to read back.
			color.OperationType = OperationTypes.Insert;
			new DataAccessComponent().ExecuteOperation(person, OperationTypes.Insert);

			I9Person search = new I9Person();
			// Searches by the largest PersonId, taken to be the row just inserted.
			search.PersonId.Equal((int)Sql("backend_dac", "SELECT MAX(PersonId) FROM I9_Person").Rows[0][0]);
			// Both the container and the custom field are added to the target before Read; the
			// test expects Name and Color both returned.
			search.AddToTarget();
			((FieldType)search.CustomFieldsData.GetType().GetField("xColor").GetValue(search.CustomFieldsData)).AddToTarget();
			DataContainer read = new DataAccessComponent().Read(search);
			Assert.Equal("Ann", ((I9Person)read).Name.Value);
			Assert.Equal("red", ((FieldTypeStringCustom)read.CustomFieldsData.GetType().GetProperty("Color").GetValue(read.CustomFieldsData, null)).Value);
		}
	}
}
