namespace Privetra
{
    public partial class Manager_Member
    {
        protected System.Web.UI.WebControls.Panel plList;
        protected System.Web.UI.WebControls.Panel plEdit;
        protected System.Web.UI.WebControls.GridView gvList;
        protected System.Web.UI.WebControls.HiddenField hfId;
        protected System.Web.UI.WebControls.TextBox txtKeys;
        protected System.Web.UI.WebControls.TextBox txtAnswer;
        protected System.Web.UI.WebControls.DropDownList ddlGroup;
        protected System.Web.UI.WebControls.DropDownList ddlEditGroup;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.Label lblTrueName;
        protected System.Web.UI.WebControls.Label lblEmail;
        protected System.Web.UI.WebControls.Label lblQuestion;
        protected System.Web.UI.WebControls.Label lblBirthday;
        protected System.Web.UI.WebControls.Label lblRegtime;
        protected System.Web.UI.WebControls.Label lblLogNum;
        protected System.Web.UI.WebControls.RadioButtonList rblSex;
        protected System.Web.UI.WebControls.RadioButtonList rblLogin;
    }
}
