<?xml version="1.0" encoding="utf-8"?>
<!-- Simple DAC for VB 6.0: a class module (.cls) over ADO. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="simpleDAC_ADO.xsl"/>
	<xsl:variable name="vb6" select="true()"/>
</xsl:stylesheet>
