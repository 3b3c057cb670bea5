<?xml version="1.0" encoding="utf-8"?>
<!-- The first worksheet of an Excel XML spreadsheet becomes a map with the worksheet's name as
     central topic and a subtopic per row, from the row's first cell; the row's other cells, one
     per line, become that topic's notes. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
    xmlns:ss="urn:schemas-microsoft-com:office:spreadsheet"
    xmlns:ap="http://schemas.mindjet.com/MindManager/Application/2003"
    exclude-result-prefixes="ss">
  <xsl:output method="xml" indent="yes"/>
  <xsl:template match="/">
    <xsl:variable name="sheet" select="ss:Workbook/ss:Worksheet[1]"/>
    <ap:Map>
      <ap:OneTopic>
        <ap:Topic>
          <ap:Text PlainText="{$sheet/@ss:Name}"/>
          <ap:SubTopics>
            <xsl:for-each select="$sheet/ss:Table/ss:Row">
              <ap:Topic>
                <ap:Text PlainText="{ss:Cell[1]/ss:Data}"/>
                <xsl:if test="ss:Cell[position() &gt; 1]">
                  <ap:NotesGroup>
                    <ap:NotesXhtmlData>
                      <xsl:attribute name="PreviewPlainText">
                        <xsl:for-each select="ss:Cell[position() &gt; 1]">
                          <xsl:if test="position() &gt; 1"><xsl:text>&#10;</xsl:text></xsl:if>
                          <xsl:value-of select="ss:Data"/>
                        </xsl:for-each>
                      </xsl:attribute>
                    </ap:NotesXhtmlData>
                  </ap:NotesGroup>
                </xsl:if>
              </ap:Topic>
            </xsl:for-each>
          </ap:SubTopics>
        </ap:Topic>
      </ap:OneTopic>
    </ap:Map>
  </xsl:template>
</xsl:stylesheet>
