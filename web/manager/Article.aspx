<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_Article" %>
<%@ Register TagPrefix="FCKeditorV2" Namespace="FredCK.FCKeditorV2" Assembly="FredCK.FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <title>文章管理</title>
</head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="plList" runat="server">
<table cellpadding="3" cellspacing="1" align="center" class="tableBorder" style="width:98%">
    <tr><th>文章管理</th></tr>
    <tr><td>
        <a href="Article.aspx">全部文章</a> | <a href="Article.aspx?e=0">已审核</a> | <a href="Article.aspx?e=1">未审核</a> | <a href="Article.aspx?e=3">回收站</a> |
        <a href="Article.aspx?d=1d">今日</a> | <a href="Article.aspx?d=1w">本周</a> | <a href="Article.aspx?d=1m">本月</a> |
        <a href="Article.aspx?action=add">添加文章</a>
    </td></tr>
    <tr><td>
        栏目：<asp:DropDownList ID="ddlKeyColumn" runat="server" />
        <asp:DropDownList ID="ddlKeyType" runat="server">
            <asp:ListItem Value="title">标题</asp:ListItem>
            <asp:ListItem Value="content">内容</asp:ListItem>
            <asp:ListItem Value="author">作者</asp:ListItem>
            <asp:ListItem Value="keyword">关键字</asp:ListItem>
        </asp:DropDownList>
        <asp:TextBox ID="txtKeyWord" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
    </td></tr>
</table>
<asp:GridView ID="gvArticleList" runat="server" AutoGenerateColumns="False" CellPadding="3" CellSpacing="1" CssClass="tableBorder" Width="98%" HorizontalAlign="Center"
    OnRowDataBound="gvArticleList_RowDataBound" OnRowDeleting="gvArticleList_RowDeleting" EmptyDataText="暂无文章">
    <Columns>
        <asp:TemplateField HeaderText="选择"><ItemTemplate><input type="checkbox" name="chkContentId" value="<%# Eval("id") %>" /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField HeaderText="标题"><ItemTemplate><a href="../ArticleView.aspx?id=<%# Eval("id") %>" target="_blank"><%# Eval("title") %></a> <%# Eval("isTop") %></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="columnName" HeaderText="栏目" />
        <asp:BoundField DataField="viewNum" HeaderText="浏览" />
        <asp:TemplateField HeaderText="评论"><ItemTemplate><a href="Review.aspx?aid=<%# Eval("id") %>"><%# Eval("commentNum") %></a></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="isEdit" HeaderText="审核" />
        <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:HyperLink ID="hlEdit" runat="server" NavigateUrl='<%# "Article.aspx?action=add&id=" + Eval("id") %>' Text="编辑" /><asp:LinkButton ID="lbDelete" runat="server" CommandName="Delete" Text="删除" style="margin-left:8px" /></ItemTemplate></asp:TemplateField>
    </Columns>
</asp:GridView>
<table cellpadding="3" cellspacing="1" align="center" class="tableBorder" style="width:98%">
    <tr><td>
        选中的文章：<asp:DropDownList ID="ddlOper" runat="server">
            <asp:ListItem Value="pass">审核通过</asp:ListItem>
            <asp:ListItem Value="nopass">取消审核</asp:ListItem>
            <asp:ListItem Value="move">移动到栏目</asp:ListItem>
            <asp:ListItem Value="sdel">放入回收站</asp:ListItem>
            <asp:ListItem Value="rpass">从回收站还原</asp:ListItem>
            <asp:ListItem Value="del">彻底删除</asp:ListItem>
        </asp:DropDownList>
        <asp:DropDownList ID="ddlColumn" runat="server" />
        <asp:Button ID="btnExecute" runat="server" Text="执行" OnClick="btnExecute_Click" />
    </td></tr>
    <tr><td align="center"><asp:Literal ID="ltContentPager" runat="server" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plEdit" runat="server">
<asp:HiddenField ID="hfContentId" runat="server" Value="0" />
<table cellpadding="3" cellspacing="1" align="center" class="tableBorder" style="width:98%">
    <tr><th colspan="2">添加/编辑文章</th></tr>
    <tr><td align="right" width="15%">标题：</td><td><asp:TextBox ID="txtContentTitle" runat="server" Width="400px" />
        颜色：<asp:DropDownList ID="ddlContentColor" runat="server">
            <asp:ListItem Value="0">默认</asp:ListItem>
            <asp:ListItem Value="1">红色</asp:ListItem>
            <asp:ListItem Value="2">蓝色</asp:ListItem>
            <asp:ListItem Value="3">绿色</asp:ListItem>
            <asp:ListItem Value="4">橙色</asp:ListItem>
            <asp:ListItem Value="5">紫色</asp:ListItem>
        </asp:DropDownList></td></tr>
    <tr><td align="right">作者：</td><td><asp:TextBox ID="txtContentAuthor" runat="server" /></td></tr>
    <tr><td align="right">栏目：</td><td><asp:DropDownList ID="ddlContentColumn" runat="server" /></td></tr>
    <tr><td align="right">推荐：</td><td><asp:RadioButtonList ID="rbtnContentTop" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0">否</asp:ListItem>
            <asp:ListItem Value="1">是</asp:ListItem>
        </asp:RadioButtonList></td></tr>
    <tr><td align="right">文章模板：</td><td><asp:DropDownList ID="ddlTemplate" runat="server" AutoPostBack="True" OnSelectedIndexChanged="ddlTemplate_SelectedIndexChanged" /></td></tr>
    <tr><td align="right">内容：</td><td><FCKeditorV2:FCKeditor ID="FCKeditor1" runat="server" /></td></tr>
    <tr><td align="right">图片：</td><td><asp:TextBox ID="txtImg" runat="server" Width="300px" /></td></tr>
    <tr><td align="right">外部链接：</td><td><asp:TextBox ID="txtContentUrl" runat="server" Width="300px" /></td></tr>
    <tr><td align="right">来源：</td><td><asp:DropDownList ID="ddlSource" runat="server" /></td></tr>
    <tr><td align="right">关键字：</td><td><asp:TextBox ID="txtContentKeys" runat="server" Width="300px" /></td></tr>
    <tr><td align="right">摘要：</td><td><asp:TextBox ID="txtSummary" runat="server" TextMode="MultiLine" Rows="4" Width="400px" /></td></tr>
    <tr><td align="right">审核：</td><td><asp:CheckBox ID="chkIsEdit" runat="server" Checked="True" Text="通过" /></td></tr>
    <tr><td colspan="2" align="center"><asp:Button ID="btnSaveContent" runat="server" Text="保存" OnClick="btnSaveContent_Click" /></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
