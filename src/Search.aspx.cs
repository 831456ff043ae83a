/*
 * Searches approved, undeleted articles for a keyword in a chosen column, optionally within one
 * section, and shows 20 results per page with a page bar. A button click runs page 1 from the
 * form. Later pages come back through the t, c and keys values given to PageList, and Page_Load
 * reruns getSearch for them. The section list is filled once, on the first request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Privetra
{
public partial class Search : BasicPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ltHeader.Text = this.pageHeader();
        ltFooter.Text = this.pageFooter();
        Title = "站内搜索 - " + SysInfo[0];
        ltNav.Text = "<a href=\"Default.aspx\">" + SysInfo[0] + "</a> --> 站内搜索";
        int pageIndex = 1;
        if (this.q("page") != "")
        {
            // A failed parse sets 0, which the next line raises to 1.
            int.TryParse(this.q("page"), out pageIndex);
        }
        pageIndex = pageIndex < 1 ? 1 : pageIndex;
        // Page 1 results are only produced by Button1_Click; a request for page 1 shows no
        // results.
        if (pageIndex > 1)
        {
            this.getSearch(pageIndex, this.q("t"), this.q("c"), this.q("keys"));
        }
        if (!IsPostBack)
        {
            if (ddlContentColumn.Items.Count < 1)
            {
                // Value "0" means every section; getSearch adds no column filter for it.
                ListItem li = new ListItem("全部", "0");
                ddlContentColumn.Items.Add(li);
                DataTable dt = this.GetDataTable("select id,title,code from [xk_Column] order by code");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = dt.Rows[i][0].ToString();
                    li.Text = this.getColumnListName(dt.Rows[i][1].ToString(), dt.Rows[i][2].ToString());
                    ddlContentColumn.Items.Add(li);
                }
            }
        }
    }
    private void getSearch(int page, string t, string c, string keys)
    {
        int size = 20, max = 0, total = 1;
        page = page == 0 ? 1 : page;
        string fSql = " from [xk_Content] where isdel=0 and ispass=1", wSql = "";
        string oSql = " order by id desc";
        int columnId;
        if (c != "0" && int.TryParse(c, out columnId))
        {
            wSql += " and columnid=" + columnId;
        }
        // t is used as a column name only when it consists entirely of word characters. Otherwise
        // no keyword filter is added, and every approved article matches.
        if (t.Length > 0 && System.Text.RegularExpressions.Regex.IsMatch(t, "^\\w+$"))
        {
            wSql += " and " + t + " like '%" + keys.Replace("'", "''") + "%' ";
        }
        fSql += wSql;
        max = Convert.ToInt32(this.GetValueByKey("count(id)", "xk_Content", "isdel=0 and ispass=1" + wSql));
        // Ceiling of max/size: 45 rows give 3 pages. With 0 rows, total is 0 and page becomes 0,
        // so the skip branch below does not run.
        total = max % size == 0 ? max / size : (max / size) + 1;
        page = page > total ? total : page;
        if (page > 1)
        {
            // Skips earlier pages by excluding the first size*(page-1) ids in the same order; for
            // example, page 3 excludes the top 40 ids.
            fSql += " and id not in (select top " + (size * (page - 1)) + " id " + fSql + oSql + ")";
        }
        fSql += oSql;
        fSql = "select top " + size.ToString() + " id,title,viewNum,commentNum " + fSql;
        DataTable dt = this.GetDataTable(fSql);
        gvArticleList.DataSource = dt;
        gvArticleList.DataKeyNames = new string[] { "id" };
        gvArticleList.DataBind();
        string[] paras = { "t", "c", "keys" };
        string[] values = {t,c,keys };
        // The same t, c and keys values are handed to PageList alongside their names, so later
        // pages can rebuild the query.
        ltPageNav.Text = this.PageList(size, total, page, paras, values);
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (txtKeys.Text.Length > 0)
        {
            this.getSearch(1, keysType.SelectedValue, ddlContentColumn.SelectedValue, this.SafeRequest(txtKeys.Text));
        }
    }
}
}
