<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in transform (Sandcastle exists only on Windows): one manifest topic for each api. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="/">
    <topics>
      <xsl:for-each select="reflection/apis/api">
        <topic id="{@id}"/>
      </xsl:for-each>
    </topics>
  </xsl:template>
</xsl:stylesheet>
