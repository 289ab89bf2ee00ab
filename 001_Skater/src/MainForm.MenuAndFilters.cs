/*
 * Holds the main window's menu handlers and the filtering helpers used while collecting records.
 * The menu commands open help, the settings dialog and the output folder, and shut down the
 * worker. Other commands clear the seen-URL set and history file, reload an earlier results CSV
 * into the grid, and pass URLs picked in an extractor dialog to a direct search. LoadFilters
 * copies the settings text into the keyword lists that MatchesFilters reads. filterMatchMode
 * picks starts-with (0), ends-with (1) or contains (2) matching, so LoadFilters must run before
 * filtering for current lists to apply. IsDateToken checks configured date patterns.
 * AppendToLastCell marshals text onto the grid's UI thread.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;

public partial class MainForm : Form
{
    /// <summary>
    /// Shows the help file named by UiStrings.HelpChmFile. Any exception this throws is reported in
    /// an error box and logged, so it never leaves the menu handler.
    /// </summary>
    private void OpenHelp(object sender, System.EventArgs e)
    {
        try
        {
            Help.ShowHelp(this, UiStrings.HelpChmFile);
        }
        catch (Exception ex)
        {
            MessageBox.Show(UiStrings.HelpErrorString, UiStrings.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            LogError(ex);
        }
    }

    /// <summary>
    /// Only an OK result copies the dialog's values into this form's fields; cancelling leaves
    /// every field unchanged. Exceptions are logged without a message box.
    /// </summary>
    private void ConfigureSettings(object sender, System.EventArgs e)
    {
        try
        {
            if (Settings.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // All arguments are passed by ref and matched by position, so they must stay in
            // GetSettings' parameter order; two swapped fields of the same type would compile and
            // silently receive each other's values. SaveAllConfig runs after this call, so it
            // persists the values just written.
            Settings.GetSettings(ref UseProxy, ref fixedDelaySeconds, ref ExportEnabled, ref RowsPerExport, ref SaveHistory, ref delayMode, ref minDelaySeconds2, ref maxDelaySeconds, ref UseSecondaryAccount, ref UseHeadless, ref SkipDuplicates, ref FilterEnabled, ref SaveImages, ref LinksPerBatch, ref PageTimeoutSeconds, ref MaxDelay, ref WaitSeconds, ref PauseEnabled, ref MinPagesBetweenPauses, ref MaxPagesBetweenPauses, ref MinPauseMinutes, ref MaxPauseMinutes, ref AutoScroll, ref ScrollStep, ref ScrollPauseMs);
            SaveAllConfig();
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// Closes the pipe client first and nulls it so later code sees no client. It then aborts any
    /// running worker thread, which raises ThreadAbortException inside that thread, and closes the
    /// form last.
    /// </summary>
    private void ShutdownWorker(object sender, EventArgs e)
    {

        if (pipeClient != null)
        {
            pipeClient.Close();
            pipeClient = null;
        }
        if (WorkerThread != null)
        {
            WorkerThread.Abort();
        }
        WorkerThread = null;
        this.Close();
    }

    /// <summary>
    /// Builds the log folder path under the shared application-data folder. CreateDirectory does
    /// nothing when the folder already exists, so Process.Start always receives an existing folder
    /// to open in the shell.
    /// </summary>
    private void OpenOutputFolder(object sender, System.EventArgs e)
    {
        try
        {
            string ProjFolder = UiStrings.LogFileFolder;
            string logfolderpath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ProjFolder);
            Directory.CreateDirectory(logfolderpath);                
            Process.Start(logfolderpath);
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// Each hover handler sets one top menu item's text to white and its leave handler sets it back
    /// to black; they write only ForeColor and keep no state.
    /// </summary>
    private void OnFileMenuHover(object sender, EventArgs e)
    {
        fileMenuItem.ForeColor = System.Drawing.Color.White;
    }

    private void OnFileMenuLeave(object sender, EventArgs e)
    {
        fileMenuItem.ForeColor = System.Drawing.Color.Black;
    }

    private void OnEditMenuHover(object sender, EventArgs e)
    {
        viewMenuItem.ForeColor = System.Drawing.Color.White;
    }

    private void OnEditMenuLeave(object sender, EventArgs e)
    {
        viewMenuItem.ForeColor = System.Drawing.Color.Black;
    }
    private void OnViewMenuHover(object sender, EventArgs e)
    {
        editMenuItem.ForeColor = System.Drawing.Color.White;
    }
    private void OnViewMenuLeave(object sender, EventArgs e)
    {
        editMenuItem.ForeColor = System.Drawing.Color.Black;
    }
    /// <summary>
    /// Asks first, and does nothing unless the user answers Yes. SeenUrls is always emptied in
    /// memory, and files are touched only when the storage file exists.
    /// </summary>
    private void ClearSeenUrls(object sender, EventArgs e)
    {
        try
        {
            if (MessageBox.Show(UiStrings.ClearData, UiStrings.MessageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            SeenUrls.Clear();
            // A fresh dictionary replaces the cleared one, so any code still holding the old
            // reference keeps an empty, detached instance.
            SeenUrls = new ConcurrentDictionary<string, object>();
            if (!File.Exists(DataFilePath(UiStrings.OutputstorageFileName)))
            {
                return;
            }
            // Closes any open history writer before the file is recreated and leaves the field
            // null, so later code must open a new writer.
            if(HistoryWriter !=null)
            {
                HistoryWriter.Close();
                HistoryWriter = null;
            }
            // FileMode.Create truncates an existing file to zero length. Closing straight away
            // without writing leaves the stored history emptied.
            HistoryWriter = new StreamWriter(File.Open(DataFilePath(UiStrings.OutputstorageFileName1), FileMode.Create), Encoding.UTF8);
            HistoryWriter.Close();
            HistoryWriter = null;
        }
        catch(Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// Has two paths. When not in direct mode and SUT_IsSignDefaultTime(0) is true, it makes sure
    /// ExportWriter exists by creating or truncating the export file, then closes that writer and
    /// returns. Otherwise it reloads the stored results CSV into the grid and marks its URLs as
    /// seen.
    /// </summary>
    private void ExportResults(object sender, EventArgs e)
    {
        try
        {
            if (!directMode && SUT_IsSignDefaultTime(0))
            {
                if (ExportWriter == null)
                {
                    ExportWriter = new StreamWriter(File.Open(DataFilePath(UiStrings.ExportFileName), FileMode.Create), Encoding.UTF8);
                }
                if (ExportWriter == null)
                {
                    return;
                }
                ExportWriter.Close();
                return;
            }
            // Returns quietly when no results file exists, leaving the grid unchanged.
            string resultspath = DataFilePath(UiStrings.ExistingResultsFileName);
            if (!File.Exists(resultspath))
            {
                return;
            }
            bool headerskipped = false;
            // Collects the column 20 values already in the grid, skipping null cells. Rows shown
            // before the reload are therefore not added a second time. The ConcurrentDictionary is
            // used only as a set.
            int rowcount = resultsGrid.Rows.Count;
            ConcurrentDictionary<string, object> shownurls = new ConcurrentDictionary<string, object>();
            for (int i = 0; i < rowcount; i++)
            {
                if (resultsGrid.Rows[i].Cells[20].Value != null)
                {
                    shownurls.TryAdd(resultsGrid.Rows[i].Cells[20].Value.ToString(), "");
                }
            }
            // Removes every Environment.NewLine sequence from a field, so "Acme\r\nLtd" becomes
            // "AcmeLtd" and an empty field stays empty.
            Func<string, string> cleanvalue = v => v.Length > 0 ? v.Replace(Environment.NewLine, "") : "";
            // ReadLines streams the file one line at a time. The first line that passes the
            // HasRecordFields filter is treated as the header and is dropped through the else
            // branch.
            foreach (string[] fields in File.ReadLines(resultspath).Select(DelegateCache.Instance.SplitCsvLine).Where(DelegateCache.Instance.HasRecordFields))
            {
                // Lines with two or fewer fields also land in the else branch and are skipped. The
                // copy below reads indexes 0 to 21, so a longer record needs at least 22 fields. A
                // record with 3 to 21 fields throws there, which ends the import in the catch;
                // rows added before it stay in the grid.
                if (headerskipped && fields.Length > 2)
                {
                    object[] rowvalues = new object[22];
                    for (int i = 0; i < 22; i++)
                    {
                        rowvalues[i] = cleanvalue(fields[i]);
                    }
                    // A row is shown only if its cleaned column 20 value is new. A URL stored
                    // twice appears once, and only the first row with an empty column 20 is added.
                    if (shownurls.TryAdd(cleanvalue(fields[20]), ""))
                    {
                        resultsGrid.Rows.Add(rowvalues);
                    }
                    // Columns 20 and 21 go into SeenUrls when they are non-empty after newline
                    // removal. This happens whether or not the row was displayed, so reloading
                    // marks every stored URL as already seen.
                    if (fields[20].Replace(Environment.NewLine, "").Length > 0)
                    {
                        SeenUrls.TryAdd(fields[20].Replace(Environment.NewLine, ""), "");
                    }
                    if (fields[21].Replace(Environment.NewLine, "").Length > 0)
                    {
                        SeenUrls.TryAdd(fields[21].Replace(Environment.NewLine, ""), "");
                    }
                }
                else
                {
                    headerskipped = true;
                }
            }
        }
        catch (Exception ex)
        {
            // The box shows DisplayDataError followed directly by the exception text.
            MessageBox.Show(UiStrings.DisplayDataError + ex.Message);
            LogError(ex);
        }
    }

    /// <summary>
    /// Opens the extractor dialog modally. Search starts only on an OK result with at least one
    /// URL, and the dialog's list instance itself is handed to StartDirectURLSearchSetup.
    /// </summary>
    private void ImportUrlList(object sender, EventArgs e)
    {
        UrlExtractorForm frm = new UrlExtractorForm();
        if (frm.ShowDialog() != DialogResult.OK)
        {
            return;
        }
        if(frm.Results.Count <1)
        {
            return;
        }
        List<string> SelUrls = frm.Results;
        StartDirectURLSearchSetup(SelUrls);
    }
    /// <summary>
    /// Tests a name in up to four stages, using the mode chosen by filterMatchMode. Any other
    /// index value matches no case, so every test is skipped and its flag stays true. Matching is
    /// case-sensitive, because LoadFilters trims the entries but does not lowercase them. Empty
    /// entries were dropped there too, which matters because an empty string would match every
    /// name. Any exception, including a null col1 reaching a test, gives false, and a name that no
    /// stage returns for gives true.
    /// </summary>
    private bool MatchesFilters(string col1)
    {
        try
        {
            string hdata = col1;
            bool b = true;
            // Stage one sets b to false when no excludedCompanies entry matches. A miss here does
            // not return false by itself: b only controls the shortcut and the stripping below,
            // and later stages set or return their own result.
            if (excludedCompanies.Count > 0)
            {
                switch (filterMatchMode)
                {
                    case 0:
                        {
                            if (!(excludedCompanies.Any(hdata.StartsWith)))
                            {
                                b = false;
                            }
                            else { }
                        }
                        break;
                    case 1:
                        {
                            if (!(excludedCompanies.Any(hdata.EndsWith)))
                            {
                                b = false;
                            }
                            else { }
                        }
                        break;
                    case 2:
                        {
                            if (!(excludedCompanies.Any(hdata.Contains)))
                            {
                                b = false;
                            }
                            else { }
                        }
                        break;
                }
                // With both includefilter and containfilter on, a stage-one match accepts the name
                // at once, and later lists are never checked.
                if ((b == true) && (Settings.includefilter && Settings.containfilter))
                {
                    return true;
                }
                else if ((b == true))
                {
                    try
                    {
                        // Otherwise, the first matching entry is cut out of hdata, so later stages
                        // test only the remainder. For example, in mode 0 with entry "Mr " and
                        // name "Mr Smith", the later lists see "Smith".
                        bool foundstringmatch = false;
                        foreach (string l1 in excludedCompanies)
                        {
                            switch (filterMatchMode)
                            {
                                case 0:
                                    if (hdata.StartsWith(l1))
                                    {
                                        hdata = hdata.Remove(0, l1.Length);
                                        foundstringmatch = true;
                                    }
                                    else { }
                                    break;
                                case 1:
                                    if (hdata.EndsWith(l1))
                                    {
                                        hdata = hdata.Remove(hdata.Length - l1.Length, l1.Length);
                                        foundstringmatch = true;
                                    }
                                    else { }
                                    break;
                                case 2:
                                    if (hdata.Contains(l1))
                                    {
                                        // Replace removes every occurrence, not just the first. In
                                        // mode 2 with entry "Co", the name "CoCo Co" becomes "  ".
                                        hdata = hdata.Replace(l1, "");
                                        foundstringmatch = true;
                                    }
                                    else { }
                                    break;
                            }
                            // Stops after the first entry that matched, so at most one entry is
                            // removed even when several would match.
                            if (foundstringmatch)
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }
            }
            // Stage two applies only when both flags are on. A match in includedKeywords accepts
            // the name. Otherwise the blockedDomains result decides, when that list has entries.
            // If blockedDomains is empty and no included keyword matched, no later stage applies
            // and the method ends with true.
            if (blockedDomains.Count > 0 || includedKeywords.Count > 0)
            {
                if (Settings.includefilter && Settings.containfilter)
                {
                    b = true;
                    if (includedKeywords.Count > 0)
                    {
                        switch (filterMatchMode)
                        {
                            case 0:
                                if (!(includedKeywords.Any(hdata.StartsWith)))
                                {
                                    b = false;
                                }
                                else { }
                                break;
                            case 1:
                                if (!(includedKeywords.Any(hdata.EndsWith)))
                                {
                                    b = false;
                                }
                                else { }
                                break;
                            case 2:
                                if (!(includedKeywords.Any(hdata.Contains)))
                                {
                                    b = false;
                                }
                                else { }
                                break;
                        }
                        // Returning here means blockedDomains is never checked for names that
                        // match an included keyword.
                        if (b == true)
                        {
                            return true;
                        }
                    }
                    b = true;
                    if (blockedDomains.Count > 0)
                    {
                        switch (filterMatchMode)
                        {
                            case 0:
                                if (!(blockedDomains.Any(hdata.StartsWith)))
                                {
                                    b = false;
                                }
                                else { }
                                break;
                            case 1:
                                if (!(blockedDomains.Any(hdata.EndsWith)))
                                {
                                    b = false;
                                }
                                else { }
                                break;
                            case 2:
                                if (!(blockedDomains.Any(hdata.Contains)))
                                {
                                    b = false;
                                }
                                else { }
                                break;
                        }
                        return b;
                    }
                }
            }
            // Stage three, for containfilter without includefilter: the name must match at least
            // one included keyword, or it is rejected.
            if ((!Settings.includefilter && Settings.containfilter) && includedKeywords.Count > 0)
            {
                switch (filterMatchMode)
                {
                    case 0:
                        if (!(includedKeywords.Any(hdata.StartsWith)))
                        {
                            return false;
                        }
                        else { }
                        break;
                    case 1:
                        if (!(includedKeywords.Any(hdata.EndsWith)))
                        {
                            return false;
                        }
                        else { }
                        break;
                    case 2:
                        if (!(includedKeywords.Any(hdata.Contains)))
                        {
                            return false;
                        }
                        else { }
                        break;
                }

                return true;
            }
            // Stage four, for includefilter without containfilter: the name must match at least
            // one blockedDomains entry, or it is rejected.
            if ((Settings.includefilter && !Settings.containfilter) && blockedDomains.Count > 0)
            {
                switch (filterMatchMode)
                {
                    case 0:
                        if (!(blockedDomains.Any(hdata.StartsWith)))
                        {
                            return false;
                        }
                        else { }
                        break;
                    case 1:
                        if (!(blockedDomains.Any(hdata.EndsWith)))
                        {
                            return false;
                        }
                        else { }
                        break;
                    case 2:
                        if (!(blockedDomains.Any(hdata.Contains)))
                        {
                            return false;
                        }
                        else { }
                        break;
                }
                return true;
            }
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns true only when some configured pattern finds text that splits on '-' into exactly
    /// three parts. One end part must be a four-character value from 1971 to 2027, and the other
    /// end part a two-character value from 1 to 31. A two-character middle part outside 1 to 31
    /// rejects at once. If the first pattern with a match does not give three parts, the loop tries
    /// the next pattern.
    /// </summary>
    private bool IsDateToken(string data)
    {
        DateMatchContext context = new DateMatchContext();
        context.Text = data;
        try
        {
            if (Settings.dateRegexPatterns.Any(context.MatchesDateRegex))
            {
                foreach (string pattern in Settings.dateRegexPatterns)
                {
                    MatchCollection matches = Regex.Matches(context.Text, pattern);
                    if (matches.Count > 0)
                    {
                        // Only the whole first match of the pattern is used; it is lowercased and
                        // trimmed before splitting, and later matches are ignored.
                        string[] existingdate = matches[0].Groups[0].Value.ToLower().Trim().Split('-');
                        bool indexcont = false;
                        int indexcount = 0;
                        if (existingdate.Length == 3)
                        {
                            existingdate[0] = Regex.Replace(existingdate[0], UiStrings.NonDigitPattern, "");
                            existingdate[1] = Regex.Replace(existingdate[1], UiStrings.NonDigitPattern1, "");
                            existingdate[2] = Regex.Replace(existingdate[2], UiStrings.NonDigitPattern2, "");
                            // A middle part of any length other than two is not checked at all. So
                            // cleaned parts "2021", "5", "14" still pass.
                            if (existingdate[1].Length == 2)
                            {
                                if ((Convert.ToInt32(existingdate[1]) > 0 && Convert.ToInt32(existingdate[1]) < 32))
                                {
                                    indexcount = 1;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            // The end parts are read in order, so indexcount becomes 2 if either
                            // end is a valid two-character part. With cleaned parts "2021", "05",
                            // "14", the first sets indexcont, the third sets indexcount to 2, and
                            // the result is true. "14", "05", "2021" passes the same way, while a
                            // year of "2030" fails.
                            switch (existingdate[0].Length)
                            {
                                case 2:
                                    {
                                        if ((Convert.ToInt32(existingdate[0]) > 0 && Convert.ToInt32(existingdate[0]) < 32))
                                        {
                                            indexcount = 2;
                                        }
                                    }
                                    break;
                                case 4:
                                    {
                                        if ((Convert.ToInt32(existingdate[0]) > 1970 && Convert.ToInt32(existingdate[0]) < 2028))
                                        {
                                            indexcont = true;
                                        }
                                    }
                                    break;
                            }
                            switch (existingdate[2].Length)
                            {
                                case 2:
                                    {
                                        if ((Convert.ToInt32(existingdate[2]) > 0 && Convert.ToInt32(existingdate[2]) < 32))
                                        {
                                            indexcount = 2;
                                        }
                                    }
                                    break;
                                case 4:
                                    {
                                        if ((Convert.ToInt32(existingdate[2]) > 1970 && Convert.ToInt32(existingdate[2]) < 2028))
                                        {
                                            indexcont = true;
                                        }
                                    }
                                    break;
                            }
                            return ((indexcount == 2) && indexcont);
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
            // A two- or four-character part that is not an integer makes Convert.ToInt32 throw,
            // and that yields false.
            return false;
        }
        return false;
    }
    /// <summary>
    /// Refreshes the settings singleton, then rebuilds every filter list from its text fields. Each
    /// text is normalised with a configured replacement, split at '\r', and stripped of empty
    /// entries. locationNames, industryNames, hostList, employeeCounts and keywordList are
    /// lowercased, while the three MatchesFilters lists only have their spaces trimmed.
    /// extractedEmails keeps lines exactly as split. companyNames is emptied here and is not
    /// refilled by this method.
    /// </summary>
    private void LoadFilters()
    {
        Settings.GetSettingstoSingleton();
        maxNameLength = Settings.countnum;
        maxTitleLength = Settings.searchmode;
        filterMatchMode = Settings.companysearchoptionsbox;

        // Builds the default search text around the configured count; for example, a count of 25
        // gives vnextbuttonstring + "25" + vnextbuttonstring1.
        defaultSearchText = UiStrings.vnextbuttonstring + maxNameLength + UiStrings.vnextbuttonstring1;
        if (Settings.companyrawnames != null)
        {
            // Unlike the other lists, location names are split on spaces, so every single word
            // becomes a separate lowercased entry.
            string[] patternarray = Regex.Replace(Settings.companyrawnames, UiStrings.ReplacePattern, " ").Split(' ');
            locationNames = new List<string>();
            foreach (string l1 in patternarray.Select(x => x.Trim()).Where(x => IsMeaningfulString(x)))
            {
                locationNames.Add(l1.ToLower());
            }
        }

        // companycatsdata and the three designation strings below are read without a null check.
        // Regex.Replace throws on null input and this method has no catch, so these settings must
        // be non-null.
        string[] companypatterns = Regex.Replace(Settings.companycatsdata, UiStrings.ReplaceLineEnding, UiStrings.ReplaceLineFeed).Split('\r');
        if ((extractedEmails != null && extractedEmails.Any()))
        {
            extractedEmails.Clear();
        }
        foreach (string line in companypatterns.Where(y => y.Length > 0))
        {
            extractedEmails.Add(line);
        }
        if (excludedCompanies != null && excludedCompanies.Any())
        {
            excludedCompanies.Clear();
        }
        foreach (string line in Regex.Replace(Settings.companydesignationsdata, UiStrings.ReplaceDesigLines, UiStrings.ReplaceDesigLineFeed).Split('\r').Where(y => y.Length > 0))
        {
            excludedCompanies.Add(line.Trim());
        }
        if (includedKeywords != null && includedKeywords.Any())
        {
            includedKeywords.Clear();
        }
        foreach (string line in Regex.Replace(Settings.companydesignationContain, UiStrings.ReplaceDesigContainLines, UiStrings.ReplaceDesigContainLineFeed).Split('\r').Where(y => y.Length > 0))
        {
            includedKeywords.Add(line.Trim());
        }
        if (blockedDomains != null && blockedDomains.Any())
        {
            blockedDomains.Clear();
        }
        foreach (string line in Regex.Replace(Settings.companydesignationNotContain, UiStrings.ReplaceDesigNotContainLines, UiStrings.ReplaceDesigNotContainLineFeed).Split('\r').Where(y => y.Length > 0))
        {
            blockedDomains.Add(line.Trim());
        }

        if (Settings.companydomainnames != null)
        {
            string[] patternarray = Regex.Replace(Settings.companydomainnames, UiStrings.ReplaceDomainLines, UiStrings.ReplaceDomainLineFeed).Split('\r');
            industryNames = new List<string>();
            foreach (string line in patternarray.Select(x => x.Trim()).Where(y => y.Length > 0))
            {
                industryNames.Add(line.ToLower());
            }
        }
        if (hostList != null && hostList.Any())
        {
            hostList.Clear();
        }
        if (Settings.dateIndexPattern != null)
        {
            string[] iccolumns = Regex.Replace(Settings.dateIndexPattern.ToLower(), UiStrings.ReplaceIndexLines, UiStrings.ReplaceNewLine).Split('\r');
            // hostList is rebuilt only when a pattern is configured; otherwise it stays cleared
            // from the step above.
            hostList = iccolumns.Select(x => x.Trim()).Where(x => IsMeaningfulString(x)).ToList();
        }
        if (companyNames != null && companyNames.Any())
        {
            companyNames.Clear();
        }
        if (employeeCounts != null && employeeCounts.Any())
        {
            employeeCounts.Clear();
        }
        if (keywordList != null && keywordList.Any())
        {
            keywordList.Clear();
        }

        if (Settings.companysearchnames != null)
        {
            List<string> cmd = Regex.Replace(Settings.companysearchnames.ToLower(), UiStrings.ReplaceNamesLines, UiStrings.ReplaceNamesNewLine)
                .Split('\r')
                .Select(x => x.Trim())
                .Where(x => IsMeaningfulString(x))
                .ToList();
            // Leaves null rather than an empty list when no entry survives, so readers of
            // employeeCounts and keywordList must treat null as empty.
            employeeCounts = cmd.Any() ? cmd : null;
        }
        if (Settings.companysearchdesg != null)
        {
            List<string> cmd = Regex.Replace(Settings.companysearchdesg.ToLower(), UiStrings.ReplaceDesigsLines, UiStrings.ReplaceDesigsNewLine)
                .Split('\r')
                .Select(x => x.Trim())
                .Where(x => IsMeaningfulString(x))
                .ToList();
            keywordList = cmd.Any() ? cmd : null;
        }
    }
    /// <summary>
    /// Does nothing until LastRowIndex is set. Invoke runs AppendCellText on the grid's UI thread
    /// and blocks the caller until it finishes, so worker threads can call this. Every exception is
    /// swallowed, for example when the grid's handle no longer exists during shutdown.
    /// </summary>
    private void AppendToLastCell(string data, bool showmessage = true)
    {
        GridCellUpdater adv = new GridCellUpdater();
        adv.Owner = this;
        adv.UseAltRow = showmessage;
        adv.ValueToAppend = data;
        try
        {
            if ((LastRowIndex != -1))
            {
                resultsGrid.Invoke(new MethodInvoker(adv.AppendCellText));
            }
        }
        catch (Exception)
        {
        }

    }
}
