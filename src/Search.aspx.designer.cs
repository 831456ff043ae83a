namespace Privetra
{
    public partial class Search
    {
        protected System.Web.UI.WebControls.Literal ltHeader;
        protected System.Web.UI.WebControls.Literal ltNav;
        protected System.Web.UI.WebControls.Literal ltPageNav;
        protected System.Web.UI.WebControls.Literal ltFooter;
        protected System.Web.UI.WebControls.DropDownList keysType;
        protected System.Web.UI.WebControls.DropDownList ddlContentColumn;
        protected System.Web.UI.WebControls.TextBox txtKeys;
        protected System.Web.UI.WebControls.GridView gvArticleList;
    }
}
