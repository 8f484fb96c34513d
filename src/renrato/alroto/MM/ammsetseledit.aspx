<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.ammsetseledit" %>
<html><head><title><%=GetString("selset")%></title><script src="mm.js"></script></head>
<body onload="mmload('ammsetselItem.aspx?datatype=<%=Server.UrlEncode(datatype)%>','<%=String.IsNullOrEmpty(datatype)?"1":"2"%>')">
<h3><%=GetString("selset")%> <%=Server.HtmlEncode(datatype)%></h3>
<textarea id="xmldata" cols="100" rows="15"></textarea><br>
<button onclick="mmsave('ammsetselItem.aspx?save=1')"><%=GetString("save")%></button>
<div id="result"></div>
</body></html>
