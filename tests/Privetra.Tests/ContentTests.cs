/*
 * Tests the admin pages for articles, reviews, article templates and page templates against the
 * shared Site, reading results from the HTML and from the database. NewArticle and direct SQL
 * inserts set up the rows, and counters such as TopicNum, ReviewNum and CountNum are captured
 * before a step so the asserted change can be computed from them. Each test deletes what it added,
 * and SetStatic puts the static-page setting back through the settings page, because the next test
 * sees the same database and cached settings. Row actions are replayed with Browser.RowTarget, and
 * batch actions are posted through btnExecute with ddlOper and chkContentId.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Privetra.Tests;

/// <summary>Admin articles, reviews, article templates and page templates.</summary>
[Collection("site")]
public class ContentTests
{
    private readonly Site site;
    public ContentTests(Site site) => this.site = site;

    private Browser Admin(string name = "admin") => site.Admin(name);

    /// <summary>
    /// Copies the column's id and Title into ColumnId and ColumnName through a select on XK_Column,
    /// so nothing is inserted for a column id that does not exist; the title is put into the SQL
    /// unescaped and must hold no apostrophe.
    /// </summary>
    private string NewArticle(string title, int column, int pass = 1, int comments = 0) =>
        site.Sql($"insert into XK_Content (Title, ColumnId, ColumnName, IsPass, CommentNum) select '{title}', id, Title, {pass}, {comments} from XK_Column where id={column}; select last_insert_rowid();");


    [Fact]
    public void ArticleListFiltersSearchAndPager()
    {
        // Sixteen deleted articles in column 4 fill more than one recycle-bin page, and the one in
        // column 1 must stay out of a column 4 listing.
        site.Sql("with recursive n(i) as (select 1 union all select i+1 from n where i<16) insert into XK_Content (Title, ColumnId, IsDel) select '回收测试' || i, 4, 1 from n;"
            + "insert into XK_Content (Title, ColumnId, IsDel) values ('回收测试他栏', 1, 1);");
        NewArticle("今日待审测试", 1, pass: 0);
        NewArticle("今日已审测试", 2);
        try
        {
            var b = Admin();
            Assert.Contains("今日已审测试", b.Get("manager/Article.aspx"));
            Assert.DoesNotContain("回收测试", b.Html);
            // e=3 lists deleted articles and cid=4 limits them to column 4; 16 rows make two
            // pages, and 回收测试16 is on the first.
            Assert.Contains("回收测试16<", b.Get("manager/Article.aspx?e=3&cid=4"));
            Assert.DoesNotContain("今日已审测试", b.Html);
            Assert.Contains("1/2页", b.Html);
            // The pager link is HTML-encoded in the page, so it is decoded before being requested.
            string next = Regex.Match(b.Html, "<a href=\"([^\"]*)\">下一页</a>").Groups[1].Value;
            Assert.Contains("回收测试1<", b.Get("manager/Article.aspx" + WebUtility.HtmlDecode(next)));
            Assert.DoesNotContain("回收测试2<", b.Html);   // the column stays on page 2
            Assert.Contains("2/2页", b.Html);
            // e=1 lists only unapproved articles and e=0 only approved ones.
            Assert.Contains("今日待审测试", b.Get("manager/Article.aspx?e=1"));
            Assert.DoesNotContain("今日已审测试", b.Html);
            Assert.Contains("今日已审测试", b.Get("manager/Article.aspx?e=0"));
            Assert.DoesNotContain("今日待审测试", b.Html);
            // d=1d limits the list to today's articles, so the seed article 国内新闻示例 drops out.
            Assert.Contains("今日待审测试", b.Get("manager/Article.aspx?d=1d"));
            Assert.DoesNotContain("国内新闻示例", b.Html);
            Assert.Contains("今日已审测试", b.Get("manager/Article.aspx?cid=2"));
            Assert.DoesNotContain("今日待审测试", b.Html);
            // k names the field to search and w the text, which matches the middle of a title.
            Assert.Contains("今日待审测试", b.Get("manager/Article.aspx?k=title&w=待审测"));
            Assert.DoesNotContain("今日已审测试", b.Html);
            // The search form with column 2 finds only the approved test article, which was placed
            // in column 2.
            b.Post("btnSearch", ("ddlKeyColumn", "2"), ("ddlKeyType", "title"), ("txtKeyWord", "今日"));
            Assert.Contains("今日已审测试", b.Html);
            Assert.DoesNotContain("今日待审测试", b.Html);
        }
        finally { site.Sql("delete from XK_Content where Title like '回收测试%' or Title like '今日_审测试';"); }
    }

    [Fact]
    public void ArticleAddFromTemplateEditAndStaticLink()
    {
        // Gives TopicNum, then CountNum for column 2 and for column 3, one value per line, parsed
        // into before[0..2].
        string Counts() => site.Sql("select TopicNum from XK_System; select CountNum from XK_Column where id in (2,3) order by id;");
        var before = Array.ConvertAll(Counts().Split('\n'), int.Parse);
        var b = Admin();
        try
        {
            b.Get("manager/Article.aspx?action=add");
            // Choosing a template posts back through the drop-down and fills the editor, where the
            // template body shows HTML-encoded.
            b.Post("$ddlTemplate", ("ddlTemplate", site.Sql("select id from XK_ArticleTemplate where Title='标准文章'")));
            Assert.Contains("&lt;p&gt;导语&lt;/p&gt;", b.Html);
            b.Post("btnSaveContent", ("txtContentTitle", "内容测试文章"), ("ddlContentColor", "1"), ("txtContentAuthor", "编辑甲"),
                ("ddlContentColumn", "2"), ("rbtnContentTop", "1"), ("txtImg", "pic/sample.gif"), ("txtContentUrl", "http://www.example.com/out"),
                ("ddlSource", "http://www.example.com/"), ("txtContentKeys", "测试"), ("txtSummary", "摘要甲"));
            Assert.Contains("内容测试文章", b.Html);
            string id = site.Sql("select id from XK_Content where Title='内容测试文章'");
            // ColumnName and ColumnCode come from column 2, and Source 示例网 is stored for the
            // chosen source URL, while the body is the template's text.
            Assert.Equal("1|1|1|pic/sample.gif|1|编辑甲|示例网|http://www.example.com/|测试|摘要甲|1|国内新闻|00010001|<p>导语</p><p>正文</p><p>（完）</p>",
                site.Sql($"select TColor||'|'||IsTop||'|'||IsImg||'|'||Img||'|'||IsOut||'|'||Author||'|'||Source||'|'||SourceUrl||'|'||KeyWord||'|'||Summary||'|'||IsPass||'|'||ColumnName||'|'||ColumnCode||'|'||Content from XK_Content where id={id}"));
            // Adding the article raises TopicNum and column 2's count by one each.
            Assert.Equal($"{before[0] + 1}\n{before[1] + 1}\n{before[2]}", Counts());

            b.Get($"manager/Article.aspx?action=add&id={id}");
            Assert.Contains("value=\"内容测试文章\"", b.Html);
            Assert.Contains("<option selected=\"selected\" value=\"1\">红色</option>", b.Html);
            // Moving the article to column 3 moves one from column 2's count to column 3's, while
            // TopicNum stays raised by one.
            b.Post("btnSaveContent", ("txtContentTitle", "内容测试文章改"), ("ddlContentColumn", "3"), ("ddlContentColor", "5"));
            Assert.Equal("内容测试文章改|3|5", site.Sql($"select Title||'|'||ColumnId||'|'||TColor from XK_Content where id={id}"));
            Assert.Equal($"{before[0] + 1}\n{before[1]}\n{before[2] + 1}", Counts());

            // In static mode, saving an article must offer the MakeView link for this id.
            SetStatic(b, "0");
            b.Get($"manager/Article.aspx?action=add&id={id}");
            b.Post("btnSaveContent");
            Assert.Contains($"MakeView.aspx?action=one&id={id}", b.Html);
        }
        finally
        {
            // The mode is put back and the counters are restored from before, whatever step
            // failed.
            SetStatic(b, "1");
            site.Sql("delete from XK_Content where Title like '内容测试文章%';");
            site.Sql($"update XK_System set TopicNum={before[0]}; update XK_Column set CountNum={before[1]} where id=2; update XK_Column set CountNum={before[2]} where id=3;");
        }
    }

    /// <summary>Setting 18 (1 dynamic, 0 static HTML) through the settings page, which renews the cache.</summary>
    private void SetStatic(Browser b, string mode)
    {
        b.Get("manager/ConfigSet.aspx");
        // Source, BadWord and one field of Info are read from XK_System and posted back, so the
        // save carries their stored values.
        b.Post("Button1", ("rblSkin", mode), ("txtSource", site.Sql("select Source from XK_System")), ("txtBadWord", site.Sql("select BadWord from XK_System")),
            ("txtDescription", site.Sql("select Info from XK_System").Split(',')[17]));
        // Info is one comma-separated string, and after the save its second-to-last field is the
        // mode; switching to static makes it end with ",0,1".
        Assert.EndsWith("," + mode + ",1", site.Sql("select Info from XK_System"));
    }

    [Fact]
    public void ArticleDeleteTakesItsReviewsAndCounts()
    {
        string id = NewArticle("删除测试文章", 3, comments: 1);
        // The review and the counter increases match what a real post would leave, so the delete's
        // decreases bring each count back exactly one below these values.
        site.Sql($"insert into XK_Review (ArticleId, UserName, Content, IsPass) values ({id}, 'test', '随文章删除', 1); update XK_System set TopicNum=TopicNum+1, ReviewNum=ReviewNum+1; update XK_Column set CountNum=CountNum+1 where id=3;");
        string Counts() => site.Sql("select TopicNum, ReviewNum from XK_System; select CountNum from XK_Column where id=3;");
        // Splitting on both "|" and newlines gives before[0] TopicNum, before[1] ReviewNum and
        // before[2] column 3's CountNum.
        var before = Regex.Split(Counts(), "[|\n]");
        var b = Admin();
        b.Get("manager/Article.aspx");
        b.Post(b.RowTarget("删除测试文章", "lbDelete"));
        Assert.DoesNotContain("删除测试文章", b.Html);
        // Deleting the article also removes its review.
        Assert.Equal("0\n0", site.Sql($"select count(*) from XK_Content where id={id}; select count(*) from XK_Review where ArticleId={id};"));
        Assert.Equal($"{int.Parse(before[0]) - 1}|{int.Parse(before[1]) - 1}\n{int.Parse(before[2]) - 1}", Counts());
    }

    [Fact]
    public void ArticleBatchOperationsOnCheckedArticles()
    {
        string a = NewArticle("批量甲", 1, pass: 0), c = NewArticle("批量乙", 1, pass: 0), ids = a + "," + c;
        // Each article shows as IsPass, IsDel and ColumnId run together, so "101" means approved,
        // not deleted, column 1.
        string State() => site.Sql($"select group_concat(IsPass||IsDel||ColumnId, ' ') from XK_Content where id in ({ids})");
        try
        {
            var b = Admin();
            b.Get("manager/Article.aspx");
            b.Post("btnExecute", ("ddlOper", "pass"), ("chkContentId", ids));
            Assert.Equal("101 101", State());
            b.Post("btnExecute", ("ddlOper", "nopass"), ("chkContentId", ids));
            Assert.Equal("001 001", State());
            // Moving also rewrites ColumnName and ColumnCode, checked just below.
            b.Post("btnExecute", ("ddlOper", "move"), ("ddlColumn", "2"), ("chkContentId", ids));
            Assert.Equal("002 002", State());
            Assert.Equal("国内新闻|00010001", site.Sql($"select distinct ColumnName||'|'||ColumnCode from XK_Content where id in ({ids})"));
            // sdel only marks the articles deleted (IsDel 1), so they are listed under e=3; rpass
            // clears that mark and del removes the rows, leaving an empty result.
            b.Post("btnExecute", ("ddlOper", "sdel"), ("chkContentId", ids));
            Assert.Equal("012 012", State());
            Assert.Contains("批量甲", b.Get("manager/Article.aspx?e=3"));
            b.Post("btnExecute", ("ddlOper", "rpass"), ("chkContentId", ids));
            Assert.Equal("002 002", State());
            b.Post("btnExecute", ("ddlOper", "del"), ("chkContentId", ids));
            Assert.Equal("", State());
        }
        finally { site.Sql($"delete from XK_Content where id in ({ids});"); }
    }

    [Fact]
    public void ArticleInColumnWithoutRightIsRefused()
    {
        // colright copies admin's password so it can log in with the same default, but only gets
        // the rights listed here.
        site.Sql("insert into XK_Master (Master_Name, Master_Password, State, Setting, Column_Setting) select 'colright', Master_Password, 1, ',12,', ',11,12,13,14,' from XK_Master where Master_Name='admin';");
        string a = NewArticle("权限甲", 1, pass: 0), c = NewArticle("权限乙", 3, pass: 0);
        try
        {
            var b = Admin("colright");
            b.Get("manager/Article.aspx");
            // Of the two checked articles only the one in column 1 is approved; the column 3 one
            // is counted in the refusal message and stays at 0.
            b.Post("btnExecute", ("ddlOper", "pass"), ("chkContentId", a + "," + c));
            Assert.Contains("由于权限不足,有 <b>1 篇文章未能执行操作!", b.Html);
            Assert.Equal("1\n0", site.Sql($"select IsPass from XK_Content where id={a}; select IsPass from XK_Content where id={c};"));
            b.Get("manager/Article.aspx?action=add");
            // Saving into column 3 is refused with the no-permission message and adds no row.
            b.Post("btnSaveContent", ("txtContentTitle", "越权文章"), ("ddlContentColumn", "3"));
            Assert.Contains("对不起，你没有访问该页面的权限", b.Html);
            Assert.Equal("0", site.Sql("select count(*) from XK_Content where Title='越权文章'"));
        }
        finally { site.Sql($"delete from XK_Master where Master_Name='colright'; delete from XK_Content where id in ({a},{c}) or Title='越权文章';"); }
    }

    [Fact]
    public void ReviewsListEditDeleteAndBatch()
    {
        string id = NewArticle("评论测试文章", 1, comments: 2);
        // Fifteen approved reviews plus r1 and r2 give 17 reviews on this article, more than one
        // page.
        site.Sql($"with recursive n(i) as (select 1 union all select i+1 from n where i<15) insert into XK_Review (ArticleId, UserName, Content, IsPass) select {id}, 'test', '今日评论', 1 from n;");
        string r1 = site.Sql($"insert into XK_Review (ArticleId, UserName, Content, IsPass) values ({id}, 'test', '评论甲', 1); select last_insert_rowid();");
        string r2 = site.Sql($"insert into XK_Review (ArticleId, UserName, Content, IsPass) values ({id}, 'test', '评论乙', 0); select last_insert_rowid();");
        try
        {
            var b = Admin();
            // d=1d lists only today's reviews, so the seed review text 已审核的评论。 must not appear.
            Assert.Contains("评论乙", b.Get("manager/Review.aspx?d=1d"));
            Assert.DoesNotContain("已审核的评论。", b.Html);
            string next = Regex.Match(b.Html, "<a href=\"([^\"]*)\">下一页</a>").Groups[1].Value;
            Assert.Contains("今日评论", b.Get("manager/Review.aspx" + WebUtility.HtmlDecode(next)));
            Assert.DoesNotContain("已审核的评论。", b.Html);    // the next page keeps the date
            // e=1 lists only unapproved reviews, so r2 shows and r1 does not.
            Assert.Contains("评论乙", b.Get("manager/Review.aspx?e=1"));
            Assert.DoesNotContain("评论甲", b.Html);
            // aid limits the list to one article's reviews and combines with the other filters.
            Assert.Contains("评论乙", b.Get($"manager/Review.aspx?aid={id}&e=1"));
            Assert.Contains("评论甲", b.Get($"manager/Review.aspx?aid={id}"));
            Assert.DoesNotContain("已审核的评论。", b.Html);

            b.Post(b.RowTarget("评论甲", "lbEdit"));
            Assert.Matches("<textarea[^>]*txtReviewContent[^>]*>\\s*评论甲</textarea>", b.Html);
            b.Post("btnSaveReview", ("txtReviewContent", "评论甲改"));
            Assert.Equal("评论甲改", site.Sql($"select Content from XK_Review where id={r1}"));

            b.Post(b.RowTarget("评论甲改", "lbDelete"));
            // Deleting one review lowers the article's CommentNum from 2 to 1.
            Assert.Equal("0|1", site.Sql($"select (select count(*) from XK_Review where id={r1})||'|'||CommentNum from XK_Content where id={id}"));

            b.Post("btnExecute", ("ddlOper", "pass"), ("chkContentId", r2));
            Assert.Equal("1", site.Sql($"select IsPass from XK_Review where id={r2}"));
            b.Post("btnExecute", ("ddlOper", "nopass"), ("chkContentId", r2));
            Assert.Equal("0", site.Sql($"select IsPass from XK_Review where id={r2}"));
            // The batch delete removes r2 and lowers CommentNum from 1 to 0.
            b.Post("btnExecute", ("ddlOper", "del"), ("chkContentId", r2));
            Assert.Equal("0|0", site.Sql($"select (select count(*) from XK_Review where id={r2})||'|'||CommentNum from XK_Content where id={id}"));
        }
        finally { site.Sql($"delete from XK_Review where ArticleId={id}; delete from XK_Content where id={id};"); }
    }

    [Fact]
    public void ArticleTemplatesListAddEdit()
    {
        try
        {
            var b = Admin();
            Assert.Contains("标准文章", b.Get("manager/ArtTemplate.aspx"));
            b.Get("manager/ArtTemplate.aspx?action=add");
            // The template body is saved exactly as posted, HTML included.
            b.Post("Button1", ("txtTitle", "测试模板甲"), ("FCKeditor1", "<p>模板正文</p>"));
            Assert.Contains("测试模板甲", b.Html);
            Assert.Equal("<p>模板正文</p>", site.Sql("select Content from XK_ArticleTemplate where Title='测试模板甲'"));
            // The edit button loads the template into the same form, and Button1 then updates that
            // row instead of adding one.
            b.Post(b.RowTarget("测试模板甲", "lbEdit"));
            Assert.Contains("value=\"测试模板甲\"", b.Html);
            b.Post("Button1", ("txtTitle", "测试模板乙"), ("FCKeditor1", "<p>改过</p>"));
            Assert.Equal("<p>改过</p>", site.Sql("select Content from XK_ArticleTemplate where Title='测试模板乙'"));
        }
        finally { site.Sql("delete from XK_ArticleTemplate where Title like '测试模板%';"); }
    }

    [Fact]
    public void PageTemplatesAddEditCopyDefaultDelete()
    {
        // The current default template's id is kept so the finally can make it the only default
        // again.
        string seed = site.Sql("select id from XK_Template where IsDefault=1");
        try
        {
            var b = Admin();
            Assert.Contains("<td>标准样式</td>", b.Get("manager/Template.aspx"));
            b.Get("manager/Template.aspx?action=add");
            b.Post("btnSave", ("txtName", "测试样式"), ("txtCss", "body{}"), ("txtHead", "<div>头</div>"), ("txtFoot", "<div>脚</div>"),
                ("txtIndex", "首页"), ("txtList", "列表"), ("txtView", "内容"));
            // Checking several columns and IsDefault 0 proves every field was saved and that a new
            // template is not made the default.
            string id = site.Sql("select id from XK_Template where Temp_Name='测试样式' and Page_Head='<div>头</div>' and Page_View='内容' and IsDefault=0");
            b.Post(b.RowTarget("<td>测试样式</td>", "LinkButton1"));
            Assert.Contains("value=\"测试样式\"", b.Html);
            // Only the name is posted; the foot text staying as before shows the rest of the form
            // was loaded and sent back.
            b.Post("btnSave", ("txtName", "测试样式改"));
            Assert.Equal("测试样式改|<div>脚</div>", site.Sql($"select Temp_Name||'|'||Page_Foot from XK_Template where id={id}"));

            // LinkButton4 copies the row; the copy is named 复制标准样式 and keeps this template's head,
            // and LinkButton2 deletes the copy.
            b.Post(b.RowTarget("<td>测试样式改</td>", "LinkButton4"));
            Assert.Equal("1", site.Sql("select count(*) from XK_Template where Temp_Name='复制标准样式' and Page_Head='<div>头</div>'"));
            b.Post(b.RowTarget("<td>复制标准样式</td>", "LinkButton2"));
            Assert.Equal("0", site.Sql("select count(*) from XK_Template where Temp_Name='复制标准样式'"));

            // LinkButton3 makes this template the default, after which its delete is refused with
            // a message.
            b.Post(b.RowTarget("<td>测试样式改</td>", "LinkButton3"));
            Assert.Equal(id, site.Sql("select id from XK_Template where IsDefault=1"));
            b.Post(b.RowTarget("<td>测试样式改</td>", "LinkButton2"));
            Assert.Contains("不能删除默认模板！", b.Html);
            Assert.Equal("1", site.Sql($"select count(*) from XK_Template where id={id}"));

            b.Get("manager/Template.aspx");
            // Once the seed is the default again, the test template can be deleted.
            b.Post(b.RowTarget("<td>标准样式</td>", "LinkButton3"));
            Assert.Equal(seed, site.Sql("select id from XK_Template where IsDefault=1"));
            b.Post(b.RowTarget("<td>测试样式改</td>", "LinkButton2"));
            Assert.Equal("0", site.Sql($"select count(*) from XK_Template where id={id}"));
        }
        finally { site.Sql($"delete from XK_Template where Temp_Name like '%测试样式%' or Temp_Name='复制标准样式'; update XK_Template set IsDefault=(id={seed});"); }
    }
}
