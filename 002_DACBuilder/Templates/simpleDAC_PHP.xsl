<?xml version="1.0" encoding="utf-8"?>
<!-- Simple DAC for PHP (PDO on SQL Server): a property per column and Add, Edit, Delete and Read
     through the table's procedures X_INSERT, X_UPDATE, X_DELETE and X_SELECT. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="sql_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:template match="/">
		<xsl:for-each select="//table">
			<xsl:variable name="keys" select="column[@is_primary_key = 'YES']"/>
			<xsl:text>&lt;?php
// Data access for the table '</xsl:text><xsl:value-of select="@name"/><xsl:text>' through its procedures
class DAC</xsl:text><xsl:value-of select="@name"/><xsl:text>
{
</xsl:text>
			<xsl:for-each select="column">
				<xsl:value-of select="concat('&#9;public $', @column_name, ';&#10;')"/>
			</xsl:for-each>
			<xsl:text>	private $db;

	public function __construct(PDO $db)
	{
		$this->db = $db;
	}

	public function Add()
	{
		$cmd = $this->db->prepare("SET NOCOUNT ON; </xsl:text>
			<xsl:for-each select="column[@is_identity = 'YES']">
				<xsl:value-of select="concat('DECLARE @', @column_name, '&#32;')"/>
				<xsl:call-template name="sqltype"/>
				<xsl:text>; </xsl:text>
			</xsl:for-each>
			<xsl:call-template name="exec"><xsl:with-param name="op">INSERT</xsl:with-param></xsl:call-template>
			<xsl:for-each select="column[@is_identity = 'YES']">
				<xsl:value-of select="concat(' SELECT @', @column_name, ';')"/>
			</xsl:for-each>
			<xsl:text>");
		$ok = $cmd->execute(</xsl:text>
			<xsl:call-template name="values"><xsl:with-param name="columns" select="column[@is_identity != 'YES']"/></xsl:call-template>
			<xsl:text>);
</xsl:text>
			<xsl:for-each select="column[@is_identity = 'YES']">
				<xsl:value-of select="concat('&#9;&#9;$this->', @column_name, ' = $cmd->fetchColumn();&#10;')"/>
			</xsl:for-each>
			<xsl:text>		return $ok;
	}

	public function Edit()
	{
		$cmd = $this->db->prepare("</xsl:text>
			<xsl:call-template name="exec"><xsl:with-param name="op">UPDATE</xsl:with-param></xsl:call-template>
			<xsl:text>");
		return $cmd->execute(</xsl:text>
			<xsl:call-template name="values"><xsl:with-param name="columns" select="column"/></xsl:call-template>
			<xsl:text>);
	}

	public function Delete()
	{
		$cmd = $this->db->prepare("</xsl:text>
			<xsl:call-template name="exec">
				<xsl:with-param name="op">DELETE</xsl:with-param>
				<xsl:with-param name="parameters" select="$keys"/>
			</xsl:call-template>
			<xsl:text>");
		return $cmd->execute(</xsl:text>
			<xsl:call-template name="values"><xsl:with-param name="columns" select="$keys"/></xsl:call-template>
			<xsl:text>);
	}

	public function Read()
	{
		$cmd = $this->db->prepare("</xsl:text>
			<xsl:call-template name="exec">
				<xsl:with-param name="op">SELECT</xsl:with-param>
				<xsl:with-param name="parameters" select="$keys"/>
			</xsl:call-template>
			<xsl:text>");
		$cmd->execute(</xsl:text>
			<xsl:call-template name="values"><xsl:with-param name="columns" select="$keys"/></xsl:call-template>
			<xsl:text>);
		$row = $cmd->fetch(PDO::FETCH_ASSOC);
		if ($row === false)
			return false;
		foreach ($row as $column => $value)
			$this->$column = $value;
		return true;
	}
}
?&gt;
</xsl:text>
		</xsl:for-each>
	</xsl:template>
	<!-- EXEC X_op with its parameters by name: ? for each, @name OUTPUT for X_INSERT's identity -->
	<xsl:template name="exec">
		<xsl:param name="op"/>
		<xsl:param name="parameters" select="column"/>
		<xsl:value-of select="concat('EXEC ', @name, '_', $op)"/>
		<xsl:for-each select="$parameters">
			<xsl:if test="position() > 1">,</xsl:if>
			<xsl:value-of select="concat(' @', @column_name, ' = ')"/>
			<xsl:choose>
				<xsl:when test="$op = 'INSERT' and @is_identity = 'YES'"><xsl:value-of select="concat('@', @column_name, ' OUTPUT')"/></xsl:when>
				<xsl:otherwise>?</xsl:otherwise>
			</xsl:choose>
		</xsl:for-each>
		<xsl:text>;</xsl:text>
	</xsl:template>
	<xsl:template name="values">
		<xsl:param name="columns"/>
		<xsl:text>array(</xsl:text>
		<xsl:for-each select="$columns">
			<xsl:if test="position() > 1">, </xsl:if>
			<xsl:value-of select="concat('$this->', @column_name)"/>
		</xsl:for-each>
		<xsl:text>)</xsl:text>
	</xsl:template>
</xsl:stylesheet>
