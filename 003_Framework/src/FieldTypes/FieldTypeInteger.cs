/*
 * Holds one int column value as an Int32, and adds FieldTypeIntegerCustom, which carries an extra
 * OperationType tag. Reading Value or FieldValue is allowed only when the field is not DB-null and
 * was either assigned or filled; a targeted but unread field throws its own exception. The
 * criterion methods rewrite mSelOp, NOT and xSearchParams as one unit, each Not form calling its
 * positive form and then setting NOT. GetMax, GetMin, GetAvg and GetSum switch targeting off and
 * raise aggregate flags whose results go into Max, Min, Avg and Sum. Implicit conversions from
 * decimal, string and int build assigned instances after range checks or parsing.
 */
namespace Framework.FieldTypes
{
	using System;
	using System.Data;
	using System.Xml.Serialization;

	//**********************************************
	///<summary>
	/// FieldType class for Integer database types.
	/// See documentation for FieldType class.
	///</summary>
	[Serializable]
	public class FieldTypeInteger : FieldType
	{
		/// <summary>
		/// xmOriginalFieldValue is declared int, the same type as Int32. Both fields are public so
		/// XmlSerializer carries them while the XmlIgnore properties are skipped.
		/// </summary>
		public Int32 xmFieldValue;
		public int xmOriginalFieldValue; 
		/// <summary>
		/// Sum has the field's Int32 width, and Avg is decimal so a fractional mean is kept. All
		/// four are written only through their properties.
		/// </summary>
		private Int32 xmValMax;
		private Int32 xmValMin;
		private decimal xmValAvg;
		private Int32 xmValSum;

		/// <summary>
		/// Operands of the current criterion: two for Between, one for each comparison, any number
		/// for In.
		/// </summary>
		public Int32[] xSearchParams;
		[XmlIgnore]
		public  Int32[] SearchParams
		{

			get  {return xSearchParams;}

			set  {        
				// Throws SelectionOperatorNotSpecifiedException while mSelOp equals String.Empty,
				// so a criterion method must run before operands are assigned here.
				if (mSelOp==String.Empty)  throw new SelectionOperatorNotSpecifiedException();
				xSearchParams = value;
				}
		}
				
		/// <summary>
		/// Copies into a fresh array, so the caller's array stays separate. mSelOp and NOT are not
		/// touched.
		/// </summary>
		public void SetSearchParams(params Int32[] i_srcparlst)
		{
			xSearchParams = new Int32[i_srcparlst.Length];

			for(int i = 0;i<i_srcparlst.Length; i++)
			{
				xSearchParams[i] = i_srcparlst[i];
			}
		}
		
