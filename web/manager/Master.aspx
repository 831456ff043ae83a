<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_Master" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>管理员管理</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="plList" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th>管理员管理 <a href="Master.aspx?action=add" style="color:#fff">添加</a></th></tr>
    <tr><td>
    <asp:GridView ID="gvMasterList" runat="server" AutoGenerateColumns="False" Width="100%"
        OnRowDataBound="gvMasterList_RowDataBound" OnRowDeleting="gvMasterList_RowDeleting" OnRowEditing="gvMasterList_RowEditing">
        <Columns>
            <asp:BoundField DataField="master_ID" HeaderText="编号" />
            <asp:BoundField DataField="master_name" HeaderText="管理员" />
            <asp:BoundField DataField="lastime" HeaderText="最后登录" />
            <asp:BoundField DataField="lastip" HeaderText="登录IP" />
            <asp:BoundField DataField="state" HeaderText="状态" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <asp:LinkButton ID="LinkButton1" runat="server" Text="修改" OnCommand="LinkButton1_Command" CommandArgument='<%# Eval("master_ID") %>' />
                    <asp:LinkButton ID="lbPower" runat="server" CommandName="Edit" Text="权限" />
                    <asp:LinkButton ID="lbDelete" runat="server" CommandName="Delete" Text="删除" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    </td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plAdd" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th colspan="2">编辑管理员</th></tr>
    <tr><td width="25%" align="right">管理员名：</td><td><asp:TextBox ID="txtMasterName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator11" runat="server" ControlToValidate="txtMasterName" ErrorMessage="请填写管理员名" CssClass="err" Display="Dynamic" />
        <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="txtMasterName" ErrorMessage="该管理员名已存在" CssClass="err" Display="Dynamic" OnServerValidate="CustomValidator1_ServerValidate" /></td></tr>
    <tr><td align="right">密码：</td><td><asp:TextBox ID="txtMasterPass" runat="server" TextMode="Password" />
        <asp:RequiredFieldValidator ID="RequiredPass" runat="server" ControlToValidate="txtMasterPass" ErrorMessage="请填写密码" CssClass="err" Display="Dynamic" /></td></tr>
    <tr><td align="right">状态：</td><td><asp:RadioButtonList ID="rbtnMasterState" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">正常</asp:ListItem><asp:ListItem Value="0">禁止</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td colspan="2" align="center"><asp:HiddenField ID="hfMasterId" runat="server" /><asp:Button ID="btnSaveMaster" runat="server" Text="保存" OnClick="btnSaveMaster_Click" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plEdit" runat="server">
<asp:Literal ID="ltMasterSetting" runat="server" />
<div style="text-align:center;padding:5px"><asp:HiddenField ID="hfMasterSettingId" runat="server" /><asp:HiddenField ID="hfAdminPower" runat="server" /><asp:HiddenField ID="hfPower" runat="server" />
<asp:Button ID="btnSaveSetting" runat="server" Text="保存权限" OnClick="btnSaveSetting_Click" CausesValidation="False" /></div>
</asp:Panel>
</form>
</body>
</html>
