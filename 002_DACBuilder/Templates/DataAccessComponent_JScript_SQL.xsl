<?xml version="1.0" encoding="utf-8"?>
<!-- JScript .NET DataAccessComponent for the DataAccessContainer_JScript class of the table. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="types">|Int32=int|Int64=long|Int16=short|Byte=byte|Boolean=boolean|Decimal=decimal|Double=decimal|Single=decimal|DateTime=DateTime|String=String|Guid=Guid|Bytes=byte[]|</xsl:variable>
	<xsl:template match="/">
		<xsl:variable name="c" select="concat($cls, 'Component')"/>
		<xsl:value-of select="concat('import System;&#10;import System.Collections;&#10;import ', $provns, ';&#10;import Framework.DataAccess;&#10;import Framework.FieldTypes;&#10;&#10;package ', $ns, '&#10;{&#10;')"/>
		<xsl:value-of select="concat('&#9;// Reads and saves ', $cls, ' rows of the table ', $name, '.&#10;&#9;public class ', $c, ' extends DataAccessComponent&#10;&#9;{&#10;')"/>
		<xsl:text>		// userId and codeId are saved with the rows of Log and Code based tables. The handler of
		// BaseClassSaved makes DataAccessComponent copy output parameters (new identity keys)
		// back into the saved row.
</xsl:text>
		<xsl:value-of select="concat('&#9;&#9;public function ', $c, '(userId : int, codeId : int)&#10;')"/>
		<xsl:text>		{
			super(userId, codeId);
			ReadOutputParams = true;
			add_BaseClassSaved(Saved);
		}

		private function Saved(sender : Object, e : BaseClassSavedEventArgs)
		{
		}

		public function Read(key : </xsl:text>
		<xsl:for-each select="$pk"><xsl:call-template name="type"/></xsl:for-each>
		<xsl:value-of select="concat(') : ', $cls, '&#10;&#9;&#9;{&#10;&#9;&#9;&#9;var row : ', $cls, ' = new ', $cls, '();&#10;&#9;&#9;&#9;row.AddToTarget();&#10;&#9;&#9;&#9;row.', translate($pk/@column_friendly_name, ' .-', '___'), '.Equal(key);&#10;&#9;&#9;&#9;return ', $cls, '(super.Read(row));&#10;&#9;&#9;}&#10;&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;public function ReadAll() : ArrayList&#10;&#9;&#9;{&#10;&#9;&#9;&#9;var row : ', $cls, ' = new ', $cls, '();&#10;&#9;&#9;&#9;row.AddToTarget();&#10;&#9;&#9;&#9;return super.ReadAll(row);&#10;&#9;&#9;}&#10;')"/>
		<xsl:call-template name="op"><xsl:with-param name="op">Insert</xsl:with-param></xsl:call-template>
		<xsl:call-template name="op"><xsl:with-param name="op">Update</xsl:with-param></xsl:call-template>
		<xsl:call-template name="op"><xsl:with-param name="op">Delete</xsl:with-param></xsl:call-template>
		<xsl:text>	}&#10;}&#10;</xsl:text>
	</xsl:template>

	<xsl:template name="op">
		<xsl:param name="op"/>
		<xsl:value-of select="concat('&#10;&#9;&#9;public function ', $op, '(row : ', $cls, ')&#10;&#9;&#9;{&#10;&#9;&#9;&#9;ExecuteOperation(row, OperationTypes.', $op, ');&#10;&#9;&#9;}&#10;')"/>
	</xsl:template>
</xsl:stylesheet>
