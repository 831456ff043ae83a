/*
 * Renders the friend-links page: it fills the header and footer literals from BasicPage, builds
 * the title and breadcrumb from SysInfo[0], and lists only the links selected by State=1.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Privetra
{
    public class morelink : BasicPage
    {
        protected Literal ltHeader;
        protected Literal ltNav;
        protected Literal ltLinks;
        protected Literal ltFooter;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            ltHeader.Text = base.pageHeader();
            ltFooter.Text = base.pageFooter();
            Title = "友情连接 - " + SysInfo[0];
            ltNav.Text = "<a href=\"Default.aspx\">" + SysInfo[0] + "</a> --> 友情连接";

            //全部已审核的友情链接
            ltLinks.Text = base.FriendLinks("State=1");
        }
    }
}
