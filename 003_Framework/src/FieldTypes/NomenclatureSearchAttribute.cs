using System;

namespace Framework.FieldTypes
{
	/// <summary>
	/// This attribute apply a search over a field from another entity in a relation N to 1
	/// Ex if you have in Case entity a field DoctorId and if you put this attribute over a field
	/// like: [NomenclatureSearch("DoctorName","DoctorId")]
	/// and you have a property in Doctor entity named DoctorName,
	/// it will display DoctorName for field DoctorId. In this way you do not need to have all
	/// entities you need in one single table, but can divide it between different entities.
	/// </summary>
	[AttributeUsage( AttributeTargets.Field)]
	public class NomenclatureSearchAttribute : Attribute
	{
		/// <summary>
		/// Note the constructor takes the detail name first and the target name second.
		/// </summary>
		private string sPropertyDetailName;
		private string sPropertyName;

		/// <summary>
		/// Fist parameter represent the field from which you search
		/// the second represent the target field name which is child on target entity
		/// </summary>
		/// <param name="_PropertyDetailName"></param>
		/// <param name="_PropertyName"></param>
		public NomenclatureSearchAttribute(string _PropertyDetailName, string _PropertyName)
		{
			// Neither name is checked, so empty or null values are stored as given.
			sPropertyName=_PropertyName;
			sPropertyDetailName=_PropertyDetailName;
		}

		/// <summary>
		/// Return the property name
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Returns the target name, not the detail name.
			return sPropertyName;
		}

		/// <summary>
		/// The name of foreign key which is parent of another table primary key
		/// In example for Diagnostic entity the PropertyTargetName is idDiagnostic
		/// which is foreign key anf primary key on another table and the name is user friendly
		/// and magic word for search engine.
		/// </summary>
		public string PropertyTargetName
		{
			get { return sPropertyName; }
		}

		/// <summary>
		/// The name of PropertyName in enmtiy
		/// </summary>
		public string PropertyDetailName
		{
			get { return sPropertyDetailName; }
		}
	}
}
