<?xml version="1.0" encoding="utf-8"?>
<!-- The table of last key values per table that GET_NEXT_ID_sp.xsl's GBL_GETNEXTID reads. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:param name="keyTable">KeyTables</xsl:param>
	<xsl:template match="/">
		<xsl:value-of select="concat('CREATE TABLE [dbo].[', $keyTable, '] (&#10;&#9;[tblName] varchar(32) NOT NULL PRIMARY KEY,&#10;&#9;[LastVal] int NOT NULL&#10;)&#10;GO&#10;')"/>
	</xsl:template>
</xsl:stylesheet>
