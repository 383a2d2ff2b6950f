<?xml version="1.0" encoding="utf-8"?>
<!-- Data access for PHP (PDO) with SQL statements on the table: GetAll, Get by the primary key,
     Insert (returns the new identity), Update and Delete; rows are arrays keyed by column. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:template match="/">
		<xsl:for-each select="//table">
			<xsl:variable name="keys" select="column[@is_primary_key = 'YES']"/>
			<xsl:variable name="values" select="column[@is_identity != 'YES']"/>
			<xsl:variable name="select">
				<xsl:text>SELECT </xsl:text>
				<xsl:for-each select="column">
					<xsl:if test="position() > 1">, </xsl:if><xsl:value-of select="@column_name"/></xsl:for-each>
				<xsl:value-of select="concat(' FROM ', @name)"/>
			</xsl:variable>
			<xsl:variable name="where">
				<xsl:for-each select="$keys">
					<xsl:choose>
						<xsl:when test="position() = 1"> WHERE </xsl:when>
						<xsl:otherwise> AND </xsl:otherwise>
					</xsl:choose>
					<xsl:value-of select="concat(@column_name, ' = ?')"/>
				</xsl:for-each>
			</xsl:variable>
			<xsl:variable name="keyArgs">
				<xsl:for-each select="$keys">
					<xsl:if test="position() > 1">, </xsl:if>$<xsl:value-of select="@column_name"/></xsl:for-each>
			</xsl:variable>
			<xsl:text>&lt;?php
// Data access for the table '</xsl:text><xsl:value-of select="@name"/><xsl:text>' with SQL statements
class </xsl:text><xsl:value-of select="@name"/><xsl:text>DataAccess
{
	private $db;

	public function __construct(PDO $db)
	{
		$this->db = $db;
	}

	public function GetAll()
	{
		return $this->db->query("</xsl:text><xsl:value-of select="$select"/><xsl:text>")->fetchAll(PDO::FETCH_ASSOC);
	}

	public function Get(</xsl:text><xsl:value-of select="$keyArgs"/><xsl:text>)
	{
		$cmd = $this->db->prepare("</xsl:text><xsl:value-of select="concat($select, $where)"/><xsl:text>");
		$cmd->execute(array(</xsl:text><xsl:value-of select="$keyArgs"/><xsl:text>));
		return $cmd->fetch(PDO::FETCH_ASSOC);
	}

	public function Insert($row)
	{
		$cmd = $this->db->prepare("INSERT INTO </xsl:text><xsl:value-of select="@name"/><xsl:text> (</xsl:text>
			<xsl:for-each select="$values">
				<xsl:if test="position() > 1">, </xsl:if><xsl:value-of select="@column_name"/></xsl:for-each>
			<xsl:text>) VALUES (</xsl:text>
			<xsl:for-each select="$values">
				<xsl:if test="position() > 1">, </xsl:if>?</xsl:for-each>
			<xsl:text>)");
		$cmd->execute(array(</xsl:text>
			<xsl:call-template name="values"><xsl:with-param name="columns" select="$values"/></xsl:call-template>
			<xsl:text>));
		return $this->db->lastInsertId();
	}

	public function Update($row)
	{
		$cmd = $this->db->prepare("UPDATE </xsl:text><xsl:value-of select="@name"/><xsl:text> SET </xsl:text>
			<xsl:for-each select="$values[@is_primary_key != 'YES']">
				<xsl:if test="position() > 1">, </xsl:if><xsl:value-of select="concat(@column_name, ' = ?')"/></xsl:for-each>
			<xsl:value-of select="$where"/>
			<xsl:text>");
		return $cmd->execute(array(</xsl:text>
			<xsl:call-template name="values"><xsl:with-param name="columns" select="$values[@is_primary_key != 'YES']"/></xsl:call-template>
			<xsl:text>, </xsl:text>
			<xsl:call-template name="values"><xsl:with-param name="columns" select="$keys"/></xsl:call-template>
			<xsl:text>));
	}

	public function Delete(</xsl:text><xsl:value-of select="$keyArgs"/><xsl:text>)
	{
		$cmd = $this->db->prepare("DELETE FROM </xsl:text><xsl:value-of select="concat(@name, $where)"/><xsl:text>");
		return $cmd->execute(array(</xsl:text><xsl:value-of select="$keyArgs"/><xsl:text>));
	}
}
?&gt;
</xsl:text>
		</xsl:for-each>
	</xsl:template>
	<xsl:template name="values">
		<xsl:param name="columns"/>
		<xsl:for-each select="$columns">
			<xsl:if test="position() > 1">, </xsl:if>
			<xsl:value-of select="concat('$row[&quot;', @column_name, '&quot;]')"/>
		</xsl:for-each>
	</xsl:template>
</xsl:stylesheet>
