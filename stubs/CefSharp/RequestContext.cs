/*
 * Stand-in for CefSharp (the embedded Chromium): the request context all browsers share. It keeps
 * the cookie jar and the proxy chosen through SetPreference("proxy", …), and gives each request
 * its proxy. As in Chromium, addresses on this machine (localhost, 127.0.0.1, ::1) never go
 * through a proxy.
 */
using System;
using System.Collections;
using System.Net;

namespace CefSharp
{
    internal sealed class RequestContext : IRequestContext
    {
        internal static readonly RequestContext Global = new RequestContext();

        readonly object gate = new object();
        string proxyMode;       // null = not set (system settings), "direct", "system", "fixed_servers"
        Uri proxyServer;        // for fixed_servers

        internal readonly CookieContainer Cookies = new CookieContainer();

        public bool SetPreference(string name, object value, out string error)
        {
            error = "";
            if (name != "proxy")
            {
                error = "Trying to modify an unregistered preference: " + name;
                return false;
            }
            if (value == null)
            {
                lock (gate)
                {
                    proxyMode = null;
                    proxyServer = null;
                }
                return true;
            }
            var settings = value as IDictionary;
            if (settings == null)
            {
                error = "The proxy preference takes a dictionary.";
                return false;
            }
            string mode = settings["mode"] as string;
            Uri server = null;
            switch (mode)
            {
                case "direct":
                case "system":
                    break;
                case "auto_detect":
                    mode = "system";
                    break;
                case "fixed_servers":
                    server = ParseServer(settings["server"] as string);
                    if (server == null)
                    {
                        error = "The proxy server must be host:port or http://host:port.";
                        return false;
                    }
                    break;
                default:
                    error = "Proxy mode not supported: " + mode;
                    return false;
            }
            lock (gate)
            {
                proxyMode = mode;
                proxyServer = server;
            }
            return true;
        }

        /// <summary>The proxy for target: null means a direct connection.</summary>
        internal IWebProxy ProxyFor(Uri target)
        {
            if (target.IsLoopback)
            {
                return null;
            }
            lock (gate)
            {
                switch (proxyMode)
                {
                    case "direct":
                        return null;
                    case "fixed_servers":
                        return new WebProxy(proxyServer);
                    default:
                        return WebRequest.GetSystemWebProxy();
                }
            }
        }

        static Uri ParseServer(string server)
        {
            if (string.IsNullOrWhiteSpace(server))
            {
                return null;
            }
            server = server.Trim();
            if (!server.Contains("://"))
            {
                server = "http://" + server;
            }
            Uri uri;
            if (!Uri.TryCreate(server, UriKind.Absolute, out uri) || uri.Scheme != Uri.UriSchemeHttp || uri.Host.Length == 0)
            {
                return null;
            }
            return uri;
        }
    }
}
