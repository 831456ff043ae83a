/*
 * Drives the admin back end end to end through the shared Site fixture. Each test logs in with
 * Admin, moves through manager pages with Get and Post, and checks both the returned HTML and the
 * database rows read back through site.Sql. Every test in the collection shares one database, so a
 * test that changes seed rows or counters puts them back, usually in a finally block, so the next
 * test sees the same starting data. Click is the common step for grid actions: it finds the row
 * holding a given text and replays the postback behind one of that row's links.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Privetra.Tests;

/// <summary>
/// xUnit runs tests of the same collection one after another on a single Site instance, which is
/// why no two tests here can race on the database but each must clean up after itself.
/// </summary>
[Collection("site")]
public class AdminTests
{
    private readonly Site site;
    public AdminTests(Site site) { this.site = site; }

    /// <summary>
    /// Admin returns the browser as it stands after the login post, so a refused login can be
    /// asserted on its Html just like a successful one.
    /// </summary>
    private Browser Admin(string name = "admin", string pass = "admin888") => site.Admin(name, pass);

    /// <summary>Clicks the link labelled <paramref name="label"/> in the grid row holding <paramref name="text"/>.</summary>
    private static string Click(Browser b, string text, string label)
    {
        // Singleline lets the lazy pattern cross line breaks while still stopping at the first
        // </tr>, so each match is exactly one grid row; the first row that holds the text and has
        // the labelled link is used.
        foreach (Match row in Regex.Matches(b.Html, "<tr[^>]*>.*?</tr>", RegexOptions.Singleline))
        {
            if (!row.Value.Contains(text)) continue;
            // GridView link buttons render their postback with HTML-encoded apostrophes, so group
            // 1 captures the event target and group 2 the event argument; the label is put into
            // the pattern as-is and must hold no regex metacharacters.
            var m = Regex.Match(row.Value, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;([^&]*)&#39;\\)\">" + label + "</a>");
            // The target goes to Post with a leading "$", the same form used for the member pager
            // and the template drop-down, and the row's argument is sent as __EVENTARGUMENT.
            if (m.Success) return b.Post("$" + m.Groups[1].Value, ("__EVENTARGUMENT", m.Groups[2].Value));
        }
        // Failing loudly here keeps a missing row or label from passing silently as a post that
        // did nothing.
        throw new Xunit.Sdk.XunitException("no " + label + " in the row of " + text);
    }

    [Fact]
    public void LoginMenuStatisticsAndRefusals()
    {
        // An anonymous request to a manager page ends on manager/index.htm, and that page must
        // hold the login form posting name and pass to Login.aspx.
        var anon = site.Browser();
        anon.Get("manager/Right.aspx");
        Assert.EndsWith("manager/index.htm", anon.Url);
        Assert.Matches("<form method=\"post\" action=\"Login.aspx\">", anon.Html);
        Assert.Contains("name=\"name\"", anon.Html);
        Assert.Contains("name=\"pass\"", anon.Html);

        // A wrong password and an unknown name must give the same message.
        Assert.Contains("用户名或密码错误", Admin("admin", "wrong").Html);
        Assert.Contains("用户名或密码错误", Admin("nobody").Html);
        // An administrator with State 0 must get neither the fmain frame nor access to Right.aspx;
        // the row is deleted at once so the other tests never see it.
        site.Sql("insert into xk_master (Master_Name,Master_Password,State,Setting) values ('offadmin','469e80d32c0559f8',0,',01,');");
        var off = Admin("offadmin");
        Assert.DoesNotContain("fmain", off.Html);
        off.Get("manager/Right.aspx");
        Assert.EndsWith("manager/index.htm", off.Url);
        site.Sql("delete from xk_master where Master_Name='offadmin';");

        site.Sql("update xk_master set lastip='' where master_name='admin';");
        var b = Admin();
        Assert.Contains("<iframe name=\"fmain\" id=\"fmain\" src=\"Right.aspx\"", b.Html);
        Assert.Contains("<a href='ConfigSet.aspx' target='fmain'>系统设定</a>", b.Html);
        Assert.Contains("<a href='MakeJs.aspx' target='fmain'>Js文件管理</a>", b.Html);
        Assert.Equal("127.0.0.1|1", site.Sql("select lastip,cookiess from xk_master where master_name='admin';"));

        b.Get("manager/Right.aspx");
        // The five counters are read in the same order as Label1 to Label5, so stats[0]
        // (ColumnNum) must appear in Label1 and stats[4] (ReviewNum) in Label5.
        var stats = site.Sql("select ColumnNum,topicnum,MangerTopicNum,reguser,ReviewNum from xk_system;").Split('|');
        for (int i = 0; i < 5; i++)
            Assert.Contains("<span id=\"Label" + (i + 1) + "\">" + stats[i] + "</span>", b.Html);
    }

    [Fact]
    public void ConfigSetSavesAndRenewsTheCache()
    {
        // The whole info value is kept so the finally block can write it back whatever the test
        // changed.
        string info = site.Sql("select info from xk_system;");
        var b = Admin();
        var visitor = site.Browser();
        try
        {
            b.Get("manager/ConfigSet.aspx");
            Assert.Contains("value=\"Privetra文章站\"", b.Html);
            Assert.Matches("value=\"1\" checked=\"checked\"", b.Html);
            // Posting rblOpen 0 closes the site; a separate visitor browser then sees the
            // maintenance message on the home page.
            b.Post("Button1", ("rblOpen", "0"), ("txtMessage", "站点维护,测试"));
            Assert.Contains("保存成功", b.Html);
            Assert.Contains("站点维护，测试", visitor.Get("Default.aspx"));   // a comma would shift the later fields

            b.Get("manager/ConfigSet.aspx");
            // With one article per page, column 1 must show a pager of page 1 out of two or more,
            // which the 1/[2-9] pattern accepts.
            b.Post("Button1", ("rblOpen", "1"), ("txtPageCount", "1"));
            Assert.Matches("1/[2-9]", visitor.Get("ArticleList.aspx?id=1"));
        }
        finally
        {
            // Apostrophes are doubled so the saved text stays one SQL string literal.
            site.Sql("update xk_system set info='" + info.Replace("'", "''") + "';");
            // Saving the settings page again, with nothing changed, makes the site pick up the
            // restored info; the database update alone is not what visitors are served.
            b.Get("manager/ConfigSet.aspx");
            b.Post("Button1");
        }
        // Back on the restored page size, column 1 fits on a single page again.
        Assert.Contains("1/1", visitor.Get("ArticleList.aspx?id=1"));
    }

    [Fact]
    public void IpRangesListAddEditDeleteAndBlock()
    {
        var b = Admin();
        b.Get("manager/IpConfig.aspx?action=add");
        b.Post("Button1", ("TextBox1", "10.9.9.1"), ("TextBox2", "10.9.9.5"));
        Assert.Contains("10.9.9.5", b.Html);
        Click(b, "10.9.9.1", "编辑");
        b.Post("Button1", ("TextBox2", "10.9.9.8"));
        Assert.Equal("1", site.Sql("select count(*) from xk_ip where head_ip='10.9.9.1' and foot_ip='10.9.9.8';"));
        // The delete link asks for confirmation in the browser; Click posts its target directly,
        // so the dialog never comes into play.
        Assert.Matches("onclick=\"return confirm\\(&#39;确定要删除吗\\?&#39;\\)\"[^>]*>删除</a>", b.Html);
        Click(b, "10.9.9.1", "删除");
        Assert.Equal("0", site.Sql("select count(*) from xk_ip where head_ip='10.9.9.1';"));
        try
        {
            b.Get("manager/IpConfig.aspx?action=add");
            b.Post("Button1", ("TextBox1", "127.0.0.1"), ("TextBox2", "127.0.0.1"));
            Assert.Contains("你的访问ip已经被限制", site.Browser().Get("Default.aspx"));
        }
        finally { site.Sql("delete from xk_ip where head_ip='127.0.0.1';"); }
        Assert.DoesNotContain("你的访问ip已经被限制", site.Browser().Get("Default.aspx"));
    }

    [Fact]
    public void PlacardsListAddEditDelete()
    {
        var b = Admin();
        b.Get("manager/Placard.aspx?action=add");
        b.Post("Button1", ("txtTitle", "管理测试公告"), ("txtContent", "公告正文"));
        // A new placard must show on the home page straight away.
        Assert.Contains("管理测试公告", site.Browser().Get("Default.aspx"));
        Click(b, "管理测试公告", "编辑");
        Assert.Contains("公告正文", b.Html);
        // Only the title changes; the edit form shown before must have held the stored body.
        b.Post("Button1", ("txtTitle", "改过的公告"));
        Assert.Contains("改过的公告", site.Browser().Get("Default.aspx"));
        Click(b, "改过的公告", "删除");
        Assert.Equal("0", site.Sql("select count(*) from xk_placard where title='改过的公告';"));
    }

    [Fact]
    public void FriendLinksListAddEditDelete()
    {
        var b = Admin();
        b.Get("manager/Friend.aspx?action=add");
        // Child columns are listed under their parent with the ├-- prefix.
        Assert.Contains("<option value=\"2\">├--国内新闻</option>", b.Html);
        // rblStata 0 saves the link as not yet approved, so it must show as unapproved in the list
        // and stay off the column 1 page.
        b.Post("Button1", ("txtName", "测试友链"), ("txtUrl", "http://friend.example/"), ("ddlColumn", "1"), ("txtSort", "3"), ("rblStata", "0"), ("rblStyle", "1"), ("txtImg", "images/icon.gif"));
        // The four values come back in the selected order, so "1|3|0|1" is ColumnId 1, OrderNum 3,
        // State 0 and Style 1.
        Assert.Equal("1|3|0|1", site.Sql("select ColumnId,OrderNum,State,Style from xk_friendlink where LinkName='测试友链';"));
        Assert.Contains("未审核", b.Html);
        Assert.DoesNotContain("http://friend.example/", site.Browser().Get("ArticleList.aspx?id=1"));

        // The next row's form holds that row's choices alone, and each column once.
        Click(b, "示例网", "编辑");
        Assert.Single(Regex.Matches(b.Html, "<input[^>]*name=\"rblStata\"[^>]*checked"));
        Assert.Single(Regex.Matches(b.Html, "<input[^>]*name=\"rblStyle\"[^>]*checked"));
        Assert.Single(Regex.Matches(b.Html, "├--国内新闻</option>"));
        // Posting the form untouched must keep the row's own values, State 1 and Style 0; a second
        // checked radio or a doubled column list would change what gets sent.
        b.Post("Button1");
        Assert.Equal("1|0", site.Sql("select State,Style from xk_friendlink where LinkName='示例网';"));

        Click(b, "测试友链", "编辑");
        // Approving the link makes it visible on the column 1 page.
        b.Post("Button1", ("rblStata", "1"), ("rblStyle", "0"));
        Assert.Contains("http://friend.example/", site.Browser().Get("ArticleList.aspx?id=1"));
        Click(b, "测试友链", "删除");
        Assert.Equal("0", site.Sql("select count(*) from xk_friendlink where LinkName='测试友链';"));
    }

    [Fact]
    public void GroupsAndTheirMembers()
    {
        // UserTotal of group 1 is kept because deleting a group moves its members into group 1 and
        // raises that count.
        string total1 = site.Sql("select UserTotal from xk_usergroup where id=1;");
        var b = Admin();
        b.Get("manager/Usergroup.aspx?action=add");
        // Only the name, the open time and rblchkPost are given; the form's defaults supply the
        // rest of Setting.
        b.Post("Button1", ("txtName", "测试组"), ("txtOpenTime", "6|22"), ("rblchkPost", "0"));
        string id = site.Sql("select id from xk_usergroup where GroupName='测试组';");
        // Setting and IsLogin are joined by "|", and the open time 6|22 contains one too: in
        // ",,6|22,1,10,10,1,1,1,0,0|1" the 6|22 belongs to Setting, and only the last "|1" is
        // IsLogin.
        Assert.Equal(",,6|22,1,10,10,1,1,1,0,0|1", site.Sql("select Setting,IsLogin from xk_usergroup where id=" + id + ";"));
        // The add page with an id edits that group instead of adding a new one.
        b.Get("manager/Usergroup.aspx?action=add&id=" + id);
        b.Post("Button1", ("txtName", "测试组二"), ("rblIsLogin", "0"));
        Assert.Equal("测试组二|0", site.Sql("select GroupName,IsLogin from xk_usergroup where id=" + id + ";"));

        // Both members are inserted straight into the new group so the group's member list and its
        // deletion have rows to act on.
        site.Sql("insert into xk_user (Reg_Name,Email,State,User_Group) values ('gm_a','gm_a@example.com',1," + id + "),('gm_b','gm_b@example.com',1," + id + ");");
        string a = site.Sql("select id from xk_user where Reg_Name='gm_a';");
        b.Get("manager/UserList.aspx?id=" + id);
        Assert.Contains("gm_b@example.com", b.Html);
        // The batch action moves the checked member gm_a to group 2, so the group's list stops
        // showing it while gm_b stays.
        b.Post("btnExecute", ("chkContentId", a), ("ddlGroup", "2"));
        Assert.Equal("2", site.Sql("select User_Group from xk_user where id=" + a + ";"));
        Assert.DoesNotContain("gm_a@example.com", b.Html);
        try
        {
            b.Get("manager/Usergroup.aspx");
            // Group 1 is the default group and must survive a delete with the refusal message.
            Click(b, "注册会员", "删除");
            Assert.Contains("系统默认用户组不允许删除", b.Html);
            Assert.Equal("1", site.Sql("select count(*) from xk_usergroup where id=1;"));

            b.Get("manager/Usergroup.aspx");
            // Deleting the group moves its one remaining member, gm_b, into group 1, so group 1's
            // UserTotal rises by exactly one.
            Click(b, "测试组二", "删除");
            Assert.Equal("0", site.Sql("select count(*) from xk_usergroup where id=" + id + ";"));
            Assert.Equal("1", site.Sql("select User_Group from xk_user where Reg_Name='gm_b';"));
            Assert.Equal((int.Parse(total1) + 1).ToString(), site.Sql("select UserTotal from xk_usergroup where id=1;"));
        }
        finally
        {
            site.Sql("delete from xk_user where Reg_Name in ('gm_a','gm_b'); update xk_usergroup set UserTotal=" + total1 + " where id=1;");
        }
    }

    [Fact]
    public void MembersSearchEditDelete()
    {
        // RegUser is raised along with the insert so that deleting this member at the end lowers
        // it back to the starting value.
        site.Sql("insert into xk_user (Reg_Name,Email,Sex,State,User_Group,BirtDay) values ('mem_t','mem_t@example.com',1,0,2,'1990-1-1'); update xk_system set RegUser=RegUser+1;");
        string id = site.Sql("select id from xk_user where Reg_Name='mem_t';");
        string reg = site.Sql("select RegUser from xk_system;");
        var b = Admin();
        b.Get("manager/Member.aspx");
        // The key matches the name prefix, and the group filter alone decides whether mem_t (group
        // 2) is found.
        Assert.Contains("mem_t@example.com", b.Post("btnSearch", ("txtKeys", "mem_"), ("ddlGroup", "2")));
        Assert.DoesNotContain("mem_t@example.com", b.Post("btnSearch", ("txtKeys", "mem_"), ("ddlGroup", "3")));
        // Adds 21 members named pg_01 to pg_21 in group 3, enough to fill more than one page of
        // search results.
        site.Sql("with recursive n(i) as (select 1 union all select i+1 from n where i<21) insert into xk_user (Reg_Name,Email,State,User_Group) select 'pg_' || printf('%02d', i), 'pg_' || i || '@example.com', 1, 3 from n;");
        try
        {
            // The "<" makes the check match a whole cell value; pg_01 must be missing from the
            // first page of results.
            Assert.DoesNotContain("pg_01<", b.Post("btnSearch", ("txtKeys", "pg_"), ("ddlGroup", "3")));
            // Paging posts back to gvList with Page$2; the same search must still apply, so pg_01
            // shows and mem_t of group 2 does not.
            b.Post("$gvList", ("__EVENTARGUMENT", "Page$2"));
            Assert.Contains("pg_01<", b.Html);     // the next page keeps the search
            Assert.DoesNotContain("mem_t@example.com", b.Html);
        }
        finally { site.Sql("delete from xk_user where substr(Reg_Name,1,3)='pg_';"); }

        b.Get("manager/Member.aspx?action=add&id=" + id);
        Assert.Contains("<span id=\"lblName\">mem_t</span>", b.Html);
        // rblLogin 1 sets State to 1, and the answer is not stored as typed: "new answer" has 10
        // characters but the stored value must have 16 and not be empty.
        b.Post("btnSave", ("rblSex", "0"), ("ddlEditGroup", "3"), ("rblLogin", "1"), ("txtAnswer", "new answer"));
        Assert.Equal("0|3|1|1|0", site.Sql("select Sex,User_Group,State,length(Answer)=16,Answer='' from xk_user where id=" + id + ";"));

        b.Get("manager/Member.aspx");
        Click(b, "mem_t@example.com", "删除");
        Assert.Equal("0", site.Sql("select count(*) from xk_user where id=" + id + ";"));
        // Deleting the member lowers RegUser by one.
        Assert.Equal((int.Parse(reg) - 1).ToString(), site.Sql("select RegUser from xk_system;"));
    }

    [Fact]
    public void AdministratorsAndRights()
    {
        var b = Admin();
        b.Get("manager/Master.aspx?action=add");
        // A second administrator named admin is refused: the count stays 1 and the add form is
        // shown again.
        b.Post("btnSaveMaster", ("txtMasterName", "admin"), ("txtMasterPass", "x"));
        Assert.Equal("1", site.Sql("select count(*) from xk_master where Master_Name='admin';"));
        Assert.Contains("id=\"txtMasterName\"", b.Html);

        b.Post("btnSaveMaster", ("txtMasterName", "editor_t"), ("txtMasterPass", "ed123"));
        Assert.Contains("editor_t", b.Html);
        Click(b, "editor_t", "权限");
        // The rights page lists page rights as admin_power and column rights as power checkboxes.
        Assert.Contains("name=\"admin_power\" value=\"03\"", b.Html);
        Assert.Contains("name='power' value=\"11\"", b.Html);
        Assert.Contains("审核<input type='checkbox' class='checkbox' name='power' value=\"12\"", b.Html);   // the rights Article checks
        Assert.Contains("编辑<input type='checkbox' class='checkbox' name='power' value=\"13\"", b.Html);
        // Both rights are stored wrapped in commas, so the single posted value "03,45" becomes
        // ",03,45," and "11" becomes ",11,".
        b.Post("btnSaveSetting", ("admin_power", "03,45"), ("power", "11"));
        Assert.Equal(",03,45,|,11,", site.Sql("select Setting,Column_Setting from xk_master where Master_Name='editor_t';"));

        var editor = Admin("editor_t", "ed123");
        Assert.Contains("fmain", editor.Html);
        // The granted rights open the placard and script pages, while the settings page answers
        // with the no-permission message.
        Assert.Contains("id=\"plList\"", editor.Get("manager/Placard.aspx"));
        Assert.Contains("lkbtnMakeAll", editor.Get("manager/MakeJs.aspx"));
        Assert.Contains("对不起，你没有访问该页面的权限", editor.Get("manager/ConfigSet.aspx"));

        // Rights on columns 11 and 14 give none on column 1.
        site.Sql("update xk_master set Setting=',12,',Column_Setting=',114,142,' where Master_Name='editor_t';");
        editor.Get("manager/Article.aspx?action=add");
        // Saving an article into column 1 without rights on it must create no row.
        editor.Post("btnSaveContent", ("txtContentTitle", "越权文章"), ("ddlContentColumn", "1"));
        Assert.Equal("0", site.Sql("select count(*) from xk_content where Title='越权文章';"));
        string article = site.Sql("insert into xk_content (Title,ColumnId,IsPass) values ('越权删除',1,1); select last_insert_rowid();");
        editor.Get("manager/Article.aspx");
        // The editor's delete on a column 1 article is refused, so the row is still counted; that
        // query then removes it in the same call.
        editor.Post(editor.RowTarget("越权删除", "lbDelete"));
        Assert.Equal("1", site.Sql("select count(*) from xk_content where id=" + article + "; delete from xk_content where id=" + article + ";"));

        b.Get("manager/Master.aspx");
        Click(b, "editor_t", "修改");
        // Setting the administrator's state to 0 stops its next login from reaching the frame
        // page.
        b.Post("btnSaveMaster", ("rbtnMasterState", "0"));
        Assert.DoesNotContain("fmain", Admin("editor_t", "ed123").Html);

        // Matching the whole cell "<td>admin</td>" keeps rows that only contain the word admin
        // from being picked; the admin row must survive the delete.
        Click(b, "<td>admin</td>", "删除");
        Assert.Equal("1", site.Sql("select count(*) from xk_master where Master_Name='admin';"));
        b.Get("manager/Master.aspx");
        Click(b, "editor_t", "删除");
        Assert.Equal("0", site.Sql("select count(*) from xk_master where Master_Name='editor_t';"));
    }

    [Fact]
    public void ColumnAddedUnderAnotherAndRefusedDeleteWithArticles()
    {
        var b = Admin();
        b.Get("manager/Column.aspx?action=add");
        // The new column goes under the column whose code is 00010001.
        b.Post("Button1", ("txtTitle", "测试三级栏目"), ("ddlParent", "00010001"), ("rblStyle", "1"));
        string id = site.Sql("select id from xk_column where title='测试三级栏目';");
        try
        {
            // A child's Code is the parent's code plus a four-digit part, so the first child of
            // 00010001 gets 000100010001.
            Assert.Equal("000100010001|1", site.Sql("select Code,StyleId from xk_column where id=" + id + ";"));
            Click(b, "测试三级栏目", "编辑");
            Assert.Single(Regex.Matches(b.Html, "├--国内新闻</option>"));   // the parent list is filled once
            // One level deeper means one more "--" in the article form's column list: ├----.
            Assert.Contains("<option value=\"" + id + "\">├----测试三级栏目</option>", b.Get("manager/Article.aspx?action=add"));
            string list = site.Browser().Get("ArticleList.aspx?id=" + id);
            Assert.Contains("测试三级栏目 - Privetra文章站", list);
            Assert.Contains("<a href='ArticleList.aspx?id=" + id + "'", list);

            // One article is enough to block the delete; once it is removed the same delete
            // succeeds.
            site.Sql("insert into xk_content (title,columnid,columncode,ispass) values ('栏目删除测试'," + id + ",'000100010001',1);");
            b.Get("manager/Column.aspx");
            Click(b, "测试三级栏目", "删除");
            Assert.Contains("该栏目下还有下级栏目或文章，不能删除", b.Html);
            Assert.Equal("1", site.Sql("select count(*) from xk_column where id=" + id + ";"));
            site.Sql("delete from xk_content where columnid=" + id + ";");
            b.Get("manager/Column.aspx");
            Click(b, "测试三级栏目", "删除");
            Assert.Equal("0", site.Sql("select count(*) from xk_column where id=" + id + ";"));
        }
        finally { site.Sql("delete from xk_content where columnid=" + id + "; delete from xk_column where id=" + id + ";"); }
    }

    [Fact]
    public void VoteAddedShowsOnHomePageAndKeepsCounts()
    {
        var b = Admin();
        b.Get("manager/Vote.aspx?action=add");
        // Vote items are posted one per line, separated by CRLF, and each new item starts at 0
        // votes.
        b.Post("Button1", ("txtTitle", "测试调查"), ("txtItems", "选项甲\r\n选项乙"));
        string home = site.Browser().Get("Default.aspx");
        Assert.Contains("测试调查", home);
        Assert.Contains("选项乙 (0)", home);
        // Gives the two items 5 and 3 votes so the edit shows which counts are kept.
        site.Sql("update xk_vote set VoteNum='5|3' where Title='测试调查';");
        Click(b, "测试调查", "编辑");
        b.Post("Button1", ("txtItems", "选项甲\r\n选项丙"));
        // VoteItem and VoteNum are both "|"-lists: the kept item 选项甲 keeps its 5 votes, and the
        // new item 选项丙 starts at 0 in place of the replaced item's 3.
        Assert.Equal("选项甲|选项丙|5|0", site.Sql("select VoteItem,VoteNum from xk_vote where Title='测试调查';"));
        Click(b, "测试调查", "删除");
        Assert.Equal("0", site.Sql("select count(*) from xk_vote where Title='测试调查';"));
    }
}
