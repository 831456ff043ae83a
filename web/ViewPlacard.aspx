<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.ViewPlacard" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <link href="images/site.css" type="text/css" rel="stylesheet" />
    <title>网站公告</title>
</head>
<body>
<div class="page">
<h2><asp:Literal ID="ltName" runat="server" /></h2>
<div class="artContent"><asp:Literal ID="ltContent" runat="server" /></div>
</div>
</body>
</html>
