<?xml version="1.0" encoding="utf-8"?>
<!--
  Turns the extended XML that XmlHelpBuilder writes (doc / assembly / members / member) into a
  standard .NET XML documentation file. Doc-comment markup is kept as it is; the editor's own
  tags become doc-comment markup.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>

  <xsl:template match="@*|node()">
    <xsl:copy>
      <xsl:apply-templates select="@*|node()"/>
    </xsl:copy>
  </xsl:template>

  <!-- A link to a conceptual topic. -->
  <xsl:template match="see-topic">
    <conceptualLink target="{@id}">
      <xsl:value-of select="@title"/>
    </conceptualLink>
  </xsl:template>

  <!-- A multi-column table becomes a table list: the first column is the term. -->
  <xsl:template match="table">
    <list type="table">
      <xsl:apply-templates select="header|row"/>
    </list>
  </xsl:template>
  <xsl:template match="table/header">
    <listheader>
      <xsl:apply-templates select="cell"/>
    </listheader>
  </xsl:template>
  <xsl:template match="table/row">
    <item>
      <xsl:apply-templates select="cell"/>
    </item>
  </xsl:template>
  <xsl:template match="table/*/cell[1]">
    <term>
      <xsl:apply-templates/>
    </term>
  </xsl:template>
  <xsl:template match="table/*/cell[position() &gt; 1]">
    <description>
      <xsl:apply-templates/>
    </description>
  </xsl:template>
</xsl:stylesheet>
