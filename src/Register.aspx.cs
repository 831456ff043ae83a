/*
 * Creates a member account from the registration form. Two server validators reject a name or an
 * email already present in xk_User; the email check is turned on only when SysInfo[8] is "1".
 * btnSave_Click then inserts the row, hashing the password and answer the same way LoginBar.Login
 * does. It also increments the site-wide and group-1 user counters.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Privetra
{
public partial class Register : BasicPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Title = "注册 - " + SysInfo[0];
        if (SysInfo[8] == "1")
        {
            this.CustomValidator2.Enabled = true;
        }
        else
        {
            this.CustomValidator2.Enabled = false;
        }
    }

    protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // Counts rows with the same Reg_Name; any count above zero fails validation.
        int iX = Convert.ToInt32(this.GetValueByKey("count(*)", "xk_User", "Reg_Name='" + args.Value.Replace("'", "''") + "'"));
        if (iX == 0)
        {
            args.IsValid = true;
        }
        else
        {
            args.IsValid = false;
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
            string uName = this.SafeRequest(txtName.Text);
            // Same truncated MD5 form as LoginBar.Login: 16 lowercase hex characters taken from
            // index 8 of the digest.
            string uPass = FormsAuthentication.HashPasswordForStoringInConfigFile(txtPass.Text, "MD5").ToLower().Substring(8, 16);
            string uEmail = this.SafeRequest(txtEmail.Text);
            string uquestion = this.SafeRequest(txtQuestion.Text);
            // The security answer is stored hashed the same way, so it can only be checked by
            // rehashing, as UserInfo does.
            string uanswer = FormsAuthentication.HashPasswordForStoringInConfigFile(txtAnswer.Text, "MD5").ToLower().Substring(8, 16);
            string usex = rblSex.SelectedValue;
            string url = this.SafeRequest(txtUrl.Text);
            string uname = this.SafeRequest(txtUname.Text);
            // Used when the date1 form field is empty.
            string birthday = "1990-1-1";
            if (Request.Form["date1"] != "")
            {
                birthday = Request.Form["date1"].Replace("'", "''");
            }
            long qq, icq;
            // Non-numeric QQ or ICQ input is stored as 0; for example, "12a" gives "0".
            string ucqq = long.TryParse(txtQq.Text, out qq) ? qq.ToString() : "0";
            string uicq = long.TryParse(txtIcq.Text, out icq) ? icq.ToString() : "0";
            string umsn = this.SafeRequest(txtMsn.Text);
            string ucomefrom = this.SafeRequest(txtFrom.Text);
            // State is 1 only when SysInfo[9] is "0". LoginBar.Login rejects any state other than
            // "1", so otherwise a new account cannot log in until its State changes.
            string state = SysInfo[9] == "0" ? "1" : "0";
            
            string strSql = "insert into [xk_User] (Reg_Name,Reg_Pass,Email,Question,Answer,sex,HomePage,QQ,ICQ,[MSN],UserName,BirtDay,ComeFrom,RegIP,[State],User_Group) values ('" + uName + "','" + uPass + "','" + uEmail + "','" + uquestion + "','" + uanswer + "'," + usex + ",'" + url + "'," + ucqq + "," + uicq + ",'" + umsn + "','" + uname + "','" + birthday + "','" + ucomefrom + "','" + this.GetUserIp() + "'," + state + ",1)";
            this.ExecuteSql(strSql);
            this.ExecuteSql("update [xk_System] set reguser=reguser+1");
            // Group id 1 is the group assigned by the insert above.
            this.ExecuteSql("update [xk_UserGroup] set UserTotal=UserTotal+1 where id=1");
            this.Response.Write("<script>alert('注册成功!');window.location='default.aspx'</script>");
        }
    }
    protected void CustomValidator2_ServerValidate(object source, ServerValidateEventArgs args)
    {
        int iR = Convert.ToInt32(this.GetValueByKey("count(*)", "xk_User", "Email='" + args.Value.Replace("'", "''") + "'"));
        if (iR == 0)
        {
            args.IsValid = true;
        }
        else
        {
            args.IsValid = false;
        }
    }
}
}
