<?xml version="1.0" encoding="utf-8"?>
<!-- C# class that calls the loaded routine with its parameters: a procedure by name, a function
     in a SELECT; OUTPUT parameters come back through ref arguments. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:param name="namespace">Framework.Common</xsl:param>
	<xsl:variable name="types">|Int32=int|Int64=long|Int16=short|Byte=byte|Boolean=bool|Decimal=decimal|Double=double|Single=float|DateTime=DateTime|String=string|Guid=Guid|Bytes=byte[]|</xsl:variable>
	<xsl:variable name="r" select="//routine[1]"/>
	<xsl:variable name="args" select="$r/parameter[@ordinal_position > 0]"/>
	<xsl:template match="/">
		<xsl:value-of select="concat('using System;&#10;using System.Data;&#10;using System.Data.SqlClient;&#10;&#10;namespace ', $namespace, '&#10;{&#10;')"/>
		<xsl:value-of select="concat('&#9;/// &lt;summary&gt;&#10;&#9;/// Calls ', $r/@name, '.&#10;&#9;/// &lt;/summary&gt;&#10;&#9;public class Exec', $r/@name, '&#10;&#9;{&#10;&#9;&#9;public static DataTable Execute(string connectionString')"/>
		<xsl:for-each select="$args">
			<xsl:text>, </xsl:text>
			<xsl:if test="@parameter_mode != 'IN'">ref </xsl:if>
			<xsl:call-template name="type"/>
			<xsl:value-of select="concat(' ', substring-after(@parameter_name, '@'))"/>
		</xsl:for-each>
		<xsl:text>)&#10;&#9;&#9;{&#10;&#9;&#9;&#9;SqlCommand cmd = new SqlCommand("</xsl:text>
		<xsl:call-template name="command"/>
		<xsl:text>			SqlParameter param;&#10;</xsl:text>
		<xsl:call-template name="params"/>
		<xsl:value-of select="concat('&#9;&#9;&#9;DataTable dt = new DataTable(&quot;', $r/@name, '&quot;);&#10;&#9;&#9;&#9;new SqlDataAdapter(cmd).Fill(dt);&#10;')"/>
		<xsl:for-each select="$args[@parameter_mode != 'IN']">
			<xsl:value-of select="concat('&#9;&#9;&#9;', substring-after(@parameter_name, '@'), ' = (')"/>
			<xsl:call-template name="type"/>
			<xsl:value-of select="concat(')cmd.Parameters[&quot;', @parameter_name, '&quot;].Value;&#10;')"/>
		</xsl:for-each>
		<xsl:text>			return dt;&#10;		}&#10;	}&#10;}&#10;</xsl:text>
	</xsl:template>

	<xsl:template name="command">
		<xsl:choose>
			<xsl:when test="$r/@routine_type = 'FUNCTION'">
				<xsl:value-of select="concat('SELECT [dbo].[', $r/@name, '](')"/>
				<xsl:for-each select="$args">
					<xsl:if test="position() > 1">, </xsl:if>
					<xsl:value-of select="@parameter_name"/>
				</xsl:for-each>
				<xsl:text>)", new SqlConnection(connectionString));&#10;</xsl:text>
			</xsl:when>
			<xsl:otherwise>
				<xsl:value-of select="concat($r/@name, '&quot;, new SqlConnection(connectionString));&#10;&#9;&#9;&#9;cmd.CommandType = CommandType.StoredProcedure;&#10;')"/>
			</xsl:otherwise>
		</xsl:choose>
	</xsl:template>

	<xsl:template name="params">
		<xsl:for-each select="$args">
			<xsl:value-of select="concat('&#9;&#9;&#9;param = new SqlParameter(&quot;', @parameter_name, '&quot;, ')"/>
			<xsl:call-template name="dbtype"/>
			<xsl:if test="contains(@data_type, 'char') or contains(@data_type, 'binary')">, <xsl:value-of select="@character_maximum_length"/></xsl:if>
			<xsl:value-of select="concat(');&#10;&#9;&#9;&#9;param.Value = ', substring-after(@parameter_name, '@'), ';&#10;')"/>
			<xsl:if test="@parameter_mode != 'IN'">&#9;&#9;&#9;param.Direction = ParameterDirection.InputOutput;&#10;</xsl:if>
			<xsl:text>&#9;&#9;&#9;cmd.Parameters.Add(param);&#10;</xsl:text>
		</xsl:for-each>
	</xsl:template>
</xsl:stylesheet>
