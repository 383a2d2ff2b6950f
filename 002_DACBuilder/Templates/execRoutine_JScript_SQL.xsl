<?xml version="1.0" encoding="utf-8"?>
<!-- JScript .NET class that calls the loaded routine with its parameters; the values of OUTPUT
     parameters come back in the result table's ExtendedProperties under their names. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="execRoutine_CSharp_SQL.xsl"/>
	<xsl:param name="namespace">Framework.Common</xsl:param>
	<xsl:variable name="types">|Int32=int|Int64=long|Int16=short|Byte=byte|Boolean=boolean|Decimal=decimal|Double=double|Single=float|DateTime=DateTime|String=String|Guid=Guid|Bytes=byte[]|</xsl:variable>
	<xsl:template match="/">
		<xsl:value-of select="concat('import System;&#10;import System.Data;&#10;import System.Data.SqlClient;&#10;&#10;package ', $namespace, '&#10;{&#10;')"/>
		<xsl:value-of select="concat('&#9;// Calls ', $r/@name, '.&#10;&#9;public class Exec', $r/@name, '&#10;&#9;{&#10;&#9;&#9;public static function Execute(connectionString : String')"/>
		<xsl:for-each select="$args">
			<xsl:value-of select="concat(', ', substring-after(@parameter_name, '@'), ' : ')"/>
			<xsl:call-template name="type"/>
		</xsl:for-each>
		<xsl:text>) : DataTable&#10;&#9;&#9;{&#10;&#9;&#9;&#9;var cmd : SqlCommand = new SqlCommand("</xsl:text>
		<xsl:call-template name="command"/>
		<xsl:text>			var param : SqlParameter;&#10;</xsl:text>
		<xsl:call-template name="params"/>
		<xsl:value-of select="concat('&#9;&#9;&#9;var dt : DataTable = new DataTable(&quot;', $r/@name, '&quot;);&#10;&#9;&#9;&#9;new SqlDataAdapter(cmd).Fill(dt);&#10;')"/>
		<xsl:for-each select="$args[@parameter_mode != 'IN']">
			<xsl:value-of select="concat('&#9;&#9;&#9;dt.ExtendedProperties[&quot;', @parameter_name, '&quot;] = cmd.Parameters[&quot;', @parameter_name, '&quot;].Value;&#10;')"/>
		</xsl:for-each>
		<xsl:text>			return dt;&#10;		}&#10;	}&#10;}&#10;</xsl:text>
	</xsl:template>
</xsl:stylesheet>
