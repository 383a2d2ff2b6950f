/*
 * Maps one row of I6_Person onto four typed fields: Id, Name, Salary and DeptId. Insert and update
 * bind all four at positions 0 to 3, which matches the 4 in their class attributes. Delete binds
 * only Id, matching its 1. Id is an output parameter on insert, so the identity assigned by the
 * table comes back into the object. Every property creates its field lazily on first read, so
 * callers can set a value through Salary or DeptId without creating the field first.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Framework.Common;
using Framework.FieldTypes;

namespace Framework.Common
{
	/// <summary>
	/// A row of the table I6_Person, saved by the procedures I6_Person_INSERT, _UPDATE and _DELETE.
	/// </summary>
	[Serializable, TableName("I6_Person"), PrimaryKey("Id", true), AutoIncrementPrimaryKey(true)]
	[OperationInfoClass("I6_Person_INSERT", OperationTypes.Insert, 4)]
	[OperationInfoClass("I6_Person_UPDATE", OperationTypes.Update, 4)]
	[OperationInfoClass("I6_Person_DELETE", OperationTypes.Delete, 1)]
	public class I6_Person : DataContainer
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
			set { xName = value; }
		}

		/// <summary>
		/// Position 2 follows Name, so the insert and update procedures must declare their
		/// parameters in the order Id, Name, Salary, DeptId for the positions to line up.
		/// </summary>
		[TargetName("Salary", true, "Salary")]
		[OperationInfoFields(OperationTypes.Insert, 2)]
		[OperationInfoFields(OperationTypes.Update, 2)]
		public FieldTypeDecimal xSalary;

		[System.Xml.Serialization.XmlIgnore]
		public FieldTypeDecimal Salary
		{
			get
			{
				// Unlike Name, this field is built with no argument.
				if (xSalary == null)
					xSalary = new FieldTypeDecimal();
				return xSalary;
			}
			set { xSalary = value; }
		}

		/// <summary>
		/// Bound only for insert and update at position 3, the last slot of the four the class
		/// declares for those procedures.
		/// </summary>
		[TargetName("DeptId", true, "DeptId")]
		[OperationInfoFields(OperationTypes.Insert, 3)]
		[OperationInfoFields(OperationTypes.Update, 3)]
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

	}
}

