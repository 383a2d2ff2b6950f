<?xml version="1.0" encoding="utf-8"?>
<!-- C# simple DAC of the table: fields, Add, Edit, Delete and Read through the procedures of
     sp_sql.xsl and sp_sql_select_by_pk.xsl, with the provider's classes ($p). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="types">|Int32=int|Int64=long|Int16=short|Byte=byte|Boolean=bool|Decimal=decimal|Double=double|Single=float|DateTime=DateTime|String=string|Guid=Guid|Bytes=byte[]|</xsl:variable>
	<xsl:variable name="defaults">|Int32=-1|Int64=-1|Int16=-1|Byte=0|Boolean=false|Decimal=0|Double=0|Single=0|DateTime=DateTime.Now|String=string.Empty|Guid=Guid.Empty|Bytes=null|</xsl:variable>
	<xsl:variable name="lang">CSharp</xsl:variable>
	<xsl:template match="/">
		<xsl:value-of select="concat('using System;&#10;using System.Configuration;&#10;using System.Data;&#10;using ', $provns, ';&#10;&#10;namespace ', $ns, '&#10;{&#10;')"/>
		<xsl:value-of select="concat('&#9;///&lt;summary&gt;&#10;&#9;/// Data access class for the table ', $name, '.&#10;&#9;///&lt;/summary&gt;&#10;&#9;public class DAC', $cls, '&#10;&#9;{&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;DataRow x', $cls, 'Row;&#10;&#9;&#9;', $p, 'Connection cnn;&#10;&#9;&#9;string cnnString = ConfigurationSettings.AppSettings[&quot;ConnectionString&quot;];&#10;')"/>
		<xsl:for-each select="$cols">
			<xsl:text>&#9;&#9;</xsl:text><xsl:call-template name="type"/>
			<xsl:value-of select="concat(' x', @column_name, ' = ')"/><xsl:call-template name="default"/><xsl:text>;&#10;</xsl:text>
		</xsl:for-each>
		<xsl:for-each select="$cols">
			<xsl:text>&#10;&#9;&#9;public </xsl:text><xsl:call-template name="type"/>
			<xsl:value-of select="concat(' ', @column_name, '&#10;&#9;&#9;{&#10;&#9;&#9;&#9;get { return x', @column_name, '; }&#10;&#9;&#9;&#9;set { x', @column_name, ' = value; }&#10;&#9;&#9;}&#10;')"/>
		</xsl:for-each>
		<xsl:value-of select="concat('&#10;&#9;&#9;public DataRow ', $cls, 'Row&#10;&#9;&#9;{&#10;&#9;&#9;&#9;get { return x', $cls, 'Row; }&#10;&#9;&#9;}&#10;')"/>
		<xsl:value-of select="concat('&#10;&#9;&#9;void OpenConnection()&#10;&#9;&#9;{&#10;&#9;&#9;&#9;cnn = new ', $p, 'Connection(cnnString);&#10;&#9;&#9;&#9;cnn.Open();&#10;&#9;&#9;}&#10;')"/>
		<xsl:text>
		void CloseConnection()
		{
			cnn.Close();
		}

		public string ConnectionString
		{
			get { return cnnString; }
			set { cnnString = value; }
		}
