<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_MakeView" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <title>生成内容页</title>
</head>
<body>
<form id="form1" runat="server">
<table cellpadding="3" cellspacing="1" align="center" class="tableborder" style="width:98%">
    <tr><th colspan="2" height="25">生成文章内容页</th></tr>
    <tr>
        <td width="20%" align="right">使用模版：</td>
        <td><asp:DropDownList ID="ddlTemplate" runat="server" /></td>
    </tr>
    <tr>
        <td align="right">按文章编号：</td>
        <td>
            从 <asp:TextBox ID="txtId1" runat="server" Columns="6" />
            到 <asp:TextBox ID="txtId2" runat="server" Columns="6" /> (结束编号为空或0时生成其后全部)
            <asp:Button ID="btnId" runat="server" Text="按编号生成" OnClick="btnId_Click" ValidationGroup="id" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtId1" ValidationGroup="id" Display="Dynamic" ErrorMessage="请填写开始编号" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtId1" ValidationGroup="id" Display="Dynamic" ValidationExpression="\d+" ErrorMessage="开始编号须为数字" />
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtId2" ValidationGroup="id" Display="Dynamic" ValidationExpression="\d+" ErrorMessage="结束编号须为数字" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtId2" ControlToCompare="txtId1" Operator="GreaterThanEqual" Type="Integer" ValidationGroup="id" Display="Dynamic" ErrorMessage="结束编号不能小于开始编号" />
        </td>
    </tr>
    <tr>
        <td align="right">按发布日期：</td>
        <td>
            从 <input type="text" name="date1" size="12" value="" />
            到 <input type="text" name="date2" size="12" value="" /> (如 2008-1-1)
            <asp:Button ID="btnDate" runat="server" Text="按日期生成" OnClick="btnDate_Click" CausesValidation="false" />
        </td>
    </tr>
    <tr>
        <td align="right">按栏目：</td>
        <td>
            <asp:DropDownList ID="ddlColumn" runat="server" />
            <asp:Button ID="btnColumn" runat="server" Text="按栏目生成" OnClick="btnColumn_Click" CausesValidation="false" />
        </td>
    </tr>
</table>
</form>
</body>
</html>
