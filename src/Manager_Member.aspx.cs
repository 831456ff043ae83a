/*
 * Manages registered users in xk_user for an admin page. It offers a grid filtered by name
 * fragment and group, an edit form for sex, group, login state and a reset answer, and row
 * deletion. Page_Load shows either the form or the unfiltered list on the first request.
 * btnSearch_Click sets a ViewState flag so that later paging repeats the search instead of the
 * full list. Saves and deletes finish through getList, which returns to the unfiltered list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;

namespace Privetra
{
public partial class Manager_Member : Admin
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Admin_Nav();
        // As with the other admin pages, a session without Master_Power throws on ToString.
        chkPower(Session["Master_Power"].ToString(), "22,");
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
        // Empty keys and group 0 add no filters.
        getUserList("", 0);
    }
    private void getUserList(string keys, int uId)
    {
        plEdit.Visible = false;
        plList.Visible = true;
        DataTable dt;
        // Items load only while the list is empty, so entries already kept across postbacks are
        // not bound again.
        if (ddlGroup.Items.Count < 1)
        {
            dt = GetDataTable("select id,GroupName from [XK_usergroup]");
            ddlGroup.DataTextField = "groupName";
            ddlGroup.DataValueField = "id";
            ddlGroup.DataSource = dt;
            ddlGroup.DataBind();
        }
        // This base condition lets each filter be added with a plain " and ...".
        string wh = " where a.id>0";
        if (keys.Trim().Length > 0)
        {
            // Single quotes are doubled so the key stays inside the literal; for example, O'Neil
            // becomes O''Neil.
            wh = wh + " and a.reg_name like '%" + keys.Replace("'", "''") + "%'";
        }
        if (uId > 0)
        {
            wh = wh + " and b.id=" + uId.ToString();
        }
        dt = GetDataTable("select a.id as id,a.reg_name as reg_name,b.groupname as groupname,a.Email as email,a.RegTime as regtime,iif(a.state=1,'允许','等待') as state from xk_user a left join XK_usergroup b on a.user_group=b.id " + wh + " order by a.id desc");
        gvList.DataSource = dt;
        gvList.DataKeyNames = new string[] { "id" };
        gvList.DataBind();
    }
    private void editBox(int id)
    {
        plEdit.Visible = true;
        plList.Visible = false;
        // The leading "0" turns an empty id into "0" and "7" into "07", which converts to 7. A
        // numeric query id replaces the argument.
        string pId = "0" + q("id");
        if (IsNumeric(pId)) { id = Convert.ToInt32(pId); }
        hfId.Value = id.ToString();
        DataTable dt;
        if (ddlEditGroup.Items.Count < 1)
        {
            dt = GetDataTable("select id,GroupName from [XK_usergroup]");
            ddlEditGroup.DataTextField = "groupName";
            ddlEditGroup.DataValueField = "id";
            ddlEditGroup.DataSource = dt;
            ddlEditGroup.DataBind();
        }
        if (id > 0)
        {
            dt = GetDataTable("select reg_name,question,sex,email,regtime,login,[username],birtday,user_group,state from [xk_user] where id=" + id.ToString());
            // If the id is unknown, the labels keep their earlier text.
            if (dt.Rows.Count < 1) return;
            lblName.Text = dt.Rows[0][0].ToString();
            lblQuestion.Text = dt.Rows[0][1].ToString();
            lblEmail.Text = dt.Rows[0][3].ToString();
            // Dates are parsed from their string form; an empty value makes Convert.ToDateTime
            // throw.
            lblRegtime.Text = Convert.ToDateTime(dt.Rows[0][4].ToString()).ToShortDateString();
            lblLogNum.Text = dt.Rows[0][5].ToString();
            lblTrueName.Text = dt.Rows[0][6].ToString();
            lblBirthday.Text = Convert.ToDateTime(dt.Rows[0][7].ToString()).ToShortDateString();
            // A stored value with no matching item gives a null reference, which is caught here;
            // the selections after it in this block are skipped.
            try
            {
                rblSex.Items.FindByValue(dt.Rows[0][2].ToString()).Selected = true;
                ddlEditGroup.Items.FindByValue(dt.Rows[0][8].ToString()).Selected = true;
                rblLogin.Items.FindByValue(dt.Rows[0][9].ToString()).Selected = true;
            }
            catch (Exception) { }
        }
    }
    protected void gvList_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gvList.PageIndex = e.NewPageIndex;
        // The flag set by btnSearch_Click decides whether paging rebinds the search or the full
        // list.
        if (ViewState["search"] == null) getList(); else btnSearch_Click(sender, e);
    }
    protected void gvList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {

        // Lowers the RegUser count in XK_System by one, before the row is deleted.
        ExecuteSql("UpDate [XK_System] Set RegUser=RegUser-1");
        ExecuteSql("delete from [xk_user] where ID=" + gvList.DataKeys[e.RowIndex].Value);
        getList();

    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        ViewState["search"] = true;
        // The group value is converted to an integer, so the group list is expected to hold
        // numeric ids.
        getUserList(txtKeys.Text, Convert.ToInt32(ddlGroup.SelectedValue));
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        int id = Convert.ToInt32(hfId.Value);
        // An empty box leaves Answer unchanged. Otherwise the trimmed text is MD5-hashed, the hex
        // is lowercased, and the 16 characters starting at index 8 are kept.
        string ResetPW = txtAnswer.Text.Trim().Length == 0 ? "" : System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(SafeRequest(txtAnswer.Text.Trim()), "MD5").ToLower().Substring(8, 16);

        // SqlLiteral limits the selected values to integer or True/False text, or throws before
        // anything is written.
        string strEdit = "update [xk_user] set sex=" + SqlLiteral(rblSex.SelectedValue) + ",User_Group=" + SqlLiteral(ddlEditGroup.SelectedValue) + ",state=" + SqlLiteral(rblLogin.SelectedValue);
        if (ResetPW.Length > 0)
        {
            strEdit = strEdit + ",Answer='" + ResetPW + "'";
        }
        strEdit = strEdit + " where id=" + id.ToString();
        ExecuteSql(strEdit);
        getList();
    }
    private static string SqlLiteral(string value)
    {
        int n;
        if (int.TryParse(value, out n)) return n.ToString();
        bool b;
        if (bool.TryParse(value, out b)) return b ? "True" : "False";
        throw new FormatException();
    }
    protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        gvRowAddFun(ref e, 6, 1);
       
    }
}
}
