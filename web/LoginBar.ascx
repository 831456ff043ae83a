<%@ Control Language="C#" AutoEventWireup="true" Inherits="Privetra.LoginBar" %>
<div id="loginBar">
<asp:Panel ID="plLogin" runat="server">
    用户名：<asp:TextBox ID="txtName" runat="server" Width="100px" /><asp:Label ID="lbName" runat="server" Text="用户不存在" ForeColor="Red" Visible="false" /><br />
    密&nbsp;&nbsp;码：<asp:TextBox ID="txtPass" runat="server" TextMode="Password" Width="100px" /><asp:Label ID="lbPass" runat="server" Text="密码错误" ForeColor="Red" Visible="false" /><br />
    <asp:Button ID="btnLogin" runat="server" Text="登 陆" OnClick="btnLogin_Click" CausesValidation="false" />
    <a href="Register.aspx">注 册</a>
</asp:Panel>
<asp:Panel ID="plLoged" runat="server">
    欢迎您，<asp:Label ID="lbUserName" runat="server" />（<asp:Label ID="lbUserGroup" runat="server" />）<br />
    <a href="UserInfo.aspx">修改资料</a> | <a href="UserInfo.aspx?action=pass">修改密码</a><br />
    <a href="Appear.aspx" target="_blank">发表文章</a> | <a href="MemberCorpus.aspx">我的文集</a> |
    <asp:LinkButton ID="LinkButton1" runat="server" OnClick="LinkButton1_Click" CausesValidation="false">退出</asp:LinkButton>
</asp:Panel>
</div>
