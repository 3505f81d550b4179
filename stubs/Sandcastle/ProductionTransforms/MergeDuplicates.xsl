<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in transform (Sandcastle exists only on Windows): keeps the first api of each id. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:key name="api" match="api" use="@id"/>
  <xsl:template match="@*|node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()"/>
    </xsl:copy>
  </xsl:template>
  <xsl:template match="api[generate-id() != generate-id(key('api', @id)[1])]"/>
</xsl:stylesheet>
