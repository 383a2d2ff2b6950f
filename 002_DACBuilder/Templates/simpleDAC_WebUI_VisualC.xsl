<?xml version="1.0" encoding="utf-8"?>
<!-- Web form methods in VisualC over the simple DAC. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="simpleDAC_UI.xsl"/>
	<xsl:variable name="lang">VisualC</xsl:variable>
	<xsl:variable name="ui">Web</xsl:variable>
</xsl:stylesheet>
