/*
 * Renders one column's article listing page. It reads the column row for the id query value and
 * may redirect to a static page or an external link. Otherwise it fills the header, footer and
 * breadcrumb, and builds a tree of every column that shares the current one's first four code
 * characters. Three List.ascx controls are configured and then added to panels: the paged main
 * list and two ten-item side lists for the same column. The page count for the navigation comes
 * from counting passed, undeleted content under the column's code. An id with no matching column
 * writes an error and ends the response.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Privetra
{
    public class ArticleList : BasicPage
    {
        protected HtmlHead Head1;
        protected Literal ltHeader;
        protected Literal ltNav;
        protected LoginBar LoginBar1;
        protected Literal ltColumnChild;
        protected Panel plTjList;
        protected Panel plRmList;
        protected Literal ltColumnName;
        protected Panel plList;
        protected Literal ltPageNav;
        protected Literal ltColumnFriend;
        protected Literal ltFooter;
        protected HtmlForm form1;

        /// <summary>
        /// Set from the id query value only after the column row is found; it stays 0 otherwise.
        /// </summary>
        public int columnId;
        public int showType;

        protected void Page_Load(object sender, EventArgs e)
        {
            //绑定栏目数据
            string id = base.q("id");
            int idValue;
            // A non-numeric id becomes "0" so that the concatenated SQL still holds a number;
            // later calls still read the raw query value through q.
            if (!int.TryParse(id, out idValue))
            {
                id = "0";
            }

            // Row indexes used below follow this select order: 0 title, 1 code, 2 StyleId, 3
            // IsOut, 4 outurl.
            System.Data.DataTable dt = base.GetDataTable("select title,code,StyleId,IsOut,outurl from [xk_Column] where id=" + id);
            if (dt.Rows.Count > 0)
            {
                if (SysInfo[18] == "0")
                {
                    // When SysInfo[18] is "0", the request goes to the static list page for this
                    // column, sorted by AddDate descending, page 1.
                    Response.Redirect("ArticleList/Article_" + base.q("id") + "_AddDate_Desc_1.Htm");
                }
                //判断是否转外部链接
                if (dt.Rows[0][3].ToString() == "1")
                {
                    // IsOut equal to "1" sends the visitor to the stored outurl instead of
                    // rendering the list.
                    Response.Redirect(dt.Rows[0][4].ToString());
                }

                ltHeader.Text = base.pageHeader();
                Title = dt.Rows[0][0].ToString() + " - " + SysInfo[0];
                ltFooter.Text = base.pageFooter();
                ltColumnName.Text = dt.Rows[0][0].ToString();
                ltColumnChild.Text = ColumnChild(base.q("id"), dt.Rows[0][1].ToString());
                columnId = Convert.ToInt32(base.q("id"));
                // StyleId becomes both the main list's ListType and the switch for the row layout
                // below.
                showType = Convert.ToInt32(dt.Rows[0][2].ToString());
                //得到页码
                int pageIndex = 1;
                if (base.q("page") != "")
                {
                    // A failed parse sets pageIndex to 0, which the check below raises to 1; for
                    // example, page=abc gives 0 and then 1, and page=-3 gives 1.
                    int.TryParse(base.q("page"), out pageIndex);
                    if (pageIndex < 1)
                    {
                        pageIndex = 1;
                    }
                }

                //文章列表
                List list = (List)LoadControl("List.ascx");
                list.IsColumn = 0;
                list.IsTime = 1;
                list.IsPage = 1;
                list.PageIndex = pageIndex;
                list.PageSize = Convert.ToInt32(SysInfo[10]);
                list.ColumnId = columnId;
                list.ListType = showType;
                list.TitleLen = 60; //标题截取长度
                list.ShowType = 0;
                list.Rows = 1;
                // StyleId 2 switches the main list to four items per row without dates.
                if (showType == 2)
                {
                    list.Rows = 4;
                    list.IsTime = 0;
                }
                plList.Controls.Add(list);

                //分页
                string[] parameterName ={ "id" };
                string[] parameterValue ={ base.q("id") };
                int pageCount = 1;
                // Counts content in this column and all its descendants, because the LIKE matches
                // any ColumnCode that starts with this column's code.
                int recordCount = Convert.ToInt32(base.GetValueByKey("count(id)", "xk_content", "ColumnCode Like (Select Code From [xk_Column] Where Id=" + id + ")+'%' and ispass=1 and isdel=0"));
                // Ceiling division: 45 records at a page size of 20 give 2 full pages plus 1, so
                // 3; 40 records give exactly 2; 0 records give 0 pages. A page size of 0 throws
                // here.
                if (recordCount % list.PageSize == 0)
                {
                    pageCount = recordCount / list.PageSize;
                }
                else
                {
                    pageCount = recordCount / list.PageSize + 1;
                }
                ltPageNav.Text = PageList(list.PageSize, pageCount, pageIndex, parameterName, parameterValue);

                //同级文章推荐
                List list2 = (List)LoadControl("List.ascx");
                list2.IsColumn = 0;
                list2.IsTime = 0;
                list2.IsPage = 0;
                list2.PageIndex = 1;
                list2.PageSize = 10;
                list2.ColumnId = columnId;
                list2.ListType = 0;//文章类型
                list2.TitleLen = 30; //标题截取长度
                list2.ShowType = 1;
                list2.Rows = 1;
                plTjList.Controls.Add(list2);

                //本周热门文章
                List list3 = (List)LoadControl("List.ascx");
                list3.IsColumn = 0;
                list3.IsTime = 0;
                list3.IsPage = 0;
                list3.PageIndex = 1;
                list3.PageSize = 10;
                list3.ColumnId = columnId;
                list3.ListType = 0;//文章类型
                list3.TitleLen = 30; //标题截取长度
                list3.ShowType = 4;
                list3.Rows = 1;
                plRmList.Controls.Add(list3);

                ltNav.Text = "<a href=\"Default.aspx\">" + SysInfo[0] + "</a> --> " + ltColumnName.Text;
            }
            else
            {
                Response.Write("参数错误,请不要修改地址栏参数!");
                Response.End();
            }
            // Response.End on the error path ends the request, so this line only runs when the
            // column was found.
            ltColumnFriend.Text = base.GetColumnFriend(base.q("id"));
        }
        /// <summary>
        /// 栏目子栏目
        /// </summary>
        private string ColumnChild(string id, string ColumnCode)
        {
            // Assumes ColumnCode has at least four characters; a shorter code makes Substring
            // throw. Each tree level adds four characters to a code, and the depth calculation
            // below relies on that.
            string topCode = ColumnCode.Substring(0, 4);//栏目前4位
            int LevelCount = 0;
            string Level = string.Empty;
            // Selects every column in the same top branch plus all top-level columns, ordered by
            // code so that each child follows its parent.
            System.Data.DataTable dt = base.GetDataTable("select id,title,code,countNum from [xk_Column] Where Left(code,4) Like '" + topCode.Replace("'", "''") + "' Or Len(code)=4 Order By code");
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" bordercolor=\"#111111\">");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Number of indent dashes: a code of length 4 gives 0, length 8 gives 2, and
                // length 12 gives 4.
                LevelCount = (dt.Rows[i][2].ToString().Length / 4 - 1) * 2;
                if (dt.Rows[i][2].ToString().Length == 4)
                {
                    Level = "";
                }
                else
                {
                    // Any column below the top level starts with a branch glyph before its dashes;
                    // for example, an 8-character code renders as ├--.
                    Level = "├";
                }

                if (LevelCount > 0)
                {
                    for (int j = 0; j < LevelCount; j++)
                    {
                        Level += "-";
                    }
                }
                sb.Append("<tr><td height='22'>&nbsp;" + Level);
                // The current column, matched by comparing id strings, gets icon2.gif to mark it.
                if (id == dt.Rows[i][0].ToString())
                {
                    sb.Append("<img src=\"images/icon2.gif\" align=absmiddle>");
                }
                else
                {
                    sb.Append("<img src=\"images/icon.gif\" align=absmiddle>");
                }
                sb.Append("<a href='ArticleList.aspx?id=" + dt.Rows[i][0].ToString() + "' title=\"" + dt.Rows[i][1].ToString() + "\">" + dt.Rows[i][1].ToString() + "</a>");
                // countNum is shown in grey parentheses after the link.
                sb.Append("&nbsp;<span style=\"color: #aaaaaa;\">(" + dt.Rows[i][3].ToString() + ")</span></td></tr>");
            }
            sb.Append("</table>");
            return sb.ToString();
        }
    }
}
