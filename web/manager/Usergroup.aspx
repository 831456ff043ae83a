<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_Usergroup" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>用户组管理</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="plList" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th>用户组管理 <a href="Usergroup.aspx?action=add" style="color:#fff">添加</a></th></tr>
    <tr><td>
    <asp:GridView ID="gvList" runat="server" AutoGenerateColumns="False" Width="100%"
        OnRowDataBound="gvList_RowDataBound" OnRowDeleting="gvList_RowDeleting">
        <Columns>
            <asp:BoundField DataField="id" HeaderText="编号" />
            <asp:BoundField DataField="groupname" HeaderText="用户组" />
            <asp:BoundField DataField="usertotal" HeaderText="会员数" />
            <asp:TemplateField HeaderText="删除">
                <ItemTemplate>
                    <asp:LinkButton ID="lbDelete" runat="server" CommandName="Delete" Text="删除" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:HyperLinkField HeaderText="编辑" Text="编辑" DataNavigateUrlFields="id" DataNavigateUrlFormatString="Usergroup.aspx?action=add&amp;id={0}" />
            <asp:HyperLinkField HeaderText="会员" Text="会员列表" DataNavigateUrlFields="id" DataNavigateUrlFormatString="UserList.aspx?id={0}" />
        </Columns>
    </asp:GridView>
    </td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plEdit" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th colspan="2">编辑用户组</th></tr>
    <tr><td width="25%" align="right">组名：</td><td><asp:TextBox ID="txtName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" ErrorMessage="请填写组名" CssClass="err" /></td></tr>
    <tr><td align="right">允许登录：</td><td><asp:RadioButtonList ID="rblIsLogin" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">登录时段（如 8|23）：</td><td><asp:TextBox ID="txtOpenTime" runat="server" /></td></tr>
    <tr><td align="right">限制登录时段：</td><td><asp:RadioButtonList ID="rblIsClose" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">每日投票数：</td><td><asp:TextBox ID="txtVote" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtVote" ErrorMessage="请填写" CssClass="err" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtVote" ValidationExpression="\d+" ErrorMessage="请填写数字" CssClass="err" Display="Dynamic" /></td></tr>
    <tr><td align="right">每日评论数：</td><td><asp:TextBox ID="txtReview" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtReview" ErrorMessage="请填写" CssClass="err" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtReview" ValidationExpression="\d+" ErrorMessage="请填写数字" CssClass="err" Display="Dynamic" /></td></tr>
    <tr><td align="right">允许评论：</td><td><asp:RadioButtonList ID="rblReview" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">评论需审核：</td><td><asp:RadioButtonList ID="rblchkReview" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">允许发表文章：</td><td><asp:RadioButtonList ID="rblPost" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">文章需审核：</td><td><asp:RadioButtonList ID="rblchkPost" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="0">否</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">其他：</td><td><asp:TextBox ID="txtNum" runat="server" /></td></tr>
    <tr><td colspan="2" align="center"><asp:HiddenField ID="hfId" runat="server" /><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
