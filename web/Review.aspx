<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Review" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <link href="images/site.css" type="text/css" rel="stylesheet" />
    <title></title>
</head>
<body>
<div class="page">
<h2>查看评论</h2>
<ul style="list-style:none;padding:0"><asp:Literal ID="ltContent" runat="server" /></ul>
</div>
</body>
</html>
