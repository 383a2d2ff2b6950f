<?xml version="1.0" encoding="utf-8"?>
<!-- VB.NET: the custom field types (as CustomFieldsType numbers them) and a custom property of a
     row. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_lang.xsl"/>
<xsl:template match="/">Imports System

Namespace CustomFields
	''' &lt;summary&gt;
	''' The types of the custom fields, numbered as the table CustomFieldsType numbers them.
	''' &lt;/summary&gt;
	Public Enum CustomFieldsType<xsl:for-each select="$schema/type">
		<xsl:value-of select="concat('&#10;&#9;&#9;[', @name, '] = ', @id)"/>
	</xsl:for-each>
	End Enum

	''' &lt;summary&gt;
	''' A custom property of a row: its id, name and type, the row's key (ParentID) and its value.
	''' &lt;/summary&gt;
	Public Class CustomFieldsProperty
		Public PropertyID As Integer = -1
		Public PropertyName As String = String.Empty
		Public PropertyTypeID As CustomFieldsType = CustomFieldsType.String
		Public ParentID As Integer = -1
		Public PropertyValue As Object
	End Class
End Namespace
</xsl:template>
</xsl:stylesheet>
