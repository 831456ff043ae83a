/*
 * Shows either a login form or a logged-in bar, and checks credentials against the xk_User and
 * xk_UserGroup tables. Login validates the input, compares a truncated MD5 hash, and checks
 * account state and group permission. It then returns a comma-joined record split into a string
 * array. btnLogin_Click stores that array in Session["UserId"], which Page_Load and other pages
 * read back. LinkButton1_Click logs out by clearing the whole session.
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
using System.Data.SqlClient;

namespace Privetra
{
public partial class LoginBar : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Defaults to the login panel; only a session array of exactly 16 entries, the length
        // Login produces, switches to the logged-in panel.
        plLogin.Visible = true;
        plLoged.Visible = false;
        if (Session["UserId"] != null)
        {
            string[] uu = (string[])Session["UserId"];
            if (uu.Length == 16)
            {
                plLoged.Visible = true;
                plLogin.Visible = false;
                lbUserName.Text = uu[1];
                lbUserGroup.Text = uu[2];
            }
        }
    }
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        string[] users;
        string err = Login(this.txtName.Text, this.txtPass.Text, out users);
        // Only the user-not-found and wrong-password messages get their own labels; any other
        // non-empty message is written into the name box instead.
        if (err == "用户不存在")
        {
            this.lbName.Visible = true;
            return;
        }
        if (err == "密码错误")
        {
            lbPass.Visible = true;
            return;
        }
        if (err != "")
        {
            this.txtName.Text = err;
            return;
        }
        Session.Add("UserId", users);
        plLoged.Visible = true;
        plLogin.Visible = false;
        lbUserName.Text = users[1];
        lbUserGroup.Text = users[2];
    }
    /// <summary>
    /// 会员登陆: 成功返回""并给出会员信息, 否则返回出错信息 (登陆条与静态页面共用)
    /// </summary>
    public static string Login(string uName, string pass, out string[] users)
    {
        users = null;
        MyPage my = new MyPage();
        if (!my.ChkForm(uName, 1) || !my.ChkForm(pass, 1))
        {
            return "含非法字符";
        }
        // The hex MD5 digest is lowercased and cut to 16 characters starting at index 8. Register
        // and UserInfo store passwords in this same form, so a plain string comparison with
        // Reg_Pass works.
        string uPass = FormsAuthentication.HashPasswordForStoringInConfigFile(pass, "MD5").ToLower().Substring(8, 16);
        DataTable uTable = my.GetDataTable("select State,Reg_Pass,[ID],User_Group,RegTime From xk_User where Reg_Name='" + uName + "'");
        if (uTable.Rows.Count > 0)
        {
            // The password is checked before State, so a locked account given a wrong password
            // reports the wrong password.
            if (uTable.Rows[0][1].ToString() != uPass)
            {
                return "密码错误";
            }
            if (uTable.Rows[0][0].ToString() != "1")
            {
                return "账号被锁定";
            }
            DataTable table = my.GetDataTable("Select GroupName,islogin,Setting FROM xk_UserGroup WHERE ID=" + uTable.Rows[0][3].ToString());
            if (table.Rows.Count > 0)
            {
                if (table.Rows[0][1].ToString() != "1")
                {
                    return "不允许登陆";
                }
                // Array layout: [0] user id, [1] name, [2] group name, [3] islogin, then the
                // comma-separated Setting values from index 4, with RegTime last. Setting must
                // hold 11 values to reach the 16 entries Page_Load expects (4 + 11 + 1).
                string str2 = uTable.Rows[0][2].ToString() + "," + uName + "," + table.Rows[0][0].ToString() + "," + table.Rows[0][1].ToString() + ",";
                string uStr = (str2 + table.Rows[0][2].ToString() + "," + uTable.Rows[0][4].ToString());
                
                users =uStr.Split(',');
                // users[6] is the third Setting value. A false result from SysOpration refuses the
                // login, although users is already filled at that point.
                if (!my.SysOpration(users[6]))
                {
                    return "此时段不能登陆";
                }
                return "";
            }
            else
            {
                return "用户组不存在";
            }
        }
        else
        {
            return "用户不存在";
        }
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        // Clears every session key, not only UserId.
        Session.Clear();
        plLoged.Visible = false;
        plLogin.Visible = true;
    }
}
}
