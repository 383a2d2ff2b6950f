/*
 * Extends the decimal field with an OperationTypes tag, None by default, that is only stored and
 * returned. The constructors mirror the base ones.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Framework.FieldTypes
{
	#region FieldTypeDecimalCustom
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
		/// <summary>
		/// The one constructor without a database alias; it passes the value to the matching base
		/// constructor.
		/// </summary>
		public FieldTypeDecimalCustom( decimal i_decimalFieldValue ): base(i_decimalFieldValue)
			{
			}
		public FieldTypeDecimalCustom ()
			{	
			}
		#endregion
		
		#region properties
		/// <summary>
		/// Unchecked get and set; nothing in this type reads the tag.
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
