<?xml version="1.0" encoding="utf-8"?>
<!-- The resx of a Windows form with a label and a text box per column: texts and locations. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="xml" indent="yes" omit-xml-declaration="yes"/>
	<xsl:variable name="point">System.Drawing.Point, System.Drawing</xsl:variable>
	<xsl:template match="/">
		<xsl:for-each select="//table">
			<root>
				<resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>
				<resheader name="version"><value>2.0</value></resheader>
				<resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
				<resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
				<data name="$this.Text"><value><xsl:value-of select="@friendly_name"/></value></data>
				<xsl:for-each select="column">
					<xsl:variable name="y" select="8 + (position() - 1) * 28"/>
					<data name="lbl{@column_name}.Text"><value><xsl:value-of select="@column_friendly_name"/></value></data>
					<data name="lbl{@column_name}.Location" type="{$point}"><value>8, <xsl:value-of select="$y"/></value></data>
					<data name="txt{@column_name}.Location" type="{$point}"><value>120, <xsl:value-of select="$y"/></value></data>
				</xsl:for-each>
			</root>
		</xsl:for-each>
	</xsl:template>
</xsl:stylesheet>
