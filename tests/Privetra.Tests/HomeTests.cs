/*
 * Checks the dynamic home page and its login bar: the seeded article and statistics, logging in
 * and out, and each refusal the bar can show. It also covers an IP range block and a missing
 * database file. Each test uses a fresh site.Browser so no session carries over, and changes to
 * the database or its file are undone in finally.
 */
using System.IO;
using Xunit;

namespace Privetra.Tests;

[Collection("site")]
public class HomeTests
{
    private readonly Site site;
    public HomeTests(Site site) => this.site = site;

    [Fact]
    public void HomePageListsSeededArticleAndStatistics()
    {
        string html = site.Browser().Get("Default.aspx");
        Assert.Contains("ArticleView.aspx?id=1", html);
        Assert.Contains("欢迎访问Privetra文章站", html);
        string articles = site.Sql("select TopicNum from XK_System");
        // The article statistic must equal TopicNum as stored in the database.
        Assert.Contains("<span id=\"lbArticle\">" + articles + "</span>", html);
        Assert.Contains("ViewPlacard.aspx?id=", html);
        Assert.Contains("name=\"vote\"", html);
    }

    [Fact]
    public void MemberLogsInThroughLoginBarAndOut()
    {
        var b = site.Browser();
        b.Get("Default.aspx");
        b.Post("LoginBar1$btnLogin", ("LoginBar1$txtName", "test"), ("LoginBar1$txtPass", "test123"));
        Assert.Contains("<span id=\"LoginBar1_lbUserName\">test</span>", b.Html);
        Assert.Contains("注册会员", b.Html);
        // The $ name posts the logout link as the event target; the fresh GET afterwards confirms
        // the session really ended.
        b.Post("$LoginBar1$LinkButton1");
        Assert.Contains("LoginBar1$btnLogin", b.Html);
        Assert.DoesNotContain("LoginBar1_lbUserName", b.Get("Default.aspx"));
    }

    [Theory]
    [InlineData("test", "wrong", "密码错误")]
    [InlineData("nobody", "x", "用户不存在")]
    [InlineData("te'st", "x", "含非法字符")]
    [InlineData("locked", "test123", "账号被锁定")]
    [InlineData("banned", "test123", "不允许登陆")]
    [InlineData("night", "test123", "此时段不能登陆")]
    public void LoginBarRefuses(string name, string pass, string message)
    {
        // insert or ignore lets every theory case run this setup without duplicating rows. One
        // user has State 0, one is in group 4, and one is in group 90, which has its own Setting.
        site.Sql("insert or ignore into XK_UserGroup (id,GroupName,Setting,IsLogin) values (90,'夜间',',,99|99,1,0,0,1,1,1,1,0',1);"
            + "insert or ignore into XK_User (Reg_Name,Reg_Pass,State,User_Group) values ('locked','a6afbbcbf8be7668',0,1),('banned','a6afbbcbf8be7668',1,4),('night','a6afbbcbf8be7668',1,90);");
        var b = site.Browser();
        b.Get("Default.aspx");
        b.Post("LoginBar1$btnLogin", ("LoginBar1$txtName", name), ("LoginBar1$txtPass", pass));
        Assert.Contains(message, b.Html);
        Assert.DoesNotContain("LoginBar1_lbUserName", b.Html);
    }

    [Fact]
    public void BlockedAddressRangeGetsBlockedMessage()
    {
        // The range covers every 127.0.0.x address, so the loopback test client is blocked.
        site.Sql("insert into XK_Ip (head_ip,foot_ip) values ('127.0.0.0','127.0.0.255')");
        try
        {
            Assert.Contains("你的访问ip已经被限制不能访问本站", site.Browser().Get("Default.aspx"));
        }
        finally
        {
            site.Sql("delete from XK_Ip");
        }
        // Once the rows are deleted, the home page must serve again.
        Assert.Contains("lbArticle", site.Browser().Get("Default.aspx"));
    }

    [Fact]
    public void MissingDatabaseGetsConnectionMessage()
    {
        string db = Path.Combine(site.Root, "App_Data", "xk.db");
        File.Move(db, db + ".away");
        try
        {
            Assert.Contains("数据连接错误", site.Browser().Get("Default.aspx"));
            // The failing page must not leave a new database file at the old path; the file is
            // moved back in finally.
            Assert.False(File.Exists(db));
        }
        finally
        {
            File.Move(db + ".away", db);
        }
    }
}
