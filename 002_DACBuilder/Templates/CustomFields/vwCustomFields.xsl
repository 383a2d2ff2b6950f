<?xml version="1.0" encoding="utf-8"?>
<!-- The view vwCustomFields<Table> of a table's custom fields structure: the table's rows with a
     column per custom property, its value joined from the property's value table. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:output method="text"/>
<xsl:template match="/">
	<xsl:for-each select="//table">
		<xsl:text>DROP VIEW IF EXISTS dbo.[vwCustomFields</xsl:text><xsl:value-of select="@name"/>]
GO
CREATE VIEW dbo.[vwCustomFields<xsl:value-of select="@name"/>] AS
SELECT t.*<xsl:apply-templates select="property" mode="column"/>
<xsl:apply-templates select="." mode="from"/>
GO
</xsl:for-each>
</xsl:template>

<xsl:template match="property" mode="column">, v<xsl:value-of select="position()"/>.[PropertyValue] AS [<xsl:value-of select="@name"/>]</xsl:template>

<xsl:template match="table" mode="from">
FROM dbo.[<xsl:value-of select="@name"/>] t<xsl:for-each select="property">
	LEFT JOIN dbo.[<xsl:value-of select="@value_table"/>] v<xsl:value-of select="position()"/> ON v<xsl:value-of select="position()"/>.[FKParent] = t.[<xsl:value-of select="../@key"/>] AND v<xsl:value-of select="position()"/>.[FKProperty] = <xsl:value-of select="@id"/>
	</xsl:for-each>
</xsl:template>
</xsl:stylesheet>
