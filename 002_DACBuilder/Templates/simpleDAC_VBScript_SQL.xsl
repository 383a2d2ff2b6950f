<?xml version="1.0" encoding="utf-8"?>
<!-- Simple DAC for VBScript (ASP or WSH): a Class over ADO. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="simpleDAC_ADO.xsl"/>
	<xsl:variable name="vb6" select="false()"/>
</xsl:stylesheet>
