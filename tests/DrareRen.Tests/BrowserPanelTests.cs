using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The browser panel's capture path: a page load in the panel's browser, each response body through
// the panel's request handler chain (MyResourceRequestHandler and TeeResponseFilter) into
// ProcessSource, the JSON walkers and the profile report, which ends in the main window's grid.
public class BrowserPanelTests
{
    // The start of a captured body that the panel's default mode takes (ProcessSource mode 3),
    // then the profile block the payload handler cuts out, its JSON written as a page writes it
    // (entity-encoded). The member names are those the walkers compare against.
    static string Payload(string block) =>
        UiText.ClientUrlAttTagged + "1," + UiText.FromSmt + ":1}" + UiText.ProfileStartMarker + WebUtility.HtmlEncode(block) + UiText.ProfileEndMarker;

    static readonly string Profile = "{\"" + UiText.CompletionKey + "\":\"yes\",\"" + UiText.CanonicalUrlKey + "\":\"http://profiles.test/in/ada\",\"" +
        UiText.AliasesKey + "\":\"Ada\",\"" + UiText.AuthorEmailKey + "\":\"ada@engine.test\",\"" + UiText.CompanyKey + "\":\"Analytical Engines\"}";

    [Fact]
    public void ACapturedProfilePayloadEndsAsOneRowInTheGrid()
    {
        var form = DrareWindow.Open();
        using (var site = new LocalSite())
        {
            site.Pages["/in/ada"] = Payload(Profile);
            try
            {
                site.Load(form, "http://profiles.test/in/ada");
                Pump(() => DrareWindow.Rows(form, "Link").Length > 0);
                Pump(() => false, 1000);

                Assert.Equal(new[] { "http://profiles.test/in/ada|Ada|ada@engine.test|Analytical Engines" },
                    DrareWindow.Rows(form, "Link", "FirstName", "EmailAd", "CurrentCompany"));
            }
            finally
            {
                site.Leave(form);
            }
        }
    }

    [Fact]
    public void ABodyThatIsNotJsonAddsNoRow()
    {
        var form = DrareWindow.Open();
        using (var site = new LocalSite())
        {
            site.Pages["/in/bob"] = Payload("Bob, not a record");
            try
            {
                var panel = DrareWindow.Get<BrowserPanel>(form, "navigator");
                site.Load(form, "http://profiles.test/in/bob");
                // The payload handler marks the fetch failed once the cut block is not JSON.
                Pump(() => DrareWindow.Get<bool>(panel, "IsFetchFailed"));

                Assert.True(DrareWindow.Get<bool>(panel, "IsFetchFailed"));
                Assert.Empty(DrareWindow.Rows(form, "Link"));
            }
            finally
            {
                site.Leave(form);
            }
        }
    }

    // Pumps the window's messages until done says so or the time is up.
    static void Pump(Func<bool> done, int milliseconds = 20000)
    {
        var until = DateTime.Now.AddMilliseconds(milliseconds);
        while (!done() && DateTime.Now < until)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    // A site on a free local port that serves the pages the test writes; the browser stand-in is
    // pointed at it through STANDIN_SITE while a test runs.
    sealed class LocalSite : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string before = Environment.GetEnvironmentVariable("STANDIN_SITE");
        public readonly ConcurrentDictionary<string, string> Pages = new ConcurrentDictionary<string, string>();

        public LocalSite()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string address = "http://localhost:" + port;
            listener.Prefixes.Add(address + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            Environment.SetEnvironmentVariable("STANDIN_SITE", address);
        }

        void Serve()
        {
            try
            {
                while (listener.IsListening)
                {
                    var context = listener.GetContext();
                    string page;
                    byte[] body = Encoding.UTF8.GetBytes(Pages.TryGetValue(context.Request.Url.AbsolutePath, out page) ? page : "");
                    context.Response.StatusCode = page != null ? 200 : 404;
                    context.Response.ContentType = "text/html; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        // The main window's browser panel loads url, as the window's page loops do.
        public void Load(CrawlerForm form, string url) =>
            DrareWindow.Get<BrowserPanel>(form, "navigator").LoadUrl(url);

        public void Leave(CrawlerForm form)
        {
            form.Close();
            form.Dispose();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("STANDIN_SITE", before);
            listener.Stop();
            listener.Close();
        }
    }
}
