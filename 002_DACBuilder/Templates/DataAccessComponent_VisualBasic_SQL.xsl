<?xml version="1.0" encoding="utf-8"?>
<!-- VB.NET DataAccessComponent for the DataAccessContainer_VisualBasic class of the table. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="types">|Int32=Integer|Int64=Long|Int16=Short|Byte=Byte|Boolean=Boolean|Decimal=Decimal|Double=Decimal|Single=Decimal|DateTime=Date|String=String|Guid=Guid|Bytes=Byte()|</xsl:variable>
	<xsl:template match="/">
		<xsl:variable name="c" select="concat($cls, 'Component')"/>
		<xsl:value-of select="concat('Imports System&#10;Imports System.Collections&#10;Imports ', $provns, '&#10;Imports Framework.DataAccess&#10;Imports Framework.FieldTypes&#10;&#10;Namespace ', $ns, '&#10;')"/>
		<xsl:value-of select="concat('&#9;', &quot;'&quot;, ' Reads and saves ', $cls, ' rows of the table ', $name, '.&#10;&#9;Public Class ', $c, '&#10;&#9;&#9;Inherits DataAccessComponent&#10;&#10;')"/>
		<xsl:text>		' userId and codeId are saved with the rows of Log and Code based tables. The handler of
		' BaseClassSaved makes DataAccessComponent copy output parameters (new identity keys)
		' back into the saved row.
		Public Sub New(ByVal userId As Integer, ByVal codeId As Integer)
			MyBase.New(userId, codeId)
			ReadOutputParams = True
			AddHandler BaseClassSaved, AddressOf Saved
		End Sub

		Private Sub Saved(ByVal sender As Object, ByVal e As BaseClassSavedEventArgs)
		End Sub

</xsl:text>
		<xsl:text>		Public Overloads Function Read(ByVal key As </xsl:text>
		<xsl:for-each select="$pk"><xsl:call-template name="type"/></xsl:for-each>
		<xsl:value-of select="concat(') As ', $cls, '&#10;&#9;&#9;&#9;Dim row As New ', $cls, '()&#10;&#9;&#9;&#9;row.AddToTarget()&#10;&#9;&#9;&#9;row.', translate($pk/@column_friendly_name, ' .-', '___'), '.Equal(key)&#10;&#9;&#9;&#9;Return CType(Read(row), ', $cls, ')&#10;&#9;&#9;End Function&#10;&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;Public Overloads Function ReadAll() As ArrayList&#10;&#9;&#9;&#9;Dim row As New ', $cls, '()&#10;&#9;&#9;&#9;row.AddToTarget()&#10;&#9;&#9;&#9;Return ReadAll(row)&#10;&#9;&#9;End Function&#10;')"/>
		<xsl:call-template name="op"><xsl:with-param name="op">Insert</xsl:with-param></xsl:call-template>
		<xsl:call-template name="op"><xsl:with-param name="op">Update</xsl:with-param></xsl:call-template>
		<xsl:call-template name="op"><xsl:with-param name="op">Delete</xsl:with-param></xsl:call-template>
		<xsl:text>	End Class&#10;End Namespace&#10;</xsl:text>
	</xsl:template>

	<xsl:template name="op">
		<xsl:param name="op"/>
		<xsl:value-of select="concat('&#10;&#9;&#9;Public Sub ', $op, '(ByVal row As ', $cls, ')&#10;&#9;&#9;&#9;ExecuteOperation(row, OperationTypes.', $op, ')&#10;&#9;&#9;End Sub&#10;')"/>
	</xsl:template>
</xsl:stylesheet>
