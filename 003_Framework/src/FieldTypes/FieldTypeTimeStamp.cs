/*
 * Holds a DateTime column value typed as SqlDbType.Timestamp, together with search criteria and
 * Max and Min results for the FieldType query layer. Values come in through Value, FieldValue,
 * SetValue, a valued constructor or a cast. Reads throw unless the field is not DB null and is
 * filled or assigned. Equal and NotEqual widen one moment to its whole day through Between. The
 * string casts read and write with the it-IT culture.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace Framework.FieldTypes
{
	#region FieldTypeTimeStamp

	/// <summary>
	/// Timestamp field. As with the date-time field, a targeted but unfilled read throws.
	/// </summary>
	[Serializable()]
		public class FieldTypeTimeStamp : FieldType
		{
			/// <summary>
			/// Set to the current time by the constructors that take no value, but Value still will
			/// not return it until the field is filled or assigned.
			/// </summary>
			public DateTime xmFieldValue;
			/// <summary>
			/// The construction time in the constructors that take no value, and DateTime's default
			/// in the valued ones; OriginalValue returns it.
			/// </summary>
			public DateTime xmOriginalFieldValue; 

			/// <summary>
			/// Holds one element for comparisons, two for Between (including the day range that
			/// Equal builds), and any count for In.
			/// </summary>
			public DateTime[] xSearchParams;

			/// <summary>
			/// The Max and Min results start at DateTime's default value.
			/// </summary>
			DateTime xmValMax = new DateTime();
			DateTime xmValMin = new DateTime(); 
        
			[System.Xml.Serialization.XmlIgnore]
			public DateTime[] SearchParams
			{
				get
				{
					return xSearchParams;
				}
				set
				{
					// Throws if params are assigned before an operator is chosen.
					if (this.mSelOp == string.Empty)
						throw new SelectionOperatorNotSpecifiedException();

					xSearchParams = value;
				}
			}

			[System.Xml.Serialization.XmlIgnore]
			public DateTime FieldValue
			{
				get
				{
					// The current time here is never returned: every path to the return copies
					// xmFieldValue, because the InTarget branch always throws.
					DateTime retValue = System.DateTime.Now;
			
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
					// Clearing xDBNull lets the value be read back at once.
					xmFieldValue = value;
					xmAssigned = true;		//now this is assigned			
					xDBNull = false;
				}
			}

			/// <summary>
			/// SetValue is not to be confused with a pseudo Set property. It returns nothing.
			/// </summary>
			public void SetValue( DateTime val )
			{
				// Same effect as the Value setter.
				xmFieldValue = val;
				xmAssigned = true;			
				xDBNull = false;
			}

		
			public void SetSearchParams(params DateTime[] i_srcparlst)
			{
				// Copies into a fresh array and, unlike the SearchParams setter, makes no operator
				// check.
				xSearchParams = new DateTime[i_srcparlst.Length];

				for( int iLoop=0; iLoop < i_srcparlst.Length; iLoop++ )
					xSearchParams[iLoop] = i_srcparlst[iLoop];
			}

			#region implicit casting

			public static implicit operator DateTime ( FieldTypeTimeStamp m ) 
			{ 
				// Returns the raw stored value, without the checks that Value makes.
				return m.xmFieldValue; 
			} 
			public static implicit operator FieldTypeTimeStamp ( DateTime i_value) 
			{ 
				// The result has an empty alias and is marked assigned.
				return new FieldTypeTimeStamp(string.Empty, i_value ); 
			} 
		
			public static implicit operator string ( FieldTypeTimeStamp m) 
			{ 
				// Formats with the it-IT culture through ToString(provider), which gives an empty
				// string for a field that fails IsValuedAndNotNull.
				return m.ToString(new System.Globalization.CultureInfo("it-IT",true));
			} 
		
			public static implicit operator FieldTypeTimeStamp (string i_value) 
			{ 
				// Either overwritten by the parse or left behind by the throw, so this current
				// time is never used.
				DateTime lDate = DateTime.Now; 
				try
				{								
					// Parses with the whole Italian culture, as the date-time field's cast does.
					lDate = DateTime.Parse(i_value, new System.Globalization.CultureInfo("it-IT",true));
				}
				catch(System.Exception  )
				{
					// Any parse failure, including null or text that the it-IT culture cannot
					// read, is rethrown as a plain Exception naming this cast.
					throw new Exception("Framework.Common."+System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
						+ ", string to FieldTypeTimeStamp custom cast: the string you provided is not in the expected format. " +
						"The string must represent a date in Italian format (sole format supported): DD/MM/yyyy hh.mm.ss" );
				}

				return new FieldTypeTimeStamp(string.Empty, lDate ); 
			} 
			#endregion 

			#region constructors
			public FieldTypeTimeStamp( string i_AliasInDB ) : base( i_AliasInDB )
			{
				// Value and original start at the construction time, but the field is not marked
				// assigned, so Value throws until the field is filled or assigned.
				xmFieldValue = System.DateTime.Now;
				xmOriginalFieldValue = System.DateTime.Now; 
				oledbType=SqlDbType.Timestamp;
			}
			public FieldTypeTimeStamp( string i_AliasInDB,  DateTime i_datetimeFieldValue ):base( i_AliasInDB )
			{
				xmFieldValue = i_datetimeFieldValue;
				// Marked assigned so the value can be read at once.
				xmAssigned = true;
				oledbType=SqlDbType.Timestamp;

			}
			/// <summary>
			/// No alias; the base's parameterless constructor is called explicitly.
			/// </summary>
			public FieldTypeTimeStamp( DateTime i_datetimeFieldValue ):base( )
			{
				xmFieldValue = i_datetimeFieldValue;
				xmAssigned = true;
				oledbType=SqlDbType.Timestamp;

			}
			public FieldTypeTimeStamp ()
			{
				xmFieldValue = System.DateTime.Now;
				xmOriginalFieldValue = System.DateTime.Now; 
				oledbType=SqlDbType.Timestamp;

			}
			#endregion

			#region search parameters data operation methods
			public void Equal (DateTime i_value)
			{
				// Equal matches the whole day. A value at 14:30 on some day becomes Between
				// midnight of that day and 23:59:59 of the same day, because the next midnight
				// minus one second is the day's last whole second.
				DateTime i_value1 = i_value.Date; 
				DateTime i_value2 = i_value.Date;
				i_value2 = i_value2.AddDays(1); 

				Between ( i_value1 , i_value2.AddSeconds(-1) );			//we want all hours within the day
			}
			public void NotEqual (DateTime i_value)
			{
				// Since Equal works through Between, NOT here excludes the whole day.
				Equal(  i_value);
				NOT = true;	
			}
			public void Between (DateTime i_value1, DateTime i_value2 )
			{
				// The bounds are stored in the order given; nothing swaps reversed ones.
				mSelOp = SelOps.Between.ToString();
				NOT = false;
				
                xSearchParams = new DateTime[2];
				xSearchParams[0] = i_value1;
				xSearchParams[1] = i_value2;
			}
			public void NotBetween (DateTime i_value1, DateTime i_value2 )
			{
				Between(  i_value1 ,  i_value2 );
				NOT = true;
			}
			public void GreaterThan (DateTime i_value)
			{
				// Compares against the exact moment given, not the whole day as Equal does.
				mSelOp = SelOps.GreaterThan.ToString();
				NOT = false;

                xSearchParams = new DateTime[1];
                xSearchParams[0] = i_value;
			}
			public void NotGreaterThan (DateTime i_value)
			{
				GreaterThan(  i_value);
				NOT = true;
			}
			public void GreaterThanOrEqual (DateTime i_value) 
			{
				mSelOp = SelOps.GreaterThanOrEqual.ToString();
				NOT = false;

                xSearchParams = new DateTime[1];
                xSearchParams[0] = i_value;
			}
			public void NotGreaterThanOrEqual (DateTime i_value) 
			{
				GreaterThanOrEqual(  i_value);
				NOT = true;
			}
			public void In (params DateTime [] i_value)
			{
				// Takes any number of values, and In() leaves an empty list; unlike Equal, each
				// value is kept with its time of day.
				mSelOp = SelOps.In.ToString();
				NOT = false;

                xSearchParams = new DateTime[i_value.Length];
				xSearchParams = i_value;
			}
			public void NotIn (params DateTime [] i_value)
			{
				In(  i_value);
				NOT = true;
			}
			public void LessThan (DateTime i_value)
			{
				mSelOp = SelOps.LessThan.ToString();
				NOT = false;

                xSearchParams = new DateTime[1];
                xSearchParams[0] = i_value;
			}
			public void NotLessThan (DateTime i_value)
			{
				LessThan(  i_value);
				NOT = true;
			}
			public void LessThanOrEqual (DateTime i_value)
			{
				mSelOp = SelOps.LessThanOrEqual.ToString();
				NOT = false;

                xSearchParams = new DateTime[1];
                xSearchParams[0] = i_value;
			}
			public void NotLessThanOrEqual (DateTime i_value)
			{
				LessThanOrEqual(  i_value);
				NOT = true;
			}
			#endregion

		
			#region Get min, max, etc.
			public void GetMax() //i.e. get the max-imun value in a column in a search
			{
				// This type offers only Max and Min; clearing InTarget turns the field into an
				// aggregate whose result is held in Max.
				InTarget = false;
				xmMax = true;
			}

			public void GetMin() //i.e. get the min-imun value in a column in a search
			{
				InTarget = false;
				xmMin = true;
			}

			public DateTime Max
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

			public DateTime Min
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
			public DateTime Value
			{
				get
				{
					// Never returned, for the same reason as in FieldValue.
					DateTime retValue = DateTime.Now;
			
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
								// Throws, as the date-time field does.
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
					xmFieldValue = value;
					xmAssigned = true;		//now this is assigned			
					xDBNull = false;
				}
			}

			public string ToString(IFormatProvider provider)
			{
				// Lets callers choose the culture, and the string cast passes it-IT; a field that
				// fails IsValuedAndNotNull gives an empty string.
				if( this.IsValuedAndNotNull )
					return this.Value.ToString( provider ); 
				else
					return string.Empty; 
			}

			[System.Xml.Serialization.XmlIgnore]
			public DateTime OriginalValue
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
				// Uses the current culture, unlike the string cast, which formats with it-IT.
				if( IsValuedAndNotNull )
					return this.Value.ToString(); 
				else
					return string.Empty; 
			}

			#endregion

			#region helper methods

			public override void SetNullSearchParams()
			{
				// Clears only the params; mSelOp and NOT stay as they were.
				this.xSearchParams = null; 
			}
			#endregion
			#endregion
		}

	#endregion
}
