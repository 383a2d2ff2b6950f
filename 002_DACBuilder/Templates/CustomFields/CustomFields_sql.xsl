<?xml version="1.0" encoding="utf-8"?>
<!-- The custom fields schema of CustomFields.xml in T-SQL, for the files that import this one:
     mode tbl writes an entity's table, mode sp its procedures (X_INSERT, X_UPDATE, X_DELETE,
     X_SELECT and X_<Parent>_S per foreign key column), a routine element a helper routine. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:output method="text"/>
<xsl:variable name="schema" select="document('CustomFields.xml')/customfields"/>
<xsl:variable name="go" select="'&#10;GO&#10;'"/>

<xsl:template match="entity" mode="tbl">
	<xsl:text>DROP TABLE IF EXISTS dbo.[</xsl:text><xsl:value-of select="@name"/>]<xsl:value-of select="$go"/>
	<xsl:text>CREATE TABLE dbo.[</xsl:text><xsl:value-of select="@name"/><xsl:text>] (&#10;</xsl:text>
	<xsl:for-each select="column">
		<xsl:text>&#9;[</xsl:text><xsl:value-of select="@name"/>] <xsl:value-of select="@type"/>
		<xsl:if test="@identity"> IDENTITY(1,1)</xsl:if>
		<xsl:value-of select="substring(' NOT NULL', 1 + 4 * boolean(@null))"/>
		<xsl:text>,&#10;</xsl:text>
	</xsl:for-each>
	<xsl:text>&#9;PRIMARY KEY (</xsl:text>
	<xsl:apply-templates select="column[@key]" mode="list"/>
	<xsl:text>)&#10;)</xsl:text><xsl:value-of select="$go"/>
</xsl:template>

<xsl:template match="entity" mode="sp">
	<xsl:variable name="table">dbo.[<xsl:value-of select="@name"/>]</xsl:variable>
	<xsl:variable name="where"> WHERE <xsl:apply-templates select="column[@key]" mode="list"><xsl:with-param name="separator" select="' AND '"/><xsl:with-param name="compare" select="1"/></xsl:apply-templates>;</xsl:variable>
	<xsl:variable name="all"><xsl:apply-templates select="column" mode="list"/></xsl:variable>
	<xsl:call-template name="procedure">
		<xsl:with-param name="name" select="'_INSERT'"/>
		<xsl:with-param name="parameters" select="column"/>
		<xsl:with-param name="body">INSERT INTO <xsl:value-of select="$table"/> (<xsl:apply-templates select="column[not(@identity)]" mode="list"/>) VALUES (<xsl:apply-templates select="column[not(@identity)]" mode="list"><xsl:with-param name="prefix" select="'@'"/></xsl:apply-templates>);<xsl:for-each select="column[@identity]">
SET @<xsl:value-of select="@name"/> = SCOPE_IDENTITY();</xsl:for-each></xsl:with-param>
	</xsl:call-template>
	<xsl:call-template name="procedure">
		<xsl:with-param name="name" select="'_UPDATE'"/>
		<xsl:with-param name="parameters" select="column"/>
		<xsl:with-param name="body">UPDATE <xsl:value-of select="$table"/> SET <xsl:apply-templates select="column[not(@key)]" mode="list"><xsl:with-param name="compare" select="1"/></xsl:apply-templates><xsl:value-of select="$where"/></xsl:with-param>
	</xsl:call-template>
	<xsl:call-template name="procedure">
		<xsl:with-param name="name" select="'_DELETE'"/>
		<xsl:with-param name="parameters" select="column[@key]"/>
		<xsl:with-param name="body">DELETE FROM <xsl:value-of select="concat($table, $where)"/></xsl:with-param>
	</xsl:call-template>
	<xsl:call-template name="procedure">
		<xsl:with-param name="name" select="'_SELECT'"/>
		<xsl:with-param name="parameters" select="column[@key]"/>
		<xsl:with-param name="body">SELECT <xsl:value-of select="concat($all, ' FROM ', $table, $where)"/></xsl:with-param>
	</xsl:call-template>
	<xsl:for-each select="column[@parent]">
		<xsl:call-template name="procedure">
			<xsl:with-param name="name" select="concat('_', @parent, '_S')"/>
			<xsl:with-param name="parameters" select="."/>
			<xsl:with-param name="body">SELECT <xsl:value-of select="concat($all, ' FROM ', $table, ' WHERE [', @name, '] = @', @name, ';')"/></xsl:with-param>
		</xsl:call-template>
	</xsl:for-each>
