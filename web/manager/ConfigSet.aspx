<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_ConfigSet" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>系统设定</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="Panel1" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th colspan="2">系统设定</th></tr>
    <tr><td width="25%" align="right">网站名称：</td><td><asp:TextBox ID="txtName" runat="server" Width="300" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="请填写网站名称" CssClass="err" /></td></tr>
    <tr><td align="right">网站地址：</td><td><asp:TextBox ID="txtUrl" runat="server" Width="300" /></td></tr>
    <tr><td align="right">网站开放：</td><td><asp:RadioButtonList ID="rblOpen" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">开放</asp:ListItem><asp:ListItem Value="0">关闭</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">关闭提示：</td><td><asp:TextBox ID="txtMessage" runat="server" Width="300" /></td></tr>
    <tr><td align="right">关键字（用|分隔）：</td><td><asp:TextBox ID="txtKeys" runat="server" Width="300" /></td></tr>
    <tr><td align="right">网站描述：</td><td><asp:TextBox ID="txtDescription" runat="server" Width="300" /></td></tr>
    <tr><td align="right">限制开放时间：</td><td><asp:RadioButtonList ID="rblClose" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">开放时间（如 8|23）：</td><td><asp:TextBox ID="txtOpenTime" runat="server" /></td></tr>
    <tr><td align="right">在线统计：</td><td><asp:RadioButtonList ID="rblOnline" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">开启</asp:ListItem><asp:ListItem Value="0">关闭</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">在线时间（分钟）：</td><td><asp:TextBox ID="txtOnline" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtOnline" ErrorMessage="请填写" CssClass="err" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtOnline" ValidationExpression="\d+" ErrorMessage="请填写数字" CssClass="err" Display="Dynamic" /></td></tr>
    <tr><td align="right">页面模式：</td><td><asp:RadioButtonList ID="rblSkin" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">动态页面</asp:ListItem><asp:ListItem Value="0">静态HTML</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">文章来源（用;分隔）：</td><td><asp:TextBox ID="txtSource" runat="server" TextMode="MultiLine" Rows="3" Width="300" /></td></tr>
    <tr><td align="right">过滤字词（用;分隔）：</td><td><asp:TextBox ID="txtBadWord" runat="server" TextMode="MultiLine" Rows="3" Width="300" /></td></tr>
    <tr><td align="right">允许注册：</td><td><asp:RadioButtonList ID="rblReg" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">允许</asp:ListItem><asp:ListItem Value="0">不允许</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">一个邮箱只能注册一次：</td><td><asp:RadioButtonList ID="rblEmail" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">新会员审核：</td><td><asp:RadioButtonList ID="rblAdmin" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="0">直接通过</asp:ListItem><asp:ListItem Value="1">需要审核</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">列表每页条数：</td><td><asp:TextBox ID="txtPageCount" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtPageCount" ErrorMessage="请填写" CssClass="err" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtPageCount" ValidationExpression="\d+" ErrorMessage="请填写数字" CssClass="err" Display="Dynamic" /></td></tr>
    <tr><td align="right">允许评论：</td><td><asp:RadioButtonList ID="rblReview" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">允许</asp:ListItem><asp:ListItem Value="0">不允许</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">联系邮箱：</td><td><asp:TextBox ID="txtMail" runat="server" Width="300" /></td></tr>
    <tr><td align="right">邮件帐号：</td><td><asp:TextBox ID="txtMailName" runat="server" /></td></tr>
    <tr><td align="right">邮件密码：</td><td><asp:TextBox ID="txtMailPass" runat="server" /></td></tr>
    <tr><td align="right">SMTP服务器：</td><td><asp:TextBox ID="txtMailSmtp" runat="server" /></td></tr>
    <tr><td colspan="2" align="center"><asp:Button ID="Button1" runat="server" Text="保存设置" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
