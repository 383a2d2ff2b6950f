/*
 * Holds a text column value capped at Length characters, together with search criteria and Max and
 * Min results for the FieldType query layer. Value, FieldValue and SetValue cut longer text to
 * Length and mark the field assigned. Reads follow the same null, filled and target checks as the
 * long field and throw instead of returning unset text. Criterion methods rewrite mSelOp, NOT and
 * xSearchParams together. BeginsWith, EndsWith and Contains reuse the Like operator and add %
 * wildcards. FieldTypeStringCustom adds an OperationTypes tag on top.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Framework.FieldTypes
{
	#region FieldTypeString

	[Serializable()]
	public class FieldTypeString : FieldType
	{
		/// <summary>
		/// The maximum stored length: 5000 from the default constructors, or the positive count
		/// given to the int constructor. Because it is a public field it can be changed after
		/// construction, and the setters throw if it is 0.
		/// </summary>
		public int Length;
		/// <summary>
		/// Starts empty, or holds the valued constructor's text unchanged.
		/// </summary>
		public string xmFieldValue;
		/// <summary>
		/// Set only by the constructors that take no value; OriginalValue returns it.
		/// </summary>
		public string xmOriginalFieldValue;

        /// <summary>
        /// Holds one element for comparisons and the Like family, two for Between, and any count
        /// for In.
        /// </summary>
        public string[] xSearchParams;
        
        /// <summary>
        /// The Max and Min results are strings, and both start as the text "0", not as empty
        /// strings.
        /// </summary>
        string xmValMax = "0"; 
        string xmValMin = "0"; 

        [System.Xml.Serialization.XmlIgnore]
        public string[] SearchParams
        {
            get
            {
                return xSearchParams;
            }
            set
            {
                // Assigning params before an operator is chosen throws.
                if (this.mSelOp == string.Empty)
                    throw new SelectionOperatorNotSpecifiedException();

                xSearchParams = value;
            }
        }

        public void SetSearchParams(params string[] i_srcparlst)
        {
            // Copies into a fresh array, as the long field's version does, with no operator check.
            xSearchParams = new string[i_srcparlst.Length];

            for (int iLoop = 0; iLoop < i_srcparlst.Length; iLoop++)
                xSearchParams[iLoop] = i_srcparlst[iLoop];
        }

		[System.Xml.Serialization.XmlIgnore]
		public string FieldValue
		{
			get
			{
				// This empty start is never returned: the only path to the return copies
				// xmFieldValue, because the InTarget branch always throws.
				string retValue = string.Empty;  
			
				if( ! xDBNull )
				{
					if( this.Filled || this.xmAssigned )	//If the field has been filled or assigned
					{	
						retValue = xmFieldValue;			//at the moment of the call the field return value is assigned
					}
					else if( this.InTarget )
					{
						if( !this.Filled )
						{
							throw new FieldTargettedReadUncalledException();
						}
					}
					else
						throw new Exception("Framework: Attempt to read field nor targetted and read nor assigned.");
				}
				else
					throw new Exception("Framework: NULL field value. Make sure the field value is not null before you attempt to use the Value property.");

				return retValue;
			}
			set
			{
				// Reached only if Length was set to 0 through the public field; no constructor
				// leaves it there.
				if( this.Length == 0)
					throw new Exception("Framework developper, Please specify the maximum string length when calling the field constructor in the property that instatiates the class field!");

				// Text shorter than Length is kept whole and anything else is cut. With Length 5,
				// "abcdefg" is stored as "abcde", and text of exactly five characters comes
				// through Substring unchanged.
				if( value.Length < this.Length )
					xmFieldValue = value;
				else
					xmFieldValue = value.Substring(0,this.Length);

				// Clearing xDBNull lets the text be read back at once, even over a null field.
				xmAssigned = true;			
				xDBNull = false;  
			}
		}

		public void SetValue( string val )
		{
			// Same length check and cut as the FieldValue setter.
			if( this.Length == 0)
				throw new Exception("Framework developper, Please specify the maximum string length when calling the field constructor in the property that instatiates the class field!");

			if( val.Length < this.Length )
				xmFieldValue = val;
			else
				xmFieldValue = val.Substring(0,this.Length);

			xmAssigned = true;			
			xDBNull = false;  
		}
		#region implicit casting

		public static implicit operator FieldTypeString(string i_value)
		{
			// Each cast builds a field with an empty alias through the valued constructor, so the
			// result is marked assigned and has Length 5000.
			return new FieldTypeString(string.Empty,i_value );
		}
		
		public static implicit operator FieldTypeString(int m)
		{
			// int and bool become their ToString text; for example, 42 becomes "42" and true
			// becomes "True".
			return new FieldTypeString(string.Empty,m.ToString() );
		}		
		
		public static implicit operator FieldTypeString(bool i_value)
		{
			return new FieldTypeString(string.Empty,i_value.ToString() );
		}
		
		public static implicit operator FieldTypeString(decimal i_value)
		{
			// decimal.ToString follows the current culture, so the decimal separator in the text
			// depends on it.
			return new FieldTypeString(string.Empty,i_value.ToString() );
		}		
		#endregion 
		#region constructors
		public FieldTypeString( string i_strFieldName ) : base( i_strFieldName )
		{
			xmFieldValue = string.Empty;
			xmOriginalFieldValue = string.Empty; 
			// A default cap of 5000 characters; the parameter type is VarChar.
			Length = 5000; 
			oledbType=SqlDbType.VarChar;
		}
		public FieldTypeString( string i_strFieldName, string i_strFieldValue)	: base( i_strFieldName )
		{
			// The text is stored as given, without the cut that the setters apply to text longer
			// than Length.
			xmFieldValue = i_strFieldValue;
			xmAssigned = true;
			Length = 5000; 
			oledbType=SqlDbType.VarChar;
		}
		public FieldTypeString()
		{
			xmFieldValue = string.Empty;
			xmOriginalFieldValue = string.Empty; 
			Length = 5000; 
			oledbType=SqlDbType.VarChar;

		}
		public FieldTypeString( int i_intLength )	
		{		
			// Length is set before the check, but a zero or negative count throws, so no field
			// with such a length is returned.
			this.Length = i_intLength;
			if( this.Length <= 0)
				throw new Exception("Framework developper, Please specify a positive  string length when calling the field constructor in the property that instatiates the class field!");

			xmFieldValue = string.Empty;
			xmOriginalFieldValue = string.Empty; 
			oledbType=SqlDbType.VarChar;
		}
		#endregion

		#region search parameters data operation methods
		public void Equal (string i_value)
            {
                // Stores the operator name Equal as text and replaces any earlier criterion with
                // this single value.
                mSelOp = SelOps.Equal.ToString();
                NOT = false;
                xSearchParams = new string[1];
                xSearchParams[0] = i_value;
            }
		public void NotEqual (string i_value)
            {
                Equal( i_value);
                NOT = true;	
            }
		public void Between (string i_value1, string i_value2)
            {
                mSelOp = SelOps.Between.ToString();
                NOT = false;
				
                // Low bound first, high bound second; the order is not checked.
                xSearchParams = new string[2];
                xSearchParams[0] = i_value1;
                xSearchParams[1] = i_value2;
            }
		public void NotBetween (string i_value1, string i_value2 )
            {
                Between( i_value1 ,  i_value2 );
                NOT = true;
            }
		public void GreaterThan (string i_value)
			{
				mSelOp = SelOps.GreaterThan.ToString();
				NOT = false;

                xSearchParams = new string[1];
                xSearchParams[0] = i_value;
			}
		public void NotGreaterThan (string i_value)
			{
				GreaterThan(  i_value);
				NOT = true;
			}
		public void GreaterThanOrEqual (string i_value) 
			{
				mSelOp = SelOps.GreaterThanOrEqual.ToString();
				NOT = false;

                xSearchParams = new string[1];
                xSearchParams[0] = i_value;
			}
		public void NotGreaterThanOrEqual (string i_value) 
			{
				GreaterThanOrEqual(  i_value);
				NOT = true;
			}
		public void In (params string [] i_value)
			{
				mSelOp = SelOps.In.ToString();
				NOT = false;

                // Takes any number of values; In() with no arguments leaves an empty list.
                xSearchParams = new string[i_value.Length];
                xSearchParams = i_value;
			}
		public void NotIn (params string [] i_value)
			{
				In(  i_value);
				NOT = true;
			}
		public void LessThan (string i_value)
			{
				mSelOp = SelOps.LessThan.ToString();
				NOT = false;

                xSearchParams = new string[1];
                xSearchParams[0] = i_value;
			}
		public void NotLessThan (string i_value)
			{
				LessThan(  i_value);
				NOT = true;
			}
		public void Like (string i_value)
			{
				// The text goes in as given, so any wildcards must already be in it; BeginsWith,
				// EndsWith and Contains add them instead.
				mSelOp = SelOps.Like.ToString();
				NOT = false;

                xSearchParams = new string[1];
                xSearchParams[0] = i_value;
			}
		public void NotLike (string i_value)
			{
				Like(  i_value);
				NOT = true;
			}
		//BeginsWith, EndsWith and Contains are variants of the Like method
		public void BeginsWith (string i_value)
		{
			mSelOp = SelOps.Like.ToString();
			NOT = false;

            xSearchParams = new string[1];
			// Appends %, so "ab" becomes "ab%" and the Like operator matches text starting with
			// ab.
			xSearchParams[0] = i_value + "%";
		}
		public void NotBeginsWith (string i_value)
		{
			// NotBeginsWith, NotEndsWith and NotContains reuse the same patterns with NOT set.
			BeginsWith(  i_value);
			NOT = true;
		}
		public void EndsWith (string i_value)
		{
			mSelOp = SelOps.Like.ToString();
			NOT = false;

            xSearchParams = new string[1];
			// Prepends %, so "ab" becomes "%ab".
			xSearchParams[0] = "%" + i_value;
		}
		public void NotEndsWith (string i_value)
		{
			EndsWith(  i_value);
			NOT = true;
		}
		public void Contains (string i_value)
		{
			mSelOp = SelOps.Like.ToString();
			NOT = false;

            xSearchParams = new string[1];
			// Wraps the text in %, so "ab" becomes "%ab%".
			xSearchParams[0] = "%" + i_value + "%" ;
		}
		public void NotContains (string i_value)
		{
			Contains(  i_value);
			NOT = true;
		}
		
		public void LessThanOrEqual (string i_value)
			{
				mSelOp = SelOps.LessThanOrEqual.ToString();
				NOT = false;

                xSearchParams = new string[1];
                xSearchParams[0] = i_value;
			}
		public void NotLessThanOrEqual (string i_value)
			{
				LessThanOrEqual(  i_value);
				NOT = true;
			}
		#endregion
		#region Get min, max, etc.
		public void GetMax() //i.e. get the max-imun value in a column in a search
		{
			// Text offers only Max and Min; clearing InTarget turns the field into an aggregate
			// whose result is held in Max.
			InTarget = false;
			xmMax = true;
		}

		public void GetMin() //i.e. get the min-imun value in a column in a search
		{
			InTarget = false;
			xmMin = true;
		}

		public string Max
		{
			get
			{
				return xmValMax;
			}
			set
			{
				xmValMax = value;
			}		
		}

		public string Min
		{
			get
			{
				return xmValMin;
			}
			set
			{
				xmValMin = value;
			}		
		}
		#endregion
		
		#region new properties: value original

		[System.Xml.Serialization.XmlIgnore]
		public string Value
		{
			get
			{
				// Same checks and same stored text as FieldValue.
				string retValue = string.Empty;  
			
				if( ! xDBNull )
				{
					if( this.Filled || this.xmAssigned )	//If the field has been filled or assigned
					{	
						retValue = xmFieldValue;			//at the moment of the call the field return value is assigned
					}
					else if( this.InTarget )
					{
						if( !this.Filled )
						{
							throw new FieldTargettedReadUncalledException();
						}
					}
					else
						throw new Exception("Framework: Attempt to read field nor targetted and read nor assigned.");
				}
				else
					throw new Exception("Framework: NULL field value. Make sure the field value is not null before you attempt to use the Value property.");

				return retValue;
			}
			set
			{
				if( this.Length == 0)
					throw new Exception("Framework developper, Please specify the maximum string length when calling the field constructor in the property that instatiates the class field!");

				if( value.Length < this.Length )
					xmFieldValue = value;
				else
					xmFieldValue = value.Substring(0,this.Length);

				xmAssigned = true;			
				xDBNull = false;  
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public string OriginalValue
		{
			get
			{
				// Returned without the checks that Value makes.
				return xmOriginalFieldValue;
			}
		}
		#endregion 

		#region double cast
		#region ToString

		public override string ToString()
		{
			// A field that fails IsValuedAndNotNull gives an empty string instead of a call to
			// Value.
			if( IsValuedAndNotNull )
				return this.Value.ToString(); 
			else
				return string.Empty; 
		}

		#endregion

		#region helper methods

		public override void SetNullSearchParams()
			{
            	// Clears only the params; mSelOp and NOT are left as they were.
            	this.xSearchParams = null; 
			}
		#endregion
		#endregion

	}

	#endregion

	#region FieldTypeStringCustom
	/// <summary>
	/// Adds an OperationTypes tag, None by default, that is only stored and returned. Its
	/// constructors pass through to FieldTypeString, so the int one still rejects a non-positive
	/// length.
	/// </summary>
	[Serializable()]
	public class FieldTypeStringCustom : FieldTypeString
	{
		//Delete, update, insert.: for custom operations on the field
		OperationTypes spType = OperationTypes.None;

		#region constructors
		public FieldTypeStringCustom( string i_strFieldName ) : base(i_strFieldName )
			{
			}
		public FieldTypeStringCustom( string i_strFieldName, string i_strFieldValue)	: base(i_strFieldName, i_strFieldValue )
		{
		}
		public FieldTypeStringCustom()
			{	
			}
		public FieldTypeStringCustom( int i_intLength )	: base(i_intLength)
			{		
			}
		#endregion
		
		#region properties
		/// <summary>
		/// Unchecked get and set.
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
