<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in transform (Sandcastle exists only on Windows): turns the table of contents into the
     MS Help 2 table of contents (HxT). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="/">
    <HelpTOC DTDVersion="1.0">
      <xsl:apply-templates select="topics/topic"/>
    </HelpTOC>
  </xsl:template>
  <xsl:template match="topic">
    <HelpTOCNode Url="Html\{@file}.htm" Title="{@title}">
      <xsl:apply-templates select="topic"/>
    </HelpTOCNode>
  </xsl:template>
</xsl:stylesheet>
