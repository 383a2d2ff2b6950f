/*
 * Checks the FieldType rules. Reading before a value is assigned, or after SetToNULL, throws, and
 * a targeted field throws a more specific exception. The selection helpers set the operator, the
 * NOT flag and the parameters together. Implicit conversions from strings, decimals and ints
 * either keep the value or throw.
 */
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
			// An unassigned field throws a plain Exception on read. After AddToTarget the
			// exception becomes FieldTargettedReadUncalledException.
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
			f.Value = 8;
			// Clearing IsNull after an assignment keeps the value readable.
			f.IsNull = false;
			Assert.Equal(8, f.Value);
			f.SetToNULL();
			// <<= assigns the value, shown here for the 32-, 16- and 8-bit fields.
			f <<= 5;
			Assert.Equal(5, f.Value);
			FieldTypeInt16 s = new FieldTypeInt16("Small");
			s <<= 6;
			Assert.Equal((short)6, s.Value);
			FieldTypeInt8 b = new FieldTypeInt8("Tiny");
			b <<= 7;
			Assert.Equal((byte)7, b.Value);
		}

		[Fact]
		public void SelectionOperatorsSetOperatorNotAndParameters()
		{
			FieldTypeInteger f = new FieldTypeInteger("Id");
			// SearchParams can't be set before a selection operator is chosen.
			Assert.Throws<SelectionOperatorNotSpecifiedException>(() => f.SearchParams = new int[] { 1 });
			f.NotBetween(3, 9);
			Assert.Equal("Between", f.SelectionOperator);
			Assert.True(f.NOT);
			Assert.Equal(new int[] { 3, 9 }, f.SearchParams);
			// An unknown operator name is ignored, and Between stays.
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
			// int.MaxValue + 1 doesn't fit an int and throws, while int.MaxValue itself converts.
			Assert.Throws<Exception>(() => { FieldTypeInteger big = (decimal)int.MaxValue + 1; });
			FieldTypeInteger max = (decimal)int.MaxValue;
			Assert.Equal(int.MaxValue, max.Value);
			FieldTypeInteger scaled = 12.0m;
			Assert.Equal(12, scaled.Value);
			FieldTypeInt16 i16 = 12.0m;
			Assert.Equal((short)12, i16.Value);
			FieldTypeInt8 i8 = 3.0m;
			Assert.Equal((byte)3, i8.Value);
			FieldTypeLong l = (decimal)long.MaxValue;
			Assert.Equal(long.MaxValue, l.Value);
			Assert.Equal(12L, ((FieldTypeLong)12.0m).Value);
			// Any nonzero int, even -3, converts to true.
			FieldTypeBool b = -3;
			Assert.True(b.Value);
			FieldTypeDecimal d = new FieldTypeDecimal("Amount", 2.5m);
			Assert.Equal("2.5", d.ToString());
			// With 2.5 both comparisons are false: it is above 2 and below 3.
			Assert.False(d <= 2);
			Assert.False(d >= 3);
			Assert.Equal(2.5m, d.Value);
			Assert.Equal(12, (int)new FieldTypeDecimal("Amount", 12.0m));
			FieldTypeIntegerCustom c = new FieldTypeIntegerCustom("Custom", 4);
			// Copy of the custom subclass can be cast to FieldTypeInteger, keeps the value 4 and
			// returns a new object.
			FieldTypeInteger copy = (FieldTypeInteger)c.Copy();
			Assert.Equal(4, copy.Value);
			Assert.NotSame(c, copy);
		}
	}
}
