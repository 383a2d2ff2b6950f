<?xml version="1.0" encoding="utf-8"?>
<!-- C++/CLI example of the DataAccessContainer and DataAccessComponent classes of the table. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="DACExample_CSharp.xsl"/>
	<xsl:import href="DataAccessContainer_VisualC_SQL.xsl"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="defaults">|Int32=1|Int64=1|Int16=1|Byte=1|Boolean=true|Decimal=Decimal(1)|Double=Decimal(1)|Single=Decimal(1)|DateTime=DateTime::Now|String="text"|Guid=Guid::NewGuid()|Bytes=gcnew array&lt;unsigned char&gt; { 1 }|</xsl:variable>
	<xsl:variable name="m">-></xsl:variable>
	<xsl:variable name="st">::</xsl:variable>
	<xsl:template match="/">
		<xsl:text>using namespace System;&#10;using namespace Framework::DataAccess;&#10;&#10;</xsl:text>
		<xsl:call-template name="nsopen"/>
		<xsl:value-of select="concat('&#9;/// &lt;summary&gt;&#10;&#9;/// Inserts, reads, updates and deletes a row of ', $name, ' with the generated classes ', $cls, ' and ', $cls, 'Component&#10;')"/>
		<xsl:value-of select="concat('&#9;/// (the procedures of sp_sql.xsl on the server of the config entry Xdo/SqlServerConnectionStrings ConnString).&#10;&#9;/// &lt;/summary&gt;&#10;&#9;public ref class ', $cls, 'Example&#10;&#9;{&#10;&#9;public:&#10;&#9;&#9;static void Run()&#10;&#9;&#9;{&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;&#9;', $cls, 'Component^ component = gcnew ', $cls, 'Component(1, 1);&#10;&#9;&#9;&#9;', $cls, '^ row = gcnew ', $cls, '();&#10;')"/>
		<xsl:call-template name="body"/>
		<xsl:text>			component->Update(row);
			component->Delete(row);
			Console::WriteLine(component->ReadAll()->Count);
		}
	};
</xsl:text>
		<xsl:call-template name="nsclose"/>
	</xsl:template>
</xsl:stylesheet>
