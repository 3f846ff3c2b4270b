/*
 * Lists the field definitions of the channel named by the ChannelID query value in a grid, and
 * lets the user add, edit, delete, export them as XML or import them from an uploaded XML file.
 * The grid is bound only on the first request. Edit and add go to the edit page by redirect, and
 * delete redirects back here so the list is loaded again. Import saves each definition under the
 * current channel and rewrites lookup parent IDs to the newly assigned IDs.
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
using BRATALOR.CMS.DataAccess;
using BRATALOR.SystemWebComponent;
using BRATALOR.SystemBase;

using BRATALOR.Utility.Web;
using BRATALOR.CMS.Model;
using System.IO;

public class System_FieldDefinitionMainPage : WebPageBase
{
    protected ValidationSummary vsPage;
    protected CustomValidator cvPage;
    protected Label lblSelectFile;
    protected FileUpload flUpload;
    protected Button btnImport;
    protected GridView gvData;
    protected Button btnNew;
    protected Button btnExport;

    private string channelId;
    public System_FieldDefinitionMainPage()
    {
        moduleCode = BRATALOR.SystemWebApp.AppSystem.ExtSystem.XFCMS.Common.CMSConstant.CMS_MODULE_CODE;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        this.channelId = Request.QueryString["ChannelID"];
        if (!this.Page.IsPostBack)
        {
            CMSResourceManager manager = CMSResourceManager.GetInstance();
            this.lblSelectFile.Text = manager.GetLocaleString("TXT_LBL_SELECT_FILE");
            this.btnImport.Text = manager.GetLocaleString("TXT_BTN_IMPORT");
            this.btnNew.Text = manager.GetLocaleString("TXT_BTN_NEW");
            this.btnExport.Text = manager.GetLocaleString("TXT_BTN_EXPORT");
            FieldDefinitionDao fieldDao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
            int channelNumber;
            // If ChannelID is missing or not numeric, TryParse leaves 0, so the filter becomes
            // "where ChannelID=0"; only an integer is put into the filter text.
            int.TryParse(channelId, out channelNumber);
            gvData.DataSource = fieldDao.GetFieldDefinition("where ChannelID=" + channelNumber);
            gvData.DataBind();
        }
    } 

    #region "GridView事件"
    protected void gvData_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // The ID is read from the first cell's text, so the grid's first column must stay the ID
        // column, as the header captions in gvData_DataBound also assume.
        string id = gvData.Rows[e.NewEditIndex].Cells[0].Text;
        Response.Redirect("FieldDefinitionEditPage.aspx?action=edit&FieldDefinitionID=" + id + "&ChannelID=" + Request["ChannelID"]);
    }

    protected void gvData_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        string id = gvData.Rows[e.RowIndex].Cells[0].Text;
        FieldDefinitionDao fieldDao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
        int fieldDefinitionId;
        // An ID that does not parse becomes 0, and the delete filter then targets
        // FieldDefinitionID=0.
        int.TryParse(id, out fieldDefinitionId);
        fieldDao.DeleteFieldDefinition("where FieldDefinitionID=" + fieldDefinitionId);
        // Redirecting instead of rebinding starts a new request, so Page_Load binds the list again
        // without the deleted row.
        Response.Redirect("FieldDefinitionMainPage.aspx?ChannelID=" + Request["ChannelID"]);
    }
    #endregion

    protected void btnNew_Click(object sender, EventArgs e)
    {
        Response.Redirect("FieldDefinitionEditPage.aspx?action=add&ChannelID=" + Request["ChannelID"]);
    }
    protected void gvData_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Only rows whose fifth cell holds a lnkDelete link get the confirm prompt; other rows
        // return null here and are skipped.
        LinkButton lb = e.Row.Cells[4].FindControl("lnkDelete") as LinkButton;
        if (lb != null)
            lb.Attributes.Add("onClick", "return confirm('" + CMSResourceManager.GetInstance().GetLocaleString("MSG_CONFIRM_DELETE") + "');");
    }


   
    protected void btnExport_Click(object sender, EventArgs e)
    {
        FieldDefinitionDao defDao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
        int channelNumber;
        int.TryParse(Request.QueryString["ChannelID"], out channelNumber);
        IList list = defDao.GetFieldDefinition("where ChannelID=" + channelNumber);
        MemoryStream stream = XMLDataProcessor.Serialize(list);
        WebsysUtility.DownLoadFile(Response, stream, "ChannelDefinition.xml");
    }
   
    protected void btnImport_Click(object sender, EventArgs e)
    {
        // An empty or missing upload returns without a message.
        if (flUpload.PostedFile.ContentLength == 0)
            return;

        try
        {
            IList list = XMLDataProcessor.DeSerialize(flUpload.PostedFile.InputStream) as IList;
            FieldDefinitionDao defDao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
            Hashtable newParentIdTable = new Hashtable();
            // Each element is cast to CMS_FieldDefinition, so an element of another type throws
            // and is reported as a format error below.
            foreach (CMS_FieldDefinition def in list)
            {
                // A ChannelID that is not numeric throws here; a missing one gives 0.
                def.ChannelID = Convert.ToInt32(Request.QueryString["ChannelID"]);
                int id = defDao.AddFieldDefinition(def);

                foreach (CMS_FieldLookup lookup in def.FieldLookups)
                {

                    int fileLookupID = lookup.FieldLookupID;
                    lookup.FieldDefinitionID = id;
                    lookup.ChildNotes = null;

                    // The table maps lookup IDs from the file to the IDs saved in this import and
                    // is shared across all definitions. For example, if file lookup 5 was saved as
                    // 42, a later lookup with ParentID 5 gets 42. A parent that was not saved
                    // earlier makes the lookup a root with ParentID 0.
                    if (newParentIdTable.Contains(lookup.ParentID))
                    {
                       
                        lookup.ParentID = (int)newParentIdTable[lookup.ParentID];
                       
                    }
                    else
                    {
                        lookup.ParentID = 0;
                        
                    }
                    
                    int newFieldLookupID = defDao.AddFieldLookup(lookup);
                    // A lookup ID that appears twice in the file makes Add throw, which ends the
                    // import at that point.
                    newParentIdTable.Add(fileLookupID, newFieldLookupID);
                }
            }
        }
        catch (Exception)
        {
            // Any exception, including a failed save, shows this message. Definitions and lookups
            // saved before the failure remain saved.
            this.cvPage.ErrorMessage = CMSResourceManager.GetInstance().GetLocaleString("MSG_FILE_FORMAT_ERROR");
            this.cvPage.IsValid = false;
        }


    }

    protected void gvData_DataBound(object sender, EventArgs e)
    {
        GridViewRow row = gvData.HeaderRow;
        // HeaderRow can be null, for example when the grid has no header row to show.
        if (row == null)
            return;
        CMSResourceManager mgr = CMSResourceManager.GetInstance();
        // The captions are set by cell position, so their order must match the grid's column
        // order, from ID in cell 0 to Edit in cell 9.
        row.Cells[0].Text = mgr.GetLocaleString("TXT_LBL_ID");
        row.Cells[1].Text = mgr.GetLocaleString("TXT_LBL_TITLE");
        row.Cells[2].Text = mgr.GetLocaleString("TXT_LBL_MAPPED_FIELD_NAME");
        row.Cells[3].Text = mgr.GetLocaleString("TXT_LBL_TYPE");
        row.Cells[4].Text = mgr.GetLocaleString("TXT_LBL_ORDER");
        row.Cells[5].Text = mgr.GetLocaleString("TXT_LBL_IF_DISPLAYED");
        row.Cells[6].Text = mgr.GetLocaleString("TXT_LBL_IF_SEARCHED");
        row.Cells[7].Text = mgr.GetLocaleString("TXT_LBL_IF_ORDERED");
        row.Cells[8].Text = mgr.GetLocaleString("TXT_LBL_IF_WORDED");
		row.Cells[9].Text = mgr.GetLocaleString("TXT_LBL_EDIT");
    }
}
