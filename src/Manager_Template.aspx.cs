/*
 * Manages page templates stored in xk_Template: it lists them, edits or adds one, deletes one,
 * marks one as the default and copies one. Page_Load shows either the list (getList) or the editor
 * (editBox). Each handler writes its change and then calls getList to redraw. The template id
 * passes from editBox to btnSave_Click in hfId, where 0 means insert.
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
    public partial class Manager_Template : Privetra.Admin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            chkPower(Session["Master_Power"].ToString(), "44,");

            if (!IsPostBack)
            {
                string action = q("action");
                if (action == "add")
                {
                    editBox(0);
                }
                else
                {
                    getList();
                }
            }
        }

        private void getList()
        {
            plEdit.Visible = false;
            plList.Visible = true;

            // The iif fills the action text only for templates that are not the default, so the
            // default row shows no "设为默认" text.
            DataTable dt = GetDataTable("select id,Temp_Name,iif(IsDefault=0,'设为默认',null) as isEdit from [xk_Template]"); 
            gvList.DataSource = dt; 
            gvList.DataKeyNames = new string[] { "id" };
            gvList.DataBind();
        }

        protected void gvList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            editBox(Convert.ToInt32(gvList.DataKeys[e.NewEditIndex].Value));
        }
        protected void gvList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {

            // Before deleting, the default template is checked for and reported through ShowErr.
            if (GetValueByKey("isdefault", "xk_Template", "id=" + gvList.DataKeys[e.RowIndex].Value) == "1")
            {
                ErrMsg = "不能删除默认模板！";
                ShowErr(0);
            }

            ExecuteSql("delete from [xk_Template] where id=" + gvList.DataKeys[e.RowIndex].Value);
            getList();
        }
        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            gvRowAddFun(ref e, 1, 3);
        }

        private void editBox(int id)
        {
            plList.Visible = false;
            plEdit.Visible = true;

            hfId.Value = id.ToString();

            if (id > 0)
            {
                // The fields are read by position from select *, so this depends on xk_Template's
                // column order: id first, then name, CSS, head, foot, index, list and view.
                DataTable dt = GetDataTable("select * from [XK_Template] where id=" + id.ToString());
                if (dt.Rows.Count > 0)
                {
                    txtName.Text = dt.Rows[0][1].ToString();
                    txtCss.Text = dt.Rows[0][2].ToString();
                    txtHead.Text = dt.Rows[0][3].ToString();
                    txtFoot.Text = dt.Rows[0][4].ToString();
                    txtIndex.Text = dt.Rows[0][5].ToString();
                    txtList.Text = dt.Rows[0][6].ToString();
                    txtView.Text = dt.Rows[0][7].ToString();
                }
            }
        }


        protected void LinkButton3_Command(object sender, CommandEventArgs e)
        {
            // Clearing every default before setting the chosen one leaves that row as the only one
            // with isdefault=1.
            ExecuteSql("update [xk_Template] set isdefault=0 where isdefault=1");
            ExecuteSql("update [xk_Template] set isdefault=1 where id=" + e.CommandArgument.ToString());
            getList();
        }
        protected void LinkButton4_Command(object sender, CommandEventArgs e)
        {
            // The copy gets the fixed name "复制标准样式" and takes isdefault from the table default
            // instead of the source row.
            ExecuteSql("insert into [XK_Template] (Temp_Name,Page_Css,Page_Head,Page_Foot,Page_Index,Page_List,Page_View) select '复制标准样式',Page_Css,Page_Head,Page_Foot,Page_Index,Page_List,Page_View from [XK_Template] where id=" + e.CommandArgument.ToString());
            getList();
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // An empty hidden value becomes "0", which inserts a new template.
            int id = Convert.ToInt32("0" + hfId.Value);
            if (id == 0)
            {
                ExecuteSql("insert into [xk_Template] (Temp_Name,Page_Css,Page_Head,Page_Foot,Page_Index,Page_List,Page_View) values ('" + SafeRequest(txtName.Text) + "','" + SafeRequest(txtCss.Text) + "','" + SafeRequest(txtHead.Text) + "','" + SafeRequest(txtFoot.Text) + "','" + SafeRequest(txtIndex.Text) + "','" + SafeRequest(txtList.Text) + "','" + SafeRequest(txtView.Text) + "')");
            }
            else
            {
                ExecuteSql("update [xk_Template] set Temp_Name='" + SafeRequest(txtName.Text) + "',Page_Css='" + SafeRequest(txtCss.Text) + "',Page_Head='" + SafeRequest(txtHead.Text) + "',Page_Foot='" + SafeRequest(txtFoot.Text) + "',Page_Index='" + SafeRequest(txtIndex.Text) + "',Page_List='" + SafeRequest(txtList.Text) + "',Page_View='" + SafeRequest(txtView.Text) + "' where id=" + id.ToString());
            }
            getList();
        }

        private string SafeRequest(string str)
        {
            // Trims the text and doubles single quotes; for example " O'Neil " becomes "O''Neil".
            str = str.Trim();
            str = str.Replace("'", "''");
            return str;
        }
    }
}
