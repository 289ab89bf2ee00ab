/*
 * The main form's shared helpers that the other parts call: data-file paths, the error log, the
 * run's stop and finished flags, the status line, the browser-ready check and the page queries
 * (each runs one FrameExtensions call on the main frame and gives the empty or false answer when it
 * fails), the waits (each ends after WaitSeconds at the latest and pumps Application.DoEvents, so a
 * page that never answers cannot hang the window), the licence check, the settings lookups, the
 * start-up steps, the browser's loading state and the small holder classes whose methods are handed
 * to other threads as delegates.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using LinkedInCompanyExtractor.Properties;

public partial class MainForm : Form
{
    /// <summary>The folder, inside the user's application data folder, that holds every data file.</summary>
    private const string DataFolderName = "CrawlerData";

    private bool isMonitorFinished;
    private bool isBrowserLoading;
    private string searchRecordIndex = "";
    private readonly ConcurrentQueue<KeyValuePair<string, int>> searchQueries = new ConcurrentQueue<KeyValuePair<string, int>>();
    private readonly HashSet<string> reportedPages = new HashSet<string>();

    #region Files and log

    /// <summary>
    /// The full path of a data file (or, for "", of the data folder itself) in the folder
    /// DataFolderName of the common application data folder, where OpenOutputFolder looks; the
    /// folder is created when missing.
    /// </summary>
    private string DataFilePath(string fileName)
    {
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), DataFolderName);
        Directory.CreateDirectory(folder);
        return Path.Combine(folder, fileName);
    }

    /// <summary>
    /// Appends the exception, with the time and its stack trace, to the day's log file in the data
    /// folder's log folder (which DeleteOldFiles prunes). A failure to write is ignored.
    /// </summary>
    private void LogError(Exception ex)
    {
        try
        {
            string folder = DataFilePath(UiStrings.CleanupFolder2);
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd") + ".log"),
                "[" + DateTime.Now + "] " + ex.Message + Environment.NewLine + ex.StackTrace + Environment.NewLine);
        }
        catch (Exception)
        {
        }
    }

    #endregion

    #region Run state

    /// <summary>
    /// The run's stop flag. With set true the flag first takes value; the flag is returned either
    /// way. Loops read it with (false, false); a run clears it when it starts and sets it when it ends.
    /// </summary>
    private bool StopRequested(bool set = false, bool value = false)
    {
        lock (stateLock)
        {
            if (set)
            {
                isStopRequested = value;
            }
            return isStopRequested;
        }
    }

    /// <summary>
    /// The finished flag of the headless monitor thread (RunHeadlessMonitor), read and written the
    /// same way as StopRequested: a headless run clears it when it starts and waits for it at the end.
    /// </summary>
    private bool MonitorFinished(bool set, bool value)
    {
        lock (stateLock)
        {
            if (set)
            {
                isMonitorFinished = value;
            }
            return isMonitorFinished;
        }
    }

    /// <summary>State 2 asks the run to stop; any other state lets it go on.</summary>
    private void SetStopState(int state)
    {
        StopRequested(true, state == 2);
    }

    /// <summary>Shows text in the status line; safe from any thread.</summary>
    private void setStatusMessage(string text)
    {
        DateTextUpdater updater = new DateTextUpdater();
        updater.Owner = this;
        updater.Text = text;
        ControlExtensions.InvokeOnControlThread(this, new Action(updater.Apply));
    }

    private void setButtonEnabled(bool enabled)
    {
        startButton.Enabled = enabled;
    }

    /// <summary>
    /// True when the licence does not count as registered: the form's registration state
    /// (RunCounter equal to StopCounter) and the crawler's own answer must both confirm it.
    /// </summary>
    private bool SUT_IsSignDefaultTime(int check)
    {
        return RunCounter != StopCounter || crawler.Activate() != StopCounter;
    }

    #endregion

    #region Browser

    /// <summary>
    /// The main browser is ready when it has been created and not disposed, has its main frame, and
    /// its last loading-state report (SetIsLoading) says it is not loading. No page script is run.
    /// </summary>
    private bool IsBrowserReady()
    {
        try
        {
            return browser != null && !browser.IsDisposed && browser.GetMainFrame() != null && !isBrowserLoading;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>Opens url in the main browser; the address box and caption follow its events.</summary>
    private void NavigateTo(string url)
    {
        browser.Load(url);
    }

    /// <summary>The tool strip's Back and Forward; the buttons are enabled from the browser's history.</summary>
    private void OnBackClick(object sender, EventArgs e)
    {
        browser.Back();
    }

    private void OnForwardClick(object sender, EventArgs e)
    {
        browser.Forward();
    }

    /// <summary>
    /// Runs one query on the main frame and waits for it (WaitForTask); failed answers
    /// when the query throws, fails or does not finish in time.
    /// </summary>
    private T QueryFrame<T>(Func<IFrame, Task<T>> query, T failed)
    {
        try
        {
            bool done = false;
            Task<T> task = query(browser.GetMainFrame());
            task.ContinueWith(t => { done = true; });
            WaitForTask(ref done);
            return task.Status == TaskStatus.RanToCompletion ? task.Result : failed;
        }
        catch (Exception)
        {
            return failed;
        }
    }

    private bool ElementExists(string id)
    {
        return QueryFrame(frame => frame.ElementExistsByIdAsync(id), false);
    }

    private bool pageContains(string className)
    {
        return QueryFrame(frame => frame.ClassNameExistsAsync(className), false);
    }

    private string GetElementText(string id)
    {
        return QueryFrame(frame => frame.GetValueByIdAsync(id), "");
    }

    private bool ElementHasClass(string className, string attribute)
    {
        return QueryFrame(frame => frame.HasAttributeAsync(className, attribute), false);
    }

    private string GetPageSource(string tag)
    {
        return QueryFrame(frame => frame.GetTagTextAsync(tag), "");
    }

    private void RunScript(string script)
    {
        browser.ExecuteScriptAsync(script);
    }

    private void clickBySelector(string className)
    {
        QueryFrame(frame => frame.ClickByClassNameAsync(className), false);
    }

    private void clickButtonByFormID(string id)
    {
        QueryFrame(frame => frame.ClickElementByIdAsync(id), false);
    }

    private void retypeIntoElementByID(string id, string text)
    {
        QueryFrame(frame => frame.SetInputValueAsync(id, text), false);
    }

    /// <summary>Empties the page's input with that id (the saved sign-in e-mail).</summary>
    private void ClearSensitiveInput(string id)
    {
        retypeIntoElementByID(id, "");
    }

    #endregion

    #region Waits

    /// <summary>The longest any wait lasts: WaitSeconds, at least one second.</summary>
    private int WaitLimitMs
    {
        get { return Math.Max(WaitSeconds, 1) * 1000; }
    }

    /// <summary>
    /// Waits until done turns true (a task continuation sets it) or WaitLimitMs passes, pumping
    /// the message loop between 10 ms sleeps.
    /// </summary>
    private void WaitForTask(ref bool done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!Volatile.Read(ref done) && watch.ElapsedMilliseconds < WaitLimitMs)
        {
            Thread.Sleep(10);
            Application.DoEvents();
        }
    }

    /// <summary>Waits until the main browser is ready again, a stop is requested or WaitLimitMs passes.</summary>
    private void WaitForBrowserReady()
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!IsBrowserReady() && !StopRequested(false, false) && watch.ElapsedMilliseconds < WaitLimitMs)
        {
            Thread.Sleep(100);
            Application.DoEvents();
        }
    }

    /// <summary>Waits milliseconds in 10 ms steps, pumping the message loop; a stop ends it early.</summary>
    private void PauseFor(int milliseconds)
    {
        for (int waited = 0; waited < milliseconds && !StopRequested(false, false); waited += 10)
        {
            Thread.Sleep(10);
            Application.DoEvents();
        }
    }

    /// <summary>Frees the memory the previous pages left behind before a run walks its links.</summary>
    private void MemoryClearAll()
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }

    #endregion

    #region Settings

    /// <summary>True when key holds a value in the Settings section of the settings file.</summary>
    private bool HasConfigValue(string key)
    {
        return GetConfigValue(key) != "";
    }

    /// <summary>The value of key in the Settings section of the settings file, "" when missing.</summary>
    private string GetConfigValue(string key)
    {
        return crawler.ReadConfig(UiStrings.SaveSection, key, "", 10000, DataFilePath(UiStrings.SaveConfigFile)).Trim();
    }

    /// <summary>
    /// False the first time a page of this kind is reported in this session, true from then on,
    /// so the same error page is handled once.
    /// </summary>
    private bool IsAlreadyReported(string key)
    {
        lock (reportedPages)
        {
            return !reportedPages.Add(key);
        }
    }

    /// <summary>A filter entry counts when it holds a letter or a digit.</summary>
    private bool IsMeaningfulString(string text)
    {
        return text != null && text.Any(char.IsLetterOrDigit);
    }

    #endregion

    #region Run data

    /// <summary>Queues a follow-up search built from a new row (rowIndex) for the headless monitor.</summary>
    private void AddSearchQuery(string query, int rowIndex)
    {
        searchQueries.Enqueue(new KeyValuePair<string, int>(query, rowIndex));
    }

    /// <summary>Empties the previous run's queued searches and page status before a new run.</summary>
    private void ClearSearchQueue()
    {
        KeyValuePair<string, int> query;
        while (searchQueries.TryDequeue(out query))
        {
        }
        searchRecordIndex = "";
        statusLabel2.Text = "";
    }

    /// <summary>The grid row of the search the headless monitor took last, "" before the first.</summary>
    private string GetSearchRecordIndex()
    {
        return searchRecordIndex;
    }

    /// <summary>
    /// Headless monitor thread: once a second it takes the queued searches (the row of the last
    /// one becomes the current record) and shows the run's elapsed time. When the run's stop flag
    /// is set it raises the finished flag that the run waits for.
    /// </summary>
    private void RunHeadlessMonitor()
    {
        Stopwatch watch = Stopwatch.StartNew();
        try
        {
            while (!StopRequested(false, false))
            {
                Thread.Sleep(1000);
                KeyValuePair<string, int> query;
                while (searchQueries.TryDequeue(out query))
                {
                    searchRecordIndex = query.Value.ToString();
                    LastRowIndex = query.Value;
                }
                TimeSpan elapsed = watch.Elapsed;
                Invoke(new MethodInvoker(() =>
                {
                    elapsedLabel.Text = string.Format(UiStrings.ElapsedFormat, elapsed.Hours, elapsed.Minutes, elapsed.Seconds);
                }));
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
        MonitorFinished(true, true);
    }

    /// <summary>Before a new results file starts, the visited links are written out when history is kept.</summary>
    private void PrepareExportFile()
    {
        if (SaveHistory)
        {
            SaveSeenUrls();
        }
    }

    #endregion

    #region Start-up and layout

    /// <summary>
    /// Applies the column widening saved by WidenColumns / NarrowColumns (ExtraColumnWidth) to the new
    /// grid.
    /// </summary>
    private void clf()
    {
        if (ExtraColumnWidth <= 0)
        {
            return;
        }
        int width = (resultsGrid.Width - 65) / 16;
        for (int i = 0; i < 16; i++)
        {
            resultsGrid.Columns[i].Width = width + ExtraColumnWidth;
        }
    }

    /// <summary>Shows the licence state the crawler reports (unregistered unless it confirms it).</summary>
    private void ckb(object sender, EventArgs e)
    {
        if (crawler.Activate() == crawler.GridPrinting)
        {
            UpdateRegistrationState();
        }
        else
        {
            UpdateRegistrationState(false);
        }
    }

    /// <summary>Keeps the run overlay centred in the footer after the panels changed.</summary>
    private void ArrangePanels(object sender, EventArgs e)
    {
        overlayPanel.Left = footerPanel.ClientRectangle.Width / 2 - overlayPanel.Width / 2;
        overlayPanel.Top = footerPanel.ClientRectangle.Height / 2 - overlayPanel.Height / 2;
    }

    /// <summary>Brings the notice shown in profileView into view in place of the grid.</summary>
    private void ShowNoticeView(object sender, MouseEventArgs e)
    {
        if (resultsGrid.Visible)
        {
            ShowGoogleView(sender, e);
        }
    }

    private void OnBrowserStatusMessage(object sender, StatusMessageEventArgs args)
    {
        StatusMessageUpdater updater = new StatusMessageUpdater();
        updater.Owner = this;
        updater.Args = args;
        ControlExtensions.InvokeOnControlThread(this, new Action(updater.Apply));
    }

    private void OnBrowserTitleChanged(object sender, TitleChangedEventArgs args)
    {
        TitleUpdater updater = new TitleUpdater();
        updater.Owner = this;
        updater.Args = args;
        ControlExtensions.InvokeOnControlThread(this, new Action(updater.Apply));
    }

    private void OnBrowserAddressChanged(object sender, AddressChangedEventArgs args)
    {
        AddressUpdater updater = new AddressUpdater();
        updater.Owner = this;
        updater.Args = args;
        ControlExtensions.InvokeOnControlThread(this, new Action(updater.Apply));
    }

    #endregion

    #region Loading state

    /// <summary>
    /// The main browser's loading-state handler: it runs LoadingStateMachine, which sets back and
    /// forward from CanGoBack / CanGoForward at once and finishes on the form's thread.
    /// </summary>
    private void OnBrowserLoadingStateChanged(object sender, LoadingStateChangedEventArgs e)
    {
        // A window already closed has no controls left to update.
        if (IsDisposed || !IsHandleCreated)
        {
            return;
        }
        LoadingStateMachine machine = new LoadingStateMachine();
        machine.Owner = this;
        machine.args = e;
        machine.Builder = AsyncVoidMethodBuilder.Create();
        machine.State = -1;
        machine.Builder.Start(ref machine);
    }

    private partial struct LoadingStateMachine
    {
        public int State;
        public AsyncVoidMethodBuilder Builder;
        public MainForm Owner;
        public LoadingStateChangedEventArgs args;
        public LoadingStateHandler Awaiter;
        public TaskAwaiter<string> TaskAwaiterField;
    }

    private void SetCanGoBack(bool canGoBack)
    {
        ConnectButtonUpdater updater = new ConnectButtonUpdater();
        updater.Owner = this;
        updater.Enabled = canGoBack;
        ControlExtensions.InvokeOnControlThread(this, new Action(updater.Apply));
    }

    private void SetCanGoForward(bool canGoForward)
    {
        DisconnectButtonUpdater updater = new DisconnectButtonUpdater();
        updater.Owner = this;
        updater.Enabled = canGoForward;
        ControlExtensions.InvokeOnControlThread(this, new Action(updater.Apply));
    }

    /// <summary>
    /// Records the main browser's loading state for IsBrowserReady; webViewReady is kept in
    /// isWebViewReady. Touches no control, so any thread may call it.
    /// </summary>
    private void SetIsLoading(bool isLoading, bool webViewReady)
    {
        lock (stateLock)
        {
            isBrowserLoading = isLoading;
            isWebViewReady = webViewReady;
        }
    }

    /// <summary>On the form's thread: the window shows a busy cursor while a page loads.</summary>
    private void SetLoading(bool isLoading)
    {
        Cursor = isLoading ? Cursors.AppStarting : Cursors.Default;
    }

    #endregion

    #region Holder classes

    /// <summary>Carries the stopwatch text onto the form's thread.</summary>
    private sealed class ElapsedState
    {
        public MainForm Owner;

        public string Text;

        internal void ApplyText()
        {
            Owner.subtitleLabel.Text = Text;
        }
    }

    /// <summary>Adds one prepared row to the grid's rows on the form's thread.</summary>
    private sealed class RowAdder
    {
        public DataGridViewRowCollection Rows;

        public object[] RowValues;

        internal void AddRow()
        {
            Rows.Add(RowValues);
        }

        internal bool IsCellFilled(int index)
        {
            return RowValues[index] != null && RowValues[index].ToString().Trim() != "";
        }
    }

    /// <summary>
    /// Appends a text to the last cell of a grid row on the form's thread: the row LastRowIndex
    /// when UseAltRow is set, else the last filled row.
    /// </summary>
    private sealed class GridCellUpdater
    {
        public MainForm Owner;

        public bool UseAltRow;

        public string ValueToAppend;

        internal void AppendCellText()
        {
            DataGridView grid = Owner.resultsGrid;
            int row = UseAltRow ? Owner.LastRowIndex : grid.Rows.Count - 2;
            if (row < 0 || row >= grid.Rows.Count)
            {
                return;
            }
            DataGridViewCell cell = grid.Rows[row].Cells[grid.ColumnCount - 1];
            string old = cell.Value == null ? "" : cell.Value.ToString();
            cell.Value = old == "" ? ValueToAppend : old + " " + ValueToAppend;
        }
    }

    /// <summary>Tests one configured date pattern against Text.</summary>
    private sealed class DateMatchContext
    {
        public string Text;

        internal bool MatchesDateRegex(string pattern)
        {
            return Regex.IsMatch(Text, pattern);
        }
    }

    /// <summary>The predicates and converters the file and CSV code hands to LINQ.</summary>
    private sealed class DelegateCache
    {
        public static readonly DelegateCache Instance = new DelegateCache();

        /// <summary>An archived list of visited links is stale after 30 days.</summary>
        internal bool IsFileStale(FileInfo file)
        {
            return file.LastWriteTime < DateTime.Now.AddDays(-30);
        }

        /// <summary>A log file is stale after 7 days.</summary>
        internal bool IsFileStaleAlt(FileInfo file)
        {
            return file.LastWriteTime < DateTime.Now.AddDays(-7);
        }

        /// <summary>
        /// The fields of one results line; the export turns commas inside values into semicolons,
        /// so every comma separates two fields.
        /// </summary>
        internal string[] SplitCsvLine(string line)
        {
            return line.Split(',');
        }

        /// <summary>A line counts when one of its fields holds more than blanks.</summary>
        internal bool HasRecordFields(string[] fields)
        {
            return fields.Any(field => field.Trim() != "");
        }
    }

    /// <summary>Finishes a loading-state report on the form's thread.</summary>
    private sealed class LoadingStateHandler
    {
        public MainForm Owner;

        public LoadingStateChangedEventArgs Args;

        internal void ApplyLoadingState()
        {
            Owner.SetLoading(!Args.CanReload);
        }
    }

    #endregion
}
