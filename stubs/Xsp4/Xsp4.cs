// Stands in for xsp4, Mono's ASP.NET web server: Debian 12's mono-xsp4 4.2 does not start on
// Mono 6.8 (TypeLoadException for Mono.Security.Protocol.Tls.PrivateKeySelectionCallback, types
// that Mono 6.8 dropped). Same command line: --root DIR --port N --address IP [--nonstop].
// The application runs in its own AppDomain as under xsp4; an HttpListener there hands each request
// to HttpRuntime. When ASP.NET unloads the domain (changed bin or web.config) it is made again.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.Hosting;

public static class Xsp4
{
    public static int Main(string[] args)
    {
        string root = ".", address = "0.0.0.0";
        int port = 8080;
        bool nonstop = false;
        // xsp4 itself takes many more options, among them --applications, --https and --verbose.
        // This loop knows only the four of its command line and ends with exit code 1 on any
        // other.
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--root": root = args[++i]; break;
                case "--port": port = int.Parse(args[++i]); break;
                case "--address": address = args[++i]; break;
                case "--nonstop": nonstop = true; break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 1;
            }
        }
        root = Path.GetFullPath(root).TrimEnd('/') + "/";
        Thread watch = new Thread(() => Serve(root, address, port)) { IsBackground = true };
        watch.Start();
        Console.WriteLine("Listening on address: " + address);
        Console.WriteLine("Root directory: " + root);
        Console.WriteLine("Listening on port: " + port);
        if (nonstop)
            Thread.Sleep(Timeout.Infinite);
        Console.WriteLine("Hit Return to stop the server.");
        Console.ReadLine();
        return 0;
    }

    static void Serve(string root, string address, int port)
    {
        while (true)
        {
            try
            {
                AppHost host = CreateHost(root);
                host.Start("http://" + address + ":" + port + "/");
                while (host.Alive())
                    Thread.Sleep(1000);
            }
            catch (Exception e)
            {
                if (!(e is AppDomainUnloadedException))
                    Console.Error.WriteLine(e.Message);
                Thread.Sleep(1000);
            }
        }
    }

    // As ApplicationHost.CreateApplicationHost, with this program's folder on the probing path.
    static AppHost CreateHost(string root)
    {
        string dynamicBase = Path.Combine(Path.GetTempPath(), Environment.UserName + "-temp-aspnet-xsp4");
        AppDomainSetup setup = new AppDomainSetup();
        setup.ApplicationBase = root;
        setup.ConfigurationFile = Path.Combine(root, "web.config");
        setup.PrivateBinPath = Path.Combine(root, "bin") + ";" + Path.GetDirectoryName(typeof(Xsp4).Assembly.Location);
        setup.PrivateBinPathProbe = "*";
        setup.ApplicationName = "xsp4" + root.GetHashCode().ToString("x");
        setup.DynamicBase = dynamicBase;
        setup.CachePath = dynamicBase;
        Directory.CreateDirectory(setup.DynamicBase);
        AppDomain domain = AppDomain.CreateDomain(setup.ApplicationName, null, setup);
        domain.SetData(".appDomain", "*");
        domain.SetData(".appPath", root);
        domain.SetData(".appVPath", "/");
        domain.SetData(".appId", setup.ApplicationName);
        domain.SetData(".domainId", setup.ApplicationName);
        domain.SetData(".hostingVirtualPath", "/");
        domain.SetData(".hostingInstallDir", Path.GetDirectoryName(typeof(object).Assembly.Location));
        domain.SetData("DataDirectory", Path.Combine(root, "App_Data"));
        domain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
        MethodInfo hosting = typeof(ApplicationHost).GetMethod("SetHostingEnvironment", BindingFlags.NonPublic | BindingFlags.Static);
        if (hosting != null)
            domain.DoCallBack((CrossAppDomainDelegate)Delegate.CreateDelegate(typeof(CrossAppDomainDelegate), hosting));
        return (AppHost)domain.CreateInstanceAndUnwrap(typeof(AppHost).Assembly.FullName, typeof(AppHost).FullName);
    }
}

public class AppHost : MarshalByRefObject
{
    HttpListener listener;

    public override object InitializeLifetimeService()
    {
        return null;
    }

    public bool Alive()
    {
        return listener.IsListening;
    }

    public void Start(string prefix)
    {
        listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        AppDomain.CurrentDomain.DomainUnload += (s, e) => listener.Close();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch { break; }
                HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context));
            }
        }) { IsBackground = true }.Start();
    }
}

