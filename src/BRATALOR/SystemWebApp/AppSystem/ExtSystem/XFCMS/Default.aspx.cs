/*
 * Code-behind for a page in the CMS module: the constructor sets the inherited moduleCode,
 * showTree, doSwitchTree and doTreeFilter fields, and the load handler does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace BRATALOR.SystemWebApp.AppSystem.ExtSystem.XFCMS
{
    public class Default : BRATALOR.SystemBase.WebPageBase
    {
        protected HtmlForm form1;
        protected Label lbHeader;
        protected Label Label2;
        protected Label lbDescription;

        /// <summary>
        /// These values are set in the constructor, so they are already in place before any page
        /// event runs.
        /// </summary>
        public Default()
        {
            moduleCode = Common.CMSConstant.CMS_MODULE_CODE;
            showTree = true;
            doSwitchTree = true;
            doTreeFilter = true;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
