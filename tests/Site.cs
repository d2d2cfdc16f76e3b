// Test helpers: a browser that gets pages and posts their forms back as a browser would,
// the databases behind the SQL Server stand-in, and the WhatsApp stand-in's last message.
using System.Net;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Npgsql;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cosmetics.Tests;

public class Browser
{
    public const string Root = "http://127.0.0.1:8080";
    public readonly CookieContainer Cookies = new();
    readonly HttpClient http;
    public string Url { get; private set; }
    public string Html { get; private set; }
    public IHtmlDocument Doc { get; private set; }

    public Browser()
    {
        http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = true }) { Timeout = TimeSpan.FromMinutes(3) };
    }

    /// A new active back-office admin with the password "secret"; its mail.
    public static string NewAdmin()
    {
        var mail = "admin" + Guid.NewGuid().ToString("N")[..8] + "@example.com";
        Db.Exec("insert into userdtls (userid, fname, mail, pass, usertype, userstatus) values ('0', 'Admin', @mail, 'secret', 'Admin', 'Active')", ("mail", mail));
        return mail;
    }

    static readonly Lazy<string> AdminMail = new(NewAdmin);

    /// A browser signed in to the back office.
    public static Browser Admin() => new Browser().Get("/admin/login.aspx").Post("Button1", new() { ["txtmail"] = AdminMail.Value, ["txtpass"] = "secret" });

    public Browser Get(string path) => Load(http.GetAsync(new Uri(new Uri(Url ?? Root), path)).Result);

    /// Posts the page's form back with its fields (hidden, text, checked boxes, selected options),
    /// the given values over them, and the clicked button (or, for an auto-postback, __EVENTTARGET).
    public Browser Post(string button, Dictionary<string, string> values = null, string eventTarget = null, Dictionary<string, (string name, byte[] data)> files = null)
    {
        var form = Doc.Forms[0];
        var fields = new List<KeyValuePair<string, string>>();
        foreach (var el in form.Elements)
        {
            switch (el)
            {
                case IHtmlInputElement i when !string.IsNullOrEmpty(i.Name):
                    if (i.Type is "submit" or "button" or "image" or "file" or "reset") break;
                    if (i.Type is "checkbox" or "radio" && !i.IsChecked) break;
                    fields.Add(new(i.Name, i.Type is "checkbox" && !i.HasAttribute("value") ? "on" : i.Value)); break;
                case IHtmlSelectElement s when !string.IsNullOrEmpty(s.Name):
                    var opt = s.Options.FirstOrDefault(o => o.IsSelected) ?? s.Options.FirstOrDefault();
                    if (opt != null) fields.Add(new(s.Name, opt.Value)); break;
                case IHtmlTextAreaElement t when !string.IsNullOrEmpty(t.Name):
                    fields.Add(new(t.Name, t.Value)); break;
            }
        }
        foreach (var kv in values ?? new())
        {
            var name = Name(kv.Key);
            fields.RemoveAll(f => f.Key == name);
            fields.Add(new(name, kv.Value));
        }
        if (eventTarget != null)
        {
            fields.RemoveAll(f => f.Key == "__EVENTTARGET");
            fields.Add(new("__EVENTTARGET", Name(eventTarget)));
        }
        if (button != null)
        {
            var b = Element(button) ?? Doc.QuerySelector("input[name='" + button + "']")
                ?? throw new InvalidOperationException("no button " + button + " on " + Url + "\n" + Html);
            fields.Add(new(b.GetAttribute("name"), b.GetAttribute("value") ?? ""));
        }
        var action = new Uri(new Uri(Url), form.GetAttribute("action") ?? Url);
        HttpContent content;
        if (files == null) content = new FormUrlEncodedContent(fields);
        else
        {
            var multi = new MultipartFormDataContent();
            foreach (var f in fields) multi.Add(new StringContent(f.Value), f.Key);
            foreach (var f in files) multi.Add(new ByteArrayContent(f.Value.data), Name(f.Key), f.Value.name);
            content = multi;
        }
        return Load(http.PostAsync(action, content).Result);
    }

    /// The name of the control whose id (or name) is given, as the page renders it.
    public string Name(string idOrName) => Element(idOrName)?.GetAttribute("name") ?? idOrName;

    public string Text(string id) => Element(id)?.TextContent.Trim();

    /// The element whose id is given, or whose rendered id ends with it (inside a master: ctl00_ContentPlaceHolder1_id).
    public AngleSharp.Dom.IElement Element(string id) => Doc.GetElementById(id) ?? Doc.QuerySelectorAll("[id$='_" + id + "']").FirstOrDefault();

    /// Pages through the list whose id is given (its DataPager's links) until found holds; false when no page has it.
    public bool FindInList(string list, Func<Browser, bool> found)
    {
        for (int page = 2; !found(this); page++)
            if (!GoToPage(list, page)) return false;
        return true;
    }

    /// Opens the given page of the list whose id is given, through its DataPager's link; false when there is none.
    public bool GoToPage(string list, int page)
    {
        var link = Doc.QuerySelectorAll("a").FirstOrDefault(a => a.TextContent.Trim() == page.ToString() && (a.GetAttribute("href") ?? "").Contains("$" + list + "$"));
        if (link == null) return false;
        Post(null, eventTarget: link.GetAttribute("href").Split('\'')[1]);
        return true;
    }

    public string Cookie(string name) => Cookies.GetCookies(new Uri(Root)).FirstOrDefault(c => c.Name == name && !c.Expired)?.Value;

    Browser Load(HttpResponseMessage res)
    {
        Url = res.RequestMessage.RequestUri.ToString();
        Html = res.Content.ReadAsStringAsync().Result;
        if (res.StatusCode != HttpStatusCode.OK) throw new InvalidOperationException((int)res.StatusCode + " at " + Url + "\n" + Html);
        Doc = new HtmlParser().ParseDocument(Html);
        return this;
    }
}

public static class Db
{
    static string Conn(string db) => "Host=127.0.0.1;Port=" + (Environment.GetEnvironmentVariable("PGPORT") ?? "5544") + ";Username=postgres;Database=" + db;

    public static int Exec(string sql, params (string name, object value)[] args) => Run("cs", sql, args, c => c.ExecuteNonQuery());
    public static int ExecInst(string sql, params (string name, object value)[] args) => Run("inst", sql, args, c => c.ExecuteNonQuery());
    public static object Scalar(string sql, params (string name, object value)[] args) => Run("cs", sql, args, c => c.ExecuteScalar());

    static T Run<T>(string db, string sql, (string name, object value)[] args, Func<NpgsqlCommand, T> f)
    {
        using var con = new NpgsqlConnection(Conn(db));
        con.Open();
        using var cmd = new NpgsqlCommand(sql, con);
        foreach (var a in args) cmd.Parameters.AddWithValue(a.name, a.value ?? DBNull.Value);
        return f(cmd);
    }
}

public static class WhatsApp
{
    public static string Last(string number) => new HttpClient().GetStringAsync("http://127.0.0.1:8091/wa/last?recipient=" + Uri.EscapeDataString(number)).Result;
}
