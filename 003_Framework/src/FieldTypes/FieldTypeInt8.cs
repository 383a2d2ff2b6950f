/*
 * Holds one tinyint column value as a byte, so values run from 0 to 255 with no negatives. Reads
 * through Value or FieldValue depend on whether the field was assigned, filled, targeted or
 * DB-null. Each criterion method writes the operator name into mSelOp, resets or sets NOT, and
 * replaces xSearchParams, so only the latest criterion survives. The Get methods request an
 * aggregate instead of the plain column, and Max, Min, Avg and Sum carry the results. Implicit
 * conversions from decimal, string and byte check range or parse before producing an assigned
 * instance.
 */
namespace Framework.FieldTypes
{
	using System;
	using System.Data;
	using System.Xml.Serialization;

	//**********************************************
	///<summary>
	/// FieldType class for Int8 database types.
	/// See documentation for FieldType class.
	///</summary>
	[Serializable]
	public class FieldTypeInt8 : FieldType
	{
		/// <summary>
		/// These are public so that XmlSerializer, which skips the XmlIgnore properties, writes the
		/// current and original values.
		/// </summary>
		public byte xmFieldValue;
		public byte xmOriginalFieldValue; 
		/// <summary>
		/// Sum has the same byte width as the field, while Avg is decimal so a mean such as 127.5
		/// is kept. These are written only through their properties.
		/// </summary>
		private byte xmValMax;
		private byte xmValMin;
		private decimal xmValAvg;
		private byte xmValSum;
		
		/// <summary>
		/// Operands of the current criterion: two after Between or NotBetween, one after each
		/// comparison, any number after In or NotIn, and null after SetNullSearchParams.
		/// </summary>
		public byte[] xSearchParams;
		[XmlIgnore]
		public  byte[] SearchParams
		{

			get  {return xSearchParams;}

			set  {        
						// The assignment is refused with SelectionOperatorNotSpecifiedException
						// until some criterion method has set mSelOp to a non-empty name.
						if (mSelOp==String.Empty)  throw new SelectionOperatorNotSpecifiedException();
						xSearchParams = value;
						}
		}
				
		/// <summary>
		/// Copies element by element into a new array. No operator is chosen or checked, and NOT is
		/// untouched.
		/// </summary>
		public void SetSearchParams(params byte[] i_srcparlst)
		{
			xSearchParams = new byte[i_srcparlst.Length];

			for(int i = 0;i<i_srcparlst.Length; i++)
			{
				xSearchParams[i] = i_srcparlst[i];
			}
		}
		
		[XmlIgnore]
		public byte FieldValue
		{
			get	
			{
				// A DB-null field throws. An assigned or filled field returns the stored byte. A
				// targeted field not yet read throws FieldTargettedReadUncalledException. Any
				// other state throws a plain Exception. The starting 0 is never returned.
				byte ret = 0;
					
				if(!xDBNull) 
				{
					if(Filled || xmAssigned)
					{
						ret = xmFieldValue;
					}
					else if(InTarget)
					{
						if(!Filled)
							throw new FieldTargettedReadUncalledException();	
					}
					else throw new Exception("Attempt to read field nor targetted and read nor assigned.");
				}
				else throw new Exception("NULL field value. Make sure the field value is not null before you attempt to use the Value property.");

				return ret;
			}
		
			set		
			{
				xmFieldValue = value;
				xmAssigned = true;
				xDBNull = false;
			}
		}
		
		public void SetValue(byte val)
		{
			this.xmFieldValue = val;
			xmAssigned = true;
			xDBNull = false;
		}


		// constructor, also set the oledbType enumerator accordingly
		public  FieldTypeInt8(string i_AliasInDB):base(i_AliasInDB)
		{
			// xmAssigned is not set, so a read only succeeds once the field is filled or a value
			// is assigned.
			xmFieldValue = 0;
			xmOriginalFieldValue = 0;
		
			oledbType = SqlDbType.TinyInt;
		}

		// constructor, also set the oledbType enumerator accordingly
		public  FieldTypeInt8(string i_AliasInDB, byte i_intFieldValue):base(i_AliasInDB)
		{
			// Marks the value assigned. xmOriginalFieldValue keeps its default of 0.
			xmFieldValue = i_intFieldValue;
			xmAssigned = true;
		
			oledbType = SqlDbType.TinyInt;
		}

