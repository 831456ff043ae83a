/*
 * Shows one passed, undeleted article by id. After an optional redirect to its static page or an
 * external URL, it increments the view count. It then fills the title, body, author, source,
 * counters and breadcrumb from the row. Two ten-item List.ascx side lists for the article's column
 * follow, and the header and footer are set last. An id with no matching row writes an error and
 * ends the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Privetra
{
    public class ArticleView : BasicPage
    {
        protected HtmlHead Head1;
        protected Literal ltHeader;
        protected Literal ltNav;
        protected LoginBar LoginBar1;
        protected Panel plTjList;
        protected Panel plRmList;
        protected Literal ltTxtTitle;
        protected Label lblAuthor;
        protected Label lblSource;
        protected Label lblViewNum;
        protected Label lblCommentNum;
        protected Literal ltContent;
        protected Literal ltId1;
        protected Literal ltId2;
        protected Literal ltId3;
        protected Literal ltFooter;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            //绑定内容数据
            string id = base.q("id");
            int idValue;
            if (!int.TryParse(id, out idValue))
            {
                id = "0";
            }

            // Row indexes used below follow this select list, e.g. 0 columnid, 2 Title, 3 Content,
            // 7 IsOut, 8 OutUrl, 12 AddDate, 13 Source, 14 SourceUrl.
            System.Data.DataTable dt = base.GetDataTable("select [columnid],[columnname],[Title],Content,[ViewNum],[Author],[CommentNum],IsOut,OutUrl,[KeyWord],ColumnCode,AuthorId,AddDate,Source,SourceUrl from [xk_Content] where id=" + id + " And IsPass=1 And IsDel=0");
            if (dt.Rows.Count > 0)
            {
                if (SysInfo[18] == "0")
                {
                    // The static path embeds AddDate through ToShortDateString, so its date format
                    // follows the server's current culture.
                    Response.Redirect("ArticleView/" + System.Convert.ToDateTime(dt.Rows[0][12].ToString()).ToShortDateString() + "/Article_View_" + base.q("id") + ".Htm");
                }
                // 点击数
                base.AddViewNum(id);

                // The view has already been counted at this point, so articles that redirect to
                // OutUrl are counted too.
                if (dt.Rows[0][7].ToString() == "1")
                {
                    Response.Redirect(dt.Rows[0][8].ToString());
                }

                Title = dt.Rows[0][2].ToString() + " - " + SysInfo[0];
                ltNav.Text = "<a href=\"Default.aspx\">" + SysInfo[0] + "</a> --> <a href=\"ArticleList.aspx?id=" + dt.Rows[0][0].ToString() + "\">" + dt.Rows[0][1].ToString() + "</a> --> 文章正文";
                ltTxtTitle.Text = dt.Rows[0][2].ToString();
                ltContent.Text = dt.Rows[0][3].ToString();
                lblAuthor.Text = dt.Rows[0][5].ToString();
                lblCommentNum.Text = dt.Rows[0][6].ToString();
                lblSource.Text = "<a href='" + dt.Rows[0][14].ToString() + "' target='_blank'>" + dt.Rows[0][13].ToString() + "</a>";
                lblViewNum.Text = dt.Rows[0][4].ToString();
                // ltId1 and ltId3 get the id followed by ",0"; ltId2 gets the bare id.
                ltId1.Text = base.q("id") + ",0";
                ltId2.Text = base.q("id");
                ltId3.Text = base.q("id") + ",0";

                //同级文章推荐
                List list = (List)LoadControl("List.ascx");
                list.IsColumn = 0;
                list.IsTime = 0;
                list.IsPage = 0;
                list.PageIndex = 1;
                list.PageSize = 10;
                // Both side lists use the article's own columnid from the row, not the id query
                // value.
                list.ColumnId = Convert.ToInt32(dt.Rows[0][0].ToString());
                list.ListType = 0;//文章类型
                list.TitleLen = 30; //标题截取长度
                list.ShowType = 1;
                list.Rows = 1;
                plTjList.Controls.Add(list);

                //本周热门文章
                List list2 = (List)LoadControl("List.ascx");
                list2.IsColumn = 0;
                list2.IsTime = 0;
                list2.IsPage = 0;
                list2.PageIndex = 1;
                list2.PageSize = 10;
                list2.ColumnId = Convert.ToInt32(dt.Rows[0][0].ToString());
                list2.ListType = 0;//文章类型
                list2.TitleLen = 30; //标题截取长度
                list2.ShowType = 4;
                list2.Rows = 1;
                plRmList.Controls.Add(list2);

            }
            else
            {
                Response.Write("参数错误,请不要修改地址栏参数!");
                Response.End();
            }

            // Response.End on the error path ends the request, so the header and footer are set
            // only when the article was found.
            ltHeader.Text = base.pageHeader();
            ltFooter.Text = base.pageFooter();
        }
    }
}
