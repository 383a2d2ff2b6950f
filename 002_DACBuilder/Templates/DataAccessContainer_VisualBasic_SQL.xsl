<?xml version="1.0" encoding="utf-8"?>
<!-- VB.NET DataAccessContainer of the table (see DataAccessContainer_CSharp_SQL.xsl). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="doc">'''</xsl:variable>
	<xsl:template match="/">
		<xsl:variable name="auto" select="substring('FalseTrue', 1 + 5 * number($pk/@is_identity = 'YES'), 5 - number($pk/@is_identity = 'YES'))"/>
		<xsl:value-of select="concat('Imports System&#10;Imports System.Data&#10;Imports ', $provns, '&#10;Imports Framework.Common&#10;Imports Framework.FieldTypes&#10;&#10;Namespace ', $ns, '&#10;')"/>
		<xsl:value-of select="concat('&#9;', $doc, '&lt;summary&gt;&#10;&#9;', $doc, ' A row of the table ', $name, ', saved by the procedures ', $name, '_INSERT, _UPDATE and _DELETE.&#10;&#9;', $doc, '&lt;/summary&gt;&#10;')"/>
		<xsl:value-of select="concat('&#9;&lt;Serializable(), TableName(&quot;', $name, '&quot;), PrimaryKey(&quot;', $pk/@column_name, '&quot;, ', $auto, '), AutoIncrementPrimaryKey(', $auto, '), _&#10;')"/>
		<xsl:value-of select="concat('&#9; OperationInfoClass(&quot;', $name, '_INSERT&quot;, OperationTypes.Insert, ', count($own), '), _&#10;')"/>
		<xsl:value-of select="concat('&#9; OperationInfoClass(&quot;', $name, '_UPDATE&quot;, OperationTypes.Update, ', count($own), '), _&#10;')"/>
		<xsl:value-of select="concat('&#9; OperationInfoClass(&quot;', $name, '_DELETE&quot;, OperationTypes.Delete, ', count($keys), ')&gt; _&#10;')"/>
		<xsl:value-of select="concat('&#9;Public Class ', $cls, '&#10;&#9;&#9;Inherits ', $base, '&#10;')"/>
		<xsl:for-each select="$own">
			<xsl:variable name="prop" select="translate(@column_friendly_name, ' .-', '___')"/>
			<xsl:variable name="ft"><xsl:call-template name="fieldtype"/></xsl:variable>
			<xsl:variable name="id" select="generate-id()"/>
			<xsl:value-of select="concat('&#10;&#9;&#9;&lt;TargetName(&quot;', @column_name, '&quot;, ', substring('FalseTrue', 1 + 5 * number(@is_nullable = 'YES' or @is_identity = 'YES'), 5), ', &quot;', $prop, '&quot;), _&#10;')"/>
			<xsl:value-of select="concat('&#9;&#9; OperationInfoFields(OperationTypes.Insert, ', position() - 1, substring(', ParameterDirection.Output', 1, 99 * number(@is_identity = 'YES')), '), _&#10;')"/>
			<xsl:value-of select="concat('&#9;&#9; OperationInfoFields(OperationTypes.Update, ', position() - 1, ')')"/>
			<xsl:for-each select="$keys[generate-id() = $id]">
				<xsl:value-of select="concat(', _&#10;&#9;&#9; OperationInfoFields(OperationTypes.Delete, ', count(preceding-sibling::column[@is_primary_key = 'YES']), ')')"/>
			</xsl:for-each>
			<xsl:value-of select="concat('&gt; _&#10;&#9;&#9;Public x', $prop, ' As ', $ft, '&#10;&#10;')"/>
			<xsl:value-of select="concat('&#9;&#9;&lt;System.Xml.Serialization.XmlIgnore()&gt; _&#10;&#9;&#9;Public Property ', $prop, '() As ', $ft, '&#10;&#9;&#9;&#9;Get&#10;')"/>
			<xsl:value-of select="concat('&#9;&#9;&#9;&#9;If x', $prop, ' Is Nothing Then x', $prop, ' = New ', $ft, '(', substring(@character_maximum_length, 1, 9 * number(contains(@data_type, 'char') and @character_maximum_length > 0)), ')&#10;')"/>
			<xsl:value-of select="concat('&#9;&#9;&#9;&#9;Return x', $prop, '&#10;&#9;&#9;&#9;End Get&#10;&#9;&#9;&#9;Set(ByVal value As ', $ft, ')&#10;&#9;&#9;&#9;&#9;x', $prop, ' = value&#10;&#9;&#9;&#9;End Set&#10;&#9;&#9;End Property&#10;')"/>
		</xsl:for-each>
		<xsl:text>	End Class&#10;End Namespace&#10;</xsl:text>
	</xsl:template>
</xsl:stylesheet>
