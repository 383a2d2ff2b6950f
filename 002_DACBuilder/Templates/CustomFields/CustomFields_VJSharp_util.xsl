<?xml version="1.0" encoding="utf-8"?>
<!-- J#: the custom field types (as CustomFieldsType numbers them, as constants: J# declares no
     enums) and a custom property of a row. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">package CustomFields;

/**
 * The types of the custom fields, numbered as the table CustomFieldsType numbers them.
 */
public final class CustomFieldsType
{<xsl:for-each select="$schema/type">
	<xsl:value-of select="concat('&#10;&#9;public static final int ', @name, ' = ', @id, ';')"/>
</xsl:for-each>
}

/**
 * A custom property of a row: its id, name and type, the row's key (ParentID) and its value.
 */
public class CustomFieldsProperty
{
	public int PropertyID = -1;
	public String PropertyName = "";
	public int PropertyTypeID = CustomFieldsType.String;
	public int ParentID = -1;
	public Object PropertyValue;
}
</xsl:template>
</xsl:stylesheet>
