/*
 * Edits one field definition of a channel. When editing, it also manages that definition's lookup
 * items, either as a flat list (a grid plus preview controls) or as a tree. Page_Load reads the
 * action, ChannelID and FieldDefinitionID from the query string on every request. On first load it
 * also localizes the labels, loads the definition and its lookups when editing, and lets
 * ShowControl choose the inputs and panels for the selected display type. Save handlers validate
 * through the single validator cvPage, write through FieldDefinitionDao, and then rebind with
 * ShowFieldLookups. Lookups can be exported to XML, and imported from nested XML as a tree.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

using BRATALOR.CMS.Model;
using BRATALOR.CMS.DataAccess;
using BRATALOR.SystemBase;
using BRATALOR.SystemWebComponent;
using BRATALOR.Utility.Web;
using BRATALOR.Utility;
using BRATALOR.Utility.Tree;
using Resources;

public class System_FieldDefinitionEditPage : WebPageBase
{
    /// <summary>
    /// These values are set by Page_Load on every request, before any event handler runs. Plain
    /// fields do not survive a postback. fieldDefinitionId stays 0 unless the action is edit.
    /// </summary>
    private string actionType;
    private int fieldDefinitionId;
    private string channelId;
    /// <summary>
    /// Set only by ShowFieldDefinition, which runs only on the first load of an edit. On postbacks
    /// this stays empty, so ShowControl leaves the sub-type radios as the user posted them, and the
    /// OPTIONBOX preview falls back to the radio list.
    /// </summary>
    private string subFieldType="";

    protected ValidationSummary vsPage;
    /// <summary>
    /// cvPage is the one validator that every validation path sets. Its error message and IsValid
    /// flag carry the result, which Page.IsValid then reflects.
    /// </summary>
    protected CustomValidator cvPage;
    protected Label lblTitle;
    protected TextBox txtDisplayName;
    protected Label lblDBField;
    protected TextBox txtColumnName;
    protected Label lblType;
    protected DropDownList ddlDisplayType;
    protected Label lblIfMulti;
    protected RadioButtonList rdIfMulti;
    protected RadioButtonList rdBoxType;
    protected Label lblSize;
    protected TextBox txtSize;
    protected Label lblHeight;
    protected TextBox txtHeight;
    protected Label lblOrder;
    protected TextBox txtOrder;
    protected Label lblRefChannel;
    protected TextBox txtRefData;
    protected DropDownList ddlRefChannel;
    protected Label lblIfSearchable;
    protected RadioButtonList rdoIsSearchable;
    protected Label lblIfSortable;
    protected RadioButtonList rdoIsSortable;
    protected Label lblIfInResult;
    protected RadioButtonList rdoIsShown;
    protected Label lblIfInWord;
    protected RadioButtonList rdoIsGenerated;
    protected Button btnSaveDefinition;
    protected Button btnBack;
    protected Panel pnlDetail;
    protected Label lblPreview;
    protected DropDownList ddlReview;
    protected ListBox lstReview;
    protected RadioButtonList rblReview;
    protected CheckBoxList cblReview;
    protected GridView gvLookup;
    protected Label lblAddNewItem;
    protected Label lblItemText;
    protected TextBox txtLookupText;
    protected Label lblItemValue;
    protected TextBox txtLookupValue;
    protected Label lblItemOrder;
    protected TextBox txtLookupOrder;
    protected Button btnSaveLookup;
    protected Panel pnlTree;
    protected TreeView tvReview;
    protected Button btnExport;
    protected FileUpload flUpload;
    protected Button btnImport;
    protected Label lblParentNode;
    protected DropDownList ddlParent;
    protected Label lblNodeCode;
    protected TextBox txtNodeValue;
    protected Label lblNodeName;
    protected TextBox txtNodeText;
    protected Label lblNodeOrder;
    protected TextBox txtNodeOrder;
    protected Button btnEditNode;
    protected Button btnAddNode;
    protected Button btnDeleteNode;
    protected System_Common_MetaDataFields ucMetaDataFields;

    public System_FieldDefinitionEditPage()
    {
        moduleCode = BRATALOR.SystemWebApp.AppSystem.ExtSystem.XFCMS.Common.CMSConstant.CMS_MODULE_CODE;
    }

    /// <summary>
    /// Runs after the event handlers, so it sees the posted sub-type. For TEXTBOX, size is disabled
    /// when ML is chosen and enabled otherwise. Other display types keep whatever ShowControl set.
    /// </summary>
    protected void Page_PreRender(object sender, EventArgs e)
    {
        if (ddlDisplayType.SelectedValue == "TEXTBOX" && rdIfMulti.SelectedValue == "ML")
            txtSize.Enabled = false;
        else if (ddlDisplayType.SelectedValue == "TEXTBOX")
            txtSize.Enabled = true;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        actionType = Request.QueryString["action"];
        channelId = Request.QueryString["ChannelID"];
        if (actionType == "edit")
        {
            // Convert.ToInt32 turns a missing parameter into 0. Non-numeric text throws a
            // FormatException.
            fieldDefinitionId = Convert.ToInt32(Request.QueryString["FieldDefinitionID"]);
        }
        
        // Labels are localized only on first load. On postbacks, view state restores the text they
        // were given here.
        if (!Page.IsPostBack)
        {
            CMSResourceManager cmsMan = CMSResourceManager.GetInstance();
            lblTitle.Text = cmsMan.GetLocaleString("TXT_LBL_TITLE");
            lblDBField.Text = cmsMan.GetLocaleString("TXT_LBL_MAPPED_FIELD_NAME");
            lblType.Text = cmsMan.GetLocaleString("TXT_LBL_TYPE");
            lblIfMulti.Text = cmsMan.GetLocaleString("TXT_LBL_IF_MULTIPLE_SELECTION");
            lblSize.Text = cmsMan.GetLocaleString("TXT_LBL_SIZE");
            lblHeight.Text = cmsMan.GetLocaleString("TXT_LBL_HEIGHT");
            lblOrder.Text = cmsMan.GetLocaleString("TXT_LBL_ORDER");
            lblRefChannel.Text = cmsMan.GetLocaleString("TXT_LBL_REF_CHANNEL");
            lblIfSearchable.Text = cmsMan.GetLocaleString("TXT_LBL_IF_SEARCHED");
            lblIfSortable.Text = cmsMan.GetLocaleString("TXT_LBL_IF_ORDERED");
            lblIfInResult.Text = cmsMan.GetLocaleString("TXT_LBL_IF_IN_RESULT");
            lblIfInWord.Text = cmsMan.GetLocaleString("TXT_LBL_IF_WORDED");
            btnSaveDefinition.Text = cmsMan.GetLocaleString("TXT_BTN_SAVE");
            btnBack.Text = cmsMan.GetLocaleString("TXT_BTN_BACK");
            lblPreview.Text = cmsMan.GetLocaleString("TXT_LBL_PREVIEW");
            lblAddNewItem.Text = cmsMan.GetLocaleString("TXT_LBL_ADD_ITEM");
            lblItemText.Text = cmsMan.GetLocaleString("TXT_LBL_TEXT");
            lblItemValue.Text = cmsMan.GetLocaleString("TXT_LBL_VALUE");
            lblItemOrder.Text = cmsMan.GetLocaleString("TXT_LBL_DISPLAYED_ORDER");
            btnSaveLookup.Text = cmsMan.GetLocaleString("TXT_BTN_SAVE");
            btnExport.Text = cmsMan.GetLocaleString("TXT_BTN_EXPORT");
            btnImport.Text = cmsMan.GetLocaleString("TXT_BTN_IMPORT");
            lblParentNode.Text = cmsMan.GetLocaleString("TXT_LBL_PARENT_NODE");
            lblNodeCode.Text = cmsMan.GetLocaleString("TXT_LBL_NODE_CODE");
            lblNodeName.Text = cmsMan.GetLocaleString("TXT_LBL_NODE_NAME");
            lblNodeOrder.Text = cmsMan.GetLocaleString("TXT_LBL_DISPLAYED_ORDER");
            btnEditNode.Text = cmsMan.GetLocaleString("TXT_BTN_UPDATE");
            btnAddNode.Text = cmsMan.GetLocaleString("TXT_BTN_ADD");
            btnDeleteNode.Text = cmsMan.GetLocaleString("TXT_BTN_DELETE");

            // Order matters. ShowFieldDefinition selects the display type and sets subFieldType,
            // and both ShowFieldLookups and ShowControl then read them.
            if (actionType == "edit")
            {
                ShowFieldDefinition();
                ShowFieldLookups();
            }
            ShowControl();
        }
    }

    private CMS_FieldDefinition GetFieldDefinition()
    {
        // The filter is built from the integer id, and the first returned row is cast to
        // CMS_FieldDefinition.
        string conditionSql = " where FieldDefinitionID=" + fieldDefinitionId;
        return new FieldDefinitionDao(XFMainApplication.Instance.HibSessions)
            .GetFieldDefinition(conditionSql)[0] as CMS_FieldDefinition;
    }

    /// <summary>
    /// Copies the stored definition into the form and passes the stored codes to
    /// SetListControlIndex for the display-type list and the four yes/no radio lists. The sub-type
    /// is trimmed before ShowControl compares it with values such as "CB".
    /// </summary>
    private void ShowFieldDefinition()
    {
        CMS_FieldDefinition model = GetFieldDefinition();
        txtDisplayName.Text = model.FieldDisplayName;
        txtColumnName.Text = model.FieldDbColumnName;
        txtHeight.Text = model.FieldHSize.ToString();
        txtSize.Text = model.FieldSize.ToString();
        txtOrder.Text = model.FieldOrder.ToString();
        WebsysUtility.SetListControlIndex(ddlDisplayType, model.FieldDisplayTypeCode);
        WebsysUtility.SetListControlIndex(rdoIsSearchable, model.IsSearchable);
        WebsysUtility.SetListControlIndex(rdoIsSortable, model.IsSortable);
        WebsysUtility.SetListControlIndex(rdoIsShown, model.IsShown);
        WebsysUtility.SetListControlIndex(rdoIsGenerated, model.IsGenerated);
        txtRefData.Text = model.RefData;
        subFieldType = model.SubTypeCode.Trim();
    }

    /// <summary>
    /// Maps the selected display type to the stored sub-type code. TEXTBOX and LISTBOX take
    /// rdIfMulti's value, OPTIONBOX takes rdBoxType's, and DROPDOWN and any other type keep "N/A".
    /// For example, OPTIONBOX with the "CB" item selected saves "CB", which later makes ShowControl
    /// preview with the check-box list.
    /// </summary>
    private string GetSubTypeCode()
    {
        string subTypeCode = "N/A";
        string displayTypeCode = ddlDisplayType.SelectedValue;
        if (displayTypeCode == "DROPDOWN")
        {
            
        }
        else if (displayTypeCode == "TEXTBOX" || displayTypeCode == "LISTBOX")
        {
            subTypeCode = rdIfMulti.SelectedValue;
        }
        else if (displayTypeCode == "OPTIONBOX")
        {
            subTypeCode = rdBoxType.SelectedValue;
        }
        return subTypeCode;
    }

    /// <summary>
    /// Rebinds every lookup view from a fresh query, which is why each lookup handler calls it
    /// after changing data. Types without lookups, such as TEXTBOX, leave the controls untouched. A
    /// single list feeds the previews, the grid and the parent drop-down, each showing LookupText
    /// with FieldLookupID as the item value.
    /// </summary>
    private void ShowFieldLookups()
    {
        string displayTypeCode = ddlDisplayType.SelectedValue;
        if (displayTypeCode == "DROPDOWN" || displayTypeCode == "LISTBOX" ||
                displayTypeCode == "OPTIONBOX" || displayTypeCode == "TREELOOKUP")
        {
            IList fieldLookups = GetFieldLookups();
            WebsysUtility.BindListControl(ddlReview, fieldLookups, "LookupText", "FieldLookupID");
            WebsysUtility.BindListControl(lstReview, fieldLookups, "LookupText", "FieldLookupID");
            WebsysUtility.BindListControl(rblReview, fieldLookups, "LookupText", "FieldLookupID");
            WebsysUtility.BindListControl(cblReview, fieldLookups, "LookupText", "FieldLookupID");
            WebsysUtility.BindListControl(ddlParent, fieldLookups, "LookupText", "FieldLookupID");

            gvLookup.DataSource = fieldLookups;
            gvLookup.DataBind();

            // Only tree lookups also rebuild tvReview from the DAO's TreeSet. A null set leaves
            // the tree as it was.
            if (displayTypeCode == "TREELOOKUP")
            {
                FieldDefinitionDao dao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
                TreeSet treeSet =
                    dao.GetLookupTree("where FieldDefinitionID=" + fieldDefinitionId);
                if(treeSet!=null)
                    WebsysUtility.FillTreeView(tvReview, treeSet, "", "");
            }
        }
    }

    private IList GetFieldLookups()
    {
        // In add mode fieldDefinitionId is 0, so this filter becomes FieldDefinitionID=0.
        string conditionSql = "where FieldDefinitionID=" + fieldDefinitionId;
        return new FieldDefinitionDao(XFMainApplication.Instance.HibSessions)
            .GetFieldLookup(conditionSql);
    }

    /// <summary>
    /// First resets every type-dependent control to disabled or hidden, then turns on only what the
    /// selected type needs, so controls from a previously chosen type do not stay visible. Example:
    /// LISTBOX in edit mode enables height but not size, shows rdIfMulti under the multiple-line
    /// label, and shows pnlDetail with only lstReview visible.
    /// </summary>
    private void ShowControl()
    {
        string displayTypeCode = ddlDisplayType.SelectedValue;
        txtSize.Enabled = false;
        txtHeight.Enabled = false;
        if (displayTypeCode == "TEXTBOX")
            txtSize.Enabled = true;
        if (displayTypeCode == "LISTBOX" || displayTypeCode=="TEXTBOX" || displayTypeCode=="HTMLBOX")
            txtHeight.Enabled = true;

        lblIfMulti.Visible = false;
        rdBoxType.Visible = false;
        rdIfMulti.Visible = false;
        lblRefChannel.Visible = false;
        txtRefData.Visible = false;
        if (displayTypeCode == "TEXTBOX" || displayTypeCode == "LISTBOX")
        {
            // An empty subFieldType, as on any postback, leaves the posted radio choice in place.
            if (subFieldType != "")
                WebsysUtility.SetListControlIndex(rdIfMulti, subFieldType);
            lblIfMulti.Text = CMSResourceManager.GetInstance()
                .GetLocaleString("TXT_LBL_IF_MULTIPLE_LINE");
            lblIfMulti.Visible = true;
            rdIfMulti.Visible = true;
        }
        else if (displayTypeCode == "OPTIONBOX")
        {
            if (subFieldType != "")
                WebsysUtility.SetListControlIndex(rdBoxType, subFieldType);
            // OPTIONBOX reuses lblIfMulti, relabelled for multiple selection, and shows rdBoxType
            // instead of rdIfMulti.
            lblIfMulti.Text = CMSResourceManager.GetInstance()
                .GetLocaleString("TXT_LBL_IF_MULTIPLE_SELECTION");
            lblIfMulti.Visible = true;
            rdBoxType.Visible = true;
        }
        else if (displayTypeCode == "DOCUMENT")
        {
            lblRefChannel.Visible = true;
            txtRefData.Visible = true;
        }

        pnlDetail.Visible = false;
        pnlTree.Visible = false;
        ucMetaDataFields.Visible = false;
        // Lookup panels appear only when editing, because lookups are saved under
        // fieldDefinitionId, which is set only in edit mode. Adding shows the metadata field
        // control instead.
        if (actionType == "edit")
        {
            if (displayTypeCode == "DROPDOWN"
                || displayTypeCode == "LISTBOX" || displayTypeCode == "OPTIONBOX")
            {
                pnlDetail.Visible = true;
                ddlReview.Visible = false;
                lstReview.Visible = false;
                rblReview.Visible = false;
                cblReview.Visible = false;
                if (displayTypeCode == "DROPDOWN")
                {
                    ddlReview.Visible = true;
                }
                else if(displayTypeCode == "LISTBOX")
                {
                    lstReview.Visible = true;
                }
                else if (displayTypeCode == "OPTIONBOX")
                {
                    // "CB" selects the check-box preview. Any other sub-type, including the empty
                    // value seen on postbacks, selects the radio list.
                    if (subFieldType == "CB")
                        cblReview.Visible = true;
                    else
                        rblReview.Visible = true;
                }
            }
            else if (displayTypeCode == "TREELOOKUP")
            {
                pnlTree.Visible = true;
            }
        }
        else if (actionType == "add")
        {
            ucMetaDataFields.Visible = true;
        }
    }

    /// <summary>
    /// Always a postback, so subFieldType is empty here and the sub-type radios keep their posted
    /// values.
    /// </summary>
    protected void ddlDisplayType_SelectedIndexChanged(object sender, EventArgs e)
    {
        ShowControl();
    }

    /// <summary>
    /// Validation runs first and marks cvPage, so Page.IsValid turns false. The Convert calls below
    /// therefore run only after each number has passed IsInteger.
    /// </summary>
    protected void btnSaveDefinition_Click(object sender, EventArgs e)
    {
        string strDisplayName = txtDisplayName.Text.Trim();
        string strColumnName = txtColumnName.Text.Trim();
        string strSize = txtSize.Text.Trim();
        string strHeight = txtHeight.Text.Trim();
        string strOrder = txtOrder.Text.Trim();
        DefinitionValidation(strDisplayName, strColumnName, strSize, strHeight, strOrder);

        if (!Page.IsValid)
            return;
        // A new model is filled from the form. On edit it replaces the stored values, including
        // the SubTypeCode worked out by GetSubTypeCode.
        CMS_FieldDefinition model = new CMS_FieldDefinition();
        FieldDefinitionDao dao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
        model.FieldDbColumnName = strColumnName;
        model.FieldDisplayName = strDisplayName;
        model.FieldDisplayTypeCode = ddlDisplayType.SelectedValue;
        model.FieldHSize = Convert.ToInt32(strHeight);
        model.FieldSize = Convert.ToInt32(strSize);
        model.FieldOrder = Convert.ToInt32(strOrder);
        model.SubTypeCode = GetSubTypeCode();
        model.ChannelID = Convert.ToInt32(channelId);
        model.IsSearchable = rdoIsSearchable.SelectedValue;
        model.IsSortable = rdoIsSortable.SelectedValue;
        model.IsShown = rdoIsShown.SelectedValue;
        model.IsGenerated = rdoIsGenerated.SelectedValue;
        // RefData is assigned only when its input is visible, which happens only for DOCUMENT.
        // Otherwise the new model's RefData is left unassigned.
        if (txtRefData.Visible)
            model.RefData = txtRefData.Text.Trim();

        // An action other than add or edit saves nothing but still redirects.
        if (actionType == "add")
            dao.AddFieldDefinition(model);
        else if (actionType == "edit")
        {
            model.FieldDefinitionID = fieldDefinitionId;
            dao.UpdateFieldDefinition(model);
        }
        Response.Redirect("FieldDefinitionMainPage.aspx" + "?ChannelID=" + 
            Request.QueryString["ChannelID"]);
    }

    /// <summary>
    /// Adds a flat lookup under the current definition without setting ParentID, then rebinds every
    /// view so the new item appears.
    /// </summary>
    protected void btnSaveLookup_Click(object sender, EventArgs e)
    {
        string strText = txtLookupText.Text.Trim();
        string strValue = txtLookupValue.Text.Trim();
        string strOrder = txtLookupOrder.Text.Trim();
        LookupValidation(strText, strValue, strOrder);

        if (!Page.IsValid)
            return;

        CMS_FieldLookup model = new CMS_FieldLookup();
        FieldDefinitionDao dao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
        model.FieldDefinitionID = fieldDefinitionId;
        model.LookupText = strText;
        model.LookupValue = strValue;
        model.LookupOrder = Convert.ToInt32(strOrder);
        dao.AddFieldLookup(model);

        ShowFieldLookups();
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("FieldDefinitionMainPage.aspx" + "?ChannelID=" +
            Request.QueryString["ChannelID"]);
    }

    /// <summary>
    /// Setting EditIndex alone does not switch the row into edit mode. The grid must be rebound,
    /// which ShowFieldLookups does.
    /// </summary>
    protected void gvLookup_RowEditing(object sender, GridViewEditEventArgs e)
    {
        gvLookup.EditIndex = e.NewEditIndex;
        ShowFieldLookups();
    }

    protected void gvLookup_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        FieldDefinitionDao dao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
        // The deleted row's data key is converted to an int and used as the lookup id.
        string fieldLookupId = gvLookup.DataKeys[e.RowIndex].Value.ToString();
        dao.DeleteFieldLookup(Convert.ToInt32(fieldLookupId));
        ShowFieldLookups();
    }

    protected void gvLookup_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // -1 takes the grid out of edit mode, and the rebind redraws the row read-only.
        gvLookup.EditIndex = -1;
        ShowFieldLookups();
    }

    /// <summary>
    /// Reads the edited row through EditIndex: text and value from the first two cells, and order
    /// from a text box in the third. After a successful update the grid leaves edit mode and is
    /// rebound.
    /// </summary>
    protected void gvLookup_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        GridViewRow currow = gvLookup.Rows[gvLookup.EditIndex];
        string strText = WebsysUtility.GetCellItemTextValue(currow.Cells[0]);
        string strValue = WebsysUtility.GetCellItemTextValue(currow.Cells[1]);
        string strOrder = WebsysUtility.GetCellItemTextBoxValue(currow.Cells[2]);
        LookupValidation(strText, strValue, strOrder);

        if (!Page.IsValid)
            return;

        CMS_FieldLookup model = new CMS_FieldLookup();
        FieldDefinitionDao dao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
        model.LookupText = strText;
        model.LookupValue = strValue;
        model.FieldLookupID = Convert.ToInt32(gvLookup.DataKeys[currow.RowIndex].Value);
        model.LookupOrder = Convert.ToInt32(strOrder);
        model.FieldDefinitionID = fieldDefinitionId;
        dao.UpdateFieldLookup(model);

        gvLookup.EditIndex = -1;
        ShowFieldLookups();
    }

    /// <summary>
    /// Updates the lookup selected in ddlParent, which tvReview_SelectedNodeChanged keeps in step
    /// with the clicked tree node. The stored record is loaded first, so fields not on the form,
    /// such as ParentID, keep their values.
    /// </summary>
    protected void btnEditNode_Click(object sender, EventArgs e)
    {
        string strText = txtNodeText.Text.Trim();
        string strValue = txtNodeValue.Text.Trim();
        string strOrder = txtNodeOrder.Text.Trim();
        LookupValidation(strText, strValue, strOrder);

        if (!Page.IsValid)
            return;
        CMS_FieldLookup model = null;
        FieldDefinitionDao dao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
        model = dao.GetFieldLookup("where FieldLookupID=" + Convert.ToInt32(ddlParent.SelectedValue))[0]
            as CMS_FieldLookup;
        model.LookupText = strText;
        model.LookupValue = strValue;
        model.LookupOrder = Convert.ToInt32(strOrder);
        model.FieldDefinitionID = fieldDefinitionId;
        dao.UpdateFieldLookup(model);
        ShowFieldLookups();
    }

    /// <summary>
    /// The lookup selected in ddlParent becomes the parent of the new node, and an empty selection
    /// makes a root with ParentID 0. Example: with lookup 12 selected, the new node is saved with
    /// ParentID 12.
    /// </summary>
    protected void btnAddNode_Click(object sender, EventArgs e)
    {
        string strText = txtNodeText.Text.Trim();
        string strValue = txtNodeValue.Text.Trim();
        string strOrder = txtNodeOrder.Text.Trim();
        LookupValidation(strText, strValue, strOrder);

        if (!Page.IsValid)
            return;
        CMS_FieldLookup model = new CMS_FieldLookup();
        FieldDefinitionDao dao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
        model.ParentID = 0;
        if (ddlParent.SelectedValue != "")
            model.ParentID = Convert.ToInt32(ddlParent.SelectedValue);
        model.LookupText = strText;
        model.LookupValue = strValue;
        model.LookupOrder = Convert.ToInt32(strOrder);
        model.FieldDefinitionID = fieldDefinitionId;
        dao.AddFieldLookup(model);
        ShowFieldLookups();
    }

    /// <summary>
    /// Deletes the lookup whose id is selected in ddlParent, then rebinds the list, grid and tree.
    /// </summary>
    protected void btnDeleteNode_Click(object sender, EventArgs e)
    {
        FieldDefinitionDao dao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
        dao.DeleteFieldLookup(Convert.ToInt32(ddlParent.SelectedValue));
        ShowFieldLookups();
    }

    /// <summary>
    /// Copies the node text and value inputs and the current definition id onto the given lookup.
    /// Order and parent are left as they were.
    /// </summary>
    private void InitTreeNode(CMS_FieldLookup fieldLookup)
    {
        fieldLookup.LookupText = txtNodeText.Text.Trim();
        fieldLookup.LookupValue = txtNodeValue.Text.Trim();
        fieldLookup.FieldDefinitionID = fieldDefinitionId;
    }

    /// <summary>
    /// The clicked node's value is used as a FieldLookupID. The record's value, text and order are
    /// loaded into the node inputs, and ddlParent is pointed at the same id. As a result, Update
    /// and Delete then act on this node, and Add creates a child of it.
    /// </summary>
    protected void tvReview_SelectedNodeChanged(object sender, EventArgs e)
    {
        FieldDefinitionDao dao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
        string strValue = tvReview.SelectedNode.Value;
        CMS_FieldLookup fieldLookup = dao.GetFieldLookup("where FieldLookupID=" +
            Convert.ToInt32(strValue))[0] as CMS_FieldLookup;
        txtNodeValue.Text = fieldLookup.LookupValue;
        txtNodeText.Text = fieldLookup.LookupText;
        txtNodeOrder.Text = fieldLookup.LookupOrder.ToString();
        WebsysUtility.SetListControlIndex(ddlParent, strValue);
    }

    #region validations
    /// <summary>
    /// Checks run in a fixed order and stop at the first failure, so only one message is shown.
    /// Example: an empty size together with a non-integer height reports only MSG_SIZE_REQUIRED.
    /// When every check passes, cvPage is left untouched.
    /// </summary>
    private void DefinitionValidation(string strDisplayName, string strColumnName, 
        string strSize, string strHeight, string strOrder)
    {
        CMSResourceManager cmsMan = CMSResourceManager.GetInstance();

        if (strDisplayName == "")
        {
            cvPage.ErrorMessage = cmsMan.GetLocaleString("MSG_TITLE_REQUIRED");
            cvPage.IsValid = false;
        }
        else if(strColumnName == "")
        {
            cvPage.ErrorMessage = cmsMan.GetLocaleString("MSG_DB_FILED_REQUIRED");
            cvPage.IsValid = false;
        }
        else if (strSize == "")
        {
            cvPage.ErrorMessage = cmsMan.GetLocaleString("MSG_SIZE_REQUIRED");
            cvPage.IsValid = false;
        }
        else if (!ValidationUtility.IsInteger(strSize))
        {
            cvPage.ErrorMessage = cmsMan.GetLocaleString("MSG_SIZE_BE_INTEGER");
            cvPage.IsValid = false;
        }
        else if (strHeight == "")
        {
            cvPage.ErrorMessage = cmsMan.GetLocaleString("MSG_HEIGHT_REQUIRED");
            cvPage.IsValid = false;
        }
        else if (!ValidationUtility.IsInteger(strHeight))
        {
            cvPage.ErrorMessage = cmsMan.GetLocaleString("MSG_HEIGHT_BE_INTEGER");
            cvPage.IsValid = false;
        }
        else if (strOrder == "")
        {
            cvPage.ErrorMessage = cmsMan.GetLocaleString("MSG_ORDER_REQUIRED");
            cvPage.IsValid = false;
        }
        else if (!ValidationUtility.IsInteger(strOrder))
        {
            cvPage.ErrorMessage = cmsMan.GetLocaleString("MSG_ORDER_BE_INTEGER");
            cvPage.IsValid = false;
        }
    }

    /// <summary>
    /// Same first-failure rule as DefinitionValidation. Text and value only need to be non-empty,
    /// and only the order must be an integer.
    /// </summary>
    private void LookupValidation(string strText, string strValue, string strOrder)
    {
        CMSResourceManager cmsMan = CMSResourceManager.GetInstance();

        if (strText == "")
        {
            cvPage.ErrorMessage = cmsMan.GetLocaleString("MSG_TEXT_REQUIRED");
            cvPage.IsValid = false;
        }
        else if (strValue == "")
        {
            cvPage.ErrorMessage = cmsMan.GetLocaleString("MSG_VALUE_REQUIRED");
            cvPage.IsValid = false;
        }
        else if (strOrder == "")
        {
            cvPage.ErrorMessage = cmsMan.GetLocaleString("MSG_ORDER_REQUIRED");
            cvPage.IsValid = false;
        }
        else if (!ValidationUtility.IsInteger(strOrder))
        {
            cvPage.ErrorMessage = cmsMan.GetLocaleString("MSG_ORDER_BE_INTEGER");
            cvPage.IsValid = false;
        }
    }
    #endregion

    /// <summary>
    /// Serializes every lookup of the current definition with XMLDataProcessor and sends the stream
    /// to the browser as FieldLookup.xml.
    /// </summary>
    protected void btnExport_Click(Object sender, EventArgs e)
    {
        IList fieldLookups = GetFieldLookups();
        System.IO.MemoryStream stream = XMLDataProcessor.Serialize(fieldLookups);
        WebsysUtility.DownLoadFile(Response, stream, "FieldLookup.xml");
    }

    protected void btnImport_Click(Object sender, EventArgs e)
    {
        HttpPostedFile file = flUpload.PostedFile;

        // A missing or empty upload is reported through cvPage, and nothing is imported.
        if (file == null || file.ContentLength == 0)
        {
            cvPage.ErrorMessage = CMSResourceManager.GetInstance().GetLocaleString("TXT_LBL_SELECT_FILE");
            cvPage.IsValid = false;
            return;
        }

        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the uploaded file are not
        // fetched while loading.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(file.InputStream);
        // The first child of the document element is the top node, whatever comes before it.
        // Each node needs "order", "name" and "code" attributes. A missing one throws, and a
        // non-integer order fails in Convert.ToInt32.
        XmlNode rootNode = xmlDoc.DocumentElement.FirstChild;
        string nodeOrder = rootNode.Attributes["order"].Value;
        string nodeText = rootNode.Attributes["name"].Value;
        string nodeValue = rootNode.Attributes["code"].Value;

        CMS_FieldLookup model = new CMS_FieldLookup();
        FieldDefinitionDao dao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
        model.ParentID = 0;
        model.LookupText = nodeText;
        model.LookupValue = nodeValue;
        model.LookupOrder = Convert.ToInt32(nodeOrder);
        model.FieldDefinitionID = fieldDefinitionId;
        // The id returned by AddFieldLookup becomes the parent id for the next level of the tree.
        int parentId = dao.AddFieldLookup(model);
        FillTreeSet(rootNode, dao, parentId);
        ShowFieldLookups();
    }

    /// <summary>
    /// Walks the XML depth-first. Each child element is saved under parentId, and then its own
    /// children are saved under the id just returned. Example: under root 50 with children A and B,
    /// A is saved with ParentID 50; if A gets id 51, A's children get ParentID 51, and only then is
    /// B saved with ParentID 50. Every child node is read, so below the top node there should be
    /// only elements carrying these attributes.
    /// </summary>
    private void FillTreeSet(XmlNode node, FieldDefinitionDao dao, int parentId)
    {
        CMS_FieldLookup model = null;
        foreach (XmlNode cNode in node.ChildNodes)
        {
            string nodeOrder = cNode.Attributes["order"].Value;
            string nodeText = cNode.Attributes["name"].Value;
            string nodeValue = cNode.Attributes["code"].Value;

            model = new CMS_FieldLookup();
            model.ParentID = parentId;
            model.LookupText = nodeText;
            model.LookupValue = nodeValue;
            model.LookupOrder = Convert.ToInt32(nodeOrder);
            model.FieldDefinitionID = fieldDefinitionId;
            int newParentId = dao.AddFieldLookup(model);
            FillTreeSet(cNode, dao, newParentId);
        }
    }

    /// <summary>
    /// Runs for every row, including the header. Only rows whose fourth cell holds lnkDelete get
    /// the confirm prompt, and cancelling that prompt returns false, which stops the delete
    /// postback.
    /// </summary>
    protected void gvLookup_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        LinkButton lnkDelete = e.Row.Cells[3].FindControl("lnkDelete") as LinkButton;
        if (lnkDelete != null)
            lnkDelete.Attributes.Add("onClick", "return confirm('" + CMSResourceManager.GetInstance().
                GetLocaleString("MSG_CONFIRM_DELETE") + "');");
    }

    protected void gvLookup_DataBound(object sender, EventArgs e)
    {
        // Runs after each bind, so the header texts are reapplied on every rebind. When there is
        // no header row, nothing is changed.
        GridViewRow headerRow = gvLookup.HeaderRow;
        if (headerRow == null)
            return;
        CMSResourceManager cmsMan = CMSResourceManager.GetInstance();
        headerRow.Cells[0].Text = cmsMan.GetLocaleString("TXT_LBL_TEXT");
        headerRow.Cells[1].Text = cmsMan.GetLocaleString("TXT_LBL_VALUE");
        headerRow.Cells[2].Text = cmsMan.GetLocaleString("TXT_LBL_ORDER");
        headerRow.Cells[3].Text = cmsMan.GetLocaleString("TXT_LBL_EDIT");
    }
}
