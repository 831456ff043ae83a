namespace Privetra
{
    public partial class Manager_Template
    {
        protected System.Web.UI.WebControls.Panel plList;
        protected System.Web.UI.WebControls.Panel plEdit;
        protected System.Web.UI.WebControls.GridView gvList;
        protected System.Web.UI.WebControls.HiddenField hfId;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtCss;
        protected System.Web.UI.WebControls.TextBox txtHead;
        protected System.Web.UI.WebControls.TextBox txtFoot;
        protected System.Web.UI.WebControls.TextBox txtIndex;
        protected System.Web.UI.WebControls.TextBox txtList;
        protected System.Web.UI.WebControls.TextBox txtView;
    }
}
