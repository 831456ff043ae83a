/*
 * Admin page for the column tree, switching between a list panel and an edit panel. Each column's
 * Code is a chain of four-digit segments, one per level, so a parent's code is its child's code
 * minus the last four characters and a whole subtree shares one prefix. Saving assigns a new code
 * whenever the chosen parent differs from the current one, and moving a column rewrites its
 * descendants' codes with the same prefix change. Deleting first checks for subcolumns or
 * articles.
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
    public class Manager_Column : Admin
    {
        protected Panel plList;
        protected GridView gvList;
        protected Panel plEdit;
        protected TextBox txtTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected DropDownList ddlParent;
        protected RadioButtonList rblType;
        protected RadioButtonList rblIsTop;
        protected RadioButtonList rblIsOut;
        protected TextBox txtOutUrl;
        protected RadioButtonList rblStyle;
        protected TextBox txtInfo;
        protected Button Button1;
        protected HiddenField hfId;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            chkPower(Session["Master_Power"].ToString(), "11,");
            if (!IsPostBack)
            {
                // ?action=add opens an empty form with id 0; any other first load shows the list.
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
            // Sorting by code puts each column directly after its parent, and getColumnListName
            // indents each title by its depth.
            DataTable dt = GetDataTable("select id,title,code from [XK_Column] order by code");
            foreach (DataRow row in dt.Rows)
            {
                row["title"] = getColumnListName(row["title"].ToString(), row["code"].ToString());
            }
            gvList.DataSource = dt;
            gvList.DataKeyNames = new string[] { "id" };
            gvList.DataBind();
        }
        private string getCode(int id)
        {
            DataTable dt = GetDataTable("select code from [XK_Column] where id=?", id);
            // Returns "" when no row exists; Button1_Click relies on this for id 0 to force a new
            // code.
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }
        private void editBox(int id)
        {
            plList.Visible = false;
            plEdit.Visible = true;
            hfId.Value = id.ToString();
            string code = "";
            DataTable dt;
            if (id > 0)
            {
                dt = GetDataTable("select Title,Code,[Type],IsTop,IsOut,OutUrl,StyleId,Info from [XK_Column] where id=?", id);
                if (dt.Rows.Count > 0)
                {
                    txtTitle.Text = dt.Rows[0][0].ToString();
                    code = dt.Rows[0][1].ToString();
                    rblType.SelectedValue = dt.Rows[0][2].ToString();
                    rblIsTop.SelectedValue = dt.Rows[0][3].ToString();
                    rblIsOut.SelectedValue = dt.Rows[0][4].ToString();
                    txtOutUrl.Text = dt.Rows[0][5].ToString();
                    rblStyle.SelectedValue = dt.Rows[0][6].ToString();
                    txtInfo.Text = dt.Rows[0][7].ToString();
                }
            }
            //上级栏目: 顶级或前两级栏目, 不含本栏目及其下级
            ddlParent.Items.Clear();
            ddlParent.Items.Add(new ListItem("顶级栏目", ""));
            // Only codes of length 4 or 8 are offered as parents, which keeps the tree at most
            // three levels deep.
            dt = GetDataTable("select title,code from [XK_Column] where len(code)<=8 order by code");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string c = dt.Rows[i][1].ToString();
                // When editing, every code starting with the column's own code is skipped, so a
                // column cannot be placed under itself or its descendants. A new column has code
                // "" and sees all candidates.
                if (code == "" || !c.StartsWith(code))
                {
                    ddlParent.Items.Add(new ListItem(getColumnListName(dt.Rows[i][0].ToString(), c), c));
                }
            }
            // For code 00020005 the selected parent is 0002; a top-level code selects the empty
            // top-level item.
            ddlParent.SelectedValue = code.Length > 4 ? code.Substring(0, code.Length - 4) : "";
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (!IsValid)
            {
                return;
            }
            int id = Convert.ToInt32(hfId.Value);
            string parent = ddlParent.SelectedValue;
            string code = getCode(id);
            // A new column (code "") or a changed parent needs a new code; an unchanged parent
            // keeps the current code.
            if (code.Length < 4 || code.Substring(0, code.Length - 4) != parent)
            {
                //新编码: 上级编码 + 同级中下一个4位编号
                string last = GetDataTable("select max(code) from [XK_Column] where code like ?", parent + "____").Rows[0][0].ToString();
                // The pattern parent + "____" matches exactly one more segment. With no match, max
                // returns one null row, which gives "" and then 0001. For parent 0002 whose last
                // child is 00020007, the result is 00020008.
                string newCode = parent + (last == "" ? 1 : Convert.ToInt32(last.Substring(parent.Length)) + 1).ToString("0000");
                if (id > 0)
                {
                    //移动栏目时其下级栏目随之改编码
                    DataTable dt = GetDataTable("select id,code from [XK_Column] where code like ?", code + "%");
                    // The like pattern also matches the column itself. Moving 0001 under 0002 as
                    // 00020001 keeps a child 00010003 at length 12, but a grandchild of length 12
                    // would reach 16 and set the error.
                    foreach (DataRow row in dt.Rows)
                    {
                        if (newCode.Length + row[1].ToString().Length - code.Length > 12)
                        {
                            ErrMsg = "栏目最多三级，不能移到该栏目下！";
                            ShowErr(0);
                        }
                    }
                    // Each row keeps its suffix after the old code, so child 00010003 becomes
                    // 000200010003. The column's own row gets newCode here and again in the update
                    // below.
                    foreach (DataRow row in dt.Rows)
                    {
                        ExecuteSql("update [XK_Column] set code=? where id=?", newCode + row[1].ToString().Substring(code.Length), row[0]);
                    }
                }
                code = newCode;
            }
            // The values follow the order of the ? marks; for an update the id is appended last to
            // fill the where clause.
            List<object> v = new List<object> { txtTitle.Text.Trim(), code, Convert.ToInt32(rblType.SelectedValue), Convert.ToInt32(rblIsTop.SelectedValue), Convert.ToInt32(rblIsOut.SelectedValue), txtOutUrl.Text.Trim(), Convert.ToInt32(rblStyle.SelectedValue), txtInfo.Text.Trim() };
            if (id > 0)
            {
                v.Add(id);
                ExecuteSql("update [XK_Column] set Title=?,Code=?,[Type]=?,IsTop=?,IsOut=?,OutUrl=?,StyleId=?,Info=? where id=?", v.ToArray());
            }
            else
            {
                ExecuteSql("insert into [XK_Column] (Title,Code,[Type],IsTop,IsOut,OutUrl,StyleId,Info) values (?,?,?,?,?,?,?,?)", v.ToArray());
            }
            getList();
        }
        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            gvRowAddFun(ref e, 2, 2);
        }
        protected void gvList_RowEditing(object sender, GridViewEditEventArgs e)
        {
            editBox(Convert.ToInt32(gvList.DataKeys[e.NewEditIndex].Value));
        }
        protected void gvList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int id = Convert.ToInt32(gvList.DataKeys[e.RowIndex].Value);
            // code + "_%" needs at least one more character, so only descendants count and not the
            // column itself; articles are matched by ColumnId.
            if (GetDataTable("select top 1 id from [XK_Column] where code like ?", getCode(id) + "_%").Rows.Count > 0 || GetDataTable("select top 1 id from [XK_Content] where ColumnId=?", id).Rows.Count > 0)
            {
                ErrMsg = "该栏目下还有下级栏目或文章，不能删除！";
                ShowErr(0);
            }
            ExecuteSql("delete from [XK_Column] where id=?", id);
            getList();
        }
    }
}
