/*
 * Runs a batch crawl of profile pages from the form, one profile after another. Each small helper
 * runs one script query in the browser's focused frame and then blocks the UI thread, pumping
 * messages, until the query's callback sets a completed flag or a poll limit runs out.
 * OnStartClicked takes URLs from a dialog and drops duplicates and profiles already in
 * VisitedUrls. It then configures the navigator, starts RunElapsedTimer on a worker thread, and
 * loads each profile in turn. For each one it waits for pageLoaded, records timeouts in
 * failedProfiles, and pauses for a fixed or random delay. OnResumeClicked offers failedProfiles
 * back in the same dialog and hands the run to RunKeywordQueue.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using LinkedinLeadExtractor.Properties;

public partial class CrawlerForm : Form
{
    /// <summary>
    /// Every query helper below follows one pattern. A new continuation object holds result and
    /// completed, the script task's ContinueWith callback fills them in, and WaitForFlag spins
    /// until completed is true. If the wait runs out, the preset default is returned; any
    /// exception, such as there being no focused frame, also gives false.
    /// </summary>
    private bool ElementExistsByClassName(string className)
    {
        // A fresh object per call means a callback that arrives late from an earlier timed-out
        // query writes into its own old instance, not into the one this call is reading.
        var d = new BoolTaskContinuationC();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            // The defaults are set before the task starts, so a query that never completes within
            // the wait returns false.
            d.result = false;
            d.completed = false;
            FrameScriptExtensions.ElementExistsByClassName(focusedFrame, className).ContinueWith(new Action<Task<bool>>(d.OnBoolTaskCompletedC));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Returns whether the click script of TryClickTagWithClass reported success for an element
    /// with that tag and class.
    /// </summary>
    private bool TryClickTagWithClass(string tagName, string className)
    {
        var d = new TagClickContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = false;
            d.completed = false;
            FrameScriptExtensions.TryClickTagWithClass(focusedFrame, tagName, className).ContinueWith(new Action<Task<bool>>(d.OnTagClickCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Reports whether the script found an element with both the given tag and class.
    /// </summary>
    private bool TagWithClassExists(string tagName, string className)
    {
        var d = new TagExistsContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = false;
            d.completed = false;
            FrameScriptExtensions.TagWithClassExists(focusedFrame, tagName, className).ContinueWith(new Action<Task<bool>>(d.OnTagExistsCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Reports whether the script managed to click an inner tag inside an outer tag with the given
    /// class.
    /// </summary>
    private bool TryClickNestedTag(string outerTagName, string innerTagName, string className)
    {
        var d = new NestedTagClickContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = false;
            d.completed = false;
            FrameScriptExtensions.TryClickNestedTag(focusedFrame, outerTagName, innerTagName, className).ContinueWith(new Action<Task<bool>>(d.OnNestedTagClickCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return false;
    }

    private bool ElementHasAttribute(string className, string attributeName)
    {
        var d = new AttributeCheckContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = false;
            d.completed = false;
            FrameScriptExtensions.ElementHasAttribute(focusedFrame, className, attributeName).ContinueWith(new Action<Task<bool>>(d.OnAttributeCheckCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Writes value into the element with elementId through the page script. It returns true only
    /// when the script's task reports success within the wait.
    /// </summary>
    private bool SetInputValue(string elementId, string value)
    {
        var d = new InputValueContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = false;
            d.completed = false;
            FrameScriptExtensions.SetInputValue(focusedFrame, elementId, value).ContinueWith(new Action<Task<bool>>(d.OnInputValueCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return false;
    }

    private bool TryClickById(string elementId)
    {
        var d = new IdClickContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = false;
            d.completed = false;
            FrameScriptExtensions.TryClickById(focusedFrame, elementId).ContinueWith(new Action<Task<bool>>(d.OnIdClickCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return false;
    }

    private bool HasElementWithClass(string className)
    {
        var d = new ClassPresenceContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = false;
            d.completed = false;
            FrameScriptExtensions.HasElementWithClass(focusedFrame, className).ContinueWith(new Action<Task<bool>>(d.OnClassPresenceCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Takes no arguments and reports whatever boolean CheckDocumentState returns for the focused
    /// frame.
    /// </summary>
    private bool CheckDocumentState()
    {
        var d = new DocumentStateContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = false;
            d.completed = false;
            FrameScriptExtensions.CheckDocumentState(focusedFrame).ContinueWith(new Action<Task<bool>>(d.OnDocumentStateCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Polls every 500 ms for at most 30 rounds, about 15 seconds, for frameLoaded to turn true.
    /// Application.DoEvents lets UI-thread handlers that may set the flag run in between. It
    /// returns silently either way, so callers must test frameLoaded themselves.
    /// </summary>
    private void WaitForReady()
    {
        try
        {
            // The flag is reset first so that a true left over from an earlier page does not end
            // this wait at once.
            frameLoaded = false;
            int num = 0;
            while (!frameLoaded && num++ < 30)
            {
                Thread.Sleep(500);
                Application.DoEvents();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Takes the flag by ref so it sees the callback's write to the continuation's field while it
    /// loops. The limit is 2000 rounds of Thread.Sleep(1) plus DoEvents; real elapsed time depends
    /// on the system timer resolution and can be well over two seconds. On timeout the flag is
    /// still false and the caller returns its default.
    /// </summary>
    private void WaitForFlag(ref bool flag)
    {
        try
        {
            int num = 0;
            while (!flag && num++ < 2000)
            {
                Thread.Sleep(1);
                Application.DoEvents();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// The string helpers return "" when the query times out and string.Empty when it throws, so
    /// callers cannot tell these cases apart from an element whose text is empty.
    /// </summary>
    private string GetElementTextById(string elementId)
    {
        var d = new ElementTextContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = "";
            d.completed = false;
            FrameScriptExtensions.GetElementTextById(focusedFrame, elementId).ContinueWith(new Action<Task<string>>(d.OnElementTextCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return string.Empty;
    }

    private string GetFirstTagText(string tagName)
    {
        var d = new TagTextContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = "";
            d.completed = false;
            FrameScriptExtensions.GetFirstTagText(focusedFrame, tagName).ContinueWith(new Action<Task<string>>(d.OnTagTextCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return string.Empty;
    }

    private string GetValueByClass(string className)
    {
        var d = new ClassValueContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = "";
            d.completed = false;
            FrameScriptExtensions.GetValueByClass(focusedFrame, className).ContinueWith(new Action<Task<string>>(d.OnClassValueCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return string.Empty;
    }

    private string GetAttributeByIdAndClass(string elementId, string className)
    {
        var d = new AttributeValueContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = "";
            d.completed = false;
            FrameScriptExtensions.GetAttributeByIdAndClass(focusedFrame, elementId, className).ContinueWith(new Action<Task<string>>(d.OnAttributeValueCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return string.Empty;
    }

    /// <summary>
    /// Unlike the other helpers, GetFocusedFrame is called outside the try here, so an exception
    /// from it reaches the caller. Only the script call is guarded, and 0 is returned on timeout or
    /// failure.
    /// </summary>
    private int CountElements()
    {
        var d = new ElementCountContinuation();
        d.owner = this;
        IFrame focusedFrame = browser.GetFocusedFrame();
        d.result = 0;
        d.completed = false;
        try
        {
            FrameScriptExtensions.CountElements(focusedFrame).ContinueWith(new Action<Task<int>>(d.OnElementCountCompleted));
            WaitForFlag(ref d.completed);
        }
        catch
        {
        }
        return d.result;
    }

    /// <summary>
    /// GetActiveElementId and TryGetStringE both return the id of the page's active element,
    /// through different continuation types.
    /// </summary>
    private string GetActiveElementId()
    {
        var d = new ActiveElementContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = "";
            d.completed = false;
            FrameScriptExtensions.GetActiveElementId(focusedFrame).ContinueWith(new Action<Task<string>>(d.OnActiveElementCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return string.Empty;
    }

    private string TryGetStringE()
    {
        var d = new ActiveElementContinuationB();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = "";
            d.completed = false;
            FrameScriptExtensions.GetActiveElementId(focusedFrame).ContinueWith(new Action<Task<string>>(d.OnActiveElementCompletedB));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch (Exception)
        {
        }
        return string.Empty;
    }

    private string GetTextByClass(string className)
    {
        var d = new ClassTextContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = "";
            d.completed = false;
            FrameScriptExtensions.GetTextByClass(focusedFrame, className).ContinueWith(new Action<Task<string>>(d.OnClassTextCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return string.Empty;
    }

    /// <summary>
    /// Asks the page to scroll by the given number of pixels and returns the boolean the script
    /// reports.
    /// </summary>
    private bool ScrollByPixels(int pixels)
    {
        var d = new BoolTaskContinuationD();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = false;
            d.completed = false;
            FrameScriptExtensions.ScrollByPixels(focusedFrame, pixels).ContinueWith(new Action<Task<bool>>(d.OnBoolTaskCompletedD));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Clicks the first element found for className through the script and returns whether it
    /// reported success.
    /// </summary>
    private bool TryClickByClass(string className)
    {
        var d = new ClassClickContinuation();
        d.owner = this;
        try
        {
            IFrame focusedFrame = browser.GetFocusedFrame();
            d.result = false;
            d.completed = false;
            FrameScriptExtensions.TryClickByClass(focusedFrame, className).ContinueWith(new Action<Task<bool>>(d.OnClassClickCompleted));
            WaitForFlag(ref d.completed);
            return d.result;
        }
        catch
        {
        }
        return false;
    }

    /// <summary>
    /// Maps ExportMode and the format selector to a navigator mode. ExportMode 1 gives 3;
    /// ExportMode 2 gives 1 when SelectedIndex is 1, otherwise 3; ExportMode 3 gives 2 when
    /// SelectedIndex is 1, otherwise 3; any other value keeps 3. For example, ExportMode 3 with
    /// SelectedIndex 1 yields mode 2. In OnStartClicked a later SetOptions call passes 3,
    /// which replaces the mode computed here for that run.
    /// </summary>
    private void ApplyModeSettings()
    {
        try
        {
            int mode = 3;
            switch (ExportMode)
            {
                case 1:
                    mode = 3;
                    break;
                case 2:
                    mode = FormatSelector.SelectedIndex == 1 ? 1 : 3;
                    break;
                case 3:
                    mode = FormatSelector.SelectedIndex == 1 ? 2 : 3;
                    break;
            }
            navigator.SetOptions(UseProxy, loadImages, scrollDetailPage, scrollStep, scrollStepDelayMs, mode);
        }
        catch
        {
        }
    }

    /// <summary>
    /// Toggles the results grid and swaps the button icon so that each visibility state shows a
    /// different image.
    /// </summary>
    private void OnToggleGridClicked(object sender, EventArgs e)
    {
        if (resultsGrid.Visible)
        {
            ToggleGridButton.BackgroundImage = Resources.grid_16;
            resultsGrid.Visible = false;
        }
        else
        {
            ToggleGridButton.BackgroundImage = Resources.internet_explorer;
            resultsGrid.Visible = true;
        }
    }

    /// <summary>
    /// Opens the help address with the default shell handler; unlike the link handlers below it has
    /// no try/catch.
    /// </summary>
    private void OnHelpLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Process.Start(UiText.HelpUrl);
    }

    /// <summary>
    /// Each link handler opens a fixed UiText address with the default shell handler and logs any
    /// exception instead of letting it reach the form.
    /// </summary>
    private void OnLinkOneClicked(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiText.LinkOneUrl);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    private void OnLinkTwoClicked(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiText.LinkTwoUrl);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    private void OnLinkThreeClicked(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiText.LinkThreeUrl);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    private void OnLinkFourClicked(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiText.LinkFourUrl);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    private void OnLinkFiveClicked(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiText.LinkFiveUrl);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    private void OnLinkSixClicked(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiText.LinkSixUrl);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    private void OnLinkSevenClicked(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiText.LinkSevenUrl);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    private void OnLinkEightClicked(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiText.LinkEightUrl);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    private void OnLinkNineClicked(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiText.LinkNineUrl);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    private void OnLinkTenClicked(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiText.LinkTenUrl);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    private void OnLinkElevenClicked(object sender, EventArgs e)
    {
        try
        {
            Process.Start(UiText.LinkElevenUrl);
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
    }

    /// <summary>
    /// Hover colouring: the menu item text turns black on enter and white on leave.
    /// </summary>
    private void OnHelpMenuEnter(object sender, EventArgs e)
    {
        HelpMenuItem.ForeColor = Color.Black;
    }

    private void OnHelpMenuLeave(object sender, EventArgs e)
    {
        HelpMenuItem.ForeColor = Color.White;
    }

    /// <summary>
    /// Runs the whole crawl on the UI thread and keeps the window responsive with
    /// Application.DoEvents inside every wait loop. It only returns when the list is done, a stop
    /// is requested, or an exception ends the run.
    /// </summary>
    private void OnStartClicked(object sender, EventArgs e)
    {
        UrlCollectorForm urlCollector = new UrlCollectorForm(this);
        // true marks the dialog for a fresh run; OnResumeClicked passes false.
        urlCollector.SetLabelMode(true);
        DialogResult dialogResult = urlCollector.ShowDialog();
        if (dialogResult != DialogResult.OK)
        {
            return;
        }
        if (urlCollector.CollectedUrls.Count < 1)
        {
            return;
        }
        // list holds the URLs to visit, and list2 holds the profile keys already taken from this
        // batch.
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        for (int i = 0; i < urlCollector.CollectedUrls.Count; i++)
        {
            // Exact duplicate strings are skipped here. URLs that do not contain ProfileUrlMarker
            // are dropped entirely.
            if (!list.Contains(urlCollector.CollectedUrls[i]))
            {
                string text = "";
                if (urlCollector.CollectedUrls[i].Contains(UiText.ProfileUrlMarker))
                {
                    try
                    {
                        // The key starts 4 characters after the path marker and runs up to the
                        // next "/". For example, a marker at index 20 makes the key start at 24,
                        // and a slash at 30 gives length 6. With no later slash, IndexOf returns
                        // -1, num2 is negative, and the key takes the rest of the string. A URL
                        // that makes Substring throw is dropped by the empty catch.
                        int num = urlCollector.CollectedUrls[i].IndexOf(UiText.ProfilePathStart) + 4;
                        int num2 = urlCollector.CollectedUrls[i].IndexOf("/", urlCollector.CollectedUrls[i].IndexOf(UiText.ProfilePathStartB) + 4) - num;
                        if (num2 > 0)
                        {
                            text = urlCollector.CollectedUrls[i].Substring(urlCollector.CollectedUrls[i].IndexOf(UiText.ProfilePathStartC) + 4, num2);
                        }
                        else
                        {
                            text = urlCollector.CollectedUrls[i].Substring(urlCollector.CollectedUrls[i].IndexOf(UiText.ProfilePathStartD) + 4);
                        }
                        // Deduplicating by key lets two URLs for the same profile count once, and
                        // the first one wins. A key already in VisitedUrls is still recorded in
                        // list2, so later copies of it are skipped too.
                        if (!list2.Contains(text))
                        {
                            list2.Add(text);
                            if (VisitedUrls.ContainsKey(text))
                            {
                                continue;
                            }
                            list.Add(urlCollector.CollectedUrls[i]);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
        try
        {
            int num3 = 1;
            // With nothing to visit, control falls straight through to the completion message
            // below.
            if (list.Count > 0)
            {
                try
                {
                    // These setup steps run in order inside one try. If one throws, for example
                    // Convert.ToInt32 on non-numeric page text, the remaining steps are skipped
                    // and the loop below still runs.
                    SearchKeyword = KeywordTextBox.Text.Trim();
                    ComputeTimerIntervals();
                    ApplyModeSettings();
                    ProcessedCount = 0;
                    StatusLabel.Text = UiText.StartingStatus;
                    IsRunning = false;
                    IsCompleted = false;
                    IsRunning = true;
                    StartPage = Convert.ToInt32(StartPageTextBox.Text);
                    EndPage = Convert.ToInt32(EndPageTextBox.Text);
                    CurrentPageLimit = EndPage;
                    IsFirstRun = true;
                    stopRequested = false;
                    WriteRowsHeader();
                    TargetUrl = UiText.StartTargetUrl;
                    getTS(true, false);
                    IsWorkerStarted = true;
                    // Only RunElapsedTimer runs on the worker thread; loading and waiting stay on
                    // the UI thread.
                    WorkerThread = new Thread(new ThreadStart(RunElapsedTimer));
                    WorkerThread.Start();
                    SetControlsEnabled(false);
                    ChangeTabMode(3);
                    // Cleared at the start so that a later resume offers only this run's timeouts.
                    failedProfiles.Clear();
                    // Converts seconds to the millisecond budget used by the load loop, so 30
                    // becomes 30000.
                    pageTimeoutMs = TimeoutSeconds * 1000;
                    navigator.SetOptions(UseProxy, loadImages, scrollDetailPage, scrollStep, scrollStepDelayMs, 3);
                }
                catch
                {
                }
                foreach (string text2 in list)
                {
                    // Checked before each profile; stopping returns early and skips the completion
                    // message.
                    if (getTS(false, false))
                    {
                        CheckRunning(true);
                        MessageBox.Show(UiText.StoppedMessage);
                        SetControlsEnabled(true);
                        UpdateStatusBar("");
                        return;
                    }
                    CurrentProfileUrl = text2;
                    // Builds a status line of the form "[3/10" followed by the separator and the
                    // URL for the third of ten profiles.
                    string[] array = new string[6];
                    array[0] = "[";
                    int num4 = 1;
                    int num5 = num3;
                    num3 = num5 + 1;
                    array[num4] = num5.ToString();
                    array[2] = "/";
                    array[3] = list.Count.ToString();
                    array[4] = UiText.ProfileStatusSeparator;
                    array[5] = CurrentProfileUrl;
                    UpdateStatusBar(string.Concat(array));
                    // pageLoaded is reset before LoadUrl, so the wait below ends only when
                    // something sets it, a stop is requested, or the budget passes.
                    retryCount = 0;
                    pageLoaded = false;
                    navigator.LoadUrl(CurrentProfileUrl);
                    // num6 adds a nominal 100 ms per round and ignores time spent in DoEvents.
                    // With a 30000 ms budget, the timeout fires on round 301, when num6 reaches
                    // 30100.
                    int num6 = 0;
                    while (!getTS(false, false) && !pageLoaded)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                        num6 += 100;
                        if (num6 > pageTimeoutMs)
                        {
                            // A timed-out profile is queued for retry only when its cleaned key is
                            // not empty and not already in VisitedUrls.
                            string text3 = CleanProfileUrl(CurrentProfileUrl);
                            if (text3 != "" && !VisitedUrls.ContainsKey(text3))
                            {
                                failedProfiles.Add(CurrentProfileUrl);
                            }
                            // One more second of blocking after a timeout before moving on.
                            Thread.Sleep(1000);
                            break;
                        }
                    }
                    // Fixed-delay mode. A delay of 0 or less, or a stop, continues to the next
                    // profile and also skips RunCountdown. This countdown does not check for stop,
                    // so delaySeconds 5 always runs 50 rounds.
                    if (delayMode == 1)
                    {
                        if (delaySeconds <= 0 || getTS(false, false))
                        {
                            continue;
                        }
                        int num7 = delaySeconds * 1000;
                        UpdateStatusBar(UiText.DelayStatusPrefix + delaySeconds.ToString() + UiText.DelayStatusSuffix);
                        int num8 = 0;
                        UpdateStatusBar(UiText.WaitingStatusPrefix + delaySeconds.ToString());
                        while (num8 < num7)
                        {
                            UpdateStatusBar(UiText.CountdownStatusPrefix + delaySeconds.ToString() + UiText.CountdownStatusSuffix);
                            Thread.Sleep(100);
                            num8 += 100;
                            Application.DoEvents();
                        }
                    }
                    else
                    {
                        // Random-delay mode, skipped when both bounds are 0 or less. Random.Next
                        // excludes its upper bound, so min 2 and max 5 gives 2, 3 or 4 seconds. A
                        // min above max makes Next throw, and the outer catch then ends the run
                        // with the error message.
                        if (minDelaySeconds <= 0 && maxDelaySeconds <= 0 || getTS(false, false))
                        {
                            continue;
                        }
                        int num9 = 0;
                        if (minDelaySeconds == maxDelaySeconds)
                        {
                            num9 = minDelaySeconds * 1000;
                        }
                        else
                        {
                            num9 = new Random().Next(minDelaySeconds, maxDelaySeconds) * 1000;
                        }
                        UpdateStatusBar(UiText.RandomDelayPrefix + (num9 / 1000).ToString() + UiText.RandomDelaySuffix);
                        int num10 = 0;
                        // Unlike the fixed countdown, this loop stops early when a stop is
                        // requested.
                        while (num10 < num9 && !getTS(false, false))
                        {
                            UpdateStatusBar(UiText.RandomCountdownPrefix + (num9 / 1000).ToString() + UiText.RandomCountdownSuffix);
                            Thread.Sleep(100);
                            num10 += 100;
                            Application.DoEvents();
                        }
                    }
                    // Runs after each completed delay, and is not reached when one of the continue
                    // branches above is taken.
                    RunCountdown();
                }
            }
            // This completion path is also reached when no URL survived filtering.
            UpdateStatusBar("");
            CheckRunning(true);
            MessageBox.Show(UiText.CompletedMessage);
            SetControlsEnabled(true);
        }
        catch (Exception ex)
        {
            UpdateStatusBar("");
            CheckRunning(true);
            MessageBox.Show(UiText.ErrorMessage);
            SetControlsEnabled(true);
            LogException(ex);
        }
    }

    /// <summary>
    /// Pre-fills the dialog with the timed-out profiles, one per line, and clears that list when
    /// the dialog is cancelled. On OK it starts the elapsed-time worker and blocks in
    /// RunKeywordQueue instead of the per-profile loop in OnStartClicked. Any exception ends the
    /// run with the error message, as in OnStartClicked.
    /// </summary>
    private void OnResumeClicked()
    {
        UrlCollectorForm urlCollector = new UrlCollectorForm(this);
        urlCollector.SetLabelMode(false);
        foreach (string item in failedProfiles)
        {
            urlCollector.AppendUrl(item + Environment.NewLine);
        }
        if (urlCollector.ShowDialog() != DialogResult.OK)
        {
            failedProfiles.Clear();
            return;
        }
        try
        {
            StatusLabel.Text = UiText.ResumeStatus;
            IsRunning = false;
            IsCompleted = false;
            IsRunning = true;
            TargetUrl = UiText.ResumeTargetUrl;
            getTS(true, false);
            IsWorkerStarted = true;
            WorkerThread = new Thread(RunElapsedTimer);
            WorkerThread.Start();
            SetControlsEnabled(false);
            // Runs on the UI thread, and the completion message is only shown once it returns.
            RunKeywordQueue();
            CheckRunning(true);
            MessageBox.Show(UiText.ResumeCompletedMessage);
            SetControlsEnabled(true);
            UpdateStatusBar("");
        }
        catch (Exception ex)
        {
            UpdateStatusBar("");
            CheckRunning(true);
            MessageBox.Show(UiText.ErrorMessage);
            SetControlsEnabled(true);
            LogException(ex);
        }
    }
}
