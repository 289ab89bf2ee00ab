/*
 * The main form's menu, tool-strip and button handlers: the help file, the header line of a new
 * results file, registration and key entry, the grid rules dialog, the panel and view toggles,
 * saved-address loading, column widening and narrowing, the address box, the registration state
 * shown and the update check.
 */
using LinkedInCompanyExtractor.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

public partial class MainForm : Form
{
    /// <summary>
    /// Handles the main form's menu, button and background-worker events. Results-file preparation
    /// writes the grid's column headers as one comma-separated line and resets the export start
    /// row. Registration compares crawler.Activate() with StopCounter, may show the key dialog and
    /// fetch remote notices, and ends in UpdateRegistrationState, which sets toolbar state and
    /// clipboard copy mode and starts crawlWorker when registered. The rules dialog edits or
    /// deletes grid rows in place, view toggles swap which panel shares space with the grid before
    /// calling ArrangePanels, and the width buttons save ExtraColumnWidth through
    /// crawler.WriteConfig. The update check runs as a DoWork handler, compares the first reply
    /// field with the current version, and routes each UI step through Invoke.
    /// </summary>
    private void OpenHelp2(object sender, EventArgs e)
    {
        try
        {
            Help.ShowHelp(this, UiStrings.HelpFile);
        }
        catch (Exception)
        {
            MessageBox.Show(UiStrings.HelpErrorText, UiStrings.HelpErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }

    private void StartResultsFile()
    {
        try
        {
            // The profile view is reset before the ExportEnabled check, so it happens even when no
            // results file is written.
            profileView.Reset();
            if (!ExportEnabled)
            {
                return;
            }
            // Any writer still open from an earlier export is closed and cleared, so no stale
            // writer outlives the new file.
            if (ExportWriter != null)
            {
                ExportWriter.Close();
                ExportWriter = null;
            }
            PrepareExportFile();
            // FileMode.Create truncates an existing file, so earlier results are discarded.
            // Encoding.UTF8 makes StreamWriter emit a byte-order mark first.
            StreamWriter writer = new StreamWriter(File.Open(DataFilePath(UiStrings.ExportFileName), FileMode.Create), Encoding.UTF8);
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < resultsGrid.Columns.Count; i++)
            {
                // A comma follows every header except the last, so headers A, B and C give
                // "A,B,C". The header text is written as is, without quoting.
                stringBuilder.Append((i != resultsGrid.Columns.Count - 1) ? (resultsGrid.Columns[i].HeaderText + ",") : resultsGrid.Columns[i].HeaderText);
            }
            stringBuilder.AppendLine("");
            writer.Write(stringBuilder);
            stringBuilder.Clear();
            writer.Close();
            // The export row position starts over at zero to match the freshly written file, which
            // holds only the header line.
            ExportStartRow = 0;
        }
        catch (Exception e)
        {
            // Failures are logged and not rethrown, so the caller carries on without a results
            // file.
            LogError(e);
        }
    }

    private void OnRegisterClicked(object sender, EventArgs e)
    {
        TryRegister();
    }

    /// <summary>
    /// Queries crawler.Activate() again after each step that might change it rather than reusing
    /// the first result. A mismatch with StopCounter shows the key dialog. A match with no dialog
    /// shown yet, and the toolbar still on the trial text, takes the trial branch: registration is
    /// extended by daysRemaining and the key dialog is shown. Any other match just refreshes the
    /// registration state. A mismatch that remains after the dialog changes nothing.
    /// </summary>
    private void TryRegister()
    {
        try
        {
            // Records that the key dialog has already been shown in this call, which keeps the
            // trial branch from running as well.
            bool flag = false;
            if (crawler.Activate() != StopCounter)
            {
                flag = true;
                ShowKeyEntryDialog();
            }
            // Asked again because the key dialog and the notice fetch it triggers call into
            // crawler between the two checks.
            if (crawler.Activate() == StopCounter)
            {
                if (!flag && loadToolButton.Text == UiStrings.TrialButtonText)
                {
                    // daysRemaining is cast to short, so values above 32767 would wrap rather than
                    // pass through intact.
                    crawler.EnhanceRegisteration((short)daysRemaining);
                    if (crawler.Activate() == StopCounter)
                    {
                        UpdateRegistrationState();
                        isCaptchaSolving = true;
                    }
                    // Shown whether or not the extension above made activation match.
                    ShowKeyEntryDialog();
                }
                else
                {
                    UpdateRegistrationState();
                }
            }
        }
        catch (Exception e)
        {
            LogError(e);
        }
    }

    private void ShowKeyEntryDialog()
    {
        // The same crawler.GetWorkerProc2() value is appended to the notice URL as the machine
        // parameter in FetchNotices.
        KeyEntryDialog dialog = new KeyEntryDialog(crawler.GetWorkerProc2(), UiStrings.KeyDialogTitle);
        // The days-left message is added only for a positive count; 5 days gives prefix + "5" +
        // suffix, and 0 shows the dialog without it.
        if (daysRemaining > 0)
        {
            dialog.SetMessage(UiStrings.DaysLeftPrefix + daysRemaining + UiStrings.DaysLeftSuffix);
        }
        base.DialogResult = dialog.ShowDialog();
        if (base.DialogResult == DialogResult.OK)
        {
            // Only an OK result sends the key on, starting at attempt 0 (the primary URL). The
            // bool result is not used here.
            FetchNotices(0, dialog.EnteredKey);
        }
    }

    /// <summary>
    /// Attempt 0 uses the primary notice URL and attempt 1 the backup. An empty reply moves to the
    /// backup. An exception on attempt 0 retries on the backup but still returns false, while on
    /// attempt 1 it shows the error. A reply without the notice marker returns true with nothing
    /// changed.
    /// </summary>
    private bool FetchNotices(int attempt, string key)
    {
        try
        {
            // These ServicePointManager settings are process-wide and stay in force for every
            // later request, not just this one.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // The URL is built from the chosen base, then the key, the machine parameter name, the
            // GetWorkerProc2() value and the fixed suffix.
            Stream stream = new WebClient
            {
                UseDefaultCredentials = true,
                Headers = { { UiStrings.NoticeHeaderName, UiStrings.NoticeHeaderValue } }
            }.OpenRead(((attempt == 0) ? UiStrings.PrimaryNoticeUrl : UiStrings.BackupNoticeUrl) + key + UiStrings.NoticeMachineParam + crawler.GetWorkerProc2() + UiStrings.NoticeUrlSuffix);
            if (stream == null)
            {
                return false;
            }
            string text = new StreamReader(stream).ReadToEnd();
            stream.Close();
            if (string.IsNullOrEmpty(text))
            {
                return FetchNotices(1, key);
            }
            // Only a reply containing the marker is parsed. It is split into lines first, and each
            // line is then split into fields.
            if (text.Contains(UiStrings.NoticeMarker))
            {
                string[] array = text.Split(new string[1]
                {
                    UiStrings.NoticeLineSeparator
                }, StringSplitOptions.None);
                foreach (string text2 in array)
                {
                    string[] array2 = text2.Split(fieldSeparators, StringSplitOptions.None);
                    // Lines with three or fewer fields are skipped. The code branches read fields
                    // 3, 4 and 5, so an index error would end parsing and go to the retry path.
                    if (array2.Length <= 3)
                    {
                        continue;
                    }
                    // Cleared for every line that passes the length check, whatever its code.
                    lastReplyLine = "";
                    string code = array2[0];
                    // Any of five codes sets the connection, marks the app unregistered and shows
                    // field 5 as the text and field 4 as the caption. One reply can trigger this
                    // more than once.
                    if (code == UiStrings.DisableCode1 || code == UiStrings.DisableCode2 || code == UiStrings.DisableCode3 || code == UiStrings.DisableCode4 || code == UiStrings.DisableCode5)
                    {
                        crawler.setConnection(connectionId);
                        UpdateRegistrationState(registered: false);
                        MessageBox.Show(array2[5], array2[4], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (code == UiStrings.AppKeyCode)
                    {
                        // The app-key code stores field 3 on the crawler.
                        crawler.SetRKApp = array2[3];
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // The backup attempt is the last one: its failure is reported to the user instead of
            // recursing again.
            if (attempt == 1)
            {
                MessageBox.Show(UiStrings.ConnectionErrorPrefix + ex.Message);
            }
            else
            {
                FetchNotices(1, key);
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Applies the text rules from headerCollector to every grid row but the last. ActionIndex
    /// picks the action: 0 removes the rule text, 1 prefixes each rule, 2 appends each rule, 3
    /// deletes rows containing a rule and 4 deletes rows with an empty cell. ColumnIndex 0 means
    /// every column. Any other value picks the first column whose header equals
    /// headerNames[ColumnIndex - 1]. Any exception is swallowed.
    /// </summary>
    private void ApplySplitRules(object sender, EventArgs e)
    {
        try
        {
            // With fewer than two rows there is nothing to process, because the loop below always
            // leaves out the last row.
            if (resultsGrid.Rows.Count < 2)
            {
                MessageBox.Show(UiStrings.NoRowsMessage, UiStrings.NoRowsTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (headerCollector.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // Splitting on '\r' and trimming also strips the '\n' of each CRLF pair. After the
            // pattern replacement, "foo\r\nbar\r\n" splits into "foo", "\nbar" and "\n", trims to
            // "foo", "bar" and "", and keeps "foo" and "bar".
            List<string> list = Regex.Replace(headerCollector.RulesText, UiStrings.RulesPattern, UiStrings.RulesReplacement).Split('\r').Select((string line) => line.Trim()).Where((string line) => line != "")
                .Select((string line) => line.Replace("\r\n", "").Trim())
                .ToList();
            // Upper bound of the row loop. It is lowered on each deletion so the loop still stops
            // before the last row.
            int num = resultsGrid.Rows.Count - 1;
            for (int i = 0; i < num; i++)
            {
                switch (headerCollector.ActionIndex)
                {
                    case 0:
                        {
                            for (int k = 0; k < resultsGrid.ColumnCount; k++)
                            {
                                if (headerCollector.ColumnIndex == 0)
                                {
                                    // The query is deferred and re-reads the cell for each rule,
                                    // so removals build on one another. With "a-b-c" and rules "-"
                                    // then "b", the cell becomes "abc" and then "ac".
                                    foreach (string item2 in from rule in list
                                                             where resultsGrid.Rows[i].Cells[k].Value != null
                                                             where resultsGrid.Rows[i].Cells[k].Value.ToString().Contains(rule)
                                                             select resultsGrid.Rows[i].Cells[k].Value.ToString().Replace(rule, ""))
                                    {
                                        resultsGrid.Rows[i].Cells[k].Value = item2;
                                    }
                                    // In all-columns mode every column is processed, so the column
                                    // loop continues.
                                    continue;
                                }
                                // The double negative means the header matches. Only the first
                                // matching column is handled, because each path below ends in
                                // break.
                                if (!(headerNames[headerCollector.ColumnIndex - 1] != resultsGrid.Columns[k].HeaderText))
                                {
                                    // A null or empty target cell stops the column scan for this
                                    // row, leaving the row unchanged.
                                    if (resultsGrid.Rows[i].Cells[k].Value == null || (resultsGrid.Rows[i].Cells[k].Value.Equals("") && resultsGrid.Rows[i].Cells[k].Value.Equals("")))
                                    {
                                        break;
                                    }
                                    foreach (string item3 in from rule in list
                                                             where resultsGrid.Rows[i].Cells[k].Value.ToString().Contains(rule)
                                                             select resultsGrid.Rows[i].Cells[k].Value.ToString().Replace(rule, ""))
                                    {
                                        resultsGrid.Rows[i].Cells[k].Value = item3;
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    case 1:
                        {
                            for (int l = 0; l < resultsGrid.ColumnCount; l++)
                            {
                                if (headerCollector.ColumnIndex == 0)
                                {
                                    // Each rule is prefixed in list order, so rules "x" and "y"
                                    // turn "v" into "x v" and then "y x v". A null cell takes the
                                    // first rule alone and then grows from there.
                                    foreach (string item4 in list)
                                    {
                                        if (resultsGrid.Rows[i].Cells[l].Value != null)
                                        {
                                            resultsGrid.Rows[i].Cells[l].Value = item4 + " " + resultsGrid.Rows[i].Cells[l].Value;
                                        }
                                        else
                                        {
                                            resultsGrid.Rows[i].Cells[l].Value = item4;
                                        }
                                    }
                                    continue;
                                }
                                if (!(headerNames[headerCollector.ColumnIndex - 1] != resultsGrid.Columns[l].HeaderText))
                                {
                                    foreach (string item5 in list)
                                    {
                                        if (resultsGrid.Rows[i].Cells[l].Value != null)
                                        {
                                            resultsGrid.Rows[i].Cells[l].Value = item5 + " " + resultsGrid.Rows[i].Cells[l].Value;
                                        }
                                        else
                                        {
                                            resultsGrid.Rows[i].Cells[l].Value = item5;
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    case 2:
                        {
                            for (int j = 0; j < resultsGrid.ColumnCount; j++)
                            {
                                if (headerCollector.ColumnIndex == 0)
                                {
                                    // Each rule is appended in list order, so rules "x" and "y"
                                    // turn "v" into "v x" and then "v x y".
                                    foreach (string item6 in list)
                                    {
                                        if (resultsGrid.Rows[i].Cells[j].Value != null)
                                        {
                                            resultsGrid.Rows[i].Cells[j].Value = resultsGrid.Rows[i].Cells[j].Value + " " + item6;
                                        }
                                        else
                                        {
                                            resultsGrid.Rows[i].Cells[j].Value = item6;
                                        }
                                    }
                                    continue;
                                }
                                if (!(headerNames[headerCollector.ColumnIndex - 1] != resultsGrid.Columns[j].HeaderText))
                                {
                                    foreach (string item7 in list)
                                    {
                                        if (resultsGrid.Rows[i].Cells[j].Value != null)
                                        {
                                            resultsGrid.Rows[i].Cells[j].Value = resultsGrid.Rows[i].Cells[j].Value + " " + item7;
                                        }
                                        else
                                        {
                                            resultsGrid.Rows[i].Cells[j].Value = item7;
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    case 3:
                        {
                            bool flag = false;
                            for (int m = 0; m < resultsGrid.ColumnCount; m++)
                            {
                                if (headerCollector.ColumnIndex == 0)
                                {
                                    // Only Any() matters here: a row is marked for deletion as
                                    // soon as one cell holds any rule text. The Replace result is
                                    // never kept.
                                    if ((from rule in list
                                         where resultsGrid.Rows[i].Cells[m].Value != null
                                         where resultsGrid.Rows[i].Cells[m].Value.ToString().Contains(rule)
                                         select resultsGrid.Rows[i].Cells[m].Value.ToString().Replace(rule, "")).Any())
                                    {
                                        flag = true;
                                        break;
                                    }
                                    continue;
                                }
                                // In single-column mode the matching cell must be non-null and
                                // non-empty and contain a rule. A non-matching column or a miss
                                // just moves on to the next column.
                                if (!(headerNames[headerCollector.ColumnIndex - 1] != resultsGrid.Columns[m].HeaderText) && resultsGrid.Rows[i].Cells[m].Value != null && (!resultsGrid.Rows[i].Cells[m].Value.Equals("") || !resultsGrid.Rows[i].Cells[m].Value.Equals("")) && (from rule in list
                                                                                                                                                                                                                                                       where resultsGrid.Rows[i].Cells[m].Value.ToString().Contains(rule)
                                                                                                                                                                                                                                                       select resultsGrid.Rows[i].Cells[m].Value.ToString().Replace(rule, "")).Any())
                                {
                                    flag = true;
                                    break;
                                }
                            }
                            // After RemoveAt the next row shifts into index i, so i and num both
                            // drop by one. With rows 0 to 4 (num 4), deleting row 1 sets i to 0,
                            // so the loop revisits index 1 next with num 3.
                            if (flag && resultsGrid.RowCount > 1)
                            {
                                resultsGrid.Rows.RemoveAt(i);
                                num--;
                                i--;
                            }
                            break;
                        }
                    case 4:
                        {
                            bool flag = false;
                            // The last two columns are never checked for emptiness, including when
                            // the chosen column is one of them.
                            for (int j = 0; j < resultsGrid.ColumnCount - 2; j++)
                            {
                                if (headerCollector.ColumnIndex == 0)
                                {
                                    string value;
                                    if (resultsGrid.Rows[i].Cells[j].Value != null)
                                    {
                                        value = resultsGrid.Rows[i].Cells[j].Value.ToString();
                                    }
                                    else
                                    {
                                        value = string.Empty;
                                    }
                                    // In all-columns mode a null, empty or whitespace-only cell
                                    // marks the row for deletion.
                                    if ((value ?? "").Trim() != string.Empty)
                                    {
                                        continue;
                                    }
                                    flag = true;
                                    break;
                                }
                                // The chosen column counts as empty only when it is null or
                                // exactly "". Whitespace alone keeps the row.
                                if (!(headerNames[headerCollector.ColumnIndex - 1] != resultsGrid.Columns[j].HeaderText) && (resultsGrid.Rows[i].Cells[j].Value == null || resultsGrid.Rows[i].Cells[j].Value.Equals("")))
                                {
                                    flag = true;
                                    break;
                                }
                            }
                            // Same shift-back as in the rule-match deletion: the following row is
                            // checked at the same index.
                            if (flag && resultsGrid.RowCount > 1)
                            {
                                resultsGrid.Rows.RemoveAt(i);
                                num--;
                                i--;
                            }
                            break;
                        }
                }
            }
        }
        catch
        {
        }
    }

    private void OpenLinkedInSite(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiStrings.LinkedInUrl);
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    private void TogglePanel2(object sender, EventArgs e)
    {
        try
        {
            // The button text names the action the next click performs. Both branches re-run
            // ArrangePanels so the layout follows the new split.
            if (mainSplit.Panel2Collapsed)
            {
                mainSplit.Panel2Collapsed = false;
                browseButton.Text = UiStrings.HidePanelText;
                ArrangePanels(null, null);
            }
            else
            {
                mainSplit.Panel2Collapsed = true;
                browseButton.Text = UiStrings.ShowPanelText;
                ArrangePanels(null, null);
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    private void ShowGoogleView(object sender, EventArgs e)
    {
        try
        {
            // The Google panel is always hidden. The grid then trades places with the LinkedIn
            // panel, and cancelButton shows the icon of the view not on screen.
            googlePanel.Visible = false;
            reportButton.BackgroundImage = Resources.google;
            if (resultsGrid.Visible)
            {
                linkedInPanel.Visible = true;
                resultsGrid.Visible = false;
                cancelButton.BackgroundImage = Resources.grid_16;
            }
            else
            {
                linkedInPanel.Visible = false;
                resultsGrid.Visible = true;
                cancelButton.BackgroundImage = Resources.linkedin_16;
            }
            ArrangePanels(null, null);
        }
        catch (Exception)
        {
        }
    }

    private void SaveSettingsAndExit(object sender, EventArgs e)
    {
        // Nothing is written unless the user answers Yes.
        if (MessageBox.Show(UiStrings.SaveConfirmText, UiStrings.SaveConfirmTitle, MessageBoxButtons.YesNo) != DialogResult.Yes)
        {
            return;
        }
        try
        {
            // A fixed value goes into the save config file before the application exits. On
            // failure the full exception is shown and the form stays open.
            crawler.WriteConfig(UiStrings.SaveSection, UiStrings.SaveKey, UiStrings.SaveValue, DataFilePath(UiStrings.SaveConfigFile));
            Application.Exit();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.ToString());
        }
    }

    private void LoadSavedData(object sender, EventArgs e)
    {
        // Reads the saved entry with an empty default, so a missing entry gives "".
        string text = crawler.ReadConfig(UiStrings.LoadSection, UiStrings.LoadKey, "", 10000u, DataFilePath(UiStrings.LoadConfigFile));
        // A trimmed value of 20 characters or fewer counts as no saved data. Only a longer value
        // is navigated to.
        if (text.Trim().Length <= 20)
        {
            MessageBox.Show(UiStrings.NoSavedDataText);
        }
        else
        {
            NavigateTo(text);
        }
    }

    private void UpdateHotCursor(object sender, MouseEventArgs e)
    {
        // Each hot area covers 7 pixels across (X to X + 6 inclusive) and 21 down (Y to Y + 20).
        // Outside all three, this handler leaves the cursor as it is.
        if (firstHotArea.X <= e.X && firstHotArea.X + 6 >= e.X && firstHotArea.Y <= e.Y && firstHotArea.Y + 20 >= e.Y)
        {
            Cursor.Current = Cursors.Hand;
        }
        else if (bottomGridBounds.X <= e.X && bottomGridBounds.X + 6 >= e.X && bottomGridBounds.Y <= e.Y && bottomGridBounds.Y + 20 >= e.Y)
        {
            Cursor.Current = Cursors.Hand;
        }
        else if (middleGridBounds.X <= e.X && middleGridBounds.X + 6 >= e.X && middleGridBounds.Y <= e.Y && middleGridBounds.Y + 20 >= e.Y)
        {
            Cursor.Current = Cursors.Hand;
        }
    }

    private void OpenSupportPage(object sender, EventArgs e)
    {
        Process.Start(UiStrings.SupportUrl);
    }

    private void WidenColumns(object sender, EventArgs e)
    {
        try
        {
            // Grows before the grid check, so the extra width rises even when there are no
            // columns. In that case it is not saved.
            ExtraColumnWidth += 15;
            if (resultsGrid == null || resultsGrid.ColumnCount <= 0)
            {
                return;
            }
            // Shares the grid width less 65 pixels among 16 columns: a width of 865 gives 800 / 16
            // = 50, plus an extra 15 makes each column 65.
            int num = (resultsGrid.Width - 65) / 16;
            // Exactly 16 columns are set. A grid with fewer columns throws here, the save below is
            // skipped and the error is shown.
            for (int i = 0; i < 16; i++)
            {
                resultsGrid.Columns[i].Width = num + ExtraColumnWidth;
            }
            crawler.WriteConfig(UiStrings.WidenSection, UiStrings.WidenKey, ExtraColumnWidth.ToString(), DataFilePath(UiStrings.WidenConfigFile));
            // Centres the overlay in the footer: a 600-wide footer and a 200-wide overlay give
            // Left = 300 - 100 = 200.
            overlayPanel.Left = footerPanel.ClientRectangle.Width / 2 - overlayPanel.Width / 2;
            overlayPanel.Top = footerPanel.ClientRectangle.Height / 2 - overlayPanel.Height / 2;
        }
        catch (Exception ex)
        {
            MessageBox.Show(UiStrings.WidenErrorPrefix + ex.Message);
        }
    }

    private void NarrowColumns(object sender, EventArgs e)
    {
        try
        {
            // Lowers the width only while it is positive, so from 0 it stays 0. A loaded value
            // such as 10 that is not a multiple of 15 would still drop to -5.
            if (ExtraColumnWidth > 0)
            {
                ExtraColumnWidth -= 15;
            }
            // Unlike widening, the width change and the save both sit inside the grid check.
            if (resultsGrid != null && resultsGrid.ColumnCount > 0)
            {
                int num = (resultsGrid.Width - 65) / 16;
                for (int i = 0; i < 16; i++)
                {
                    resultsGrid.Columns[i].Width = num + ExtraColumnWidth;
                }
                crawler.WriteConfig(UiStrings.NarrowSection, UiStrings.NarrowKey, ExtraColumnWidth.ToString(), DataFilePath(UiStrings.NarrowConfigFile));
                overlayPanel.Left = footerPanel.ClientRectangle.Width / 2 - overlayPanel.Width / 2;
                overlayPanel.Top = footerPanel.ClientRectangle.Height / 2 - overlayPanel.Height / 2;
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(UiStrings.NarrowErrorPrefix + ex.Message);
        }
    }

    private void OnModeChanged(object sender, EventArgs e)
    {
        // A set isSwitchingMode flag absorbs exactly one selection change: the flag is cleared and
        // no navigation happens.
        if (isSwitchingMode)
        {
            isSwitchingMode = false;
        }
        else
        {
            // Index 1 picks the alternate URL. Every other index, including -1 for no selection,
            // picks the default.
            NavigateTo(modeComboBox.SelectedIndex == 1 ? UiStrings.AlternateModeUrl : UiStrings.DefaultModeUrl);
        }
    }

    private void SearchFromTextBox(object sender, EventArgs e)
    {
        try
        {
            // Blank or whitespace-only input is ignored. Otherwise the trimmed text goes to
            // NavigateTo, and any exception is swallowed.
            if (urlTextBox.Text.Trim() != "")
            {
                NavigateTo(urlTextBox.Text.Trim());
            }
        }
        catch (Exception)
        {
        }
    }

    private void OnPlaceholderClick(object sender, EventArgs e)
    {
    }

    private void SearchOnEnterKey(object sender, KeyEventArgs e)
    {
        // Only Enter triggers the search. Other keys return before the text box is read.
        if (e.KeyCode != Keys.Return)
        {
            return;
        }
        try
        {
            if (urlTextBox.Text.Trim() != "")
            {
                NavigateTo(urlTextBox.Text.Trim());
            }
        }
        catch (Exception)
        {
        }
    }

    private void OpenProjectPage(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiStrings.ProjectUrl);
        }
        catch (Exception)
        {
        }
    }

    private void ShowLinkedInView(object sender, EventArgs e)
    {
        try
        {
            // Mirrors ShowGoogleView: the LinkedIn panel is always hidden and the grid trades
            // places with the Google panel, with reportButton showing the other view's icon.
            linkedInPanel.Visible = false;
            cancelButton.BackgroundImage = Resources.linkedin_16;
            if (resultsGrid.Visible)
            {
                googlePanel.Visible = true;
                resultsGrid.Visible = false;
                reportButton.BackgroundImage = Resources.grid_16;
            }
            else
            {
                googlePanel.Visible = false;
                resultsGrid.Visible = true;
                reportButton.BackgroundImage = Resources.google;
            }
            ArrangePanels(null, null);
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Called both from the UI thread and from elsewhere, so the grid's clipboard setting is
    /// changed through Invoke when required. Registered mode enables copying without headers, sets
    /// RunCounter to StopCounter and starts crawlWorker if it is idle. Unregistered mode sets WLV
    /// to 1, zeroes the days left, restores RunCounter from initialRegistrationState and disables
    /// copying.
    /// </summary>
    private void UpdateRegistrationState(bool registered = true, bool checkExpiry = false, string dateText = "")
    {
        if (registered)
        {
            loadToolButton.Image = Resources.registered;
            loadToolButton.Text = UiStrings.RegisteredText;
            loadToolButton.ToolTipText = UiStrings.RegisteredToolTip;
            lastStatusText = crawler.GetWorkerProc();
            allDoneMessage = crawler.xAllDone;
            if (checkExpiry)
            {
                // The start date is today, built from zero-padded year, month and day and parsed
                // with TodayFormat, unless dateText is supplied and parsed with DateFormat.
                DateTime startDate = (!(dateText != "")) ? DateTime.ParseExact(DateTime.Now.Year.ToString().PadLeft(4, '0') + DateTime.Now.Month.ToString().PadLeft(2, '0') + DateTime.Now.Day.ToString().PadLeft(2, '0'), UiStrings.TodayFormat, CultureInfo.InvariantCulture) : DateTime.ParseExact(dateText, UiStrings.DateFormat, CultureInfo.InvariantCulture);
                // The expiry date is the 8 characters from index 13 of lastStatusText, so that
                // text needs at least 21 characters or this throws to the caller.
                TimeSpan timeSpan = DateTime.ParseExact(lastStatusText.Substring(13, 8), UiStrings.ExpiryFormat, CultureInfo.InvariantCulture) - startDate;
                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // one: 3.6 days gives 4 and 2.5 gives 2. Negative or zero results then clamp to 0.
                daysRemaining = Convert.ToInt32(timeSpan.TotalDays);
                if (daysRemaining < 1)
                {
                    daysRemaining = 0;
                }
                // Any count under 7, including 0, shows the expiry warning.
                if (daysRemaining < 7)
                {
                    Invoke(new MethodInvoker(delegate
                    {
                        MessageBox.Show(ActiveForm, UiStrings.ExpiryWarningPrefix + daysRemaining + UiStrings.ExpiryWarningSuffix, UiStrings.ExpiryWarningTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }));
                }
            }
            RunCounter = StopCounter;
            if (resultsGrid.InvokeRequired)
            {
                resultsGrid.Invoke(new MethodInvoker(delegate
                {
                    resultsGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
                }));
            }
            else
            {
                resultsGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            }
            if (!crawlWorker.IsBusy)
            {
                crawlWorker.RunWorkerAsync();
            }
        }
        else
        {
            loadToolButton.Image = Resources.Registration;
            loadToolButton.Text = UiStrings.UnregisteredText;
            loadToolButton.ToolTipText = UiStrings.UnregisteredToolTip;
            crawler.WLV = 1;
            daysRemaining = 0;
            RunCounter = initialRegistrationState;
            if (resultsGrid.InvokeRequired)
            {
                resultsGrid.Invoke(new MethodInvoker(delegate
                {
                    resultsGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
                }));
            }
            else
            {
                resultsGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            }
        }
    }

    private void CheckForUpdatesManually(object sender, EventArgs e)
    {
        // isFormLoaded marks this run as manual, so CheckForUpdates reports "up to date" as well.
        // It is set only if loginWorker was idle and actually starts.
        if (!loginWorker.IsBusy)
        {
            isFormLoaded = true;
            loginWorker.RunWorkerAsync();
        }
    }

    private static bool IsNewerVersion(string version)
    {
        try
        {
            string[] array = version.Split('.');
            string[] array2 = UiStrings.CurrentVersion.Split('.');
            int num = array.Length;
            // An identical string is never newer, so the parsing below is skipped.
            if (array.Length == array2.Length && version == UiStrings.CurrentVersion)
            {
                return false;
            }
            // num becomes the longer length, but the loop breaks at the first index missing from
            // either array.
            if (array.Length < array2.Length)
            {
                num = array2.Length;
            }
            for (int i = 0; i < num; i++)
            {
                if (array.Length > i && array2.Length > i)
                {
                    int num2 = Convert.ToInt32(array[i]);
                    int num3 = Convert.ToInt32(array2[i]);
                    if (num2 > num3)
                    {
                        return true;
                    }
                    if (num2 < num3)
                    {
                        return false;
                    }
                    continue;
                }
                break;
            }
            // Reached only when every shared part is equal. More parts in the remote version then
            // count as newer.
            if (array.Length > array2.Length)
            {
                return true;
            }
        }
        catch
        {
            return false;
        }
        return false;
    }

    /// <summary>
    /// A DoWork handler, so it runs off the UI thread and every UI change goes through Invoke.
    /// Field 0 of the reply is the version. A newer version shows field 2 as the message and opens
    /// the download page. Otherwise a non-empty field 3 shows a notice, and failing that a manual
    /// check reports "up to date". All exceptions, network failures included, are swallowed, and
    /// isFormLoaded then stays set.
    /// </summary>
    private void CheckForUpdates(object sender, DoWorkEventArgs e)
    {
        try
        {
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            Stream stream = new WebClient
            {
                UseDefaultCredentials = true,
                Headers = { { UiStrings.UpdateHeaderName, UiStrings.UpdateHeaderValue } }
            }.OpenRead(UiStrings.UpdateUrl);
            if (stream == null)
            {
                return;
            }
            string text = new StreamReader(stream).ReadToEnd();
            stream.Close();
            string[] parts = text.Split(fieldSeparators, StringSplitOptions.None);
            if (parts.Length == 0 || parts[0].Length <= 0)
            {
                return;
            }
            if (IsNewerVersion(parts[0]))
            {
                // Each marker in field 2 becomes a line break. A reply with fewer than three
                // fields throws here and ends the check silently.
                string message = parts[2].Replace(UiStrings.UpdateMarker, UiStrings.UpdateNewLine);
                Invoke(new Action(delegate
                {
                    // This inner Invoke is already on the UI thread and runs synchronously.
                    // Clearing isFormLoaded ends the manual-check state.
                    Invoke(new Action(delegate
                    {
                        MessageBox.Show(ActiveForm, UiStrings.UpdateMarker + message + UiStrings.UpdateMessageSuffix, UiStrings.RegisteredToolTip, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        Process.Start(UiStrings.DownloadUrl);
                        isFormLoaded = false;
                    }));
                }));
            }
            else if (parts.Length > 3 && !string.IsNullOrEmpty(parts[3]))
            {
                Invoke(new Action(delegate
                {
                    // Fields 4 and 5 fill the headline and details, defaulting to "" when missing,
                    // before the profile view and the notice view are shown.
                    lastReplyLine = parts[3];
                    if (parts.Length > 4)
                    {
                        profileView.Headline = parts[4];
                    }
                    else
                    {
                        profileView.Headline = "";
                    }
                    if (parts.Length > 5)
                    {
                        profileView.Details = parts[5];
                    }
                    else
                    {
                        profileView.Details = "";
                    }
                    profileView.Show();
                    Invoke(new Action(delegate
                    {
                        ShowNoticeView(null, null);
                    }));
                }));
            }
            else if (isFormLoaded)
            {
                // Only a manual check reports "up to date", and the flag is cleared after the
                // message.
                Invoke(new Action(delegate
                {
                    MessageBox.Show(ActiveForm, UiStrings.UpToDateText, UiStrings.UpToDateTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    isFormLoaded = false;
                }));
            }
        }
        catch (Exception)
        {
        }
    }
}
