<?xml version="1.0" encoding="utf-8"?>
<!-- C++/CLI DataAccessComponent for the DataAccessContainer_VisualC class of the table. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:import href="DataAccessContainer_VisualC_SQL.xsl"/>
	<xsl:param name="namespace"/>
	<xsl:variable name="types">|Int32=int|Int64=long long|Int16=short|Byte=unsigned char|Boolean=bool|Decimal=Decimal|Double=Decimal|Single=Decimal|DateTime=DateTime|String=String^|Guid=Guid|Bytes=array&lt;unsigned char&gt;^|</xsl:variable>
	<xsl:template match="/">
		<xsl:variable name="c" select="concat($cls, 'Component')"/>
		<xsl:value-of select="concat('using namespace System;&#10;using namespace System::Collections;&#10;using namespace ', $cppprov, ';&#10;using namespace Framework::DataAccess;&#10;using namespace Framework::FieldTypes;&#10;&#10;')"/>
		<xsl:call-template name="nsopen"/>
		<xsl:value-of select="concat('&#9;/// &lt;summary&gt;&#10;&#9;/// Reads and saves ', $cls, ' rows of the table ', $name, '.&#10;&#9;/// &lt;/summary&gt;&#10;&#9;public ref class ', $c, ' : public DataAccessComponent&#10;&#9;{&#10;&#9;public:&#10;')"/>
		<xsl:text>		/// &lt;summary&gt;
		/// userId and codeId are saved with the rows of Log and Code based tables. The handler of
		/// BaseClassSaved makes DataAccessComponent copy output parameters (new identity keys)
		/// back into the saved row.
		/// &lt;/summary&gt;
</xsl:text>
		<xsl:value-of select="concat('&#9;&#9;', $c, '(int userId, int codeId) : DataAccessComponent(userId, codeId)&#10;&#9;&#9;{&#10;&#9;&#9;&#9;ReadOutputParams = true;&#10;&#9;&#9;&#9;BaseClassSaved += gcnew Framework::DataAccess::BaseClassSaved(this, &amp;', $c, '::Saved);&#10;&#9;&#9;}&#10;&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;', $cls, '^ Read(')"/>
		<xsl:for-each select="$pk"><xsl:call-template name="type"/></xsl:for-each>
		<xsl:value-of select="concat(' key)&#10;&#9;&#9;{&#10;&#9;&#9;&#9;', $cls, '^ row = gcnew ', $cls, '();&#10;&#9;&#9;&#9;row->AddToTarget();&#10;&#9;&#9;&#9;row->', translate($pk/@column_friendly_name, ' .-', '___'), '->Equal(key);&#10;&#9;&#9;&#9;return safe_cast&lt;', $cls, '^&gt;(DataAccessComponent::Read(row));&#10;&#9;&#9;}&#10;&#10;')"/>
		<xsl:value-of select="concat('&#9;&#9;ArrayList^ ReadAll()&#10;&#9;&#9;{&#10;&#9;&#9;&#9;', $cls, '^ row = gcnew ', $cls, '();&#10;&#9;&#9;&#9;row->AddToTarget();&#10;&#9;&#9;&#9;return DataAccessComponent::ReadAll(safe_cast&lt;Object^&gt;(row));&#10;&#9;&#9;}&#10;')"/>
		<xsl:call-template name="op"><xsl:with-param name="op">Insert</xsl:with-param></xsl:call-template>
		<xsl:call-template name="op"><xsl:with-param name="op">Update</xsl:with-param></xsl:call-template>
		<xsl:call-template name="op"><xsl:with-param name="op">Delete</xsl:with-param></xsl:call-template>
		<xsl:text>
	private:
		void Saved(Object^ sender, BaseClassSavedEventArgs^ e)
		{
		}
	};
</xsl:text>
		<xsl:call-template name="nsclose"/>
	</xsl:template>

	<xsl:template name="op">
		<xsl:param name="op"/>
		<xsl:value-of select="concat('&#10;&#9;&#9;void ', $op, '(', $cls, '^ row)&#10;&#9;&#9;{&#10;&#9;&#9;&#9;ExecuteOperation(row, OperationTypes::', $op, ');&#10;&#9;&#9;}&#10;')"/>
	</xsl:template>
</xsl:stylesheet>
