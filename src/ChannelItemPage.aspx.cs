/*
 * Lists the content items of the CMS channel given by the NodeId query value in a GridView, with
 * search filters, sorting, paging and workflow actions limited by the user's rights. Filter
 * controls, bulk action buttons and per-row operation links are created in code and rebuilt in
 * Page_Load on every request, postbacks included, so that posted values and button clicks can
 * reach them. GetMetaData builds the where clause from the filter controls. Each action that
 * changes or reloads data calls ShowMetaData and then AddOperationsColumn, because a rebind
 * replaces the rows that held the old links. Access is checked on every request against the user
 * type or the channels allowed in session.
 */
using System;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Collections;
using System.Data; 
using System.Web.UI.HtmlControls;

using Resources;

using BRATALOR.SystemBase; 
using BRATALOR.SystemWebComponent.Model; 
using BRATALOR.SystemWebComponent.DataAccess; 
using BRATALOR.SystemWebComponent;

using BRATALOR.Utility.Web;
using BRATALOR.Utility.Tree;
using BRATALOR.CMS;
using BRATALOR.CMS.DataAccess;
using BRATALOR.CMS.Model;
using BRATALOR.CMS.Controls;

/// <summary>
/// 页面功能：ChannelItemPage 页面 
/// 日期：2006-11-06 
/// 版本：BRATALOR.0
/// </summary>
public class System_ChannelItemPage : WebPageBase
{
	protected Label lblInfoMaintain;
	protected Label lblFieldDef;
	protected Label lblCurrentOperation;
	protected Panel pnlOperations;
	protected HyperLink lnkAdd;
	protected HyperLink lnkImport;
	protected Label lblSearch;
	protected Table table;
	protected Label lblBy;
	protected DropDownList ddlSortBy;
	protected DropDownList ddlOrderDirection;
	protected Button btnSearch;
	protected Label lblCount;
	protected GridView gvChnlItem;
	protected Panel pnlCommands;

	/// <summary>
	/// Holds the process nodes the user has a right for. AddOperations fills it and
	/// AddOperationsColumn reads it; it stays null until AddOperations runs.
	/// </summary>
	List<ProcessNodeModel> operations = null;

	public System_ChannelItemPage()
	{
		moduleCode = BRATALOR.SystemWebApp.AppSystem.ExtSystem.XFCMS.Common.CMSConstant.CMS_MODULE_CODE;
		showTree = true;
		doSwitchTree = true;
	}

	#region dynamic build query criterias, columns and push data
	/// <summary>
	/// Builds a search control from a field definition. The factory key is FieldDisplayTypeCode
	/// alone when SubTypeCode is "N/A"; otherwise it is display type, underscore and subtype, with
	/// "ML" treated as "SL", so TEXTBOX with ML gives TEXTBOX_SL. The control's ID and ColumnName
	/// both take the database column name, which GetMetaData puts into the where clause.
	/// </summary>
	private CCBase CreateControl(CMS_FieldDefinition field)
	{
		CCBase ccControl;

		String fieldType = field.SubTypeCode.Trim();
		if (fieldType == "ML")
			fieldType = "SL";
		if (fieldType == "N/A")
			ccControl = CCFactory.CreateControl(field.FieldDisplayTypeCode.Trim());
		else
			ccControl = CCFactory.CreateControl(field.FieldDisplayTypeCode.Trim() + "_" + fieldType);

		ccControl.Title = field.FieldDisplayName;
		ccControl.ID = field.FieldDbColumnName;

		ccControl.FieldSize = field.FieldSize;
		ccControl.FieldHSize = field.FieldHSize;

		ccControl.FieldDefinitionID = field.FieldDefinitionID;
		ccControl.ColumnName = field.FieldDbColumnName;

		// The field's lookup values fill the control's items. A drop-down also gets a leading
		// blank item, so choosing it leaves the filter empty, and GetMetaData skips empty filters.
		IList lookups = (new FieldDefinitionDao(XFMainApplication.Instance.HibSessions)).GetFieldLookup("where FieldDefinitionID=" + field.FieldDefinitionID);
		if (lookups != null && lookups.Count > 0)
		{
			if (ccControl is CCDropDownList)
				this.BindList(ccControl.Items, lookups, true);
			else
				this.BindList(ccControl.Items, lookups, false);
		}

		return ccControl;
	}

