<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in transform (Sandcastle exists only on Windows): the table of contents, namespaces
     holding their types and types their members. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:key name="api" match="api" use="@id"/>
  <xsl:template match="/">
    <topics>
      <xsl:apply-templates select="reflection/apis/api[apidata/@group='namespace']"/>
    </topics>
  </xsl:template>
  <xsl:template match="api">
    <topic id="{@id}" file="{file/@name}" title="{apidata/@name}">
      <xsl:apply-templates select="key('api', elements/element/@api)"/>
    </topic>
  </xsl:template>
</xsl:stylesheet>
