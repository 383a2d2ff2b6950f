<?xml version="1.0" encoding="utf-8"?>
<!-- C++/CLI: the custom field types (as CustomFieldsType numbers them) and a custom property of a
     row. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">using namespace System;

namespace CustomFields
{
	/// &lt;summary&gt;
	/// The types of the custom fields, numbered as the table CustomFieldsType numbers them.
	/// &lt;/summary&gt;
	public enum class CustomFieldsType
	{<xsl:for-each select="$schema/type">
		<xsl:value-of select="concat('&#10;&#9;&#9;', @name, ' = ', @id)"/><xsl:if test="position() != last()">,</xsl:if>
	</xsl:for-each>
	};

	/// &lt;summary&gt;
	/// A custom property of a row: its id, name and type, the row's key (ParentID) and its value.
	/// &lt;/summary&gt;
	public ref class CustomFieldsProperty
	{
	public:
		int PropertyID;
		String^ PropertyName;
		CustomFieldsType PropertyTypeID;
		int ParentID;
		Object^ PropertyValue;

		CustomFieldsProperty() : PropertyID(-1), PropertyName(String::Empty), PropertyTypeID(CustomFieldsType::String), ParentID(-1)
		{
		}
	};
}
</xsl:template>
</xsl:stylesheet>
