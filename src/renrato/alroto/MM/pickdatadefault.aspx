<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.pickdatadefault" %>
<html><head><title><%=GetString("pickdata")%></title></head>
<body>
<h3><%=GetString("pickdata")%></h3>
<form id="pick">
<input type="hidden" id="no1" value="<%=Server.HtmlEncode(no1)%>"><input type="hidden" id="no2" value="<%=Server.HtmlEncode(no2)%>">
<input type="hidden" id="searchset" value="<%=Server.HtmlEncode(searchset)%>"><input type="hidden" id="isclick" value="<%=Server.HtmlEncode(isclick)%>">
<input type="hidden" id="colname" value="<%=Server.HtmlEncode(colname)%>"><input type="hidden" id="tablename" value="<%=Server.HtmlEncode(tablename)%>">
<%=GetString("value")%>: <input id="pickvalue">
<button onclick="if (window.opener) window.opener.pickvalue = document.getElementById('pickvalue').value; window.close(); return false;"><%=GetString("ok")%></button>
</form>
</body></html>
