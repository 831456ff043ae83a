/*
 * Builds the home page. After an optional redirect to default.htm, it adds one titled block to a
 * panel for each qualifying top-level column, each wrapping a List.ascx of ten items. It then
 * fills the site statistics, the vote box, the placard and the breadcrumb.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Privetra
{
    public class _Default : BasicPage
    {
        protected Literal ltHeader;
        protected Literal ltNav;
        protected Literal ltPlacard;
        protected LoginBar LoginBar1;
        protected List List1;
        protected List List3;
        protected List List2;
        protected Literal ltVote;
        protected Label lbColumn;
        protected Label lbArticle;
        protected Label lbManger;
        protected Label lbReview;
        protected Label lbUser;
        protected List List4;
        protected Panel plColumnList;
        protected Literal ltFooter;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (SysInfo[18] == "0")
            {
                // With SysInfo[18] equal to "0", the static home page is served instead.
                Response.Redirect("default.htm");
            }

            ltHeader.Text = base.pageHeader();
            Page.Title = SysInfo[0];

            // Guide 左侧栏目列表
            System.Data.DataTable dtColumn = base.GetDataTable("select top 6 id,title from [xk_Column] where len(code)=4 and istop=1 and [type]=0");
            for (int i = 0; i < dtColumn.Rows.Count; i++)
            {
                List list = (List)LoadControl("List.ascx");
                list.IsColumn = 0;
                list.IsTime = 0;
                list.IsPage = 0;
                list.PageIndex = 1;
                list.PageSize = 10;
                list.ColumnId = Convert.ToInt32(dtColumn.Rows[i][0].ToString());
                list.ListType = 0;
                list.TitleLen = 50; //标题截取长度
                list.ShowType = 0;
                list.Rows = 2;

                //clm div
                Literal blockStart = new Literal();
                blockStart.Text = "<div class=\"magBlock\"><div class=\"guideList_full\"><div class=\"title\">" + dtColumn.Rows[i][1].ToString() + "</div><ul>";
                plColumnList.Controls.Add(blockStart);

                plColumnList.Controls.Add(list);

                //clm div closed
                Literal blockEnd = new Literal();
                blockEnd.Text = "</ul></div></div>";
                plColumnList.Controls.Add(blockEnd);
            }

            ltFooter.Text = base.pageFooter();

            // 统计
            dtColumn = base.GetDataTable("Select ColumnNum,TopicNum,RegUser,MangerTopicNum,ReviewNum From [XK_System]");
            if (dtColumn.Rows.Count > 0)
            {
                lbColumn.Text = dtColumn.Rows[0][0].ToString();
                lbArticle.Text = dtColumn.Rows[0][1].ToString();
                lbUser.Text = dtColumn.Rows[0][2].ToString();
                lbManger.Text = dtColumn.Rows[0][3].ToString();
                lbReview.Text = dtColumn.Rows[0][4].ToString();
            }
            ltVote.Text = base.SiteVote();

            //公告
            ltPlacard.Text = base.Load_Placard(0);

            ltNav.Text = "<a href=\"Default.aspx\">" + SysInfo[0] + "</a> --> 首页";
        }
    }
}
