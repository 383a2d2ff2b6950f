using System;
using Framework.FieldTypes;
using Xunit;

namespace Backend.Tests
{
	public class FieldTypeTests
	{
		[Fact]
		public void ValueFollowsAssignedNullAndTargetRules()
		{
			FieldTypeInteger f = new FieldTypeInteger("Id");
			Assert.Throws<Exception>(() => f.Value);
			f.AddToTarget();
			Assert.Throws<FieldTargettedReadUncalledException>(() => f.Value);
			f.Value = 7;
			Assert.True(f.IsValuedAndNotNull);
			Assert.Equal(7, f.Value);
			f.SetToNULL();
			Assert.False(f.IsValuedAndNotNull);
			Assert.Equal(string.Empty, f.ToString());
			Assert.Throws<Exception>(() => f.Value);
			f.Filled = true;
			f.IsNull = false;
			Assert.True(f.IsNull);
		}

		[Fact]
		public void SelectionOperatorsSetOperatorNotAndParameters()
		{
			FieldTypeInteger f = new FieldTypeInteger("Id");
			Assert.Throws<SelectionOperatorNotSpecifiedException>(() => f.SearchParams = new int[] { 1 });
			f.NotBetween(3, 9);
			Assert.Equal("Between", f.SelectionOperator);
			Assert.True(f.NOT);
			Assert.Equal(new int[] { 3, 9 }, f.SearchParams);
			f.SelectionOperator = "Unknown";
			Assert.Equal("Between", f.SelectionOperator);
			f.ResetSelOp();
			Assert.Equal(string.Empty, f.SelectionOperator);
			Assert.False(f.NOT);
			Assert.Null(f.SearchParams);

			FieldTypeString s = new FieldTypeString("Name");
			s.SelectIsNotNull();
			Assert.Equal("IsNull", s.SelectionOperator);
			Assert.True(s.NOT);
		}

		[Fact]
		public void ConversionsKeepValuesAndRejectBadInput()
		{
			FieldTypeInteger i = "12";
			Assert.Equal(12, i.Value);
			Assert.Throws<Exception>(() => { FieldTypeInteger bad = "twelve"; });
			Assert.Throws<Exception>(() => { FieldTypeInteger big = (decimal)int.MaxValue; });
			FieldTypeBool b = -3;
			Assert.True(b.Value);
			FieldTypeDecimal d = new FieldTypeDecimal("Amount", 2.5m);
			Assert.Equal("2.5", d.ToString());
			FieldTypeIntegerCustom c = new FieldTypeIntegerCustom("Custom", 4);
			FieldTypeInteger copy = (FieldTypeInteger)c.Copy();
			Assert.Equal(4, copy.Value);
			Assert.NotSame(c, copy);
		}
	}
}
