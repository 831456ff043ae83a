/*
 * Runs four independent maintenance jobs from four buttons, each reporting progress through
 * processBar(done, total). Button1 calls SetupSystemDate. Button2 copies column code and name into
 * content rows and recounts each column's content. Button3 recomputes the site totals in
 * XK_System, which Manager_Right displays, along with per-group user totals. Button4 rewrites
 * static script files under the application's js folder: two menu scripts, a friend-link table and
 * an image rotator. The jobs share no state and can run in any order, but each only reflects the
 * database at the moment it runs.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;

namespace Privetra
{
    public class Manager_Reload : Admin
    {
        protected Button Button1;
        protected Button Button2;
        protected Button Button3;
        protected Button Button4;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            chkPower(Session["Master_Power"].ToString(), "01,");
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            processBar(0, 1);
            SetupSystemDate();
            processBar(1, 1);
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            // Refreshes the column code and name stored on each content row from its column,
            // joined on columnid, before the per-column counts below are taken.
            ExecuteSql("update [XK_Content] left join [XK_Column] c on [XK_Content].columnid=c.id set [XK_Content].columncode=c.code,[XK_Content].ColumnName=c.Title");
            DataTable dt = GetDataTable("select id from [xk_column]");
            int n = dt.Rows.Count;
            int passNum, waitNum;
            for (int i = 0; i < n; i++)
            {
                // Only non-deleted rows are counted, split by ispass. For example, a column with 3
                // passed and 2 waiting rows gets countnum=3 and mangernum=2.
                passNum = Convert.ToInt32(GetValueByKey("count(id)", "XK_Content", "columnid=" + dt.Rows[i][0].ToString() + " and isdel=0 and ispass=1"));
                waitNum = Convert.ToInt32(GetValueByKey("count(id)", "XK_Content", "columnid=" + dt.Rows[i][0].ToString() + " and isdel=0 and ispass=0"));
                ExecuteSql("update xk_column set countnum=" + passNum.ToString() + ",mangernum=" + waitNum.ToString() + " where id=" + dt.Rows[i][0].ToString());
                // i starts at 0, so the last call reports n-1 of n.
                processBar(i, n);
            }
        }

        /// <summary>
        /// Builds two menu scripts side by side. JsString links to dynamic .aspx pages with
        /// relative paths and goes to menu1.js. HtmlJsString links to static .Htm list pages
        /// prefixed with siteUrl and goes to menu.js.
        /// </summary>
        protected void Button4_Click(object sender, EventArgs e)
        {
            processBar(0, 10);
            StreamWriter sw;
            StringBuilder JsString = new StringBuilder();
            StringBuilder HtmlJsString=new StringBuilder();
            string fileName = "";
            // A trailing slash is ensured so that later concatenations such as siteUrl +
            // "images/ye.gif" form a valid path under the site root.
            string siteUrl = SysInfo[11];
            if (siteUrl.Substring(siteUrl.Length - 1, 1) != "/")
            {
                siteUrl += "/";
            }
            JsString.Append("mmenubg='efefef';mmenucolor='#eeeeee';mfontcolor='#000000';mmenuoutcolor='#aaaaaa';mmenuincolor='#aaaaaa';mmenuoutbordercolor='#ffffff';mmenuinbordercolor='#444444';mmidoutcolor='#CCCCFE';mmidincolor='#CCCCFE';mmenuovercolor='#FFFFFF';mitemedge='0';msubedge='1';mmenuunitwidth=66;mmenuitemwidth=120;mmenuheight=20;mmenuwidth='100%';mmenuadjust=0;mmenuadjustV=0;mfonts='font-family:宋体; font-size: 9pt; color: #000000; ';mcursor='hand';");
            // The first menu, mpmenu1, is a fixed home entry with two items, so column menus are
            // numbered from mpmenu2 (i + 2).
            JsString.Append("mpmenu1=new mMenu('首页','Default.aspx','self','','','','');");
            JsString.Append("mpmenu1.addItem(new mMenuItem('<img src=images/ye.gif> 图片文章','Img_List.aspx','self',false,'图片文章',null,'','','',''));");
            JsString.Append("mpmenu1.addItem(new mMenuItem('<img src=images/ye.gif> 站内搜索','Search.aspx','self',false,'站内搜索',null,'','','',''));");
            HtmlJsString.Append("mpmenu1=new mMenu('首页','" + siteUrl + "Default.htm','self','','','','');");
            HtmlJsString.Append("mpmenu1.addItem(new mMenuItem('<img src=" + siteUrl + "images/ye.gif> 图片文章','" + siteUrl + "Img_List.aspx','self',false,'图片文章',null,'','','',''));");
            HtmlJsString.Append("mpmenu1.addItem(new mMenuItem('<img src=" + siteUrl + "images/ye.gif> 站内搜索','" + siteUrl + "Search.aspx','self',false,'站内搜索',null,'','','',''));");
            DataTable dtS,dtS1,dtS2;
            // iSub counts across all top menus, so every msubN variable in the script gets a
            // unique name.
            int iSub=1;
            //一级栏目
			dtS = GetDataTable("select id,title,code from [XK_Column] where len(code)=4 And IsTop=1 order by code");
			// Hierarchy is encoded in the code length: 4 characters for top level, 8 for second
			// and 12 for third, and each child's code starts with its parent's code. For example,
			// "0001" owns "00010003", which owns "000100030002". Only top-level columns with
			// IsTop=1 get a menu.
			for (int i = 0; i < dtS.Rows.Count; i++)
			{
                JsString.Append("mpmenu" + Convert.ToString(i + 2) + "=new mMenu('" + MakeHtml.ScriptText(dtS.Rows[i][1].ToString()) + "','ArticleList.aspx?id=" + dtS.Rows[i][0].ToString() + "','self','','','','');");
                HtmlJsString.Append("mpmenu" + Convert.ToString(i + 2) + "=new mMenu('" + MakeHtml.ScriptText(dtS.Rows[i][1].ToString()) + "','" + siteUrl + "ArticleList/Article_" + dtS.Rows[i][0].ToString() + "_AddDate_Desc_1.Htm','self','','','','');");
				dtS1 = GetDataTable("select id,title,code from [xk_Column] where len(code)=8 and left(code,4)='" + dtS.Rows[i][2].ToString() + "' order by code");
				//二级栏目
				for (int j = 0; j < dtS1.Rows.Count; j++)
				{
					// One query per second-level column decides whether it becomes a plain item or
					// a submenu.
					dtS2 = GetDataTable("select id,title from [xk_Column] where len(code)=12 and left(code,8)='" + dtS1.Rows[j][2].ToString() + "' order by code");
					//添加二级菜单内容
					if (dtS2.Rows.Count < 1)
					{
                        // A second-level column with no third-level children is added directly as
                        // a leaf item of its top menu.
                        JsString.Append("mpmenu" + Convert.ToString(i + 2) + ".addItem(new mMenuItem('<img src=images/ye.gif> " + MakeHtml.ScriptText(dtS1.Rows[j][1].ToString()) + "','ArticleList.aspx?id=" + dtS1.Rows[j][0].ToString() + "','self',false,'" + MakeHtml.ScriptText(dtS1.Rows[j][1].ToString()) + "',null,'','','',''));");
                        HtmlJsString.Append("mpmenu" + Convert.ToString(i + 2) + ".addItem(new mMenuItem('<img src=" + siteUrl + "images/ye.gif> " + MakeHtml.ScriptText(dtS1.Rows[j][1].ToString()) + "','" + siteUrl + "ArticleList/Article_" + dtS1.Rows[j][0].ToString() + "_AddDate_Desc_1.Htm','self',false,'" + MakeHtml.ScriptText(dtS1.Rows[j][1].ToString()) + "',null,'','','',''));");
					}
					else
					{
                        // A second-level column with children is first declared as a standalone
                        // msubN item. Its children are attached with addsubItem, and only then is
                        // it added to the top menu.
                        JsString.Append("msub" + iSub + "=new mMenuItem('<img src=images/ye.gif> " + MakeHtml.ScriptText(dtS1.Rows[j][1].ToString()) + "','ArticleList.aspx?id=" + dtS1.Rows[j][0].ToString() + "','self',false,'','1','','','','');");
                        HtmlJsString.Append("msub" + iSub + "=new mMenuItem('<img src=" + siteUrl + "images/ye.gif> " + MakeHtml.ScriptText(dtS1.Rows[j][1].ToString()) + "','" + siteUrl + "ArticleList/Article_" + dtS1.Rows[j][0].ToString() + "_AddDate_Desc_1.Htm','self',false,'','1','','','','');");
						//添加二级带三级菜单内容
						for (int k = 0; k < dtS2.Rows.Count; k++)
						{
                            JsString.Append("msub" + iSub + ".addsubItem(new mMenuItem('<img src=images/doc.gif> " + MakeHtml.ScriptText(dtS2.Rows[k][1].ToString()) + "','ArticleList.aspx?id=" + dtS2.Rows[k][0].ToString() + "','self',false,'" + MakeHtml.ScriptText(dtS2.Rows[k][1].ToString()) + "',null,'','','',''));");
                            HtmlJsString.Append("msub" + iSub + ".addsubItem(new mMenuItem('<img src=" + siteUrl + "images/doc.gif> " + MakeHtml.ScriptText(dtS2.Rows[k][1].ToString()) + "','" + siteUrl + "ArticleList/Article_" + dtS2.Rows[k][0].ToString() + "_AddDate_Desc_1.Htm','self',false,'" + MakeHtml.ScriptText(dtS2.Rows[k][1].ToString()) + "',null,'','','',''));");
						}
                        JsString.Append("mpmenu" + Convert.ToString(i + 2) + ".addItem(msub" + iSub + ");");
                        HtmlJsString.Append("mpmenu" + Convert.ToString(i + 2) + ".addItem(msub" + iSub + ");");
                        // Incremented only after msubN is attached, so the next submenu gets a
                        // fresh variable name.
                        iSub = iSub + 1;
					}
				}
            }
            // The render call is appended last so that it runs after every menu and item in the
            // script has been defined.
            JsString.Append("mwritetodocument();");
            HtmlJsString.Append("mwritetodocument();");
            processBar(1, 3);
            fileName = Request.PhysicalApplicationPath + "\\js\\menu1.js";
            // Passing false to StreamWriter overwrites any existing file rather than appending,
            // and the output is UTF-8.
            sw = new StreamWriter(fileName, false, System.Text.Encoding.GetEncoding("utf-8"));
            sw.Write(JsString.ToString());
            sw.Close();
            fileName = Request.PhysicalApplicationPath + "\\js\\menu.js";
            sw = new StreamWriter(fileName, false, System.Text.Encoding.GetEncoding("utf-8"));
            sw.Write(HtmlJsString.ToString());
            sw.Close();
            //友情连接

            JsString = new StringBuilder();
            // Builds two table rows of exactly 8 cells each: text links (Style=0) first, then
            // image links (Style=1), each taking the top 8 by OrderNum descending. Missing slots
            // get a placeholder cell. For example, 5 text links give 5 link cells and 3
            // placeholders.
            JsString.Append("document.write(\"<table style='width: 100%;'><tr>\");");
            dtS = GetDataTable("Select Top 8 LinkName,LinkURL,LinkInfo From [XK_FriendLink] Where ColumnId=0 And State=1 And Style=0 Order By OrderNum Desc");
            for (int i = 0; i < 8; i++)
            {
                if (i < dtS.Rows.Count)
                {
                    JsString.Append("document.write(\"<td style='text-align:center;'><a href='" + MakeHtml.ScriptText(dtS.Rows[i][1].ToString()) + "' target='_blank' title='" + MakeHtml.ScriptText(dtS.Rows[i][2].ToString()) + "'>" + MakeHtml.ScriptText(dtS.Rows[i][0].ToString()) + "</a></td>\");");
                }
                else
                {
                    JsString.Append("document.write(\"<td style='text-align:center;'><span style='color:#cccccc'>等待加入</span></td>\");");
                }
            }
            JsString.Append("document.write(\"</tr></table>\");");
            JsString.Append("document.write(\"<table style='width: 100%;'><tr>\");");
            dtS = GetDataTable("Select Top 8 LinkName,LinkURL,LinkInfo,LinkImgPath From [XK_FriendLink] Where ColumnId=0 And State=1 And Style=1 Order By OrderNum Desc");
            for (int i = 0; i < 8; i++)
            {
                if (i < dtS.Rows.Count)
                {
                    // Image cells are fixed at 88x31, and the tooltip joins name and info as
                    // "name:info".
                    JsString.Append("document.write(\"<td style='text-align:center;'><a href='" + MakeHtml.ScriptText(dtS.Rows[i][1].ToString()) + "' target='_blank' title='" + MakeHtml.ScriptText(dtS.Rows[i][0].ToString() + ":" + dtS.Rows[i][2].ToString()) + "'><img src='" + MakeHtml.ScriptText(dtS.Rows[i][3].ToString()) + "' border=0 width='88' height='31'></a></td>\");");
                }
                else
                {
                    JsString.Append("document.write(\"<td style='text-align:center;'><span style='color:#cccccc'>等待加入</span></td>\");");
                }
            }
            JsString.Append("document.write(\"</tr></table>\");");
            fileName = Request.PhysicalApplicationPath + "\\js\\friend.js";
            sw = new StreamWriter(fileName, false, System.Text.Encoding.GetEncoding("utf-8"));
            sw.Write(JsString.ToString());
            sw.Close();
            iSub = 0;
            // These start as the script literal '' so that, with no matching rows, pics, links and
            // texts are written as empty strings.
            string imgUrl="''";
            string imgtext="''";
            string imgLink = "''";
            fileName = Request.PhysicalApplicationPath + "\\js\\news-img.js";
            sw = new StreamWriter(fileName, false, System.Text.Encoding.GetEncoding("utf-8"));
            // Picks up to 6 of the newest content rows that have a jpg image, are passed, are
            // flagged as images and are not deleted.
            dtS = GetDataTable("select top 6 id,title,img from [xk_Content] where right(img,3)='jpg' and ispass=1 and isImg=1 and isdel=0 order by id desc");
            for (int i = 0; i < dtS.Rows.Count; i++)
            {
                iSub = i + 1;
                // Each row becomes numbered script variables such as imgUrl1, imgtext1 and
                // imgLink1. The title is shortened with CutTitle to 30 before escaping.
                sw.WriteLine("imgUrl" + iSub.ToString() + "='" + dtS.Rows[i][2].ToString() + "';");
                sw.WriteLine("imgtext" + iSub.ToString() + "='" + MakeHtml.ScriptText(CutTitle(dtS.Rows[i][1].ToString(),30)) + "';");
                // The script's escape() encodes the link so it can sit inside the &-separated
                // parameter string built below.
                sw.WriteLine("imgLink" + iSub.ToString() + "=escape('ArticleView.aspx?id=" + dtS.Rows[i][0].ToString() + "');");
                if (i == 0)
                {
                    imgUrl = "imgUrl" + iSub.ToString();
                    imgtext = "imgtext" + iSub.ToString();
                    imgLink = "imgLink" + iSub.ToString();
                }
                else
                {
                    // Joins the numbered variables into a script expression evaluated in the
                    // browser. For example, 3 rows give imgUrl1+"|"+imgUrl2+"|"+imgUrl3.
                    imgUrl = imgUrl + "+\"|\"+imgUrl" + iSub.ToString();
                    imgtext = imgtext + "+\"|\"+imgtext" + iSub.ToString();
                    imgLink = imgLink + "+\"|\"+imgLink" + iSub.ToString();
                }
            }
            sw.WriteLine("var focus_width=270;");
            sw.WriteLine("var focus_height=224;");
            sw.WriteLine("var text_height=18;");
            sw.WriteLine("var swf_height=242;");
            sw.WriteLine("var pics=" + imgUrl + ";");
            sw.WriteLine("var links=" + imgLink + ";");
            sw.WriteLine("var texts=" + imgtext + ";");
            // Writes both an object tag and an embed tag, each carrying the same pics, links and
            // texts values plus the dimensions declared above.
            sw.WriteLine("document.write('<object classid=\"clsid:d27cdb6e-ae6d-11cf-96b8-444553540000\" codebase=\"http://fpdownload.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,0,0\" width=\"'+ focus_width +'\" height=\"'+ swf_height +'\">');");
            sw.WriteLine("document.write('<param name=\"allowScriptAccess\" value=\"sameDomain\"><param name=\"movie\" value=\"images/news.swf\"><param name=\"quality\" value=\"high\"><param name=\"bgcolor\" value=\"#F0F0F0\">');");
            sw.WriteLine("document.write('<param name=\"menu\" value=\"false\"><param name=wmode value=\"opaque\">');");
            sw.WriteLine("document.write('<param name=\"FlashVars\" value=\"pics='+pics+'&links='+links+'&texts='+texts+'&borderwidth='+focus_width+'&borderheight='+focus_height+'&textheight='+text_height+'\">');");
            sw.WriteLine("document.write('<embed src=\"images/news.swf\" wmode=\"opaque\" FlashVars=\"pics='+pics+'&links='+links+'&texts='+texts+'&borderwidth='+focus_width+'&borderheight='+focus_height+'&textheight='+text_height+'\" menu=\"false\" bgcolor=\"#F0F0F0\" quality=\"high\" width=\"'+ focus_width +'\" height=\"'+ focus_height +'\" allowScriptAccess=\"sameDomain\" type=\"application/x-shockwave-flash\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" />');  document.write('</object>');");
            // This writer was opened before the query, so the file is replaced even when no rows
            // are found.
            sw.Close();
            processBar(1, 2);
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            // The update below has no WHERE clause, so every row of XK_System receives these
            // totals.
            int columnNum = Convert.ToInt32(GetValueByKey("count(id)", "XK_Column", "id>0"));
            int userNum = Convert.ToInt32(GetValueByKey("count(id)", "XK_User", "id>0"));
            int topicNum = Convert.ToInt32(GetValueByKey("count(id)", "XK_Content", "ispass=1 and isdel=0"));
            int mangerTopicNum = Convert.ToInt32(GetValueByKey("count(id)", "XK_Content", "ispass=0 and isdel=0"));
            int reviewNum = Convert.ToInt32(GetValueByKey("count(id)", "XK_Review", "ispass=1"));
            ExecuteSql("update [XK_System] set reguser=" + userNum + ",TopicNum=" + topicNum + ",ColumnNum=" + columnNum + ",MangerTopicNum=" + mangerTopicNum + ",ReviewNum=" + reviewNum + "");
            DataTable dt = GetDataTable("select id from [xk_usergroup]");
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                // Counts the users in each group one query at a time and stores the count on that
                // group's row. The iif returns 0 when the count is null.
                userNum = Convert.ToInt32(GetValueByKey("iif(count(id)=null,0,count(id))", "XK_User", "user_group=" + dt.Rows[i][0].ToString()));
                ExecuteSql("update xk_usergroup set usertotal=" + userNum.ToString() + " where id=" + dt.Rows[i][0].ToString());
                processBar(i, count);
            }
        }

    }
}
