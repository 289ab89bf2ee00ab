/*
 * The members of the main crawler window that the other CrawlerForm files call and none of them
 * holds: the settings kept between sessions and the settings dialog's menu entry, the grid layout,
 * licence answers, page helpers of the crawl loops, the browser's loading events and the small
 * holder classes that carry a script answer or a text to another thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using JsonTool;
using Microsoft.Win32;

// The settings helper's namespace that CrawlerForm.GridSetupAndRunStart.cs imports; nothing
// in it is used.
namespace OSVersionInfo
{
}

public partial class CrawlerForm
{
    // Section, keys and file of the grid headers that LoadGridColumns reads; the run settings are
    // kept in the same section under their field names or the keys below.
    private const string SettingsFile = "Settings";
    private const string SettingSectionGridExportHeader = "GridExportHeader";
    private const string SettingSectionGridUser = "GridUser";
    private const string SettingsFileName = UiText.SettingsFile;
    // INI keys ignore case, so pagesBeforePauseMax (the most pages before a long pause) cannot be
    // kept under its earlier field name timeoutSeconds beside TimeoutSeconds.
    private const string PagesBeforePauseMaxKey = "PagesBeforePauseMax";
    // The other long-pause settings and the settings below stay under the keys they were first
    // saved with, the earlier names of their fields, so settings saved before still load.
    private const string LongPauseEnabledKey = "isLoadingPage";
    private const string PagesBeforePauseMinKey = "retryLimit";
    private const string LongPauseMinutesMinKey = "loginAttempts";
    private const string LongPauseMinutesMaxKey = "captchaCount";
    private const string ScrollStepDelayMsKey = "OutputColumn";
    private const string AutoSaveEnabledKey = "logEnabled";
    private const string AutoSaveRowCountKey = "maxItems";
    private const string SaveHistoryKey = "isSearching";
    private const string ShortProfileKey = "isCapturing";
    private const string ScrollSearchPageKey = "isAutomated";
    private const string ScrollDetailPageKey = "ExtractPhones";
    private const string LoadImagesKey = "ExtractEmails";

    /// <summary>
    /// Pixels added to every column's share of the grid width; the zoom buttons change it in steps
    /// of 15 and save it.
    /// </summary>
    private int columnWidthOffset;

    /// <summary>
    /// The target the page crawl of OnStartClick runs against.
    /// </summary>
    private static class hrefListQueries
    {
        public const string Query = UiText.SearchTargetUrl;
    }

    /// <summary>
    /// Writes the run settings under their field names or keys, so that RestoreLayout reads them
    /// back in the next session.
    /// </summary>
    private void SaveSettings()
    {
        string file = GetDataFilePath(SettingsFileName);
        WriteSetting(SettingsFile, nameof(UseProxy), UseProxy.ToString(), file);
        WriteSetting(SettingsFile, nameof(networkMode), networkMode.ToString(), file);
        WriteSetting(SettingsFile, SaveHistoryKey, saveHistory.ToString(), file);
        WriteSetting(SettingsFile, nameof(delaySeconds), delaySeconds.ToString(), file);
        WriteSetting(SettingsFile, AutoSaveEnabledKey, autoSaveEnabled.ToString(), file);
        WriteSetting(SettingsFile, AutoSaveRowCountKey, autoSaveRowCount.ToString(), file);
        WriteSetting(SettingsFile, nameof(delayMode), delayMode.ToString(), file);
        WriteSetting(SettingsFile, nameof(minDelaySeconds), minDelaySeconds.ToString(), file);
        WriteSetting(SettingsFile, nameof(maxDelaySeconds), maxDelaySeconds.ToString(), file);
        WriteSetting(SettingsFile, nameof(TimeoutSeconds), TimeoutSeconds.ToString(), file);
        WriteSetting(SettingsFile, LoadImagesKey, loadImages.ToString(), file);
        WriteSetting(SettingsFile, ScrollSearchPageKey, scrollSearchPage.ToString(), file);
        WriteSetting(SettingsFile, LongPauseEnabledKey, longPauseEnabled.ToString(), file);
        WriteSetting(SettingsFile, PagesBeforePauseMinKey, pagesBeforePauseMin.ToString(), file);
        WriteSetting(SettingsFile, PagesBeforePauseMaxKey, pagesBeforePauseMax.ToString(), file);
        WriteSetting(SettingsFile, LongPauseMinutesMinKey, longPauseMinutesMin.ToString(), file);
        WriteSetting(SettingsFile, LongPauseMinutesMaxKey, longPauseMinutesMax.ToString(), file);
        WriteSetting(SettingsFile, ShortProfileKey, shortProfile.ToString(), file);
        WriteSetting(SettingsFile, ScrollStepDelayMsKey, scrollStepDelayMs.ToString(), file);
        WriteSetting(SettingsFile, nameof(scrollStep), scrollStep.ToString(), file);
        WriteSetting(SettingsFile, ScrollDetailPageKey, scrollDetailPage.ToString(), file);
        WriteSetting(SettingsFile, nameof(memoryLimitMb), memoryLimitMb.ToString(), file);
    }

    private int ReadIntSetting(string key, int current)
    {
        int value;
        return int.TryParse(ReadSetting(SettingsFile, key, current.ToString(), 100, GetDataFilePath(SettingsFileName)), out value) ? value : current;
    }

    private bool ReadBoolSetting(string key, bool current)
    {
        bool value;
        return bool.TryParse(ReadSetting(SettingsFile, key, current.ToString(), 100, GetDataFilePath(SettingsFileName)), out value) ? value : current;
    }

    /// <summary>
    /// Opens the settings dialog with the window's run settings. Only OK copies the dialog's
    /// values back into them, and they are saved at once.
    /// </summary>
    private void OnSettingsClick(object sender, EventArgs e)
    {
        try
        {
            // The dialog has one box for both dontRecrawl and saveHistory, so both come from and
            // go back to saveHistory; ManualEmulation is not shown by the dialog.
            jobScheduler.ApplySettings(UseProxy, networkMode, saveHistory, delaySeconds, autoSaveEnabled, autoSaveRowCount, saveHistory, delayMode, minDelaySeconds, maxDelaySeconds, manualEmulation, TimeoutSeconds, loadImages, scrollSearchPage, longPauseEnabled, pagesBeforePauseMin, pagesBeforePauseMax, longPauseMinutesMin, longPauseMinutesMax, shortProfile, scrollStepDelayMs, scrollStep, scrollDetailPage, memoryLimitMb.ToString());
            if (jobScheduler.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            jobScheduler.ReadSettings(ref UseProxy, ref networkMode, ref saveHistory, ref delaySeconds, ref autoSaveEnabled, ref autoSaveRowCount, ref saveHistory, ref delayMode, ref minDelaySeconds, ref maxDelaySeconds, ref TimeoutSeconds, ref loadImages, ref scrollSearchPage, ref longPauseEnabled, ref pagesBeforePauseMin, ref pagesBeforePauseMax, ref longPauseMinutesMin, ref longPauseMinutesMax, ref shortProfile, ref scrollStepDelayMs, ref scrollStep, ref scrollDetailPage, ref memoryLimitMb);
            SaveSettings();
            recordList = jobScheduler.GetExportItems();
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Brings back what the last session saved: the run settings, the font chosen in ChooseFont
    /// and the column width offset of the zoom buttons, then lays the grid out again.
    /// </summary>
    private void RestoreLayout()
    {
        try
        {
            UseProxy = ReadBoolSetting(nameof(UseProxy), UseProxy);
            networkMode = ReadIntSetting(nameof(networkMode), networkMode);
            saveHistory = ReadBoolSetting(SaveHistoryKey, saveHistory);
            delaySeconds = ReadIntSetting(nameof(delaySeconds), delaySeconds);
            autoSaveEnabled = ReadBoolSetting(AutoSaveEnabledKey, autoSaveEnabled);
            autoSaveRowCount = ReadIntSetting(AutoSaveRowCountKey, autoSaveRowCount);
            delayMode = ReadIntSetting(nameof(delayMode), delayMode);
            minDelaySeconds = ReadIntSetting(nameof(minDelaySeconds), minDelaySeconds);
            maxDelaySeconds = ReadIntSetting(nameof(maxDelaySeconds), maxDelaySeconds);
            TimeoutSeconds = ReadIntSetting(nameof(TimeoutSeconds), TimeoutSeconds);
            loadImages = ReadBoolSetting(LoadImagesKey, loadImages);
            scrollSearchPage = ReadBoolSetting(ScrollSearchPageKey, scrollSearchPage);
            longPauseEnabled = ReadBoolSetting(LongPauseEnabledKey, longPauseEnabled);
            pagesBeforePauseMin = ReadIntSetting(PagesBeforePauseMinKey, pagesBeforePauseMin);
            pagesBeforePauseMax = ReadIntSetting(PagesBeforePauseMaxKey, pagesBeforePauseMax);
            longPauseMinutesMin = ReadIntSetting(LongPauseMinutesMinKey, longPauseMinutesMin);
            longPauseMinutesMax = ReadIntSetting(LongPauseMinutesMaxKey, longPauseMinutesMax);
            shortProfile = ReadBoolSetting(ShortProfileKey, shortProfile);
            scrollStepDelayMs = ReadIntSetting(ScrollStepDelayMsKey, scrollStepDelayMs);
            scrollStep = ReadIntSetting(nameof(scrollStep), scrollStep);
            scrollDetailPage = ReadBoolSetting(ScrollDetailPageKey, scrollDetailPage);
            memoryLimitMb = ReadIntSetting(nameof(memoryLimitMb), memoryLimitMb);

            string fontName = crawler.ReadConfig(UiText.ឦᙔ, UiText.ឨᙔ, "", 200, GetDataFilePath(UiText.ឪᙔ));
            float fontSize;
            if (fontName != "" && float.TryParse(crawler.ReadConfig(UiText.ឬᙔ, UiText.ឮᙔ, "8", 100, GetDataFilePath(UiText.ឰᙔ)), NumberStyles.Float, CultureInfo.InvariantCulture, out fontSize))
            {
                ApplyFontRecursive(Controls, fontName, fontSize);
            }

            int offset;
            if (int.TryParse(crawler.ReadConfig(UiText.ColumnsSection, UiText.ColumnsWidthKey, "0", 100, GetDataFilePath(UiText.ColumnsFile)), out offset) && offset >= 0)
            {
                columnWidthOffset = offset;
            }
            OnGridRefresh(null, null);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Shares the grid width out among the columns plus columnWidthOffset, as the zoom buttons do,
    /// and centres the progress panel over the browser area. Runs after anything that changes the
    /// space the grid has.
    /// </summary>
    private void OnGridRefresh(object sender, EventArgs e)
    {
        try
        {
            if (resultsGrid.ColumnCount > 0)
            {
                int width = Math.Max((resultsGrid.Width - 65) / resultsGrid.ColumnCount, 20);
                for (int i = 0; i < resultsGrid.ColumnCount; i++)
                {
                    resultsGrid.Columns[i].Width = width + columnWidthOffset;
                }
            }
            progressPanel.Left = controlsPanel.ClientRectangle.Width / 2 - progressPanel.Width / 2;
            progressPanel.Top = controlsPanel.ClientRectangle.Height / 2 - progressPanel.Height / 2;
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Lets the pages of the legacy browser control render in the newest engine mode for this
    /// executable, through the per-user browser emulation key. A failure leaves the default mode.
    /// </summary>
    private void PrepareProcess(string exeName)
    {
        try
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION"))
            {
                key?.SetValue(exeName, 11001, RegistryValueKind.DWord);
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// The window's state after a licence change: controls enabled or not, the grid emptied when
    /// asked, and the status text.
    /// </summary>
    private void ResetSession(bool enableControls, bool clearRows, string status)
    {
        try
        {
            SetControlsEnabled(enableControls);
            if (clearRows)
            {
                ClearGrid();
            }
            UpdateStatusBar(status);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// True while the program is not activated, the state every licence check of the window
    /// compares (checkCount against expectedGridCount); a locked feature then does nothing.
    /// </summary>
    private bool IsFeatureLocked(int feature)
    {
        return checkCount != expectedGridCount;
    }

    /// <summary>
    /// Empties the grid and its count, as an export that fails the licence check does.
    /// </summary>
    private void ClearGrid()
    {
        resultsGrid.Rows.Clear();
        countLabel2.Text = UiText.CountLabelPrefix + "0";
    }

    /// <summary>
    /// True when no grid row holds a value in the given column, so there is nothing to export.
    /// </summary>
    private bool checkGridView(int column)
    {
        if (column < 0 || column >= resultsGrid.ColumnCount)
        {
            return true;
        }
        foreach (DataGridViewRow row in resultsGrid.Rows)
        {
            if (!row.IsNewRow && Convert.ToString(row.Cells[column].Value) != "")
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Adds the profile keys of the rows already in the grid to VisitedUrls, so the crawl skips
    /// them, and shows the row count.
    /// </summary>
    private void MarkVisitedExtractedProfiles()
    {
        try
        {
            int[] keyColumns = { gridColumnNames.IndexOf(UiText.CompanyIdKeyColumn), gridColumnNames.IndexOf(UiText.TitleIdKeyColumn) };
            foreach (DataGridViewRow row in resultsGrid.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }
                foreach (int column in keyColumns)
                {
                    string key = column < 0 ? "" : Convert.ToString(row.Cells[column].Value).Replace(Environment.NewLine, "");
                    if (key != "")
                    {
                        VisitedUrls.TryAdd(key, "");
                    }
                }
            }
            countLabel2.Text = UiText.CountLabelPrefix + (resultsGrid.RowCount - 1).ToString();
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Joins skill texts into one list: markup removed, split on commas and line breaks, trimmed,
    /// empty and repeated entries dropped, joined with ", ".
    /// </summary>
    private string NormalizeSkills(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return "";
        }
        List<string> skills = new List<string>();
        string plain = System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", ",");
        foreach (string part in plain.Split(new[] { ',', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string skill = System.Net.WebUtility.HtmlDecode(part).Trim();
            if (skill != "" && !skills.Contains(skill))
            {
                skills.Add(skill);
            }
        }
        return string.Join(", ", skills);
    }

    /// <summary>
    /// Keeps only the digits of a count text, so "1,234 results" gives "1234".
    /// </summary>
    private static string ExtractDigits(string text)
    {
        System.Text.StringBuilder digits = new System.Text.StringBuilder();
        foreach (char c in text ?? "")
        {
            if (char.IsDigit(c))
            {
                digits.Append(c);
            }
        }
        return digits.ToString();
    }

    /// <summary>
    /// The number after the start parameter of a search URL, or -1 when the URL has none.
    /// </summary>
    private int GetStartOffset(string url)
    {
        int index = url.IndexOf(UiText.StartParamPrefix, StringComparison.Ordinal);
        if (index < 0)
        {
            return -1;
        }
        string digits = "";
        for (int i = index + UiText.StartParamPrefix.Length; i < url.Length && char.IsDigit(url[i]); i++)
        {
            digits += url[i];
        }
        int offset;
        return int.TryParse(digits, out offset) ? offset : -1;
    }

    /// <summary>
    /// Clicks the first next-page button the results page shows, in the order the search crawl
    /// tries them.
    /// </summary>
    private void ClickNextPage()
    {
        if (ElementExistsByClassName(UiText.NextButtonSelector))
        {
            browser.ExecuteScriptAsync(UiText.NextButtonScript);
        }
        else if (ElementExistsByClassName(UiText.NextButtonSelector2))
        {
            browser.ExecuteScriptAsync(UiText.NextButtonScript2);
        }
        else if (ElementExistsByClassName(UiText.NextButtonSelector3))
        {
            browser.ExecuteScriptAsync(UiText.NextButtonScript3);
        }
    }

    /// <summary>
    /// Sets the panel's extraction mode for a run (1 recruiter, 2 navigator, 3 profiles), the way
    /// ApplyModeSettings does; mode 2 is the sales navigator crawl.
    /// </summary>
    private void ChangeTabMode(int mode)
    {
        try
        {
            isSalesNavigatorMode = mode == 2;
            navigator.SetOptions(UseProxy, loadImages, scrollDetailPage, scrollStep, scrollStepDelayMs, mode);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// The step that belongs to a connection endpoint: the start endpoint gives dayStep, the end
    /// endpoint monthStep, any other yearStep.
    /// </summary>
    private int GetModeValue(int mode)
    {
        if (mode == startEndpoint)
        {
            return dayStep;
        }
        return mode == endEndpoint ? monthStep : yearStep;
    }

    /// <summary>
    /// Opens the crawler's connection on an endpoint. Returns the endpoint when the network is not
    /// there, so that CheckCrawlState counts the failure, else 0.
    /// </summary>
    private int StartCrawler(int endpoint)
    {
        crawler.setConnection(endpoint);
        return crawler.IsInternetAvailable() == 0 ? endpoint : 0;
    }

    /// <summary>
    /// A non-zero endpoint is a failed start: it is counted and the next endpoint is chosen
    /// (ConnectionRetry). Returns true once the crawl is done: its last page was reached, or the
    /// connection failed more than three times.
    /// </summary>
    private bool CheckCrawlState(int failedEndpoint)
    {
        if (failedEndpoint != 0)
        {
            ConnectionRetry retry = new ConnectionRetry();
            retry.Owner = this;
            retry.Endpoint = failedEndpoint;
            retry.TryConnect();
        }
        return IsCompleted || connectionFailures > 3;
    }

    /// <summary>
    /// Follows the browser's loading state: back and forward buttons, and the go button's stop
    /// state while a page loads.
    /// </summary>
    private void OnLoadingStateChanged(object sender, LoadingStateChangedEventArgs args)
    {
        SetButtonsEnabled(args.CanGoBack);
        SetBusyState(args.CanGoForward);
        ControlInvokeExtensions.InvokeOnUiThread(this, new Action(delegate ()
        {
            UpdateLoadingButton(args.IsLoading);
        }));
    }

    /// <summary>
    /// Runs once after the page that a format change opened has loaded: it unsubscribes itself
    /// and keeps that page's address as the last one.
    /// </summary>
    private void OnFormatPageLoadEnd(object sender, FrameLoadEndEventArgs e)
    {
        browser.FrameLoadEnd -= OnFormatPageLoadEnd;
        lastUrl = e.Url;
    }

    /// <summary>
    /// Carries a captured JSON text to the thread that parses it into rows.
    /// </summary>
    private sealed class DataContext
    {
        public CrawlerForm owner;
        public string url;

        internal void NavigateToUrl()
        {
            owner.Invoke(new MethodInvoker(delegate ()
            {
                try
                {
                    List<string> rows = new List<string>();
                    JsonObject json = new JsonObject(url);
                    owner.ParseObject(json, "", ref rows);
                    json.Dispose();
                }
                catch (Exception ex)
                {
                    owner.LogException(ex);
                }
            }));
        }
    }

    /// <summary>
    /// Carries a text to the UI thread and puts it in the address box.
    /// </summary>
    private sealed class SetAddressBarText
    {
        public CrawlerForm owner;
        public string text;

        internal void ApplyAddressBarText()
        {
            owner.urlTextBox.Text = text;
        }
    }

    /// <summary>
    /// Holds one page-script answer for the query helpers of
    /// CrawlerForm.ScriptQueriesAndBatchCrawl.cs: the task's result, or the value the helper preset
    /// when the task failed, then completed for WaitForFlag.
    /// </summary>
    private abstract class ScriptContinuation<T>
    {
        public CrawlerForm owner;
        public T result;
        public bool completed;

        protected void Complete(Task<T> task)
        {
            if (task.Exception == null)
            {
                result = task.Result;
            }
            completed = true;
        }
    }

    private sealed class BoolTaskContinuationC : ScriptContinuation<bool> { internal void OnBoolTaskCompletedC(Task<bool> t) { Complete(t); } }
    private sealed class TagClickContinuation : ScriptContinuation<bool> { internal void OnTagClickCompleted(Task<bool> t) { Complete(t); } }
    private sealed class TagExistsContinuation : ScriptContinuation<bool> { internal void OnTagExistsCompleted(Task<bool> t) { Complete(t); } }
    private sealed class NestedTagClickContinuation : ScriptContinuation<bool> { internal void OnNestedTagClickCompleted(Task<bool> t) { Complete(t); } }
    private sealed class AttributeCheckContinuation : ScriptContinuation<bool> { internal void OnAttributeCheckCompleted(Task<bool> t) { Complete(t); } }
    private sealed class InputValueContinuation : ScriptContinuation<bool> { internal void OnInputValueCompleted(Task<bool> t) { Complete(t); } }
    private sealed class IdClickContinuation : ScriptContinuation<bool> { internal void OnIdClickCompleted(Task<bool> t) { Complete(t); } }
    private sealed class ClassPresenceContinuation : ScriptContinuation<bool> { internal void OnClassPresenceCompleted(Task<bool> t) { Complete(t); } }
    private sealed class DocumentStateContinuation : ScriptContinuation<bool> { internal void OnDocumentStateCompleted(Task<bool> t) { Complete(t); } }
    private sealed class BoolTaskContinuationD : ScriptContinuation<bool> { internal void OnBoolTaskCompletedD(Task<bool> t) { Complete(t); } }
    private sealed class ClassClickContinuation : ScriptContinuation<bool> { internal void OnClassClickCompleted(Task<bool> t) { Complete(t); } }
    private sealed class ElementCountContinuation : ScriptContinuation<int> { internal void OnElementCountCompleted(Task<int> t) { Complete(t); } }
    private sealed class ElementTextContinuation : ScriptContinuation<string> { internal void OnElementTextCompleted(Task<string> t) { Complete(t); } }
    private sealed class TagTextContinuation : ScriptContinuation<string> { internal void OnTagTextCompleted(Task<string> t) { Complete(t); } }
    private sealed class ClassValueContinuation : ScriptContinuation<string> { internal void OnClassValueCompleted(Task<string> t) { Complete(t); } }
    private sealed class AttributeValueContinuation : ScriptContinuation<string> { internal void OnAttributeValueCompleted(Task<string> t) { Complete(t); } }
    private sealed class ActiveElementContinuation : ScriptContinuation<string> { internal void OnActiveElementCompleted(Task<string> t) { Complete(t); } }
    private sealed class ActiveElementContinuationB : ScriptContinuation<string> { internal void OnActiveElementCompletedB(Task<string> t) { Complete(t); } }
    private sealed class ClassTextContinuation : ScriptContinuation<string> { internal void OnClassTextCompleted(Task<string> t) { Complete(t); } }
}
