<?xml version="1.0" encoding="utf-8"?>
<!-- dbo.GetRoutineParametersXML(@routine): <routine name routine_type> with a <parameter> per
     parameter, as the program reads a routine. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:template match="/">
		<xsl:text>DROP PROCEDURE IF EXISTS [dbo].[GetRoutineParametersXML]
GO
CREATE PROCEDURE [dbo].[GetRoutineParametersXML] @routine sysname
AS
BEGIN
	SELECT @routine AS [@name], ISNULL((SELECT ROUTINE_TYPE FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_NAME = @routine), '') AS [@routine_type],
		(SELECT p.PARAMETER_NAME AS [@parameter_name], p.ORDINAL_POSITION AS [@ordinal_position], p.DATA_TYPE AS [@data_type],
			ISNULL(CAST(p.CHARACTER_MAXIMUM_LENGTH AS varchar(11)), '') AS [@character_maximum_length], p.PARAMETER_MODE AS [@parameter_mode]
		FROM INFORMATION_SCHEMA.PARAMETERS p WHERE p.SPECIFIC_NAME = @routine ORDER BY p.ORDINAL_POSITION
		FOR XML PATH('parameter'), TYPE)
	FOR XML PATH('routine');
END
GO
</xsl:text>
	</xsl:template>
</xsl:stylesheet>
