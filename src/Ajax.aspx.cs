/*
 * Answers script requests with plain text or HTML fragments, chosen by the action query value. The
 * view and comment actions return one counter of an article that is published and not deleted, and
 * view also counts the visit through AddViewNum. Login writes back any error from LoginBar.Login;
 * on success it keeps the returned array in Session["UserId"] and continues into the bar action,
 * which renders the signed-in user's links. Logout clears the session.
 */
using System;
using System.Data;
using System.Web;

namespace Privetra
{
    /// <summary>
    /// 静态页面的脚本 (js/common.js) 所用: 登陆条, 点击数, 评论数
    /// </summary>
    public class Ajax : BasicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            switch (q("action"))
            {
                case "view":
                case "comment":
                    // A missing or non-digit id becomes "0", so the query still runs with a number
                    // and just finds no row.
                    string id = IsNumeric(q("id")) ? q("id") : "0";
                    bool view = q("action") == "view";
                    DataTable dt = GetDataTable("select ViewNum,CommentNum from [xk_Content] where id=? and IsPass=1 and IsDel=0", id);
                    if (dt.Rows.Count > 0)
                    {
                        if (view)
                        {
                            AddViewNum(id);
                        }
                        // Column 0 is ViewNum and column 1 is CommentNum; the row was read before
                        // AddViewNum ran, so a counted view still returns the old count.
                        Response.Write(dt.Rows[0][view ? 0 : 1].ToString());
                    }
                    break;
                case "login":
                    string[] users;
                    string err = LoginBar.Login(Request.Form["name"] + "", Request.Form["pass"] + "", out users);
                    if (err != "")
                    {
                        Response.Write(err);
                        break;
                    }
                    Session.Add("UserId", users);
                    // A successful login answers with the bar markup instead of an empty body.
                    goto case "bar";
                case "bar":
                    string[] uu = Session["UserId"] as string[];
                    if (uu != null && uu.Length == 16)
                    {
                        // x: 页面在根目录下的层数
                        string root = "", x = IsNumeric(q("x")) ? q("x") : "0";
                        // With x=2 the loop builds "../../", which every link below uses as a
                        // prefix so it resolves from a page two levels under the root.
                        for (int i = 0; i < Convert.ToInt32(x); i++)
                        {
                            root += "../";
                        }
                        Response.Write("<li>欢迎您，" + HttpUtility.HtmlEncode(uu[1]) + "（" + HttpUtility.HtmlEncode(uu[2]) + "）</li>");
                        Response.Write("<li><a href=\"" + root + "UserInfo.aspx\">修改资料</a> | <a href=\"" + root + "UserInfo.aspx?action=pass\">修改密码</a></li>");
                        Response.Write("<li><a href=\"" + root + "Appear.aspx\" target=\"_blank\">发表文章</a> | <a href=\"" + root + "MemberCorpus.aspx\">我的文集</a> | <a href=\"javascript:getLoginBar(2," + x + ")\">退出</a></li>");
                    }
                    break;
                case "logout":
                    Session.Clear();
                    break;
            }
        }
    }
}