// One request of the listener as ASP.NET sees it.
public class ListenerWorkerRequest : HttpWorkerRequest
{
    readonly HttpListenerContext context;
    readonly HttpListenerRequest request;
    readonly HttpListenerResponse response;

    public ListenerWorkerRequest(HttpListenerContext context)
    {
        this.context = context;
        request = context.Request;
        response = context.Response;
    }

    public override string GetUriPath() { return Uri.UnescapeDataString(request.Url.AbsolutePath); }
    public override string GetQueryString() { return request.Url.Query.TrimStart('?'); }
    public override string GetRawUrl() { return request.RawUrl; }
    public override string GetHttpVerbName() { return request.HttpMethod; }
    public override string GetHttpVersion() { return "HTTP/" + request.ProtocolVersion; }
    public override string GetRemoteAddress() { return request.RemoteEndPoint.Address.ToString(); }
    public override int GetRemotePort() { return request.RemoteEndPoint.Port; }
    public override string GetLocalAddress() { return request.LocalEndPoint.Address.ToString(); }
    public override int GetLocalPort() { return request.LocalEndPoint.Port; }
    public override string GetServerName() { return request.Url.Host; }
    public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
    public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
    public override string GetFilePath() { return GetUriPath(); }
    public override string GetFilePathTranslated() { return MapPath(GetFilePath()); }
    /// <summary>
    /// Path info is always empty here, while xsp4 passes on the part of the path after the
    /// requested file, as in /page.aspx/more. A URL of that form is mapped whole to one file path
    /// by GetFilePath.
    /// </summary>
    public override string GetPathInfo() { return ""; }

    public override string MapPath(string virtualPath)
    {
        string path = virtualPath.StartsWith("/") ? virtualPath.Substring(1) : virtualPath;
        return Path.Combine(HttpRuntime.AppDomainAppPath, path);
    }

    public override string GetKnownRequestHeader(int index)
    {
        return request.Headers[GetKnownRequestHeaderName(index)];
    }

    public override string GetUnknownRequestHeader(string name)
    {
        return request.Headers[name];
    }

    public override string[][] GetUnknownRequestHeaders()
    {
        List<string[]> headers = new List<string[]>();
        foreach (string name in request.Headers.AllKeys)
        {
            if (GetKnownRequestHeaderIndex(name) < 0)
                headers.Add(new string[] { name, request.Headers[name] });
        }
        return headers.ToArray();
    }

    public override byte[] GetPreloadedEntityBody() { return null; }
    public override bool IsEntireEntityBodyIsPreloaded() { return false; }
    public override int GetTotalEntityBodyLength() { return (int)Math.Max(request.ContentLength64, 0); }

    public override int ReadEntityBody(byte[] buffer, int size)
    {
        return request.HasEntityBody ? request.InputStream.Read(buffer, 0, size) : 0;
    }

    public override void SendStatus(int statusCode, string statusDescription)
    {
        response.StatusCode = statusCode;
        response.StatusDescription = statusDescription;
    }

    public override void SendKnownResponseHeader(int index, string value)
    {
        SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
    }

    public override void SendUnknownResponseHeader(string name, string value)
    {
        switch (name.ToLowerInvariant())
        {
            case "content-length": response.ContentLength64 = long.Parse(value); break;
            case "content-type": response.ContentType = value; break;
            case "transfer-encoding": break;
            case "connection": response.KeepAlive = !value.Equals("close", StringComparison.OrdinalIgnoreCase); break;
            default: response.Headers.Add(name, value); break;
        }
    }

    public override void SendResponseFromMemory(byte[] data, int length)
    {
        if (length > 0)
            response.OutputStream.Write(data, 0, length);
    }

    public override void SendResponseFromFile(string filename, long offset, long length)
    {
        using (FileStream file = File.OpenRead(filename))
        {
            file.Seek(offset, SeekOrigin.Begin);
            byte[] buffer = new byte[64 * 1024];
            int n;
            while (length > 0 && (n = file.Read(buffer, 0, (int)Math.Min(buffer.Length, length))) > 0)
            {
                response.OutputStream.Write(buffer, 0, n);
                length -= n;
            }
        }
    }

    public override void SendResponseFromFile(IntPtr handle, long offset, long length)
    {
        throw new NotSupportedException();
    }

    public override void FlushResponse(bool finalFlush)
    {
        response.OutputStream.Flush();
    }

    public override void EndOfRequest()
    {
        try { response.Close(); }
        catch { context.Response.Abort(); }
    }
}
