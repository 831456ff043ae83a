<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_Template" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <title>模版管理</title>
</head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="plList" runat="server">
<table cellpadding="3" cellspacing="1" align="center" class="tableBorder" style="width:98%">
    <tr><th>模版管理</th></tr>
    <tr><td><a href="Template.aspx?action=add">添加模版</a></td></tr>
</table>
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="False" CellPadding="3" CellSpacing="1" CssClass="tableBorder" Width="98%" HorizontalAlign="Center"
    OnRowEditing="gvList_RowEditing" OnRowDeleting="gvList_RowDeleting" OnRowDataBound="gvList_RowDataBound" EmptyDataText="暂无模版">
    <Columns>
        <asp:BoundField DataField="Temp_Name" HeaderText="模版名称" />
        <asp:TemplateField HeaderText="操作"><ItemTemplate>
            <asp:LinkButton ID="LinkButton1" runat="server" CommandName="Edit" Text="编辑" /> | <asp:LinkButton ID="LinkButton2" runat="server" CommandName="Delete" Text="删除" /> | <asp:LinkButton ID="LinkButton4" runat="server" CommandArgument='<%# Eval("id") %>' OnCommand="LinkButton4_Command" Text="复制" /> <asp:LinkButton ID="LinkButton3" runat="server" CommandArgument='<%# Eval("id") %>' OnCommand="LinkButton3_Command" Text='<%# Eval("isEdit") %>' />
        </ItemTemplate></asp:TemplateField>
    </Columns>
</asp:GridView>
</asp:Panel>
<asp:Panel ID="plEdit" runat="server">
<asp:HiddenField ID="hfId" runat="server" Value="0" />
<table cellpadding="3" cellspacing="1" align="center" class="tableBorder" style="width:98%">
    <tr><th colspan="2">添加/编辑模版</th></tr>
    <tr><td align="right" width="15%">模版名称：</td><td><asp:TextBox ID="txtName" runat="server" Width="300px" /></td></tr>
    <tr><td align="right">样式表(CSS)：</td><td><asp:TextBox ID="txtCss" runat="server" TextMode="MultiLine" Rows="8" Width="98%" /></td></tr>
    <tr><td align="right">页头：</td><td><asp:TextBox ID="txtHead" runat="server" TextMode="MultiLine" Rows="8" Width="98%" /></td></tr>
    <tr><td align="right">页脚：</td><td><asp:TextBox ID="txtFoot" runat="server" TextMode="MultiLine" Rows="8" Width="98%" /></td></tr>
    <tr><td align="right">首页：</td><td><asp:TextBox ID="txtIndex" runat="server" TextMode="MultiLine" Rows="12" Width="98%" /></td></tr>
    <tr><td align="right">列表页：</td><td><asp:TextBox ID="txtList" runat="server" TextMode="MultiLine" Rows="12" Width="98%" /></td></tr>
    <tr><td align="right">内容页：</td><td><asp:TextBox ID="txtView" runat="server" TextMode="MultiLine" Rows="12" Width="98%" /></td></tr>
    <tr><td colspan="2" align="center"><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
