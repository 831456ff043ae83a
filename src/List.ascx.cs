/*
 * Renders an article list for dynamic pages. The page sets the public fields, Render builds the
 * SQL from them, and MakeHtml turns the rows into HTML in the chosen layout. Links to static
 * article and list pages in that HTML are then rewritten to their .aspx forms.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI;

namespace Privetra
{
    /// <summary>
    /// 文章列表控件: 由页面设置参数后输出动态页面的文章列表
    /// </summary>
    public class List : UserControl
    {
        public int IsColumn;    //是否显示栏目
        public int IsTime;      //是否显示日期
        public int IsPage;      //是否分页
        public int PageIndex;   //页码
        public int PageSize;    //每页条数
        public int ColumnId;    //栏目id,0为全部
        public int ListType;    //0文字,1信息,2图片,3图片信息
        public int TitleLen;    //标题长度
        public int ShowType;    //0无,1推荐,2IsDis,3图片,4按浏览
        public int Rows;        //每行个数

        protected override void Render(HtmlTextWriter writer)
        {
            MakeHtml mh = new MakeHtml();
            string where = " from [XK_Content] where IsDel=0 and IsPass=1";
            // The column filter uses the column's code as a prefix, so articles in its subcolumns
            // are listed too.
            if (ColumnId > 0)
            {
                where += " and ColumnCode like (select Code from [xk_Column] where Id=" + ColumnId + ")+'%'";
            }
            // ShowType 0 and 4 add no filter; 4 only changes the sort order below.
            switch (ShowType)
            {
                case 1: where += " and IsTop=1"; break;
                case 2: where += " and IsDis=1"; break;
                case 3: where += " and IsImg=1"; break;
            }
            string order = ShowType == 4 ? " order by ViewNum desc,AddDate desc,[ID] desc" : " order by AddDate desc,[ID] desc";
            string sql = "select top " + PageSize + " [ID],COLUMNID,COLUMNNAME,TITLE,TCOLOR,AddDate,IsImg,IsTop,Img,ViewNum,Summary" + where;
            // Later pages skip the IDs of earlier ones: with PageSize 10 and PageIndex 3 the
            // subquery takes the top 20 IDs under the same filter and order, and the outer query
            // returns the next 10. PageIndex is ignored unless IsPage is 1.
            if (IsPage == 1 && PageIndex > 1)
            {
                sql += " and [ID] not in (select top " + PageSize * (PageIndex - 1) + " [ID]" + where + order + ")";
            }
            DataTable dt = mh.GetDataTable(sql + order);
            if (dt.Rows.Count < 1)
            {
                writer.Write("暂无");
                return;
            }
            string html;
            switch (ListType)
            {
                case 1: html = mh.ShowInfoList(dt, TitleLen); break;
                case 2: html = mh.ShowImgList(dt, IsColumn, IsTime, TitleLen, Rows); break;
                case 3: html = mh.ShowImgInfoList(dt, TitleLen); break;
                default: html = mh.ShowTxtList(dt, IsColumn, IsTime, TitleLen, Rows); break;
            }
            // A link such as ArticleView/…/Article_View_25.Htm becomes ArticleView.aspx?id=25, and
            // Article_12_AddDate_Desc_1.Htm becomes ArticleList.aspx?id=12.
            html = Regex.Replace(html, "ArticleView/[^\"']*/Article_View_(\\d+)\\.Htm", "ArticleView.aspx?id=$1");
            writer.Write(Regex.Replace(html, "ArticleList/Article_(\\d+)_AddDate_Desc_1\\.Htm", "ArticleList.aspx?id=$1"));
        }
    }
}
