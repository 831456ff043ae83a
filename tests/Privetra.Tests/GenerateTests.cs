/*
 * Drives the manager's page-generation screens through a browser, then reads the files they write
 * under site.Root. Each test loads a manager page and posts one of its buttons with Make, then
 * asserts on the written HTML or script. Most file reads go through Written, which also fails on
 * any template tag left unfilled. The class shares one site fixture and database with the other
 * classes in the "site" collection, so tests that change rows or system settings undo them in
 * finally blocks.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Privetra.Tests;

/// <summary>Static HTML (MakeIndex, MakeList, MakeView), script files (MakeJs), data refresh (Reload), static mode.</summary>
[Collection("site")]
public class GenerateTests
{
    /// <summary>
    /// The shared fixture: every test's SQL and file checks go against the same database and web
    /// root.
    /// </summary>
    private readonly Site site;
    public GenerateTests(Site site) => this.site = site;

    private Browser Admin() => site.Admin();

    /// <summary>A written page (GB2312): it exists and every template tag is filled.</summary>
    private string Written(params string[] path)
    {
        // The path parts are joined under the web root, so Written("ArticleList", "x.Htm") reads
        // Root/ArticleList/x.Htm.
        string file = Path.Combine(site.Root, Path.Combine(path));
        Assert.True(File.Exists(file), file);
        // Pages are read with Browser.Gb, the GB2312 encoding the generator writes; read any other
        // way, the Chinese text the assertions look for would not match.
        string html = File.ReadAllText(file, Browser.Gb);
        // A leftover "{$" means some template tag was never replaced.
        Assert.DoesNotContain("{$", html);
        return html;
    }

    private string Make(Browser b, string page, string button, params (string, string)[] fields)
    {
        // The GET comes first so that the post goes back to that page's own form and state, as a
        // WebForms postback needs.
        b.Get("manager/" + page);
        return b.Post(button, fields);
    }

    [Fact]
    public void MakeIndexWritesDefaultHtm()
    {
        var b = Admin();
        Assert.Contains("setPgb('pgbMain',", Make(b, "MakeIndex.aspx", "Button1"));
        string html = Written("default.htm");
        Assert.StartsWith("<!DOCTYPE html>", html);                         // standards mode: block tables fit their content
        Assert.Contains("charset=gb2312", html);
        Assert.Contains("<meta name=\"keywords\" content=\"文章,资讯\">", html);
        Assert.Contains("本站开通", html);                                    // placards
        Assert.Contains("你最喜欢哪类文章？", html);                           // vote
        Assert.Contains("loginBarName", html);                              // login bar
        Assert.Matches("栏目：\\d+<br>文章：\\d+", html);                      // statistics
        Assert.Contains("ArticleView/2026-12-1/Article_View_1.Htm", html);  // GetArticleList
        Assert.Contains("<a href=\"ArticleList/Article_4_AddDate_Desc_1.Htm\">专题</a>", html); // DisList
        Assert.Contains("XkArticle V2.0", html);                            // footer
    }

    [Fact]
    public void MakeListWritesPagedSortedExternalAndEmptyColumns()
    {
        // Three columns: one to be paged, one left empty, and one external with an OutUrl. The
        // test reads the comma-joined ids as id[0] paged, id[1] empty and id[2] external.
        string ids = site.Sql("insert into XK_Column (Title, Code) values ('生成分页', '0081'), ('生成空栏', '0082');"
            + "insert into XK_Column (Title, Code, IsOut, OutUrl) values ('生成外链', '0083', 1, 'http://www.example.com/');"
            + "select group_concat(id) from XK_Column where Code in ('0081','0082','0083');");
        string[] id = ids.Split(',');
        // A recursive CTE counts i from 1 to 21 and inserts one passed article per i, with AddDate
        // seconds 01 to 21. Higher numbers are therefore newer, and 21 articles spill onto a
        // second list page, as the 1/2 check expects.
        site.Sql($"with recursive n(i) as (select 1 union all select i+1 from n where i<21) insert into XK_Content (Title, ColumnId, ColumnName, ColumnCode, IsPass, AddDate) select '分页文章' || i, {id[0]}, '生成分页', '0081', 1, '2001-01-01 08:00:' || printf('%02d', i) from n;");
        try
        {
            var b = Admin();
            // Column 0 stands for every column; selType picks the sort variants to write, and the
            // files read below are AddDate_Desc and Title_Asc pages.
            Make(b, "MakeList.aspx", "Button1", ("ddlColumn", "0"), ("selType", "1,4"));
            string page1 = Written("ArticleList", $"Article_{id[0]}_AddDate_Desc_1.Htm");
            Assert.Contains("分页文章21", page1);
            // Newest first, article 21 heads page 1 and the pager links to page 2.
            Assert.Contains($"Article_{id[0]}_AddDate_Desc_2.Htm", page1);         // pager
            Assert.Contains("1/2", page1);
            Assert.Contains($"Article_{id[0]}_AddDate_Asc_1.Htm", page1);          // sort header
            // The trailing '<' pins article 1 itself, since its title is also the prefix of
            // articles 10 to 19.
            Assert.Contains("分页文章1<", Written("ArticleList", $"Article_{id[0]}_AddDate_Desc_2.Htm"));
            Assert.Contains("分页文章1<", Written("ArticleList", $"Article_{id[0]}_Title_Asc_1.Htm"));
            // Column 1's seeded page is written inside ArticleList, so its links into the tree,
            // images and articles carry a ../ prefix.
            string seed = Written("ArticleList", "Article_1_AddDate_Desc_1.Htm");
            Assert.Contains("../ArticleList/Article_2_AddDate_Desc_1.Htm", seed);   // child tree
            Assert.Contains("../Images/icon2.gif", seed);
            Assert.Contains(">Privetra</a>", seed);                               // friend links
            Assert.Contains("../ArticleView/2026-12-1/Article_View_1.Htm", seed);
            Assert.Contains("暂无任何内容", Written("ArticleList", $"Article_{id[1]}_AddDate_Desc_1.Htm"));
            // An external column's page holds only a meta refresh to its OutUrl.
            Assert.Contains("content=\"0;URL=http://www.example.com/\"", Written("ArticleList", $"Article_{id[2]}_Title_Asc_1.Htm"));
        }
        finally
        {
            // Content rows go before their columns, and both are removed even when an assertion
            // fails.
            site.Sql("delete from XK_Content where ColumnCode='0081'; delete from XK_Column where Code in ('0081','0082','0083');");
        }
    }

    [Fact]
    public void MakeViewWritesByDateIdAndColumn()
    {
        string dir = Path.Combine(site.Root, "ArticleView");
        // The article is dated 2001-01-02, outside the date range built below; its keyword is what
        // puts it in article 1's related list.
        string related = site.Sql("insert into XK_Content (Title, KeyWord, ColumnId, ColumnName, ColumnCode, IsPass, AddDate) values ('相关文章甲', '公告', 1, '新闻资讯', '0001', 1, '2001-01-02 08:00:00'); select last_insert_rowid();");
        try
        {
            var b = Admin();
            // Clearing the folder makes the existence checks below see only this test's output.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            // Articles 2 and 3 fall in the range and article 1 does not, so its 2026-12-1 folder
            // must stay absent. Folder names drop leading zeros: 2026-12-02 becomes 2026-12-2.
            Make(b, "MakeView.aspx", "btnDate", ("date1", "2026-12-02"), ("date2", "2026-12-04"));
            Assert.Contains("国内新闻示例", Written("ArticleView", "2026-12-2", "Article_View_2.Htm"));
            Assert.Contains("图片文章示例", Written("ArticleView", "2026-12-3", "Article_View_3.Htm"));
            Assert.False(Directory.Exists(Path.Combine(dir, "2026-12-1")));

            // action=one prefills the first id box with the id; the pattern accepts name and value
            // in either order.
            b.Get("manager/MakeView.aspx?action=one&id=1");
            Assert.Matches("name=\"txtId1\"[^>]*value=\"1\"|value=\"1\"[^>]*name=\"txtId1\"", b.Html);
            // From 1 to 1: only article 1 is written.
            b.Post("btnId", ("txtId2", "1"));
            string view = Written("ArticleView", "2026-12-1", "Article_View_1.Htm");
            Assert.Contains("<h2>欢迎访问Privetra文章站</h2>", view);
            Assert.Contains("../../MemberCorpus.aspx?name=本站编辑", view);
            Assert.Contains("<a href=\"http://127.0.0.1:8080/\" target=\"_blank\">Privetra</a>文章站开通了", view); // friend-link name
            // The related article's folder is 2001-1-2, reached by climbing two folders up from
            // this page.
            Assert.Contains($"../../ArticleView/2001-1-2/Article_View_{related}.Htm", view);                     // related by keyword
            Assert.Contains("../../pic/article_ontop.gif", view);

            Directory.Delete(dir, true);
            // Column 00010001 holds article 2 but not article 3, so only the 2026-12-2 folder
            // comes back.
            Make(b, "MakeView.aspx", "btnColumn", ("ddlColumn", "00010001"));
            Written("ArticleView", "2026-12-2", "Article_View_2.Htm");
            Assert.False(Directory.Exists(Path.Combine(dir, "2026-12-3")));
        }
        finally
        {
            site.Sql($"delete from XK_Content where id={related};");
        }
    }

    /// <summary>default.htm, a column page and two article pages: each link into the site answers, the
    /// article pages lie one date folder down, and the author's Chinese name reaches MemberCorpus.</summary>
    [Fact]
    public void StaticPagesLinkIntoTheSite()
    {
        var b = Admin();
        Make(b, "MakeIndex.aspx", "Button1");
        Make(b, "MakeList.aspx", "Button1", ("ddlColumn", "0"), ("selType", "1,2,3,4,5,6,7,8"));
        Make(b, "MakeView.aspx", "btnId", ("txtId1", "1"), ("txtId2", ""));
        var v = site.Browser();
        v.Get("default.htm");
        // Three hops: default.htm to a column 1 list page, then to an article page, then to
        // another article page. On each page every relative href or src is fetched and must answer
        // 200. The first one that matches the hop's prefix and differs from the current page is
        // followed next.
        foreach (string next in new[] { "ArticleList/Article_1_", "ArticleView/", "ArticleView/" })
        {
            // Url and Html are copied first because each v.Get inside the loop replaces them.
            string page = v.Url, html = v.Html, follow = null;
            // Excluding ':' and '#' skips absolute links, scheme links such as javascript: and
            // anchors, so only links into the site are fetched.
            foreach (Match m in Regex.Matches(html, "(?:href|src)=\"([^\"#:]+)\""))
            {
                // Links are resolved against the page they came from, so ../../ in a dated article
                // page climbs back to the root.
                string url = new Uri(new Uri(page), m.Groups[1].Value).ToString();
                v.Get(url);
                Assert.True(v.Status == System.Net.HttpStatusCode.OK, url + " from " + page);
                // An author link must carry the Chinese name through to a member page that
                // renders.
                if (url.Contains("MemberCorpus.aspx?name=")) Assert.Contains("欢迎访问Privetra文章站", v.Html);
                if (url.Contains(next) && url != page) follow ??= url;
            }
            v.Get(follow);
        }
        Assert.Matches("/ArticleView/\\d{4}-\\d{1,2}-\\d{1,2}/Article_View_\\d+\\.Htm$", v.Url);
    }

    [Fact]
    public void MakeJsAddsGeneratesPreviewsEditsAndDeletes()
    {
        var b = Admin();
        Make(b, "MakeJs.aspx?action=add", "btnSave", ("txtName", "生成测试"), ("txtInfo", "图片"), ("txtFileName", "gentest.js"),
            ("ddlColumn", "0002"), ("ddlStyle", "2"), ("txtNum", "4"), ("ddlType", "3"), ("txtRows", "4"));
        string id = site.Sql("select id from XK_JsFile where FileName='gentest.js';");
        // Setting packs the posted options into one '|'-joined string in a fixed order; the exact
        // text pins that order.
        Assert.Equal("0002|2|4|3|40|0|0|4|270|224", site.Sql($"select Setting from XK_JsFile where id={id};"));

        b.Get("manager/MakeJs.aspx");
        // A name starting with $ is posted as the event target; here the make-all link rebuilds
        // every script file.
        b.Post("$lkbtnMakeAll");
        Assert.Contains("生成成功", b.Html);
        string js = File.ReadAllText(Path.Combine(site.Root, "JsFiles", "gentest.js"));
        // The file may start with a byte-order mark, which is stripped before the check.
        Assert.StartsWith("document.write('", js.TrimStart('\uFEFF'));
        Assert.Contains("class=\"imgTitle\"", js);
        Assert.Contains("href=\"http://127.0.0.1:8080/ArticleView/", js);    // links on the site's address
        // Make-all also writes new.js, so it covers rows other than the one just added.
        Assert.True(File.Exists(Path.Combine(site.Root, "JsFiles", "new.js")));

        // The preview link of the gentest.js row shows the script embedded from one folder up.
        b.Post(b.RowTarget("gentest.js", "LinkButton4"));
        Assert.Contains("src=\"../JsFiles/gentest.js\"", b.Html);

        b.Get($"manager/MakeJs.aspx?action=add&id={id}");
        Assert.Contains("value=\"生成测试\"", b.Html);
        b.Post("btnSave", ("txtName", "生成测试改"), ("txtNum", "4 x"));
        // "4 x" is not a whole number, so the save is refused and the old title stays.
        Assert.Equal("生成测试", site.Sql($"select Title from XK_JsFile where id={id};"));    // the count must be a number
        b.Post("btnSave", ("txtName", "生成测试改"), ("txtNum", "4"));
        Assert.Equal("生成测试改", site.Sql($"select Title from XK_JsFile where id={id};"));

        string delete = b.RowTarget("gentest.js", "LinkButton5");
        // delete.Substring(1) drops the leading $, leaving the control name that must come after a
        // confirm prompt in an onclick.
        Assert.Matches("onclick=\"return confirm[^>]*" + Regex.Escape(delete.Substring(1)), b.Html);
        b.Post(delete);
        Assert.Equal("", site.Sql($"select id from XK_JsFile where id={id};"));
    }


    [Fact]
    public void ReloadRecountsAndWritesMenuScripts()
    {
        var b = Admin();
        // Both counts are made stale so that the recounts below must actually rewrite them.
        site.Sql("update XK_Column set CountNum=99 where id=2; update XK_System set TopicNum=99;");
        Make(b, "Reload.aspx", "Button2");
        // Button2 recounts column 2 from its passed articles that are not deleted.
        Assert.Equal(site.Sql("select count(*) from XK_Content where ColumnId=2 and IsDel=0 and IsPass=1;"), site.Sql("select CountNum from XK_Column where id=2;"));
        b.Post("Button3");
        // Button3 recounts the site total and each group's member total.
        Assert.Equal(site.Sql("select count(*) from XK_Content where IsDel=0 and IsPass=1;"), site.Sql("select TopicNum from XK_System;"));
        Assert.Equal(site.Sql("select count(*) from XK_User where User_Group=1;"), site.Sql("select UserTotal from XK_UserGroup where id=1;"));

        // An apostrophe in a column title (doubled for SQL) and quotes in a link's info test the
        // escaping in the written scripts; column 90 has IsTop set so it becomes a top menu.
        site.Sql("insert into XK_Column (id, Title, Code, IsTop) values (90, '今日''头条', '0090', 1); update XK_FriendLink set LinkInfo='\"友\"' where LinkName='示例网';");
        // The rows are restored right after Button4 writes the files, which are read afterwards.
        try { b.Post("Button4"); }
        finally { site.Sql("delete from XK_Column where id=90; update XK_FriendLink set LinkInfo='示例友情链接' where LinkName='示例网';"); }
        string menu1 = File.ReadAllText(Path.Combine(site.Root, "js", "menu1.js"));
        // An apostrophe is written as &#39; and a double quote as &quot;, so neither breaks the
        // script's quoted strings.
        Assert.Contains("new mMenu('今日&#39;头条'", menu1);
        Assert.Contains("title='&quot;友&quot;'", File.ReadAllText(Path.Combine(site.Root, "js", "friend.js")));
        Assert.Contains("mpmenu2=new mMenu('新闻资讯','ArticleList.aspx?id=1'", menu1);
        // Child column 2 becomes an item under column 1's menu, with the ye.gif icon.
        Assert.Contains("mpmenu2.addItem(new mMenuItem('<img src=images/ye.gif> 国内新闻','ArticleList.aspx?id=2'", menu1);
        Assert.EndsWith("mwritetodocument();", menu1);
        Assert.Contains("ArticleList/Article_1_AddDate_Desc_1.Htm", File.ReadAllText(Path.Combine(site.Root, "js", "menu.js")));
        Assert.Contains("示例网", File.ReadAllText(Path.Combine(site.Root, "js", "friend.js")));
        Assert.True(File.Exists(Path.Combine(site.Root, "js", "news-img.js")));

        // The header of the dynamic pages loads the menu script and the menu under /Js/.
        var v = site.Browser();
        Assert.Contains("src=\"Js/menu1.js\"", v.Get("Default.aspx"));
        Assert.Contains("function mwritetodocument", v.Get("Js/Nav.js"));
        // The served script must match the written file, apart from a leading BOM on either.
        Assert.Equal(menu1.TrimStart('\uFEFF'), v.Get("Js/menu1.js").TrimStart('\uFEFF'));
    }

    [Fact]
    public void StaticModeRedirectsToWrittenFiles()
    {
        var b = Admin();
        // The three pages are written first so that each redirect below has a file to land on.
        Make(b, "MakeIndex.aspx", "Button1");
        Make(b, "MakeList.aspx", "Button1", ("ddlColumn", "1"), ("selType", "1"));
        Make(b, "MakeView.aspx?action=one&id=1", "btnId", ("txtId2", "1"));
        string info = site.Sql("select Info from XK_System;");
        var f = info.Split(',');
        // Info is one comma-separated string. The test sets its field 18 to 0 and writes it back
        // with quotes doubled; Reload's Button1 then makes the pages read the new value.
        f[18] = "0";
        try
        {
            site.Sql($"update XK_System set Info='{string.Join(",", f).Replace("'", "''")}';");
            Make(b, "Reload.aspx", "Button1");
            var v = site.Browser();
            v.Get("Default.aspx");
            // In this mode each dynamic page redirects to its written GB2312 file.
            Assert.EndsWith("/default.htm", v.Url);
            Assert.Contains("charset=gb2312", v.Html);
            v.Get("ArticleList.aspx?id=1");
            Assert.EndsWith("/ArticleList/Article_1_AddDate_Desc_1.Htm", v.Url);
            Assert.Contains("charset=gb2312", v.Html);
            v.Get("ArticleView.aspx?id=1");
            Assert.EndsWith("/ArticleView/2026-12-1/Article_View_1.Htm", v.Url);
            Assert.Contains("charset=gb2312", v.Html);
        }
        finally
        {
            // The original Info is put back and reloaded even after a failed assertion, and a
            // fresh browser then confirms Default.aspx is no longer redirected.
            site.Sql($"update XK_System set Info='{info.Replace("'", "''")}';");
            Make(b, "Reload.aspx", "Button1");
        }
        var after = site.Browser();
        after.Get("Default.aspx");
        Assert.EndsWith("/Default.aspx", after.Url);
    }
}
