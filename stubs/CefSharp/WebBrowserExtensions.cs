/*
 * Stand-in for CefSharp (the embedded Chromium): WebBrowserExtensions, the helpers the programs
 * call on a browser control, both as extension methods and statically. They work on the stand-in's
 * ChromiumWebBrowser: the page source it keeps, its history, and its one frame. There is no
 * script engine, so scripts are not run.
 */
using System;
using System.Threading.Tasks;

namespace CefSharp
{
    public static class WebBrowserExtensions
    {
        public static IFrame GetMainFrame(this IWebBrowser browser)
        {
            return Core(browser).Frame;
        }

        /// <summary>The stand-in has one frame, so the focused frame is the main frame.</summary>
        public static IFrame GetFocusedFrame(this IWebBrowser browser)
        {
            return Core(browser).Frame;
        }

        /// <summary>The page source as it was when the last load finished.</summary>
        public static Task<string> GetSourceAsync(this IWebBrowser browser)
        {
            return Task.FromResult(Core(browser).Source);
        }

        /// <summary>The page's text: the source without scripts, styles and tags.</summary>
        public static Task<string> GetTextAsync(this IWebBrowser browser)
        {
            return Task.FromResult(PageText.FromHtml(Core(browser).Source));
        }

        /// <summary>Shows html as the page at url (it becomes the source and the address).</summary>
        public static bool LoadHtml(this IWebBrowser browser, string html, string url)
        {
            Core(browser).Navigate(url, html ?? "");
            return true;
        }

        /// <summary>Does nothing: there is no script engine.</summary>
        public static void ExecuteScriptAsync(this IWebBrowser browser, string script)
        {
            Core(browser);
        }

        /// <summary>Answers Success = false: there is no script engine.</summary>
        public static Task<JavascriptResponse> EvaluateScriptAsync(this IWebBrowser browser, string script, TimeSpan? timeout = null)
        {
            return Core(browser).Frame.EvaluateScriptAsync(script, "about:blank", 1, timeout);
        }

        public static void Stop(this IWebBrowser browser)
        {
            Core(browser).Stop();
        }

        public static void Back(this IWebBrowser browser)
        {
            Core(browser).Back();
        }

        public static void Forward(this IWebBrowser browser)
        {
            Core(browser).Forward();
        }

        public static void Reload(this IWebBrowser browser)
        {
            Core(browser).Reload();
        }

        static Navigator Core(IWebBrowser browser)
        {
            if (browser == null)
            {
                throw new ArgumentNullException(nameof(browser));
            }
            var inner = browser.GetBrowser() as Navigator.BrowserView;
            if (inner == null)
            {
                throw new InvalidOperationException("This CefSharp stand-in only works with its own ChromiumWebBrowser.");
            }
            return inner.Core;
        }
    }
}
