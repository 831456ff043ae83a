namespace Privetra
{
    public partial class Manager_Friend
    {
        protected System.Web.UI.WebControls.Panel plList;
        protected System.Web.UI.WebControls.Panel plEdit;
        protected System.Web.UI.WebControls.GridView gvList;
        protected System.Web.UI.WebControls.HiddenField hfId;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtUrl;
        protected System.Web.UI.WebControls.TextBox txtImg;
        protected System.Web.UI.WebControls.TextBox txtInfo;
        protected System.Web.UI.WebControls.TextBox txtSort;
        protected System.Web.UI.WebControls.DropDownList ddlColumn;
        protected System.Web.UI.WebControls.RadioButtonList rblStata;
        protected System.Web.UI.WebControls.RadioButtonList rblStyle;
    }
}
