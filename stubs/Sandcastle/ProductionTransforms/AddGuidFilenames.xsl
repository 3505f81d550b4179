<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in transform (Sandcastle exists only on Windows): gives each api the name of its page,
     made from its id. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="@*|node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()"/>
    </xsl:copy>
  </xsl:template>
  <xsl:template match="api">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()"/>
      <file name="{translate(@id, ':.`#()[]{},@*&lt;&gt; ', '________________')}"/>
    </xsl:copy>
  </xsl:template>
</xsl:stylesheet>
