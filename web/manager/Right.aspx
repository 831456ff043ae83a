<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_Right" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>网站统计</title></head>
<body>
<form id="form1" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th colspan="2">网站统计</th></tr>
    <tr><td width="30%" align="right">栏目总数：</td><td><asp:Label ID="Label1" runat="server" /></td></tr>
    <tr><td align="right">文章总数：</td><td><asp:Label ID="Label2" runat="server" /></td></tr>
    <tr><td align="right">待审文章：</td><td><asp:Label ID="Label3" runat="server" /></td></tr>
    <tr><td align="right">注册会员：</td><td><asp:Label ID="Label4" runat="server" /></td></tr>
    <tr><td align="right">评论总数：</td><td><asp:Label ID="Label5" runat="server" /></td></tr>
</table>
</form>
</body>
</html>
