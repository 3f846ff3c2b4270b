using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.WebControls;

using MySqlConnector;

using BRATALOR.SystemBase;

/// <summary>
/// The popup of MetaDataEditPage.btnCheck: lists the items whose Title, Creator or Source equals
/// the non-empty title, creator or source of the query string.
/// </summary>
public class System_CheckDuplicatePage : WebPageBase
{
    protected GridView gvDuplicate;

    public System_CheckDuplicatePage()
    {
        moduleCode = BRATALOR.SystemWebApp.AppSystem.ExtSystem.XFCMS.Common.CMSConstant.CMS_MODULE_CODE;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        gvDuplicate.DataSource = GetDuplicates(Request.QueryString["title"],
            Request.QueryString["creator"], Request.QueryString["source"]);
        gvDuplicate.DataBind();
    }

    /// <summary>
    /// The matching items; an empty table when every value is empty.
    /// </summary>
    private DataTable GetDuplicates(string title, string creator, string source)
    {
        DataTable table = new DataTable();
        using (MySqlCommand command = new MySqlCommand())
        {
            List<string> conditions = new List<string>();
            AddCondition(command, conditions, "Title", title);
            AddCondition(command, conditions, "Creator", creator);
            AddCondition(command, conditions, "Source", source);
            if (conditions.Count == 0)
                return table;

            command.CommandText = "select MetaDataID, ChannelID, Title, Creator, Source, StatusCode"
                + " from CMS_MetaData where " + string.Join(" or ", conditions.ToArray())
                + " order by MetaDataID";
            using (MySqlConnection connection = new MySqlConnection(XFWebApplication.Instance.ConnectionString))
            {
                command.Connection = connection;
                using (MySqlDataAdapter adapter = new MySqlDataAdapter(command))
                {
                    adapter.Fill(table);
                }
            }
        }
        return table;
    }

    /// <summary>
    /// Adds "column = @column" with its parameter when the value is not empty.
    /// </summary>
    private static void AddCondition(MySqlCommand command, List<string> conditions, string column, string value)
    {
        if (string.IsNullOrEmpty(value))
            return;
        conditions.Add(column + " = @" + column);
        command.Parameters.AddWithValue("@" + column, value);
    }
}
