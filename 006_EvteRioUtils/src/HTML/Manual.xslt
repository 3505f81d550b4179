<?xml version="1.0" encoding="utf-8"?>
<!--
  Turns the text of one manual section (the <text> element that holds it) into an HTML fragment.
  The extension object urn:help-maker:manager-xslt is ManagerXSLT.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:helpMaker2="urn:help-maker:manager-xslt"
    xmlns:xlink="http://www.w3.org/1999/xlink"
    exclude-result-prefixes="helpMaker2 xlink">
  <xsl:output method="html" omit-xml-declaration="yes" indent="no"/>

  <xsl:template match="/text|text">
    <div class="text">
      <xsl:apply-templates/>
    </div>
  </xsl:template>

  <!-- Line breaks of the editor leave empty paragraphs behind; they are dropped. -->
  <xsl:template match="para[normalize-space() = '' and not(*)]"/>

  <xsl:template match="para">
    <p>
      <xsl:apply-templates/>
    </p>
  </xsl:template>

  <xsl:template match="b">
    <b>
      <xsl:apply-templates/>
    </b>
  </xsl:template>

  <xsl:template match="code">
    <pre class="code"><xsl:value-of select="."/></pre>
  </xsl:template>

  <xsl:template match="see">
    <span class="link">
      <xsl:value-of select="helpMaker2:GetCrefCaption(string(@cref))"/>
    </span>
  </xsl:template>

  <xsl:template match="see-topic">
    <span class="link">
      <xsl:value-of select="@title"/>
    </span>
  </xsl:template>

  <xsl:template match="img">
    <img src="{helpMaker2:GetImageLocalPath(string(@src))}" alt=""/>
  </xsl:template>

  <xsl:template match="paramref|typeparamref">
    <i>
      <xsl:value-of select="@name"/>
    </i>
  </xsl:template>

  <xsl:template match="list[@type='bullet']">
    <ul>
      <xsl:apply-templates select="item"/>
    </ul>
  </xsl:template>

  <xsl:template match="list[@type='number']">
    <ol>
      <xsl:apply-templates select="item"/>
    </ol>
  </xsl:template>

  <xsl:template match="list/item">
    <li>
      <xsl:apply-templates select="term/node()|description/node()"/>
    </li>
  </xsl:template>

  <xsl:template match="list[@type='table']">
    <table>
      <xsl:for-each select="listheader|item">
        <tr>
          <xsl:for-each select="term|description">
            <xsl:call-template name="cell"/>
          </xsl:for-each>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>

  <xsl:template match="table">
    <table>
      <xsl:for-each select="header|row">
        <tr>
          <xsl:for-each select="cell">
            <xsl:call-template name="cell"/>
          </xsl:for-each>
        </tr>
      </xsl:for-each>
    </table>
  </xsl:template>

  <!-- Header cells are th, the others td. -->
  <xsl:template name="cell">
    <xsl:choose>
      <xsl:when test="parent::header or parent::listheader">
        <th><xsl:apply-templates/></th>
      </xsl:when>
      <xsl:otherwise>
        <td><xsl:apply-templates/></td>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>

  <xsl:template match="section">
    <div class="section">
      <xsl:element name="{helpMaker2:GetHeadingHtmlTagName()}">
        <xsl:value-of select="normalize-space(.//title)"/>
      </xsl:element>
      <xsl:apply-templates select=".//content/node()"/>
    </div>
  </xsl:template>

  <xsl:template match="relatedTopics">
    <div class="seeAlso">
      <xsl:element name="{helpMaker2:GetHeadingHtmlTagName()}">See Also</xsl:element>
      <xsl:apply-templates/>
    </div>
  </xsl:template>

  <!-- Any other element, such as the inline elements of conceptual topics, keeps its text. -->
  <xsl:template match="*">
    <span class="{local-name()}">
      <xsl:apply-templates/>
    </span>
  </xsl:template>
</xsl:stylesheet>
