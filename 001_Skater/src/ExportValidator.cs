/*
 * The view in the main window's linkedInPanel. It has its own browser: Load opens a link there,
 * and every response body of that page is copied through a CopyResponseFilter. When the page has
 * finished loading, the view answers the main window through HandleProfileData: first one data
 * message (command UiStrings.ᡨᙇ, then fields 1 to 21 as WriteLinkedInMobile reads them), then the
 * finished message UiStrings.ᡪᙇ, which ends the caller's wait. A page that yields no record sends
 * only the finished message.
 *
 * The record is the first JSON object in the captured bodies (at any depth) that has a member
 * named like one of the grid's column headers. Field n (1 to 18) is the member named like column
 * n - 1, field 19 the one named like column 18, field 20 the one named like column 20; a missing
 * member gives "". Field 21 is the link itself, the key the grid remembers seen records by.
 * Headline, Details and Show put a notice above the browser.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ExportValidator : UserControl
{
    private readonly MainForm owner;
    private readonly ChromiumWebBrowser browser;
    private readonly Panel noticePanel;
    private readonly Label headlineLabel;
    private readonly Label detailsLabel;

    private readonly object gate = new object();
    private readonly List<string> captured = new List<string>();
    // Each Load starts a new page; bodies of an earlier page that arrive late are dropped.
    private int page;
    // The link being answered for, with the grid's header texts taken when it was handed over;
    // null once the answer is sent or after Reset.
    private string pageUrl;
    private List<string> headers = new List<string>();

    public ExportValidator(MainForm owner)
    {
        this.owner = owner;

        headlineLabel = new Label { Dock = DockStyle.Top, Height = 22, Font = new Font(Font, FontStyle.Bold) };
        detailsLabel = new Label { Dock = DockStyle.Fill };
        noticePanel = new Panel { Dock = DockStyle.Top, Height = 70, Visible = false };
        noticePanel.Controls.Add(detailsLabel);
        noticePanel.Controls.Add(headlineLabel);

        browser = new ChromiumWebBrowser("") { Dock = DockStyle.Fill };
        browser.RequestHandler = new CaptureRequestHandler(this);
        browser.LoadingStateChanged += OnLoadingStateChanged;

        Controls.Add(browser);
        Controls.Add(noticePanel);
    }

    public string Headline
    {
        get => headlineLabel.Text;
        set => headlineLabel.Text = value;
    }

    public string Details
    {
        get => detailsLabel.Text;
        set => detailsLabel.Text = value;
    }

    /// <summary>
    /// Opens url in this view's browser; the answer for it comes back through HandleProfileData
    /// once the page has loaded. The form hands the link over percent-encoded (its ':' and ','
    /// escaped), so it is decoded before loading.
    /// </summary>
    public new void Load(string url)
    {
        List<string> columns = new List<string>();
        DataGridView grid = FindGrid(owner);
        if (grid != null)
        {
            foreach (DataGridViewColumn column in grid.Columns)
            {
                columns.Add(column.HeaderText);
            }
        }
        lock (gate)
        {
            page++;
            captured.Clear();
            pageUrl = url;
            headers = columns;
        }
        browser.Load(Uri.UnescapeDataString(url));
    }

    /// <summary>
    /// Drops whatever page is pending, so nothing more is answered, and shows a blank page with no
    /// notice.
    /// </summary>
    public void Reset()
    {
        lock (gate)
        {
            page++;
            captured.Clear();
            pageUrl = null;
        }
        noticePanel.Visible = false;
        browser.Load("about:blank");
    }

    /// <summary>Shows the notice made of Headline and Details above the browser.</summary>
    public new void Show()
    {
        noticePanel.Visible = true;
        base.Show();
    }

    private static DataGridView FindGrid(Control parent)
    {
        foreach (Control control in parent.Controls)
        {
            DataGridView grid = control as DataGridView ?? FindGrid(control);
            if (grid != null)
            {
                return grid;
            }
        }
        return null;
    }

    private void KeepBody(int bodyPage, string body)
    {
        lock (gate)
        {
            if (bodyPage == page)
            {
                captured.Add(body);
            }
        }
    }

    /// <summary>
    /// When the page has stopped loading (finished, failed or stopped), answers once for it on the
    /// main window's thread.
    /// </summary>
    private void OnLoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
    {
        if (e.IsLoading)
        {
            return;
        }
        string url;
        List<string> columns;
        List<string> bodies;
        lock (gate)
        {
            if (pageUrl == null)
            {
                return;
            }
            url = pageUrl;
            pageUrl = null;
            columns = headers;
            bodies = new List<string>(captured);
        }
        string record = BuildRecord(url, columns, bodies);
        owner.BeginInvoke(new Action(() =>
        {
            if (record != null)
            {
                owner.HandleProfileData(record);
            }
            owner.HandleProfileData(UiStrings.ᡪᙇ);
        }));
    }

    /// <summary>The data message for the page, or null when no captured object names a column.</summary>
    private static string BuildRecord(string url, List<string> columns, List<string> bodies)
    {
        foreach (string body in bodies)
        {
            foreach (JObject item in JsonObjects(body))
            {
                if (!item.Properties().Any(member => columns.Contains(member.Name)))
                {
                    continue;
                }
                string[] fields = new string[22];
                fields[0] = UiStrings.ᡨᙇ;
                for (int n = 1; n <= 18; n++)
                {
                    fields[n] = Member(item, columns, n - 1);
                }
                fields[19] = Member(item, columns, 18);
                fields[20] = Member(item, columns, 20);
                fields[21] = url;
                return string.Join(UiStrings.ᢦᙅ, fields);
            }
        }
        return null;
    }

    private static string Member(JObject item, List<string> columns, int column)
    {
        if (column >= columns.Count)
        {
            return "";
        }
        JToken value = item[columns[column]];
        if (value == null || value.Type == JTokenType.Null)
        {
            return "";
        }
        if (value is JValue scalar)
        {
            return Convert.ToString(scalar.Value, CultureInfo.InvariantCulture);
        }
        return value.ToString(Formatting.None);
    }

    /// <summary>
    /// Every JSON object in the text, outer ones first, each followed by the objects inside it.
    /// A '{' that does not start a valid object is passed over.
    /// </summary>
    private static IEnumerable<JObject> JsonObjects(string text)
    {
        int start = text.IndexOf('{');
        while (start >= 0)
        {
            int end = MatchingBrace(text, start);
            JObject item = null;
            if (end > start)
            {
                try
                {
                    item = JObject.Parse(text.Substring(start, end - start + 1));
                }
                catch (JsonException)
                {
                }
            }
            if (item == null)
            {
                start = text.IndexOf('{', start + 1);
                continue;
            }
            foreach (JObject inner in item.DescendantsAndSelf().OfType<JObject>())
            {
                yield return inner;
            }
            start = text.IndexOf('{', end + 1);
        }
    }

    /// <summary>The index of the '}' closing the '{' at start, skipping quoted strings; -1 if none.</summary>
    private static int MatchingBrace(string text, int start)
    {
        int depth = 0;
        bool quoted = false;
        for (int i = start; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c == '\\')
                {
                    i++;
                }
                else if (c == '"')
                {
                    quoted = false;
                }
            }
            else if (c == '"')
            {
                quoted = true;
            }
            else if (c == '{')
            {
                depth++;
            }
            else if (c == '}' && --depth == 0)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>Gives every request of this view's browser a handler that copies its body.</summary>
    private class CaptureRequestHandler : IRequestHandler
    {
        private readonly ExportValidator view;

        public CaptureRequestHandler(ExportValidator view)
        {
            this.view = view;
        }

        public IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            lock (view.gate)
            {
                return new CaptureResourceHandler(view, view.page);
            }
        }

        public bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect) => false;

        public bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture) => false;

        public bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback) => false;

        public bool OnQuotaRequest(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, long newSize, IRequestCallback callback) => false;

        public bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback) => false;

        public bool OnSelectClientCertificate(IWebBrowser chromiumWebBrowser, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates, ISelectClientCertificateCallback callback) => false;

        public void OnPluginCrashed(IWebBrowser chromiumWebBrowser, IBrowser browser, string pluginPath)
        {
        }

        public void OnRenderViewReady(IWebBrowser chromiumWebBrowser, IBrowser browser)
        {
        }

        public void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)
        {
        }
    }

    /// <summary>
    /// Copies one response body through a CopyResponseFilter and hands the text to the view when
    /// the resource has loaded.
    /// </summary>
    private class CaptureResourceHandler : IResourceRequestHandler
    {
        private readonly ExportValidator view;
        private readonly int page;
        private readonly MemoryStream body = new MemoryStream();

        public CaptureResourceHandler(ExportValidator view, int page)
        {
            this.view = view;
            this.page = page;
        }

        public IResponseFilter GetResourceResponseFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            return new CopyResponseFilter(body);
        }

        public void OnResourceLoadComplete(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength)
        {
            view.KeepBody(page, Encoding.UTF8.GetString(body.ToArray()));
        }

        public ICookieAccessFilter GetCookieAccessFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request) => null;

        public CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback) => CefReturnValue.Continue;

        public IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request) => null;

        public void OnResourceRedirect(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)
        {
        }

        public bool OnResourceResponse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response) => false;

        public bool OnProtocolExecution(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request) => false;

        public void Dispose()
        {
            body.Dispose();
        }
    }
}
