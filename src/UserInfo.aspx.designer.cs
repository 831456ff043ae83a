namespace Privetra
{
    public partial class UserInfo
    {
        protected System.Web.UI.WebControls.Panel plInfo;
        protected System.Web.UI.WebControls.Panel plPass;
        protected System.Web.UI.WebControls.Label lbUserName;
        protected System.Web.UI.WebControls.Label lblQuestion;
        protected System.Web.UI.WebControls.Label lblSucess;
        protected System.Web.UI.WebControls.Literal ltdate;
        protected System.Web.UI.WebControls.RadioButtonList rblSex;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.TextBox txtUrl;
        protected System.Web.UI.WebControls.TextBox txtUname;
        protected System.Web.UI.WebControls.TextBox txtQq;
        protected System.Web.UI.WebControls.TextBox txtIcq;
        protected System.Web.UI.WebControls.TextBox txtMsn;
        protected System.Web.UI.WebControls.TextBox txtFrom;
        protected System.Web.UI.WebControls.TextBox txtNewPass;
    }
}
