<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_Reload" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <title>数据更新</title>
</head>
<body>
<form id="form1" runat="server">
<table cellpadding="3" cellspacing="1" align="center" class="tableborder" style="width:98%">
    <tr><th colspan="2" height="25">数据更新</th></tr>
    <tr>
        <td width="25%" align="center"><asp:Button ID="Button1" runat="server" Text="更新系统缓存" OnClick="Button1_Click" /></td>
        <td>重新读取系统设置到缓存，修改设置后前台即时生效。</td>
    </tr>
    <tr>
        <td align="center"><asp:Button ID="Button2" runat="server" Text="更新栏目数据" OnClick="Button2_Click" /></td>
        <td>重新统计各栏目的文章数与待审文章数。</td>
    </tr>
    <tr>
        <td align="center"><asp:Button ID="Button4" runat="server" Text="更新JS文件" OnClick="Button4_Click" /></td>
        <td>重新生成导航菜单 js/menu1.js、js/menu.js，友情链接 js/friend.js 及图片新闻 js/news-img.js。</td>
    </tr>
    <tr>
        <td align="center"><asp:Button ID="Button3" runat="server" Text="更新网站统计" OnClick="Button3_Click" /></td>
        <td>重新统计网站的栏目、文章、会员、评论数及各用户组人数。</td>
    </tr>
</table>
</form>
</body>
</html>
