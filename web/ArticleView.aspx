<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.ArticleView" %>
<%@ Register Src="LoginBar.ascx" TagName="LoginBar" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <link href="images/site.css" type="text/css" rel="stylesheet" />
    <title></title>
</head>
<body>
<form id="form1" runat="server">
<asp:Literal ID="ltHeader" runat="server" />
<div id="nav"><asp:Literal ID="ltNav" runat="server" /></div>
<div id="main">
    <div id="side">
        <div class="magBlock"><div class="title">会员登陆</div><uc1:LoginBar ID="LoginBar1" runat="server" /></div>
        <div class="magBlock"><div class="title">推荐文章</div><asp:Panel ID="plTjList" runat="server" /></div>
        <div class="magBlock"><div class="title">热门文章</div><asp:Panel ID="plRmList" runat="server" /></div>
    </div>
    <div id="content">
        <div class="magBlock">
            <div class="artTitle"><asp:Literal ID="ltTxtTitle" runat="server" /></div>
            <div class="artInfo">作者：<asp:Label ID="lblAuthor" runat="server" />&nbsp; 来源：<asp:Label ID="lblSource" runat="server" />&nbsp; 浏览：<asp:Label ID="lblViewNum" runat="server" />&nbsp; 评论：<asp:Label ID="lblCommentNum" runat="server" /></div>
            <div class="artContent"><asp:Literal ID="ltContent" runat="server" /></div>
            <div class="artInfo"><a href="Review.aspx?id=<asp:Literal ID="ltId2" runat="server" />" target="_blank">查看评论</a><span style="display:none"><asp:Literal ID="ltId1" runat="server" />;<asp:Literal ID="ltId3" runat="server" /></span></div>
        </div>
    </div>
</div>
<asp:Literal ID="ltFooter" runat="server" />
</form>
</body>
</html>
