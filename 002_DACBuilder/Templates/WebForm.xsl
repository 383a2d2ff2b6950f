<?xml version="1.0" encoding="utf-8"?>
<!-- ASP.NET web form (.aspx) with a label and a text box per column. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="ui_aspx.xsl"/>
	<xsl:variable name="directive">Page</xsl:variable>
</xsl:stylesheet>