</xsl:text>
		<xsl:call-template name="methods"/>
		<xsl:text>	}&#10;}&#10;</xsl:text>
	</xsl:template>

	<xsl:template name="methods">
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
	</xsl:template>

	<xsl:template name="decl">
		<xsl:param name="v"/>
		<xsl:param name="type"/>
		<xsl:value-of select="concat($type, ' ', $v)"/>
	</xsl:template>

	<xsl:template name="method">
		<xsl:param name="m"/>
		<xsl:param name="op"/>
		<xsl:param name="params"/>
		<xsl:value-of select="concat('&#10;&#9;&#9;///&lt;summary&gt;&#10;&#9;&#9;/// Runs ', $name, '_', $op, '.&#10;&#9;&#9;///&lt;/summary&gt;&#10;&#9;&#9;public ', substring('bool ', 1, 5 * number($lang != 'JScript')), substring('function ', 1, 9 * number($lang = 'JScript')), $m, '()', substring(' : boolean', 1, 10 * number($lang = 'JScript')), '&#10;&#9;&#9;{&#10;&#9;&#9;&#9;OpenConnection();&#10;&#9;&#9;&#9;')"/>
		<xsl:call-template name="decl"><xsl:with-param name="v">cmd</xsl:with-param><xsl:with-param name="type" select="concat($p, 'Command')"/></xsl:call-template>
		<xsl:value-of select="concat(' = new ', $p, 'Command(&quot;')"/>
		<xsl:call-template name="call">
			<xsl:with-param name="proc" select="concat($name, '_', $op)"/>
			<xsl:with-param name="n" select="count($params)"/>
		</xsl:call-template>
		<xsl:text>", cnn);&#10;&#9;&#9;&#9;cmd.CommandType = CommandType.StoredProcedure;&#10;&#9;&#9;&#9;</xsl:text>
		<xsl:call-template name="decl"><xsl:with-param name="v">param</xsl:with-param><xsl:with-param name="type" select="concat($p, 'Parameter')"/></xsl:call-template>
		<xsl:text>;&#10;</xsl:text>
		<xsl:for-each select="$params">
			<xsl:value-of select="concat('&#9;&#9;&#9;param = new ', $p, 'Parameter(&quot;@', @column_name, '&quot;, ')"/>
			<xsl:call-template name="dbtype"/>
			<xsl:if test="contains(@data_type, 'char') or contains(@data_type, 'binary')">, <xsl:value-of select="@character_maximum_length"/></xsl:if>
			<xsl:text>);&#10;</xsl:text>
			<xsl:choose>
				<xsl:when test="$op = 'INSERT' and @is_identity = 'YES'">&#9;&#9;&#9;param.Direction = ParameterDirection.Output;&#10;</xsl:when>
				<xsl:otherwise>
					<xsl:text>&#9;&#9;&#9;</xsl:text>
					<xsl:call-template name="marker"><xsl:with-param name="null">param.Value = DBNull.Value;</xsl:with-param></xsl:call-template>
					<xsl:value-of select="concat('param.Value = x', @column_name, ';&#10;')"/>
				</xsl:otherwise>
			</xsl:choose>
			<xsl:text>&#9;&#9;&#9;cmd.Parameters.Add(param);&#10;</xsl:text>
		</xsl:for-each>
		<xsl:choose>
			<xsl:when test="$op = 'SELECT'">
				<xsl:text>&#9;&#9;&#9;</xsl:text>
				<xsl:call-template name="decl"><xsl:with-param name="v">da</xsl:with-param><xsl:with-param name="type" select="concat($p, 'DataAdapter')"/></xsl:call-template>
				<xsl:value-of select="concat(' = new ', $p, 'DataAdapter();&#10;&#9;&#9;&#9;da.SelectCommand = cmd;&#10;&#9;&#9;&#9;')"/>
				<xsl:call-template name="decl"><xsl:with-param name="v">dt</xsl:with-param><xsl:with-param name="type">DataTable</xsl:with-param></xsl:call-template>
				<xsl:value-of select="concat(' = new DataTable(&quot;', $name, '&quot;);&#10;&#9;&#9;&#9;da.Fill(dt);&#10;&#9;&#9;&#9;CloseConnection();&#10;&#9;&#9;&#9;if (dt.Rows.Count > 0)&#10;&#9;&#9;&#9;{&#10;&#9;&#9;&#9;&#9;')"/>
				<xsl:call-template name="decl"><xsl:with-param name="v">dr</xsl:with-param><xsl:with-param name="type">DataRow</xsl:with-param></xsl:call-template>
				<xsl:value-of select="concat(' = dt.Rows[0];&#10;&#9;&#9;&#9;&#9;x', $cls, 'Row = dr;&#10;')"/>
				<xsl:for-each select="$cols">
					<xsl:value-of select="concat('&#9;&#9;&#9;&#9;x', @column_name, ' = ')"/>
					<xsl:call-template name="read"><xsl:with-param name="v" select="concat('dr[&quot;', @column_name, '&quot;]')"/></xsl:call-template>
					<xsl:text>;&#10;</xsl:text>
				</xsl:for-each>
				<xsl:text>				return true;&#10;			}&#10;			return false;&#10;		}&#10;</xsl:text>
			</xsl:when>
			<xsl:otherwise>
				<xsl:text>&#9;&#9;&#9;</xsl:text>
				<xsl:call-template name="decl"><xsl:with-param name="v">result</xsl:with-param><xsl:with-param name="type">int</xsl:with-param></xsl:call-template>
				<xsl:text> = cmd.ExecuteNonQuery();&#10;			CloseConnection();&#10;</xsl:text>
				<xsl:for-each select="$params[$op = 'INSERT' and @is_identity = 'YES']">
					<xsl:value-of select="concat('&#9;&#9;&#9;x', @column_name, ' = ')"/>
					<xsl:call-template name="read"><xsl:with-param name="v" select="concat('cmd.Parameters[&quot;@', @column_name, '&quot;].Value')"/></xsl:call-template>
					<xsl:text>;&#10;</xsl:text>
				</xsl:for-each>
				<xsl:text>			return (result > 0);&#10;		}&#10;</xsl:text>
			</xsl:otherwise>
		</xsl:choose>
	</xsl:template>

	<!-- a value of the column's type from an object -->
	<xsl:template name="read">
		<xsl:param name="v"/>
		<xsl:variable name="k"><xsl:call-template name="kind"/></xsl:variable>
		<xsl:call-template name="nullread"><xsl:with-param name="v" select="$v"/></xsl:call-template>
		<xsl:choose>
			<xsl:when test="($k = 'Guid' or $k = 'Bytes') and $lang = 'JScript'"><xsl:call-template name="type"/>(<xsl:value-of select="$v"/>)</xsl:when>
			<xsl:when test="$k = 'Guid' or $k = 'Bytes'">(<xsl:call-template name="type"/>)<xsl:value-of select="$v"/></xsl:when>
			<xsl:otherwise><xsl:value-of select="concat('Convert.To', $k, '(', $v, ')')"/></xsl:otherwise>
		</xsl:choose>
	</xsl:template>
</xsl:stylesheet>
