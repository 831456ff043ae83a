<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_IpConfig" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>IP管理</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="plList" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th>限制访问的IP段 <a href="IpConfig.aspx?action=add" style="color:#fff">添加</a></th></tr>
    <tr><td>
    <asp:GridView ID="gvList" runat="server" AutoGenerateColumns="False" Width="100%" EmptyDataText="暂无限制的IP段"
        OnRowEditing="gvList_RowEditing" OnRowDeleting="gvList_RowDeleting" OnRowDataBound="gvList_RowDataBound">
        <Columns>
            <asp:BoundField DataField="id" HeaderText="编号" />
            <asp:BoundField DataField="head_ip" HeaderText="起始IP" />
            <asp:BoundField DataField="foot_ip" HeaderText="结束IP" />
            <asp:CommandField HeaderText="操作" ShowEditButton="True" ShowDeleteButton="True" EditText="编辑" DeleteText="删除" />
        </Columns>
    </asp:GridView>
    </td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plEdit" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th colspan="2">编辑IP段</th></tr>
    <tr><td width="25%" align="right">起始IP：</td><td><asp:TextBox ID="TextBox1" runat="server" /></td></tr>
    <tr><td align="right">结束IP：</td><td><asp:TextBox ID="TextBox2" runat="server" /></td></tr>
    <tr><td colspan="2" align="center"><asp:HiddenField ID="hfId" runat="server" /><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
