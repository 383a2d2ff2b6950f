<?xml version="1.0" encoding="utf-8"?>
<!-- VB.NET simple DAC of the table (see simpleDAC_CSharp_SQL.xsl). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="types">|Int32=Integer|Int64=Long|Int16=Short|Byte=Byte|Boolean=Boolean|Decimal=Decimal|Double=Double|Single=Single|DateTime=Date|String=String|Guid=Guid|Bytes=Byte()|</xsl:variable>
	<xsl:variable name="defaults">|Int32=-1|Int64=-1|Int16=-1|Byte=0|Boolean=False|Decimal=0|Double=0|Single=0|DateTime=Date.Now|String=String.Empty|Guid=Guid.Empty|Bytes=Nothing|</xsl:variable>
	<xsl:template match="/">
		<xsl:value-of select="concat('Imports System&#10;Imports System.Configuration&#10;Imports System.Data&#10;Imports ', $provns, '&#10;&#10;Namespace ', $ns, '&#10;')"/>
		<xsl:value-of select="concat('&#9;', &quot;'&quot;, ' Data access class for the table ', $name, '.&#10;&#9;Public Class DAC', $cls, '&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;Private x', $cls, 'Row As DataRow&#10;&#9;&#9;Private cnn As ', $p, 'Connection&#10;&#9;&#9;Private cnnString As String = ConfigurationSettings.AppSettings(&quot;ConnectionString&quot;)&#10;')"/>
		<xsl:for-each select="$cols">
			<xsl:value-of select="concat('&#9;&#9;Private x', @column_name, ' As ')"/><xsl:call-template name="type"/>
			<xsl:text> = </xsl:text><xsl:call-template name="default"/><xsl:text>&#10;</xsl:text>
		</xsl:for-each>
		<xsl:for-each select="$cols">
			<xsl:value-of select="concat('&#10;&#9;&#9;Public Property ', @column_name, '() As ')"/><xsl:call-template name="type"/>
			<xsl:value-of select="concat('&#10;&#9;&#9;&#9;Get&#10;&#9;&#9;&#9;&#9;Return x', @column_name, '&#10;&#9;&#9;&#9;End Get&#10;&#9;&#9;&#9;Set(ByVal value As ')"/><xsl:call-template name="type"/>
			<xsl:value-of select="concat(')&#10;&#9;&#9;&#9;&#9;x', @column_name, ' = value&#10;&#9;&#9;&#9;End Set&#10;&#9;&#9;End Property&#10;')"/>
		</xsl:for-each>
		<xsl:value-of select="concat('&#10;&#9;&#9;Public ReadOnly Property ', $cls, 'Row() As DataRow&#10;&#9;&#9;&#9;Get&#10;&#9;&#9;&#9;&#9;Return x', $cls, 'Row&#10;&#9;&#9;&#9;End Get&#10;&#9;&#9;End Property&#10;')"/>
		<xsl:value-of select="concat('&#10;&#9;&#9;Private Sub OpenConnection()&#10;&#9;&#9;&#9;cnn = New ', $p, 'Connection(cnnString)&#10;&#9;&#9;&#9;cnn.Open()&#10;&#9;&#9;End Sub&#10;')"/>
		<xsl:text>
		Private Sub CloseConnection()
			cnn.Close()
		End Sub

		Public Property ConnectionString() As String
			Get
				Return cnnString
			End Get
			Set(ByVal value As String)
				cnnString = value
			End Set
		End Property
