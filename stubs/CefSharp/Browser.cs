/*
 * Stand-in for CefSharp (the embedded Chromium): the browser-side interfaces the programs hold
 * (IWebBrowser, IBrowser, IBrowserHost, IRequestContext, IFrame) and the answer type of script
 * evaluation. The stand-in has one frame per browser, holding the page source it fetched, and no
 * script engine.
 */
using System;
using System.Threading.Tasks;

namespace CefSharp
{
    /// <summary>A browser control (ChromiumWebBrowser implements it).</summary>
    public interface IWebBrowser : IDisposable
    {
        /// <summary>Starts loading url; returns at once, the events report progress.</summary>
        void Load(string url);
        IBrowser GetBrowser();
    }

    /// <summary>The browser behind a control.</summary>
    public interface IBrowser
    {
        IBrowserHost GetHost();
    }

    public interface IBrowserHost
    {
        IRequestContext RequestContext { get; }
    }

    /// <summary>Settings shared by the browsers (the stand-in has one context for all of them).</summary>
    public interface IRequestContext
    {
        /// <summary>
        /// Sets a preference. The stand-in knows "proxy": a dictionary with "mode" ("direct",
        /// "system", "auto_detect" or "fixed_servers") and, for fixed_servers, "server"
        /// ("host:port" or "http://host:port"). False, with error set, for anything else.
        /// </summary>
        bool SetPreference(string name, object value, out string error);
    }

    /// <summary>A frame of the page (the stand-in's only frame is the main one).</summary>
    public interface IFrame
    {
        /// <summary>Hands the page source to visitor on another thread, then disposes visitor.</summary>
        void GetSource(IStringVisitor visitor);

        /// <summary>There is no script engine: the answer is always Success = false.</summary>
        Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl = "about:blank", int startLine = 1, TimeSpan? timeout = null);
    }

    public class JavascriptResponse
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public object Result { get; set; }
    }
}
