/*
 * Writes one static HTML page per published article under ArticleView, in one folder per posting
 * date. Page_Load fills the template and column lists, and each button calls MakeView with a mode:
 * 0 for an id range, 1 for a date range, 2 for a column code prefix. MakeView turns the mode into
 * a where clause and loads the matching passed, undeleted articles. It fills template section 6
 * for each one, or a jump page for external ones, and rewrites relative links to climb two
 * folders, since every page sits two levels below the root. CorrList supplies the related-article
 * list.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Privetra
{
public class Manager_MakeView : Privetra.Admin
{
    protected DropDownList ddlTemplate;
    protected DropDownList ddlColumn;
    protected Button btnColumn;
    protected TextBox txtId1;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected RegularExpressionValidator RegularExpressionValidator2;
    protected TextBox txtId2;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected Button btnId;
    protected CompareValidator CompareValidator1;
    protected Button btnDate;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // One request renders every matching article, so the timeout is raised far above the
        // default.
        this.Server.ScriptTimeout = 9999999;
        Admin_Nav();
        chkPower(Session["Master_Power"].ToString(), "43,");
        // action=one prefills the start id from the query string id.
        if (q("action") == "one")
            txtId1.Text = q("id");
        if (!IsPostBack && ddlTemplate.Items.Count == 0)
        {
            DataTable dt = GetDataTable("select id,Temp_Name from [xk_Template] order by isDefault desc");
            ddlTemplate.DataSource = dt;
            ddlTemplate.DataTextField = "Temp_Name";
            ddlTemplate.DataValueField = "id";
            ddlTemplate.DataBind();
        }
        if (!IsPostBack && ddlColumn.Items.Count == 0)
        {
            DataTable dt = GetDataTable("select id,title,code from [xk_Column] order by code");
            // The first entry carries 0000, which MakeView treats as no column filter.
            ListItem item = new ListItem("全部", "0000");
            ddlColumn.Items.Add(item);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                item = new ListItem();
                // Items carry the column code rather than the id, because mode 2 filters by code
                // prefix.
                item.Value = dt.Rows[i][2].ToString();
                item.Text = getColumnListName(dt.Rows[i][1].ToString(), dt.Rows[i][2].ToString());
                ddlColumn.Items.Add(item);
            }
        }
    }

    protected void btnId_Click(object sender, EventArgs e)
    {
        MakeView(0);
    }
    protected void btnDate_Click(object sender, EventArgs e)
    {
        MakeView(1);
    }
    //stype:0为ID生成,1为日期生成
    private void MakeView(int stype)
    {
        string Id1 = txtId1.Text;
        string Id2 = txtId2.Text;
        string colCode = ddlColumn.SelectedValue;
        string tempId = ddlTemplate.SelectedValue;
        // Both date fields are read in every mode, so the posted form must always contain date1
        // and date2.
        string Date1 = Request.Form["date1"].ToString();
        string Date2 = Request.Form["date2"].ToString();
        string whereStr = "";
        string topStr, bottomStr;
        //创建文件夹
        if(!Directory.Exists(Request.PhysicalApplicationPath  +"\\ArticleView"))
        {
            Directory.CreateDirectory(Request.PhysicalApplicationPath + "\\ArticleView");
        }

        if (stype == 1)
        {
            if (Date1 == "" || Date2 == "")
                return;
            DateTime checkDate;
            if (!DateTime.TryParse(Date1, out checkDate) || !DateTime.TryParse(Date2, out checkDate))
                return;
            // Parsing only validates. The typed strings themselves go between # delimiters, and
            // empty or unparsable input ends the run before anything is written.
            whereStr = " And AddDate between #" + Date1 + "# and #" + Date2 + "#";
        }
        else
        {
            if (stype == 0)
            {
                if (!IsNumeric(Id1))
                    return;
                if (Id2.Trim() != "" && !IsNumeric(Id2))
                    return;
                // An empty Id2 or an Id2 of 0 means open-ended: Id1=10 gives id>=10, while Id1=10
                // and Id2=20 gives id between 10 and 20.
                if (Id2 == "0" || Id2.Trim() == "")
                    whereStr = " And id>=" + Id1;
                else
                    whereStr = " And id between " + Id1 + " and " + Id2;
            }
            else
            {
                // Mode 2 with 0000 leaves the clause empty, so every published article is
                // regenerated.
                if (colCode != "0000")
                    whereStr = " And columnCode like '" + colCode + "%'";
            }
        }
        // Each mode's fragment starts with And, so prefixing the fixed filter yields, for example,
        // ispass=1 and isdel=0 And id>=10.
        whereStr = " ispass=1 and isdel=0" + whereStr;

        string fileName;
        MakeHtml ht = new MakeHtml(tempId);
        // The footer is the same for every article, so it is built and rewritten once. The header
        // is rebuilt inside the loop because PageTitle and PageNav change per article.
        bottomStr = ht.Foot();
        bottomStr = bottomStr.Replace("images/", "../../Images/");
        bottomStr = bottomStr.Replace("pic/", "../../pic/");
        bottomStr = bottomStr.Replace("js/", "../../js/");

        // Later code reads columns by position: 0 id, 1 columnid, 2 columnname, 3 title, 4
        // content, 5 author, 7 adddate, 8 isout, 9 outurl, 10 keyword, 12 source, 13 sourceurl.
        DataTable dt = GetDataTable("select id,columnid,columnname,[Title],Content,[Author],[CommentNum],adddate,isout,outurl,keyword,ColumnCode,Source,SourceUrl from [xk_Content] where " + whereStr + " Order By ColumnCode");
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            StringBuilder str = new StringBuilder();
            processBar(i, dt.Rows.Count);

            ht.PageTitle = dt.Rows[i][3].ToString() + " - " + ht.SiteName;
            // The column link targets page 1 of that column's list, sorted by AddDate descending.
            ht.PageNav = "<strong><a href=\"../../\"  title=\"" + ht.SiteName + "\">" + ht.SiteName + "</a></strong> --> <a href=\"../../ArticleList/Article_" + dt.Rows[i][1].ToString() + "_AddDate_Desc_1.Htm\" title=\"" + dt.Rows[i][2] + "\">" + dt.Rows[i][2] + "</a> --> 文章正文";
            topStr = ht.Top();
            topStr = topStr.Replace("images/", "../../Images/");
            topStr = topStr.Replace("pic/", "../../pic/");
            topStr = topStr.Replace("js/", "../../js/");
            // Articles with isout 1 get only the JumpOutUrl output, with no header, footer or link
            // rewriting.
            if (dt.Rows[i][8].ToString() == "1")
            {
                str.Append(ht.JumpOutUrl(dt.Rows[i][9].ToString()));
            }
            else
            {
                str.Append(ht.Template[6]);
                str.Replace("{$CorrList$}", ht.ShowTxtList(CorrList(dt.Rows[i][0].ToString(), dt.Rows[i][1].ToString(), dt.Rows[i][10].ToString()), 0, 0, 30, 1));
                str.Replace("{$ColumnId$}", dt.Rows[i][1].ToString());
                str.Replace("{$ArticleId$}", dt.Rows[i][0].ToString());
                str.Replace("{$ArticleTitle$}", dt.Rows[i][3].ToString());
                str.Replace("{$ArticlePostTime$}", dt.Rows[i][7].ToString());
                str.Replace("{$ArticleAuthor$}", "<a href=\"../../MemberCorpus.aspx?name="+dt.Rows[i][5].ToString()+"\" target=\"_blank\" class=\"a_author\">"+dt.Rows[i][5].ToString()+"</a>");
                str.Replace("{$ArticleFrom$}", "<a href=\"" + dt.Rows[i][13].ToString() + "\" target=\"_blank\" class=\"a_from\" title=\"" + dt.Rows[i][12].ToString() + "\">" + dt.Rows[i][12].ToString() + "</a>");
                // Comment and view counts are not stored in the page. Instead, the page calls
                // getCommentCount and getViewCount with the article id.
                str.Replace("{$ArticleCommentTotal$}", "<span id=\"getCommentCount\"><script>getCommentCount(" + dt.Rows[i][0].ToString() + ")</script></span>");
                 str.Replace("{$ArticleViewTotal$}", "<span id=\"getViewCount\"><script>getViewCount(" + dt.Rows[i][0].ToString() + ")</script></span>"); 
                str.Replace("{$ArticleText$}", ConInSideLink(dt.Rows[i][4].ToString(),dt.Rows[i][1].ToString()));
                str.Replace("{$LoginBar$}", ht.GetLoginBar("2"));

                str = new StringBuilder(ht.FindGetArticleTag(str.ToString()));

                // Rewriting happens before the separately rewritten header and footer are joined.
                // Joining them first would turn js/ inside ../../js/ into ../../../../js/.
                str.Replace("ArticleList/", "../../ArticleList/");
                str.Replace("ArticleView/", "../../ArticleView/");
                str.Replace("js/", "../../js/");
                str.Replace("pic/", "../../pic/");
                str.Replace("images/", "../../Images/");
                str = new StringBuilder(topStr + str.ToString() + bottomStr);
            }
            // The date folder name comes from ToShortDateString, so it follows the server's
            // current culture format.
            string datePath = Request.PhysicalApplicationPath + "\\ArticleView\\" + Convert.ToDateTime(dt.Rows[i][7].ToString()).ToShortDateString();
            string viewFile = @"\Article_View_" + dt.Rows[i][0].ToString() + ".Htm";
            if (!Directory.Exists(datePath))
            {
                Directory.CreateDirectory(datePath);
            }
            fileName = datePath + viewFile;
            // Passing false overwrites any existing page for the same article id.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName, false, System.Text.Encoding.GetEncoding("GB2312"));
            sw.Write(str.ToString());
            sw.Close();
        }
    }

    /// <summary>
    /// Finds up to five articles in the same column that share any keyword, newest first, excluding
    /// this article. Both the stored keyword list and each key are wrapped in commas, so key b
    /// matches stored x,b (,x,b, contains ,b,) but not bb. The trailing 1=2 closes the last or.
    /// </summary>
    private DataTable CorrList(string ArticleId, string ColumnId, string KeyWord)
    {
        string[] keystr = KeyWord.Split(',');
        string whereStr = "";
        for (int j = 0; j < keystr.Length; j++)
        {
            whereStr += " InStr(1,','+keyword+',', ',"+keystr[j].Replace("'", "''")+",')>0 or ";
        }
        return GetDataTable("SELECT TOP 5 [ID],COLUMNID,COLUMNNAME,TITLE,TCOLOR,AddDate,IsImg,IsTop,Img FROM [XK_Content] WHERE ISDEL=0 AND ISPASS=1 and id<>" + ArticleId + " and ("+whereStr+ " 1=2) and columnid="+ColumnId+" order by adddate desc");
    }

    protected void btnColumn_Click(object sender, EventArgs e)
    {
        MakeView(2);
    }
}
}
