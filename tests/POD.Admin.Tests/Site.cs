/*
 * Gives each Site its own HttpClient and cookie jar, so each session keeps its own logon, and
 * wraps every reply in a Page. Page reads the form fields out of the HTML with regular
 * expressions, hidden inputs included. PostBack and Upload send those fields back to the page's
 * own URL, with a button name or __EVENTTARGET added. Tests chain calls: Get, then PostBack on the
 * returned Page, and so on. F builds field sets, and Db reads one value from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace POD.Admin.Tests
{
    /// <summary>
    /// A browser session on the running site (POD_URL, default http://127.0.0.1:8080/): keeps the
    /// cookies, reads a page's form fields and posts them back as the browser would.
    /// </summary>
    public class Site
    {
        /// <summary>
        /// Read once when the class is first used; relative paths resolve against it, so it needs a
        /// trailing slash to keep its last path segment.
        /// </summary>
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("POD_URL") ?? "http://127.0.0.1:8080/";
        private readonly HttpClient client;

        public Site()
        {
            // Redirects are followed, so a Page's Path and its postback URL are those of the final
            // page, not the one first asked for.
            client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true });
            client.BaseAddress = new Uri(BaseUrl);
        }

        public Page Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, path));
        }

        public Page Post(string path, IEnumerable<KeyValuePair<string, string>> fields)
        {
            return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = new FormUrlEncodedContent(fields) });
        }

        public Page Post(string path, HttpContent content)
        {
            return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = content });
        }

        private Page Send(HttpRequestMessage request)
        {
            // Blocks on Result so tests stay synchronous; the body is kept as bytes so a non-UTF-8
            // reply such as the GB2312 export can still be decoded by the caller.
            HttpResponseMessage response = client.SendAsync(request).Result;
            byte[] body = response.Content.ReadAsByteArrayAsync().Result;
            return new Page(this, response, body);
        }

        /// <summary>
        /// Logs on with a password that has not expired; the page that follows is Index.aspx.
        /// </summary>
        public Page LogOn(string userId, string pwd)
        {
            // Posts the logon form's own fields with the two text boxes set and a click on
            // BtnConfirm.
            return Get("App/Admin/Logon.aspx").PostBack("BtnConfirm", new Dictionary<string, string> { { "TxtUserName", userId }, { "TxtPassword", pwd } });
        }

        /// <summary>
        /// Form fields from name, value pairs.
        /// </summary>
        public static Dictionary<string, string> F(params string[] pairs)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            // Pairs are read two at a time and a trailing odd name is dropped: F("a", "1", "b")
            // gives just a = 1; a repeated name keeps its last value.
            for (int i = 0; i + 1 < pairs.Length; i += 2) d[pairs[i]] = pairs[i + 1];
            return d;
        }

        /// <summary>
        /// One value read straight from the site's database (POD_DB, default pod), with @id given.
        /// </summary>
        public static object Db(string sql, string id)
        {
            string db = Environment.GetEnvironmentVariable("POD_DB") ?? "pod";
            // Connects to a local PostgreSQL server; only the database name comes from the
            // environment.
            using (NpgsqlConnection conn = new NpgsqlConnection("Host=127.0.0.1;Username=pod;Password=pod;Database=" + db))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                conn.Open();
                // The id is bound as a string to the @id parameter of the query.
                cmd.Parameters.AddWithValue("id", id);
                // ExecuteScalar returns the first column of the first row, or null when the query
                // returns no rows.
                return cmd.ExecuteScalar();
            }
        }

        public static Site LoggedOn(string userId = "manager", string pwd = "manager")
        {
            Site site = new Site();
            Page page = site.LogOn(userId, pwd);
            // The page after logon must contain LabUID; otherwise the calling test fails here
            // rather than at a later step.
            Assert.Contains("LabUID", page.Html);
            return site;
        }
    }

    /// <summary>
    /// One reply, kept with the Site it came from so that PostBack and Upload post through the same
    /// session and cookies.
    /// </summary>
    public class Page
    {
        private readonly Site site;
        public readonly HttpResponseMessage Response;
        public readonly byte[] Body;
        public readonly string Html;

        public Page(Site site, HttpResponseMessage response, byte[] body)
        {
            this.site = site;
            Response = response;
            Body = body;
            // The HTML is always decoded as UTF-8; a reply in another encoding has to be read from
            // Body.
            Html = Encoding.UTF8.GetString(body);
        }

        public string Path
        {
            // The path of the request that produced this reply, after any redirects.
            get { return Response.RequestMessage.RequestUri.AbsolutePath; }
        }

        /// <summary>
        /// The form's fields as the browser would post them: inputs (not buttons or unticked boxes),
        /// text areas and the selected option of each list.
        /// </summary>
        public Dictionary<string, string> Fields()
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string tag = m.Value;
                // An input with no type attribute counts as text.
                string name = Attr(tag, "name"), type = (Attr(tag, "type") ?? "text").ToLower();
                if (name == null || type == "submit" || type == "button" || type == "image" || type == "file") continue;
                // Checkboxes and radios count only with a checked attribute, and a ticked checkbox
                // with no value posts on, as a browser does.
                if ((type == "checkbox" || type == "radio") && !Regex.IsMatch(tag, @"\schecked", RegexOptions.IgnoreCase)) continue;
                fields[name] = Attr(tag, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(Html, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                if (name == null) continue;
                MatchCollection options = Regex.Matches(m.Groups[2].Value, @"<option\b[^>]*>", RegexOptions.IgnoreCase);
                // A list with no selected option posts its first option; a list with no options
                // adds nothing.
                Match chosen = options.Cast<Match>().FirstOrDefault(o => Regex.IsMatch(o.Value, @"\sselected", RegexOptions.IgnoreCase))
                    ?? options.Cast<Match>().FirstOrDefault();
                if (chosen != null) fields[name] = Attr(chosen.Value, "value") ?? "";
            }
            foreach (Match m in Regex.Matches(Html, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                // Text area content is HTML-decoded; in all three loops a later field with the
                // same name overwrites an earlier one.
                if (name != null) fields[name] = HttpUtility.HtmlDecode(m.Groups[2].Value);
            }
            return fields;
        }

        /// <summary>
        /// Posts the form back to this page as a click on the named button (or, with a name that
        /// has no button, as the __doPostBack of that control), with the given fields changed.
        /// </summary>
        public Page PostBack(string control, IDictionary<string, string> changes = null, string argument = "")
        {
            // Changes are laid over the read fields, so they can add fields the form lacks but can
            // never remove one.
            Dictionary<string, string> fields = Fields();
            if (changes != null)
                foreach (KeyValuePair<string, string> c in changes) fields[c.Key] = c.Value;
            // A matching submit or button input is posted by its full name with value x; any other
            // name, such as a pager, goes as __EVENTTARGET, and the argument is used only then.
            string name = ButtonName(control);
            if (name != null)
                fields[name] = "x";
            else
            {
                fields["__EVENTTARGET"] = control;
                fields["__EVENTARGUMENT"] = argument;
            }
            // Posts to the path and query this page was served from, so a popup keeps its Mode and
            // IDs.
            return site.Post(Response.RequestMessage.RequestUri.PathAndQuery, fields);
        }

        /// <summary>
        /// Posts the form back as a click on the button, with files (name, then text or bytes) in the file input.
        /// </summary>
        public Page Upload(string button, string input, params object[] nameAndContent)
        {
            MultipartFormDataContent content = new MultipartFormDataContent();
            // Fields() leaves out file inputs, so the only entries under the input's name are the
            // files added below.
            foreach (KeyValuePair<string, string> f in Fields())
                content.Add(new StringContent(f.Value), f.Key);
            // When no button matches, the given name itself is posted.
            content.Add(new StringContent("x"), ButtonName(button) ?? button);
            // nameAndContent alternates file name and content; bytes go as they are, strings as
            // UTF-8, and a trailing unpaired item is ignored.
            for (int i = 0; i + 1 < nameAndContent.Length; i += 2)
                content.Add(new ByteArrayContent(nameAndContent[i + 1] as byte[] ?? Encoding.UTF8.GetBytes((string)nameAndContent[i + 1])),
                    input, (string)nameAndContent[i]);
            return site.Post(Response.RequestMessage.RequestUri.PathAndQuery, content);
        }

        private string ButtonName(string id)
        {
            foreach (Match m in Regex.Matches(Html, @"<input\b[^>]*>", RegexOptions.IgnoreCase))
            {
                string type = (Attr(m.Value, "type") ?? "").ToLower();
                string name = Attr(m.Value, "name");
                // Controls inside naming containers get names ending in $ plus the id, so the full
                // name, that ending or the id attribute each find the button.
                if ((type == "submit" || type == "button") && name != null && (name == id || name.EndsWith("$" + id) || Attr(m.Value, "id") == id))
                    return name;
            }
            return null;
        }

        public static string Attr(string tag, string attr)
        {
            // Only quoted values match, and the attribute must follow whitespace, so a search for
            // name does not hit data-name; an unquoted value gives null.
            Match m = Regex.Match(tag, @"\s" + attr + @"\s*=\s*(""([^""]*)""|'([^']*)')", RegexOptions.IgnoreCase);
            if (!m.Success) return null;
            return HttpUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
        }
    }
}
