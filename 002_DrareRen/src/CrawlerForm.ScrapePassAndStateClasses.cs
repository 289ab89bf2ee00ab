/*
 * Scrapes one search results page per pass and hands the next pass to a fresh thread. RunScrape
 * waits for the page and parses the listing into rows, from the JSON payload when there is one or
 * from the frame text otherwise. It then reads the result count and, in recruiter mode, opens each
 * profile link with a wait, a timeout and a delay. After that it pages forward and starts a new
 * thread that calls InvokeScrape, so the crawl continues pass after pass until a pass makes no
 * page change. The other nested classes carry the state that error display, match exclusion,
 * connection endpoint rotation, grid column filters, WMI property checks, the update flow and
 * browser loading events each need. All of them read and write shared fields on the owning
 * CrawlerForm, such as ProcessedCount, connectionFailures, openProfileOnSearchPage, pageLoaded and
 * failedProfiles.
 */
using CefSharp;
using CefSharp.WinForms;
using JsonTool;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

public partial class CrawlerForm : Form
{
    private sealed partial class FormInvokeContext
    {
        /// <summary>
        /// Runs one full pass over the page now in the browser and always ends in one of three
        /// ways: a UI reset with a message, a return after starting a restart thread, or a
        /// fall-through to the final page-change check. The long waits use Thread.Sleep plus
        /// Application.DoEvents so the form keeps handling messages while the pass blocks.
        /// </summary>
        internal void RunScrape()
        {
            // Collects the parsed result rows. It is passed by ref to the parse methods and to
            // CheckOutofNetworkProfileSales, which can add to it.
            List<string> rows = new List<string>();
            if (!Owner.openProfileOnSearchPage)
            {
                Owner.WaitForLoad();
                Owner.WaitForIdle();
            }
            if (Owner.scrollSearchPage && Owner.CheckDocumentState())
            {
                Owner.ScrollPage(true);
            }
            string searchUrl = Owner.urlTextBox.Text;
            // Saves the search URL under the last-URL key in the data config file before any work
            // starts, so it is stored even when the pass stops early.
            Owner.crawler.WriteConfig(UiText.ConfigSection, UiText.LastUrlKey, searchUrl, CrawlerForm.GetDataFilePath(UiText.ConfigFileName));
            Owner.UpdateStatusBar("");
            // A stop that was requested before parsing ends the pass quietly. CheckRunning(true)
            // and SetControlsEnabled(true) return the form to its idle state.
            if (Owner.getTS(false, false))
            {
                Owner.UpdateStatusBar("");
                Owner.CheckRunning(true);
                Owner.SetControlsEnabled(true);
            }
            else
            {
                // If the page-ready check fails, the pass ends with a message and no restart, so
                // the crawl stops here until the user starts it again.
                if (!Owner.CheckDocumentState())
                {
                    Owner.CheckRunning(true);
                    MessageBox.Show(UiText.PageNotReadyMessage);
                    Owner.SetControlsEnabled(true);
                    Owner.UpdateStatusBar("");
                    return;
                }
                // The five retry scripts are tried in order, and the first one that succeeds
                // short-circuits the rest. Each hit counts one attempt in ProcessedCount, makes
                // sure the page is loaded, and waits 5 seconds (50 × 100 ms).
                if (Owner.ElementExistsById(UiText.RetryCheckScript1) || Owner.ElementExistsById(UiText.RetryCheckScript2) || Owner.ElementExistsById(UiText.RetryCheckScript3) || Owner.ElementExistsById(UiText.RetryCheckScript4) || Owner.ElementExistsById(UiText.RetryCheckScript5))
                {
                    Owner.ProcessedCount++;
                    Owner.EnsurePageLoaded();
                    for (int i = 0; i < 50; i++)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                    if (Owner.ProcessedCount < 4)
                    {
                        // The delegate is cached in FirstStep so every restart reuses it.
                        // Returning right after Start leaves the new thread as the only one
                        // driving the crawl.
                        new Thread(FirstStep ?? (FirstStep = RestartScan))
                            .Start();
                        return;
                    }
                }
                Owner.ProcessedCount = 0;
                // The raw page source is only used by ExtractRecruiterPageLinks.
                string pageSource = Owner.GetFirstTagText(UiText.PageSourceQuery);
                int totalCount = 0;
                // Both branches do the same thing and differ only in the final bool passed to the
                // parsers: false for sales mode, true for recruiter mode. A non-empty payload that
                // passes IsValidJson is preferred over the frame text.
                if (Owner.isSalesNavigatorMode)
                {
                    // Any exception during parsing is swallowed. The rows collected up to that
                    // point stay, and the pass goes on to the count and link steps.
                    try
                    {
                        Owner.ClearProfileFields();
                        if (Owner.jsonPayload != "" && Owner.IsValidJson(Owner.jsonPayload))
                        {
                            JsonObject salesJson = new JsonObject(Owner.jsonPayload);
                            Owner.ParseJsonObject(salesJson, "", ref rows, -1, false);
                            // The JsonObject is disposed as soon as its rows are extracted.
                            salesJson.Dispose();
                            salesJson = null;
                        }
                        else
                        {
                            Owner.ParseSalesRows(Owner.GetFrameHtml(), ref rows, false);
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    try
                    {
                        Owner.ClearProfileFields();
                        if (Owner.jsonPayload != "" && Owner.IsValidJson(Owner.jsonPayload))
                        {
                            JsonObject recruiterJson = new JsonObject(Owner.jsonPayload);
                            Owner.ParseJsonObject(recruiterJson, "", ref rows, -1, true);
                            recruiterJson.Dispose();
                            recruiterJson = null;
                        }
                        else
                        {
                            Owner.ParseSalesRows(Owner.GetFrameHtml(), ref rows, true);
                        }
                    }
                    catch
                    {
                    }
                }
                bool pageChanged = false;
                bool restartRequested = false;
                // -1 means no result-type check matched, and the count is not read. Values 0 to 2
                // choose a regex pattern. Value 3 reads the count through a query and forces
                // openProfileOnSearchPage.
                int countMode = -1;
                if (Owner.ElementExistsById(UiText.ResultTypeCheck0))
                {
                    countMode = 0;
                }
                else if (Owner.ElementExistsById(UiText.ResultTypeCheck1))
                {
                    countMode = 1;
                }
                else if (Owner.ElementExistsById(UiText.ResultTypeCheck2))
                {
                    countMode = 2;
                }
                else if (Owner.ElementExistsByClassName(UiText.ScrollModeCheck))
                {
                    countMode = 3;
                    Owner.openProfileOnSearchPage = true;
                }
                // Chooses the link source: regex extraction from the page source, which also fills
                // totalCount by ref, or links gathered by scrolling.
                List<string> links = (!Owner.openProfileOnSearchPage) ? Owner.ExtractRecruiterPageLinks(pageSource, Owner.openProfileOnSearchPage, ref totalCount) : Owner.GetLinksWithScroll();
                if (Owner.openProfileOnSearchPage)
                {
                    // With scrolled links, the total shown in the "[i/total]" status is simply the
                    // number of links collected.
                    totalCount = links.Count;
                }
                int resultCount = 0;
                if (countMode > -1)
                {
                    string countText = UiText.DefaultCountText;
                    if (countMode == 3)
                    {
                        // In scroll mode the count text comes from a query instead of a regex
                        // match on the page.
                        countText = Owner.GetValueByClass(UiText.ScrollCountQuery);
                    }
                    else
                    {
                        CrawlerForm form = Owner;
                        string pattern;
                        // Case 1 uses pattern 1, case 0 uses pattern 0, and any other mode, which
                        // here can only be 2, uses pattern 2.
                        switch (countMode)
                        {
                            case 1:
                                pattern = UiText.CountPattern1;
                                break;
                            case 0:
                                pattern = UiText.CountPattern0;
                                break;
                            default:
                                pattern = UiText.CountPattern2;
                                break;
                        }
                        countText = form.GetAttributeByIdAndClass(pattern, UiText.CountPatternGroup);
                    }
                    // Convert.ToInt32 runs on whatever ExtractDigits returns. Empty or non-numeric
                    // text, or a value beyond int range, throws here. The label is only updated
                    // when a count was parsed.
                    if (countText != "" && countText != UiText.EmptyCountText)
                    {
                        resultCount = Convert.ToInt32(CrawlerForm.ExtractDigits(countText));
                        Owner.countLabel.Text = UiText.CountLabelPrefix + resultCount;
                    }
                    // Paging here only happens when the count is positive and below
                    // CurrentPageLimit. A zero or unread count skips straight to the profile loop.
                    if (resultCount > 0 && resultCount < Owner.CurrentPageLimit)
                    {
                        // Jumps straight to the configured start page by rewriting the start
                        // offset in the search URL, at 25 results per page. For example, StartPage
                        // 4 with an old offset of 0 gives an offset of (4 − 1) × 25 = 75.
                        if (Owner.StartPage > 2 && resultCount < Owner.StartPage)
                        {
                            int startOffset = Owner.GetStartOffset(searchUrl);
                            // A negative offset from GetStartOffset means the URL has no start
                            // parameter. In that case nothing is rewritten, and the pass goes on
                            // to the profile loop without paging.
                            if (startOffset >= 0)
                            {
                                string pagedUrl = new Uri(searchUrl.Replace(UiText.StartParamPrefix + startOffset, UiText.StartParamReplacement + (Owner.StartPage - 1) * 25)).AbsoluteUri;
                                Owner.UpdateStatusBar(pagedUrl);
                                Owner.NavigateTo(pagedUrl);
                                Owner.WaitForReady();
                                // Gives the new page up to 1 second (10 × 100 ms) to settle, and
                                // ends early when a stop is requested.
                                for (int j = 0; j < 10 && !Owner.getTS(false, false); j++)
                                {
                                    if (Owner.getTS(false, false))
                                    {
                                        break;
                                    }
                                    Thread.Sleep(100);
                                    Application.DoEvents();
                                }
                                // ReloadPages calls InvokeScrape on a new thread. This pass
                                // returns without opening any profiles.
                                new Thread(ReloadPagesThread ?? (ReloadPagesThread = ReloadPages))
                                    .Start();
                                return;
                            }
                        }
                        else if (!Owner.openProfileOnSearchPage && Owner.ElementExistsByClassName(UiText.NextButtonCheck))
                        {
                            // ExecuteScriptAsync does not wait for the click to finish. Only when
                            // fewer than 5 links were found does the pass block in WaitForReady
                            // before moving on.
                            WebBrowserExtensions.ExecuteScriptAsync(Owner.browser, UiText.NextButtonScript);
                            if (links.Count < 5)
                            {
                                Owner.UpdateStatusBar(UiText.NextPageStatus);
                                Owner.WaitForReady();
                            }
                            // Marking the page as changed makes the final step start a new pass
                            // instead of reporting completion.
                            pageChanged = true;
                        }
                        else if (!Owner.openProfileOnSearchPage && Owner.ElementExistsByClassName(UiText.AltNextButtonCheck))
                        {
                            WebBrowserExtensions.ExecuteScriptAsync(Owner.browser, UiText.AltNextButtonScript);
                            if (links.Count < 5)
                            {
                                Owner.UpdateStatusBar(UiText.AltNextPageStatus);
                                Owner.WaitForReady();
                            }
                            pageChanged = true;
                        }
                        if (pageChanged && Owner.StartPage > 2 && resultCount < Owner.StartPage)
                        {
                            new Thread(RestartScanAfterPagingThread ?? (RestartScanAfterPagingThread = RestartScanAfterPaging))
                                .Start();
                            return;
                        }
                    }
                }
                // Numbers profiles from 1 in the status text. The post-increment inside each
                // status string moves it forward by one per profile, skipped profiles included.
                int profileIndex = 1;
                if (!Owner.isSalesNavigatorMode)
                {
                    // In recruiter mode each link is opened on its own. In sales mode rows come
                    // only from the listing parse above.
                    foreach (string profileLink in links)
                    {
                        Owner.ClearProfileFields();
                        // Checked before each profile, so a stop takes effect between profiles and
                        // shows the stopped message instead of the completion message.
                        if (Owner.getTS(false, false))
                        {
                            Owner.UpdateStatusBar("");
                            Owner.CheckRunning(true);
                            MessageBox.Show(UiText.StoppedMessage);
                            Owner.SetControlsEnabled(true);
                            return;
                        }
                        // In network modes 1 and 2, CheckOutofNetworkProfileSales decides whether
                        // to skip the link. A skipped link still uses a profile number and costs a
                        // 1 second pause.
                        if (Owner.networkMode == 2 || Owner.networkMode == 1)
                        {
                            if (Owner.CheckOutofNetworkProfileSales(ref rows, profileLink))
                            {
                                Owner.UpdateStatusBar("[" + profileIndex++ + "/" + totalCount + UiText.SkippedProfileStatus + Owner.CurrentProfileUrl);
                                Thread.Sleep(1000);
                                Application.DoEvents();
                                continue;
                            }
                        }
                        Owner.retryCount = 0;
                        Owner.CurrentProfileUrl = profileLink;
                        Owner.UpdateStatusBar("[" + profileIndex++ + "/" + totalCount + UiText.OpeningProfileStatus + Owner.CurrentProfileUrl);
                        Owner.retryCount = 0;
                        // Cleared before navigating. The wait loop below only ends early once this
                        // has become true again.
                        Owner.pageLoaded = false;
                        // When profiles open on the search page, the profile is not opened by URL.
                        // The profile id is cut out of the link and set as a value on the page, and
                        // the navigator is refreshed after each successful set.
                        if (Owner.openProfileOnSearchPage)
                        {
                            // Strips the two known URL prefixes to leave the id part of the link.
                            string profileId = profileLink.Replace(UiText.ProfileUrlPrefix1, "").Replace(UiText.ProfileUrlPrefix2, "");
                            if (profileId.Contains(UiText.ProfileUrlMarker))
                            {
                                // When the marker is present, the id becomes everything in the
                                // full link after the marker index, skipping the length of the
                                // marker text.
                                profileId = profileLink.Remove(0, profileLink.IndexOf(UiText.ProfileUrlMarkerIndex) + UiText.ProfileUrlMarkerLength.Length);
                            }
                            Owner.navigator.Refresh();
                            string trimmedId = profileId.Replace(UiText.ProfileUrlSuffix, "");
                            // The candidate values are tried in order: the trimmed id cut before
                            // its query string, then the text after the id marker, then the whole
                            // id. The first one that TryClickLink accepts wins.
                            if (trimmedId.IndexOf('?') > 0 && Owner.TryClickLink(trimmedId.Substring(0, trimmedId.IndexOf('?'))))
                            {
                                Owner.navigator.Refresh();
                            }
                            else if (profileId.Contains(UiText.ProfileIdMarker) && Owner.TryClickLink(profileId.Remove(0, profileId.IndexOf(UiText.ProfileIdMarkerIndex) + UiText.ProfileIdMarkerLength.Length)))
                            {
                                Owner.navigator.Refresh();
                            }
                            else if (Owner.TryClickLink(profileId))
                            {
                                Owner.navigator.Refresh();
                            }
                        }
                        else
                        {
                            // Otherwise the profile URL is opened directly.
                            Owner.navigator.LoadUrl(Owner.CurrentProfileUrl);
                        }
                        // Counts the wait in 100 ms steps. For example, with pageTimeoutMs 30000
                        // the loop gives up after about 300 checks.
                        int waitedMs = 0;
                        while (!Owner.getTS(false, false) && !Owner.pageLoaded)
                        {
                            Thread.Sleep(100);
                            Application.DoEvents();
                            // On timeout the URL is recorded in failedProfiles, but only when
                            // CleanProfileUrl returns a non-empty key that is not already in
                            // VisitedUrls. Then it pauses 1 second and moves on to the next link.
                            if ((waitedMs += 100) > Owner.pageTimeoutMs)
                            {
                                string profileKey = Owner.CleanProfileUrl(Owner.CurrentProfileUrl);
                                if (profileKey != "" && !Owner.VisitedUrls.ContainsKey(profileKey))
                                {
                                    Owner.failedProfiles.Add(Owner.CurrentProfileUrl);
                                }
                                Thread.Sleep(1000);
                                break;
                            }
                        }
                        // delayMode 1 uses the fixed delaySeconds. Any other mode uses the random
                        // range, and only when at least one of its bounds is positive.
                        if (Owner.delayMode == 1)
                        {
                            if (Owner.delaySeconds > 0 && !Owner.getTS(false, false))
                            {
                                int delayMs = Owner.delaySeconds * 1000;
                                Owner.UpdateStatusBar(UiText.FixedDelayPrefix + Owner.delaySeconds + UiText.FixedDelaySuffix);
                                int elapsedMs = 0;
                                Owner.UpdateStatusBar(UiText.FixedDelayLabel + Owner.delaySeconds);
                                while (elapsedMs < delayMs && !Owner.getTS(false, false))
                                {
                                    // The countdown shows whole seconds by integer division. For
                                    // example, 2500 ms left shows as 2.
                                    Owner.UpdateStatusBar(UiText.FixedCountdownPrefix + (delayMs - elapsedMs) / 1000 + UiText.FixedCountdownSuffix);
                                    Application.DoEvents();
                                    Thread.Sleep(100);
                                    elapsedMs += 100;
                                }
                            }
                        }
                        else if ((Owner.minDelaySeconds > 0 || Owner.maxDelaySeconds > 0) && !Owner.getTS(false, false))
                        {
                            int randomDelayMs = 0;
                            // Random.Next excludes its upper bound, so min 5 and max 10 gives 5 to
                            // 9 seconds. Equal bounds use min exactly. Next throws when min is
                            // greater than max. A new Random is created for every profile.
                            randomDelayMs = ((Owner.minDelaySeconds != Owner.maxDelaySeconds) ? (new Random().Next(Owner.minDelaySeconds, Owner.maxDelaySeconds) * 1000) : (Owner.minDelaySeconds * 1000));
                            Owner.UpdateStatusBar(UiText.RandomDelayPrefix + randomDelayMs / 1000 + UiText.RandomDelaySuffix);
                            for (int randomElapsedMs = 0; randomElapsedMs < randomDelayMs && !Owner.getTS(false, false); randomElapsedMs += 100)
                            {
                                Owner.UpdateStatusBar(UiText.RandomCountdownPrefix + (randomDelayMs - randomElapsedMs) / 1000 + UiText.RandomCountdownSuffix);
                                Application.DoEvents();
                                Thread.Sleep(100);
                            }
                        }
                        // RunCountdown runs after every profile, whichever delay mode is in
                        // effect.
                        Owner.RunCountdown();
                    }
                    // Once every link on the page is done, this moves to the next page while the
                    // count is within CurrentPageLimit.
                    if (Owner.openProfileOnSearchPage && resultCount <= Owner.CurrentPageLimit)
                    {
                        if (Owner.ElementExistsByClassName(UiText.NextPageCheck1) || Owner.ElementExistsByClassName(UiText.NextPageCheck2))
                        {
                            Owner.UpdateStatusBar(UiText.NextPageClickStatus);
                            // Runs HasElementWithClass on the next-page click check, waits 500 ms
                            // in 10 ms steps, and then answers a confirm prompt if one shows up.
                            // The countdown shows 0 throughout because 500 / 1000 is 0.
                            Owner.HasElementWithClass(UiText.NextPageClickCheck);
                            int shortWaitMs = 500;
                            Owner.UpdateStatusBar(UiText.ShortWaitPrefix + shortWaitMs / 1000 + UiText.ShortWaitSuffix);
                            for (int k = 0; k < shortWaitMs && !Owner.getTS(false, false); k += 10)
                            {
                                Owner.UpdateStatusBar(UiText.ShortCountdownPrefix + (shortWaitMs - k) / 1000 + UiText.ShortCountdownSuffix);
                                Application.DoEvents();
                                Thread.Sleep(10);
                            }
                            if (Owner.ElementExistsByClassName(UiText.ConfirmCheck))
                            {
                                Owner.HasElementWithClass(UiText.ConfirmClickCheck);
                            }
                        }
                        if (Owner.ElementExistsByClassName(UiText.ScrollNextCheck))
                        {
                            // Runs the scroll-next script as well when its check passes, then
                            // always calls ClickNextPage and waits for the page to be ready.
                            WebBrowserExtensions.ExecuteScriptAsync(Owner.browser, UiText.ScrollNextScript);
                        }
                        Owner.UpdateStatusBar(UiText.LoadingNextPageStatus);
                        Owner.ClickNextPage();
                        Owner.WaitForReady();
                        // Setting pageChanged here means the final step starts another pass, even
                        // if the last page had no next button.
                        pageChanged = true;
                        // Gives the new page 3 seconds, counted down in 100 ms steps, before this
                        // pass hands over.
                        int pageWaitMs = 3000;
                        Owner.UpdateStatusBar(UiText.PageWaitPrefix + pageWaitMs / 1000 + UiText.PageWaitSuffix);
                        for (int l = 0; l < pageWaitMs && !Owner.getTS(false, false); l += 100)
                        {
                            Owner.UpdateStatusBar(UiText.PageCountdownPrefix + (pageWaitMs - l) / 1000 + UiText.PageCountdownSuffix);
                            Application.DoEvents();
                            Thread.Sleep(100);
                        }
                    }
                }
                else if (Owner.isSalesNavigatorMode)
                {
                    // Sales mode pages forward once per pass, using its own next-page script and a
                    // 5 second settle wait, and only while the count is below CurrentPageLimit.
                    if (Owner.openProfileOnSearchPage && resultCount < Owner.CurrentPageLimit && Owner.ElementExistsByClassName(UiText.SalesNextCheck))
                    {
                        WebBrowserExtensions.ExecuteScriptAsync(Owner.browser, UiText.SalesNextScript);
                        Owner.UpdateStatusBar(UiText.SalesNextStatus);
                        Owner.ClickNextPage();
                        Owner.WaitForReady();
                        pageChanged = true;
                        int salesWaitMs = 5000;
                        Owner.UpdateStatusBar(UiText.SalesWaitPrefix + salesWaitMs / 1000 + UiText.SalesWaitSuffix);
                        for (int m = 0; m < salesWaitMs && !Owner.getTS(false, false); m += 100)
                        {
                            Owner.UpdateStatusBar(UiText.SalesCountdownPrefix + (salesWaitMs - m) / 1000 + UiText.SalesCountdownSuffix);
                            Thread.Sleep(100);
                            Application.DoEvents();
                        }
                    }
                    // The fixed and random delays below run once per page in sales mode, not once
                    // per profile. The elapsed counter is shared by both branches.
                    int salesElapsedMs = 0;
                    if (Owner.delayMode == 1)
                    {
                        if (Owner.delaySeconds > 0 && !Owner.getTS(false, false))
                        {
                            int salesDelayMs = Owner.delaySeconds * 1000;
                            Owner.UpdateStatusBar(UiText.SalesFixedDelayPrefix + Owner.delaySeconds + UiText.SalesFixedDelaySuffix);
                            salesElapsedMs = 0;
                            Owner.UpdateStatusBar(UiText.SalesFixedDelayLabel + Owner.delaySeconds);
                            while (salesElapsedMs < salesDelayMs && !Owner.getTS(false, false))
                            {
                                Owner.UpdateStatusBar(UiText.SalesFixedCountdownPrefix + (salesDelayMs - salesElapsedMs) / 1000 + UiText.SalesFixedCountdownSuffix);
                                Thread.Sleep(100);
                                salesElapsedMs += 100;
                                Application.DoEvents();
                            }
                        }
                    }
                    else if ((Owner.minDelaySeconds > 0 || Owner.maxDelaySeconds > 0) && !Owner.getTS(false, false))
                    {
                        int salesRandomDelayMs = 0;
                        // Uses the same range rule as the recruiter loop: the upper bound is
                        // excluded, and equal bounds give exactly min seconds.
                        salesRandomDelayMs = ((Owner.minDelaySeconds != Owner.maxDelaySeconds) ? (new Random().Next(Owner.minDelaySeconds, Owner.maxDelaySeconds) * 1000) : (Owner.minDelaySeconds * 1000));
                        Owner.UpdateStatusBar(UiText.SalesRandomDelayPrefix + salesRandomDelayMs / 1000 + UiText.SalesRandomDelaySuffix);
                        salesElapsedMs = 0;
                        while (salesElapsedMs < salesRandomDelayMs && !Owner.getTS(false, false))
                        {
                            Owner.UpdateStatusBar(UiText.SalesRandomCountdownPrefix + (salesRandomDelayMs - salesElapsedMs) / 1000 + UiText.SalesRandomCountdownSuffix);
                            Thread.Sleep(100);
                            salesElapsedMs += 100;
                            Application.DoEvents();
                        }
                    }
                    Owner.RunCountdown();
                }
                // Any page change hands the crawl to a new thread through RestartScanAfterStatus.
                // Otherwise the pass ends, and Flag decides which of the two completion messages
                // is shown.
                if (pageChanged | restartRequested)
                {
                    new Thread(FourthStep ?? (FourthStep = RestartScanAfterStatus))
                        .Start();
                }
                else if (Flag)
                {
                    Owner.CheckRunning(true);
                    MessageBox.Show(UiText.FinishedMessage);
                    Owner.SetControlsEnabled(true);
                    Owner.UpdateStatusBar("");
                }
                else
                {
                    Owner.UpdateStatusBar("");
                    Owner.CheckRunning(true);
                    MessageBox.Show(UiText.CompletedMessage);
                    Owner.SetControlsEnabled(true);
                    Owner.UpdateStatusBar("");
                }
            }
        }

        /// <summary>
        /// Runs on the thread started after a retry-script hit and restarts the crawl with
        /// InvokeScrape(false).
        /// </summary>
        internal void RestartScan()
        {
            Owner.InvokeScrape(false);
        }

        /// <summary>
        /// Runs on the thread started after the start-offset rewrite and reloads the start page.
        /// </summary>
        internal void ReloadPages()
        {
            Owner.InvokeScrape();
        }

        /// <summary>
        /// Restarts the crawl with InvokeScrape(false) on the thread cached in
        /// RestartScanAfterPagingThread.
        /// </summary>
        internal void RestartScanAfterPaging()
        {
            Owner.InvokeScrape(false);
        }

        /// <summary>
        /// Runs on the thread started at the end of a pass that changed page, which begins the next
        /// pass.
        /// </summary>
        internal void RestartScanAfterStatus()
        {
            Owner.InvokeScrape(false);
        }
    }

    /// <summary>
    /// Pairs a caught exception with the scrape context, so ShowError can reset the form and report
    /// the failure.
    /// </summary>
    private sealed class ExceptionHandler
    {
        public Exception Error;

        public FormInvokeContext Owner;

        /// <summary>
        /// Resets the form in a fixed order: clear the status, log the exception, mark the crawl as
        /// not running, and re-enable the controls. Only then does it show Error.ToString(), which
        /// includes the stack trace.
        /// </summary>
        internal void ShowError()
        {
            Owner.Owner.UpdateStatusBar("");
            Owner.Owner.LogException(Error);
            Owner.Owner.CheckRunning(true);
            Owner.Owner.SetControlsEnabled(true);
            MessageBox.Show(Error.ToString());
        }
    }

    /// <summary>
    /// Holds the exclusion list for regex matches. Both predicates return true only for matches
    /// whose value is not already in ExcludedValues.
    /// </summary>
    private sealed class MatchCollector
    {
        /// <summary>
        /// List.Contains compares strings exactly and case-sensitively. A null list makes both
        /// predicates throw.
        /// </summary>
        public List<string> ExcludedValues;

        /// <summary>
        /// Caches the delegate built from one of the predicates so it is created only once.
        /// </summary>
        public Func<Match, bool> FirstExcludeFilter;

        public Func<Match, bool> SecondExcludeFilter;

        internal bool IsNewMatch(Match m)
        {
            return !ExcludedValues.Contains(m.Value);
        }

        internal bool IsNotInList(Match m)
        {
            return !ExcludedValues.Contains(m.Value);
        }
    }

    /// <summary>
    /// Rotates between three connection endpoints on repeated failures. Each call counts one
    /// attempt in connectionFailures and then chooses the next sortDirection.
    /// </summary>
    private sealed class ConnectionRetry
    {
        public CrawlerForm Owner;

        /// <summary>
        /// Identifies the endpoint that just failed. It is compared with crawlEndpoint, endEndpoint
        /// and startEndpoint, in that order.
        /// </summary>
        public int Endpoint;

        internal void TryConnect()
        {
            // The attempt is counted, and setConnection is called with connectionValue, before any
            // decision is made.
            Owner.connectionFailures++;
            Owner.crawler.setConnection(Owner.connectionValue);
            // From the third call on, errorMessage is filled if it is empty and sortDirection
            // falls back to dayStep. On the third call the rotation below still overwrites that
            // fallback.
            if (Owner.connectionFailures > 2)
            {
                if (Owner.errorMessage == "")
                {
                    Owner.errorMessage = UiText.ConnectionErrorMessage;
                }
                Owner.sortDirection = Owner.dayStep;
            }
            // For the first three calls the endpoints rotate: crawlEndpoint goes to endEndpoint,
            // endEndpoint to startEndpoint, and startEndpoint back to crawlEndpoint. If two of
            // these values are equal, the first matching branch wins.
            if (Owner.connectionFailures < 4)
            {
                if (Endpoint == Owner.crawlEndpoint)
                {
                    Owner.sortDirection = Owner.GetModeValue(Owner.endEndpoint);
                }
                else if (Endpoint == Owner.endEndpoint)
                {
                    Owner.sortDirection = Owner.GetModeValue(Owner.startEndpoint);
                }
                else if (Endpoint == Owner.startEndpoint)
                {
                    Owner.sortDirection = Owner.GetModeValue(Owner.crawlEndpoint);
                }
            }
            else if (Owner.errorMessage == "")
            {
                Owner.errorMessage = UiText.ConnectionFailedMessage;
            }
        }
    }

    /// <summary>
    /// Filters grid rows by text. Each MatchNthColumn predicate tests one named column of the row
    /// at RowIndex.
    /// </summary>
    private sealed class RowCellMatcher
    {
        public CrawlerForm Owner;

        /// <summary>
        /// Index of the grid row that every predicate reads.
        /// </summary>
        public int RowIndex;

        /// <summary>
        /// The sixteen fields cache the delegates built from the matching predicates.
        /// </summary>
        public Func<string, bool> FirstColumnFilter;

        public Func<string, bool> SecondColumnFilter;

        public Func<string, bool> ThirdColumnFilter;

        public Func<string, bool> FourthColumnFilter;

        public Func<string, bool> FifthColumnFilter;

        public Func<string, bool> SixthColumnFilter;

        public Func<string, bool> SeventhColumnFilter;

        public Func<string, bool> EighthColumnFilter;

        public Func<string, bool> NinthColumnFilter;

        public Func<string, bool> TenthColumnFilter;

        public Func<string, bool> EleventhColumnFilter;

        public Func<string, bool> TwelfthColumnFilter;

        public Func<string, bool> ThirteenthColumnFilter;

        public Func<string, bool> FourteenthColumnFilter;

        public Func<string, bool> FifteenthColumnFilter;

        public Func<string, bool> SixteenthColumnFilter;

        /// <summary>
        /// Finds the column by looking up its name in gridColumnNames, then does a case-insensitive
        /// substring test on the cell text. An empty filter matches any row. A missing column name
        /// gives index -1 and throws, and so does a null cell value.
        /// </summary>
        internal bool MatchFirstColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column1Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way as the first column predicate, on the second named column.
        /// </summary>
        internal bool MatchSecondColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column2Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the third named column.
        /// </summary>
        internal bool MatchThirdColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column3Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the fourth named column.
        /// </summary>
        internal bool MatchFourthColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column4Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the fifth named column.
        /// </summary>
        internal bool MatchFifthColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column5Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the sixth named column.
        /// </summary>
        internal bool MatchSixthColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column6Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the seventh named column.
        /// </summary>
        internal bool MatchSeventhColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column7Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the eighth named column.
        /// </summary>
        internal bool MatchEighthColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column8Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the ninth named column.
        /// </summary>
        internal bool MatchNinthColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column9Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the tenth named column.
        /// </summary>
        internal bool MatchTenthColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column10Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the eleventh named column.
        /// </summary>
        internal bool MatchEleventhColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column11Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the twelfth named column.
        /// </summary>
        internal bool MatchTwelfthColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column12Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the thirteenth named column.
        /// </summary>
        internal bool MatchThirteenthColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column13Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the fourteenth named column.
        /// </summary>
        internal bool MatchFourteenthColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column14Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the fifteenth named column.
        /// </summary>
        internal bool MatchFifteenthColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column15Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }

        /// <summary>
        /// Works the same way, on the sixteenth named column.
        /// </summary>
        internal bool MatchSixteenthColumn(string f)
        {
            return Owner.resultsGrid.Rows[RowIndex].Cells[Owner.gridColumnNames.IndexOf(UiText.Column16Name)].Value.ToString().ToLower()
                .Contains(f.ToLower());
        }
    }

