/*
 * Holds a 64-bit integer column value for the FieldType query layer, together with search criteria
 * and aggregate results. A value comes in through Value, FieldValue, SetValue, a valued
 * constructor or an implicit cast. Each of these marks the field assigned, and the setters also
 * clear xDBNull. Reads check that mark, Filled and InTarget, and throw rather than return an unset
 * number. Criterion methods rewrite mSelOp, NOT and xSearchParams together. GetMax, GetMin, GetAvg
 * and GetSum turn the field from a plain column target into an aggregate whose result is kept in
 * Max, Min, Avg or Sum.
 */
using System;
using System.Data;
using System.Data.SqlClient;


namespace Framework.FieldTypes
{
	#region FieldTypeLong

	[Serializable()]
		public class FieldTypeLong : FieldType
	{
		/// <summary>
		/// The working value; it stays 0 until assigned or filled, and Value will not return it
		/// before then.
		/// </summary>
		public long xmFieldValue;
		/// <summary>
		/// Stays 0 for every object this type builds, since no member here writes anything else to
		/// it; OriginalValue returns it.
		/// </summary>
		public long xmOriginalFieldValue; 

        /// <summary>
        /// Holds one element for the comparison operators, two (low, high) for Between, and any
        /// count for In; it is null after SetNullSearchParams.
        /// </summary>
        public long[] xSearchParams;

        /// <summary>
        /// Aggregate results; each stays 0 until something assigns it through the Max, Min, Avg or
        /// Sum setter.
        /// </summary>
        long xmValMax = 0; 
        long xmValMin = 0; 
        decimal xmValAvg = 0; 
        long xmValSum = 0; 

        [System.Xml.Serialization.XmlIgnore]
        public long[] SearchParams
        {
            get
            {
                return xSearchParams;
            }
            set
            {
                // Params only make sense against an operator, so assigning them while mSelOp is
                // empty throws; choose the operator first.
                if (this.mSelOp == string.Empty)
                    throw new SelectionOperatorNotSpecifiedException();

                xSearchParams = value;
            }
        }

        /// <summary>
        /// Copies element by element into a fresh array, so later edits to the caller's array leave
        /// the criterion unchanged; unlike the SearchParams setter, it does not check mSelOp.
        /// </summary>
        public void SetSearchParams(params long[] i_srcparlst)
        {
            xSearchParams = new long[i_srcparlst.Length];

            for (int iLoop = 0; iLoop < i_srcparlst.Length; iLoop++)
                xSearchParams[iLoop] = i_srcparlst[iLoop];
        }

		[System.Xml.Serialization.XmlIgnore]
		public long FieldValue
		{
			get
			{
				// This 0 is never returned: every path that reaches the return has copied
				// xmFieldValue, because the InTarget branch is reached only when Filled is false
				// and so always throws.
				long retValue = 0;  
			
				// The null check comes first, so a field marked DB null throws even when it is
				// filled or assigned.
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
						throw new Exception("Attempt to read field nor targetted and read nor assigned.");
				}
				else
					throw new Exception("NULL field value. Make sure the field value is not null before you attempt to use the Value property.");

				return retValue;
			}
			set
			{
				// Clearing xDBNull lets a value be written over a null field and read back at
				// once.
				xmFieldValue = value;
                xmAssigned = true;			//now this is assigned			
                xDBNull = false;  
			}
		}

		/// <summary>
		/// SetValue is not to be confused with a pseudo Set property. It returns nothing.
		/// </summary>
		public void SetValue( long val )
		{
			// Same three steps as the Value setter, in method form.
			xmFieldValue = val;
			xmAssigned = true;		
			xDBNull = false; 
		}

		
		#region constructors
		/// <summary>
		/// The value starts at 0 but is not marked assigned, so Value throws until the field is
		/// filled or assigned; BigInt matches the 64-bit long.
		/// </summary>
		public FieldTypeLong( string i_AliasInDB ) : base( i_AliasInDB )
		{
			xmFieldValue = 0;
			xmOriginalFieldValue = 0; 
			oledbType=SqlDbType.BigInt;
		}
		/// <summary>
		/// Marks the value assigned so it can be read at once; the implicit casts build their
		/// fields this way, with an empty alias.
		/// </summary>
		public FieldTypeLong( string i_AliasInDB, long l_longFieldValue ):base( i_AliasInDB )
		{
			xmFieldValue = l_longFieldValue;
			xmAssigned = true;
			oledbType=SqlDbType.BigInt;
		}
		/// <summary>
		/// A valued field with no alias, built through the base's parameterless constructor.
		/// </summary>
		public FieldTypeLong( long l_longFieldValue )
		{
			xmFieldValue = l_longFieldValue;
			xmAssigned = true;
			oledbType=SqlDbType.BigInt;
		}
		public FieldTypeLong ()
		{
			xmFieldValue = 0;
			xmOriginalFieldValue = 0; 
			oledbType=SqlDbType.BigInt;
		}		
		#endregion

