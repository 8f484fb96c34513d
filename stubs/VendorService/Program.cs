// Stand-in for the vendor's server, which can't be had here: its SOAP service (port type WSDLPortType,
// SOAP 1.1, wrapper elements without namespace, result in <return>), its sign-in portal and its editor
// pages, and an HTTP proxy that answers the vendor's host names from www/ (the desktop program runs
// with http_proxy pointing here). Listens on 127.0.0.1; usage: VendorService [port=8070] [settings file].
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8070;
string settingsFile = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "settings.json"));
string www = Path.Combine(AppContext.BaseDirectory, "www");
XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
XNamespace xsd = "http://www.w3.org/2001/XMLSchema";

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
var app = builder.Build();
app.Run(Handle);
Console.WriteLine("VendorService on http://127.0.0.1:" + port + "/ settings " + settingsFile);
app.Run();

JsonElement Settings()
{
    var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
    return JsonDocument.Parse(File.ReadAllText(settingsFile), options).RootElement;
}

async Task Handle(HttpContext ctx)
{
    HttpRequest request = ctx.Request;
    Console.WriteLine(request.Method + " " + request.Host + request.Path + request.QueryString);
    if (HttpMethods.IsPost(request.Method))
    {
        await Soap(ctx);
        return;
    }
    string host = request.Host.Host;
    bool vendor = host == "127.0.0.1" || host == "localhost"
        || Settings().GetProperty("VendorHosts").EnumerateArray().Any(h => string.Equals(h.GetString(), host, StringComparison.OrdinalIgnoreCase));
    if (!vendor)
    {
        ctx.Response.StatusCode = StatusCodes.Status502BadGateway;
        return;
    }
    string file = Path.Combine(www, request.Path.Value.TrimStart('/'));
    if (!File.Exists(file))
    {
        ctx.Response.StatusCode = StatusCodes.Status404NotFound;
        return;
    }
    ctx.Response.ContentType = "text/html; charset=utf-8";
    await ctx.Response.SendFileAsync(file);
}

async Task Soap(HttpContext ctx)
{
    XDocument envelope = await XDocument.LoadAsync(ctx.Request.Body, LoadOptions.None, ctx.RequestAborted);
    XElement call = envelope.Root.Element(soap + "Body").Elements().First();
    string operation = call.Name.LocalName;

    XElement body;
    switch (operation)
    {
        case "Version":
        case "Downlaod":
        case "Gather":
        case "Start":
        case "Tpl":
        case "Keywords":
            body = Result(operation, Settings().GetProperty(operation).GetString());
            break;
        default:
            body = Fault("Client", "Unknown operation " + operation);
            break;
    }
    if (body.Name == soap + "Fault") ctx.Response.StatusCode = StatusCodes.Status500InternalServerError;
    ctx.Response.ContentType = "text/xml; charset=utf-8";
    var response = new XDocument(new XElement(soap + "Envelope",
        new XAttribute(XNamespace.Xmlns + "SOAP-ENV", soap), new XAttribute(XNamespace.Xmlns + "xsi", xsi), new XAttribute(XNamespace.Xmlns + "xsd", xsd),
        new XElement(soap + "Body", body)));
    await ctx.Response.WriteAsync(response.Declaration + response.ToString(SaveOptions.DisableFormatting));
}

XElement Result(string operation, string value) =>
    new XElement(operation + "Response", new XElement("return", new XAttribute(xsi + "type", "xsd:string"), value));

XElement Fault(string code, string message) =>
    new XElement(soap + "Fault", new XElement("faultcode", "SOAP-ENV:" + code), new XElement("faultstring", message));
