<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.apemodsetedit" %>
<html><head><title><%=GetString("modset")%></title><script src="mm.js"></script></head>
<body onload="mmload('apemodsetitem.aspx?modset_no=<%=Server.UrlEncode(modset_no)%>','<%=Server.UrlEncode(leditmode)%>')">
<h3><%=GetString("modset")%> <%=Server.HtmlEncode(modset_no)%></h3>
<input type="hidden" id="flowtype" value="<%=Server.HtmlEncode(flowtype)%>">
<%=GetString("readonly")%>: <asp:Repeater id="RDCHK_1" runat="server"><ItemTemplate><input type="radio" name="rdchk1" value="<%# DataBinder.Eval(Container.DataItem, "pvalue") %>"><%# DataBinder.Eval(Container.DataItem, "pvaluedesc") %></ItemTemplate></asp:Repeater>
<%=GetString("readonly")%>: <asp:Repeater id="RDCHK_2" runat="server"><ItemTemplate><input type="radio" name="rdchk2" value="<%# DataBinder.Eval(Container.DataItem, "pvalue") %>"><%# DataBinder.Eval(Container.DataItem, "pvaluedesc") %></ItemTemplate></asp:Repeater><br>
<%=GetString("headtype")%>: <select id="datatype1"><asp:Repeater id="DATATP_1" runat="server"><ItemTemplate><option value="<%# DataBinder.Eval(Container.DataItem, "pvalue") %>"><%# DataBinder.Eval(Container.DataItem, "pvaluedesc") %></option></ItemTemplate></asp:Repeater></select>
<%=GetString("bodytype")%>: <select id="datatype2"><asp:Repeater id="DATATP_2" runat="server"><ItemTemplate><option value="<%# DataBinder.Eval(Container.DataItem, "pvalue") %>"><%# DataBinder.Eval(Container.DataItem, "pvaluedesc") %></option></ItemTemplate></asp:Repeater></select>
<br><textarea id="xmldata" cols="100" rows="15"></textarea><br>
<button onclick="mmsave('apemodsetitem.aspx?save=1')"><%=GetString("save")%></button>
<div id="result"></div>
</body></html>
