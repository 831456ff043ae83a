/*
 * Lets a logged-in member edit profile fields or, when q("action") is "pass", change the password.
 * The user id comes from the first entry of the Session["UserId"] array set by LoginBar. Without a
 * session, the response ends with an alert before any handler runs. The form is filled only on the
 * first request. Each save handler relies on server validators: the email must be unique among
 * other users, and the old password and security answer are rehashed and matched against the
 * stored values.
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
public partial class UserInfo : BasicPage
{
    /// <summary>
    /// Set from the session on every request, postbacks included, before the handlers that build
    /// queries with it.
    /// </summary>
    string uId = "0";
    protected void Page_Load(object sender, EventArgs e)
    {
        this.Title = "用户信息 - " + SysInfo[0];
        if (Session["UserId"] != null)
        {
            string[] users = (string[])Session["UserId"];
            uId = users[0];
            if (!IsPostBack)
            {
                // Loaded once for either panel; with no matching row, the controls stay empty.
                string strSql = "select * from [xk_User] where id=" + uId;
                DataTable dt = this.GetDataTable(strSql);
                if (this.q("action") == "pass")
                {
                    plPass.Visible = true;
                    plInfo.Visible = false;
                    if (dt.Rows.Count > 0)
                    {
                        // Only the question is shown; the answer is stored hashed and is checked
                        // by CustomValidator3.
                        lblQuestion.Text = dt.Rows[0]["question"].ToString();
                    }
                }
                else
                {
                    plInfo.Visible = true;
                    plPass.Visible = false;
                    if (dt.Rows.Count > 0)
                    {
                        lbUserName.Text = dt.Rows[0]["reg_name"].ToString();
                        txtEmail.Text = dt.Rows[0]["email"].ToString();
                        txtUrl.Text = dt.Rows[0]["HomePage"].ToString();
                        txtUname.Text = dt.Rows[0]["UserName"].ToString();
                        txtQq.Text = dt.Rows[0]["qq"].ToString();
                        txtIcq.Text = dt.Rows[0]["icq"].ToString();
                        txtMsn.Text = dt.Rows[0]["MSN"].ToString();
                        txtFrom.Text = dt.Rows[0]["ComeFrom"].ToString();
                        // Parsed and reformatted as a short date in the server's culture.
                        ltdate.Text = Convert.ToDateTime(dt.Rows[0]["BirtDay"].ToString()).ToShortDateString();
                    }
                }
            }
        }
        else
        {
            this.Response.Write("<script>alert('请先登陆!');window.close()</script>");
            // Ends the request, so the save and password handlers never run without a session.
            this.Response.End();
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Covers every validator on the page, including the email check below.
        if (!IsValid)
        {
            return;
        }
        string email = this.SafeRequest(txtEmail.Text);
        string usex = rblSex.SelectedValue;
        string url = this.SafeRequest(txtUrl.Text);
        string uname = this.SafeRequest(txtUname.Text);
        // Same defaults as Register: an empty date1 keeps the fixed birthday, and non-numeric QQ
        // or ICQ becomes 0.
        string birthday = "1990-1-1";
        if (Request.Form["date1"] != "")
        {
            birthday = Request.Form["date1"].Replace("'", "''");
        }
        long qq, icq;
        string ucqq = long.TryParse(txtQq.Text, out qq) ? qq.ToString() : "0";
        string uicq = long.TryParse(txtIcq.Text, out icq) ? icq.ToString() : "0";
        string umsn = this.SafeRequest(txtMsn.Text);
        string ucomefrom = this.SafeRequest(txtFrom.Text);
        string strSql = "update [xk_User] set Email='" + email + "',sex=" + usex + ",HomePage='" + url + "',QQ=" + ucqq + ",ICQ=" + uicq + ",[MSN]='" + umsn + "',UserName='" + uname + "',BirtDay='" + birthday + "',ComeFrom='" + ucomefrom + "' where id=" + uId;
        this.ExecuteSql(strSql);
        lblSucess.Visible = true;
    }
    protected void CustomValidator2_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // Excludes the current user's own row, so keeping the same email passes.
        int iRe = Convert.ToInt32(this.GetValueByKey("count(*)", "xk_User", "id<>" + uId + " and Email='" + args.Value.Replace("'", "''") + "'"));
        if (iRe == 0)
        {
            args.IsValid = true;
        }
        else
        {
            args.IsValid = false;
        }
    }
    protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // Valid only when the rehashed input equals reg_pass for this id, using the same
        // 16-character MD5 slice as login and registration.
        int iRe = Convert.ToInt32(this.GetValueByKey("count(*)", "xk_User", "id=" + uId + " and reg_pass='" + FormsAuthentication.HashPasswordForStoringInConfigFile(args.Value, "MD5").ToLower().Substring(8, 16) + "'"));
        if (iRe == 0)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }
    protected void CustomValidator3_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // Same rehash comparison, made against the stored answer.
        int iRe = Convert.ToInt32(this.GetValueByKey("count(*)", "xk_User", "id=" + uId + " and answer='" + FormsAuthentication.HashPasswordForStoringInConfigFile(args.Value, "MD5").ToLower().Substring(8, 16) + "'"));
        if (iRe == 0)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }
    protected void btnPass_Click(object sender, EventArgs e)
    {
        if (IsValid)
        {
            // The new password is hashed in the login form so LoginBar.Login can match it; the
            // session array is left unchanged.
            this.ExecuteSql("update [xk_user] set reg_pass='" + FormsAuthentication.HashPasswordForStoringInConfigFile(txtNewPass.Text, "MD5").ToLower().Substring(8, 16) + "' where id=" + uId);
            lblSucess.Visible = true;
        }
    }
}
}
