<?xml version="1.0" encoding="utf-8"?>
<!-- XSD of the table as a DataSet schema: one element per column (minOccurs 0 when nullable),
     the identity column auto-incremented and the primary key as a unique constraint. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:xs="http://www.w3.org/2001/XMLSchema" xmlns:msdata="urn:schemas-microsoft-com:xml-msdata">
	<xsl:import href="dac_common.xsl"/>
	<xsl:output method="xml" indent="yes"/>
	<xsl:variable name="types">|Int32=int|Int64=long|Int16=short|Byte=unsignedByte|Boolean=boolean|Decimal=decimal|Double=double|Single=float|DateTime=dateTime|String=string|Guid=string|Bytes=base64Binary|</xsl:variable>
	<xsl:template match="/">
		<xs:schema id="{$cls}DataSet">
			<xs:element name="{$cls}DataSet" msdata:IsDataSet="true">
				<xs:complexType>
					<xs:choice minOccurs="0" maxOccurs="unbounded">
						<xs:element name="{$name}">
							<xs:complexType>
								<xs:sequence>
									<xsl:for-each select="$cols">
										<xs:element name="{@column_name}">
											<xsl:attribute name="type">xs:<xsl:call-template name="type"/></xsl:attribute>
											<xsl:if test="@is_identity = 'YES'"><xsl:attribute name="msdata:AutoIncrement">true</xsl:attribute></xsl:if>
											<xsl:if test="@is_nullable = 'YES'"><xsl:attribute name="minOccurs">0</xsl:attribute></xsl:if>
										</xs:element>
									</xsl:for-each>
								</xs:sequence>
							</xs:complexType>
						</xs:element>
					</xs:choice>
				</xs:complexType>
				<xs:unique name="{$name}_PK" msdata:PrimaryKey="true">
					<xs:selector xpath=".//{$name}"/>
					<xsl:for-each select="$keys">
						<xs:field xpath="{@column_name}"/>
					</xsl:for-each>
				</xs:unique>
			</xs:element>
		</xs:schema>
	</xsl:template>
</xsl:stylesheet>
