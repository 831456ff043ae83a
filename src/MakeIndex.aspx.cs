/*
 * Renders the site home page to a static default.htm in the application root. Page_Load fills the
 * template list once. Button1_Click joins the chosen template's top and home-page section, fills
 * the site totals from XK_System, runs the article and DisList tag passes, appends the footer,
 * then overwrites the file in GB2312.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;

namespace Privetra
{
public class Manager_MakeIndex : Privetra.Admin
{
    protected DropDownList ddlTemplate;
    protected Button Button1;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        Admin_Nav();
        chkPower(Session["Master_Power"].ToString(), "41,");
        // Binding only on the first request keeps the posted selection, which Button1_Click reads
        // through SelectedValue.
        if (!IsPostBack&& ddlTemplate.Items.Count==0)
        {
            // Sorting by isDefault descending puts the default template first, so it is the
            // preselected entry.
            DataTable dt = GetDataTable("select id,Temp_Name from [xk_Template] order by isDefault desc");
            ddlTemplate.DataSource = dt;
            ddlTemplate.DataTextField = "Temp_Name";
            ddlTemplate.DataValueField = "id";
            ddlTemplate.DataBind();
        }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        processBar(0, 1);
        MakeHtml ht = new MakeHtml(ddlTemplate.SelectedValue);
        ht.PageTitle = ht.SiteName + " - 首页";
        ht.PageNav = "<strong><a href=\"./\">" + ht.SiteName + "</a></strong> -> 首页";
        StringBuilder strb = new StringBuilder();
        
        strb.Append(ht.Top());
        strb.Append(ht.Template[4]);
        DataTable dt = GetDataTable("Select ColumnNum,TopicNum,RegUser,MangerTopicNum,ReviewNum From [XK_System]");
        if (dt.Rows.Count > 0)
        {
            // Values are read by position, so the select list order must match these placeholders.
            // With no XK_System row, the placeholders stay in the output unreplaced.
            strb.Replace("{$SiteColumnTotal$}", dt.Rows[0][0].ToString());
            strb.Replace("{$SiteTopicTotal$}", dt.Rows[0][1].ToString());
            strb.Replace("{$SiteUserTotal$}", dt.Rows[0][2].ToString());
            strb.Replace("{$SiteMangerTopicTotal$}", dt.Rows[0][3].ToString());
            strb.Replace("{$SiteReviewTotal$}", dt.Rows[0][4].ToString());
            strb.Replace("{$SiteVote$}","<form>"+ SiteVote()+"</form>");
        }
        strb.Replace("{$LoginBar$}", ht.GetLoginBar("0"));

        //执行各模版标签
        strb = new StringBuilder(ht.FindGetArticleTag(strb.ToString()));
        strb = new StringBuilder(ht.GetTag("DisList", strb.ToString()));

        // The footer is added after both tag passes, so tags inside it are not expanded here.
        strb.Append(ht.Foot());
        string fileName = Request.PhysicalApplicationPath + "\\default.htm";
        System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName, false, System.Text.Encoding.GetEncoding("GB2312"));
        sw.Write(strb.ToString());
        sw.Close();
        processBar(1, 1);
    }
}
}
