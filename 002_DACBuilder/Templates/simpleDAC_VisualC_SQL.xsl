<?xml version="1.0" encoding="utf-8"?>
<!-- C++/CLI simple DAC of the table (see simpleDAC_CSharp_SQL.xsl). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="DataAccessContainer_VisualC_SQL.xsl"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="types">|Int32=int|Int64=long long|Int16=short|Byte=unsigned char|Boolean=bool|Decimal=Decimal|Double=double|Single=float|DateTime=DateTime|String=String^|Guid=Guid|Bytes=array&lt;unsigned char&gt;^|</xsl:variable>
	<xsl:variable name="defaults">|Int32=-1|Int64=-1|Int16=-1|Byte=0|Boolean=false|Decimal=Decimal::Zero|Double=0|Single=0|DateTime=DateTime::Now|String=String::Empty|Guid=Guid::Empty|Bytes=nullptr|</xsl:variable>
	<xsl:template match="/">
		<xsl:value-of select="concat('using namespace System;&#10;using namespace System::Configuration;&#10;using namespace System::Data;&#10;using namespace ', $cppprov, ';&#10;&#10;')"/>
		<xsl:call-template name="nsopen"/>
		<xsl:value-of select="concat('&#9;///&lt;summary&gt;&#10;&#9;/// Data access class for the table ', $name, '.&#10;&#9;///&lt;/summary&gt;&#10;&#9;public ref class DAC', $cls, '&#10;&#9;{&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;DataRow^ x', $cls, 'Row;&#10;&#9;&#9;', $p, 'Connection^ cnn;&#10;&#9;&#9;String^ cnnString;&#10;')"/>
		<xsl:for-each select="$cols">
			<xsl:text>&#9;&#9;</xsl:text><xsl:call-template name="type"/>
			<xsl:value-of select="concat(' x', @column_name, ';&#10;')"/>
		</xsl:for-each>
		<xsl:value-of select="concat('&#10;&#9;public:&#10;&#9;&#9;DAC', $cls, '()&#10;&#9;&#9;{&#10;&#9;&#9;&#9;cnnString = ConfigurationSettings::AppSettings[&quot;ConnectionString&quot;];&#10;')"/>
		<xsl:for-each select="$cols">
			<xsl:value-of select="concat('&#9;&#9;&#9;x', @column_name, ' = ')"/><xsl:call-template name="default"/><xsl:text>;&#10;</xsl:text>
		</xsl:for-each>
		<xsl:text>&#9;&#9;}&#10;</xsl:text>
		<xsl:for-each select="$cols">
			<xsl:text>&#10;&#9;&#9;property </xsl:text><xsl:call-template name="type"/>
			<xsl:value-of select="concat(' ', @column_name, '&#10;&#9;&#9;{&#10;&#9;&#9;&#9;')"/><xsl:call-template name="type"/>
			<xsl:value-of select="concat(' get() { return x', @column_name, '; }&#10;&#9;&#9;&#9;void set(')"/><xsl:call-template name="type"/>
			<xsl:value-of select="concat(' value) { x', @column_name, ' = value; }&#10;&#9;&#9;}&#10;')"/>
		</xsl:for-each>
		<xsl:value-of select="concat('&#10;&#9;&#9;property DataRow^ ', $cls, 'Row&#10;&#9;&#9;{&#10;&#9;&#9;&#9;DataRow^ get() { return x', $cls, 'Row; }&#10;&#9;&#9;}&#10;')"/>
		<xsl:text>
		property String^ ConnectionString
		{
			String^ get() { return cnnString; }
			void set(String^ value) { cnnString = value; }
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
		<xsl:value-of select="concat('&#10;&#9;private:&#10;&#9;&#9;void OpenConnection()&#10;&#9;&#9;{&#10;&#9;&#9;&#9;cnn = gcnew ', $p, 'Connection(cnnString);&#10;&#9;&#9;&#9;cnn->Open();&#10;&#9;&#9;}&#10;')"/>
		<xsl:text>
		void CloseConnection()
		{
			cnn->Close();
		}
	};
