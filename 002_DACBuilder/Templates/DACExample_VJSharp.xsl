<?xml version="1.0" encoding="utf-8"?>
<!-- J# example of the DataAccessContainer and DataAccessComponent classes of the table. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="DACExample_CSharp.xsl"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="defaults">|Int32=1|Int64=1|Int16=(short)1|Byte=(ubyte)1|Boolean=true|Decimal=new System.Decimal(1)|Double=new System.Decimal(1)|Single=new System.Decimal(1)|DateTime=System.DateTime.get_Now()|String="text"|Guid=System.Guid.NewGuid()|Bytes=new ubyte[] { 1 }|</xsl:variable>
	<xsl:template match="/">
		<xsl:variable name="key" select="translate($pk/@column_friendly_name, ' .-', '___')"/>
		<xsl:value-of select="concat('package ', $ns, ';&#10;&#10;import System.*;&#10;import Framework.DataAccess.*;&#10;&#10;')"/>
		<xsl:value-of select="concat('/**&#10; * Inserts, reads, updates and deletes a row of ', $name, ' with the generated classes ', $cls, ' and ', $cls, 'Component&#10;')"/>
		<xsl:value-of select="concat(' * (the procedures of sp_sql.xsl on the server of the config entry Xdo/SqlServerConnectionStrings ConnString).&#10; */&#10;public class ', $cls, 'Example&#10;{&#10;&#9;public static void Run()&#10;&#9;{&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;', $cls, 'Component component = new ', $cls, 'Component(1, 1);&#10;&#9;&#9;', $cls, ' row = new ', $cls, '();&#10;')"/>
		<xsl:if test="$pk/@is_identity != 'YES'">&#9;&#9;DataAccessComponent.GetNextId(row);&#10;</xsl:if>
		<xsl:for-each select="$own[@is_identity != 'YES' and @is_primary_key != 'YES']">
			<xsl:call-template name="set"/>
		</xsl:for-each>
		<xsl:value-of select="concat('&#9;&#9;component.Insert(row);&#10;&#9;&#9;row = component.Read(row.get_', $key, '().get_Value());&#10;')"/>
		<xsl:for-each select="$own[@is_identity != 'YES' and @is_primary_key != 'YES'][1]">
			<xsl:call-template name="set"/>
		</xsl:for-each>
		<xsl:text>		component.Update(row);
		component.Delete(row);
		Console.WriteLine(component.ReadAll().get_Count());
	}
}
</xsl:text>
	</xsl:template>

	<xsl:template name="set">
		<xsl:value-of select="concat('&#9;&#9;row.get_', translate(@column_friendly_name, ' .-', '___'), '().set_Value(')"/>
		<xsl:call-template name="default"/>
		<xsl:text>);&#10;</xsl:text>
	</xsl:template>
</xsl:stylesheet>
