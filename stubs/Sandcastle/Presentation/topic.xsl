<?xml version="1.0" encoding="utf-8"?>
<!-- Stand-in presentation transform (Sandcastle exists only on Windows): one HTML page from what
     BuildAssembler gathered for a topic: reflection data, doc comments or a MAML topic, the
     companion file, shared content and help attributes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:ddue="http://ddue.schemas.microsoft.com/authoring/2003/5"
    xmlns:xlink="http://www.w3.org/1999/xlink"
    exclude-result-prefixes="ddue xlink">
  <xsl:output method="html" indent="yes" encoding="utf-8"/>

  <xsl:variable name="api" select="/document/entry[@index='reflection']/api"/>
  <xsl:variable name="comments" select="/document/entry[@index='comments']/*"/>
  <xsl:variable name="title">
    <xsl:choose>
      <xsl:when test="/document/entry[@index='companion']/topic/title">
        <xsl:value-of select="/document/entry[@index='companion']/topic/title"/>
      </xsl:when>
      <xsl:when test="$api">
        <xsl:value-of select="concat($api/apidata/@name, ' ', $api/apidata/@subgroup, substring($api/apidata/@group, 1, number(not($api/apidata/@subgroup)) * 100))"/>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="/document/@id"/>
      </xsl:otherwise>
    </xsl:choose>
  </xsl:variable>

  <xsl:template match="/document">
    <html>
      <head>
        <title><xsl:value-of select="$title"/></title>
        <link rel="stylesheet" type="text/css" href="../Styles/presentation.css"/>
        <xsl:for-each select="attributes/attribute">
          <meta name="{@name}" content="{@value}"/>
        </xsl:for-each>
      </head>
      <body>
        <div class="header"><xsl:value-of select="content/item[@id='runningHeaderText']"/></div>
        <h1><xsl:value-of select="$title"/></h1>
        <xsl:apply-templates select="$comments/summary"/>
        <xsl:if test="$comments/typeparam|$comments/param">
          <h2>Parameters</h2>
          <dl>
            <xsl:for-each select="$comments/typeparam|$comments/param">
              <dt><i><xsl:value-of select="@name"/></i></dt>
              <dd><xsl:apply-templates/></dd>
            </xsl:for-each>
          </dl>
        </xsl:if>
        <xsl:for-each select="$comments/returns|$comments/value">
          <h2>Return Value</h2>
          <xsl:apply-templates/>
        </xsl:for-each>
        <xsl:for-each select="$comments/remarks">
          <h2>Remarks</h2>
          <xsl:apply-templates/>
        </xsl:for-each>
        <xsl:for-each select="$comments/example">
          <h2>Example</h2>
          <xsl:apply-templates/>
        </xsl:for-each>
        <xsl:if test="$comments/exception">
          <h2>Exceptions</h2>
          <table>
            <xsl:for-each select="$comments/exception">
              <tr><td><xsl:value-of select="substring-after(@cref, ':')"/></td><td><xsl:apply-templates/></td></tr>
            </xsl:for-each>
          </table>
        </xsl:if>
        <xsl:if test="$api/elements/element">
          <h2>Members</h2>
          <ul>
            <xsl:for-each select="$api/elements/element">
              <li><xsl:value-of select="substring-after(@api, ':')"/></li>
            </xsl:for-each>
          </ul>
        </xsl:if>
        <xsl:apply-templates select="$comments/ddue:developerConceptualDocument"/>
        <xsl:if test="$comments/seealso">
          <h2>See Also</h2>
          <ul>
            <xsl:for-each select="$comments/seealso">
              <li><xsl:value-of select="."/></li>
            </xsl:for-each>
          </ul>
        </xsl:if>
        <div class="footer">
          <xsl:variable name="feedback" select="content/item[@id='fb_alias']"/>
          <xsl:value-of select="content/item[@id='fb_company']"/>
          <xsl:text> </xsl:text>
          <xsl:value-of select="content/item[@id='fb_product']"/>
          <xsl:text> </xsl:text>
          <xsl:value-of select="content/item[@id='fb_docversion']"/>
          <xsl:if test="normalize-space($feedback)">
            <xsl:text> </xsl:text>
            <a href="mailto:{$feedback}">Send feedback</a>
          </xsl:if>
        </div>
      </body>
    </html>
  </xsl:template>

  <!-- Doc comments. -->
  <xsl:template match="summary">
    <div class="summary"><xsl:apply-templates/></div>
  </xsl:template>
  <xsl:template match="para|ddue:para">
    <p><xsl:apply-templates/></p>
  </xsl:template>
  <xsl:template match="b|ddue:legacyBold">
    <b><xsl:apply-templates/></b>
  </xsl:template>
  <xsl:template match="code|ddue:code">
    <pre><xsl:value-of select="."/></pre>
  </xsl:template>
  <xsl:template match="see|seealso">
    <span class="link"><xsl:value-of select="substring-after(@cref, ':')"/></span>
  </xsl:template>
  <xsl:template match="ddue:codeEntityReference">
    <span class="link"><xsl:value-of select="substring-after(., ':')"/></span>
  </xsl:template>
  <xsl:template match="conceptualLink|ddue:link">
    <span class="link"><xsl:value-of select="."/></span>
  </xsl:template>
  <xsl:template match="paramref|typeparamref|ddue:parameterReference">
    <i><xsl:value-of select="@name|self::ddue:parameterReference"/></i>
  </xsl:template>
  <xsl:template match="img">
    <img src="../Media/{@src}" alt=""/>
  </xsl:template>
  <xsl:template match="ddue:mediaLink">
    <img src="../Media/{ddue:image/@xlink:href}" alt=""/>
  </xsl:template>
  <xsl:template match="list[@type='number']">
    <ol><xsl:apply-templates select="item"/></ol>
  </xsl:template>
  <xsl:template match="list[@type='table']">
    <table><xsl:apply-templates select="listheader|item" mode="row"/></table>
  </xsl:template>
  <xsl:template match="list">
    <ul><xsl:apply-templates select="item"/></ul>
  </xsl:template>
  <xsl:template match="item">
    <li><xsl:apply-templates/></li>
  </xsl:template>
  <xsl:template match="*" mode="row">
    <tr><xsl:for-each select="*"><td><xsl:apply-templates/></td></xsl:for-each></tr>
  </xsl:template>

  <!-- MAML topics. -->
  <xsl:template match="ddue:developerConceptualDocument">
    <xsl:apply-templates select="ddue:introduction/node()"/>
    <xsl:apply-templates select="ddue:section"/>
    <xsl:if test="ddue:relatedTopics/*">
      <h2>See Also</h2>
      <xsl:apply-templates select="ddue:relatedTopics/node()"/>
    </xsl:if>
  </xsl:template>
  <xsl:template match="ddue:section">
    <h2><xsl:value-of select="ddue:title"/></h2>
    <xsl:apply-templates select="ddue:content/node()"/>
  </xsl:template>
  <xsl:template match="ddue:list[@class='ordered']">
    <ol><xsl:apply-templates select="ddue:listItem"/></ol>
  </xsl:template>
  <xsl:template match="ddue:list">
    <ul><xsl:apply-templates select="ddue:listItem"/></ul>
  </xsl:template>
  <xsl:template match="ddue:listItem">
    <li><xsl:apply-templates/></li>
  </xsl:template>
  <xsl:template match="ddue:table">
    <table><xsl:apply-templates select=".//ddue:row"/></table>
  </xsl:template>
  <xsl:template match="ddue:row">
    <tr><xsl:for-each select="ddue:entry"><td><xsl:apply-templates/></td></xsl:for-each></tr>
  </xsl:template>
</xsl:stylesheet>
