<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.ArticleList" %>
<%@ Register Src="LoginBar.ascx" TagName="LoginBar" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <link href="images/site.css" type="text/css" rel="stylesheet" />
    <title></title>
    <script type="text/javascript" src="js/common.js"></script>
</head>
<body>
<form id="form1" runat="server">
<asp:Literal ID="ltHeader" runat="server" />
<div id="nav"><asp:Literal ID="ltNav" runat="server" /></div>
<div id="main">
    <div id="side">
        <div class="magBlock"><div class="title">会员登陆</div><uc1:LoginBar ID="LoginBar1" runat="server" /></div>
        <div class="magBlock"><div class="title">栏目导航</div><asp:Literal ID="ltColumnChild" runat="server" /></div>
        <div class="magBlock"><div class="title">推荐文章</div><asp:Panel ID="plTjList" runat="server" /></div>
        <div class="magBlock"><div class="title">热门文章</div><asp:Panel ID="plRmList" runat="server" /></div>
    </div>
    <div id="content">
        <div class="magBlock"><div class="title"><asp:Literal ID="ltColumnName" runat="server" /></div>
            <asp:Panel ID="plList" runat="server" />
            <div class="pageNav"><asp:Literal ID="ltPageNav" runat="server" /></div>
        </div>
        <div class="magBlock"><div class="title">友情链接</div><asp:Literal ID="ltColumnFriend" runat="server" /></div>
    </div>
</div>
<asp:Literal ID="ltFooter" runat="server" />
</form>
</body>
</html>
