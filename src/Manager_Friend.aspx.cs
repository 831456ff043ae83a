/*
 * Lists, adds, edits and deletes rows of XK_FriendLink for an admin page. On the first request the
 * action query value chooses between an empty edit form (id 0) and the grid. Editing a grid row
 * loads that row into the separate edit panel through editBox, and the hidden field hfId carries
 * its id across the postback. Button1_Click then writes the form back: an update when the id is
 * positive, an insert when it is zero. Every write and delete ends with getList, so the grid is
 * always rebound from the database.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.SessionState;

namespace Privetra
{
    public partial class Manager_Friend : Admin
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            // Session["Master_Power"] is read with ToString, so a session without that key throws
            // here before any content is shown.
            chkPower(Session["Master_Power"].ToString(), "02,");
            string action = q("action");
            // Only the first request picks the form or the list; on postbacks the event handlers
            // set the panels.
            if (!IsPostBack)
            {
                if (action == "add")
                {
                    editBox(0);
                }
                else
                {
                    getList();
                }
            }
        }
        private void getList()
        {
            plList.Visible = true;
            plEdit.Visible = false;
            // Column id 0 has no XK_Column row, so the left join gives a null title and iif puts a
            // fixed label in its place; the state flag is turned into one of two fixed labels.
            // Sorting by column, then by ordernum descending, groups links per column with higher
            // order numbers first.
            DataTable dt = GetDataTable("select a.id as id,linkname,linkimgpath,linkurl,iif(columnId=0,'首页',b.title) as title,a.ordernum as ordernum,iif(a.state=true,'通过','未审核') as state from [XK_FriendLink] a left join [XK_Column] b on a.columnid=b.id order by columnid,ordernum desc");
            gvList.DataSource = dt;
            gvList.DataKeyNames = new string[] { "id" };
            gvList.PageSize = 15;
            gvList.DataBind();
        }
        protected void gvList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new index must be set before getList rebinds, because DataBind uses the current
            // PageIndex.
            gvList.PageIndex = e.NewPageIndex;
            getList();
        }
        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            gvRowAddFun(ref e, 6, 1);

        }
        protected void gvList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // DataKeys holds the id because getList set DataKeyNames to id. The grid never enters
            // edit mode; the row opens in the edit panel instead.
            editBox(Convert.ToInt32(gvList.DataKeys[e.NewEditIndex].Value));
        }
        /// <summary>
        /// An id of 0 means a new link. Selections and the column list are cleared first, so values
        /// from an earlier edit don't carry over.
        /// </summary>
        private void editBox(int id)
        {
            plList.Visible = false;
            plEdit.Visible = true;
            hfId.Value = id.ToString();
            rblStata.ClearSelection();
            rblStyle.ClearSelection();
            // The column list is rebuilt on every call; without clearing it, its entries would
            // repeat.
            ddlColumn.Items.Clear();
            try
            {
                DataTable dt;
                string columnId = "";
                if (id > 0)
                {
                    dt = GetDataTable("select LinkName,LinkURL,LinkImgPath,LinkInfo,ColumnId,OrderNum,State,Style from [XK_FriendLink] where id=" + id.ToString());
                    if (dt.Rows.Count > 0)
                    {
                        txtName.Text = dt.Rows[0][0].ToString();
                        txtUrl.Text = dt.Rows[0][1].ToString();
                        txtImg.Text = dt.Rows[0][2].ToString();
                        txtInfo.Text = dt.Rows[0][3].ToString();
                        columnId = dt.Rows[0][4].ToString();
                        txtSort.Text = dt.Rows[0][5].ToString();
                        // FindByValue returns null when the stored value matches no item, and the
                        // exception goes to the empty catch below, which skips filling the column
                        // list.
                        rblStata.Items.FindByValue(dt.Rows[0][6].ToString()).Selected = true;
                        rblStyle.Items.FindByValue(dt.Rows[0][7].ToString()).Selected = true;
                    }
                }
                else
                {
                    // A new link starts with both radio lists set to value 0.
                    rblStata.Items.FindByValue("0").Selected = true;
                    rblStyle.Items.FindByValue("0").Selected = true;
                }

                dt = GetDataTable("select id,title,code from [XK_Column] order by code");
                ListItem item = new ListItem("首页", "0");
                ddlColumn.Items.Add(item);
                // The fixed value-0 entry starts out selected. Clearing it here leaves a matching
                // column below as the only selected item.
                ddlColumn.SelectedItem.Selected = false;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Rows come ordered by code; each entry's text comes from
                    // getColumnListName(title, code), and its value is the column id.
                    item = new ListItem(getColumnListName(dt.Rows[i][1].ToString(), dt.Rows[i][2].ToString()), dt.Rows[i][0].ToString());
                    ddlColumn.Items.Add(item);
                    // When columnId is "0" or empty, nothing matches, so the fixed first entry
                    // stays the shown choice.
                    if (columnId == dt.Rows[i][0].ToString())
                    {
                        ddlColumn.Items.FindByValue(dt.Rows[i][0].ToString()).Selected = true;
                    }

                }
            }
            catch (Exception) { }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            int id = Convert.ToInt32(hfId.Value);
            // Sort text that is not numeric falls back to 0.
            string ordernum = base.IsNumeric(txtSort.Text) ? txtSort.Text : "0";
            if (id > 0)
            {//update
                // List values pass through SqlLiteral, so only integer or True/False text reaches
                // the statement.
                ExecuteSql("update [XK_FriendLink] set linkname='" + SafeRequest(txtName.Text) + "',linkimgpath='" + SafeRequest(txtImg.Text) + "',linkurl='" + SafeRequest(txtUrl.Text) + "',linkinfo='" + SafeRequest(txtInfo.Text) + "',columnid=" + SqlLiteral(ddlColumn.SelectedItem.Value) + ",ordernum=" + ordernum + ",State=" + SqlLiteral(rblStata.SelectedItem.Value) + ",Style=" + SqlLiteral(rblStyle.SelectedItem.Value) + " where id=" + id.ToString());
            }
            else
            {//add
                ExecuteSql("insert into [XK_FriendLink] (LinkName,LinkURL,LinkImgPath,LinkInfo,ColumnId,OrderNum,State,Style) values ('" + SafeRequest(txtName.Text) + "','" + SafeRequest(txtUrl.Text) + "','" + SafeRequest(txtImg.Text) + "','" + SafeRequest(txtInfo.Text) + "'," + SqlLiteral(ddlColumn.SelectedItem.Value) + "," + ordernum + "," + SqlLiteral(rblStata.SelectedItem.Value) + "," + SqlLiteral(rblStyle.SelectedItem.Value) + ")");
            }
            getList();

        }
        protected void gvList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The key comes from the deleted row's DataKeys entry.
            ExecuteSql("delete from [XK_FriendLink] where ID=" + gvList.DataKeys[e.RowIndex].Value);
            getList();
        }
        /// <summary>
        /// Returns the normalized text of an integer or a boolean, so "0012" becomes "12" and
        /// "true" becomes "True". Any other value throws FormatException, and the statement built
        /// around it is never run.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            int n;
            if (int.TryParse(value, out n)) return n.ToString();
            bool b;
            if (bool.TryParse(value, out b)) return b ? "True" : "False";
            throw new FormatException();
        }

    }
}