	/// <summary>
	/// Replaces the items with one entry per lookup, taking text from LookupText and value from
	/// LookupValue; does nothing when the control has no item collection.
	/// </summary>
	private void BindList(ListItemCollection items, IList lookups, bool addBlank)
	{
		if (items == null) return;
		items.Clear();
		if (addBlank) items.Add("");
		foreach (CMS_FieldLookup item in lookups)
		{
			items.Add(new ListItem(item.LookupText, item.LookupValue));
		}
	}

    /// <summary>
    /// Works like the lookup overload but reads DataTable columns and always adds a blank first
    /// item; a cell that is not a string gives a null text or value.
    /// </summary>
    private void BindList(ListItemCollection items, DataTable data, string valueField, string textField)
    {
        if (items == null) return;
        items.Clear();
        items.Add("");
        foreach (DataRow item in data.Rows)
        {
            items.Add(new ListItem(item[textField] as string, item[valueField] as string));
        }
    }
	
		//add query criteria
	private void AddSearchCriteria()
	{
		// Adds one table row per filter: a fixed MetaDataID text box and a StatusCode drop-down
		// first, then the channel's searchable fields.
		String channelId = Request.QueryString["NodeId"];

		IList fields = GetSearchCriteriaFields(channelId);
        
        
        //add keyword
        CCBase ccControl;
        CMS_FieldDefinition keyword = new CMS_FieldDefinition();
        keyword.FieldDbColumnName = "MetaDataID";
        keyword.FieldDisplayName = "MetaDataID";
        keyword.FieldDisplayTypeCode = "TEXTBOX_SL";
        keyword.SubTypeCode = "N/A";
        ccControl = CreateControl(keyword);
        AddControl(ccControl);

        //add statusCode
        keyword = new CMS_FieldDefinition();
        keyword.FieldDbColumnName = "StatusCode";
        keyword.FieldDisplayName = CMSResourceManager.GetInstance().GetLocaleString("TXT_LBL_STATUS");
        keyword.FieldDisplayTypeCode = "DROPDOWN";
        keyword.SubTypeCode = "N/A";
        ccControl = CreateControl(keyword);
        DataTable dt = GetStatusCode();
        // Status codes serve as both text and value, so the filter compares the raw code.
        BindList(ccControl.Items, dt, "StatusCode", "StatusCode");
        AddControl(ccControl);
        
        foreach (CMS_FieldDefinition def in fields)
		{
            // The two fixed filters are already present, and adding them again would give two
            // controls the same ID.
            if (def.FieldDbColumnName == "MetaDataID" || def.FieldDbColumnName == "StatusCode")
            {
                continue;
            }
            else
            {
			    ccControl = CreateControl(def);
			    AddControl(ccControl);
            }
		}

	}

	/// <summary>
	/// Puts each control in its own left-aligned cell and row; GetMetaData reads the filters back
	/// by walking exactly this table, row, cell, control nesting.
	/// </summary>
	private void AddControl(CCBase control)
	{
		TableRow row = new TableRow();
		TableCell cell = new TableCell();
		cell.HorizontalAlign = HorizontalAlign.Left;
		cell.Controls.Add(control);
		row.Controls.Add(cell);
		table.Controls.Add(row);
	}

	/// <summary>
	/// Returns the channel's field definitions flagged searchable. Convert.ToInt32 turns a missing
	/// NodeId into 0 and throws FormatException on a non-numeric one.
	/// </summary>
	private IList GetSearchCriteriaFields(string channelId)
	{
		string whereString = "where IsSearchable = 'Y' and ChannelID = " + Convert.ToInt32(channelId);
		
		return (new FieldDefinitionDao(XFMainApplication.Instance.HibSessions)).GetFieldDefinition(whereString);

	}

