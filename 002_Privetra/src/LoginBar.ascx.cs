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
        MyPage my = new MyPage();
        if (!my.ChkForm(this.txtName.Text, 1) || !my.ChkForm(this.txtPass.Text, 1))
        {
            this.txtName.Text = "含非法字符";
            return;
        }
        string uName=this.txtName.Text;
        string uPass = FormsAuthentication.HashPasswordForStoringInConfigFile(this.txtPass.Text, "MD5").ToString().ToLower().Substring(8, 16);
        DataTable uTable = my.GetDataTable("select State,Reg_Pass,[ID],User_Group,RegTime From xk_User where Reg_Name='" + uName + "'");
        if (uTable.Rows.Count > 0)
        {
            if (uTable.Rows[0][1].ToString() != uPass)
            {
                lbPass.Visible = true;
                return;
            }
            if (uTable.Rows[0][0].ToString() != "1")
            {
                this.txtName.Text = "账号被锁定";
                return;
            }
            DataTable table = my.GetDataTable("Select GroupName,islogin,Setting FROM xk_UserGroup WHERE ID=" + uTable.Rows[0][3].ToString());
            if (table.Rows.Count > 0)
            {
                if (table.Rows[0][1].ToString() != "1")
                {
                    this.txtName.Text = "不允许登陆";
                    return;
                }
                string str2 = uTable.Rows[0][2].ToString() + "," + uName + "," + table.Rows[0][0].ToString() + "," + table.Rows[0][1].ToString() + ",";
                string uStr = (str2 + table.Rows[0][2].ToString() + "," + uTable.Rows[0][4].ToString());
                
                string[] users =uStr.Split(',');
                if (!my.SysOpration(users[6]))
                {
                    this.txtName.Text = "此时段不能登陆";
                    return;
                }
                Session.Add("UserId", users);
                plLoged.Visible = true;
                plLogin.Visible = false;
                lbUserName.Text = users[1];
                lbUserGroup.Text = users[2];
            }
            else
            {
                this.txtName.Text = "用户组不存在";
            }
        }
        else
        {
            this.lbName.Visible = true;
        }
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        Session.Clear();
        plLoged.Visible = false;
        plLogin.Visible = true;
    }
}
}
