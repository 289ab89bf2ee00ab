/*
 * Runs the crawl side of the main form. It signs in through whichever login layout the embedded
 * browser shows, collects profile links from a search page or takes a supplied list, opens each
 * link in turn, and then offers to revisit the ones not seen before. All of it runs on the UI
 * thread: every wait is a loop of short Thread.Sleep calls with Application.DoEvents, so the form
 * keeps painting and a stop request read through StopRequested(false, false) can end a loop between
 * steps. Browser values come from CefSharp tasks, whose continuations set a captured flag that
 * WaitForTask polls. Shared fields carry state between methods: currentUrl,
 * currentAttempt and isLinkDone describe the page being loaded, collectedProfiles gathers new
 * links for VisitCollectedUrls, and StartCrawl calls itself again after a sign-in or a page
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Application = System.Windows.Forms.Application;

public partial class MainForm : Form
{
    /// <summary>
    /// Gives the page a short settling time: one PauseFor call, then at most three 100 ms pauses
    /// that pump the message loop, leaving early once a stop is requested. Any exception is
    /// swallowed, so callers always carry on afterwards.
    /// </summary>
    private void WaitForPageLoad()
    {
        try
        {
            PauseFor(100);
            for (int i = 0; i < 3; i++)
            {
                if (StopRequested(false, false))
                {
                    break;
                }
                Thread.Sleep(100);
                Application.DoEvents();
            }
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Returns the focused frame's scroll position by blocking on GetScrollPositionAsync; returns 0
    /// when the call fails, because the result keeps its starting value.
    /// </summary>
    private int GetFocusedFrameOffset()
    {
        int totalCount = 0;
        CefSharp.IFrame frame = browser.GetFocusedFrame();

        totalCount = 0;
        bool done = false;
        try
        {
            Task<int> task = FrameExtensions.GetScrollPositionAsync(frame);
            // The continuation writes into locals that the lambda captures, and captured locals
            // live in a shared closure object. The ref passed to WaitForTask therefore
            // refers to the same flag the continuation sets, so the wait ends once the value has
            // been stored.
            task.ContinueWith(t =>
            {
                totalCount = task.Result;
                done = true;
            });
            WaitForTask(ref done);
        }
        catch
        {
        }

        return totalCount;
    }

    /// <summary>
    /// Uses the same blocking pattern as GetFocusedFrameOffset, but reads the page height. A result
    /// of 0 means the height could not be read, and ScrollAndLoadMore then falls back to its
    /// default limit.
    /// </summary>
    private int GetFocusedFrameLimit()
    {
        int totalCount = 0;
        CefSharp.IFrame frame = browser.GetFocusedFrame();

        totalCount = 0;
        bool done = false;
        try
        {
            Task<int> task = FrameExtensions.GetPageHeightAsync(frame);
            task.ContinueWith(t =>
            {
                totalCount = task.Result;
                done = true;
            });
            WaitForTask(ref done);
        }
        catch
        {
        }

        return totalCount;
    }

    /// <summary>
    /// Scrolls the page down in ScrollStep steps until the target passes the page height, pausing
    /// about ScrollPauseMs ms after each step so newly loaded results can appear. Example: height
    /// 3000, offset 0 and ScrollStep 500 give targets 1000, 1500, 2000, 2500 and 3000, and then the
    /// loop ends.
    /// </summary>
    private void ScrollAndLoadMore()
    {
        int totalCount = GetFocusedFrameLimit();
        int totalCount2 = GetFocusedFrameOffset();
        // Fallback limit, used when the page height reads as 0 or cannot be read.
        int iterations = 1000;
        if (totalCount > 0)
        {
            iterations = totalCount;
        }

        // Starts one batch past the current position, and the loop adds another batch before the
        // first script runs. Scrolling therefore never targets a point above where the page
        // already is.
        int i = totalCount2 > 0 ? totalCount2 + ScrollStep : ScrollStep;
        while (i < iterations && !StopRequested(false, false))
        {
            i = i + ScrollStep;
            // The target is placed between the prefix and suffix script text, so the script
            // receives an absolute position rather than a relative step.
            browser.ExecuteScriptAsync(UiStrings.ScrollScriptPrefix + i + UiStrings.ScrollScriptSuffix);
            // j grows by 10 for each 10 ms sleep, so the wait lasts roughly ScrollPauseMs
            // milliseconds and ends early on a stop request.
            for (int j = 0; j < ScrollPauseMs && !StopRequested(false, false); j += 10)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// After sign-in, navigates back to a stored address, but only when the address box holds the
    /// host marker. The stored text must contain its own marker and be longer than 20 characters
    /// after trimming; otherwise no navigation happens.
    /// </summary>
    private void LoadSavedUrl()
    {
        try
        {
            if (!urlTextBox.Text.Contains(UiStrings.SavedUrlHostMarker))
            {
                return;
            }
            string json = crawler.ReadConfig(UiStrings.SavedUrlSection, UiStrings.SavedUrlKey, "", 10000,
                DataFilePath(UiStrings.SavedUrlDefault));
            if (json.Contains(UiStrings.SavedUrlMarker) && json.Trim().Length > 20)
            {
                NavigateTo(json);
            }
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Fills in a sign-in form whose element ids are given, submits it, and then returns to the
    /// saved address. A field whose id is not found on the page is skipped. Without a valid button,
    /// the method returns after typing and the form is never sent.
    /// </summary>
    private void SignInWithForm(string usernameFormID, string passwordFormID, string signInButtonID)
    {
        if (!IsBrowserReady())
        {
            return;
        }

        bool validPasswordForm = ElementExists(passwordFormID);
        bool validSigninButton = ElementExists(signInButtonID);
        bool validUserNameForm = ElementExists(usernameFormID);
        string AK_UN = crawler.ReadConfig(UiStrings.AccountSection, UiStrings.AccountUserKey, "", 10000, DataFilePath(UiStrings.AccountUserDefault));
        // The stored password is read from its own config section and passed through DecryptText
        // before it is typed.
        string AK_PW = DecryptText(crawler.ReadConfig(UiStrings.AccountSection2, UiStrings.AccountPasswordKey, "", 10000, DataFilePath(UiStrings.AccountPasswordDefault)));
        if (validUserNameForm)
        {
            retypeIntoElementByID(usernameFormID, AK_UN);
        }

        if (validPasswordForm)
        {
            retypeIntoElementByID(passwordFormID, AK_PW);
        }

        if (!validSigninButton)
        {
            return;
        }

        // isClosing is cleared before the click, so it is false throughout the submit, the idle
        // wait and LoadSavedUrl.
        isClosing = false;
        clickButtonByFormID(signInButtonID);
        WaitForBrowserReady();
        LoadSavedUrl();
    }

    /// <summary>
    /// Works out which of three sign-in layouts the page shows and passes that layout's ids to
    /// SignInWithForm. The layouts are the Login form, the form whose ids begin with Sales, and an
    /// account chooser that needs one click before its form appears. When none matches, the method
    /// loads the login page and calls itself again, so it keeps retrying until a layout is
    /// recognised or a stop is requested.
    /// </summary>
    private void SignIn()
    {
        bool done = false;

        // Each flag is only read in the combined test below, so all three ids must be present for
        // this layout to be chosen.
        bool havePassword = ElementExists(UiStrings.LoginEmailCheckId);
        bool haveUserNameForm = ElementExists(UiStrings.LoginPasswordCheckId);
        bool haveSignIn = ElementExists(UiStrings.LoginButtonCheckId);
        if (haveUserNameForm && havePassword && haveSignIn)
        {
            done = true;
            SignInWithForm(UiStrings.LoginEmailId, UiStrings.LoginPasswordId, UiStrings.LoginButtonId);
        }
        else
        {
            haveSignIn = ElementExists(UiStrings.SalesEmailCheckId);
            bool haveSalesForm = ElementExists(UiStrings.SalesPasswordCheckId);
            haveUserNameForm = ElementExists(UiStrings.SalesButtonCheckId);
            if (haveSalesForm && haveUserNameForm && haveSignIn)
            {
                done = true;
                SignInWithForm(UiStrings.SalesEmailId, UiStrings.SalesPasswordId, UiStrings.SalesButtonId);
            }
            else if (pageContains(UiStrings.AccountChooserSelector))
            {
                // The chooser button is clicked and the page is allowed to go idle before the
                // chooser's own field ids are tried.
                clickBySelector(UiStrings.AccountChooserButton);
                isClosing = false;
                WaitForBrowserReady();
                done = true;
                SignInWithForm(UiStrings.ChooserEmailId, UiStrings.ChooserPasswordId, UiStrings.ChooserButtonId);
            }
        }

        if (done || StopRequested(false, false))
        {
            return;
        }
        // Reached only when no layout matched and no stop was requested; the recursive call
        // repeats the detection on the freshly loaded login page.
        NavigateTo(UiStrings.LoginPageUrl);
        SignIn();
    }

    /// <summary>
    /// Returns the decoded value of the first query pair whose name contains key, or "" when
    /// nothing matches or parsing fails. Example: for an address ending in ?page=3&amp;sort=a with
    /// key page, the pairs are ?page→3 and sort→a; the first name contains page, so "3" is
    /// returned. A pair without '=', or a name that appears twice, throws while the dictionary is
    /// built and yields "".
    /// </summary>
    private string GetQueryParameter(string Url, string key)
    {
        try
        {
            string ret = "";

            Uri myUri = new Uri(Url);
            // Uri.Query keeps its leading '?', so the first name includes it. Matching with
            // Contains rather than equality is what still finds that first parameter.
            foreach (var pairs in myUri.Query.Split('&').ToDictionary(c => c.Split('=')[0], c => Uri.UnescapeDataString(c.Split('=')[1]))
            .Where(kvp => kvp.Key.Contains(key)))
            {
                ret = pairs.Value;
                break;
            }
            return ret;
        }
        catch (Exception e)
        {
        }
        return "";
    }

    /// <summary>
    /// Runs a whole search crawl from the address in urlTextBox. The steps are optional scrolling
    /// to load results, sign-in when a login form shows, link extraction, page checks that may
    /// redirect and restart, and then a timed visit of every link. Each restart is a recursive call
    /// followed by an immediate return, so the nested run owns all remaining work. Every exit path
    /// re-enables the controls, and any exception, including an address that Uri cannot parse,
    /// lands in the outer catch.
    /// </summary>
    private void StartCrawl()
    {
        try
        {
            MemoryClearAll();
            WaitForPageLoad();

            string sc = urlTextBox.Text;
            // The box is rewritten in absolute form, while sc keeps the typed text for the checks
            // and the saved setting below.
            urlTextBox.Text = new Uri(sc).AbsoluteUri;
            // The typed address is saved to config unless it contains the search marker.
            if (!sc.Contains(UiStrings.SearchUrlMarker))
            {
                crawler.WriteConfig(UiStrings.SearchConfigSection, UiStrings.SearchConfigKey, sc, DataFilePath(UiStrings.SearchConfigDefault));
            }
            setStatusMessage("");

            if (IsBrowserReady())
            {
                // Scrolling to load more results happens only when SaveImages is set.
                if (SaveImages && IsBrowserReady())
                {
                    ScrollAndLoadMore();
                }
                if (IsBrowserReady())
                {
                    // A visible sign-in button ends the run with a message instead of an attempt
                    // to sign in.
                    if (ElementExists(UiStrings.SignInButtonId))
                    {
                        setStatusMessage("");

                        setButtonEnabled(true);
                        SetControlsEnabled(true);

                        MessageBox.Show(UiStrings.SignInRequiredMessage);
                        return;
                    }

                    List<string> linkURLs;
                    // Any of the five login form markers means the session is signed out. The
                    // sign-in flow runs, five seconds pass in 100 ms steps, and the crawl then
                    // restarts on whatever page sign-in led to, unless a stop was requested in the
                    // meantime.
                    if (ElementExists(UiStrings.LoginFormMarker1) || ElementExists(UiStrings.LoginFormMarker2) || ElementExists(UiStrings.LoginFormMarker3) || ElementExists(UiStrings.LoginFormMarker4) || ElementExists(UiStrings.LoginFormMarker5))
                    {
                        SignIn();
                        for (int i = 0; i < 50; i++)
                        {
                            Thread.Sleep(100);
                            Application.DoEvents();
                        }

                        if (StopRequested(false, false))
                        {
                            setStatusMessage("");

                            setButtonEnabled(true);
                            SetControlsEnabled(true);
                            MessageBox.Show(UiStrings.VerifySignInMessage);
                            return;
                        }
                        StartCrawl();
                        return;
                    }

                    string keyword = GetElementText(UiStrings.KeywordFieldId);
                    // Links are taken once, here, before any page checks; the checks below use
                    // only their count, to decide whether to wait.
                    linkURLs = NewExtractProfileLinks(keyword);

                    // Set when the page shows no results or an error. At the end it decides
                    // whether the crawl restarts instead of finishing.
                    bool restartCrawl = false;
                    // Without a page parameter, the page is checked for no-results or error
                    // content. With one, the page number drives the branch below.
                    if (!sc.Contains(UiStrings.PageParameterMarker))
                    {
                        statusLabel2.Text = UiStrings.SearchStatusText;
                        try
                        {
                            if (StopRequested(false, false))
                            {
                                setStatusMessage("");

                                setButtonEnabled(true);
                                SetControlsEnabled(true);
                                MessageBox.Show(UiStrings.StoppedMessage1);
                                return;
                            }
                            if (pageContains(UiStrings.NoResultsSelector))
                            {
                                browser.ExecuteScriptAsync(UiStrings.NoResultsScript);
                                // With fewer than five links, the page gets an idle wait after the
                                // script; with five or more, the run goes straight on.
                                if (linkURLs.Count < 5)
                                {
                                    WaitForBrowserReady();
                                }
                                restartCrawl = true;
                            }
                            else if (pageContains(UiStrings.ErrorPageSelector) && !IsAlreadyReported(UiStrings.ErrorPageReportKey))
                            {
                                // An error page is handled only when
                                // IsAlreadyReported returns false for this report
                                // key.
                                browser.ExecuteScriptAsync(UiStrings.ErrorPageScript);
                                if (linkURLs.Count < 5)
                                {
                                    WaitForBrowserReady();
                                }
                                restartCrawl = true;
                            }
                        }
                        catch (Exception)
                        {
                        }

                        if (!string.IsNullOrEmpty(keyword))
                        {
                            try
                            {
                                // The limit warning shows only while limitWarningShown is false. Setting
                                // limitWarningShown afterwards keeps the box from appearing again, and it
                                // also blocks the restart checks below, which all require
                                // limitWarningShown to be false.
                                if (pageContains(UiStrings.LimitWarningSelector) && !limitWarningShown)
                                {
                                    MessageBox.Show(UiStrings.LimitWarningLine1 + Environment.NewLine + Environment.NewLine + UiStrings.LimitWarningLine2 + Environment.NewLine + Environment.NewLine + UiStrings.LimitWarningLine3, UiStrings.LimitWarningTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    limitWarningShown = true;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // A restart happens only past page 2 and repeats the whole crawl from the
                        // current address.
                        if (restartCrawl && startPageNumber > 2 && !limitWarningShown)
                        {
                            if (StopRequested(false, false))
                            {
                                setStatusMessage("");

                                setButtonEnabled(true);
                                SetControlsEnabled(true);
                                MessageBox.Show(UiStrings.StoppedMessage2);
                                return;
                            }
                            StartCrawl();
                            return;
                        }
                    }
                    else
                    {
                        string pageValue = GetQueryParameter(sc, UiStrings.PageQueryKey);
                        // A missing page value gives -1, which fails every test below. A
                        // non-numeric value throws and ends the run through the outer catch.
                        int pageIndex = pageValue != "" ? Convert.ToInt32(pageValue) : -1;
                        statusLabel2.Text = UiStrings.PageStatusPrefix + pageIndex;
                        // Moves forward when startPageNumber is above 2 and beyond the address's
                        // page. Example: an address at page 2 with startPageNumber 5 has its
                        // page part rewritten to 5; the method navigates, waits up to 8 s, and
                        // then restarts the crawl on the new page.
                        if (pageIndex > -1 && startPageNumber > 2 && startPageNumber > pageIndex && pageIndex < startPageNumber && !limitWarningShown)
                        {
                            // The text formed by the first prefix and the old index is replaced
                            // with the second prefix and startPageNumber; if that text is
                            // absent, the address stays unchanged.
                            string nextUrl = new Uri(sc.Replace(UiStrings.PageParameterPrefix + pageIndex, UiStrings.PageParameterPrefix2 + startPageNumber)).AbsoluteUri;
                            setStatusMessage(nextUrl);
                            urlTextBox.Text = nextUrl;
                            NavigateTo(nextUrl);
                            // 80 steps of 100 ms give the new page up to eight seconds, ending
                            // early on a stop request.
                            for (int i = 0; i < 80 && !StopRequested(false, false); i++)
                            {
                                Thread.Sleep(100);
                                Application.DoEvents();
                            }
                            if (StopRequested(false, false))
                            {
                                setStatusMessage("");

                                setButtonEnabled(true);
                                SetControlsEnabled(true);
                                MessageBox.Show(UiStrings.StoppedMessage3);
                                return;
                            }
                            StartCrawl();
                            return;
                        }

                        // Page checks run only while the next page number stays within
                        // maxPageCount; for example, maxPageCount 10 allows pageIndex 0 through 9.
                        if (pageIndex >= 0 && pageIndex + 1 <= maxPageCount)
                        {
                            try
                            {
                                if (pageContains(UiStrings.NoResultsSelector2))
                                {
                                    if (StopRequested(false, false))
                                    {
                                        setButtonEnabled(true);
                                        MessageBox.Show(UiStrings.StoppedMessage4);
                                        SetControlsEnabled(true);
                                        return;
                                    }
                                    browser.ExecuteScriptAsync(UiStrings.NoResultsScript2);
                                    if (linkURLs.Count < 5)
                                    {
                                        WaitForBrowserReady();
                                    }
                                    restartCrawl = true;
                                }
                                else if (pageContains(UiStrings.ErrorPageSelector2) && !IsAlreadyReported(UiStrings.ErrorPageReportKey2))
                                {
                                    browser.ExecuteScriptAsync(UiStrings.ErrorPageScript2);
                                    if (linkURLs.Count < 5)
                                    {
                                        WaitForBrowserReady();
                                    }
                                    restartCrawl = true;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    setStatusMessage(UiStrings.CrawlingStatusText);
                    // The browser is reloaded once before the visits; each link is then loaded
                    // through profileView.Load rather than through the address box.
                    ReloadBrowser();

                    int linkCount = 1;
                    int linkTotal = linkURLs.Count;
                    foreach (string w in linkURLs)
                    {
                        if (StopRequested(false, false))
                        {
                            break;
                        }

                        urlTextBox.Text = w;
                        // currentUrl is the link with the entity token turned back into '&' and
                        // with colons, commas and line breaks swapped for their encoded forms.
                        // This same string is loaded, shown and normalised below.
                        currentUrl = w.Replace(UiStrings.AmpToken, "&").Replace(":", UiStrings.ColonEncoded).Replace(",", UiStrings.CommaEncoded).Replace(UiStrings.CrLfToken, UiStrings.CrLfEncoded).Replace(UiStrings.LfToken, UiStrings.LfEncoded);
                        // currentAttempt is set to 1 for crawl visits, and isLinkDone is
                        // cleared so that the wait below ends only when the flag turns true again
                        // for this link.
                        currentAttempt = 1;
                        isLinkDone = false;
                        setStatusMessage("[" + linkCount++ + "/" + linkTotal + "]" + currentUrl);

                        profileView.Load(currentUrl);

                        int timeElapsed = 0;
                        // Waits in 100 ms steps until isLinkDone turns true, a stop is
                        // requested, or pageTimeoutMs passes. The count is checked after each
                        // sleep, so the real wait can run up to 100 ms past the timeout.
                        while (!StopRequested(false, false) && !isLinkDone)
                        {
                            Thread.Sleep(100);
                            Application.DoEvents();
                            timeElapsed += 100;
                            if (timeElapsed > pageTimeoutMs)
                            {
                                break;
                            }
                        }

                        string validatedUrlKey = NormalizeProfileUrl(currentUrl);
                        // Only links whose normalised key is non-empty and absent from SeenUrls
                        // join collectedProfiles, which the export prompt counts and
                        // VisitCollectedUrls walks.
                        if ((validatedUrlKey != "") && ((SeenUrls.ContainsKey(validatedUrlKey)) == false))
                        {
                            collectedProfiles.Add(currentUrl);
                        }

                        // Mode 1 is a fixed pause; any other value uses the random range.
                        if (delayMode == 1)
                        {
                            // continue also skips TickRefreshCountdown, so a zero delay or a stop
                            // request means no countdown tick for this link.
                            if (fixedDelaySeconds <= 0 || StopRequested(false, false))
                            {
                                continue;
                            }
                            int testingDelay = fixedDelaySeconds * 1000;
                            setStatusMessage(UiStrings.FixedDelayStatusPrefix + (testingDelay / 1000));
                            int theMiliSec = 0;
                            while (theMiliSec < testingDelay && !StopRequested(false, false))
                            {
                                Thread.Sleep(10);
                                theMiliSec += 10;
                                Application.DoEvents();
                            }
                        }
                        //Random
                        else
                        {
                            // The random pause is skipped only when both bounds are 0 or below.
                            if ((minDelaySeconds2 <= 0 && maxDelaySeconds <= 0) || StopRequested(false, false))
                            {
                                continue;
                            }
                            int delayTime = 0;
                            // Equal bounds give exactly that many seconds, and no status line is
                            // set before the countdown.
                            if (minDelaySeconds2 == maxDelaySeconds)
                            {
                                delayTime = minDelaySeconds2 * 1000;
                            }
                            else
                            {
                                // Random.Next excludes the upper bound, so bounds 3 and 7 give 3
                                // to 6 seconds. A minimum above the maximum throws and ends the
                                // run through the outer catch.
                                delayTime = new Random().Next(minDelaySeconds2, maxDelaySeconds) * 1000;
                                setStatusMessage(UiStrings.RandomDelayStatusPrefix + (delayTime / 1000));
                            }

                            int theMiliSec = 0;
                            while (theMiliSec < delayTime && !StopRequested(false, false))
                            {
                                Thread.Sleep(10);
                                theMiliSec += 10;
                                // The countdown shows whole seconds: with a 5000 ms pause, it
                                // already shows 4 after the first 10 ms.
                                setStatusMessage(UiStrings.RandomDelayCountdownPrefix + ((delayTime - theMiliSec) / 1000));
                                Application.DoEvents();
                            }
                        }
                        TickRefreshCountdown();
                    }

                    // A flagged no-results or error page restarts the crawl instead of finishing;
                    // otherwise the run ends with the export offer.
                    if (restartCrawl && !StopRequested(false, false))
                    {
                        StartCrawl();
                    }
                    else
                    {
                        if (collectedProfiles.Count > 0)
                        {
                            // Offers to revisit the collected links; answering No leaves
                            // collectedProfiles filled.
                            string theMessage = collectedProfiles.Count + UiStrings.PendingExportsText + Environment.NewLine + Environment.NewLine + UiStrings.ChooseYesText;
                            DialogResult theResult = MessageBox.Show(theMessage, UiStrings.ExportWaitingTitle, MessageBoxButtons.YesNo);
                            if (theResult == DialogResult.Yes)
                            {
                                VisitCollectedUrls();
                            }
                        }
                        StopRequested(true, true);

                        // In headless mode, the form waits and pumps messages until
                        // MonitorFinished(false, false) returns true, and only then re-enables
                        // the controls.
                        while (UseHeadless && !MonitorFinished(false, false))
                        {
                            Thread.Sleep(100);
                            Application.DoEvents();
                        }
                        setStatusMessage("");

                        setButtonEnabled(true);
                        SetControlsEnabled(true);
                        MessageBox.Show(UiStrings.FinishedSearchMessage);
                    }
                }
            }
            else
            {
                // When IsBrowserReady fails at the start, no page is read. Only links already in
                // collectedProfiles are offered, and column sorting is turned back on.
                if (collectedProfiles.Count > 0)
                {
                    string theMessage = collectedProfiles.Count + UiStrings.PendingExportsText2 + Environment.NewLine + Environment.NewLine + UiStrings.ChooseYesText2;
                    DialogResult theResult = MessageBox.Show(theMessage, UiStrings.ExportWaitingTitle2, MessageBoxButtons.YesNo);
                    if (theResult == DialogResult.Yes)
                    {
                        VisitCollectedUrls();
                    }
                }

                StopRequested(true, true);

                while (UseHeadless && !MonitorFinished(false, false))
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
                setStatusMessage("");

                setButtonEnabled(true);
                SetControlsEnabled(true);
                SetColumnSortMode(true);
                MessageBox.Show(UiStrings.StoppedSearchMessage);
            }
        }
        catch (Exception e)
        {
            // Any failure re-enables the controls so the user can start again; the status is
            // cleared below in either case.
            setButtonEnabled(true);
            SetControlsEnabled(true);
        }
        setStatusMessage("");
    }

    /// <summary>
    /// Visits a supplied list of links with the same per-link routine as StartCrawl, skipping
    /// search, sign-in and page checks. The list is used as given, so a link that appears twice is
    /// visited twice. The export offer and the closing steps match the end of a search run.
    /// </summary>
    private void DirectURLListProcessing(List<string> links)
    {
        try
        {
            MemoryClearAll();
            WaitForPageLoad();

            string sc = urlTextBox.Text;
            urlTextBox.Text = new Uri(sc).AbsoluteUri;
            // The address is saved to config unless it contains the direct-list marker.
            if (!sc.Contains(UiStrings.DirectUrlMarker))
            {
                crawler.WriteConfig(UiStrings.DirectUrlSection, UiStrings.DirectUrlKey, sc, DataFilePath(UiStrings.DirectUrlDefault));
            }
            setStatusMessage("");

            if (IsBrowserReady())
            {
                if (IsBrowserReady())
                {
                    GetElementText(UiStrings.DirectKeywordFieldId);
                    List<string> lastLinkURLs = links;

                    int linkCount2 = 1;
                    int linkTotal2 = lastLinkURLs.Count;
                    foreach (string w in lastLinkURLs)
                    {
                        if (StopRequested(false, false))
                        {
                            break;
                        }

                        urlTextBox.Text = w;
                        // Same token swaps as in StartCrawl, using this method's own set of
                        // strings.
                        currentUrl = w.Replace(UiStrings.AmpToken2, "&").Replace(":", UiStrings.ColonEncoded2).Replace(",", UiStrings.CommaEncoded2).Replace(UiStrings.CrLfToken2, UiStrings.CrLfEncoded2).Replace(UiStrings.LfToken2, UiStrings.LfEncoded2);
                        currentAttempt = 1;
                        isLinkDone = false;
                        setStatusMessage("[" + linkCount2++ + "/" + linkTotal2 + "]" + currentUrl);

                        profileView.Load(currentUrl);

                        // Same wait as in StartCrawl: it ends on isLinkDone, a stop request or
                        // pageTimeoutMs, whichever comes first.
                        int timeElapsed = 0;
                        while (!StopRequested(false, false) && !isLinkDone)
                        {
                            Thread.Sleep(100);
                            Application.DoEvents();
                            timeElapsed += 100;
                            if (timeElapsed > pageTimeoutMs)
                            {
                                break;
                            }
                        }

                        // New links are kept for the export offer under the same SeenUrls rule as
                        // in StartCrawl.
                        string validatedUrlKey = NormalizeProfileUrl(currentUrl);
                        if ((validatedUrlKey != "") && ((SeenUrls.ContainsKey(validatedUrlKey)) == false))
                        {
                            collectedProfiles.Add(currentUrl);
                        }

                        if (delayMode == 1)
                        {
                            // As in StartCrawl, continue here also skips TickRefreshCountdown for
                            // this link.
                            if (fixedDelaySeconds <= 0 || StopRequested(false, false))
                            {
                                continue;
                            }
                            int testingDelay = fixedDelaySeconds * 1000;
                            setStatusMessage(UiStrings.FixedDelayStatusPrefix2 + (testingDelay / 1000));
                            int theMiliSec = 0;
                            while (theMiliSec < testingDelay && !StopRequested(false, false))
                            {
                                Thread.Sleep(10);
                                theMiliSec += 10;
                                Application.DoEvents();
                            }
                        }
                        //Random
                        else
                        {
                            if ((minDelaySeconds2 <= 0 && maxDelaySeconds <= 0) || StopRequested(false, false))
                            {
                                continue;
                            }
                            int delayTime = 0;
                            if (minDelaySeconds2 == maxDelaySeconds)
                            {
                                delayTime = minDelaySeconds2 * 1000;
                            }
                            else
                            {
                                // The upper bound is excluded here as well; equal bounds are
                                // handled above.
                                delayTime = new Random().Next(minDelaySeconds2, maxDelaySeconds) * 1000;
                                setStatusMessage(UiStrings.RandomDelayStatusPrefix2 + (delayTime / 1000));
                            }

                            int theMiliSec = 0;
                            while (theMiliSec < delayTime && !StopRequested(false, false))
                            {
                                Thread.Sleep(10);
                                theMiliSec += 10;
                                setStatusMessage(UiStrings.RandomDelayCountdownPrefix2 + ((delayTime - theMiliSec) / 1000));
                                Application.DoEvents();
                            }
                        }
                        TickRefreshCountdown();
                    }

                    if (collectedProfiles.Count > 0)
                    {
                        string theMessage = collectedProfiles.Count + UiStrings.PendingExportsText3 + Environment.NewLine + Environment.NewLine + UiStrings.ChooseYesText3;
                        DialogResult theResult = MessageBox.Show(theMessage, UiStrings.ExportWaitingTitle3, MessageBoxButtons.YesNo);
                        if (theResult == DialogResult.Yes)
                        {
                            VisitCollectedUrls();
                        }
                    }
                    StopRequested(true, true);

                    while (UseHeadless && !MonitorFinished(false, false))
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                    setStatusMessage("");

                    setButtonEnabled(true);
                    SetControlsEnabled(true);
                    MessageBox.Show(UiStrings.FinishedDirectMessage);
                }
            }
            else
            {
                // When IsBrowserReady fails, the supplied list is not visited at all; only
                // profiles already collected are offered.
                if (collectedProfiles.Count > 0)
                {
                    string theMessage = collectedProfiles.Count + UiStrings.PendingExportsText4 + Environment.NewLine + Environment.NewLine + UiStrings.ChooseYesText4;
                    DialogResult theResult = MessageBox.Show(theMessage, UiStrings.ExportWaitingTitle4, MessageBoxButtons.YesNo);
                    if (theResult == DialogResult.Yes)
                    {
                        VisitCollectedUrls();
                    }
                }

                StopRequested(true, true);

                while (UseHeadless && !MonitorFinished(false, false))
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
                setStatusMessage("");

                setButtonEnabled(true);
                SetControlsEnabled(true);
                SetColumnSortMode(true);
                MessageBox.Show(UiStrings.StoppedDirectMessage);
            }
        }
        catch (Exception e)
        {
            setButtonEnabled(true);
            SetControlsEnabled(true);
        }
        setStatusMessage("");
    }

    /// <summary>
    /// Reduces a profile address to a comparison key. Each known prefix is removed, every '/' is
    /// dropped, and everything from the first '?' onwards is cut. Example: a removed prefix
    /// followed by abc-123, a slash and a query string becomes abc-123.
    /// </summary>
    private string NormalizeProfileUrl(string profileURL)
    {
        string returnValue = "";
        try
        {
            string prefixLess = profileURL;

            // Dropping every '/' after the prefixes joins any remaining path parts into one token.
            prefixLess = prefixLess.Replace(UiStrings.ProfilePrefix1, "").Replace(UiStrings.ProfilePrefix2, "").Replace(UiStrings.ProfilePrefix3, "").Replace(UiStrings.ProfilePrefix4, "").Replace(UiStrings.ProfilePrefix5, "").Replace(UiStrings.ProfilePrefix6, "").Replace("/", "");

            returnValue = prefixLess.Contains(UiStrings.QueryMark) ? (prefixLess.Substring(0, prefixLess.IndexOf('?'))) : prefixLess;
        }

        catch (Exception e)
        {
            // mute 
            // any parse exceptions will produce an empty string
            // for this parser
        }

        return returnValue;

    }

    /// <summary>
    /// Opens each collected link again, one at a time, waiting for the load signal and applying the
    /// same delay settings. The list is cleared only after every link has been visited. A stop
    /// request returns early and an exception is swallowed, and both leave the list as it was.
    /// </summary>
    private void VisitCollectedUrls()
    {
        try
        {
            foreach (string url in collectedProfiles)
            {

                if (StopRequested(false, false))
                {
                    setButtonEnabled(true);
                    MessageBox.Show(UiStrings.StoppedExportMessage);
                    SetControlsEnabled(true);
                    setStatusMessage("");
                    return;
                }

                currentUrl = url.Replace(UiStrings.AmpToken3, "&").Replace(":", UiStrings.ColonEncoded3)
                    .Replace(",", UiStrings.CommaEncoded3).Replace(UiStrings.CrLfToken3, UiStrings.CrLfEncoded3).Replace(UiStrings.LfToken3, UiStrings.LfEncoded3);
                setStatusMessage(currentUrl);
                currentAttempt = 0;
                isLinkDone = false;
                profileView.Load(currentUrl);

                // A fixed 25 second limit applies here instead of pageTimeoutMs.
                int timeElapsed = 0;
                while (!StopRequested(false, false) && !isLinkDone)
                {
                    Thread.Sleep(100);
                    Application.DoEvents();
                    timeElapsed += 100;
                    if (timeElapsed > 25000)
                    {
                        break;
                    }
                }

                int delayTime = 0;
                if (delayMode == 1)
                {
                    if (fixedDelaySeconds > 0)
                    {

                        if (!StopRequested(false, false))
                        {
                            delayTime = fixedDelaySeconds * 1000;
                            int theMiliSec = 0;
                            while (theMiliSec < delayTime)
                            {
                                Thread.Sleep(500);
                                theMiliSec += 500;
                                Application.DoEvents();
                            }
                        }
                    }
                }
                //Random
                else if ((minDelaySeconds2 > 0) || (maxDelaySeconds > 0))
                {
                    if (!StopRequested(false, false))
                    {
                        if (minDelaySeconds2 == maxDelaySeconds)
                        {
                            delayTime = minDelaySeconds2 * 1000;
                        }
                        else
                        {
                            // Random.Next excludes the upper bound, as in the crawl loops.
                            delayTime = new Random().Next(minDelaySeconds2, maxDelaySeconds) * 1000;
                        }

                        // Pauses here advance in 500 ms steps, coarser than the 10 ms steps of the
                        // crawl loops, so a stop request can take effect up to half a second
                        // later.
                        int theMiliSec = 0;
                        while (theMiliSec < delayTime && !StopRequested(false, false))
                        {
                            Thread.Sleep(500);
                            theMiliSec += 500;
                            Application.DoEvents();
                        }
                    }
                }
            }
            collectedProfiles.Clear();
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Reads two numbers from the address and returns the page they imply, setting current and
    /// total along the way. Each number is the run of digits after its parameter name, matched in
    /// lower case. The result is current / total + 1 using integer division, so start 20 and count
    /// 10 give page 3. A count of 0 throws, goes to handleException, and -1 is returned, although
    /// current has already been set by then.
    /// </summary>
    private int ParsePageNumbers(string URL, ref int current, ref int total)
    {
        int returnValue = -1;

        try
        {
            string theURL = URL.ToLower();
            // The digit run starts right after the search text, at an offset equal to the length
            // of the parameter name.
            int subStart = theURL.IndexOf(UiStrings.StartParamSearch) + UiStrings.StartParamName.Length;
            char[] charArray = theURL.ToCharArray();
            int subEnd = theURL.Length;
            for (int i = subStart; i < theURL.Length; ++i)
            {
                if (!Char.IsDigit(charArray[i]))
                {
                    subEnd = i;
                    break;
                }
            }
            // True only when the start lies past the end of the address.
            if (subEnd < subStart)
            {
                return -1;
            }
            // An empty run, meaning no digits after the name, makes Convert.ToInt32 throw, and the
            // exception lands in the catch.
            string pageNumCurrent = theURL.Substring(subStart, subEnd - subStart);
            charArray = pageNumCurrent.ToCharArray();
            for (int i = pageNumCurrent.Length - 1; i >= 0; --i)
            {
                if (!Char.IsDigit(charArray[i]))
                {
                    return -1;
                }
            }
            current = Convert.ToInt32(pageNumCurrent);

            subStart = theURL.IndexOf(UiStrings.CountParamSearch) + UiStrings.CountParamName.Length;
            charArray = theURL.ToCharArray();
            subEnd = theURL.Length;
            for (int i = subStart; i < theURL.Length; ++i)
            {
                if (!Char.IsDigit(charArray[i]))
                {
                    subEnd = i;
                    break;
                }
            }
            if (subEnd < subStart)
            {
                return -1;
            }
            string pageNumTotal = theURL.Substring(subStart, subEnd - subStart);
            charArray = pageNumTotal.ToCharArray();
            for (int i = pageNumTotal.Length - 1; i >= 0; --i)
            {
                if (!Char.IsDigit(charArray[i]))
                {
                    return -1;
                }
            }
            total = Convert.ToInt32(pageNumTotal);
            returnValue = (current / total) + 1;
        }
        catch (Exception e)
        {
            LogError(e);
        }
        return returnValue;
    }

    /// <summary>
    /// Handles a finished document in a WebBrowser control once. It unsubscribes itself first, then
    /// calls StartScraping only when no stop is pending and pageType equals the attach page type.
    /// </summary>
    private void OnWebBrowserDocumentCompleted(object sender,
WebBrowserDocumentCompletedEventArgs e)
    {
        try
        {
            WebBrowser w = sender as WebBrowser;
            if (w != null)
            {
                // Removing the handler before any other work means a later document on the same
                // control does not run it again unless it is subscribed anew.
                w.DocumentCompleted -=
                            new WebBrowserDocumentCompletedEventHandler(OnWebBrowserDocumentCompleted);
            }

            if (!StopRequested(false, false))
            {
                if (pageType == UiStrings.AttachPageType)
                {
                    StartScraping();
                }
            }
        }
        catch (Exception w)
        {
            LogError(w);
        }
    }

    /// <summary>
    /// Returns the text that GetAttributeByClassAsync yields for className in the focused frame, or
    /// "" when the call fails. It uses the same captured-flag wait as the scroll helpers.
    /// </summary>
    private string GetFocusedFrameText(string className)
    {
        string htmlContent = "";
        CefSharp.IFrame frame = browser.GetFocusedFrame();
        bool done = false;
        try
        {
            Task<string> task = FrameExtensions.GetAttributeByClassAsync(frame, className);
            task.ContinueWith(t =>
            {
                htmlContent = task.Result;
                done = true;
            });
            WaitForTask(ref done);
        }
        catch
        {
        }
        return htmlContent;
    }

    /// <summary>
    /// Counts elements with className in the main frame rather than the focused one; returns 0 on
    /// failure.
    /// </summary>
    private int CountElementsByClass(string className)
    {
        int totalCount = 0;
        try
        {
            CefSharp.IFrame frame = browser.GetMainFrame();
            bool done = false;
            Task<int> task = FrameExtensions.CountElementsByClassAsync(frame, className);
            task.ContinueWith(t =>
            {
                totalCount = task.Result;
                done = true;
            });
            WaitForTask(ref done);
        }
        catch
        {
        }

        return totalCount;
    }

    /// <summary>
    /// Scrolls the element found by className by step and returns the script's boolean result.
    /// Unlike the other frame helpers, it has no try block, so a failure reaches the caller.
    /// </summary>
    private bool ScrollFocusedFrame(string className, int step)
    {
        CefSharp.IFrame frame = browser.GetFocusedFrame();
        bool done = false;
        bool retv = false;
        Task<bool> task = FrameExtensions.ScrollByClassStepAsync(frame, className, step.ToString());
        task.ContinueWith(t =>
        {
            retv = task.Result;
            done = true;
        });
        WaitForTask(ref done);

        return retv;
    }

    /// <summary>
    /// Gathers profile links from a result list that grows as it is scrolled. It extracts links
    /// from the current list, then scrolls in ScrollStep steps and extracts again after each pause.
    /// When the step count reaches the element count, it recounts, so the loop continues while new
    /// elements keep appearing. Example: 25 elements and ScrollStep 10 give steps 10, 20 and 30; at
    /// 30, a recount of 25 ends the loop, while a recount of 40 would keep it going.
    /// </summary>
    private void CrawlPagedResults(string selector)
    {
        // profilePageLinks and profilePageKeys are emptied at the start of every collection.
        profilePageLinks.Clear();
        profilePageKeys.Clear();
        setStatusMessage(UiStrings.CollectingStatusText);
        // Which class holds the list depends on which selector the page contains.
        string content = pageContains(UiStrings.ResultListSelector) ? GetFocusedFrameText(UiStrings.ResultListClass) : GetFocusedFrameText(UiStrings.AltResultListClass);
        ExtractSalesNavigatorProfilePageLinks(content);
        int allready = CountElementsByClass(selector);
        // Default limit, used when the count is 0 or cannot be read.
        int iterations = 1000;
        if (allready > 0)
        {
            iterations = allready;
        }

        int i = 0;
        while (i < iterations && !StopRequested(false, false))
        {
            ScrollFocusedFrame(selector, ScrollStep);
            i = i + ScrollStep;
            for (int j = 0; j < ScrollPauseMs && !StopRequested(false, false); j += 10)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }

            if (i >= iterations)
            {
                iterations = CountElementsByClass(selector);
            }
            content = pageContains(UiStrings.ResultListSelector2) ? GetFocusedFrameText(UiStrings.ResultListClass2) : GetFocusedFrameText(UiStrings.AltResultListClass2);
            ExtractSalesNavigatorProfilePageLinks(content);
        }
    }

    /// <summary>
    /// Static helper that reads no form state.
    /// </summary>
    private static string RemoveCleanupPattern(string text)
    {
        return cleanupPattern.Replace(text, "");
    }
}
