<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_Member" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>用户管理</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="plList" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th>用户管理</th></tr>
    <tr><td>用户名：<asp:TextBox ID="txtKeys" runat="server" /> 用户组：<asp:DropDownList ID="ddlGroup" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" /></td></tr>
    <tr><td>
    <asp:GridView ID="gvList" runat="server" AutoGenerateColumns="False" Width="100%" AllowPaging="True" PageSize="20" EmptyDataText="暂无会员"
        OnPageIndexChanging="gvList_PageIndexChanging" OnRowDeleting="gvList_RowDeleting" OnRowDataBound="gvList_RowDataBound">
        <Columns>
            <asp:BoundField DataField="id" HeaderText="编号" />
            <asp:BoundField DataField="reg_name" HeaderText="用户名" />
            <asp:BoundField DataField="groupname" HeaderText="用户组" />
            <asp:BoundField DataField="email" HeaderText="邮箱" />
            <asp:BoundField DataField="regtime" HeaderText="注册时间" />
            <asp:BoundField DataField="state" HeaderText="状态" />
            <asp:TemplateField HeaderText="删除">
                <ItemTemplate>
                    <asp:LinkButton ID="lbDelete" runat="server" CommandName="Delete" Text="删除" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:HyperLinkField HeaderText="编辑" Text="编辑" DataNavigateUrlFields="id" DataNavigateUrlFormatString="Member.aspx?action=add&amp;id={0}" />
        </Columns>
    </asp:GridView>
    </td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plEdit" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th colspan="2">编辑会员</th></tr>
    <tr><td width="25%" align="right">用户名：</td><td><asp:Label ID="lblName" runat="server" /></td></tr>
    <tr><td align="right">真实姓名：</td><td><asp:Label ID="lblTrueName" runat="server" /></td></tr>
    <tr><td align="right">邮箱：</td><td><asp:Label ID="lblEmail" runat="server" /></td></tr>
    <tr><td align="right">生日：</td><td><asp:Label ID="lblBirthday" runat="server" /></td></tr>
    <tr><td align="right">注册时间：</td><td><asp:Label ID="lblRegtime" runat="server" /></td></tr>
    <tr><td align="right">登录次数：</td><td><asp:Label ID="lblLogNum" runat="server" /></td></tr>
    <tr><td align="right">性别：</td><td><asp:RadioButtonList ID="rblSex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="0">女</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">用户组：</td><td><asp:DropDownList ID="ddlEditGroup" runat="server" /></td></tr>
    <tr><td align="right">状态：</td><td><asp:RadioButtonList ID="rblLogin" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">允许</asp:ListItem><asp:ListItem Value="0">等待</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">密码问题：</td><td><asp:Label ID="lblQuestion" runat="server" /></td></tr>
    <tr><td align="right">重设答案：</td><td><asp:TextBox ID="txtAnswer" runat="server" /> （留空不修改）</td></tr>
    <tr><td colspan="2" align="center"><asp:HiddenField ID="hfId" runat="server" /><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
