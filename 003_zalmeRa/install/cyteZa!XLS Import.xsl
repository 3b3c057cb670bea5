<?xml version="1.0" encoding="utf-8"?>
<!-- The built-in template: the first worksheet of an Excel XML spreadsheet becomes a map with the
     worksheet's name as central topic and a subtopic per row, from the row's first cell. -->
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
              </ap:Topic>
            </xsl:for-each>
          </ap:SubTopics>
        </ap:Topic>
      </ap:OneTopic>
    </ap:Map>
  </xsl:template>
</xsl:stylesheet>
