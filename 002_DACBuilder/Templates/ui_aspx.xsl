<?xml version="1.0" encoding="utf-8"?>
<!-- ASP.NET markup shared by WebForm.xsl and WebUserControl.xsl: the directive named by $directive,
     then a label and a text box per column and a Save button; a Page wraps them in html and a form. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="text"/>
	<xsl:variable name="directive">Page</xsl:variable>
	<xsl:template match="/">
		<xsl:for-each select="//table">
			<xsl:value-of select="concat('&lt;%@ ', $directive, ' Language=&quot;C#&quot; %&gt;&#10;')"/>
			<xsl:if test="$directive = 'Page'">
				<xsl:value-of select="concat('&lt;html&gt;&#10;&lt;head&gt;&lt;title&gt;', @friendly_name, '&lt;/title&gt;&lt;/head&gt;&#10;&lt;body&gt;&#10;&lt;form id=&quot;frm', @name, '&quot; runat=&quot;server&quot;&gt;&#10;')"/>
			</xsl:if>
			<xsl:text>&lt;table&gt;&#10;</xsl:text>
			<xsl:for-each select="column">
				<xsl:value-of select="concat('&#9;&lt;tr&gt;&lt;td&gt;&lt;asp:Label ID=&quot;lbl', @column_name, '&quot; runat=&quot;server&quot; AssociatedControlID=&quot;txt', @column_name, '&quot; Text=&quot;', @column_friendly_name,
					'&quot; /&gt;&lt;/td&gt;&lt;td&gt;&lt;asp:TextBox ID=&quot;txt', @column_name, '&quot; runat=&quot;server&quot;')"/>
				<xsl:if test="@character_maximum_length > 0"><xsl:value-of select="concat(' MaxLength=&quot;', @character_maximum_length, '&quot;')"/></xsl:if>
				<xsl:if test="@is_identity = 'YES'"> ReadOnly="true"</xsl:if>
				<xsl:text> /&gt;&lt;/td&gt;&lt;/tr&gt;&#10;</xsl:text>
			</xsl:for-each>
			<xsl:text>&lt;/table&gt;&#10;&lt;asp:Button ID="btnSave" runat="server" Text="Save" /&gt;&#10;</xsl:text>
			<xsl:if test="$directive = 'Page'">&lt;/form&gt;&#10;&lt;/body&gt;&#10;&lt;/html&gt;&#10;</xsl:if>
		</xsl:for-each>
	</xsl:template>
</xsl:stylesheet>
