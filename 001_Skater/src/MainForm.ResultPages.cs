/*
 * Drives the embedded browser over a search-results page, pulls candidate links out of the page
 * markup, and hands them one at a time to profileView.Load. After each hand-off it waits until
 * HandleProfileData receives the stop command or a timeout passes. StartScraping is the hub: it
 * reads the page number shown, may ask the page for another results page, walks the links with
 * delays, then calls itself again while more pages were requested. The link extractors share the
 * SeenUrls lookup, and ExtractSalesNavigatorProfilePageLinks also grows the profilePageLinks and
 * profilePageKeys fields across calls. Between steps the code sleeps in short slices while pumping
 * Application.DoEvents, and ReloadBrowser swaps in a placeholder page whenever IsMemoryExceeded
 * reports the memory budget is passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Management;
using System.Collections.Concurrent;
using System.Media;
using LinkedInProcessorLib;
using CefSharp;
using CefSharp.WinForms;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

public partial class MainForm : Form
{
    /// <summary>
    /// Blocks the calling thread with Thread.Sleep, so every wait is cut into short slices followed
    /// by Application.DoEvents to keep the form responsive and let stop requests arrive. Paging
    /// works by recursion. After jumping to another page the method returns straight into a fresh
    /// call. After requesting the next page it sets sale and calls itself once the link loop ends.
    /// Each further page therefore adds a stack frame until a stop, maxPageCount or the last page.
    /// </summary>
    private void StartScraping()
    {
        try
        {
            // When images are saved and the browser is ready, the page is first expanded:
            // CrawlPagedResults runs when ᤞᙆ is present, otherwise ScrollAndLoadMore. Either way
            // execution continues below.
            if (SaveImages && IsBrowserReady())
            {
                if (ElementExists(UiStrings.ᤞᙆ))
                {
                    CrawlPagedResults(UiStrings.ako);
                }
                else
                {
                    ScrollAndLoadMore();
                }
            }

            // url keeps the text as typed while the box is rewritten with the normalized absolute
            // form, so the later Contains checks use the typed text. Text that is not an absolute
            // URI makes the Uri constructor throw, which lands in the catch at the end and only
            // re-enables the buttons.
            var url = urlTextBox.Text;
            urlTextBox.Text = new Uri(url).AbsoluteUri;

            // The configuration entry for this URL is written only when the URL does not contain
            // akq.
            if (!url.Contains(UiStrings.akq))
            {
                crawler.WriteConfig(UiStrings.aks, UiStrings.aku, url, DataFilePath(UiStrings.akw));
            }

            setStatusMessage(""); //title

            // When the browser is not ready, the run is wound up in the else branch at the bottom
            // instead of scraping.
            if (IsBrowserReady())
            {

                if (SaveImages && IsBrowserReady())
                {
                    ScrollAndLoadMore();
                }


                if (IsBrowserReady())
                {
                    // If the page contains aky, the run ends here: the controls are restored and a
                    // message is shown before anything is extracted.
                    if (pageContains(UiStrings.aky))
                    {
                        setStatusMessage(""); // Title
                        setButtonEnabled(true);
                        SetControlsEnabled(true);
                        MessageBox.Show(UiStrings.ala);
                        return;
                    }

                    // crr holds the page number read from the page and stays 0 when no counter is
                    // found, which lets the crr < maxPageCount checks below pass. sale records
                    // that another page was requested and decides, after the link loop, whether
                    // the method recurses.
                    string html = GetPageSource(UiStrings.alc);
                    bool sale = false;
                    int crr = 0;
                    bool sameNetwork = ElementExists(UiStrings.ale);
                    // Link text comes from the focused frame, using ali when ale is present and
                    // alg otherwise. When that text is empty, the full page source in html is
                    // parsed instead.
                    string extractFromThisHtml = sameNetwork ? GetFocusedFrameText(UiStrings.ali) : GetFocusedFrameText(UiStrings.alg);
                    // When alk is present, the page's links are added to the shared profilePageLinks
                    // list, and links is that list itself rather than a copy. Otherwise it is a
                    // fresh list from ExtractSaleNavigatorLinks; both arms of the sale test call it
                    // the same way.
                    List<string> links = ElementExists(UiStrings.alk) ? ExtractSalesNavigatorProfilePageLinks(extractFromThisHtml == "" ? html : extractFromThisHtml) : sale ? ExtractSaleNavigatorLinks(extractFromThisHtml == "" ? html : extractFromThisHtml) : ExtractSaleNavigatorLinks(extractFromThisHtml == "" ? html : extractFromThisHtml);
                    // total is taken once here, so the [n/total] title and every total >= 5 wait
                    // below use this count even if the list grows later.
                    int total = links.Count;

                    if (!sale)
                    {
                        // Three page layouts are tried in turn, each recognised by its own marker:
                        // alm or alo, then ᙎᙇ, then ᙪᙇ. Each one reads the current page number
                        // into crr and, while crr is below maxPageCount, triggers another page.
                        if (pageContains(UiStrings.alm) || ElementExists(UiStrings.alo))
                        {
                            if (ElementExists(UiStrings.alq))
                            {
                                // A blank counter leaves crr at 0. Non-numeric text makes
                                // Convert.ToInt32 throw, which sends the whole pass to the outer
                                // catch.
                                string s = GetElementText(UiStrings.ᥘᙆ);
                                if (s.Trim() != "")
                                {
                                    crr = Convert.ToInt32(s.Trim());
                                }
                                statusLabel2.Text = UiStrings.alt + crr;
                            }
                            else if (ElementExists(UiStrings.alu))
                            {

                                // The counter text goes through RemoveCleanupPattern before
                                // conversion; anything that remains non-numeric throws into the
                                // outer catch.
                                crr = Convert.ToInt32(RemoveCleanupPattern(GetElementText(UiStrings.ᥒᙆ)));
                                statusLabel2.Text = UiStrings.ᥔᙆ + crr;
                            }

                            // maxPageCount caps the crawl. Once crr reaches it, no further page is
                            // requested, sale stays false, and the run ends after this page's
                            // links.
                            if (crr < maxPageCount)
                            {

                                if (!url.Contains(UiStrings.ᥖᙆ))
                                {

                                    if ((!ElementExists(UiStrings.alv) && ElementExists(UiStrings.ᥚᙆ)) || ElementExists(UiStrings.ᥙᙆ))
                                    {

                                        // Starts the ᥠᙆ script, then waits up to 80 × 100 ms = 8
                                        // seconds. The wait ends early on a stop request or once
                                        // links holds three or more entries.
                                        if (ElementExists(UiStrings.ᥞᙆ))
                                        {
                                            RunScript(UiStrings.ᥠᙆ);
                                            for (int i = 0; i < 80; i++)
                                            {

                                                if (StopRequested() || links.Count() >= 3)
                                                {
                                                    break;
                                                }
                                                Thread.Sleep(100);
                                                Application.DoEvents();
                                            }
                                            sale = true;
                                        }

                                        else if (ElementExists(UiStrings.ᥢᙆ) && !ElementExists(UiStrings.ᥤᙆ))
                                        {
                                            // The jump only happens when the target
                                            // startPageNumber is past 2 and ahead of the page
                                            // shown. For example, startPageNumber 7 with crr 3
                                            // sends ᥦᙆ + "7" + ᥨᙆ, while startPageNumber 2 or
                                            // crr 7 skips it. ExecuteScriptAsync returns without
                                            // waiting for the script.
                                            if (startPageNumber > 2 && startPageNumber > crr && (crr < startPageNumber))
                                            {
                                                browser.ExecuteScriptAsync(UiStrings.ᥦᙆ + startPageNumber.ToString() + UiStrings.ᥨᙆ);
                                            }
                                            // This wait has no link-count exit: it runs the full 8
                                            // seconds unless a stop is requested.
                                            RunScript(UiStrings.ᥪᙆ);
                                            for (int i = 0; i < 80; i++)
                                            {

                                                if (StopRequested())
                                                {
                                                    break;
                                                }
                                                Thread.Sleep(100);
                                                Application.DoEvents();
                                            }
                                            sale = true;
                                        }
                                        // After a jump toward startPageNumber, the links already
                                        // extracted belong to the old page. The method pauses 5
                                        // seconds and restarts to re-read the page number and
                                        // links, and the return keeps this frame from walking the
                                        // stale list.
                                        if (sale && startPageNumber > 2 && startPageNumber > crr && crr < startPageNumber)
                                        {
                                            Thread.Sleep(5000);
                                            StartScraping();
                                            return;
                                        }

                                    }

                                }
                                else
                                {
                                    // URLs containing ᥖᙆ follow the same flow with their own
                                    // selectors.
                                    if ((!ElementExists(UiStrings.ᥬᙆ) && ElementExists(UiStrings.alx)) || ElementExists(UiStrings.ᥰᙆ))
                                    {

                                        if (ElementExists(UiStrings.ᥲᙆ))
                                        {
                                            // Same wait rule as the ᥠᙆ branch: up to 8 seconds,
                                            // ending early on a stop or at three links.
                                            RunScript(UiStrings.ᙂᙇ);
                                            for (int i = 0; i < 80; i++)
                                            {
                                                if (StopRequested() || links.Count() >= 3)
                                                {
                                                    break;
                                                }
                                                Thread.Sleep(100);
                                                Application.DoEvents();

                                            }
                                            // Here the restart test runs before sale is set, so
                                            // when the page is behind the target the method
                                            // restarts without marking sale.
                                            if (startPageNumber > 2 && startPageNumber > crr && (crr < startPageNumber))
                                            {
                                                Thread.Sleep(5000);
                                                StartScraping();
                                                return;
                                            }
                                            sale = true;
                                            if (sale && startPageNumber > 2 && startPageNumber > crr && crr < startPageNumber)
                                            {
                                                Thread.Sleep(5000);
                                                StartScraping();
                                                return;
                                            }
                                        }

                                        else if (ElementExists(UiStrings.ᙄᙇ))
                                        {
                                            // The jump and the ᙘᙇ script run only when ᙆᙇ is
                                            // absent; when it is present, no new page is requested
                                            // in this branch.
                                            if (!ElementExists(UiStrings.ᙆᙇ))
                                            {
                                                if (startPageNumber > 2 && startPageNumber > crr && (crr < startPageNumber))
                                                {
                                                    browser.ExecuteScriptAsync(UiStrings.ᙈᙇ + startPageNumber.ToString() + UiStrings.ᙊᙇ);
                                                }
                                                RunScript(UiStrings.ᙘᙇ);
                                                for (int i = 0; i < 80; i++)
                                                {
                                                    if (StopRequested())
                                                    {
                                                        break;
                                                    }
                                                    Thread.Sleep(100);
                                                    Application.DoEvents();
                                                }
                                                if (startPageNumber > 2 && startPageNumber > crr && (crr < startPageNumber))
                                                {
                                                    Thread.Sleep(5000);
                                                    StartScraping();
                                                    return;
                                                }
                                                sale = true;
                                            }
                                            if (sale && startPageNumber > 2 && startPageNumber > crr && crr < startPageNumber)
                                            {
                                                Thread.Sleep(5000);
                                                StartScraping();
                                                return;
                                            }
                                        }

                                    }

                                }
                            }

                        }
                        else if (ElementExists(UiStrings.ᙎᙇ))
                        {
                            // csNxt is true when ᙾᙇ carries the class ᙒᙇ. In that case this layout
                            // triggers no further page and sale stays false.
                            bool csNxt = ElementHasClass(UiStrings.ᙾᙇ, UiStrings.ᙒᙇ);
                            if (ElementExists(UiStrings.ᙔᙇ))
                            {
                                // The counter must be plain digits; anything else throws into the
                                // outer catch.
                                crr = Convert.ToInt32(GetElementText(UiStrings.ᙖᙇ));
                                statusLabel2.Text = UiStrings.ᙀᙇ + crr;

                            }


                            if (crr < maxPageCount)
                            {
                                if (!url.Contains(UiStrings.ᙚᙇ))
                                {
                                    if (ElementExists(UiStrings.ᙙᙇ) && !csNxt)
                                    {
                                        // When behind the target page (startPageNumber above 2
                                        // and crr below it), ᙞᙇ runs with a full 8-second wait.
                                        // Otherwise ᙠᙇ runs, and its wait is skipped when total
                                        // was already 5 or more.
                                        if (startPageNumber > 2 && crr < startPageNumber)
                                        {
                                            RunScript(UiStrings.ᙞᙇ);
                                            for (int i = 0; i < 80; i++)
                                            {

                                                if (StopRequested())
                                                {
                                                    break;
                                                }
                                                Thread.Sleep(100);
                                                Application.DoEvents();
                                            }
                                        }
                                        else
                                        {
                                            RunScript(UiStrings.ᙠᙇ);
                                            for (int i = 0; i < 80; i++)
                                            {
                                                // total does not change inside this loop, so the
                                                // loop either ends at once (total of 5 or more) or
                                                // runs the whole 8 seconds unless stopped.
                                                if (total >= 5 || StopRequested())
                                                {
                                                    break;
                                                }

                                                Thread.Sleep(100);
                                                Application.DoEvents();
                                            }
                                        }
                                        sale = true;
                                    }
                                    // Being behind the target page means the links in hand are
                                    // from the wrong page, so after 5 seconds the method starts
                                    // over and returns.
                                    if (sale && startPageNumber > 2 && crr < startPageNumber)
                                    {
                                        Thread.Sleep(5000);
                                        StartScraping();
                                        return;
                                    }
                                }
                                else
                                {
                                    if (ElementExists(UiStrings.ᙢᙇ) && !csNxt)
                                    {
                                        if (startPageNumber > 2 && crr < startPageNumber)
                                        {
                                            // For URLs containing ᙚᙇ, the page is chosen by
                                            // rewriting the URL taken from the text box, which
                                            // holds the normalized form. Every occurrence of ᙤᙇ
                                            // followed by crr becomes ᙦᙇ followed by
                                            // startPageNumber; with crr 3 and target 7, ᙤᙇ plus
                                            // 3 becomes ᙦᙇ plus 7.
                                            string newurl = urlTextBox.Text.Replace(UiStrings.ᙤᙇ + crr, UiStrings.ᙦᙇ + startPageNumber);
                                            NavigateTo(newurl);
                                            for (int i = 0; i < 80; i++)
                                            {
                                                if (StopRequested())
                                                {
                                                    break;
                                                }
                                                Thread.Sleep(100);
                                                Application.DoEvents();

                                            }
                                            // After the navigation wait, the method pauses 5
                                            // seconds and starts over on the new page without
                                            // walking the current links.
                                            Thread.Sleep(5000);
                                            StartScraping();
                                            return;
                                        }
                                        else
                                        {
                                            RunScript(UiStrings.ᙨᙇ);
                                            for (int i = 0; i < 80; i++)
                                            {
                                                if (total >= 5 || StopRequested())
                                                {
                                                    break;
                                                }
                                                Thread.Sleep(100);
                                                Application.DoEvents();
                                            }
                                        }
                                        sale = true;
                                    }
                                }

                            }

                        }
                        else if (ElementExists(UiStrings.ᙪᙇ))
                        {
                            // csPrev is true when ᙬᙇ carries the class alz, and then this layout
                            // requests no further page.
                            bool csPrev = ElementHasClass(UiStrings.ᙬᙇ, UiStrings.alz);
                            if (ElementExists(UiStrings.ᙰᙇ))
                            {
                                string s = GetElementText(UiStrings.ᙲᙇ);
                                if (s.Trim() != "")
                                {
                                    // Text matching the pattern ᝂᙇ is stripped before conversion,
                                    // so only what remains must be numeric.
                                    crr = Convert.ToInt32(Regex.Replace(s, UiStrings.ᝂᙇ, "").Trim());
                                }

                                statusLabel2.Text = UiStrings.ᝄᙇ + crr;
                            }
                            if (crr < maxPageCount)
                            {
                                if (!url.Contains(UiStrings.ᝆᙇ))
                                {

                                    if (ElementExists(UiStrings.ᝈᙇ) && !csPrev)
                                    {
                                        if (startPageNumber > 2 && crr < startPageNumber)
                                        {
                                            RunScript(UiStrings.ᝊᙇ);
                                            for (int i = 0; i < 80; i++)
                                            {

                                                if (StopRequested())
                                                {
                                                    break;
                                                }
                                                Thread.Sleep(100);
                                                Application.DoEvents();
                                            }
                                        }
                                        else
                                        {
                                            RunScript(UiStrings.amb);
                                            for (int i = 0; i < 80; i++)
                                            {

                                                if (total >= 5 || StopRequested())
                                                {
                                                    break;
                                                }
                                                Thread.Sleep(100);
                                                Application.DoEvents();
                                            }
                                        }
                                        sale = true;
                                    }
                                    // Same restart rule as the ᙎᙇ layout: behind the target page,
                                    // wait 5 seconds and start over.
                                    if (sale && startPageNumber > 2 && crr < startPageNumber)
                                    {
                                        Thread.Sleep(5000);
                                        StartScraping();
                                        return;
                                    }
                                }
                                else
                                {

                                    if (ElementExists(UiStrings.ᝎᙇ))
                                    {
                                        if (!csPrev)
                                        {
                                            if (startPageNumber > 2 && crr < startPageNumber)
                                            {
                                                // Same URL rewrite as the ᙎᙇ layout, using amc and
                                                // ame: amc plus crr becomes ame plus
                                                // startPageNumber.
                                                string newurl = urlTextBox.Text.Replace(UiStrings.amc + crr, UiStrings.ame + startPageNumber);
                                                NavigateTo(newurl);
                                                for (int i = 0; i < 80; i++)
                                                {
                                                    if (StopRequested())
                                                    {
                                                        break;
                                                    }
                                                    Thread.Sleep(100);
                                                    Application.DoEvents();

                                                }
                                                Thread.Sleep(5000);
                                                StartScraping();
                                                return;
                                            }
                                            else
                                            {
                                                RunScript(UiStrings.amg);
                                                for (int i = 0; i < 80; i++)
                                                {
                                                    if (total >= 5 || StopRequested())
                                                    {
                                                        break;
                                                    }

                                                    Thread.Sleep(100);
                                                    Application.DoEvents();
                                                }
                                            }
                                            sale = true;

                                        }
                                    }

                                }
                            }

                        }


                    }

                    // ReloadBrowser only acts when IsMemoryExceeded reports the budget is passed;
                    // otherwise it returns at once and the links are walked on the loaded page.
                    setStatusMessage(UiStrings.ami);
                    ReloadBrowser();

                    // pageCounter counts links since the last batch pause; recordIndex is the
                    // 1-based position shown in the title.
                    int pageCounter = 0;
                    int recordIndex = 1;
                    foreach (string s in links)
                    {
                        if (StopRequested())
                        {
                            break;
                        }

                        // The replacements run left to right, so each Replace works on the output
                        // of the one before it. Reordering them can change the URL handed on.
                        currentUrl = s.Replace(UiStrings.ᝀᙇ, "&").Replace(":", UiStrings.aml).Replace(",", UiStrings.amn).Replace(UiStrings.amp, UiStrings.ᝠᙇ).Replace(UiStrings.ᝢᙇ, UiStrings.ᝤᙇ);
                        // currentAttempt and isLinkDone are reset for every link.
                        // HandleProfileData sets isLinkDone when its stop command arrives,
                        // which ends the wait below.
                        currentAttempt = 1;
                        isLinkDone = false;
                        setStatusMessage("[" + (recordIndex++) + "/" + total + "]" + currentUrl);




                        // Hands the link to profileView; result rows for it come back through
                        // HandleProfileData.
                        profileView.Load(currentUrl);


                        // Waits in 100 ms slices until a stop request, the stop command or
                        // pageTimeoutMs. For example, pageTimeoutMs 30000 allows 300 slices. A
                        // timeout simply moves on to the next link.
                        int timeToWait = 0;
                        while (true)
                        {
                            if (StopRequested() || isLinkDone)
                            {
                                break;
                            }
                            Thread.Sleep(100);
                            Application.DoEvents();

                            timeToWait += 100;
                            if (timeToWait >= pageTimeoutMs)
                            {
                                break;
                            }
                        }
                        // Only links that normalize to a non-empty key not already in SeenUrls are
                        // added to collectedProfiles, which the user may revisit when the run
                        // ends.
                        string intftxt = NormalizeProfileUrl(currentUrl);
                        if (intftxt != "" && !SeenUrls.ContainsKey(intftxt))
                        {
                            collectedProfiles.Add(currentUrl);
                        }


                        // A LinksPerBatch above 0 groups links into batches. With 10, a batch ends
                        // after the 10th, 20th and 30th link, and pageCounter returns to 0 each
                        // time.
                        if (LinksPerBatch > 0)
                        {

                            {
                                if (++pageCounter == LinksPerBatch)
                                {
                                    pageCounter = 0;
                                    int dx = 0;


                                    // The one-second batch pause (5 × 200 ms) applies only when
                                    // the regular delay would be zero: fixed mode with no seconds,
                                    // or both random bounds at 0 or less.
                                    if ((delayMode == 1 && fixedDelaySeconds <= 0) || (minDelaySeconds2 <= 0 && maxDelaySeconds <= 0))
                                    {
                                        while (dx < 5)
                                        {
                                            Thread.Sleep(200);
                                            Application.DoEvents();
                                            dx++;

                                        }
                                    }




                                }
                            }
                        }

                        // delayMode 1 uses fixedDelaySeconds between links; any other value picks
                        // from the minDelaySeconds2 to maxDelaySeconds range.
                        if (delayMode == 1)
                        {

                            // continue skips TickRefreshCountdown for this link as well as the
                            // delay, so links with no delay never advance that countdown.
                            if (fixedDelaySeconds <= 0 || StopRequested())
                            {
                                continue;
                            }

                            // fixedDelaySeconds 4 gives 4000 ms, counted down in 10 ms slices. The
                            // title shows whole seconds left, rounded down by integer division, so
                            // it reads 3 after the first slice.
                            int cnt = fixedDelaySeconds * 1000;
                            setStatusMessage(UiStrings.ᝦᙇ + (cnt / 1000)); //title

                            int cx = 0;
                            while (cx < cnt)
                            {
                                if (StopRequested())
                                {
                                    break;
                                }
                                Thread.Sleep(10);
                                cx += 10;

                                setStatusMessage(UiStrings.ᝨᙇ + ((cnt - cx) / 1000)); //Title


                                Application.DoEvents();
                            }

                        }
                        else
                        {
                            if (minDelaySeconds2 <= 0 && maxDelaySeconds <= 0 || StopRequested())
                            {
                                continue;
                            }
                            int n = 0;
                            // Equal bounds give exactly that delay, without the starting title the
                            // random case sets.
                            if (minDelaySeconds2 == maxDelaySeconds)
                            {
                                n = minDelaySeconds2 * 1000;
                            }
                            else
                            {
                                // Random.Next excludes its upper bound, so bounds 5 and 10 give 5
                                // to 9 seconds. A lower bound above the upper, such as 10 and 5,
                                // makes Next throw, which ends the pass through the outer catch.
                                Random random = new Random();
                                n = random.Next(minDelaySeconds2, maxDelaySeconds) * 1000;
                                setStatusMessage(UiStrings.ᝪᙇ + (n / 1000));
                            }

                            int cx = 0;
                            while (cx < n)
                            {
                                if (StopRequested())
                                {
                                    break;
                                }
                                Thread.Sleep(10);
                                cx += 10;

                                setStatusMessage(UiStrings.ᝬᙇ + ((n - cx) / 1000)); //Title
                                Application.DoEvents();
                            }

                        }




                        // Reached once per link that went through its delay; links skipped by
                        // continue do not count.
                        TickRefreshCountdown();
                    }

                    // sale means another page was requested above, so the method recurses to
                    // extract that page unless a stop came in.
                    if (sale && !StopRequested())
                    {
                        StartScraping();
                    }
                    else
                    {

                        // Before winding up, the user may choose to visit the collected links
                        // through VisitCollectedUrls.
                        if (collectedProfiles.Count > 0 && MessageBox.Show(collectedProfiles.Count + UiStrings.ᝮᙇ + Environment.NewLine + Environment.NewLine + UiStrings.ᝰᙇ, UiStrings.amt, MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            VisitCollectedUrls();
                        }
                        // The call that sets the stop flag comes first. Then, only while
                        // UseHeadless is set, the loop polls MonitorFinished in 100 ms slices
                        // until it returns true.
                        StopRequested(true, true);
                        while (UseHeadless)
                        {
                            if (MonitorFinished(false, false))
                            {
                                break;
                            }
                            Thread.Sleep(100);
                            Application.DoEvents();
                        }

                        setStatusMessage("");
                        setButtonEnabled(true);
                        SetControlsEnabled(true);
                        MessageBox.Show(UiStrings.គᙇ);
                    }
                }
            }
            else
            {
                // Same wind-up as above on the path where the browser was not ready, which also
                // turns column sorting back on.
                if (collectedProfiles.Count > 0 && MessageBox.Show(collectedProfiles.Count + UiStrings.ងᙇ + Environment.NewLine + Environment.NewLine + UiStrings.ឆᙇ, UiStrings.ឈᙇ, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    VisitCollectedUrls();
                }
                StopRequested(true, true);
                while (UseHeadless)
                {
                    if (MonitorFinished(false, false))
                    {
                        break;
                    }
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
                setStatusMessage("");
                setButtonEnabled(true);
                SetControlsEnabled(true);
                SetColumnSortMode(true);
                MessageBox.Show(UiStrings.ដᙇ);
            }
        }
        catch (Exception)
        {
            // Any exception in the pass ends up here and is swallowed, including a bad URL, an
            // unreadable page counter or reversed delay bounds. Only the buttons and controls are
            // re-enabled.
            setButtonEnabled(true);
            SetControlsEnabled(true);
        }
        // Runs after both the normal and the failed path and clears the title.
        setStatusMessage("");
    }



    /// <summary>
    /// Adds the private memory of this process to that of every process id returned by the WMI
    /// query built from the current process id. The limit is memoryLimitMb mebibytes for a 32-bit
    /// process and twice that for a 64-bit one. With memoryLimitMb 1024, it trips above
    /// 1,073,741,824 bytes in 32-bit and 2,147,483,648 in 64-bit.
    /// </summary>
    private bool IsMemoryExceeded()
    {
        try
        {
            long totalMemory = 0;
            ManagementObjectSearcher searcher = new ManagementObjectSearcher(String.Format(UiStrings.មᙇ, Process.GetCurrentProcess().Id));
            totalMemory += Process.GetCurrentProcess().PrivateMemorySize64;
            foreach (ManagementObject mo in searcher.Get())
            {
                try
                {
                    // A process that has exited or cannot be read is skipped silently, so the
                    // total can only undercount those.
                    totalMemory += Process.GetProcessById(Convert.ToInt32(mo[UiStrings.ណᙇ])).PrivateMemorySize64;


                }
                catch
                { }
            }

            if (Environment.Is64BitProcess && totalMemory > 2L * memoryLimitMb * 1048576L)
            {
                return true;
            }
            else if (!Environment.Is64BitProcess && totalMemory > (long)memoryLimitMb * 1048576L)
            {
                return true;
            }

            return false;
        }
        catch { }
        // A failure of the query itself returns true, so ReloadBrowser treats an unreadable total
        // as over the limit and reloads.
        return true;


    }

    /// <summary>
    /// Frees browser memory by loading a placeholder page and then the search URL again, only when
    /// IsMemoryExceeded says so. Errors are swallowed, leaving the browser wherever it was.
    /// </summary>
    private void ReloadBrowser()
    {
        try
        {
            if (IsMemoryExceeded())
            {
                // A 5-second settle (50 × 100 ms) before unloading; a stop request ends it early.
                int wait = 0;
                while (wait < 50)
                {
                    if (StopRequested())
                    {
                        break;
                    }
                    Thread.Sleep(100);
                    Application.DoEvents();
                    wait++;
                }
                // The URL to return to is read from the text box, so the browser comes back to the
                // search URL, not to the last visited link.
                string url = urlTextBox.Text;
                browser.LoadHtml(UiStrings.amu, UiStrings.ធᙇ);
                // A 3-second countdown shown in the title. A stop ends it early, but url is still
                // loaded afterwards.
                int timeToWait = 3000;
                int m = 0;
                while (m < timeToWait)
                {
                    if (StopRequested())
                    {
                        break;
                    }
                    setStatusMessage(UiStrings.បᙇ + ((timeToWait - m) / 1000) + UiStrings.ពᙇ);
                    Application.DoEvents();
                    Thread.Sleep(100);
                    m += 100;
                }
                browser.Load(url);
            }
        }
        catch { }

    }


    /// <summary>
    /// Scans the markup with regex កᙇ and keeps capture group 1 of each match that passes the
    /// prefix test, contains one of four markers and also contains ឨᙇ. After three fragments are
    /// stripped, the text before the first '?' is the key checked against uniqueAll and SeenUrls.
    /// The stored link is the raw match, prefixed with amz unless it contains amx.
    /// </summary>
    List<string> ExtractProfileLinks(string html)
    {
        var urls = new List<string>();
        var uniqueAll = new List<string>();

        try
        {
            Regex linkRegex = new Regex(UiStrings.កᙇ, RegexOptions.Singleline | RegexOptions.CultureInvariant);
            if (linkRegex.IsMatch(html))
            {
                MatchCollection matches = linkRegex.Matches(html);
                for (var i = 0; i < matches.Count; i++)
                {
                    if (matches[i].Groups[1].Value.StartsWith(UiStrings.រᙇ) || matches[i].Groups[1].Value.StartsWith(UiStrings.យᙇ) || matches[i].Groups[1].Value.StartsWith(UiStrings.ឞᙇ))
                    {
                        if (matches[i].Groups[1].Value.Contains(UiStrings.ហᙇ) || matches[i].Groups[1].Value.Contains(UiStrings.អᙇ) || matches[i].Groups[1].Value.Contains(UiStrings.ឤᙇ) || matches[i].Groups[1].Value.Contains(UiStrings.ឦᙇ))
                        {
                            if (matches[i].Groups[1].Value.Contains(UiStrings.ឨᙇ))
                            {
                                // The skip test checks urls for the ឬᙇ-prefixed match when ឪᙇ is
                                // absent and for the raw match when it is present.
                                if (!matches[i].Groups[1].Value.Contains(UiStrings.ឪᙇ))
                                {
                                    if (urls.Contains(UiStrings.ឬᙇ + matches[i].Groups[1].Value))
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (urls.Contains(matches[i].Groups[1].Value))
                                    {
                                        continue;
                                    }
                                }




                                string s = matches[i].Groups[1].Value;
                                s = s.Replace(UiStrings.ឮᙇ, "").Replace(UiStrings.ឰᙇ, "").Replace(UiStrings.ឲᙇ, "");
                                // For cleaned text x?y, the key is x. A match without '?' makes
                                // Substring throw; the catch logs it and returns only the links
                                // gathered before that match.
                                string u = s.Substring(0, s.IndexOf('?'));


                                if (!uniqueAll.Contains(u))
                                {
                                    uniqueAll.Add(u);
                                    // SeenUrls is only read here, so earlier runs filter links but
                                    // this method records nothing new in it.
                                    if (!SeenUrls.ContainsKey(u))
                                    {
                                        if (matches[i].Groups[1].Value.Contains(UiStrings.amx))
                                        {
                                            urls.Add(matches[i].Groups[1].Value);
                                        }
                                        else
                                        {
                                            urls.Add(UiStrings.amz + matches[i].Groups[1].Value);
                                        }
                                    }
                                }




                            }
                        }

                    }
                }
            }
        }
        catch (Exception eeEx)
        {
            LogError(eeEx);
        }

        return urls;
    }



    /// <summary>
    /// Same scan with regex anb, a five-way prefix or marker test and seven stripped fragments.
    /// Unlike ExtractProfileLinks, the stored link is aoh followed by the key, not the raw match.
    /// Each call returns a new list, which is empty when nothing matches or the scan fails.
    /// </summary>
    List<string> ExtractSaleNavigatorLinks(string html)
    {
        var urls = new List<string>();
        var uniqueAll = new List<string>();

        try
        {
            Regex linkRegex = new Regex(UiStrings.anb, RegexOptions.Singleline | RegexOptions.CultureInvariant);
            if (linkRegex.IsMatch(html))
            {
                MatchCollection matches = linkRegex.Matches(html);
                for (var i = 0; i < matches.Count; i++)
                {
                    if (matches[i].Groups[1].Value.StartsWith(UiStrings.ane) || matches[i].Groups[1].Value.StartsWith(UiStrings.ang) || matches[i].Groups[1].Value.Contains(UiStrings.ani) || matches[i].Groups[1].Value.StartsWith(UiStrings.ank) || matches[i].Groups[1].Value.StartsWith(UiStrings.anm))
                    {
                        if (matches[i].Groups[1].Value.Contains(UiStrings.ano))
                        {
                            if (urls.Contains(matches[i].Groups[1].Value))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (urls.Contains(UiStrings.anq + matches[i].Groups[1].Value))
                            {
                                continue;
                            }
                        }




                        string s = matches[i].Groups[1].Value;
                        s = s.Replace(UiStrings.anr, "").Replace(UiStrings.ant, "").Replace(UiStrings.anv, "").Replace(UiStrings.anx, "").Replace(UiStrings.anz, "").Replace(UiStrings.aob, "").Replace(UiStrings.aod, "");
                        // The key is cut at the first '?' when aof is present, else at the first
                        // '&', else kept whole. For example, a/b&c without aof gives a/b.
                        string u = s.Contains(UiStrings.aof) ? s.Substring(0, s.IndexOf('?')) : s.Contains("&") ? s.Substring(0, s.IndexOf('&')) : s;


                        if (!uniqueAll.Contains(u))
                        {
                            uniqueAll.Add(u);
                            if (!SeenUrls.ContainsKey(u))
                            {
                                urls.Add(UiStrings.aoh + u);
                            }
                        }




                    }
                }
            }
        }
        catch (Exception eeEx)
        {
            LogError(eeEx);
        }

        return urls;
    }




    /// <summary>
    /// Writes into the profilePageLinks and profilePageKeys fields rather than locals, so results pile up
    /// across calls and a key recorded once in profilePageKeys is never added again. It returns
    /// profilePageLinks itself, so callers share that list. Links are gathered in two passes: regex aoj
    /// over the markup, then the lines of the frame's selected text.
    /// </summary>
    List<string> ExtractSalesNavigatorProfilePageLinks(string html)
    {
        try
        {
            Regex linkRegex = new Regex(UiStrings.aoj, RegexOptions.Singleline | RegexOptions.CultureInvariant);
            if (linkRegex.IsMatch(html))
            {
                MatchCollection matches = linkRegex.Matches(html);
                for (var i = 0; i < matches.Count; i++)
                {
                    if (matches[i].Groups[1].Value.StartsWith(UiStrings.aol) || matches[i].Groups[1].Value.StartsWith(UiStrings.aon) || matches[i].Groups[1].Value.Contains(UiStrings.aop) || matches[i].Groups[1].Value.StartsWith(UiStrings.aor) || matches[i].Groups[1].Value.StartsWith(UiStrings.aos))
                    {
                        if (matches[i].Groups[1].Value.Contains(UiStrings.aou))
                        {
                            // A match already in profilePageLinks, raw when it contains aou or prefixed
                            // with aow otherwise, is skipped.
                            if (profilePageLinks.Contains(matches[i].Groups[1].Value))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (profilePageLinks.Contains(UiStrings.aow + matches[i].Groups[1].Value))
                            {
                                continue;
                            }
                        }




                        string s = matches[i].Groups[1].Value;
                        s = s.Replace(UiStrings.aoy, "").Replace(UiStrings.apa, "").Replace(UiStrings.apc, "").Replace(UiStrings.ape, "").Replace(UiStrings.apg, "").Replace(UiStrings.ᠾᙇ, "").Replace(UiStrings.apj, "");
                        string u = s.Contains(UiStrings.apl) ? s.Substring(0, s.IndexOf('?')) : s.Contains("&") ? s.Substring(0, s.IndexOf('&')) : s;


                        // profilePageKeys is the cross-call key set; profilePageLinks receives apn
                        // followed by the key when the key is not in SeenUrls.
                        if (!profilePageKeys.Contains(u))
                        {
                            profilePageKeys.Add(u);
                            if (!SeenUrls.ContainsKey(u))
                            {
                                profilePageLinks.Add(UiStrings.apn + u);
                            }
                        }




                    }
                }
            }
        }
        catch (Exception eeEx)
        {
            LogError(eeEx);
        }
        // The second pass splits the selected text from ReadPageText on apo and filters each line
        // the same way. Any failure here is ignored, and the first pass's links are still
        // returned.
        try
        {
            string[] separators = new string[] { UiStrings.apo };
            string[] lines = ReadPageText().Split(separators, StringSplitOptions.None);
            foreach (string s in lines)
            {
                if (s.StartsWith(UiStrings.apr) || s.StartsWith(UiStrings.apt) || s.Contains(UiStrings.apv) || s.StartsWith(UiStrings.ᠠᙇ) || s.StartsWith(UiStrings.ᠢᙇ))
                {
                    if (!profilePageLinks.Contains(s) && !profilePageLinks.Contains(s))
                    {

                        string t = s;
                        t = t.Replace(UiStrings.ᠤᙇ, "").Replace(UiStrings.ᠦᙇ, "").Replace(UiStrings.ᠨᙇ, "").Replace(UiStrings.ᠪᙇ, "").Replace(UiStrings.ᠬᙇ, "").Replace(UiStrings.ᠮᙇ, "").Replace(UiStrings.ᠰᙇ, "");
                        // Same cut rule as the first pass: at '?' when ᠲᙇ is present, else at '&',
                        // else the whole line.
                        string u = t.Contains(UiStrings.ᠲᙇ) ? t.Substring(0, t.IndexOf('?')) : t.Contains("&") ? t.Substring(0, t.IndexOf('&')) : t;


                        if (!profilePageKeys.Contains(u))
                        {
                            profilePageKeys.Add(u);
                            if (!SeenUrls.ContainsKey(u))
                            {
                                profilePageLinks.Add(UiStrings.ᡂᙇ + u);
                            }
                        }

                    }
                }

            }
        }
        catch { }
        return profilePageLinks;
    }



    /// <summary>
    /// Fetches the focused frame's selected text through GetSelectedTextAsync. The continuation
    /// stores it and sets worked, and WaitForTask receives worked by reference so it sees that flag
    /// change. h is read only after WaitForTask returns. On an exception the message is shown in a box
    /// and an empty string is returned.
    /// </summary>
    private string ReadPageText()
    {
        try
        {

            var frame = browser.GetFocusedFrame();
            var winfo = FrameExtensions.GetSelectedTextAsync(frame);

            string h = "";


            bool worked = false;


            winfo.ContinueWith(task =>
            {
                h = task.Result;
                worked = true;


            });
            WaitForTask(ref worked);




            return h;




        }
        catch (Exception EEx)
        {
            MessageBox.Show(EEx.Message);
        }

        return "";
    }

    /// <summary>
    /// Scans with regex ᡄᙇ and accepts six prefix variants. The key is the cleaned text before its
    /// first '/': abc/def gives abc, and a match with no '/' throws inside Substring, so the catch
    /// returns what was gathered so far. The stored link is the raw match when it contains ᡤᙇ, else
    /// the match prefixed with ᡦᙇ.
    /// </summary>
    List<string> NewExtractProfileLinks(string html)
    {
        var urls = new List<string>();
        var uniqueAll = new List<string>();

        try
        {
            Regex linkRegex = new Regex(UiStrings.ᡄᙇ, RegexOptions.Singleline | RegexOptions.CultureInvariant);
            if (linkRegex.IsMatch(html))
            {
                MatchCollection matches = linkRegex.Matches(html);
                for (var i = 0; i < matches.Count; i++)
                {
                    if (matches[i].Groups[1].Value.StartsWith(UiStrings.ᡆᙇ) || matches[i].Groups[1].Value.StartsWith(UiStrings.ᡈᙇ) || matches[i].Groups[1].Value.StartsWith(UiStrings.ᡊᙇ) || matches[i].Groups[1].Value.StartsWith(UiStrings.ᡘᙇ) || matches[i].Groups[1].Value.StartsWith(UiStrings.ᡎᙇ) || matches[i].Groups[1].Value.StartsWith(UiStrings.apw))
                    {
                        if (matches[i].Groups[1].Value.Contains(UiStrings.ᡒᙇ))
                        {
                            if (urls.Contains(matches[i].Groups[1].Value))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (urls.Contains(UiStrings.ᡔᙇ + matches[i].Groups[1].Value))
                            {
                                continue;
                            }
                        }




                        string s = matches[i].Groups[1].Value;
                        s = s.Replace(UiStrings.ᡖᙇ, "").Replace(UiStrings.ᡀᙇ, "").Replace(UiStrings.ᡚᙇ, "").Replace(UiStrings.ᡙᙇ, "").Replace(UiStrings.ᡞᙇ, "").Replace(UiStrings.ᡠᙇ, "");
                        string u = s.Substring(0, s.IndexOf('/'));


                        // Matches containing ᡢᙇ are dropped even when their key is new, and their
                        // key is not recorded in uniqueAll.
                        if (!uniqueAll.Contains(u) && !matches[i].Groups[1].Value.Contains(UiStrings.ᡢᙇ))
                        {
                            uniqueAll.Add(u);
                            if (!SeenUrls.ContainsKey(u))
                            {
                                if (matches[i].Groups[1].Value.Contains(UiStrings.ᡤᙇ))
                                {
                                    urls.Add(matches[i].Groups[1].Value);
                                }
                                else
                                {
                                    urls.Add(UiStrings.ᡦᙇ + matches[i].Groups[1].Value);
                                }
                            }
                        }




                    }
                }
            }
        }
        catch (Exception eeEx)
        {
            LogError(eeEx);
        }

        return urls;
    }



    /// <summary>
    /// Takes one message, split on lineSeparators, with field 0 as the command. A data command
    /// followed by at least one more field passes the whole array, command included, to
    /// WriteLinkedInMobile. The stop command sets isLinkDone, which releases the per-link wait in
    /// StartScraping. Any other command is ignored.
    /// </summary>
    public void HandleProfileData(string profileData)
    {

        string[] fields = profileData.Split(lineSeparators, StringSplitOptions.None);
        if (fields.Length == 0)
        {
            return;
        }

        string command = fields[0];
        if (command == UiStrings.ᡨᙇ)
        {
            if (fields.Length > 1)
            {
                WriteLinkedInMobile(fields);
            }
        }
        else if (command == UiStrings.ᡪᙇ)
        {
            isLinkDone = true;
        }

    }




    /// <summary>
    /// Called with no argument, it makes every result column unsortable; passing true restores
    /// automatic header sorting. StartScraping passes true when winding up on the path where the
    /// browser was not ready.
    /// </summary>
    private void SetColumnSortMode(bool sortable = false)
    {
        foreach (DataGridViewColumn column in resultsGrid.Columns)
        {
            column.SortMode = sortable ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
        }
    }


}
