using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

[CollectionDefinition("site")]
public class SiteCollection : ICollectionFixture<Site> { }

/// <summary>
/// A copy of src/ with a database of its own, served by start.sh on a free port of 127.0.0.1 while the tests run.
/// </summary>
public class Site : IDisposable
{
    /// <summary>
    /// One temporary folder per test collection; Dispose deletes it.
    /// </summary>
    public readonly string root = Directory.CreateTempSubdirectory("school-site-").FullName;
    public readonly string url;
    readonly Process process;

    public Site()
    {
        string repo = AppContext.BaseDirectory;
        // Walks up from the test binaries until it finds the folder that holds start.sh.
        while (!File.Exists(Path.Combine(repo, "start.sh")))
        {
            repo = Path.GetDirectoryName(repo);
        }
        foreach (string file in Directory.GetFiles(Path.Combine(repo, "src"), "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(root, Path.GetRelativePath(Path.Combine(repo, "src"), file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        // The copied database is removed, so the site never starts from the data file kept in src.
        File.Delete(Path.Combine(root, "App_Data", "school.db"));
        // Port 0 lets the system pick a free port; the listener is stopped so start.sh can bind
        // it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        url = $"http://127.0.0.1:{port}/";
        process = Process.Start(Path.Combine(repo, "start.sh"), new[] { root, port.ToString() });
        using var client = new HttpClient();
        // Polls the login page every 500 ms; the exception is swallowed only for the first two
        // minutes, after that it escapes and the fixture fails.
        for (var start = DateTime.Now; ; Thread.Sleep(500))
        {
            try
            {
                client.GetStringAsync(url + "login.aspx").Wait();
                return;
            }
            catch (AggregateException) when (DateTime.Now - start < TimeSpan.FromMinutes(2)) { }
        }
    }

    /// <summary>Runs SQL on the site's database with the sqlite3 tool and returns what it prints.</summary>
    public string Sql(string sql)
    {
        // In its default mode sqlite3 prints one row per line with columns joined by |, which is
        // why tests compare with strings such as "Mary|O'Brien|...".
        var sqlite = Process.Start(new ProcessStartInfo("sqlite3", new[] { Path.Combine(root, "App_Data", "school.db"), sql }) { RedirectStandardOutput = true });
        string output = sqlite.StandardOutput.ReadToEnd().Trim();
        sqlite.WaitForExit();
        return output;
    }

    /// <summary>Adds an administrator with password admin123 and returns its user_id.</summary>
    public string AddAdmin(string username)
    {
        return Sql($"INSERT INTO admin (first_name, last_name, username, password, email, profile_image) VALUES ('New', 'Admin', '{username}', '0192023A7BBD73250516F069DF18B500', '{username}@school.local', 'images/male.jpg'); SELECT last_insert_rowid();");
    }

    public void Dispose()
    {
        // Stops start.sh and waits for it before the folder is deleted, so no file is still in
        // use.
        Process.Start("kill", new[] { "-TERM", process.Id.ToString() }).WaitForExit();
        process.WaitForExit();
        Directory.Delete(root, true);
    }
}

/// <summary>
/// Gets pages and posts their forms back as a browser does: every field the form holds (the hidden ones too), with the
/// named ones set, and a cookie jar for the session.
/// </summary>
public class Browser
{
    /// <summary>
    /// The cookie jar keeps the session cookie between requests.
    /// </summary>
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public string html;
    public Uri address;

    public Browser(Site site)
    {
        client.BaseAddress = new Uri(site.url);
    }

    public async Task<string> Get(string path)
    {
        return await Read(await client.GetAsync(path));
    }

    /// <summary>Posts the form back with these name, value pairs set (a null value leaves the field out).</summary>
    public Task<string> Post(params string[] pairs)
    {
        return Upload(null, null, pairs);
    }

    /// <summary>Posts the form back with a file in its file field (none when file_name is null).</summary>
    public async Task<string> Upload(string file_name, byte[] data, params string[] pairs)
    {
        var fields = new Dictionary<string, string>();
        // As a browser does, text, password and hidden fields are always sent, checkboxes and
        // radios only when checked, and buttons only when named in pairs.
        foreach (Match input in Regex.Matches(html, "<input ([^>]*)>"))
        {
            string type = Attribute(input.Value, "type"), name = Attribute(input.Value, "name");
            if (type is "hidden" or "text" or "password" || input.Value.Contains("checked=\"checked\""))
            {
                fields[name] = Attribute(input.Value, "value") ?? "";
            }
        }
        foreach (Match select in Regex.Matches(html, "<select name=\"([^\"]*)\".*?</select>", RegexOptions.Singleline))
        {
            // A select with no selected option posts an empty value.
            Match selected = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            fields[select.Groups[1].Value] = WebUtility.HtmlDecode(selected.Groups[1].Value);
        }
        foreach (Match textarea in Regex.Matches(html, "<textarea name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
        {
            // HTML ignores the first newline inside a textarea, so it is trimmed here too.
            fields[textarea.Groups[1].Value] = WebUtility.HtmlDecode(textarea.Groups[2].Value).TrimStart('\r', '\n');
        }
        for (int i = 0; i < pairs.Length; i += 2)
        {
            fields[pairs[i]] = pairs[i + 1];
        }
        // Setting a field to null in pairs leaves it out of the post.
        var values = fields.Where(f => f.Value != null).ToList();
        HttpContent content = new FormUrlEncodedContent(values);
        // Forms that declare multipart, such as the profile image page, are sent as multipart.
        if (html.Contains("enctype=\"multipart/form-data\""))
        {
            var form = new MultipartFormDataContent();
            foreach (var field in values)
            {
                form.Add(new StringContent(field.Value), field.Key);
            }
            if (file_name != null)
            {
                form.Add(new ByteArrayContent(data), Attribute(Regex.Match(html, "<input type=\"file\"[^>]*>").Value, "name"), file_name);
            }
            content = form;
        }
        // The action is resolved against the current address, so relative actions work.
        Uri action = new Uri(address, WebUtility.HtmlDecode(Attribute(Regex.Match(html, "<form [^>]*>").Value, "action")));
        return await Read(await client.PostAsync(action, content));
    }

    /// <summary>Follows a __doPostBack link (a grid's ButtonField or pager) in the table row that holds the text.</summary>
    public Task<string> Link(string row_text, string link_text)
    {
        // A pager link works too, since its row holds its argument such as "Page$2".
        Match link = Regex.Match(Row(row_text), "__doPostBack\\(&#39;(.*?)&#39;,&#39;(.*?)&#39;\\)\">" + Regex.Escape(link_text) + "<");
        return Post("__EVENTTARGET", link.Groups[1].Value, "__EVENTARGUMENT", link.Groups[2].Value);
    }

    /// <summary>The name of the control in the row that holds the text, whose id ends in the given id.</summary>
    public string Control(string row_text, string id)
    {
        // Control names end in "$" plus the control id.
        return Regex.Match(Row(row_text), "name=\"([^\"]*\\$" + id + ")\"").Groups[1].Value;
    }

    public string Row(string text)
    {
        // Throws when no row holds the text.
        return Regex.Matches(html, "<tr.*?</tr>", RegexOptions.Singleline).First(row => row.Value.Contains(text)).Value;
    }

    public async Task<string> SignIn(string username = "admin", string password = "admin123")
    {
        await Get("login.aspx");
        return await Post("TextBox_username", username, "TextBox_password", password, "btn_login", "Sign in");
    }

    async Task<string> Read(HttpResponseMessage response)
    {
        response.EnsureSuccessStatusCode();
        // This is the address after any redirects, which tests use to check where a post landed.
        address = response.RequestMessage.RequestUri;
        html = await response.Content.ReadAsStringAsync();
        return html;
    }

    static string Attribute(string tag, string name)
    {
        Match value = Regex.Match(tag, " " + name + "=\"([^\"]*)\"");
        return value.Success ? WebUtility.HtmlDecode(value.Groups[1].Value) : null;
    }
}