	private IList GetSortByFields(string channelId)
	{
		string whereString = "where IsSortable = 'Y' and ChannelID = " + Convert.ToInt32(channelId);
		
		return (new FieldDefinitionDao(XFMainApplication.Instance.HibSessions)).GetFieldDefinition(whereString);
	}

    /// <summary>
    /// Fills a new DataTable with the status codes from the DAO; AddSearchCriteria binds its
    /// StatusCode column.
    /// </summary>
    private DataTable GetStatusCode()
    {
        DataTable dataTable = new DataTable();
        MetaDataDao _dao = new MetaDataDao(XFWebApplication.Instance.ConnectionString);
        _dao.GetStatusCode(dataTable);
        return dataTable;
    }

	private void BindSortbyList()
	{
		String channelId = Request.QueryString["NodeId"];

		IList fields = GetSortByFields(channelId);

		WebsysUtility.BindListControl(ddlSortBy, fields, "FieldDisplayName", "FieldDbColumnName");
		// The blank entry at index 0 means no sort column is chosen, and GetMetaData then orders
		// by MetadataID descending.
		ddlSortBy.Items.Insert(0, "");
	}

	/// <summary>
	/// Returns the fields flagged to be shown; they become grid columns and are also passed to the
	/// DAO that loads the rows.
	/// </summary>
	private IList GetDisplayFields(string channelId)
	{
		string whereString = "where IsShown = 'Y' and ChannelID = " + Convert.ToInt32(channelId);
		
		return (new FieldDefinitionDao(XFMainApplication.Instance.HibSessions)).GetFieldDefinition(whereString);
	}

	/// <summary>
	/// Binds the whole result set and lets the GridView page it with PageSize. The count label
	/// shows the total row count, so 23 rows give three pages of at most 10 and a count of 23.
	/// </summary>
	private void ShowMetaData()
	{

		DataSet ds = GetMetaData();

		gvChnlItem.DataSource = ds;
		gvChnlItem.DataBind();

		lblCount.Text = String.Format(CMSResourceManager.GetInstance().GetLocaleString("TXT_LBL_RECORD_NUMBER"), ds.Tables[0].Rows.Count.ToString ());

	}

	/// <summary>
	/// Appends a bound column for each shown field except StatusCode, which is added once after the
	/// others with a localized header.
	/// </summary>
	private void AddDynamicColumns()
	{
		String channelId = Request.QueryString["NodeId"];

		IList fields = GetDisplayFields(channelId);

		BoundField column;

		foreach (CMS_FieldDefinition def in fields)
		{
            if (def.FieldDbColumnName == "StatusCode")
            {
                continue;
            }
			column = new BoundField();
			column.HeaderText = def.FieldDisplayName;
			column.DataField = def.FieldDbColumnName;
			gvChnlItem.Columns.Add(column);
		}

        //add StatusCode field at 2nd last column
        column = new BoundField();
        column.HeaderText = CMSResourceManager.GetInstance().GetLocaleString("TXT_LBL_STATUS");
        column.DataField = "StatusCode";
        gvChnlItem.Columns.Add(column);

		// A copy of the column at index 3 is appended so it becomes the last column, and the
		// original is hidden; AddOperationsColumn and gvChnlItem_DataBound both address the last
		// column.
		gvChnlItem.Columns.Add(gvChnlItem.Columns.CloneFields()[3]);
        gvChnlItem.Columns[3].Visible = false;
    }

