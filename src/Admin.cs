using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;

namespace Privetra
{
	/// <summary>
	/// Base page for the management pages: it runs the connection, site-settings and IP checks
	/// before the page loads, then offers login and permission checks, the navigation menu, error
	/// output and GridView and progress-bar helpers.
	/// </summary>
	public class Admin : MyPage
	{
		/// <summary>
		/// Administrator name read from the userInfo cookie by chkLogin; empty until that method
		/// succeeds.
		/// </summary>
		protected string MasterName;
        /// <summary>
        /// Value of Session["master_id"], matched against the cookiess column of xk_master to
        /// confirm the login.
        /// </summary>
        protected string MasterCookies;
        
		/// <summary>
		/// Runs in PreInit, so every derived page stops here before its own events if the database
		/// is unreachable or the client IP is refused.
		/// </summary>
		protected void Page_PreInit(object sender, EventArgs e)
        {
            if (!CheckConnection())
            {
                HttpContext.Current.Response.Write("对不起，数据连接错误！请在Web.config中设置数据连接。");
                HttpContext.Current.Response.End();
            }
            // Site settings are cached application-wide; SetupSystemDate fills
            // Application["XKArticle"] only when it is absent, and each later request reuses that
            // array.
            if (Application["XKArticle"] == null)
            {
                SetupSystemDate();
            }
            SysInfo = (string[])(Application["XKArticle"]);
            // A true result from CheckIp means this address is blocked; Response.End then ends the
            // request.
            if (CheckIp())
            {
                HttpContext.Current.Response.Write("你的访问ip已经被限制不能访问本站！");
                HttpContext.Current.Response.End();
            }
        }

