<?xml version="1.0" encoding="utf-8"?>
<!--
  Turns a conceptual topic that XmlHelpBuilder writes (topic / developerConceptualDocument with
  the topic text) into a MAML developerConceptualDocument: the text outside sections is the
  introduction, then come the sections and the related topics.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns="http://ddue.schemas.microsoft.com/authoring/2003/5"
    xmlns:xlink="http://www.w3.org/1999/xlink"
    exclude-result-prefixes="xsl">
  <xsl:output method="xml" indent="yes" encoding="utf-8"/>

  <xsl:template match="/topic">
    <xsl:element name="topic" namespace="">
      <xsl:attribute name="id"><xsl:value-of select="@id"/></xsl:attribute>
      <xsl:attribute name="revisionNumber"><xsl:value-of select="@revisionNumber"/></xsl:attribute>
      <developerConceptualDocument>
        <xsl:variable name="text" select="developerConceptualDocument/node()[not(self::title)]"/>
        <introduction>
          <xsl:apply-templates select="$text[not(self::section or self::relatedTopics or self::para[section or relatedTopics])]"/>
        </introduction>
        <xsl:apply-templates select="$text/descendant-or-self::section"/>
        <relatedTopics>
          <xsl:apply-templates select="$text/descendant-or-self::relatedTopics/node()"/>
        </relatedTopics>
      </developerConceptualDocument>
    </xsl:element>
  </xsl:template>

  <!-- Loose text is put into a paragraph. -->
  <xsl:template match="text()[normalize-space() != '' and not(ancestor::para or ancestor::code or ancestor::title or ancestor::cell or ancestor::description or ancestor::term or parent::b or parent::see)]">
    <para>
      <xsl:value-of select="."/>
    </para>
  </xsl:template>

  <xsl:template match="section">
    <section>
      <title>
        <xsl:value-of select="normalize-space(.//title)"/>
      </title>
      <content>
        <xsl:apply-templates select=".//content/node()"/>
      </content>
    </section>
  </xsl:template>

  <!-- Sections and related topics are placed by the root template. -->
  <xsl:template match="para//section|para//relatedTopics|content//section"/>

  <xsl:template match="para">
    <xsl:if test="normalize-space(.) != '' or *">
      <para>
        <xsl:apply-templates/>
      </para>
    </xsl:if>
  </xsl:template>

  <xsl:template match="b">
    <legacyBold>
      <xsl:apply-templates/>
    </legacyBold>
  </xsl:template>

  <xsl:template match="code">
    <code>
      <xsl:value-of select="."/>
    </code>
  </xsl:template>

  <xsl:template match="see">
    <codeEntityReference>
      <xsl:value-of select="@cref"/>
    </codeEntityReference>
  </xsl:template>

  <xsl:template match="see-topic">
    <link xlink:href="{@id}">
      <xsl:value-of select="@title"/>
    </link>
  </xsl:template>

  <xsl:template match="img">
    <mediaLink>
      <image xlink:href="{@src}"/>
    </mediaLink>
  </xsl:template>

  <xsl:template match="paramref|typeparamref">
    <parameterReference>
      <xsl:value-of select="@name"/>
    </parameterReference>
  </xsl:template>

  <xsl:template match="list[@type='table']">
    <table>
      <xsl:apply-templates select="listheader|item"/>
    </table>
  </xsl:template>
  <xsl:template match="list[@type='table']/listheader">
    <tableHeader>
      <row>
        <xsl:apply-templates select="term|description" mode="entry"/>
      </row>
    </tableHeader>
  </xsl:template>
  <xsl:template match="list[@type='table']/item">
    <row>
      <xsl:apply-templates select="term|description" mode="entry"/>
    </row>
  </xsl:template>

  <xsl:template match="list">
    <list>
      <xsl:attribute name="class">
        <xsl:choose>
          <xsl:when test="@type='number'">ordered</xsl:when>
          <xsl:otherwise>bullet</xsl:otherwise>
        </xsl:choose>
      </xsl:attribute>
      <xsl:for-each select="item">
        <listItem>
          <para>
            <xsl:apply-templates select="description/node()|term/node()"/>
          </para>
        </listItem>
      </xsl:for-each>
    </list>
  </xsl:template>

  <xsl:template match="table">
    <table>
      <xsl:for-each select="header">
        <tableHeader>
          <row>
            <xsl:apply-templates select="cell" mode="entry"/>
          </row>
        </tableHeader>
      </xsl:for-each>
      <xsl:for-each select="row">
        <row>
          <xsl:apply-templates select="cell" mode="entry"/>
        </row>
      </xsl:for-each>
    </table>
  </xsl:template>

  <xsl:template match="*" mode="entry">
    <entry>
      <para>
        <xsl:apply-templates/>
      </para>
    </entry>
  </xsl:template>

  <!-- MAML's own inline elements and anything else are moved into the MAML namespace. -->
  <xsl:template match="*">
    <xsl:element name="{local-name()}">
      <xsl:copy-of select="@*"/>
      <xsl:apply-templates/>
    </xsl:element>
  </xsl:template>

  <xsl:template match="text()">
    <xsl:value-of select="."/>
  </xsl:template>
</xsl:stylesheet>
