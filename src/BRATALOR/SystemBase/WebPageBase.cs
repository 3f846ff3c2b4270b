using System;
using System.Web.UI.WebControls;

using BRATALOR.SystemWebComponent;
using BRATALOR.SystemWebComponent.DataAccess;
using BRATALOR.Utility.Tree;
using BRATALOR.Utility.Web;

namespace BRATALOR.SystemBase
{
    /// <summary>
    /// Base of the module pages: sends users who are not signed in to StakePage and,
    /// when showTree is set, shows the channel tree at the top of the form.
    /// Pages set the flags in their constructors.
    /// </summary>
    public class WebPageBase : System.Web.UI.Page
    {
        private const string TREE_ID = "tvChannelTree";
        private const string TREE_URL = "ChannelItemPage.aspx?NodeID=";

        protected string moduleCode;
        /// <summary>Show the channel tree.</summary>
        protected bool showTree;
        /// <summary>Each tree node links to ChannelItemPage.aspx?NodeID=id; otherwise nodes are plain text.</summary>
        protected bool doSwitchTree;
        /// <summary>Users other than XFADMIN see only the channels of ExtSessionData["ALLOWED_CHANNEL"].</summary>
        protected bool doTreeFilter;
        protected WebSessionState sessionState;

        protected override void OnPreInit(EventArgs e)
        {
            sessionState = Session["SessionState"] as WebSessionState;
            if (sessionState == null || !sessionState.IsLogin)
                Response.Redirect("~/BRATALOR/SystemWebApp/AppSystem/StakePage.aspx");
            base.OnPreInit(e);
        }

        /// <summary>
        /// Adds the tree on every request, before view state loads, so the control tree is the same on postbacks.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (showTree)
                ShowChannelTree();
        }

        private void ShowChannelTree()
        {
            TreeView tree = new TreeView();
            tree.ID = TREE_ID;
            tree.EnableViewState = false;
            // The form may be the master page's: resolve the node links from this page's folder.
            tree.TemplateControl = this;
            Form.Controls.AddAt(0, tree);

            TreeSet channels = new ResourceTreeDao(XFMainApplication.Instance.HibSessions)
                .GetResourceTreeSet(" where Code='CMSROOT'");
            if (doTreeFilter && sessionState.UserTypeCode != "XFADMIN")
                channels = FilterChannels(channels);

            WebsysUtility.FillTreeView(tree, channels, doSwitchTree ? TREE_URL : "", "");
            if (!doSwitchTree)
                SetPlainText(tree.Nodes);
        }

        /// <summary>
        /// The channels under (and including) the ';'-separated codes of ALLOWED_CHANNEL.
        /// </summary>
        private TreeSet FilterChannels(TreeSet channels)
        {
            object allowed;
            sessionState.ExtSessionData.TryGetValue("ALLOWED_CHANNEL", out allowed);
            string[] allowedCodes = Convert.ToString(allowed).Split(';');

            TreeSet result = new TreeSet();
            foreach (int id in channels.Ids)
            {
                string code = channels.GetCode(id);
                foreach (string allowedCode in allowedCodes)
                {
                    if (allowedCode != "" && channels.IsChildByCode(allowedCode, code))
                    {
                        result.Add(id, channels.GetParentId(id), code, channels.GetName(id));
                        break;
                    }
                }
            }
            return result;
        }

        private static void SetPlainText(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.SelectAction = TreeNodeSelectAction.None;
                SetPlainText(node.ChildNodes);
            }
        }
    }
}
