<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.ammNewseachlist" %>
<html><head><title><%=Server.HtmlEncode(curfunname)%></title><script src="mm.js"></script></head>
<body>
<h3><%=Server.HtmlEncode(curfunname)%></h3>
<input type="hidden" id="curFunc" value="<%=Server.HtmlEncode(curFunc)%>">
<textarea id="xmldata" style="display:none"><xml xmlns:rs="urn:schemas-microsoft-com:rowset" xmlns:z="#RowsetSchema"><rs:data><z:row/></rs:data></xml></textarea>
<table id="searchfields"><%=Hstrt%></table>
<asp:Repeater id="lformula" runat="server"><ItemTemplate><input type="hidden" name="formula" id="F_<%# DataBinder.Eval(Container.DataItem, "colid") %>" value="<%# Server.HtmlEncode(DataBinder.Eval(Container.DataItem, "formula").ToString()) %>" dbid="<%# DataBinder.Eval(Container.DataItem, "dbid") %>"></ItemTemplate></asp:Repeater>
</body></html>
