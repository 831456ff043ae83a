<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra._Default" %>
<%@ Register Src="LoginBar.ascx" TagName="LoginBar" TagPrefix="uc1" %>
<%@ Register Src="List.ascx" TagName="List" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <link href="images/site.css" type="text/css" rel="stylesheet" />
    <script type="text/javascript" src="js/common.js"></script>
    <title></title>
</head>
<body>
<form id="form1" runat="server">
<asp:Literal ID="ltHeader" runat="server" />
<div id="nav"><asp:Literal ID="ltNav" runat="server" /></div>
<div id="main">
    <div id="side">
        <div class="magBlock"><div class="title">会员登陆</div><uc1:LoginBar ID="LoginBar1" runat="server" /></div>
        <div class="magBlock"><div class="title">网站公告</div><asp:Literal ID="ltPlacard" runat="server" /></div>
        <div class="magBlock"><div class="title">推荐文章</div><uc1:List ID="List1" runat="server" PageSize="10" TitleLen="20" ShowType="1" Rows="1" /></div>
        <div class="magBlock"><div class="title">热门文章</div><uc1:List ID="List2" runat="server" PageSize="10" TitleLen="20" ShowType="4" Rows="1" /></div>
        <div class="magBlock"><div class="title">网站统计</div>
            <ul>
                <li>栏目总数：<asp:Label ID="lbColumn" runat="server" /></li>
                <li>文章总数：<asp:Label ID="lbArticle" runat="server" /></li>
                <li>待审文章：<asp:Label ID="lbManger" runat="server" /></li>
                <li>评论总数：<asp:Label ID="lbReview" runat="server" /></li>
                <li>注册会员：<asp:Label ID="lbUser" runat="server" /></li>
            </ul>
        </div>
        <div class="magBlock"><div class="title">网站调查</div><asp:Literal ID="ltVote" runat="server" /></div>
    </div>
    <div id="content">
        <div class="magBlock"><div class="title">图片文章</div><uc1:List ID="List3" runat="server" PageSize="4" TitleLen="12" ShowType="3" ListType="2" Rows="4" /></div>
        <div class="magBlock"><div class="title">最新文章</div><uc1:List ID="List4" runat="server" PageSize="10" TitleLen="40" IsColumn="1" IsTime="1" Rows="1" /></div>
        <asp:Panel ID="plColumnList" runat="server" />
    </div>
</div>
<asp:Literal ID="ltFooter" runat="server" />
</form>
</body>
</html>