    /// <summary>
    /// Holds the state for filtering WMI management objects, either by one property's value or by
    /// whether the first entry in a value list is empty.
    /// </summary>
    private sealed class ManagementFilter
    {
        public string PropertyName;

        public string[] ValueList;

        public Func<ManagementObject, bool> ObjectFilter;

        public Func<ManagementObject, bool> FallbackObjectFilter;

        /// <summary>
        /// Compares the named property's text with the expected value exactly. A property with a
        /// null value throws on ToString.
        /// </summary>
        internal bool MatchesPropertyValue(ManagementObject mo)
        {
            return mo[PropertyName].ToString() == UiText.ExpectedPropertyValue;
        }

        /// <summary>
        /// Ignores the object and reports only whether the first entry of ValueList is empty. It
        /// throws when the list is null or has no entries.
        /// </summary>
        internal bool HasEmptyValue(ManagementObject mo)
        {
            return ValueList[0] == "";
        }
    }

    private sealed class ManagementPropertyFilter
    {
        public string[] Values;

        public Func<ManagementBaseObject, bool> ObjectFilter;

        /// <summary>
        /// Returns true only when the first value is non-null and empty. A null first value gives
        /// false rather than throwing.
        /// </summary>
        internal bool IsEmptyFirstValue(ManagementBaseObject mo)
        {
            if (Values[0] != null)
            {
                return Values[0] == "";
            }
            return false;
        }
    }