		#region search parameters data operation methods
		public void Equal (long l_value)
			{
				// The operator is kept as the enum's name, so this stores the text Equal; the
				// single parameter replaces any earlier criterion.
				mSelOp = SelOps.Equal.ToString();	
				NOT = false;
                xSearchParams = new long[1];
                xSearchParams[0] = l_value;
			}
		public void NotEqual (long l_value)
			{
				// NOT is set after the operator, which clears it, so a later positive criterion
				// on this field is not negated.
				Equal(  l_value);
				NOT = true;	
			}
		public void Between (long l_value1, long l_value2)
			{
				// The two bounds are stored in the order given, first as low and second as high;
				// nothing swaps them if they are reversed.
				mSelOp = SelOps.Between.ToString();
				NOT = false;
				
                xSearchParams = new long[2];
                xSearchParams[0] = l_value1;
                xSearchParams[1] = l_value2;
			}
		public void NotBetween (long l_value1, long l_value2 )
			{
				Between(  l_value1 ,  l_value2 );
				NOT = true;
			}
		public void GreaterThan (long l_value)
			{
				mSelOp = SelOps.GreaterThan.ToString();
				NOT = false;

                xSearchParams = new long[1];
                xSearchParams[0] = l_value;
			}
		public void NotGreaterThan (long l_value)
			{
				GreaterThan(  l_value);
				NOT = true;
			}
		public void GreaterThanOrEqual (long l_value) 
			{
				mSelOp = SelOps.GreaterThanOrEqual.ToString();
				NOT = false;

                xSearchParams = new long[1];
                xSearchParams[0] = l_value;
			}
		public void NotGreaterThanOrEqual (long l_value) 
			{
				GreaterThanOrEqual(  l_value);
				NOT = true;
			}
		public void In (params long [] l_value)
			{
				// Takes any number of values, so In(1, 2, 3) yields three params and In() yields
				// none.
				mSelOp = SelOps.In.ToString();
				NOT = false;

                xSearchParams = new long[l_value.Length];
                xSearchParams = l_value;
			}
		public void NotIn (params long [] l_value)
			{
				In(  l_value);
				NOT = true;
			}
		public void LessThan (long l_value)
			{
				mSelOp = SelOps.LessThan.ToString();
				NOT = false;

                xSearchParams = new long[1];
                xSearchParams[0] = l_value;
			}
		public void NotLessThan (long l_value)
			{
				LessThan(  l_value);
				NOT = true;
			}
		public void LessThanOrEqual (long l_value)
			{
				mSelOp = SelOps.LessThanOrEqual.ToString();
				NOT = false;

                xSearchParams = new long[1];
                xSearchParams[0] = l_value;
			}
		public void NotLessThanOrEqual (long l_value)
			{
				LessThanOrEqual(  l_value);
				NOT = true;
			}
		#endregion

		#region implicit casting

		/// <summary>
		/// Reads xmFieldValue directly, skipping the null and assigned checks that Value makes, so
		/// a field that was never set converts to 0.
		/// </summary>
		public static implicit operator decimal(FieldTypeLong m)
		{
			return (decimal)m.xmFieldValue;
		}
		
		public static implicit operator FieldTypeLong(decimal l_value)
		{
			// Values outside the long range throw; inside it, Decimal.ToInt64 drops the fraction
			// toward zero, so 12.7 becomes 12 and -12.7 becomes -12.
			decimal decVal = l_value;
			long lonVal = 0;

			//checking for overflow
			if( decVal <= long.MaxValue && decVal >= long.MinValue )
				lonVal = Decimal.ToInt64(decVal);
			else
				throw new Exception("Framework.Common."+System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
					+ " custom cast from Decimal to FieldTypeLong. The Decimal is too big to fit into an long."  );
			
			// The result has an empty alias and is marked assigned.
			return new FieldTypeLong(string.Empty,lonVal );
		}

		public static implicit operator string(FieldTypeLong m)
		{
			// Goes through ToString, so a field that fails IsValuedAndNotNull converts to an empty
			// string.
			return m.ToString();
		}
		public static implicit operator FieldTypeLong(string l_value)
		{
			long lintVal = 0;
			try
			{								
				// long.Parse fails on text such as "12a", on an empty string, or on a number past
				// the long range; any such failure is rethrown as a plain Exception naming this
				// cast.
				lintVal = long.Parse(l_value);
			}
			catch(System.Exception  )
			{
				throw new Exception("Framework.Common."+System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
					+ ", string to FieldTypeLong custom cast: the string you provided can not be converted to an integer value"  );
			}
			return new FieldTypeLong(string.Empty,lintVal );

		}
		
		public static implicit operator long(FieldTypeLong m)
			{
				// Like the decimal cast, this returns the raw stored value without the checks that
				// Value makes.
				return m.xmFieldValue;
			}
		
		public static implicit operator FieldTypeLong(long  l_value)
			{
				return new FieldTypeLong(string.Empty,l_value );
			}
		#endregion 

		#region Get min, max, etc.
		public void GetMax() //i.e. get the max-imun value in a column in a search
		{
			// Clearing InTarget takes the field out of the plain column list, while xmMax asks for
			// the aggregate; Max holds the result once it is set.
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

		public long Max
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

		public long Min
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

		/// <summary>
		/// Decimal, because an average of longs can be fractional: the values 3 and 4 average to
		/// 3.5.
		/// </summary>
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

		public long Sum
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
		public long Value
			{
				get
				{
					// Same checks as FieldValue, and both properties read and write the same
					// stored value.
					long retValue = 0;  
			
					if( ! xDBNull )
					{
						if( this.Filled || this.xmAssigned )	//If the field has been filled or assigned
						{	
							retValue = xmFieldValue;			//at the moment of the call the field return value is assigned
						}
						else if( this.InTarget )			//if the field is in target but has not been filled yet, we have an error
						{
							if( !this.Filled )
							{
								throw new FieldTargettedReadUncalledException();
							}
						}
						else	//if the field is nor targetted or assigned we can't go any further in our number manipulation 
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
		public long OriginalValue
		{
			get
			{
				// Returned with none of the checks that Value makes.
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
				// Only the params are cleared; mSelOp and NOT keep their values.
				this.xSearchParams = null; 
			}
		#endregion
		#endregion
	}

	#endregion
}
