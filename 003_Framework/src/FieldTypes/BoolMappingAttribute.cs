/*
 * Field attribute recording the two stored values that stand for true and false, kept as given and
 * read back unchanged.
 */
using System;

namespace Framework.FieldTypes
{
	/// <summary>
	/// Summary description for BoolMappingAttribute.
	/// </summary>
	[AttributeUsage( AttributeTargets.Field )]
	public class BoolMappingAttribute: Attribute
	{
		private object oTrueValue;
		private object oFalseValue;

		/// <summary>
		/// Neither value is checked, so null or equal values are accepted.
		/// </summary>
		public BoolMappingAttribute(object _oTrueValue, object _oFalseValue)
		{
			oTrueValue = _oTrueValue;
			oFalseValue = _oFalseValue;
		}

		public object TrueValue
		{
			get
			{
				return oTrueValue;
			}
		}
		public object FalseValue
		{
			get
			{
				return oFalseValue;
			}
		}
	}
}
