/*
 * Saves the form's crawl state to disk and loads it back. The set of visited links lives in the
 * SeenUrls dictionary and in a text file: SaveSeenUrls merges the two, moves the old file into an
 * archive folder through ArchiveOldFiles, which then prunes stale archives with DeleteOldFiles,
 * and rewrites the file. LoadSeenUrls reads it back into memory. AppendNewRows and ExportRows
 * write result-grid rows to CSV; they share ExportWriter, IsExporting and ExportStartRow, so each
 * export resumes where the previous one stopped. Settings go through crawler.WriteConfig and
 * crawler.ReadConfig, with paths built by DataFilePath, and the saved password passes through
 * EncryptText and DecryptText, which must derive the same AES key and IV for a round trip.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CefSharp;
using System.Linq;

public partial class MainForm : Form
{
    /// <summary>
    /// Renames the current visited-links file into the archive folder under a timestamped name,
    /// then prunes old archives. Returns true when there is nothing to archive or the move
    /// succeeds, and false on any exception; SaveSeenUrls ignores the result.
    /// </summary>
    private bool ArchiveOldFiles()
    {
        try
        {
            // The path from DataFilePath has UiStrings.ArchiveBaseTrim removed and then serves as a
            // prefix. File and folder names are joined to it by plain string concatenation, not
            // Path.Combine.
            string pathConfig = DataFilePath(UiStrings.ArchiveBasePath).Replace(UiStrings.ArchiveBaseTrim, "");
            if (File.Exists(pathConfig + UiStrings.SeenUrlsFile))
            {
                // The stamp comes from the file's last write time, not its creation time, whatever
                // the variable is called.
                DateTime dtCreate = File.GetLastWriteTime(pathConfig + UiStrings.SeenUrlsFileForDate);
                if (!Directory.Exists(pathConfig + UiStrings.ArchiveFolder))
                {
                    // CreateDirectory also creates any missing parent folders.
                    Directory.CreateDirectory(pathConfig + UiStrings.ArchiveFolderCreate);
                }

                var fo = pathConfig + UiStrings.SeenUrlsFileSource;
                // Each part is zero-padded to a fixed width, so a month of 3 becomes 03 and an
                // hour of 9 becomes 09. The result is always a 14-digit yyyyMMddHHmmss stamp
                // between the prefix and the extension.
                var to = pathConfig + UiStrings.ArchiveFilePrefix + dtCreate.Year.ToString().PadLeft(4, '0') + dtCreate.Month.ToString().PadLeft(2, '0') + dtCreate.Day.ToString().PadLeft(2, '0') + dtCreate.Hour.ToString().PadLeft(2, '0') + dtCreate.Minute.ToString().PadLeft(2, '0') + dtCreate.Second.ToString().PadLeft(2, '0') + UiStrings.ArchiveFileExtension;
                // File.Move throws if the target name already exists, for example when two
                // archives are made within the same second. The outer catch then returns false,
                // and DeleteOldFiles is skipped.
                File.Move(fo, to);

                // Pruning runs only after a successful move, so archives are cleaned up only when
                // a new one has just been added.
                DeleteOldFiles();
            }

            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Runs two independent cleanup passes. Each pass has its own folder, file pattern and
    /// staleness test from DelegateCache.Instance. Exceptions are written to the console instead of
    /// being thrown, so an archive step never fails because of cleanup.
    /// </summary>
    private void DeleteOldFiles()
    {
        try
        {
            string pathConfig = DataFilePath(UiStrings.CleanupBasePath).Replace(UiStrings.CleanupBaseTrim, "");
            if (!Directory.Exists(pathConfig + UiStrings.CleanupFolder))
            {
                // This return leaves the whole method, so when the first folder is missing the
                // second pass never runs.
                return;
            }

            // GetFiles takes the listing up front as an array, so deleting inside the loop does
            // not change what is enumerated. Where is lazy, so IsFileStale is checked for each
            // file as the loop reaches it.
            var files = new DirectoryInfo(pathConfig + UiStrings.CleanupFolderList).GetFiles(UiStrings.CleanupPattern).Where(DelegateCache.Instance.IsFileStale);
            foreach (var f in files)
            {
                // If one delete throws, the rest of this pass is abandoned and control moves to
                // its catch, but the second pass still runs.
                File.Delete(f.FullName);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(UiStrings.CleanupErrorFormat, ex.ToString());
        }

        try
        {
            // The second pass has the same shape as the first, with the alternate path, pattern
            // and IsFileStaleAlt predicate.
            string pathConfig = DataFilePath(UiStrings.CleanupBasePath2).Replace(UiStrings.CleanupBaseTrim2, "");
            if (!Directory.Exists(pathConfig + UiStrings.CleanupFolder2))
            {
                // This return only skips the second pass, because the first pass has already
                // finished.
                return;
            }

            var files = new DirectoryInfo(pathConfig + UiStrings.CleanupFolderList2).GetFiles(UiStrings.CleanupPattern2).Where(DelegateCache.Instance.IsFileStaleAlt);
            foreach (var f in files)
            {
                File.Delete(f.FullName);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(UiStrings.CleanupErrorFormat2, ex.ToString());
        }
    }

    /// <summary>
    /// store old log if it full
    /// </summary>
    private void SaveSeenUrls()
    {
        try
        {
            // Closes any writer left open so that the file can be moved by ArchiveOldFiles and
            // reopened with FileMode.Create.
            try
            {
                if (HistoryWriter != null)
                {
                    HistoryWriter.Close();
                }
                HistoryWriter = null;
            }
            catch (Exception ex)
            {
                LogError(ex);
            }

            // Builds a merged set in which dictionary keys remove duplicates, so a link found both
            // in memory and on disk is written only once.
            var newWriteFileCrawled = new ConcurrentDictionary<string, object>();

            try
            {
                foreach (var kv in SeenUrls)//reload again
                {
                    newWriteFileCrawled.TryAdd(kv.Key, "");
                }

                //doc url tren file dinh ve
                var pathnamecheck = DataFilePath(UiStrings.SeenUrlsReadPath);
                // The file on disk is read completely here, before ArchiveOldFiles moves it away.
                // That order lets the rewritten file keep links from earlier sessions that were
                // never loaded into SeenUrls.
                if (File.Exists(pathnamecheck))
                {
                    var lines = File.ReadLines(pathnamecheck);
                    foreach (var l in lines)
                    {
                        newWriteFileCrawled.TryAdd(l, "");
                    }
                }
            }
            catch (Exception ex)
            {
                LogError(ex);
            }

            if (HistoryWriter == null)
            {
                try
                {
                    // Moving the old file away lets FileMode.Create start a fresh file. If
                    // archiving fails, Create truncates the existing file instead, but its lines
                    // are already held in newWriteFileCrawled.
                    ArchiveOldFiles();
                    HistoryWriter = new StreamWriter(File.Open(DataFilePath(UiStrings.SeenUrlsWritePath),
                    FileMode.Create), System.Text.Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    // On failure HistoryWriter stays null, so the next check reports it and the
                    // method returns without writing.
                    MessageBox.Show(ex.StackTrace);
                }
            }

            if (HistoryWriter == null)
            {
                MessageBox.Show(UiStrings.SeenUrlsOpenFailed);
                return;
            }

            var s = new StringBuilder();
            int index = 0;

            // Lines are written and flushed in chunks of 100. For example, 250 links give two
            // chunk writes inside the loop, and the remaining 50 are written by the block after
            // it.
            foreach (var kv in newWriteFileCrawled)
            {
                s.Append(kv.Key);
                s.AppendLine("");
                index++;

                if (index >= 100)
                {
                    HistoryWriter.Write(s);
                    HistoryWriter.Flush();
                    s.Clear();
                    index = 0;
                }
            }

            if (index > 0)
            {
                HistoryWriter.Write(s);
                HistoryWriter.Flush();
                s.Clear();
            }

            // The writer is closed and cleared on every call, so each save opens its own new file.
            HistoryWriter.Flush();
            HistoryWriter.Close();
            HistoryWriter = null;
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// giam su dung ram
    /// </summary>
    private void LoadSeenUrls()
    {
        try
        {
            // Loading is skipped entirely unless history saving is on, and SeenUrls then starts
            // empty.
            if (!SaveHistory)
                return;

            var pathnamecheck = DataFilePath(UiStrings.SeenUrlsLoadPath);
            if (File.Exists(pathnamecheck))
            {
                var lines = File.ReadLines(pathnamecheck);
                foreach (var l in lines)
                {
                    // TryAdd ignores duplicate lines, so repeated links in the file are counted
                    // once.
                    SeenUrls.TryAdd(l, "");
                }

                // The check runs after the whole file has been loaded. Once 5,000,000 or more
                // links are held, the set is discarded and replaced with an empty dictionary,
                // which bounds memory but means every link is treated as unvisited again.
                if (SeenUrls.Count >= 5000000)
                {
                    SeenUrls.Clear();
                    SeenUrls =
                    new ConcurrentDictionary<string, object>();
                }
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// ghi data to csv
    /// </summary>
    private void AppendNewRows()
    {
        try
        {
            // Exports only when RunCounter equals StopCounter, and otherwise does nothing.
            if (RunCounter != StopCounter)
            {
                return;
            }

            if (!ExportEnabled)
            {
                return;
            }

            // When SUT_IsSignDefaultTime(0) is true, nothing is appended here; ExportRows handles that
            // case by recreating the file.
            if (SUT_IsSignDefaultTime(0))
            {
                return;
            }

            // IsExporting blocks a second export while one is in progress. It is cleared at the
            // end and in the catch.
            if (IsExporting)
            {
                return;
            }

            IsExporting = true;

            if (ExportWriter == null)
            {
                // FileMode.Append creates the file if it is missing and otherwise adds to its end.
                ExportWriter = new StreamWriter(File.Open(DataFilePath(UiStrings.AppendExportPath),
            FileMode.Append), System.Text.Encoding.UTF8);
            }

            if (ExportWriter == null)
                return;

            var sb = new StringBuilder();
            int index = 0;
            // Rows run from ExportStartRow and stop before the last grid row.
            for (int row = ExportStartRow; row < resultsGrid.Rows.Count - 1; row++)
            {
                for (int col = 0; col < resultsGrid.Columns.Count; col++)
                {
                    // A row whose first cell is null adds no values, yet still gets a line break
                    // below.
                    if (resultsGrid.Rows[row].Cells[0].Value != null)
                    {
                        var value = (resultsGrid.Rows[row].Cells[col].Value);
                        // Commas inside a value become semicolons so they cannot split CSV
                        // columns; for example, "Acme, Inc" becomes "Acme; Inc". Matches of the
                        // strip pattern followed by a newline are then removed, and null cells
                        // become empty fields.
                        sb.Append(value != null ? Regex.Replace((value).ToString().Replace(',', ';'), UiStrings.AppendStripPattern + Environment.NewLine, "") : "");

                        // A comma goes between columns but not after the last one, so three
                        // columns give a,b,c.
                        if (col < resultsGrid.Columns.Count - 1)
                        {
                            sb.Append(",");
                        }
                    }
                }

                sb.AppendLine("");
                index++;
                // Because the test is greater than 100, the buffer is written every 101 rows.
                if (index > 100)
                {
                    ExportWriter.Write(sb);
                    sb.Clear();
                    index = 0;
                }
            }

            ExportWriter.Write(sb);
            sb.Clear();

            // The writer is closed after each export, so the CSV file is not held open between
            // calls.
            ExportWriter.Close();
            ExportWriter = null;
            IsExporting = false;

            // The next export starts at this index. For example, a grid of 11 rows sets
            // ExportStartRow to 10.
            ExportStartRow = resultsGrid.Rows.Count - 1;
        }
        catch (Exception ex)
        {
            IsExporting = false;
            LogError(ex);
        }
    }

    /// <summary>
    /// write to file .cvs
    /// </summary>
    private void ExportRows()
    {
        try
        {
            if (RunCounter != StopCounter)
            {
                return;
            }

            if (!ExportEnabled)
            {
                return;
            }

            // In this case the file at ExportResetPath is opened with FileMode.Create, which
            // empties it, and is closed again at once without any rows being written.
            if (SUT_IsSignDefaultTime(0))
            {
                if (ExportWriter == null)
                {
                    ExportWriter = new StreamWriter(File.Open(DataFilePath(UiStrings.ExportResetPath),
                FileMode.Create), System.Text.Encoding.UTF8);
                }

                if (ExportWriter == null)
                    return;

                ExportWriter.Close();
                ExportWriter = null;
                return;
            }

            if (IsExporting)
            {
                return;
            }

            IsExporting = true;

            if (ExportWriter == null)
            {
                ExportWriter = new StreamWriter(File.Open(DataFilePath(UiStrings.ExportAppendPath),
            FileMode.Append), System.Text.Encoding.UTF8);
            }

            if (ExportWriter == null)
                return;

            var sb = new StringBuilder();
            int index = 0;
            // Unlike AppendNewRows, the range ends at LastRowIndex, inclusive, rather than being
            // bounded by the grid's row count.
            for (int row = ExportStartRow; row <= LastRowIndex; row++)
            {
                for (int col = 0; col < resultsGrid.Columns.Count; col++)
                {
                    if (resultsGrid.Rows[row].Cells[0].Value != null)
                    {
                        var value = (resultsGrid.Rows[row].Cells[col].Value);
                        sb.Append(value != null ? Regex.Replace((value).ToString().Replace(',', ';'), UiStrings.ExportStripPattern + Environment.NewLine, "") : "");

                        if (col < resultsGrid.Columns.Count - 1)
                        {
                            sb.Append(",");
                        }
                    }
                }

                sb.AppendLine("");
                index++;
                if (index > 100)
                {
                    ExportWriter.Write(sb);
                    sb.Clear();
                    index = 0;
                }
            }

            ExportWriter.Write(sb);
            sb.Clear();

            ExportWriter.Close();
            ExportWriter = null;
            IsExporting = false;
            // The next call resumes at the row after LastRowIndex.
            ExportStartRow = LastRowIndex + 1;
        }
        catch (Exception ex)
        {
            IsExporting = false;
            LogError(ex);
        }
    }

    private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
    {
    }

    private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
    }

    private void OpenLink(object sender, EventArgs e)
    {
        try
        {
            // Process.Start opens the link with the system's default handler. Any failure is shown
            // to the user and logged.
            Process.Start(UiStrings.LinkUrl);
        }
        catch (Exception ex)
        {
            MessageBox.Show(UiStrings.LinkErrorPrefix + ex.Message);
            LogError(ex);
        }
    }

    private void SavePageRange()
    {
        try
        {
            // The text boxes are stored exactly as typed. LoadAllConfig later parses them with
            // Convert.ToInt32.
            crawler.WriteConfig(UiStrings.SaveDelaySection, UiStrings.SaveDelayKey, StartPageBox.Text, DataFilePath(UiStrings.SaveDelayPath));
            crawler.WriteConfig(UiStrings.SavePageCountSection, UiStrings.SavePageCountKey, EndPageBox.Text, DataFilePath(UiStrings.SavePageCountPath));
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    private void SaveRememberedLogin()
    {
        try
        {
            // When remember-login is checked, the flag, the user name and the encrypted password
            // are saved; otherwise the flag is set to "0" and both fields are blanked.
            if (RememberLoginCheckBox.Checked)
            {
                crawler.WriteConfig(UiStrings.SaveRememberSection, UiStrings.SaveRememberKey, "1", DataFilePath(UiStrings.SaveRememberPath));
                crawler.WriteConfig(UiStrings.SaveUserNameSection, UiStrings.SaveUserNameKey, UserNameBox.Text, DataFilePath(UiStrings.SaveUserNamePath));
                // EncryptText returns Base64, so the encrypted password stays on one line of text
                // in the config.
                crawler.WriteConfig(UiStrings.SavePasswordSection, UiStrings.SavePasswordKey, EncryptText(PasswordBox.Text), DataFilePath(UiStrings.SavePasswordPath));
            }
            else
            {
                crawler.WriteConfig(UiStrings.ClearRememberSection, UiStrings.ClearRememberKey, "0", DataFilePath(UiStrings.ClearRememberPath));
                crawler.WriteConfig(UiStrings.ClearUserNameSection, UiStrings.ClearUserNameKey, "", DataFilePath(UiStrings.ClearUserNamePath));
                crawler.WriteConfig(UiStrings.ClearPasswordSection, UiStrings.ClearPasswordKey, "", DataFilePath(UiStrings.ClearPasswordPath));
            }
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    private void SaveAllConfig()
    {
        try
        {
            // Each flag is written as its On or Off constant, and LoadAllConfig tests for it with
            // Contains. Numbers are written with ToString. If any write throws, the remaining
            // settings are not saved.
            crawler.WriteConfig(UiStrings.SaveUseProxySection, UiStrings.SaveUseProxyKey, UseProxy ? UiStrings.SaveUseProxyOn : UiStrings.SaveUseProxyOff, DataFilePath(UiStrings.SaveUseProxyPath));
            crawler.WriteConfig(UiStrings.SaveExportEnabledSection, UiStrings.SaveExportEnabledKey, ExportEnabled ? UiStrings.SaveExportEnabledOn : UiStrings.SaveExportEnabledOff, DataFilePath(UiStrings.SaveExportEnabledPath));
            crawler.WriteConfig(UiStrings.SaveSaveHistorySection, UiStrings.SaveSaveHistoryKey, SaveHistory ? UiStrings.SaveSaveHistoryOn : UiStrings.SaveSaveHistoryOff, DataFilePath(UiStrings.SaveSaveHistoryPath));
            crawler.WriteConfig(UiStrings.SaveSkipDuplicatesSection, UiStrings.SaveSkipDuplicatesKey, SkipDuplicates ? UiStrings.SaveSkipDuplicatesOn : UiStrings.SaveSkipDuplicatesOff, DataFilePath(UiStrings.SaveSkipDuplicatesPath));
            crawler.WriteConfig(UiStrings.SaveSaveImagesSection, UiStrings.SaveSaveImagesKey, SaveImages ? UiStrings.SaveSaveImagesOn : UiStrings.SaveSaveImagesOff, DataFilePath(UiStrings.SaveSaveImagesPath));
            crawler.WriteConfig(UiStrings.SaveAutoScrollSection, UiStrings.SaveAutoScrollKey, AutoScroll ? UiStrings.SaveAutoScrollOn : UiStrings.SaveAutoScrollOff, DataFilePath(UiStrings.SaveAutoScrollPath));
            crawler.WriteConfig(UiStrings.SaveScrollCountSection, UiStrings.SaveScrollCountKey, ScrollPauseMs.ToString(), DataFilePath(UiStrings.SaveScrollCountPath));
            crawler.WriteConfig(UiStrings.SaveBatchSizeSection, UiStrings.SaveBatchSizeKey, ScrollStep.ToString(), DataFilePath(UiStrings.SaveBatchSizePath));
            crawler.WriteConfig(UiStrings.SaveSecondaryAccountSection, UiStrings.SaveSecondaryAccountKey, UseSecondaryAccount ? UiStrings.SaveSecondaryAccountOn : UiStrings.SaveSecondaryAccountOff, DataFilePath(UiStrings.SaveSecondaryAccountPath));
            crawler.WriteConfig(UiStrings.SaveFilterEnabledSection, UiStrings.SaveFilterEnabledKey, FilterEnabled ? UiStrings.SaveFilterEnabledOn : UiStrings.SaveFilterEnabledOff, DataFilePath(UiStrings.SaveFilterEnabledPath));
            crawler.WriteConfig(UiStrings.SaveHeadlessSection, UiStrings.SaveHeadlessKey, UseHeadless ? UiStrings.SaveHeadlessOn : UiStrings.SaveHeadlessOff, DataFilePath(UiStrings.SaveHeadlessPath));
            crawler.WriteConfig(UiStrings.SaveFixedDelaySection, UiStrings.SaveFixedDelayKey, fixedDelaySeconds.ToString(), DataFilePath(UiStrings.SaveFixedDelayPath));
            crawler.WriteConfig(UiStrings.SaveDelayModeSection, UiStrings.SaveDelayModeKey, delayMode.ToString(), DataFilePath(UiStrings.SaveDelayModePath));
            crawler.WriteConfig(UiStrings.SaveMinDelaySection, UiStrings.SaveMinDelayKey, minDelaySeconds2.ToString(), DataFilePath(UiStrings.SaveMinDelayPath));
            crawler.WriteConfig(UiStrings.SaveMaxDelaySecondsSection, UiStrings.SaveMaxDelaySecondsKey, maxDelaySeconds.ToString(), DataFilePath(UiStrings.SaveMaxDelaySecondsPath));
            crawler.WriteConfig(UiStrings.SaveMaxDelaySection, UiStrings.SaveMaxDelayKey, MaxDelay.ToString(), DataFilePath(UiStrings.SaveMaxDelayPath));
            crawler.WriteConfig(UiStrings.SaveFilterTextSection, UiStrings.SaveFilterTextKey, Settings.FilterText, DataFilePath(UiStrings.SaveFilterTextPath));
            crawler.WriteConfig(UiStrings.SaveWaitSecondsSection, UiStrings.SaveWaitSecondsKey, WaitSeconds.ToString(), DataFilePath(UiStrings.SaveWaitSecondsPath));
            crawler.WriteConfig(UiStrings.SaveLastUrlSection, UiStrings.SaveLastUrlKey, QueryColumnNames, DataFilePath(UiStrings.SaveLastUrlPath));
            crawler.WriteConfig(UiStrings.SaveProfileFolderSection, UiStrings.SaveProfileFolderKey, Settings.ProfileFolder, DataFilePath(UiStrings.SaveProfileFolderPath));
            crawler.WriteConfig(UiStrings.SaveUseProfileSection, UiStrings.SaveUseProfileKey, Settings.UseProfile ? UiStrings.SaveUseProfileOn : UiStrings.SaveUseProfileOff, DataFilePath(UiStrings.SaveUseProfilePath));
            crawler.WriteConfig(UiStrings.SaveMaxPagesSection, UiStrings.SaveMaxPagesKey, RowsPerExport.ToString(), DataFilePath(UiStrings.SaveMaxPagesPath));
            crawler.WriteConfig(UiStrings.SavePageLimitSection, UiStrings.SavePageLimitKey, PageTimeoutSeconds.ToString(), DataFilePath(UiStrings.SavePageLimitPath));
            crawler.WriteConfig(UiStrings.SavePageSizeIndexSection, UiStrings.SavePageSizeIndexKey, LinksPerBatch.ToString(), DataFilePath(UiStrings.SavePageSizeIndexPath));
            crawler.WriteConfig(UiStrings.SaveExcludeEmptySection, UiStrings.SaveExcludeEmptyKey, PauseEnabled ? UiStrings.SaveExcludeEmptyOn : UiStrings.SaveExcludeEmptyOff, DataFilePath(UiStrings.SaveExcludeEmptyPath));
            crawler.WriteConfig(UiStrings.SaveMaxRowsSection, UiStrings.SaveMaxRowsKey, MinPauseMinutes.ToString(), DataFilePath(UiStrings.SaveMaxRowsPath));
            crawler.WriteConfig(UiStrings.SaveMinRowsSection, UiStrings.SaveMinRowsKey, MaxPauseMinutes.ToString(), DataFilePath(UiStrings.SaveMinRowsPath));
            crawler.WriteConfig(UiStrings.SaveColumnWidthSection, UiStrings.SaveColumnWidthKey, MinPagesBetweenPauses.ToString(), DataFilePath(UiStrings.SaveColumnWidthPath));
            crawler.WriteConfig(UiStrings.SaveColumnOffsetSection, UiStrings.SaveColumnOffsetKey, MaxPagesBetweenPauses.ToString(), DataFilePath(UiStrings.SaveColumnOffsetPath));
        }
        catch (Exception ex)
        {
            LogError(ex);
        }
    }

    /// <summary>
    /// read config
    /// </summary>
    private void LoadAllConfig()
    {
        try
        {
            // Every setting is read with a default value for when it is missing. A number that
            // Convert.ToInt32 cannot parse throws a FormatException, which jumps to the catch,
            // shows the message and leaves all later settings unread.
            string setting = crawler.ReadConfig(UiStrings.ReadUseProxySection, UiStrings.ReadUseProxyKey, UiStrings.ReadUseProxyDefault, 10000, DataFilePath(UiStrings.ReadUseProxyPath));
            // Most flags are only ever set to true here, so a stored Off value leaves the field's
            // current value in place.
            if (setting.Contains(UiStrings.ReadUseProxyOn))
            {
                UseProxy = true;
            }

            setting = crawler.ReadConfig(UiStrings.ReadFixedDelaySection, UiStrings.ReadFixedDelayKey, "0", 10000, DataFilePath(UiStrings.ReadFixedDelayPath));
            fixedDelaySeconds = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadDelayModeSection, UiStrings.ReadDelayModeKey, "1", 10000, DataFilePath(UiStrings.ReadDelayModePath));
            delayMode = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadMinDelaySection, UiStrings.ReadMinDelayKey, "0", 10000, DataFilePath(UiStrings.ReadMinDelayPath));
            minDelaySeconds2 = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadMaxDelaySecondsSection, UiStrings.ReadMaxDelaySecondsKey, "5", 10000, DataFilePath(UiStrings.ReadMaxDelaySecondsPath));
            maxDelaySeconds = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadMaxDelaySection, UiStrings.ReadMaxDelayKey, "3", 10000, DataFilePath(UiStrings.ReadMaxDelayPath));
            MaxDelay = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadWaitSecondsSection, UiStrings.ReadWaitSecondsKey, UiStrings.ReadWaitSecondsDefault, 10000, DataFilePath(UiStrings.ReadWaitSecondsPath));
            WaitSeconds = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadMaxPagesSection, UiStrings.ReadMaxPagesKey, UiStrings.ReadMaxPagesDefault, 10000, DataFilePath(UiStrings.ReadMaxPagesPath));
            RowsPerExport = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadPageLimitSection, UiStrings.ReadPageLimitKey, UiStrings.ReadPageLimitDefault, 10000, DataFilePath(UiStrings.ReadPageLimitPath));
            PageTimeoutSeconds = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadPageSizeIndexSection, UiStrings.ReadPageSizeIndexKey, "2", 10000, DataFilePath(UiStrings.ReadPageSizeIndexPath));
            LinksPerBatch = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadSaveImagesSection, UiStrings.ReadSaveImagesKey, UiStrings.ReadSaveImagesDefault, 10000, DataFilePath(UiStrings.ReadSaveImagesPath));
            if (setting.Contains(UiStrings.ReadSaveImagesOn))
            {
                SaveImages = true;
            }

            setting = crawler.ReadConfig(UiStrings.ReadAutoScrollSection, UiStrings.ReadAutoScrollKey, UiStrings.ReadAutoScrollDefault, 10000, DataFilePath(UiStrings.ReadAutoScrollPath));
            if (setting.Contains(UiStrings.ReadAutoScrollOn))
            {
                AutoScroll = true;
            }

            setting = crawler.ReadConfig(UiStrings.ReadScrollCountSection, UiStrings.ReadScrollCountKey, UiStrings.ReadScrollCountDefault, 10000, DataFilePath(UiStrings.ReadScrollCountPath));
            ScrollPauseMs = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadBatchSizeSection, UiStrings.ReadBatchSizeKey, UiStrings.ReadBatchSizeDefault, 10000, DataFilePath(UiStrings.ReadBatchSizePath));
            ScrollStep = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadExportEnabledSection, UiStrings.ReadExportEnabledKey, UiStrings.ReadExportEnabledDefault, 10000, DataFilePath(UiStrings.ReadExportEnabledPath));
            // ExportEnabled works the other way: it is only cleared, when the stored text contains
            // the Off constant.
            if (setting.Contains(UiStrings.ReadExportEnabledOff))
            {
                ExportEnabled = false;
            }

            setting = crawler.ReadConfig(UiStrings.ReadSaveHistorySection, UiStrings.ReadSaveHistoryKey, UiStrings.ReadSaveHistoryDefault, 10000, DataFilePath(UiStrings.ReadSaveHistoryPath));
            if (setting.Contains(UiStrings.ReadSaveHistoryOn))
            {
                SaveHistory = true;
            }

            setting = crawler.ReadConfig(UiStrings.ReadDelaySection, UiStrings.ReadDelayKey, "1", 10000, DataFilePath(UiStrings.ReadDelayPath));
            // Passing the value through an int normalizes it, so a stored "007" is shown as "7".
            StartPageBox.Text = Convert.ToInt32(setting).ToString();

            setting = crawler.ReadConfig(UiStrings.ReadPageCountSection, UiStrings.ReadPageCountKey, UiStrings.ReadPageCountDefault, 10000, DataFilePath(UiStrings.ReadPageCountPath));
            EndPageBox.Text = Convert.ToInt32(setting).ToString();

            setting = crawler.ReadConfig(UiStrings.ReadRetryLimitSection, UiStrings.ReadRetryLimitKey, "1", 10000, DataFilePath(UiStrings.ReadRetryLimitPath));
            RetryLimit = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadRememberSection, UiStrings.ReadRememberKey, "0", 10000, DataFilePath(UiStrings.ReadRememberPath));

            if (Convert.ToInt32(setting) == 1)
            {
                RememberLoginCheckBox.Checked = true;
            }

            // A second key can also turn SaveHistory on; it can never turn it off.
            setting = crawler.ReadConfig(UiStrings.ReadSaveHistorySection2, UiStrings.ReadSaveHistoryKey2, UiStrings.ReadSaveHistoryDefault2, 10000, DataFilePath(UiStrings.ReadSaveHistoryPath2));
            if (setting.Contains(UiStrings.ReadSaveHistoryOn2))
            {
                SaveHistory = true;
            }

            setting = crawler.ReadConfig(UiStrings.ReadSecondaryAccountSection, UiStrings.ReadSecondaryAccountKey, UiStrings.ReadSecondaryAccountDefault, 10000, DataFilePath(UiStrings.ReadSecondaryAccountPath));
            if (setting.Contains(UiStrings.ReadSecondaryAccountOn))
            {
                UseSecondaryAccount = true;
            }

            setting = crawler.ReadConfig(UiStrings.ReadHeadlessSection, UiStrings.ReadHeadlessKey, UiStrings.ReadHeadlessDefault, 10000, DataFilePath(UiStrings.ReadHeadlessPath));
            // UseHeadless is assigned directly, so it becomes false whenever the On constant is
            // absent. PauseEnabled below works the same way.
            UseHeadless = setting.Contains(UiStrings.ReadHeadlessOn);

            setting = crawler.ReadConfig(UiStrings.ReadUseProfileSection, UiStrings.ReadUseProfileKey, UiStrings.ReadUseProfileDefault, 10000, DataFilePath(UiStrings.ReadUseProfilePath));
            if (setting.Contains(UiStrings.ReadUseProfileOn))
            {
                Settings.UseProfile = true;
            }

            setting = crawler.ReadConfig(UiStrings.ReadProfileFolderSection, UiStrings.ReadProfileFolderKey, UiStrings.ReadProfileFolderDefault, 10000, DataFilePath(UiStrings.ReadProfileFolderPath));
            Settings.ProfileFolder = setting;

            setting = crawler.ReadConfig(UiStrings.ReadLastUrlSection, UiStrings.ReadLastUrlKey, UiStrings.ReadLastUrlDefault, 10000, DataFilePath(UiStrings.ReadLastUrlPath));
            QueryColumnNames = setting;

            setting = crawler.ReadConfig(UiStrings.ReadSkipDuplicatesSection, UiStrings.ReadSkipDuplicatesKey, UiStrings.ReadSkipDuplicatesDefault, 10000, DataFilePath(UiStrings.ReadSkipDuplicatesPath));
            if (setting.Contains(UiStrings.ReadSkipDuplicatesOn))
            {
                SkipDuplicates = true;
            }

            setting = crawler.ReadConfig(UiStrings.ReadFilterEnabledSection, UiStrings.ReadFilterEnabledKey, UiStrings.ReadFilterEnabledDefault, 10000, DataFilePath(UiStrings.ReadFilterEnabledPath));
            if (setting.Contains(UiStrings.ReadFilterEnabledOn))
            {
                FilterEnabled = true;
            }

            setting = crawler.ReadConfig(UiStrings.ReadExcludeEmptySection, UiStrings.ReadExcludeEmptyKey, UiStrings.ReadExcludeEmptyDefault, 10000, DataFilePath(UiStrings.ReadExcludeEmptyPath));
            PauseEnabled = setting.Contains(UiStrings.ReadExcludeEmptyOn);

            setting = crawler.ReadConfig(UiStrings.ReadMaxRowsSection, UiStrings.ReadMaxRowsKey, UiStrings.ReadMaxRowsDefault, 10000, DataFilePath(UiStrings.ReadMaxRowsPath));
            MinPauseMinutes = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadMinRowsSection, UiStrings.ReadMinRowsKey, UiStrings.ReadMinRowsDefault, 10000, DataFilePath(UiStrings.ReadMinRowsPath));
            MaxPauseMinutes = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadColumnWidthSection, UiStrings.ReadColumnWidthKey, UiStrings.ReadColumnWidthDefault, 10000, DataFilePath(UiStrings.ReadColumnWidthPath));
            MinPagesBetweenPauses = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadColumnOffsetSection, UiStrings.ReadColumnOffsetKey, UiStrings.ReadColumnOffsetDefault, 10000, DataFilePath(UiStrings.ReadColumnOffsetPath));
            MaxPagesBetweenPauses = Convert.ToInt32(setting);

            setting = crawler.ReadConfig(UiStrings.ReadFilterTextSection, UiStrings.ReadFilterTextKey, UiStrings.ReadFilterTextDefault, 10000, DataFilePath(UiStrings.ReadFilterTextPath));
            Settings.FilterText = setting;

            // Settings.Apply receives every flag and number read above. It is skipped if any
            // earlier read throws.
            Settings.Apply(UseProxy, fixedDelaySeconds, ExportEnabled, RowsPerExport, SaveHistory, delayMode, minDelaySeconds2, maxDelaySeconds, UseSecondaryAccount, UseHeadless, SkipDuplicates, FilterEnabled, SaveImages, LinksPerBatch, PageTimeoutSeconds, MaxDelay, WaitSeconds, PauseEnabled, MinPagesBetweenPauses, MaxPagesBetweenPauses, MinPauseMinutes, MaxPauseMinutes, Settings.FilterText, AutoScroll, ScrollStep, ScrollPauseMs);

            setting = crawler.ReadConfig(UiStrings.ReadUserNameSection, UiStrings.ReadUserNameKey, "", 10000, DataFilePath(UiStrings.ReadUserNamePath));
            UserNameBox.Text = setting;

            setting = crawler.ReadConfig(UiStrings.ReadPasswordSection, UiStrings.ReadPasswordKey, "", 10000, DataFilePath(UiStrings.ReadPasswordPath));
            // A password that is not valid Base64, or that fails to decrypt, throws here. The
            // logged-in flag and extra column width are then left unread.
            PasswordBox.Text = DecryptText(setting);

            setting = crawler.ReadConfig(UiStrings.ReadLoggedInSection, UiStrings.ReadLoggedInKey, "", 10000, DataFilePath(UiStrings.ReadLoggedInPath));
            // Any stored value containing "1" counts as logged in.
            IsLoggedIn = setting.Contains("1");

            setting = crawler.ReadConfig(UiStrings.ReadThreadCountSection, UiStrings.ReadThreadCountKey, "0", 10000, DataFilePath(UiStrings.ReadThreadCountPath));
            ExtraColumnWidth = Convert.ToInt32(setting);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
            LogError(ex);
        }
    }

    /// <summary>
    /// encrypt setting text
    /// </summary>
    /// <param name="openText"></param>
    /// <returns></returns>
    public static string EncryptText(string openText)
    {
        string password = UiStrings.CipherPassword;
        // The text is turned into UTF-16 bytes, and DecryptText must decode with the same
        // encoding.
        var originalBytes = Encoding.Unicode.GetBytes(openText);

        using (var aes = Aes.Create())
        {
            // passwords must be the same
            var pdb = new Rfc2898DeriveBytes(password, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
            // A 32-byte key means AES-256. The IV is the next 16 bytes from the same derivation,
            // so the same password and salt always give the same key and IV, and the same text
            // always encrypts to the same output.
            aes.Key = pdb.GetBytes(32);
            aes.IV = pdb.GetBytes(16);

            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    // The CryptoStream is disposed before ms.ToArray so the final padded block is
                    // flushed. For example, 10 characters make 20 bytes, which pad to 32 bytes and
                    // then become 44 Base64 characters.
                    cs.Write(originalBytes, 0, originalBytes.Length);
                }

                openText = Convert.ToBase64String(ms.ToArray());
            }
        }

        return openText;
    }

    /// <summary>
    ///  giải mã file setting
    /// </summary>
    /// <param name="encryptedText"></param>
    /// <returns></returns>
    public static string DecryptText(string encryptedText)
    {
        string password = UiStrings.CipherPassword2;
        // Convert.FromBase64String throws a FormatException if the input is not valid Base64.
        var bytesToBeDecrypted = Convert.FromBase64String(encryptedText);
        // Nothing saved yet (an empty setting) stays empty; an empty block has no padding to remove.
        if (bytesToBeDecrypted.Length == 0)
            return "";

        using (var aes = Aes.Create())
        {
            // passwords must be the same
            var pdb = new Rfc2898DeriveBytes(password, Encoding.ASCII.GetBytes("SALT_PLACEHOLDER"));
            aes.Key = pdb.GetBytes(32);
            aes.IV = pdb.GetBytes(16);

            using (var ms = new MemoryStream())
            {
                // The decryptor works in write mode, so the plaintext is complete only once the
                // stream is disposed and padding has been removed. A wrong key usually makes that
                // step throw a CryptographicException.
                using (var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                }

                // Decodes as UTF-16 to mirror EncryptText.
                encryptedText = Encoding.Unicode.GetString(ms.ToArray());
            }
        }

        return encryptedText;
    }

    private void OnFormLoad(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// allow only numberic input
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnDigitKeyPress(object sender, KeyPressEventArgs e)
    {
        // Control keys such as Backspace are still allowed; any other key that is not a digit is
        // swallowed.
        if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// set row number
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
    {
        try
        {
            // Draws a 1-based row number at a fixed offset of 10 by 4 pixels inside the row
            // bounds, so row index 0 shows as 1. InvariantCulture keeps the digits the same in
            // every locale.
            e.Graphics.DrawString((e.RowIndex + 1).ToString(CultureInfo.InvariantCulture),
                e.InheritedRowStyle.Font, RowNumberBrush, e.RowBounds.Location.X + 10, e.RowBounds.Location.Y + 4);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
            LogError(ex);
        }
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        // Any answer other than Yes cancels the close and leaves everything running.
        if (MessageBox.Show(UiStrings.CloseConfirmText, UiStrings.CloseConfirmCaption,
            MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
        {
            e.Cancel = true;
            return;
        }

        try
        {
            if (pipeClient != null)
            {
                pipeClient.Close();
                pipeClient = null;
            }

            if (WorkerThread != null)
            {
                // Thread.Abort stops the worker thread before the browser engine shuts down.
                WorkerThread.Abort();
            }

            WorkerThread = null;

            // If an earlier step throws, the empty catch lets the form close anyway, and any steps
            // after the one that threw, including Cef.Shutdown, are skipped.
            Cef.Shutdown();
        }
        catch
        {
            // ignored
        }
    }
}
