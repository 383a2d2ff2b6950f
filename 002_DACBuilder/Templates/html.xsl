<?xml version="1.0" encoding="utf-8"?>
<!-- HTML form with a label and a text input per column. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="html" indent="yes"/>
	<xsl:template match="/">
		<xsl:for-each select="//table">
			<html>
				<head><title><xsl:value-of select="@friendly_name"/></title></head>
				<body>
					<form id="frm{@name}" method="post">
						<table>
							<xsl:for-each select="column">
								<tr>
									<td><label for="txt{@column_name}"><xsl:value-of select="@column_friendly_name"/></label></td>
									<td>
										<input type="text" id="txt{@column_name}" name="{@column_name}">
											<xsl:if test="@character_maximum_length > 0"><xsl:attribute name="maxlength"><xsl:value-of select="@character_maximum_length"/></xsl:attribute></xsl:if>
											<xsl:if test="@is_identity = 'YES'"><xsl:attribute name="readonly">readonly</xsl:attribute></xsl:if>
										</input>
									</td>
								</tr>
							</xsl:for-each>
						</table>
						<input type="submit" value="Save"/>
					</form>
				</body>
			</html>
		</xsl:for-each>
	</xsl:template>
</xsl:stylesheet>
