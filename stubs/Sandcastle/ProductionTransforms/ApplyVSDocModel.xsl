<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in transform (Sandcastle exists only on Windows): the reflection data is already in the
     shape the later steps read, so it is copied. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:param name="IncludeAllMembersTopic" select="'false'"/>
  <xsl:template match="@*|node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()"/>
    </xsl:copy>
  </xsl:template>
</xsl:stylesheet>
