/*
 * Signs in an administrator from the posted name and password, records the login on the matching
 * xk_master row, and renders the left menu. On a match the id goes into Session["master_id"] and
 * the name into the userInfo cookie.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;

namespace Privetra
{
    public class Manager_Login : Admin
    {
        protected Literal ltMenu;

        protected void Page_Load(object sender, EventArgs e)
        {
            string name = (Request.Form["name"] ?? "").Trim();
            // The password is MD5-hashed and lower-cased, and characters 8 to 23 of the 32-digit
            // hex form are compared with Master_Password. The row's State must also be 1.
            string pass = FormsAuthentication.HashPasswordForStoringInConfigFile(Request.Form["pass"] ?? "", "MD5").ToLower().Substring(8, 16);
            DataTable dt = GetDataTable("select Master_Id from [xk_master] where Master_Name=? and Master_Password=? and State=1", name, pass);
            if (dt.Rows.Count < 1)
            {
                ErrMsg = "用户名或密码错误，或该管理员已被禁用！<br><li><a href='index.htm'>重新登录</a>";
                ShowErr(0);
            }
            string id = dt.Rows[0][0].ToString();
            Session["master_id"] = id;
            ExecuteSql("update [xk_master] set cookiess=?,lastime=?,lastip=? where Master_Id=?", id, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), GetUserIp(), id);
            HttpCookie c = new HttpCookie("userInfo");
            c["master_regname"] = name;
            Response.Cookies.Add(c);
            string[,] nav = leftMenu();
            StringBuilder sb = new StringBuilder();
            // Each row of leftMenu becomes an h3 heading from column 0 and list items from the
            // following columns, stopping at the first null.
            for (int i = 0; i < nav.GetLength(0); i++)
            {
                sb.Append("<h3>" + nav[i, 0] + "</h3><ul>");
                for (int u = 1; u < nav.GetLength(1) && nav[i, u] != null; u++)
                    sb.Append("<li>" + nav[i, u] + "</li>");
                sb.Append("</ul>");
            }
            ltMenu.Text = sb.ToString();
        }
    }
}
