<?xml version="1.0" encoding="utf-8"?>
<!-- Form methods over the simple DAC (DAC<table>: a property per column, Read, Add, Edit), shared
     by simpleDAC_WebUI_{L}.xsl and simpleDAC_WinUI_{L}.xsl, which set $lang and $ui: FillControls
     reads the row and puts each column in its text box txt<column>; SaveControls puts the text
     boxes back (identity and binary columns left out) and adds or edits the row. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:variable name="lang">CSharp</xsl:variable>
	<xsl:variable name="ui">Windows</xsl:variable>
	<xsl:variable name="vb" select="$lang = 'VisualBasic'"/>
	<xsl:variable name="end"><xsl:if test="not($vb)">;</xsl:if></xsl:variable>
	<xsl:variable name="d">
		<xsl:choose>
			<xsl:when test="$lang = 'VisualC'">-&gt;</xsl:when>
			<xsl:otherwise>.</xsl:otherwise>
		</xsl:choose>
	</xsl:variable>
	<xsl:variable name="to">
		<xsl:choose>
			<xsl:when test="$lang = 'VisualC'">System::Convert::To</xsl:when>
			<xsl:otherwise>System.Convert.To</xsl:otherwise>
		</xsl:choose>
	</xsl:variable>
	<xsl:template match="/">
		<xsl:for-each select="//table">
			<xsl:variable name="class" select="concat('DAC', @name)"/>
			<xsl:if test="$vb">'</xsl:if>
			<xsl:if test="not($vb)">//</xsl:if>
			<xsl:value-of select="concat(' ', $ui, ' form methods for the table ', @name, ' over ', $class, '&#10;')"/>
			<xsl:choose>
				<xsl:when test="$vb">Public Function FillControls(ByVal dac As <xsl:value-of select="$class"/>) As Boolean&#10;&#9;If Not dac.Read() Then&#10;&#9;&#9;Return False&#10;&#9;End If&#10;</xsl:when>
				<xsl:otherwise>
					<xsl:call-template name="method">
						<xsl:with-param name="name">FillControls</xsl:with-param>
						<xsl:with-param name="class" select="$class"/>
					</xsl:call-template>
					<xsl:value-of select="concat('{&#10;&#9;if (!dac', $d, 'Read())&#10;&#9;&#9;return false;&#10;')"/>
				</xsl:otherwise>
			</xsl:choose>
			<xsl:for-each select="column">
				<xsl:call-template name="set">
					<xsl:with-param name="object" select="concat('txt', @column_name)"/>
					<xsl:with-param name="property">Text</xsl:with-param>
					<xsl:with-param name="value">
						<xsl:value-of select="concat($to, 'String(')"/>
						<xsl:call-template name="get"><xsl:with-param name="object">dac</xsl:with-param></xsl:call-template>
						<xsl:text>)</xsl:text>
					</xsl:with-param>
				</xsl:call-template>
			</xsl:for-each>
			<xsl:choose>
				<xsl:when test="$vb">&#9;Return True&#10;End Function&#10;&#10;Public Function SaveControls(ByVal dac As <xsl:value-of select="$class"/>, ByVal isNew As Boolean) As Boolean&#10;</xsl:when>
				<xsl:otherwise>
					<xsl:text>&#9;return true;&#10;}&#10;&#10;</xsl:text>
					<xsl:call-template name="method">
						<xsl:with-param name="name">SaveControls</xsl:with-param>
						<xsl:with-param name="class" select="$class"/>
					</xsl:call-template>
					<xsl:text>{&#10;</xsl:text>
				</xsl:otherwise>
			</xsl:choose>
			<xsl:for-each select="column[@is_identity != 'YES' and not(contains(' image binary varbinary timestamp rowversion uniqueidentifier ', concat(' ', @data_type, ' ')))]">
				<xsl:variable name="type" select="@data_type"/>
				<xsl:variable name="convert">
					<xsl:choose>
						<xsl:when test="$type = 'int'">Int32</xsl:when>
						<xsl:when test="$type = 'bigint'">Int64</xsl:when>
						<xsl:when test="$type = 'smallint'">Int16</xsl:when>
						<xsl:when test="$type = 'tinyint'">Byte</xsl:when>
						<xsl:when test="$type = 'bit'">Boolean</xsl:when>
						<xsl:when test="$type = 'float'">Double</xsl:when>
						<xsl:when test="$type = 'real'">Single</xsl:when>
						<xsl:when test="contains($type, 'date')">DateTime</xsl:when>
						<xsl:when test="$type = 'decimal' or $type = 'numeric' or contains($type, 'money')">Decimal</xsl:when>
					</xsl:choose>
				</xsl:variable>
				<xsl:variable name="text">
					<xsl:call-template name="get"><xsl:with-param name="object" select="concat('txt', @column_name)"/><xsl:with-param name="property">Text</xsl:with-param></xsl:call-template>
				</xsl:variable>
				<xsl:call-template name="set">
					<xsl:with-param name="object">dac</xsl:with-param>
					<xsl:with-param name="value">
						<xsl:choose>
							<xsl:when test="$convert != ''"><xsl:value-of select="concat($to, $convert, '(', $text, ')')"/></xsl:when>
							<xsl:otherwise><xsl:value-of select="$text"/></xsl:otherwise>
						</xsl:choose>
					</xsl:with-param>
				</xsl:call-template>
			</xsl:for-each>
			<xsl:choose>
				<xsl:when test="$vb">&#9;If isNew Then&#10;&#9;&#9;Return dac.Add()&#10;&#9;End If&#10;&#9;Return dac.Edit()&#10;End Function&#10;</xsl:when>
				<xsl:otherwise>
					<xsl:value-of select="concat('&#9;if (isNew)&#10;&#9;&#9;return dac', $d, 'Add();&#10;&#9;return dac', $d, 'Edit();&#10;}&#10;')"/>
				</xsl:otherwise>
			</xsl:choose>
		</xsl:for-each>
	</xsl:template>
	<!-- the head of a C-family method: bool name(class dac[, bool isNew]) -->
	<xsl:template name="method">
		<xsl:param name="name"/>
		<xsl:param name="class"/>
		<xsl:variable name="save" select="$name = 'SaveControls'"/>
		<xsl:choose>
			<xsl:when test="$lang = 'JScript'">
				<xsl:value-of select="concat('public function ', $name, '(dac : ', $class, substring(', isNew : boolean', 1, 17 * $save), ') : boolean&#10;')"/>
			</xsl:when>
			<xsl:otherwise>
				<xsl:variable name="bool">
					<xsl:choose>
						<xsl:when test="$lang = 'VJSharp'">boolean</xsl:when>
						<xsl:otherwise>bool</xsl:otherwise>
					</xsl:choose>
				</xsl:variable>
				<xsl:value-of select="concat(substring('public ', 1, 7 * ($lang != 'VisualC')), $bool, ' ', $name, '(', $class, substring('*', 1, $lang = 'VisualC'), ' dac')"/>
				<xsl:if test="$save"><xsl:value-of select="concat(', ', $bool, ' isNew')"/></xsl:if>
				<xsl:text>)&#10;</xsl:text>
			</xsl:otherwise>
		</xsl:choose>
	</xsl:template>
	<!-- object.property as the language reads it (J#: object.get_property()) -->
	<xsl:template name="get">
		<xsl:param name="object"/>
		<xsl:param name="property" select="@column_name"/>
		<xsl:choose>
			<xsl:when test="$lang = 'VJSharp'"><xsl:value-of select="concat($object, '.get_', $property, '()')"/></xsl:when>
			<xsl:otherwise><xsl:value-of select="concat($object, $d, $property)"/></xsl:otherwise>
		</xsl:choose>
	</xsl:template>
	<!-- the statement object.property = value (J#: object.set_property(value);) -->
	<xsl:template name="set">
		<xsl:param name="object"/>
		<xsl:param name="property" select="@column_name"/>
		<xsl:param name="value"/>
		<xsl:text>&#9;</xsl:text>
		<xsl:choose>
			<xsl:when test="$lang = 'VJSharp'"><xsl:value-of select="concat($object, '.set_', $property, '(', $value, ');')"/></xsl:when>
			<xsl:otherwise>
				<xsl:call-template name="get">
					<xsl:with-param name="object" select="$object"/>
					<xsl:with-param name="property" select="$property"/>
				</xsl:call-template>
				<xsl:value-of select="concat(' = ', $value, $end)"/>
			</xsl:otherwise>
		</xsl:choose>
		<xsl:text>&#10;</xsl:text>
	</xsl:template>
</xsl:stylesheet>
