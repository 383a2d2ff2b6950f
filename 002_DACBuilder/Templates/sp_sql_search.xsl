<?xml version="1.0" encoding="utf-8"?>
<!-- X_SEARCH: a procedure with an optional parameter per column (NULL: any value; text columns
     are matched with LIKE, the others with =). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="sql_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:template match="/">
		<xsl:for-each select="//table">
			<xsl:variable name="proc" select="concat('[dbo].[', @name, '_SEARCH]')"/>
			<xsl:variable name="search" select="column[not(contains($binary, concat(' ', @data_type, ' ')))]"/>
			<xsl:text>DROP PROCEDURE IF EXISTS </xsl:text><xsl:value-of select="$proc"/><xsl:text>&#10;GO&#10;CREATE PROCEDURE </xsl:text><xsl:value-of select="$proc"/><xsl:text>&#10;</xsl:text>
			<xsl:for-each select="$search">
				<xsl:text>&#9;@</xsl:text><xsl:value-of select="@column_name"/><xsl:text>&#32;</xsl:text>
				<xsl:call-template name="sqltype"/>
				<xsl:text> = NULL</xsl:text>
				<xsl:if test="position() != last()">,</xsl:if>
				<xsl:text>&#10;</xsl:text>
			</xsl:for-each>
			<xsl:text>AS&#10;BEGIN&#10;&#9;SELECT </xsl:text>
			<xsl:for-each select="column">
				<xsl:if test="position() > 1">, </xsl:if>[<xsl:value-of select="@column_name"/>]</xsl:for-each>
			<xsl:text>&#10;&#9;FROM [dbo].[</xsl:text><xsl:value-of select="@name"/><xsl:text>]</xsl:text>
			<xsl:for-each select="$search">
				<xsl:choose>
					<xsl:when test="position() = 1">&#10;&#9;WHERE </xsl:when>
					<xsl:otherwise>&#10;&#9;&#9;AND </xsl:otherwise>
				</xsl:choose>
				<xsl:text>(@</xsl:text><xsl:value-of select="@column_name"/><xsl:text> IS NULL OR [</xsl:text><xsl:value-of select="@column_name"/><xsl:text>]</xsl:text>
				<xsl:choose>
					<xsl:when test="contains(@data_type, 'char') or contains(@data_type, 'text')"> LIKE </xsl:when>
					<xsl:otherwise> = </xsl:otherwise>
				</xsl:choose>
				<xsl:text>@</xsl:text><xsl:value-of select="@column_name"/><xsl:text>)</xsl:text>
			</xsl:for-each>
			<xsl:text>;&#10;END&#10;GO&#10;</xsl:text>
		</xsl:for-each>
	</xsl:template>
</xsl:stylesheet>
