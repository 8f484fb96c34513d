<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.ammsetlist" %>
<html><head><title><%=GetString("modsetlist")%></title></head>
<body>
<h3><%=GetString("modsetlist")%></h3>
<form action="apemodsetedit.aspx" method="get">
<input type="hidden" name="thisfuncno" value="<%=thisfuncno%>"><input type="hidden" name="editmode" value="2">
<%=GetString("modset_no")%>: <input name="modset_no"> <input type="submit" value="<%=GetString("edit")%>">
</form>
<form action="apenewmodlist.aspx" method="get">
<%=GetString("modset_no")%>: <input name="pCurfunc"> <input type="submit" value="<%=GetString("newmodlist")%>">
</form>
<a href="apemodsetedit.aspx?editmode=1"><%=GetString("new")%></a>
</body></html>
