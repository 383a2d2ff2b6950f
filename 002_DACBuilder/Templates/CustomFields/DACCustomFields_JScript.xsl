<?xml version="1.0" encoding="utf-8"?>
<!-- JScript .NET: the class Framework.Common.CustomFields<Table>Class of a table's custom fields,
     which DataContainer.CustomFieldsData finds by its name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">
	<xsl:for-each select="//table">import System;
import Framework.FieldTypes;

package Framework.Common
{
	// The custom fields of the table <xsl:value-of select="@name"/>.
	Serializable public class CustomFields<xsl:value-of select="@name"/>Class extends DataContainer
	{<xsl:for-each select="property">
		<xsl:variable name="type"><xsl:apply-templates select="." mode="fieldtype"/></xsl:variable>
		<xsl:text>&#10;&#9;&#9;</xsl:text><xsl:apply-templates select="." mode="attributes"><xsl:with-param name="between" select="' '"/></xsl:apply-templates> public var x<xsl:value-of select="concat(@name, ' : ', $type, ' = new ', $type)"/>();
		public function get <xsl:value-of select="concat(@name, '() : ', $type, ' { return x', @name, '; }')"/>
		public function set <xsl:value-of select="concat(@name, '(value : ', $type, ') { x', @name, ' = value; }')"/>
</xsl:for-each>
	}
}
</xsl:for-each>
</xsl:template>
</xsl:stylesheet>
