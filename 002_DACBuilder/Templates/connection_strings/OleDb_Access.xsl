<?xml version="1.0" encoding="utf-8"?>
<!-- Connection string: Access database file through OLE DB (System.Data.OleDb, Jet). The params are the fields of the parameter dialog. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:param name="database">backend.mdb</xsl:param>
	<xsl:param name="user">Admin</xsl:param>
	<xsl:param name="password"/>
	<xsl:template match="/">
		<xsl:text>Provider=Microsoft.Jet.OLEDB.4.0;Data Source=</xsl:text><xsl:value-of select="$database"/><xsl:text>;User ID=</xsl:text><xsl:value-of select="$user"/><xsl:text>;Password=</xsl:text><xsl:value-of select="$password"/><xsl:text>;</xsl:text>
	</xsl:template>
</xsl:stylesheet>
