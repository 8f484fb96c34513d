<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.ammsetseachlist" %>
<html><head><title><%=GetString("seachlist")%></title></head>
<body>
<h3><%=GetString("seachlist")%></h3>
<form action="ammsetseachEdit.aspx" method="get">
<input type="hidden" name="thisfuncno" value="<%=thisfuncno%>"><input type="hidden" name="editmode" value="2">
<%=GetString("modset_no")%>: <input name="modset_no"> <input type="submit" value="<%=GetString("edit")%>">
</form>
<form action="ammNewseachlist.aspx" method="get">
<%=GetString("modset_no")%>: <input name="pCurfunc"> <input type="submit" value="<%=GetString("search")%>">
</form>
<a href="ammsetseachEdit.aspx?editmode=1"><%=GetString("new")%></a>
</body></html>
