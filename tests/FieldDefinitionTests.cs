/*
 * End-to-end xUnit tests that drive the CMS pages over HTTP through SiteClient and check the
 * database with SiteClient.Query and Execute. Helpers create a fresh channel and field per test,
 * open the edit page signed in, scrape the validation summary and postback links out of the HTML,
 * and flatten CMS_FieldDefinition and CMS_FieldLookup rows into pipe-joined lines so whole results
 * compare as text. The tests rely on seeded rows: channel 56 with its definitions, lookup 17 of
 * definition 10, and node 57 as the parent of new channels. The image test also reads and counts
 * files under /var/tmp/xfcms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace ExtModuleCMS.Tests
{
    public class FieldDefinitionTests
    {
        const string MainPage = SiteClient.CmsUrl + "FieldDefinitionMainPage.aspx?ChannelID=";
        const string EditPage = SiteClient.CmsUrl + "FieldDefinitionEditPage.aspx?action=";

        /// <summary>A new channel of its own, with one field of the given type (0: none).</summary>
        public static int NewField(string type, out int channel)
        {
            // The code gets a new Guid in "N" form so repeated runs never insert the same channel
            // code; the value Execute returns is used as the new row's id.
            channel = SiteClient.Execute("insert into SYS_ResourceTree (ParentID, Code, Name) values (57, @p0, '测试频道')",
                "T" + Guid.NewGuid().ToString("N"));
            // With a null type no field is made and 0 comes back; otherwise the field maps to the
            // Rights column with subtype SL, size 10, height 1 and order 1.
            return type == null ? 0 : SiteClient.Execute("insert into CMS_FieldDefinition (ChannelID, FieldDisplayName, " +
                "FieldDbColumnName, FieldDisplayTypeCode, SubTypeCode, FieldSize, FieldHSize, FieldOrder) " +
                "values (@p0, '测试字段', 'Rights', @p1, 'SL', 10, 1, 1)", channel, type);
        }

        public static SiteClient OpenEdit(int field, int channel)
        {
            // The pages derive from WebPageBase, which redirects a client without a signed-in
            // session.
            SiteClient client = SiteClient.SignedIn();
            client.Get(EditPage + "edit&FieldDefinitionID=" + field + "&ChannelID=" + channel);
            return client;
        }

        /// <summary>The text of the page's validation summary.</summary>
        public static string Message(string html)
        {
            // Takes the inner HTML of the element whose id ends in vsPage up to the first closing
            // div, strips tags and trims; with no match the group is empty, so the result is "".
            Match m = Regex.Match(html, "id=\"[^\"]*vsPage\"[^>]*>(.*?)</div>", RegexOptions.Singleline);
            return Regex.Replace(m.Groups[1].Value, "<[^>]*>", "").Trim();
        }

        /// <summary>The postback (target, argument) of the link lnk&lt;command&gt; in the row starting at the given text.</summary>
        static string[] RowCommand(string html, string rowStart, string command)
        {
            // Searches from rowStart to the first __doPostBack whose target ends in lnk plus the
            // command; quotes come HTML-encoded as &#39;, and neither value may contain '&'.
            Match m = Regex.Match(html, Regex.Escape(rowStart) + ".*?__doPostBack\\(&#39;([^&]*lnk" + command +
                ")&#39;,&#39;([^&]*)&#39;", RegexOptions.Singleline);
            Assert.True(m.Success, command + " link not found");
            return new[] { m.Groups[1].Value, m.Groups[2].Value };
        }

        static string Lookups(int channel)
        {
            // The left join to the parent on the same definition leaves the last column as DBNull,
            // printed as "", for top-level lookups (ParentID 0); order 1, 3 sorts by column name,
            // then LookupValue.
            DataTable t = SiteClient.Query("select d.FieldDbColumnName, l.LookupText, l.LookupValue, p.LookupValue " +
                "from CMS_FieldLookup l join CMS_FieldDefinition d on d.FieldDefinitionID=l.FieldDefinitionID " +
                "left join CMS_FieldLookup p on p.FieldLookupID=l.ParentID and p.FieldDefinitionID=l.FieldDefinitionID " +
                "where d.ChannelID=@p0 order by 1, 3", channel);
            return string.Join("\n", t.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        static string Definitions(int channel)
        {
            // RefData is last, so a text field without it ends in "|", as in
            // "版权|Rights|TEXTBOX|SL|4|".
            DataTable t = SiteClient.Query("select FieldDisplayName, FieldDbColumnName, FieldDisplayTypeCode, SubTypeCode, " +
                "FieldOrder, RefData from CMS_FieldDefinition where ChannelID=@p0 order by FieldOrder, FieldDbColumnName", channel);
            return string.Join("\n", t.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        [Fact]
        public void ListExportImportIntoAnotherChannelAndDelete()
        {
            // A child with a lower order than its parent (海外, order 2) comes before it in display order.
            SiteClient.Execute("insert into CMS_FieldLookup (FieldDefinitionID, ParentID, LookupText, LookupValue, LookupOrder) " +
                "values (10, 17, '日本', 'JP', 1)");
            SiteClient client = SiteClient.SignedIn();
            client.Get(MainPage + "56");
            // Keeps the first cell of each row when it holds only digits, i.e. the definition ids,
            // to compare with FieldOrder, FieldDefinitionID order.
            List<string> listed = Regex.Matches(client.Html, "<tr[^>]*>\\s*<td[^>]*>(\\d+)</td>").Cast<Match>()
                .Select(m => m.Groups[1].Value).ToList();
            List<string> expected = SiteClient.Query("select FieldDefinitionID from CMS_FieldDefinition where ChannelID=56 " +
                "order by FieldOrder, FieldDefinitionID").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
            Assert.Equal(expected, listed);

            client.Post("btnExport");
            Assert.Contains("ChannelDefinition.xml", client.Response.Content.Headers.ContentDisposition.ToString());
            byte[] file = client.Response.Content.ReadAsByteArrayAsync().Result;
            Assert.Contains("发行地区", Encoding.UTF8.GetString(file));

            int channel;
            // A new channel with no fields is the import target.
            NewField(null, out channel);
            client.Get(MainPage + channel);
            client.Post("btnImport", fileField: "flUpload", fileName: "ChannelDefinition.xml", fileData: file);
            // Import must reproduce every definition column and every lookup with its parent's
            // value; "|北京|BJ|CN" checks one child-parent pair.
            Assert.Equal(Definitions(56), Definitions(channel));
            Assert.Contains("|北京|BJ|CN", Lookups(channel));
            Assert.Equal(Lookups(56), Lookups(channel));

            // A well-formed file that is not an export (a rows file) shows the format message at once.
            client.Get(MainPage + channel);
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            // A file with a rows element instead of a definition export must be refused within
            // five seconds.
            client.Post("btnImport", fileField: "flUpload", fileName: "in.xml",
                fileData: Encoding.UTF8.GetBytes("<root><rows><row><col DBColumn=\"Title\">x</col></row></rows></root>"));
            Assert.Equal("导入文件格式不看填!", Message(client.Html));
            Assert.True(watch.Elapsed.TotalSeconds < 5);

            // Rows[0] assumes the import produced a TREELOOKUP definition.
            int tree = Convert.ToInt32(SiteClient.Query("select FieldDefinitionID from CMS_FieldDefinition " +
                "where ChannelID=@p0 and FieldDisplayTypeCode='TREELOOKUP'", channel).Rows[0][0]);
            client.Get(MainPage + channel);
            // The delete link's postback target and argument are replayed as __EVENTTARGET and
            // __EVENTARGUMENT.
            string[] delete = RowCommand(client.Html, "<td>" + tree + "</td>", "Delete");
            client.Post(null, eventTarget: delete[0], eventArgument: delete[1]);
            Assert.DoesNotContain("<td>" + tree + "</td>", client.Html);
            Assert.Equal(0, SiteClient.Query("select * from CMS_FieldDefinition where FieldDefinitionID=@p0", tree).Rows.Count);
            Assert.Equal(0, SiteClient.Query("select * from CMS_FieldLookup where FieldDefinitionID=@p0", tree).Rows.Count);
            // Deleting one definition leaves one fewer than the imported channel-56 list.
            Assert.Equal(expected.Count - 1, SiteClient.Query("select * from CMS_FieldDefinition where ChannelID=@p0", channel).Rows.Count);
        }

        [Fact]
        public void EditPageAddsAndUpdatesDefinitionAndRequiresTitle()
        {
            int channel;
            NewField(null, out channel);
            SiteClient client = SiteClient.SignedIn();
            client.Get(EditPage + "add&ChannelID=" + channel);
            // A display name of one space counts as blank: the message appears and no row is
            // written.
            Dictionary<string, string> form = new Dictionary<string, string> { { "txtDisplayName", " " },
                { "txtColumnName", "Rights" }, { "txtSize", "30" }, { "txtHeight", "2" }, { "txtOrder", "4" } };
            client.Post("btnSaveDefinition", form);
            Assert.Equal("标题不能为空!", Message(client.Html));
            Assert.Equal("", Definitions(channel));

            form["txtDisplayName"] = "版权";
            client.Post("btnSaveDefinition", form);
            // A successful save sends the browser back to the main page of the channel.
            Assert.Contains("FieldDefinitionMainPage.aspx?ChannelID=" + channel, client.Url);
            Assert.Equal("版权|Rights|TEXTBOX|SL|4|", Definitions(channel));

            int field = Convert.ToInt32(SiteClient.Query("select FieldDefinitionID from CMS_FieldDefinition where ChannelID=@p0", channel).Rows[0][0]);
            client.Get(EditPage + "edit&FieldDefinitionID=" + field + "&ChannelID=" + channel);
            Assert.Contains("value=\"版权\"", client.Html);
            // Only the name and order are posted; the expected row shows column, type and subtype
            // unchanged.
            client.Post("btnSaveDefinition", new Dictionary<string, string> { { "txtDisplayName", "版权声明" }, { "txtOrder", "6" } });
            Assert.Equal("版权声明|Rights|TEXTBOX|SL|6|", Definitions(channel));
        }

        [Fact]
        public void ListLookupsAddUpdateDelete()
        {
            int channel, field = NewField("DROPDOWN", out channel);
            SiteClient client = OpenEdit(field, channel);
            client.Post("btnSaveLookup", new Dictionary<string, string> { { "txtLookupText", "甲" },
                { "txtLookupValue", "A" }, { "txtLookupOrder", "1" } });
            // A top-level lookup has an empty parent column.
            Assert.Equal("Rights|甲|A|", Lookups(channel));
            Assert.Contains(">甲</option>", client.Html);

            string[] edit = RowCommand(client.Html, "<td>甲</td>", "Edit");
            client.Post(null, eventTarget: edit[0], eventArgument: edit[1]);
            // In edit mode the row holds three gvLookup inputs, taken as text, value and order.
            List<string> boxes = Regex.Matches(client.Html, "<input[^>]*name=\"([^\"]*gvLookup[^\"]*)\"").Cast<Match>()
                .Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(3, boxes.Count);
            // Searching from the order box's name finds the Update link of the row being edited.
            string[] update = RowCommand(client.Html, boxes[2], "Update");
            client.Post(null, new Dictionary<string, string> { { boxes[0], "乙" }, { boxes[1], "B" }, { boxes[2], "2" } },
                eventTarget: update[0], eventArgument: update[1]);
            Assert.Equal("Rights|乙|B|", Lookups(channel));
            Assert.Equal("2", SiteClient.Query("select LookupOrder from CMS_FieldLookup where FieldDefinitionID=@p0", field).Rows[0][0].ToString());

            string[] delete = RowCommand(client.Html, "<td>乙</td>", "Delete");
            client.Post(null, eventTarget: delete[0], eventArgument: delete[1]);
            Assert.Equal("", Lookups(channel));
            Assert.DoesNotContain("<td>乙</td>", client.Html);
        }

        [Fact]
        public void TreeLookupsAddChildDeleteAndImport()
        {
            int channel, field = NewField("TREELOOKUP", out channel);
            SiteClient client = OpenEdit(field, channel);
            // With no ddlParent posted the node is added at the top level.
            client.Post("btnAddNode", new Dictionary<string, string> { { "txtNodeValue", "R" }, { "txtNodeText", "根" }, { "txtNodeOrder", "1" } });
            int root = Convert.ToInt32(SiteClient.Query("select FieldLookupID from CMS_FieldLookup where FieldDefinitionID=@p0", field).Rows[0][0]);
            client.Post("btnAddNode", new Dictionary<string, string> { { "ddlParent", root.ToString() },
                { "txtNodeValue", "C" }, { "txtNodeText", "子" }, { "txtNodeOrder", "1" } });
            // Lines sort by LookupValue, so the child C comes before its parent R.
            Assert.Equal("Rights|子|C|R\nRights|根|R|", Lookups(channel));
            Assert.Contains("子", client.Html);

            // Deleting the root also removes its child, leaving no lookups.
            client.Post("btnDeleteNode", new Dictionary<string, string> { { "ddlParent", root.ToString() } });
            Assert.Equal("", Lookups(channel));

            byte[] xml = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<tree><node order=\"1\" name=\"华东\" code=\"EC\"><node order=\"2\" name=\"浙江\" " +
                "code=\"ZJ\"/><node order=\"1\" name=\"江苏\" code=\"JS\"><node order=\"1\" name=\"南京\" code=\"NJ\"/></node></node></tree>");
            client.Post("btnImport", fileField: "flUpload", fileName: "tree.xml", fileData: xml);
            // Nesting sets each parent; the lines sort by value, EC, JS, NJ, ZJ, not by the order
            // attributes.
            Assert.Equal("Rights|华东|EC|\nRights|江苏|JS|EC\nRights|南京|NJ|JS\nRights|浙江|ZJ|EC", Lookups(channel));
            Assert.Contains("南京", client.Html);
        }

        [Fact]
        public void ImageUploadStoresFileServedByUrl()
        {
            // This client never signs in.
            SiteClient client = new SiteClient();
            client.Get(SiteClient.CmsUrl + "ImageUploadPage.aspx?fieldName=x");
            byte[] image = Encoding.ASCII.GetBytes("GIF89a-test-" + Guid.NewGuid());
            client.Post("btnUpload", fileField: "flUpload", fileName: "poster.gif", fileData: image);
            // The page script writes the stored path into aspnetForm['x'], x being the fieldName;
            // the name is 32 hex digits plus the original extension.
            string url = Regex.Match(client.Html, "aspnetForm\\['x'\\]\\.value = '(/UserData/Upload/[0-9a-f]{32}\\.gif)'").Groups[1].Value;
            Assert.NotEqual("", url);
            // The file is kept under /var/tmp/xfcms and must come back byte for byte from its URL.
            Assert.True(System.IO.File.Exists("/var/tmp/xfcms" + url));
            client.Get(url);
            Assert.Equal(image, client.Response.Content.ReadAsByteArrayAsync().Result);

            client.Get(SiteClient.CmsUrl + "ImageUploadPage.aspx?fieldName=x");
            client.Post("btnUpload", fileField: "flUpload", fileName: "", fileData: new byte[0]);
            Assert.Equal("请选择上传文件", Message(client.Html));

            // Counted before the non-image upload so the test can show that nothing was saved.
            int files = System.IO.Directory.GetFiles("/var/tmp/xfcms/UserData/Upload").Length;
            client.Get(SiteClient.CmsUrl + "ImageUploadPage.aspx?fieldName=x");
            client.Post("btnUpload", fileField: "flUpload", fileName: "notes.txt", fileData: image);
            Assert.Equal("请选择图片文件", Message(client.Html));
            Assert.Equal(files, System.IO.Directory.GetFiles("/var/tmp/xfcms/UserData/Upload").Length);
        }

        [Fact]
        public void MasterSwitchesLanguageToEnglishAndBack()
        {
            SiteClient client = SiteClient.SignedIn();
            try
            {
                client.Get(MainPage + "56");
                Assert.Contains("value=\"导入\"", client.Html);
                client.Post("btnEnglish");
                Assert.Contains("value=\"Import\"", client.Html);
                Assert.Contains("Select file (xml, doc):", client.Html);
                client.Post("btnChinese");
                Assert.Contains("value=\"导入\"", client.Html);
            }
            finally
            {
                client.Get(MainPage + "56");
                client.Post("btnChinese");
            }
        }
    }
}
