using System;
using System.Data;
using System.Data.SqlClient;

namespace Framework.FieldTypes
{
	#region FieldTypeInteger

	/// <summary>
	/// Int field. Unlike the long field it checks IsTargeted rather than InTarget, and a targeted
	/// but unfilled read returns 0.
	/// </summary>
	[Serializable()]
	public class FieldTypeInteger : FieldType
	{
		int xmFieldValue;
		int xmOriginalFieldValue; 

        public int[] xSearchParams;

        int xmValMax = 0; 
        int xmValMin = 0; 
        int xmValAvg = 0; 
        int xmValSum = 0; 
        

        [System.Xml.Serialization.XmlIgnore]
        public int[] SearchParams
        {
            get
            {
                return xSearchParams;
            }
            set
            {
                if (this.mSelOp == string.Empty)
                    throw new SelectionOperatorNotSpecifiedException();

                xSearchParams = value;
            }
        }

		[System.Xml.Serialization.XmlIgnore]
		public int FieldValue
		{
			get
			{
				int retValue = 0;  
			
				if( ! xDBNull )
				{
                    if (this.Filled || this.xmAssigned)	//If the field has been filled or assigned
                    {
                        retValue = xmFieldValue;			//at the moment of the call the field return value is assigned
                    }
                    else if( this.IsTargeted )
					{
						if( !this.Filled )
						{
						}
					}
					else
						throw new Exception("Attempt to read field nor targetted and read nor assigned.");
				}
				else
					throw new Exception("NULL field value. Make sure the field value is not null before you attempt to use the Value property.");

				return retValue;
			}
			set
			{
				xmFieldValue = value;
                xmAssigned = true;			//now this is assigned			
                xDBNull = false;  
			}
		}

		/// <summary>
		/// SetValue is not to be confused with a pseudo Set property. It returns nothing.
		/// </summary>
		public void SetValue( int val )
		{
			xmFieldValue = val;
			xmAssigned = true;		
			xDBNull = false; 
		}

		
		#region constructors
		public FieldTypeInteger( string i_AliasInDB ) : base( i_AliasInDB )
		{
			xmFieldValue = 0;
			xmOriginalFieldValue = 0; 
			// Mapped to SqlDbType.BigInt although the value is an int.
			oledbType=SqlDbType.BigInt;
		}
		public FieldTypeInteger( string i_AliasInDB, int l_intFieldValue ):base( i_AliasInDB )
		{
			xmFieldValue = l_intFieldValue;
			xmAssigned = true;
			oledbType=SqlDbType.BigInt;
		}
		public FieldTypeInteger( int l_intFieldValue )
		{
			xmFieldValue = l_intFieldValue;
			xmAssigned = true;
			oledbType=SqlDbType.BigInt;
		}
		public FieldTypeInteger ()
		{
			xmFieldValue = 0;
			xmOriginalFieldValue = 0; 
			oledbType=SqlDbType.BigInt;
		}		
		#endregion

		#region search parameters data operation methods
		public void Equal (int l_value)
			{
				mSelOp = SelOps.Equal.ToString();	
                xSearchParams = new int[1];
                xSearchParams[0] = l_value;
			}
		public void NotEqual (int l_value)
			{
				NOT = true;	
				Equal(  l_value);
			}
		/// <summary>
		/// Bounds are stored in the order given and are not checked.
		/// </summary>
		public void Between (int l_value1, int l_value2)
			{
				mSelOp = SelOps.Between.ToString();
				
                xSearchParams = new int[2];
                xSearchParams[0] = l_value1;
                xSearchParams[1] = l_value2;
			}
		public void NotBetween (int l_value1, int l_value2 )
			{
				NOT = true;
				Between(  l_value1 ,  l_value2 );
			}
		public void GreaterThan (int l_value)
			{
				mSelOp = SelOps.GreaterThan.ToString();

                xSearchParams = new int[1];
                xSearchParams[0] = l_value;
			}
		public void NotGreaterThan (int l_value)
			{
				NOT = true;
				GreaterThan(  l_value);
			}
		public void GreaterThanOrEqual (int l_value) 
			{
				mSelOp = SelOps.GreaterThanOrEqual.ToString();

                xSearchParams = new int[1];
                xSearchParams[0] = l_value;
			}
		public void NotGreaterThanOrEqual (int l_value) 
			{
				NOT = true;
				GreaterThanOrEqual(  l_value);
			}
		public void In (params int [] l_value)
			{
				mSelOp = SelOps.In.ToString();

                xSearchParams = new int[l_value.Length];
                // Keeps a reference to the caller's array instead of a copy.
                xSearchParams = l_value;
			}
		public void NotIn (params int [] l_value)
			{
				NOT = true;
				In(  l_value);
			}
		public void LessThan (int l_value)
			{
				mSelOp = SelOps.LessThan.ToString();

                xSearchParams = new int[1];
                xSearchParams[0] = l_value;
			}
		public void NotLessThan (int l_value)
			{
				NOT = true;
				LessThan(  l_value);
			}
		public void LessThanOrEqual (int l_value)
			{
				mSelOp = SelOps.LessThanOrEqual.ToString();

                xSearchParams = new int[1];
                xSearchParams[0] = l_value;
			}
		public void NotLessThanOrEqual (int l_value)
			{
				NOT = true;
				LessThanOrEqual(  l_value);
			}
		#endregion

