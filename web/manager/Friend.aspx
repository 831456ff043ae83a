<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_Friend" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>友情链接</title></head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="plList" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th>友情链接 <a href="Friend.aspx?action=add" style="color:#fff">添加</a></th></tr>
    <tr><td>
    <asp:GridView ID="gvList" runat="server" AutoGenerateColumns="False" Width="100%" AllowPaging="True" EmptyDataText="暂无友情链接"
        OnPageIndexChanging="gvList_PageIndexChanging" OnRowEditing="gvList_RowEditing" OnRowDeleting="gvList_RowDeleting" OnRowDataBound="gvList_RowDataBound">
        <Columns>
            <asp:BoundField DataField="linkname" HeaderText="名称" />
            <asp:BoundField DataField="linkurl" HeaderText="地址" />
            <asp:BoundField DataField="linkimgpath" HeaderText="图片" />
            <asp:BoundField DataField="title" HeaderText="位置" />
            <asp:BoundField DataField="ordernum" HeaderText="排序" />
            <asp:BoundField DataField="state" HeaderText="状态" />
            <asp:TemplateField HeaderText="删除">
                <ItemTemplate>
                    <asp:LinkButton ID="lbDelete" runat="server" CommandName="Delete" Text="删除" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:CommandField HeaderText="编辑" ShowEditButton="True" EditText="编辑" />
        </Columns>
    </asp:GridView>
    </td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plEdit" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th colspan="2">编辑友情链接</th></tr>
    <tr><td width="20%" align="right">名称：</td><td><asp:TextBox ID="txtName" runat="server" Width="300" /></td></tr>
    <tr><td align="right">地址：</td><td><asp:TextBox ID="txtUrl" runat="server" Width="300" /></td></tr>
    <tr><td align="right">图片地址：</td><td><asp:TextBox ID="txtImg" runat="server" Width="300" /></td></tr>
    <tr><td align="right">说明：</td><td><asp:TextBox ID="txtInfo" runat="server" Width="300" /></td></tr>
    <tr><td align="right">位置：</td><td><asp:DropDownList ID="ddlColumn" runat="server" /></td></tr>
    <tr><td align="right">排序：</td><td><asp:TextBox ID="txtSort" runat="server" Width="60" /></td></tr>
    <tr><td align="right">类型：</td><td><asp:RadioButtonList ID="rblStyle" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="0">文字链接</asp:ListItem><asp:ListItem Value="1">图片链接</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td align="right">状态：</td><td><asp:RadioButtonList ID="rblStata" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
        <asp:ListItem Value="1">通过</asp:ListItem><asp:ListItem Value="0">未审核</asp:ListItem></asp:RadioButtonList></td></tr>
    <tr><td colspan="2" align="center"><asp:HiddenField ID="hfId" runat="server" /><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
