<%@ Page language="c#" AutoEventWireup="false" Inherits="renrato.alroto.MM._default" %>
