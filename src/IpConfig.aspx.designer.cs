namespace Privetra
{
    public partial class Manager_IpConfig
    {
        protected System.Web.UI.WebControls.Panel plList;
        protected System.Web.UI.WebControls.Panel plEdit;
        protected System.Web.UI.WebControls.GridView gvList;
        protected System.Web.UI.WebControls.HiddenField hfId;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.TextBox TextBox2;
    }
}
