using System.Web.UI.WebControls;

namespace BRATALOR.CMS.Controls
{
    /// <summary>
    /// A drop-down of the field's lookups (DROPDOWN, TREELOOKUP).
    /// </summary>
    public class CCDropDownList : CCBase
    {
        public CCDropDownList()
            : base(new DropDownList())
        {
        }
    }
}
