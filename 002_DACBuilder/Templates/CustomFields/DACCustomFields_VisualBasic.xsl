<?xml version="1.0" encoding="utf-8"?>
<!-- VB.NET: the class Framework.Common.CustomFields<Table>Class of a table's custom fields, which
     DataContainer.CustomFieldsData finds by its name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">
	<xsl:for-each select="//table">Imports System
Imports Framework.FieldTypes

Namespace Framework.Common
	''' &lt;summary&gt;
	''' The custom fields of the table <xsl:value-of select="@name"/>.
	''' &lt;/summary&gt;
	&lt;Serializable()&gt; _
	Public Class CustomFields<xsl:value-of select="@name"/>Class
		Inherits DataContainer
<xsl:for-each select="property">
		<xsl:variable name="type"><xsl:apply-templates select="." mode="fieldtype"/></xsl:variable>
		&lt;<xsl:apply-templates select="." mode="attributes"><xsl:with-param name="true" select="'True'"/></xsl:apply-templates>&gt; _
		Public x<xsl:value-of select="concat(@name, ' As New ', $type)"/>()

		Public Property <xsl:value-of select="concat(@name, '() As ', $type)"/>
			Get
				Return x<xsl:value-of select="@name"/>
			End Get
			Set(ByVal value As <xsl:value-of select="$type"/>)
				x<xsl:value-of select="@name"/> = value
			End Set
		End Property
</xsl:for-each>
	End Class
End Namespace
</xsl:for-each>
</xsl:template>
</xsl:stylesheet>
