/*
 * Lets a signed-in user post an article. Page_Load reads the session's string array into the uId,
 * uName and isManager fields and turns away users whose group may not post. On first load it also
 * fills the column drop-down from xk_Column. btnSave_Click looks up the chosen column's title,
 * code and type, inserts the article into Xk_Content with those values and the session fields,
 * then raises the site-wide topic count and the column's count. Page_Load runs before the click
 * handler on each postback, so the fields are set when the insert uses them.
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
    public partial class Appear : BasicPage
    {
        string uId = "0";
        string uName = "";
        /// <summary>
        /// Written to the ispass column; Page_Load sets it to "0" when session slot 13 is "1" and
        /// to "1" otherwise.
        /// </summary>
        string isManager = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            Page.Title = "发表文章 - " + SysInfo[0];
            if (Session["UserId"] != null)
            {
                string[] SessionValue = (string[])Session["UserId"];
                uId = SessionValue[0];
                isManager = (SessionValue[13] == "1") ? "0" : "1";
                uName = SessionValue[1];
                // Slot 12 must be "1" for the user's group to post; Response.End stops the page so
                // nothing below it runs.
                if (SessionValue[12] != "1")
                {
                    Response.Write("<script>alert('你所在用户组不允许发表文章!');</script>"); Response.End();
                }
                if (!IsPostBack)
                {
                    plAdd.Visible = true;
                    lblSucess.Visible = false;
                    if (ddlContentColumn.Items.Count < 1)
                    {
                        DataTable columnTable = GetDataTable("select id,title,code from [xk_Column] order by code");
                        ListItem item;
                        for (int i = 0; i < columnTable.Rows.Count; i++)
                        {
                            item = new ListItem();
                            item.Value = columnTable.Rows[i][0].ToString();
                            // The display text comes from getColumnListName with the title and
                            // code, while the value is the column id that btnSave_Click later
                            // parses.
                            item.Text = getColumnListName(columnTable.Rows[i][1].ToString(), columnTable.Rows[i][2].ToString());
                            ddlContentColumn.Items.Add(item);
                        }
                    }
                }
            }
            else
            {
                Response.Write("<script>alert('请先登陆!');window.close()</script>"); Response.End();
            }
        }
        protected void btnSave_Click(object sender, EventArgs e)
        {
            string contentValue = FCKeditor1.Value.Trim().Replace("'", "''");
            string titleValue = SafeRequest(txtName.Text);
            string keyValue = SafeRequest(txtKeys.Text);
            if (contentValue.Length < 1) { Response.End(); }
            String selectColumn = ddlContentColumn.SelectedValue;
            int columnId;
            // A non-numeric selection ends the response before the id is joined into the queries
            // below.
            if (!int.TryParse(selectColumn, out columnId)) { Response.End(); }
            String selectColumnName = "", selectColumncode = "";
            // The "0" default is never written, because a missing column row ends the response;
            // otherwise it takes the column's type and is stored as isdis.
            string type = "0";
            DataTable columnTable = GetDataTable("select title,code,type from [xk_Column] where id=" + selectColumn);
            if (columnTable.Rows.Count > 0)
            {
                selectColumnName = columnTable.Rows[0][0].ToString();
                selectColumncode = columnTable.Rows[0][1].ToString();
                type = columnTable.Rows[0][2].ToString();
            }
            else
            {
                Response.End();
            }
            //保存到数据库
            ExecuteSql("insert into [Xk_Content] (title,author,AuthorId,content,keyword,columnid,columnName,columnCode,tcolor,isimg,img,istop,isdis,outurl,isout,ispass,source,sourceurl,summary,[Byte]) values ('" + titleValue + "','" + uName.Replace("'", "''") + "'," + uId + ",'" + contentValue + "','" + keyValue + "'," + selectColumn + ",'" + selectColumnName.Replace("'", "''") + "','" + selectColumncode.Replace("'", "''") + "',0,0,'',0," + type + ",'',0," + isManager + ",'','','',"+ contentValue.Length +")");
            //XkSystem 表中文章数+1            
            ExecuteSql("UPDATE XK_System SET TopicNum=TopicNum+1");
            //加1
            ExecuteSql("update XK_Column set countnum=countnum+1 where id=" + selectColumn);
            // Hides the form and shows the success label once all three statements have run.
            plAdd.Visible = false;
            lblSucess.Visible = true;
        }
    }
}
