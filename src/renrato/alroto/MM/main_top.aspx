<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.main_top" %>
<html><body><b><%=Server.HtmlEncode((string)Session["CURSYS"])%> / <%=Server.HtmlEncode((string)Session["CURMODU"])%></b></body></html>
