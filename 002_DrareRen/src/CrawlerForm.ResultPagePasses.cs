/*
 * Runs a crawl over search result pages in the embedded browser, one pass per results page. Each
 * pass reads the page's profile data, collects profile links, clicks or navigates to the next page,
 * and then visits each new profile with a delay (or, in sales mode, waits one page-level delay). A
 * pass continues the crawl by starting a thread that calls fetchProfilCompleteDataBG again, and
 * that thread marshals back onto the UI thread, so passes run one after another. Shared fields
 * carry state between passes: VisitedUrls, collectedProfileLinks, jsonPayload, ProcessedCount,
 * pageLoaded, StartPage and CurrentPageLimit. getTS(false, false) is polled throughout, and a true
 * result is always treated as the signal to stop. The remaining methods parse query strings,
 * embedded JSON and result counts for that loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using JsonTool;

public partial class CrawlerForm : Form
{
    /// <summary>
    /// Only clears the status bar text; no control's appearance is changed here.
    /// </summary>
    private void MakeAllVisualControlsGreen()
    {
        UpdateStatusBar("");
    }

    /// <summary>
    /// Returns the value of the first query pair whose key equals "lia" ignoring case, or an empty
    /// string when none matches or parsing throws.
    /// </summary>
    private string GetLiAtFromUrlQuery(string url)
    {
        try
        {
            string liAt = "";

            Uri myUri = new Uri(url);

            // The whole query becomes a dictionary before filtering. A pair with no '=' throws
            // IndexOutOfRange, and a repeated key such as "a=1&a=2" throws ArgumentException;
            // either way the catch yields "".
            foreach (KeyValuePair<string, string> kvp in myUri.Query.TrimStart('?').Split('&').ToDictionary(c => c.Split('=')[0], c => c.Split('=')[1]).Where(x => x.Key.ToLower().Equals("lia".ToLower())))
            {
                liAt = kvp.Value.ToString();
                break;
            }

            return liAt;

        }
        catch (Exception exc) { }

        return "";
    }

    /// <summary>
    /// Pulls a JSON fragment out of raw page source. It takes the text between the first start tag
    /// found and the next end tag, then glues the prefix that belongs to that tag in front of it.
    /// Any failure gives an empty string.
    /// </summary>
    private string GetStartTextFromSource(string sSource)
    {
        try
        {
            string sPage = sSource;

            string startTag1 = UiText.JSON_START_TAG1, startTag2 = UiText.JSON_START_TAG2, startTag3 = UiText.JSON_START_TAG3;
            string sjson = "";
            // Tags are tried in order 1, 2, 3, and an index of 0 counts as not found. Example:
            // tag1 absent, tag2 at 500 with length 10, so the slice starts at 510; if the end tag
            // is at 900, the slice is 390 characters long.
            int startIndex = sPage.IndexOf(startTag1) > 0 ? sPage.IndexOf(startTag1) + startTag1.Length
                : sPage.IndexOf(startTag2) > 0 ? sPage.IndexOf(startTag2) + startTag2.Length
                : sPage.IndexOf(startTag3) > 0 ? sPage.IndexOf(startTag3) + startTag3.Length : -1,
            endIndex = sPage.IndexOf(UiText.JSON_END_TAG, startIndex);

            // An end tag that comes before the start, or is missing (-1), gives an empty result
            // instead of a negative-length Substring.
            if (startIndex < 0 || endIndex < startIndex)
                return "";
            sjson = sPage.Substring(startIndex, endIndex - startIndex);

            // The same tag priority is repeated here, so the prefix always belongs to the tag that
            // set startIndex.
            return sPage.IndexOf(startTag1) > 0 ? UiText.JSON_PREFIX1 + sjson
                : sPage.IndexOf(startTag2) > 0 ? UiText.JSON_PREFIX2 + sjson
                : sPage.IndexOf(startTag3) > 0 ? UiText.JSON_PREFIX3 + sjson : "";
        }
        catch (Exception exc) { }

        return "";
    }

    /// <summary>
    /// Returns the distinct, not-yet-visited profile links matched by PROFILE_LINK_REGEX and
    /// reports how many through totLinks. Only group 1 of each match is used, and only when it
    /// starts with one of the two TOTALRESULTMATCH prefixes.
    /// </summary>
    private List<string> ExtractProfileLinks(string html, ref int totLinks)
    {
        List<string> liList = new List<string>();
        // idList tracks every userid already seen on this page, including visited ones. A later
        // link with the same userid is dropped even if its text differs.
        List<string> idList = new List<string>();
        try
        {
            string TAG_REGEX2 = UiText.PROFILE_LINK_REGEX;
            Regex regexObj = new Regex(TAG_REGEX2, RegexOptions.Singleline | RegexOptions.CultureInvariant);

            if (regexObj.IsMatch(html))
            {
                // Get match collection object
                MatchCollection matchesObj = regexObj.Matches(html);

                // Loop through each match
                for (int i = 0; i < matchesObj.Count; i++)
                {
                    // Example: matches A (userid=7), B (userid=7, other text) and C (userid=9,
                    // already in VisitedUrls). Only A is returned and totLinks becomes 1.
                    if (matchesObj[i].Groups[1].Value.StartsWith(UiText.TOTALRESULTMATCH1) || matchesObj[i].Groups[1].Value.StartsWith(UiText.TOTALRESULTMATCH2))
                    {
                        if (!liList.Contains(matchesObj[i].Groups[1].Value.ToString()))
                        {
                            var url = new Uri(matchesObj[i].Groups[1].Value.ToString());
                            Dictionary<string, string> paramsDic = url.Query.TrimStart('?').Split('&').ToDictionary(c => c.Split('=')[0], c => c.Split('=')[1]);

                            // A link with no userid pair gets the key "", so only the first such
                            // link on the page is kept.
                            string sUserId = "";

                            foreach (KeyValuePair<string, string> kvp in paramsDic.Where(x => x.Key.ToLower().Equals("userid")))
                            {
                                sUserId = kvp.Value.ToString();
                                break;
                            }

                            if (!idList.Contains(sUserId))
                            {
                                idList.Add(sUserId);

                                if (!VisitedUrls.ContainsKey(sUserId))
                                {
                                    liList.Add(matchesObj[i].Groups[1].Value);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception exc) { LogException(exc); }

        // This runs after the catch, so an exception part way through still reports the links
        // gathered up to that point.
        totLinks = liList.Count;

        return liList;
    }

    /// <summary>
    /// Reads the run of digits that follows the saved-search total marker in the lower-cased page.
    /// It starts TOTALRESULT_SAVEDSEARCH_CONST.Length characters past the marker's position.
    /// Returns -1 on any failure.
    /// </summary>
    private int getSavedSearchTotalResultCount(string html)
    {
        try
        {
            string totresult = html.ToLower();
            int si = totresult.IndexOf(UiText.TOTALRESULT_SAVEDSEARCH) + UiText.TOTALRESULT_SAVEDSEARCH_CONST.Length;
            char[] ca = totresult.ToCharArray();
            int ei = totresult.Length;
            // The first non-digit ends the number. If the text runs out first, ei stays at the
            // string length and the number reaches the end.
            for (int i = si; i < totresult.Length; ++i)
            {
                if (!char.IsDigit(ca[i]))
                {
                    ei = i;
                    break;
                }
            }

            // ei starts at the string length and the loop starts at si, so this is true only when
            // si lies past the end of the text.
            if (ei < si)
                return -1;

            // If the character at si is not a digit, s is empty and Convert.ToInt32 throws
            // FormatException, which the catch turns into -1.
            string s = totresult.Substring(si, ei - si);
            ca = s.ToCharArray();
            // char.IsDigit also accepts non-ASCII digits, which Convert.ToInt32 rejects. A value
            // above int.MaxValue throws OverflowException. Both end in -1 through the catch.
            for (int i = s.Length - 1; i >= 0; --i)
            {
                if (!char.IsDigit(ca[i]))
                    return -1;
            }
            return Convert.ToInt32(s);
        }
        catch (Exception exc) { LogException(exc); return -1; }
    }

    /// <summary>
    /// Returns the raw value of the query pair whose key equals TOTALRESULT_PSEARCH exactly
    /// (case-sensitive), or "1" when no pair matches. With key k, "x?a=2&amp;k=3" gives "3".
    /// </summary>
    private string GetStartPageNumFromString(string url)
    {
        // When the URL has no '?', IndexOf returns -1, so nothing is removed and the whole URL is
        // split. A matching key with no '=' throws here, and the caller's catch handles it.
        String[] splitted = url.Remove(0, url.IndexOf("?") + 1).Split('&');
        foreach (string s in splitted)
        {
            String[] pvval = s.Split('=');
            if (pvval[0] == UiText.TOTALRESULT_PSEARCH)
            {
                return pvval[1];
            }
        }

        return "1";
    }

    /// <summary>
    /// Runs one crawl pass. Everything inside runs on the UI thread through Invoke, and the calling
    /// thread blocks until the pass finishes. Thread.Sleep therefore freezes the form between
    /// Application.DoEvents calls, and those calls keep browser callbacks and the pageLoaded flag
    /// flowing. To continue, the pass starts a new thread that calls this method and then returns
    /// right away. Because no DoEvents runs between Start and return, the next pass cannot begin
    /// inside this one, and the call stack does not grow.
    /// </summary>
    private void fetchProfilCompleteDataBG()
    {
        this.Invoke(new MethodInvoker(delegate
        {
            try
            {
                List<String> IDlist = new List<string>();
                // Automated pre-step. Depending on what the focused frame reports, it collects
                // sales links, advances results and then collects, or scrolls the page.
                if (scrollSearchPage && CheckDocumentState())
                {
                    if (ElementExistsByClassName(UiText.PROSPECT_ENGAGE))
                    {
                        CollectSalesNavigatorLinks(UiText.PROSPECT_ENGAGE_STATUS, false);
                    }
                    else if (ElementExistsById(UiText.PROSPECT_ENGAGE_IPRO))
                    {
                        TryAdvanceResults(UiText.PROSPECT_ENGAGE_IPRO1, 0, true);
                        CollectSalesNavigatorLinks(UiText.PROSPECT_ENGAGE2, true);
                    }
                    else
                    {
                        ScrollPage(false);
                    }
                }

                string pckconfigUrl = urlTextBox.Text;
                // The crawl type and current URL are written to the config file before any stop
                // check, so a pass that stops right after this still records where it was.
                crawler.WriteConfig(UiText.CRAWL_TYPE, UiText.MORE_Pof_CUURENT_SEARCH, pckconfigUrl, GetDataFilePath(UiText.CR_TYPE));

                UpdateStatusBar("");
                // A true result ends the crawl here, before any page is read.
                if (getTS(false, false))
                {
                    UpdateStatusBar("");
                    CheckRunning(true);
                    MessageBox.Show(UiText.CRAWLER_HAS_STOPPED);
                    SetControlsEnabled(true);
                    return;
                }

                // When this check fails, the else branch at the end ends the crawl with the
                // session message instead.
                if (CheckDocumentState())
                {
                    // Each time a scroll target is filled, ProcessedCount goes up and the pass
                    // waits about 5 s (50 × 100 ms). While the count is below 4, it restarts the
                    // pass to let more results load. Example: hits 1, 2 and 3 restart; hit 4 falls
                    // through to parsing. The counter is reset to 0 after parsing.
                    if (ElementExistsById(UiText.SCROLL_TARGET_1) || ElementExistsById(UiText.SCROLL_TARGET_2) || ElementExistsById(UiText.SCROLL_TARGET_3) || ElementExistsById(UiText.SCROLL_TARGET_4) || ElementExistsById(UiText.SCROLL_TARGET_5))
                    {
                        ProcessedCount++;
                        EnsurePageLoaded();

                        for (int i = 0; i < 50; i++)
                        {
                            Thread.Sleep(100);
                            Application.DoEvents();
                        }

                        if (ProcessedCount < 4)
                        {
                            Thread n_thrd = new Thread(delegate () { fetchProfilCompleteDataBG(); });
                            n_thrd.Start();
                            return;
                        }
                    }

                    // The page source is captured once. It is used for the embedded-JSON fallback
                    // and, when GetSrc finds nothing, as the source for link extraction.
                    string src = GetFirstTagText(UiText.PAGE_SOURCE_SCRIPT);


                    JsonObject jsonParser = null;

                    string sJsonApiSource = "";

                    // Parsing priority is: a captured jsonPayload that is valid JSON, then JSON
                    // embedded in the source when the domain marker is present, then the rendered
                    // rows. Both modes follow this order and differ only in the final bool passed.
                    // Exceptions are swallowed, so the pass goes on with whatever IDlist holds.
                    if (isSalesNavigatorMode)
                    {
                        try
                        {
                            ClearProfileFields();

                            if (jsonPayload != "" && IsValidJson(jsonPayload))
                            {
                                jsonParser = new JsonObject(jsonPayload);

                                ProcessJsonObject(jsonParser, "", ref IDlist, -1, false);

                                jsonParser.Dispose();
                                jsonParser = null;
                            }
                            else if (src.Contains(UiText.CONTACT_ACCOUNTS_DOMAIN))
                            {
                                sJsonApiSource = GetStartTextFromSource(src);

                                if (IsValidJson(sJsonApiSource))
                                {
                                    jsonParser = new JsonObject(sJsonApiSource);

                                    ProcessJsonObject(jsonParser, "", ref IDlist, -1, false);

                                    jsonParser.Dispose();
                                    jsonParser = null;
                                }
                            }
                            else
                            {
                                ParseLinkedInRows(GetFrameUrl(), ref IDlist, false);
                            }
                        }
                        catch { }
                    }
                    else
                    {
                        try
                        {
                            ClearProfileFields();

                            if (jsonPayload != "" && IsValidJson(jsonPayload))
                            {
                                jsonParser = new JsonObject(jsonPayload);

                                ProcessJsonObject(jsonParser, "", ref IDlist, -1, true);

                                jsonParser.Dispose();
                                jsonParser = null;
                            }
                            else if (src.Contains(UiText.TALENT_DOMAIN))
                            {
                                sJsonApiSource = GetStartTextFromSource(src);

                                if (IsValidJson(sJsonApiSource))
                                {
                                    jsonParser = new JsonObject(sJsonApiSource);

                                    ProcessJsonObject(jsonParser, "", ref IDlist, -1, true);

                                    jsonParser.Dispose();
                                    jsonParser = null;
                                }
                            }
                            else
                            {
                                ParseLinkedInRows(GetFrameUrl(), ref IDlist, true);
                            }
                        }
                        catch { }
                    }

                    // Resetting ProcessedCount lets the next page's scroll check count from zero
                    // again. Clearing jsonPayload stops this page's payload from being parsed
                    // again on the next pass.
                    ProcessedCount = 0;
                    jsonPayload = "";

                    // profCount works as a "moved to another page" flag: it becomes 1 once a next
                    // or page click is issued, and that decides whether another pass starts at the
                    // end. totresult holds a page number read from the page or URL, and it is
                    // compared with CurrentPageLimit and StartPage.
                    int profCount = 0;
                    int totresult = 0;
                    int totalProfiles = 0;
                    int profileIndex = 1;

                    List<string> arrhRef = new List<string>();

                    // Link data comes from a JSON attribute on the focused frame: the saved-search
                    // one or the common one. An empty result falls back to the page source
                    // captured above.
                    string tSrc = ElementExistsByClassName(UiText.SAVED_SEARCH_CHECK) ? GetSrc(UiText.SAVED_SEARCH_RESULT_JSON_API) : GetSrc(UiText.SALES_NAVIGATOR_COMMON_RESULT_JSON_API);

                    // When the company-list check holds and collectedProfileLinks has entries, that
                    // list is used as the links directly.
                    List<string> links = ElementExistsByClassName(UiText.COMPANY_LIST_CHECK) && collectedProfileLinks.Count > 0 ? collectedProfileLinks : ExtractSaleNavigatorLinksMobileType(tSrc == "" ? src : tSrc);

                    foreach (string item in links)
                    {
                        arrhRef.Add(item);
                    }

                    // Adds collectedProfileLinks entries that no link contains as a substring.
                    // Example: links ["a,b"] and collectedProfileLinks ["x"] give arrhRef ["a,b",
                    // "x"]. When links is collectedProfileLinks itself, every entry matches itself
                    // and nothing is added twice.
                    foreach (string jsnConRef in collectedProfileLinks)
                    {
                        if (links.FirstOrDefault(item => item.Contains(jsnConRef)) == null)
                        {
                            arrhRef.Add(jsnConRef);
                        }
                    }

                    // collectedProfileLinks is cleared only after the merge. totalProfiles is the
                    // merged count, shown as the denominator in the status bar and used in the "<
                    // 5" wait conditions below.
                    collectedProfileLinks.Clear();
                    totalProfiles = arrhRef.Count;

                    // Paging for search result pages. A number read from the page becomes
                    // totresult and is shown in the count label.
                    if (ElementExistsById(UiText.SEARCH_PAGE_CHECK1) || ElementExistsByClassName(UiText.SEARCH_PAGE_CHECK2))
                    {
                        if (ElementExistsByClassName(UiText.SAVED_SEARCH_TOTAL_CHECK))
                        {
                            totresult = Convert.ToInt32(GetTextByClass(UiText.SAVED_SEARCH_TOTAL_SCRIPT));
                            countLabel.Text = UiText.ProfilesCrawled + totresult.ToString();
                        }
                        else if (ElementExistsByClassName(UiText.PROFILES_TOTAL_CHECK))
                        {
                            totresult = Convert.ToInt32(ExtractDigits(GetTextByClass(UiText.PROFILES_TOTAL_SCRIPT)));
                            countLabel.Text = UiText.ProfilesCrawled_P2 + totresult.ToString();
                        }

                        // Paging happens only while totresult is below CurrentPageLimit. Otherwise
                        // profCount stays 0 and this pass is the last one.
                        if (totresult < CurrentPageLimit)
                        {
                            if (!pckconfigUrl.Contains(UiText.SALES_NAVIGATOR_SEARCH_PAGE_MOBILE5))
                            {
                                if ((!ElementExistsByClassName(UiText.NEXT_PAGE_CHECK1) && ElementExistsByClassName(UiText.NEXT_PAGE_CHECK2)) || (ElementExistsByClassName(UiText.NEXT_PAGE_CHECK3) && !TryClickByClass(UiText.NEXT_PAGE_CHECK4)))
                                {
                                    // Jump mode. When StartPage is above 2 and the current number
                                    // is below it, a script sets the page to StartPage and clicks,
                                    // and then the pass waits up to 8 s (80 × 100 ms). Example:
                                    // StartPage 5 and totresult 1 jumps and restarts; on the next
                                    // pass totresult 5 is not below 5, so the normal next click is
                                    // used.
                                    if (StartPage > 2 && totresult < StartPage)
                                    {
                                        if (ElementExistsByClassName(UiText.PAGE_BUTTON_CHECK))
                                        {
                                            browser.ExecuteScriptAsync(UiText.PAGE_BUTTON_SCRIPT_START + StartPage.ToString() + UiText.PAGE_BUTTON_SCRIPT_END);
                                            HasElementWithClass(UiText.PAGE_BUTTON_CLICK);
                                        }
                                        else if (ElementExistsByClassName(UiText.PROFILES_NEXT_PAGE_CHECK))
                                        {
                                            HasElementWithClass(UiText.PROFILES_NEXT_PAGE_CLICK);
                                        }

                                        for (int i = 0; i < 80 && !getTS(false, false); i++)
                                        {
                                            UpdateStatusBar(UiText.PROFILES_NEXT_PAGE_CLICK_TOOLTIP);
                                            Thread.Sleep(100);
                                            Application.DoEvents();
                                        }
                                    }
                                    else
                                    {
                                        if (ElementExistsByClassName(UiText.NEXT_BUTTON_CHECK))
                                        {
                                            HasElementWithClass(UiText.NEXT_BUTTON_CLICK);
                                        }
                                        else if (ElementExistsByClassName(UiText.NEXT_BUTTON_CHECK2))
                                        {
                                            HasElementWithClass(UiText.NEXT_BUTTON_CLICK2);
                                        }

                                        // This wait runs only when the page had fewer than 5
                                        // profiles. With 5 or more, the loop body never runs and
                                        // the visits below start straight after the click. arrhRef
                                        // was filled before the click, so the list being visited
                                        // does not change.
                                        for (int v = 0; totalProfiles < 5 && (v < 80 && !getTS(false, false)); v++)
                                        {
                                            Thread.Sleep(100);
                                            Application.DoEvents();
                                        }
                                    }

                                    profCount = 1;
                                }

                                // After a jump, this page's profiles are not visited. The pass
                                // waits 5 s and restarts so the target page is read fresh.
                                if (profCount > 0 && StartPage > 2 && totresult < StartPage)
                                {
                                    Thread.Sleep(5000);

                                    Thread p_thrd = new Thread(delegate () { fetchProfilCompleteDataBG(); });
                                    p_thrd.Start();
                                    return;
                                }
                            }
                            else if ((!ElementExistsByClassName(UiText.MOBILE_NEXT_CHECK1) && ElementExistsByClassName(UiText.MOBILE_NEXT_CHECK2)) || ElementExistsByClassName(UiText.MOBILE_NEXT_CHECK3))
                            {
                                int hh = 0;
                                if (StartPage > 2 && totresult < StartPage)
                                {
                                    if (ElementExistsByClassName(UiText.MOBILE_PAGE_BUTTON_CHECK))
                                    {
                                        browser.ExecuteScriptAsync(UiText.MOBILE_PAGE_SCRIPT_START + StartPage.ToString() + UiText.MOBILE_PAGE_SCRIPT_END);
                                        HasElementWithClass(UiText.MOBILE_PAGE_BUTTON_CLICK);
                                    }
                                    else if (ElementExistsByClassName(UiText.MOBILE_NEXT_PAGE_CHECK))
                                    {
                                        HasElementWithClass(UiText.MOBILE_NEXT_PAGE_CLICK);
                                    }

                                    for (; hh < 80 && !getTS(false, false); hh++)
                                    {
                                        UpdateStatusBar(UiText.PROFILES_NEXT_CLICK_TOOLTIP);
                                        Thread.Sleep(100);
                                        Application.DoEvents();
                                    }

                                    Thread.Sleep(5000);
                                    Thread b_thrd = new Thread(delegate () { fetchProfilCompleteDataBG(); });
                                    b_thrd.Start();
                                    return;
                                }

                                if (ElementExistsByClassName(UiText.MOBILE_NEXT_BUTTON_CHECK))
                                {
                                    HasElementWithClass(UiText.MOBILE_NEXT_BUTTON_CLICK);
                                }
                                else if (ElementExistsByClassName(UiText.MOBILE_NEXT_BUTTON_CHECK2))
                                {
                                    HasElementWithClass(UiText.MOBILE_NEXT_BUTTON_CLICK2);
                                }

                                // hh is shared with the jump loop, but the jump branch always
                                // returns, so here it still starts at 0.
                                for (; totalProfiles < 5 && (hh < 80 && !getTS(false, false)); hh++)
                                {
                                    Thread.Sleep(100);
                                    Application.DoEvents();
                                }

                                profCount = 1;
                            }
                        }
                    }
                    else if (ElementExistsByClassName(UiText.TALENT_SEARCH_CHECK))
                    {
                        // Talent search paging. isLastPage comes from evaluating the last-page
                        // selector against its expected value, and a true value blocks both
                        // next-page paths.
                        bool isLastPage = ElementHasAttribute(UiText.TALENT_LAST_PAGE_SELECTOR, UiText.TALENT_LAST_PAGE_VALUE);
                        if (ElementExistsByClassName(UiText.TALENT_TOTAL_CHECK))
                        {
                            totresult = Convert.ToInt32(GetTextByClass(UiText.TALENT_TOTAL_SCRIPT));
                            countLabel.Text = UiText.TALENT_TOTAL_LABEL + totresult.ToString();
                        }

                        if (totresult < CurrentPageLimit)
                        {
                            if (!pckconfigUrl.Contains(UiText.TALENT_URL_PAGING_MARK))
                            {
                                if (ElementExistsByClassName(UiText.TALENT_NEXT_CHECK) && !isLastPage)
                                {
                                    if (StartPage > 2 && totresult < StartPage)
                                    {
                                        HasElementWithClass(UiText.TALENT_PAGE_CLICK);
                                        for (int yy = 0; yy < 80 && !getTS(false, false); yy++)
                                        {
                                            UpdateStatusBar(UiText.TALENT_PAGE_TOOLTIP);
                                            Thread.Sleep(100);
                                            Application.DoEvents();
                                        }
                                    }
                                    else
                                    {
                                        HasElementWithClass(UiText.TALENT_NEXT_CLICK);
                                        for (int yy = 0; totalProfiles < 5 && (yy < 80 && !getTS(false, false)); yy++)
                                        {
                                            Thread.Sleep(100);
                                            Application.DoEvents();
                                        }
                                    }

                                    profCount = 1;
                                }

                                if (profCount > 0 && StartPage > 2 && totresult < StartPage)
                                {
                                    Thread.Sleep(5000);
                                    Thread f_thrd = new Thread(delegate () { fetchProfilCompleteDataBG(); });
                                    f_thrd.Start();
                                    return;
                                }
                            }
                            else if (ElementExistsByClassName(UiText.TALENT_URL_NEXT_CHECK) && !isLastPage)
                            {
                                int yy = 0;
                                if (StartPage > 2 && totresult < StartPage)
                                {
                                    // URL paging rewrites the page parameter. PARAM plus the
                                    // current number becomes PARAM_NEW plus StartPage; for
                                    // example, current 1 and StartPage 6 give PARAM_NEW + "6". If
                                    // that exact text is not in the URL, Replace leaves it
                                    // unchanged and the same page is loaded again.
                                    string nextUrl = urlTextBox.Text.Replace(UiText.TALENT_PAGE_PARAM + totresult.ToString(), UiText.TALENT_PAGE_PARAM_NEW + StartPage.ToString());
                                    NavigateTo(nextUrl);

                                    for (; yy < 80 && !getTS(false, false); yy++)
                                    {
                                        UpdateStatusBar(UiText.TALENT_URL_PAGE_TOOLTIP);
                                        Thread.Sleep(100);
                                        Application.DoEvents();
                                    }

                                    Thread.Sleep(5000);
                                    Thread e_thrd = new Thread(delegate () { fetchProfilCompleteDataBG(); });
                                    e_thrd.Start();
                                    return;
                                }

                                HasElementWithClass(UiText.TALENT_URL_NEXT_CLICK);
                                for (; totalProfiles < 5 && (yy < 80 && !getTS(false, false)); yy++)
                                {
                                    Thread.Sleep(100);
                                    Application.DoEvents();
                                }

                                profCount = 1;
                            }
                        }
                    }
                    else if (ElementExistsByClassName(UiText.PIPELINE_CHECK))
                    {
                        bool isLastPage = ElementHasAttribute(UiText.PIPELINE_LAST_PAGE_SELECTOR, UiText.PIPELINE_LAST_PAGE_VALUE);
                        // Pipeline paging takes the page number from the configured URL's query
                        // instead of the page. A non-numeric value makes Convert.ToInt32 throw,
                        // which the outer catch turns into an error message and the end of the
                        // crawl.
                        totresult = Convert.ToInt32(GetStartPageNumFromString(pckconfigUrl));
                        countLabel.Text = UiText.PIPELINE_PAGE_LABEL + totresult.ToString();

                        if (totresult < CurrentPageLimit)
                        {
                            if (!pckconfigUrl.Contains(UiText.PIPELINE_URL_PAGING_MARK))
                            {
                                if (ElementExistsByClassName(UiText.PIPELINE_NEXT_CHECK) && !isLastPage)
                                {
                                    if (StartPage > 2 && totresult < StartPage)
                                    {
                                        HasElementWithClass(UiText.PIPELINE_PAGE_CLICK);
                                        for (int i = 0; i < 80 && !getTS(false, false); i++)
                                        {
                                            Thread.Sleep(100);
                                            Application.DoEvents();
                                        }
                                    }
                                    else
                                    {
                                        HasElementWithClass(UiText.PIPELINE_NEXT_CLICK);
                                        for (int i = 0; totalProfiles < 5 && (i < 80 && !getTS(false, false)); i++)
                                        {
                                            Thread.Sleep(100);
                                            Application.DoEvents();
                                        }
                                    }

                                    profCount = 1;
                                }

                                if (profCount > 0 && StartPage > 2 && totresult < StartPage)
                                {
                                    Thread.Sleep(5000);
                                    Thread h_thrd = new Thread(delegate () { fetchProfilCompleteDataBG(); });
                                    h_thrd.Start();
                                    return;
                                }
                            }
                            else if (ElementExistsByClassName(UiText.PIPELINE_URL_NEXT_CHECK) && !isLastPage)
                            {
                                int i = 0;
                                if (StartPage > 2 && totresult < StartPage)
                                {
                                    // Same URL rewrite as the talent case, using the pipeline
                                    // parameter names.
                                    string nextUrl = urlTextBox.Text.Replace(UiText.PIPELINE_PAGE_PARAM + totresult.ToString(), UiText.PIPELINE_PAGE_PARAM_NEW + StartPage.ToString());
                                    NavigateTo(nextUrl);

                                    for (; i < 80 && !getTS(false, false); i++)
                                    {
                                        Thread.Sleep(100);
                                        Application.DoEvents();
                                    }

                                    Thread.Sleep(5000);
                                    Thread g_thrd = new Thread(delegate () { fetchProfilCompleteDataBG(); });
                                    g_thrd.Start();
                                    return;
                                }

                                HasElementWithClass(UiText.PIPELINE_URL_NEXT_CLICK);
                                for (; totalProfiles < 5 && (i < 80 && !getTS(false, false)); i++)
                                {
                                    Thread.Sleep(100);
                                    Application.DoEvents();
                                }

                                profCount = 1;
                            }
                        }
                    }

                    // Outside sales mode each collected profile is visited in turn. In sales mode,
                    // no profiles are opened and only one page-level delay runs.
                    UpdateStatusBar(UiText.VISIT_PROFILES_STATUS);
                    MarkVisitedExtractedProfiles();

                    if (!isSalesNavigatorMode)
                    {
                        foreach (string _urlAtIndex in arrhRef)
                        {
                            try
                            {
                                // The visited key is the trimmed text before the first comma, so
                                // "abc , x" checks "abc". An entry with no comma makes Substring
                                // throw; the catch ignores it and that entry is visited.
                                if (VisitedUrls.ContainsKey(_urlAtIndex.Substring(0, _urlAtIndex.IndexOf(',')).Trim()))
                                {
                                    profileIndex++;
                                    continue;
                                }
                            }
                            catch { }

                            // Checked before every profile, so a stop takes effect between visits.
                            if (getTS(false, false))
                            {
                                UpdateStatusBar("");
                                CheckRunning(true);
                                MessageBox.Show(UiText.YOU_HAVE_REACHED);
                                SetControlsEnabled(true);
                                return;
                            }

                            ClearProfileFields();

                            // In network modes 1 and 2, profiles that
                            // CheckOutofNetworkProfileSales flags are skipped. They still advance
                            // profileIndex, so the status bar count keeps matching the list
                            // position.
                            if ((networkMode == 2 || networkMode == 1))
                            {
                                if (CheckOutofNetworkProfileSales(ref IDlist, _urlAtIndex) == true)
                                {
                                    UpdateStatusBar("[" + profileIndex++ + "/" + totalProfiles + UiText.PROFILE_SKIPPED_OUT_NET + CurrentProfileUrl);
                                    Thread.Sleep(100);
                                    Application.DoEvents();
                                    continue;
                                }
                            }
                            CurrentProfileUrl = _urlAtIndex;

                            UpdateStatusBar("[" + profileIndex++ + "/" + totalProfiles + UiText.VISIT_PROFILE_DATA_GRID + CurrentProfileUrl);

                            // pageLoaded is cleared before LoadUrl and set outside this method.
                            // The loop below polls it every 100 ms.
                            retryCount = 0;
                            pageLoaded = false;
                            navigator.LoadUrl(CurrentProfileUrl);
                            int vwcount = 0;

                            while ((!getTS(false, false) && !pageLoaded))
                            {
                                Thread.Sleep(100);
                                Application.DoEvents();
                                vwcount += 100;
                                // vwcount grows by 100 each round. With pageTimeoutMs = 30000, the
                                // loop gives up on round 301, about 30.1 s. The URL is added to
                                // failedProfiles only when its name is not yet in VisitedUrls, and
                                // the loop then waits 1 s before moving on.
                                if (vwcount > pageTimeoutMs)
                                {
                                    string sNamedel = GetNameFromUrl(CurrentProfileUrl);
                                    if (sNamedel != "" && !VisitedUrls.ContainsKey(sNamedel))
                                    {
                                        failedProfiles.Add(CurrentProfileUrl);
                                    }
                                    Thread.Sleep(1000);
                                    break;
                                }
                            }

                            // Fixed delay mode. A delay of 0 or less, or a stop, goes straight to
                            // the next profile, which also skips RunCountdown for this one.
                            if (delayMode == 1)
                            {
                                if (delaySeconds <= 0 || getTS(false, false))
                                {
                                    continue;
                                }

                                int mscdl = delaySeconds * 1000;

                                int tmdelp = 0;
                                while (tmdelp < mscdl && !getTS(false, false))
                                {
                                    // Integer division sets the countdown shown. For 5 s, the
                                    // first round shows 5, and from 100 ms on it shows 4 (4900 /
                                    // 1000).
                                    UpdateStatusBar(UiText.DELAY + ((mscdl - tmdelp) / 1000) + UiText.SECONDS_FOR_NEXT_PROFILE);
                                    Thread.Sleep(100);
                                    tmdelp += 100;

                                    Application.DoEvents();
                                }
                            }
                            else
                            {
                                // Random delay mode is skipped only when both bounds are 0 or
                                // less.
                                if (minDelaySeconds <= 0 && maxDelaySeconds <= 0 || getTS(false, false))
                                {
                                    continue;
                                }

                                int test = 0;
                                if (minDelaySeconds == maxDelaySeconds)
                                {
                                    test = minDelaySeconds * 1000;
                                }
                                else
                                {
                                    // Random.Next leaves out its upper bound, so min 3 and max 6
                                    // give 3, 4 or 5 s. A minimum above the maximum throws
                                    // ArgumentOutOfRangeException, which the outer catch handles.
                                    test = new Random().Next(minDelaySeconds, maxDelaySeconds) * 1000;
                                }

                                int tmdelp = 0;
                                while (tmdelp < test && !getTS(false, false))
                                {

                                    UpdateStatusBar(UiText.DELAY_RANDOM + ((test - tmdelp) / 1000) + UiText.SECONDS_FOR_NEXT_PROFILE_RANDOM);
                                    Thread.Sleep(100);
                                    tmdelp += 100;

                                    Application.DoEvents();
                                }
                            }
                            // Reached only when this profile's delay was not skipped by continue.
                            RunCountdown();
                        }
                    }
                    else
                    {
                        // Sales mode waits once per page using the same fixed or random rules, and
                        // RunCountdown runs whether or not a delay happened.
                        int tmdelp = 0;
                        if (delayMode == 1)
                        {
                            if (delaySeconds > 0 && !getTS(false, false))
                            {
                                int mscdl = delaySeconds * 1000;
                                UpdateStatusBar(UiText.PAGE_DELAY_START + delaySeconds.ToString() + UiText.PAGE_DELAY_START_END);
                                tmdelp = 0;
                                UpdateStatusBar(UiText.PAGE_DELAY_SECONDS + delaySeconds.ToString());
                                while (tmdelp < mscdl && !getTS(false, false))
                                {
                                    UpdateStatusBar(UiText.PAGE_DELAY + ((mscdl - tmdelp) / 1000) + UiText.PAGE_DELAY_SECONDS_LEFT);
                                    Thread.Sleep(100);
                                    tmdelp += 100;

                                    Application.DoEvents();
                                }
                            }
                        }
                        else if (minDelaySeconds > 0 || maxDelaySeconds > 0)
                        {
                            if (!getTS(false, false))
                            {
                                int test = 0;
                                if (minDelaySeconds == maxDelaySeconds)
                                {
                                    test = minDelaySeconds * 1000;
                                }
                                else
                                {
                                    test = new Random().Next(minDelaySeconds, maxDelaySeconds) * 1000;
                                }

                                UpdateStatusBar(UiText.PAGE_RANDOM_DELAY_START + (test / 1000) + UiText.PAGE_RANDOM_DELAY_START_END);
                                tmdelp = 0;
                                while (tmdelp < test && !getTS(false, false))
                                {
                                    UpdateStatusBar(UiText.PAGE_RANDOM_DELAY + ((test - tmdelp) / 1000) + UiText.PAGE_RANDOM_DELAY_SECONDS_LEFT);
                                    Thread.Sleep(100);
                                    tmdelp += 100;

                                    Application.DoEvents();
                                }
                            }
                        }
                        RunCountdown();
                    }

                    collectedProfileLinks.Clear();

                    // Another pass starts only if this pass issued a page change. Otherwise the
                    // crawl ends with the reached-end message.
                    if (profCount > 0)
                    {
                        Thread o_thrd = new Thread(delegate () { fetchProfilCompleteDataBG(); });
                        o_thrd.Start();
                        return;
                    }

                    UpdateStatusBar("");
                    CheckRunning(true);
                    MessageBox.Show(UiText.YOU_HAVE_REACHED_CRAWL);
                    SetControlsEnabled(true);
                }
                else
                {

                    // Reached when CheckDocumentState fails at the start of the pass. It ends the
                    // crawl with the session message.
                    collectedProfileLinks.Clear();

                    UpdateStatusBar("");
                    CheckRunning(true);
                    MessageBox.Show(UiText.SESSION_ACTIVE_CRAWL);
                    SetControlsEnabled(true);
                }
                IDlist.Clear();
            }
            catch (Exception exc)
            {
                // Any exception ends the crawl: it is logged, controls are re-enabled, and the
                // full exception text is shown.
                UpdateStatusBar("");
                LogException(exc);
                CheckRunning(true);
                SetControlsEnabled(true);
                MessageBox.Show(exc.ToString());
            }
            UpdateStatusBar("");
        }));
    }

    /// <summary>
    /// Sets the status label text, using Invoke when called from a thread other than the label's
    /// own.
    /// </summary>
    public void UpdateStatusBar(string msg)
    {
        if (hintLabelB.InvokeRequired)
        {
            hintLabelB.Invoke((MethodInvoker)(delegate () { hintLabelB.Text = msg; }));
        }
        else
        {
            hintLabelB.Text = msg;
        }
    }

    /// <summary>
    /// Removes both profile-link texts and returns the trimmed part before the first comma, so
    /// "PREFIXabc, def" gives "abc". Without a comma, the stripped string is returned whole. An
    /// exception gives "".
    /// </summary>
    private string GetNameFromUrl(string tid)
    {
        try
        {
            string test = tid;

            test = test.Replace(UiText.TALENT_PROFILLINK_TEXT, "").Replace(UiText.SALES_PROFILLINK_TEXT, "");

            if (test.Contains(","))
            {
                return test.Substring(0, test.IndexOf(',')).Trim();
            }
            return test;

        }
        catch (Exception excep) { }
        return "";
    }

    /// <summary>
    /// Asks the focused frame for the attribute found by class name and blocks until the returned
    /// task's continuation has stored the result. It returns "" when the call throws.
    /// </summary>
    private string GetSrc(string className)
    {
        IFrame fr = browser.GetFocusedFrame();
        string currSrc = "";
        // completed is captured by the lambda, so the compiler stores it in a shared closure
        // object. Passing it by ref to WaitForFlag therefore lets the wait see the continuation's
        // write.
        bool completed = false;

        try
        {
            fr.GetAttributeByClass(className).ContinueWith(task =>
            {
                currSrc = task.Result;
                completed = true;
            });
            WaitForFlag(ref completed);
        }
        catch { }

        return currSrc;
    }
}
