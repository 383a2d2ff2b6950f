<?xml version="1.0" encoding="utf-8"?>
<!-- GBL_GETNEXTID(@tblName, @LastVal OUTPUT), as DataAccessComponent.GetNextId calls it: the next
     key of the table, counted in the KeyTables_tbl.xsl table from 1. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:param name="keyTable">KeyTables</xsl:param>
	<xsl:template match="/">
		<xsl:variable name="k" select="concat('[dbo].[', $keyTable, ']')"/>
		<xsl:text>DROP PROCEDURE IF EXISTS [dbo].[GBL_GETNEXTID]
GO
CREATE PROCEDURE [dbo].[GBL_GETNEXTID]
	@tblName varchar(32),
	@LastVal int OUTPUT
AS
BEGIN
	SET @LastVal = NULL;
	SELECT @LastVal = [LastVal] + 1 FROM </xsl:text><xsl:value-of select="$k"/><xsl:text> WHERE [tblName] = @tblName;
	IF @LastVal IS NULL
	BEGIN
		SET @LastVal = 1;
		INSERT INTO </xsl:text><xsl:value-of select="$k"/><xsl:text> ([tblName], [LastVal]) VALUES (@tblName, @LastVal);
	END
	ELSE
		UPDATE </xsl:text><xsl:value-of select="$k"/><xsl:text> SET [LastVal] = @LastVal WHERE [tblName] = @tblName;
END
GO
</xsl:text>
	</xsl:template>
</xsl:stylesheet>
