/*
 * Drives the site like a browser: every Get or Post goes through Send, which stores the response,
 * its final URL after redirects and its text decoded with the response charset. Post rebuilds the
 * form of the last fetched page from Html with FormFields, so it must follow a Get or Post of the
 * page whose form it submits; it then applies the changes, resolving short names with FieldName,
 * and sends the form url-encoded or multipart. The cookie container keeps one client's session
 * across its requests. Query and Execute are static and work on the MySQL database directly with
 * positional @p parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using MySqlConnector;

namespace ExtModuleCMS.Tests
{
    /// <summary>
    /// A browser for the started site: keeps the cookies, and posts a page's form back with every
    /// field the browser would send (hidden __VIEWSTATE / __EVENTVALIDATION among them).
    /// </summary>
    public class SiteClient
    {
        public const string BaseUrl = "http://127.0.0.1:8080";
        public const string CmsUrl = "/BRATALOR/SystemWebApp/AppSystem/ExtSystem/XFCMS/";
        public const string ConnectionString = "Server=localhost;Database=xfcms;User ID=xfcms;Password=xfcms;CharacterSet=utf8mb4";

        readonly HttpClient http;
        /// <summary>
        /// Path and query only; Post joins it back to BaseUrl to resolve the form action.
        /// </summary>
        public string Url { get; private set; }
        public string Html { get; private set; }
        public HttpResponseMessage Response { get; private set; }

        public SiteClient()
        {
            // Each client has its own cookies, so a new SiteClient starts signed out; redirects
            // are followed, so Url is the page finally reached.
            http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true });
            http.BaseAddress = new Uri(BaseUrl);
            // A page that hangs fails its test instead of holding up the run.
            http.Timeout = TimeSpan.FromSeconds(30);
        }

        /// <summary>A client that has signed in through StakePage (Init).</summary>
        public static SiteClient SignedIn()
        {
            SiteClient client = new SiteClient();
            // The StakePage GET is needed first so btnInit is posted with that page's hidden
            // fields.
            client.Get("/BRATALOR/SystemWebApp/AppSystem/StakePage.aspx");
            client.Post("btnInit");
            return client;
        }

        public string Get(string url)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, url));
        }

        /// <summary>Posts the current page's form as a click on the named submit button (null: none),
        /// with the given fields changed; a field whose name ends with a value given here matches too.</summary>
        public string Post(string button, IDictionary<string, string> changes = null, string fileField = null,
            string fileName = null, byte[] fileData = null, string eventTarget = null, string eventArgument = null)
        {
            List<KeyValuePair<string, string>> fields = FormFields(button);
            // Mimics __doPostBack: the target and argument replace whatever the page's hidden
            // fields held, a null argument becoming empty.
            if (eventTarget != null)
            {
                Set(fields, "__EVENTTARGET", eventTarget);
                Set(fields, "__EVENTARGUMENT", eventArgument ?? "");
            }
            if (changes != null)
                foreach (KeyValuePair<string, string> change in changes)
                    Set(fields, FieldName(change.Key), change.Value);
            // The first form action on the page, decoded; an empty action resolves to the current
            // page.
            string action = HttpUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            Uri target = new Uri(new Uri(BaseUrl + Url), action);
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, target);
            // Without a file the fields go url-encoded; with one, each field becomes a UTF-8 text
            // part and the file an octet-stream part.
            if (fileField == null)
                request.Content = new FormUrlEncodedContent(fields);
            else
            {
                MultipartFormDataContent content = new MultipartFormDataContent();
                foreach (KeyValuePair<string, string> field in fields)
                    content.Add(new StringContent(field.Value, Encoding.UTF8), "\"" + field.Key + "\"");
                // Null data uploads an empty file.
                ByteArrayContent file = new ByteArrayContent(fileData ?? new byte[0]);
                file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                content.Add(file, "\"" + FieldName(fileField) + "\"", "\"" + (fileName ?? "") + "\"");
                request.Content = content;
            }
            return Send(request);
        }

        /// <summary>The full name of the form field whose name is or ends with the given one.</summary>
        public string FieldName(string name)
        {
            // Returns the first name in page order that equals the given one or ends with "$" plus
            // it, e.g. Title$txt finds x$Title$txt; with no match the name comes back unchanged,
            // so exact names such as __EVENTTARGET pass through.
            foreach (Match m in Regex.Matches(Html, "name=\"([^\"]+)\""))
            {
                string full = HttpUtility.HtmlDecode(m.Groups[1].Value);
                if (full == name || full.EndsWith("$" + name))
                    return full;
            }
            return name;
        }

        static void Set(List<KeyValuePair<string, string>> fields, string name, string value)
        {
            // Drops every existing entry of that name, then adds one per line of the value.
            fields.RemoveAll(f => f.Key == name);
            foreach (string one in value.Split('\n'))
                fields.Add(new KeyValuePair<string, string>(name, one));
        }

        string Send(HttpRequestMessage request)
        {
            Response = http.SendAsync(request).Result;
            // After redirects the response's request is the last one sent, so this is the final
            // page's path.
            Url = Response.RequestMessage.RequestUri.PathAndQuery;
            byte[] body = Response.Content.ReadAsByteArrayAsync().Result;
            // An unknown charset, rejected by GetEncoding, leaves UTF-8 in use.
            string charset = Response.Content.Headers.ContentType == null ? null : Response.Content.Headers.ContentType.CharSet;
            Encoding encoding = Encoding.UTF8;
            if (!string.IsNullOrEmpty(charset))
                try { encoding = Encoding.GetEncoding(charset); } catch (ArgumentException) { }
            Html = encoding.GetString(body);
            return Html;
        }

        /// <summary>What a browser posts for the form: inputs, checked boxes, selected options, text areas.</summary>
        List<KeyValuePair<string, string>> FormFields(string button)
        {
            List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
            // Scans the whole page, not only the form element.
            foreach (Match m in Regex.Matches(Html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string tag = m.Value;
                string name = Attr(tag, "name");
                string type = (Attr(tag, "type") ?? "text").ToLower();
                // Unnamed, file and disabled inputs are never sent.
                if (name == null || type == "file" || Attr(tag, "disabled") != null) continue;
                // Unticked boxes and radios are left out, as a browser does.
                if ((type == "checkbox" || type == "radio") && Attr(tag, "checked") == null) continue;
                // Only the clicked button is sent, matched by suffix; a null button sends none.
                if ((type == "submit" || type == "image" || type == "button") && (button == null || FieldName(button) != name)) continue;
                // A ticked box without a value sends "on".
                fields.Add(new KeyValuePair<string, string>(name, Attr(tag, "value") ?? (type == "checkbox" ? "on" : "")));
            }
            foreach (Match m in Regex.Matches(Html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name == null || Attr(m.Groups[1].Value, "disabled") != null) continue;
                MatchCollection options = Regex.Matches(m.Groups[2].Value, "<option\\b([^>]*)>(.*?)</option>", RegexOptions.Singleline);
                List<Match> selected = options.Cast<Match>().Where(o => Attr(o.Groups[1].Value, "selected") != null).ToList();
                // A single-line select with nothing selected sends its first option; a multiple or
                // sized list sends nothing.
                if (selected.Count == 0 && options.Count > 0 && Attr(m.Groups[1].Value, "multiple") == null && Attr(m.Groups[1].Value, "size") == null)
                    selected.Add(options[0]);
                foreach (Match o in selected)
                    fields.Add(new KeyValuePair<string, string>(name, Attr(o.Groups[1].Value, "value") ?? HttpUtility.HtmlDecode(o.Groups[2].Value)));
            }
            foreach (Match m in Regex.Matches(Html, "<textarea\\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name != null && Attr(m.Groups[1].Value, "disabled") == null)
                    fields.Add(new KeyValuePair<string, string>(name, HttpUtility.HtmlDecode(m.Groups[2].Value).TrimStart('\r', '\n')));
            }
            return fields;
        }

        static string Attr(string tag, string name)
        {
            // The attribute is matched after whitespace, with a quoted value, an unquoted value,
            // or none; a bare attribute such as disabled gives an empty string, so any non-null
            // result means present.
            Match m = Regex.Match(tag, "\\s" + name + "(?:=\"([^\"]*)\"|=(\\S+)|(?=[\\s/>]))", RegexOptions.IgnoreCase);
            if (!m.Success) return null;
            return HttpUtility.HtmlDecode(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
        }

        /// <summary>Runs a query on the site's database, values as @p0, @p1, ...</summary>
        public static DataTable Query(string sql, params object[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                // Values are named by position: the first is @p0, the next @p1.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                DataTable table = new DataTable();
                // The adapter opens and closes the connection itself.
                new MySqlDataAdapter(command).Fill(table);
                return table;
            }
        }

        /// <summary>Runs a statement on the site's database and returns the last inserted id.</summary>
        public static int Execute(string sql, params object[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                // The connection is opened here because ExecuteNonQuery needs it open.
                connection.Open();
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                command.ExecuteNonQuery();
                // Callers that run updates ignore this id.
                return (int)command.LastInsertedId;
            }
        }
    }
}
