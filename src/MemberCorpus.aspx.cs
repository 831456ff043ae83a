/*
 * Lists the approved, undeleted articles of one author, newest first, in a paged GridView. The
 * author is either the one given by q("name") or, when that is empty, the logged-in user whose id
 * is the first entry of the Session["UserId"] array.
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
public partial class MemberCorpus : BasicPage
{
    /// <summary>
    /// Stays "0" without a session; combined with an empty name, this ends the response with an
    /// alert.
    /// </summary>
    string uId = "0";
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Title = "我的文集 - " + SysInfo[0];
        if (Session["UserId"] != null)
        {
            string[] users = (string[])Session["UserId"];
            uId = users[0];
        }
        if (!IsPostBack)
        {
            this.getList();
        }
        if (this.q("name") == "" && uId=="0")
        {
            this.Response.Write("<script>alert('你是否登陆超时?')</script>");
            this.Response.End();
        }
    }
    protected void gvList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvList.PageIndex = e.NewPageIndex;
        // Rebinds after changing the page index, because the list is only loaded on the first
        // request.
        this.getList();
    }
    private void getList()
    {
        string strSql = "";
        if (this.q("name") != "")
        {
            // The name is matched against the Author text column, while the fallback below matches
            // the numeric AuthorId.
            strSql="select id,title from [xk_Content] where Author='" + this.q("name").Replace("'", "''") + "' And IsDel=0 And IsPass=1 Order By AddDate Desc,Id Desc";
        }
        else
        {
            strSql = "select id,title from [xk_Content] where AuthorId=" + uId + " And IsDel=0 And IsPass=1 Order By AddDate Desc,Id Desc";
        }
        DataTable dt=this.GetDataTable(strSql);
        gvList.DataSource=dt;
        gvList.DataBind();
    }
}
}
