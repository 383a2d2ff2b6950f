/*
 * Extends the boolean field with an OperationTypes tag that starts at None and is only stored and
 * returned here. Each constructor hands its arguments straight to the matching FieldTypeBool
 * constructor.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Framework.FieldTypes
{
	#region FieldTypeBoolCustom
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
		/// <summary>
		/// Plain get and set with no checks, so any OperationTypes value is accepted, including the
		/// OtherOperationType ones.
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
