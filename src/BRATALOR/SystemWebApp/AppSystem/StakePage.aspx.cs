/*
 * Test page that sets up a logged-in session by hand. Page_Load fills the text box with a
 * localized message. btnInit builds a WebSessionState for user 1, with a fixed user type code and
 * rights string, and stores it under Session["SessionState"]. btnGo only redirects to a channel
 * item page and creates no state itself.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using BRATALOR.SystemBase;
using BRATALOR.SystemWebComponent.Model;

namespace BRATALOR.SystemWebApp.AppSystem
{
    public partial class StakePage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on every request, postbacks included, so the box is reset each time to the
            // resource string for key MSG_BE_INTEGER.
            tbTest.Text = Resources.CMSResourceManager.GetInstance().GetLocaleString("MSG_BE_INTEGER");
        }
        protected void btnInit_Click(object sender, EventArgs e)
        {
            WebSessionState state = new WebSessionState();
            state.IsLogin = true;
            state.UserID = 1;
            state.UserName = "admin";
            state.UserTypeCode = "XFADMIN";

            // All rights are held in one string under the USER_RIGHT key, each one ending with a
            // semicolon.
            state.ExtSessionData.Add("USER_RIGHT", "NEW;VERIFY;MARK;DELETE;UPDATE;IMPORT;EXPORT;WORD;");

            System.Collections.Generic.List<AppModuleMdl> moduleMdlList=new System.Collections.Generic.List<AppModuleMdl>();
            // An empty module list is assigned, not null.
            state.UserModuleList = moduleMdlList;

            this.Session["SessionState"] = state;
        }
        protected void btnGo_Click(object sender, EventArgs e)
        {
            // The URL is relative, so it resolves against this page's folder, and NodeId is fixed
            // at 56.
            this.Response.Redirect("ExtSystem/XFCMS/ChannelItemPage.aspx?NodeId=56");
        }
    }
}
