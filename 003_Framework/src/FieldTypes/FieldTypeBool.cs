using System;
using System.Data;
using System.Data.SqlClient;

namespace Framework.FieldTypes
{
	#region FieldTypeBool

	/// <summary>
	/// Boolean field, with no search criteria or aggregates. A targeted but unfilled read returns
	/// false.
	/// </summary>
	[Serializable()]
	public class FieldTypeBool : FieldType
	{
		bool xmFieldValue;
		bool xmOriginalFieldValue; 

		[System.Xml.Serialization.XmlIgnore]
		public bool FieldValue
		{
			get
			{
				bool retValue = false;  
			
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
							// False here cannot be told apart from a stored false.
							retValue = false;	//in case we were targetting the field but we didn't read it, false is returned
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
				xmAssigned = true;			//now this is assigned			
				xDBNull = false;
			}
		}

		/// <summary>
		/// SetValue is not to be confused with a pseudo Set property. It returns nothing.
		/// </summary>
		public void SetValue( bool val )
		{
			xmFieldValue = val;
			xmAssigned = true;			
			xDBNull = false;
		}
		
		#region constructors
		public FieldTypeBool( string i_AliasInDB ) : base( i_AliasInDB )
		{
			xmFieldValue = false;
			xmOriginalFieldValue = false; 
			// Mapped to SqlDbType.Bit.
			oledbType=SqlDbType.Bit;
		}
		public FieldTypeBool( string i_AliasInDB, bool i_boolFieldValue):base( i_AliasInDB )
		{
			xmFieldValue = i_boolFieldValue;
			xmAssigned = true;
			oledbType=SqlDbType.Bit;
		}
		public FieldTypeBool()
		{
			xmFieldValue = false;
			xmOriginalFieldValue = false; 
			oledbType=SqlDbType.Bit;
		}		
		#endregion

		#region new properties: value original

		[System.Xml.Serialization.XmlIgnore]
		public bool Value
		{
			get
			{
				bool retValue = false;  
			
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
							retValue = false;	//in case we were targetting the field but we didn't read it, false is returned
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
				xmAssigned = true;			//now this is assigned			
				xDBNull = false;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public bool OriginalValue
		{
			get
			{
				return xmOriginalFieldValue;
			}
		}
		#endregion 

		#region double cast
		#region ToString

		/// <summary>
		/// Gives "True" or "False", or an empty string when the field is null or has no value.
		/// </summary>
		public override string ToString()
		{
			if( IsValuedAndNotNull )
				return this.Value.ToString(); 
			else
				return string.Empty; 
		}

		#endregion
		#endregion

	}

	#endregion

	#region FieldTypeBoolCustom
	/// <summary>
	/// Adds an operation type the caller sets; it starts as None.
	/// </summary>
	[Serializable()]
	public class FieldTypeBoolCustom : FieldTypeBool
	{
		//Delete, update, insert.: for custom operations on the field
		OperationTypes spType = OperationTypes.None;

		#region constructors
		public FieldTypeBoolCustom( string i_strFieldName ) : base(i_strFieldName )
			{
			}
		public FieldTypeBoolCustom( string i_strFieldName, bool i_boolFieldValue)	: base(i_strFieldName, i_boolFieldValue )
			{
			}
		public FieldTypeBoolCustom()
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
