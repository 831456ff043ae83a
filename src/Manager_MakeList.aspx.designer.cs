using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Privetra
{
    public partial class Manager_MakeList : Admin
    {
        /// <summary>
        /// Template ids, with the default first; the value picks the MakeHtml template used for
        /// every page generated.
        /// </summary>
        protected DropDownList ddlTemplate;
        /// <summary>
        /// Column to regenerate, where "0" means all.
        /// </summary>
        protected DropDownList ddlColumn;
        protected Button Button1;
        protected HtmlForm form1;
    }
}
