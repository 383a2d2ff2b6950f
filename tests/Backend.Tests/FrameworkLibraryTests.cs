/*
 * Runs DataAccessComponent against SQL Server tables built by the I6Tables fixture. The fixture
 * creates the tables and has the DACBuilder form generate and execute their procedures, the key
 * table and GBL_GETNEXTID. Most tests call Fill first, so they start from the same four people and
 * two departments. The tests cover filtered, joined and paged reads, single and batch saves with
 * the saved event, transactions, next ids, raw commands and XML, user and code values on Code
 * containers, and failing saves.
 */
using System;
using System.Collections;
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
using Xunit;

namespace Backend.Tests
{
	/// <summary>
	/// I6_Person joined to its department through RelatedClassAttribute; it has a procedure for
	/// inserts only.
	/// </summary>
	[Serializable, TableName("I6_Person"), PrimaryKey("Id", true), AutoIncrementPrimaryKey(true)]
	[OperationInfoClass("I6_Person_INSERT", OperationTypes.Insert, 4)]
	public class I6_PersonInDept : I6_Person
	{
		/// <summary>
		/// Through this related field a single ReadAll fills each person and its department, as the
		/// join test reads xDept.DeptName back.
		/// </summary>
		[RelatedClass("xDeptId", "Dept")] public I6_Dept xDept = new I6_Dept();
	}

	/// <summary>
	/// I6_Dept with its name read into an integer field.
	/// </summary>
	[Serializable, TableName("I6_Dept")]
	public class I6_DeptNameAsInt : DataContainer
	{
		/// <summary>
		/// DeptName is a varchar column, so reading it into an integer field makes ReadAll throw
		/// ArgumentException in the last test.
		/// </summary>
		[TargetName("DeptName", false, "DeptName")] public FieldTypeInteger xDeptName = new FieldTypeInteger();
	}

