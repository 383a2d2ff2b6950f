<?xml version="1.0" encoding="utf-8"?>
<!-- One INSERT per row of the <data> that SQL > Generate Insert Rows appends under <table>; a column
     whose element is missing is NULL. Identity values are kept (IDENTITY_INSERT), in one batch. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="sql_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:variable name="numbers" select="' bit tinyint smallint int bigint decimal numeric money smallmoney float real '"/>
	<xsl:template match="/">
		<xsl:for-each select="//table">
			<xsl:variable name="name" select="concat('[dbo].[', @name, ']')"/>
			<xsl:variable name="columns" select="column[not(contains($binary, concat(' ', @data_type, ' ')))]"/>
			<xsl:variable name="identity" select="column[@is_identity = 'YES']"/>
			<xsl:if test="$identity">SET IDENTITY_INSERT <xsl:value-of select="$name"/> ON;&#10;</xsl:if>
			<xsl:for-each select="data/row">
				<xsl:variable name="row" select="."/>
				<xsl:text>INSERT INTO </xsl:text><xsl:value-of select="$name"/><xsl:text> (</xsl:text>
				<xsl:for-each select="$columns">
					<xsl:if test="position() > 1">, </xsl:if>[<xsl:value-of select="@column_name"/>]</xsl:for-each>
				<xsl:text>) VALUES (</xsl:text>
				<xsl:for-each select="$columns">
					<xsl:variable name="value" select="$row/*[local-name() = current()/@column_name]"/>
					<xsl:if test="position() > 1">, </xsl:if>
					<xsl:choose>
						<xsl:when test="not($value)">NULL</xsl:when>
						<xsl:when test="@data_type = 'bit'"><xsl:value-of select="number($value = 'true' or $value = '1')"/></xsl:when>
						<xsl:when test="contains($numbers, concat(' ', @data_type, ' '))"><xsl:value-of select="$value"/></xsl:when>
						<xsl:when test="contains(@data_type, 'date')">
							<!-- the DataSet writes dates with their offset, which datetime does not take -->
							<xsl:variable name="time" select="substring-after($value, 'T')"/>
							<xsl:value-of select="concat(&quot;'&quot;, substring-before($value, 'T'), 'T', substring($time, 1, 8), substring-before(concat(translate(substring($time, 9, 4), '+-Z', '   '), ' '), ' '), &quot;'&quot;)"/>
						</xsl:when>
						<xsl:otherwise>
							<xsl:text>N'</xsl:text>
							<xsl:call-template name="quote"><xsl:with-param name="text" select="string($value)"/></xsl:call-template>
							<xsl:text>'</xsl:text>
						</xsl:otherwise>
					</xsl:choose>
				</xsl:for-each>
				<xsl:text>);&#10;</xsl:text>
			</xsl:for-each>
			<xsl:if test="$identity">SET IDENTITY_INSERT <xsl:value-of select="$name"/> OFF;&#10;</xsl:if>
			<xsl:text>GO&#10;</xsl:text>
		</xsl:for-each>
	</xsl:template>
	<xsl:template name="quote">
		<xsl:param name="text"/>
		<xsl:choose>
			<xsl:when test="contains($text, &quot;'&quot;)">
				<xsl:value-of select="substring-before($text, &quot;'&quot;)"/>
				<xsl:text>''</xsl:text>
				<xsl:call-template name="quote"><xsl:with-param name="text" select="substring-after($text, &quot;'&quot;)"/></xsl:call-template>
			</xsl:when>
			<xsl:otherwise><xsl:value-of select="$text"/></xsl:otherwise>
		</xsl:choose>
	</xsl:template>
</xsl:stylesheet>
