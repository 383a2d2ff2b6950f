<?xml version="1.0" encoding="utf-8"?>
<!-- J# simple DAC of the table (see simpleDAC_CSharp_SQL.xsl). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="types">|Int32=int|Int64=long|Int16=short|Byte=ubyte|Boolean=boolean|Decimal=System.Decimal|Double=double|Single=float|DateTime=System.DateTime|String=String|Guid=System.Guid|Bytes=ubyte[]|</xsl:variable>
	<xsl:variable name="defaults">|Int32=-1|Int64=-1|Int16=-1|Byte=0|Boolean=false|Decimal=System.Decimal.Zero|Double=0|Single=0|DateTime=System.DateTime.get_Now()|String=""|Guid=System.Guid.Empty|Bytes=null|</xsl:variable>
	<xsl:template match="/">
		<xsl:value-of select="concat('package ', $ns, ';&#10;&#10;import System.*;&#10;import System.Configuration.*;&#10;import System.Data.*;&#10;import ', $provns, '.*;&#10;&#10;')"/>
		<xsl:value-of select="concat('/**&#10; * Data access class for the table ', $name, '.&#10; */&#10;public class DAC', $cls, '&#10;{&#10;')"/>
		<xsl:value-of select="concat('&#9;DataRow x', $cls, 'Row;&#10;&#9;', $p, 'Connection cnn;&#10;&#9;String cnnString = ConfigurationSettings.get_AppSettings().get_Item(&quot;ConnectionString&quot;);&#10;')"/>
		<xsl:for-each select="$cols">
			<xsl:text>&#9;</xsl:text><xsl:call-template name="type"/>
			<xsl:value-of select="concat(' x', @column_name, ' = ')"/><xsl:call-template name="default"/><xsl:text>;&#10;</xsl:text>
		</xsl:for-each>
		<xsl:for-each select="$cols">
			<xsl:text>&#10;&#9;/** @property */&#10;&#9;public </xsl:text><xsl:call-template name="type"/>
			<xsl:value-of select="concat(' get_', @column_name, '()&#10;&#9;{&#10;&#9;&#9;return x', @column_name, ';&#10;&#9;}&#10;&#10;&#9;/** @property */&#10;&#9;public void set_', @column_name, '(')"/>
			<xsl:call-template name="type"/>
			<xsl:value-of select="concat(' value)&#10;&#9;{&#10;&#9;&#9;x', @column_name, ' = value;&#10;&#9;}&#10;')"/>
		</xsl:for-each>
		<xsl:value-of select="concat('&#10;&#9;/** @property */&#10;&#9;public DataRow get_', $cls, 'Row()&#10;&#9;{&#10;&#9;&#9;return x', $cls, 'Row;&#10;&#9;}&#10;')"/>
		<xsl:value-of select="concat('&#10;&#9;void OpenConnection()&#10;&#9;{&#10;&#9;&#9;cnn = new ', $p, 'Connection(cnnString);&#10;&#9;&#9;cnn.Open();&#10;&#9;}&#10;')"/>
		<xsl:text>
	void CloseConnection()
	{
		cnn.Close();
	}

	/** @property */
	public String get_ConnectionString()
	{
		return cnnString;
	}

	/** @property */
	public void set_ConnectionString(String value)
	{
		cnnString = value;
	}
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
		<xsl:text>}&#10;</xsl:text>
	</xsl:template>

	<xsl:template name="method">
		<xsl:param name="m"/>
		<xsl:param name="op"/>
		<xsl:param name="params"/>
		<xsl:value-of select="concat('&#10;&#9;/**&#10;&#9; * Runs ', $name, '_', $op, '.&#10;&#9; */&#10;&#9;public boolean ', $m, '()&#10;&#9;{&#10;&#9;&#9;OpenConnection();&#10;&#9;&#9;', $p, 'Command cmd = new ', $p, 'Command(&quot;')"/>
		<xsl:call-template name="call">
			<xsl:with-param name="proc" select="concat($name, '_', $op)"/>
			<xsl:with-param name="n" select="count($params)"/>
		</xsl:call-template>
		<xsl:value-of select="concat('&quot;, cnn);&#10;&#9;&#9;cmd.set_CommandType(CommandType.StoredProcedure);&#10;&#9;&#9;', $p, 'Parameter param;&#10;')"/>
		<xsl:for-each select="$params">
			<xsl:value-of select="concat('&#9;&#9;param = new ', $p, 'Parameter(&quot;@', @column_name, '&quot;, ')"/>
			<xsl:call-template name="dbtype"/>
			<xsl:if test="contains(@data_type, 'char') or contains(@data_type, 'binary')">, <xsl:value-of select="@character_maximum_length"/></xsl:if>
			<xsl:text>);&#10;</xsl:text>
			<xsl:choose>
				<xsl:when test="$op = 'INSERT' and @is_identity = 'YES'">&#9;&#9;param.set_Direction(ParameterDirection.Output);&#10;</xsl:when>
				<xsl:otherwise>
					<xsl:text>&#9;&#9;</xsl:text>
					<xsl:call-template name="marker"><xsl:with-param name="null">param.set_Value(DBNull.Value);</xsl:with-param></xsl:call-template>
					<xsl:value-of select="concat('param.set_Value((Object)x', @column_name, ');&#10;')"/>
				</xsl:otherwise>
			</xsl:choose>
			<xsl:text>&#9;&#9;cmd.get_Parameters().Add(param);&#10;</xsl:text>
		</xsl:for-each>
		<xsl:choose>
			<xsl:when test="$op = 'SELECT'">
				<xsl:value-of select="concat('&#9;&#9;', $p, 'DataAdapter da = new ', $p, 'DataAdapter();&#10;&#9;&#9;da.set_SelectCommand(cmd);&#10;&#9;&#9;DataTable dt = new DataTable(&quot;', $name, '&quot;);&#10;&#9;&#9;da.Fill(dt);&#10;&#9;&#9;CloseConnection();&#10;')"/>
				<xsl:value-of select="concat('&#9;&#9;if (dt.get_Rows().get_Count() > 0)&#10;&#9;&#9;{&#10;&#9;&#9;&#9;DataRow dr = dt.get_Rows().get_Item(0);&#10;&#9;&#9;&#9;x', $cls, 'Row = dr;&#10;')"/>
				<xsl:for-each select="$cols">
					<xsl:value-of select="concat('&#9;&#9;&#9;x', @column_name, ' = ')"/>
					<xsl:call-template name="read"><xsl:with-param name="v" select="concat('dr.get_Item(&quot;', @column_name, '&quot;)')"/></xsl:call-template>
					<xsl:text>;&#10;</xsl:text>
				</xsl:for-each>
				<xsl:text>			return true;&#10;		}&#10;		return false;&#10;	}&#10;</xsl:text>
			</xsl:when>
			<xsl:otherwise>
				<xsl:text>		int result = cmd.ExecuteNonQuery();&#10;		CloseConnection();&#10;</xsl:text>
				<xsl:for-each select="$params[$op = 'INSERT' and @is_identity = 'YES']">
					<xsl:value-of select="concat('&#9;&#9;x', @column_name, ' = ')"/>
					<xsl:call-template name="read"><xsl:with-param name="v" select="concat('cmd.get_Parameters().get_Item(&quot;@', @column_name, '&quot;).get_Value()')"/></xsl:call-template>
					<xsl:text>;&#10;</xsl:text>
				</xsl:for-each>
				<xsl:text>		return (result > 0);&#10;	}&#10;</xsl:text>
			</xsl:otherwise>
		</xsl:choose>
	</xsl:template>

	<xsl:template name="read">
		<xsl:param name="v"/>
		<xsl:variable name="k"><xsl:call-template name="kind"/></xsl:variable>
		<xsl:call-template name="nullread"><xsl:with-param name="v" select="$v"/></xsl:call-template>
		<xsl:choose>
			<xsl:when test="$k = 'Guid' or $k = 'Bytes'">(<xsl:call-template name="type"/>)<xsl:value-of select="$v"/></xsl:when>
			<xsl:otherwise><xsl:value-of select="concat('Convert.To', $k, '(', $v, ')')"/></xsl:otherwise>
		</xsl:choose>
	</xsl:template>
</xsl:stylesheet>
