/*
 * Request handler of the main window's browser. Every request gets the resource handler given at
 * construction, or a new MyResourceRequestHandler(true) when none was given, so the captured
 * bodies go to the shared BrowserPanel's profile thread. A proxy that asks for credentials gets
 * the user name and password of the proxy the form chose last; every other callback lets the
 * browser go on unchanged.
 */
using System.Security.Cryptography.X509Certificates;
using CefSharp;

namespace LinkedinLeadExtractor
{
    public class MyRequestHandler : IRequestHandler
    {
        private CrawlerForm form;
        private IResourceRequestHandler resourceHandler;

        public MyRequestHandler(CrawlerForm form, IResourceRequestHandler resourceHandler)
        {
            this.form = form;
            this.resourceHandler = resourceHandler;
        }

        public bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            return false;
        }

        public bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture)
        {
            return false;
        }

        public IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            return this.resourceHandler ?? new MyResourceRequestHandler(true);
        }

        public bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
        {
            if (isProxy)
            {
                callback.Continue(this.form.GetCurrentUserAgent(), this.form.GetCurrentProxy());
                return true;
            }
            return false;
        }

        public bool OnQuotaRequest(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, long newSize, IRequestCallback callback)
        {
            callback.Dispose();
            return false;
        }

        public bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            callback.Dispose();
            return false;
        }

        public bool OnSelectClientCertificate(IWebBrowser chromiumWebBrowser, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates, ISelectClientCertificateCallback callback)
        {
            callback.Dispose();
            return false;
        }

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
}
