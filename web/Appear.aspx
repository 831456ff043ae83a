<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Appear" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <link href="images/site.css" type="text/css" rel="stylesheet" />
    <title></title>
</head>
<body>
<form id="form1" runat="server">
<div class="page">
<h2>发表文章</h2>
<asp:Panel ID="plAdd" runat="server">
<table class="form">
    <tr><td>栏目：</td><td><asp:DropDownList ID="ddlContentColumn" runat="server" /></td></tr>
    <tr><td>标题：</td><td><asp:TextBox ID="txtName" runat="server" Width="400px" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="请输入标题" CssClass="err" Display="Dynamic" /></td></tr>
    <tr><td>关键字：</td><td><asp:TextBox ID="txtKeys" runat="server" Width="400px" /></td></tr>
    <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="FCKeditor1" runat="server" ToolbarSet="Basic" /></td></tr>
    <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="发 表" OnClick="btnSave_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Label ID="lblSucess" runat="server" Text="文章发表成功!" CssClass="err" Visible="false" />
<p><a href="MemberCorpus.aspx">我的文集</a> | <a href="Default.aspx">返回首页</a></p>
</div>
</form>
</body>
</html>
