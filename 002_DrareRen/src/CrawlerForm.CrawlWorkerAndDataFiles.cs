/*
 * Runs the crawl loop on a background worker, filters and opens rows of the results grid, and
 * keeps the data files on disk. RunCrawl starts the crawler and polls CheckCrawlState once a
 * second, restarting the crawler after a long run of polling periods; ShowCrawlResult reports the
 * outcome when the worker completes. WriteRowsHeader archives the old rows file and starts a new
 * one holding only the column headers, and SaveRowsIncrement then appends just the grid rows added
 * since its last call, tracked by savedRowCount. Visited pages live in VisitedUrls: LoadSeenList
 * fills it from a file, and SaveSeenList merges it with that file, archives the old copy and
 * rewrites it. GetDataFilePath puts every file under the common application data folder, in a
 * subfolder picked by ExportMode, and archives older than 90 days are deleted after each archive
 * move.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

public partial class CrawlerForm : Form
{

    #region "Methods"

    #region "Other"

    /// <summary>
    /// Sets daysOld to the whole number of days between today and the date held in
    /// crawler.verXyZDt. When that date equals UiText.NoVersionDate, daysOld is left untouched.
    /// </summary>
    private void CheckVersionAge()
    {
        // Any parse or conversion failure is swallowed, so daysOld keeps whatever value it had
        // before the call.
        try
        {
            string versionDate = crawler.verXyZDt;

            if (versionDate == UiText.NoVersionDate)
                return;

            // Today's date is rebuilt from zero-padded year, month and day, which drops the time
            // of day. For example, month 4 becomes "04" and day 9 becomes "09", so the subtraction
            // below compares two dates rather than two moments.
            DateTime today = DateTime.ParseExact(DateTime.Now.Year.ToString().PadLeft(4, '0') + DateTime.Now.Month.ToString().PadLeft(2, '0') + DateTime.Now.Day.ToString().PadLeft(2, '0'), UiText.TodayDateFormat, CultureInfo.InvariantCulture);

            DateTime released = DateTime.ParseExact(versionDate, UiText.VersionDateFormat, CultureInfo.InvariantCulture);

            TimeSpan age = today - released;

            // Convert.ToInt32 rounds to the nearest whole number, with halves going to the even
            // number. An age of 10.5 days gives 10 and an age of 11.5 gives 12.
            daysOld = Convert.ToInt32(age.TotalDays);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Background-worker body. It starts the crawler, then blocks in a one-second polling loop
    /// until CheckCrawlState(0) reports true. Any exception ends the worker silently, after which
    /// ShowCrawlResult runs as the completion handler.
    /// </summary>
    private void RunCrawl(object sender, DoWorkEventArgs e)
    {
        try
        {
            // connectionFailures and errorMessage are cleared before each start, so ShowCrawlResult
            // only sees an error set by this run.
            connectionFailures = 0;

            errorMessage = "";

            CheckVersionAge();

            // A non-zero result from StartCrawler is passed straight to CheckCrawlState. A zero
            // result goes straight to polling.
            var b = StartCrawler(crawlEndpoint);

            if (b != 0)
                CheckCrawlState(b);

            var iSafeGuard = 0;

            var iNoChange = 0;

            // CheckCrawlState(0) is the only normal exit. If it never returns true, the loop runs
            // for as long as the worker lives.
            while (!CheckCrawlState(0))
            {
                Thread.Sleep(1000);

                // iSafeGuard counts milliseconds slept since the last completed period.
                iSafeGuard += 1000;

                // isDebugMode requests a single extra StartCrawler call and is cleared at once, so
                // the restart happens only once per time the flag is set.
                if (isDebugMode)
                {
                    b = StartCrawler(crawlEndpoint);

                    isDebugMode = false;
                }

                // pollPeriodMs serves as the length of one period in milliseconds. With
                // pollPeriodMs at 5000, a period ends every fifth tick. With any value of 1000 or
                // less, every tick ends a period.
                if (iSafeGuard < pollPeriodMs)
                    continue;

                iSafeGuard = 0;

                iNoChange++;

                // After 200 completed periods the crawler is started again. With pollPeriodMs at
                // 5000 that is 200 × 5 s = 1000 s of polling; with 1000 or less it is about 200 s.
                if (iNoChange < 200)
                    continue;

                //Safety Reset

                iNoChange = 0;

                // The safety reset repeats the opening start sequence (clear status, recheck
                // version age, start, check state) and begins a fresh count of 200 periods.
                connectionFailures = 0;

                errorMessage = "";

                CheckVersionAge();

                b = StartCrawler(crawlEndpoint);

                if (b != 0)
                    CheckCrawlState(b);
            }

        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Worker completion handler. It shows a message only when isLoggedIn is true: the stored
    /// errorMessage if one was set, otherwise the crawl-ended text followed by a blank line and the
    /// hint.
    /// </summary>
    private void ShowCrawlResult(object sender, RunWorkerCompletedEventArgs e)
    {
        if (isLoggedIn)
        {
            if (errorMessage != "")
                MessageBox.Show(this.Parent, errorMessage, UiText.CrawlMessageTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            else
                MessageBox.Show(this.Parent, UiText.CrawlEndedText + Environment.NewLine + Environment.NewLine + UiText.CrawlEndedHint, UiText.CrawlEndedTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }

    /// <summary>
    /// Removes from the grid every row that matches the filter dialog. A row is removed when any
    /// enabled keyword column contains any filter term, or when any enabled "no ..." option finds
    /// its field empty. The tests are joined by OR, and cancelling the dialog changes nothing.
    /// </summary>
    private void FilterRows(object sender, EventArgs e)
    {
        try
        {
            if (filterDialog.ShowDialog() != DialogResult.OK)
                return;

            // Filter terms are made by lowercasing the dialog text, rewriting it with the split
            // pattern, cutting it at '\r', trimming each piece and dropping blanks. If the rewrite
            // leaves "dev\r qa\r\r", the terms are "dev" and "qa".
            var cnt = Regex.Replace(filterDialog.localFilterText.ToLower(), UiText.FilterSplitPattern, UiText.FilterSplitReplacement).Split('\r').Select(i => i.Trim()).Where(i => i != "").ToList();

            int cntRows = resultsGrid.Rows.Count;

            int iRow = 0;

            // cntRows is a snapshot of the row count and is lowered by hand on each removal,
            // because the grid shrinks while the loop runs.
            while (iRow < cntRows)
            {
                // Rows whose second cell is null are never tested or removed.
                if (resultsGrid.Rows[iRow].Cells[1].Value != null)
                {
                    bool fFound = false;
                    // With no terms, none of the keyword checks run, and only the empty-field
                    // options can remove a row.
                    if (cnt.Any())
                    {
                        // Each column is found by its name's position in gridColumnNames. A name
                        // that is absent gives -1, the cell lookup throws, and the catch ends the
                        // pass with any earlier removals kept. A match is a lowercase substring
                        // test on the trimmed cell text, so "dev" matches "Developer".
                        if (fFound == false && filterDialog.fCustom1 && resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn1)].Value != null)
                        {
                            if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn1)].Value.ToString().ToLower().Trim().Contains(x)))
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fEmail)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn2)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn2)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fSecEmail)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn3)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn3)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fEmailSMTP)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn4)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn4)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fCustom2)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn5)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn5)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fTwitter)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn6)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn6)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fCustom3)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn7)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn7)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fWebsite)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn8)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn8)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fCustom4)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn9)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn9)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fWorkEmail)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn10)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn10)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fUsername)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn11)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn11)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fAddress)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn12)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn12)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fPhone1)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn13)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn13)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fPhone2)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn14)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn14)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fPhone3)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn15)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn15)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }

                        if (fFound == false && filterDialog.fPhone4)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn16)].Value != null)
                            {
                                if (cnt.Any(x => resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.FilterColumn16)].Value.ToString().ToLower().Trim().Contains(x)))
                                    fFound = true;
                            }
                        }
                    }

                    // Empty-field options are tested only when no keyword check has already
                    // matched.
                    if (fFound == false)
                    {
                        if (fFound == false && filterDialog.fNoEmail)
                        {
                            // Each of these tests counts a row as empty when the cell under
                            // EmptyColumnN is null, or else when the cell under the matching
                            // EmptyColumnNValue name holds only whitespace.
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn1)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn1Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoSecEmail)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn2)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn2Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoWebsite)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn3)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn3Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoTwitter)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn4)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn4Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoEmailSMTP)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn5)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn5Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoUsername)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn6)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn6Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoCustom1)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn7)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn7Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoCustom2)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn8)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn8Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoCustom3)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn9)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn9Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoCustom4)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn10)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn10Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoWorkEmail)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn11)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn11Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoAddress)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn12)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn12Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoPhone1)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn13)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn13Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoPhone2)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn14)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn14Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoPhone3)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn15)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn15Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }

                        if (fFound == false && filterDialog.fNoPhone4)
                        {
                            if (resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn16)].Value == null || resultsGrid.Rows[iRow].Cells[gridColumnNames.IndexOf(UiText.EmptyColumn16Value)].Value.ToString().Trim() == string.Empty)
                                fFound = true;
                        }
                    }

                    // After RemoveAt, the next row shifts into the current index. Stepping iRow
                    // back by one, before the increment below, makes that row the next one tested.
                    if (fFound == true)
                    {
                        resultsGrid.Rows.RemoveAt(iRow);

                        cntRows -= 1;

                        // Removing row 3 of 10 leaves cntRows at 9 and iRow at 2. The increment
                        // brings iRow back to 3, which now holds the row that was at 4.
                        iRow -= 1;
                    }
                }

                iRow += 1;
            }
        }
        catch (Exception ex)
        {
            // An exception stops the pass part-way and is logged. Rows already removed stay
            // removed.
            LogException(ex);
        }
    }

    /// <summary>
    /// Opens UiText.SiteUrl through the shell, which hands a URL to the default browser. Failures
    /// are logged rather than shown.
    /// </summary>
    private void OpenSite(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiText.SiteUrl);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Flips the collapsed state of the splitter's second panel and sets testButton's caption to
    /// match the new state.
    /// </summary>
    private void ToggleDetailsPanel(object sender, EventArgs e)
    {
        try
        {
            if (splitContainer.Panel2Collapsed)
            {
                splitContainer.Panel2Collapsed = false;

                testButton.Text = UiText.DetailsVisibleText;

                // OnGridRefresh is called after each change because collapsing or showing the panel
                // changes the space the other controls have.
                OnGridRefresh(null, null);
            }
            else
            {
                splitContainer.Panel2Collapsed = true;

                testButton.Text = UiText.DetailsHiddenText;

                OnGridRefresh(null, null);
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }
    #endregion

    #region "Main"

    /// <summary>
    /// Opens the link held in the first cell of the current row. Every click passes the guards
    /// below before any browser is started.
    /// </summary>
    private void OpenCellLink(object sender, DataGridViewCellEventArgs e)
    {
        try
        {
            // Nothing opens unless crawler.CheckGridVals() returns exactly expectedGridCount.
            if (crawler.CheckGridVals() != expectedGridCount)
                return;

            // A grid with fewer than two rows opens nothing.
            if (resultsGrid.RowCount < 2)
                return;

            // Rows whose first cell is empty are skipped. A null value in that cell makes Equals
            // throw, and the catch logs it.
            if (resultsGrid.CurrentRow == null || resultsGrid.CurrentRow.Cells[0] == null || resultsGrid.CurrentRow.Cells[0].Value.Equals(""))
                return;

            // Cell text without UiText.LinkMarker is treated as a partial address and put after
            // UiText.ProfileUrlPrefix. Text that contains the marker is opened as it stands when it
            // is an absolute http or https address.
            if (!resultsGrid.CurrentRow.Cells[0].Value.ToString().Contains(UiText.LinkMarker))
            {
                Process.Start(UiText.ProfileUrlPrefix + resultsGrid.CurrentRow.Cells[0].Value?.ToString());
            }
            else
            {
                Uri linkUri;
                if (Uri.TryCreate(resultsGrid.CurrentRow.Cells[0].Value.ToString(), UriKind.Absolute, out linkUri) && (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps))
                    Process.Start(linkUri.AbsoluteUri);
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Starts a new rows file that holds only the header line, and does so only when
    /// autoSaveEnabled is true. It must run before SaveRowsIncrement writes rows, because it resets
    /// savedRowCount to 0.
    /// </summary>
    private void WriteRowsHeader()
    {
        try
        {
            if (autoSaveEnabled == false)
                return;

            //Close the preview stream

            if (logWriter != null)
            {
                // Any open rows writer is closed and dropped first, so the file is not held open
                // while ArchiveRowsFile moves it.
                logWriter.Close();
                logWriter = null;
            }

            // The return value of ArchiveRowsFile is not checked. FileMode.Create below empties or
            // creates the file either way.
            ArchiveRowsFile();

            StreamWriter cggFileReport = new StreamWriter(File.Open(GetDataFilePath(UiText.RowsFileName), FileMode.Create), Encoding.UTF8);

            StringBuilder cggBuilder = new StringBuilder();

            for (int i = 0; i < resultsGrid.Columns.Count; i++)
            {
                // Header texts are joined with commas, with no comma after the last one. Header
                // text is written unescaped, so a comma inside a header would add a column.
                cggBuilder.Append((i != resultsGrid.Columns.Count - 1 ? resultsGrid.Columns[i].HeaderText + ',' : resultsGrid.Columns[i].HeaderText));
            }
            cggBuilder.AppendLine("");

            cggFileReport.Write(cggBuilder);
            cggBuilder.Clear();

            //Close stream
            cggFileReport.Close();

            // savedRowCount is the index of the first grid row SaveRowsIncrement has not yet
            // written. Zero makes the next save start from the first row.
            savedRowCount = 0;
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Builds the full path for a data file and creates its folder if needed. Any failure returns
    /// "" instead of throwing.
    /// </summary>
    public static string GetDataFilePath(string filename)
    {
        try
        {
            string strServer = "";

            // ExportMode values 1 to 3 pick a subfolder. Any other value leaves strServer empty,
            // and Path.Combine then gives the common application data folder itself.
            switch (ExportMode)
            {
                case 1:
                    strServer = UiText.DataFolderMode1;
                    break;
                case 2:
                    strServer = UiText.DataFolderMode2;
                    break;
                case 3:
                    strServer = UiText.DataFolderMode3;
                    break;
            }

            string myPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), strServer);

            // CreateDirectory does nothing when the folder already exists, so this is safe to run
            // on every call.
            Directory.CreateDirectory(myPath);

            // The file name is added with UiText.PathSeparator rather than Path.Combine.
            return myPath + UiText.PathSeparator + filename;
        }
        catch (Exception)
        {

        }

        return "";
    }

    /// <summary>
    /// Moves the current rows file into its archive folder under a timestamped name, then prunes
    /// old archives. It returns true when there was nothing to move, and false when any step
    /// throws.
    /// </summary>
    private bool ArchiveRowsFile()
    {
        //Check File for old..
        try
        {
            // The base path is made by taking UiText.RowsBaseStrip out of the data path. The
            // existence test, the timestamp read and the move each add their own suffix to this
            // base.
            string fileName = GetDataFilePath(UiText.RowsBaseFileName).Replace(UiText.RowsBaseStrip, "");

            if (File.Exists(fileName + UiText.RowsFileSuffix))
            {
                //Check File...
                DateTime writetime = File.GetLastWriteTime(fileName + UiText.RowsFileSuffixForTime);

                // The archive folder is created on first use. Its archive name is the prefix, then
                // the file's last-write time as year, month, day, hour, minute and second, each
                // padded (month 4 becomes "04"), then the extension.
                if (!Directory.Exists(fileName + UiText.RowsArchiveFolder))
                {
                    Directory.CreateDirectory(fileName + UiText.RowsArchiveFolderCreate);
                }

                //Move File
                File.Move(fileName + UiText.RowsFileSuffixForMove, fileName + UiText.RowsArchivePrefix + writetime.Year.ToString().PadLeft(4, '0') + writetime.Month.ToString().PadLeft(2, '0') + writetime.Day.ToString().PadLeft(2, '0') + writetime.Hour.ToString().PadLeft(2, '0') + writetime.Minute.ToString().PadLeft(2, '0') + writetime.Second.ToString().PadLeft(2, '0') + UiText.RowsArchiveExtension);

                // Old archives are pruned only after a move has happened. A call that finds no
                // file deletes nothing.
                DeleteOldArchives();
            }

            return true;
        }
        catch (Exception)
        {
            // File.Move throws when the destination name already exists, for example when two
            // archives would get the same second. The catch reports that as false.
            return false;
        }
    }

    /// <summary>
    /// Same steps as ArchiveRowsFile, applied to the seen-list file with its own constants: test,
    /// read the last-write time, create the archive folder, move to a timestamped name, prune. The
    /// same true/false rules apply.
    /// </summary>
    private bool ArchiveSeenFile()
    {
        try
        {
            string fileName = GetDataFilePath(UiText.SeenBaseFileName).Replace(UiText.SeenBaseStrip, "");

            if (File.Exists(fileName + UiText.SeenFileSuffix))
            {
                //Check File...
                DateTime writetime = File.GetLastWriteTime(fileName + UiText.SeenFileSuffixForTime);

                if (!Directory.Exists(fileName + UiText.SeenArchiveFolder))
                {
                    Directory.CreateDirectory(fileName + UiText.SeenArchiveFolderCreate);
                }

                //Move File
                File.Move(fileName + UiText.SeenFileSuffixForMove, fileName + UiText.SeenArchivePrefix + writetime.Year.ToString().PadLeft(4, '0') + writetime.Month.ToString().PadLeft(2, '0') + writetime.Day.ToString().PadLeft(2, '0') + writetime.Hour.ToString().PadLeft(2, '0') + writetime.Minute.ToString().PadLeft(2, '0') + writetime.Second.ToString().PadLeft(2, '0') + UiText.SeenArchiveExtension);

                DeleteOldArchives();
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Deletes archived rows files and archived seen files whose last write is more than 90 days
    /// before now. The two parts are in separate try blocks, so a failure in the first does not
    /// stop the second.
    /// </summary>
    private void DeleteOldArchives()
    {
        try
        {
            string fileName = GetDataFilePath(UiText.CleanupBaseFileName).Replace(UiText.CleanupBaseStrip, "");

            if (Directory.Exists(fileName + UiText.RowsArchiveFolderCheck))
            {
                // Only files that match UiText.RowsArchivePattern in the scanned folder are
                // considered. The age test uses local time.
                foreach (var file in new DirectoryInfo(fileName + UiText.RowsArchiveFolderScan).GetFiles(UiText.RowsArchivePattern).Where(x => x.LastWriteTime < DateTime.Now.AddDays(-90)))
                {
                    File.Delete(file.FullName);
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(UiText.RowsCleanupErrorFormat, ex.ToString());
        }

        // The second block returns early when the seen archive folder is missing; since it is the
        // last step, that simply ends the method.
        try
        {
            string fileName = GetDataFilePath(UiText.CleanupBaseFileName2).Replace(UiText.CleanupBaseStrip2, "");

            if (!Directory.Exists(fileName + UiText.SeenArchiveFolderCheck))
                return;

            foreach (var file in new DirectoryInfo(fileName + UiText.SeenArchiveFolderScan).GetFiles(UiText.SeenArchivePattern).Where(x => x.LastWriteTime < DateTime.Now.AddDays(-90)))
            {
                File.Delete(file.FullName);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(UiText.SeenCleanupErrorFormat, ex.ToString());
        }
    }

    /// <summary>
    /// Rewrites the seen-list file as the union of VisitedUrls and the lines already on disk, after
    /// archiving the previous file. It shares errorWriter with AppendLogLine, so it first closes
    /// whatever that field holds.
    /// </summary>
    private void SaveSeenList()
    {
        try
        {
            try
            {
                // Closing any open writer first releases the file handle before the file is read,
                // archived and recreated.
                if (errorWriter != null)
                {
                    errorWriter.Close();
                }

                errorWriter = null;
            }
            catch (Exception ex)
            {
                LogException(ex);
            }

            // A fresh dictionary holds the union. Duplicate keys are dropped by TryAdd, so each
            // entry is written once.
            ConcurrentDictionary<string, object> newCachedData = new ConcurrentDictionary<string, object>();

            try
            {
                //Prepopulate with already saved indexes
                foreach (KeyValuePair<string, object> pair in VisitedUrls)
                {
                    newCachedData.TryAdd(pair.Key, "");
                }

                //Prepopulate with already saved indexes
                string strFileName = GetDataFilePath(UiText.SeenFileName);
                // The existing file is read before ArchiveSeenFile runs and before FileMode.Create
                // truncates the output, so its entries are carried into the new file.
                if (File.Exists(strFileName))
                {
                    foreach (string sLine in File.ReadLines(strFileName))
                    {
                        newCachedData.TryAdd(sLine, "");
                    }
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
            }

            if (errorWriter == null)
            {
                try
                {
                    // ArchiveSeenFile's result is ignored. If it fails, the writer below still
                    // recreates the file, and the entries read above are written back into it.
                    ArchiveSeenFile();

                    // An exception while archiving or opening shows its stack trace. The null
                    // check that follows then stops the save with its own message.
                    errorWriter = new StreamWriter(File.Open(GetDataFilePath(UiText.SeenFileNameForWrite), FileMode.Create), Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.StackTrace);
                }
            }

            if (errorWriter == null)
            {
                MessageBox.Show(UiText.SeenFileOpenError);
                return;
            }

            StringBuilder sbCached = new StringBuilder();

            int tmpCounter = 0;

            // ConcurrentDictionary gives no fixed enumeration order, so line order in the file can
            // differ from the order in which entries were added.
            foreach (KeyValuePair<string, object> pair in newCachedData)
            {
                sbCached.Append(pair.Key);

                sbCached.AppendLine("");

                tmpCounter += 1;

                // Lines are written and flushed in groups of 100. With 250 entries, writes happen
                // at 100 and 200, and the remaining 50 are written after the loop.
                if (tmpCounter < 100)
                    continue;

                errorWriter.Write(sbCached);
                errorWriter.Flush();
                sbCached.Clear();
                tmpCounter = 0;
            }

            //Left over's after counter...
            if (tmpCounter > 0)
            {
                errorWriter.Write(sbCached);
                errorWriter.Flush();
                sbCached.Clear();
            }

            // The writer is closed and set back to null so that the next AppendLogLine or
            // SaveSeenList opens its own stream.
            errorWriter.Flush();
            errorWriter.Close();
            errorWriter = null;
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Adds one line to the log file by opening it in append mode, writing, flushing and closing,
    /// so no handle stays open between calls. If errorWriter is already set, the line goes to that
    /// stream instead, and that stream is then closed.
    /// </summary>
    private void AppendLogLine(string mystring)
    {
        try
        {

            if (errorWriter == null)
            {
                errorWriter = new StreamWriter(File.Open(GetDataFilePath(UiText.LogFileName), FileMode.Append), Encoding.UTF8);
            }

            if (errorWriter == null)
                return;

            StringBuilder cggBuilder = new StringBuilder();

            cggBuilder.Append(mystring);

            cggBuilder.AppendLine("");

            // The line is written with a line break, so each call adds exactly one line.
            errorWriter.Write(cggBuilder);
            cggBuilder.Clear();

            //Close stream
            errorWriter.Flush();
            // Closing and nulling errorWriter here keeps its use with SaveSeenList consistent:
            // both expect it to be null when they finish.
            errorWriter.Close();

            errorWriter = null;
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }


    /// <summary>
    /// Adds every line of the seen-list file to VisitedUrls, but only while saveHistory is true. A
    /// missing file leaves the set as it was.
    /// </summary>
    private void LoadSeenList()
    {

        try
        {
            if (saveHistory == false)
                return;

            string strFileName = GetDataFilePath(UiText.SeenFileNameForLoad);

            if (!File.Exists(strFileName))
                return;

            foreach (string sLine in File.ReadLines(strFileName))
            {
                // TryAdd skips lines already present, so loading the same file twice adds nothing
                // new.
                VisitedUrls.TryAdd(sLine, "");
            }

            //Reset list each 5 million records..
            if (VisitedUrls.Count < 5000000)
                return;

            // When the set holds 5,000,000 or more entries after loading, it is emptied and
            // replaced. At 4,999,999 it is kept; at 5,000,000 it ends up empty.
            VisitedUrls.Clear();

            VisitedUrls = new ConcurrentDictionary<string, object>();
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Appends to the rows file the grid rows from index savedRowCount up to, but not including,
    /// the last row, then moves savedRowCount past them. Each row is written only once across
    /// calls.
    /// </summary>
    private void SaveRowsIncrement()
    {
        try
        {
            // A call writes nothing when any of these holds: checkCount differs from
            // expectedGridCount, logging is off, the crawl already reports done, or another save
            // is in progress.
            if (checkCount != expectedGridCount)
                return;

            if (autoSaveEnabled == false)
                return;

            if (CheckCrawlState(0))
                return;

            // isRefreshing works as a guard against overlapping calls. It is set before writing
            // and cleared after the writer closes or when an exception is caught.
            if (isRefreshing)
                return;

            //Write one only..
            isRefreshing = true;

            // The rows file is opened in append mode, so the header line from WriteRowsHeader and
            // any earlier increments stay in place.
            if (logWriter == null)
            {
                logWriter = new StreamWriter(File.Open(GetDataFilePath(UiText.RowsFileNameForAppend), FileMode.Append), Encoding.UTF8);
            }

            if (logWriter == null)
            {
                return;
            }

            StringBuilder cggBuilder = new StringBuilder();

            int counter = 0;

            // The loop stops before Rows.Count - 1, which leaves the last grid row out of every
            // write.
            for (int i = savedRowCount; i < resultsGrid.Rows.Count - 1; i++)
            {
                for (int iCol = 0; iCol < resultsGrid.Columns.Count; iCol++)
                {
                    // When a row's first cell is null, none of its cells are written, but the
                    // AppendLine below still adds an empty line for it.
                    if (resultsGrid.Rows[i].Cells[0].Value != null)
                    {
                        // Commas inside values become semicolons so they cannot split a field.
                        // Matches of the line-break pattern followed by Environment.NewLine are
                        // removed, so that each row stays on one line.
                        cggBuilder.Append(resultsGrid.Rows[i].Cells[iCol].Value != null ? Regex.Replace(resultsGrid.Rows[i].Cells[iCol].Value.ToString().Replace(',', ';'), UiText.LineBreakPattern + Environment.NewLine, "") : "");

                        if (iCol < resultsGrid.Columns.Count - 1)
                            cggBuilder.Append(",");
                    }
                }

                cggBuilder.AppendLine("");

                counter += 1;

                // The builder is written out after every 101 rows. The counter reaches 101 before
                // the test lets a write through.
                if (counter <= 100)
                    continue;

                //Write and clear
                logWriter.Write(cggBuilder);
                cggBuilder.Clear();
                counter = 0;
            }

            // This writes whatever remains after the last full batch, which may be nothing.
            logWriter.Write(cggBuilder);
            cggBuilder.Clear();

            //Close stream
            logWriter.Close();
            logWriter = null;

            // savedRowCount becomes Rows.Count - 1, the index of the row that was left out. With 51
            // rows, rows 0 to 49 are written and savedRowCount becomes 50, so the next call starts
            // at row 50.
            isRefreshing = false;

            //Write to file from curr pos
            savedRowCount = resultsGrid.Rows.Count - 1;
        }
        catch (Exception ex)
        {
            // The flag is cleared on failure as well, so one exception does not block every later
            // save.
            isRefreshing = false;
            LogException(ex);
        }
    }

    /// <summary>
    /// Opens the help file named by UiText.HelpFileName. Any exception, such as a missing file,
    /// shows the help-missing message instead.
    /// </summary>
    private void ShowHelp(object sender, EventArgs e)
    {
        try
        {
            Help.ShowHelp(this, UiText.HelpFileName);
        }
        catch (Exception)
        {
            MessageBox.Show(UiText.HelpMissingText, UiText.HelpMissingTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }


    }

    private void HandleCrawlStart(object sender, DoWorkEventArgs e)
    {
    }

    private void HandleCrawlDone(object sender, RunWorkerCompletedEventArgs e)
    {
    }

    /// <summary>
    /// Opens UiText.SupportUrl through the shell. A failure is shown to the user with its message
    /// and is also logged.
    /// </summary>
    private void OpenSupportPage(object sender, EventArgs e)
    {
        try
        {
            //Open Help Url
            Process.Start(UiText.SupportUrl);
        }
        catch (Exception ex)
        {
            MessageBox.Show(UiText.SupportOpenError + ex.Message);

            LogException(ex);
        }
    }
    #endregion

    #endregion

}
