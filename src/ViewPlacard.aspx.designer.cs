namespace Privetra
{
    public partial class ViewPlacard
    {
        protected System.Web.UI.WebControls.Literal ltName;
        protected System.Web.UI.WebControls.Literal ltContent;
    }
}