	/// <summary>
	/// The I6_ tables in backend_dac (the test config's ConnString), their procedures generated
	/// and executed by the program, GBL_GETNEXTID over I6_KeyTables and a procedure returning XML.
	/// The containers in Generated/ are the program's DataAccessContainer output for these tables.
	/// </summary>
	public class I6Tables
	{
		public I6Tables()
		{
			// The tables are recreated for each run. TRUNCATE in Fill resets IDENTITY, so Ann to
			// Dan get Ids 1 to 4 and the next insert gets 5.
			FrameworkLibraryTests.Sql("DROP TABLE IF EXISTS I6_Dept; CREATE TABLE I6_Dept (DeptId int IDENTITY(1,1) PRIMARY KEY, DeptName varchar(50) NOT NULL); " +
				"DROP TABLE IF EXISTS I6_Person; CREATE TABLE I6_Person (Id int IDENTITY(1,1) PRIMARY KEY, Name varchar(50) NOT NULL, Salary decimal(10,2) NULL, DeptId int NULL); " +
				"DROP TABLE IF EXISTS I6_Code; CREATE TABLE I6_Code (Id int IDENTITY(1,1) PRIMARY KEY, Name varchar(50) NOT NULL, InsUsr int NULL, UpdUsr int NULL, InsDt datetime NULL, UpdDt datetime NULL, code int NULL); " +
				"DROP TABLE IF EXISTS I6_KeyTables");
			FrameworkLibraryTests.Sql("DROP PROCEDURE IF EXISTS I6_Person_XML");
			// The procedure returns each matching row as one XML fragment, which ExecuteXmlReader
			// reads.
			FrameworkLibraryTests.Sql("CREATE PROCEDURE I6_Person_XML @Id int AS BEGIN SELECT '<person name=\"' + Name + '\"/>' AS x FROM I6_Person WHERE Id = @Id; END");
			// The setup runs before the form loads, so the database type and connection string are
			// set before the form first uses them.
			using (FormHarness h = new FormHarness(x => { x.Set("dbType", DBTypes.SqlServer); x.Set("ConnectionString", FrameworkLibraryTests.Dac); }))
			{
				h.Answer = f => f is frmParameters ? DialogResult.OK : DialogResult.Yes;
				foreach (string table in new[] { "I6_Code", "I6_Dept", "I6_Person" })
				{
					h.Get<ComboBox>("cboTables").SelectedValue = table;
					h.Call("mnuStructureGetTable_Click");
					// I6_Code is given CodeDataContainer as its base so its procedures take user
					// and code parameters. The other tables get the plain base.
					h.Get<DataSet>("dsTable").Tables[0].Rows[0]["base"] = table == "I6_Code" ? "CodeDataContainer" : "DataContainer";
					h.Call("mnuSpGenerate_Click");
					h.Call("mnuSpExecute_Click");
				}
				// This runs with I6_Person still loaded from the loop. ProceduresAndCommands calls
				// I6_Person_SELECT with @Id.
				h.Call("mnuSpSelectByPK_Click");
				h.Call("mnuSpExecute_Click");
				h.Answer = f =>
				{
					if (!(f is frmParameters))
						return DialogResult.Yes;
					((DataTable)typeof(frmParameters).GetField("dtParameters", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f)).Rows[0]["value"] = "I6_KeyTables";
					typeof(frmParameters).GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty });
					return DialogResult.OK;
				};
				h.Call("mnuSpKeyTables_tbl_Click");
				h.Call("mnuSpExecute_Click");
				h.Call("mnuSpGET_NEXT_ID_sp_Click");
				h.Call("mnuSpExecute_Click");
				// Any message other than the success text fails the whole fixture.
				Assert.Equal(0, h.Get<ListView>("lvOperationsState").Items.Cast<ListViewItem>().Count(i => i.Text != "The command(s) completed succesfully."));
			}
		}
	}

	/// <summary>
	/// DataAccessComponent as a caller uses it, on the generated containers of the I6_ tables
	/// through the SQL Server stand-in.
	/// </summary>
	public class FrameworkLibraryTests : IClassFixture<I6Tables>
	{
		public const string Dac = "Data Source=127.0.0.1,14330;Initial Catalog=backend_dac;User ID=backend;Password=backend";

		public static void Sql(string sql)
		{
			using (SqlConnection c = new SqlConnection(Dac))
			{
				c.Open();
				new SqlCommand(sql, c).ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Departments Sales (1) and Labs (2); Ann 10 Sales, Bob 20 Labs, Cid NULL Sales, Dan 40 Labs.
		/// </summary>
		static void Fill()
		{
			Sql("TRUNCATE TABLE I6_Dept; TRUNCATE TABLE I6_Person; INSERT INTO I6_Dept (DeptName) VALUES ('Sales'), ('Labs'); " +
				"INSERT INTO I6_Person (Name, Salary, DeptId) VALUES ('Ann', 10, 1), ('Bob', 20, 2), ('Cid', NULL, 1), ('Dan', 40, 2)");
		}

		static I6_Person Query()
		{
			I6_Person q = new I6_Person();
			// Marks every field as a target, so reads return all columns.
			q.AddToTarget();
			return q;
		}

		static I6_Person Person(string name, decimal salary)
		{
			I6_Person p = new I6_Person();
			p.Name.Value = name;
			p.Salary.Value = salary;
			return p;
		}

		static string Names(IEnumerable rows)
		{
			// Accepts both DataRows and I6_Person objects, so every read shape can be compared as
			// one comma-joined string.
			return string.Join(",", rows.Cast<object>().Select(r => r is DataRow ? ((DataRow)r)["Name"] : ((I6_Person)r).Name.Value));
		}

		static string NamesInTable()
		{
			I6_Person q = Query();
			q.OrderBy(q.Name);
			return Names(new DataAccessComponent().ReadAll(q));
		}

		[Fact]
		public void ReadAllFiltersOrdersAndJoinsInEveryForm()
		{
			Fill();
			DataAccessComponent dac = new DataAccessComponent();
			I6_Person q = Query();
			q.Name.In("Ann", "Bob", "Cid");
			// Of Ann, Bob and Cid, Cid's NULL salary fails > 5. Name.OrderBy = 1 then sorts
			// descending, giving Bob,Ann.
			q.Salary.GreaterThan(5m);
			q.Name.OrderBy = 1;
			q.OrderBy(q.Name);
			Assert.Equal("Bob,Ann", Names(dac.ReadAll(q)));
			q = Query();
			q.Salary.SelectIsNull();
			Assert.Equal("Cid", Names(dac.ReadAll(q)));
			q.Name.SetAliasCustomCondition("NAMECOL");
			// The custom condition is combined with the IsNull filter. Only Cid has a NULL salary,
			// and the condition excludes Cid, so nothing is left.
			q.SetCustomCondition("NAMECOL <> 'Cid'");
			Assert.Empty(dac.ReadAll(q));
			q = Query();
			q.Name.BeginsWith("D");
			// Only Dan begins with D, and Read returns that single object with salary 40.
			Assert.Equal(40m, ((I6_Person)dac.Read(q)).Salary.Value);

			q = Query();
			q.Salary.Between(10m, 20m);
			q.OrderBy(q.Salary);
			DataSet ds = dac.ReadAll(q, "People");
			Assert.Equal("Ann,Bob", Names(ds.Tables["People"].Rows));
			Assert.Equal("Id", ds.Tables[0].PrimaryKey.Single().ColumnName);
			// The overload taking an int returns one DataTable, with Salary typed decimal.
			DataTable dt = dac.ReadAll(q, "People", 0);
			Assert.Equal(typeof(decimal), dt.Columns["Salary"].DataType);
			Assert.Equal(2, dt.Rows.Count);

			q = new I6_Person();
			q.DeptId.AddToTarget();
			// With only DeptId targeted, SelectDistinct folds the four people into departments 1
			// and 2.
			q.SelectDistinct = true;
			Assert.Equal(2, dac.ReadAll(q, "Depts", 0).Rows.Count);

			I6_PersonInDept j = new I6_PersonInDept();
			j.AddToTarget();
			j.xDept.AddToTarget();
			j.xDept.DeptName.In("Labs", "Sales");
			j.Name.OrderBy = 1;
			// Ordering by department name and then name descending gives Labs (Dan, Bob) and then
			// Sales (Cid, Ann).
			j.OrderBy(j.xDept.DeptName, j.Name);
			ArrayList joined = dac.ReadAll(j);
			Assert.Equal("Dan,Bob,Cid,Ann", Names(joined));
			Assert.Equal("Sales", ((I6_PersonInDept)joined[3]).xDept.DeptName.Value);

			I6_Dept d = new I6_Dept();
			d.AddToTarget();
			d.DeptName.SetAliasCustomCondition("DEPTCOL");
			d.SetCustomCondition("DEPTCOL = 'Labs'");
			// Each BaseStruct becomes one table in a single DataSet. Depts gets 2 distinct rows,
			// and Names is filtered to Labs, 1 row.
			ds = dac.ReadAll(new BaseStruct(q, "Depts"), new BaseStruct(d, "Names"));
			Assert.Equal(new[] { 2, 1 }, ds.Tables.Cast<DataTable>().Select(t => t.Rows.Count));
		}

		[Fact]
		public void ReadPageKeepsTheRowWindowInEveryForm()
		{
			Fill();
			DataAccessComponent dac = new DataAccessComponent();
			I6_Person q = Query();
			q.OrderBy(q.Name);
			// The two numbers are a 1-based first row and a row count. On Ann, Bob, Cid, Dan,
			// (2,2) gives Bob,Cid, and (3,5) runs past the end and gives Cid,Dan.
			Assert.Equal("Bob,Cid", Names(dac.ReadPage(q, 2, 2)));
			Assert.Equal("Cid,Dan", Names(dac.ReadPage(q, "People", 3, 5).Tables["People"].Rows));
			DataTable tb = new DataTable();
			tb.Columns.Add("Name", typeof(string));
			Assert.Equal("Ann,Bob", Names(dac.ReadPage("SELECT Name FROM I6_Person ORDER BY Name", 1, 2, tb).Tables[0].Rows));
			// With salary > 15 only Bob and Dan match, so starting at row 2 gives Dan. Clone
			// supplies a new empty table of the same shape.
			Assert.Equal("Dan", Names(dac.ReadPage("SELECT Name FROM I6_Person WHERE Salary > @s ORDER BY Name", new[] { new SqlParameter("@s", 15m) }, 2, 5, tb.Clone()).Tables[0].Rows));
		}

		/// <summary>
		/// With ReadOutputParams and a BaseClassSaved handler the new identity comes back into
		/// the saved object.
		/// </summary>
		[Fact]
		public void ExecuteOperationInsertsUpdatesAndDeletesWithTheSavedEvent()
		{
			Fill();
			DataAccessComponent dac = new DataAccessComponent();
			dac.ReadOutputParams = true;
			ArrayList saved = new ArrayList();
			dac.BaseClassSaved += (s, e) => saved.Add(e);
			I6_Person p = Person("Eve", 5m);
			p.OperationType = OperationTypes.Insert;
			dac.ExecuteOperation(p);
			// The identity value comes back as 5 because Fill's TRUNCATE reset it and four rows
			// came first.
			Assert.Equal(5, p.Id.Value);
			BaseClassSavedEventArgs args = (BaseClassSavedEventArgs)saved[0];
			Assert.Same(p, args.Source);
			Assert.Equal(new object[] { 5 }, args.OutputParams);

			p.Name.Value = "Eva";
			dac.ExecuteOperation(p, OperationTypes.Update);
			I6_Person q = Query();
			q.Id.Equal(5);
			Assert.Equal("Eva", ((I6_Person)dac.Read(q)).Name.Value);
			dac.ExecuteOperation(p, OperationTypes.Delete);
			Assert.Null(dac.Read(q));
			// The insert, the update and the delete each raise BaseClassSaved once.
			Assert.Equal(3, saved.Count);
		}

		/// <summary>
		/// RunMultipleObjects with one operation or each object's own, rolled back whole when one
		/// object fails; ExecuteOperation(DataTable, Type) saves a read table's changes.
		/// </summary>
		[Fact]
		public void SeveralObjectsAndTableChangesAreSavedInOneTransaction()
		{
			Fill();
			DataAccessComponent dac = new DataAccessComponent();
			dac.RunMultipleObjects(new ArrayList { Person("Eve", 1m), Person("Fay", 2m) }, OperationTypes.Insert);
			// The second object has no Name, so its insert fails. The whole batch rolls back, and
			// Gil is absent from the names checked next.
			Assert.Throws<Exception>(() => dac.RunMultipleObjects(new ArrayList { Person("Gil", 1m), new I6_Person() }, OperationTypes.Insert));
			Assert.Equal("Ann,Bob,Cid,Dan,Eve,Fay", NamesInTable());

			I6_Person ann = (I6_Person)dac.ReadAll(Query())[0];
			ann.Name.Value = "Amy";
			ann.OperationType = OperationTypes.Update;
			I6_Person gil = Person("Gil", 3m);
			gil.OperationType = OperationTypes.Insert;
			I6_Person bob = new I6_Person();
			bob.Id.Value = 2;
			bob.OperationType = OperationTypes.Delete;
			// Without an operation argument, each object's own OperationType is used: one update,
			// one insert and one delete (Bob, Id 2).
			dac.RunMultipleObjects(new ArrayList { ann, gil, bob });
			Assert.Equal("Amy,Cid,Dan,Eve,Fay,Gil", NamesInTable());

			I6_Person q = Query();
			q.OrderBy(q.Name);
			DataTable tb = dac.ReadAll(q, "People", 0);
			tb.Rows[0]["Name"] = "Ada";
			// Sorted, the rows are Amy, Cid, Dan, Eve, Fay and Gil. Row 0 becomes Ada, Cid is
			// deleted and Hal is added.
			tb.Rows[1].Delete();
			DataRow added = tb.NewRow();
			added["Name"] = "Hal";
			tb.Rows.Add(added);
			dac.ExecuteOperation(tb, typeof(I6_Person));
			Assert.Equal("Ada,Dan,Eve,Fay,Gil,Hal", NamesInTable());
		}

		[Fact]
		public void RolledBackInsertIsGoneAndCommittedOneStays()
		{
			Fill();
			DataAccessComponent dac = new DataAccessComponent();
			dac.BeginTransaction();
			dac.ExecuteOperation(Person("Eve", 1m), OperationTypes.Insert);
			I6_Person q = Query();
			q.Name.Equal("Eve");
			// A read on the same component inside the transaction sees the uncommitted insert.
			// After RollBack and CloseConnection a new read does not.
			Assert.Equal(1, dac.ReadAll(q).Count);
			dac.RollBack();
			dac.CloseConnection();
			Assert.Equal(0, dac.ReadAll(q).Count);

			dac.BeginTransaction(IsolationLevel.ReadCommitted);
			dac.ExecuteOperation(Person("Eve", 1m), OperationTypes.Insert);
			dac.Commit();
			dac.CloseConnection();
			Assert.Equal(1, dac.ReadAll(q).Count);
			// Commit with no transaction open throws.
			Assert.Throws<Exception>(() => dac.Commit());
		}

		[Fact]
		public void GetNextIdCountsAndSetsThePrimaryKey()
		{
			int first = DataAccessComponent.GetNextId(typeof(I6_Person));
			I6_Person p = new I6_Person();
			// Both overloads take the next value from GBL_GETNEXTID, and the instance form also
			// writes it into the primary key. The check is relative to first, so no Fill is
			// needed.
			Assert.Equal(first + 1, DataAccessComponent.GetNextId(p));
			Assert.Equal(first + 1, p.Id.Value);
		}

		[Fact]
		public void ProceduresAndCommandsRunThroughTheComponent()
		{
			Fill();
			DataAccessComponent dac = new DataAccessComponent();
			DataSet ds = dac.ExecuteOperation("I6_Person_SELECT", new[] { new SqlParameter("@Id", 2) }, "Person");
			Assert.Equal("Bob", ds.Tables["Person"].Rows[0]["Name"]);
			SqlParameter last = new SqlParameter("@LastVal", SqlDbType.Int) { Direction = ParameterDirection.Output };
			ArrayList outputs = dac.ExecuteOperation("GBL_GETNEXTID", new[] { new SqlParameter("@tblName", "I6_Other"), last });
			// Output parameter values are returned as an ArrayList; here there is one, the new id.
			Assert.Equal(new object[] { last.Value }, outputs.ToArray());
			Assert.True((int)last.Value > 0);

			Assert.Equal(4, dac.ReadAll("SELECT Name FROM I6_Person").Rows.Count);
			Assert.Equal("Dan", dac.ReadAll("SELECT Name FROM I6_Person WHERE Salary > @s", new[] { new SqlParameter("@s", 30m) }).Rows[0]["Name"]);
			SqlCommand cmd = new SqlCommand("SELECT Name FROM I6_Person WHERE DeptId = @d");
			cmd.Parameters.AddWithValue("@d", 1);
			Assert.Equal("Ann,Cid", Names(dac.ReadAll(cmd).Rows));

			// OuterXml writes the empty element with a space before "/>".
			Assert.Equal("<person name=\"Cid\" />", dac.ExecuteXmlReader("I6_Person_XML", new[] { new SqlParameter("@Id", 3) }).OuterXml);
		}

		/// <summary>
		/// A Code container's procedures get the component's user (@INSUSR, @UPDUSR) and code
		/// (@code); without them only a delete runs.
		/// </summary>
		[Fact]
		public void CodeContainerSendsUserAndCodeToItsProcedures()
		{
			Sql("TRUNCATE TABLE I6_Code");
			I6_Code row = new I6_Code();
			row.Name.Value = "Ann";
			// The first argument is the user and the second the code. The read checks show
			// UserInsert 7 and CodeID 3, and the update with user 8 sets UserUpdate.
			new DataAccessComponent(7, 3).ExecuteOperation(row, OperationTypes.Insert);
			row.Id.Value = 1;
			row.Name.Value = "Amy";
			new DataAccessComponent(8, 3).ExecuteOperation(row, OperationTypes.Update);
			I6_Code q = new I6_Code();
			q.AddToTarget();
			DataAccessComponent none = new DataAccessComponent();
			I6_Code read = (I6_Code)none.Read(q);
			Assert.Equal(new object[] { "Amy", 7, 8, 3 }, new object[] { read.Name.Value, read.UserInsert.Value, read.UserUpdate.Value, read.CodeID.Value });
			// The component built without arguments has no user or code, so the update is refused
			// while the delete goes through.
			Exception e = Assert.Throws<Exception>(() => none.ExecuteOperation(row, OperationTypes.Update));
			Assert.Equal("You did not specify UserId or CodeName.", e.Message);
			none.ExecuteOperation(row, OperationTypes.Delete);
			Assert.Null(none.Read(q));
		}

		[Fact]
		public void SavesWithoutProcedureOperationOrValueFailAndEmptyReadsAreEmpty()
		{
			Fill();
			DataAccessComponent dac = new DataAccessComponent();
			// I6_PersonInDept declares an operation only for Insert, so Delete fails with this
			// message.
			Assert.Equal("The class I6_PersonInDept doesn't have stored procedure for Delete.", Assert.Throws<Exception>(() => dac.ExecuteOperation(new I6_PersonInDept(), OperationTypes.Delete)).Message);
			Assert.Equal("You did not specify the type of operation in I6_Person.", Assert.Throws<Exception>(() => dac.ExecuteOperation(new I6_Person())).Message);
			I6_Person p = new I6_Person();
			p.Salary.Value = 1m;
			// Name is required, and the message starts with the missing field's name.
			Assert.StartsWith("You did not specify value for xName", Assert.Throws<Exception>(() => dac.ExecuteOperation(p, OperationTypes.Insert)).Message);
			I6_Person q = Query();
			q.Name.Equal("Nobody");
			Assert.Empty(dac.ReadAll(q));
			Assert.Null(dac.Read(q));
			Assert.Equal("Ann,Bob,Cid,Dan", NamesInTable());
			I6_DeptNameAsInt names = new I6_DeptNameAsInt();
			names.AddToTarget();
			// The integer field can't hold the varchar DeptName, and reading it throws
			// ArgumentException.
			Assert.Throws<ArgumentException>(() => dac.ReadAll(names));
		}
	}
}
