/*
 * Holds one smallint column value as an Int16, with the read-state checks, filter criteria and
 * aggregate requests used when a query is built and its results are read back. Each criterion
 * method (Equal, Between, GreaterThan, In, LessThan, their OrEqual forms and their Not forms)
 * rewrites mSelOp, NOT and xSearchParams together, so the last call wins. GetMax, GetMin, GetAvg
 * and GetSum turn plain targeting off and raise an aggregate flag, and the Max, Min, Avg and Sum
 * properties hold the results. Implicit conversions from decimal, string and Int16 range-check or
 * parse before building an assigned instance.
 */
namespace Framework.FieldTypes
{
	using System;
	using System.Data;
	using System.Xml.Serialization;

	//**********************************************
	///<summary>
	/// FieldType class for Int16 database types.
	/// See documentation for FieldType class.
	///</summary>
	[Serializable]
	public class FieldTypeInt16 : FieldType			
	{
		public Int16 xmFieldValue;
		public Int16 xmOriginalFieldValue; 
	
		/// <summary>
		/// Aggregate results. None of the Get methods writes them; they are set only through the
		/// Max, Min, Avg and Sum properties. Avg is decimal, so a mean such as 2.5 is kept.
		/// </summary>
		private Int16 xmValMax;
		private Int16 xmValMin;
		private decimal xmValAvg;
		private Int16 xmValSum;

		/// <summary>
		/// Operands of the current criterion: two for Between, in the order passed; one for each
		/// comparison operator; any number for In.
		/// </summary>
		public Int16[] xSearchParams;
		[XmlIgnore]
		public  Int16[] SearchParams
		{

			get  {return xSearchParams;}

			set  {        
				// Throws SelectionOperatorNotSpecifiedException while mSelOp equals String.Empty,
				// so an operator must be chosen before operands are set this way.
				if (mSelOp==String.Empty)  throw new SelectionOperatorNotSpecifiedException();
				xSearchParams = value;
				}
		}
				
		/// <summary>
		/// Copies into a fresh array and leaves mSelOp and NOT unchanged, so it only replaces the
		/// operands of an operator already chosen.
		/// </summary>
		public void SetSearchParams(params Int16[] i_srcparlst)
		{
			xSearchParams = new Int16[i_srcparlst.Length];

			for(int i = 0;i<i_srcparlst.Length; i++)
			{
				xSearchParams[i] = i_srcparlst[i];
			}
		}
		
		[XmlIgnore]
		public Int16 FieldValue
		{
			get	
			{
				// FieldValue and Value share these rules. A DB-null field throws; an assigned or
				// filled field returns xmFieldValue; a targeted but unread field throws
				// FieldTargettedReadUncalledException; anything else throws a plain Exception.
				Int16 ret = 0;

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
					else throw new Exception( 
							"Attempt to read field nor targetted and read nor assigned.");
				}
				else throw new Exception( 
					"NULL field value. Make sure the field value is not null before you attempt to use the Value property.");

				return ret;
			}
		
			set		
			{
				xmFieldValue = value;
				xmAssigned = true;
				xDBNull = false;
			}
		}
		
		public void SetValue(Int16 val)
		{
			this.xmFieldValue = val;
			xmAssigned = true;
			xDBNull = false;
		}


		// constructor, also set the oledbType enumerator accordingly
		public  FieldTypeInt16(string i_AliasInDB):base(i_AliasInDB)
		{
			// xmAssigned is not set here, so whether a read succeeds depends on the base class
			// marking the field filled.
			xmFieldValue = 0;
			xmOriginalFieldValue = 0;
		
			oledbType = SqlDbType.SmallInt;
		}

		// constructor, also set the oledbType enumerator accordingly
		public  FieldTypeInt16(string i_AliasInDB, Int16 i_intFieldValue):base(i_AliasInDB)
		{
			// The value is marked assigned, so Value can return it at once. xmOriginalFieldValue
			// stays 0.
			xmFieldValue = i_intFieldValue;
			xmAssigned = true;
		
			oledbType = SqlDbType.SmallInt;
		}

		// constructor, also set the oledbType enumerator accordingly
		public  FieldTypeInt16(Int16 i_intFieldValue)
		{
			xmFieldValue = i_intFieldValue;
			xmAssigned = true;
		
			oledbType = SqlDbType.SmallInt;
		}

		public  FieldTypeInt16()
		{
			xmFieldValue = 0;
			xmOriginalFieldValue = 0;		
		
			oledbType = SqlDbType.SmallInt;
		}

		public void Equal(Int16 i_value)
		{
			mSelOp =  SelOps.Equal.ToString();
			NOT = false;
			
			xSearchParams = new Int16[1];
			xSearchParams[0] = i_value;
		}

		public void NotEqual(Int16 i_value)
		{
			// NOT is set after the shared operator, which clears it, so a later positive
			// criterion is not negated.
			Equal(i_value);

			NOT = true;
		}
		
		/// <summary>
		/// There is no order check. Between(9, 2) stores 9 then 2 as given.
		/// </summary>
		public void Between(Int16 i_value1, Int16 i_value2)
		{
			mSelOp = SelOps.Between.ToString();
			NOT = false;
			
			xSearchParams = new Int16[2];

			xSearchParams[0] = i_value1;
			xSearchParams[1] = i_value2;
		}

		public void NotBetween(Int16 i_value1, Int16 i_value2)
		{
			Between(i_value1, i_value2);

			NOT = true;
		}

		
		public void GreaterThan(Int16 i_value)
		{
			mSelOp = SelOps.GreaterThan.ToString();
			NOT = false;
			
			xSearchParams =  new Int16[1];

			xSearchParams[0] = i_value;
		}

		public void NotGreaterThan(Int16 i_value)
		{
			GreaterThan(i_value);

			NOT = true;

		}
		
