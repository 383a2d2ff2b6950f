<?xml version="1.0" encoding="utf-8"?>
<!-- DataAccessComponent_VisualC_SQL.xsl with the Odbc classes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="DataAccessComponent_VisualC_SQL.xsl"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="p">Odbc</xsl:variable>
</xsl:stylesheet>