        /// <summary>
        /// Five sections by six slots: column 0 holds the section title and later columns hold link
        /// HTML aimed at the fmain frame. Unfilled slots stay null, for example [2,3] to [2,5], so
        /// callers must skip nulls.
        /// </summary>
        protected string[,] leftMenu()
        {
            string[,] NavBar = new string[5, 6];
            NavBar[0, 0] = "系统管理";
            NavBar[0, 1] = "<a href='ConfigSet.aspx' target='fmain'>系统设定</a> | <a href='Reload.aspx' target='fmain'>数据更新</a>";
            NavBar[0, 2] = "<a href='Friend.aspx' target='fmain'>友情链接</a> | <a href='Friend.aspx?action=add' target='fmain'>添加</a>";
            NavBar[0, 3] = "<a href='Placard.aspx' target='fmain'>公告管理</a> | <a href='Placard.aspx?action=add' target='fmain'>添加</a>";
            NavBar[0, 4] = "<a href='Vote.aspx' target='fmain'>投票管理</a> | <a href='Vote.aspx?action=add' target='fmain'>添加</a>";
            NavBar[1, 0] = "内容管理";
            NavBar[1, 1] = "<a href='Column.aspx' target='fmain'>栏目管理</a> | <a href='Column.aspx?action=add' target='fmain'>添加</a>";
            NavBar[1, 2] = "<a href='Article.aspx' target='fmain'>文章管理</a> | <a href='Article.aspx?action=add' target='fmain'>添加</a>";
            NavBar[1, 3] = "<a href='Review.aspx' target='fmain'>评论管理</a>";
            NavBar[1, 4] = "<a href='ArtTemplate.aspx' target='fmain'>文章模板</a> | <a href='ArtTemplate.aspx?action=add' target='fmain'>添加</a>";
            NavBar[2, 0] = "会员管理";
            NavBar[2, 1] = "<a href='Usergroup.aspx' target='fmain'>用户组管理</a> | <a href='Usergroup.aspx?action=add' target='fmain'>添加</a>";
            NavBar[2, 2] = "<a href='Member.aspx' target='fmain'>用户管理</a>";
            NavBar[3, 0] = "安全管理";
            NavBar[3, 1] = "<a href='Master.aspx' target='fmain'>管理员管理</a> | <a href='Master.aspx?action=add' target='fmain'>添加</a>";
            NavBar[3, 2] = "<a href='IpConfig.aspx' target='fmain'>IP管理</a> | <a href='IpConfig.aspx?action=add' target='fmain'>添加</a>";
            NavBar[4, 0] = "风格及模版管理";
            NavBar[4, 1] = "<a href='MakeIndex.aspx' target='fmain'>生成首页</a>";
            NavBar[4, 2] = "<a href='MakeList.aspx' target='fmain'>生成列表</a>";
            NavBar[4, 3] = "<a href='MakeView.aspx' target='fmain'>生成内容页</a>";
            NavBar[4, 4] = "<a href='Template.aspx' target='fmain'>模版管理</a> | <a href='Template.aspx?action=add' target='fmain'>添加</a>";
            NavBar[4, 5] = "<a href='MakeJs.aspx' target='fmain'>Js文件管理</a> | <a href='MakeJs.aspx?action=add' target='fmain'>添加</a>";
            return NavBar;
        }
        /// <summary>
        /// Response.Redirect with no second argument ends the request, so no later branch runs
        /// after any redirect here.
        /// </summary>
        protected void chkLogin()
        {
            HttpCookie c = Request.Cookies["userInfo"];
            // Both the session id and the cookie are needed; losing either sends the user back to
            // index.htm.
            if (Session["master_id"] == null || c == null)
            {
                Response.Redirect("index.htm");
            }
            else
            {
                MasterName = c["master_regname"].ToString();
                MasterCookies=Session["master_id"].ToString();
                if (!ChkForm(MasterName, 1) || !ChkForm(MasterCookies, 1))
                {
                    Response.Redirect("index.htm");
                }
                else
                {
                    DataTable dt;
                    // Single quotes are doubled so each value stays inside its SQL string literal;
                    // a row exists only when the name and the session value match the same
                    // administrator.
                    dt = GetDataTable("select setting,Column_Setting from [xk_master] where master_name='" + MasterName.Replace("'", "''") + "' and cookiess='" + MasterCookies.Replace("'", "''") + "'");
                    if (dt.Rows.Count < 1)
                    {
                        Response.Redirect("index.htm");
                    }
                    else
                    {
                        // These permission strings are the ones later passed to chkPower and power
                        // as p.
                        Session.Add("Master_Power", dt.Rows[0][0].ToString());
                        Session.Add("Master_Colnum_Power", dt.Rows[0][1].ToString());
                    }
                }
            }
        }
        /// <summary>
        /// A permission counts as held when s occurs anywhere in p; for p = "a,b" and s = "b" the
        /// check passes. An empty s always passes.
        /// </summary>
        protected void chkPower(string p, string s)
        {
            if (p.IndexOf(s) < 0)
            {
                this.ErrMsg = "对不起，你没有访问该页面的权限";
                ShowErr(1);
            }
        }
        /// <summary>
        /// Same substring test as chkPower, but it returns the outcome rather than ending the
        /// response.
        /// </summary>
        protected bool power(string p, string s)
        {
            if (p.IndexOf(s) < 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// w == 1 adds the "not logged in or no permission" hint. The message text comes from
        /// ErrMsg, which must be set first, and Response.End stops the page.
        /// </summary>
        protected void ShowErr(int w)
        {
            string ErrorMsg = "<table cellpadding=3 cellspacing=1 align=center class=tableborder style='width:60%'><tr align=center><th width='100%' height=25 colspan=2>系统信息 </th></tr><tr><td width='100%' bgcolor='ffffff' colspan=2 align='left'> ";
            if (w == 1)
            {
                ErrorMsg = ErrorMsg + "<b>产生错误的可能原因：</b><br><br><li>您是否仔细阅读了帮助文件，可能您还没有登陆或者不具有使用当前功能的权限。 ";
            }
            ErrorMsg = ErrorMsg + "<br><li>" + this.ErrMsg+ "</td></tr><tr><td valign=middle colspan=2 align=center class=forumRowHighlight><a href=# onclick=history.go(-1)>返回上一页</a></td></tr></table>";
            Response.Write(ErrorMsg);
            Response.End();
        }
        /// <summary>
        /// The login check runs before any output, so a failed check redirects before the
        /// stylesheet and scripts are written.
        /// </summary>
        protected void Admin_Nav()
        {
            //判断是否登陆
            chkLogin();
            Response.Write("<link href='images/style.css' type=text/css rel=stylesheet>");
            Response.Write("<script type='text/javascript' src='../js/prototype.js'></script>");
            Response.Write("<script language='JavaScript' src='../js/admin.js'></SCRIPT>");
        }
        /// <summary>
        /// Only data rows get the hover colour. When w is greater than 0, control w in cell c must
        /// be a LinkButton, and it gets a delete confirmation; w = 0 skips that.
        /// </summary>
        protected void gvRowAddFun(ref GridViewRowEventArgs e,int c,int w)
        {
            if (e.Row.RowType ==DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "this.style.backgroundColor='E4E8EF'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
                if (w > 0)
                {
                    ((LinkButton)e.Row.Cells[c].Controls[w]).Attributes.Add("onclick", "return confirm('确定要删除吗?')");
                }
            }
        }
        /// <summary>
        /// c is a zero-based step and t the total, which must be positive. Step c = 0 first sends
        /// manager/progressbar.htm. The percentage uses integer division: c = 4, t = 10 gives 50.
        /// </summary>
        protected void processBar(int c,int t)
        {
            if (c == 0)
            {
                string strHtmFile = System.Web.HttpContext.Current.Request.PhysicalApplicationPath + "\\manager\\progressbar.htm";
                StreamReader oStreamReader = new StreamReader(strHtmFile, System.Text.Encoding.Default);
                string strContent = oStreamReader.ReadToEnd();
                this.Response.Write(strContent);
                oStreamReader.Close();
                // Flushing sends each piece to the browser at once, so the bar moves while the
                // work continues.
                this.Response.Flush();
            }
            this.Response.Write("<script>setPgb('pgbMain'," + ((c + 1) * 100 / t) + ");</script>");
            this.Response.Flush();
        }
	}
}