		[XmlIgnore]
		public Int32 FieldValue
		{
			get	
			{
				// A DB-null field throws. An assigned or filled field returns xmFieldValue. A
				// targeted but unread field throws FieldTargettedReadUncalledException. Everything
				// else throws a plain Exception, so the starting 0 is never returned.
				Int32 ret = 0;
					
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
		
		public void SetValue(Int32 val)
		{
			this.xmFieldValue = val;
			xmAssigned = true;
			xDBNull = false;
		}


		// constructor, also set the oledbType enumerator accordingly
		public  FieldTypeInteger(string i_AliasInDB):base(i_AliasInDB)
		{
			// xmAssigned is not set here, so reads depend on the field being filled or assigned
			// later.
			xmFieldValue = 0;
			xmOriginalFieldValue = 0;
		
			oledbType = SqlDbType.Int;
		}

		// constructor, also set the oledbType enumerator accordingly
		public  FieldTypeInteger(string i_AliasInDB, Int32 i_intFieldValue):base(i_AliasInDB)
		{
			// Assigned at once. xmOriginalFieldValue stays at its default of 0.
			xmFieldValue = i_intFieldValue;
			xmAssigned = true;
		
			oledbType = SqlDbType.Int;
		}

		// constructor, also set the oledbType enumerator accordingly
		public  FieldTypeInteger(Int32 i_intFieldValue)
		{
			xmFieldValue = i_intFieldValue;
			xmAssigned = true;
		
			oledbType = SqlDbType.Int;
		}

		public  FieldTypeInteger()
		{
			xmFieldValue = 0;
			xmOriginalFieldValue = 0;		
		
			oledbType = SqlDbType.Int;
		}

		public void Equal(Int32 i_value)
		{
			mSelOp =  SelOps.Equal.ToString();
			NOT = false;
			
			xSearchParams = new Int32[1];
			xSearchParams[0] = i_value;
		}

		public void NotEqual(Int32 i_value)
		{
			// NOT is set after the shared operator, which clears it, so a later positive
			// criterion is not negated.
			Equal(i_value);

			NOT = true;
		}
		
		/// <summary>
		/// Values are kept in the order passed. Between(50, 10) is stored as 50 then 10.
		/// </summary>
		public void Between(Int32 i_value1, Int32 i_value2)
		{
			mSelOp = SelOps.Between.ToString();
			NOT = false;
			
			xSearchParams = new Int32[2];

			xSearchParams[0] = i_value1;
			xSearchParams[1] = i_value2;
		}

		public void NotBetween(Int32 i_value1, Int32 i_value2)
		{
			Between(i_value1, i_value2);

			NOT = true;
		}

		
		public void GreaterThan(Int32 i_value)
		{
			mSelOp = SelOps.GreaterThan.ToString();
			NOT = false;
			
			xSearchParams =  new Int32[1];

			xSearchParams[0] = i_value;
		}

		public void NotGreaterThan(Int32 i_value)
		{
			GreaterThan(i_value);

			NOT = true;

		}
		
		public void GreaterThanOrEqual(Int32 i_value)
		{
			mSelOp = SelOps.GreaterThanOrEqual.ToString();
			NOT = false;
			
			xSearchParams =  new Int32[1];

			xSearchParams[0] = i_value;
		}

		public void NotGreaterThanOrEqual(Int32 i_value)
		{
			GreaterThanOrEqual(i_value);

			NOT = true;

		}
		
		/// <summary>
		/// After this call xSearchParams is the caller's own array, so changes to that array
		/// afterward alter the criterion.
		/// </summary>
		public void In(params Int32[] i_value)
		{
			mSelOp = SelOps.In.ToString();
			NOT = false;
			
			xSearchParams = new Int32[i_value.Length];

			xSearchParams = i_value;

		}
		
		public void NotIn(params Int32[] i_value)
		{
			In(i_value);

			NOT = true;
		}

		
		public void LessThan(Int32 i_value)
		{
			mSelOp = SelOps.LessThan.ToString();
			NOT = false;
			
			xSearchParams =  new Int32[1];

			xSearchParams[0] = i_value;
		}

		public void NotLessThan(Int32 i_value)
		{
			LessThan(i_value);

			NOT = true;

		}
		
		public void LessThanOrEqual(Int32 i_value)
		{
			mSelOp = SelOps.LessThanOrEqual.ToString();
			NOT = false;
			
			xSearchParams =  new Int32[1];

			xSearchParams[0] = i_value;
		}

		public void NotLessThanOrEqual(Int32 i_value)
		{
			LessThanOrEqual(i_value);

			NOT = true;

		}

		/// <summary>
		/// Uses the raw xmFieldValue without Value's null and read checks. Every Int32 fits exactly
		/// in a decimal.
		/// </summary>
		public static implicit operator decimal(FieldTypeInteger m) 
		{ 
			return m.xmFieldValue; 
		}

		public static implicit operator FieldTypeInteger(decimal i_value) 
		{ 
			// The bound test runs before truncation, so 2147483647.5 is rejected even though
			// dropping the fraction would give Int32.MaxValue.
			Int32 nNew = 0;

			// Both bounds are inclusive, so Int32.MaxValue and Int32.MinValue are accepted. A
			// fraction is dropped and a scale such as 12.0 is accepted.
			if((i_value <= Int32.MaxValue) && (i_value >= Int32.MinValue))
				nNew = Decimal.ToInt32(i_value);
			else
				throw new Exception("Framework.Common.FieldTypeInteger custom cast from Decimal to FieldTypeInteger. The Decimal is too big to fit into an int.");
			
			return new FieldTypeInteger(String.Empty, nNew);
		}
 
		public static implicit operator string(FieldTypeInteger m) 
		{ 
			// Goes through ToString, so an unvalued or null field converts to an empty string
			// instead of throwing.
			return m.ToString();
		}

		public static implicit operator FieldTypeInteger(string i_value) 
		{ 
			Int32 nNew = 0;

			try
			{
				// Int32.Parse allows surrounding spaces and a sign. "3000000000" overflows, and
				// it, null and non-numeric text are all rethrown as a plain Exception without the
				// original.
				nNew = Int32.Parse(i_value);
			}
			catch(Exception)
			{
				throw new Exception("Framework.Common.FieldTypeInteger, string to FieldTypeInteger custom cast: the string you provided can not be converted to an integer value");
			}

			return new FieldTypeInteger(String.Empty, nNew);
		}
 
		/// <summary>
		/// Returns xmFieldValue directly, bypassing Value's checks, so a DB-null or unread field
		/// still converts.
		/// </summary>
		public static implicit operator int(FieldTypeInteger m) 
		{ 
			return m.xmFieldValue; 
		}

		public static implicit operator FieldTypeInteger(int i_value) 
		{ 

			return new FieldTypeInteger(String.Empty, i_value);
		}
 
		public static FieldTypeInteger operator << (FieldTypeInteger i_objToBeAssignedTheValue, int val)
		{
			// Assigns through Value, so the field is marked assigned and not null.
			i_objToBeAssignedTheValue.Value = val;
			return i_objToBeAssignedTheValue;
		}
		

		/// <summary>
		/// Turns plain targeting off, so a read through Value before filling throws the generic
		/// exception. No Get method lowers another's flag, so GetSum followed by GetAvg leaves both
		/// requested.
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
		public Int32 Max 
		{
			get {return xmValMax;}
			set {xmValMax = value;}
		}
		
		public Int32 Min 
		{
			get {return xmValMin;}
			set {xmValMin = value;}
		}

		public decimal Avg 
		{
			get {return xmValAvg;}
			set {xmValAvg = value;}
		}

		public Int32 Sum 
		{
			get {return xmValSum;}
			set {xmValSum = value;}
		}
		[XmlIgnore]
		public Int32 Value
		{
			get	
			{
				Int32 ret = 0;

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
		/// Within this class only the constructors write xmOriginalFieldValue, always to 0. As a
		/// public field it can also be set from outside.
		/// </summary>
		[XmlIgnore]
		public int OriginalValue
		{
			get {return xmOriginalFieldValue;}
		}

		public override string ToString()
		{
			if (!IsValuedAndNotNull) {return String.Empty;}
			return Value.ToString();
		}
		
		/// <summary>
		/// Clears the operands only. mSelOp and NOT keep their values.
		/// </summary>
		public override void SetNullSearchParams()
		{
		xSearchParams = null;
		}
	}

	#region FieldTypeIntegerCustom
	[Serializable()]
	public class FieldTypeIntegerCustom : FieldTypeInteger
	{
		//Delete, update, insert.: for custom operations on the field
		OperationTypes spType = OperationTypes.None;

		#region constructors
		/// <summary>
		/// Each constructor forwards to the matching FieldTypeInteger constructor, so the value,
		/// the assigned state and SqlDbType.Int are set the same way there.
		/// </summary>
		public FieldTypeIntegerCustom( string i_AliasInDB ) : base( i_AliasInDB )
			{
			}
		public FieldTypeIntegerCustom( string i_AliasInDB,  int i_intFieldValue ):base( i_AliasInDB, i_intFieldValue )
			{
			}
		public FieldTypeIntegerCustom( int i_intFieldValue ): base(i_intFieldValue)
			{
			}
		public FieldTypeIntegerCustom ()
			{	
			}
		#endregion
		
		#region properties
		/// <summary>
		/// Starts as OperationTypes.None, and nothing in this class acts on it. As a public
		/// read/write property without XmlIgnore, XmlSerializer includes it.
		/// </summary>
		public OperationTypes OperationType
			{
				set
				{
					spType = value; 
				}
				get
				{
					return spType;
				}
			}

		#endregion
	}

	#endregion
}