		// constructor, also set the oledbType enumerator accordingly
		public  FieldTypeInt8(byte i_intFieldValue)
		{
			xmFieldValue = i_intFieldValue;
			xmAssigned = true;
		
			oledbType = SqlDbType.TinyInt;
		}

		public  FieldTypeInt8()
		{
			xmFieldValue = 0;
			xmOriginalFieldValue = 0;		
		
			oledbType = SqlDbType.TinyInt;
		}

		public void Equal(byte i_value)
		{
			mSelOp =  SelOps.Equal.ToString();
			NOT = false;
			
			xSearchParams = new byte[1];
			xSearchParams[0] = i_value;
		}

		public void NotEqual(byte i_value)
		{
			// NOT is set after the shared operator, which clears it, so a later positive
			// criterion is not negated.
			Equal(i_value);

			NOT = true;
		}
		
		/// <summary>
		/// The two values are stored as given with no order check, so Between(200, 10) keeps 200
		/// first.
		/// </summary>
		public void Between(byte i_value1, byte i_value2)
		{
			mSelOp = SelOps.Between.ToString();
			NOT = false;
			
			xSearchParams = new byte[2];

			xSearchParams[0] = i_value1;
			xSearchParams[1] = i_value2;
		}

		public void NotBetween(byte i_value1, byte i_value2)
		{
			Between(i_value1, i_value2);

			NOT = true;
		}

		
		public void GreaterThan(byte i_value)
		{
			mSelOp = SelOps.GreaterThan.ToString();
			NOT = false;
			
			xSearchParams =  new byte[1];

			xSearchParams[0] = i_value;
		}

		public void NotGreaterThan(byte i_value)
		{
			GreaterThan(i_value);

			NOT = true;

		}
		
		public void GreaterThanOrEqual(byte i_value)
		{
			mSelOp = SelOps.GreaterThanOrEqual.ToString();
			NOT = false;
			
			xSearchParams =  new byte[1];

			xSearchParams[0] = i_value;
		}

		public void NotGreaterThanOrEqual(byte i_value)
		{
			GreaterThanOrEqual(i_value);

			NOT = true;

		}
		
		/// <summary>
		/// The caller's array itself becomes xSearchParams, so later edits to it change the
		/// criterion.
		/// </summary>
		public void In(params byte[] i_value)
		{
			mSelOp = SelOps.In.ToString();
			NOT = false;
			
			xSearchParams = new byte[i_value.Length];

			xSearchParams = i_value;

		}
		
		public void NotIn(params byte[] i_value)
		{
			In(i_value);

			NOT = true;
		}

		
		public void LessThan(byte i_value)
		{
			mSelOp = SelOps.LessThan.ToString();
			NOT = false;
			
			xSearchParams =  new byte[1];

			xSearchParams[0] = i_value;
		}

		public void NotLessThan(byte i_value)
		{
			LessThan(i_value);

			NOT = true;

		}
		
		public void LessThanOrEqual(byte i_value)
		{
			mSelOp = SelOps.LessThanOrEqual.ToString();
			NOT = false;
			
			xSearchParams =  new byte[1];

			xSearchParams[0] = i_value;
		}

		public void NotLessThanOrEqual(byte i_value)
		{
			LessThanOrEqual(i_value);

			NOT = true;

		}

		/// <summary>
		/// Widens the raw stored byte without Value's null and read checks, so a DB-null field
		/// still converts.
		/// </summary>
		public static implicit operator decimal(FieldTypeInt8 m) 
		{ 
			return m.xmFieldValue; 
		}

		public static implicit operator FieldTypeInt8(decimal i_value) 
		{ 
			// -0.5 and 255.5 fail the bound test before truncation, even though dropping the
			// fraction would give 0 or 255.
			byte nNew = 0;

			// Both bounds are inclusive, so 0 and 255 are accepted. A fraction such as 3.5 is
			// dropped and a scale such as 3.0 is accepted.
			if((i_value <= byte.MaxValue) && (i_value >= byte.MinValue))
				nNew = Decimal.ToByte(i_value);
			else
				throw new Exception("Framework.Common.FieldTypeInt8 custom cast from Decimal to FieldTypeInt8. The Decimal is too big to fit into an Byte.");
			
			return new FieldTypeInt8(String.Empty, nNew);
		}
 
