using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace EvroTra.Tests
{
    /// <summary>
    /// A browser-like client of the running site: keeps cookies, reads a page's hidden fields and
    /// posts its form back with them.
    /// </summary>
    public class SiteClient
    {
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/";
        public CookieContainer Cookies = new CookieContainer();
        public string Url;
        public string Html;
        public int Status;
        public string Location;
        /// <summary>The redirects the last request followed.</summary>
        public List<string> Redirects = new List<string>();

        /// <summary>Logs in on the login page as a user types it; the answer is the page reached.</summary>
        public static SiteClient Login(string company, string loginId, string password)
        {
            SiteClient site = new SiteClient().Open("login/LogincompanyUser.aspx");
            Dictionary<string, string> form = new Dictionary<string, string>();
            form["txtcompanycode"] = company;
            form["txtUserName"] = loginId;
            form["txtPassword"] = password;
            form["cmdsubmit"] = "Submit";
            return site.Post(form);
        }

        /// <summary>
        /// Follows the page's postback link (a grid's pager or a link button) with that text, the
        /// first one whose control name starts with within.
        /// </summary>
        public SiteClient Click(string linkText, string within = "")
        {
            string target = Regex.Escape(within);
            Match m = Regex.Match(Html, "__doPostBack\\(&#39;(" + target + "[^&]*)&#39;,&#39;([^&]*)&#39;\\)\"[^>]*>" + Regex.Escape(linkText) + "</a>");
            if (!m.Success)
                m = Regex.Match(Html, "__doPostBack\\('(" + target + "[^']*)','([^']*)'\\)\"[^>]*>" + Regex.Escape(linkText) + "</a>");
            Assert.True(m.Success, "no postback link " + linkText);
            return Post(new Dictionary<string, string> { { "__EVENTTARGET", m.Groups[1].Value }, { "__EVENTARGUMENT", m.Groups[2].Value } });
        }

        /// <summary>Logs in as the demo company's checker and opens a page.</summary>
        public static SiteClient Checker(string page)
        {
            return Login("500001", "demochecker", "Checker@123").Open(page);
        }

        /// <summary>Presses a button of the page with a comment typed in txtComment.</summary>
        public SiteClient Press(string button, string comment)
        {
            return Post(new Dictionary<string, string> { { button, "x" }, { "txtComment", comment } });
        }

        /// <summary>The texts the page shows as browser alerts.</summary>
        public List<string> Alerts()
        {
            List<string> alerts = new List<string>();
            foreach (Match m in Regex.Matches(Html ?? "", "alert\\('((?:[^'\\\\]|\\\\.)*)'\\);"))
                alerts.Add(Regex.Unescape(m.Groups[1].Value));
            return alerts;
        }

        /// <summary>GETs a page (path relative to the site root) without following redirects.</summary>
        public SiteClient Get(string path)
        {
            return Send("GET", path, null, null);
        }

        /// <summary>GETs a page and follows redirects to the page that answers.</summary>
        public SiteClient Open(string path)
        {
            Get(path);
            return Follow();
        }

        /// <summary>
        /// Posts the last page's form back as a browser does: its hidden and text fields, checked
        /// boxes and selected options, with the given fields (a button's name among them) in place; a
        /// field given as null is left out, as an unticked box is.
        /// </summary>
        public SiteClient Post(IDictionary<string, string> fields)
        {
            List<KeyValuePair<string, string>> form = FormFields();
            form.RemoveAll(f => fields.ContainsKey(f.Key));
            foreach (KeyValuePair<string, string> f in fields)
                if (f.Value != null) form.Add(f);
            Location = null;
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> f in form)
                body.Append(body.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(f.Key)).Append('=').Append(HttpUtility.UrlEncode(f.Value));
            Send("POST", Url, Encoding.UTF8.GetBytes(body.ToString()), "application/x-www-form-urlencoded");
            return Follow();
        }

        /// <summary>Posts the form back as multipart/form-data with a file chosen in its file input.</summary>
        public SiteClient Upload(string fileField, string fileName, byte[] content, IDictionary<string, string> fields)
        {
            List<KeyValuePair<string, string>> form = FormFields();
            form.RemoveAll(f => fields.ContainsKey(f.Key));
            form.AddRange(fields);
            string boundary = "----evrotra" + Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            Action<string> write = text => { byte[] b = Encoding.UTF8.GetBytes(text); body.Write(b, 0, b.Length); };
            foreach (KeyValuePair<string, string> f in form)
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
            write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(content, 0, content.Length);
            write("\r\n--" + boundary + "--\r\n");
            Location = null;
            Send("POST", Url, body.ToArray(), "multipart/form-data; boundary=" + boundary);
            return Follow();
        }

        public List<KeyValuePair<string, string>> FormFields()
        {
            List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
            string html = Html ?? "";
            foreach (Match m in Regex.Matches(html, "<input[^>]*>|<textarea[^>]*>[^<]*</textarea>|<select[^>]*>.*?</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string tag = m.Value, name = Attribute(tag, "name");
                string type = (Attribute(tag, "type") ?? "text").ToLowerInvariant();
                if (name == null || Attribute(tag, "disabled") != null) continue;
                if (tag.StartsWith("<textarea", StringComparison.OrdinalIgnoreCase))
                    fields.Add(new KeyValuePair<string, string>(name, HttpUtility.HtmlDecode(Regex.Match(tag, ">([^<]*)<").Groups[1].Value)));
                else if (tag.StartsWith("<select", StringComparison.OrdinalIgnoreCase))
                {
                    MatchCollection options = Regex.Matches(tag, "<option[^>]*>", RegexOptions.IgnoreCase);
                    bool any = false;
                    foreach (Match o in options)
                        if (Attribute(o.Value, "selected") != null) { fields.Add(new KeyValuePair<string, string>(name, HttpUtility.HtmlDecode(Attribute(o.Value, "value")))); any = true; }
                    if (!any && options.Count > 0 && Attribute(tag, "multiple") == null)
                        fields.Add(new KeyValuePair<string, string>(name, HttpUtility.HtmlDecode(Attribute(options[0].Value, "value"))));
                }
                else if (type == "checkbox" || type == "radio")
                {
                    if (Attribute(tag, "checked") != null) fields.Add(new KeyValuePair<string, string>(name, HttpUtility.HtmlDecode(Attribute(tag, "value") ?? "on")));
                }
                else if (type != "submit" && type != "button" && type != "image" && type != "reset" && type != "file")
                    fields.Add(new KeyValuePair<string, string>(name, HttpUtility.HtmlDecode(Attribute(tag, "value") ?? "")));
            }
            return fields;
        }

        private static string Attribute(string tag, string name)
        {
            Match m = Regex.Match(tag, "^<\\w+(?:\\s+[\\w:$-]+(?:=\"[^\"]*\")?)*?\\s" + name + "(?:=\"([^\"]*)\")?[\\s/>]", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        private SiteClient Follow()
        {
            Redirects.Clear();
            for (int i = 0; i < 5 && Location != null; i++)
            {
                Redirects.Add(Location);
                Send("GET", Location, null, null);
            }
            return this;
        }

        private SiteClient Send(string method, string path, byte[] body, string contentType)
        {
            Uri uri = new Uri(new Uri(BaseUrl), path);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.AllowAutoRedirect = false;
            request.CookieContainer = Cookies;
            request.Timeout = 120000;
            if (body != null)
            {
                request.ContentType = contentType;
                using (Stream s = request.GetRequestStream())
                    s.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                if (e.Response == null) throw;
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                Url = uri.ToString();
                Status = (int)response.StatusCode;
                Html = reader.ReadToEnd();
                string location = response.Headers["Location"];
                Location = location == null ? null : new Uri(uri, location).ToString();
            }
            return this;
        }
    }
}
