/*
 * Renders selected content items as an HTML table served with a Word content type and a .doc file
 * name. On first load only, Page_Load sets gb2312 output, reads the item IDs stored in
 * Session["MetaDataIDs"] and loads their rows. For each row it writes one two-cell table row per
 * generated field of the ChannelID channel, then a blank spacer row. AddField adds each row to the
 * page's table control and shows values that contain the configured user-data URL as images.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

using BRATALOR.SystemBase;
using BRATALOR.CMS.DataAccess;
using BRATALOR.Utility.Web;

public partial class System_ExportToWordPage : WebPageBase
{
    public System_ExportToWordPage()
    {
        moduleCode = BRATALOR.SystemWebApp.AppSystem.ExtSystem.XFCMS.Common.CMSConstant.CMS_MODULE_CODE;
    }

    /// <summary>
    /// 获取合法的、生成列表的字段
    /// </summary>
    /// <param name="channelId">频道ID</param>
    /// <returns>合法字段列表</returns>
    private IList GetFields(string channelId){
        FieldDefinitionDao fd = new FieldDefinitionDao(BRATALOR.SystemWebComponent.XFMainApplication.Instance.HibSessions);
        long id;
        // TryParse leaves id at 0 for a missing or non-numeric ChannelID, so the filter then asks
        // for ChannelID = 0.
        long.TryParse(channelId, out id);
        return fd.GetFieldDefinition("where IsGenerated = 'Y' and ChannelID = " + id);
    }
    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.Page.IsPostBack)
        {
            this.Page.EnableViewState = false;

            //输出Word文件头,设置输出编码,指定文件扩展名
            Response.Charset = "gb2312";
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("gb2312");
            Response.ContentType = "application/vnd.ms-word";
            Response.AppendHeader("Content-Disposition", "filename=Exportfiles.doc");

            string[] metaDataIds = this.Session["MetaDataIDs"] as string[];

            //获取需要显示的字段
            IList fields = GetFields(Request.QueryString["ChannelID"]);

            DataSet ds = new DataSet();
            MetaDataDao md = new MetaDataDao(XFWebApplication.Instance.ConnectionString);
            md.GetMetaData(ds, metaDataIds);

            //一个table代表一篇文章
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                foreach (BRATALOR.CMS.Model.CMS_FieldDefinition fieldDef in fields)
                {
                    // The field's display name is the label, and its database column name picks
                    // the value from the row; Convert.ToString turns a DBNull into an empty
                    // string.
                    AddField(fieldDef.FieldDisplayName, Convert.ToString(row[fieldDef.FieldDbColumnName]));
                }
                // A row of single spaces separates one item from the next.
                AddField(" ", " ");
            }

        }
    }
    
    private void AddField(string title, string value)
    {
        TableRow tr = new TableRow();
        TableCell td = new TableCell();
        td.HorizontalAlign = HorizontalAlign.Left;

        //标题
        Label lbl = new Label();
        lbl.Text = title;

        td.BackColor = System.Drawing.Color.Gray;
        td.Controls.Add(lbl);
        td.Width = Unit.Percentage(30);
        tr.Controls.Add(td);

        //值
        lbl = new Label();
        //如果是Image的,则显示图片
        if (value != null && value.IndexOf(System.Configuration.ConfigurationManager.AppSettings["UserDataUrl"]) != -1)
        {
            // A value that contains the UserDataUrl setting is treated as a path and prefixed with
            // the application base URL. It is then shown as an image scaled to 30% width instead
            // of as text.
            lbl.Text = "<img src='" + WebsysUtility.GetAppBaseURL(Request) + value + "' width=30%></img>";
        }
        else
            lbl.Text = value;


        td = new TableCell();
        td.Controls.Add(lbl);
        td.Width = Unit.Percentage(70);
        tr.Controls.Add(td);
        this.table.Controls.Add(tr);

    }

}
