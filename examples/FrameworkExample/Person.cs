/*
 * Person fits the Person table to the DataContainer framework. Each column is a public field with
 * an x prefix, whose attributes name its column and its parameter slot per operation, and a
 * property that creates the field on first read. Insert and Update use slots 0 to 2 and Delete
 * only slot 0, matching the counts 3, 3 and 1 on the class attributes.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Framework.Common;
using Framework.FieldTypes;

namespace FrameworkExample
{
	/// <summary>
	/// A row of the table Person, saved by the procedures Person_INSERT, _UPDATE and _DELETE.
	/// </summary>
	[Serializable, TableName("Person"), PrimaryKey("Id", true), AutoIncrementPrimaryKey(true)]
	[OperationInfoClass("Person_INSERT", OperationTypes.Insert, 3)]
	[OperationInfoClass("Person_UPDATE", OperationTypes.Update, 3)]
	[OperationInfoClass("Person_DELETE", OperationTypes.Delete, 1)]
	public class Person : DataContainer
	{
		[TargetName("Id", true, "Id")]
		[OperationInfoFields(OperationTypes.Insert, 0, ParameterDirection.Output)]
		[OperationInfoFields(OperationTypes.Update, 0)]
		[OperationInfoFields(OperationTypes.Delete, 0)]
		public FieldTypeInteger xId;

		/// <summary>
		/// XmlIgnore leaves the property out of XML serialization, so each value is written once,
		/// through its public field.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public FieldTypeInteger Id
		{
			get
			{
				// Creating the field here lets a fresh Person take conditions such as
				// Id.Equal(key) in PersonComponent.Read without setting fields first.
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

		[TargetName("Born", true, "Born")]
		[OperationInfoFields(OperationTypes.Insert, 2)]
		[OperationInfoFields(OperationTypes.Update, 2)]
		public FieldTypeDateTime xBorn;

		[System.Xml.Serialization.XmlIgnore]
		public FieldTypeDateTime Born
		{
			get
			{
				if (xBorn == null)
					xBorn = new FieldTypeDateTime();
				return xBorn;
			}
			set { xBorn = value; }
		}

	}
}

