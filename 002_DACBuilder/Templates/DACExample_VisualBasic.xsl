<?xml version="1.0" encoding="utf-8"?>
<!-- VB.NET example of the DataAccessContainer and DataAccessComponent classes of the table. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="DACExample_CSharp.xsl"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="defaults">|Int32=1|Int64=1|Int16=1|Byte=1|Boolean=True|Decimal=1|Double=1|Single=1|DateTime=Date.Now|String="text"|Guid=Guid.NewGuid()|Bytes=New Byte() {1}|</xsl:variable>
	<xsl:variable name="eol"/>
	<xsl:template match="/">
		<xsl:value-of select="concat('Imports System&#10;Imports Framework.DataAccess&#10;&#10;Namespace ', $ns, '&#10;')"/>
		<xsl:value-of select="concat('&#9;', &quot;'&quot;, ' Inserts, reads, updates and deletes a row of ', $name, ' with the generated classes ', $cls, ' and ', $cls, 'Component&#10;')"/>
		<xsl:value-of select="concat('&#9;', &quot;'&quot;, ' (the procedures of sp_sql.xsl on the server of the config entry Xdo/SqlServerConnectionStrings ConnString).&#10;&#9;Public Class ', $cls, 'Example&#10;&#9;&#9;Public Shared Sub Run()&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;&#9;Dim component As New ', $cls, 'Component(1, 1)&#10;&#9;&#9;&#9;Dim row As New ', $cls, '()&#10;')"/>
		<xsl:call-template name="body"/>
		<xsl:text>			component.Update(row)
			component.Delete(row)
			Console.WriteLine(component.ReadAll().Count)
		End Sub
	End Class
End Namespace
</xsl:text>
	</xsl:template>

</xsl:stylesheet>
