/*
 * Writes static HTML article-list pages for content columns into an ArticleList folder under the
 * application root. On first load it fills a column drop-down, where "0" means all columns, and a
 * template drop-down. On submit, Button1_Click splits the posted selType values and calls
 * MakeColumn with a sort field and direction for each chosen column and each sort code. MakeColumn
 * takes a header and footer from MakeHtml and fills the column template with a sortable title row,
 * the branch tree from ColumnChild and paging links from getPageNav. It then writes one GB2312
 * file per page, named Article_{id}_{Field}_{Order}_{page}.Htm. The total and current fields carry
 * progress from the click loop to processBar.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.IO;

namespace Privetra
{
    public partial class Manager_MakeList : Admin, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// total is set once per click to columns times posted sort types; current counts the items
        /// started so far and is handed with total to processBar before each item.
        /// </summary>
        private int total, current;//进度条数据

        protected void Page_Load(object sender, EventArgs e)
        {
            // Writing every page of many columns happens inside one request, so the script timeout
            // is raised far above its default.
            Server.ScriptTimeout = 9999999; //解决生成超时问题
            Admin_Nav();
            // Session["Master_Power"] must already be set when the page loads; if it is null,
            // calling ToString on it throws before any output.
            chkPower(Session["Master_Power"].ToString(),"42,");
            // The lists are filled only on the first request, so the selections the user made
            // survive the postback that starts generation.
            if (!IsPostBack)
            {
                DataTable dt = GetDataTable("select id,title,code from [xk_Column] order by code");
                // Value "0" is the all-columns choice that Button1_Click checks for.
                ListItem li = new ListItem("全部", "0");
                ddlColumn.Items.Add(li);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = dt.Rows[i][0].ToString();
                    // Rows arrive ordered by code, so each column is listed directly after the
                    // columns whose code it extends; the shown text comes from getColumnListName
                    // given title and code.
                    li.Text = getColumnListName(dt.Rows[i][1].ToString(), dt.Rows[i][2].ToString());
                    ddlColumn.Items.Add(li);
                }
                // Sorting by isDefault descending puts the default template first, so it is the
                // one selected after binding.
                dt = GetDataTable("select id,Temp_Name from [xk_Template] order by isDefault desc");
                ddlTemplate.DataSource = dt;
                ddlTemplate.DataTextField = "Temp_Name";
                ddlTemplate.DataValueField = "id";
                ddlTemplate.DataBind();
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // With nothing posted, Split on an empty string gives one empty entry; it matches no
            // case below but still counts toward total and current.
            string[] Types = (Request.Form["selType"] ?? "").Split(',');
            string w = "id>0";
            // The selected value goes through Convert.ToInt32 before it is placed into the WHERE
            // clause; the default "id>0" selects every column.
            if (this.ddlColumn.SelectedValue != "0")
                w = "id=" + Convert.ToInt32(this.ddlColumn.SelectedValue);

            this.current = 0; //设置当前进度为0
            if (Types.Length > 0)
            {
                DataTable dts = GetDataTable("select id from [xk_Column] where " + w);
                // For example, 3 columns with selType "1,4" gives total 6, and MakeColumn runs 6
                // times.
                this.total = dts.Rows.Count*Types.Length; //设置总条目
                for (int i = 0; i < dts.Rows.Count; i++)
                {
                    for (int a = 0; a < Types.Length; a++)
                    {
                        // Progress is reported before the increment, so the first call shows 0 of
                        // total and the last shows total minus 1.
                        processBar(this.current, this.total);
                        this.current++; //每成功一个，进度增加
                        // Odd codes sort descending and even codes ascending: 1-2 by AddDate, 3-4
                        // by Title, 5-6 by ViewNum, 7-8 by CommentNum; other codes write nothing
                        // but were already counted.
                        switch (Types[a].Trim())
                        {
                            case "1":
                                MakeColumn(dts.Rows[i][0].ToString(), "AddDate", "Desc");
                                break;
                            case "2":
                                MakeColumn(dts.Rows[i][0].ToString(), "AddDate", "Asc");
                                break;
                            case "3":
                                MakeColumn(dts.Rows[i][0].ToString(), "Title", "Desc");
                                break;
                            case "4":
                                MakeColumn(dts.Rows[i][0].ToString(), "Title", "Asc");
                                break;
                            case "5":
                                MakeColumn(dts.Rows[i][0].ToString(), "ViewNum", "Desc");
                                break;
                            case "6":
                                MakeColumn(dts.Rows[i][0].ToString(), "ViewNum", "Asc");
                                break;
                            case "7":
                                MakeColumn(dts.Rows[i][0].ToString(), "CommentNum", "Desc");
                                break;
                            case "8":
                                MakeColumn(dts.Rows[i][0].ToString(), "CommentNum", "Asc");
                                break;
                        }
                    }

                }
            }
        }
        /// <summary>
        /// Field and Order go straight into ORDER BY, into file names and into the header links, so
        /// they must be one of the pairs chosen in Button1_Click.
        /// </summary>
        private void MakeColumn(string id,string Field,string Order)
        {
            // The output folder is created on demand so that the StreamWriter calls below have a
            // folder to write into.
            if (!Directory.Exists(Request.PhysicalApplicationPath + "\\ArticleList"))
                Directory.CreateDirectory(Request.PhysicalApplicationPath + "\\ArticleList");

            StreamWriter sw;
            string fileName="";
            string sTop = "", sFoot = "";
            StringBuilder strOut = new StringBuilder();
            int PageCount, i;

            MakeHtml ModHtml = new MakeHtml(ddlTemplate.SelectedValue);   //实例化模块
            // Prefixing "0" lets an empty setting parse as 0, while "20" becomes "020" and still
            // parses as 20.
            int iPageSize = Convert.ToInt32("0" + SysInfo[10]); //每页显示数
            string columnFriend =GetColumnFriend(id);//获取本栏目友情链接

            // Later code reads this row by index: 1 title, 2 code, 3 isout, 4 outurl, 5 CountNum,
            // 7 mangernum, 8 StyleId, 9 info, so the select list order must not change.
            DataTable dt = GetDataTable("select id,title,Code,isout,outurl,CountNum,ViewNum,mangernum,StyleId,info from [XK_Column] where id=" + id);
            // An id with no matching column writes no file at all.
            if (dt.Rows.Count > 0)
            {
                ModHtml.PageTitle = dt.Rows[0][1].ToString() + " - " + ModHtml.SiteName;
                // The breadcrumb links to this column's AddDate-descending first page, the same
                // entry file that ColumnChild links to.
                ModHtml.PageNav = "<strong><a href=\"../\">"+ModHtml.SiteName+"</a></strong> --> <a href=\"Article_" + id + "_AddDate_Desc_1.Htm\">"+dt.Rows[0][1].ToString()+"</a>";
                sTop = ModHtml.Top();
                // Pages are written one folder below the root, so relative asset paths in the
                // header and footer get "../" in front; "images/" becomes "../Images/" with a
                // capital I.
                sTop = sTop.Replace("images/", "../Images/");
                sTop = sTop.Replace("pic/", "../pic/");
                sTop = sTop.Replace("js/", "../js/");
                sFoot = ModHtml.Foot();
                sFoot = sFoot.Replace("images/", "../Images/");
                sFoot = sFoot.Replace("pic/", "../pic/");
                sFoot = sFoot.Replace("js/", "../js/");
                // When isout is "1", only a jump page to outurl is written, as page 1 of this sort
                // order, with no header or footer.
                if (dt.Rows[0][3].ToString() == "1") //如果是外部链接
                {
                    strOut.Append(ModHtml.JumpOutUrl(dt.Rows[0][4].ToString()));
                    fileName = Request.PhysicalApplicationPath + "\\ArticleList\\Article_" + id + "_" + Field + "_" + Order + "_1.Htm";
                    sw = new StreamWriter(fileName, false, System.Text.Encoding.GetEncoding("GB2312"));
                    sw.Write(strOut.ToString());
                    sw.Close();
                }
                else
                {
                    #region 标题
                    // Each heading links to the ascending order of its field when the page is that
                    // field descending, and to descending otherwise; ↓ marks the current
                    // descending field and ↑ the current ascending one. For example, Title with
                    // Asc links the title heading to Title_Desc and shows ↑.
                    string colNav="<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" align=\"center\" width=\"100%\"><tr align=\"center\">"
                        +"<td width=\"65%\" height=\"28\">";
                    if(Field=="Title"&&Order=="Desc")
                       colNav+="<a href=\"Article_"+id+"_Title_Asc_1.Htm\" title=\"按文章标题升序排列\"><strong><font color=\"#FFFFFF\">↓";
                    else
                    {
                       colNav+="<a href=\"Article_"+id+"_Title_Desc_1.Htm\" title=\"按文章标题降序排列\"><strong><font color=\"#FFFFFF\">";
                        if(Field=="Title")
                           colNav+="↑";
                    }
                    colNav+="标题</font></strong></a></td><td width=\"20%\">";
                    if(Field=="AddDate"&&Order=="Desc")
                       colNav+="<a href=\"Article_" + id + "_AddDate_Asc_1.Htm\" title=\"按文章发布日期升序排列\"><strong><font color=\"#FFFFFF\">↓";
                    else
                    {
                       colNav+="<a href=\"Article_" + id + "_AddDate_Desc_1.Htm\" title=\"按文章发布日期降序排列\"><strong><font color=\"#FFFFFF\">";
                        if (Field == "AddDate")
                           colNav+="↑";
                    }
                    colNav+="发布日期</font></strong></a></td><td width=\"15%\">";
                    if (Field == "ViewNum" && Order == "Desc")
                        colNav += "<a href=\"Article_" + id + "_ViewNum_Asc_1.Htm\" title=\"按浏览人数升序排列\"><strong><font color=\"#FFFFFF\">↓";
                    else
                    {
                        colNav += "<a href=\"Article_" + id + "_ViewNum_Desc_1.Htm\" title=\"按浏览人数降序排列\"><strong><font color=\"#FFFFFF\">";
                        if (Field == "ViewNum")
                            colNav += "↑";
                    }
                    // Views and replies share one cell, with a slash between their two links.
                    colNav += "浏览</font></strong></a><strong><font color=\"#FFFFFF\">/</font></strong>";
                    if (Field == "CommentNum" && Order == "Desc")
                        colNav += "<a href=\"Article_" + id + "_CommentNum_Asc_1.Htm\" title=\"按回复人数升序排列\"><strong><font color=\"#FFFFFF\">↓";
                    else
                    {
                        colNav += "<a href=\"Article_" + id + "_CommentNum_Desc_1.Htm\" title=\"按回复人数降序排列\"><strong><font color=\"#FFFFFF\">";
                        if (Field == "CommentNum")
                            colNav += "↑";
                    }
                    colNav += "回复</font></strong></a></td>";
                    colNav += "</tr></table>";
                    #endregion
                    // The fifth-index template is filled with the column's own values first;
                    // FindGetArticleTag's output then replaces the builder, so the Replace calls
                    // after it act on that output.
                    strOut.Append(ModHtml.Template[5]);
                    strOut.Replace("{$ColumnId$}", id);
                    strOut.Replace("{$ColumnName$}", dt.Rows[0][1].ToString());//栏目名称
                    strOut.Replace("{$ColumnInfo$}", dt.Rows[0][9].ToString());//栏目简介
                    strOut.Replace("{$ColumnTopicTotal$}", dt.Rows[0][5].ToString());
                    strOut.Replace("{$ColumnMangerTopicTotal$}", dt.Rows[0][7].ToString());
                    strOut = new StringBuilder(ModHtml.FindGetArticleTag(strOut.ToString()));
                    strOut.Replace("{$ColumnTitleNav$}", colNav);
                    strOut.Replace("{$ColumnFriend$}",columnFriend);
                    strOut.Replace("{$ColumnChild$}", ColumnChild(id,dt.Rows[0][2].ToString()));
                    strOut.Replace("{$LoginBar$}", ModHtml.GetLoginBar("1"));

                    // The prefix match takes this column and every column whose code begins with
                    // its code, for example "0001" also matching "00010002", and only articles
                    // with ispass 1 and isdel 0.
                    string sqlwh = " ColumnCode like '" + dt.Rows[0][2].ToString() + "%' and ispass=1 and isdel=0";//条件
                    // [ID] is added as a second key in the same direction, so rows with equal
                    // Field values keep a fixed order across page queries.
                    string sqlOrderBy=" order by "+Field+" "+Order+",[ID] "+Order;
                    // The same condition gives the count, and it is then turned into a FROM clause
                    // shared by the page query and its NOT IN subquery.
                    i = Convert.ToInt32(GetValueByKey("count(id)", "xk_content", sqlwh));
                    sqlwh = "from [xk_Content] where " + sqlwh;
                    // Rounds up: 45 articles at 20 per page gives 2 remainder 5, so 3 pages, while
                    // 40 gives exactly 2.
                    if (i % iPageSize == 0)
                        PageCount = i / iPageSize;
                    else
                        PageCount = i / iPageSize + 1;
                    // With no matching articles PageCount is 0, and the else branch writes a
                    // single placeholder page instead.
                    if (PageCount > 0)//如果有分页
                    {
                        for (int j = 1; j < PageCount + 1; j++)
                        {
                            string pageStr = strOut.ToString();
                            string topicList = "";
                            string sql= "select top " + iPageSize + " [ID],COLUMNID,COLUMNNAME,TITLE,TCOLOR,AddDate,IsImg,IsTop,Img,ViewNum,Summary " + sqlwh;
                            // The query pages with TOP and NOT IN. Page j skips the first
                            // iPageSize*(j-1) ids in the same order, so for example page 3 at 20
                            // per page skips 40. Both orderings must stay the same, with [ID] breaking ties, or pages
                            // overlap or lose rows.
                            if (j == 1)
                                sql += sqlOrderBy;
                            else sql += " and [ID] not in (select top " + iPageSize * (j - 1) + " [ID] " + sqlwh + sqlOrderBy + ")" + sqlOrderBy;
                            DataTable ArtList = GetDataTable(sql);
                            // A page whose query returns no rows writes no file for that page
                            // number.
                            if (ArtList.Rows.Count > 0)
                            {
                                // StyleId picks the renderer; any value other than 1, 2 or 3,
                                // including an empty one, gives the text list.
                                switch (dt.Rows[0][8].ToString())//栏目风格
                                {
                                    case "1":
                                        topicList = topicList + "<div id='ArticleList'>" + ModHtml.ShowInfoList(ArtList, 50) + "</div>";
                                        break;
                                    case "2":
                                        topicList = topicList + "<div id='ArticleList'>" + ModHtml.ShowImgList(ArtList, 0, 0, 16, 4) + "</div>";
                                        break;
                                    case "3":
                                        topicList = topicList + "<div id='ArticleList'>" + ModHtml.ShowImgInfoList(ArtList, 50) + "</div>";
                                        break;
                                    default:
                                        topicList = topicList + "<div id='ArticleList'>" + ModHtml.ShowTxtList(ArtList, 0, 1, 60, 1) + "</div>";
                                        break;
                                }
                                // Each page starts again from the filled template, because pageStr is
                                // copied from strOut on every pass.
                                pageStr = pageStr.Replace("{$TopicList$}", topicList);
                                // The prefix ends in an underscore, so the page number plus ".Htm"
                                // rebuilds the exact names written below.
                                pageStr = pageStr.Replace("{$PageNumNav$}", getPageNav(j, PageCount, "Article_" + id+"_"+Field+"_"+Order+"_"));
                                // Paths are rewritten after the list and the child tree are
                                // inserted, so links such as ColumnChild's
                                // "ArticleList/Article_..." become "../ArticleList/Article_...".
                                pageStr = pageStr.Replace("ArticleList/", "../ArticleList/");
                                pageStr = pageStr.Replace("ArticleView/", "../ArticleView/");
                                pageStr = pageStr.Replace("js/", "../js/");
                                pageStr = pageStr.Replace("pic/", "../pic/");
                                pageStr = pageStr.Replace("images/", "../Images/");
                                // Opening with append set to false overwrites any file of the same
                                // name left by an earlier run.
                                fileName = Request.PhysicalApplicationPath + "\\ArticleList\\Article_" + id + "_"+Field+"_"+Order+"_" + j + ".Htm";
                                sw = new StreamWriter(fileName, false, System.Text.Encoding.GetEncoding("GB2312"));
                                sw.Write(sTop + pageStr + sFoot);
                                sw.Close();
                            }
                        }
                    }
                    else
                    {
                        // Here strOut itself is changed, since only this one page-1 file is
                        // written for an empty column, with no page links.
                        strOut.Replace("{$TopicList$}", "&nbsp;·<font color=\"3366cc\">暂无任何内容！</font>");
                        strOut.Replace("{$PageNumNav$}", "");
                        strOut.Replace("ArticleList/", "../ArticleList/");
                        strOut.Replace("ArticleView/", "../ArticleView/");
                        strOut.Replace("js/", "../js/");
                        strOut.Replace("pic/", "../pic/");
                        strOut.Replace("images/", "../Images/");
                        fileName = Request.PhysicalApplicationPath + "\\ArticleList\\Article_" + id + "_" + Field + "_" + Order + "_1.Htm";
                        sw = new StreamWriter(fileName, false, System.Text.Encoding.GetEncoding("GB2312"));
                        sw.Write(sTop + strOut.ToString() + sFoot);
                        sw.Close();
                    }
                }
            }

        }
        /// <summary>
        /// Builds an HTML table listing every top-level column plus every column in the same
        /// top-level branch as ColumnCode; codes grow by four characters per level, so ColumnCode
        /// must be at least four characters long or Substring throws.
        /// </summary>
        private string ColumnChild(string id, string ColumnCode)
        {
            string topCode = ColumnCode.Substring(0, 4);
            int dashsum = 0;
            string dash = string.Empty;
            // LIKE with no wildcard compares the first four characters exactly; "Len(code)=4" adds
            // all top-level columns, and ordering by code places children after their parents.
            DataTable dt = GetDataTable("select id,title,code,countNum from [xk_Column] Where Left(code,4) Like '" + topCode + "' Or Len(code)=4 Order By code");
            StringBuilder sb = new StringBuilder();
            sb.Append("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" bordercolor=\"#111111\">");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Depth comes from code length: a code of 4 characters gets no prefix, 8
                // characters "├--" and 12 characters "├----".
                dashsum = (dt.Rows[i][2].ToString().Length / 4 - 1) * 2;
                dash = dt.Rows[i][2].ToString().Length == 4 ? "" : "├";
                if (dashsum > 0)
                    for (int j = 0; j < dashsum; j++)
                        dash += "-";
                sb.Append("<tr><td height='22'>&nbsp;"+dash);
                // The column being generated is shown with icon2.gif and every other column with
                // icon.gif.
                if (id == dt.Rows[i][0].ToString())
                    sb.Append("<img src=\"images/icon2.gif\" align=absmiddle>");
                else sb.Append("<img src=\"images/icon.gif\" align=absmiddle>");
                // Each entry links to the AddDate-descending first page and shows countNum in
                // parentheses; MakeColumn later rewrites the relative "ArticleList/" and "images/"
                // paths.
                sb.Append("<a href='ArticleList/Article_"+dt.Rows[i][0].ToString()+"_AddDate_Desc_1.Htm' title=\""+dt.Rows[i][1].ToString()+"\">"+dt.Rows[i][1].ToString()+"</a>&nbsp;<span style=\"color: #aaaaaa;\">(" + dt.Rows[i][3].ToString() + ")</span></td></tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
        /// <summary>
        /// filePrefix is the file name up to the page number, such as "Article_5_AddDate_Desc_"; links
        /// are formed as filePrefix + n + ".Htm".
        /// </summary>
        private string getPageNav(int iCurrentPage, int iPageCount,string filePrefix)
        {
            // On page 1 the first and previous labels are plain grey text; otherwise they link to
            // page 1 and to the page before.
            string strOut = ""; //设置首页与上一页
            if (iCurrentPage == 1)
            { 
                strOut += "&nbsp;<font color=\"#666666\">[首页]</font>&nbsp;<font color=\"#666666\">[上一页]</font>";
            }
            else
            {
                strOut += "&nbsp;<a href='" + filePrefix + "1.Htm'><font color=\"#800000\">[首页]</font></a>";
                strOut += "&nbsp;<a href='" + filePrefix + (iCurrentPage - 1) + ".Htm'><font color=\"#800000\">[上一页]</font></a>";
            }

            strOut += "&nbsp;";//设置下一页与尾页
            // Next and last are links only before the final page, so a single page has all four
            // labels grey.
            if (iCurrentPage < iPageCount)
            {
                strOut += "<a href='" + filePrefix + (iCurrentPage + 1) + ".Htm'><font color=\"#800000\">[下一页]</font></a>";
                strOut += "&nbsp;<a href='" + filePrefix + iPageCount + ".Htm'><font color=\"#800000\">[尾页]</font></a>";
            }
            else
            {
                strOut += "<font color=\"#666666\">[下一页]</font>&nbsp;<font color=\"#666666\">[尾页]</font>";
            }
            // For example, page 2 of 3 shows active first, previous, next and last links followed
            // by "2/3".
            strOut += "&nbsp;&nbsp;" + iCurrentPage + "/" + iPageCount + "&nbsp;&nbsp;";

            // The GO button moves to the typed page only when it is above 0 and at most
            // iPageCount, building the file name from filePrefix the same way as the links above.
            strOut += "<INPUT TYPE=text class=iptA size=3 value=" + iCurrentPage + " onmouseover='this.focus();this.select()' NAME=PGNumber> <INPUT TYPE=button id=button1 name=button1 class=btnA value=GO onclick=\"if(document.all.PGNumber.value>0 && document.all.PGNumber.value<="+iPageCount+"){window.location='" + filePrefix + "'+document.all.PGNumber.value+'.Htm'}\" onmouseover='this.focus()' onfocus='this.blur()'>&nbsp;";
            return strOut;
        }
    }
}
