// Stand-ins for the web APIs the site calls and that can't be reached here, on one local port:
// the WhatsApp API (WhatsApp.cs) and Google's reverse geocoding (Geocode.cs).
// Usage: WebApis [prefix], default http://127.0.0.1:8091/
using System.Net;

var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8091/";
var listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("web API stand-ins on " + prefix);
var whatsapp = new WhatsApp();
var geocode = new Geocode(Path.Combine(AppContext.BaseDirectory, "places.csv"));
while (true)
{
    var ctx = await listener.GetContextAsync();
    _ = Task.Run(() =>
    {
        string body = "", type = "text/plain; charset=utf-8";
        int status = 200;
        var path = ctx.Request.Url.AbsolutePath;
        if (path == "/wa/send" && ctx.Request.HttpMethod == "POST")
            whatsapp.Send(new StreamReader(ctx.Request.InputStream).ReadToEnd());
        else if (path == "/wa/last")
            body = whatsapp.Last(ctx.Request.QueryString["recipient"] ?? "");
        else if (path == "/maps/api/geocode/xml")
        {
            body = geocode.Answer(ctx.Request.QueryString["latlng"] ?? "");
            type = "application/xml; charset=utf-8";
        }
        else { status = 404; body = "not found"; }
        var bytes = System.Text.Encoding.UTF8.GetBytes(body);
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = type;
        ctx.Response.OutputStream.Write(bytes);
        ctx.Response.Close();
    });
}
