<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Img_List" %>
<!DOCTYPE html>
<html>
<head runat="server">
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
    <div class="magBlock"><div class="title">图片文章</div>
        <asp:Panel ID="plList" runat="server" />
        <div class="pageNav"><asp:Literal ID="ltPageNav" runat="server" /></div>
    </div>
</div>
<asp:Literal ID="ltFooter" runat="server" />
</form>
</body>
</html>
