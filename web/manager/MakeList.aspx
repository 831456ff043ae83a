<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_MakeList" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <title>生成列表</title>
</head>
<body>
<form id="form1" runat="server">
<table cellpadding="3" cellspacing="1" align="center" class="tableborder" style="width:98%">
    <tr><th colspan="2" height="25">生成栏目列表</th></tr>
    <tr>
        <td width="20%" align="right">使用模版：</td>
        <td><asp:DropDownList ID="ddlTemplate" runat="server" /></td>
    </tr>
    <tr>
        <td align="right">生成栏目：</td>
        <td><asp:DropDownList ID="ddlColumn" runat="server" /></td>
    </tr>
    <tr>
        <td align="right">排序方式：</td>
        <td>
            <label><input type="checkbox" name="selType" value="1" checked="checked" />发布日期降序</label>
            <label><input type="checkbox" name="selType" value="2" />发布日期升序</label>
            <label><input type="checkbox" name="selType" value="3" />标题降序</label>
            <label><input type="checkbox" name="selType" value="4" />标题升序</label><br />
            <label><input type="checkbox" name="selType" value="5" />浏览降序</label>
            <label><input type="checkbox" name="selType" value="6" />浏览升序</label>
            <label><input type="checkbox" name="selType" value="7" />回复降序</label>
            <label><input type="checkbox" name="selType" value="8" />回复升序</label>
        </td>
    </tr>
    <tr>
        <td></td>
        <td><asp:Button ID="Button1" runat="server" Text="生成列表" OnClick="Button1_Click" /> 写入 ArticleList/ 目录</td>
    </tr>
</table>
</form>
</body>
</html>
