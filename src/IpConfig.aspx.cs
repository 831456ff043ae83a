/*
 * Admin page that lists, adds, edits and deletes rows of the XK_Ip table, each holding a head_ip
 * and foot_ip pair. On first load, Page_Load shows either the empty edit form or the grid. After
 * that, the grid's edit and delete events and the save button switch panels or run SQL and then
 * rebind the list. The hidden field hfId carries the row id from editBox to Button1_Click, with 0
 * meaning a new row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Privetra
{
    public partial class Manager_IpConfig : Admin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            chkPower(Session["Master_Power"].ToString(), "32,");
            string action = q("action");
            if (!Page.IsPostBack)
            {
                if (action == "add")
                {
                    editBox(0);
                }
                else
                { getList(); }
            }

        }



        private void getList()
        {
            plList.Visible = true;
            plEdit.Visible = false;
            DataTable dt = GetDataTable("select id,head_ip,foot_ip from [XK_Ip] order by id desc");

            gvList.DataSource = dt;
            // The id key lets RowEditing and RowDeleting look up a row's id by its grid index, so
            // it must be set before DataBind.
            gvList.DataKeyNames = new string[] { "id" };
            gvList.PageSize = 15;
            gvList.DataBind();
        }

        private void editBox(int id)
        {
            plList.Visible = false;
            plEdit.Visible = true;

            hfId.Value = id.ToString();

            // With id 0 the form opens empty for an insert; if no row matches, the text boxes keep
            // whatever they held.
            if (id > 0)
            {
                DataTable dt = GetDataTable("select head_ip,foot_ip from [XK_Ip] where id=" + id);
                if (dt.Rows.Count > 0)
                {
                    TextBox1.Text = dt.Rows[0][0].ToString();
                    TextBox2.Text = dt.Rows[0][1].ToString();
                }
            }

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {

                // Prefixing "0" makes an empty field parse as 0, so "7" gives 7 and "" gives 0.
                int id =Convert.ToInt32("0"+this.hfId.Value);
                // Doubling apostrophes keeps the text inside the SQL string literal, so O'x
                // becomes O''x.
                string headIp = TextBox1.Text.Replace("'", "''");
                string footIp = TextBox2.Text.Replace("'", "''");
                if (id > 0)
                {
                    ExecuteSql("update [xk_ip] set head_ip='" + headIp + "',foot_ip='" + footIp + "' where id=" + id);

                }
                else
                {
                    ExecuteSql("insert into [xk_ip] (head_ip,foot_ip) values ('" + headIp + "','" + footIp + "')");
                }
                // Rebinding switches back to the list panel and shows the saved change.
                getList();
              

            }

        }
        protected void gvList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            editBox(Convert.ToInt32(gvList.DataKeys[e.NewEditIndex].Value));
        }

      

        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            gvRowAddFun(ref e, 3, 2);

        }
        protected void gvList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

            ExecuteSql("delete from [xk_ip] where id=" + gvList.DataKeys[e.RowIndex].Value);
            getList();
        }
    }
}
