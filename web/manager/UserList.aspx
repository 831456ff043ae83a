<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_UserList" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=gb2312" /><title>用户组会员</title></head>
<body>
<form id="form1" runat="server">
<table width="98%" cellpadding="3" cellspacing="1" align="center" class="tableBorder">
    <tr><th>用户组会员 <a href="Usergroup.aspx" style="color:#fff">返回</a></th></tr>
    <tr><td>
    <asp:GridView ID="gvList" runat="server" AutoGenerateColumns="False" Width="100%" AllowPaging="True" PageSize="20" EmptyDataText="该组暂无会员"
        OnPageIndexChanging="gvList_PageIndexChanging">
        <Columns>
            <asp:TemplateField HeaderText="选择">
                <ItemTemplate><input type="checkbox" class="checkbox" name="chkContentId" value="<%# Eval("id") %>" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Reg_Name" HeaderText="用户名" />
            <asp:BoundField DataField="email" HeaderText="邮箱" />
            <asp:BoundField DataField="regtime" HeaderText="注册时间" />
            <asp:BoundField DataField="state" HeaderText="状态" />
        </Columns>
    </asp:GridView>
    </td></tr>
    <tr><td>将选中的会员移到：<asp:DropDownList ID="ddlGroup" runat="server" /> <asp:Button ID="btnExecute" runat="server" Text="执行" OnClick="btnExecute_Click" /></td></tr>
</table>
</form>
</body>
</html>
