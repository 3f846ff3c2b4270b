using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRATALOR.CMS.Controls
{
    /// <summary>
    /// The ids of other items, comma-separated, followed by LinkText (DOCUMENT).
    /// </summary>
    public class CCDocument : CCBase
    {
        public CCDocument()
            : base(new TextBox())
        {
        }

        /// <summary>
        /// HTML written after the text box as given: links to the items (kept in view state).
        /// </summary>
        public string LinkText
        {
            get { return ViewState["LinkText"] as string; }
            set { ViewState["LinkText"] = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            string linkText = LinkText;
            if (!string.IsNullOrEmpty(linkText))
            {
                writer.Write("<br />");
                writer.Write(linkText);
            }
        }
    }
}
