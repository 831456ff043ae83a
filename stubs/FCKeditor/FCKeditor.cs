// Stand-in for the FCKeditor rich-text editor control, which no package registry serves:
// a plain textarea that keeps the posted HTML, with the members the pages call.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

namespace FredCK.FCKeditorV2
{
    public class FCKeditor : Control, IPostBackDataHandler
    {
        public string Value
        {
            get { return (string)ViewState["Value"] ?? ""; }
            set { ViewState["Value"] = value; }
        }

        /// <summary>
        /// Only stored: Render ignores it, unlike the real FCKeditor, where it chooses which
        /// toolbar the editor shows.
        /// </summary>
        public string ToolbarSet
        {
            get { return (string)ViewState["ToolbarSet"] ?? "Default"; }
            set { ViewState["ToolbarSet"] = value; }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (Page != null) Page.RegisterRequiresPostBack(this);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            string posted = postCollection[UniqueID];
            if (posted == null) return false;
            Value = posted;
            return true;
        }

        public void RaisePostDataChangedEvent() { }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<textarea name=\"" + UniqueID + "\" id=\"" + ClientID + "\" rows=\"20\" style=\"width:100%\">"
                + HttpUtility.HtmlEncode(Value) + "</textarea>");
        }
    }
}
