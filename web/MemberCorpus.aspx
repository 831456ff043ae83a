<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.MemberCorpus" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <link href="images/site.css" type="text/css" rel="stylesheet" />
    <title></title>
</head>
<body>
<form id="form1" runat="server">
<div class="page">
<h2>文集</h2>
<asp:GridView ID="gvList" runat="server" AutoGenerateColumns="False" AllowPaging="True" PageSize="20" Width="100%" OnPageIndexChanging="gvList_PageIndexChanging" EmptyDataText="暂无文章">
    <Columns>
        <asp:BoundField HeaderText="编号" DataField="id" />
        <asp:HyperLinkField HeaderText="标题" DataTextField="title" DataNavigateUrlFields="id" DataNavigateUrlFormatString="ArticleView.aspx?id={0}" Target="_blank" />
    </Columns>
</asp:GridView>
<p><a href="Default.aspx">返回首页</a></p>
</div>
</form>
</body>
</html>