	/// <summary>
	/// Writes the operation links into the last cell of every row currently in the grid, so it has
	/// to run again after each DataBind.
	/// </summary>
	private void AddOperationsColumn()
	{
		int count = gvChnlItem.Columns.Count -1  ;
		String viewEditUrl = "MetaDataEditPage.aspx?ChannelID=" + Request.QueryString["NodeId"] + "&MetaDataID=";

		foreach (GridViewRow row in gvChnlItem.Rows)
		{
			Literal operationLink = new Literal();

			LinkButton lnkCommand = null;
			// Each row starts with a VIEW link; cell 1 holds the row's MetaDataID.
			operationLink.Text = operationLink.Text +
				"<a href='" + viewEditUrl + row.Cells[1].Text + "&action=VIEW'>查看</a>";

			foreach (ProcessNodeModel node in operations)
			{
				// Nodes with a negative order are not offered as row links.
				if (node.OrderNumber < 0)
					continue;
				if (node.NodeCode != "DELETE")
				{
					// opOrder is OrderNumber plus 2, the same suffix AddOperations puts into the
					// button ID, so order 1 gives opOrder=3.
					operationLink.Text = operationLink.Text +
                        "<a href='" + viewEditUrl + row.Cells[1].Text + "&action=" + node.NodeCode + "&opOrder=" + Convert.ToString(node.OrderNumber + 2) + "'> " + node.NodeName + " </a>";
				}
				else
				{
					// DELETE becomes a postback LinkButton whose "Delete" command name raises
					// gvChnlItem_RowDeleting after a client-side confirm; if several DELETE nodes
					// exist, only the last button is kept.
					lnkCommand = new LinkButton();
					lnkCommand.CommandName = "Delete";
					lnkCommand.Text = node.NodeName;
					lnkCommand.Attributes.Add("onclick",
						"javascript:return confirm('" + CMSResourceManager.GetInstance().GetLocaleString("MSG_CONFIRM_DELETE") + "')");
				}
			}

			if (operationLink != null)
				row.Cells[count].Controls.Add(operationLink);

			if (lnkCommand != null)
				row.Cells[count].Controls.Add(lnkCommand);
		}

	}

	private void AddOperations()
	{
		// Reads the ';'-separated rights from session key USER_RIGHT, which must be present, and
		// compares every right with every process node.
		string rights = sessionState.ExtSessionData["USER_RIGHT"] as string;
		string[] rightArray = rights.Split(';');

		List<ProcessNodeModel> allOperations = CMSApplication.Instance.AllProcessNodeList;
		operations = new List<ProcessNodeModel>();

		foreach (ProcessNodeModel node in allOperations)
		{
			foreach (string right in rightArray)
			{
				// NEW and IMPORT only reveal the add and import links; they are checked for each
				// node, so the result is the same however many nodes exist.
				if (right == "NEW")
				{
					lnkAdd.Visible = true;
                    continue;
				}
				else if (right == "IMPORT")
				{
					lnkImport.Visible = true;
					continue;
				}
				else if (node.NodeCode == right)
				{
					// A matching node is shown as a disabled, ticked check box.
					CheckBox chk = new CheckBox();
					chk.Enabled = false;
					chk.Text = node.NodeName;
					chk.Checked = true;
					pnlOperations.Controls.Add(chk);

					CMSResourceManager resource = CMSResourceManager.GetInstance();

					// Each matched node except UPDATE gets a confirm-guarded bulk button in
					// pnlCommands. Its ID encodes the command and the order, so NodeCode APPROVE
					// with OrderNumber 1 gives APPROVE_3, which CommandHandler splits back into
					// its parts.
					if (node.NodeCode != "UPDATE" )
					{
						Button btn = new Button();
						btn.Text = node.NodeName;
						btn.ID = node.NodeCode + "_" + Convert.ToString(node.OrderNumber + 2);
						btn.Attributes.Add("onclick",
							"javascript:return confirm('" + string.Format(resource.GetLocaleString("MSG_CONFIRM_OPERATION"), node.NodeName) + "')");
						btn.Click += new EventHandler(CommandHandler);
						pnlCommands.Controls.Add(btn);
					}
					// A node is added once for each right that matches it.
					operations.Add(node);
				}
				else
				{
					continue;
				}
			}
		}

	}

