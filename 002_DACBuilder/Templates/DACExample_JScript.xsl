<?xml version="1.0" encoding="utf-8"?>
<!-- JScript .NET example of the DataAccessContainer and DataAccessComponent classes of the table. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="DACExample_CSharp.xsl"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="defaults">|Int32=1|Int64=1|Int16=1|Byte=1|Boolean=true|Decimal=1|Double=1|Single=1|DateTime=DateTime.Now|String="text"|Guid=Guid.NewGuid()|Bytes=new byte[1]|</xsl:variable>
	<xsl:template match="/">
		<xsl:value-of select="concat('import System;&#10;import Framework.DataAccess;&#10;&#10;package ', $ns, '&#10;{&#10;')"/>
		<xsl:value-of select="concat('&#9;// Inserts, reads, updates and deletes a row of ', $name, ' with the generated classes ', $cls, ' and ', $cls, 'Component&#10;')"/>
		<xsl:value-of select="concat('&#9;// (the procedures of sp_sql.xsl on the server of the config entry Xdo/SqlServerConnectionStrings ConnString).&#10;&#9;public class ', $cls, 'Example&#10;&#9;{&#10;&#9;&#9;public static function Run()&#10;&#9;&#9;{&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;&#9;var component : ', $cls, 'Component = new ', $cls, 'Component(1, 1);&#10;&#9;&#9;&#9;var row : ', $cls, ' = new ', $cls, '();&#10;')"/>
		<xsl:call-template name="body"/>
		<xsl:text>			component.Update(row);
			component.Delete(row);
			Console.WriteLine(component.ReadAll().Count);
		}
	}
}
</xsl:text>
	</xsl:template>
</xsl:stylesheet>
