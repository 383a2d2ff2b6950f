<?xml version="1.0" encoding="utf-8"?>
<!-- JScript .NET: the custom field types (as CustomFieldsType numbers them) and a custom property
     of a row. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">import System;

package CustomFields
{
	// The types of the custom fields, numbered as the table CustomFieldsType numbers them.
	public enum CustomFieldsType
	{<xsl:for-each select="$schema/type">
		<xsl:value-of select="concat('&#10;&#9;&#9;', @name, ' = ', @id)"/><xsl:if test="position() != last()">,</xsl:if>
	</xsl:for-each>
	}

	// A custom property of a row: its id, name and type, the row's key (ParentID) and its value.
	public class CustomFieldsProperty
	{
		public var PropertyID : int = -1;
		public var PropertyName : String = String.Empty;
		public var PropertyTypeID : CustomFieldsType = CustomFieldsType.String;
		public var ParentID : int = -1;
		public var PropertyValue : Object;
	}
}
</xsl:template>
</xsl:stylesheet>
