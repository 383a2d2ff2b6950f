<?xml version="1.0" encoding="utf-8"?>
<!-- Simple DAC through ADO for VB 6.0 (a class module) and VBScript (a Class), set by $vb6 in the
     importing file: a Variant per column and Add, Edit, Delete and Read through the table's
     procedures X_INSERT, X_UPDATE, X_DELETE and X_SELECT. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:variable name="vb6" select="true()"/>
	<xsl:variable name="nl" select="'&#10;'"/>
	<xsl:template match="/">
		<xsl:for-each select="//table">
			<xsl:variable name="class" select="concat('DAC', @name)"/>
			<xsl:variable name="keys" select="column[@is_primary_key = 'YES']"/>
			<xsl:choose>
				<xsl:when test="$vb6">
					<xsl:value-of select="concat('VERSION 1.0 CLASS', $nl, 'BEGIN', $nl, '  MultiUse = -1', $nl, 'END', $nl, 'Attribute VB_Name = &quot;', $class, '&quot;', $nl, 'Option Explicit', $nl)"/>
				</xsl:when>
				<xsl:otherwise><xsl:value-of select="concat('Class ', $class, $nl)"/></xsl:otherwise>
			</xsl:choose>
			<xsl:value-of select="concat(&quot;' Data access for the table '&quot;, @name, &quot;' through its procedures (ADO)&quot;, $nl, 'Public ConnectionString', $nl)"/>
			<xsl:for-each select="column">
				<xsl:value-of select="concat('Public ', @column_name, $nl)"/>
			</xsl:for-each>
			<xsl:value-of select="concat($nl, 'Private Function NewCommand(procedure)', $nl,
				'&#9;Dim cmd', $nl,
				'&#9;Set cmd = CreateObject(&quot;ADODB.Command&quot;)', $nl,
				'&#9;cmd.ActiveConnection = ConnectionString', $nl,
				'&#9;cmd.CommandType = 4', $nl,
				'&#9;cmd.CommandText = procedure', $nl,
				'&#9;Set NewCommand = cmd', $nl, 'End Function', $nl)"/>
			<xsl:call-template name="function"><xsl:with-param name="name">Add()</xsl:with-param></xsl:call-template>
			<xsl:call-template name="call">
				<xsl:with-param name="op">INSERT</xsl:with-param>
				<xsl:with-param name="parameters" select="column"/>
			</xsl:call-template>
			<xsl:for-each select="column[@is_identity = 'YES']">
				<xsl:value-of select="concat('&#9;', @column_name, ' = cmd.Parameters(&quot;@', @column_name, '&quot;).Value', $nl)"/>
			</xsl:for-each>
			<xsl:value-of select="concat('&#9;Add = affected > 0', $nl, 'End Function', $nl)"/>
			<xsl:call-template name="function"><xsl:with-param name="name">Edit()</xsl:with-param></xsl:call-template>
			<xsl:call-template name="call">
				<xsl:with-param name="op">UPDATE</xsl:with-param>
				<xsl:with-param name="parameters" select="column"/>
			</xsl:call-template>
			<xsl:value-of select="concat('&#9;Edit = affected > 0', $nl, 'End Function', $nl)"/>
			<xsl:call-template name="function"><xsl:with-param name="name">Delete()</xsl:with-param></xsl:call-template>
			<xsl:call-template name="call">
				<xsl:with-param name="op">DELETE</xsl:with-param>
				<xsl:with-param name="parameters" select="$keys"/>
			</xsl:call-template>
			<xsl:value-of select="concat('&#9;Delete = affected > 0', $nl, 'End Function', $nl)"/>
			<xsl:call-template name="function"><xsl:with-param name="name">Read()</xsl:with-param></xsl:call-template>
			<xsl:call-template name="call">
				<xsl:with-param name="op">SELECT</xsl:with-param>
				<xsl:with-param name="parameters" select="$keys"/>
			</xsl:call-template>
			<xsl:value-of select="concat('&#9;Read = Not rs.EOF', $nl, '&#9;If Not rs.EOF Then', $nl)"/>
			<xsl:for-each select="column">
				<xsl:value-of select="concat('&#9;&#9;', @column_name, ' = rs.Fields(&quot;', @column_name, '&quot;).Value', $nl)"/>
			</xsl:for-each>
			<xsl:value-of select="concat('&#9;End If', $nl, '&#9;rs.Close', $nl, 'End Function', $nl)"/>
			<xsl:if test="not($vb6)"><xsl:value-of select="concat('End Class', $nl)"/></xsl:if>
		</xsl:for-each>
	</xsl:template>
	<xsl:template name="function">
		<xsl:param name="name"/>
		<xsl:value-of select="concat($nl, 'Public Function ', $name, $nl, '&#9;Dim cmd, rs, affected', $nl)"/>
	</xsl:template>
	<!-- the command of procedure X_op with a parameter per column given (identity columns are
	     output parameters of X_INSERT); X_SELECT's recordset goes to rs -->
	<xsl:template name="call">
		<xsl:param name="op"/>
		<xsl:param name="parameters"/>
		<xsl:value-of select="concat('&#9;Set cmd = NewCommand(&quot;', @name, '_', $op, '&quot;)', $nl)"/>
		<xsl:for-each select="$parameters">
			<xsl:value-of select="concat('&#9;cmd.Parameters.Append cmd.CreateParameter(&quot;@', @column_name, '&quot;, ')"/>
			<xsl:variable name="type" select="@data_type"/>
			<xsl:choose>
				<xsl:when test="$type = 'int'">3</xsl:when>
				<xsl:when test="$type = 'bigint'">20</xsl:when>
				<xsl:when test="$type = 'smallint'">2</xsl:when>
				<xsl:when test="$type = 'tinyint'">17</xsl:when>
				<xsl:when test="$type = 'bit'">11</xsl:when>
				<xsl:when test="$type = 'money' or $type = 'smallmoney'">6</xsl:when>
				<xsl:when test="$type = 'real'">4</xsl:when>
				<xsl:when test="$type = 'float' or $type = 'decimal' or $type = 'numeric'">5</xsl:when>
				<xsl:when test="contains($type, 'date')">135</xsl:when>
				<xsl:when test="$type = 'uniqueidentifier'">72</xsl:when>
				<xsl:when test="contains($type, 'binary') or $type = 'image'">204</xsl:when>
				<xsl:when test="$type = 'char' or $type = 'varchar' or $type = 'text'">200</xsl:when>
				<xsl:otherwise>202</xsl:otherwise>
			</xsl:choose>
			<xsl:choose>
				<xsl:when test="$op = 'INSERT' and @is_identity = 'YES'">, 2)</xsl:when>
				<xsl:otherwise>
					<xsl:text>, 1, </xsl:text>
					<xsl:if test="@character_maximum_length > 0"><xsl:value-of select="@character_maximum_length"/></xsl:if>
					<xsl:value-of select="concat(', ', @column_name, ')')"/>
				</xsl:otherwise>
			</xsl:choose>
			<xsl:value-of select="$nl"/>
		</xsl:for-each>
		<xsl:choose>
			<xsl:when test="$op = 'SELECT'"><xsl:value-of select="concat('&#9;Set rs = cmd.Execute', $nl)"/></xsl:when>
			<xsl:otherwise><xsl:value-of select="concat('&#9;cmd.Execute affected, , 128', $nl)"/></xsl:otherwise>
		</xsl:choose>
	</xsl:template>
</xsl:stylesheet>
