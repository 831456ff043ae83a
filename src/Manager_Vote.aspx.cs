/*
 * Admin page for polls, with a list panel and an edit panel. A poll keeps its options in VoteItem
 * and their counts in VoteNum, as two pipe-separated strings matched by position. The form shows
 * one option per line, and saving rebuilds both strings so that an option whose text is unchanged
 * keeps its count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Privetra
{
    public class Manager_Vote : Admin
    {
        protected Panel plList;
        protected GridView gvList;
        protected Panel plEdit;
        protected TextBox txtTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtItems;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected Button Button1;
        protected HiddenField hfId;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            chkPower(Session["Master_Power"].ToString(), "04,");
            if (!IsPostBack)
            {
                if (q("action") == "add")
                {
                    editBox(0);
                    return;
                }
                getList();
            }
        }

        private void getList()
        {
            plList.Visible = true;
            plEdit.Visible = false;
            DataTable dt = GetDataTable("select id,Title,AddTime from [XK_Vote] order by id desc");
            gvList.DataSource = dt;
            gvList.DataKeyNames = new string[] { "id" };
            // The grid shows 15 polls per page; gvList_PageIndexChanging sets the new index and
            // rebinds through getList.
            gvList.PageSize = 15;
            gvList.DataBind();
        }
        private void editBox(int id)
        {
            plList.Visible = false;
            plEdit.Visible = true;
            hfId.Value = id.ToString();
            if (id > 0)
            {
                DataTable dt = GetDataTable("select Title,VoteItem from [XK_Vote] where id=?", id);
                if (dt.Rows.Count > 0)
                {
                    txtTitle.Text = dt.Rows[0][0].ToString();
                    // Pipes become newlines so the text box shows one option per line, which
                    // Button1_Click parses back.
                    txtItems.Text = dt.Rows[0][1].ToString().Replace("|", "\n");
                }
            }
        }

        protected void gvList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvList.PageIndex = e.NewPageIndex;
            getList();
        }
        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            gvRowAddFun(ref e, 2, 2);
        }
        protected void gvList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The poll row is deleted by its grid key and the list is rebound.
            ExecuteSql("delete from [XK_Vote] where id=?", Convert.ToInt32(gvList.DataKeys[e.RowIndex].Value));
            getList();
        }
        protected void gvList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            editBox(Convert.ToInt32(gvList.DataKeys[e.NewEditIndex].Value));
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (!IsValid)
            {
                return;
            }
            int id = Convert.ToInt32(hfId.Value);
            string[] oldItems = new string[0], oldNums = new string[0];
            // For id 0 no row is found and the old arrays stay empty, so every option starts at 0.
            DataTable dt = GetDataTable("select VoteItem,VoteNum from [XK_Vote] where id=?", id);
            if (dt.Rows.Count > 0)
            {
                oldItems = dt.Rows[0][0].ToString().Split('|');
                oldNums = dt.Rows[0][1].ToString().Split('|');
            }
            //每行一个选项; 选项文字不变的保留原票数
            List<string> items = new List<string>(), nums = new List<string>();
            foreach (string line in txtItems.Text.Split('\n'))
            {
                // Pipes are removed so an option cannot split the stored string. Trim also drops a
                // trailing carriage return, and blank lines are skipped.
                string item = line.Replace("|", "").Trim();
                if (item == "") continue;
                // Old options "A|B" with counts "5|3" and new lines B and C give items "B|C" and
                // counts "3|0". Dropped options lose their counts, and a repeated option gets the
                // count of the first match.
                int i = Array.IndexOf(oldItems, item);
                items.Add(item);
                nums.Add(i >= 0 && i < oldNums.Length ? oldNums[i] : "0");
            }
            if (id > 0)
            {
                // The two joined strings always have the same number of parts, which SiteVote
                // relies on to pair them.
                ExecuteSql("update [XK_Vote] set Title=?,VoteItem=?,VoteNum=? where id=?", txtTitle.Text.Trim(), string.Join("|", items), string.Join("|", nums), id);
            }
            else
            {
                ExecuteSql("insert into [XK_Vote] (Title,VoteItem,VoteNum) values (?,?,?)", txtTitle.Text.Trim(), string.Join("|", items), string.Join("|", nums));
            }
            getList();
        }
    }
}
