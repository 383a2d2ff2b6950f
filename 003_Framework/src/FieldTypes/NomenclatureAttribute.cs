using System;

namespace Framework.FieldTypes
{
	/// <summary>
	/// This atribute is use for mapping the enumeration with field in database.For exemple if you have gender field and you want to have an enumeration with value such as male or
	/// female for gender field you just create an enumeration with this two value and flag field that correspond with gender in your database with attribute such as this 
	/// [NomenclatureAttribute(typeof(MyGenderEnum))]
	/// For parametrical attribute such as nomenclatures who have two columns in database the atribute accept to mandatory parameters such as type of base class of
	/// nomenclature and the property name of target field for exemple 
	/// [NomenclatureAttribute(typeof(ClientDiagnostic),"DiagnosticName")]
	/// And one optional parameter which represent the filter who apply on target field such as:
	/// [NomenclatureAttribute(typeof(Diagnostic),"DiagnosticName","idServiceFiltru",0)
	/// Such and implementation will display Diagnostics object which have field "DiagnosticName" change and field "idServiceFilter" equal to zero.
	/// </summary>
	[AttributeUsage( AttributeTargets.Field)]
	public class NomenclatureAttribute : Attribute
	{
		/// <summary>
		/// The enum-only constructor never sets this, so PropertyTargetName and ToString return
		/// null for enum mappings.
		/// </summary>
		private string sPropertyName;
		private Type objNomType;
		private string sFilterPropertyName=string.Empty;
		/// <summary>
		/// Null means no filter; the filter name stays empty in that case.
		/// </summary>
		private object oFilterObject=null;

		/// <summary>
		/// Construct a custom attribute where first parameter is the type of entity which implement
		/// the nomenclature and the second parameter is the name of target field 
		/// </summary>
		/// <param name="_BaseClassType"></param>
		/// <param name="_PropertyTargetName"></param>
		public NomenclatureAttribute(Type _BaseClassType,string _PropertyTargetName)
		{
			sPropertyName = _PropertyTargetName;
			objNomType = _BaseClassType;
		}

		/// <summary>
		/// Protected so a filter property can only be declared together with a filter value through
		/// the public overloads.
		/// </summary>
		protected NomenclatureAttribute(Type _BaseClassType,string _PropertyTargetName,string sPropertyFilter)
		{
			sPropertyName = _PropertyTargetName;
			objNomType = _BaseClassType;
			sFilterPropertyName=sPropertyFilter;
		}

		/// <summary>
		/// The filter value is boxed as an int, so readers get an object holding an Int32.
		/// </summary>
		public NomenclatureAttribute(Type _BaseClassType,string _PropertyTargetName,string sPropertyFilter,int filterValue) : this(_BaseClassType, _PropertyTargetName,sPropertyFilter)
		{
			oFilterObject=filterValue;		
		}

		/// <summary>
		/// Here the filter value is a string, so readers must handle both types.
		/// </summary>
		public NomenclatureAttribute(Type _BaseClassType,string _PropertyTargetName,string sPropertyFilter,string filterValue) : this(_BaseClassType, _PropertyTargetName,sPropertyFilter)
		{
			oFilterObject=filterValue;
		}


		/// <summary>
		/// Rejects non-enum types; a null type throws before this check.
		/// </summary>
		public NomenclatureAttribute(Type objType)
		{
			// The enum type is the only thing stored; no filter is set.
			if(objType.IsEnum == false)
			{
				throw new Exception("You must specify for this construct an enumeration type.");
			}
			objNomType=objType;		
		}

		/// <summary>
		/// Return the property name
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return sPropertyName;
		}

		/// <summary>
		/// The name of target field for parametrical nomenclatures
		/// This is the field which is consider nomenclature name field.
		/// </summary>
		public string PropertyTargetName
		{
			get { return sPropertyName; }
		}
		/// <summary>
		/// The type of the target base class
		/// Is the base class which implement the entity
		/// </summary>
		public Type NomenclatureType
		{
			get { return objNomType; }
		}

		/// <summary>
		/// The name of field which will will be used for filtering
		/// </summary>
		public string PropertyFilterName
		{
			get { return sFilterPropertyName; }
		}

		/// <summary>
		/// The object value which will be used for filtering
		/// </summary>
		public object ObjectFilterValue
		{
			get { return oFilterObject; }
		}
	}
}
