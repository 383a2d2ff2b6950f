<?xml version="1.0" encoding="utf-8"?>
<!-- MySQL's structure (INFORMATION_SCHEMA.COLUMNS rows) to the common <table>/<column> shape. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="xml" omit-xml-declaration="yes" indent="yes"/>
	<xsl:template match="/*">
		<table name="{@name}" friendly_name="{@name}" base="DataContainer" namespace="Framework.Common" abbreviation="{substring(@name, 1, 3)}">
			<xsl:for-each select="COLUMNS">
				<column column_name="{COLUMN_NAME}" column_friendly_name="{COLUMN_NAME}" ordinal_position="{ORDINAL_POSITION}"
					character_maximum_length="{CHARACTER_MAXIMUM_LENGTH}" numeric_precision="{NUMERIC_PRECISION}" numeric_scale="{NUMERIC_SCALE}"
					is_nullable="{IS_NULLABLE}">
					<xsl:attribute name="data_type">
						<xsl:choose>
							<xsl:when test="DATA_TYPE = 'double'">float</xsl:when>
							<xsl:when test="DATA_TYPE = 'float'">real</xsl:when>
							<xsl:when test="DATA_TYPE = 'timestamp' or DATA_TYPE = 'date'">datetime</xsl:when>
							<xsl:when test="DATA_TYPE = 'mediumtext' or DATA_TYPE = 'longtext' or DATA_TYPE = 'tinytext'">text</xsl:when>
							<xsl:when test="contains(DATA_TYPE, 'blob')">image</xsl:when>
							<xsl:when test="DATA_TYPE = 'mediumint'">int</xsl:when>
							<xsl:otherwise><xsl:value-of select="DATA_TYPE"/></xsl:otherwise>
						</xsl:choose>
					</xsl:attribute>
					<xsl:attribute name="is_identity"><xsl:choose><xsl:when test="contains(EXTRA, 'auto_increment')">YES</xsl:when><xsl:otherwise>NO</xsl:otherwise></xsl:choose></xsl:attribute>
					<xsl:attribute name="is_primary_key"><xsl:choose><xsl:when test="COLUMN_KEY = 'PRI'">YES</xsl:when><xsl:otherwise>NO</xsl:otherwise></xsl:choose></xsl:attribute>
				</column>
			</xsl:for-each>
		</table>
	</xsl:template>
</xsl:stylesheet>
