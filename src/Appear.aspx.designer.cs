namespace Privetra
{
    public partial class Appear
    {
        protected System.Web.UI.WebControls.DropDownList ddlContentColumn;
        protected System.Web.UI.WebControls.TextBox txtKeys;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected FredCK.FCKeditorV2.FCKeditor FCKeditor1;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Panel plAdd;
        protected System.Web.UI.WebControls.Label lblSucess;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
