<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_Review" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <title>评论管理</title>
</head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="plList" runat="server">
<table cellpadding="3" cellspacing="1" align="center" class="tableBorder" style="width:98%">
    <tr><th>评论管理</th></tr>
    <tr><td>
        <a href="Review.aspx">全部评论</a> | <a href="Review.aspx?e=0">已审核</a> | <a href="Review.aspx?e=1">未审核</a> |
        <a href="Review.aspx?d=1d">今日</a> | <a href="Review.aspx?d=1w">本周</a> | <a href="Review.aspx?d=1m">本月</a>
    </td></tr>
</table>
<asp:GridView ID="gvReviewList" runat="server" AutoGenerateColumns="False" CellPadding="3" CellSpacing="1" CssClass="tableBorder" Width="98%" HorizontalAlign="Center"
    OnRowDataBound="gvReviewList_RowDataBound" OnRowDeleting="gvReviewList_RowDeleting" OnRowEditing="gvReviewList_RowEditing" EmptyDataText="暂无评论">
    <Columns>
        <asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkContentId" value="<%# Eval("id") %>" /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="content" HeaderText="内容" />
        <asp:BoundField DataField="UserName" HeaderText="用户" />
        <asp:BoundField DataField="addDate" HeaderText="时间" />
        <asp:BoundField DataField="isEdit" HeaderText="审核" />
        <asp:TemplateField HeaderText="文章"><ItemTemplate><a href="Review.aspx?aid=<%# Eval("ArticleId") %>"><%# Eval("ArticleId") %></a></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="操作"><ItemTemplate>
            <asp:LinkButton ID="lbEdit" runat="server" CommandName="Edit" Text="编辑" /> | <asp:LinkButton ID="lbDelete" runat="server" CommandName="Delete" Text="删除" /> | <asp:HyperLink ID="hlView" runat="server" NavigateUrl='<%# "../ArticleView.aspx?id=" + Eval("ArticleId") %>' Target="_blank" Text="查看" />
        </ItemTemplate></asp:TemplateField>
    </Columns>
</asp:GridView>
<table cellpadding="3" cellspacing="1" align="center" class="tableBorder" style="width:98%">
    <tr><td>
        选中的评论：<asp:DropDownList ID="ddlOper" runat="server">
            <asp:ListItem Value="pass">审核通过</asp:ListItem>
            <asp:ListItem Value="nopass">取消审核</asp:ListItem>
            <asp:ListItem Value="del">删除</asp:ListItem>
        </asp:DropDownList>
        <asp:Button ID="btnExecute" runat="server" Text="执行" OnClick="btnExecute_Click" />
    </td></tr>
    <tr><td align="center"><asp:Literal ID="ltReviewPager" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plEdit" runat="server">
<asp:HiddenField ID="hfReviewId" runat="server" />
<table cellpadding="3" cellspacing="1" align="center" class="tableBorder" style="width:98%">
    <tr><th colspan="2">编辑评论</th></tr>
    <tr><td align="right" width="15%">内容：</td><td><asp:TextBox ID="txtReviewContent" runat="server" TextMode="MultiLine" Rows="6" Width="400px" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator10" runat="server" ControlToValidate="txtReviewContent" ErrorMessage="请填写评论内容" Display="Dynamic" /></td></tr>
    <tr><td colspan="2" align="center"><asp:Button ID="btnSaveReview" runat="server" Text="保存" OnClick="btnSaveReview_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
