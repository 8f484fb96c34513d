<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.apenewmodedit" %>
<html><head><title><%=Server.HtmlEncode(modname)%></title><script src="mm.js"></script></head>
<body onload="mmload('apenewmoditem.aspx?sortby=sortno&amp;curFunc_no=<%=Server.UrlEncode(curFunc_no)%>&amp;newtb_no=<%=Server.UrlEncode(newtb_no)%>','<%=Server.UrlEncode(leditmode)%>')">
<h3><%=Server.HtmlEncode(modname)%> <%=Server.HtmlEncode(newtb_no)%></h3>
<input type="hidden" id="flowtype" value="<%=Server.HtmlEncode(flowtype)%>">
<input type="hidden" id="thistable" value="<%=thistable%>"><input type="hidden" id="thistable_i" value="<%=thistable_i%>">
<input type="hidden" id="iftag" value="<%=iftag%>">
<table id="head">
<tr><td><%=GetString("newtb_nm")%>:</td><td><input id="newtb_nm" onchange="headchange(this,'newtb_nm')"></td>
<td><%=GetString("dodt")%>:</td><td><input id="dodt" onchange="headchange(this,'dodt')"></td></tr>
<%=Hstrt%>
<tr><td><%=Server.HtmlEncode(notes1)%>:</td><td><input id="remark1" onchange="headchange(this,'remark1')"></td>
<td><%=Server.HtmlEncode(notes2)%>:</td><td><input id="remark2" onchange="headchange(this,'remark2')"></td></tr>
<tr><td><%=Server.HtmlEncode(notes3)%>:</td><td><input id="remark3" onchange="headchange(this,'remark3')"></td>
<td><%=Server.HtmlEncode(notes4)%>:</td><td><input id="remark4" onchange="headchange(this,'remark4')"></td></tr>
</table>
<% if (havebi) { %><table id="body"><tr><%=BHstrt%></tr></table><% } %>
<textarea id="xmldata" cols="100" rows="10"></textarea><br>
<button onclick="mmsave('apenewmoditem.aspx?save=1&amp;curFunc_no=<%=Server.UrlEncode(curFunc_no)%>')"><%=GetString("save")%></button>
<div id="result"></div>
</body></html>
