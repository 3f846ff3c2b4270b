/*
 * Master page that shows the current channel and switches the interface language. On first load it
 * takes ChannelID, or NodeID when ChannelID is absent, looks up that resource tree node and shows
 * its name beside a localized caption. Each language button sets CMSResourceManager's default
 * locale and then redirects to the same raw URL, so the page is built again in that language.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Resources;
using BRATALOR.SystemWebComponent;
using System.Collections.Generic;

public partial class System_Common_PageMaster : System.Web.UI.MasterPage
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            string channelId = this.Request.QueryString["ChannelID"];

            if (channelId == null)
                channelId = this.Request.QueryString["NodeID"];

            lblCurrentChannel.Text = CMSResourceManager.GetInstance().GetLocaleString("TXT_LBL_CURRENT_CHANNEL");

            if (channelId != null)
            {
                long nodeId;
                // A non-numeric id parses to 0, so the lookup runs for node 0 instead of throwing.
                long.TryParse(channelId, out nodeId);

                BRATALOR.SystemWebComponent.DataAccess.ResourceTreeDao dao = new BRATALOR.SystemWebComponent.DataAccess.ResourceTreeDao(XFMainApplication.Instance.HibSessions);
                IList chList = dao.GetResourceTreeNodes(" where ResourceTreeID=" + nodeId);

                //no channel has that id: the channel name stays empty
                if (chList.Count > 0)
                {
                    BRATALOR.SystemWebComponent.Model.SYS_ResourceTree chMdl = chList[0] as BRATALOR.SystemWebComponent.Model.SYS_ResourceTree;

                    lblChnlName.Text = chMdl.Name;
                }
                
            }


        }
    }
    protected void btnChinese_Click(object sender, EventArgs e)
    {
        //设置为默认的语言环境:中文
        CMSResourceManager.SetDefaultResourceManager("zh", "cn");
        // Redirecting to RawUrl keeps the query string, so the same channel is still shown after
        // the switch.
        this.Response.Redirect(this.Request.RawUrl);
    }
    protected void btnEnglish_Click(object sender, EventArgs e)
    {
        //设置为默认的语言环境:英语
        CMSResourceManager.SetDefaultResourceManager("en", "US");
        this.Response.Redirect(this.Request.RawUrl);
    }
}
