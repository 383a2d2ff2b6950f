/*
 * Tests how DataContainer maps its attributes to a DataTable and back. The TableName, PrimaryKey,
 * AutoIncrementPrimaryKey and TargetName attributes set the table's name, key, identity flag and
 * columns. Rows are read back into containers, GetChanges keeps only the rows whose values really
 * differ, and copies are deep. The two containers declared first are the fixtures: a flat person,
 * and a team that nests two persons, so three fields share the column name PersonId.
 */
using System;
using System.Data;
using Framework.Common;
using Framework.FieldTypes;
using Xunit;

namespace Backend.Tests
{
	[Serializable, TableName("Person"), PrimaryKey("PersonId"), AutoIncrementPrimaryKey(true)]
	public class PersonContainer : DataContainer
	{
		/// <summary>
		/// The attributes sit on the public x-prefixed field, and the property only reads and
		/// replaces that field. The first TargetName argument is the column name the table
		/// structure test looks up.
		/// </summary>
		[TargetName("PersonId", false, "PersonId")] public FieldTypeInteger xPersonId = new FieldTypeInteger();
		[TargetName("Name", true, "Name")] public FieldTypeString xName = new FieldTypeString();
		public FieldTypeInteger PersonId { get { return xPersonId; } set { xPersonId = value; } }
		public FieldTypeString Name { get { return xName; } set { xName = value; } }
	}

	[Serializable, TableName("Team"), PrimaryKey("PersonId"), AutoIncrementPrimaryKey(false)]
	public class TeamContainer : DataContainer
	{
		[TargetName("PersonId", false, "PersonId")] public FieldTypeInteger xPersonId = new FieldTypeInteger();
		/// <summary>
		/// Lead and Deputy each bring their own PersonId field, so a table built from the team's
		/// targets holds three fields of the same name. The duplicates get numbered names, and the
		/// test checks for PersonId2.
		/// </summary>
		public PersonContainer Lead = new PersonContainer();
		public PersonContainer Deputy = new PersonContainer();
	}

	public class DataContainerTests
	{
		[Fact]
		public void TableStructureComesFromTheAttributes()
		{
			DataTable tb = new PersonContainer().GetTableStructure();
			Assert.Equal("Person", tb.TableName);
			Assert.Equal(typeof(int), tb.Columns["PersonId"].DataType);
			Assert.Equal(typeof(string), tb.Columns["Name"].DataType);
			Assert.True(tb.Columns["PersonId"].AutoIncrement);
			Assert.Equal("PersonId", tb.PrimaryKey[0].ColumnName);
			Assert.Equal((int)ObjectRowStateValue.FromDataBase, tb.Columns["ObjectRowState"].DefaultValue);

			TeamContainer t = new TeamContainer();
			// Only fields marked with AddToTarget go into GetTableStructureBasedOnTargets. Here
			// the team's key and both nested keys are marked, in declaration order.
			t.xPersonId.AddToTarget();
			t.Lead.xPersonId.AddToTarget();
			t.Deputy.xPersonId.AddToTarget();
			tb = t.GetTableStructureBasedOnTargets();
			Assert.True(tb.Columns.Contains("PersonId2"));
			// Values bind by column order, so 1 goes to the team, 2 to Lead and 3 to Deputy.
			// GetCopyFromRow then reads each one back into its own nested container.
			DataRow row = tb.Rows.Add(1, 2, 3);
			TeamContainer read = (TeamContainer)t.GetCopyFromRow(row);
			Assert.Equal(2, read.Lead.PersonId.Value);
			Assert.Equal(3, read.Deputy.PersonId.Value);
		}

		[Fact]
		public void ChangesKeepOnlyRowsThatReallyDiffer()
		{
			PersonContainer p = new PersonContainer();
			DataTable tb = p.GetTableStructure();
			tb.Rows.Add(1, "Ann");
			tb.Rows.Add(2, "Bob");
			tb.Rows.Add(3, null);
			// AcceptChanges turns the three rows into unchanged originals, so the later edits are
			// compared against these values.
			tb.AcceptChanges();
			tb.Rows[0]["Name"] = "Anne";
			// Assigning the same value still marks the row Modified, but its current and original
			// values are equal. GetChanges is expected to drop it, which leaves Anne, Cy (from
			// NULL) and the added Dan: 3 rows.
			tb.Rows[1]["Name"] = "Bob";
			tb.Rows[2]["Name"] = "Cy";
			tb.Rows.Add(4, "Dan");
			DataTable changes = p.GetChanges(tb);
			Assert.Equal(3, changes.Rows.Count);
			Assert.Equal("Anne", changes.Rows[0]["Name"]);
			Assert.Equal("Cy", changes.Rows[1]["Name"]);
			Assert.Equal(DataRowState.Added, changes.Rows[2].RowState);
		}

		[Fact]
		public void ObjectFromRowReadsValuesNullsAndOperation()
		{
			DataTable tb = new PersonContainer().GetTableStructure();
			// A row that has only just been added is in the Added state and reads back as Insert.
			// After AcceptChanges the same row is Unchanged and reads back as Update.
			DataRow added = tb.Rows.Add(5, null);
			PersonContainer p = (PersonContainer)DataContainer.GetObjectFromRow(added, typeof(PersonContainer));
			Assert.Equal(5, p.PersonId.Value);
			Assert.True(p.Name.IsNull);
			Assert.Equal(OperationTypes.Insert, p.OperationType);
			tb.AcceptChanges();
			p = (PersonContainer)DataContainer.GetObjectFromRow(tb.Rows[0], typeof(PersonContainer));
			Assert.Equal(OperationTypes.Update, p.OperationType);

			DataTable dec = new DataTable();
			dec.Columns.Add("PersonId", typeof(decimal));
			dec.Columns.Add("Name", typeof(string));
			// 3000000000 is above int.MaxValue (2147483647), so the decimal column can't narrow
			// into the integer field and throws the dedicated exception.
			dec.Rows.Add(3000000000m, "x");
			Assert.Throws<DecimalToIntegerCastFailedException>(() => DataContainer.GetObjectFromRow(dec.Rows[0], typeof(PersonContainer)));
		}

		[Fact]
		public void CopyIsDeepAndGetRowFromObjectFillsTheRow()
		{
			PersonContainer p = new PersonContainer();
			p.PersonId.Value = 9;
			p.Name.Value = "Eve";
			PersonContainer copy = (PersonContainer)p.Copy();
			// Changing the copy leaves the original's Name as it was, which shows Copy duplicates
			// the field objects too.
			copy.Name.Value = "Other";
			Assert.Equal("Eve", p.Name.Value);
			Assert.Equal(9, copy.PersonId.Value);

			DataTable tb = p.GetTableStructure();
			DataRow row = tb.NewRow();
			// After SetToNULL, GetRowFromObject writes DBNull.Value into the column instead of a
			// value.
			p.Name.SetToNULL();
			p.GetRowFromObject(p, typeof(PersonContainer), row, tb);
			Assert.Equal(9, row["PersonId"]);
			Assert.Equal(DBNull.Value, row["Name"]);
			Assert.Equal(9, p.GetFieldValueByColumnName("PersonId"));
		}
	}
}
