<?xml version="1.0" encoding="utf-8"?>
<!-- The procedure CustomFields<Table>_SELECT: the custom field values of one row of a table, by
     its key. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="vwCustomFields.xsl"/>
<xsl:template match="/">
	<xsl:for-each select="//table">
		<xsl:text>DROP PROCEDURE IF EXISTS dbo.[CustomFields</xsl:text><xsl:value-of select="@name"/>_SELECT]
GO
CREATE PROCEDURE dbo.[CustomFields<xsl:value-of select="@name"/>_SELECT]
	@<xsl:value-of select="@key"/> int
AS
SELECT t.[<xsl:value-of select="@key"/>]<xsl:apply-templates select="property" mode="column"/>
<xsl:apply-templates select="." mode="from"/>
WHERE t.[<xsl:value-of select="@key"/>] = @<xsl:value-of select="@key"/>;
GO
</xsl:for-each>
</xsl:template>
</xsl:stylesheet>
