using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace BRATALOR.CMS.Controls
{
    /// <summary>
    /// The address of an image, with a link "..." that opens ImageUploadPage.aspx, which writes the
    /// uploaded file's address back into the text box by its form name (IMAGE).
    /// </summary>
    public class CCImage : CCBase
    {
        public CCImage()
            : base(new TextBox())
        {
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            if (!Enabled)
                return;
            string url = "ImageUploadPage.aspx?fieldName=" + HttpUtility.UrlEncode(Input.UniqueID);
            writer.Write(" <a href=\"#\" onclick=\"" + HttpUtility.HtmlAttributeEncode(
                "window.open('" + url + "','','width=420,height=160,status=0');return false;") + "\">...</a>");
        }
    }
}
