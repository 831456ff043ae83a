namespace Privetra
{
    public partial class LoginBar
    {
        protected System.Web.UI.WebControls.Panel plLogin;
        protected System.Web.UI.WebControls.Panel plLoged;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtPass;
        protected System.Web.UI.WebControls.Label lbName;
        protected System.Web.UI.WebControls.Label lbPass;
        protected System.Web.UI.WebControls.Label lbUserName;
        protected System.Web.UI.WebControls.Label lbUserGroup;
    }
}