</xsl:text>
		<xsl:call-template name="method">
			<xsl:with-param name="m">Add</xsl:with-param>
			<xsl:with-param name="op">INSERT</xsl:with-param>
			<xsl:with-param name="params" select="$cols"/>
		</xsl:call-template>
		<xsl:call-template name="method">
			<xsl:with-param name="m">Edit</xsl:with-param>
			<xsl:with-param name="op">UPDATE</xsl:with-param>
			<xsl:with-param name="params" select="$cols"/>
		</xsl:call-template>
		<xsl:call-template name="method">
			<xsl:with-param name="m">Delete</xsl:with-param>
			<xsl:with-param name="op">DELETE</xsl:with-param>
			<xsl:with-param name="params" select="$keys"/>
		</xsl:call-template>
		<xsl:call-template name="method">
			<xsl:with-param name="m">Read</xsl:with-param>
			<xsl:with-param name="op">SELECT</xsl:with-param>
			<xsl:with-param name="params" select="$keys"/>
		</xsl:call-template>
		<xsl:text>	End Class&#10;End Namespace&#10;</xsl:text>
	</xsl:template>

	<xsl:template name="method">
		<xsl:param name="m"/>
		<xsl:param name="op"/>
		<xsl:param name="params"/>
		<xsl:value-of select="concat('&#10;&#9;&#9;', &quot;'&quot;, ' Runs ', $name, '_', $op, '.&#10;&#9;&#9;Public Function ', $m, '() As Boolean&#10;&#9;&#9;&#9;OpenConnection()&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;&#9;Dim cmd As New ', $p, 'Command(&quot;')"/>
		<xsl:call-template name="call">
			<xsl:with-param name="proc" select="concat($name, '_', $op)"/>
			<xsl:with-param name="n" select="count($params)"/>
		</xsl:call-template>
		<xsl:value-of select="concat('&quot;, cnn)&#10;&#9;&#9;&#9;cmd.CommandType = CommandType.StoredProcedure&#10;&#9;&#9;&#9;Dim param As ', $p, 'Parameter&#10;')"/>
		<xsl:for-each select="$params">
			<xsl:value-of select="concat('&#9;&#9;&#9;param = New ', $p, 'Parameter(&quot;@', @column_name, '&quot;, ')"/>
			<xsl:call-template name="dbtype"/>
			<xsl:if test="contains(@data_type, 'char') or contains(@data_type, 'binary')">, <xsl:value-of select="@character_maximum_length"/></xsl:if>
			<xsl:text>)&#10;</xsl:text>
			<xsl:choose>
				<xsl:when test="$op = 'INSERT' and @is_identity = 'YES'">&#9;&#9;&#9;param.Direction = ParameterDirection.Output&#10;</xsl:when>
				<xsl:otherwise>
					<xsl:text>&#9;&#9;&#9;</xsl:text>
					<xsl:call-template name="marker"><xsl:with-param name="null">param.Value = DBNull.Value</xsl:with-param><xsl:with-param name="vb" select="true()"/></xsl:call-template>
					<xsl:value-of select="concat('param.Value = x', @column_name, '&#10;')"/>
				</xsl:otherwise>
			</xsl:choose>
			<xsl:text>&#9;&#9;&#9;cmd.Parameters.Add(param)&#10;</xsl:text>
		</xsl:for-each>
		<xsl:choose>
			<xsl:when test="$op = 'SELECT'">
				<xsl:value-of select="concat('&#9;&#9;&#9;Dim da As New ', $p, 'DataAdapter()&#10;&#9;&#9;&#9;da.SelectCommand = cmd&#10;&#9;&#9;&#9;Dim dt As New DataTable(&quot;', $name, '&quot;)&#10;&#9;&#9;&#9;da.Fill(dt)&#10;&#9;&#9;&#9;CloseConnection()&#10;')"/>
				<xsl:value-of select="concat('&#9;&#9;&#9;If dt.Rows.Count > 0 Then&#10;&#9;&#9;&#9;&#9;Dim dr As DataRow = dt.Rows(0)&#10;&#9;&#9;&#9;&#9;x', $cls, 'Row = dr&#10;')"/>
				<xsl:for-each select="$cols">
					<xsl:text>&#9;&#9;&#9;&#9;</xsl:text>
					<xsl:if test="@is_nullable = 'YES'"><xsl:value-of select="concat('If dr(&quot;', @column_name, '&quot;) Is DBNull.Value Then x', @column_name, ' = ')"/><xsl:call-template name="default"/> Else </xsl:if>
					<xsl:value-of select="concat('x', @column_name, ' = CType(dr(&quot;', @column_name, '&quot;), ')"/>
					<xsl:call-template name="type"/>
					<xsl:text>)&#10;</xsl:text>
				</xsl:for-each>
				<xsl:text>				Return True&#10;			End If&#10;			Return False&#10;		End Function&#10;</xsl:text>
			</xsl:when>
			<xsl:otherwise>
				<xsl:text>			Dim result As Integer = cmd.ExecuteNonQuery()&#10;			CloseConnection()&#10;</xsl:text>
				<xsl:for-each select="$params[$op = 'INSERT' and @is_identity = 'YES']">
					<xsl:value-of select="concat('&#9;&#9;&#9;x', @column_name, ' = CType(cmd.Parameters(&quot;@', @column_name, '&quot;).Value, ')"/>
					<xsl:call-template name="type"/>
					<xsl:text>)&#10;</xsl:text>
				</xsl:for-each>
				<xsl:text>			Return result > 0&#10;		End Function&#10;</xsl:text>
			</xsl:otherwise>
		</xsl:choose>
	</xsl:template>
</xsl:stylesheet>
