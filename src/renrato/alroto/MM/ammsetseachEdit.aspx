<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.ammsetseachEdit" %>
<html><head><title><%=GetString("seachset")%></title><script src="mm.js"></script></head>
<body onload="mmload('ammsetseachItem.aspx?modset_no=<%=Server.UrlEncode(modset_no)%>','<%=Server.UrlEncode(leditmode)%>')">
<h3><%=GetString("seachset")%> <%=Server.HtmlEncode(modset_no)%></h3>
<input type="hidden" id="flowtype" value="<%=Server.HtmlEncode(flowtype)%>">
<%=GetString("datatype")%>: <select id="datatype">
<asp:Repeater id="DATATP_1" runat="server"><ItemTemplate><option value="<%# DataBinder.Eval(Container.DataItem, "pvalue") %>"><%# DataBinder.Eval(Container.DataItem, "pvaluedesc") %></option></ItemTemplate></asp:Repeater>
<asp:Repeater id="DATATP_2" runat="server"><ItemTemplate><option value="<%# DataBinder.Eval(Container.DataItem, "pvalue") %>"><%# DataBinder.Eval(Container.DataItem, "pvaluedesc") %></option></ItemTemplate></asp:Repeater>
</select>
<asp:Repeater id="RDCHK_1" runat="server"><ItemTemplate><input type="radio" name="rdchk1" value="<%# DataBinder.Eval(Container.DataItem, "pvalue") %>"><%# DataBinder.Eval(Container.DataItem, "pvaluedesc") %></ItemTemplate></asp:Repeater>
<asp:Repeater id="RDCHK_2" runat="server"><ItemTemplate><input type="radio" name="rdchk2" value="<%# DataBinder.Eval(Container.DataItem, "pvalue") %>"><%# DataBinder.Eval(Container.DataItem, "pvaluedesc") %></ItemTemplate></asp:Repeater>
<br><textarea id="xmldata" cols="100" rows="15"></textarea><br>
<button onclick="mmsave('ammsetseachItem.aspx?save=1')"><%=GetString("save")%></button>
<div id="result"></div>
</body></html>
