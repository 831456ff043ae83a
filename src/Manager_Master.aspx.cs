/*
 * Manages administrator accounts: listing, adding, editing, deleting and setting permissions.
 * plList, plAdd and plEdit are shown one at a time by getListBox, editBox and
 * gvMasterList_RowEditing. Permissions live in the Setting and Column_Setting columns as
 * comma-wrapped code lists. RowEditing checks its checkboxes from those lists, and
 * btnSaveSetting_Click writes the posted values back in the same form. hfMasterId and
 * hfMasterSettingId carry the account being edited across the postback.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

namespace Privetra
{
    public class Manager_Master : Admin
    {
        protected GridView gvMasterList;
        protected Panel plList;
        protected TextBox txtMasterName;
        protected RequiredFieldValidator RequiredFieldValidator11;
        protected CustomValidator CustomValidator1;
        protected TextBox txtMasterPass;
        protected RequiredFieldValidator RequiredPass;
        protected RadioButtonList rbtnMasterState;
        protected HiddenField hfMasterId;
        protected Button btnSaveMaster;
        protected Panel plAdd;
        protected Literal ltMasterSetting;
        protected Button btnSaveSetting;
        protected HiddenField hfMasterSettingId;
        protected HiddenField hfAdminPower;
        protected HiddenField hfPower;
        protected Panel plEdit;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            chkPower(Session["Master_Power"].ToString(), "31,");
            string action = q("action");
            // action=add opens an empty add form; any other request shows the list.
            if (!IsPostBack)
            {
                if (action == "add")
                {
                    editBox(0);
                }
                else
                {
                    getListBox();
                }
            }
        }
        /// <summary>
        /// An id of 0 means a new account; any other id loads that account's name and state for
        /// editing.
        /// </summary>
        private void editBox(int id)
        {
            plAdd.Visible = true;
            plList.Visible = false;
            plEdit.Visible = false;
            hfMasterId.Value = id.ToString();
            txtMasterPass.Text = "";
            // Both options are cleared first so that only the one chosen below ends up selected.
            rbtnMasterState.Items.FindByValue("0").Selected = false;
            rbtnMasterState.Items.FindByValue("1").Selected = false;
            if (id == 0)
            {
                txtMasterName.Text = "";
                rbtnMasterState.Items.FindByValue("1").Selected = true;
            }
            else
            {
                // On edit the password may stay empty, which btnSaveMaster_Click treats as keeping
                // the stored one.
                RequiredPass.Enabled = false;
                DataTable dt = GetDataTable("select Master_Name,state from [xk_Master] where Master_Id=" + id.ToString() + "");
                if (dt.Rows.Count > 0)
                {
                    // The stored state must be 0 or 1, the only radio values, because FindByValue
                    // looks it up directly.
                    rbtnMasterState.Items.FindByValue(dt.Rows[0][1].ToString()).Selected = true;
                    txtMasterName.Text = dt.Rows[0][0].ToString();
                }
            }
        }
        private void getListBox()
        {
            plAdd.Visible = false;
            plList.Visible = true;
            plEdit.Visible = false;
            DataTable dt = GetDataTable("select master_ID,master_name,lastime,lastip,iif(state=1,'正常','禁止') as state from [xk_master] order by master_ID desc");
            gvMasterList.DataSource = dt;
            // Setting the key lets the row handlers map a row index back to master_ID.
            gvMasterList.DataKeyNames = new string[] { "master_ID" };
            gvMasterList.DataBind();
        }
        protected void gvMasterList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            gvRowAddFun(ref e, 5,5);
        }
        protected void gvMasterList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            string master_id = gvMasterList.DataKeys[e.RowIndex].Value.ToString();
            // The account whose id is held in the session cannot delete itself. In that case
            // nothing is deleted and the list is not rebound.
            if (Session["master_id"].ToString() == master_id)
            {
                return;
            }
            ExecuteSql("delete from [xk_Master] where Master_id=" + master_id);
            getListBox();
        }
        /// <summary>
        /// Serves as the permission editor rather than inline editing: it switches to plEdit and
        /// builds the checkbox table as HTML into ltMasterSetting.
        /// </summary>
        protected void gvMasterList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            plAdd.Visible = false;
            plList.Visible = false;
            plEdit.Visible = true;
            string[,] nav = leftMenu();
            string master_id = gvMasterList.DataKeys[e.NewEditIndex].Value.ToString();
            hfMasterSettingId.Value = master_id;
            string master_power = GetValueByKey("setting", "xk_Master", "Master_id=" + master_id);
            string master_column_power = GetValueByKey("Column_Setting", "xk_Master", "Master_id=" + master_id);
            System.Text.StringBuilder sb = new StringBuilder();
            sb.Append("<table width='98%' cellpadding=\"5\" cellspacing=\"0\" border=\"0\" class=tableBorder>");
            sb.Append("<tr><th colspan=\"2\" align=\"left\">&nbsp;栏目管理权限设定</th></tr>");
            DataTable dt = GetDataTable("select id,title,code from [xk_Column] order by code");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<tr onmouseover=this.style.backgroundColor='E4E8EF' onmouseout=this.style.backgroundColor=''><td align=\"left\">" + getColumnListName(dt.Rows[i][1].ToString(), dt.Rows[i][2].ToString()) + "</td>");
                // Each column gets four checkboxes named power, each valued as the column id
                // followed by 1 to 4. Column 12 with the third action gives 123, which is checked
                // when Column_Setting contains ,123,.
                sb.Append("<td align=\"right\">发布<input type='checkbox' class='checkbox' name='power' value=\"" + dt.Rows[i][0].ToString() + "1\"");
                if (master_column_power.IndexOf("," + dt.Rows[i][0].ToString() + "1,") > -1)
                {
                    sb.Append(" checked");
                }
                sb.Append(">&nbsp;审核<input type='checkbox' class='checkbox' name='power' value=\"" + dt.Rows[i][0].ToString() + "2\"");
                if (master_column_power.IndexOf("," + dt.Rows[i][0].ToString() + "2,") > -1)
                {
                    sb.Append(" checked");
                }
                sb.Append(">&nbsp;编辑<input type='checkbox' class='checkbox' name='power' value=\"" + dt.Rows[i][0].ToString() + "3\"");
                if (master_column_power.IndexOf("," + dt.Rows[i][0].ToString() + "3,") > -1)
                {
                    sb.Append(" checked");
                }
                sb.Append(">&nbsp;删除<input type='checkbox' class='checkbox' name='power' value=\"" + dt.Rows[i][0].ToString() + "4\"");
                if (master_column_power.IndexOf("," + dt.Rows[i][0].ToString() + "4,") > -1)
                {
                    sb.Append(" checked");
                }
                sb.Append("></td></tr>");
            }
            sb.Append("<tr><th colspan=\"2\" align=\"left\">&nbsp;后台管理权限设定</th></tr>");
            // nav rows are sections, with the title in column 0 and items from column 1 up to the
            // first null. Each item's code is the row index followed by the item index, so row 4
            // item 1 gives 41. This is the same form of code the pages pass to chkPower, such as
            // 41, and 43,.
            for (int i = 0; i < nav.GetLength(0); i++)
            {
                sb.Append("<tr><td height=25 class=forumRowHighlight colspan=2 align=left>&nbsp;" + nav[i,0] + "</td></tr>");
                sb.Append("<tr><td height=20 class=forumrow colspan=2 align=left>");
                for (int u = 1; u < nav.GetLength(1); u++)
                {
                    if (nav[i, u] == null)
                        break;
                    else
                    {
                        sb.Append("&nbsp;&nbsp;&nbsp;&nbsp;<input type=checkbox class='checkbox' name=\"admin_power\" value=\"" + i.ToString() + u.ToString() + "\"");
                        if (master_power.IndexOf("," + i.ToString() + u.ToString() + ",") > -1)
                        {
                            sb.Append(" checked");
                        }
                        sb.Append(">" + i.ToString() + u.ToString() + "." + nav[i, u]);
                        // A break after every fifth item wraps long sections.
                        if (u % 5 == 0)
                        {
                            sb.Append("<br><br>");
                        }
                    }
                }
                sb.Append("</td></tr>");
            }
            sb.Append("</table>");
            ltMasterSetting.Text = sb.ToString();
        }
        protected void btnSaveMaster_Click(object sender, EventArgs e)
        {
            string id = hfMasterId.Value;
            string pass = txtMasterPass.Text.Trim();
            // The password is reduced to the 16 characters starting at index 8 of the lower-case
            // MD5 hex digest. An empty entry stays empty so the update below can skip it.
            if (pass != "") { pass = FormsAuthentication.HashPasswordForStoringInConfigFile(txtMasterPass.Text, "MD5").ToLower().Substring(8, 16); }
            if (Page.IsValid)
            {
                // A hidden id of 0 inserts a new account. Any other id updates that account,
                // changing the password only when one was entered.
                if (id == "0")
                {
                    ExecuteSql("insert into [xk_Master] (Master_name,Master_password,state) values ('" + SafeRequest(txtMasterName.Text) + "','" + pass + "'," + rbtnMasterState.SelectedValue + ")");
                }else
                {
                    if(pass=="")
                        ExecuteSql("update [xk_Master] set Master_name='" + SafeRequest(txtMasterName.Text) + "',state=" + rbtnMasterState.SelectedValue + " where Master_id=" + id);
                    else 
                        ExecuteSql("update [xk_Master] set Master_name='" + SafeRequest(txtMasterName.Text) + "',Master_password='" + pass + "',state=" + rbtnMasterState.SelectedValue + " where Master_id=" + id);
                }
                getListBox();
            }
        }
        /// <summary>
        /// Rejects a name already taken. For a new account, any row with that name counts; for an
        /// existing one, its own row is excluded. A non-numeric hidden id fails before it is placed
        /// into the query.
        /// </summary>
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            if (hfMasterId.Value == "0")
            {
                if (Convert.ToInt32(GetValueByKey("count(*)", "xk_Master", "Master_name='" + SafeRequest(txtMasterName.Text) + "'")) > 0)
                {
                    args.IsValid = false;
                }
                else
                {
                    args.IsValid = true;
                }
            }
            else
            {
                if (!IsNumeric(hfMasterId.Value))
                {
                    args.IsValid = false;
                    return;
                }
                if (Convert.ToInt32(GetValueByKey("count(*)", "xk_Master", "Master_name='" + SafeRequest(txtMasterName.Text) + "' and Master_id<>" + hfMasterId.Value)) > 0)
                {
                    args.IsValid = false;
                }
                else
                {
                    args.IsValid = true;
                }
            }
        }
        protected void LinkButton1_Command(object sender, CommandEventArgs e)
        {
            // The command argument is the account id, which editBox loads.
            editBox(Convert.ToInt32(e.CommandArgument));
        }
        protected void btnSaveSetting_Click(object sender, EventArgs e)
        {
            // Same-named checkboxes post as one comma-joined value, so wrapping it gives, for
            // example, ,41,43,, which the IndexOf(,41,) checks in the edit view match. With
            // nothing checked, the list is a lone comma.
            string master_power = ",";
            string master_column_power=",";
            if (Request.Form["admin_power"] != null)
            {
                master_power = "," + Request.Form["admin_power"].Replace("'", "''") + ",";
            }
            if (Request.Form["power"] != null)
            {
                master_column_power = "," + Request.Form["power"].Replace("'", "''") + ",";
            }
            string id = hfMasterSettingId.Value;
            // Only a numeric, nonzero id is saved; in every case the list is shown again.
            if (id != "0" && id != "" && IsNumeric(id))
            {
                ExecuteSql("update [xk_Master] set Setting='" + master_power + "',Column_Setting='" + master_column_power + "' where Master_id=" + id);
            }
            getListBox();
        }
    }
}
