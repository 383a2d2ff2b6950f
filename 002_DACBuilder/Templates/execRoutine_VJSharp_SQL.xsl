<?xml version="1.0" encoding="utf-8"?>
<!-- J# class that calls the loaded routine with its parameters; the values of OUTPUT parameters
     come back in the result table's ExtendedProperties under their names. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="execRoutine_CSharp_SQL.xsl"/>
	<xsl:param name="namespace">Framework.Common</xsl:param>
	<xsl:variable name="types">|Int32=int|Int64=long|Int16=short|Byte=ubyte|Boolean=boolean|Decimal=System.Decimal|Double=double|Single=float|DateTime=System.DateTime|String=String|Guid=System.Guid|Bytes=ubyte[]|</xsl:variable>
	<xsl:template match="/">
		<xsl:value-of select="concat('package ', $namespace, ';&#10;&#10;import System.*;&#10;import System.Data.*;&#10;import System.Data.SqlClient.*;&#10;&#10;')"/>
		<xsl:value-of select="concat('/**&#10; * Calls ', $r/@name, '.&#10; */&#10;public class Exec', $r/@name, '&#10;{&#10;&#9;public static DataTable Execute(String connectionString')"/>
		<xsl:for-each select="$args">
			<xsl:text>, </xsl:text>
			<xsl:call-template name="type"/>
			<xsl:value-of select="concat(' ', substring-after(@parameter_name, '@'))"/>
		</xsl:for-each>
		<xsl:text>)&#10;&#9;{&#10;&#9;&#9;SqlCommand cmd = new SqlCommand("</xsl:text>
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
				<xsl:value-of select="concat($r/@name, '&quot;, new SqlConnection(connectionString));&#10;&#9;&#9;cmd.set_CommandType(CommandType.StoredProcedure);&#10;')"/>
			</xsl:otherwise>
		</xsl:choose>
		<xsl:text>		SqlParameter param;&#10;</xsl:text>
		<xsl:for-each select="$args">
			<xsl:value-of select="concat('&#9;&#9;param = new SqlParameter(&quot;', @parameter_name, '&quot;, ')"/>
			<xsl:call-template name="dbtype"/>
			<xsl:if test="contains(@data_type, 'char') or contains(@data_type, 'binary')">, <xsl:value-of select="@character_maximum_length"/></xsl:if>
			<xsl:value-of select="concat(');&#10;&#9;&#9;param.set_Value((Object)', substring-after(@parameter_name, '@'), ');&#10;')"/>
			<xsl:if test="@parameter_mode != 'IN'">&#9;&#9;param.set_Direction(ParameterDirection.InputOutput);&#10;</xsl:if>
			<xsl:text>&#9;&#9;cmd.get_Parameters().Add(param);&#10;</xsl:text>
		</xsl:for-each>
		<xsl:value-of select="concat('&#9;&#9;DataTable dt = new DataTable(&quot;', $r/@name, '&quot;);&#10;&#9;&#9;new SqlDataAdapter(cmd).Fill(dt);&#10;')"/>
		<xsl:for-each select="$args[@parameter_mode != 'IN']">
			<xsl:value-of select="concat('&#9;&#9;dt.get_ExtendedProperties().set_Item(&quot;', @parameter_name, '&quot;, cmd.get_Parameters().get_Item(&quot;', @parameter_name, '&quot;).get_Value());&#10;')"/>
		</xsl:for-each>
		<xsl:text>		return dt;&#10;	}&#10;}&#10;</xsl:text>
	</xsl:template>
</xsl:stylesheet>
