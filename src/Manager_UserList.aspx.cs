/*
 * Lists the users of the group whose id q("id") returns and moves the checked users to the group
 * selected in ddlGroup. An empty id sets ErrMsg and calls ShowErr(0) before any list is built.
 * After a move, getList re-queries the same source group, so moved users drop out of the list
 * unless the target is that same group.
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
    public class Manager_UserList : Admin
    {
        protected GridView gvList;
        protected DropDownList ddlGroup;
        protected Button btnExecute;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            chkPower(Session["Master_Power"].ToString(), "21,");
            if (q("id") == "")
            {
                ErrMsg = "参数错误,请不要从外部提交数据";
                ShowErr(0);
            }
            if (!IsPostBack)
            {
                getList();
            }
        }
        private void getList()
        {
            string id = q("id");
            int groupId;
            // If parsing fails, groupId stays 0, so the query selects users whose user_group is 0.
            int.TryParse(id, out groupId);
            DataTable dt = GetDataTable("select Reg_Name,email,regtime,iif(u.state=1,'允许','等待') as state,u.id as id from [XK_user] u left join [XK_usergroup] g on u.user_group=g.id where u.user_group=" + groupId + " order by u.state desc");
            gvList.DataSource = dt;
            gvList.DataKeyNames = new string[] { "id" };
            gvList.DataBind();
            // The dropdown is filled only while it is empty, so later calls to getList on postback
            // do not rebind it and the chosen group is kept.
            if (ddlGroup.Items.Count < 1)
            {
                dt = GetDataTable("select id,GroupName from [XK_usergroup]");
                ddlGroup.DataTextField = "groupName";
                ddlGroup.DataValueField = "id";
                ddlGroup.DataSource = dt;
                ddlGroup.DataBind();
            }
        }

        protected void gvList_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            gvList.PageIndex = e.NewPageIndex;
            getList();
        }
        protected void btnExecute_Click(object sender, EventArgs e)
        {
            if (Request.Form["chkContentId"] == null)
            {
                return;
            }
            // Checkboxes sharing the name chkContentId arrive as one comma-joined value. For
            // example, "4, 9,x" moves users 4 and 9 and skips "x".
            string[] ids=Request.Form["chkContentId"].Split(',');
            int groupId;
            bool validGroup = int.TryParse(ddlGroup.SelectedValue, out groupId);
            for(int i=0;i<ids.Length;i++){
                int userId;
                // If the selected group is not numeric, no user is updated, although the list is
                // still refreshed.
                if (validGroup && int.TryParse(ids[i].Trim(), out userId))
                {
                    ExecuteSql("update [XK_user] set [user_group]=" + groupId + " where Id=" + userId);
                }
            }
            getList();
        }
}
}