	/// <summary>
	/// Runs the bulk command named by the clicked button's ID on the rows whose chkSelect box is
	/// ticked, then rebinds and refills the row links.
	/// </summary>
	private void CommandHandler(object sender, EventArgs e)
	{
		String objIds = ""; 
		String[] metaDataIds = null;
		Button btn = sender as Button;
		String[] ids = btn.ID.Split("_".ToCharArray());
		String command = ids[0];

		foreach (GridViewRow row in gvChnlItem.Rows)
		{
			CheckBox chk = (CheckBox)row.Cells[2].FindControl("chkSelect");

			if (chk.Checked)
				objIds = objIds + row.Cells[1].Text + ",";
		}

		// The checked IDs are joined with commas and the trailing comma is cut: rows 12 and 15
		// give "12,15," and then ["12","15"].
		if (objIds.Length > 0)
		{
			objIds = objIds.Substring(0, objIds.Length - 1);
			metaDataIds = objIds.Split(",".ToCharArray());
		}
		else
		{
            // With nothing selected, only WORD goes on, because it redirects to the Word export
            // page and needs no IDs.
            if (command != "WORD")
                return;
		}

		//act
		MetaDataDao dao = new MetaDataDao(XFWebApplication.Instance.ConnectionString);

		switch (command)
		{
			case "DELETE":

				foreach (string str in metaDataIds)
				{
					dao.DeleteMetaData(Convert.ToInt32(str));
				}
				break;
			case "WORD":
				Response.Redirect("ExportToWordPage.aspx?ChannelId=" + Request.QueryString["NodeID"]);
				break;
			// EXPORT loads the selected rows, serializes them to XML and sends them as
			// MetaData.xml.
			case "EXPORT":
				DataSet data = new DataSet();
				dao.GetMetaData(data, metaDataIds);
				System.IO.MemoryStream stream = XMLDataProcessor.Serialize(data);
				BRATALOR.Utility.Web.WebsysUtility.DownLoadFile(Response, stream, "MetaData.xml");
				break;
            default:
				// Any other command is a status change. StatusCode becomes the command name, and
				// the user and time go to opUserName and opDate with the order suffix from the
				// button ID, such as opUserName3; the list is cleared for each row so every update
				// gets its own values.
				SortedList sortedList = new SortedList();
				foreach (string str in metaDataIds)
				{
					sortedList.Clear();
					sortedList.Add("opUserName" + ids[1], sessionState.UserName);
					sortedList.Add("opDate" + ids[1], System.DateTime.Now);
					sortedList.Add("StatusCode", command);

					dao.UpdateMetaData(sortedList, Convert.ToInt32(str));
				}
				break;
		}

		//show
		ShowMetaData();
		AddOperationsColumn();
	}

	/// <summary>
	/// Doubles every single quote so the value stays inside its quoted SQL literal; null is
	/// returned as null.
	/// </summary>
	private static string EscapeSqlValue(string value)
	{
		return value == null ? null : value.Replace("'", "''");
	}

	private DataSet GetMetaData()
	{
		// Starts the where clause with the channel, then adds a condition for each filter control
		// that has a non-blank value.
		string whereStr = "1=1 and ChannelID=" + Convert.ToInt32(Request.QueryString["NodeId"]);

		//get from dynamic control 
		foreach (TableRow row in table.Controls)
		{
			foreach (TableCell cell in row.Controls)
			{
				foreach (CCBase control in cell.Controls)
				{
					if (control.Value != "")
					{
						// IsBlur controls match by substring and others match exactly: column
						// Title with value a'b and IsBlur gives " and Title like '%a''b%'".
						if (control.IsBlur)
							whereStr = whereStr + " and " + control.ColumnName + " like '%" + EscapeSqlValue(control.Value) + "%'";
						else
							whereStr = whereStr + " and " + control.ColumnName + " = '" + EscapeSqlValue(control.Value) + "'";
					}
				}
			}
		}

		//get from combox
		string orderStr = "";
		// Uses the chosen sort column and direction, or puts the newest MetadataID first when none
		// is chosen.
		if (ddlSortBy.SelectedValue != "")
			orderStr = ddlSortBy.SelectedValue + " " + ddlOrderDirection.SelectedValue;
		else
			orderStr = " MetadataID desc";
		String channelId = Request.QueryString["NodeId"];

		IList displayFields = GetDisplayFields(channelId);

		MetaDataDao metaDataDao = new MetaDataDao(XFWebApplication.Instance.ConnectionString, displayFields);
		DataSet resultData = new DataSet();
		metaDataDao.GetMetaData(resultData, orderStr, whereStr, int.MaxValue);

		// Stores the IDs of every result row, not just the current page, in Session under
		// MetaDataIDs; when there are no rows, the previous session value is left as it was.
		if (resultData.Tables[0].Rows.Count > 0)
		{
			String objIds = "";   //metadataID
			String[] metaDataIds = null;
			foreach (DataRow row in resultData.Tables[0].Rows)
			{
				objIds = objIds + row["MetaDataID"] + ",";
			}
			objIds = objIds.Substring(0, objIds.Length - 1);
			metaDataIds = objIds.Split(",".ToCharArray());

			//put all metdata id into session
			Session["MetaDataIDs"] = metaDataIds; 
		}


		return resultData;
	}
	#endregion

