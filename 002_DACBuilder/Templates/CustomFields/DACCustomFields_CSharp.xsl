<?xml version="1.0" encoding="utf-8"?>
<!-- C#: the class Framework.Common.CustomFields<Table>Class of a table's custom fields, which
     DataContainer.CustomFieldsData finds by its name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">
	<xsl:for-each select="//table">using System;
using Framework.FieldTypes;

namespace Framework.Common
{
	/// &lt;summary&gt;
	/// The custom fields of the table <xsl:value-of select="@name"/>.
	/// &lt;/summary&gt;
	[Serializable]
	public class CustomFields<xsl:value-of select="@name"/>Class : DataContainer
	{<xsl:for-each select="property">
		<xsl:variable name="type"><xsl:apply-templates select="." mode="fieldtype"/></xsl:variable>
		[<xsl:apply-templates select="." mode="attributes"/>]
		public <xsl:value-of select="concat($type, ' x', @name, ' = new ', $type)"/>();
		public <xsl:value-of select="concat($type, ' ', @name, ' { get { return x', @name, '; } set { x', @name, ' = value; } }')"/>
</xsl:for-each>
	}
}
</xsl:for-each>
</xsl:template>
</xsl:stylesheet>