		public static implicit operator string(FieldTypeInt8 m) 
		{ 
			// ToString yields an empty string for a field without a usable value, so this
			// conversion does not throw on it.
			return m.ToString();
		}

		public static implicit operator FieldTypeInt8(string i_value) 
		{ 
			byte nNew = 0;

			try
			{
				// "-5" and "256" both fail byte.Parse, as do null and non-numeric text. Each is
				// rethrown as a plain Exception that does not keep the original.
				nNew = byte.Parse(i_value);
			}
			catch(Exception)
			{
				throw new Exception("Framework.Common.FieldTypeInt8, string to FieldTypeInt8 custom cast: the string you provided can not be converted to an integer value");
			}

			return new FieldTypeInt8(String.Empty, nNew);
		}
 
		public static implicit operator byte(FieldTypeInt8 m) 
		{ 
			return m.xmFieldValue; 
		}

		public static implicit operator FieldTypeInt8(byte i_value) 
		{ 
			return new FieldTypeInt8(String.Empty, i_value);
		}
 
		public static FieldTypeInt8 operator << (FieldTypeInt8 i_objToBeAssignedTheValue, int val)
		{
			// The int is narrowed without a check. For example, 300 becomes 44. Assigning through
			// Value marks the field assigned and not null.
			i_objToBeAssignedTheValue.Value = (byte) val;
			return i_objToBeAssignedTheValue;
		}
		

		/// <summary>
		/// Each Get method turns targeting off. A read through Value before filling then hits the
		/// generic exception, not FieldTargettedReadUncalledException. Flags are only raised here,
		/// never lowered, so several aggregates can be requested together.
		/// </summary>
		public void GetMax()
		{
			InTarget = false;
			xmMax = true;
		}

		public void GetMin()
		{
			InTarget = false;
			xmMin = true;
		}

		public void GetAvg()
		{
			InTarget = false;
			xmAvg = true;
		}
		
		public void GetSum()
		{
			InTarget = false;
			xmSum = true;
		}

		/// <summary>
		/// These have no XmlIgnore, so XmlSerializer includes them.
		/// </summary>
		public byte Max 
		{
			get {return xmValMax;}
			set {xmValMax = value;}
		}
		
		public byte Min 
		{
			get {return xmValMin;}
			set {xmValMin = value;}
		}

		public decimal Avg 
		{
			get {return xmValAvg;}
			set {xmValAvg = value;}
		}

		public byte Sum 
		{
			get {return xmValSum;}
			set {xmValSum = value;}
		}
		[XmlIgnore]
		public byte Value
		{
			get	
			{
				byte ret = 0;

				if(!xDBNull) 
				{
					if(Filled || xmAssigned)
					{
						ret = xmFieldValue;
					}
					else if(InTarget)
					{
						if(!Filled)
							throw new FieldTargettedReadUncalledException();	
					}
					else throw new Exception("Framework: Attempt to read field nor targetted and read nor assigned.");
				}
				else throw new Exception( 
					"Framework: NULL field value. Make sure the field value is not null before you attempt to use the Value property.");

				return ret;
			}
		
			set		
			{
				xmFieldValue = value;
				xmAssigned = true;
				xDBNull = false;
			}
		}
		/// <summary>
		/// Only the constructors write xmOriginalFieldValue in this class, to 0. Value-taking
		/// constructors leave it at its default of 0 as well.
		/// </summary>
		[XmlIgnore]
		public byte OriginalValue
		{
			get {return xmOriginalFieldValue;}
		}

		public override string ToString()
		{
			if (!IsValuedAndNotNull) {return String.Empty;}
			return Value.ToString();
		}
		
		/// <summary>
		/// Drops the operands but leaves mSelOp and NOT as they were.
		/// </summary>
		public override void SetNullSearchParams()
		{
		xSearchParams = null;
		}
	}
}
