<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_Vote" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>投票管理</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="plList" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th>投票管理 <a href="Vote.aspx?action=add" style="color:#fff">添加</a></th></tr>
    <tr><td>
    <asp:GridView ID="gvList" runat="server" AutoGenerateColumns="False" Width="100%" AllowPaging="True" EmptyDataText="暂无投票"
        OnPageIndexChanging="gvList_PageIndexChanging" OnRowEditing="gvList_RowEditing" OnRowDeleting="gvList_RowDeleting" OnRowDataBound="gvList_RowDataBound">
        <Columns>
            <asp:BoundField DataField="Title" HeaderText="标题" />
            <asp:BoundField DataField="AddTime" HeaderText="添加时间" />
            <asp:CommandField HeaderText="操作" ShowEditButton="True" ShowDeleteButton="True" EditText="编辑" DeleteText="删除" />
        </Columns>
    </asp:GridView>
    </td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plEdit" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th colspan="2">编辑投票</th></tr>
    <tr><td width="20%" align="right">标题：</td><td><asp:TextBox ID="txtTitle" runat="server" Width="400" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTitle" ErrorMessage="请填写标题" CssClass="err" /></td></tr>
    <tr><td align="right">选项：<br />（每行一个）</td><td><asp:TextBox ID="txtItems" runat="server" TextMode="MultiLine" Rows="8" Width="400" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtItems" ErrorMessage="请填写选项" CssClass="err" /></td></tr>
    <tr><td colspan="2" align="center"><asp:HiddenField ID="hfId" runat="server" /><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
