<?xml version="1.0" encoding="utf-8"?>
<!-- Windows form methods in JScript over the simple DAC. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="simpleDAC_UI.xsl"/>
	<xsl:variable name="lang">JScript</xsl:variable>
	<xsl:variable name="ui">Windows</xsl:variable>
</xsl:stylesheet>
