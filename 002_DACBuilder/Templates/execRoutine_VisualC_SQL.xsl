<?xml version="1.0" encoding="utf-8"?>
<!-- C++/CLI class that calls the loaded routine with its parameters; OUTPUT parameters come back
     through tracking reference arguments. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="execRoutine_CSharp_SQL.xsl"/>
	<xsl:import href="DataAccessContainer_VisualC_SQL.xsl"/>
	<xsl:param name="namespace">Framework.Common</xsl:param>
	<xsl:variable name="ns" select="$namespace"/>
	<xsl:variable name="types">|Int32=int|Int64=long long|Int16=short|Byte=unsigned char|Boolean=bool|Decimal=Decimal|Double=double|Single=float|DateTime=DateTime|String=String^|Guid=Guid|Bytes=array&lt;unsigned char&gt;^|</xsl:variable>
	<xsl:template match="/">
		<xsl:text>using namespace System;&#10;using namespace System::Data;&#10;using namespace System::Data::SqlClient;&#10;&#10;</xsl:text>
		<xsl:call-template name="nsopen"/>
		<xsl:value-of select="concat('&#9;/// &lt;summary&gt;&#10;&#9;/// Calls ', $r/@name, '.&#10;&#9;/// &lt;/summary&gt;&#10;&#9;public ref class Exec', $r/@name, '&#10;&#9;{&#10;&#9;public:&#10;&#9;&#9;static DataTable^ Execute(String^ connectionString')"/>
		<xsl:for-each select="$args">
			<xsl:text>, </xsl:text>
			<xsl:call-template name="type"/>
			<xsl:if test="@parameter_mode != 'IN'">%</xsl:if>
			<xsl:value-of select="concat(' ', substring-after(@parameter_name, '@'))"/>
		</xsl:for-each>
		<xsl:text>)&#10;&#9;&#9;{&#10;&#9;&#9;&#9;SqlCommand^ cmd = gcnew SqlCommand("</xsl:text>
		<xsl:choose>
			<xsl:when test="$r/@routine_type = 'FUNCTION'">
				<xsl:value-of select="concat('SELECT [dbo].[', $r/@name, '](')"/>
				<xsl:for-each select="$args">
					<xsl:if test="position() > 1">, </xsl:if>
					<xsl:value-of select="@parameter_name"/>
				</xsl:for-each>
				<xsl:text>)", gcnew SqlConnection(connectionString));&#10;</xsl:text>
			</xsl:when>
			<xsl:otherwise>
				<xsl:value-of select="concat($r/@name, '&quot;, gcnew SqlConnection(connectionString));&#10;&#9;&#9;&#9;cmd->CommandType = CommandType::StoredProcedure;&#10;')"/>
			</xsl:otherwise>
		</xsl:choose>
		<xsl:text>			SqlParameter^ param;&#10;</xsl:text>
		<xsl:for-each select="$args">
			<xsl:value-of select="concat('&#9;&#9;&#9;param = gcnew SqlParameter(&quot;', @parameter_name, '&quot;, ')"/>
			<xsl:call-template name="dbtype"><xsl:with-param name="sep">::</xsl:with-param></xsl:call-template>
			<xsl:if test="contains(@data_type, 'char') or contains(@data_type, 'binary')">, <xsl:value-of select="@character_maximum_length"/></xsl:if>
			<xsl:value-of select="concat(');&#10;&#9;&#9;&#9;param->Value = ', substring-after(@parameter_name, '@'), ';&#10;')"/>
			<xsl:if test="@parameter_mode != 'IN'">&#9;&#9;&#9;param->Direction = ParameterDirection::InputOutput;&#10;</xsl:if>
			<xsl:text>&#9;&#9;&#9;cmd->Parameters->Add(param);&#10;</xsl:text>
		</xsl:for-each>
		<xsl:value-of select="concat('&#9;&#9;&#9;DataTable^ dt = gcnew DataTable(&quot;', $r/@name, '&quot;);&#10;&#9;&#9;&#9;(gcnew SqlDataAdapter(cmd))->Fill(dt);&#10;')"/>
		<xsl:for-each select="$args[@parameter_mode != 'IN']">
			<xsl:value-of select="concat('&#9;&#9;&#9;', substring-after(@parameter_name, '@'), ' = safe_cast&lt;')"/>
			<xsl:call-template name="type"/>
			<xsl:value-of select="concat('&gt;(cmd->Parameters[&quot;', @parameter_name, '&quot;]->Value);&#10;')"/>
		</xsl:for-each>
		<xsl:text>			return dt;&#10;		}&#10;	};&#10;</xsl:text>
		<xsl:call-template name="nsclose"/>
	</xsl:template>
</xsl:stylesheet>
