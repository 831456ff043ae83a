/*
 * Lists image articles from all columns in a paged grid of 30 items, six per row. It builds the
 * page navigation from the count of passed, undeleted content with isImg=1. No query value other
 * than page is read, so the navigation gets empty parameter arrays.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Privetra
{
    public class Img_List : BasicPage
    {
        protected Literal ltHeader;
        protected Literal ltNav;
        protected Panel plList;
        protected Literal ltPageNav;
        protected Literal ltFooter;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            ltHeader.Text = base.pageHeader();
            ltFooter.Text = base.pageFooter();
            Title = "图片文章 - " + SysInfo[0];
            ltNav.Text = "<a href=\"Default.aspx\">" + SysInfo[0] + "</a> --> 图片文章";

            //得到页码
            int pageIndex = 1;
            if (base.q("page") != "")
            {
                // A non-numeric page makes TryParse yield 0, which the next line raises to 1, as
                // it does any negative value.
                int.TryParse(base.q("page"), out pageIndex);
            }
            pageIndex = pageIndex < 1 ? 1 : pageIndex;

            //文章列表
            List list = (List)LoadControl("List.ascx");
            list.IsColumn = 0;
            list.IsTime = 0;
            list.IsPage = 1;
            list.PageIndex = pageIndex;
            list.PageSize = 30;
            list.ColumnId = 0;//默认(0)
            list.ListType = 2;//图片类型
            list.TitleLen = 16; //标题截取长度
            list.ShowType = 3;//图片列表
            list.Rows = 6; //每行显示个数
            plList.Controls.Add(list);

            //页码
            int pageCount = 1;
            int recordCount = Convert.ToInt32(base.GetValueByKey("count(id)", "xk_content", "isImg=1 and isPass=1 and isdel=0"));

            // Ceiling division as in the column list: 61 images at 30 per page give 2 full pages
            // plus 1, so 3 pages.
            if (recordCount % list.PageSize == 0)
            {
                pageCount = recordCount / list.PageSize;
            }
            else
            {
                pageCount = recordCount / list.PageSize + 1;
            }
            ltPageNav.Text = PageList(list.PageSize, pageCount, pageIndex, new string[0], new string[0]);
        }
    }
}
