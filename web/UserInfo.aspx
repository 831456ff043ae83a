<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.UserInfo" %>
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
<asp:Panel ID="plInfo" runat="server">
<h2>修改资料</h2>
<table class="form">
    <tr><td>用户名：</td><td><asp:Label ID="lbUserName" runat="server" /></td></tr>
    <tr><td>电子邮件：</td><td><asp:TextBox ID="txtEmail" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtEmail" ErrorMessage="请输入电子邮件" CssClass="err" Display="Dynamic" />
        <asp:CustomValidator ID="CustomValidator2" runat="server" ControlToValidate="txtEmail" OnServerValidate="CustomValidator2_ServerValidate" ErrorMessage="该邮箱已被使用" CssClass="err" Display="Dynamic" /></td></tr>
    <tr><td>性别：</td><td><asp:RadioButtonList ID="rblSex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1" Selected="True">男</asp:ListItem>
            <asp:ListItem Value="0">女</asp:ListItem>
        </asp:RadioButtonList></td></tr>
    <tr><td>生日：</td><td><asp:Literal ID="ltdate" runat="server" /> 改为：<input type="text" name="date1" id="date1" /> (如 1990-1-1)</td></tr>
    <tr><td>真实姓名：</td><td><asp:TextBox ID="txtUname" runat="server" /></td></tr>
    <tr><td>主页：</td><td><asp:TextBox ID="txtUrl" runat="server" /></td></tr>
    <tr><td>QQ：</td><td><asp:TextBox ID="txtQq" runat="server" /></td></tr>
    <tr><td>ICQ：</td><td><asp:TextBox ID="txtIcq" runat="server" /></td></tr>
    <tr><td>MSN：</td><td><asp:TextBox ID="txtMsn" runat="server" /></td></tr>
    <tr><td>来自：</td><td><asp:TextBox ID="txtFrom" runat="server" /></td></tr>
    <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保 存" OnClick="btnSave_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plPass" runat="server">
<h2>修改密码</h2>
<table class="form">
    <tr><td>原密码：</td><td><asp:TextBox ID="txtOldPass" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtOldPass" ErrorMessage="请输入原密码" CssClass="err" Display="Dynamic" />
        <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="txtOldPass" OnServerValidate="CustomValidator1_ServerValidate" ErrorMessage="原密码错误" CssClass="err" Display="Dynamic" /></td></tr>
    <tr><td>密码问题：</td><td><asp:Label ID="lblQuestion" runat="server" /></td></tr>
    <tr><td>问题答案：</td><td><asp:TextBox ID="txtAnswer" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtAnswer" ErrorMessage="请输入问题答案" CssClass="err" Display="Dynamic" />
        <asp:CustomValidator ID="CustomValidator3" runat="server" ControlToValidate="txtAnswer" OnServerValidate="CustomValidator3_ServerValidate" ErrorMessage="问题答案错误" CssClass="err" Display="Dynamic" /></td></tr>
    <tr><td>新密码：</td><td><asp:TextBox ID="txtNewPass" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txtNewPass" ErrorMessage="请输入新密码" CssClass="err" Display="Dynamic" /></td></tr>
    <tr><td>确认新密码：</td><td><asp:TextBox ID="txtNewPass2" runat="server" TextMode="Password" />
        <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtNewPass2" ControlToCompare="txtNewPass" ErrorMessage="两次密码不一致" CssClass="err" Display="Dynamic" /></td></tr>
    <tr><td></td><td><asp:Button ID="btnPass" runat="server" Text="修 改" OnClick="btnPass_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Label ID="lblSucess" runat="server" Text="修改成功!" CssClass="err" Visible="false" />
<p><a href="Default.aspx">返回首页</a></p>
</div>
</form>
</body>
</html>
