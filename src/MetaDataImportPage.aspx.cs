/*
 * Imports content items from an uploaded export file into the channel named by ChannelID in the
 * query string. btnConfirm deserializes the file into a DataSet through XMLDataProcessor. For each
 * row of the first table it copies every column into a sorted list, sets ChannelID to the target
 * channel, drops MetaDataID and passes the list to MetaDataDao.AddMetaData. Page_Load fills the
 * captions from localized resources on first load.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml.XPath;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using BRATALOR.SystemBase;
using BRATALOR.CMS.DataAccess;
using Resources;

public partial class System_MetaDataImportPage : WebPageBase
{
    public System_MetaDataImportPage()
    {
        moduleCode = BRATALOR.SystemWebApp.AppSystem.ExtSystem.XFCMS.Common.CMSConstant.CMS_MODULE_CODE;
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            CMSResourceManager smgr = CMSResourceManager.GetInstance();

            lblSelectFile.Text = smgr.GetLocaleString("TXT_LBL_SELECT_FILE");
            btnConfirm.Text = smgr.GetLocaleString("TXT_BTN_CONFIRM");
            btnBack.Text = smgr.GetLocaleString("TXT_BTN_BACK");

        }
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("ChannelItemPage.aspx?NodeID=" + Request.QueryString["ChannelID"]);
    }

    protected void btnConfirm_Click(object sender, EventArgs e)
    {
        //如果没有选择文件，则返回
        if (flUpload.PostedFile.ContentLength == 0) return;

        // DeSerialize throws for an upload that is not a SOAP envelope or that names a type
        // outside its binder's list; the as cast gives null for any result that is not a DataSet.
        DataSet ds = XMLDataProcessor.DeSerialize(flUpload.PostedFile.InputStream) as DataSet;
        MetaDataDao dao = new MetaDataDao(XFWebApplication.Instance.ConnectionString);
        DataTable dt = ds.Tables[0];

        string[] columnNames = new string[dt.Columns.Count];
        for (int i = 0; i < dt.Columns.Count; i++)
        {
            columnNames[i] = dt.Columns[i].ColumnName;
        }

        //更改当前页面的频道编号为当前选择的频道编号
        System.Collections.SortedList sl = new System.Collections.SortedList();
        string newChannelId = this.Request.QueryString["ChannelID"];

        //some datatables have one record while some has more than one record

        foreach (DataRow row in ds.Tables[0].Rows)
        {
            foreach (string columnName in columnNames)
            {
                // SortedList.Add throws on a duplicate key, so the list must be empty when each
                // row begins.
                sl.Add(columnName, row[columnName]);
            }

            //change the channel id of the item to be added
            if (sl.Contains("ChannelID"))
                sl["ChannelID"] = newChannelId;
            else
                sl.Add("ChannelID", newChannelId);

            //remove the MetaDataId if there is any, it should not exist at this moment
            sl.Remove("MetaDataID");

            // insert each record into the db
            dao.AddMetaData(sl);
            // The list is cleared after each insert, so the Add calls for the next row start from
            // an empty list.
            sl.Clear();
        }
    }
}
