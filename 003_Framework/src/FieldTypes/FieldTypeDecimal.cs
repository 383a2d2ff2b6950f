using System;
using System.Data;
using System.Data.SqlClient;

namespace Framework.FieldTypes
{
	#region FieldTypeDecimal

	/// <summary>
	/// Decimal field. A targeted but unfilled read returns 0 instead of throwing.
	/// </summary>
	[Serializable()]

		public class FieldTypeDecimal : FieldType
		{
			decimal xmFieldValue;
			decimal xmOriginalFieldValue; 
        
			public decimal[] xSearchParams;

			decimal xmValMax = 0; 
			decimal xmValMin = 0; 
			decimal xmValAvg = 0; 
			decimal xmValSum = 0; 

			[System.Xml.Serialization.XmlIgnore]
			public decimal[] SearchParams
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
			public decimal FieldValue
			{
				get
				{
					// Also returned when the field is targeted but not filled, so 0 is
					// indistinguishable from a real zero there.
					decimal retValue = 0;  
			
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
			public void SetValue( decimal val )
			{
				xmFieldValue = val;
				xmAssigned = true;		
				xDBNull = false; 
			}

		
			#region constructors
			public FieldTypeDecimal( string i_AliasInDB ) : base( i_AliasInDB )
			{
				// The leading zeros do not matter; this is just 0m.
				xmFieldValue = 00000000000000000000m;
				xmOriginalFieldValue = 00000000000000000000m; 
				// Mapped to SqlDbType.BigInt, the same type as the long field, not a decimal type.
				oledbType=SqlDbType.BigInt;
			}
			public FieldTypeDecimal( string i_AliasInDB, decimal l_decimalFieldValue ):base( i_AliasInDB )
			{
				xmFieldValue = l_decimalFieldValue;
				xmAssigned = true;
				oledbType=SqlDbType.BigInt;
			}
			public FieldTypeDecimal( decimal l_decimalFieldValue )
			{
				xmFieldValue = l_decimalFieldValue;
				xmAssigned = true;
				oledbType=SqlDbType.BigInt;
			}
			public FieldTypeDecimal ()
			{
				xmFieldValue = 00000000000000000000m;
				xmOriginalFieldValue = 00000000000000000000m; 
				oledbType=SqlDbType.BigInt;
			}		
			#endregion

			#region search parameters data operation methods
			/// <summary>
			/// Stores one exact value; no rounding or scale is applied.
			/// </summary>
			public void Equal (decimal l_value)
			{
				mSelOp = SelOps.Equal.ToString();	
                xSearchParams = new decimal[1];
                xSearchParams[0] = l_value;
			}
			public void NotEqual (decimal l_value)
			{
				// NOT is never reset here, so set it only on a fresh field.
				NOT = true;	
				Equal(  l_value);
			}
			public void Between (decimal l_value1, decimal l_value2)
			{
				mSelOp = SelOps.Between.ToString();
				
                xSearchParams = new decimal[2];
				xSearchParams[0] = l_value1;
				xSearchParams[1] = l_value2;
			}
			public void NotBetween (decimal l_value1, decimal l_value2 )
			{
				NOT = true;
				Between(  l_value1 ,  l_value2 );
			}
			public void GreaterThan (decimal l_value)
			{
				mSelOp = SelOps.GreaterThan.ToString();

                xSearchParams = new decimal[1];
                xSearchParams[0] = l_value;
			}
			public void NotGreaterThan (decimal l_value)
			{
				NOT = true;
				GreaterThan(  l_value);
			}
			public void GreaterThanOrEqual (decimal l_value) 
			{
				mSelOp = SelOps.GreaterThanOrEqual.ToString();

                xSearchParams = new decimal[1];
                xSearchParams[0] = l_value;
			}
			public void NotGreaterThanOrEqual (decimal l_value) 
			{
				NOT = true;
				GreaterThanOrEqual(  l_value);
			}
			public void In (params decimal [] l_value)
			{
				mSelOp = SelOps.In.ToString();

                xSearchParams = new decimal[l_value.Length];
				// Keeps a reference to the caller's array instead of a copy.
				xSearchParams = l_value;
			}
			public void NotIn (params decimal [] l_value)
			{
				NOT = true;
				In(  l_value);
			}
			public void LessThan (decimal l_value)
			{
				mSelOp = SelOps.LessThan.ToString();

                xSearchParams = new decimal[1];
                xSearchParams[0] = l_value;
			}
			public void NotLessThan (decimal l_value)
			{
				NOT = true;
				LessThan(  l_value);
			}
			public void LessThanOrEqual (decimal l_value)
			{
				mSelOp = SelOps.LessThanOrEqual.ToString();

                xSearchParams = new decimal[1];
                xSearchParams[0] = l_value;
			}
			public void NotLessThanOrEqual (decimal l_value)
			{
				NOT = true;
				LessThanOrEqual(  l_value);
			}
			#endregion

			#region implicit casting

			/// <summary>
			/// Reads the stored value directly, skipping the null and assigned checks.
			/// </summary>
			public static implicit operator decimal(FieldTypeDecimal m)
			{
				return m.xmFieldValue;
			}
		
			public static implicit operator FieldTypeDecimal(decimal l_value)
			{
				return new FieldTypeDecimal(string.Empty,l_value );
			}

			public static implicit operator FieldTypeDecimal(string l_value)
			{
				decimal decVal = 0;  
				try
				{
					// Parses with the current thread culture, so the decimal separator depends on
					// it.
					decVal = decimal.Parse(l_value );
				}
				catch(System.Exception  )
				{
					// Any parse failure, including null input, becomes a plain Exception without
					// the inner cause.
					throw new Exception("Framework.Common."+System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
						+ ", string to FieldTypeDecimal custom cast: the string you provided can not be converted to an decimal value"  );
				}
				return new FieldTypeDecimal(string.Empty, decVal );

			}

			public static implicit operator string(FieldTypeDecimal m)
			{
				return m.ToString();
			}

			#endregion 

			#region Get min, max, etc.
			/// <summary>
			/// Turns off plain targeting; the result comes back through Max, Min, Avg or Sum.
			/// </summary>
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

			public decimal Max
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

			public decimal Min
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

			public decimal Avg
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

			public decimal Sum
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
			public decimal Value
			{
				get
				{
					decimal retValue = 0;  
			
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
			public decimal OriginalValue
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
				if( this.IsValuedAndNotNull )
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

	#region FieldTypeDecimalCustom
	/// <summary>
	/// Adds an operation type the caller sets; it starts as None.
	/// </summary>
	[Serializable()]
	public class FieldTypeDecimalCustom : FieldTypeDecimal
	{
		//Delete, update, insert.: for custom operations on the field
		OperationTypes spType = OperationTypes.None;

		#region constructors
		public FieldTypeDecimalCustom( string i_AliasInDB ) : base( i_AliasInDB )
			{
			}
		public FieldTypeDecimalCustom( string i_AliasInDB,  decimal i_decimalFieldValue ):base( i_AliasInDB, i_decimalFieldValue )
			{
			}
		public FieldTypeDecimalCustom( decimal i_decimalFieldValue ): base(i_decimalFieldValue)
			{
			}
		public FieldTypeDecimalCustom ()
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
