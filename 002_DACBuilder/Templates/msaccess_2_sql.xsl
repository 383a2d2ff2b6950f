<?xml version="1.0" encoding="utf-8"?>
<!-- Access's structure (OleDb schema Columns rows, DATA_TYPE an OleDbType number) to the common <table>/<column> shape. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="xml" omit-xml-declaration="yes" indent="yes"/>
	<xsl:template match="/*">
		<table name="{@name}" friendly_name="{@name}" base="DataContainer" namespace="Framework.Common" abbreviation="{substring(@name, 1, 3)}">
			<xsl:for-each select="Columns">
				<column column_name="{COLUMN_NAME}" column_friendly_name="{COLUMN_NAME}" ordinal_position="{ORDINAL_POSITION}"
					character_maximum_length="{CHARACTER_MAXIMUM_LENGTH}" numeric_precision="{NUMERIC_PRECISION}" numeric_scale="{NUMERIC_SCALE}">
					<xsl:attribute name="data_type">
						<xsl:choose>
							<xsl:when test="DATA_TYPE = 2">smallint</xsl:when>
							<xsl:when test="DATA_TYPE = 3">int</xsl:when>
							<xsl:when test="DATA_TYPE = 4">real</xsl:when>
							<xsl:when test="DATA_TYPE = 5">float</xsl:when>
							<xsl:when test="DATA_TYPE = 6">money</xsl:when>
							<xsl:when test="DATA_TYPE = 7">datetime</xsl:when>
							<xsl:when test="DATA_TYPE = 11">bit</xsl:when>
							<xsl:when test="DATA_TYPE = 17">tinyint</xsl:when>
							<xsl:when test="DATA_TYPE = 72">uniqueidentifier</xsl:when>
							<xsl:when test="DATA_TYPE = 128">varbinary</xsl:when>
							<xsl:when test="DATA_TYPE = 131">decimal</xsl:when>
							<xsl:when test="DATA_TYPE = 130 and CHARACTER_MAXIMUM_LENGTH = 0">ntext</xsl:when>
							<xsl:otherwise>nvarchar</xsl:otherwise>
						</xsl:choose>
					</xsl:attribute>
					<xsl:attribute name="is_nullable"><xsl:choose><xsl:when test="IS_NULLABLE = 'true'">YES</xsl:when><xsl:otherwise>NO</xsl:otherwise></xsl:choose></xsl:attribute>
					<!-- An AutoNumber column is a long integer whose flags are 90. -->
					<xsl:attribute name="is_identity"><xsl:choose><xsl:when test="DATA_TYPE = 3 and COLUMN_FLAGS = 90">YES</xsl:when><xsl:otherwise>NO</xsl:otherwise></xsl:choose></xsl:attribute>
					<xsl:attribute name="is_primary_key"><xsl:choose><xsl:when test="PRIMARY_KEY = 'true'">YES</xsl:when><xsl:otherwise>NO</xsl:otherwise></xsl:choose></xsl:attribute>
				</column>
			</xsl:for-each>
		</table>
	</xsl:template>
</xsl:stylesheet>
