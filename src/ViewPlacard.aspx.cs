/*
 * Shows one row of XK_Placard chosen by a numeric id: the title followed by the add date in
 * brackets, then the content.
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
public partial class ViewPlacard : BasicPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        int id;
        // An empty or non-numeric id and an id with no matching row both produce the same
        // alert-and-close script.
        if (this.q("id") != "" && int.TryParse(this.q("id"), out id))
        {
           DataTable dt = this.GetDataTable("Select Title,Content,AddTime From [XK_Placard] Where Id=" + id);
           if (dt.Rows.Count > 0)
           {
               ltName.Text = dt.Rows[0][0].ToString()+" ("+Convert.ToDateTime(dt.Rows[0][2].ToString()).ToShortDateString()+")";
               // Content is assigned to the literal without encoding, so any markup it holds is
               // rendered.
               ltContent.Text = dt.Rows[0][1].ToString();
           }
           else
           {
               // There is no Response.End here, so the rest of the page still renders with empty
               // literals.
               this.Response.Write("<script>alert('参数错误,请不要修改参数提交');window.close()</script>");
           }
        }
        else
        {
            this.Response.Write("<script>alert('参数错误,请不要修改参数提交');window.close()</script>");
        }
    }
}
}
