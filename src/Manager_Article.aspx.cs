/*
 * Builds the article admin page, which shows either a paged, filterable list of xk_Content rows or
 * an editor for one article. On first load, Page_Load uses the "action" value to choose the panel.
 * The list path runs getListBox, which reads the filters and calls getArticleList; batch actions,
 * single deletes and saves all end by calling getListBox again to redraw. The article id passes
 * from editBox to btnSaveContent_Click in hfContentId. Per-column rights are checked by joining
 * the column id and an action digit and passing that string with Session["Master_Colnum_Power"].
 * Counters in XK_System, XK_Column and XK_User are adjusted alongside inserts and deletes.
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
    public partial class Manager_Article : Privetra.Admin
    {        
        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            // The page-level check runs on every request, postbacks included, before any panel is
            // built.
            chkPower(Session["Master_Power"].ToString(), "12,");
            string action = q("action");
            // On a postback the panels are not rebuilt here, so the event handlers decide what is
            // shown.
            if (!IsPostBack)
            {                
                switch (action)
                {
                    case "add": editBox(0);
                        break;
                    default: getListBox();
                        break;
                }
            }
        }

        #region 批量执行操作
        /// <summary>
        /// 批量执行操作
        /// </summary>
        /// <param name="oper">操作名称</param>
        /// <param name="ids">要执行操作的ID列表</param>
        /// <param name="cid">执行移动操作时的目标列表</param>
        public void BatchArticle(string oper, string ids, int cid)
        {            
            // Ids arrive comma-joined. Each one is trimmed and parsed, and anything that is not an
            // integer becomes "0"; for example "5, x,7" becomes 5, 0 and 7. Only digit strings
            // reach the SQL built below.
            string[] iarr = ids.Split(',');
            for (int i = 0; i < iarr.Length; i++)
            {
                int num;
                iarr[i] = int.TryParse(iarr[i].Trim(), out num) ? num.ToString() : "0";
            }
            // Counts the ids skipped because the rights check failed; the total is reported once
            // after all loops.
            int nopower = 0;
            if (oper == "pass")
            {
                for (int i = 0; i < iarr.Length; i++)
                {
                    // Each article is checked against its own column. If the column id is 5, the
                    // string ",52," is passed to power, and the row is updated only when power
                    // returns true.
                    if (power(Session["Master_Colnum_Power"].ToString(), "," + GetValueByKey("columnId", "xk_Content", "id=" + iarr[i]) + "2,"))
                    {
                        ExecuteSql("update [xk_Content] set ispass=1 where id=" + iarr[i]);
                    }
                    else
                    {
                        nopower++;
                    }
                }
            }

            // The operation branches are separate ifs, so an unknown operation changes nothing and
            // just redraws the list.
            if (oper == "nopass")
            {
                for (int i = 0; i < iarr.Length; i++)
                {
                    if (power(Session["Master_Colnum_Power"].ToString(), "," + GetValueByKey("columnId", "xk_Content", "id=" + iarr[i]) + "2,"))
                    {
                        ExecuteSql("update [xk_Content] set ispass=0 where id=" + iarr[i]);
                    }
                    else
                    {
                        nopower++;
                    }
                }
            }

            if (oper == "move")
            {
                // The target column's code and title are read once, before the loop, and copied
                // into every moved row. Rights are checked against each article's current column,
                // not the target column.
                string code = GetValueByKey("code", "xk_Column", "id=" + cid.ToString());
                string title = GetValueByKey("title", "xk_Column", "id=" + cid.ToString());
                for (int i = 0; i < iarr.Length; i++)
                {
                    if (power(Session["Master_Colnum_Power"].ToString(), "," + GetValueByKey("columnId", "xk_Content", "id=" + iarr[i]) + "2,"))
                    {
                        ExecuteSql("update [xk_Content] set columnName='" + SafeRequest(title) + "',columnCode='" + code + "',columnId=" + cid.ToString() + " where id=" + iarr[i]);
                    }
                    else
                    {
                        nopower++;
                    }
                }
            }

            // This operation and "rpass" only flip isdel, so rows stay in the table and can be
            // listed again with e=3.
            if (oper == "sdel")
            {
                for (int i = 0; i < iarr.Length; i++)
                {
                    if (power(Session["Master_Colnum_Power"].ToString(), "," + GetValueByKey("columnId", "xk_Content", "id=" + iarr[i]) + "2,"))
                    {
                        ExecuteSql("update [xk_Content] set isdel=1 where id=" + iarr[i]);
                    }
                    else
                    {
                        nopower++;
                    }
                }
            }

            if (oper == "rpass")
            {
                for (int i = 0; i < iarr.Length; i++)
                {
                    if (power(Session["Master_Colnum_Power"].ToString(), "," + GetValueByKey("columnId", "xk_Content", "id=" + iarr[i]) + "2,"))
                    {
                        ExecuteSql("update [xk_Content] set isdel=0 where id=" + iarr[i]);                        
                    }
                    else
                    {
                        nopower++;
                    }
                }
            }

            if (oper == "del")
            {
                for (int i = 0; i < iarr.Length; i++)
                {
                    // A hard delete uses the digit 4 instead of 2. It also removes the article's
                    // xk_Review rows, but it does not change the XK_System or XK_Column counters.
                    if (power(Session["Master_Colnum_Power"].ToString(), "," + GetValueByKey("columnId", "xk_Content", "id=" + iarr[i]) + "4,"))
                    {
                        ExecuteSql("delete from [xk_Content] where id=" + iarr[i]);
                        ExecuteSql("delete from [xk_Review] where ArticleId=" + iarr[i]);
                    }
                    else
                    {
                        nopower++;
                    }
                }
            }           

            if (nopower > 0)
            {
                // The message reports how many articles were skipped; the allowed ones have
                // already been changed.
                ErrMsg = "由于权限不足,有 <b>" + nopower.ToString() + " 篇文章未能执行操作!";
                ShowErr(0);
            }
            // Redraws the list with the filters still in the current request.
            getListBox();
            
        }
        #endregion

        #region 获取文章列表
        /// <summary>
        /// 列表打开
        /// </summary>
        private void getListBox()
        {
            plEdit.Visible = false;
            plList.Visible = true;

            // Putting "0" in front lets an empty value convert to 0; for example "12" becomes
            // "012", which is 12.
            int cid = Convert.ToInt32("0" + q("cid"));
            string keyType = q("k");
            string keyWord = q("w");
            // With no "e" value the filter defaults to 2, and 3 selects deleted rows.
            int isEdit = q("e") == "" ? 2 : Convert.ToInt32("0" + q("e"));
            int page = Convert.ToInt32("0" + q("page"));

            string sDate = q("d");

            getArticleList(cid, keyType, keyWord, sDate, isEdit, page);

        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void getArticleList(int cid, string keyType, string keyWord, string sDate, int isEdit, int page)
        {
            int pageSize = 15;
            int totalNum = 0;
            int totalPage = 1;
            // Page 0, which is what an absent "page" value gives, is treated as page 1.
            page = page == 0 ? 1 : page;
            // "id>0" is a base condition that is always true, so every later filter can begin with
            // " and".
            string sql = " from [xk_Content] where id>0";
            string strWhere = "";

            //时间
            switch (sDate)
            {
                // Without a date filter, e=3 lists rows with isdel=1. Any other e lists rows that
                // are not deleted and whose ispass differs from e; with the default 2, rows with
                // ispass 0 and 1 both pass.
                case "":
                    if (isEdit == 3) { strWhere = " and isdel=1"; } else {
                        strWhere = " and isdel=0 and ispass<>" + isEdit.ToString();
                    }
                    break;

                // The date filters ignore e. They keep undeleted rows whose adddate falls in
                // today's day (interval 'd'), week ('ww') or month ('m'), because the datediff
                // result is 0.
                case "1d": strWhere = " and datediff('d',adddate,'" + DateTime.Now.ToShortDateString() + "')=0 and isdel=0";
                    break;

                case "1w": strWhere = " and datediff('ww',adddate,'" + DateTime.Now.ToShortDateString() + "')=0 and isdel=0";
                    break;

                case "1m": strWhere = " and datediff('m',adddate,'" + DateTime.Now.ToShortDateString() + "')=0 and isdel=0";
                    break;
            }

            string qOrder = " order by id desc";

            if (cid > 0)
            {
                strWhere = strWhere + " and columnid=" + cid.ToString();
            }

            // The search column name is put into the SQL only when it looks like an identifier.
            // Single quotes in the keyword are doubled.
            if (keyType.Length > 0 && System.Text.RegularExpressions.Regex.IsMatch(keyType, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                strWhere = strWhere + " and " + keyType + " like '%" + keyWord.Replace("'", "''") + "%' ";
            }



            // strWhere is kept apart from sql because the count query below reuses it without the
            // FROM clause.
            sql = sql + strWhere;

            //获取总记录数
            totalNum = Convert.ToInt32(GetValueByKey("count(id)", "xk_Content", "id>0" + strWhere));
            //计算总页数
            totalPage = totalNum % pageSize == 0 ? totalNum / pageSize : totalNum / pageSize + 1;

            // Clamps the page to the last page. With no rows, totalPage is 0, so page becomes 0
            // and the skip clause below is left out.
            page = page > totalPage ? totalPage : page;
                        
            if (page > 1)
            {
                // Pages without OFFSET by excluding the first ids in the same descending order;
                // for page 3 that is the top 30 ids, and the top 15 of the rest are taken.
                sql = sql + " and id not in (select top " + pageSize * (page - 1) + " id " + sql + qOrder + ")";
            }

            sql = sql + qOrder;

            // iif turns ispass and isTop into display marks for the grid.
            sql = "select top " + pageSize.ToString() + " id,title,columnName,viewNum,commentNum,iif(ispass=1,'√','×') as isEdit,iif(isTop=1,'[推荐]','') as isTop " + sql;
            //获得从数据库返回的数据集
            DataTable dt = GetDataTable(sql);

            gvArticleList.DataSource = dt;
            // Keying the grid on id lets gvArticleList_RowDeleting read the row's article id.
            gvArticleList.DataKeyNames = new string[] { "id" };
            gvArticleList.DataBind();

            //分页
            string[] keys = new string[] { "k", "w", "e", "d", "cid" };
            // The pager repeats the current filters so that page links keep them.
            string[] vals = new string[] { keyType, keyWord, isEdit.ToString(), sDate, cid.ToString() };
            ltContentPager.Text = PageList(pageSize, totalPage, page, keys, vals);

            // The column lists are filled only once, because after that they keep their items
            // across postbacks.
            if (ddlKeyColumn.Items.Count < 1)
            {
                dt = GetDataTable("select id,title,code from [xk_Column] order by code");
                // 遍历数据集
                ListItem item = new ListItem("全部", "0");
                // Only ddlKeyColumn gets the "全部" entry with value 0, which getArticleList treats
                // as no column filter.
                ddlKeyColumn.Items.Add(item);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    item = new ListItem();
                    item.Value = dt.Rows[i][0].ToString();
                    item.Text = getColumnListName(dt.Rows[i][1].ToString(), dt.Rows[i][2].ToString());
                    // The same ListItem is added to both lists. ddlColumn is the move target read
                    // by btnExecute_Click.
                    ddlColumn.Items.Add(item);
                    ddlKeyColumn.Items.Add(item);
                }

            }

        }
        #endregion

        #region 文章编辑
        /// <summary>
        /// 编辑文章
        /// </summary>
        /// <param name="id"></param>
        private void editBox(int id)
        {
            plEdit.Visible = true;
            plList.Visible = false;

            // An id from the request replaces the parameter when it is numeric; with no id, "0"
            // keeps a new article.
            string aid = "0" + q("id");

            if (IsNumeric(aid))
            {
                id = Convert.ToInt32(aid);
            }

            // btnSaveContent_Click reads this later: 0 inserts a new row and any other value
            // updates that row.
            hfContentId.Value = id.ToString();

            if (ddlContentColumn.Items.Count < 1)
            {
                DataTable dt = GetDataTable("select id,title,code from [xk_Column] order by code");
                for (int i = 0; i < dt.Rows.Count; i++)//遍历数据集
                {
                    
                    ListItem item = new ListItem();
                    item.Value = dt.Rows[i][0].ToString();
                    item.Text = getColumnListName(dt.Rows[i][1].ToString(), dt.Rows[i][2].ToString());
                    ddlContentColumn.Items.Add(item);                    
                }
            }

            if (ddlTemplate.Items.Count < 1)
            {

                // The first template entry, "空白", has value 0. No template row has id 0, so
                // choosing it leaves the editor unchanged.
                ListItem item = new ListItem("空白", "0");
                ddlTemplate.Items.Add(item);

                DataTable dt = GetDataTable("select id,title from [XK_ArticleTemplate]");
                for (int i = 0; i < dt.Rows.Count; i++)//遍历数据集
                {
                    
                    item = new ListItem();
                    item.Value = dt.Rows[i][0].ToString();
                    item.Text = dt.Rows[i][1].ToString();
                    ddlTemplate.Items.Add(item);
                }
            }

            if (ddlSource.Items.Count < 1)
            {
                // The first source entry takes its text from SysInfo[0] and its value from
                // SysInfo[11].
                ListItem item = new ListItem(SysInfo[0], SysInfo[11]);
                ddlSource.Items.Add(item);
                try
                {           
                    DataTable dt = GetDataTable("Select Top 1 Source From [XK_System]");
                    if (dt.Rows.Count > 0)
                    {
                        string temp = dt.Rows[0][0].ToString();
                        string[] sArray, sourceArray;
                        // Source is parsed as "text=value" pairs separated by ';'. An entry
                        // without '=' throws, and the empty catch keeps the items added up to that
                        // point.
                        sArray = temp.Split(';');
                        foreach (string i in sArray)
                        {
                            sourceArray = i.Split('=');
                            item = new ListItem();
                            item.Text = sourceArray[0];
                            item.Value = sourceArray[1];
                            ddlSource.Items.Add(item);
                        }
                    }                    
                }
                catch (Exception) { }
            }

            //下拉图片选择
            Response.Write("<script>function changeImg(){ var imgDrop = $('upimgSelect').options[$('upimgSelect').selectedIndex].value; $('" + txtImg.ClientID + "').value=imgDrop; }</script>");

            if (id > 0)
            {
                // Fields below are read by position in this select list. SourceUrl at index 11 is
                // selected but not read.
                DataTable dt = GetDataTable("select Title,Author,Content,KeyWord,ColumnId,tcolor,img,istop,OutUrl,IsPass,Source,SourceUrl,Summary from [xk_Content] where id=" + id.ToString());
                if (dt.Rows.Count > 0)
                {
                    txtContentTitle.Text = dt.Rows[0][0].ToString();

                    txtContentAuthor.Text = dt.Rows[0][1].ToString();

                    FCKeditor1.Value = dt.Rows[0][2].ToString();

                    txtContentKeys.Text = dt.Rows[0][3].ToString();

                    ddlContentColumn.Items.FindByValue(dt.Rows[0][4].ToString()).Selected = true;

                    ddlContentColor.Items.FindByValue(dt.Rows[0][5].ToString()).Selected = true;

                    txtImg.Text = dt.Rows[0][6].ToString();

                    rbtnContentTop.Items.FindByValue(dt.Rows[0][7].ToString()).Selected = true;

                    txtContentUrl.Text = dt.Rows[0][8].ToString();

                    // Only "1" ticks the pass box; any other ispass value leaves it unticked.
                    if (dt.Rows[0][9].ToString() == "1") { chkIsEdit.Checked = true; } else { chkIsEdit.Checked = false; }

                    // The saved source is selected only if it is still one of the listed values.
                    if (ddlSource.Items.FindByValue(dt.Rows[0][10].ToString()) != null) {
                        ddlSource.Items.FindByValue(dt.Rows[0][10].ToString()).Selected = true;   
                    }

                    txtSummary.Text = dt.Rows[0][12].ToString();
                }


            }
        }
        #endregion

        #region 保存文章
        protected void btnSaveContent_Click(object sender, EventArgs e)
        {
            int id = Convert.ToInt32(hfContentId.Value);
            int vid = id;
            string Content = SafeRequest(FCKeditor1.Value);
            string Title = txtContentTitle.Text.Replace("'", "''");

            // A blank title stops the response before anything is saved.
            if (Title == "" || Title.Length == 0) Response.End();
            string Author = SafeRequest(txtContentAuthor.Text);
            // An empty author is stored as "本站编辑".
            Author = (Author.Length == 0) ? "本站编辑" : Author;
            string img = SafeRequest(txtImg.Text);
            string Top = (rbtnContentTop.SelectedItem == null) ? "0" : Convert.ToInt32(rbtnContentTop.SelectedValue).ToString();
            // The image and external-link flags are derived from whether their text is empty, so
            // clearing the field also clears the flag.
            string isImg = (img.Length == 0) ? "0" : "1";
            string outUrl = SafeRequest(txtContentUrl.Text);
            string isOut = (outUrl.Length == 0) ? "0" : "1";
            string sName = SafeRequest(ddlSource.SelectedItem.Text);
            string sUrl = SafeRequest(ddlSource.SelectedItem.Value);
            string isEdit = (chkIsEdit.Checked == true) ? "1" : "0";
            // Colour and column values are parsed as integers before they go into the SQL.
            string tcolor = Convert.ToInt32(ddlContentColor.SelectedValue).ToString();
            string columnid = Convert.ToInt32(ddlContentColumn.SelectedValue).ToString();
            string columnName = "";
            string columnCode = "";
            //得到栏目是在于静态栏目
            string isDis = "0";
            DataTable dt = GetDataTable("select title,code,type from [xk_Column] where id=" + columnid);
            if (dt.Rows.Count > 0)
            {
                columnName = dt.Rows[0][0].ToString();
                columnCode = dt.Rows[0][1].ToString();
                // The column's type is stored with the article as isdis.
                isDis = dt.Rows[0][2].ToString();//0为静态栏目
            }
            else
            {
                ErrMsg = "栏目信息有误,请检查!";
            }

            string keyword = SafeRequest(txtContentKeys.Text);

            string summary = SafeRequest(txtSummary.Text);

            if (id <= 0)
            {
                // Adding needs the digit 1 on the target column. The insert also raises the site
                // topic count and the column's countnum.
                chkPower(Session["Master_Colnum_Power"].ToString(), "," + columnid + "1,");
                ExecuteSql("insert into [Xk_Content] (title,author,content,keyword,columnid,columnName,columnCode,tcolor,isimg,img,istop,isdis,outurl,isout,ispass,source,sourceurl,summary,[Byte]) values ('" + Title + "','" + Author + "','" + Content + "','" + keyword + "'," + columnid + ",'" + columnName + "','" + columnCode + "'," + tcolor + "," + isImg + ",'" + img + "'," + Top + "," + isDis + ",'" + outUrl + "'," + isOut + "," + isEdit + ",'" + sName + "','" + sUrl + "','" + summary + "'," + Content.Length.ToString() + ")");
                ExecuteSql ("UPDATE XK_System SET TopicNum=TopicNum+1");
                ExecuteSql("update XK_Column set countnum=countnum+1 where id=" + columnid);
                // The new id is found by title and content length, taking the highest matching id;
                // it is only used for the HTML link below.
                vid = Convert.ToInt32(GetValueByKey("id", "Xk_Content", "title='" + Title + "' and [byte]=" + Content.Length.ToString() + " order by id desc"));
                
            }
            else
            {
                // Editing needs the digit 3 on the newly chosen column.
                chkPower(Session["Master_Colnum_Power"].ToString(), "," + columnid + "3,");

                // The old column is read before the update so the counts can be moved if the
                // column changed.
                string sColumnid = GetValueByKey("columnid", "xk_content", "id=" + id);

                ExecuteSql("update [Xk_Content] set title='" + Title + "',author='" + Author + "',content='" + Content + "',keyword='" + keyword + "',columnid=" + columnid + ",columnName='" + columnName + "',columnCode='" + columnCode + "',tcolor=" + tcolor + ",isimg=" + isImg + ",img='" + img + "',istop=" + Top + ",isdis=" + isDis + ",outurl='" + outUrl + "',isout=" + isOut + ",ispass=" + isEdit + ",source='" + sName + "',sourceurl='" + sUrl + "',summary='" + summary + "',[Byte]=" + Content.Length.ToString() + " where id=" + id);
                //如果修改了栏目，则把新栏目数量+1
                if (sColumnid != columnid)
                {
                    // Moving an article adds 1 to the new column's count and takes 1 from the old
                    // one, so the total stays the same.
                    ExecuteSql("update XK_Column set countnum=countnum+1 where id=" + columnid);
                    ExecuteSql("update XK_Column set countnum=countnum-1 where id=" + sColumnid);
                }
            }


            // When SysInfo[18] is "1" the list is shown again. Otherwise both panels are hidden
            // and a link to MakeView.aspx is written for the saved id.
            if (SysInfo[18] == "1")
            {
                getListBox();
                
            }
            else
            {
                plEdit.Visible = false;
                plList.Visible = false;
                Response.Write("<table width='550' border='0' cellpadding='0' cellspacing='0' align='center' class='TableBorder'>");
                Response.Write("<tr valign='middle' align='center' height='40' bgcolor='#efefef'><td>"+"您已开启HTML版式，如需要立即生成HTML页面，请<a href='MakeView.aspx?action=one&id=" + vid + "'>点击这里</a><br>选择要使用的模板,然后点击按id生即可。");
                Response.Write("</td></tr></table>");
            }
        }
        #endregion

        #region GRID循环

        /// <summary>
        /// 绑定GRID项
        /// </summary>
        protected void gvArticleList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            gvRowAddFun(ref e, 6, 1);

        }

        #endregion

        #region 数据操作
        #region 删除文章
        /// <summary>
        /// 删除文章
        /// </summary>
        protected void gvArticleList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            string cid = "0";
            string uid = "0";
            // The grid's DataKeys give the article id; its column and author are read before
            // anything is deleted.
            DataTable dt = GetDataTable("Select ColumnId,authorId From [XK_Content] Where Id=" + gvArticleList.DataKeys[e.RowIndex].Value);
            if (dt.Rows.Count > 0)
            {
                cid = dt.Rows[0][0].ToString();
                uid = dt.Rows[0][1].ToString();
            }
            // Deleting one article needs the digit 4 on its column; with no row found, cid stays
            // "0".
            chkPower(Session["Master_Colnum_Power"].ToString(), "," + cid + "4,");
            //用户文章总数-1
            ExecuteSql("UpDate [XK_User] Set PostTotal=PostTotal-1 Where [Id]=" + uid);            
            //文章总数-1,评论数减去该文章评论数
            string review = GetValueByKey("Count(Id)", "XK_Review", "ArticleId=" + gvArticleList.DataKeys[e.RowIndex].Value);
            ExecuteSql("delete from [xk_Review] where ArticleId=" + gvArticleList.DataKeys[e.RowIndex].Value);
            ExecuteSql("UPDATE [XK_System] SET TopicNum=TopicNum-1,ReviewNum=ReviewNum-" + review);
            ExecuteSql("delete from [xk_Content] where id=" + gvArticleList.DataKeys[e.RowIndex].Value);
            // Takes this article off its column's count; the batch "del" path does not do this.
            ExecuteSql("update XK_Column set countnum=countnum-1 where id=" + cid);
            getListBox();
        }
        #endregion

        #region 批量执行操作

        protected void btnExecute_Click(object sender, EventArgs e)
        {
            // Checked boxes that share the name chkContentId post as one comma-joined value; when
            // none is checked it is null and nothing happens.
            if (Request.Form["chkContentId"] == null) return;
            BatchArticle(ddlOper.SelectedValue, Request.Form["chkContentId"], Convert.ToInt32(ddlColumn.SelectedValue));
        }
        #endregion

        #region 搜索
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            // A search resets to the undeleted list (e=2), with no date filter, starting at page
            // 1.
            getArticleList(Convert.ToInt32(ddlKeyColumn.SelectedValue), ddlKeyType.SelectedValue,txtKeyWord.Text,"",2,1); 
        }
        #endregion

        protected void ddlTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a template replaces the editor's whole content with the template's text.
            DataTable dt = GetDataTable("select content from [XK_ArticleTemplate] where id=" + Convert.ToInt32(ddlTemplate.SelectedValue).ToString());
            if (dt.Rows.Count > 0)
            {
                FCKeditor1.Value = dt.Rows[0][0].ToString();
            }
        }

        #endregion

    }
}
