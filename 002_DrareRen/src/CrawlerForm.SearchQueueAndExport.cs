/*
 * Drives the embedded browser through search pages and exports the collected rows. btnStart_Click
 * works out which page is showing, fills the keyword and location fields, starts the search and
 * waits for the page to be ready. RunKeywordQueue reloads each URL in failedProfiles with a pause
 * between loads, and btnCopy_Click writes the visible grid columns to xlsx, txt or CSV. A single
 * flag guarded by queueLock, read and written through getTS, is shared by RunKeywordQueue,
 * Clear_Rows and Button1_Click. When the flag is true, the queue stops at the next URL or the next
 * random-wait tick. All waits poll in 100 ms steps on the UI thread and call Application.DoEvents
 * so the form stays responsive.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using CefSharp;
using CefSharp.WinForms;
using System.Management;
using System.Threading;
using System.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using LinkedinLeadExtractor;

public partial class CrawlerForm : Form
{
    /// <summary>
    /// Loads every URL in failedProfiles one by one, waiting for each page and then pausing before
    /// calling RunCountdown. The list is cleared only if every URL is visited. A stop request
    /// returns early and leaves the list intact, and any exception is swallowed, which also ends
    /// the loop with the list intact.
    /// </summary>
    private void RunKeywordQueue()
    {
        try
        {
            foreach (string url in failedProfiles)
            {
                // getTS() returning true means Button1_Click has requested a stop, so the run is
                // reported as finished and the controls are unlocked.
                if (getTS())
                {
                    CheckRunning(true);
                    MessageBox.Show(UiText.CrawlCompleted);
                    SetControlsEnabled(true);
                    UpdateStatusBar("");
                    return;
                }
                else
                {
                    // Rewrites the stored URL into loadable form: first the encoded ampersand is
                    // turned back into "&", then colons, commas and two further substrings are
                    // replaced, all using UiText values.
                    CurrentProfileUrl = url.Replace(UiText.UrlEncodedAmpersand, "&").Replace(":", UiText.UrlColonReplacement).Replace(",", UiText.UrlCommaReplacement).Replace(UiText.UrlSearchTextA, UiText.UrlReplaceTextA).Replace(UiText.UrlSearchTextB, UiText.UrlReplaceTextB);

                    UpdateStatusBar(CurrentProfileUrl);

                    // pageLoaded is reset before Load so the loop below waits for this page and
                    // not for the one loaded before it.
                    retryCount = 0;
                    pageLoaded = false;
                    navigator.LoadUrl(CurrentProfileUrl);
                    int ctr = 0;
                    // Polls every 100 ms until pageLoaded turns true, a stop is requested, or the
                    // elapsed count passes pageTimeoutMs. For example, with pageTimeoutMs 30000 it
                    // gives up after 301 ticks, because the check is strictly greater than. A
                    // timeout does not skip the pause or the countdown that follow.
                    while (!getTS() && !pageLoaded)
                    {
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                        ctr = ctr + 100;
                        if (ctr > pageTimeoutMs)
                            break;
                    }

                    // delayMode 1 means a fixed pause of delaySeconds; any other value means a
                    // random pause between minDelaySeconds and maxDelaySeconds.
                    if (delayMode == 1)
                    {
                        // With no pause configured, or a stop requested, continue skips both the
                        // wait and RunCountdown for this URL.
                        if (delaySeconds <= 0 || getTS())
                            continue;
                        // For example, delaySeconds 3 gives pTime 3000, which is waited out as 30
                        // ticks of 100 ms. The stop flag is not polled inside this loop.
                        int pTime = delaySeconds * 1000;
                        UpdateStatusBar(UiText.WaitingPrefix + delaySeconds + UiText.WaitingSuffix);
                        int cTime = 0;
                        while (cTime < pTime)
                        {
                            System.Threading.Thread.Sleep(100);
                            cTime = cTime + 100;
                            Application.DoEvents();
                        }
                    }
                    else
                    {
                        // Only when both bounds are zero or below does it skip; a zero minimum
                        // with a positive maximum still waits.
                        if ((minDelaySeconds <= 0 && maxDelaySeconds <= 0) || getTS())
                            continue;

                        int pTime = 0;
                        // Equal bounds give a fixed pause and avoid Random.Next, because Next(n,
                        // n) would always return n anyway.
                        if (minDelaySeconds == maxDelaySeconds)
                        {
                            pTime = minDelaySeconds * 1000;
                        }
                        else
                        {
                            Random myrand = new System.Random();
                            // Random.Next treats the upper bound as exclusive, so min 2 and max 5
                            // yields 2, 3 or 4 seconds, never 5. A minimum above the maximum makes
                            // Next throw, and the outer catch then ends the whole queue.
                            pTime = (myrand.Next(minDelaySeconds, maxDelaySeconds)) * 1000;
                        }

                        UpdateStatusBar(UiText.RandomWaitingPrefix + (pTime / 1000) + UiText.RandomWaitingSuffix);
                        int cTime = 0;
                        while (cTime < pTime)
                        {
                            // Unlike the fixed pause, this wait checks the stop flag on every
                            // tick, so a stop ends it within about 100 ms.
                            if (getTS())
                                break;

                            System.Threading.Thread.Sleep(100);
                            cTime = cTime + 100;
                            Application.DoEvents();
                        }
                    }

                    RunCountdown();
                }
            }
            // Reached only when the loop runs through every URL without a stop, so a stopped run
            // keeps its remaining URLs.
            failedProfiles.Clear();
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Starts a search from whatever page the browser currently shows. It needs a non-empty
    /// keyword, a non-empty location and CheckDocumentState() returning true; otherwise it shows a
    /// warning. A login page locks the inputs and sends the browser to the login text. The page is
    /// treated as a challenge only when the feed check and the challenge check are both true; that
    /// case locks the inputs and opens the settings page if needed. Every other case fills the
    /// search fields, triggers the search and waits for results.
    /// </summary>
    private void btnStart_Click(object sender, EventArgs e)
    {
        try
        {
            if (KeywordTextBox.Text.Trim() != "" && locationTextBox.Text.Trim() != "" && CheckDocumentState())
            {
                // These three page checks are all made up front, before any script runs, so the
                // branch below is chosen from the page as it was when the button was clicked.
                bool showLoginPage = ElementExistsByClassName(UiText.LoginPage);
                bool logedin = ElementExistsById(UiText.FeedPage);
                bool onReCaptcha = ElementExistsByClassName(UiText.ChallengePage);
                // A second login page variant is tried only when the first login check fails, so
                // either variant leads to the login branch.
                if (!showLoginPage)
                    showLoginPage = ElementExistsByClassName(UiText.UasLoginPage);

                if (showLoginPage)
                {
                    // Locks keyword and location so they cannot change while a run is in progress,
                    // and enables the run-time buttons and every control in Panel2. The challenge
                    // branch further down repeats exactly the same state.
                    KeywordTextBox.ReadOnly = true;
                    locationTextBox.ReadOnly = true;
                    logoutButton.Enabled = false;
                    loginButton.Enabled = true;
                    cancelButton.Enabled = true;
                    exportToolButton.Enabled = true;
                    FormatSelector.Enabled = true;
                    menuItem.Enabled = true;

                    foreach (Control c in this.splitContainer.Panel2.Controls)
                        c.Enabled = true;

                    // An empty TargetUrl means no search target is set for this run.
                    TargetUrl = "";
                    MarkVisitedExtractedProfiles();
                    NavigateTo(UiText.LoginReadyText);
                }
                else if (!logedin || !onReCaptcha)
                {
                    // CheckDocumentState is checked again here, because the page may have changed
                    // since the check at the top of the method.
                    if (CheckDocumentState())
                    {
                        if (ElementExistsById(UiText.FeedPageCheck))
                            browser.ExecuteScriptAsync(UiText.FeedPageScript);

                        // pageSupported becomes true when any known search page is detected, or
                        // when any keyword field below is found and filled. Only the first
                        // matching page type is used in each else-if chain.
                        bool pageSupported = ElementExistsById(UiText.RecruiterSearchPage);
                        if (!pageSupported)
                            pageSupported = ElementExistsById(UiText.Search2Page);

                        if (!pageSupported)
                            pageSupported = ElementExistsById(UiText.SalesSearchPage);

                        // The keyword is written into the first field type that matches the page.
                        // Finding any such field counts as a supported page, even if no search
                        // page was detected above.
                        if (ElementExistsById(UiText.RecruiterKeywordPage))
                        {
                            SetInputValue(UiText.RecruiterKeywordScript, KeywordTextBox.Text.Trim()); pageSupported = true;
                        }
                        else if (ElementExistsById(UiText.SearchKeywordPage))
                        {
                            SetInputValue(UiText.SearchKeywordScript, KeywordTextBox.Text.Trim()); pageSupported = true;
                        }
                        else if (ElementExistsById(UiText.Search2KeywordPage))
                        {
                            SetInputValue(UiText.Search2KeywordScript, KeywordTextBox.Text.Trim()); pageSupported = true;
                        }
                        else if (ElementExistsById(UiText.SalesKeywordPage))
                        {
                            SetInputValue(UiText.SalesKeywordScript, KeywordTextBox.Text.Trim()); pageSupported = true;
                        }

                        // The location is filled the same way, using the first matching field
                        // type. It does not affect pageSupported.
                        if (ElementExistsById(UiText.RecruiterLocationPage))
                            SetInputValue(UiText.RecruiterLocationScript, locationTextBox.Text.Trim());
                        else if (ElementExistsById(UiText.SearchLocationPage))
                            SetInputValue(UiText.SearchLocationScript, locationTextBox.Text.Trim());
                        else if (ElementExistsById(UiText.Search2LocationPage))
                            SetInputValue(UiText.Search2LocationScript, locationTextBox.Text.Trim());
                        else if (ElementExistsById(UiText.SalesLocationPage))
                            SetInputValue(UiText.SalesLocationScript, locationTextBox.Text.Trim());

                        // When no search page and no keyword field was found, the browser goes
                        // home. frameLoaded is reset and WaitForReady is called so the home-page
                        // fields are present before they are filled below.
                        if (!pageSupported)
                        {
                            NavigateTo(homeUrl);
                            retryCount = 0;
                            frameLoaded = false;
                            WaitForReady();
                        }

                        // Repeats the keyword and location filling with the home-page variants of
                        // each page type, using the same first-match order as above.
                        if (!pageSupported)
                        {
                            if (ElementExistsById(UiText.HomeRecruiterKeywordPage))
                                SetInputValue(UiText.HomeRecruiterKeywordScript, KeywordTextBox.Text.Trim());
                            else if (ElementExistsById(UiText.HomeSearchKeywordPage))
                                SetInputValue(UiText.HomeSearchKeywordScript, KeywordTextBox.Text.Trim());
                            else if (ElementExistsById(UiText.HomeSearch2KeywordPage))
                                SetInputValue(UiText.HomeSearch2KeywordScript, KeywordTextBox.Text.Trim());
                            else if (ElementExistsById(UiText.HomeSalesKeywordPage))
                                SetInputValue(UiText.HomeSalesKeywordScript, KeywordTextBox.Text.Trim());

                            if (ElementExistsById(UiText.HomeRecruiterLocationPage))
                                SetInputValue(UiText.HomeRecruiterLocationScript, locationTextBox.Text.Trim());
                            else if (ElementExistsById(UiText.HomeSearchLocationPage))
                                SetInputValue(UiText.HomeSearchLocationScript, locationTextBox.Text.Trim());
                            else if (ElementExistsById(UiText.HomeSearch2LocationPage))
                                SetInputValue(UiText.HomeSearch2LocationScript, locationTextBox.Text.Trim());
                            else if (ElementExistsById(UiText.HomeSalesLocationPage))
                                SetInputValue(UiText.HomeSalesLocationScript, locationTextBox.Text.Trim());
                        }

                        // TargetUrl is set before the search button is clicked, so the search
                        // target is already in place when the results page loads.
                        TargetUrl = UiText.SearchTargetUrl;
                        // Recruiter and sales pages are detected with ElementExistsByClassName and
                        // their button script goes to HasElementWithClass. The two search variants
                        // use ElementExistsById and TryClickById. A page matching none of them gets
                        // the default button script.
                        if (ElementExistsByClassName(UiText.RecruiterResultsPage))
                        {
                            HasElementWithClass(UiText.RecruiterSearchButtonScript);
                        }
                        else if (ElementExistsById(UiText.SearchResultsPage))
                        {
                            TryClickById(UiText.SearchButtonScript);
                        }
                        else if (ElementExistsById(UiText.Search2ResultsPage))
                        {
                            // On the second search variant a preparation script runs before the
                            // button script.
                            browser.ExecuteScriptAsync(UiText.Search2PrepareScript);
                            TryClickById(UiText.Search2ButtonScript);
                        }
                        else if (ElementExistsByClassName(UiText.SalesResultsPage))
                        {
                            HasElementWithClass(UiText.SalesSearchButtonScript);
                        }
                        else
                        {
                            HasElementWithClass(UiText.DefaultSearchButtonScript);
                        }

                        // After the search is triggered, frameLoaded is reset and WaitForReady is
                        // called so the results page is loaded before StartScrapeIfOnTarget and the
                        // count list read it.
                        frameLoaded = false;
                        WaitForReady();
                        StartScrapeIfOnTarget();
                        MarkVisitedExtractedProfiles();
                    }
                }
                else
                {
                    // Only in this branch does a detected challenge page send the browser to the
                    // settings page. The controls are locked either way.
                    if (ElementExistsById(UiText.ChallengePageCheck))
                        NavigateTo(UiText.SettingsPage);

                    KeywordTextBox.ReadOnly = true;
                    locationTextBox.ReadOnly = true;
                    logoutButton.Enabled = false;
                    loginButton.Enabled = true;
                    cancelButton.Enabled = true;
                    exportToolButton.Enabled = true;
                    FormatSelector.Enabled = true;
                    menuItem.Enabled = true;

                    foreach (Control c in this.splitContainer.Panel2.Controls)
                        c.Enabled = true;

                    TargetUrl = "";
                    MarkVisitedExtractedProfiles();
                }
            }
            else
            {
                MessageBox.Show(this, UiText.InvalidInputMessage, UiText.WarningTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Shows a blank page, then blocks the UI thread for 2 s, and after that puts every control
    /// back into the idle state: inputs become editable and run-time buttons are disabled. It does
    /// not set the stop flag read by getTS.
    /// </summary>
    private void btnStop_Click(object sender, EventArgs e)
    {
        try
        {
            NavigateTo(UiText.BlankPage);
            System.Threading.Thread.Sleep(2000);

            frameLoaded = false;
            KeywordTextBox.ReadOnly = false;
            locationTextBox.ReadOnly = false;
            logoutButton.Enabled = true;
            loginButton.Enabled = false;
            cancelButton.Enabled = false;
            exportToolButton.Enabled = false;
            // The export format is reset to the first entry before the selector is disabled.
            FormatSelector.SelectedIndex = 0;
            FormatSelector.Enabled = false;
            menuItem.Enabled = false;

            NavigateTo(UiText.StoppedText);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }
    /// <summary>
    /// Builds a URL root by concatenating the distinct regex matches in the order they appear.
    /// Repeated matches, the literal "?i=" and empty matches are dropped, so matches "a", "b", "a",
    /// "?i=" give "ab". If the regex throws, the exception is logged and "" is returned, because
    /// rootQry is assigned only at the end.
    /// </summary>
    private string GetUrlRoot(string url)
    {
        string rootQry = "";
        List<string> x = new List<string>();
        try
        {
            MatchCollection UrlKeyValues = new Regex(UiText.UrlRootPattern, RegexOptions.IgnoreCase).Matches(url);
            foreach (Match m in UrlKeyValues.Cast<Match>().Where(match => !x.Contains(match.Value)).Where(match => match.Value != "?i="))
                x.Add(m.Value);
            rootQry = x.Where(val => val != "").Aggregate(rootQry, (current, val) => current + val);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
        return rootQry;
    }
    /// <summary>
    /// Returns one grid row as strings, one per visible column, in column order. A null cell
    /// becomes "". Otherwise the line-break pattern followed by a newline is removed first, and
    /// then every quote-pattern match is removed.
    /// </summary>
    public List<string> getMatchedRow(int CurrentRowId)
    {
        List<string> myRows = new List<string>();
        for (int i = 0; i < resultsGrid.Columns.Count; i++)
        {
            if (resultsGrid.Columns[i].Visible)
            {
                myRows.Add(Regex.Replace(resultsGrid.Rows[CurrentRowId].Cells[i].Value != null ? Regex.Replace(resultsGrid.Rows[CurrentRowId].Cells[i].Value.ToString(), UiText.ExcelLineBreakPattern + Environment.NewLine, "") : "", UiText.ExcelQuotePattern, string.Empty));
            }
        }
        return myRows;
    }
    /// <summary>
    /// Exports the visible grid columns to the file chosen in a save dialog. The file extension
    /// picks xlsx, txt or CSV, with CSV as the fallback. Several checks can abort before the dialog
    /// opens: fewer than two grid rows, a grid-value count that differs from expectedGridCount
    /// (which clears the grid), or checkGridView(0) returning true.
    /// </summary>
    private void btnCopy_Click(object sender, EventArgs e)
    {
        try
        {
            if (resultsGrid.RowCount < 2)
            {
                MessageBox.Show(UiText.GridEmptyExportText);
                return;
            }

            // A mismatch clears the grid and exits without exporting anything.
            if (crawler.CheckGridVals() != expectedGridCount)
            {
                ClearGrid();
                return;
            }

            if (clearButton.Text != UiText.CsvExportText)
            {
                ResetSession(true, false, "");
            }

            // When checkGridView(0) reports a problem, errorMessage is shown if it is set;
            // otherwise a generic notice is shown. No file dialog opens in either case.
            if (checkGridView(0))
            {
                if (errorMessage != "")
                {
                    MessageBox.Show(this.Parent, errorMessage, UiText.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                MessageBox.Show(this.Parent, UiText.ValidJsonExportFormat + Environment.NewLine + Environment.NewLine + UiText.UrlAlternateMessage, UiText.NoticeTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SaveFileDialog fileDialog = new SaveFileDialog()
            {
                Filter = UiText.ExportFileFilter,
                FilterIndex = exportFilterIndex,
                RestoreDirectory = true
            };

            if (fileDialog.ShowDialog() != DialogResult.OK)
                return;

            // A newly chosen filter index is remembered and written to the UI settings file, so
            // the dialog opens with it next time.
            if (fileDialog.FilterIndex != exportFilterIndex)
            {
                exportFilterIndex = fileDialog.FilterIndex;
                crawler.WriteConfig(UiText.ExportFilterIndexControl, UiText.ExportFilterIndexKey, exportFilterIndex.ToString(), GetDataFilePath(UiText.UiSettingsFile));
            }

            StatusLabel.Text = UiText.CsvExportingText;
            progressPanel.Visible = true;

            // The extension check lower-cases and trims the name, so "Out.XLSX " still goes to the
            // Excel path.
            if (fileDialog.FileName.ToLower().Trim().EndsWith(UiText.XlsxExtension))
            {
                try
                {
                    List<string> headers = new List<string>();
                    for (int j = 0; j < resultsGrid.Columns.Count; j++)
                        if (resultsGrid.Columns[j].Visible)
                            headers.Add(resultsGrid.Columns[j].HeaderText);

                    ExcelExport objClose = new ExcelExport();
                    // CreateExcelDoc receives the header list, the grid row count and this form.
                    // SaveSeenList runs only after it returns without throwing.
                    objClose.CreateExcelDoc(fileDialog.FileName, headers, resultsGrid.RowCount, this);
                    progressPanel.Visible = false;
                    SaveSeenList();
                    MessageBox.Show(UiText.ExcelExportSuccess);
                }
                catch (Exception ex)
                {
                    progressPanel.Visible = false;
                    LogException(ex);
                    MessageBox.Show(ex.Message, UiText.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // FileMode.Create truncates an existing file, and text output is written as UTF-8.
                using (StreamWriter resFile = new StreamWriter(File.Open(fileDialog.FileName.Trim(), FileMode.Create), Encoding.UTF8))
                {
                    int cnt = resultsGrid.Rows.Count;
                    StringBuilder sb = new StringBuilder();
                    int lineCOunt = 0;
                    // The txt format has no header row. Each visible cell is left-padded to at
                    // least 8 characters, and a null cell becomes 8 spaces.
                    if (fileDialog.FileName.ToLower().EndsWith(UiText.TxtExtension))
                    {
                        sb.Clear();
                        for (int i = 0; i < cnt; i++)
                        {
                            for (int j = 0; j < resultsGrid.Columns.Count; j++)
                            {
                                if (resultsGrid.Columns[j].Visible)
                                {
                                    sb.Append(resultsGrid.Rows[i].Cells[j].Value != null ? Regex.Replace(resultsGrid.Rows[i].Cells[j].Value.ToString().PadLeft(8, ' '), UiText.TxtLineBreakPattern + Environment.NewLine, "") : "".PadLeft(8, ' '));
                                    if (j < resultsGrid.Columns.Count - 1)
                                        sb.Append(UiText.TxtSeparator);
                                }
                            }
                            sb.AppendLine("");
                            lineCOunt++;
                            // The buffer is flushed to the file once it holds 101 lines, because
                            // the counter is compared with > 100 after incrementing, so memory
                            // stays bounded for large grids.
                            if (lineCOunt > 100)
                            {
                                resFile.Write(sb);
                                sb.Clear();
                                lineCOunt = 0;
                            }
                        }
                        resFile.Write(sb);
                        sb.Clear();
                        resFile.Close();
                    }
                    else
                    {
                        // In the CSV header, every visible column gets a trailing comma except the
                        // one at index Count-1. For example, with 5 columns, the header cell at
                        // index 4 has no comma after it.
                        for (int i = 0; i < resultsGrid.Columns.Count; i++)
                        {
                            if (resultsGrid.Columns[i].Visible)
                                sb.Append((i != resultsGrid.Columns.Count - 1) ? resultsGrid.Columns[i].HeaderText + ',' : resultsGrid.Columns[i].HeaderText);
                        }
                        sb.AppendLine("");
                        for (int i = 0; i < cnt; i++)
                        {
                            for (int j = 0; j < resultsGrid.Columns.Count; j++)
                            {
                                if (resultsGrid.Columns[j].Visible)
                                {
                                    // Commas inside values are replaced with semicolons so they do
                                    // not split the cell. Null cells become empty fields. A
                                    // separator is written after every visible column except the
                                    // one at index Count-1.
                                    sb.Append(resultsGrid.Rows[i].Cells[j].Value != null ? Regex.Replace(resultsGrid.Rows[i].Cells[j].Value.ToString().Replace(',', ';'), UiText.CsvLineBreakPattern + Environment.NewLine, "") : "");
                                    if (j < resultsGrid.Columns.Count - 1)
                                        sb.Append(",");
                                }
                            }
                            sb.AppendLine("");
                            lineCOunt++;
                            if (lineCOunt > 100)
                            {
                                resFile.Write(sb);
                                sb.Clear();
                                lineCOunt = 0;
                            }
                        }
                        resFile.Write(sb);
                        sb.Clear();
                    }
                    SaveSeenList();
                    MessageBox.Show(UiText.ExportSuccess);
                }
            }
            progressPanel.Visible = false;
        }
        catch (Exception ex)
        {
            progressPanel.Visible = false;
            LogException(ex);
            MessageBox.Show(ex.ToString(), UiText.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Releases the COM wrapper for the object and then forces a full garbage collection and waits
    /// for finalizers. The finally block makes sure that happens even when the release throws.
    /// </summary>
    private void ReleaseOBJ(object myObject)
    {
        try
        {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(myObject);
            myObject = null;
        }
        catch (Exception ex)
        {
            LogException(ex);
            myObject = null;
        }
        finally
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

    }
    /// <summary>
    /// After a Yes confirmation, clears the stop flag and drops grid URLs from VisitedUrls. Then it
    /// empties the grid, resets the search state and truncates the seen-list file. An exception
    /// anywhere before Rows.Clear (for example from a null cell in the checked columns) is logged
    /// and leaves the grid and the files as they were.
    /// </summary>
    private void Clear_Rows(object sender, EventArgs e)
    {
        if (MessageBox.Show(this, UiText.ClearConfirmText, UiText.ConfirmationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            return;

        try
        {
            // Writing false resets the stop flag, so a run started later is not stopped straight
            // away by an earlier stop request.
            getTS(true, false);
            for (int i = 0; i < resultsGrid.Rows.Count; i++)
            {
                // An entry is removed only when the country cell is set, the city cell is
                // non-empty and the URL cell is a key in VisitedUrls; the key removed is the Id
                // cell's value.
                if (resultsGrid.Rows[i].Cells[gridColumnNames.IndexOf(UiText.CountryColumn)].Value != null &&
                    Convert.ToString(resultsGrid.Rows[i].Cells[gridColumnNames.IndexOf(UiText.CityColumn)].Value) != "" &&
                    VisitedUrls.ContainsKey(resultsGrid.Rows[i].Cells[gridColumnNames.IndexOf(UiText.UrlColumn)].Value.ToString()))
                {
                    object result = null;
                    VisitedUrls.TryRemove(resultsGrid.Rows[i].Cells[gridColumnNames.IndexOf(UiText.IdColumn)].Value.ToString(), out result);
                }
                // The second check works the same way, using the title, company and contact cells,
                // and removes the key held in the profile-URL cell.
                if (resultsGrid.Rows[i].Cells[gridColumnNames.IndexOf(UiText.TitleColumn)].Value != null &&
                    Convert.ToString(resultsGrid.Rows[i].Cells[gridColumnNames.IndexOf(UiText.CompanyColumn)].Value) != "" &&
                    VisitedUrls.ContainsKey(resultsGrid.Rows[i].Cells[gridColumnNames.IndexOf(UiText.ContactColumn)].Value.ToString()))
                {
                    object result = null;
                    VisitedUrls.TryRemove(resultsGrid.Rows[i].Cells[gridColumnNames.IndexOf(UiText.ProfileUrlColumn)].Value.ToString(), out result);
                }
            }
            resultsGrid.Rows.Clear();
            keywordText = "";
            TargetUrl = "";
            // The log writer is closed before the seen-list file is reopened, so the file is not
            // held open twice.
            if (logWriter != null)
            {
                logWriter.Close();
                logWriter = null;
            }
            // Opening with FileMode.Create and closing without writing leaves the seen-list file
            // empty.
            StreamWriter logFile = new StreamWriter(File.Open(GetDataFilePath(UiText.SeenListFile), FileMode.Create), Encoding.UTF8);
            logFile.Close();
            savedRowCount = 0;
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Reads or writes the shared flag under queueLock. With write true it stores value and always
    /// returns false; otherwise it returns the current flag. True is the stop signal that
    /// RunKeywordQueue checks.
    /// </summary>
    private bool getTS(bool write = false, bool value = false)
    {
        bool ret;
        lock (queueLock)
        {
            if (write)
            {
                isEnabled = value;
                return false;
            }
            else
                ret = isEnabled;
        }
        return ret;
    }

    private void Button1_Click(object sender, EventArgs e)
    {
        // Requests a stop. RunKeywordQueue ends at its next URL, or during a random wait, and the
        // controls are unlocked here straight away.
        getTS(true, true);
        SetControlsEnabled(true);
    }
}
