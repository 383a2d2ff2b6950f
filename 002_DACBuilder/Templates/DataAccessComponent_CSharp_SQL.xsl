<?xml version="1.0" encoding="utf-8"?>
<!-- C# DataAccessComponent for the DataAccessContainer_CSharp class of the table. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="text"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="types">|Int32=int|Int64=long|Int16=short|Byte=byte|Boolean=bool|Decimal=decimal|Double=decimal|Single=decimal|DateTime=DateTime|String=string|Guid=Guid|Bytes=byte[]|</xsl:variable>
	<xsl:template match="/">
		<xsl:variable name="key" select="translate($pk/@column_friendly_name, ' .-', '___')"/>
		<xsl:variable name="c" select="concat($cls, 'Component')"/>
		<xsl:value-of select="concat('using System;&#10;using System.Collections;&#10;using ', $provns, ';&#10;using Framework.DataAccess;&#10;using Framework.FieldTypes;&#10;&#10;namespace ', $ns, '&#10;{&#10;')"/>
		<xsl:value-of select="concat('&#9;/// &lt;summary&gt;&#10;&#9;/// Reads and saves ', $cls, ' rows of the table ', $name, '.&#10;&#9;/// &lt;/summary&gt;&#10;&#9;public class ', $c, ' : DataAccessComponent&#10;&#9;{&#10;')"/>
		<xsl:text>		/// &lt;summary&gt;
		/// userId and codeId are saved with the rows of Log and Code based tables. The handler of
		/// BaseClassSaved makes DataAccessComponent copy output parameters (new identity keys)
		/// back into the saved row.
		/// &lt;/summary&gt;
</xsl:text>
		<xsl:value-of select="concat('&#9;&#9;public ', $c, '(int userId, int codeId) : base(userId, codeId)&#10;')"/>
		<xsl:text>		{
			ReadOutputParams = true;
			BaseClassSaved += new BaseClassSaved(Saved);
		}

		private void Saved(object sender, BaseClassSavedEventArgs e)
		{
		}

</xsl:text>
		<xsl:value-of select="concat('&#9;&#9;public ', $cls, ' Read(')"/>
		<xsl:for-each select="$pk"><xsl:call-template name="type"/></xsl:for-each>
		<xsl:value-of select="concat(' key)&#10;&#9;&#9;{&#10;&#9;&#9;&#9;', $cls, ' row = new ', $cls, '();&#10;&#9;&#9;&#9;row.AddToTarget();&#10;&#9;&#9;&#9;row.', $key, '.Equal(key);&#10;&#9;&#9;&#9;return (', $cls, ')Read(row);&#10;&#9;&#9;}&#10;&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;public ArrayList ReadAll()&#10;&#9;&#9;{&#10;&#9;&#9;&#9;', $cls, ' row = new ', $cls, '();&#10;&#9;&#9;&#9;row.AddToTarget();&#10;&#9;&#9;&#9;return ReadAll(row);&#10;&#9;&#9;}&#10;')"/>
		<xsl:call-template name="op"><xsl:with-param name="op">Insert</xsl:with-param></xsl:call-template>
		<xsl:call-template name="op"><xsl:with-param name="op">Update</xsl:with-param></xsl:call-template>
		<xsl:call-template name="op"><xsl:with-param name="op">Delete</xsl:with-param></xsl:call-template>
		<xsl:text>	}&#10;}&#10;</xsl:text>
	</xsl:template>

	<xsl:template name="op">
		<xsl:param name="op"/>
		<xsl:value-of select="concat('&#10;&#9;&#9;public void ', $op, '(', $cls, ' row)&#10;&#9;&#9;{&#10;&#9;&#9;&#9;ExecuteOperation(row, OperationTypes.', $op, ');&#10;&#9;&#9;}&#10;')"/>
	</xsl:template>
</xsl:stylesheet>
