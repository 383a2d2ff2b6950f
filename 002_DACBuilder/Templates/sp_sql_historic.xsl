<?xml version="1.0" encoding="utf-8"?>
<!-- sp_sql.xsl for a HistoricDataContainer table: the insert sets dtIni and the delete keeps the
     row, setting its dtFin. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="sp_sql.xsl"/>
	<xsl:variable name="historic" select="true()"/>
</xsl:stylesheet>
