<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Search" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <link href="images/site.css" type="text/css" rel="stylesheet" />
    <title></title>
</head>
<body>
<form id="form1" runat="server">
<asp:Literal ID="ltHeader" runat="server" />
<div id="nav"><asp:Literal ID="ltNav" runat="server" /></div>
<div id="main">
    <div class="magBlock"><div class="title">站内搜索</div>
        <asp:DropDownList ID="keysType" runat="server">
            <asp:ListItem Value="title" Selected="True">标题</asp:ListItem>
            <asp:ListItem Value="content">内容</asp:ListItem>
            <asp:ListItem Value="author">作者</asp:ListItem>
            <asp:ListItem Value="keyword">关键字</asp:ListItem>
        </asp:DropDownList>
        <asp:DropDownList ID="ddlContentColumn" runat="server" />
        <asp:TextBox ID="txtKeys" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="搜 索" OnClick="Button1_Click" />
    </div>
    <div class="magBlock"><div class="title">搜索结果</div>
        <asp:GridView ID="gvArticleList" runat="server" AutoGenerateColumns="False" Width="100%" EmptyDataText="没有找到相关文章">
            <Columns>
                <asp:HyperLinkField HeaderText="标题" DataTextField="title" DataNavigateUrlFields="id" DataNavigateUrlFormatString="ArticleView.aspx?id={0}" Target="_blank" />
                <asp:BoundField HeaderText="浏览" DataField="viewNum" />
                <asp:BoundField HeaderText="评论" DataField="commentNum" />
            </Columns>
        </asp:GridView>
        <div class="pageNav"><asp:Literal ID="ltPageNav" runat="server" /></div>
    </div>
</div>
<asp:Literal ID="ltFooter" runat="server" />
</form>
</body>
</html>