		#region implicit casting

		/// <summary>
		/// Reads the stored value directly, skipping the state checks.
		/// </summary>
		public static implicit operator decimal(FieldTypeInteger m)
		{
			return (decimal)m.xmFieldValue;
		}
		
		public static implicit operator FieldTypeInteger(decimal l_value)
		{
			// The (int) cast drops the fraction toward zero, so 7.9m becomes 7 and -7.9m becomes
			// -7. A decimal outside the int range throws OverflowException.
			return new FieldTypeInteger(string.Empty, (int) l_value );
		}

		public static implicit operator string(FieldTypeInteger m)
		{
			return m.ToString();
		}

		public static implicit operator FieldTypeInteger(string l_value)
		{
			int lintVal = 0;  
			try
			{								
                // Does not accept decimals or thousand separators, so "7.0" throws.
                lintVal = int.Parse(l_value); 
			}
			catch(System.Exception  )
			{
				throw new Exception("Framework.Common."+System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
					+ ", string to FieldTypeInteger custom cast: the string you provided can not be converted to an integer value" );
			}
			
            return new FieldTypeInteger(string.Empty,lintVal );

		}
	
		public static implicit operator int(FieldTypeInteger m)
			{
				return m.xmFieldValue;
			}
		
		public static implicit operator FieldTypeInteger(int  l_value)
			{
				return new FieldTypeInteger(string.Empty,l_value );
			}
		#endregion 

		#region Get min, max, etc.
		public void GetMax() //i.e. get the max-imun value in a column in a search
		{
			InTarget = false;
			xmMax = true;
		}

		public void GetMin() //i.e. get the min-imun value in a column in a search
		{
			InTarget = false;
			xmMin = true;
		}
		/// <summary>
		/// Avg is an int here, so an average of 3.5 cannot be held exactly.
		/// </summary>
		public void GetAvg() //i.e. get the average value in a column in a search
		{
			InTarget = false;
			xmAvg = true;
		}
		public void GetSum() //i.e. get the sum of the values in a column in a search
			{
				InTarget = false; 
				xmSum = true; 
			}

		public int Max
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

		public int Min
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

		public int Avg
		{
			get
			{
				return xmValAvg;
			}
			set
			{
				xmValAvg = value;
			}		
		}

		/// <summary>
		/// The sum is an int too, so a large column total can exceed its range.
		/// </summary>
		public int Sum
		{
			get
			{
				return xmValSum; 
			}
			set
			{
				xmValSum = value; 
			}		
		}

		#endregion
		
		#region new properties: value original

		[System.Xml.Serialization.XmlIgnore]
		public int Value
			{
				get
				{
					int retValue = 0;  
			
					if( ! xDBNull )
					{
						if( this.Filled || this.xmAssigned )	//If the field has been filled or assigned
						{	
							retValue = xmFieldValue;			//at the moment of the call the field return value is assigned
						}
                        else if (this.IsTargeted)
						{
							if( !this.Filled )
							{
								//Zero as value if we are targeting this field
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
					xmFieldValue = value;
                    xmAssigned = true;							//now this is assigned			
                    xDBNull = false;  
				}
			}

		[System.Xml.Serialization.XmlIgnore]
		public int OriginalValue
		{
			get
			{
				return xmOriginalFieldValue;
			}
		}
		#endregion 

		#region double cast
		#region ToString

		public override string ToString()
		{
			if( IsValuedAndNotNull )
				return this.Value.ToString(); 
			else
				return string.Empty; 
		}

		#endregion

		#region helper methods

		public override void SetNullSearchParams()
			{
				this.xSearchParams = null; 
			}
		#endregion
		#endregion
	}

	#endregion

	#region FieldTypeIntegerCustom
	/// <summary>
	/// Adds an operation type the caller sets; it starts as None.
	/// </summary>
	[Serializable()]
	public class FieldTypeIntegerCustom : FieldTypeInteger
	{
		//Delete, update, insert.: for custom operations on the field
		OperationTypes spType = OperationTypes.None;

		#region constructors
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