</xsl:text>
		<xsl:call-template name="nsclose"/>
	</xsl:template>

	<xsl:template name="method">
		<xsl:param name="m"/>
		<xsl:param name="op"/>
		<xsl:param name="params"/>
		<xsl:value-of select="concat('&#10;&#9;&#9;///&lt;summary&gt;&#10;&#9;&#9;/// Runs ', $name, '_', $op, '.&#10;&#9;&#9;///&lt;/summary&gt;&#10;&#9;&#9;bool ', $m, '()&#10;&#9;&#9;{&#10;&#9;&#9;&#9;OpenConnection();&#10;&#9;&#9;&#9;', $p, 'Command^ cmd = gcnew ', $p, 'Command(&quot;')"/>
		<xsl:call-template name="call">
			<xsl:with-param name="proc" select="concat($name, '_', $op)"/>
			<xsl:with-param name="n" select="count($params)"/>
		</xsl:call-template>
		<xsl:value-of select="concat('&quot;, cnn);&#10;&#9;&#9;&#9;cmd->CommandType = CommandType::StoredProcedure;&#10;&#9;&#9;&#9;', $p, 'Parameter^ param;&#10;')"/>
		<xsl:for-each select="$params">
			<xsl:value-of select="concat('&#9;&#9;&#9;param = gcnew ', $p, 'Parameter(&quot;@', @column_name, '&quot;, ')"/>
			<xsl:call-template name="dbtype"><xsl:with-param name="sep">::</xsl:with-param></xsl:call-template>
			<xsl:if test="contains(@data_type, 'char') or contains(@data_type, 'binary')">, <xsl:value-of select="@character_maximum_length"/></xsl:if>
			<xsl:text>);&#10;</xsl:text>
			<xsl:choose>
				<xsl:when test="$op = 'INSERT' and @is_identity = 'YES'">&#9;&#9;&#9;param->Direction = ParameterDirection::Output;&#10;</xsl:when>
				<xsl:otherwise>
					<xsl:text>&#9;&#9;&#9;</xsl:text>
					<xsl:call-template name="marker"><xsl:with-param name="null">param->Value = DBNull::Value;</xsl:with-param></xsl:call-template>
					<xsl:value-of select="concat('param->Value = x', @column_name, ';&#10;')"/>
				</xsl:otherwise>
			</xsl:choose>
			<xsl:text>&#9;&#9;&#9;cmd->Parameters->Add(param);&#10;</xsl:text>
		</xsl:for-each>
		<xsl:choose>
			<xsl:when test="$op = 'SELECT'">
				<xsl:value-of select="concat('&#9;&#9;&#9;', $p, 'DataAdapter^ da = gcnew ', $p, 'DataAdapter();&#10;&#9;&#9;&#9;da->SelectCommand = cmd;&#10;&#9;&#9;&#9;DataTable^ dt = gcnew DataTable(&quot;', $name, '&quot;);&#10;&#9;&#9;&#9;da->Fill(dt);&#10;&#9;&#9;&#9;CloseConnection();&#10;')"/>
				<xsl:value-of select="concat('&#9;&#9;&#9;if (dt->Rows->Count > 0)&#10;&#9;&#9;&#9;{&#10;&#9;&#9;&#9;&#9;DataRow^ dr = dt->Rows[0];&#10;&#9;&#9;&#9;&#9;x', $cls, 'Row = dr;&#10;')"/>
				<xsl:for-each select="$cols">
					<xsl:value-of select="concat('&#9;&#9;&#9;&#9;x', @column_name, ' = ')"/>
					<xsl:call-template name="read"><xsl:with-param name="v" select="concat('dr[&quot;', @column_name, '&quot;]')"/></xsl:call-template>
					<xsl:text>;&#10;</xsl:text>
				</xsl:for-each>
				<xsl:text>				return true;&#10;			}&#10;			return false;&#10;		}&#10;</xsl:text>
			</xsl:when>
			<xsl:otherwise>
				<xsl:text>			int result = cmd->ExecuteNonQuery();&#10;			CloseConnection();&#10;</xsl:text>
				<xsl:for-each select="$params[$op = 'INSERT' and @is_identity = 'YES']">
					<xsl:value-of select="concat('&#9;&#9;&#9;x', @column_name, ' = ')"/>
					<xsl:call-template name="read"><xsl:with-param name="v" select="concat('cmd->Parameters[&quot;@', @column_name, '&quot;]->Value')"/></xsl:call-template>
					<xsl:text>;&#10;</xsl:text>
				</xsl:for-each>
				<xsl:text>			return (result > 0);&#10;		}&#10;</xsl:text>
			</xsl:otherwise>
		</xsl:choose>
	</xsl:template>

	<xsl:template name="read">
		<xsl:param name="v"/>
		<xsl:variable name="k"><xsl:call-template name="kind"/></xsl:variable>
		<xsl:call-template name="nullread"><xsl:with-param name="v" select="$v"/><xsl:with-param name="dbnull">DBNull::Value</xsl:with-param></xsl:call-template>
		<xsl:choose>
			<xsl:when test="$k = 'Guid' or $k = 'Bytes'">safe_cast&lt;<xsl:call-template name="type"/>&gt;(<xsl:value-of select="$v"/>)</xsl:when>
			<xsl:otherwise><xsl:value-of select="concat('Convert::To', $k, '(', $v, ')')"/></xsl:otherwise>
		</xsl:choose>
	</xsl:template>
</xsl:stylesheet>
