<?xml version="1.0" encoding="utf-8"?>
<!-- C#: the custom field types (as CustomFieldsType numbers them) and a custom property of a row. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">using System;

namespace CustomFields
{
	/// &lt;summary&gt;
	/// The types of the custom fields, numbered as the table CustomFieldsType numbers them.
	/// &lt;/summary&gt;
	public enum CustomFieldsType
	{<xsl:for-each select="$schema/type">
		<xsl:value-of select="concat('&#10;&#9;&#9;', @name, ' = ', @id)"/><xsl:if test="position() != last()">,</xsl:if>
	</xsl:for-each>
	}

	/// &lt;summary&gt;
	/// A custom property of a row: its id, name and type, the row's key (ParentID) and its value.
	/// &lt;/summary&gt;
	public class CustomFieldsProperty
	{
		public int PropertyID = -1;
		public string PropertyName = string.Empty;
		public CustomFieldsType PropertyTypeID = CustomFieldsType.String;
		public int ParentID = -1;
		public object PropertyValue;
	}
}
</xsl:template>
</xsl:stylesheet>
