<?xml version="1.0" encoding="utf-8"?>
<!-- DataAccessContainer_VJSharp_SQL.xsl with the OleDb classes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="DataAccessContainer_VJSharp_SQL.xsl"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="p">OleDb</xsl:variable>
</xsl:stylesheet>
