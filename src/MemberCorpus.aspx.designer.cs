namespace Privetra
{
    public partial class MemberCorpus
    {
        protected System.Web.UI.WebControls.GridView gvList;
    }
}
