/*
 * Stand-in for CefSharp (the embedded Chromium): the WinForms browser control. It is a real
 * Control that draws nothing of the page (there is no renderer). It fetches pages itself (see
 * Navigator.cs) on a worker thread and raises the browser events from that thread, as CefSharp
 * raises them off the UI thread.
 */
using System;
using System.Windows.Forms;

namespace CefSharp.WinForms
{
    public interface IWinFormsWebBrowser : IWebBrowser
    {
    }

    public class ChromiumWebBrowser : Control, IWinFormsWebBrowser
    {
        readonly Navigator core;
        string initialAddress;

        /// <summary>
        /// The address is loaded once the control's window exists (as CefSharp creates its browser
        /// then), unless Load was called before.
        /// </summary>
        public ChromiumWebBrowser(string address)
        {
            initialAddress = address;
            core = new Navigator(this);
        }

        /// <summary>Asked about every page request while set.</summary>
        public IRequestHandler RequestHandler { get; set; }

        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;
        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<AddressChangedEventArgs> AddressChanged;
        public event EventHandler<TitleChangedEventArgs> TitleChanged;
        public event EventHandler<LoadErrorEventArgs> LoadError;
#pragma warning disable 67 // declared for subscribers; nothing here produces them
        public event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;
        public event EventHandler<StatusMessageEventArgs> StatusMessage;
#pragma warning restore 67

        /// <summary>Starts loading url (http, https, file or about:blank) and returns at once.</summary>
        public void Load(string url)
        {
            initialAddress = null;
            core.Navigate(url, null);
        }

        public IBrowser GetBrowser()
        {
            return core.Browser;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            string address = initialAddress;
            initialAddress = null;
            if (!string.IsNullOrEmpty(address))
            {
                core.Navigate(address, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                core.Close();
            }
            base.Dispose(disposing);
        }

        internal void RaiseLoadingStateChanged(LoadingStateChangedEventArgs e) => Raise(LoadingStateChanged, e);
        internal void RaiseFrameLoadStart(FrameLoadStartEventArgs e) => Raise(FrameLoadStart, e);
        internal void RaiseFrameLoadEnd(FrameLoadEndEventArgs e) => Raise(FrameLoadEnd, e);
        internal void RaiseAddressChanged(AddressChangedEventArgs e) => Raise(AddressChanged, e);
        internal void RaiseTitleChanged(TitleChangedEventArgs e) => Raise(TitleChanged, e);
        internal void RaiseLoadError(LoadErrorEventArgs e) => Raise(LoadError, e);

        /// <summary>
        /// A subscriber's exception would end the process from the loading thread; it is written to
        /// standard error instead and the load goes on.
        /// </summary>
        void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler == null)
            {
                return;
            }
            try
            {
                handler(this, args);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("CefSharp stand-in: a " + typeof(T).Name + " handler threw: " + ex);
            }
        }
    }
}
