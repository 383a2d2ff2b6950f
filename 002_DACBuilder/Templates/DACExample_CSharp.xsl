<?xml version="1.0" encoding="utf-8"?>
<!-- C# example of the DataAccessContainer and DataAccessComponent classes of the table. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="defaults">|Int32=1|Int64=1|Int16=1|Byte=1|Boolean=true|Decimal=1|Double=1|Single=1|DateTime=DateTime.Now|String="text"|Guid=Guid.NewGuid()|Bytes=new byte[] { 1 }|</xsl:variable>
	<xsl:variable name="m">.</xsl:variable>
	<xsl:variable name="st">.</xsl:variable>
	<xsl:variable name="eol">;</xsl:variable>
	<xsl:template match="/">
		<xsl:value-of select="concat('using System;&#10;using Framework.DataAccess;&#10;&#10;namespace ', $ns, '&#10;{&#10;')"/>
		<xsl:value-of select="concat('&#9;/// &lt;summary&gt;&#10;&#9;/// Inserts, reads, updates and deletes a row of ', $name, ' with the generated classes ', $cls, ' and ', $cls, 'Component&#10;')"/>
		<xsl:value-of select="concat('&#9;/// (the procedures of sp_sql.xsl on the server of the config entry Xdo/SqlServerConnectionStrings ConnString).&#10;&#9;/// &lt;/summary&gt;&#10;&#9;public class ', $cls, 'Example&#10;&#9;{&#10;&#9;&#9;public static void Run()&#10;&#9;&#9;{&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;&#9;', $cls, 'Component component = new ', $cls, 'Component(1, 1);&#10;&#9;&#9;&#9;', $cls, ' row = new ', $cls, '();&#10;')"/>
		<xsl:call-template name="body"/>
		<xsl:text>			component.Update(row);
			component.Delete(row);
			Console.WriteLine(component.ReadAll().Count);
		}
	}
}
</xsl:text>
	</xsl:template>

	<xsl:template name="body">
		<xsl:variable name="key" select="translate($pk/@column_friendly_name, ' .-', '___')"/>
		<xsl:if test="$pk/@is_identity != 'YES'"><xsl:value-of select="concat('&#9;&#9;&#9;DataAccessComponent', $st, 'GetNextId(row)', $eol, '&#10;')"/></xsl:if>
		<xsl:for-each select="$own[@is_identity != 'YES' and @is_primary_key != 'YES']">
			<xsl:call-template name="set"/>
		</xsl:for-each>
		<xsl:value-of select="concat('&#9;&#9;&#9;component', $m, 'Insert(row)', $eol, '&#10;&#9;&#9;&#9;row = component', $m, 'Read(row', $m, $key, $m, 'Value)', $eol, '&#10;')"/>
		<xsl:for-each select="$own[@is_identity != 'YES' and @is_primary_key != 'YES'][1]">
			<xsl:call-template name="set"/>
		</xsl:for-each>
	</xsl:template>

	<xsl:template name="set">
		<xsl:value-of select="concat('&#9;&#9;&#9;row', $m, translate(@column_friendly_name, ' .-', '___'), $m, 'Value = ')"/>
		<xsl:call-template name="default"/>
		<xsl:value-of select="concat($eol, '&#10;')"/>
	</xsl:template>
</xsl:stylesheet>
