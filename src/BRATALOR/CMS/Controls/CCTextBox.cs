using System.Web.UI.WebControls;

namespace BRATALOR.CMS.Controls
{
    /// <summary>
    /// A single- or multi-line text box (TEXTBOX_SL, TEXTBOX_ML, HTMLBOX).
    /// </summary>
    public class CCTextBox : CCBase
    {
        public CCTextBox(bool multiLine)
            : base(new TextBox())
        {
            if (multiLine)
                ((TextBox)Input).TextMode = TextBoxMode.MultiLine;
        }
    }
}
