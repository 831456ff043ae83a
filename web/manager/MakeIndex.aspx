<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_MakeIndex" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <title>生成首页</title>
</head>
<body>
<form id="form1" runat="server">
<table cellpadding="3" cellspacing="1" align="center" class="tableborder" style="width:98%">
    <tr><th colspan="2" height="25">生成首页</th></tr>
    <tr>
        <td width="20%" align="right">使用模版：</td>
        <td><asp:DropDownList ID="ddlTemplate" runat="server" /></td>
    </tr>
    <tr>
        <td></td>
        <td><asp:Button ID="Button1" runat="server" Text="生成首页" OnClick="Button1_Click" /> 写入网站根目录的 default.htm</td>
    </tr>
</table>
</form>
</body>
</html>
