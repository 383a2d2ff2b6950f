<?xml version="1.0" encoding="utf-8"?>
<!-- CREATE TABLE of the loaded table: its columns, IDENTITY(1,1) and the primary key. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="sql_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:template match="/">
		<xsl:for-each select="//table">
			<xsl:text>DROP TABLE IF EXISTS [dbo].[</xsl:text><xsl:value-of select="@name"/><xsl:text>]&#10;GO&#10;CREATE TABLE [dbo].[</xsl:text><xsl:value-of select="@name"/><xsl:text>] (&#10;</xsl:text>
			<xsl:for-each select="column">
				<xsl:text>&#9;[</xsl:text><xsl:value-of select="@column_name"/><xsl:text>] </xsl:text>
				<xsl:call-template name="sqltype"/>
				<xsl:if test="@is_identity = 'YES'"> IDENTITY(1,1)</xsl:if>
				<xsl:if test="@is_nullable = 'NO'"> NOT</xsl:if>
				<xsl:text> NULL</xsl:text>
				<xsl:if test="position() != last() or ../column[@is_primary_key = 'YES']">,</xsl:if>
				<xsl:text>&#10;</xsl:text>
			</xsl:for-each>
			<xsl:if test="column[@is_primary_key = 'YES']">
				<xsl:text>&#9;CONSTRAINT [PK_</xsl:text><xsl:value-of select="@name"/><xsl:text>] PRIMARY KEY (</xsl:text>
				<xsl:for-each select="column[@is_primary_key = 'YES']">
					<xsl:if test="position() > 1">, </xsl:if>[<xsl:value-of select="@column_name"/>]</xsl:for-each>
				<xsl:text>)&#10;</xsl:text>
			</xsl:if>
			<xsl:text>)&#10;GO&#10;</xsl:text>
		</xsl:for-each>
	</xsl:template>
</xsl:stylesheet>
