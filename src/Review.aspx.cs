/*
 * Shows the approved comments of one article, newest first, as list items built up in ltContent.
 * The page ends early with a message when the article id matches no row in xk_Content.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Privetra
{
public partial class Review : BasicPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        int id;
        // An unparsable id leaves 0, which then fails the existence check.
        int.TryParse(this.q("id"), out id);
        DataTable dt = this.GetDataTable("select title from [xk_Content] where id=" + id);
        if(dt.Rows.Count<1)
        {
           this.Response.Write("文章不存在,请不要修改地址栏参数!");
           // Response.End stops the request here, so nothing below runs.
           this.Response.End();
        }
        this.Title = "查看评论 - " + SysInfo[0];
        dt = this.GetDataTable("select username,adddate,Content from [xk_Review] where ArticleId=" + id + " and ispass=1 order by id desc");
        if (dt.Rows.Count < 1)
        {
            this.ltContent.Text = "暂无评论!";
            return;
        }
        for (int i = 0; i < dt.Rows.Count; i++)
        {
            // The commenter name and comment text are HTML-encoded; the date is inserted exactly
            // as returned.
            this.ltContent.Text += "<li style=\"padding-left: 10px;background-color:#eee;line-height:22px;\"> 发言人:" + HttpUtility.HtmlEncode(dt.Rows[i][0].ToString()) + "&nbsp;&nbsp;&nbsp;&nbsp;发言时间: " + dt.Rows[i][1].ToString() + "</li>";
            this.ltContent.Text += "<li style=\"margin-left: 30px; margin-right: 20px;line-height:22px;\">" + HttpUtility.HtmlEncode(dt.Rows[i][2].ToString()) + "</li>";
        }
    }
}
}
