<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.ammsetsellist" %>
<html><head><title><%=GetString("selsetlist")%></title></head>
<body>
<h3><%=GetString("selsetlist")%></h3>
<form action="ammsetseledit.aspx" method="get">
<input type="hidden" name="thisfuncno" value="<%=thisfuncno%>">
<%=GetString("datatype")%>: <input name="datatype"> <input type="submit" value="<%=GetString("edit")%>">
</form>
<a href="ammsetseledit.aspx"><%=GetString("new")%></a>
</body></html>
