<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.main_left" %>
<html><body>
<a href="ammsetsellist.aspx" target="main">Selection settings</a><br>
<a href="ammsetseachlist.aspx" target="main">Search settings</a><br>
<a href="ammsetlist.aspx" target="main">Form models</a><br>
<a href="ammcopylist.aspx" target="main">Copy settings</a><br>
</body></html>
