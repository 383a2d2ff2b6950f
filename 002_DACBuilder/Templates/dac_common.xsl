<?xml version="1.0" encoding="utf-8"?>
<!-- Shared by the SQL procedure and .NET DAC templates: the table, its columns and type names.
     A language file sets $types and $defaults ('|Kind=text|' lists over the kinds of "kind"),
     a provider file sets $p (Sql, OleDb or Odbc). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="p">Sql</xsl:variable>
	<xsl:variable name="types"/>
	<xsl:variable name="defaults"/>
	<xsl:variable name="t" select="//table[1]"/>
	<xsl:variable name="name" select="$t/@name"/>
	<xsl:variable name="cls" select="translate(concat($t/@friendly_name, substring($name, 1, number(not(string($t/@friendly_name))) * 1000)), ' .-', '___')"/>
	<xsl:variable name="ns" select="concat($namespace, substring($t/@namespace, 1, number(not(string($namespace))) * 1000))"/>
	<xsl:variable name="base" select="concat($t/@base, substring('DataContainer', 1, number(not(string($t/@base))) * 1000))"/>
	<xsl:variable name="log" select="contains($base, 'Log') or contains($base, 'Code') or contains($base, 'Historic')"/>
	<xsl:variable name="code" select="contains($base, 'Code') or contains($base, 'Historic')"/>
	<xsl:variable name="hist" select="contains($base, 'Historic')"/>
	<xsl:variable name="skip">|<xsl:if test="$log">insusr|updusr|insdt|upddt|</xsl:if><xsl:if test="$code">code|</xsl:if><xsl:if test="$hist">dtini|dtfin|</xsl:if></xsl:variable>
	<xsl:variable name="cols" select="$t/column"/>
	<!-- the columns the base class does not map -->
	<xsl:variable name="own" select="$cols[not(contains($skip, concat('|', translate(@column_name, 'ABCDEFGHIJKLMNOPQRSTUVWXYZ', 'abcdefghijklmnopqrstuvwxyz'), '|')))]"/>
	<xsl:variable name="keys" select="$cols[@is_primary_key = 'YES'] | $cols[not($cols/@is_primary_key = 'YES') and position() = 1]"/>
	<xsl:variable name="pk" select="$keys[1]"/>

	<xsl:template name="lookup">
		<xsl:param name="map"/>
		<xsl:param name="key"/>
		<xsl:value-of select="substring-before(substring-after($map, concat('|', $key, '=')), '|')"/>
	</xsl:template>

	<!-- .NET kind of a column or parameter -->
	<xsl:template name="kind">
		<xsl:param name="d" select="@data_type"/>
		<xsl:choose>
			<xsl:when test="$d = 'int'">Int32</xsl:when>
			<xsl:when test="$d = 'bigint'">Int64</xsl:when>
			<xsl:when test="$d = 'smallint'">Int16</xsl:when>
			<xsl:when test="$d = 'tinyint'">Byte</xsl:when>
			<xsl:when test="$d = 'bit'">Boolean</xsl:when>
			<xsl:when test="$d = 'decimal' or $d = 'numeric' or contains($d, 'money')">Decimal</xsl:when>
			<xsl:when test="$d = 'float'">Double</xsl:when>
			<xsl:when test="$d = 'real'">Single</xsl:when>
			<xsl:when test="contains($d, 'date')">DateTime</xsl:when>
			<xsl:when test="$d = 'uniqueidentifier'">Guid</xsl:when>
			<xsl:when test="contains($d, 'binary') or $d = 'image' or $d = 'timestamp'">Bytes</xsl:when>
			<xsl:otherwise>String</xsl:otherwise>
		</xsl:choose>
	</xsl:template>

	<!-- the language's type name (from $types) or default value (from $defaults) -->
	<xsl:template name="type">
		<xsl:param name="map" select="$types"/>
		<xsl:call-template name="lookup">
			<xsl:with-param name="map" select="$map"/>
			<xsl:with-param name="key"><xsl:call-template name="kind"/></xsl:with-param>
		</xsl:call-template>
	</xsl:template>

	<xsl:template name="default">
		<xsl:call-template name="type">
			<xsl:with-param name="map" select="$defaults"/>
		</xsl:call-template>
	</xsl:template>

	<!-- as the model DAC (CustomFields/DACCustomFieldsProperty.cs) does: a nullable column reads
	     NULL ($v equal to $dbnull) as its default, and sends NULL ($null) for a -1 marker default -->
	<xsl:template name="nullread">
		<xsl:param name="v"/>
		<xsl:param name="dbnull">DBNull.Value</xsl:param>
		<xsl:if test="@is_nullable = 'YES'"><xsl:value-of select="concat($v, ' == ', $dbnull, ' ? ')"/><xsl:call-template name="default"/> : </xsl:if>
	</xsl:template>

	<xsl:template name="marker">
		<xsl:param name="null"/>
		<xsl:param name="vb" select="false()"/>
		<xsl:variable name="d"><xsl:call-template name="default"/></xsl:variable>
		<xsl:if test="@is_nullable = 'YES' and $d = '-1'">
			<xsl:choose>
				<xsl:when test="$vb"><xsl:value-of select="concat('If x', @column_name, ' = -1 Then ', $null, ' Else ')"/></xsl:when>
				<xsl:otherwise><xsl:value-of select="concat('if (x', @column_name, ' == -1) ', $null, ' else ')"/></xsl:otherwise>
			</xsl:choose>
		</xsl:if>
	</xsl:template>

	<!-- the Framework field type class -->
	<xsl:template name="fieldtype">
		<xsl:text>FieldType</xsl:text>
		<xsl:call-template name="lookup">
			<xsl:with-param name="map">|Int32=Integer|Int64=Long|Int16=Int16|Byte=Int8|Boolean=Bool|Decimal=Decimal|Double=Decimal|Single=Decimal|DateTime=DateTime|String=String|Guid=Guid|Bytes=Byte|</xsl:with-param>
			<xsl:with-param name="key"><xsl:call-template name="kind"/></xsl:with-param>
		</xsl:call-template>
	</xsl:template>

	<!-- the provider's type enum and member: SqlDbType.Int, OleDbType.Integer, OdbcType.Int -->
	<xsl:template name="dbtype">
		<xsl:param name="sep">.</xsl:param>
		<xsl:variable name="member">
			<xsl:call-template name="lookup">
				<xsl:with-param name="map">
					<xsl:choose>
						<xsl:when test="$p = 'OleDb'">|bigint=BigInt|binary=Binary|bit=Boolean|char=Char|datetime=DBTimeStamp|decimal=Decimal|numeric=Numeric|float=Double|image=LongVarBinary|int=Integer|money=Currency|nchar=WChar|ntext=LongVarWChar|nvarchar=VarWChar|real=Single|uniqueidentifier=Guid|smalldatetime=DBTimeStamp|smallint=SmallInt|smallmoney=Currency|text=LongVarChar|timestamp=Binary|tinyint=UnsignedTinyInt|varbinary=VarBinary|varchar=VarChar|date=DBDate|datetime2=DBTimeStamp|</xsl:when>
						<xsl:when test="$p = 'Odbc'">|bigint=BigInt|binary=Binary|bit=Bit|char=Char|datetime=DateTime|decimal=Decimal|numeric=Numeric|float=Double|image=Image|int=Int|money=Decimal|nchar=NChar|ntext=NText|nvarchar=NVarChar|real=Real|uniqueidentifier=UniqueIdentifier|smalldatetime=SmallDateTime|smallint=SmallInt|smallmoney=Decimal|text=Text|timestamp=Timestamp|tinyint=TinyInt|varbinary=VarBinary|varchar=VarChar|date=Date|datetime2=DateTime|</xsl:when>
						<xsl:otherwise>|bigint=BigInt|binary=Binary|bit=Bit|char=Char|datetime=DateTime|decimal=Decimal|numeric=Decimal|float=Float|image=Image|int=Int|money=Money|nchar=NChar|ntext=NText|nvarchar=NVarChar|real=Real|uniqueidentifier=UniqueIdentifier|smalldatetime=SmallDateTime|smallint=SmallInt|smallmoney=SmallMoney|text=Text|timestamp=Timestamp|tinyint=TinyInt|varbinary=VarBinary|varchar=VarChar|date=Date|datetime2=DateTime2|</xsl:otherwise>
					</xsl:choose>
				</xsl:with-param>
				<xsl:with-param name="key" select="@data_type"/>
			</xsl:call-template>
		</xsl:variable>
		<xsl:value-of select="concat($p, substring('Db', 1, 2 * number($p = 'Sql')), 'Type', $sep)"/>
		<xsl:value-of select="concat($member, substring('VarChar', 1, number(not(string($member))) * 7))"/>
	</xsl:template>

	<!-- the provider's namespace and the command text of a procedure call -->
	<xsl:variable name="provns" select="concat('System.Data.', $p, substring('Client', 1, number($p = 'Sql') * 6))"/>
	<xsl:template name="call">
		<xsl:param name="proc"/>
		<xsl:param name="n" select="0"/>
		<xsl:choose>
			<xsl:when test="$p = 'Odbc'">
				<xsl:value-of select="concat('{call ', $proc, '(')"/>
				<xsl:value-of select="substring('?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ', 1, $n * 3 - 2)"/>
				<xsl:text>)}</xsl:text>
			</xsl:when>
			<xsl:otherwise><xsl:value-of select="$proc"/></xsl:otherwise>
		</xsl:choose>
	</xsl:template>

	<!-- T-SQL type with its length, precision and scale -->
	<xsl:template name="sqltype">
		<xsl:param name="d" select="@data_type"/>
		<xsl:value-of select="$d"/>
		<xsl:choose>
			<xsl:when test="contains($d, 'char') or contains($d, 'binary')">
				<xsl:text>(</xsl:text>
				<xsl:choose>
					<xsl:when test="@character_maximum_length = '-1'">max</xsl:when>
					<xsl:otherwise><xsl:value-of select="@character_maximum_length"/></xsl:otherwise>
				</xsl:choose>
				<xsl:text>)</xsl:text>
			</xsl:when>
			<xsl:when test="$d = 'decimal' or $d = 'numeric'">
				<xsl:value-of select="concat('(', @numeric_precision, ', ', @numeric_scale, ')')"/>
			</xsl:when>
		</xsl:choose>
	</xsl:template>
</xsl:stylesheet>
