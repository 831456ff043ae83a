namespace Privetra
{
    public partial class Manager_Article
    {
        protected System.Web.UI.WebControls.Panel plList;
        protected System.Web.UI.WebControls.Panel plEdit;
        protected System.Web.UI.WebControls.GridView gvArticleList;
        protected System.Web.UI.WebControls.Literal ltContentPager;
        protected System.Web.UI.WebControls.HiddenField hfContentId;
        protected System.Web.UI.WebControls.DropDownList ddlKeyColumn;
        protected System.Web.UI.WebControls.DropDownList ddlKeyType;
        protected System.Web.UI.WebControls.DropDownList ddlOper;
        protected System.Web.UI.WebControls.DropDownList ddlColumn;
        protected System.Web.UI.WebControls.DropDownList ddlContentColumn;
        protected System.Web.UI.WebControls.DropDownList ddlContentColor;
        protected System.Web.UI.WebControls.DropDownList ddlTemplate;
        protected System.Web.UI.WebControls.DropDownList ddlSource;
        protected System.Web.UI.WebControls.TextBox txtKeyWord;
        protected System.Web.UI.WebControls.TextBox txtContentTitle;
        protected System.Web.UI.WebControls.TextBox txtContentAuthor;
        protected System.Web.UI.WebControls.TextBox txtContentKeys;
        protected System.Web.UI.WebControls.TextBox txtContentUrl;
        protected System.Web.UI.WebControls.TextBox txtImg;
        protected System.Web.UI.WebControls.TextBox txtSummary;
        protected System.Web.UI.WebControls.RadioButtonList rbtnContentTop;
        protected System.Web.UI.WebControls.CheckBox chkIsEdit;
        protected FredCK.FCKeditorV2.FCKeditor FCKeditor1;
    }
}
