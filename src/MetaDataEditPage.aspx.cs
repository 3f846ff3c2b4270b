/*
 * Builds an edit form for one channel's metadata record from that channel's field definitions,
 * then loads, saves or checks the record according to the query string. Page_Load calls
 * BuildControls on every request, which adds one table row per shown field plus a user row and a
 * date row per qualifying process node. ShowMetaData fills those controls from the record named by
 * MetaDataID unless the action is NEW, and btnSave_Click walks the same table to collect values
 * into a SortedList. Each control's ID is its database column name, which ties the table, the
 * loaded DataRow and the saved list together.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Resources;

using BRATALOR.SystemBase;
using BRATALOR.SystemWebComponent;

using BRATALOR.CMS.DataAccess;
using BRATALOR.CMS.Model;

using Resources;

public class System_MetaDataEditPage : WebPageBase
{
    protected System.Web.UI.WebControls.Table table;
	protected System.Web.UI.WebControls.Label lblStatus;
	protected System.Web.UI.WebControls.TextBox txtStatus;
	protected System.Web.UI.WebControls.Button btnCheck;
	protected System.Web.UI.WebControls.Button btnSave;
	protected System.Web.UI.WebControls.Button btnBack;
	
    public System_MetaDataEditPage()
	{
		this.moduleCode = BRATALOR.SystemWebApp.AppSystem.ExtSystem.XFCMS.Common.CMSConstant.CMS_MODULE_CODE;
	}
	
	private IList GetFields(string channelId)
	{
		FieldDefinitionDao metaDao = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions);
		int id;
		// A missing or unparsable channel ID leaves id at 0, so the lookup asks for ChannelID = 0
		// instead of failing.
		int.TryParse(channelId, out id);
		return metaDao.GetFieldDefinition("where ChannelID = " + id);
	}

    private BRATALOR.CMS.Controls.CCBase CreateControl(object value, CMS_FieldDefinition field)
	{
		// Create instance of this control's class
		BRATALOR.CMS.Controls.CCBase cc;
		string subTypeCode = field.SubTypeCode.Trim();
		
		// The control type key is the trimmed display type code, with an underscore and the
		// sub-type added unless the sub-type is N/A; for example, TEXTBOX with SL gives
		// TEXTBOX_SL.
		if (subTypeCode == "N/A")
			cc = BRATALOR.CMS.Controls.CCFactory.CreateControl(field.FieldDisplayTypeCode.Trim());
		else
		    cc = BRATALOR.CMS.Controls.CCFactory.CreateControl(field.FieldDisplayTypeCode.Trim() + "_" + subTypeCode);
		
		// Set control properties
		cc.Title = field.FieldDisplayName;
		// ShowMetaData, btnSave_Click and btnCheck_Click all find a control's column by this ID.
		cc.ID = field.FieldDbColumnName;
		cc.FieldSize = field.FieldSize;
		cc.FieldHSize = field.FieldHSize;
		cc.FieldDefinitionID = field.FieldDefinitionID;
		cc.ColumnName = field.FieldDbColumnName;
		cc.RefData = field.RefData;
		
		string action = Request.QueryString["action"];
		// Operator user and date controls are disabled for every action; for any action other than
		// VIEW, UPDATE or NEW, Enabled keeps the control's own default.
		if (action == "VIEW" || cc.ID.IndexOf("opUserName") > -1 || cc.ID.IndexOf("opDate") > -1)
			cc.Enabled = false;
		else if (action == "UPDATE" || action == "NEW")
			cc.Enabled = true;
		
		// Look up the lookups
		IList lookups = new FieldDefinitionDao(XFMainApplication.Instance.HibSessions).GetFieldLookup("where FieldDefinitionID=" + field.FieldDefinitionID);
		
		// Items are replaced only when at least one lookup exists, so a field without lookups
		// keeps the items the control already has.
		if ((null != lookups) && (lookups.Count > 0))
		{
			BindList(cc.Items, lookups);
		}
		
		// The value should be a string, dont try to cast it, 
		// If you have to use a bool generate checkbox to implement
		cc.Value = value as string;
		
		return cc;
	}

	private void BindList(ListItemCollection items, IList lookups)
	{
		// A control without an item collection ignores its lookups.
		if (null == items) return;
		
		items.Clear();
		foreach (CMS_FieldLookup lk in lookups)
		{
			items.Add(new ListItem(lk.LookupText, lk.LookupValue));
		}
	}
	
	private void ShowMetaData()
	{
		string channelID = Request.QueryString["ChannelID"];
		IList fields = GetFields(channelID);
		
		MetaDataDao dao = new MetaDataDao(XFWebApplication.Instance.ConnectionString, fields);
		DataSet ds = new DataSet();
		
		string mID = Request.QueryString["MetaDataID"];
		
		dao.GetMetaData(ds, mID);
		// Only the first row is used, and the loop below reads row[cc.ID] for every control, so
		// each control ID, including the operator columns, must be a column of that row.
		DataRow row = ds.Tables[0].Rows[0];
		
		foreach(TableRow tableRow in table.Controls)
			foreach(TableCell cell in tableRow.Controls)
				foreach(Control c in cell.Controls)
				{
						// The cast relies on AddControl placing a single CCBase in each cell.
						BRATALOR.CMS.Controls.CCBase cc = (BRATALOR.CMS.Controls.CCBase) c;
						
						// Date values keep only the text before the first space of their string
						// form, which drops the time part.
						if((row[cc.ID]) is System.DateTime)
							cc.Value = row[cc.ID].ToString().Substring(0, row[cc.ID].ToString().IndexOf(" "));
						else
						{
							cc.Value = row[cc.ID].ToString();
							
							// A document control's value is a comma-separated list of metadata IDs
							// that is turned into links.
							if (cc is BRATALOR.CMS.Controls.CCDocument)
							{
								((BRATALOR.CMS.Controls.CCDocument)cc).LinkText = CombineLink(cc.Value);
							}
						}
				}
	}
	
	private string CombineLink(string ids)
	{
		// Empty input yields no links; a lookup that finds no records also returns an empty
		// string.
		if (ids == "") return "";
		string[] arrIDs = ids.Split(',');
		
		string sFormat = "<a target='_blank' href='MetaDataEditPage.aspx?action=VIEW&ChannelID={2}&MetaDataID={0}'>{1}</a>";
		// The channel ID is URL-encoded and then attribute-encoded because it sits inside a
		// single-quoted href, and each title is HTML-encoded for the link text.
		string channelParam = HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(Request.QueryString["ChannelID"]));
		
		string displayText = "";
		ArrayList metaDataInfo = GetMetaDataInfo(arrIDs);
		
		if (null == metaDataInfo) return displayText;
		
		foreach(MetaDataInfo dataInfo in metaDataInfo)
		{
			// Each record becomes one VIEW-mode link back to this page followed by a line break,
			// so IDs "3,7" with both records found give two links.
			displayText = displayText  + string.Format(sFormat, dataInfo.id.ToString(), HttpUtility.HtmlEncode(dataInfo.title), channelParam) + "<BR>";
		}
		
		return displayText;
	}
	
	struct MetaDataInfo
	{
		public int id;
		public string title;
	}
	
	private ArrayList GetMetaDataInfo(string[] ids)
	{
		MetaDataDao dao = new MetaDataDao(XFWebApplication.Instance.ConnectionString);
		DataSet ds = new DataSet();
		dao.GetMetaData(ds, ids);
		
		DataTable dt = ds.Tables[0];
		
		// Returns null rather than an empty list when nothing matches, and CombineLink treats that
		// as no links.
		if((null == dt) || (dt.Rows.Count == 0)) return null;
		
		ArrayList infoList = new ArrayList();
		
		for(int i = 0; i < dt.Rows.Count; i++)
		{
			
			MetaDataInfo info = new MetaDataInfo();
			// The cast assumes MetaDataID comes back as an int, and a non-string Title becomes
			// null.
			info.id = (int) dt.Rows[i]["MetaDataID"];
			info.title = dt.Rows[i]["Title"] as string;
			
			infoList.Add(info);
		}
		
		return infoList;
	}
	
	private void BuildControls()
	{
		string channelID = Request.QueryString["ChannelID"];
		IList fields = GetFields(channelID);
		
        foreach (CMS_FieldDefinition field in fields)
        {
        	// Fields with order -100, StatusCode (edited through txtStatus) and operator columns
        	// are skipped, because the operator rows are added below from the process nodes.
        	if(field.FieldOrder == -100 || field.FieldDbColumnName == "StatusCode"
        		|| field.FieldDbColumnName.IndexOf("opUserName") > -1
        		|| field.FieldDbColumnName.IndexOf("opDate") > -1) 
        		continue;
        	
            AddControl(field);
        }
        
		CMS_FieldDefinition opField = null;
		
        foreach (ProcessNodeModel node in BRATALOR.CMS.CMSApplication.Instance.AllProcessNodeList)
        {
          // The column suffix is OrderNumber + 2, so a node with order -1 maps to opUserName1 and
          // opDate1, which is the pair btnSave_Click fills for NEW records.
          if(node.OrderNumber >= - 1 && node.NodeCode != "DELETE")
          {	
			opField = new CMS_FieldDefinition();
			
        	opField.FieldDbColumnName = "opUserName" + Convert.ToString(node.OrderNumber + 2);
        	opField.FieldDisplayName = node.NodeName + "者";
        	opField.FieldDisplayTypeCode = "TEXTBOX";
        	opField.SubTypeCode = "SL";
        	
        	AddControl(opField);
        	
        	opField = new CMS_FieldDefinition();
        	
        	opField.FieldDbColumnName = "opDate" + Convert.ToString(node.OrderNumber + 2);
        	opField.FieldDisplayName = node.NodeName + "时间";
        	opField.FieldDisplayTypeCode = "TEXTBOX";
        	opField.SubTypeCode = "SL";

        	AddControl(opField);
          }
        }
	}
	
	private void AddControl(CMS_FieldDefinition field)
	{
		TableRow row = new TableRow();
		TableCell cell = new TableCell();
		
		cell.HorizontalAlign = HorizontalAlign.Left;
		
		// Controls start empty, and ShowMetaData fills them on the first load of an existing
		// record.
		BRATALOR.CMS.Controls.CCBase cc = CreateControl("", field);
		
		cc.EnableViewState = true;
		
		cell.Controls.Add(cc);

		row.Controls.Add(cell);
		table.Controls.Add(row);
	}
	
	protected void Page_Load(object sender, System.EventArgs e)
	{
		// The controls are rebuilt on every request, including postbacks, because dynamically
		// added controls must exist again before their posted values and events can be restored.
		BuildControls();
			
		if (!IsPostBack)
		{
			CMSResourceManager rm = CMSResourceManager.GetInstance();
			
			this.lblStatus.Text = rm.GetLocaleString("TXT_LBL_STATUS");
			this.btnCheck.Text    = rm.GetLocaleString("TXT_BTN_CHECK_EXIST");
			this.btnSave.Text    = rm.GetLocaleString("TXT_BTN_CONFIRM");
			this.btnBack.Text    = rm.GetLocaleString("TXT_BTN_BACK");
			
			string action = Request.QueryString["action"];
			
			if (action != "NEW")
				ShowMetaData();
			
			// txtStatus carries the action, and btnSave_Click saves it as StatusCode.
			this.txtStatus.Text = action;
			
			// The check button appears only for new records when the app setting is exactly
			// "true".
			if(action == "NEW" && ConfigurationManager.AppSettings["EnableCheckDocDuplidated"] == "true")
				this.btnCheck.Visible = true;
		}
	}

	protected void btnSave_Click(object sender, System.EventArgs e)
	{
		string action = Request.QueryString["action"];
		string nodeID = Request.QueryString["ChannelID"];
		
		IList fields = GetFields(nodeID);
		
        MetaDataDao dao = new MetaDataDao(XFWebApplication.Instance.ConnectionString,  fields);

		SortedList list = new SortedList();
		
        foreach(TableRow tableRow in table.Controls)
			foreach(TableCell cell in tableRow.Controls)
				foreach(Control c in cell.Controls)
				{
						BRATALOR.CMS.Controls.CCBase cc = (BRATALOR.CMS.Controls.CCBase) c;
						
						// Operator columns are left out here and set explicitly below, which also
						// keeps SortedList.Add from throwing on a repeated key.
						if(cc.ID.IndexOf("opUserName") > -1 || cc.ID.IndexOf("opDate") > -1)
							continue;
						
						list.Add(cc.ID, cc.Value);
				}
		
		list.Add("StatusCode", this.txtStatus.Text);
		
		if(action == "NEW")
		{
			list.Add("ChannelID", nodeID);
			list.Add("opUserName1", sessionState.UserName);
			list.Add("opDate1", DateTime.Now);
			
			dao.AddMetaData(list);
		}
		else
		{
			// Updates stamp the pair named by opOrder, so opOrder=3 writes opUserName3 and
			// opDate3.
			list.Add("opUserName" + Request.QueryString["opOrder"], sessionState.UserName);
			list.Add("opDate" + Request.QueryString["opOrder"], DateTime.Now);
			dao.UpdateMetaData(list, Convert.ToInt32(Request.QueryString["MetaDataID"]));
		}

		Response.Redirect("ChannelItemPage.aspx?NodeID=" + nodeID);
	}

	protected void btnBack_Click(object sender, System.EventArgs e)
	{
		Response.Redirect("ChannelItemPage.aspx?NodeID=" + Request.QueryString["ChannelID"]);
	}

	protected void btnCheck_Click(object sender, System.EventArgs e)
	{
		string title = "";
		string creator = "";
		string source = "";
		string pageUrl = "";
		
         foreach(TableRow tableRow in table.Controls)
			foreach(TableCell cell in tableRow.Controls)
				foreach(Control c in cell.Controls)
				{
					BRATALOR.CMS.Controls.CCBase cc = (BRATALOR.CMS.Controls.CCBase) c;
					
					// IDs are compared in lower case, and a field that is not found leaves its
					// value empty.
					if(cc.ID.ToLower() == "title") title = cc.Value;
					else if(cc.ID.ToLower() == "creator") creator = cc.Value;
					else if(cc.ID.ToLower() == "source") source = cc.Value;
				}
		
		pageUrl = "CheckDuplicatePage.aspx?title=" + HttpUtility.UrlEncode(title) + "&creator=" + HttpUtility.UrlEncode(creator) + "&source=" + HttpUtility.UrlEncode(source);
		
		// The duplicate check page opens in a popup through a script written into the response,
		// with each value already URL-encoded in pageUrl.
		Response.Write("<script>window.open('"+pageUrl+"','','left=250,top=0,status=0,width=500,height=420');</script>");
	}
}
