<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:import href="CustomFields_sql.xsl"/>
<xsl:template match="/"><xsl:apply-templates select="$schema/routine[@name='CustomFieldsTableColumn_SELECT_ByFKTable']"/></xsl:template>
</xsl:stylesheet>
