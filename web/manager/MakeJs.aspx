<%@ Page Language="C#" AutoEventWireup="true" Inherits="Privetra.Manager_MakeJs" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=gb2312" />
    <title>Js文件管理</title>
</head>
<body>
<form id="form1" runat="server">
<asp:Panel ID="plList" runat="server">
<table cellpadding="3" cellspacing="1" align="center" class="tableborder" style="width:98%">
    <tr><th height="25">Js文件管理</th></tr>
    <tr><td><a href="MakeJs.aspx?action=add">添加Js文件</a> | <asp:LinkButton ID="lkbtnMakeAll" runat="server" Text="生成全部Js文件" OnClick="lkbtnMakeAll_Click" /></td></tr>
    <tr><td>
        <asp:GridView ID="gvList" runat="server" AutoGenerateColumns="false" Width="100%" CellPadding="3"
            OnRowDataBound="gvList_RowDataBound" OnRowDeleting="gvList_RowDeleting">
            <Columns>
                <asp:BoundField DataField="title" HeaderText="名称" />
                <asp:BoundField DataField="info" HeaderText="说明" />
                <asp:BoundField DataField="filename" HeaderText="文件名" />
                <asp:TemplateField HeaderText="操作">
                    <ItemTemplate>[<asp:HyperLink ID="hlEdit" runat="server" Text="修改" NavigateUrl='<%# "MakeJs.aspx?action=add&id=" + Eval("id") %>' />] [<asp:LinkButton ID="LinkButton3" runat="server" Text="生成" CausesValidation="false" CommandArgument='<%# Eval("id") %>' OnCommand="LinkButton3_Command" />] [<asp:LinkButton ID="LinkButton5" runat="server" Text="删除" CausesValidation="false" CommandName="Delete" />] [<asp:LinkButton ID="LinkButton4" runat="server" Text="预览" CausesValidation="false" CommandArgument='<%# Eval("filename") %>' OnCommand="LinkButton4_Command" />]</ItemTemplate>
                </asp:TemplateField>
            </Columns>
            <EmptyDataTemplate>暂无Js文件</EmptyDataTemplate>
        </asp:GridView>
    </td></tr>
    <tr><td>调用方法：&lt;script type="text/javascript" src="网站地址/JsFiles/文件名" charset="utf-8"&gt;&lt;/script&gt;</td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plEdit" runat="server" Visible="false">
<table cellpadding="3" cellspacing="1" align="center" class="tableborder" style="width:98%">
    <tr><th colspan="2" height="25">添加/修改Js文件</th></tr>
    <tr><td width="20%" align="right">名称：</td><td><asp:TextBox ID="txtName" runat="server" Columns="30" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtName" Display="Dynamic" ErrorMessage="请填写名称" /></td></tr>
    <tr><td align="right">说明：</td><td><asp:TextBox ID="txtInfo" runat="server" Columns="50" /></td></tr>
    <tr><td align="right">文件名：</td><td><asp:TextBox ID="txtFileName" runat="server" Columns="30" /> (如 new.js，写入 JsFiles/)
        <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtFileName" Display="Dynamic" ErrorMessage="请填写文件名" /></td></tr>
    <tr><td align="right">栏目：</td><td><asp:DropDownList ID="ddlColumn" runat="server" /></td></tr>
    <tr><td align="right">显示样式：</td><td>
        <asp:DropDownList ID="ddlStyle" runat="server">
            <asp:ListItem Value="0" Text="文字列表" />
            <asp:ListItem Value="1" Text="信息列表" />
            <asp:ListItem Value="2" Text="图片列表" />
            <asp:ListItem Value="3" Text="图文列表" />
            <asp:ListItem Value="4" Text="Flash图片新闻" />
        </asp:DropDownList></td></tr>
    <tr><td align="right">文章数：</td><td><asp:TextBox ID="txtNum" runat="server" Columns="5" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtNum" Display="Dynamic" ErrorMessage="请填写文章数" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="txtNum" Display="Dynamic" ValidationExpression="\d+" ErrorMessage="须为数字" /></td></tr>
    <tr><td align="right">文章类型：</td><td>
        <asp:DropDownList ID="ddlType" runat="server">
            <asp:ListItem Value="0" Text="最新文章" />
            <asp:ListItem Value="1" Text="推荐文章" />
            <asp:ListItem Value="2" Text="热门文章" />
            <asp:ListItem Value="3" Text="图片文章" />
        </asp:DropDownList></td></tr>
    <tr><td align="right">标题长度：</td><td><asp:TextBox ID="txtLen" runat="server" Columns="5" /> (默认40)
        <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="txtLen" Display="Dynamic" ValidationExpression="\d+" ErrorMessage="须为数字" /></td></tr>
    <tr><td align="right">显示：</td><td><asp:CheckBox ID="chkColumn" runat="server" Text="显示栏目" /> <asp:CheckBox ID="chkDate" runat="server" Text="显示日期" /></td></tr>
    <tr><td align="right">每行个数：</td><td><asp:TextBox ID="txtRows" runat="server" Columns="5" /> (默认1)
        <asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="txtRows" Display="Dynamic" ValidationExpression="\d+" ErrorMessage="须为数字" /></td></tr>
    <tr><td align="right">图片大小：</td><td>宽 <asp:TextBox ID="txtPicWidth" runat="server" Columns="5" /> 高 <asp:TextBox ID="txtPicHeight" runat="server" Columns="5" /> (Flash图片新闻用，默认270×224)
        <asp:RegularExpressionValidator ID="RegularExpressionValidator4" runat="server" ControlToValidate="txtPicWidth" Display="Dynamic" ValidationExpression="\d+" ErrorMessage="宽须为数字" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator5" runat="server" ControlToValidate="txtPicHeight" Display="Dynamic" ValidationExpression="\d+" ErrorMessage="高须为数字" /></td></tr>
    <tr><td></td><td><asp:Button ID="btnSave" runat="server" Text="保 存" OnClick="btnSave_Click" /> <a href="MakeJs.aspx">返回列表</a>
        <asp:HiddenField ID="hfId" runat="server" Value="0" /></td></tr>
</table>
</asp:Panel>
<asp:Panel ID="plPreview" runat="server" Visible="false">
<table cellpadding="3" cellspacing="1" align="center" class="tableborder" style="width:98%">
    <tr><th height="25">预览Js文件</th></tr>
    <tr><td><asp:Literal ID="ltReview" runat="server" /></td></tr>
    <tr><td align="center"><a href="MakeJs.aspx">返回列表</a></td></tr>
</table>
</asp:Panel>
</form>
</body>
</html>
