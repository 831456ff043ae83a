<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_ArtTemplate" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <title>文章模板</title>
</head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="plList" runat="server">
<table cellpadding="3" cellspacing="1" align="center" class="tableBorder" style="width:98%">
    <tr><th>文章模板</th></tr>
    <tr><td><a href="ArtTemplate.aspx?action=add">添加模板</a></td></tr>
</table>
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="False" AllowPaging="True" CellPadding="3" CellSpacing="1" CssClass="tableBorder" Width="98%" HorizontalAlign="Center"
    OnRowEditing="gvList_RowEditing" OnPageIndexChanging="gvList_PageIndexChanging" EmptyDataText="暂无模板">
    <Columns>
        <asp:BoundField DataField="id" HeaderText="编号" />
        <asp:BoundField DataField="title" HeaderText="模板名称" />
        <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:LinkButton ID="lbEdit" runat="server" CommandName="Edit" Text="编辑" /></ItemTemplate></asp:TemplateField>
    </Columns>
</asp:GridView>
</asp:Panel>
<asp:Panel ID="plEdit" runat="server">
<asp:HiddenField ID="hfId" runat="server" Value="0" />
<table cellpadding="3" cellspacing="1" align="center" class="tableBorder" style="width:98%">
    <tr><th colspan="2">添加/编辑文章模板</th></tr>
    <tr><td align="right" width="15%">模板名称：</td><td><asp:TextBox ID="txtTitle" runat="server" Width="300px" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtTitle" ErrorMessage="请填写模板名称" Display="Dynamic" /></td></tr>
    <tr><td align="right">内容：</td><td><FCKeditorV2:FCKeditor ID="FCKeditor1" runat="server" /></td></tr>
    <tr><td colspan="2" align="center"><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
