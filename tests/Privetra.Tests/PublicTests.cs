/*
 * Exercises the public pages through browsers: column and image lists, article pages and their
 * view counting, and the Ajax endpoint that generated pages call. It also covers search,
 * registration, profile and password edits, member posting and corpus, reviews, placards, static
 * images and friend links. Helpers create members and a 21-article paging column once and reuse
 * them across tests and runs, since those rows stay in the shared database. Hash reproduces the
 * stored password form so inserted members can log in, and Part cuts a page down to one block so
 * list checks aren't fooled by the same title elsewhere.
 */
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Privetra.Tests;

/// <summary>Public pages: lists, article page, search, members, reviews, placards.</summary>
[Collection("site")]
public class PublicTests
{
    private readonly Site site;
    public PublicTests(Site site) { this.site = site; }

    /// <summary>The 16 characters of the lower-case MD5 the code stores for passwords and answers.</summary>
    private static string Hash(string s) =>
        Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(s))).ToLower().Substring(8, 16);

    /// <summary>A member of the group (made once), password pw123, answer ans; returns its id.</summary>
    private string Member(string name, int group)
    {
        // Inserts only when the name is absent, so a second call, or a later run on the same
        // database, returns the existing id with its password unchanged.
        if (site.Sql($"select count(*) from xk_user where reg_name='{name}';") == "0")
            site.Sql($"insert into xk_user (reg_name,reg_pass,email,question,answer,birtday,state,user_group) values ('{name}','{Hash("pw123")}','{name}@example.com','q?','{Hash("ans")}','1990-01-01',1,{group});");
        return site.Sql($"select id from xk_user where reg_name='{name}';");
    }

    private Browser Login(string name, string pass = "pw123")
    {
        var b = site.Browser();
        // The home page is loaded first so the post reaches its login bar; the returned browser
        // keeps the session.
        b.Get("Default.aspx");
        b.Post("LoginBar1$btnLogin", ("LoginBar1$txtName", name), ("LoginBar1$txtPass", pass));
        return b;
    }

    /// <summary>A column of its own with 21 old passed articles by 'pager' (made once); returns its id.</summary>
    private string PagingColumn()
    {
        // Made only once: later calls find the title and return the same id.
        if (site.Sql("select count(*) from xk_column where title='分页栏目';") == "0")
        {
            // countnum is set to 21 directly because the articles are inserted straight into the
            // table.
            site.Sql("insert into xk_column (title,code,countnum) values ('分页栏目','0050',21);");
            string id = site.Sql("select id from xk_column where title='分页栏目';");
            // {i:00} pads to two digits, so titles run 分页文章01 to 分页文章21 with none a prefix of
            // another. Dates run 2020-01-01 to 2020-01-21, making 21 the newest.
            var rows = Enumerable.Range(1, 21).Select(i =>
                $"('分页文章{i:00}','pager','<p>分页内容</p>',{id},'分页栏目','0050',1,'2020-01-{i:00} 08:00:00')");
            site.Sql("insert into xk_content (title,author,content,columnid,columnname,columncode,ispass,adddate) values " + string.Join(",", rows) + ";");
        }
        return site.Sql("select id from xk_column where title='分页栏目';");
    }

    /// <summary>The part of the page from the element with that id to the next marker.</summary>
    private static string Part(string html, string id, string end)
    {
        int at = html.IndexOf("id=\"" + id + "\"");
        // The cut ends at the first end marker after the id; if either marker is missing, IndexOf
        // or Substring throws and the test fails.
        return html.Substring(at, html.IndexOf(end, at) - at);
    }

    [Fact]
    public void ArticleListShowsColumnTreeListsPagerAndFriendLinks()
    {
        var b = site.Browser();
        string html = b.Get("ArticleList.aspx?id=1");
        Assert.Contains("新闻资讯 - Privetra文章站", html);
        // Child column 2 appears as a branch under column 1 in the tree.
        Assert.Contains("├--<img src=\"images/icon.gif\" align=absmiddle><a href='ArticleList.aspx?id=2'", html);
        Assert.Contains("ArticleView.aspx?id=2", html);       // child column's article
        Assert.Contains("会员文章示例", html);
        // A friend link bound to this column shows with its own title.
        Assert.Contains("http://127.0.0.1:8080/\" target=\"_blank\" title=\"栏目内链\"", html);   // column friend link

        string id = PagingColumn();
        html = b.Get("ArticleList.aspx?id=" + id);
        // Newest first: page 1 holds 21 and not 01, and page 2 holds the reverse.
        Assert.Contains("分页文章21", Part(html, "plList", "pageNav"));
        Assert.DoesNotContain("分页文章01", Part(html, "plList", "pageNav"));
        Assert.Contains("?page=2&id=" + id + "\"", html);
        html = b.Get("ArticleList.aspx?id=" + id + "&page=2");
        Assert.Contains("分页文章01", Part(html, "plList", "pageNav"));
        Assert.DoesNotContain("分页文章21", Part(html, "plList", "pageNav"));

        // An external column redirects the browser to its OutUrl.
        site.Sql("insert into xk_column (title,code,isout,outurl) values ('外部栏目','0051',1,'ViewPlacard.aspx?id=1');");
        b.Get("ArticleList.aspx?id=" + site.Sql("select id from xk_column where title='外部栏目';"));
        Assert.Contains("ViewPlacard.aspx?id=1", b.Url);
        Assert.Contains("参数错误", b.Get("ArticleList.aspx?id=999"));
    }

    [Fact]
    public void ArticleViewShowsArticleCountsOncePerBrowserAndRefusesUnknown()
    {
        var b = site.Browser();
        string before = site.Sql("select viewnum from xk_content where id=2;");
        string html = b.Get("ArticleView.aspx?id=2");
        Assert.Contains("国内新闻示例", html);
        Assert.Contains("<p>这是一篇国内新闻示例文章。</p>", html);
        Assert.Contains("本站编辑", html);
        Assert.Contains("target='_blank'>Privetra文章站</a>", html);
        Assert.Contains("Review.aspx?id=2", html);
        Assert.Contains("国内新闻示例", Part(html, "plRmList", "</div>"));   // popular list
        b.Get("ArticleView.aspx?id=2");
        // A second view from the same browser adds nothing, so after two requests the count is up
        // by one; a new browser adds the second.
        Assert.Equal(int.Parse(before) + 1, int.Parse(site.Sql("select viewnum from xk_content where id=2;")));
        site.Browser().Get("ArticleView.aspx?id=2");
        Assert.Equal(int.Parse(before) + 2, int.Parse(site.Sql("select viewnum from xk_content where id=2;")));

        // One external article, which must redirect, and one not passed, which must be refused
        // like an unknown id.
        site.Sql("insert into xk_content (title,columnid,columncode,ispass,isout,outurl) values ('外部文章',1,'0001',1,1,'ViewPlacard.aspx?id=1'),('未审文章',1,'0001',0,0,'');");
        b.Get("ArticleView.aspx?id=" + site.Sql("select id from xk_content where title='外部文章';"));
        Assert.Contains("ViewPlacard.aspx?id=1", b.Url);
        Assert.Contains("参数错误", b.Get("ArticleView.aspx?id=" + site.Sql("select id from xk_content where title='未审文章';")));
        Assert.Contains("参数错误", b.Get("ArticleView.aspx?id=999"));
    }

    /// <summary>Ajax.aspx, which the script of the generated pages calls.</summary>
    [Fact]
    public void StaticPageServerCountsViewsOncePerBrowserAndLogsMemberInAndOut()
    {
        var b = site.Browser();
        string views = site.Sql("select viewnum from xk_content where id=2;");
        // The first view call answers with the count as read before it. Three calls from two
        // browsers then raise it by two, the same once-per-browser rule as the dynamic page.
        Assert.Equal(views, b.Get("Ajax.aspx?action=view&id=2"));
        b.Get("Ajax.aspx?action=view&id=2");
        site.Browser().Get("Ajax.aspx?action=view&id=2");
        Assert.Equal(int.Parse(views) + 2, int.Parse(site.Sql("select viewnum from xk_content where id=2;")));
        Assert.Equal(site.Sql("select commentnum from xk_content where id=1;"), b.Get("Ajax.aspx?action=comment&id=1"));

        // Login replies with plain text: the error message, or on success the bar markup.
        Assert.Equal("密码错误", b.PostForm("Ajax.aspx?action=login&x=2", ("name", "test"), ("pass", "wrong")));
        Assert.Equal("", b.Get("Ajax.aspx?action=bar&x=0"));
        // With x=2 the bar's links start with ../../, fitting a page two folders down; with x=0
        // they stay at the root. An empty bar means no one is logged in.
        Assert.Contains("欢迎您，test（注册会员）</li><li><a href=\"../../UserInfo.aspx\">", b.PostForm("Ajax.aspx?action=login&x=2", ("name", "test"), ("pass", "test123")));
        Assert.Contains("<a href=\"UserInfo.aspx\">", b.Get("Ajax.aspx?action=bar&x=0"));
        Assert.Contains("LoginBar1_lbUserName", b.Get("Default.aspx"));   // the same session as the dynamic login bar
        b.Get("Ajax.aspx?action=logout");
        Assert.Equal("", b.Get("Ajax.aspx?action=bar&x=0"));
    }

    [Fact]
    public void ImageListShowsImageArticlesPaged()
    {
        var b = site.Browser();
        string html = b.Get("Img_List.aspx");
        Assert.Contains("<img src=\"pic/sample.gif\"", html);
        Assert.Contains("ArticleView.aspx?id=3", html);
        Assert.DoesNotContain("ArticleView.aspx?id=2\"", html);
        // Article 3 sits on page 1 only.
        Assert.DoesNotContain("ArticleView.aspx?id=3", b.Get("Img_List.aspx?page=2"));

        // 25 more: the list and the pager count one page size, so all 26 stand on page 1 of 1.
        site.Sql("with recursive n(i) as (select 1 union all select i+1 from n where i<25) insert into xk_content (title,columnid,isimg,img,ispass,adddate) select '图片分页' || printf('%02d', i), 3, 1, 'pic/sample.gif', 1, '2000-01-' || printf('%02d', i) || ' 08:00:00' from n;");
        try
        {
            html = b.Get("Img_List.aspx");
            Assert.Contains("图片分页01", html);
            Assert.Contains("1/1", html);
        }
        finally { site.Sql("delete from xk_content where title like '图片分页%';"); }
    }

    [Fact]
    public void SearchFindsByFieldAndColumnAndPagesWithTheTerms()
    {
        string id = PagingColumn();
        var b = site.Browser();
        b.Get("Search.aspx");
        string html = b.Post("Button1", ("keysType", "title"), ("txtKeys", "示例"));
        Assert.Contains("国内新闻示例", html);
        Assert.Contains("图片文章示例", html);
        // A content search limited to column 3 must leave out articles of other columns.
        html = b.Post("Button1", ("keysType", "content"), ("ddlContentColumn", "3"), ("txtKeys", "文章"));
        Assert.Contains("图片文章示例", html);
        Assert.DoesNotContain("专题文章示例", html);
        html = b.Post("Button1", ("keysType", "author"), ("ddlContentColumn", "0"), ("txtKeys", "test"));
        Assert.Contains("会员文章示例", html);
        Assert.DoesNotContain("国内新闻示例", html);
        html = b.Post("Button1", ("keysType", "keyword"), ("txtKeys", "专题"));
        Assert.Contains("专题文章示例", html);

        html = b.Post("Button1", ("keysType", "title"), ("ddlContentColumn", id), ("txtKeys", "分页文章"));
        Assert.Contains("分页文章21", html);
        Assert.DoesNotContain("分页文章01", html);
        // The page 2 link is HTML-encoded inside the href, so it is decoded before reuse. It
        // carries type, column and keywords, so the GET repeats the same search.
        string next = WebUtility.HtmlDecode(Regex.Match(html, "href=\"(\\?page=2[^\"]*)\"").Groups[1].Value);
        Assert.Contains("t=title&c=" + id + "&keys=", next);
        html = b.Get("Search.aspx" + next);
        Assert.Contains("分页文章01", html);
        Assert.DoesNotContain("分页文章21", html);
    }

    [Fact]
    public void RegisterStoresMemberWhoCanLogInAndRefusesTakenNameAndEmail()
    {
        var b = site.Browser();
        b.Get("Register.aspx");
        // Name test and its email already exist, so both messages show and no second row with that
        // email appears.
        string html = b.Post("btnSave", ("txtName", "test"), ("txtPass", "x1"), ("txtPass2", "x1"), ("txtEmail", "test@example.com"),
            ("txtQuestion", "q"), ("txtAnswer", "a"), ("date1", ""));
        Assert.Contains("该用户名已被注册", html);
        // The group totals are read after the refused attempt, so only the registration below can
        // change them.
        string totals = site.Sql("select group_concat(UserTotal) from xk_usergroup where id in (1,2);");
        Assert.Contains("该邮箱已被注册", html);
        Assert.Equal("1", site.Sql("select count(*) from xk_user where email='test@example.com';"));

        b.Get("Register.aspx");
        html = b.Post("btnSave", ("txtName", "pubreg"), ("txtPass", "reg123"), ("txtPass2", "reg123"), ("txtEmail", "pubreg@example.com"),
            ("txtQuestion", "宠物?"), ("txtAnswer", "猫"), ("rblSex", "0"), ("date1", "1995-5-6"), ("txtQq", "12345"));
        Assert.Contains("注册成功", html);
        var t = totals.Split(',');
        // Group 1 gains one member and group 2 is unchanged, so new members land in group 1.
        Assert.Equal((int.Parse(t[0]) + 1) + "," + t[1], site.Sql("select group_concat(UserTotal) from xk_usergroup where id in (1,2);"));
        // Password and answer are stored as Hash values, and the birthday stays as typed, without
        // zero padding.
        Assert.Equal($"{Hash("reg123")}|{Hash("猫")}|0|1995-5-6|12345|1|1",
            site.Sql("select reg_pass,answer,sex,birtday,qq,state,user_group from xk_user where reg_name='pubreg';"));
        Assert.Contains("欢迎您，<span id=\"LoginBar1_lbUserName\">pubreg</span>", Login("pubreg", "reg123").Html);
    }

    [Fact]
    public void UserInfoEditsProfileAndChangesPassword()
    {
        Assert.Contains("请先登陆", site.Browser().Get("UserInfo.aspx"));
        string id = Member("pubinfo", 1);
        var b = Login("pubinfo");
        b.Get("UserInfo.aspx");
        Assert.Contains("pubinfo@example.com", b.Html);
        // Taking another member's email is refused and leaves the stored email as it was.
        Assert.Contains("该邮箱已被使用", b.Post("btnSave", ("txtEmail", "test@example.com")));
        Assert.DoesNotContain("修改成功", b.Html);
        Assert.Equal("pubinfo@example.com", site.Sql($"select email from xk_user where id={id};"));
        // Reloaded so the next post starts from the page's current form.
        b.Get("UserInfo.aspx");
        b.Post("btnSave", ("txtEmail", "info2@example.com"), ("txtUname", "小明"), ("rblSex", "0"), ("date1", "1988-8-8"));
        Assert.Contains("修改成功", b.Html);
        Assert.Equal("info2@example.com|小明|0|1988-8-8", site.Sql($"select email,username,sex,birtday from xk_user where id={id};"));

        b.Get("UserInfo.aspx?action=pass");
        Assert.Contains("q?", b.Html);
        string html = b.Post("btnPass", ("txtOldPass", "wrong"), ("txtAnswer", "ans"), ("txtNewPass", "new456"), ("txtNewPass2", "new456"));
        Assert.Contains("原密码错误", html);
        // A wrong old password leaves the stored hash at the pw123 value.
        Assert.Equal(Hash("pw123"), site.Sql($"select reg_pass from xk_user where id={id};"));
        b.Get("UserInfo.aspx?action=pass");
        html = b.Post("btnPass", ("txtOldPass", "pw123"), ("txtAnswer", "ans"), ("txtNewPass", "new456"), ("txtNewPass2", "new456"));
        Assert.Contains("修改成功", html);
        Assert.Contains("欢迎您", Login("pubinfo", "new456").Html);
        // Restored so that Member's fixed pw123 still logs this member in on the next run.
        site.Sql($"update xk_user set reg_pass='{Hash("pw123")}' where id={id};");
    }

    [Fact]
    public void AppearAddsArticleWithAuthorIdWaitingByGroupAndRefusesGroupThatMayNotPost()
    {
        Assert.Contains("请先登陆", site.Browser().Get("Appear.aspx"));
        Member("pubnopost", 3);
        Assert.Contains("你所在用户组不允许发表文章", Login("pubnopost").Get("Appear.aspx"));

        string topics = site.Sql("select topicnum from xk_system;"), count = site.Sql("select countnum from xk_column where id=2;");
        // A group 1 and a group 2 member, each made once; their posts show how each group's
        // articles are passed.
        string id1 = Member("pubpost1", 1), id2 = Member("pubpost2", 2);
        var b = Login("pubpost1");
        b.Get("Appear.aspx");
        Assert.Contains("├--国内新闻", b.Html);
        b.Post("btnSave", ("ddlContentColumn", "2"), ("txtName", "会员待审文章"), ("txtKeys", "会员"), ("FCKeditor1", "<p>待审内容</p>"));
        Assert.Contains("文章发表成功", b.Html);
        // Group 1's article waits with ispass 0. Author and authorid come from the member, and the
        // column's name and code are filled in from its id.
        Assert.Equal($"pubpost1|{id1}|<p>待审内容</p>|2|国内新闻|00010001|0",
            site.Sql("select author,authorid,content,columnid,columnname,columncode,ispass from xk_content where title='会员待审文章';"));

        b = Login("pubpost2");
        b.Get("Appear.aspx");
        b.Post("btnSave", ("ddlContentColumn", "2"), ("txtName", "会员通过文章"), ("FCKeditor1", "<p>通过内容</p>"));
        Assert.Equal($"{id2}|1", site.Sql("select authorid,ispass from xk_content where title='会员通过文章';"));
        // Both posts raise the site and column counts by one each, the waiting one included.
        Assert.Equal(int.Parse(topics) + 2, int.Parse(site.Sql("select topicnum from xk_system;")));
        Assert.Equal(int.Parse(count) + 2, int.Parse(site.Sql("select countnum from xk_column where id=2;")));

        string html = b.Get("MemberCorpus.aspx");   // own articles, by AuthorId
        Assert.Contains("会员通过文章", html);
        Assert.DoesNotContain("会员文章示例", html);
    }

    [Fact]
    public void MemberCorpusListsAnAuthorsArticlesPaged()
    {
        // With no name and no login, the page refuses.
        Assert.Contains("登陆超时", site.Browser().Get("MemberCorpus.aspx"));
        var b = site.Browser();
        Assert.Contains("会员文章示例", b.Get("MemberCorpus.aspx?name=test"));
        PagingColumn();
        string html = b.Get("MemberCorpus.aspx?name=pager");
        Assert.Contains("分页文章21", html);
        Assert.DoesNotContain("分页文章01", html);
        // GridView paging: posting gvList as the target with Page$2 as the argument asks for page
        // 2.
        html = b.Post("$gvList", ("__EVENTARGUMENT", "Page$2"));
        Assert.Contains("分页文章01", html);
        Assert.DoesNotContain("分页文章21", html);
    }

    [Fact]
    public void ReviewAndPlacardPages()
    {
        var b = site.Browser();
        string html = b.Get("Review.aspx?id=1");
        Assert.Contains("已审核的评论。", html);
        Assert.DoesNotContain("待审核的评论。", html);
        Assert.Contains("暂无评论!", b.Get("Review.aspx?id=2"));
        Assert.Contains("文章不存在", b.Get("Review.aspx?id=999"));
        // Markup in a review's name and content must come out HTML-encoded.
        site.Sql("insert into XK_Review (ArticleId, UserName, Content, IsPass) values (2, '<b>访客</b>', '<i>标记</i>', 1);");
        try
        {
            html = b.Get("Review.aspx?id=2");
            Assert.Contains("&lt;b&gt;访客&lt;/b&gt;", html);
            Assert.Contains("&lt;i&gt;标记&lt;/i&gt;", html);
        }
        finally { site.Sql("delete from XK_Review where ArticleId=2;"); }

        html = b.Get("ViewPlacard.aspx?id=" + site.Sql("select min(id) from xk_placard;"));
        Assert.Contains("本站开通 (", html);
        Assert.Contains("Privetra文章站已开通", html);
        // A non-numeric id answers with a script alert.
        Assert.Contains("alert('参数错误", b.Get("ViewPlacard.aspx?id=x"));
    }

    [Fact]
    public void PlaceholderImagesAndStyleSheetAreServed()
    {
        using var client = new System.Net.Http.HttpClient { BaseAddress = new Uri(site.BaseUrl) };
        foreach (var gif in new[] { "pic/article_ontop.gif", "pic/article_elite.gif", "pic/article_common.gif", "pic/sample.gif",
                     "images/nopic.gif", "images/icon.gif", "images/icon2.gif", "images/ye.gif", "images/doc.gif" })
            Assert.StartsWith("GIF89a", Encoding.ASCII.GetString(client.GetByteArrayAsync(gif).Result));
        Assert.Contains("#footer", client.GetStringAsync("images/site.css").Result);
    }

    [Fact]
    public void MoreLinkListsApprovedLinksOnly()
    {
        // One approved link with an image and style 1, and one unapproved link with State 0 that
        // must not be listed.
        site.Sql("insert into xk_friendlink (LinkName,LinkURL,LinkImgPath,ColumnId,State,Style) values ('更多图片链接','http://pass.example/','images/icon.gif',1,1,1),('更多未审链接','http://wait.example/','',0,0,0);");
        try
        {
            var b = site.Browser();
            Assert.Contains("href=\"morelink.aspx\">友情连接</a>", b.Get("Default.aspx"));
            string html = b.Get("morelink.aspx");
            Assert.Contains(">示例网</a>", html);
            // An image link shows the picture with the link name as its alt text.
            Assert.Contains("<a href=\"http://pass.example/\" target=\"_blank\" title=\"\"><img src=\"images/icon.gif\" alt=\"更多图片链接\"", html);
            Assert.DoesNotContain("http://wait.example/", html);
        }
        finally { site.Sql("delete from xk_friendlink where LinkName in ('更多图片链接','更多未审链接');"); }
    }
}
