/*
 * An admin page that keeps named script snippet definitions in xk_jsfile and writes each one out
 * as a .js file under JsFiles. Page_Load checks power 45 and then shows either the edit form
 * (action=add) or the list, and the handlers toggle plEdit, plList and plPreview so that only one
 * panel is visible at a time. btnSave_Click packs the form into a ten-field, pipe-separated
 * setting string, and editBox unpacks that same layout. MakeJs reads the setting back to query
 * xk_content and passes the rows to a MakeHtml renderer. The preview panel embeds a generated file
 * through a script tag.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Privetra
{
    public class Manager_MakeJs : Privetra.Admin
    {
        protected LinkButton lkbtnMakeAll;
        protected GridView gvList;
        protected Panel plList;
        protected TextBox txtName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtInfo;
        protected TextBox txtFileName;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected DropDownList ddlColumn;
        protected DropDownList ddlStyle;
        protected TextBox txtNum;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected DropDownList ddlType;
        protected TextBox txtLen;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected CheckBox chkColumn;
        protected CheckBox chkDate;
        protected TextBox txtRows;
        protected RegularExpressionValidator RegularExpressionValidator3;
        protected TextBox txtPicWidth;
        protected TextBox txtPicHeight;
        protected RegularExpressionValidator RegularExpressionValidator4;
        protected RegularExpressionValidator RegularExpressionValidator5;
        protected Button btnSave;
        /// <summary>
        /// Carries the record id across postbacks: "0" makes btnSave_Click insert a row, and a
        /// numeric id makes it update that row.
        /// </summary>
        protected HiddenField hfId;
        protected Panel plEdit;
        protected Literal ltReview;
        protected Panel plPreview;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Admin_Nav();
            // Session["Master_Power"] must be present, because ToString on a missing session entry
            // throws before any rights check runs.
            chkPower(Session["Master_Power"].ToString(), "45,");
            // The view is chosen only on the first request; on a postback the handlers decide
            // which panel is shown.
            if (!IsPostBack)
            {
                if (q("action") == "add")
                {
                    editBox();
                }
                else
                {
                    getList();
                }
            }
        }

        private void editBox()
        {
            plEdit.Visible = true;
            plList.Visible = false;
            plPreview.Visible = false;

            DataTable dt;
            // The column list is filled only once, because its items survive postbacks in view
            // state and refilling would add duplicates. The first item's value, 0000, is the one
            // MakeJs treats as no column filter.
            if (ddlColumn.Items.Count == 0)
            {
                dt = GetDataTable("select id,title,code from [xk_Column] order by code");
                ListItem li = new ListItem("全部", "0000");
                ddlColumn.Items.Add(li);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    li = new ListItem();
                    li.Value = dt.Rows[i][2].ToString();
                    li.Text = getColumnListName(dt.Rows[i][1].ToString(), dt.Rows[i][2].ToString());
                    ddlColumn.Items.Add(li);
                }

            }
            // Only a numeric id loads an existing record; anything else leaves hfId at "0", so
            // saving inserts a new row.
            if (q("id") != "" && IsNumeric(q("id")))
            {
                hfId.Value = q("id");
                dt = GetDataTable("select title,info,fileName,setting from [xk_jsfile] where id=" + q("id"));
                if (dt.Rows.Count > 0)
                {
                    txtName.Text = dt.Rows[0][0].ToString();
                    txtInfo.Text = dt.Rows[0][1].ToString();
                    txtFileName.Text = dt.Rows[0][2].ToString();
                    // The setting fields are, in order: column code, style, item count, type,
                    // length, column flag, date flag, rows, picture width and picture height,
                    // matching the order btnSave_Click writes them in.
                    string[] sValue = dt.Rows[0][3].ToString().Split('|');
                    // A setting that does not split into exactly ten parts is ignored, and the
                    // form keeps its defaults.
                    if (sValue.Length == 10)
                    {
                        // The saved column code may no longer be in the list, so it is selected
                        // only when found.
                        if (ddlColumn.Items.FindByValue(sValue[0]) != null)
                        {
                            ddlColumn.Items.FindByValue(sValue[0]).Selected = true;
                        }
                        ddlStyle.Items.FindByValue(sValue[1]).Selected = true;
                        txtNum.Text = sValue[2];
                        ddlType.Items.FindByValue(sValue[3]).Selected = true;
                        txtLen.Text = sValue[4];
                        if (sValue[5] == "1") { chkColumn.Checked = true; }
                        if (sValue[6] == "1") { chkDate.Checked = true; }
                        txtRows.Text = sValue[7];
                        txtPicWidth.Text = sValue[8];
                        txtPicHeight.Text = sValue[9];
                    }
                }
            }
            else
            {
                hfId.Value = "0";
            }

        }

        private void getList()
        {
            plEdit.Visible = false;
            plList.Visible = true;
            plPreview.Visible = false;

            // DataKeyNames "id" is what gvList_RowDeleting reads to find the row to delete.
            DataTable dt = GetDataTable("select id,title,info,filename from [xk_JsFile]");
            gvList.DataSource = dt;
            gvList.DataKeyNames = new string[] { "id" };
            gvList.DataBind();
        }

        protected void gvList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            gvRowAddFun(ref e, 3, 5);
        }
        /// <summary>
        /// CommandArgument holds a record id, so only that record's file is rebuilt.
        /// </summary>
        protected void LinkButton3_Command(object sender, CommandEventArgs e)
        {
            MakeJs(e.CommandArgument.ToString());
        }

        /// <summary>
        /// CommandArgument here is the stored file name; the preview loads it from ../JsFiles
        /// relative to this page.
        /// </summary>
        protected void LinkButton4_Command(object sender, CommandEventArgs e)
        {
            plEdit.Visible = false;
            plList.Visible = false;
            plPreview.Visible = true;
            ltReview.Text = "<table width=\"500\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" align=\"center\" bgcolor='#ffffff'><tr valign=\"middle\" align=\"center\"><td><script type=\"text/javascript\" src=\"../JsFiles/" + e.CommandArgument + "\"  charset=\"utf-8\"></script></td></table>";
        }

        protected void gvList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Only the database row is removed; a .js file already written by MakeJs is not
            // touched here.
            ExecuteSql("delete from [xk_jsfile] where id=" + gvList.DataKeys[e.RowIndex].Value);
            getList();
        }

        /// <summary>
        /// Rebuilds .js files: an id of "" or "0" covers every row, and any other id covers just
        /// that row. For each row it builds a where clause from the setting, fetches the top N
        /// content items, renders them with MakeHtml, turns relative paths into absolute ones and
        /// overwrites the file in UTF-8.
        /// </summary>
        private void MakeJs(string id)
        {
            if (!System.IO.Directory.Exists(Request.PhysicalApplicationPath + "\\JsFiles"))
            {
                System.IO.Directory.CreateDirectory(Request.PhysicalApplicationPath + "\\JsFiles");
            }
            System.IO.StreamWriter write;
            DataTable dt;
            MakeHtml mk = new MakeHtml();
            if (id == "" || id == "0")
            {
                dt = base.GetDataTable("Select FileName,Setting From [XK_JsFile]");
            }
            else
            {
                dt = base.GetDataTable("Select FileName,Setting From [XK_JsFile] where [id]=" + id);
            }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string fName = dt.Rows[i][0].ToString();
                string[] v = dt.Rows[i][1].ToString().Split('|');
                // Every query starts from passed, non-deleted items, newest first; the setting can
                // only narrow this filter or change the order.
                string sWhere = " ispass=1 and isdel=0";
                string sOrder = " order by adddate desc";
                // The filter is a prefix match on the column code, so a code such as 01 also takes
                // in items whose code starts with 01, for example 0101.
                if (v[0] != "0000")
                {
                    sWhere += " and ColumnCode like '" + v[0] + "%'";
                }
                // The type field v[3] selects top items (1), most-viewed order (2) or image items
                // (3); any other value keeps the newest-first listing.
                switch (v[3])
                {
                    case "1":
                        sWhere += " and istop=1";
                        break;
                    case "2":
                        sOrder = " order by viewNum desc";
                        break;
                    case "3":
                        sWhere += " and isimg=1";
                        break;
                    default:
                        break;
                }
                // Style 4 also needs a jpg image, and this is added on top of whatever the type
                // field already filtered.
                if (v[1] == "4")
                {
                    sWhere += " and right(img,3)='jpg' and isimg=1";
                }
                // The count field v[2] goes straight into TOP, so it sets how many items each file
                // shows.
                DataTable dtTemp = base.GetDataTable("select top " + v[2] + " [ID],COLUMNID,COLUMNNAME,TITLE,TCOLOR,AddDate,IsImg,IsTop,Img,ViewNum,Summary from [xk_content] where " + sWhere + sOrder);
                string strTemp = "";
                // Style 4 output is written as it is returned. Output from the other styles is
                // placed inside a single-quoted document.write call, so the file writes the markup
                // into the page where the script tag sits.
                if (v[1] == "4")
                {
                    strTemp = mk.ShowFlashImg(dtTemp, Convert.ToInt32(v[4]), Convert.ToInt32(v[8]), Convert.ToInt32(v[9]));
                }
                else
                {
                    strTemp = "document.write('";
                    switch (v[1])
                    {
                        case "1":
                            strTemp += mk.ShowInfoList(dtTemp, Convert.ToInt32(v[4]));
                            break;
                        case "2":
                            // The arguments are the column flag v[5], the date flag v[6], the
                            // length v[4] and the rows v[7]; the default branch below uses the
                            // same order.
                            strTemp += mk.ShowImgList(dtTemp, Convert.ToInt32(v[5]), Convert.ToInt32(v[6]), Convert.ToInt32(v[4]), Convert.ToInt32(v[7]));
                            break;
                        case "3":
                            strTemp += mk.ShowImgInfoList(dtTemp, Convert.ToInt32(v[4]));
                            break;
                        default:
                            strTemp += mk.ShowTxtList(dtTemp, Convert.ToInt32(v[5]), Convert.ToInt32(v[6]), Convert.ToInt32(v[4]), Convert.ToInt32(v[7]));
                            break;
                    }
                    strTemp += "');";
                }
                string strSiteUrl = mk.SiteUrl;
                // A trailing slash is dropped so the joins below do not double it; for example,
                // "site/" becomes "site", and "images/" then becomes "site/images/".
                if (strSiteUrl.Substring(strSiteUrl.Length - 1, 1) == "/") { strSiteUrl = strSiteUrl.Substring(0, strSiteUrl.Length - 1); }
                // These are plain text replacements over the whole output, so any occurrence of
                // these folder names is prefixed, not only those inside links.
                strTemp = strTemp.Replace("images/", strSiteUrl + "/images/");
                strTemp = strTemp.Replace("pic/", strSiteUrl + "/pic/");
                strTemp = strTemp.Replace("js/", strSiteUrl + "/js/");
                strTemp = strTemp.Replace("ArticleList/", strSiteUrl + "/ArticleList/");
                strTemp = strTemp.Replace("ArticleView/", strSiteUrl + "/ArticleView/");

                // A separator is appended so the prefix test needs a full folder match: without
                // it, a path in a sibling folder such as JsFilesX would also start with the
                // JsFiles path.
                string jsDir = System.IO.Path.GetFullPath(Request.PhysicalApplicationPath + "\\JsFiles");
                if (!jsDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    jsDir += System.IO.Path.DirectorySeparatorChar;
                }
                string ToFile = System.IO.Path.GetFullPath(Request.PhysicalApplicationPath + "\\JsFiles\\" + fName);
                // The file name is resolved to a full path first, and a row whose path falls
                // outside JsFiles is skipped rather than written.
                if (!ToFile.StartsWith(jsDir, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // The false argument makes each run replace the file's whole contents instead of
                // appending to it.
                write = new System.IO.StreamWriter(ToFile, false, System.Text.Encoding.GetEncoding("utf-8"));
                write.Write(strTemp);
                write.Close();
            }
            getList();
            // The alert is written into the response directly, and it runs whether one file,
            // several files or none were written.
            Response.Write("<script>alert('生成成功！')</script>");
        }


        /// <summary>
        /// Packs the form into the ten-field setting string. Its order must stay in step with the
        /// indexes used by editBox and MakeJs. Empty optional inputs get defaults: length 40, rows
        /// 1, width 270 and height 224.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            // Nothing is saved unless all validators on the page pass, including the required and
            // pattern checks on the numeric fields.
            if (!Page.IsValid) return;
            string sTitle = SafeRequest(txtName.Text);
            string sInfo = SafeRequest(txtInfo.Text);
            string sFileName = SafeRequest(txtFileName.Text);
            string sSetting = ddlColumn.SelectedValue + "|" + ddlStyle.SelectedValue + "|" + txtNum.Text + "|" + ddlType.SelectedValue + "|";
            if (txtLen.Text != "")
            {
                sSetting += txtLen.Text + "|";
            }
            else
            {
                sSetting += "40|";
            }
            if (chkColumn.Checked)
            {
                sSetting += "1|";
            }
            else
            {
                sSetting += "0|";
            }
            if (chkDate.Checked)
            {
                sSetting += "1|";
            }
            else
            {
                sSetting += "0|";
            }
            if (txtRows.Text != "")
            {
                sSetting += txtRows.Text + "|";
            }
            else
            {
                sSetting += "1|";
            }
            if (txtPicWidth.Text != "")
            {
                sSetting += txtPicWidth.Text + "|";
            }
            else
            {
                sSetting += "270|";
            }
            if (txtPicHeight.Text != "")
            {
                sSetting += txtPicHeight.Text;
            }
            else
            {
                sSetting += "224";
            }
            // Single quotes are doubled because the setting is placed inside a quoted SQL literal.
            sSetting = sSetting.Replace("'", "''");
            // A non-numeric hfId that is not "0" matches neither branch, so nothing is written,
            // though the list is still shown.
            if (hfId.Value == "0")
            {
                ExecuteSql("insert into [xk_jsfile] (title,info,filename,setting) values ('" + sTitle + "','" + sInfo + "','" + sFileName + "','" + sSetting + "')");

            }
            else if (IsNumeric(hfId.Value))
            {
                ExecuteSql("update [xk_jsfile] set title='" + sTitle + "',info='" + sInfo + "',filename='" + sFileName + "',setting='" + sSetting + "' where id=" + hfId.Value);
            }
            getList();
        }
        /// <summary>
        /// "0" is the value MakeJs treats as "all rows".
        /// </summary>
        protected void lkbtnMakeAll_Click(object sender, EventArgs e)
        {
            MakeJs("0");
        }
}
}
