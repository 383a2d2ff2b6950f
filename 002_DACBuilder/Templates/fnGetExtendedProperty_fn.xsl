<?xml version="1.0" encoding="utf-8"?>
<!-- dbo.fnGetExtendedProperty(@property, @table, @column): an extended property (such as
     MS_Description) of a table, or of one of its columns when @column is not NULL. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:template match="/">
		<xsl:text>DROP FUNCTION IF EXISTS [dbo].[fnGetExtendedProperty]
GO
CREATE FUNCTION [dbo].[fnGetExtendedProperty] (@property sysname, @table sysname, @column sysname = NULL)
RETURNS sql_variant
AS
BEGIN
	RETURN (SELECT value FROM fn_listextendedproperty(@property, 'SCHEMA', 'dbo', 'TABLE', @table,
		CASE WHEN @column IS NULL THEN NULL ELSE 'COLUMN' END, @column));
END
GO
</xsl:text>
	</xsl:template>
</xsl:stylesheet>
