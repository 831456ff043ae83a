/*
 * Loads site-wide settings from the first XK_System row into a form and writes them back on save.
 * Most settings live in one comma-separated info column with 20 fixed positions. Page_Load splits
 * that column into the controls on the first request. Button1_Click joins the controls back in the
 * same positions, next to the separate Source and BadWord columns. Load and save must agree on
 * every index, since a field is known only by its position.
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
    public class Manager_ConfigSet : Admin
    {
        protected TextBox txtName;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtUrl;
        protected RadioButtonList rblOpen;
        protected TextBox txtMessage;
        protected TextBox txtKeys;
        protected TextBox txtDescription;
        protected RadioButtonList rblClose;
        protected TextBox txtOpenTime;
        protected RadioButtonList rblOnline;
        protected TextBox txtOnline;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected RadioButtonList rblSkin;
        protected TextBox txtSource;
        protected TextBox txtBadWord;
        protected RadioButtonList rblReg;
        protected RadioButtonList rblEmail;
        protected RadioButtonList rblAdmin;
        protected TextBox txtPageCount;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RadioButtonList rblReview;
        protected TextBox txtMail;
        protected TextBox txtMailName;
        protected TextBox txtMailPass;
        protected TextBox txtMailSmtp;
        protected Button Button1;
        protected Panel Panel1;
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            base.Admin_Nav();
            base.chkPower(Session["Master_Power"].ToString(), "01,");
            if (!IsPostBack)
            {
                string[] info;
                string infoConfig, source, badWord;
                // Only the first row is read. With no row, or an empty info column, the form keeps
                // its markup defaults.
                DataTable dt = base.GetDataTable("select top 1 info,Source,BadWord from [XK_System]");
                if (dt.Rows.Count > 0)
                {
                    infoConfig = dt.Rows[0][0].ToString();
                    if (infoConfig != "")
                    {
                        info = infoConfig.Split(',');
                        source = dt.Rows[0][1].ToString();
                        badWord = dt.Rows[0][2].ToString();
                        // Pads short strings so the higher indices exist: a 7-field value plus 13
                        // commas becomes 20 fields, and the added ones are empty.
                        if (info.Length < 20)
                        {
                            infoConfig = infoConfig + ",,,,,,,,,,,,,";
                            info = infoConfig.Split(',');
                        }
                        // FindByValue returns null for a value no item has, and setting Selected
                        // on it throws. A value with fewer than 7 fields is still short after
                        // padding, so a later index throws. Either exception is swallowed here,
                        // and the controls after that point stay unset.
                        try
                        {
                            // Controls are filled out of index order, so it is the index, not the
                            // line, that ties each control to its position.
                            this.txtName.Text = info[0];
                            this.txtUrl.Text = info[11];
                            this.rblOpen.Items.FindByValue(info[1]).Selected = true;
                            this.txtMessage.Text = info[2];
                            this.txtKeys.Text = info[16];
                            this.txtDescription.Text = info[17];
                            this.rblClose.Items.FindByValue(info[3]).Selected = true;
                            this.txtOpenTime.Text = info[4];
                            this.rblOnline.Items.FindByValue(info[5]).Selected = true;
                            this.txtOnline.Text = info[6];
                            this.rblSkin.Items.FindByValue(info[18]).Selected = true;
                            this.txtSource.Text = source;
                            this.txtBadWord.Text = badWord;
                            this.rblReg.Items.FindByValue(info[7]).Selected = true;
                            this.rblEmail.Items.FindByValue(info[8]).Selected = true;
                            this.rblAdmin.Items.FindByValue(info[9]).Selected = true;
                            this.txtPageCount.Text = info[10];
                            this.rblReview.Items.FindByValue(info[19]).Selected = true;
                            this.txtMail.Text = info[12];
                            this.txtMailName.Text = info[13];
                            this.txtMailPass.Text = info[14];
                            this.txtMailSmtp.Text = info[15];
                        }
                        catch (Exception)
                        { }
                    }
                }
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            string url = this.txtUrl.Text;
            string source = this.txtSource.Text;
            // Drops one trailing semicolon, so "a;b;" is stored as "a;b". A value of just ";" is
            // kept, because its length must exceed 1.
            if (source.Length > 1)
            {
                if (source.Substring(source.Length - 1, 1) == ";")
                {
                    source = source.Substring(0, source.Length - 1);
                }
            }
            string badWord = this.txtBadWord.Text;
            if (badWord.Length > 1)
            {
                if (badWord.Substring(badWord.Length - 1, 1) == ";")
                {
                    badWord = badWord.Substring(0, badWord.Length - 1);
                }
            }
            string infoRow = "";
            // Positions 0 to 19 are appended in index order. Name, message, keys and description
            // have commas swapped for full-width commas so they cannot add fields; the other text
            // boxes are written as typed.
            infoRow += (this.txtName.Text.Replace(',', '，') + "," + this.rblOpen.SelectedItem.Value + "," + this.txtMessage.Text.Replace(',', '，') + ",");
            infoRow += (this.rblClose.SelectedItem.Value + "," + this.txtOpenTime.Text + "," + this.rblOnline.SelectedItem.Value + "," + this.txtOnline.Text + ",");
            infoRow += (this.rblReg.SelectedItem.Value + "," + this.rblEmail.SelectedItem.Value + "," + this.rblAdmin.SelectedItem.Value + "," + this.txtPageCount.Text + "," + url + ",");
            infoRow += (this.txtMail.Text + "," + this.txtMailName.Text + "," + this.txtMailPass.Text + "," + this.txtMailSmtp.Text + ",");
            infoRow += (this.txtKeys.Text.Replace(',', '，') + "," + this.txtDescription.Text.Replace(',', '，') + "," + this.rblSkin.SelectedItem.Value + "," + this.rblReview.SelectedItem.Value);
            // There is no where clause, so every row of XK_System is updated, while the load reads
            // only the first.
            base.ExecuteSql("update [XK_System] set [info]='" + base.SafeRequest(infoRow) + "',Source='" + base.SafeRequest(source) + "',BadWord='" + base.SafeRequest(badWord) + "'");
            // Runs only after the update has been issued.
            base.SetupSystemDate();
            // The form panel is hidden and a fixed message is written to the response, so the form
            // stays hidden until the page is loaded again.
            this.Panel1.Visible = false;
            Response.Write("保存成功,已更新缓存...");
        }
    }
}
