<?xml version="1.0" encoding="utf-8"?>
<!-- Shared by the .NET language templates of the custom fields: the schema, the value type of a
     values data access class (value, set by the importing file) and, for a property of a custom
     fields structure, its field type and the attributes DataAccessComponent reads. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:output method="text"/>
<xsl:variable name="schema" select="document('CustomFields.xml')/customfields"/>
<xsl:variable name="value"/>
<xsl:variable name="type" select="$schema/type[@name = $value]"/>
<xsl:variable name="class" select="concat('CustomFieldsValues', $value)"/>

<xsl:template match="property" mode="fieldtype">
	<xsl:value-of select="concat('FieldType', substring-after(@value_table, 'CustomFieldsValues'), 'Custom')"/>
</xsl:template>

<!-- TargetName, CustomPropertyInfo and an OperationInfoClassCustom per operation, with between
     between them -->
<xsl:template match="property" mode="attributes">
	<xsl:param name="between" select="', '"/>
	<xsl:param name="true" select="'true'"/>
	<xsl:param name="scope" select="'.'"/>
	<xsl:variable name="name" select="concat('&quot;', @name, '&quot;')"/>
	<xsl:variable name="operation" select="concat($between, 'OperationInfoClassCustom(&quot;', @value_table, '_')"/>
	<xsl:value-of select="concat('TargetName(', $name, ', ', $true, ', ', $name, ', ', $name, ')', $between, 'CustomPropertyInfo(', @id, ', &quot;', @value_table, '&quot;)')"/>
	<xsl:value-of select="concat($operation, 'INSERT&quot;, OperationTypes', $scope, 'Insert)', $operation, 'UPDATE&quot;, OperationTypes', $scope, 'Update)', $operation, 'DELETE&quot;, OperationTypes', $scope, 'Delete)')"/>
</xsl:template>
</xsl:stylesheet>
