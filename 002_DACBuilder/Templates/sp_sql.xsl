<?xml version="1.0" encoding="utf-8"?>
<!-- T-SQL procedures <table>_INSERT, _UPDATE and _DELETE with the parameters DataAccessComponent
     passes: @<column> per column the container maps, then @INSUSR (insert) or @UPDUSR (update)
     for Log based tables and @code (insert) for Code based ones. An identity column is an OUTPUT
     parameter of the insert. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:variable name="historic" select="false()"/>
	<xsl:variable name="tbl" select="concat('[dbo].[', $name, ']')"/>

	<xsl:template match="/">
		<xsl:variable name="data" select="$own[@is_identity != 'YES']"/>
		<xsl:call-template name="head"><xsl:with-param name="op">INSERT</xsl:with-param></xsl:call-template>
		<xsl:for-each select="$own">
			<xsl:call-template name="param"/>
			<xsl:if test="@is_identity = 'YES'"> OUTPUT</xsl:if>
		</xsl:for-each>
		<xsl:if test="$log">,&#10;&#9;@INSUSR int</xsl:if>
		<xsl:if test="$code">,&#10;&#9;@code int</xsl:if>
		<xsl:call-template name="as"/>
		<xsl:value-of select="concat('&#9;INSERT INTO ', $tbl, ' (')"/>
		<xsl:for-each select="$data">
			<xsl:if test="position() > 1">, </xsl:if>
			<xsl:value-of select="concat('[', @column_name, ']')"/>
		</xsl:for-each>
		<xsl:if test="$log">, [InsUsr], [InsDt]</xsl:if>
		<xsl:if test="$code">, [code]</xsl:if>
		<xsl:if test="$historic">, [dtIni]</xsl:if>
		<xsl:text>) VALUES (</xsl:text>
		<xsl:for-each select="$data">
			<xsl:if test="position() > 1">, </xsl:if>
			<xsl:value-of select="concat('@', @column_name)"/>
		</xsl:for-each>
		<xsl:if test="$log">, @INSUSR, GETDATE()</xsl:if>
		<xsl:if test="$code">, @code</xsl:if>
		<xsl:if test="$historic">, GETDATE()</xsl:if>
		<xsl:text>);&#10;</xsl:text>
		<xsl:for-each select="$own[@is_identity = 'YES']">
			<xsl:value-of select="concat('&#9;SET @', @column_name, ' = SCOPE_IDENTITY();&#10;')"/>
		</xsl:for-each>
		<xsl:call-template name="end"/>

		<xsl:call-template name="head"><xsl:with-param name="op">UPDATE</xsl:with-param></xsl:call-template>
		<xsl:for-each select="$own"><xsl:call-template name="param"/></xsl:for-each>
		<xsl:if test="$log">,&#10;&#9;@UPDUSR int</xsl:if>
		<xsl:call-template name="as"/>
		<xsl:value-of select="concat('&#9;UPDATE ', $tbl, ' SET ')"/>
		<xsl:for-each select="$data[@is_primary_key != 'YES']">
			<xsl:if test="position() > 1">, </xsl:if>
			<xsl:value-of select="concat('[', @column_name, '] = @', @column_name)"/>
		</xsl:for-each>
		<xsl:if test="$log">, [UpdUsr] = @UPDUSR, [UpdDt] = GETDATE()</xsl:if>
		<xsl:call-template name="where"/>
		<xsl:call-template name="end"/>

		<xsl:call-template name="head"><xsl:with-param name="op">DELETE</xsl:with-param></xsl:call-template>
		<xsl:for-each select="$keys"><xsl:call-template name="param"/></xsl:for-each>
		<xsl:call-template name="as"/>
		<xsl:choose>
			<xsl:when test="$historic"><xsl:value-of select="concat('&#9;UPDATE ', $tbl, ' SET [dtFin] = GETDATE()')"/></xsl:when>
			<xsl:otherwise><xsl:value-of select="concat('&#9;DELETE FROM ', $tbl)"/></xsl:otherwise>
		</xsl:choose>
		<xsl:call-template name="where"/>
		<xsl:call-template name="end"/>
	</xsl:template>

	<xsl:template name="head">
		<xsl:param name="op"/>
		<xsl:variable name="proc" select="concat('[dbo].[', $name, '_', $op, ']')"/>
		<xsl:value-of select="concat('DROP PROCEDURE IF EXISTS ', $proc, '&#10;GO&#10;CREATE PROCEDURE ', $proc, '&#10;')"/>
	</xsl:template>

	<xsl:template name="param">
		<xsl:if test="position() > 1">,&#10;</xsl:if>
		<xsl:value-of select="concat('&#9;@', @column_name, ' ')"/>
		<xsl:call-template name="sqltype"/>
	</xsl:template>

	<xsl:template name="as">
		<xsl:text>&#10;AS&#10;BEGIN&#10;</xsl:text>
	</xsl:template>

	<xsl:template name="where">
		<xsl:for-each select="$keys">
			<xsl:value-of select="concat(substring(' AND', 1, 4 * number(position() > 1)), substring(' WHERE', 1, 6 * number(position() = 1)), ' [', @column_name, '] = @', @column_name)"/>
		</xsl:for-each>
		<xsl:text>;&#10;</xsl:text>
	</xsl:template>

	<xsl:template name="end">
		<xsl:text>END&#10;GO&#10;</xsl:text>
	</xsl:template>
</xsl:stylesheet>
