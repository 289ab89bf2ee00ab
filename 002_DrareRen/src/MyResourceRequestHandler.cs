/*
 * Per-request handler of the embedded browser. Each response body is copied through a
 * TeeResponseFilter into a memory stream; when the resource has loaded, the captured text goes to
 * the shared BrowserPanel: straight to StartProfileThread when the handler was built with true, or
 * through the panel's mode routing in ProcessSource when built with false. The resource and
 * response callbacks that the panel carries itself are passed on to it.
 */
using System.IO;
using System.Text;
using CefSharp;

public class MyResourceRequestHandler : IResourceRequestHandler
{
    private bool startProfileThread;
    private MemoryStream memoryStream;

    public MyResourceRequestHandler(bool startProfileThread)
    {
        this.startProfileThread = startProfileThread;
    }

    public ICookieAccessFilter GetCookieAccessFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
    {
        return null;
    }

    public CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
    {
        BrowserPanel panel = BrowserPanel._CBDFMainInstance;
        if (panel == null)
        {
            return CefReturnValue.Continue;
        }
        return panel.OnBeforeResourceLoad(chromiumWebBrowser, browser, frame, request, callback);
    }

    public IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
    {
        return null;
    }

    public void OnResourceRedirect(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)
    {
        BrowserPanel panel = BrowserPanel._CBDFMainInstance;
        if (panel != null)
        {
            panel.OnResourceRedirect(chromiumWebBrowser, browser, frame, request, response, ref newUrl);
        }
    }

    public bool OnResourceResponse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)
    {
        BrowserPanel panel = BrowserPanel._CBDFMainInstance;
        if (panel == null)
        {
            return false;
        }
        return panel.OnResourceResponse(chromiumWebBrowser, browser, frame, request, response);
    }

    public IResponseFilter GetResourceResponseFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)
    {
        this.memoryStream = new MemoryStream();
        return new TeeResponseFilter(this.memoryStream);
    }

    public void OnResourceLoadComplete(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength)
    {
        BrowserPanel panel = BrowserPanel._CBDFMainInstance;
        if (this.memoryStream == null || panel == null)
        {
            return;
        }
        string text = Encoding.UTF8.GetString(this.memoryStream.ToArray());
        this.memoryStream.Dispose();
        this.memoryStream = null;
        if (this.startProfileThread)
        {
            panel.StartProfileThread(text);
        }
        else
        {
            panel.ProcessSource(text);
        }
    }

    public bool OnProtocolExecution(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
    {
        BrowserPanel panel = BrowserPanel._CBDFMainInstance;
        if (panel == null)
        {
            return false;
        }
        return panel.OnProtocolExecution(chromiumWebBrowser, browser, request.Url);
    }

    public void Dispose()
    {
        if (this.memoryStream != null)
        {
            this.memoryStream.Dispose();
            this.memoryStream = null;
        }
    }
}
