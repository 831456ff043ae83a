<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_Login" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <link href="images/style.css" type="text/css" rel="stylesheet" />
    <title>后台管理</title>
</head>
<body class="frame">
<div id="menu"><a href="Right.aspx" target="fmain">管理首页</a> | <a href="../Default.aspx" target="_blank">网站首页</a>
<asp:Literal ID="ltMenu" runat="server" /></div>
<iframe name="fmain" id="fmain" src="Right.aspx"></iframe>
</body>
</html>
