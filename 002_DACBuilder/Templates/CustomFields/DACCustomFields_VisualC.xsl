<?xml version="1.0" encoding="utf-8"?>
<!-- C++/CLI: the class Framework::Common::CustomFields<Table>Class of a table's custom fields,
     which DataContainer.CustomFieldsData finds by its name. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">
	<xsl:for-each select="//table">using namespace System;
using namespace Framework::FieldTypes;

namespace Framework
{
	namespace Common
	{
		/// &lt;summary&gt;
		/// The custom fields of the table <xsl:value-of select="@name"/>.
		/// &lt;/summary&gt;
		[Serializable]
		public ref class CustomFields<xsl:value-of select="@name"/>Class : public DataContainer
		{
		public:
			CustomFields<xsl:value-of select="@name"/>Class()
			{<xsl:for-each select="property">
				x<xsl:value-of select="@name"/> = gcnew <xsl:apply-templates select="." mode="fieldtype"/>();</xsl:for-each>
			}
<xsl:for-each select="property">
			<xsl:variable name="type"><xsl:apply-templates select="." mode="fieldtype"/></xsl:variable>
			[<xsl:apply-templates select="." mode="attributes"><xsl:with-param name="scope" select="'::'"/></xsl:apply-templates>]
			<xsl:value-of select="concat($type, '^ x', @name)"/>;
			property <xsl:value-of select="concat($type, '^ ', @name, ' { ', $type, '^ get() { return x', @name, '; } void set(', $type, '^ value) { x', @name, ' = value; } }')"/>
</xsl:for-each>
		};
	}
}
</xsl:for-each>
</xsl:template>
</xsl:stylesheet>
