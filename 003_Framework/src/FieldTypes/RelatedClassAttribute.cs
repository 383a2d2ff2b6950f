/*
 * Field attribute describing a foreign-key link: the field in the related table to link on, the
 * property to show, and optionally a search name and a parent link field. Every constructor
 * rejects an empty link field with LinkFieldUnspecifiedException before storing anything else;
 * only the empty string is rejected, so null passes the check and is stored.
 */
using System;
namespace Framework.FieldTypes
{
	/// <summary>
	/// When you want to specify an id as a foreign key and you do not know what
	/// values are in the foreign key table the attribute is pretty handful.
	/// </summary>
	[AttributeUsage( AttributeTargets.Field )]
	public class RelatedClassAttribute : Attribute
	{
		private string _strLinkField;
		private string _istrPropertyName;
		/// <summary>
		/// Stays false with the two-argument constructor; both overloads taking a search name set
		/// it to true.
		/// </summary>
		public bool ShowName;
		public string SearchName=string.Empty;
		/// <summary>
		/// Empty unless the four-argument constructor supplies a parent field.
		/// </summary>
		private string _linkParentField=string.Empty;

		public RelatedClassAttribute(string i_strLinkField,string i_strPropertyName)
		{
			if(i_strLinkField != string.Empty)
			{
				_strLinkField = i_strLinkField;
			}
			else
			{
				throw new LinkFieldUnspecifiedException();
			}
			_istrPropertyName = i_strPropertyName;
		}

		public RelatedClassAttribute(string i_strLinkField, string i_strPropertyName,string s_SearchName)
		{
			if(i_strLinkField != string.Empty)
			{
				_strLinkField = i_strLinkField;
			}
			else
			{
				throw new LinkFieldUnspecifiedException();
			}
			_istrPropertyName = i_strPropertyName;
			SearchName=s_SearchName;
			ShowName=true;
		}

		public RelatedClassAttribute(string i_strLinkField,string linkParentField,string i_strPropertyName,string s_SearchName)
		{
			if(i_strLinkField != string.Empty)
			{
				_strLinkField = i_strLinkField;
			}
			else
			{
				throw new LinkFieldUnspecifiedException();
			}
			_istrPropertyName = i_strPropertyName;
			_linkParentField=linkParentField;
			SearchName=s_SearchName;
			ShowName=true;
		}

		public string LinkField
		{
			get
			{
				return _strLinkField;
			}
		}

		public string PropertyName
		{
			get
			{
				return _istrPropertyName;
			}
		}

		public string LinkParentName
		{
			get
			{
				return _linkParentField;
			}
		}

		/// <summary>
		/// Returns the link field rather than the property name.
		/// </summary>
		public override string ToString()
		{
			return _strLinkField;
		}
	}
}
