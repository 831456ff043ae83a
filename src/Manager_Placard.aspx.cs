/*
 * Lists, creates, edits and deletes rows of XK_Placard (Title and Content) on one admin page by
 * showing either plList or plEdit. Page_Load picks the first view, and the grid and button
 * handlers switch between views on postback. hfId carries the row being edited across the
 * postback: 0 means a new row and any positive value means an existing one. Every save or delete
 * ends with getList, so the page always returns to a freshly queried list.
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
    public class Manager_Placard : Admin
    {
        protected GridView gvList;
        protected Panel plList;
        protected TextBox txtTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtContent;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected Button Button1;
        protected HiddenField hfId;
        protected Panel plEdit;
        protected HtmlForm form1;

        /// <summary>
        /// Admin_Nav and chkPower run on every request, including postbacks. The panel choice is
        /// made only on the first request; after that, the event handlers decide which panel shows.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            chkPower(Session["Master_Power"].ToString(), "03,");
            string action = q("action");
            if (!IsPostBack)
            {
                if (action == "add")
                {
                    // Passing 0 stores "0" in hfId, so a later Button1_Click inserts a new row
                    // instead of updating one.
                    editBox(0);
                    return;
                }
                getList();
            }
        }

        /// <summary>
        /// Re-queries the whole table, newest id first, on every call. The grid then shows one
        /// 15-row page of it, chosen by whatever PageIndex was set before this call.
        /// </summary>
        private void getList()
        {
            plList.Visible = true;
            plEdit.Visible = false;
            DataTable dt = GetDataTable("select id,title from [XK_Placard] order by id desc");
            gvList.DataSource = dt;
            // Declaring "id" as the key lets RowDeleting and RowEditing look up a row's id through
            // DataKeys by its index on the current page.
            gvList.DataKeyNames = new string[] { "id" };
            gvList.PageSize = 15;
            gvList.DataBind();
        }
        private void editBox(int id)
        {
            plList.Visible = false;
            plEdit.Visible = true;
            hfId.Value = id.ToString();
            // With id 0 the text boxes are left as they are. With an id that matches no row, the
            // boxes are also unchanged, but hfId still holds that id.
            if (id > 0)
            {
                DataTable dt = GetDataTable("select Title,Content from [XK_Placard] where id=" + id);
                if (dt.Rows.Count > 0)
                {
                    // Columns are read by position, so 0 is Title and 1 is Content, following the
                    // order of the select list.
                    txtTitle.Text = dt.Rows[0][0].ToString();
                    txtContent.Text = dt.Rows[0][1].ToString();
                }
            }
        }

        protected void gvList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvList.PageIndex = e.NewPageIndex;
            getList();
        }
        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            gvRowAddFun(ref e, 2, 2);
        }
        protected void gvList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            ExecuteSql("delete from [XK_Placard] where ID=" + gvList.DataKeys[e.RowIndex].Value);
            getList();
        }
        protected void gvList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // EditIndex is never set, so the grid does not edit in place; the row's id is handed
            // to editBox, which swaps to the edit panel.
            editBox(Convert.ToInt32(gvList.DataKeys[e.NewEditIndex].Value));
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // hfId decides the statement. For example, "7" updates row 7 and "0" inserts. Both
            // paths pass the text through SafeRequest before concatenating it.
            int id = Convert.ToInt32(hfId.Value);
            if (id > 0)
            {
                ExecuteSql("update [XK_Placard] set Title='" + SafeRequest(txtTitle.Text) + "',content='" + SafeRequest(txtContent.Text) + "' where id=" + id);
            }
            else
            {
                ExecuteSql("insert into [XK_Placard] (Title,content) values ('" + SafeRequest(txtTitle.Text) + "','" + SafeRequest(txtContent.Text) + "')");
            }
            getList();
        }
    }
}
