using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace Framework.FieldTypes
{
	#region FieldTypeDateTime

	/// <summary>
	/// Date and time field. Unlike the numeric fields, a targeted but unfilled read returns the
	/// current time instead of throwing.
	/// </summary>
	[Serializable()]
		
	public class FieldTypeDateTime : FieldType
	{
		DateTime xmFieldValue;
		DateTime xmOriginalFieldValue; 
        
        public DateTime[] xSearchParams;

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
				// This default is returned only when the field is targeted but not filled.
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
							retValue = DateTime.Now;	//in case we were targetting the field but we didn't read it, the current date time is returned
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

		/// <summary>
		/// SetValue is not to be confused with a pseudo Set property. It returns nothing.
		/// </summary>
		public void SetValue( DateTime val )
		{
			xmFieldValue = val;
			xmAssigned = true;			
			xDBNull = false;
		}

		
		public void SetSearchParams(params DateTime[] i_srcparlst)
		{
			xSearchParams = new DateTime[i_srcparlst.Length];

			for( int iLoop=0; iLoop < i_srcparlst.Length; iLoop++ )
				xSearchParams[iLoop] = (DateTime) i_srcparlst[iLoop];
		}

		#region implicit casting

		public static implicit operator DateTime ( FieldTypeDateTime m ) 
		{ 
			return m.xmFieldValue; 
		} 
		public static implicit operator FieldTypeDateTime ( DateTime i_value) 
		{ 
			return new FieldTypeDateTime(string.Empty, i_value ); 
		} 
		
		public static implicit operator string ( FieldTypeDateTime m) 
		{ 
			// Always formats with the Italian culture, whatever the thread culture is.
			return m.ToString(new System.Globalization.CultureInfo("it-IT",true));
		} 
		
		public static implicit operator FieldTypeDateTime (string i_value) 
		{ 
			DateTime lDate = DateTime.Now; 
			try
			{								
				// Parsing always uses the Italian date format, so "03/04/2020" is 3 April, not 4
				// March.
				lDate = DateTime.Parse(i_value, new System.Globalization.CultureInfo("it-IT",true).DateTimeFormat);
			}
			catch(System.Exception  )
			{
				throw new Exception("Framework.Common."+System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name
					+ ", string to FieldTypeDateTime custom cast: the string you provided is not in the expected format. " +
					"The string must represent a date in Italian format: dd/MM/yyyy" );
			}

			return new FieldTypeDateTime(string.Empty, lDate ); 
		} 
		#endregion 
		#region search parameters data operation methods
		/// <summary>
		/// Equal matches a whole calendar day as a Between from midnight to one second before the
		/// next midnight. For 5 March 14:30 the range is 5 March 00:00:00 to 5 March 23:59:59.
		/// </summary>
		public void Equal (DateTime i_value)
			{
				DateTime i_value1 = i_value.Date; 
				DateTime i_value2 = i_value.Date; 
				i_value2 = i_value2.AddDays(1); 

				// Times in the last second of the day with a fractional part fall after the upper
				// bound.
				Between ( i_value1 , i_value2.AddSeconds(-1) );			//we want all hours within the day
			}
		public void NotEqual (DateTime i_value)
			{
				// NOT stays set, so NotEqual becomes a NOT BETWEEN over that day.
				NOT = true;	
				Equal(  i_value);
			}
		public void Between (DateTime i_value1, DateTime i_value2 )
			{
				mSelOp = SelOps.Between.ToString();
				
                xSearchParams = new DateTime[2];
				xSearchParams[0] = i_value1;
				xSearchParams[1] = i_value2;
			}
		public void NotBetween (DateTime i_value1, DateTime i_value2 )
			{
				NOT = true;
				Between(  i_value1 ,  i_value2 );
			}
		public void GreaterThan (DateTime i_value)
			{
				mSelOp = SelOps.GreaterThan.ToString();

                xSearchParams = new DateTime[1];
                xSearchParams[0] = i_value;
			}
		public void NotGreaterThan (DateTime i_value)
			{
				NOT = true;
				GreaterThan(  i_value);
			}
		public void GreaterThanOrEqual (DateTime i_value) 
			{
				mSelOp = SelOps.GreaterThanOrEqual.ToString();

                xSearchParams = new DateTime[1];
                xSearchParams[0] = i_value;
			}
		public void NotGreaterThanOrEqual (DateTime i_value) 
			{
				NOT = true;
				GreaterThanOrEqual(  i_value);
			}
		public void In (params DateTime [] i_value)
			{
				mSelOp = SelOps.In.ToString();

                xSearchParams = new DateTime[i_value.Length];
				// Keeps a reference to the caller's array instead of a copy.
				xSearchParams = i_value;
			}
		public void NotIn (params DateTime [] i_value)
			{
				NOT = true;
				In(  i_value);
			}
		public void LessThan (DateTime i_value)
			{
				mSelOp = SelOps.LessThan.ToString();

                xSearchParams = new DateTime[1];
                xSearchParams[0] = i_value;
			}
		public void NotLessThan (DateTime i_value)
			{
				NOT = true;
				LessThan(  i_value);
			}
		public void LessThanOrEqual (DateTime i_value)
			{
				mSelOp = SelOps.LessThanOrEqual.ToString();

                xSearchParams = new DateTime[1];
                xSearchParams[0] = i_value;
			}
		public void NotLessThanOrEqual (DateTime i_value)
			{
				NOT = true;
				LessThanOrEqual(  i_value);
			}
		#endregion

		
		#region Get min, max, etc.
		/// <summary>
		/// Only Max and Min exist for dates; there are no average or sum requests.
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
							retValue = DateTime.Now;	//in case we were targetting the field but we didn't read it, the current date time is returned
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

		/// <summary>
		/// Gives an empty string when the field is null or has no value.
		/// </summary>
		public string ToString(IFormatProvider provider)
		{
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
		#region constructors
		public FieldTypeDateTime( string i_AliasInDB ) : base( i_AliasInDB )
		{
			// Both the value and the original value start at the time of construction, not at a
			// fixed date.
			xmFieldValue = System.DateTime.Now;
			xmOriginalFieldValue = System.DateTime.Now; 
			// Mapped to SqlDbType.Timestamp, the same type the timestamp field uses.
			oledbType=SqlDbType.Timestamp;
		}
		public FieldTypeDateTime( string i_AliasInDB,  DateTime i_datetimeFieldValue ):base( i_AliasInDB )
		{
			xmFieldValue = i_datetimeFieldValue;
			xmAssigned = true;
			oledbType=SqlDbType.Timestamp;

		}
		public FieldTypeDateTime( DateTime i_datetimeFieldValue ):base( )
		{
			xmFieldValue = i_datetimeFieldValue;
			xmAssigned = true;
			oledbType=SqlDbType.Timestamp;

		}
		public FieldTypeDateTime ()
		{
			xmFieldValue = System.DateTime.Now;
			xmOriginalFieldValue = System.DateTime.Now; 
			oledbType=SqlDbType.Timestamp;

		}
		#endregion
	}

	#endregion

	#region FieldTypeDateTimeCustom
	/// <summary>
	/// Adds an operation type the caller sets; it starts as None.
	/// </summary>
	[Serializable()]
	public class FieldTypeDateTimeCustom : FieldTypeDateTime
	{
		//Delete, update, insert.: for custom operations on the field
		OperationTypes spType = OperationTypes.None;

       	#region constructors
		public FieldTypeDateTimeCustom( string i_AliasInDB ) : base( i_AliasInDB )
			{
			}
		public FieldTypeDateTimeCustom( string i_AliasInDB,  DateTime i_datetimeFieldValue ):base( i_AliasInDB, i_datetimeFieldValue )
			{
			}
		public FieldTypeDateTimeCustom( DateTime i_datetimeFieldValue ): base(i_datetimeFieldValue)
			{
			}
		public FieldTypeDateTimeCustom ()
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
