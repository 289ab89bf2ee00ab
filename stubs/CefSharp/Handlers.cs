/*
 * Stand-in for CefSharp (the embedded Chromium): the request-handler side. These are the interfaces
 * a program implements to watch and steer the browser's requests (IRequestHandler,
 * IResourceRequestHandler, IResponseFilter, IStringVisitor), the callback objects handed to them,
 * and the enums they use. The stand-in's ChromiumWebBrowser calls them for each page it fetches.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace CefSharp
{
    /// <summary>Browser-level request callbacks (the CefSharp 75 shape).</summary>
    public interface IRequestHandler
    {
        /// <summary>Before a navigation (and before each of its redirects); true cancels it.</summary>
        bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect);
        bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture);
        /// <summary>Returns the handler that follows this one request, or null for none.</summary>
        IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling);
        /// <summary>A server or proxy asks for credentials; true when the callback will be used.</summary>
        bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback);
        bool OnQuotaRequest(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, long newSize, IRequestCallback callback);
        bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback);
        bool OnSelectClientCertificate(IWebBrowser chromiumWebBrowser, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates, ISelectClientCertificateCallback callback);
        void OnPluginCrashed(IWebBrowser chromiumWebBrowser, IBrowser browser, string pluginPath);
        void OnRenderViewReady(IWebBrowser chromiumWebBrowser, IBrowser browser);
        void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status);
    }

    /// <summary>Callbacks for one request (the CefSharp 75 shape); disposed when the request ends.</summary>
    public interface IResourceRequestHandler : IDisposable
    {
        ICookieAccessFilter GetCookieAccessFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request);
        /// <summary>Cancel stops the request; Continue lets it go.</summary>
        CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback);
        IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request);
        /// <summary>The server redirects; newUrl may be changed.</summary>
        void OnResourceRedirect(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl);
        /// <summary>The response arrived; true asks for the request to be sent again (to request.Url).</summary>
        bool OnResourceResponse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response);
        /// <summary>Returns a filter the response body goes through, or null.</summary>
        IResponseFilter GetResourceResponseFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response);
        void OnResourceLoadComplete(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength);
        bool OnProtocolExecution(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request);
    }

    /// <summary>
    /// Rewrites a response body piece by piece. Filter gets the input not yet consumed and an output
    /// stream whose Length is the room left; it reports how much it read and wrote.
    /// </summary>
    public interface IResponseFilter : IDisposable
    {
        /// <summary>False means the filter is not used for this response.</summary>
        bool InitFilter();
        FilterStatus Filter(Stream dataIn, out long dataInRead, Stream dataOut, out long dataOutWritten);
    }

    public enum FilterStatus
    {
        NeedMoreData,
        Done,
        Error
    }

    /// <summary>Receives a string (the page source) once; disposed afterwards.</summary>
    public interface IStringVisitor : IDisposable
    {
        void Visit(string str);
    }

    /// <summary>The request a handler is asked about. Url may be changed in OnResourceResponse.</summary>
    public interface IRequest
    {
        string Url { get; set; }
    }

    /// <summary>The response a handler is told about.</summary>
    public interface IResponse
    {
        int StatusCode { get; }
    }

    /// <summary>Certificate details of a failed secure connection (the stand-in has none to give).</summary>
    public interface ISslInfo
    {
    }

    /// <summary>Answer to a request callback; the programs only dispose it.</summary>
    public interface IRequestCallback : IDisposable
    {
    }

    public interface ISelectClientCertificateCallback : IDisposable
    {
    }

    /// <summary>Passes credentials back from GetAuthCredentials.</summary>
    public interface IAuthCallback
    {
        void Continue(string username, string password);
    }

    /// <summary>Returned by GetCookieAccessFilter; the stand-in does not consult it.</summary>
    public interface ICookieAccessFilter
    {
    }

    /// <summary>Returned by GetResourceHandler; the stand-in does not consult it.</summary>
    public interface IResourceHandler
    {
    }

    /// <summary>A cookie (only a parameter type in the programs).</summary>
    public sealed class Cookie
    {
    }

    public enum CefReturnValue
    {
        Cancel = 0,
        Continue = 1
    }

    public enum UrlRequestStatus
    {
        Success = 1,
        Canceled = 3,
        Failed = 4
    }

    /// <summary>How a render process ended (the stand-in has none).</summary>
    public enum CefTerminationStatus
    {
    }

    /// <summary>Where a link asked to open (the stand-in opens no tabs).</summary>
    public enum WindowOpenDisposition
    {
    }

    /// <summary>Chromium's network error numbers, the ones the stand-in reports.</summary>
    public enum CefErrorCode
    {
        Failed = -2,
        Aborted = -3,
        FileNotFound = -6,
        TimedOut = -7,
        AccessDenied = -10,
        ConnectionClosed = -100,
        ConnectionReset = -101,
        ConnectionRefused = -102,
        NameNotResolved = -105,
        SslProtocolError = -107,
        ProxyConnectionFailed = -130,
        CertInvalid = -207,
        InvalidUrl = -300,
        UnknownUrlScheme = -302,
        TooManyRedirects = -310
    }
}
