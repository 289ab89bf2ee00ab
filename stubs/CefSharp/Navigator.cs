/*
 * Stand-in for CefSharp (the embedded Chromium): the inside of one ChromiumWebBrowser. It keeps the
 * history, the address and the page source, runs each navigation on its own worker thread (the
 * fetch itself is in Navigator.Fetch.cs) and raises the browser events in this order:
 * LoadingStateChanged(loading) … [AddressChanged] FrameLoadStart TitleChanged FrameLoadEnd
 * LoadingStateChanged(done). A failed fetch raises LoadError and then shows an empty page at the
 * failed address; a stopped or cancelled one raises LoadError (Aborted) and keeps the old page.
 * A navigation replaced by a newer one raises nothing more.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using CefSharp.WinForms;

namespace CefSharp
{
    internal sealed partial class Navigator
    {
        const string NoScriptEngine = "There is no script engine in this CefSharp stand-in: the script was not run.";

        readonly ChromiumWebBrowser owner;
        internal readonly BrowserView Browser;
        internal readonly FrameView Frame;

        readonly object gate = new object();
        readonly List<Entry> history = new List<Entry>();
        int index = -1;
        string address = "";
        string source = "";
        Navigation current;
        bool closed;

        internal Navigator(ChromiumWebBrowser owner)
        {
            this.owner = owner;
            Browser = new BrowserView(this);
            Frame = new FrameView(this);
        }

        internal string Source
        {
            get { lock (gate) return source; }
        }

        /// <summary>A new page: url fetched, or html shown at url when html is not null.</summary>
        internal void Navigate(string url, string html)
        {
            Start(new Navigation { Url = url ?? "", Html = html, HistoryIndex = -1 });
        }

        internal void Back() => GoTo(-1);
        internal void Forward() => GoTo(+1);
        internal void Reload() => GoTo(0);

        void GoTo(int step)
        {
            Navigation nav;
            lock (gate)
            {
                int target = index + step;
                if (index < 0 || target < 0 || target >= history.Count)
                {
                    return;
                }
                nav = new Navigation { Url = history[target].Url, Html = history[target].Html, HistoryIndex = target };
            }
            Start(nav);
        }

        internal void Stop()
        {
            Navigation nav;
            lock (gate)
            {
                nav = current;
            }
            if (nav != null)
            {
                nav.Stopped = true;
                nav.Web?.Abort();
            }
        }

        /// <summary>The control is disposed: the running navigation ends silently, no new one starts.</summary>
        internal void Close()
        {
            Navigation nav;
            lock (gate)
            {
                closed = true;
                nav = current;
                current = null;
            }
            if (nav != null)
            {
                nav.Superseded = true;
                nav.Web?.Abort();
            }
        }

        void Start(Navigation nav)
        {
            Navigation old;
            lock (gate)
            {
                if (closed)
                {
                    return;
                }
                old = current;
                current = nav;
            }
            if (old != null)
            {
                old.Superseded = true;
                old.Web?.Abort();
            }
            new Thread(() => Run(nav)) { IsBackground = true, Name = "CefSharp stand-in load" }.Start();
        }

        void Run(Navigation nav)
        {
            Raise(nav, () => owner.RaiseLoadingStateChanged(LoadingState(true)));
            nav.RequestUrl = nav.Url;
            try
            {
                string charset;
                byte[] body = Fetch(nav, out charset);
                if (nav.Stopped)
                {
                    throw new LoadFailed(CefErrorCode.Aborted);
                }
                Commit(nav, nav.RequestUrl, Decode(body, charset));
            }
            catch (Exception ex)
            {
                var failure = ex as LoadFailed;
                if (failure == null)
                {
                    Console.Error.WriteLine("CefSharp stand-in: loading " + nav.RequestUrl + " failed: " + ex);
                    failure = new LoadFailed(CefErrorCode.Failed);
                }
                Raise(nav, () => owner.RaiseLoadError(new LoadErrorEventArgs(failure.Code, ErrorText(failure.Code), nav.RequestUrl)));
                if (failure.Code == CefErrorCode.Aborted)
                {
                    Raise(nav, () => owner.RaiseLoadingStateChanged(LoadingState(false)));
                }
                else
                {
                    Commit(nav, nav.RequestUrl, "");
                }
            }
        }

        /// <summary>The page becomes the browser's page, then the events of a finished load follow.</summary>
        void Commit(Navigation nav, string url, string html)
        {
            bool addressChanged;
            lock (gate)
            {
                if (nav != current)
                {
                    return;
                }
                var entry = new Entry { Url = url, Html = nav.Html };
                if (nav.HistoryIndex >= 0 && nav.HistoryIndex < history.Count)
                {
                    index = nav.HistoryIndex;
                    history[index] = entry;
                }
                else
                {
                    history.RemoveRange(index + 1, history.Count - index - 1);
                    history.Add(entry);
                    index = history.Count - 1;
                }
                addressChanged = address != url;
                address = url;
                source = html;
            }
            string title = PageText.Title(html) ?? url;
            if (addressChanged)
            {
                Raise(nav, () => owner.RaiseAddressChanged(new AddressChangedEventArgs(url)));
            }
            Raise(nav, () => owner.RaiseFrameLoadStart(new FrameLoadStartEventArgs(url)));
            Raise(nav, () => owner.RaiseTitleChanged(new TitleChangedEventArgs(title)));
            Raise(nav, () => owner.RaiseFrameLoadEnd(new FrameLoadEndEventArgs(url)));
            Raise(nav, () => owner.RaiseLoadingStateChanged(LoadingState(false)));
        }

        LoadingStateChangedEventArgs LoadingState(bool isLoading)
        {
            lock (gate)
            {
                return new LoadingStateChangedEventArgs(index > 0, index >= 0 && index < history.Count - 1, isLoading);
            }
        }

        static void Raise(Navigation nav, Action raise)
        {
            if (!nav.Superseded)
            {
                raise();
            }
        }

        /// <summary>Chromium's short error name: NameNotResolved → ERR_NAME_NOT_RESOLVED.</summary>
        static string ErrorText(CefErrorCode code)
        {
            return "ERR_" + Regex.Replace(code.ToString(), "(?<=[a-z])(?=[A-Z])", "_").ToUpperInvariant();
        }

        sealed class Entry
        {
            public string Url;
            public string Html;
        }

        sealed class Navigation
        {
            public string Url;
            public string Html;
            public int HistoryIndex;          // -1: a new history entry
            public string RequestUrl;         // where the request is now (after redirects)
            public volatile bool Superseded;  // replaced by a newer navigation, or the control closed
            public volatile bool Stopped;     // Stop() was called
            public volatile HttpWebRequest Web;
            public NetworkCredential ServerCredentials;
            public NetworkCredential ProxyCredentials;
        }

        sealed class LoadFailed : Exception
        {
            public LoadFailed(CefErrorCode code) : base(code.ToString())
            {
                Code = code;
            }

            public readonly CefErrorCode Code;
        }

        internal sealed class BrowserView : IBrowser, IBrowserHost
        {
            internal BrowserView(Navigator core)
            {
                Core = core;
            }

            internal readonly Navigator Core;

            public IBrowserHost GetHost() => this;

            public IRequestContext RequestContext => CefSharp.RequestContext.Global;
        }

        internal sealed class FrameView : IFrame
        {
            readonly Navigator core;

            internal FrameView(Navigator core)
            {
                this.core = core;
            }

            public void GetSource(IStringVisitor visitor)
            {
                if (visitor == null)
                {
                    throw new ArgumentNullException(nameof(visitor));
                }
                string text = core.Source;
                Task.Run(() =>
                {
                    try
                    {
                        visitor.Visit(text);
                    }
                    finally
                    {
                        visitor.Dispose();
                    }
                });
            }

            public Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl = "about:blank", int startLine = 1, TimeSpan? timeout = null)
            {
                return Task.FromResult(new JavascriptResponse { Success = false, Message = NoScriptEngine });
            }
        }
    }

    /// <summary>Reads a page's title and text from its HTML.</summary>
    internal static class PageText
    {
        static readonly Regex TitleTag = new Regex(@"<title\b[^>]*>(.*?)</title\s*>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        static readonly Regex Hidden = new Regex(@"<!--.*?-->|<(head|script|style|noscript|template)\b.*?</\1\s*>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        static readonly Regex LineBreak = new Regex(@"<(br|hr|/?p|/?div|/?li|/?tr|/?h[1-6]|/?table|/?ul|/?ol|/?section|/?article|/?header|/?footer|/?form)\b[^>]*>", RegexOptions.IgnoreCase);
        static readonly Regex Cell = new Regex(@"</t[dh]\s*>", RegexOptions.IgnoreCase);
        static readonly Regex Tag = new Regex(@"<[^>]*>");
        static readonly Regex Blanks = new Regex(@"[ \t\r\f\v\u00a0]+");

        /// <summary>The text of the title element, or null when there is none.</summary>
        internal static string Title(string html)
        {
            Match m = TitleTag.Match(html ?? "");
            if (!m.Success)
            {
                return null;
            }
            string title = Blanks.Replace(WebUtility.HtmlDecode(m.Groups[1].Value).Replace('\n', ' '), " ").Trim();
            return title.Length == 0 ? null : title;
        }

        /// <summary>The visible text: no head, scripts, styles, comments or tags; one line per block.</summary>
        internal static string FromHtml(string html)
        {
            string text = Hidden.Replace(html ?? "", " ");
            text = LineBreak.Replace(text, "\n");
            text = Cell.Replace(text, " ");
            text = WebUtility.HtmlDecode(Tag.Replace(text, ""));
            var lines = new List<string>();
            foreach (string line in text.Split('\n'))
            {
                string clean = Blanks.Replace(line, " ").Trim();
                if (clean.Length > 0)
                {
                    lines.Add(clean);
                }
            }
            return string.Join("\n", lines);
        }
    }
}
