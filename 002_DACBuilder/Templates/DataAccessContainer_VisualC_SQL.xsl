<?xml version="1.0" encoding="utf-8"?>
<!-- C++/CLI DataAccessContainer of the table (see DataAccessContainer_CSharp_SQL.xsl). The other
     VisualC templates import it for the namespace lines. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="cppprov" select="concat('System::Data::', $p, substring('Client', 1, number($p = 'Sql') * 6))"/>
	<xsl:template match="/">
		<xsl:variable name="auto" select="$pk/@is_identity = 'YES'"/>
		<xsl:value-of select="concat('using namespace System;&#10;using namespace System::Data;&#10;using namespace ', $cppprov, ';&#10;using namespace Framework::Common;&#10;using namespace Framework::FieldTypes;&#10;&#10;')"/>
		<xsl:call-template name="nsopen"/>
		<xsl:value-of select="concat('&#9;/// &lt;summary&gt;&#10;&#9;/// A row of the table ', $name, ', saved by the procedures ', $name, '_INSERT, _UPDATE and _DELETE.&#10;&#9;/// &lt;/summary&gt;&#10;')"/>
		<xsl:value-of select="concat('&#9;[Serializable, TableName(&quot;', $name, '&quot;), PrimaryKey(&quot;', $pk/@column_name, '&quot;, ', $auto, '), AutoIncrementPrimaryKey(', $auto, ')]&#10;')"/>
		<xsl:value-of select="concat('&#9;[OperationInfoClass(&quot;', $name, '_INSERT&quot;, OperationTypes::Insert, ', count($own), ')]&#10;')"/>
		<xsl:value-of select="concat('&#9;[OperationInfoClass(&quot;', $name, '_UPDATE&quot;, OperationTypes::Update, ', count($own), ')]&#10;')"/>
		<xsl:value-of select="concat('&#9;[OperationInfoClass(&quot;', $name, '_DELETE&quot;, OperationTypes::Delete, ', count($keys), ')]&#10;')"/>
		<xsl:value-of select="concat('&#9;public ref class ', $cls, ' : public ', $base, '&#10;&#9;{&#10;&#9;public:&#10;')"/>
		<xsl:for-each select="$own">
			<xsl:variable name="prop" select="translate(@column_friendly_name, ' .-', '___')"/>
			<xsl:variable name="ft"><xsl:call-template name="fieldtype"/></xsl:variable>
			<xsl:variable name="id" select="generate-id()"/>
			<xsl:value-of select="concat('&#9;&#9;[TargetName(&quot;', @column_name, '&quot;, ', @is_nullable = 'YES' or @is_identity = 'YES', ', &quot;', $prop, '&quot;)]&#10;')"/>
			<xsl:value-of select="concat('&#9;&#9;[OperationInfoFields(OperationTypes::Insert, ', position() - 1, substring(', ParameterDirection::Output', 1, 99 * number(@is_identity = 'YES')), ')]&#10;')"/>
			<xsl:value-of select="concat('&#9;&#9;[OperationInfoFields(OperationTypes::Update, ', position() - 1, ')]&#10;')"/>
			<xsl:for-each select="$keys[generate-id() = $id]">
				<xsl:value-of select="concat('&#9;&#9;[OperationInfoFields(OperationTypes::Delete, ', count(preceding-sibling::column[@is_primary_key = 'YES']), ')]&#10;')"/>
			</xsl:for-each>
			<xsl:value-of select="concat('&#9;&#9;', $ft, '^ x', $prop, ';&#10;&#10;')"/>
			<xsl:value-of select="concat('&#9;&#9;[System::Xml::Serialization::XmlIgnore]&#10;&#9;&#9;property ', $ft, '^ ', $prop, '&#10;&#9;&#9;{&#10;&#9;&#9;&#9;', $ft, '^ get()&#10;&#9;&#9;&#9;{&#10;')"/>
			<xsl:value-of select="concat('&#9;&#9;&#9;&#9;if (x', $prop, ' == nullptr)&#10;&#9;&#9;&#9;&#9;&#9;x', $prop, ' = gcnew ', $ft, '(', substring(@character_maximum_length, 1, 9 * number(contains(@data_type, 'char') and @character_maximum_length > 0)), ');&#10;')"/>
			<xsl:value-of select="concat('&#9;&#9;&#9;&#9;return x', $prop, ';&#10;&#9;&#9;&#9;}&#10;&#9;&#9;&#9;void set(', $ft, '^ value)&#10;&#9;&#9;&#9;{&#10;&#9;&#9;&#9;&#9;x', $prop, ' = value;&#10;&#9;&#9;&#9;}&#10;&#9;&#9;}&#10;&#10;')"/>
		</xsl:for-each>
		<xsl:text>	};&#10;</xsl:text>
		<xsl:call-template name="nsclose"/>
	</xsl:template>

	<!-- namespace A { namespace B { ... } } for A.B -->
	<xsl:template name="nsopen">
		<xsl:param name="rest" select="$ns"/>
		<xsl:value-of select="concat('namespace ', substring-before(concat($rest, '.'), '.'), ' {')"/>
		<xsl:choose>
			<xsl:when test="contains($rest, '.')">
				<xsl:text> </xsl:text>
				<xsl:call-template name="nsopen"><xsl:with-param name="rest" select="substring-after($rest, '.')"/></xsl:call-template>
			</xsl:when>
			<xsl:otherwise><xsl:text>&#10;</xsl:text></xsl:otherwise>
		</xsl:choose>
	</xsl:template>

	<xsl:template name="nsclose">
		<xsl:param name="n" select="$ns"/>
		<xsl:value-of select="concat(substring('}}}}}}}}}}', 1, 1 + string-length($n) - string-length(translate($n, '.', ''))), '&#10;')"/>
	</xsl:template>
</xsl:stylesheet>
