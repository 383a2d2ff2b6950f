/*
 * Holds one uniqueidentifier column value as a Guid, together with the state that decides whether
 * it may be read and the filter criterion for it. Reads return the stored Guid only once it was
 * assigned here or the field was marked Filled. Equal, NotEqual, In and NotIn each rewrite mSelOp,
 * NOT and xSearchParams together, so the last call replaces any earlier criterion. Implicit
 * conversions let a plain Guid stand in for the field and back.
 */
namespace Framework.FieldTypes
{
	using System;
	using System.Data;
	using System.Xml.Serialization;

	//**********************************************
	///<summary>
	/// FieldType class for Guid database types.
	/// See documentation for FieldType class.
	///</summary>

	[Serializable]
	public class FieldTypeGuid : FieldType		
	{
		/// <summary>
		/// These are public so that XmlSerializer, which skips the XmlIgnore properties below,
		/// carries the current and original values.
		/// </summary>
		public System.Guid xmFieldValue;
		public System.Guid xmOriginalFieldValue; 
		
		public Guid[] xSearchParams;
		/// <summary>
		/// The setter throws SelectionOperatorNotSpecifiedException while mSelOp equals
		/// String.Empty, so an operator must be chosen first. SetSearchParams makes no such check.
		/// </summary>
		[XmlIgnore]
		public  Guid[] SearchParams
		{

			get  {return xSearchParams;}

			set  {        
						if (mSelOp==String.Empty)  throw new SelectionOperatorNotSpecifiedException();
						xSearchParams = value;
						}
		}
				
		[XmlIgnore]
		public Guid FieldValue
		{
			get	
			{
				// Every path below either overwrites ret or throws, because the InTarget branch is
				// entered only with Filled false. This random starting value is therefore never
				// returned.
				Guid ret = Guid.NewGuid();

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

		public void SetValue(Guid val)
		{
			this.xmFieldValue = val;
			xmAssigned = true;
			xDBNull = false;
		}
		
		/// <summary>
		/// Copies into a new array, so later changes to the caller's array do not reach the
		/// criterion. mSelOp and NOT are left as they were.
		/// </summary>
		public void SetSearchParams(params Guid[] i_srcparlst)
		{
			xSearchParams = new Guid[i_srcparlst.Length];

			for(int i = 0;i<i_srcparlst.Length; i++)
			{
				xSearchParams[i] = i_srcparlst[i];
			}
		}
		

		// constructor, also set the oledbType enumerator accordingly
		public  FieldTypeGuid(string i_AliasInDB):base(i_AliasInDB)
		{
			// Both start as distinct random Guids rather than Guid.Empty, and xmAssigned is not
			// set here.
			xmFieldValue = System.Guid.NewGuid();
			xmOriginalFieldValue = System.Guid.NewGuid();
		
			oledbType = SqlDbType.UniqueIdentifier;
		}

		// constructor, also set the oledbType enumerator accordingly
		public  FieldTypeGuid(string i_AliasInDB, Guid i_guidFieldValue):base(i_AliasInDB)
		{
			// xmOriginalFieldValue is not set here and keeps Guid.Empty.
			xmFieldValue = i_guidFieldValue;
			xmAssigned = true;
		
			oledbType = SqlDbType.UniqueIdentifier;
		}

		// constructor, also set the oledbType enumerator accordingly
		public  FieldTypeGuid(Guid i_guidFieldValue)
		{
			xmFieldValue = i_guidFieldValue;
			xmAssigned = true;
		
			oledbType = SqlDbType.UniqueIdentifier;
		}

		public  FieldTypeGuid()
		{
			xmFieldValue = System.Guid.NewGuid();
			xmOriginalFieldValue = System.Guid.NewGuid();
		
			oledbType = SqlDbType.UniqueIdentifier;
		}

		public void Equal(Guid i_value)
		{
			mSelOp =  SelOps.Equal.ToString();
			NOT = false;
			
			xSearchParams = new Guid[1];
			xSearchParams[0] = i_value;
		}

		public void NotEqual(Guid i_value)
		{
			// NOT is set after the shared operator, which clears it, so a later plain Equal on
			// the same instance is not negated.
			Equal(i_value);

			NOT = true;
		}

		
		/// <summary>
		/// xSearchParams ends up as the caller's own array, not a copy, so changing that array
		/// after the call changes the criterion.
		/// </summary>
		public void In(params Guid[] i_value)
		{
			mSelOp = SelOps.In.ToString();
			NOT = false;
			
			xSearchParams = new Guid[i_value.Length];

			xSearchParams = i_value;

		}
		
		public void NotIn(params Guid[] i_value)
		{
			In(i_value);

			NOT = true;

		}

		
		/// <summary>
		/// Reads xmFieldValue directly and skips Value's null and read checks, so a DB-null or
		/// unread field converts without throwing.
		/// </summary>
		public static implicit operator Guid(FieldTypeGuid m) 
		{ 
			return m.xmFieldValue; 
		}

		public static implicit operator FieldTypeGuid(Guid i_value) 
		{ 

			return new FieldTypeGuid(String.Empty, i_value);
		}
		
		[XmlIgnore]
		public Guid Value
		{
			get	
			{
				Guid ret = Guid.NewGuid();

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

		[XmlIgnore]
		public Guid OriginalValue
		{
			get {return xmOriginalFieldValue;}
		}

		/// <summary>
		/// Returns an empty string rather than throwing when IsValuedAndNotNull is false. Otherwise
		/// it goes through Value and its checks.
		/// </summary>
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
