/*
 * Imports content rows into a chosen CMS channel from an uploaded XML file. Page_Load fills the
 * channel tree on the first request, and btnImport_Click reads the file and adds one record per
 * row element through MetaDataDao. Any failure is reported through cvPage as a file format error.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Xml;

using Resources;

using BRATALOR.Utility.Web;
using BRATALOR.SystemBase;
using BRATALOR.SystemWebComponent;
using BRATALOR.SystemWebComponent.DataAccess;
using BRATALOR.SystemWebComponent.Model;
using BRATALOR.CMS.DataAccess;
using BRATALOR.CMS.Model;

/// <summary>
/// 页面功能：导入文件。 import.aspx 
/// 日期：2006-11-06 
/// 版本：BRATALOR.0
/// </summary>
public class System_ImportMetaDataPage : WebPageBase 
{  
    protected ValidationSummary vsPage;
    protected CustomValidator cvPage;
    protected Label lblSelectChannel;
    protected TreeView tvChannel;
    protected Label lblUploadFile;
    protected HtmlInputFile flUpload;
    protected Button btnImport;

    public System_ImportMetaDataPage()
    {
        moduleCode = BRATALOR.SystemWebApp.AppSystem.ExtSystem.XFCMS.Common.CMSConstant.CMS_MODULE_CODE;
    }

    #region  Event Handles
    protected void Page_Load(object sender, EventArgs e)
    { 
        if (!Page.IsPostBack)
        {
            CMSResourceManager resource = CMSResourceManager.GetInstance();
            
            //set label text 
            lblSelectChannel.Text = resource.GetLocaleString("TXT_LBL_SELECT_CHANNEL");
            lblUploadFile.Text = resource.GetLocaleString("TXT_LBL_SELECT_FILE");
            btnImport.Text = resource.GetLocaleString("TXT_BTN_IMPORT");

            //the channels to import into
            ResourceTreeDao treeDao = new ResourceTreeDao(XFMainApplication.Instance.HibSessions);
            WebsysUtility.FillTreeView(tvChannel, treeDao.GetResourceTreeSet(" where Code='CMSROOT'"), "", "");
        }
    }

    protected void btnImport_Click(object sender, EventArgs e)
    {
        // get uploaded file
        if (flUpload.PostedFile.ContentLength == 0)
        {
            // An empty upload does nothing and shows no message.
            return;
        }

        try
        {
            MetaDataDao dao = new MetaDataDao(XFWebApplication.Instance.ConnectionString);

            SortedList list = new SortedList();
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external entities and DTDs that the file refers to are not
            // fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(flUpload.PostedFile.InputStream);

            // Rows are the children of the root's first child; each column element names its
            // database column in a DBColumn attribute and carries the value as inner text.
            foreach (XmlNode row in xmlDoc.DocumentElement.ChildNodes[0].ChildNodes)
            {
                list.Clear();
                //the selected channel, channel 11 when none is selected
                list.Add("ChannelID", tvChannel.SelectedNode == null ? 11 : Convert.ToInt32(tvChannel.SelectedValue));
                foreach (XmlNode col in row.ChildNodes)
                {
                    // SortedList.Add throws on a repeated key, so a duplicate DBColumn, or one
                    // named ChannelID, ends the import in the catch below; a missing DBColumn
                    // attribute throws as well.
                    list.Add(col.Attributes["DBColumn"].Value, col.InnerText);
                }

                // Rows added before a failure stay added, because the catch does not undo them.
                dao.AddMetaData(list);
            }
        }
        catch (Exception)
        {
            cvPage.ErrorMessage = CMSResourceManager.GetInstance().GetLocaleString("MSG_FILE_FORMAT_ERROR");
            cvPage.IsValid = false;
        }
    }

    #endregion
}
