/*
 * Stand-in for CefSharp (the embedded Chromium): how one navigation gets its page. http(s) pages
 * come from HttpWebRequest (cookies kept, redirects followed here so the handlers see them), file
 * pages from the disk, LoadHtml pages from the given text. When the environment variable
 * STANDIN_SITE holds a base address (scheme://host:port), every http(s) request goes there
 * instead, path and query kept, while the browser still shows the address it was asked for.
 * Each page goes through the RequestHandler the way CEF does: OnBeforeBrowse,
 * GetResourceRequestHandler, OnBeforeResourceLoad, OnResourceRedirect, GetAuthCredentials,
 * OnResourceResponse, GetResourceResponseFilter (InitFilter, then Filter in 64 KiB steps), and
 * OnResourceLoadComplete. The filtered body is the page source.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace CefSharp
{
    internal sealed partial class Navigator
    {
        const string UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/75.0.3770.100 Safari/537.36";
        const int FilterRoom = 64 * 1024;
        const int MaxRequests = 20;

        byte[] Fetch(Navigation nav, out string charset)
        {
            charset = null;
            nav.RequestUrl = Fixup(nav.Url);
            var request = new Request { Url = nav.RequestUrl };
            IRequestHandler handler = owner.RequestHandler;
            if (handler != null && handler.OnBeforeBrowse(owner, Browser, Frame, request, false, false))
            {
                throw new LoadFailed(CefErrorCode.Aborted);
            }
            if (nav.Html == null && request.Url == "about:blank")
            {
                return new byte[0];
            }

            IResourceRequestHandler resourceHandler = null;
            if (handler != null)
            {
                bool disableDefaultHandling = false;
                resourceHandler = handler.GetResourceRequestHandler(owner, Browser, Frame, request, true, false, "", ref disableDefaultHandling);
            }
            Response response = null;
            try
            {
                if (resourceHandler != null)
                {
                    using (var callback = new RequestCallback())
                    {
                        if (resourceHandler.OnBeforeResourceLoad(owner, Browser, Frame, request, callback) == CefReturnValue.Cancel)
                        {
                            throw new LoadFailed(CefErrorCode.Aborted);
                        }
                    }
                }

                Raw raw;
                for (int requests = 1; ; requests++)
                {
                    if (requests > MaxRequests)
                    {
                        throw new LoadFailed(CefErrorCode.TooManyRedirects);
                    }
                    nav.RequestUrl = request.Url;
                    raw = nav.Html != null ? new Raw { Status = 200, Body = Encoding.UTF8.GetBytes(nav.Html) } : Send(nav, request.Url);
                    response = new Response { StatusCode = raw.Status };
                    if (raw.Location != null)
                    {
                        string newUrl = raw.Location;
                        resourceHandler?.OnResourceRedirect(owner, Browser, Frame, request, response, ref newUrl);
                        request.Url = newUrl;
                        if (handler != null && handler.OnBeforeBrowse(owner, Browser, Frame, request, false, true))
                        {
                            throw new LoadFailed(CefErrorCode.Aborted);
                        }
                        continue;
                    }
                    if (raw.Challenge != null && AskCredentials(nav, handler, request.Url, raw))
                    {
                        continue;
                    }
                    if (resourceHandler != null && resourceHandler.OnResourceResponse(owner, Browser, Frame, request, response))
                    {
                        continue;
                    }
                    break;
                }
                nav.RequestUrl = request.Url;
                charset = raw.Charset;

                byte[] page = raw.Body;
                IResponseFilter filter = resourceHandler?.GetResourceResponseFilter(owner, Browser, Frame, request, response);
                if (filter != null)
                {
                    try
                    {
                        if (filter.InitFilter())
                        {
                            page = RunFilter(filter, raw.Body);
                        }
                    }
                    finally
                    {
                        filter.Dispose();
                    }
                }
                resourceHandler?.OnResourceLoadComplete(owner, Browser, Frame, request, response, UrlRequestStatus.Success, raw.Body.LongLength);
                return page;
            }
            catch (Exception ex)
            {
                var failure = ex as LoadFailed;
                if (failure == null)
                {
                    Console.Error.WriteLine("CefSharp stand-in: loading " + request.Url + " failed: " + ex);
                    failure = new LoadFailed(CefErrorCode.Failed);
                }
                var status = failure.Code == CefErrorCode.Aborted ? UrlRequestStatus.Canceled : UrlRequestStatus.Failed;
                resourceHandler?.OnResourceLoadComplete(owner, Browser, Frame, request, response ?? new Response(), status, 0);
                throw failure;
            }
            finally
            {
                resourceHandler?.Dispose();
            }
        }

        /// <summary>
        /// Runs the body through the filter as CEF does: each call gets the input not yet consumed
        /// (null once all is consumed) and an empty output of FilterRoom bytes; what it writes is
        /// kept. Calls go on while input remains or the filter answers NeedMoreData.
        /// </summary>
        static byte[] RunFilter(IResponseFilter filter, byte[] body)
        {
            var filtered = new MemoryStream();
            int offset = 0;
            int idleCalls = 0;
            while (true)
            {
                int remaining = body.Length - offset;
                var room = new byte[FilterRoom];
                long read, written;
                FilterStatus status;
                using (var input = remaining > 0 ? new MemoryStream(body, offset, remaining, false) : null)
                using (var output = new MemoryStream(room, 0, room.Length, true))
                {
                    status = filter.Filter(input, out read, output, out written);
                }
                if (status == FilterStatus.Error || read < 0 || read > remaining || written < 0 || written > room.Length)
                {
                    throw new LoadFailed(CefErrorCode.Failed);
                }
                filtered.Write(room, 0, (int)written);
                offset += (int)read;
                if (offset == body.Length && status != FilterStatus.NeedMoreData)
                {
                    return filtered.ToArray();
                }
                // A filter that neither reads nor writes would be called for ever.
                idleCalls = read == 0 && written == 0 ? idleCalls + 1 : 0;
                if (idleCalls > 100)
                {
                    throw new LoadFailed(CefErrorCode.Failed);
                }
            }
        }

        /// <summary>Asks GetAuthCredentials once per navigation for the server and once for the proxy.</summary>
        bool AskCredentials(Navigation nav, IRequestHandler handler, string url, Raw raw)
        {
            bool isProxy = raw.Status == 407;
            if (handler == null || (isProxy ? nav.ProxyCredentials : nav.ServerCredentials) != null)
            {
                return false;
            }
            var uri = new Uri(url);
            Uri server = isProxy ? raw.Proxy : uri;
            if (server == null)
            {
                return false;
            }
            string scheme = raw.Challenge.Trim().Split(' ')[0];
            Match realm = Regex.Match(raw.Challenge, "realm=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            var callback = new AuthCallback();
            if (!handler.GetAuthCredentials(owner, Browser, uri.GetLeftPart(UriPartial.Authority) + "/", isProxy, server.Host, server.Port, realm.Success ? realm.Groups[1].Value : "", scheme, callback)
                || callback.Credentials == null)
            {
                return false;
            }
            if (isProxy)
            {
                nav.ProxyCredentials = callback.Credentials;
            }
            else
            {
                nav.ServerCredentials = callback.Credentials;
            }
            return true;
        }

        /// <summary>One request, no redirects followed; HTTP error pages are pages too.</summary>
        static Raw Send(Navigation nav, string url)
        {
            Uri logical;
            if (!Uri.TryCreate(url, UriKind.Absolute, out logical))
            {
                throw new LoadFailed(CefErrorCode.InvalidUrl);
            }
            if (logical.IsFile)
            {
                return ReadFile(logical);
            }
            if (logical.Scheme != Uri.UriSchemeHttp && logical.Scheme != Uri.UriSchemeHttps)
            {
                throw new LoadFailed(CefErrorCode.UnknownUrlScheme);
            }
            Uri target = ToSite(logical);

            var web = (HttpWebRequest)WebRequest.Create(target);
            web.AllowAutoRedirect = false;
            web.UserAgent = UserAgent;
            web.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
            web.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            web.CookieContainer = RequestContext.Global.Cookies;
            IWebProxy proxy = RequestContext.Global.ProxyFor(target);
            if (proxy != null && nav.ProxyCredentials != null)
            {
                proxy.Credentials = nav.ProxyCredentials;
            }
            web.Proxy = proxy;
            if (nav.ServerCredentials != null)
            {
                web.Credentials = nav.ServerCredentials;
            }
            nav.Web = web;
            if (nav.Stopped || nav.Superseded)
            {
                throw new LoadFailed(CefErrorCode.Aborted);
            }

            try
            {
                HttpWebResponse response;
                try
                {
                    response = (HttpWebResponse)web.GetResponse();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse)
                {
                    response = (HttpWebResponse)ex.Response;
                }
                using (response)
                {
                    var raw = new Raw { Status = (int)response.StatusCode };
                    Match charset = Regex.Match(response.ContentType ?? "", @"charset\s*=\s*""?([^;""\s]+)", RegexOptions.IgnoreCase);
                    raw.Charset = charset.Success ? charset.Groups[1].Value : null;
                    string location = response.Headers[HttpResponseHeader.Location];
                    if (raw.Status >= 300 && raw.Status < 400 && !string.IsNullOrEmpty(location))
                    {
                        raw.Location = ToLogical(new Uri(target, location), target, logical).AbsoluteUri;
                    }
                    if (raw.Status == 401)
                    {
                        raw.Challenge = response.Headers[HttpResponseHeader.WwwAuthenticate];
                    }
                    else if (raw.Status == 407)
                    {
                        raw.Challenge = response.Headers[HttpResponseHeader.ProxyAuthenticate];
                        raw.Proxy = proxy?.GetProxy(target);
                    }
                    var body = new MemoryStream();
                    using (Stream stream = response.GetResponseStream())
                    {
                        stream.CopyTo(body);
                    }
                    raw.Body = body.ToArray();
                    return raw;
                }
            }
            catch (Exception) when (nav.Stopped || nav.Superseded)
            {
                throw new LoadFailed(CefErrorCode.Aborted);
            }
            catch (WebException ex)
            {
                throw new LoadFailed(ErrorOf(ex.Status, proxy != null));
            }
            catch (IOException)
            {
                throw new LoadFailed(CefErrorCode.ConnectionReset);
            }
            finally
            {
                nav.Web = null;
            }
        }

        static Raw ReadFile(Uri uri)
        {
            try
            {
                return new Raw { Status = 200, Body = File.ReadAllBytes(uri.LocalPath) };
            }
            catch (Exception ex) when (ex is FileNotFoundException || ex is DirectoryNotFoundException)
            {
                throw new LoadFailed(CefErrorCode.FileNotFound);
            }
            catch (UnauthorizedAccessException)
            {
                throw new LoadFailed(CefErrorCode.AccessDenied);
            }
            catch (IOException)
            {
                throw new LoadFailed(CefErrorCode.Failed);
            }
        }

        /// <summary>The address with STANDIN_SITE's scheme, host and port, when that is set.</summary>
        static Uri ToSite(Uri logical)
        {
            string site = Environment.GetEnvironmentVariable("STANDIN_SITE");
            Uri siteUri;
            if (string.IsNullOrWhiteSpace(site) || !Uri.TryCreate(site.Trim(), UriKind.Absolute, out siteUri))
            {
                return logical;
            }
            return new Uri(siteUri.GetLeftPart(UriPartial.Authority) + logical.PathAndQuery);
        }

        /// <summary>A redirect to the STANDIN_SITE host means the same path on the site asked for.</summary>
        static Uri ToLogical(Uri location, Uri target, Uri logical)
        {
            if (target == logical || location.GetLeftPart(UriPartial.Authority) != target.GetLeftPart(UriPartial.Authority))
            {
                return location;
            }
            return new Uri(logical.GetLeftPart(UriPartial.Authority) + location.PathAndQuery + location.Fragment);
        }

        /// <summary>As Chromium: no scheme means http://; empty means about:blank.</summary>
        static string Fixup(string url)
        {
            url = url.Trim();
            if (url.Length == 0)
            {
                return "about:blank";
            }
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) || !Uri.TryCreate("http://" + url, UriKind.Absolute, out uri))
            {
                return url;
            }
            return uri.AbsoluteUri;
        }

        static CefErrorCode ErrorOf(WebExceptionStatus status, bool viaProxy)
        {
            switch (status)
            {
                case WebExceptionStatus.NameResolutionFailure: return CefErrorCode.NameNotResolved;
                case WebExceptionStatus.ProxyNameResolutionFailure: return CefErrorCode.ProxyConnectionFailed;
                case WebExceptionStatus.ConnectFailure: return viaProxy ? CefErrorCode.ProxyConnectionFailed : CefErrorCode.ConnectionRefused;
                case WebExceptionStatus.Timeout: return CefErrorCode.TimedOut;
                case WebExceptionStatus.RequestCanceled: return CefErrorCode.Aborted;
                case WebExceptionStatus.ConnectionClosed:
                case WebExceptionStatus.KeepAliveFailure: return CefErrorCode.ConnectionClosed;
                case WebExceptionStatus.ReceiveFailure:
                case WebExceptionStatus.SendFailure: return CefErrorCode.ConnectionReset;
                case WebExceptionStatus.SecureChannelFailure: return CefErrorCode.SslProtocolError;
                case WebExceptionStatus.TrustFailure: return CefErrorCode.CertInvalid;
                default: return CefErrorCode.Failed;
            }
        }

        /// <summary>The body's text: the charset the server named, else UTF-8.</summary>
        static string Decode(byte[] body, string charset)
        {
            Encoding encoding = Encoding.UTF8;
            if (charset != null)
            {
                try
                {
                    encoding = Encoding.GetEncoding(charset.Trim('\'', '"'));
                }
                catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException)
                {
                }
            }
            string text = encoding.GetString(body);
            return text.Length > 0 && text[0] == '\uFEFF' ? text.Substring(1) : text;
        }

        sealed class Raw
        {
            public int Status;
            public byte[] Body;
            public string Charset;
            public string Location;   // redirect target, absolute
            public string Challenge;  // WWW-Authenticate / Proxy-Authenticate
            public Uri Proxy;         // the proxy that asked (407)
        }

        sealed class Request : IRequest
        {
            public string Url { get; set; }
        }

        sealed class Response : IResponse
        {
            public int StatusCode { get; set; }
        }

        sealed class RequestCallback : IRequestCallback
        {
            public void Dispose()
            {
            }
        }

        sealed class AuthCallback : IAuthCallback
        {
            public NetworkCredential Credentials;

            public void Continue(string username, string password)
            {
                Credentials = new NetworkCredential(username ?? "", password ?? "");
            }
        }
    }
}
