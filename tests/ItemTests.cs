/*
 * Exercises the channel 56 item pages end to end over HTTP through SiteClient, seeding rows
 * straight into CMS_MetaData with Add and reading them back with Row or Query after each page
 * action. Search opens the list and posts its search form, and Command finds row checkboxes in the
 * HTML that search returned and posts a command button, so Command must follow a Search on the
 * same client. Each test prefixes its titles with a fresh Tag, so that a title search on the
 * shared database picks out that test's own rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace ExtModuleCMS.Tests
{
    /// <summary>The item jobs of channel 56: list, search, edit, workflow, batch commands, export and import.</summary>
    public class ItemTests
    {
        /// <summary>
        /// A path only; SiteClient resolves it against its base address when sending.
        /// </summary>
        const string Cms = SiteClient.CmsUrl;

        /// <summary>
        /// "T" plus the first 10 hex digits of a new GUID, 11 characters in all, so a LIKE search
        /// on it finds only rows titled with this tag.
        /// </summary>
        static string Tag() { return "T" + Guid.NewGuid().ToString("N").Substring(0, 10); }

        /// <summary>
        /// Inserts a channel 56 row with status NEW and operator 1 stamped as admin at the current
        /// time, as the add page would leave it, and returns its new MetaDataID; Description
        /// becomes "desc " plus the title, which the Word test looks for.
        /// </summary>
        static int Add(string title, string creator = "tester", string source = "CCTV", string subject = "NEWS",
            string type = "TV", string relation = null, string coverage = null)
        {
            // The value order must match @p0 to @p7: title, creator, source, subject, type,
            // relation, coverage, description.
            return SiteClient.Execute("insert into CMS_MetaData (ChannelID, StatusCode, Title, Creator, Source, Subject, Type,"
                + " Relation, Coverage, Description, opUserName1, opDate1) values (56, 'NEW', @p0, @p1, @p2, @p3, @p4, @p5, @p6,"
                + " @p7, 'admin', now())", title, creator, source, subject, type, relation, coverage, "desc " + title);
        }

        static DataRow Row(int id)
        {
            // Yields null when no row has the id, which the delete tests assert on.
            return SiteClient.Query("select * from CMS_MetaData where MetaDataID=@p0", id).Rows.Cast<DataRow>().FirstOrDefault();
        }

        /// <summary>The channel 56 list, searched with these fields (Title$txt etc.).</summary>
        static SiteClient Search(Dictionary<string, string> fields)
        {
            // A fresh signed-in client must GET the list first, because Post rebuilds its form
            // from the last fetched page; keys such as Title$txt are matched to the full field
            // names by suffix.
            SiteClient c = SiteClient.SignedIn();
            c.Get(Cms + "ChannelItemPage.aspx?NodeID=56");
            c.Post("btnSearch", fields);
            return c;
        }

        /// <summary>
        /// Title$txt matches with LIKE, so a tag finds every row whose title contains it.
        /// </summary>
        static SiteClient Search(string title) { return Search(new Dictionary<string, string> { { "Title$txt", title } }); }

        /// <summary>Ticks the chkSelect boxes of the rows with these ids and clicks the command button.</summary>
        static void Command(SiteClient c, string button, params int[] ids)
        {
            Dictionary<string, string> ticks = new Dictionary<string, string>();
            foreach (int id in ids)
            {
                // Captures the full name of the chkSelect input in the cell right after the cell
                // holding the id; the assert fails if the row is not on the current page.
                Match m = Regex.Match(c.Html, "<td>" + id + "</td><td>\\s*<input[^>]*name=\"([^\"]+chkSelect)\"");
                Assert.True(m.Success, "no row " + id);
                // "on" is what a browser sends for a ticked box without a value.
                ticks[m.Groups[1].Value] = "on";
            }
            // The rest of the form, search fields included, is posted unchanged, so the command
            // acts on the same filtered list.
            c.Post(button, ticks);
        }

        /// <summary>
        /// Ends with the closing span so that Count(3) does not also match a count of 31 or 300.
        /// </summary>
        static string Count(int n) { return "记录数：" + n + "</span>"; }

        [Fact]
        public void ListShowsItemsCountChannelNameAndTree()
        {
            SiteClient c = SiteClient.SignedIn();
            c.Get(Cms + "ChannelItemPage.aspx?NodeID=56");
            DataTable rows = SiteClient.Query("select Title from CMS_MetaData where ChannelID=56 order by MetaDataID desc");
            // Checks the ten highest ids with a title, HTML-encoded as the page renders them,
            // while the count covers every channel 56 row.
            foreach (DataRow row in rows.Rows.Cast<DataRow>().Take(10).Where(r => r[0] != DBNull.Value))
                Assert.Contains("<td>" + HttpUtility.HtmlEncode((string)row[0]) + "</td>", c.Html);
            Assert.Contains(Count(rows.Rows.Count), c.Html);
            Assert.Matches("lblChnlName\"[^>]*>节目库<", c.Html);
            // An unknown node leaves the channel name label empty but still renders the channel
            // tree, whose node links are checked below.
            c.Get(Cms + "ChannelItemPage.aspx?NodeID=99999");
            Assert.Matches("lblChnlName\"[^>]*><", c.Html);
            foreach (int id in new[] { 1, 10, 11, 50, 56, 57 })
                Assert.Contains("href=\"ChannelItemPage.aspx?NodeID=" + id + "\"", c.Html);
        }

        [Fact]
        public void SearchNarrowsAndSortOrders()
        {
            string tag = Tag();
            Add(tag + "-b"); Add(tag + "-c"); Add(tag + "-a");
            SiteClient c = Search(tag);
            Assert.Contains(Count(3), c.Html);
            // A title without the tag must not appear, so the search really narrowed the list.
            Assert.DoesNotContain("长江纪行", c.Html);
            foreach (string dir in new[] { "asc", "desc" })
            {
                // Each post re-sorts the same filtered list by title; the positions of the three
                // titles in the HTML give their order.
                c.Post("btnSearch", new Dictionary<string, string> { { "ddlSortBy", "Title" }, { "ddlOrderDirection", dir } });
                int a = c.Html.IndexOf(tag + "-a"), b = c.Html.IndexOf(tag + "-b"), cc = c.Html.IndexOf(tag + "-c");
                Assert.True(a > 0 && b > 0 && cc > 0);
                // Ascending expects -a, -b, -c in that order; descending expects the reverse.
                Assert.True(dir == "asc" ? a < b && b < cc : cc < b && b < a, dir);
            }
        }

        // Free text matches with LIKE (a part of the value); list fields match the chosen value exactly
        // (-one's Subject "ARTS,SPORTS" contains SPORTS but is not SPORTS).
        [Theory]
        [InlineData("Creator$txt", "nnie", "-one")]
        [InlineData("Source$lst", "WEB", "-two")]
        [InlineData("Subject$lst", "SPORTS", "-two")]
        [InlineData("Type$lst", "FILM", "-one")]
        public void SearchRules(string field, string value, string match)
        {
            string tag = Tag();
            Add(tag + "-one", "Annie", "CCTV", "ARTS,SPORTS", "FILM");
            Add(tag + "-two", "Bob", "WEB", "SPORTS", "TV");
            SiteClient c = Search(new Dictionary<string, string> { { "Title$txt", tag }, { field, value } });
            // The title filter keeps both tagged rows and the second field must leave one; e.g.
            // Subject SPORTS keeps -two only.
            Assert.Contains(Count(1), c.Html);
            Assert.Contains(tag + match, c.Html);
        }

        [Fact]
        public void AddSavesNewItemShownInList()
        {
            string tag = Tag();
            SiteClient c = SiteClient.SignedIn();
            c.Get(Cms + "ChannelItemPage.aspx?NodeID=56");
            // The add link's href is HTML-decoded because its query string arrives with encoded
            // ampersands.
            c.Get(Cms + HttpUtility.HtmlDecode(Regex.Match(c.Html, "id=\"[^\"]*lnkAdd\" href=\"([^\"]+)\"").Groups[1].Value));
            Assert.Contains("MetaDataEditPage.aspx?action=NEW&ChannelID=56", c.Url);
            // "zh\nen" is posted as two Language values, the way a multi-select sends them, and is
            // expected back stored as "zh,en".
            c.Post("btnSave", new Dictionary<string, string> {
                { "Title$txt", "新节目" + tag }, { "Creator$txt", "作者" + tag }, { "Source$lst", "WEB" }, { "Language$lst", "zh\nen" },
                { "Description$txt", "<p><b>海上</b>丝绸之路</p>" } });
            DataRow row = SiteClient.Query("select * from CMS_MetaData where Title=@p0", "新节目" + tag).Rows[0];
            Assert.Equal(new object[] { 56, "NEW", "admin", "作者" + tag, "WEB", "zh,en", "<p><b>海上</b>丝绸之路</p>", "" },
                new[] { row["ChannelID"], row["StatusCode"], row["opUserName1"], row["Creator"], row["Source"], row["Language"],
                    row["Description"], row["Coverage"] });
            Assert.NotEqual(DBNull.Value, row["opDate1"]);
            // The save redirects back to the channel list, which must now show the new title.
            Assert.Contains("ChannelItemPage.aspx?NodeID=56", c.Url);
            Assert.Contains("<td>新节目" + tag + "</td>", c.Html);
        }

        [Fact]
        public void ViewShowsStoredValuesAndRelationLinks()
        {
            string tag = Tag();
            int r1 = Add(tag + "-ref1"), r2 = Add(tag + "-ref2");
            // Relation holds the two referenced ids joined by a comma.
            int id = Add(tag + "-main", "Viewer", "WEB", "SPORTS", "DOC", r1 + "," + r2);
            SiteClient c = SiteClient.SignedIn();
            c.Get(Cms + "MetaDataEditPage.aspx?action=VIEW&ChannelID=56&MetaDataID=" + id);
            // In VIEW mode the fields are rendered disabled; the pattern expects value, then name,
            // then disabled within the tag.
            Assert.Matches("value=\"" + tag + "-main\"[^>]*name=\"[^\"]*Title\\$txt\"[^>]*disabled", c.Html);
            Assert.Matches("value=\"Viewer\"[^>]*name=\"[^\"]*Creator\\$txt\"", c.Html);
            Assert.Contains("<option selected=\"selected\" value=\"WEB\">", c.Html);
            Assert.Contains("value=\"DOC\" checked=\"checked\"", c.Html);
            // Each related id must become a VIEW link labelled with the referenced row's title.
            foreach (int r in new[] { r1, r2 })
                Assert.Contains("href='MetaDataEditPage.aspx?action=VIEW&ChannelID=56&MetaDataID=" + r + "'>" + tag + "-ref" + (r == r1 ? 1 : 2) + "</a>", c.Html);
        }

        [Fact]
        public void UpdateAndVerifyLinksSaveAndStampWorkflow()
        {
            string tag = Tag();
            // A two-line coverage checks that saving only the title through the page leaves the
            // other stored values as they were.
            int id = Add(tag, coverage: "两集\r\n上下");
            string list = Search(tag).Html;
            int step = 0;
            foreach (string action in new[] { "UPDATE", "VERIFY" })
            {
                // UPDATE uses order 2 and VERIFY order 3; the opUserName and opDate columns with
                // that number are the ones stamped.
                int order = action == "UPDATE" ? 2 : 3;
                // Both links come from the list HTML fetched once before the loop.
                string href = Regex.Match(list, "href='(MetaDataEditPage[^']*MetaDataID=" + id + "&action=" + action + "&opOrder=" + order + ")'").Groups[1].Value;
                Assert.NotEqual("", href);
                SiteClient c = SiteClient.SignedIn();
                c.Get(Cms + href);
                // The first pass expects the seeded title; the second expects tag-1, saved by the
                // first pass.
                Assert.Contains("value=\"" + tag + (step == 0 ? "" : "-1") + "\"", c.Html);
                // The pre-increment makes the first save write tag-1 and the second tag-2.
                c.Post("btnSave", new Dictionary<string, string> { { "Title$txt", tag + "-" + ++step } });
                DataRow row = Row(id);
                Assert.Equal(new object[] { tag + "-" + step, action, "admin", "两集\r\n上下" },
                    new[] { row["Title"], row["StatusCode"], row["opUserName" + order], row["Coverage"] });
                Assert.NotEqual(DBNull.Value, row["opDate" + order]);
                Assert.Contains("ChannelItemPage.aspx?NodeID=56", c.Url);
            }
        }

        [Fact]
        public void BatchVerifyChangesStatusOfSelectedRows()
        {
            string tag = Tag();
            int a = Add(tag + "-a"), b = Add(tag + "-b"), other = Add(tag + "-c");
            SiteClient c = Search(tag);
            // The command button whose name ends in 3 matches the opUserName3 column checked
            // below.
            Command(c, "VERIFY_3", a, b);
            foreach (int id in new[] { a, b })
                Assert.Equal(new object[] { "VERIFY", "admin" }, new[] { Row(id)["StatusCode"], Row(id)["opUserName3"] });
            // The unticked row must keep its NEW status.
            Assert.Equal("NEW", Row(other)["StatusCode"]);
        }

        [Fact]
        public void BatchDeleteRemovesSelectedRows()
        {
            string tag = Tag();
            int a = Add(tag + "-a"), b = Add(tag + "-b"), keep = Add(tag + "-c");
            SiteClient c = Search(tag);
            Command(c, "DELETE_5", a, b);
            Assert.Null(Row(a));
            Assert.Null(Row(b));
            Assert.NotNull(Row(keep));
            // The page returned after the command lists only the remaining tagged row.
            Assert.Contains(Count(1), c.Html);
        }

        [Fact]
        public void RowDeleteLinkRemovesItsRow()
        {
            string tag = Tag();
            int a = Add(tag + "-a"), keep = Add(tag + "-b");
            SiteClient c = Search(tag);
            // Takes the first __doPostBack after the row's id cell across line breaks; the target
            // is read up to the first ampersand, since its quotes are encoded.
            string link = Regex.Match(c.Html, "<td>" + a + "</td>.*?__doPostBack\\(&#39;([^&]+)&#39;", RegexOptions.Singleline).Groups[1].Value;
            // Posts with no button, setting __EVENTTARGET just as the link's script would.
            c.Post(null, eventTarget: link, eventArgument: "");
            Assert.Null(Row(a));
            Assert.NotNull(Row(keep));
        }

        /// <summary>Exports the rows with these ids through the EXPORT button.</summary>
        static byte[] Export(string tag, params int[] ids)
        {
            SiteClient c = Search(tag);
            Command(c, "EXPORT_0", ids);
            // The export answers with an attachment rather than a page, so the bytes are read from
            // the response directly.
            Assert.Equal("attachment; filename=MetaData.xml", string.Join(";", c.Response.Content.Headers.GetValues("Content-Disposition")));
            return c.Response.Content.ReadAsByteArrayAsync().Result;
        }

        [Fact]
        public void ExportDownloadsSoapDataSetOfSelectedRows()
        {
            string tag = Tag();
            int a = Add(tag + "-a"); Add(tag + "-b");
            // The file is a SOAP-serialized DataSet holding only the ticked row.
            string xml = Encoding.UTF8.GetString(Export(tag, a));
            Assert.Contains("SOAP-ENV:Envelope", xml);
            Assert.Contains("<a1:DataSet ", xml);
            Assert.Contains(tag + "-a", xml);
            Assert.DoesNotContain(tag + "-b", xml);
        }

        [Fact]
        public void ImportReadsExportedFileIntoChannel()
        {
            string tag = Tag();
            int a = Add(tag + "-a", "Importer");
            byte[] file = Export(tag, a);
            SiteClient c = SiteClient.SignedIn();
            c.Get(Cms + "MetaDataImportPage.aspx?ChannelID=57");
            // The exported file is uploaded as is into channel 57 through a multipart post.
            c.Post("btnConfirm", null, "flUpload", "MetaData.xml", file);
            DataTable rows = SiteClient.Query("select * from CMS_MetaData where Title=@p0 and ChannelID=57", tag + "-a");
            Assert.Equal(1, rows.Rows.Count);
            Assert.Equal("Importer", rows.Rows[0]["Creator"]);
            // The import inserts a new row with its own id instead of reusing the exported one.
            Assert.NotEqual(a, rows.Rows[0]["MetaDataID"]);
        }

        [Fact]
        public void WordListsGeneratedFieldsOfListedItems()
        {
            string tag = Tag();
            int id = Add(tag + "-a", "WordAuthor", coverage: "cov" + tag);
            // A picture path on the item should appear as an image whose source is the site's base
            // address plus that path.
            SiteClient.Execute("update CMS_MetaData set Identifier='/UserData/Upload/p.jpg' where MetaDataID=@p0", id);
            SiteClient c = Search(tag);
            // The WORD command leads to the Word export page; its gb2312 charset is also what Send
            // uses to decode Html.
            c.Post("WORD_-1");
            Assert.Contains("ExportToWordPage.aspx", c.Url);
            Assert.Equal("application/vnd.ms-word", c.Response.Content.Headers.ContentType.MediaType);
            Assert.Equal("gb2312", c.Response.Content.Headers.ContentType.CharSet);
            foreach (string text in new[] { "标题", tag + "-a", "作者", "WordAuthor", "简介", "desc " + tag })
                Assert.Contains(text, c.Html);
            Assert.Contains("<img src='http://127.0.0.1:8080/UserData/Upload/p.jpg'", c.Html);
            // Coverage is not a generated field here, so its value must not appear; neither may an
            // unsearched title.
            Assert.DoesNotContain("cov" + tag, c.Html);
            Assert.DoesNotContain("长江纪行", c.Html);

            // A generated field on a number column shows its value too.
            int channel;
            // Only the channel id given through out is used, to hang a new field definition on.
            FieldDefinitionTests.NewField(null, out channel);
            // A generated TEXTBOX field bound to MetaDataID, a number column.
            SiteClient.Execute("insert into CMS_FieldDefinition (ChannelID, FieldDisplayName, FieldDbColumnName, " +
                "FieldDisplayTypeCode, IsGenerated) values (@p0, '编号', 'MetaDataID', 'TEXTBOX', 'Y')", channel);
            c.Get(Cms + "ExportToWordPage.aspx?ChannelId=" + channel);
            Assert.Matches("编号</span></td><td[^>]*><span>" + id + "</span>", c.Html);
        }

        [Fact]
        public void XmlImportAddsRowsToChannel11OrSelectedChannel()
        {
            string tag = Tag();
            // Two rows, the second without a Creator, both with the column name given on each col
            // element.
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<root><rows><row><col DBColumn=\"Title\">" + tag + "-x</col><col DBColumn=\"Creator\">Xml</col></row>"
                + "<row><col DBColumn=\"Title\">" + tag + "-y</col></row></rows></root>";
            SiteClient c = SiteClient.SignedIn();
            c.Get(Cms + "ImportMetaDataPage.aspx");
            c.Post("btnImport", null, "flUpload", "in.xml", Encoding.UTF8.GetBytes(xml));
            DataTable rows = SiteClient.Query("select Title, Creator from CMS_MetaData where ChannelID=11 and Title like @p0 order by Title", tag + "%");
            // With no channel chosen, the rows land in channel 11; ordering by title puts -x
            // before -y.
            Assert.Equal(new object[] { tag + "-x", "Xml", tag + "-y" }, new[] { rows.Rows[0][0], rows.Rows[0][1], rows.Rows[1][0] });
            Assert.DoesNotContain("导入文件格式不看填!", c.Html);

            c.Get(Cms + "ImportMetaDataPage.aspx");
            // Captures the target and argument of the tree node link with that text.
            Match node = Regex.Match(c.Html, "__doPostBack\\(&#39;([^&]+)&#39;,&#39;([^&]+)&#39;\\)\">归档<");
            c.Post(null, eventTarget: node.Groups[1].Value, eventArgument: node.Groups[2].Value);
            // Titles get a "57" suffix on the tag so these rows are told apart from the first
            // import.
            c.Post("btnImport", null, "flUpload", "in.xml", Encoding.UTF8.GetBytes(xml.Replace(tag, tag + "57")));
            Assert.Equal(2, SiteClient.Query("select * from CMS_MetaData where ChannelID=57 and Title like @p0", tag + "57%").Rows.Count);
            c.Get(Cms + "ImportMetaDataPage.aspx");
            // Unclosed XML must bring back the format message instead of importing.
            c.Post("btnImport", null, "flUpload", "bad.xml", Encoding.UTF8.GetBytes("<root><rows>"));
            Assert.Contains("导入文件格式不看填!", c.Html);
        }

        [Fact]
        public void DuplicateCheckOpensPageListingMatch()
        {
            string tag = Tag();
            int id = Add("重复" + tag);
            SiteClient c = SiteClient.SignedIn();
            c.Get(Cms + "MetaDataEditPage.aspx?action=NEW&ChannelID=56");
            c.Post("btnCheck", new Dictionary<string, string> { { "Title$txt", "重复" + tag } });
            // The check answers with a script opening the duplicate page; its URL is taken from
            // that script.
            string url = Regex.Match(c.Html, "window\\.open\\('(CheckDuplicatePage\\.aspx\\?title=[^']+)'").Groups[1].Value;
            Assert.NotEqual("", url);
            c.Get(Cms + url);
            // The duplicate page lists the matching row's id, channel and title.
            Assert.Contains("<td>" + id + "</td><td>56</td><td>重复" + tag + "</td>", c.Html);
        }

        [Fact]
        public void ModuleLandingPageShowsChannelTree()
        {
            SiteClient c = SiteClient.SignedIn();
            c.Get(Cms + "Default.aspx");
            // The landing page must open and list the channel tree links.
            Assert.Equal(200, (int)c.Response.StatusCode);
            Assert.Contains("href=\"ChannelItemPage.aspx?NodeID=56\">节目库</a>", c.Html);
            Assert.Contains("href=\"ChannelItemPage.aspx?NodeID=11\">导入新闻</a>", c.Html);
        }

        [Fact]
        public void SubmissionMailsProgrammeName()
        {
            string name = "Prog" + Tag();
            // The submission page needs no sign-in, so a plain client is used.
            SiteClient c = new SiteClient();
            c.Get("/BRATALOR/SystemWebApp/Pub/SamplePage.aspx");
            c.Post(null, new Dictionary<string, string> { { "VideoName", name }, { "TakeDate", "2006-12-01" },
                { "DeadLine", "2006-12-31" }, { "Email", "fan@example.com" }, { "FullName", "Fan" } });
            Assert.Contains("Pub/TestPub.aspx", c.Url);
            Assert.Contains("Fan，感谢您的投稿！", c.Html);
            // Mail bodies are base64, so each stored mail is decoded before looking for the
            // programme name.
            Assert.Contains(Directory.GetFiles("/var/tmp/xfcms/mail"), f => Decoded(File.ReadAllText(f)).Contains("节目名称：" + name));

            // Counting the mails before opening the thanks page directly shows that only a
            // submission sends mail.
            int mails = Directory.GetFiles("/var/tmp/xfcms/mail").Length;
            c.Get("/BRATALOR/SystemWebApp/Pub/TestPub.aspx");
            Assert.Equal(200, (int)c.Response.StatusCode);
            Assert.DoesNotContain("感谢您的投稿", c.Html);
            Assert.Equal(mails, Directory.GetFiles("/var/tmp/xfcms/mail").Length);
        }

        /// <summary>The mail text with its base64 parts decoded.</summary>
        static string Decoded(string mail)
        {
            // After a blank line, decodes each run of eight or more base64 characters, line breaks
            // included, as UTF-8; a run that is not valid base64 stays as written.
            return Regex.Replace(mail, "(?<=\r?\n\r?\n)[A-Za-z0-9+/=\r\n]{8,}", m =>
            {
                try { return Encoding.UTF8.GetString(Convert.FromBase64String(m.Value)); } catch (FormatException) { return m.Value; }
            });
        }

        [Fact]
        public void ExtModuleCMSWebDefaultOpens()
        {
            SiteClient c = new SiteClient();
            // Opens without sign-in and must link to StakePage.
            c.Get("/ExtModuleCMSWeb/Default.aspx");
            Assert.Equal(200, (int)c.Response.StatusCode);
            Assert.Contains("StakePage.aspx", c.Html);
        }

        [Fact]
        public void UnsignedGoesToStakePageAndNoChannelToSplash()
        {
            SiteClient c = new SiteClient();
            // A client with no session is redirected to StakePage.
            c.Get(Cms + "ChannelItemPage.aspx?NodeID=56");
            Assert.Contains("/AppSystem/StakePage.aspx", c.Url);
            c = SiteClient.SignedIn();
            // A signed-in client asking for node -1 is redirected to the splash page.
            c.Get(Cms + "ChannelItemPage.aspx?NodeID=-1");
            Assert.Contains(Cms + "SplashPage.aspx", c.Url);
        }
    }
}
