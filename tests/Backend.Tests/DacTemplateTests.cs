using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
		static readonly string Bin = Path.GetDirectoryName(typeof(DacTemplateTests).Assembly.Location);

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
			h.Get<ComboBox>("cboTables").SelectedValue = table;
			h.Call("mnuStructureGetTable_Click");
			h.Get<DataSet>("dsTable").Tables[0].Rows[0]["base"] = baseClass;
			return h;
		}

		static string[] Errors(FormHarness h)
		{
			return h.Get<ListView>("lvOperationsState").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
		}

		static void Execute(FormHarness h)
		{
			h.Call("mnuSpExecute_Click");
			Assert.Equal(new[] { "The command(s) completed succesfully." }, Errors(h));
		}

		/// <summary>
		/// Compiles the editor's code with the program's Compile, then into a library beside the
		/// tests through the same dnml, which it loads.
		/// </summary>
		static Assembly Compile(FormHarness h, string file)
		{
			h.Dialogs.Clear();
			h.Call("mnuDACCompile_Click");
			Assert.Equal(new string[0], Errors(h));
			Assert.Contains("Compile successful!", h.Dialogs);
			string path = Path.Combine(Bin, file + ".dll");
			Assert.True(new DotNetScriptEngine().Compile((string)h.Call("dnmlCode"), path));
			return Assembly.LoadFrom(path);
		}

		static object Run(object target, string method, params object[] args)
		{
			return target.GetType().GetMethod(method, args.Select(a => a.GetType()).ToArray()).Invoke(target, args);
		}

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
			Sql("DROP TABLE IF EXISTS " + table + "; CREATE TABLE " + table + " (Id int IDENTITY(1,1) PRIMARY KEY, Name varchar(50) NOT NULL, Salary decimal(10,2) NULL" + columns + ")");
			using (FormHarness h = Open(table, baseClass))
			{
				h.Call("mnuSpGenerate_Click");
				Execute(h);
				ArrayList assemblies = h.Get<ArrayList>("optionalAssemblies");
				assemblies.AddRange(new[] { "System.dll", "System.Data.dll", "System.Xml.dll", Path.Combine(Bin, "Framework.dll"), Path.Combine(Bin, "Framework.DataAccess.dll") });
				h.Call("mnuDACDataAccessContainer_SQL_Click");
				Assembly container = Compile(h, table + "Container");
				assemblies.Add(container.Location);
				h.Call("mnuDACDataAccessComponent_SQL_Click");
				Assembly component = Compile(h, table + "Component");

				object dac = Activator.CreateInstance(component.GetType("Framework.Common." + table + "Component"), 7, 3);
				object row = Activator.CreateInstance(container.GetType("Framework.Common." + table));
				Set(row, "Name", "Ann");
				Set(row, "Salary", 10.5m);
				Run(dac, "Insert", row);
				int id = (int)Field(row, "Id");
				Assert.True(id > 0);
				object read = Run(dac, "Read", id);
				Assert.Equal("Ann", Field(read, "Name"));
				Assert.Equal(10.5m, Field(read, "Salary"));
				Set(read, "Name", "Bob");
				Run(dac, "Update", read);
				Assert.Equal("Bob", Field(Run(dac, "Read", id), "Name"));
				Run(dac, "Delete", read);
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
			object row = SaveThroughComponent("i5_historic", "HistoricDataContainer", ", InsUsr int NULL, UpdUsr int NULL, InsDt datetime NULL, UpdDt datetime NULL, code int NULL, dtIni datetime NULL, dtFin datetime NULL");
			Assert.Equal("Bob", Field(row, "Name"));
			Assert.Equal(7, Field(row, "UserInsert"));
			Assert.Equal(7, Field(row, "UserUpdate"));
			Assert.Equal(3, Field(row, "CodeID"));
			Assert.True((DateTime)Field(row, "DataFin") >= (DateTime)Field(row, "DataIni"));
		}
	}
}
