/*
 * Manages user groups in xk_usergroup through a list with delete and an edit panel whose options
 * are kept as one comma-separated Setting string. editBox fills the panel from that string or from
 * a default one. Button1_Click rebuilds the string from the controls and inserts or updates
 * according to the id in hfId. gvList_RowDeleting moves a group's users to group 1 before removing
 * it.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Privetra
{
    public class Manager_Usergroup : Admin
    {
        protected GridView gvList;
        protected Panel plList;
        protected TextBox txtName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RadioButtonList rblIsLogin;
        protected TextBox txtOpenTime;
        protected RadioButtonList rblIsClose;
        protected TextBox txtVote;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox txtReview;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected RadioButtonList rblReview;
        protected RadioButtonList rblchkReview;
        protected RadioButtonList rblPost;
        protected RadioButtonList rblchkPost;
        protected TextBox txtNum;
        protected Button Button1;
        protected HiddenField hfId;
        protected Panel plEdit;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            base.Admin_Nav();
            // Runs on every request before anything is shown. It is given the session's
            // Master_Power value, which must exist, and the code "21,".
            base.chkPower(Session["Master_Power"].ToString(), "21,");
            string action = base.q("action");
            if (!IsPostBack)
            {
                if (action == "add")
                {
                    editBox(0);
                    return;
                }
                this.getList();
            }
        }
        private void editBox(int id)
        {
            this.plEdit.Visible = true;
            this.plList.Visible = false;
            // The id from q overrides the argument whenever IsNumeric accepts it. Prefixing "0"
            // leaves the value of a digit string unchanged: "12" becomes "012" and then 12.
            string rid = "0" + base.q("id");
            if (base.IsNumeric(rid))
            {
                id = Convert.ToInt32(rid);
            }
            this.hfId.Value = id.ToString();
            // Default settings: the string splits into 12 fields, the last one empty. Positions 0
            // and 1 are not shown by this page.
            string[] setting = "0,0,8|23,1,10,10,1,1,1,1,0,".Split(',');
            if (id > 0)
            {
                DataTable dt = base.GetDataTable("select GroupName,Setting,IsLogin from [xk_usergroup] where id=" + id.ToString());
                if (dt.Rows.Count > 0)
                {
                    this.txtName.Text = dt.Rows[0][0].ToString();
                    setting = dt.Rows[0][1].ToString().Split(',');
                    // FindByValue returns null when no item matches the stored IsLogin, and
                    // setting Selected then throws. The same holds for the lists below, which have
                    // no try block.
                    this.rblIsLogin.Items.FindByValue(dt.Rows[0][2].ToString()).Selected = true;
                }
            }
            else
            {
                this.rblIsLogin.Items.FindByValue("1").Selected = true;
            }
            // A stored string with fewer than 11 fields, an empty Setting included, falls back to
            // the defaults so that indices 2 to 10 exist.
            if (setting.Length < 11)
            {
                setting = "0,0,8|23,1,10,10,1,1,1,1,0,".Split(',');
            }
            this.txtOpenTime.Text = setting[2];
            this.rblIsClose.Items.FindByValue(setting[3]).Selected = true;
            this.txtVote.Text = setting[4];
            this.txtReview.Text = setting[5];
            this.rblReview.Items.FindByValue(setting[6]).Selected = true;
            this.rblchkReview.Items.FindByValue(setting[7]).Selected = true;
            this.rblPost.Items.FindByValue(setting[8]).Selected = true;
            this.rblchkPost.Items.FindByValue(setting[9]).Selected = true;
            this.txtNum.Text = setting[10];
        }
        private void getList()
        {
            this.plEdit.Visible = false;
            this.plList.Visible = true;
            DataTable dt = base.GetDataTable("select id,groupname,usertotal from [xk_usergroup]");
            this.gvList.DataSource = dt;
            this.gvList.DataKeyNames = new string[] { "id" };
            this.gvList.DataBind();
        }
        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Row decoration is passed to gvRowAddFun with the arguments 3 and 1.
            base.gvRowAddFun(ref e, 3, 1);
        }
        protected void gvList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int ID = Convert.ToInt32(this.gvList.DataKeys[e.RowIndex].Value);
            // Ids below 5 are treated as built-in groups and get an error through ShowErr.
            if (ID < 5)
            {
                this.ErrMsg = "系统默认用户组不允许删除!";
                base.ShowErr(0);
            }
            // Users must be counted before they are moved, since a count taken after the
            // User_Group update would find none. The count is added to group 1's UserTotal, then
            // the users are reassigned, then the group row is deleted.
            string uTotal = base.GetValueByKey("count(id)", "xk_user", "User_Group=" + this.gvList.DataKeys[e.RowIndex].Value);
            base.ExecuteSql("update [xk_usergroup] set UserTotal=UserTotal+" + uTotal + " where id=1");
            base.ExecuteSql("update [xk_user] set User_Group=1 where User_Group=" + this.gvList.DataKeys[e.RowIndex].Value);
            base.ExecuteSql("delete from [xk_usergroup] where ID=" + this.gvList.DataKeys[e.RowIndex].Value);
            this.getList();
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            int id = Convert.ToInt32(this.hfId.Value);
            int isLogin = Convert.ToInt32(this.rblIsLogin.SelectedValue);
            // Positions 0 and 1 are written empty, and 2 to 10 follow in the order editBox reads
            // them. That gives 11 fields, which passes editBox's length check.
            string setting = ",," + this.txtOpenTime.Text + "," + this.rblIsClose.SelectedValue + "," + this.txtVote.Text + "," + this.txtReview.Text + "," + this.rblReview.SelectedValue + "," + this.rblchkReview.SelectedValue + "," + this.rblPost.SelectedValue + "," + this.rblchkPost.SelectedValue + "," + this.txtNum.Text;
            if (id > 0)
            {
                // Single quotes in setting are doubled so the value stays one string literal.
                // isLogin was parsed as a number and is written unquoted.
                base.ExecuteSql("update xk_usergroup set groupname='" + base.SafeRequest(this.txtName.Text) + "',setting='" + setting.Replace("'", "''") + "',islogin=" + isLogin.ToString() + " where id=" + id.ToString());
            }
            else
            {
                base.ExecuteSql("insert into xk_usergroup (groupname,setting,islogin) values ('" + base.SafeRequest(this.txtName.Text) + "','" + setting.Replace("'", "''") + "'," + isLogin.ToString() + ")");
            }
            // Going back to the list hides the edit panel and shows the saved group.
            this.getList();
        }
    }
}