	/// <summary>
	/// Grants access to XFADMIN users. Anyone else needs the NodeId channel to lie under one of the
	/// codes in ALLOWED_CHANNEL, as judged by IsChildByCode.
	/// </summary>
	private bool CheckPrivilege()
	{
		if (sessionState.UserTypeCode == "XFADMIN")
			return true;
		else
		{
			String currentChannelID = Request.QueryString["NodeId"];
			// The CMSROOT tree is loaded once per session and kept under CHANNELTREE.
			if (!sessionState.ExtSessionData.ContainsKey ("CHANNELTREE"))
			{
				ResourceTreeDao nodeDao = new ResourceTreeDao(XFMainApplication.Instance.HibSessions);
				TreeSet channel = nodeDao.GetResourceTreeSet(" where Code='CMSROOT'");
				sessionState.ExtSessionData["CHANNELTREE"] = channel;
			}
			TreeSet channelTree = (TreeSet)sessionState.ExtSessionData["CHANNELTREE"];
			ResourceTreeDao resourceDao = new ResourceTreeDao(XFMainApplication.Instance.HibSessions);
			IList nodes = resourceDao.GetResourceTreeNodes(" Where ResourceTreeID=" + Convert.ToInt32(currentChannelID));
			// An ID that matches no resource tree node denies access.
			if (nodes.Count == 0)
				return false;
			string currentChannelCode = ((SYS_ResourceTree)nodes[0]).Code;
			bool hasPermission = false;

			string allowedChannel = sessionState.ExtSessionData["ALLOWED_CHANNEL"].ToString();
			string[] channelArray = allowedChannel.Split(";".ToCharArray());
			foreach (string allowedChannelCode in channelArray)
			{

				// The loop does not stop at the first match; any single match is enough.
				if (channelTree.IsChildByCode(allowedChannelCode, currentChannelCode))
					hasPermission = true;
			}
			return hasPermission;
		}
	}

	/// <summary>
	/// On the first request this sets the labels, checks access, sets the links, builds the columns
	/// and binds the data; a postback only rechecks access. Both cases then rebuild the filters,
	/// action buttons and row links.
	/// </summary>
	protected void Page_Load(object sender, EventArgs e)
	{
		if (!Page.IsPostBack)
		{
			// int.Parse throws when NodeID is missing or not a number; -1 means no channel and
			// sends the user to the splash page.
			if (int.Parse(Request.QueryString["NodeID"]) == -1)
			{
				Response.Redirect("SplashPage.aspx");
			}

			CMSResourceManager resource = CMSResourceManager.GetInstance();
			lblInfoMaintain.Text = resource.GetLocaleString("TXT_LBL_INFO_MAINTAIN");
			lblFieldDef.Text = resource.GetLocaleString("TXT_LBL_FIELD_DEF");
			lblCurrentOperation.Text = resource.GetLocaleString("TXT_LBL_CURRENT_DATA_OP");
			lblSearch.Text = resource.GetLocaleString("TXT_LBL_SEARCH");
			lblBy.Text = resource.GetLocaleString("TXT_BTN_BY");
			btnSearch.Text = resource.GetLocaleString("TXT_BTN_SEARCH");

			bool canVisit = CheckPrivilege();
			if (!canVisit)
				Response.Redirect("NoPrivilegeErrorPage.aspx");
			else
			{
				lnkAdd.NavigateUrl = "MetaDataEditPage.aspx?action=NEW&ChannelID=" + Request.QueryString["NodeID"];
				lnkAdd.Text = resource.GetLocaleString("TXT_BTN_ADD");
				lnkImport.NavigateUrl = "MetaDataImportPage.aspx?ChannelID=" + Request.QueryString["NodeID"];
				lnkImport.Text = resource.GetLocaleString("TXT_BTN_IMPORT");

				gvChnlItem.PageSize = BRATALOR.SystemWebApp.AppSystem.ExtSystem.XFCMS.Common.CMSConstant.PAGE_SIZE;
				BindSortbyList();

				AddDynamicColumns();
				ShowMetaData();
			}

		}
		else if (!CheckPrivilege())
			Response.Redirect("NoPrivilegeErrorPage.aspx");

		//add dynamic control
		AddSearchCriteria();
		// Controls added in code do not survive a postback by themselves, so buttons and links are
		// rebuilt here each time. AddOperations has to run before AddOperationsColumn, which reads
		// operations.
		AddOperations();
		AddOperationsColumn();
	}

