/*
 * Extends the date-time field with an OperationTypes tag, None by default, that is only stored and
 * returned. The constructors mirror the base ones.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace Framework.FieldTypes
{
	#region FieldTypeDateTimeCustom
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
		/// <summary>
		/// The one constructor without a database alias; it passes the value to the matching base
		/// constructor.
		/// </summary>
		public FieldTypeDateTimeCustom( DateTime i_datetimeFieldValue ): base(i_datetimeFieldValue)
			{
			}
		public FieldTypeDateTimeCustom ()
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
