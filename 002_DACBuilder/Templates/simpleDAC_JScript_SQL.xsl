<?xml version="1.0" encoding="utf-8"?>
<!-- JScript .NET simple DAC of the table (see simpleDAC_CSharp_SQL.xsl). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="simpleDAC_CSharp_SQL.xsl"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="types">|Int32=int|Int64=long|Int16=short|Byte=byte|Boolean=boolean|Decimal=decimal|Double=double|Single=float|DateTime=DateTime|String=String|Guid=Guid|Bytes=byte[]|</xsl:variable>
	<xsl:variable name="defaults">|Int32=-1|Int64=-1|Int16=-1|Byte=0|Boolean=false|Decimal=0|Double=0|Single=0|DateTime=DateTime.Now|String=String.Empty|Guid=Guid.Empty|Bytes=null|</xsl:variable>
	<xsl:variable name="lang">JScript</xsl:variable>
	<xsl:template match="/">
		<xsl:value-of select="concat('import System;&#10;import System.Configuration;&#10;import System.Data;&#10;import ', $provns, ';&#10;&#10;package ', $ns, '&#10;{&#10;')"/>
		<xsl:value-of select="concat('&#9;// Data access class for the table ', $name, '.&#10;&#9;public class DAC', $cls, '&#10;&#9;{&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;var x', $cls, 'Row : DataRow;&#10;&#9;&#9;var cnn : ', $p, 'Connection;&#10;&#9;&#9;var cnnString : String = ConfigurationSettings.AppSettings[&quot;ConnectionString&quot;];&#10;')"/>
		<xsl:for-each select="$cols">
			<xsl:value-of select="concat('&#9;&#9;var x', @column_name, ' : ')"/><xsl:call-template name="type"/>
			<xsl:text> = </xsl:text><xsl:call-template name="default"/><xsl:text>;&#10;</xsl:text>
		</xsl:for-each>
		<xsl:for-each select="$cols">
			<xsl:value-of select="concat('&#10;&#9;&#9;public function get ', @column_name, '() : ')"/><xsl:call-template name="type"/>
			<xsl:value-of select="concat('&#10;&#9;&#9;{&#10;&#9;&#9;&#9;return x', @column_name, ';&#10;&#9;&#9;}&#10;&#10;&#9;&#9;public function set ', @column_name, '(value : ')"/><xsl:call-template name="type"/>
			<xsl:value-of select="concat(')&#10;&#9;&#9;{&#10;&#9;&#9;&#9;x', @column_name, ' = value;&#10;&#9;&#9;}&#10;')"/>
		</xsl:for-each>
		<xsl:value-of select="concat('&#10;&#9;&#9;public function get ', $cls, 'Row() : DataRow&#10;&#9;&#9;{&#10;&#9;&#9;&#9;return x', $cls, 'Row;&#10;&#9;&#9;}&#10;')"/>
		<xsl:value-of select="concat('&#10;&#9;&#9;function OpenConnection()&#10;&#9;&#9;{&#10;&#9;&#9;&#9;cnn = new ', $p, 'Connection(cnnString);&#10;&#9;&#9;&#9;cnn.Open();&#10;&#9;&#9;}&#10;')"/>
		<xsl:text>
		function CloseConnection()
		{
			cnn.Close();
		}

		public function get ConnectionString() : String
		{
			return cnnString;
		}

		public function set ConnectionString(value : String)
		{
			cnnString = value;
		}
</xsl:text>
		<xsl:call-template name="methods"/>
		<xsl:text>	}&#10;}&#10;</xsl:text>
	</xsl:template>

	<xsl:template name="decl">
		<xsl:param name="v"/>
		<xsl:param name="type"/>
		<xsl:value-of select="concat('var ', $v, ' : ', $type)"/>
	</xsl:template>
</xsl:stylesheet>
