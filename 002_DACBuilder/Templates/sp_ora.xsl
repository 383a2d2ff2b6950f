<?xml version="1.0" encoding="utf-8"?>
<!-- Oracle procedures X_INSERT (identity columns come back through RETURNING), X_UPDATE and
     X_DELETE by the primary key; parameters take the columns' types (%TYPE). Each ends with "/". -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:template match="/">
		<xsl:for-each select="//table">
			<xsl:variable name="keys" select="column[@is_primary_key = 'YES']"/>
			<xsl:variable name="values" select="column[@is_identity != 'YES']"/>
			<xsl:call-template name="head"><xsl:with-param name="op">INSERT</xsl:with-param></xsl:call-template>
			<xsl:text>&#9;INSERT INTO </xsl:text><xsl:value-of select="@name"/><xsl:text> (</xsl:text>
			<xsl:for-each select="$values">
				<xsl:if test="position() > 1">, </xsl:if><xsl:value-of select="@column_name"/></xsl:for-each>
			<xsl:text>) VALUES (</xsl:text>
			<xsl:for-each select="$values">
				<xsl:if test="position() > 1">, </xsl:if>p_<xsl:value-of select="@column_name"/></xsl:for-each>
			<xsl:text>)</xsl:text>
			<xsl:for-each select="column[@is_identity = 'YES']">
				<xsl:text>&#10;&#9;RETURNING </xsl:text><xsl:value-of select="@column_name"/><xsl:text> INTO p_</xsl:text><xsl:value-of select="@column_name"/>
			</xsl:for-each>
			<xsl:call-template name="foot"/>
			<xsl:call-template name="head"><xsl:with-param name="op">UPDATE</xsl:with-param></xsl:call-template>
			<xsl:text>&#9;UPDATE </xsl:text><xsl:value-of select="@name"/><xsl:text> SET </xsl:text>
			<xsl:for-each select="column[@is_primary_key != 'YES' and @is_identity != 'YES']">
				<xsl:if test="position() > 1">, </xsl:if><xsl:value-of select="concat(@column_name, ' = p_', @column_name)"/></xsl:for-each>
			<xsl:call-template name="where"><xsl:with-param name="keys" select="$keys"/></xsl:call-template>
			<xsl:call-template name="foot"/>
			<xsl:call-template name="head">
				<xsl:with-param name="op">DELETE</xsl:with-param>
				<xsl:with-param name="parameters" select="$keys"/>
			</xsl:call-template>
			<xsl:text>&#9;DELETE FROM </xsl:text><xsl:value-of select="@name"/>
			<xsl:call-template name="where"><xsl:with-param name="keys" select="$keys"/></xsl:call-template>
			<xsl:call-template name="foot"/>
		</xsl:for-each>
	</xsl:template>
	<xsl:template name="head">
		<xsl:param name="op"/>
		<xsl:param name="parameters" select="column"/>
		<xsl:text>CREATE OR REPLACE PROCEDURE </xsl:text><xsl:value-of select="concat(@name, '_', $op)"/><xsl:text> (&#10;</xsl:text>
		<xsl:for-each select="$parameters">
			<xsl:value-of select="concat('&#9;p_', @column_name)"/>
			<xsl:choose>
				<xsl:when test="$op = 'INSERT' and @is_identity = 'YES'"> OUT </xsl:when>
				<xsl:otherwise> IN </xsl:otherwise>
			</xsl:choose>
			<xsl:value-of select="concat(../@name, '.', @column_name, '%TYPE')"/>
			<xsl:if test="position() != last()">,</xsl:if>
			<xsl:text>&#10;</xsl:text>
		</xsl:for-each>
		<xsl:text>)&#10;AS&#10;BEGIN&#10;</xsl:text>
	</xsl:template>
	<xsl:template name="where">
		<xsl:param name="keys"/>
		<xsl:for-each select="$keys">
			<xsl:choose>
				<xsl:when test="position() = 1"> WHERE </xsl:when>
				<xsl:otherwise> AND </xsl:otherwise>
			</xsl:choose>
			<xsl:value-of select="concat(@column_name, ' = p_', @column_name)"/>
		</xsl:for-each>
	</xsl:template>
	<xsl:template name="foot">
		<xsl:text>;&#10;END;&#10;/&#10;</xsl:text>
	</xsl:template>
</xsl:stylesheet>
