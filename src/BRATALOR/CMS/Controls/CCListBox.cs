using System.Web.UI.WebControls;

namespace BRATALOR.CMS.Controls
{
    /// <summary>
    /// A single- or multi-select list box (LISTBOX_SL, LISTBOX_ML).
    /// </summary>
    public class CCListBox : CCBase
    {
        public CCListBox(bool multiple)
            : base(new ListBox())
        {
            if (multiple)
                ((ListBox)Input).SelectionMode = ListSelectionMode.Multiple;
        }
    }
}
