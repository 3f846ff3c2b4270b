/*
 * A radio-button field control. Its Value is matched as one whole string, so setting it selects at
 * most one button.
 */
using System.Web.UI.WebControls;

namespace BRATALOR.CMS.Controls
{
    /// <summary>
    /// Radio buttons, one per lookup (OPTIONBOX_RB).
    /// </summary>
    public class CCRadioButtonList : CCBase
    {
        public CCRadioButtonList()
            : base(new RadioButtonList())
        {
            RadioButtonList list = (RadioButtonList)Input;
            // Flow layout puts the buttons in one line instead of a table.
            list.RepeatLayout = RepeatLayout.Flow;
            list.RepeatDirection = RepeatDirection.Horizontal;
        }
    }
}
