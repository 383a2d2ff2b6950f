<?xml version="1.0" encoding="utf-8"?>
<!-- T-SQL procedure <table>_SELECT: the row of the given primary key. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="sp_sql.xsl"/>
	<xsl:template match="/">
		<xsl:call-template name="head"><xsl:with-param name="op">SELECT</xsl:with-param></xsl:call-template>
		<xsl:for-each select="$keys"><xsl:call-template name="param"/></xsl:for-each>
		<xsl:call-template name="as"/>
		<xsl:text>&#9;SELECT </xsl:text>
		<xsl:for-each select="$cols">
			<xsl:if test="position() > 1">, </xsl:if>
			<xsl:value-of select="concat('[', @column_name, ']')"/>
		</xsl:for-each>
		<xsl:value-of select="concat(' FROM ', $tbl)"/>
		<xsl:call-template name="where"/>
		<xsl:call-template name="end"/>
	</xsl:template>
</xsl:stylesheet>
