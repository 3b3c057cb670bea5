<?xml version="1.0" encoding="utf-8"?>
<!-- A map as an HTML page: the central topic as heading and a table with a row per main topic,
     its subtopics in the cells after it. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:ap="http://schemas.mindjet.com/MindManager/Application/2003"
    exclude-result-prefixes="ap">
  <xsl:output method="html" indent="yes"/>
  <xsl:template match="/">
    <xsl:variable name="central" select="ap:Map/ap:OneTopic/ap:Topic"/>
    <html>
      <head>
        <title><xsl:value-of select="$central/ap:Text/@PlainText"/></title>
      </head>
      <body>
        <h1><xsl:value-of select="$central/ap:Text/@PlainText"/></h1>
        <table border="1">
          <xsl:for-each select="$central/ap:SubTopics/ap:Topic">
            <tr>
              <th><xsl:value-of select="ap:Text/@PlainText"/></th>
              <xsl:for-each select="ap:SubTopics/ap:Topic">
                <td><xsl:value-of select="ap:Text/@PlainText"/></td>
              </xsl:for-each>
            </tr>
          </xsl:for-each>
        </table>
      </body>
    </html>
  </xsl:template>
</xsl:stylesheet>
