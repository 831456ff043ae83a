/*
 * Turns site settings, template records and article rows into static HTML and JavaScript
 * fragments. Both constructors split the one settings string from XK_System into SysInfo and copy
 * named fields from it, then make sure SiteUrl ends with "/". The id constructor also loads the
 * seven template parts. Top and Foot fill {$Name$} placeholders in the header and footer
 * templates, so they need that constructor. GetTag and FindGetArticleTag replace function-style
 * tags {$Name(args)$} with markup from DisArticle and GetArticleList, and GetArticleList hands its
 * query result to ShowTxtList or ShowImgList.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
namespace Privetra 
{
	/// <summary>
/// 生成网页HTML类
/// </summary>
public class MakeHtml:Admin
{
	public string SiteUrl;					//网站地址
	public string SiteEMail;				//网站邮箱
	public string SiteName;				//网站名称
	public string SiteKeyWord;				//网站关键字
	public string SiteDescription;			//网站描述
	public string SitePageSize;
	public string PageTitle;				//页面标题
	public string PageNav;					//页面导航
	/// <summary>
	/// Indices follow the column order of the template SELECT in the id constructor, which fills
	/// all seven; the parameterless constructor leaves them null.
	/// </summary>
	public string[] Template=new string[7];	//模板内容,[0]模板名称,[1]头部,[2]底部,[3]风格,[4]首页,[5]列表,[6]文章浏览
	#region 初始化
	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="TempId">模板id</param>
	public MakeHtml(string TempId)
	{
		// Only the first row is read, and settings are positional: 0 name, 11 URL, 12 e-mail, 16
		// keywords, 17 description. A string with fewer than 18 items throws, and a comma inside a
		// value shifts every later index.
		DataTable dt=this.GetDataTable("Select Info From [XK_System]");
		SysInfo =dt.Rows[0][0].ToString().Split(',');

		SiteUrl =SysInfo[11];	
		SiteEMail=SysInfo[12] ;
		SiteName=SysInfo[0];	
		SiteKeyWord=SysInfo[16];	
		SiteDescription=SysInfo[17];

		if(SiteUrl.Substring(SiteUrl.Length-1,1)!="/")
		{
			SiteUrl+="/";
		}
		
		// Convert.ToInt32 throws FormatException on a non-numeric TempId before any query runs,
		// and turns null into 0.
		dt=this.GetDataTable("Select Temp_Name,Page_Head,Page_Foot,Page_CSS,Page_Index,Page_List,Page_View From [XK_Template] Where id="+Convert.ToInt32(TempId));

		if (dt.Rows.Count>0)
		{
			// The SELECT names seven columns, so this loop fills Template[0] through Template[6]
			// exactly.
			for(int i=0;i<dt.Columns.Count;i++)
			{
				Template[i]=dt.Rows[0][i].ToString();
			}
		}
		else
		{
			throw new Exception("系统在读取模板是出现异常，请检查数据库是否存在 id = "+ TempId+"的模板，请确认是否传参错误！");
		}
	}
	
	public MakeHtml()
	{
		DataTable dt=this.GetDataTable("Select Info From [XK_System]");
		SysInfo =dt.Rows[0][0].ToString().Split(',');

		SiteUrl =SysInfo[11];	
		SiteEMail=SysInfo[12] ;
		SiteName=SysInfo[0];	
		SiteKeyWord=SysInfo[16];	
		SiteDescription=SysInfo[17];

		if(SiteUrl.Substring(SiteUrl.Length-1,1)!="/")
		{
			SiteUrl+="/";
		}
	}
	#endregion
	#region 构造页头
	public string Top()
	{
		string PageStr=Template[1];
		//加入静态页面的相关meta信息
		PageStr=PageStr.Replace("</title>","</title>\n<meta name=\"description\" content=\""+SiteDescription+"\">");
		PageStr=PageStr.Replace("</title>","</title>\n<meta name=\"keywords\" content=\""+SiteKeyWord.Replace('|',',')+"\">");
		PageStr=PageStr.Replace("</title>","</title>\n<meta name=\"generator\" content=\"青木文章管理系统\">");

		// String.Replace with a null value removes the placeholder, so PageTitle and PageNav
		// should be set before calling Top.
		PageStr=PageStr.Replace("{$PageTitle$}",this.PageTitle);
		PageStr=PageStr.Replace("{$PageCSS$}",Template[3]);
		PageStr=PageStr.Replace("{$SiteUrl$}",this.SiteUrl);
		PageStr=PageStr.Replace("{$SiteEMail$}",this.SiteEMail);
		PageStr=PageStr.Replace("{$SiteName$}",this.SiteName);
		PageStr=PageStr.Replace("{$PageNav$}",this.PageNav);
		PageStr=PageStr.Replace("{$SitePlacard$}",Load_Placard(0));
		return PageStr;
	}
	#endregion
	#region 构造页底
	public string Foot()
	{
		string PageStr="\n"+Template[2];
		PageStr=PageStr.Replace("{$SiteUrl$}",this.SiteUrl);
		PageStr=PageStr.Replace("{$SiteName$}",this.SiteName);
		PageStr=PageStr.Replace("{$SkinName$}",Template[0]);
		PageStr=PageStr.Replace("{$SystemVersion$}","XkArticle V2.0");
		PageStr=PageStr.Replace("{$SiteEMail$}",SiteEMail);

		return PageStr;
	}
	#endregion
	#region 提取标签
	/// <summary>
	/// Only the first "{$KeyStr(" occurrence is handled. The 3 counts "{$" plus "(": for
	/// "{$DisList(0,10,1,2)$}" the arguments start 10 characters in and read "0,10,1,2". A missing
	/// ")$}" gives a negative length and Substring throws. An unknown key is replaced by an empty
	/// string, which removes the tag.
	/// </summary>
	public string GetTag(string KeyStr, string PageStr)
	{
		string myStr;
		int iTagFirst = PageStr.IndexOf("{$"+KeyStr+"(");
		if( iTagFirst>-1 )//判断是否是相应的标签
		{
			int iParameterLast = PageStr.IndexOf(")$}",iTagFirst);
			
			myStr = PageStr.Substring(iTagFirst+3+KeyStr.Length,iParameterLast-iTagFirst-3-KeyStr.Length);
			string[] Parameter=myStr.Split(',');

			switch(KeyStr)
			{
				case "DisList":
					myStr=DisArticle(Parameter);
					break;
				default:
					myStr="";
					break;
			}

			// The whole tag, including the 3-character ")$}", is cut out and the generated markup
			// put in its place.
			PageStr = PageStr.Substring(0,iTagFirst) + myStr + PageStr.Substring(iParameterLast+3);
		}
		return PageStr;

	}

	#endregion
	#region 查找文章列表
	public string FindGetArticleTag(string PageStr)
	{
		string myStr;
		int iDicLen=1;
		int FindPosition=0;
		
		// Each pass searches again from the start of the string, so the loop runs until no
		// "{$GetArticleList(" remains. 17 is the length of that prefix.
		while ((iDicLen>=0))
		{
			iDicLen=PageStr.IndexOf("{$GetArticleList(");
			if( iDicLen>=0)
			{
				FindPosition=iDicLen;//查找位置

				int iParameterLast = PageStr.IndexOf(")$}",FindPosition);
				
				myStr = PageStr.Substring(FindPosition+17,iParameterLast-(FindPosition+17));
				string[] Parameter=myStr.Split(',');

				string PageValue=GetArticleList(Parameter);
				iDicLen=PageValue.Length;
				PageStr=PageStr.Substring(0,FindPosition)+PageValue+PageStr.Substring(iParameterLast+3);

				FindPosition+=iDicLen;
			}
		}


		return PageStr;
	}

	/// <summary>
	/// Arguments by position: 0 column id (0 for all), 1 filter, 2 row count, 3 title length, 4
	/// show column, 5 show date, 6 layout mode, 7 cells per row. All eight must be present.
	/// </summary>
	private string	GetArticleList(string[] Parameter)
	{
		string Mod=Parameter[6];

		string SqlStr="SELECT TOP " + Convert.ToInt32(Parameter[2]) + " [ID],COLUMNID,COLUMNNAME,TITLE,TCOLOR,AddDate,IsImg,IsTop,Img,ViewNum,Summary FROM [XK_Content] WHERE ISDEL=0 AND ISPASS=1";
		if (Parameter[0]!="0")
		{
			// Matches content whose ColumnCode begins with the chosen column's Code.
			SqlStr=SqlStr+" And ColumnCode Like (Select Code From [xk_Column] Where Id=" + Convert.ToInt32(Parameter[0])+")+'%'";
		}
		switch(Parameter[1])
		{
			case "0":
				break;
			case "1":
				SqlStr+=" And IsTop=1";
				break;
			case "2":
				SqlStr+=" And IsDis=1";
				break;
			case "3":
				SqlStr+=" And IsImg=1";
				break;
			default:
				break;
		}
		// Filter "4" adds no WHERE condition and only changes the sort to view count first.
		if (Parameter[1]=="4")
		{
			SqlStr+=" Order By ViewNum Desc,AddDate Desc,[Id] Desc";
		}
		else
		{
			SqlStr+=" Order By AddDate Desc,[Id] Desc";

		}

		DataTable dt=this.GetDataTable(SqlStr);
	
		// An empty result, or a mode other than "0" or "1", falls through to the "暂无" placeholder.
		if (dt.Rows.Count>0)
		{
			if (Mod=="0")
			{
				// Note the reordering: argument 4 becomes IsShowColumn, 5 IsShowTime, 3 TitleLen,
				// and 7 RowNum.
				return ShowTxtList(dt,Convert.ToInt32(Parameter[4]),Convert.ToInt32(Parameter[5]),Convert.ToInt32(Parameter[3]),Convert.ToInt32(Parameter[7]));
			}
			else if (Mod=="1")
			{
				return ShowImgList(dt,Convert.ToInt32(Parameter[4]),Convert.ToInt32(Parameter[5]),Convert.ToInt32(Parameter[3]),Convert.ToInt32(Parameter[7]));
			}		
		}

		return "&nbsp;·暂无";
	}

	#endregion
	#region 显示文章列表
	/// <summary>
	/// 显示文章列表
	/// </summary>
	/// <param name="dt">要显示的列表</param>
	/// <param name="IsShowColumn">是否显示文章分类</param>
	/// <param name="IsShowTime">是否显示加入日期</param>
	/// <param name="TitleLen">标题长度</param>
	/// <returns></returns>
	public string ShowTxtList(DataTable dt,int IsShowColumn, int IsShowTime,int TitleLen,int RowNum)
	{
		string Tmp="";
		int i=0;

		Tmp="<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\" align=\"center\"><tr>";
		// Row cells are read by position from GetArticleList's SELECT: 0 ID, 1 COLUMNID, 2
		// COLUMNNAME, 3 TITLE, 4 TCOLOR, 5 AddDate, 6 IsImg, 7 IsTop, 8 Img, 9 ViewNum, 10
		// Summary. Cell width is integer 100/RowNum, so RowNum 3 gives 33% and RowNum 0 throws
		// DivideByZeroException.
		for(i=0;i<dt.Rows.Count;i++)
		{
			Tmp+="<td class=\"txtTitleRows\" width=\"" + (100/RowNum)+ "%\"><span class=\"listTitle\">";
	
			// Icon priority: a top article gets the top icon even if it is also an image article.
			if (dt.Rows[i][7].ToString()=="1")
			{
				Tmp+="<span class=\"titlePic\"><img src=\"pic/article_ontop.gif\" alt=\"推荐文章\" border=0></span>";
			}
			else if (dt.Rows[i][6].ToString()=="1")
			{
				Tmp+="<span class=\"titlePic\"><img src=\"pic/article_elite.gif\" alt=\"图片文章\" border=0></span>";
			}
			else
			{
				Tmp+="<span class=\"titlePic\"><img src=\"pic/article_common.gif\" alt=\"普通文章\" border=0></span>";
			}

			if(IsShowColumn==1)
			{
				Tmp+="<span class=\"titleColumn\">[<a href=\"ArticleList/Article_"+dt.Rows[i][1].ToString()+"_AddDate_Desc_1.Htm\" title=\""+dt.Rows[i][2].ToString()+"\">"+dt.Rows[i][2].ToString()+"</a>]</span>";
			}

			// The link folder uses ToShortDateString of AddDate, so the path follows the server's
			// date format.
			Tmp+="<a href=\"ArticleView/"+Convert.ToDateTime(dt.Rows[i][5].ToString()).ToShortDateString()+"/Article_View_"+dt.Rows[i][0].ToString()+".Htm\" target=\"_blank\" title=\""+HttpUtility.HtmlEncode(dt.Rows[i][3].ToString())+"\">";
			// The title is cut to TitleLen before HTML encoding, and TitleAddColor receives the
			// TCOLOR value as an integer.
			Tmp+=TitleAddColor(Convert.ToInt32(dt.Rows[i][4].ToString()),HttpUtility.HtmlEncode(CutTitle(dt.Rows[i][3].ToString(),TitleLen)))+"</a></span>";

			if (IsShowTime==1)
			{
				Tmp+="<span class=\"titleTime\">["+Convert.ToDateTime(dt.Rows[i][5].ToString()).Month+"."+Convert.ToDateTime(dt.Rows[i][5].ToString()).Day+"]</span>";
			}

			Tmp+="</td>";
			// After every RowNum cells the row is closed and a new one opened.
			if (((i+1)%RowNum)==0)
			{
				Tmp+="</tr><tr>";
			}
		}
		// With 5 rows and RowNum 3 the loop ends with i=5, (5-1)%3=1, so "</tr>" closes the second
		// row.
		if ((i-1)%RowNum!=0)
		{
			Tmp+="</tr>";
		}
		Tmp+="</table>";
		return Tmp;
			}
	#endregion
	#region 显示图片列表
	/// <summary>
	/// 显示图片列表
	/// </summary>
	/// <param name="dt">要显示的列表</param>
	/// <param name="IsShowColumn">是否显示文章分类</param>
	/// <param name="IsShowTime">是否显示加入日期</param>
	/// <param name="TitleLen">标题长度</param>
	/// <returns></returns>
	public string ShowImgList(DataTable dt,int IsShowColumn, int IsShowTime,int TitleLen,int RowNum)
	{
		string Tmp="";
		int i=0;

		Tmp="<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"98%\" height=\"100%\" valign=\"middle\" align=\"center\"><tr>";
		for(i=0;i<dt.Rows.Count;i++)
		{
			// Same layout as ShowTxtList, with each cell starting with the image in column 8.
			Tmp+="<td valign=\"middle\"><span class=\"imgTitleImage\">";

			// A blank Img value shows images/nopic.gif; otherwise the HTML-encoded path is used as
			// the image source.
			if (dt.Rows[i][8].ToString().Trim().Length>0)
			{
				Tmp+="<img src=\""+HttpUtility.HtmlEncode(dt.Rows[i][8].ToString())+"\" border=\"0\" onload=\"javascript:check(this,90,90)\" onmousemove=\"javascript:check(this,90,90)\">";
			}
			else
			{
				Tmp+="<img src=\"images/nopic.gif\" border=\"0\">";
			}
			Tmp+="</span><span class=\"imgTitle\">";
			
			if (dt.Rows[i][7].ToString()=="1")
			{
				Tmp+="<span class=\"titlePic\"><img src=\"pic/article_ontop.gif\" alt=\"推荐文章\" border=0></span>";
			}
			else if (dt.Rows[i][6].ToString()=="0")
			{
				Tmp+="<span class=\"titlePic\"><img src=\"pic/article_common.gif\" alt=\"普通文章\" border=0></span>";
			}

			if(IsShowColumn==1)
			{
				Tmp+="<span class=\"titleColumn\">[<a href=\"ArticleList/Article_"+dt.Rows[i][1].ToString()+"_AddDate_Desc_1.Htm\" title=\""+dt.Rows[i][2].ToString()+"\">"+dt.Rows[i][2].ToString()+"</a>]</span>";
			}

			Tmp+="<a href=\"ArticleView/"+Convert.ToDateTime(dt.Rows[i][5].ToString()).ToShortDateString()+"/Article_View_"+dt.Rows[i][0].ToString()+".Htm\" target=\"_blank\" title=\""+HttpUtility.HtmlEncode(dt.Rows[i][3].ToString())+"\">";
			Tmp+=TitleAddColor(Convert.ToInt32(dt.Rows[i][4].ToString()),HttpUtility.HtmlEncode(CutTitle(dt.Rows[i][3].ToString(),TitleLen)))+"</a></span>";
		
			if (IsShowTime==1)
			{
				Tmp+="<span class=\"titleTime\">["+Convert.ToDateTime(dt.Rows[i][5].ToString()).Month+"."+Convert.ToDateTime(dt.Rows[i][5].ToString()).Day+"]</span>";
			}

			Tmp+="</td>";
			if (((i+1)%RowNum)==0)
			{
				Tmp+="</tr><tr>";
			}
		}
		if ((i-1)%RowNum!=0)
		{
			Tmp+="</tr>";
		}
		Tmp+="</table>";

		return Tmp;		
	}
	#endregion
	#region 显示信息列表
	/// <summary>
	/// 显示信息列表
	/// </summary>
	/// <param name="dt">要显示的列表</param>
	/// <param name="TitleLen">标题长度</param>
	/// <returns></returns>
	public string ShowInfoList(DataTable dt,int TitleLen)
	{
		string Tmp="";
		int i=0;

		Tmp="<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"98%\" valign=\"middle\" align=\"center\">";
		// Each article takes two table rows: title, date and views, then the summary across all
		// three columns.
		for(i=0;i<dt.Rows.Count;i++)
		{
			Tmp+="<tr><td class=\"infoTitleRows\" width=\"70%\"><span class=\"infoTitle\">";
			
			if (dt.Rows[i][7].ToString()=="1")
			{
				Tmp+="<span class=\"titlePic\"><img src=\"pic/article_ontop.gif\" alt=\"推荐文章\" border=0></span>";
			}
			else if (dt.Rows[i][6].ToString()=="1")
			{
				Tmp+="<span class=\"titlePic\"><img src=\"pic/article_elite.gif\" alt=\"图片文章\" border=0></span>";
			}
			else
			{
				Tmp+="<span class=\"titlePic\"><img src=\"pic/article_common.gif\" alt=\"普通文章\" border=0></span>";
			}

			Tmp+="<a href=\"ArticleView/"+Convert.ToDateTime(dt.Rows[i][5].ToString()).ToShortDateString()+"/Article_View_"+dt.Rows[i][0].ToString()+".Htm\" target=\"_blank\" title=\""+HttpUtility.HtmlEncode(dt.Rows[i][3].ToString())+"\"></span>";
			Tmp+=TitleAddColor(Convert.ToInt32(dt.Rows[i][4].ToString()),HttpUtility.HtmlEncode(CutTitle(dt.Rows[i][3].ToString(),TitleLen)))+"</a></td><td  class=\"infoTitleRows\" width=\"15%\">";
			Tmp+=Convert.ToDateTime( dt.Rows[i][5].ToString()).ToShortDateString() + "</td><td class=\"infoTitleRows\" width=\"15%\">";
			Tmp+="浏览：" +dt.Rows[i][9].ToString() +"</td></tr><tr><td colspan=\"3\" class=\"infoRows\">简介:<br>";
			Tmp+=dt.Rows[i][10].ToString() + "</td></tr>";

		}
		Tmp+="</table>";
		return Tmp;
			}
	#endregion
	#region 显示图片信息列表
	public string ShowImgInfoList(DataTable dt,int TitleLen)
	{
		string Tmp="";
		int i=0;

		Tmp="<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\" height=\"100%\" valign=\"middle\" align=\"center\">";
		// Each article gets an image cell beside a nested table of title, summary, and views with
		// date, followed by a separator row.
		for(i=0;i<dt.Rows.Count;i++)
		{
			Tmp+="<tr><td class=\"imgInfoImage\">";

			if (dt.Rows[i][8].ToString().Trim().Length>0)
			{
				Tmp+="<img src=\""+HttpUtility.HtmlEncode(dt.Rows[i][8].ToString())+"\" border=\"0\" onload=\"javascript:check(this,90,90)\" onmousemove=\"javascript:check(this,90,90)\">";
			}
			else
			{
				Tmp+="<img src=\"images/nopic.gif\" border=\"0\">";
			}

			Tmp+="</td><td align=\"center\" valign=\"top\"><table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"98%\" height=\"100%\" valign=\"middle\" align=\"center\"><tr><td class=\"imgInfoRows\">";
			
			if (dt.Rows[i][7].ToString()=="1")
			{
				Tmp+="<span class=\"titlePic\"><img src=\"pic/article_ontop.gif\" alt=\"推荐文章\" border=0></span>";
			}
			else if (dt.Rows[i][6].ToString()=="1")
			{
				Tmp+="<span class=\"titlePic\"><img src=\"pic/article_elite.gif\" alt=\"图片文章\" border=0></span>";
			}
			else
			{
				Tmp+="<span class=\"titlePic\"><img src=\"pic/article_common.gif\" alt=\"普通文章\" border=0></span>";
			}

			Tmp+="<a href=\"ArticleView/"+Convert.ToDateTime(dt.Rows[i][5].ToString()).ToShortDateString()+"/Article_View_"+dt.Rows[i][0].ToString()+".Htm\" target=\"_blank\" title=\""+HttpUtility.HtmlEncode(dt.Rows[i][3].ToString())+"\">";
			Tmp+=TitleAddColor(Convert.ToInt32(dt.Rows[i][4].ToString()),HttpUtility.HtmlEncode(CutTitle(dt.Rows[i][3].ToString(),TitleLen)))+"</a></td></tr><tr><td class=\"imgInfoContent\">";
			Tmp+=dt.Rows[i][10].ToString() + "</td></tr><tr><td class=\"imgInfoRows\">";
			Tmp+="浏览：" +dt.Rows[i][9].ToString() +" 发表时间：" +Convert.ToDateTime( dt.Rows[i][5].ToString()).ToShortDateString()+ "</td></tr></table></td></tr><tr><td class=\"imgInfoLine\" colspan=\"3\"></td></tr>";
		  }
		  Tmp+="</table>";
		return Tmp;
			 }
	#endregion
	#region 生成FLASH新闻显示
	/// <summary>
	/// 返回FLASH新闻代码
	/// </summary>
	/// <param name="dt">数据集</param>
	/// <param name="TitleLen">标题长度</param>
	/// <param name="tWidth">新闻宽度</param>
	/// <param name="tHeight">新闻高度</param>
	/// <returns>FLASH新闻代码</returns>
	public string ShowFlashImg(DataTable dt,int TitleLen,int tWidth,int tHeight)
	{
		string js="";
		string newsUrl="''";

		string newsTxt="''";
		string newsLink="''";
		int JsNum=0;

		// For row n (1-based) this defines globals imgUrln, imgtextn and imgLinkn, and builds
		// expressions joining them with "|". For two rows, pics becomes imgUrl1+"|"+imgUrl2. With
		// no rows the three stay as the empty literal ''.
		for(int i=0;i<dt.Rows.Count;i++)
		{
			JsNum=i+1;
			//图片地址
			js+="imgUrl" + (JsNum).ToString()+ "='" + ScriptText(dt.Rows[i][8].ToString()) + "';";

			//文本内容
			js+="imgtext" + (JsNum).ToString()+ "='" + ScriptText(CutTitle(dt.Rows[i][3].ToString(),TitleLen)) + "';";

			//连接地址
			js+="imgLink" + (JsNum).ToString()+ "= escape('ArticleView/" +Convert.ToDateTime(dt.Rows[i][5].ToString()).ToShortDateString()+"/Article_View_"+dt.Rows[i][0].ToString()+".Htm');";

			if (i==0)
			{
				newsUrl="imgUrl" + (JsNum).ToString();
				newsTxt="imgtext" + (JsNum).ToString();
				newsLink="imgLink" + (JsNum).ToString();
			}
			else
			{
				newsUrl+="+\"|\"+imgUrl" + (JsNum).ToString();
				newsTxt+="+\"|\"+imgtext" + (JsNum).ToString();
				newsLink+="+\"|\"+imgLink" + (JsNum).ToString();
			}
		}

		//宽度高度
		js+="var focus_width=" + tWidth.ToString() + ";";
		js+="var focus_height=" + tHeight.ToString() + ";";
		js+="var text_height=18;";
		// The movie is 18 pixels taller than the picture area to make room for the text line of
		// text_height.
		js+="var swf_height=" + Convert.ToString(tHeight+18) + ";";
		js+="var pics=" +newsUrl+";";
		js+="var links=" +newsLink+";";
		js+="var texts=" +newsTxt+";";

		js+="document.write('<object classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" codebase=\"http://fpdownload.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,0,0\" width=\"'+ focus_width +'\" height=\"'+ swf_height +'\">');";
		js+="document.write('<param name=\"allowScriptAccess\" value=\"sameDomain\"><param name=\"movie\" value=\"images/news.swf\"><param name=\"quality\" value=\"high\"><param name=\"bgcolor\" value=\"#F0F0F0\">');";
		js+="document.write('<param name=\"menu\" value=\"false\"><param name=wmode value=\"opaque\">');";
		// The joined lists, sizes and text height are passed to images/news.swf as FlashVars in
		// both the object and embed forms.
		js+="document.write('<param name=\"FlashVars\" value=\"pics='+pics+'&links='+links+'&texts='+texts+'&borderwidth='+focus_width+'&borderheight='+focus_height+'&textheight='+text_height+'\">');";
		js+="document.write('<embed src=\"images/news.swf\" wmode=\"opaque\" FlashVars=\"pics='+pics+'&links='+links+'&texts='+texts+'&borderwidth='+focus_width+'&borderheight='+focus_height+'&textheight='+text_height+'\" menu=\"false\" bgcolor=\"#F0F0F0\" quality=\"high\" width=\"'+ focus_width +'\" height=\"'+ focus_height +'\" allowScriptAccess=\"sameDomain\" type=\"application/x-shockwave-flash\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" />');";
		js+="  document.write('</object>');";

		return js;
	}

	internal static string ScriptText(string s)
	{
		// After HTML encoding, backslashes are doubled first, so the backslashes added for quotes
		// and line breaks are not doubled again. This lets the value sit inside a single-quoted
		// JavaScript literal; for example a\b becomes a\\b.
		return HttpUtility.HtmlEncode(s).Replace("\\","\\\\").Replace("'","\\'").Replace("\r","\\r").Replace("\n","\\n");
	}
	#endregion
	#region 生成文章分类
	/// <summary>
	/// Arguments by position: 0 sort ("0" newest id, else ViewNum), 1 row count, 2 extra figure
	/// ("1" total CountNum, "2" today's count, else none), 3 cells per row. The subquery counts
	/// content in the column whose AddDate falls on the current day.
	/// </summary>
	private string DisArticle(string[] Parameter)
	{
			string SqlStr="Select Top "+Convert.ToInt32(Parameter[1])+" [Id],Title,CountNum,(Select Count([Id]) From [XK_Content] Where ColumnId=[XK_Column].Id And DateDiff('d',Now(),AddDate)=0) From [XK_Column] Where Type=1";
			if (Parameter[0]=="0")
			{
				SqlStr+=" Order By [Id] Desc";
			}
			else
			{
				SqlStr+=" Order By ViewNum Desc";
			}

			DataTable dt=this.GetDataTable(SqlStr);
			string Tmp="<table width=\"100%\" border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\">";
			int i=0;

			if (dt.Rows.Count>0)
			{
				Tmp+="<tr>";
				for(i=0;i<dt.Rows.Count;i++)
				{
					Tmp+="<td align=\"left\" width=\"55%\"><a href=\"ArticleList/Article_"+dt.Rows[i][0].ToString()+"_AddDate_Desc_1.Htm\">"+dt.Rows[i][1].ToString()+"</a></td><td align=\"center\">";
					if (Parameter[2]=="1")
					{
						Tmp+="&nbsp;文章总数："+dt.Rows[i][2].ToString();
					}
					else if 
						(Parameter[2]=="2")
					{
						Tmp+="&nbsp;今日更新："+dt.Rows[i][3].ToString();
					}

					Tmp+="</td>";
					// Parameter[3] of "0" throws DivideByZeroException here.
					if (((i+1)%Convert.ToInt32(Parameter[3]))==0)
					{
						Tmp+="</tr><tr>";
					}
				}
				// With 4 columns and 2 per row, i ends at 4 and 4%2=0, so "</tr>" closes the row
				// opened after the last cell.
				if ((i)%Convert.ToInt32(Parameter[3])==0)
				{
					Tmp+="</tr>";
				}
			}

			Tmp+="</table>";

			return Tmp;
	}
	#endregion
	#region 跳转生成HTML
	public string JumpOutUrl(string JumpUrl)
	{
		// A zero-second meta refresh makes the browser load JumpUrl immediately.
		return "<meta http-equiv=\"refresh\" content=\"0;URL="+JumpUrl+"\">";
	}
	#endregion
	#region 用户登陆条
	/// <summary>
	/// 用户登陆条
	/// </summary>
	/// <param name="x">是否铺底</param>
	public string GetLoginBar(string x)
	{
		// x is written into both getLoginBar script calls: 0 runs once when the markup loads, and
		// 1 runs when the button is clicked. The register link relies on SiteUrl ending in "/",
		// which the constructors ensure.
		string PageStr="<ul id=\"loginBarContent\"><li style=\"text-align:right; width: 30%\">用户名：</li><li style=\"text-align:left; width: 70%\"><input type=\"text\" id=\"loginBarName\"></li><li style=\"text-align:right; width: 30%\">密 &nbsp;码：</li><li style=\"text-align:left; width: 70%\"><input type=\"password\" id=\"loginBarPass\"></li><li style=\"width: 98%\"><input type=\"button\" onclick=\"getLoginBar(1,"+x+")\" id=\"btnLoginBarBtn\" value=\"登 陆\">&nbsp;&nbsp;<a href=\""+SiteUrl+"Register.aspx\">注 册</a></li><script>getLoginBar(0,"+x+")</script>";
		return PageStr;
	}
	#endregion
}
}
