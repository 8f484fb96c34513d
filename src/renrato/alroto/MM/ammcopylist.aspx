<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.ammcopylist" %>
<html><head><title><%=GetString("copylist")%></title></head>
<body>
<h3><%=GetString("copylist")%></h3>
<a href="CopyNewMod.aspx"><%=GetString("copynewmod")%></a>
</body></html>
