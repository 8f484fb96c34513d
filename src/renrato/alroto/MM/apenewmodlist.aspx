<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.apenewmodlist" %>
<html><head><title><%=Server.HtmlEncode(curfunname)%></title></head>
<body>
<h3><%=Server.HtmlEncode(curfunname)%></h3>
<form action="apenewmodedit.aspx" method="get">
<input type="hidden" name="curFunc_no" value="<%=Server.HtmlEncode(curFunc)%>"><input type="hidden" name="editmode" value="2">
<%=GetString("newtb_no")%>: <input name="newtb_no"> <input type="submit" value="<%=GetString("edit")%>">
</form>
<a href="apenewmodedit.aspx?editmode=1&amp;curFunc_no=<%=Server.UrlEncode(curFunc)%>"><%=GetString("new")%></a>
<a href="apenewmodxsl.aspx"><%=GetString("bodyxsl")%></a>
</body></html>
