/*
 * Drives the search workflow of the main form, from validating the page range and license state
 * through starting background threads and handing off to a crawl, scrape or direct URL run. Both
 * setup methods reset shared state (visited URL filters, collected profiles, extracted column
 * indexes, timer flag) in the same order before any browser work begins. A worker thread ticks a
 * stopwatch into the subtitle label until the shared running flag is cleared under refreshLock.
 * Parsed JSON is walked recursively and each scalar is routed by key into filter, proxy and path
 * fields. Each scraped record arrives as a string array that becomes one grid row, may queue
 * follow-up search queries, and can end the trial once the grid passes 100 rows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using JsonTool;
using CefSharp;

public partial class MainForm : System.Windows.Forms.Form
{
    #region "    event sub"  // "Events of Form"

    /// <summary>
    /// Event handler that prepares and starts a page-range search. It validates the start and end
    /// numbers, checks connectivity and the license, resolves which grid columns feed follow-up
    /// queries, then starts the stopwatch thread and hands off to StartScraping or StartCrawl by
    /// mode. Every early return leaves the controls enabled, because SetControlsEnabled(false) runs
    /// only after all checks pass. Non-numeric box text makes Convert.ToInt32 throw, which the
    /// catch reports through ShowError.
    /// </summary>
    void StartSearchSetup(object sender, EventArgs e)
    {

        try
        {
            ClearSearchQueue();
            ScheduleNextRefresh();

            if (filterEntries != null && filterEntries.Any())
                filterEntries.Clear();

            if (Settings.FilterText != null)
            {
                // The filter text is lowercased and rewritten by the regex, then split on carriage
                // returns; blank and whitespace-only entries are dropped. For example, "A\r\r b
                // \r" gives ["a", "b"] when the replacement leaves them unchanged.
                List<string> listCompanyurlIdSplit = Regex.Replace(Settings.FilterText.ToLower(), UiStrings.FilterPattern, UiStrings.FilterReplacement)
                    .Split('\r')
                    .Select(r => r.Trim())
                    .Where(r => !string.IsNullOrEmpty(r))
                    .ToList();

                // A filter that yields no entries stores null rather than an empty list, so later
                // code must null-check filterEntries.
                filterEntries = listCompanyurlIdSplit.Any() ? listCompanyurlIdSplit : null;
            }

            statusLabel.Text = UiStrings.ObtainingToken;

            limitWarningShown = false;

            SavePageRange();

            if (StartPageBox.Text == "")
            {

                MessageBox.Show(this.Parent, UiStrings.StartNumberRequired, UiStrings.StartNumberTitle);

                StartPageBox.Focus();

                return;

            }


            if (EndPageBox.Text == "")
            {

                MessageBox.Show(this.Parent, UiStrings.EndNumberRequired, UiStrings.EndNumberTitle);

                EndPageBox.Focus();

                return;

            }

            // A start number above the end number is rejected, so a range such as 5 to 3 never
            // reaches the crawl. Equal values, such as 3 to 3, are allowed.
            if (Convert.ToInt32(StartPageBox.Text) > Convert.ToInt32(EndPageBox.Text))
            {

                MessageBox.Show(this.Parent, UiStrings.StartAfterEndMessage, UiStrings.StartAfterEndTitle);

                StartPageBox.Focus();

                return;

            }


            startPageNumber = Convert.ToInt32(StartPageBox.Text);

            endPageNumber = Convert.ToInt32(EndPageBox.Text);

            // maxPageCount starts equal to the requested end number.
            maxPageCount = endPageNumber;

            collectedProfiles.Clear();

            // PageTimeoutSeconds is in seconds; for example, 30 gives a 30000 ms page timeout.
            pageTimeoutMs = PageTimeoutSeconds * 1000;


            if (SystemHelper.IsInternetAvailable() == 0)
            {

                progressLabel.Text = UiStrings.NoInternetStatus;

                return;

            }

            progressLabel.Text = UiStrings.SearchingStatus;

            isShuttingDown = true;

            // Outside directMode, a positive result from SUT_IsSignDefaultTime(0) blocks the run.
            // The user sees the last server reply if there is one, otherwise the default
            // activation notice.
            if (!directMode && SUT_IsSignDefaultTime(0))
            {

                if (lastReplyLine != "")
                {
                    MessageBox.Show(
                        this.Parent,
                        lastReplyLine,
                        UiStrings.ActivationMessageTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);

                }
                else
                {
                    MessageBox.Show(
                        this.Parent,
                        UiStrings.DefaultTimeLicense + Environment.NewLine + Environment.NewLine + UiStrings.ContactForActivation,
                        UiStrings.ActivationRequiredTitle,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                return;
            }

            // The trial flag is armed at each start so WriteLinkedInMobile can apply the row limit
            // once per run. isHeadless is cleared so rows are accepted again.
            isTrialVersion = true;

            isHeadless = false;

            if (SystemHelper.IsInternetAvailable() == 0)
            {
                MessageBox.Show(
                    UiStrings.NoInternetMessage,
                    UiStrings.NoInternetTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return;
            }


            queryColumns.Clear();

            // Records the index of every column, except the last, whose header text appears in
            // QueryColumnNames. Later, WriteLinkedInMobile builds search queries only from these columns.
            for (int i = 0; i < resultsGrid.Columns.Count - 1; i++)
            {
                if (QueryColumnNames.Contains(resultsGrid.Columns[i].HeaderText))
                {
                    queryColumns.Add(i);
                }
            }

            if (browser == null)
            {
                return;
            }

            if (!IsBrowserReady())
            {
                return;
            }

            StopRequested(true, false);

            isWebViewReady = false;

            // When browser login is configured and not set to the no-login value, answering Yes in
            // the confirmation dialog cancels the start.
            if (HasConfigValue(UiStrings.BrowserLoginKey))
            {
                if (GetConfigValue(UiStrings.BrowserLoginKeyRead) != UiStrings.NotUseLogin)
                {
                    ConfirmDialog login = new ConfirmDialog();
                    if (login.ShowDialog() == DialogResult.Yes)
                    {
                        return;
                    }
                }
            }

            if (HasConfigValue(UiStrings.PipeNameKey))
            {
                pipeName = GetConfigValue(UiStrings.PipeNameKeyRead);
            }

            // pageType must be set before the crawl starts, because the frame and document
            // completion handlers branch on it.
            StartResultsFile();
            pageType = UiStrings.SearchPageType;

            isTimerRunning = true;

            // The timer flag is set before the thread starts so the first IsStopwatchRunning
            // check in BeginStopwatch sees true.
            workerThread = new Thread(BeginStopwatch);
            workerThread.Start();


            SetControlsEnabled(false);
            // Headless runs reset the row marker, filters, error and retry collections, and the
            // progress labels. They also start RunHeadlessMonitor on its own thread. Otherwise
            // only the elapsed label is shown.
            if (UseHeadless)
            {
                MonitorFinished(true, false);

                LastRowIndex = -1;

                LoadFilters();

                errorMessages.Clear();

                retryCodes.Clear();

                elapsedLabel.Text = UiStrings.ElapsedInit;

                remainingLabel.Text = UiStrings.RemainingInit;

                speedLabel.Text = UiStrings.SpeedInit;

                monitorThread = new Thread(RunHeadlessMonitor);

                monitorThread.Start();
            }
            else
            {
                elapsedLabel.Text = UiStrings.ElapsedIdle;

                remainingLabel.Text = "";

                speedLabel.Text = "";
            }

            UpdateModeSelection();

            // Mode index 1 scrapes. Any other selection, including no selection (-1), crawls.
            if (modeComboBox.SelectedIndex == 1)
            {
                StartScraping();
            }
            else
            {
                StartCrawl();
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }

    }

    /// <summary>
    /// Performs the same setup as StartSearchSetup in the same order, using the direct-mode string
    /// set. It ends by passing the caller's URL list to DirectURLListProcessing instead of choosing
    /// a crawl mode. Because the sequence is duplicated, a change to one setup method usually has
    /// to be made in both.
    /// </summary>
    private void StartDirectURLSearchSetup(List<string> list)
    {

        try
        {
            ClearSearchQueue();
            ScheduleNextRefresh();

            if (filterEntries != null && filterEntries.Any())
                filterEntries.Clear();

            if (Settings.FilterText != null)
            {
                List<string> listCompanyurlIdSplit = Regex.Replace(Settings.FilterText.ToLower(), UiStrings.FilterPatternDirect, UiStrings.FilterReplacementDirect)
                    .Split('\r')
                    .Select(r => r.Trim())
                    .Where(r => !string.IsNullOrEmpty(r))
                    .ToList();

                filterEntries = listCompanyurlIdSplit.Any() ? listCompanyurlIdSplit : null;
            }

            statusLabel.Text = UiStrings.ObtainingTokenDirect;

            limitWarningShown = false;

            SavePageRange();

            if (StartPageBox.Text == "")
            {

                MessageBox.Show(this.Parent, UiStrings.StartNumberRequiredDirect, UiStrings.StartNumberTitleDirect);

                StartPageBox.Focus();

                return;

            }


            if (EndPageBox.Text == "")
            {

                MessageBox.Show(this.Parent, UiStrings.EndNumberRequiredDirect, UiStrings.EndNumberTitleDirect);

                EndPageBox.Focus();

                return;

            }

            if (Convert.ToInt32(StartPageBox.Text) > Convert.ToInt32(EndPageBox.Text))
            {

                MessageBox.Show(this.Parent, UiStrings.StartAfterEndMessageDirect, UiStrings.StartAfterEndTitleDirect);

                StartPageBox.Focus();

                return;

            }


            startPageNumber = Convert.ToInt32(StartPageBox.Text);

            endPageNumber = Convert.ToInt32(EndPageBox.Text);

            maxPageCount = endPageNumber;

            collectedProfiles.Clear();

            pageTimeoutMs = PageTimeoutSeconds * 1000;


            if (SystemHelper.IsInternetAvailable() == 0)
            {

                progressLabel.Text = UiStrings.NoInternetStatusDirect;

                return;

            }

            progressLabel.Text = UiStrings.SearchingStatusDirect;

            isShuttingDown = true;

            // As in the page-range path, a default-time license blocks the run unless directMode
            // is set.
            if (!directMode && SUT_IsSignDefaultTime(0))
            {

                if (lastReplyLine != "")
                {
                    MessageBox.Show(
this.Parent,
lastReplyLine,
UiStrings.ActivationMessageTitleDirect,
MessageBoxButtons.OK,
MessageBoxIcon.Warning);

                }
                else
                {
                    MessageBox.Show(
                        this.Parent,
                        UiStrings.DefaultTimeLicenseDirect + Environment.NewLine + Environment.NewLine + UiStrings.ContactForActivationDirect,
                        UiStrings.ActivationRequiredTitleDirect,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
                return;
            }

            isTrialVersion = true;

            isHeadless = false;

            if (SystemHelper.IsInternetAvailable() == 0)
            {
                MessageBox.Show(
                    UiStrings.NoInternetMessageDirect,
                    UiStrings.NoInternetTitleDirect,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                return;
            }


            queryColumns.Clear();

            // The same column-to-query mapping as the page-range path, so direct runs also queue
            // follow-up queries in headless mode.
            for (int i = 0; i < resultsGrid.Columns.Count - 1; i++)
            {
                if (QueryColumnNames.Contains(resultsGrid.Columns[i].HeaderText))
                {
                    queryColumns.Add(i);
                }
            }

            if (browser == null)
            {
                return;
            }

            if (!IsBrowserReady())
            {
                return;
            }

            StopRequested(true, false);

            isWebViewReady = false;

            if (HasConfigValue(UiStrings.BrowserLoginKeyDirect))
            {
                if (GetConfigValue(UiStrings.BrowserLoginKeyReadDirect) != UiStrings.NotUseLoginDirect)
                {
                    ConfirmDialog login = new ConfirmDialog();
                    if (login.ShowDialog() == DialogResult.Yes)
                    {
                        return;
                    }
                }
            }

            if (HasConfigValue(UiStrings.PipeNameKeyDirect))
            {
                pipeName = GetConfigValue(UiStrings.PipeNameKeyReadDirect);
            }

            StartResultsFile();
            pageType = UiStrings.SearchPageTypeDirect;

            isTimerRunning = true;

            workerThread = new Thread(BeginStopwatch);
            workerThread.Start();

            SetControlsEnabled(false);

            if (UseHeadless)
            {
                MonitorFinished(true, false);

                LastRowIndex = -1;

                LoadFilters();

                errorMessages.Clear();
                retryCodes.Clear();

                elapsedLabel.Text = UiStrings.ElapsedInitDirect;
                remainingLabel.Text = UiStrings.RemainingInitDirect;
                speedLabel.Text = UiStrings.SpeedInitDirect;

                monitorThread = new Thread(RunHeadlessMonitor);
                monitorThread.Start();
            }
            else
            {
                elapsedLabel.Text = UiStrings.ElapsedIdleDirect;
                remainingLabel.Text = "";
                speedLabel.Text = "";
            }

            // Runs after the stopwatch thread has started, so elapsed time covers the whole list.
            DirectURLListProcessing(list);
        }
        catch (Exception ex)
        {
            LogError(ex);
        }

    }

    /// <summary>
    /// Reads the shared running flag under refreshLock and, when stop is true, clears it first.
    /// Calling it with true is how a run ends the stopwatch loop. Once the flag is false it stays
    /// false until a setup method sets it again.
    /// </summary>
    bool IsStopwatchRunning(bool stop = false)
    {
        lock (refreshLock)
        {
            if (stop)
            {

                isTimerRunning = false;

            }
            return isTimerRunning;
        }
    }

    /// <summary>
    /// Runs on workerThread. It creates a fresh Stopwatch per run and refreshes the elapsed label
    /// about once a second until the running flag is cleared. The stop can take up to one sleep
    /// interval to be noticed.
    /// </summary>
    void BeginStopwatch()
    {
        elapsedTimer = new Stopwatch();
        elapsedTimer.Start(); // Measure the elapsed time taken to execute the method.

        while (IsStopwatchRunning())
        {
            ShowElapsedTime();
            Thread.Sleep(1000);
        };
        elapsedTimer.Stop();
    }

    /// <summary>
    /// Formats the elapsed hours, minutes and seconds and marshals the text onto the UI thread
    /// through an ElapsedState holder. It re-checks the flag so no update is posted after a stop.
    /// </summary>
    private void ShowElapsedTime()
    {
        ElapsedState b = new ElapsedState();

        b.Owner = this;

        if (!IsStopwatchRunning())
        {
            return;
        }

        TimeSpan ts = elapsedTimer.Elapsed;

        // Format and display the TimeSpan value.
        b.Text = string.Format(UiStrings.ElapsedFormat, ts.Hours, ts.Minutes, ts.Seconds);

        // The label is updated only when an invoke is required. That is the case on workerThread,
        // so a call from the UI thread would not change the label.
        if (subtitleLabel.InvokeRequired)
        {
            this.subtitleLabel.Invoke(new MethodInvoker(b.ApplyText));
        }
    }

    void GetTicker(object o, WebBrowserDocumentCompletedEventArgs e)
    {
    }

    /// <summary>
    /// Forwards to SystemHelper.ReadConfig with the same arguments; def is the fallback value and
    /// len the buffer length passed through.
    /// </summary>
    public string ReadConfig(String app, string name, string def, int len, string p)
    {
        return SystemHelper.ReadConfig(app, name, def, len, p);
    }

    /// <summary>
    /// Forwards to SystemHelper.WriteConfig, writing one key value into the named section of the
    /// given file.
    /// </summary>
    public void WriteConfig(string lpApplicationName, string lpKeyName, string lpKeyVal, string lpFileName)
    {
        SystemHelper.WriteConfig(lpApplicationName, lpKeyName, lpKeyVal, lpFileName);
    }

    /// <summary>
    /// Unsubscribes itself first, so it handles only the first frame load after each subscription.
    /// The caller must re-attach it before the next navigation that needs it.
    /// </summary>
    void FrameLoadEnded(object sender, FrameLoadEndEventArgs e)
    {
        try
        {
            browser.FrameLoadEnd -= FrameLoadEnded;

            if (!IsBrowserReady())
            {
                return;
            }

            // A token page needs no further handling beyond clearing pageType.
            if (pageType == UiStrings.TokenPageType)
            {
                pageType = "";
            }
            else if (pageType == UiStrings.LoginPageType)
            {
                // On the login page, the saved email input is cleared when that key is set.
                // Credentials are read only when their keys are present, otherwise they default to
                // empty.
                if (HasConfigValue(UiStrings.SavedEmailKey))
                {
                    ClearSensitiveInput(UiStrings.SavedEmailClearKey);
                }

                string strEmail = HasConfigValue(UiStrings.EmailKey) ? GetConfigValue(UiStrings.EmailKeyRead) : "";

                string strPassword = HasConfigValue(UiStrings.PasswordKey) ? GetConfigValue(UiStrings.PasswordKeyRead) : "";

                // With neither an email nor a password configured, the credential boxes become
                // read-only and search is disabled, while the start, reset, clear and mode
                // controls stay usable.
                if (strEmail == "" && strPassword == "")
                {
                    isShuttingDown = true;
                    UserNameBox.ReadOnly = true;
                    PasswordBox.ReadOnly = true;
                    searchButton.Enabled = false;
                    clearButton.Enabled = true;
                    modeComboBox.Enabled = true;
                    resetButton.Enabled = true;
                    startButton.Enabled = true;
                    startToolButton.Enabled = true;
                }

                // All controls in the second split panel are re-enabled regardless of the
                // credential state.
                foreach (Control control in mainSplit.Panel2.Controls)
                {
                    control.Enabled = true;
                }

                pageType = "";
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// Stores one parsed key/value pair into the matching field; keys that match no branch are
    /// ignored. Cookie paths and sizes accumulate across calls, joined by a separator or a space,
    /// while every other key keeps only its latest value. Example: three size values "a", "b", "c"
    /// give "a b c".
    /// </summary>
    void ReadToken(string cmd, string urlstr, bool inArray = false)
    {
        try
        {
            // Accumulated fields are never reset here, so callers must clear cookiePath and
            // sizeFilter before a new parse, or values from an earlier parse remain.
            if (cmd == UiStrings.TokenCookiePath)
            {
                if (cookiePath == "")
                {
                    cookiePath = urlstr;
                }
                else
                {
                    cookiePath = cookiePath + UiStrings.CookiePathSeparator + urlstr;
                }
            }
            else if (cmd == UiStrings.TokenSize)
            {
                if (sizeFilter == "")
                {
                    sizeFilter = urlstr;
                }
                else
                {
                    sizeFilter = sizeFilter + " " + urlstr;
                }
            }
            else if (cmd == UiStrings.TokenLocation)
            {
                // Location values are stored with every quote mark removed.
                locationFilter = urlstr.Replace(UiStrings.QuoteMark, "");
            }
            else if (cmd == UiStrings.TokenProxyHost)
            {
                proxyHost = urlstr;
            }
            else if (cmd == UiStrings.TokenJobTitle)
            {
                jobTitleFilter = urlstr;
            }
            else if (cmd == UiStrings.TokenWebsite)
            {
                websiteFilter = urlstr;
            }
            else if (cmd == UiStrings.TokenEmail)
            {
                emailFilter = urlstr;
            }
            else if (cmd == UiStrings.TokenProfile)
            {
                profileFilter = urlstr;
            }
            else if (cmd == UiStrings.TokenProxyAddress)
            {
                proxyAddress = urlstr;
            }
            else if (cmd == UiStrings.TokenProxyUser)
            {
                proxyUser = urlstr;
            }
            else if (cmd == UiStrings.TokenPhone)
            {
                phoneFilter = urlstr;
            }
            else if (cmd == UiStrings.TokenExportPath)
            {
                exportPath = urlstr;
            }
            else if (cmd == UiStrings.TokenSortField)
            {
                sortField = urlstr;
            }
            else if (cmd == UiStrings.TokenIndustry)
            {
                industryFilter = urlstr;
            }
            else if (cmd == UiStrings.TokenCompanyName)
            {
                companyNameFilter = urlstr;
            }
            else if (cmd == UiStrings.TokenLogPath)
            {
                logPath = urlstr;
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// Walks a JSON array element by element. Nested arrays recurse with the element index as their
    /// key, and objects go to JSON_Object_Read, also keyed by index. Strings, numbers and booleans
    /// are stored under the array's own key, so an array of sizes appends each entry to sizeFilter
    /// in order. Null and unknown kinds are skipped.
    /// </summary>
    void ReadToken(JsonTool.JsonArray jsonarray, string cmd, bool chmArray = false)
    {
        try
        {
            int n = jsonarray.Count;

            for (int i = 0; i < n; i++)
            {
                object jsonobj = jsonarray[i];
                switch (JsonHelper.GetValueKind(jsonobj))
                {
                    case EnumJsonValueKind.Array:
                        {
                            ReadToken(jsonobj as JsonArray, i.ToString(), chmArray);
                            break;
                        }
                    case EnumJsonValueKind.Object:
                        {
                            JSON_Object_Read(jsonobj as JsonObject, i.ToString());
                            break;
                        }
                    case EnumJsonValueKind.String:
                        {
                            ReadToken(cmd, jsonobj.ToString(), chmArray);
                            break;
                        }
                    case EnumJsonValueKind.Number:
                        {
                            ReadToken(cmd, jsonobj.ToString(), false);
                            break;
                        }
                    case EnumJsonValueKind.Boolean:
                        {
                            ReadToken(cmd, jsonobj.ToString(), false);

                            break;
                        }
                    case EnumJsonValueKind.Null:
                        {
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// Walks the members of a JSON object, passing each scalar member, booleans included, to the
    /// string overload under the member's name. Nested objects and arrays recurse with that name as
    /// their key.
    /// </summary>
    void ReadToken(JsonObject urlobj, string key)
    {
        try
        {
            foreach (JsonObjectMember jsonobj in urlobj)
            {
                switch (jsonobj.ValueKind)
                {
                    case EnumJsonValueKind.Object:
                        {
                            ReadToken(jsonobj.Value as JsonObject, jsonobj.Name);
                            break;
                        }
                    case EnumJsonValueKind.Array:
                        {
                            ReadToken(jsonobj.Value as JsonArray, jsonobj.Name, true);
                            break;
                        }
                    case EnumJsonValueKind.String:
                        {
                            ReadToken(jsonobj.Name, jsonobj.Value.ToString());
                            break;
                        }
                    case EnumJsonValueKind.Number:
                        {
                            ReadToken(jsonobj.Name, jsonobj.Value.ToString());
                            break;
                        }
                    case EnumJsonValueKind.Boolean:
                        {
                            ReadToken(jsonobj.Name, jsonobj.Value.ToString());
                            break;
                        }
                    case EnumJsonValueKind.Null:
                        {
                            break;
                        }
                }
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// Same walk as the JsonObject overload of ReadToken, except that boolean members are skipped
    /// and arrays are read without the array flag. It is the entry used for objects found inside
    /// arrays.
    /// </summary>
    private void JSON_Object_Read(JsonTool.JsonObject urlobj, string key)
    {
        try
        {
            foreach (JsonObjectMember jsonobj in urlobj)
            {
                switch (jsonobj.ValueKind)
                {
                    case EnumJsonValueKind.Object:
                        {
                            ReadToken(jsonobj.Value as JsonObject, jsonobj.Name);
                            break;
                        }
                    case EnumJsonValueKind.Array:
                        {
                            ReadToken(jsonobj.Value as JsonArray, jsonobj.Name);
                            break;
                        }
                    case EnumJsonValueKind.String:
                        {
                            ReadToken(jsonobj.Name, jsonobj.Value.ToString());
                            break;
                        }
                    case EnumJsonValueKind.Number:
                        {
                            ReadToken(jsonobj.Name, jsonobj.Value.ToString());
                            break;
                        }
                    case EnumJsonValueKind.Boolean:
                        {
                            break;
                        }
                    case EnumJsonValueKind.Null:
                        {
                            break;
                        }
                }
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// Accepts only absolute URIs. A bare host such as "example.com" with no scheme fails
    /// Uri.TryCreate with UriKind.Absolute and returns false.
    /// </summary>
    private bool CheckURLValid(string source)
    {
        try
        {
            Uri uriResult;
            return Uri.TryCreate(source, UriKind.Absolute, out uriResult) && uriResult != null;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Turns one scraped record into a grid row. The array must hold at least 22 entries, because
    /// indexes up to 21 are read. Entries 1 to 18 fill columns 0 to 17. Columns 18 to 21 are filled
    /// afterwards from the lookup, pipeName and entries 20 and 21. After adding the row it may
    /// trigger an export, queue follow-up search queries, and end the trial once the grid passes
    /// 100 rows.
    /// </summary>
    void WriteLinkedInMobile(string[] strs)
    {
        try
        {
            // A default-time license or an ended trial (isHeadless) discards the record and only
            // re-checks the page state.
            if (!directMode && SUT_IsSignDefaultTime(0))
            {
                StopRequested(true, false);

                return;
            }

            if (isHeadless)
            {
                StopRequested(true, false);

                return;
            }

            currentAttempt = 1;

            // A row is added only when entry 2 is non-empty and SeenUrls.TryAdd accepts entry 21.
            // Entry 20 is then registered too, so records repeating either key can be filtered out
            // later.
            if (strs[2] != "" && SeenUrls.TryAdd(strs[21], null))
            {
                RowAdder rowAdder = new RowAdder();
                SeenUrls.TryAdd(strs[20], null);

                rowAdder.Rows = resultsGrid.Rows;


                rowAdder.RowValues = new Object[]
                {
                    strs[1],
                    strs[2],
                    strs[3],
                    strs[4],
                    strs[5],
                    strs[6],
                    strs[7],
                    strs[8],
                    strs[9],
                    strs[10],
                    strs[11],
                    strs[12],
                    strs[13],
                    strs[14],
                    strs[15],
                    strs[16],
                    strs[17],
                    strs[18],
                    null,
                    null,
                    null,
                    null
                };

                // If the lookup throws, for example because the key is missing from settingsMap,
                // column 18 falls back to the raw entry 19.
                try
                {
                    if (strs[19] != "" && strs[19].Length == 2)
                        rowAdder.RowValues[18] = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(
                                            settingsMap[strs[19].ToUpper()].ToLower());
                    else
                        rowAdder.RowValues[18] = strs[19];
                }
                catch (Exception)
                {
                    rowAdder.RowValues[18] = strs[19];
                }

                rowAdder.RowValues[19] = pipeName == null ? "" : pipeName.Trim();

                rowAdder.RowValues[20] = strs[20];

                rowAdder.RowValues[21] = strs[21];

                // Rows are added through Invoke because records can arrive off the UI thread.
                resultsGrid.Invoke(new MethodInvoker(rowAdder.AddRow));

                currentAttempt = 1;


                footerLabel.Invoke(new MethodInvoker(() =>
                {
                    // The footer shows RowCount minus one as the record total.
                    footerLabel.Text = UiStrings.TotalRecordCount + (resultsGrid.RowCount - 1);
                }));

                // Unless both headless and secondary-account modes are on, reaching ExportStartRow
                // + RowsPerExport rows appends the new rows. For example, 50 + 10 triggers at 60 rows.
                if (!UseHeadless || !UseSecondaryAccount)
                {
                    if (resultsGrid.RowCount >= ExportStartRow + RowsPerExport)
                    {
                        AppendNewRows();
                    }
                }


                // Only extracted columns whose cell is filled contribute. Column 7 is split on
                // spaces, and each absolute URL becomes its own website query. The other columns
                // are joined with spaces into one query, for example "Acme" and "Berlin" give
                // "Acme Berlin" plus the optional suffix.
                if (UseHeadless && queryColumns.Count > 0)
                {
                    string query = "";

                    foreach (int index in queryColumns.Where(rowAdder.IsCellFilled))
                    {
                        if (index == 7)
                        {
                            foreach (string str in rowAdder.RowValues[index].ToString().Trim().Split(' '))
                            {
                                if (CheckURLValid(str))
                                {
                                    string websiteQuery = UiStrings.WebsiteQueryPrefix + str.Replace(UiStrings.UrlStripFirst, "").Replace(UiStrings.UrlStripSecond, "");

                                    if (Settings.SearchSuffix != "")
                                    {
                                        websiteQuery = websiteQuery + " " + Settings.SearchSuffix;
                                    }

                                    // Count - 2 is passed as the row index for the query.
                                    AddSearchQuery(websiteQuery, rowAdder.Rows.Count - 2);
                                }
                            }
                        }
                        else if (query == "")
                        {
                            query = rowAdder.RowValues[index].ToString();
                        }
                        else
                        {
                            query = query + " " + rowAdder.RowValues[index];
                        }
                    }

                    if (query.Trim() != "")
                    {
                        if (Settings.SearchSuffix != "")
                        {
                            query = query + " " + Settings.SearchSuffix;
                        }

                        AddSearchQuery(query, rowAdder.Rows.Count - 2);
                    }
                }
            }

            pageType = "";

            // The trial limit is skipped when RunCounter equals StopCounter, and also while the
            // grid has 100 rows or fewer.
            if (RunCounter == StopCounter)
            {
                return;
            }

            if (resultsGrid.RowCount <= 100)
            {
                return;
            }


            // logLock makes the limit check and the flag flip atomic, and clearing isTrialVersion
            // means only one record triggers it per run. Setting isHeadless makes later calls
            // return early at the isHeadless check.
            lock (logLock)
            {

                if (!isTrialVersion)
                {
                    return;
                }

                isHeadless = true;

                StopRequested(true, false);

                MonitorFinished(true, false);

                isTrialVersion = false;

                MessageBox.Show(userAgent);

                // The registration state is updated only when SystemHelper.Activate returns a
                // value equal to StopCounter.
                if (SystemHelper.Activate() != StopCounter)
                {
                    return;
                }

                UpdateRegistrationState(true, false, "");
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// Removes every match of the tag pattern, case-insensitively and with the dot matching
    /// newlines, so one match can span several lines.
    /// </summary>
    public string StripHTML(string HTML)
    {
        string pattern = UiStrings.StripHtmlPattern;


        return Regex.Replace(HTML, pattern, "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
    }

    /// <summary>
    /// Strips tags first, then replaces the newline pattern and the line-break token with single
    /// spaces.
    /// </summary>
    public string StripNewLine(string htmlString)
    {
        string pattern = UiStrings.NewLinePattern;

        return Regex.Replace(StripHTML(htmlString), pattern, " ").Replace(UiStrings.LineBreak, " ");
    }

    /// <summary>
    /// Parses the count that follows the marker in the lowercased response. It reads the digits
    /// from the start offset up to the first non-digit and returns -1 when the span is invalid.
    /// </summary>
    int get_client_count(string res)
    {
        try
        {
            // res 转变为 小写字母型
            string responseString = res.ToLower();

            // The start offset adds the alternate marker's length to the index of the primary
            // marker.
            int TotalCountFlagIndex = responseString.IndexOf(UiStrings.TotalCountMarker) + UiStrings.TotalCountMarkerAlt.Length;
            char[] charArray = responseString.ToCharArray();
            int n = responseString.Length;
            int i;
            // n stops at the first non-digit, or stays at the string length if digits run to the
            // end. For "1234," after the offset, n lands on the comma and "1234" is returned.
            for (i = TotalCountFlagIndex; i < responseString.Length; i++)
            {
                if (!Char.IsDigit(charArray[i]))
                {
                    n = i;
                    break;
                }
            }

            if (n < TotalCountFlagIndex)
            {
                return -1;
            }


            string cntstr = responseString.Substring(TotalCountFlagIndex, n - TotalCountFlagIndex);

            charArray = cntstr.ToCharArray();


            for (i = cntstr.Length - 1; i >= 0; i--)
            {
                if (!Char.IsDigit(charArray[i]))
                {
                    return -1;
                }
            }

            // An empty digit span throws FormatException and more digits than fit in an int throw
            // OverflowException. The catch reports either one and returns -1.
            return Convert.ToInt32(cntstr);
        }
        catch (System.Exception ex)
        {
            LogError(ex);
            return -1;
        }
    }

    /// <summary>
    /// One-shot document handler that unsubscribes itself and re-checks page state with the browser
    /// hidden. The browser is shown again after the try block, so it becomes visible even if the
    /// check throws.
    /// </summary>
    void LicenseCheck(object o, WebBrowserDocumentCompletedEventArgs e)
    {
        try
        {
            browser.Visible = false;

            WebBrowser awb = o as WebBrowser;
            if (awb != null)
                awb.DocumentCompleted -= LicenseCheck;

            StopRequested(false, false);
        }
        catch (System.Exception ex)
        {
            LogError(ex);
        }

        browser.Visible = true;
    }

    /// <summary>
    /// One-shot document handler that resumes crawling only when the page check returns false and
    /// the current page type is the new-form page.
    /// </summary>
    void GetNewFormCompleted(object o, WebBrowserDocumentCompletedEventArgs e)
    {
        try
        {
            WebBrowser awb = o as WebBrowser;
            if (awb != null)
                awb.DocumentCompleted -= GetNewFormCompleted;

            if (!StopRequested(false, false))
            {
                if (pageType == UiStrings.NewFormPageType)
                    StartCrawl();
            }
        }
        catch (System.Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// Converts the search record index to an int and returns -1 when it is missing or not numeric.
    /// </summary>
    int GetRowIndex()
    {
        int nRowIndex = -1;
        try
        {
            nRowIndex = Convert.ToInt32(GetSearchRecordIndex());
        }
        catch (System.Exception)
        {
            return -1;
        }
        return nRowIndex;
    }

    /// <summary>
    /// Same one-shot pattern as GetNewFormCompleted for the row-index page. It keeps the browser
    /// hidden during the check and shows it again even after an exception.
    /// </summary>
    void GetRowIndex(object o, WebBrowserDocumentCompletedEventArgs e)
    {
        try
        {
            browser.Visible = false;

            WebBrowser awb = o as WebBrowser;
            if (awb != null)
                awb.DocumentCompleted -= GetRowIndex;

            if (!StopRequested(false, false))
            {
                if (pageType == UiStrings.RowIndexPageType)
                    StartCrawl();
            }
        }
        catch (System.Exception ex)
        {
            LogError(ex);
        }
        browser.Visible = true;
    }

    #endregion

    #region "    sub"  // "Methods of Form"

    /// <summary>
    /// Sets stop state 2, then polls the page check up to 15 times at 100 ms, so it waits about 1.5
    /// seconds at most. Application.DoEvents keeps the UI responsive while it waits. Any exception
    /// is swallowed and treated as finished.
    /// </summary>
    void WaitForStop()
    {
        try
        {
            SetStopState(2);

            for (int i = 0; i < 15 && !StopRequested(false, false); i++)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
        }
        catch (Exception)
        {
        }
    }
    #endregion

}
