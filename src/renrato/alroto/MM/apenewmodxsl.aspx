<%@ Page language="c#" AutoEventWireup="false" ContentType="text/xml" Inherits="renrato.alroto.MM.apenewmodxsl" %><?xml version="1.0" encoding="UTF-8"?>
<xsl:stylesheet xmlns:xsl="http://www.w3.org/TR/WD-xsl" xmlns:rs="urn:schemas-microsoft-com:rowset" xmlns:z="#RowsetSchema">
<xsl:template match="/">
<table id="tbbody"><colgroup><%=Lstrs%></colgroup>
<xsl:for-each select="xml/rs:data/z:row/z:row">
<tr><%=Rstrs%></tr>
</xsl:for-each>
</table>
</xsl:template>
</xsl:stylesheet>
