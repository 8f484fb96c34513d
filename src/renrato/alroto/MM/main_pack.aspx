<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM.main_pack" %>
<html><head><title>MM</title></head>
<frameset rows="50,*">
<frame name="top" src="main_top.aspx">
<frameset cols="200,*">
<frame name="left" src="main_left.aspx">
<frame name="main" src="about:blank">
</frameset>
</frameset></html>
