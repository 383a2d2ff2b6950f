/*
 * Maps one row of I6_Code onto two typed fields, Id and Name. Their attributes give each field's
 * column and its parameter position in the insert, update and delete procedures. Id is an output
 * parameter on insert, so the value the database assigns can be written back, and it is the only
 * parameter of delete. Each property getter creates its field on first read, so a read never
 * returns null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Framework.Common;
using Framework.FieldTypes;

namespace Framework.Common
{
	/// <summary>
	/// A row of the table I6_Code, saved by the procedures I6_Code_INSERT, _UPDATE and _DELETE.
	/// </summary>
	[Serializable, TableName("I6_Code"), PrimaryKey("Id", true), AutoIncrementPrimaryKey(true)]
	[OperationInfoClass("I6_Code_INSERT", OperationTypes.Insert, 2)]
	[OperationInfoClass("I6_Code_UPDATE", OperationTypes.Update, 2)]
	[OperationInfoClass("I6_Code_DELETE", OperationTypes.Delete, 1)]
	public class I6_Code : CodeDataContainer
	{
		[TargetName("Id", true, "Id")]
		[OperationInfoFields(OperationTypes.Insert, 0, ParameterDirection.Output)]
		[OperationInfoFields(OperationTypes.Update, 0)]
		[OperationInfoFields(OperationTypes.Delete, 0)]
		public FieldTypeInteger xId;

		[System.Xml.Serialization.XmlIgnore]
		public FieldTypeInteger Id
		{
			get
			{
				if (xId == null)
					xId = new FieldTypeInteger();
				return xId;
			}
			// Assigning null is accepted; the next read of Id then replaces it with a new field.
			set { xId = value; }
		}

		[TargetName("Name", false, "Name")]
		[OperationInfoFields(OperationTypes.Insert, 1)]
		[OperationInfoFields(OperationTypes.Update, 1)]
		public FieldTypeString xName;

		[System.Xml.Serialization.XmlIgnore]
		public FieldTypeString Name
		{
			get
			{
				if (xName == null)
					xName = new FieldTypeString(50);
				return xName;
			}
			// As with Id, a null assigned here is replaced by a new field on the next read.
			set { xName = value; }
		}

	}
}

