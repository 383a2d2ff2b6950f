<?xml version="1.0" encoding="utf-8"?>
<!-- Connection string: SQL Server (System.Data.SqlClient), SQL Server login. The params are the fields of the parameter dialog. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:param name="server">127.0.0.1</xsl:param>
	<xsl:param name="database">backend</xsl:param>
	<xsl:param name="user">backend</xsl:param>
	<xsl:param name="password">backend</xsl:param>
	<xsl:template match="/">
		<xsl:text>Data Source=</xsl:text><xsl:value-of select="$server"/><xsl:text>;Initial Catalog=</xsl:text><xsl:value-of select="$database"/><xsl:text>;User ID=</xsl:text><xsl:value-of select="$user"/><xsl:text>;Password=</xsl:text><xsl:value-of select="$password"/><xsl:text>;</xsl:text>
	</xsl:template>
</xsl:stylesheet>
