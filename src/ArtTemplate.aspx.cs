/*
 * Lists article templates from XK_ArticleTemplate in a paged grid and edits one at a time in a
 * separate panel with a rich-text editor. Page_Load opens either an empty editor or the list. Row
 * editing loads a template by id through editBox, and Button1_Click inserts or updates depending
 * on the id held in hfId, then goes back to the list. Only one of plList and plEdit is visible at
 * a time.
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
    public class Manager_ArtTemplate : Admin
    {
        protected GridView gvList;
        protected Panel plList;
        protected TextBox txtTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected FredCK.FCKeditorV2.FCKeditor FCKeditor1;
        protected Button Button1;
        protected HiddenField hfId;
        protected Panel plEdit;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            base.Admin_Nav();
            // Runs on every request, postbacks included, before any panel is shown. It is given
            // the session's Master_Power value, which must exist or ToString throws, and the code
            // "14,".
            base.chkPower(Session["Master_Power"].ToString(), "14,");
            if (!IsPostBack)
            {
                if (base.q("action") == "add")
                {
                    this.editBox(0);
                    return;
                }
                this.getList();
            }
        }
        /// <summary>
        /// Shows the edit panel and stores id in hfId so Button1_Click can later tell an update (id
        /// above 0) from an insert (0). If no row matches, the fields keep whatever they held.
        /// </summary>
        private void editBox(int id)
        {
            this.plEdit.Visible = true;
            this.plList.Visible = false;
            this.hfId.Value = id.ToString();
            if (id > 0)
            {
                DataTable dt = base.GetDataTable("select title,content from [XK_ArticleTemplate] where id=" + id.ToString());
                if (dt.Rows.Count > 0)
                {
                    this.txtTitle.Text = dt.Rows[0][0].ToString();
                    this.FCKeditor1.Value = dt.Rows[0][1].ToString();
                }
            }
            // Set on every call, for new and existing templates alike.
            this.FCKeditor1.ToolbarSet = "privetra";
        }
        /// <summary>
        /// Requeries every row and rebinds. The grid shows 15 rows per page, keeping the PageIndex
        /// set in gvList_PageIndexChanging.
        /// </summary>
        private void getList()
        {
            this.plList.Visible = true;
            this.plEdit.Visible = false;
            DataTable dt = base.GetDataTable("select id,title from [XK_ArticleTemplate]");
            this.gvList.DataSource = dt;
            this.gvList.DataKeyNames = new string[] { "id" };
            this.gvList.PageSize = 15;
            this.gvList.DataBind();
        }
        protected void gvList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The DataKeyNames set in getList make the row's id readable here. EditIndex is never
            // set; the row opens in the edit panel instead.
            this.editBox(Convert.ToInt32(this.gvList.DataKeys[e.NewEditIndex].Value));
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // hfId was filled by editBox, and 0 means the form was opened because q returned
            // "add".
            int id = Convert.ToInt32(this.hfId.Value);
            if (id > 0)
            {
                base.ExecuteSql("update [XK_ArticleTemplate] set title='" + base.SafeRequest(this.txtTitle.Text) + "',content='" + base.SafeRequest(this.FCKeditor1.Value) + "' where id=" + id.ToString());
            }
            else
            {
                base.ExecuteSql("insert into [XK_ArticleTemplate] (Title,Content) values ('" + base.SafeRequest(this.txtTitle.Text) + "','" + base.SafeRequest(this.FCKeditor1.Value) + "')");
            }
            this.getList();
        }
        protected void gvList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new index must be set before getList rebinds, or the grid would redraw the old
            // page.
            this.gvList.PageIndex = e.NewPageIndex;
            this.getList();
        }
    }
}
