<?xml version="1.0" encoding="utf-8"?>
<!-- VB.NET class that calls the loaded routine with its parameters (see execRoutine_CSharp_SQL.xsl). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:param name="namespace">Framework.Common</xsl:param>
	<xsl:variable name="types">|Int32=Integer|Int64=Long|Int16=Short|Byte=Byte|Boolean=Boolean|Decimal=Decimal|Double=Double|Single=Single|DateTime=Date|String=String|Guid=Guid|Bytes=Byte()|</xsl:variable>
	<xsl:variable name="r" select="//routine[1]"/>
	<xsl:variable name="args" select="$r/parameter[@ordinal_position > 0]"/>
	<xsl:template match="/">
		<xsl:value-of select="concat('Imports System&#10;Imports System.Data&#10;Imports System.Data.SqlClient&#10;&#10;Namespace ', $namespace, '&#10;')"/>
		<xsl:value-of select="concat('&#9;', &quot;'&quot;, ' Calls ', $r/@name, '.&#10;&#9;Public Class Exec', $r/@name, '&#10;&#9;&#9;Public Shared Function Execute(ByVal connectionString As String')"/>
		<xsl:for-each select="$args">
			<xsl:value-of select="concat(', ', substring('ByValByRef', 1 + 5 * number(@parameter_mode != 'IN'), 5), ' ', substring-after(@parameter_name, '@'), ' As ')"/>
			<xsl:call-template name="type"/>
		</xsl:for-each>
		<xsl:text>) As DataTable&#10;&#9;&#9;&#9;Dim cmd As New SqlCommand("</xsl:text>
		<xsl:choose>
			<xsl:when test="$r/@routine_type = 'FUNCTION'">
				<xsl:value-of select="concat('SELECT [dbo].[', $r/@name, '](')"/>
				<xsl:for-each select="$args">
					<xsl:if test="position() > 1">, </xsl:if>
					<xsl:value-of select="@parameter_name"/>
				</xsl:for-each>
				<xsl:text>)", New SqlConnection(connectionString))&#10;</xsl:text>
			</xsl:when>
			<xsl:otherwise>
				<xsl:value-of select="concat($r/@name, '&quot;, New SqlConnection(connectionString))&#10;&#9;&#9;&#9;cmd.CommandType = CommandType.StoredProcedure&#10;')"/>
			</xsl:otherwise>
		</xsl:choose>
		<xsl:text>			Dim param As SqlParameter&#10;</xsl:text>
		<xsl:for-each select="$args">
			<xsl:value-of select="concat('&#9;&#9;&#9;param = New SqlParameter(&quot;', @parameter_name, '&quot;, ')"/>
			<xsl:call-template name="dbtype"/>
			<xsl:if test="contains(@data_type, 'char') or contains(@data_type, 'binary')">, <xsl:value-of select="@character_maximum_length"/></xsl:if>
			<xsl:value-of select="concat(')&#10;&#9;&#9;&#9;param.Value = ', substring-after(@parameter_name, '@'), '&#10;')"/>
			<xsl:if test="@parameter_mode != 'IN'">&#9;&#9;&#9;param.Direction = ParameterDirection.InputOutput&#10;</xsl:if>
			<xsl:text>&#9;&#9;&#9;cmd.Parameters.Add(param)&#10;</xsl:text>
		</xsl:for-each>
		<xsl:value-of select="concat('&#9;&#9;&#9;Dim dt As New DataTable(&quot;', $r/@name, '&quot;)&#10;&#9;&#9;&#9;Dim da As New SqlDataAdapter(cmd)&#10;&#9;&#9;&#9;da.Fill(dt)&#10;')"/>
		<xsl:for-each select="$args[@parameter_mode != 'IN']">
			<xsl:value-of select="concat('&#9;&#9;&#9;', substring-after(@parameter_name, '@'), ' = CType(cmd.Parameters(&quot;', @parameter_name, '&quot;).Value, ')"/>
			<xsl:call-template name="type"/>
			<xsl:text>)&#10;</xsl:text>
		</xsl:for-each>
		<xsl:text>			Return dt&#10;		End Function&#10;	End Class&#10;End Namespace&#10;</xsl:text>
	</xsl:template>
</xsl:stylesheet>
