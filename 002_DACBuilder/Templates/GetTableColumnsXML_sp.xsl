<?xml version="1.0" encoding="utf-8"?>
<!-- dbo.GetTableColumnsXML(@table): the table's structure as the program reads it,
     <table name friendly_name base namespace abbreviation> with a <column> per column, every
     attribute present (empty for NULL). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:template match="/">
		<xsl:text>DROP PROCEDURE IF EXISTS [dbo].[GetTableColumnsXML]
GO
CREATE PROCEDURE [dbo].[GetTableColumnsXML] @table sysname
AS
BEGIN
	SELECT @table AS [@name], @table AS [@friendly_name], 'DataContainer' AS [@base], 'Framework.Common' AS [@namespace], LEFT(@table, 3) AS [@abbreviation],
		(SELECT c.COLUMN_NAME AS [@column_name], c.COLUMN_NAME AS [@column_friendly_name], c.ORDINAL_POSITION AS [@ordinal_position], c.DATA_TYPE AS [@data_type],
			ISNULL(CAST(c.CHARACTER_MAXIMUM_LENGTH AS varchar(11)), '') AS [@character_maximum_length],
			ISNULL(CAST(c.NUMERIC_PRECISION AS varchar(11)), '') AS [@numeric_precision],
			ISNULL(CAST(c.NUMERIC_SCALE AS varchar(11)), '') AS [@numeric_scale],
			c.IS_NULLABLE AS [@is_nullable],
			CASE COLUMNPROPERTY(OBJECT_ID(c.TABLE_NAME), c.COLUMN_NAME, 'IsIdentity') WHEN 1 THEN 'YES' ELSE 'NO' END AS [@is_identity],
			CASE WHEN EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS t JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k
				ON k.CONSTRAINT_NAME = t.CONSTRAINT_NAME AND k.TABLE_NAME = t.TABLE_NAME
				WHERE t.CONSTRAINT_TYPE = 'PRIMARY KEY' AND t.TABLE_NAME = @table AND k.COLUMN_NAME = c.COLUMN_NAME) THEN 'YES' ELSE 'NO' END AS [@is_primary_key]
		FROM INFORMATION_SCHEMA.COLUMNS c WHERE c.TABLE_NAME = @table ORDER BY c.ORDINAL_POSITION
		FOR XML PATH('column'), TYPE)
	FOR XML PATH('table');
END
GO
</xsl:text>
	</xsl:template>
</xsl:stylesheet>
