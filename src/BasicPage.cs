/*
 * Runs access checks in Page_PreInit before the page does anything else. It ends the response with
 * a message if the connection check fails, if CheckIp reports a blocked address, if SysInfo[1] is
 * "0", or if SysInfo[3] is "1" and SysOpration rejects SysInfo[4]. It also loads the
 * application-wide settings array into SysInfo, and pageHeader and pageFooter build fixed header
 * and footer HTML from it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace Privetra
{
public class BasicPage:MyPage
{
	protected void Page_PreInit(object sender, System.EventArgs e)
	{
		//基本检测
		if(CheckConnection()==false)
		{
			Response.Write("对不起，数据连接错误！请在Web.config中设置数据连接。");
			Response.End();
		}

		// SetupSystemDate runs only while the application slot is empty, and the cast below
		// requires the slot to hold a string array by then.
		if(Application["XKArticle"]==null)
		{
			SetupSystemDate();
		}

		SysInfo=(string[])(Application["XKArticle"]);
		
		if(CheckIp())		//检测客户端ip限制
		{
			Response.Write("你的访问ip已经被限制不能访问本站！");
			Response.End();
		}
		if (SysInfo[1]=="0")		//访问控制
		{
			Response.Write(SysInfo[2]);
			Response.End();
		}
		// Both closing branches reuse SysInfo[2] as the message shown to the visitor.
		if (SysInfo[3]=="1" && SysOpration(SysInfo[4])==false) //只允许本域名请求
		{
			Response.Write(SysInfo[2]);
			Response.End();
		}
	}

	protected string pageFooter()
	{
		string PageStr="<div id=\"footer\"><ul><li><a onClick=\"this.style.behavior='url(#default#homepage)';this.setHomePage('";
		PageStr+=SysInfo[11]+"')\" href=\"#\">设置首页</a> - 广告服务 - 关于我们 - <a href=\"mailto:";
		PageStr+=SysInfo[12]+"\">联系我们</a> - <a target=\"_blank\" href=\"morelink.aspx\">友情连接</a>";
		PageStr+="</li><li>Copyright &copy;2007-2008 <a target=\"_blank\" href=\""+SysInfo[11]+"\">"+SysInfo[0];
		PageStr+="</a></li><li>版本信息：XkArticle V2.0\u3000程序编写：<a href=\"http://www.qingmu.example\" target=\"_blank\">青木</a>";
		return PageStr;
	}

	protected string pageHeader()
	{
		string PageStr="<div id=\"header\"><script language=\"JavaScript\" src=\"Js/Nav.js\"></script>";
		PageStr+="<div>head</div>";
		PageStr+="<div id=\"menu\"><script language=\"JavaScript\" src=\"Js/menu1.js\"></script></div></div>";
		return PageStr;
	}
}
}
