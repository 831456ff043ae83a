<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_Column" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>栏目管理</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="plList" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th>栏目管理 <a href="Column.aspx?action=add" style="color:#fff">添加</a></th></tr>
    <tr><td>
    <asp:GridView ID="gvList" runat="server" AutoGenerateColumns="False" Width="100%" EmptyDataText="暂无栏目"
        OnRowEditing="gvList_RowEditing" OnRowDeleting="gvList_RowDeleting" OnRowDataBound="gvList_RowDataBound">
        <Columns>
            <asp:BoundField DataField="title" HeaderText="名称" />
            <asp:BoundField DataField="code" HeaderText="编码" />
            <asp:CommandField HeaderText="操作" ShowEditButton="True" ShowDeleteButton="True" EditText="编辑" DeleteText="删除" />
        </Columns>
    </asp:GridView>
    </td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plEdit" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th colspan="2">编辑栏目</th></tr>
    <tr><td width="20%" align="right">名称：</td><td><asp:TextBox ID="txtTitle" runat="server" Width="300" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTitle" ErrorMessage="请填写栏目名称" CssClass="err" /></td></tr>
    <tr><td align="right">上级栏目：</td><td><asp:DropDownList ID="ddlParent" runat="server" /></td></tr>
    <tr><td align="right">类型：</td><td><asp:RadioButtonList ID="rblType" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="0" Selected="True">普通栏目</asp:ListItem><asp:ListItem Value="1">专题</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">导航显示：</td><td><asp:RadioButtonList ID="rblIsTop" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1" Selected="True">显示</asp:ListItem><asp:ListItem Value="0">不显示</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">外部链接：</td><td><asp:RadioButtonList ID="rblIsOut" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="0" Selected="True">否</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem></asp:RadioButtonList>
        地址：<asp:TextBox ID="txtOutUrl" runat="server" Width="300" /></td></tr>
    <tr><td align="right">列表样式：</td><td><asp:RadioButtonList ID="rblStyle" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="0" Selected="True">文字列表</asp:ListItem><asp:ListItem Value="1">摘要列表</asp:ListItem><asp:ListItem Value="2">图片列表</asp:ListItem><asp:ListItem Value="3">图文列表</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">说明：</td><td><asp:TextBox ID="txtInfo" runat="server" TextMode="MultiLine" Rows="4" Width="400" /></td></tr>
    <tr><td colspan="2" align="center"><asp:HiddenField ID="hfId" runat="server" /><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
