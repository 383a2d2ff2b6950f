<?xml version="1.0" encoding="utf-8"?>
<!-- J# DataAccessContainer of the table (see DataAccessContainer_CSharp_SQL.xsl). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:param name="namespace"/>
	<xsl:template match="/">
		<xsl:variable name="auto" select="$pk/@is_identity = 'YES'"/>
		<xsl:value-of select="concat('package ', $ns, ';&#10;&#10;import System.*;&#10;import System.Data.*;&#10;import ', $provns, '.*;&#10;import Framework.Common.*;&#10;import Framework.FieldTypes.*;&#10;&#10;')"/>
		<xsl:value-of select="concat('/**&#10; * A row of the table ', $name, ', saved by the procedures ', $name, '_INSERT, _UPDATE and _DELETE.&#10; * @attribute Serializable()&#10;')"/>
		<xsl:value-of select="concat(' * @attribute TableName(&quot;', $name, '&quot;)&#10; * @attribute PrimaryKey(&quot;', $pk/@column_name, '&quot;, ', $auto, ')&#10; * @attribute AutoIncrementPrimaryKey(', $auto, ')&#10;')"/>
		<xsl:value-of select="concat(' * @attribute OperationInfoClass(&quot;', $name, '_INSERT&quot;, OperationTypes.Insert, ', count($own), ')&#10;')"/>
		<xsl:value-of select="concat(' * @attribute OperationInfoClass(&quot;', $name, '_UPDATE&quot;, OperationTypes.Update, ', count($own), ')&#10;')"/>
		<xsl:value-of select="concat(' * @attribute OperationInfoClass(&quot;', $name, '_DELETE&quot;, OperationTypes.Delete, ', count($keys), ')&#10; */&#10;')"/>
		<xsl:value-of select="concat('public class ', $cls, ' extends ', $base, '&#10;{&#10;')"/>
		<xsl:for-each select="$own">
			<xsl:variable name="prop" select="translate(@column_friendly_name, ' .-', '___')"/>
			<xsl:variable name="ft"><xsl:call-template name="fieldtype"/></xsl:variable>
			<xsl:variable name="id" select="generate-id()"/>
			<xsl:value-of select="concat('&#9;/**&#10;&#9; * @attribute TargetName(&quot;', @column_name, '&quot;, ', @is_nullable = 'YES' or @is_identity = 'YES', ', &quot;', $prop, '&quot;)&#10;')"/>
			<xsl:value-of select="concat('&#9; * @attribute OperationInfoFields(OperationTypes.Insert, ', position() - 1, substring(', ParameterDirection.Output', 1, 99 * number(@is_identity = 'YES')), ')&#10;')"/>
			<xsl:value-of select="concat('&#9; * @attribute OperationInfoFields(OperationTypes.Update, ', position() - 1, ')&#10;')"/>
			<xsl:for-each select="$keys[generate-id() = $id]">
				<xsl:value-of select="concat('&#9; * @attribute OperationInfoFields(OperationTypes.Delete, ', count(preceding-sibling::column[@is_primary_key = 'YES']), ')&#10;')"/>
			</xsl:for-each>
			<xsl:value-of select="concat('&#9; */&#10;&#9;public ', $ft, ' x', $prop, ';&#10;&#10;')"/>
			<xsl:value-of select="concat('&#9;/** @property */&#10;&#9;public ', $ft, ' get_', $prop, '()&#10;&#9;{&#10;')"/>
			<xsl:value-of select="concat('&#9;&#9;if (x', $prop, ' == null)&#10;&#9;&#9;&#9;x', $prop, ' = new ', $ft, '(', substring(@character_maximum_length, 1, 9 * number(contains(@data_type, 'char') and @character_maximum_length > 0)), ');&#10;')"/>
			<xsl:value-of select="concat('&#9;&#9;return x', $prop, ';&#10;&#9;}&#10;&#10;&#9;/** @property */&#10;&#9;public void set_', $prop, '(', $ft, ' value)&#10;&#9;{&#10;&#9;&#9;x', $prop, ' = value;&#10;&#9;}&#10;&#10;')"/>
		</xsl:for-each>
		<xsl:text>}&#10;</xsl:text>
	</xsl:template>
</xsl:stylesheet>