		public void GreaterThanOrEqual(Int16 i_value)
		{
			mSelOp = SelOps.GreaterThanOrEqual.ToString();
			NOT = false;
			
			xSearchParams =  new Int16[1];

			xSearchParams[0] = i_value;
		}

		public void NotGreaterThanOrEqual(Int16 i_value)
		{
			GreaterThanOrEqual(i_value);

			NOT = true;

		}
		
		/// <summary>
		/// xSearchParams ends up as the caller's own array, not a copy, so changing that array
		/// after the call changes the criterion.
		/// </summary>
		public void In(params Int16[] i_value)
		{
			mSelOp = SelOps.In.ToString();
			NOT = false;
			
			xSearchParams = new Int16[i_value.Length];

			xSearchParams = i_value;

		}
		
		public void NotIn(params Int16[] i_value)
		{
			In(i_value);

			NOT = true;
		}

		
		public void LessThan(Int16 i_value)
		{
			mSelOp = SelOps.LessThan.ToString();
			NOT = false;
			
			xSearchParams =  new Int16[1];

			xSearchParams[0] = i_value;
		}

		public void NotLessThan(Int16 i_value)
		{
			LessThan(i_value);

			NOT = true;

		}
		
		public void LessThanOrEqual(Int16 i_value)
		{
			mSelOp = SelOps.LessThanOrEqual.ToString();
			NOT = false;
			
			xSearchParams =  new Int16[1];

			xSearchParams[0] = i_value;
		}

		public void NotLessThanOrEqual(Int16 i_value)
		{
			LessThanOrEqual(i_value);

			NOT = true;

		}

		/// <summary>
		/// Reads xmFieldValue directly and bypasses Value's checks. For example, a field from the
		/// default constructor converts to 0 without throwing.
		/// </summary>
		public static implicit operator decimal(FieldTypeInt16 m) 
		{ 
			return m.xmFieldValue; 
		}

		public static implicit operator FieldTypeInt16(decimal i_value) 
		{ 
			// The bound test runs before truncation, so 32767.5 and -32768.5 throw even though
			// dropping the fraction would fit.
			Int16 nNew = 0;

			// Both bounds are inclusive, so 32767 and -32768 are accepted. A fraction such as 12.5
			// is dropped and a scale such as 12.0 is accepted.
			if((i_value <= Int16.MaxValue) && (i_value >= Int16.MinValue))
				nNew = Decimal.ToInt16(i_value);
			else
				throw new Exception("Framework.Common.FieldTypeInt16 custom cast from Decimal to FieldTypeInt16. The Decimal is too big to fit into an Int16.");
			
			return new FieldTypeInt16(String.Empty, nNew);
		}
 
		/// <summary>
		/// Goes through ToString, so a field that is not valued, or is null, converts to an empty
		/// string.
		/// </summary>
		public static implicit operator string(FieldTypeInt16 m) 
		{ 
			return m.ToString();
		}

		public static implicit operator FieldTypeInt16(string i_value) 
		{ 
			Int16 nNew = 0;

			try
			{
				// Int16.Parse accepts surrounding spaces and a sign, so " -12 " gives -12. A null,
				// non-numeric or out-of-range string such as "40000" is rethrown as a plain
				// Exception without the original as its inner exception.
				nNew = Int16.Parse(i_value);
			}
			catch(Exception)
			{
				throw new Exception("Framework.Common.FieldTypeInt16, string to FieldTypeInt16 custom cast: the string you provided can not be converted to an integer value");
			}

			return new FieldTypeInt16(String.Empty, nNew);
		}
 
		public static implicit operator Int16(FieldTypeInt16 m) 
		{ 
			return m.xmFieldValue; 
		}

		public static implicit operator FieldTypeInt16(Int16 i_value) 
		{ 

			return new FieldTypeInt16(String.Empty, i_value);
		}
 
		public static FieldTypeInt16 operator << (FieldTypeInt16 i_objToBeAssignedTheValue, int val)
		{
			// The int is narrowed without a check. For example, 70000 becomes 4464. Assigning
			// through Value marks the field assigned and not null.
			i_objToBeAssignedTheValue.Value = (Int16) val;
			return i_objToBeAssignedTheValue;
		}
		

		/// <summary>
		/// Clears InTarget, so until the field is filled, a read through Value throws the generic
		/// not-targeted exception rather than FieldTargettedReadUncalledException. None of the four
		/// Get methods clears another's flag, so GetMax followed by GetMin leaves both requested.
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
		/// Unlike Value, these have no XmlIgnore, so XmlSerializer includes them.
		/// </summary>
		public Int16 Max 
		{
			get {return xmValMax;}
			set {xmValMax = value;}
		}
		
		public Int16 Min 
		{
			get {return xmValMin;}
			set {xmValMin = value;}
		}

		public decimal Avg 
		{
			get {return xmValAvg;}
			set {xmValAvg = value;}
		}

		public Int16 Sum 
		{
			get {return xmValSum;}
			set {xmValSum = value;}
		}
		[XmlIgnore]
		public Int16 Value
		{
			get	
			{
				Int16 ret = 0;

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
		/// Within this class only the constructors write xmOriginalFieldValue, always 0. It is also
		/// a public field and can be set from outside.
		/// </summary>
		[XmlIgnore]
		public Int16 OriginalValue
		{
			get {return xmOriginalFieldValue;}
		}

		public override string ToString()
		{
			if (!IsValuedAndNotNull) {return String.Empty;}
			return Value.ToString();
		}
		
		/// <summary>
		/// Clears only the operands. mSelOp and NOT keep their last values.
		/// </summary>
		public override void SetNullSearchParams()
		{
		xSearchParams = null;
		}
	}
}
