using System.Web.UI.WebControls;

namespace BRATALOR.CMS.Controls
{
    /// <summary>
    /// Check boxes, one per lookup; the value joins the checked ones with ',' (OPTIONBOX_CB).
    /// </summary>
    public class CCCheckBoxList : CCBase
    {
        public CCCheckBoxList()
            : base(new CheckBoxList())
        {
            CheckBoxList list = (CheckBoxList)Input;
            list.RepeatLayout = RepeatLayout.Flow;
            list.RepeatDirection = RepeatDirection.Horizontal;
        }
    }
}
