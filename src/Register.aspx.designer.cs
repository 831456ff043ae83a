namespace Privetra
{
    public partial class Register
    {
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.TextBox txtPass;
        protected System.Web.UI.WebControls.TextBox txtEmail;
        protected System.Web.UI.WebControls.TextBox txtQuestion;
        protected System.Web.UI.WebControls.TextBox txtAnswer;
        protected System.Web.UI.WebControls.TextBox txtUrl;
        protected System.Web.UI.WebControls.TextBox txtUname;
        protected System.Web.UI.WebControls.TextBox txtQq;
        protected System.Web.UI.WebControls.TextBox txtIcq;
        protected System.Web.UI.WebControls.TextBox txtMsn;
        protected System.Web.UI.WebControls.TextBox txtFrom;
        protected System.Web.UI.WebControls.RadioButtonList rblSex;
        protected System.Web.UI.WebControls.CustomValidator CustomValidator2;
    }
}