	/// <summary>
	/// Reloads with the current filter and sort values, then refills the operation links.
	/// </summary>
	protected void btnSearch_Click(object sender, EventArgs e)
	{
		ShowMetaData();
		AddOperationsColumn();
	}

	#region process grid events
	/// <summary>
	/// Numbers data rows from 1 within the current page, so the first row on page two also shows 1.
	/// Header and footer rows have index -1, and the header's checkAll box is wired to the
	/// client-side CheckAll function.
	/// </summary>
	protected void gvChnlItem_RowDataBound(object sender, GridViewRowEventArgs e)
	{
		if (e.Row.RowIndex != -1)
		{
			e.Row.Cells[0].Text = Convert.ToString(e.Row.RowIndex + 1);
		}
		else
		{
			if (e.Row.Cells.Count > 2)
			{
				CheckBox checkAll = (CheckBox)e.Row.Cells[2].FindControl("checkAll");
				if (checkAll != null)
				{
					checkAll.Attributes.Add("onclick", "CheckAll('" +
						gvChnlItem.ClientID + "','" +
						checkAll.ClientID + "')");
				}
			}
		}
	}

	/// <summary>
	/// Raised by the Delete link button; deletes the record whose ID is in cell 1 of that row, then
	/// rebinds and refills the links.
	/// </summary>
	protected void gvChnlItem_RowDeleting(object sender, GridViewDeleteEventArgs e)
	{
		MetaDataDao metaDataDao = new MetaDataDao(XFWebApplication.Instance.ConnectionString);
		metaDataDao.DeleteMetaData(Convert.ToInt32(gvChnlItem.Rows[e.RowIndex].Cells[1].Text));
		ShowMetaData();
		AddOperationsColumn();
	}

	protected void gvChnlItem_PageIndexChanging(object sender, GridViewPageEventArgs e)
	{
		// ShowMetaData reloads the full result every time, and the grid then shows the new page
		// from it.
		gvChnlItem.PageIndex = e.NewPageIndex;
		ShowMetaData();
		AddOperationsColumn();
	}


	/// <summary>
	/// Localizes the header cells after binding: the number, the ID, the select label in cell 2 and
	/// the last, operations column. Returns without change when HeaderRow is null.
	/// </summary>
	protected void gvChnlItem_DataBound(object sender, EventArgs e)
	{
		GridViewRow header = gvChnlItem.HeaderRow;

		if (header == null) return;

		CMSResourceManager resource = CMSResourceManager.GetInstance();

		header.Cells[0].Text = resource.GetLocaleString("TXT_LBL_NO");
		header.Cells[1].Text = resource.GetLocaleString("TXT_LBL_ID");
		Label lblHeader = (Label)header.Cells[2].FindControl("lblSelect");
		lblHeader.Text = resource.GetLocaleString("TXT_LBL_SELECT");
		header.Cells[header.Cells.Count - 1].Text = resource.GetLocaleString("TXT_LBL_OPERATION");
	}
	#endregion  process grid events

}
