<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.CopyNewMod" %>
<html><head><title><%=GetString("copynewmod")%></title></head>
<body>
<h3><%=GetString("copynewmod")%></h3>
<form action="ammconnectsetsave.aspx" method="get">
<input type="hidden" name="save" value="0"><input type="hidden" name="falg" value="">
<%=GetString("database")%>: <input name="database">
<%=GetString("userno")%>: <input name="userno">
<input type="submit" value="<%=GetString("copy")%>">
</form>
</body></html>
