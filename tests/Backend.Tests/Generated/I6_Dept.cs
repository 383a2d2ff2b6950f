/*
 * Maps one row of I6_Dept onto the typed fields DeptId and Name's counterpart, DeptName, with the
 * same attribute scheme as I6_Code but on the DataContainer base. DeptId is written back as an
 * output parameter after insert and is the single key passed to delete. DeptName is bound only for
 * insert and update. The properties create their field on first read, so they never return null
 * even after null was assigned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Framework.Common;
using Framework.FieldTypes;

namespace Framework.Common
{
	/// <summary>
	/// A row of the table I6_Dept, saved by the procedures I6_Dept_INSERT, _UPDATE and _DELETE.
	/// </summary>
	[Serializable, TableName("I6_Dept"), PrimaryKey("DeptId", true), AutoIncrementPrimaryKey(true)]
	[OperationInfoClass("I6_Dept_INSERT", OperationTypes.Insert, 2)]
	[OperationInfoClass("I6_Dept_UPDATE", OperationTypes.Update, 2)]
	[OperationInfoClass("I6_Dept_DELETE", OperationTypes.Delete, 1)]
	public class I6_Dept : DataContainer
	{
		[TargetName("DeptId", true, "DeptId")]
		[OperationInfoFields(OperationTypes.Insert, 0, ParameterDirection.Output)]
		[OperationInfoFields(OperationTypes.Update, 0)]
		[OperationInfoFields(OperationTypes.Delete, 0)]
		public FieldTypeInteger xDeptId;

		[System.Xml.Serialization.XmlIgnore]
		public FieldTypeInteger DeptId
		{
			get
			{
				if (xDeptId == null)
					xDeptId = new FieldTypeInteger();
				return xDeptId;
			}
			set { xDeptId = value; }
		}

		/// <summary>
		/// Not bound for delete, so that procedure receives DeptId alone, matching the delete count
		/// of 1 in the class attributes.
		/// </summary>
		[TargetName("DeptName", false, "DeptName")]
		[OperationInfoFields(OperationTypes.Insert, 1)]
		[OperationInfoFields(OperationTypes.Update, 1)]
		public FieldTypeString xDeptName;

		[System.Xml.Serialization.XmlIgnore]
		public FieldTypeString DeptName
		{
			get
			{
				if (xDeptName == null)
					xDeptName = new FieldTypeString(50);
				return xDeptName;
			}
			set { xDeptName = value; }
		}

	}
}

