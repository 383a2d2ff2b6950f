<?xml version="1.0" encoding="utf-8"?>
<!-- Shared by the SQL templates: a column's T-SQL type as declared, and the types kept out of
     searches and INSERT rows (binary values have no text form in the structure or data XML). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:variable name="binary" select="' image binary varbinary timestamp rowversion '"/>
	<xsl:template name="sqltype">
		<xsl:value-of select="@data_type"/>
		<xsl:choose>
			<xsl:when test="@data_type = 'decimal' or @data_type = 'numeric'">(<xsl:value-of select="@numeric_precision"/>,<xsl:value-of select="@numeric_scale"/>)</xsl:when>
			<xsl:when test="contains(@data_type, 'char') or contains(@data_type, 'binary')">
				<xsl:text>(</xsl:text>
				<xsl:choose>
					<xsl:when test="@character_maximum_length = -1">max</xsl:when>
					<xsl:otherwise><xsl:value-of select="@character_maximum_length"/></xsl:otherwise>
				</xsl:choose>
				<xsl:text>)</xsl:text>
			</xsl:when>
		</xsl:choose>
	</xsl:template>
</xsl:stylesheet>
