<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_sql.xsl"/>
<xsl:template match="/">
	<xsl:for-each select="$schema/type">INSERT INTO dbo.[CustomFieldsType] ([PKType], [TypeName]) VALUES (<xsl:value-of select="@id"/>, N'<xsl:value-of select="@name"/>');
</xsl:for-each>
	<xsl:text>GO&#10;</xsl:text>
</xsl:template>
</xsl:stylesheet>