</xsl:template>

<!-- [a], [b] or, with compare, [a] = @a, [b] = @b; with prefix @, @a, @b -->
<xsl:template match="column" mode="list">
	<xsl:param name="separator" select="', '"/>
	<xsl:param name="compare"/>
	<xsl:param name="prefix"/>
	<xsl:if test="position() &gt; 1"><xsl:value-of select="$separator"/></xsl:if>
	<xsl:choose>
		<xsl:when test="$prefix">@<xsl:value-of select="@name"/></xsl:when>
		<xsl:otherwise>[<xsl:value-of select="@name"/>]</xsl:otherwise>
	</xsl:choose>
	<xsl:if test="$compare"> = @<xsl:value-of select="@name"/></xsl:if>
</xsl:template>

<!-- A procedure of the entity in context; an identity key is an optional OUTPUT parameter of
     X_INSERT. -->
<xsl:template name="procedure">
	<xsl:param name="name"/>
	<xsl:param name="parameters"/>
	<xsl:param name="body"/>
	<xsl:variable name="procedure" select="concat(ancestor-or-self::entity/@name, $name)"/>
	<xsl:text>DROP PROCEDURE IF EXISTS dbo.[</xsl:text><xsl:value-of select="$procedure"/>]<xsl:value-of select="$go"/>
	<xsl:text>CREATE PROCEDURE dbo.[</xsl:text><xsl:value-of select="$procedure"/><xsl:text>]&#10;</xsl:text>
	<xsl:for-each select="$parameters">
		<xsl:text>&#9;@</xsl:text><xsl:value-of select="concat(@name, ' ', @type)"/>
		<xsl:if test="@identity and $name = '_INSERT'"> = NULL OUTPUT</xsl:if>
		<xsl:if test="position() != last()">,</xsl:if>
		<xsl:text>&#10;</xsl:text>
	</xsl:for-each>
	<xsl:text>AS&#10;</xsl:text>
	<xsl:value-of select="$body"/>
	<xsl:value-of select="$go"/>
</xsl:template>

<xsl:template match="routine">
	<xsl:text>DROP </xsl:text>
	<xsl:value-of select="concat(@kind, substring('PROCEDURE', 1, 9 * not(@kind)))"/>
	<xsl:text> IF EXISTS dbo.[</xsl:text><xsl:value-of select="@name"/>]<xsl:value-of select="$go"/>
	<xsl:value-of select="."/>
	<xsl:text>GO&#10;</xsl:text>
</xsl:template>

<!-- CFieldsValues_DELETE: every custom value of an object of a table. -->
<xsl:template name="CFieldsValues_DELETE">
	<xsl:text>DROP PROCEDURE IF EXISTS dbo.[CFieldsValues_DELETE]</xsl:text><xsl:value-of select="$go"/>
	<xsl:text>CREATE PROCEDURE dbo.[CFieldsValues_DELETE]&#10;&#9;@PKObjectID int,&#10;&#9;@TableName nvarchar(255)&#10;AS&#10;</xsl:text>
	<xsl:for-each select="$schema/entity[starts-with(@name, 'CustomFieldsValues')]">
		<xsl:text>DELETE FROM dbo.[</xsl:text><xsl:value-of select="@name"/>
		<xsl:text>] WHERE [FKParent] = @PKObjectID AND [FKProperty] IN (SELECT p.[PKProperty] FROM dbo.[CustomFieldsProperty] p JOIN dbo.[CustomFieldsTableColumn] c ON c.[PKColumn] = p.[FKColumn] JOIN dbo.[CustomFieldsTable] t ON t.[PKTable] = c.[FKTable] WHERE t.[TableName] = @TableName);&#10;</xsl:text>
	</xsl:for-each>
	<xsl:text>GO&#10;</xsl:text>
</xsl:template>
</xsl:stylesheet>
