using System;

namespace Framework.FieldTypes
{
	/// <summary>
	/// Summary description for WebServiceKeyAttribute.
	/// </summary>
	[AttributeUsage( AttributeTargets.Class )]
	public class WebServiceKeyAttribute : Attribute
	{
		private string sKey;

		/// <summary>
		/// The key used for shared properties
		/// </summary>
		/// <param name="_key">The key for shared properties</param>
		public WebServiceKeyAttribute(string _key)
		{
			// Stored without any check; a null key makes ToString and WebServiceKey return null.
			sKey=_key;
		}

		public override string ToString()
		{
			return sKey;
		}

		/// <summary>
		/// Same value as ToString.
		/// </summary>
		public string WebServiceKey
		{
			get
			{
				return sKey;
			}
		}
	}
}
