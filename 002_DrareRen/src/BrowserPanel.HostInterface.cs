/*
 * The members of BrowserPanel that its other files and the host form call. ApplySettings creates
 * the panel's browser, makes the panel its request handler and subscribes the browser events to
 * the small handler classes that carry their arguments to the UI thread; LoadingStateChanged runs
 * LoadingStateMachine. The host loads pages through LoadUrl and LoadUrlAndWait, sets the mode with
 * SetOptions and the proxy with PrepareProxy and RefreshProxy. SendProfileReport turns the fields
 * the JSON walkers filled into one row in the format that CrawlerForm.HandleMessage splits: the
 * record kind and 69 columns behind the field separator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using LinkedinLeadExtractor.Properties;

public partial class BrowserPanel : IRequestHandler
{
    /// <summary>
    /// The proxy server and whether it is used, as PrepareProxy last received them; RefreshProxy
    /// applies them to the browser.
    /// </summary>
    private string ProxyServer = "";
    private bool UseProxy;

    /// <summary>
    /// Creates the panel's browser in the content area, with this panel as its request handler,
    /// and subscribes the browser events.
    /// </summary>
    private void ApplySettings()
    {
        ChromiumBrowser = new ChromiumWebBrowser(UiText.AddressPlaceholder);
        ChromiumBrowser.Dock = DockStyle.Fill;
        ChromiumBrowser.RequestHandler = this;
        Browser = ChromiumBrowser;
        ToolbarContainer.ContentPanel.Controls.Add(ChromiumBrowser);
        ChromiumBrowser.BringToFront();
        ChromiumBrowser.LoadingStateChanged += OnLoadingStateChanged;
        ChromiumBrowser.StatusMessage += OnStatusMessage;
        ChromiumBrowser.TitleChanged += OnTitleChanged;
        ChromiumBrowser.AddressChanged += OnAddressChanged;
        ChromiumBrowser.ConsoleMessage += OnConsoleMessage;
    }

    /// <summary>
    /// Runs LoadingStateMachine for each change of the loading state. Builder.Start runs its first
    /// step on the calling thread; the rest runs when the page source arrives.
    /// </summary>
    private void OnLoadingStateChanged(object sender, LoadingStateChangedEventArgs args)
    {
        LoadingStateMachine stateMachine = default(LoadingStateMachine);
        stateMachine.Builder = AsyncVoidMethodBuilder.Create();
        stateMachine.Panel = this;
        stateMachine.args = args;
        stateMachine.State = -1;
        stateMachine.Builder.Start(ref stateMachine);
    }

    private void OnStatusMessage(object sender, StatusMessageEventArgs args)
    {
        StatusMessageHandler handler = new StatusMessageHandler();
        handler.Owner = this;
        handler.Args = args;
        this.InvokeOnUiThread(handler.ApplyStatusMessage);
    }

    private void OnTitleChanged(object sender, TitleChangedEventArgs args)
    {
        TitleChangedHandler handler = new TitleChangedHandler();
        handler.Owner = this;
        handler.Args = args;
        this.InvokeOnUiThread(handler.ApplyTitle);
    }

    private void OnAddressChanged(object sender, AddressChangedEventArgs args)
    {
        AddressChangedHandler handler = new AddressChangedHandler();
        handler.Owner = this;
        handler.Args = args;
        this.InvokeOnUiThread(handler.ApplyAddress);
    }

    /// <summary>
    /// Shows the page's console output (line, source and message) in ConsoleLabel.
    /// </summary>
    private void OnConsoleMessage(object sender, ConsoleMessageEventArgs args)
    {
        ConsoleTextSetter setter = new ConsoleTextSetter();
        setter.Owner = this;
        setter.Text = string.Format(UiText.ConsoleMessageFormat, args.Line, args.Source, args.Message);
        this.InvokeOnUiThread(setter.ApplyText);
    }

    private void SetCanGoBack(bool canGoBack)
    {
        BackButtonState state = new BackButtonState();
        state.Owner = this;
        state.CanGoBack = canGoBack;
        this.InvokeOnUiThread(state.ApplyBackState);
    }

    private void SetCanGoForward(bool canGoForward)
    {
        ForwardButtonState state = new ForwardButtonState();
        state.Owner = this;
        state.CanGoForward = canGoForward;
        this.InvokeOnUiThread(state.ApplyForwardState);
    }

    /// <summary>
    /// Records the page state after a loading-state change: a page that has stopped loading is
    /// ready, and pageLoaded says whether it has been scrolled through already.
    /// </summary>
    private void SetLoadingState(bool isLoading, bool pageLoaded)
    {
        IsPageLoaded = pageLoaded;
        if (!isLoading)
        {
            IsDocumentReady = true;
        }
    }

    /// <summary>
    /// The go button reads "Stop" with a red image while a page loads, and shows its own caption
    /// with a green one otherwise, as the host's go button does.
    /// </summary>
    private void ᙬᙚ(bool isLoading)
    {
        GoButton.Text = isLoading ? UiText.StopButtonText : UiText.ᣈᙉ;
        GoButton.Image = isLoading ? Resources.nav_plain_red : Resources.nav_plain_green;
    }

    /// <summary>Back button.</summary>
    private void ᙰᙚ(object sender, EventArgs e)
    {
        WebBrowserExtensions.Back(Browser);
    }

    /// <summary>Forward button.</summary>
    private void ᙱᙚ(object sender, EventArgs e)
    {
        WebBrowserExtensions.Forward(Browser);
    }

    /// <summary>Go button: stops a page that is loading, else loads the address box.</summary>
    private void ᙟᙚ(object sender, EventArgs e)
    {
        if (GoButton.Text == UiText.StopButtonText)
        {
            WebBrowserExtensions.Stop(Browser);
            GoButton.Image = Resources.nav_plain_green;
            return;
        }
        LoadUrl(AddressBox.Text);
    }

    /// <summary>
    /// Loads url as a new profile page: it becomes CurrentProfile, and the flags and summary
    /// fields left by the page before are cleared, so that the payloads of this page are handled
    /// and reported once.
    /// </summary>
    public void LoadUrl(string url)
    {
        CurrentProfile = url;
        SendProfileToClient = false;
        IsPartial = false;
        IsFromCapture = false;
        ClearParsedFields();
        Browser.Load(url);
    }

    /// <summary>
    /// Loads url like LoadUrl and waits, pumping messages, until the page is ready or about 15
    /// seconds have passed.
    /// </summary>
    public void LoadUrlAndWait(string url)
    {
        LoadUrl(url);
        WaitForDocumentReady();
    }

    /// <summary>
    /// Keeps the proxy the host chose: the server and whether proxies are on for RefreshProxy, and
    /// the user name and password that GetAuthCredentials hands to a proxy challenge.
    /// </summary>
    public void PrepareProxy(string server, string user, string password, bool enabled)
    {
        ProxyServer = server;
        ProxyUser = user;
        ProxyPassword = password;
        UseProxy = enabled;
    }

    /// <summary>
    /// Sets the proxy preference of the panel's browser the way the host sets its own: the kept
    /// server when proxies are on, else the system setting.
    /// </summary>
    public void RefreshProxy()
    {
        Cef.UIThreadTaskFactory.StartNew(delegate
        {
            IRequestContext requestContext = ChromiumBrowser.GetBrowser().GetHost().RequestContext;
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            string text;
            if (UseProxy && ProxyServer != "")
            {
                dictionary[UiText.ProxyModeKey] = UiText.FixedServersMode;
                dictionary[UiText.ProxyServerKey] = ProxyServer;
                requestContext.SetPreference(UiText.ProxyPreferenceName, dictionary, out text);
            }
            else
            {
                dictionary[UiText.SystemProxyModeKey] = UiText.SystemProxyMode;
                dictionary[UiText.SystemProxyServerKey] = ":";
                requestContext.SetPreference(UiText.SystemProxyPreferenceName, dictionary, out text);
            }
        });
    }

    /// <summary>
    /// The scroll pass of WaitForPageLoad runs only with a positive scroll step, since
    /// ScrollThroughPage never reaches its limit otherwise.
    /// </summary>
    private bool HasScrollStep()
    {
        return ScrollStep > 0;
    }

    /// <summary>
    /// Runs script in the main frame and returns its result as text, or "" when it fails or does
    /// not answer in time.
    /// </summary>
    private string EvaluateText(string script)
    {
        string result = "";
        bool completed = false;
        try
        {
            WebBrowserExtensions.EvaluateScriptAsync(Browser, script).ContinueWith(delegate (Task<JavascriptResponse> t)
            {
                try
                {
                    if (t.Result.Success && t.Result.Result != null)
                    {
                        result = t.Result.Result.ToString();
                    }
                }
                catch
                {
                }
                finally
                {
                    completed = true;
                }
            });
            WaitUntil(ref completed);
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// Mode 3 payloads: after delay seconds of pumped waiting, the payload goes through the same
    /// handling and report as a captured one.
    /// </summary>
    private void SubmitJsonPayload(string payload, bool isRetry, int delay)
    {
        for (int i = 0; i < delay * 10; i++)
        {
            Thread.Sleep(100);
            Application.DoEvents();
        }
        HandleCapturedPayload(payload);
    }

    /// <summary>
    /// The date of the report when the payload gave none: today, in the form FormatUnixDate
    /// writes. The folder and extension the caller names are not part of that text.
    /// </summary>
    private string FormatTodayDate(string folder, string extension)
    {
        DateTime today = DateTime.Today;
        return monthNames[today.Month - 1] + " " + today.Day.ToString() + " " + today.Year.ToString();
    }

    /// <summary>
    /// Adds an entry under key to Entries, once.
    /// </summary>
    private void AddEntry(string key)
    {
        Entries.TryAdd(key, new Entry());
    }

    /// <summary>
    /// Adds a group under key to Groups, once.
    /// </summary>
    private void AddGroup(string key)
    {
        Groups.TryAdd(key, new DetailEntry());
    }

    /// <summary>
    /// Fills CategoryName with the entries' headlines and companies and ParsedFieldTwo with their
    /// locations, ranked entries first and the newest first within a rank.
    /// </summary>
    private void BuildSubGroupSummary()
    {
        try
        {
            string category = "";
            string locations = "";
            foreach (KeyValuePair<string, Entry> pair in Entries.OrderBy(DelegateCache.Instance.GetRank).ThenByDescending(DelegateCache.Instance.GetSortKey))
            {
                string line = (pair.Value.Headline + " " + pair.Value.Company).Trim();
                if (line != "")
                {
                    category = DelegateCache.Instance.JoinTrimmed(category, line);
                }
                if (pair.Value.Location != "")
                {
                    locations = DelegateCache.Instance.JoinTrimmed(locations, pair.Value.Location);
                }
            }
            CategoryName = category;
            ParsedFieldTwo = locations;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Fills NoteSummary with the entries' summaries and durations in the same order as
    /// BuildSubGroupSummary, and ParsedFieldThree with the names and titles of the groups.
    /// </summary>
    private void BuildNoteSummary()
    {
        try
        {
            string notes = "";
            foreach (KeyValuePair<string, Entry> pair in Entries.OrderBy(DelegateCache.Instance.GetRankAlt).ThenByDescending(DelegateCache.Instance.GetSortKeyAlt))
            {
                string line = (pair.Value.Summary + " " + pair.Value.Duration).Trim();
                if (line != "")
                {
                    notes = DelegateCache.Instance.JoinTrimmed(notes, line);
                }
            }
            string groups = "";
            foreach (KeyValuePair<string, DetailEntry> pair in Groups)
            {
                string line = (pair.Value.FullName + " " + pair.Value.JobTitle).Trim();
                if (line != "")
                {
                    groups = DelegateCache.Instance.JoinTrimmed(groups, line);
                }
            }
            NoteSummary = notes;
            ParsedFieldThree = groups;
        }
        catch
        {
        }
    }

    /// <summary>
    /// Sends the profile to the host as one row: the record kind, then the columns in the order
    /// of the host's grid, joined by the field separator. Column 64 identifies the profile (its
    /// path, else its canonical address, else the address loaded) and column 65 is the address
    /// loaded. The row goes through the host's message loop: taking it lets the host's run load
    /// the next page, which must come after the caller has shown the sent page and set
    /// SendProfileToClient.
    /// </summary>
    private void SendProfileReport()
    {
        string profileId = linkOne != "" ? linkOne : (CanonicalUrl != "" ? CanonicalUrl : CurrentProfile);
        string[] values = new string[]
        {
            UiText.ceu,
            CanonicalUrl, Slot1Industry, Aliases, Keywords, CleanedCode, Column1Title, Column1Company, Slot3Headline, Slot2Location,
            Genre, Edition, Slot3Duration, Categories2, AccountNumber, AuthorEmail, OriginUrl, Column3Title, ProfileLink, CategoryName,
            Categories, Slot1Dates, Slot1Duration, DateText, "", ProfileKind, Slot2Industry, Slot2Summary, Slot2Headline, Slot1Summary,
            Column1Subtitle, Slot3Company, Slot1Location, Slot2Dates, Column2Title, Column3Subtitle, Column2Subtitle, Slot3Dates, CompanyName, Column1Label,
            Column2Label, Column3Label, Column1Note, Column2Note, Column3Note, Slot3Industry, Authors, Slot3Location, Column2Company, Column1Duration,
            Column2Duration, Column3Duration, Slot2Duration, Column3Company, Column1Location, Column2Location, Column3Location, ParsedFieldTwo, NoteSummary, ParsedFieldThree,
            AuthorText, Slot3Summary, ReportDate, Slot1Headline, profileId, CurrentProfile, FooterText, FooterText2, ParsedFieldSix, ExportFormat
        };
        Host.BeginInvoke(new Action<string>(Host.HandleMessage), string.Join(UiText.FieldSeparator, values.Select(v => v ?? "")));
    }
}
