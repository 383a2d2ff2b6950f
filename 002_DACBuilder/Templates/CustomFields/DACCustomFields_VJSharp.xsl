<?xml version="1.0" encoding="utf-8"?>
<!-- J#: the class Framework.Common.CustomFields<Table>Class of a table's custom fields, which
     DataContainer.CustomFieldsData finds by its name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">
	<xsl:for-each select="//table">package Framework.Common;

import System.*;
import Framework.FieldTypes.*;

/**
 * The custom fields of the table <xsl:value-of select="@name"/>.
 * @attribute System.Serializable()
 */
public class CustomFields<xsl:value-of select="@name"/>Class extends DataContainer
{<xsl:for-each select="property">
	<xsl:variable name="type"><xsl:apply-templates select="." mode="fieldtype"/></xsl:variable>
	/**
	 * @attribute <xsl:apply-templates select="." mode="attributes"><xsl:with-param name="between" select="'&#10;&#9; * @attribute '"/></xsl:apply-templates>
	 */
	public <xsl:value-of select="concat($type, ' x', @name, ' = new ', $type)"/>();

	/** @property */
	public <xsl:value-of select="concat($type, ' get_', @name, '() { return x', @name, '; }')"/>

	/** @property */
	public <xsl:value-of select="concat('void set_', @name, '(', $type, ' value) { x', @name, ' = value; }')"/>
</xsl:for-each>
}
</xsl:for-each>
</xsl:template>
</xsl:stylesheet>