    /// <summary>
    /// Holds the split fields of an update record. Field 0 is shown as the version in the prompt,
    /// field 1 is stored as the version, and field 3 is the notice text.
    /// </summary>
    private sealed class UpdateNotice
    {
        public string[] Fields;

        public CrawlerForm Owner;

        internal void ShowNotice()
        {
            // Replaces the line-break token in the notice text, then passes it to string.Format
            // with the newline as {0}. Any other braces in the text make string.Format throw.
            string arg = Fields[3].Replace(UiText.NoticeLineBreakToken, UiText.NoticeLineBreakReplacement);
            MessageBox.Show(_mainInstance, string.Format(arg, Environment.NewLine), UiText.NoticeTitle, MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }
    }

    /// <summary>
    /// Runs the update flow: it asks the user, records the version and an update flag, stages the
    /// updater files, starts the updater and ends this process.
    /// </summary>
    private sealed class UpdateInstaller
    {
        public string MessageFormat;

        public UpdateNotice Notice;

        internal void InstallUpdate()
        {
            // Anything but Yes leaves the program running with nothing written.
            if (MessageBox.Show(_mainInstance,
                    UiText.UpdatePromptPrefix + Notice.Fields[0] + UiText.UpdatePromptSuffix + Environment.NewLine + Environment.NewLine +
                    string.Format(MessageFormat, Environment.NewLine), UiText.UpdatePromptTitle, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Asterisk) != DialogResult.Yes)
            {
                return;
            }
            // An empty version field is not written, so the stored version stays as it was.
            if (!string.IsNullOrEmpty(Notice.Fields[1]))
            {
                Notice.Owner.crawler.WriteConfig(UiText.VersionSection, UiText.VersionKey, Notice.Fields[1],
                    AppDomain.CurrentDomain.BaseDirectory + UiText.VersionFileName);
            }
            Notice.Owner.crawler.WriteConfig(UiText.UpdateSection, UiText.UpdateKey, UiText.UpdateValue,
                AppDomain.CurrentDomain.BaseDirectory + UiText.UpdateFileName);
            // The updater files are only staged when the source file exists. Without it, the
            // updater that is already in place is launched as it is.
            if (File.Exists(UiText.UpdaterSourceFile))
            {
                try
                {
                    if (Directory.Exists(UiText.UpdaterDirectory))
                    {
                        // Clears the old updater folder recursively, then pauses 200 ms before
                        // recreating the folder and copying the three files into it.
                        Directory.Delete(Application.StartupPath + UiText.UpdaterDirectoryName, recursive: true);
                        Thread.Sleep(200);
                    }
                    Directory.CreateDirectory(UiText.UpdaterCreateDirectory);
                    File.Copy(UiText.UpdaterCopySource1, UiText.UpdaterCopyTarget1);
                    File.Copy(UiText.UpdaterCopySource2, UiText.UpdaterCopyTarget2);
                    File.Copy(UiText.UpdaterCopySource3, UiText.UpdaterCopyTarget3);
                }
                catch (Exception e)
                {
                    ErrorDialog dialog = new ErrorDialog();
                    dialog.Error = e;
                    // Failures are shown through Invoke so the dialog runs on the form's UI
                    // thread. After the dialog, execution still goes on to launch the updater.
                    Notice.Owner.Invoke(new Action(dialog.ShowMessage));
                }
            }
            Thread.Sleep(100);
            // Always starts the updater and exits with code 1, whether or not the copy succeeded.
            Process.Start(Application.StartupPath + UiText.UpdaterExecutable);
            Environment.Exit(1);
        }
    }

    /// <summary>
    /// Shows only the exception message, with the update error title, over the main form.
    /// </summary>
    private sealed class ErrorDialog
    {
        public Exception Error;

        internal void ShowMessage()
        {
            MessageBox.Show(_mainInstance, Error.Message, UiText.UpdateErrorTitle, MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);
        }
    }

    /// <summary>
    /// Holds a CefSharp loading-state event so the button update can run later as a single call.
    /// </summary>
    private sealed class LoadingStateHandler
    {
        public CrawlerForm Owner;

        public LoadingStateChangedEventArgs LoadingArgs;

        internal void UpdateReloadState()
        {
            // Passes true to UpdateLoadingButton when the browser reports that it cannot reload.
            Owner.UpdateLoadingButton(!LoadingArgs.CanReload);
        }
    }

    private sealed partial class StatusMessageHandler
    {
        /// <summary>
        /// The form whose status display the message is meant for.
        /// </summary>
        public CrawlerForm Owner;

        /// <summary>
        /// The CefSharp status message event these handlers act on.
        /// </summary>
        public StatusMessageEventArgs StatusArgs;
    }
}
