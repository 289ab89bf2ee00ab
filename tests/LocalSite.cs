using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

// A site on a free loopback port that serves the pages a test writes (path -> body, with an
// optional content type per path; any other path is 404) and logs the path and query of every
// request it gets. While it is open the browser stand-in is pointed at it through STANDIN_SITE;
// disposing it stops the site and gives STANDIN_SITE its earlier value back.
sealed class LocalSite : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly string before = Environment.GetEnvironmentVariable("STANDIN_SITE");
    readonly ConcurrentQueue<string> requests = new ConcurrentQueue<string>();

    // Path (without query) -> body.
    public readonly ConcurrentDictionary<string, string> Pages = new ConcurrentDictionary<string, string>();
    // Path -> content type, where a page is not HTML.
    public readonly ConcurrentDictionary<string, string> Types = new ConcurrentDictionary<string, string>();
    // The base address, e.g. http://localhost:40123 (no trailing slash).
    public readonly string Address;

    public LocalSite()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Address = "http://localhost:" + port;
        listener.Prefixes.Add(Address + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
        Environment.SetEnvironmentVariable("STANDIN_SITE", Address);
    }

    // The path and query of every request served so far (404s included), in order.
    public IList<string> Requests => requests.ToList();

    public void Page(string path, string body, string contentType = null)
    {
        Pages[path] = body;
        if (contentType != null)
            Types[path] = contentType;
    }

    public void Json(string path, string body) => Page(path, body, "application/json; charset=utf-8");

    void Serve()
    {
        try
        {
            while (listener.IsListening)
            {
                var context = listener.GetContext();
                requests.Enqueue(context.Request.Url.PathAndQuery);
                string path = context.Request.Url.AbsolutePath, page, type;
                byte[] body = Encoding.UTF8.GetBytes(Pages.TryGetValue(path, out page) ? page : "");
                context.Response.StatusCode = page != null ? 200 : 404;
                context.Response.ContentType = Types.TryGetValue(path, out type) ? type : "text/html; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
        catch (Exception)
        {
            // The listener was stopped.
        }
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("STANDIN_SITE", before);
        listener.Stop();
        listener.Close();
    }
}
