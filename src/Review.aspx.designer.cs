namespace Privetra
{
    public partial class Review
    {
        protected System.Web.UI.WebControls.Literal ltContent;
    }
}
