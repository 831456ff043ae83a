/*
 * An admin page for moderating comments in xk_Review, open to holders of power 13. getList reads
 * the filter options from the query string, and ReviewList builds a paged query from them. Grid
 * handlers edit or delete a single comment, while btnExecute applies pass, nopass or delete to the
 * ids checked and posted as chkContentId. Every delete also lowers commentNum on the linked
 * xk_Content row, and every action ends by reloading the list.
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
    public class Manager_Review : Privetra.Admin
    {
        protected HtmlHead Head1;
        protected GridView gvReviewList;
        protected DropDownList ddlOper;
        protected Button btnExecute;
        protected Literal ltReviewPager;
        protected Panel plList;
        protected TextBox txtReviewContent;
        protected RequiredFieldValidator RequiredFieldValidator10;
        protected Button btnSaveReview;
        protected HiddenField hfReviewId;
        protected Panel plEdit;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            chkPower(Session["Master_Power"].ToString(), "13,");
            if (!IsPostBack)
            {
                getList();
            }
        }

        private void getList()
        {
            plEdit.Visible = false;
            plList.Visible = true;
            string sDate = q("d");
            // An absent "e" gives 2. Prefixing "0" turns an empty value into 0 instead of failing,
            // but non-numeric text still throws when converted.
            int isEdit = q("e") == "" ? 2 : Convert.ToInt32("0" + q("e"));
            int page = Convert.ToInt32("0" + q("page"));
            string sAction = q("action");
            int aId = Convert.ToInt32("0" + q("aid"));
            ReviewList(sAction, aId, sDate, isEdit, page);
        }

        /// <summary>
        /// Pages by skipping earlier rows: page n excludes the ids of the first 15·(n−1) rows in
        /// the same descending order, then takes the next 15.
        /// </summary>
        private void ReviewList(string Action, int aId, string sdate, int isEdit, int page)
        {
            int pageSize = 15;
            int recordCount = 0;
            int pageCount = 1;
            page = page == 0 ? 1 : page;
            string sql = " from [xk_Review] where id>0";
            // Rows whose ispass equals isEdit are excluded, so e=1 leaves rows not marked passed,
            // e=0 leaves passed ones, and the default 2 leaves rows marked 0 or 1 alike.
            string sWhere = " and ispass<>" + isEdit.ToString();
            string sOrder = " order by id desc";
            // An article filter replaces the date filter; both are never applied together.
            if (aId > 0)
            {
                sWhere += " and ArticleId=" + aId.ToString();
            }
            else
            {
                switch (sdate)
                {
                    case "1d":
                        // A datediff of zero keeps comments from the same day as today; 'ww' and
                        // 'm' below do the same for the current week and month.
                        sWhere += " and datediff('d',adddate,'" + DateTime.Now.ToShortDateString() + "')=0";
                        break;
                    case "1w":
                        sWhere += " and datediff('ww',adddate,'" + DateTime.Now.ToShortDateString() + "')=0";
                        break;
                    case "1m":
                        sWhere += " and datediff('m',adddate,'" + DateTime.Now.ToShortDateString() + "')=0";
                        break;
                    default:
                        break;
                }
            }
            sql += sWhere;
            recordCount = Convert.ToInt32(GetValueByKey("count(id)", "xk_Review", "id>0" + sWhere));
            // This is a rounded-up division: for example, 31 records at 15 per page give 2 full
            // pages plus 1, so 3 pages.
            pageCount = recordCount % pageSize == 0 ? recordCount / pageSize : recordCount / pageSize + 1;
            // A page beyond the last one is clamped; with no records pageCount is 0, and page 0
            // then falls through to an unskipped first page.
            page = page > pageCount ? pageCount : page;
            if (page > 1)
            {
                // The subquery reuses the same from and where text, so the skipped ids match the
                // filter; for example, page 3 skips the top 30 ids.
                sql += " and id not in (select top " + (pageSize * (page - 1)) + " id " + sql + sOrder + ")";
            }
            sql += sOrder;
            // The isEdit column shows a passed mark or a failed mark computed from ispass in SQL.
            sql = "select top " + pageSize.ToString() + " id,content,UserName,addDate,iif(ispass=1,'√','×') as isEdit,ArticleId " + sql;
            DataTable dt = GetDataTable(sql);
            gvReviewList.DataSource = dt;
            gvReviewList.DataKeyNames = new string[] { "id" };
            gvReviewList.DataBind();
            // These keys and values are passed to PageList so the pager links keep the current
            // filters.
            string[] sKeys = new string[] { "action", "aid", "e", "p", "d" };
            string[] sValues = new string[] { Action, aId.ToString(), isEdit.ToString(), page.ToString(), sdate };
            ltReviewPager.Text = PageList(pageSize, pageCount, page, sKeys, sValues);
        }

        protected void gvReviewList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            gvRowAddFun(ref e, 6, 3);
        }

        protected void gvReviewList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The article id is read before the delete, because the review row holding it is gone
            // afterwards.
            string postId = GetValueByKey("ArticleId", "xk_Review", "id=" + gvReviewList.DataKeys[e.RowIndex].Value);
            ExecuteSql("delete from [xk_Review] where id=" + gvReviewList.DataKeys[e.RowIndex].Value);
            if (postId != "")
            {
                ExecuteSql("update [xk_Content] set commentNum=commentNum-1 where id=" + postId);
            }
            getList();
        }

        protected void gvReviewList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            plEdit.Visible = true;
            plList.Visible = false;
            txtReviewContent.Text = GetValueByKey("content", "xk_Review", "id=" + gvReviewList.DataKeys[e.NewEditIndex].Value);
            hfReviewId.Value = gvReviewList.DataKeys[e.NewEditIndex].Value.ToString();
        }

        protected void btnSaveReview_Click(object sender, EventArgs e)
        {
            // Only a numeric hidden id is saved; the list is reloaded either way.
            if (IsNumeric(hfReviewId.Value))
            {
                ExecuteSql("update [xk_Review] set content='" + SafeRequest(txtReviewContent.Text) + "' where id=" + hfReviewId.Value);
            }
            getList();
        }

        protected void btnExecute_Click(object sender, EventArgs e)
        {
            // When no box is checked the browser posts no chkContentId field at all, so there is
            // nothing to do.
            if (Request.Form["chkContentId"] == null) { return; }
            BatchReview(ddlOper.SelectedValue, Request.Form["chkContentId"]);
        }

        private void BatchReview(string oper, string ids)
        {
            // Checked values arrive comma-separated; entries that are not numeric are skipped, and
            // an unknown operation changes nothing before the list reloads.
            string[] idArr = ids.Split(',');
            if (oper == "pass")
            {
                for (int i = 0; i < idArr.Length; i++)
                {
                    if (!IsNumeric(idArr[i].Trim())) { continue; }
                    ExecuteSql("update [xk_Review] set ispass=1 where id=" + idArr[i].Trim());
                }
            }
            else if (oper == "nopass")
            {
                for (int i = 0; i < idArr.Length; i++)
                {
                    if (!IsNumeric(idArr[i].Trim())) { continue; }
                    ExecuteSql("update [xk_Review] set ispass=0 where id=" + idArr[i].Trim());
                }
            }
            else if (oper == "del")
            {
                for (int i = 0; i < idArr.Length; i++)
                {
                    if (!IsNumeric(idArr[i].Trim())) { continue; }
                    string postId = GetValueByKey("ArticleId", "xk_Review", "id=" + idArr[i].Trim());
                    ExecuteSql("delete from [xk_Review] where id=" + idArr[i].Trim());
                    if (postId != "")
                    {
                        ExecuteSql("update [xk_Content] set commentNum=commentNum-1 where id=" + postId);
                    }
                }
            }
            getList();
        }
    }
}
