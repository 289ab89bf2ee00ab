/*
 * Pulls candidate profile links out of page HTML and out of text from the embedded browser, reads
 * result and page counts from page text, and reloads the browser when its processes use too much
 * memory. Every extractor runs a pattern over the HTML, keeps group 1 of each match when it starts
 * with or contains one of a set of prefixes, and strips it down to a key. It skips keys found in
 * VisitedUrls and stores each link in a normalized form. ExtractSalesNavigatorProfilePageLinks and
 * ExtractRecruiterPopProfilePageLinks write into the shared collectedProfileLinks and
 * collectedLinkKeys fields, which GetLinksWithScroll clears and then fills across repeated scroll
 * passes. The other extractors build a fresh local list on each call. IsMemoryLimitExceeded adds up
 * private memory for this process and the processes its query returns, and ReloadWhenMemoryHigh
 * uses that result to park the browser on placeholder HTML before loading the saved URL again.
 */
using CefSharp;
using CefSharp.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Management;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

public partial class CrawlerForm : Form
{
    /// <summary>
    /// Adds new profile links to the shared collectedProfileLinks and returns that same list, not a
    /// copy. Links come first from regex matches in the HTML and then from the pieces of
    /// GetDocumentHtml(). A link is added only when its key is new to collectedLinkKeys and absent
    /// from VisitedUrls. Because both fields persist between calls, repeated calls during one
    /// scroll run never add the same key twice.
    /// </summary>
    private List<string> ExtractSalesNavigatorProfilePageLinks(string html)
    {
        try
        {
            // The pattern is built on every call with Singleline, so '.' also matches newlines and
            // one match can span several lines of the page markup.
            Regex regex = new Regex(UiText.ᠮᙏ, RegexOptions.Singleline | RegexOptions.CultureInvariant);
            if (regex.IsMatch(html))
            {
                MatchCollection matchCollection = regex.Matches(html);
                for (int i = 0; i < matchCollection.Count; i++)
                {
                    // Only group 1 is examined: it must begin with one of the listed prefixes and
                    // must not already be in collectedProfileLinks exactly as it appears.
                    if ((matchCollection[i].Groups[1].Value.StartsWith(UiText.ᠲᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᡂᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᡄᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᡆᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᡈᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᡊᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᡘᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᡎᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.cik)) && !collectedProfileLinks.Contains(matchCollection[i].Groups[1].Value))
                    {
                        string text2 = matchCollection[i].Groups[1].Value;
                        // Removing these fragments leaves the identifying part of the link first,
                        // so the text before the first comma can serve as the dedup key.
                        text2 = text2.Replace(UiText.ᡒᙏ, "").Replace(UiText.ᡔᙏ, "").Replace(UiText.ᡖᙏ, "").Replace(UiText.ᡀᙏ, "").Replace(UiText.ᡚᙏ, "").Replace(UiText.ᡙᙏ, "").Replace(UiText.ᡞᙏ, "").Replace(UiText.ᡠᙏ, "").Replace(UiText.ᡢᙏ, "");
                        // When the cleaned text has no comma, the match is skipped and the scan
                        // continues with the remaining matches in this HTML.
                        if (text2.IndexOf(',') < 0)
                        {
                            continue;
                        }
                        string text3 = text2.Substring(0, text2.IndexOf(',')).Trim();
                        // A key containing '/' is treated as something other than a bare
                        // identifier and dropped, and so is an empty key.
                        if (text3 != "" && !text3.Contains("/") && !collectedLinkKeys.Contains(text3))
                        {
                            // The key goes into collectedLinkKeys before the visited check, so a
                            // key that is already visited is also skipped quickly on later scroll
                            // passes.
                            collectedLinkKeys.Add(text3);
                            if (!VisitedUrls.ContainsKey(text3))
                            {
                                string value = matchCollection[i].Groups[1].Value;
                                // A link containing neither of these two fragments takes one
                                // prefix and every other link takes another. In either branch the
                                // prefix is added only when the link does not already contain the
                                // text that branch checks.
                                if (!matchCollection[i].Groups[1].Value.Contains(UiText.ᡤᙏ) && !matchCollection[i].Groups[1].Value.Contains(UiText.ᡦᙏ))
                                {
                                    collectedProfileLinks.Add((value.Contains(UiText.ᡨᙏ) ? "" : UiText.ᡪᙏ) + value);
                                }
                                else
                                {
                                    collectedProfileLinks.Add((value.Contains(UiText.ᡬᙏ) ? "" : UiText.ᡮᙏ) + value);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // A failure in the regex pass is logged, and the text pass below still runs.
            LogException(ex);
        }
        try
        {
            string[] separator = new string[]
            {
                UiText.ᡰᙏ
            };
            // The second source is the browser text split on a fixed separator, and each piece is
            // handled like a regex match. Pieces that contain none of the separator text yield a
            // single element holding the whole text.
            string[] array = this.GetDocumentHtml().Split(separator, StringSplitOptions.None);
            foreach (string text4 in array)
            {
                // The pieces go through the same prefix test, cleanup and comma key as the regex
                // matches, but with their own set of constants. Keys are shared through
                // collectedLinkKeys, so a link found by both passes is stored once.
                if ((text4.StartsWith(UiText.ᡲᙏ) || text4.StartsWith(UiText.ᢂᙏ) || text4.StartsWith(UiText.ᢄᙏ) || text4.StartsWith(UiText.cim) || text4.StartsWith(UiText.ᢈᙏ) || text4.StartsWith(UiText.ᢊᙏ) || text4.StartsWith(UiText.ᢘᙏ) || text4.StartsWith(UiText.ᢎᙏ) || text4.StartsWith(UiText.ᢾᙏ)) && !collectedProfileLinks.Contains(text4) && !collectedProfileLinks.Contains(text4))
                {
                    string text5 = text4;
                    text5 = text5.Replace(UiText.ᢒᙏ, "").Replace(UiText.ᢔᙏ, "").Replace(UiText.ᢖᙏ, "").Replace(UiText.ᢀᙏ, "").Replace(UiText.ᢚᙏ, "").Replace(UiText.ᢙᙏ, "").Replace(UiText.ᢞᙏ, "").Replace(UiText.ᢠᙏ, "").Replace(UiText.ᢢᙏ, "");
                    if (text5.IndexOf(',') < 0)
                    {
                        continue;
                    }
                    string text6 = text5.Substring(0, text5.IndexOf(',')).Trim();
                    if (text6 != "" && !text6.Contains("/") && !collectedLinkKeys.Contains(text6))
                    {
                        collectedLinkKeys.Add(text6);
                        if (!VisitedUrls.ContainsKey(text6))
                        {
                            if (!text4.Contains(UiText.ᢤᙏ) && !text4.Contains(UiText.ᢦᙏ))
                            {
                                // For these links a substring is replaced before storing, besides
                                // the optional prefix. The other branches store the piece
                                // unchanged apart from the prefix.
                                if (text4.Contains(UiText.ᢨᙏ) || text4.Contains(UiText.ᢪᙏ))
                                {
                                    collectedProfileLinks.Add((text4.Contains(UiText.ciq) ? "" : UiText.cis) + text4.Replace(UiText.ᢰᙏ, UiText.ᢲᙏ));
                                }
                                else
                                {
                                    collectedProfileLinks.Add((text4.Contains(UiText.ᣂᙏ) ? "" : UiText.ᣄᙏ) + text4);
                                }
                            }
                            else if (text4.Contains(UiText.ᣆᙏ) || text4.Contains(UiText.ᣈᙏ))
                            {
                                collectedProfileLinks.Add((text4.Contains(UiText.ᣊᙏ) ? "" : UiText.ᣘᙏ) + text4.Replace(UiText.ᣎᙏ, UiText.cit));
                            }
                            else
                            {
                                collectedProfileLinks.Add((text4.Contains(UiText.ᣒᙏ) ? "" : UiText.ᣔᙏ) + text4);
                            }
                        }
                    }
                }
            }
        }
        catch
        {
        }
        // Any exception in the text pass is swallowed silently, and whatever was collected up to
        // that point is returned.
        return collectedProfileLinks;
    }

    /// <summary>
    /// Builds a new list on every call, so it does not touch collectedProfileLinks or
    /// collectedLinkKeys. The local list2 holds the keys already seen, which means dedup covers
    /// only this one HTML string.
    /// </summary>
    private List<string> ExtractSaleNavigatorLinksMobileType(string html)
    {
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        try
        {
            Regex regex = new Regex(UiText.ᣖᙏ, RegexOptions.Singleline | RegexOptions.CultureInvariant);
            if (regex.IsMatch(html))
            {
                MatchCollection matchCollection = regex.Matches(html);
                for (int i = 0; i < matchCollection.Count; i++)
                {
                    if ((matchCollection[i].Groups[1].Value.StartsWith(UiText.ᣀᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᣚᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᣙᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᣞᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᣠᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᣢᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᣤᙏ)) && !list.Contains(matchCollection[i].Groups[1].Value))
                    {
                        string text = matchCollection[i].Groups[1].Value;
                        text = text.Replace(UiText.ᣦᙏ, "").Replace(UiText.ᣨᙏ, "").Replace(UiText.ᣪᙏ, "").Replace(UiText.ᣬᙏ, "").Replace(UiText.ᣮᙏ, "").Replace(UiText.ᣰᙏ, "").Replace(UiText.ᣲᙏ, "");
                        // The key is the cleaned text before the first comma, not trimmed of '/'
                        // checks here. A match without a comma is skipped and the scan continues.
                        if (text.IndexOf(',') < 0)
                        {
                            continue;
                        }
                        string item = text.Substring(0, text.IndexOf(',')).Trim();
                        if (!list2.Contains(item))
                        {
                            list2.Add(item);
                            if (!VisitedUrls.ContainsKey(item))
                            {
                                // Links that lack both markers get the prefix added; links that
                                // have either marker are stored exactly as matched.
                                if (!matchCollection[i].Groups[1].Value.Contains(UiText.ᤂᙏ) && !matchCollection[i].Groups[1].Value.Contains(UiText.ᤄᙏ))
                                {
                                    list.Add(UiText.ᤆᙏ + matchCollection[i].Groups[1].Value);
                                }
                                else
                                {
                                    list.Add(matchCollection[i].Groups[1].Value);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
        return list;
    }

    /// <summary>
    /// This is the simplest extractor. It accepts two prefixes, builds the key from the text before
    /// the first comma after two removals, and returns each new unvisited match unchanged.
    /// </summary>
    private List<string> ExtractSaleNavigatorLinks(string html)
    {
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        try
        {
            Regex regex = new Regex(UiText.ᤈᙏ, RegexOptions.Singleline | RegexOptions.CultureInvariant);
            if (regex.IsMatch(html))
            {
                MatchCollection matchCollection = regex.Matches(html);
                for (int i = 0; i < matchCollection.Count; i++)
                {
                    if ((matchCollection[i].Groups[1].Value.StartsWith(UiText.ᤊᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᤘᙏ)) && !list.Contains(matchCollection[i].Groups[1].Value))
                    {
                        string text = matchCollection[i].Groups[1].Value;
                        text = text.Replace(UiText.ᤎᙏ, "").Replace(UiText.civ, "");
                        if (text.IndexOf(',') < 0)
                        {
                            continue;
                        }
                        string item = text.Substring(0, text.IndexOf(',')).Trim();
                        if (!list2.Contains(item))
                        {
                            list2.Add(item);
                            if (!VisitedUrls.ContainsKey(item))
                            {
                                // The raw group value is stored, so callers receive the link
                                // exactly as it appeared in the HTML.
                                list.Add(matchCollection[i].Groups[1].Value.ToString());
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
        return list;
    }

    /// <summary>
    /// Reads two numbers from the lower-cased page text: totalCount after one marker and pageSize
    /// after another. It returns totalCount / pageSize + 1. For example, 125 results at 25 per page
    /// gives 125/25+1 = 6, and an exact 100 at 25 also gives 5 rather than 4. On any failure it
    /// returns -1.
    /// </summary>
    private int GetPageCount(string pageText, ref int totalCount, ref int pageSize)
    {
        try
        {
            string text = pageText.ToLower();
            // The number starts at the found index plus the length of a constant. If the marker is
            // missing, IndexOf returns -1, so the scan begins just before the offset and the
            // digits read may come from the start of the text.
            int num = text.IndexOf(UiText.ᤒᙏ) + UiText.ᤔᙏ.Length;
            char[] array = text.ToCharArray();
            int num2 = text.Length;
            for (int i = num; i < text.Length; i++)
            {
                if (!char.IsDigit(array[i]))
                {
                    num2 = i;
                    break;
                }
            }
            // num2 starts at text.Length and is otherwise set to an index at or after num. This
            // test therefore fires only when num lies beyond the end of the text.
            if (num2 < num)
            {
                return -1;
            }
            // If no digit follows the marker, text2 is empty and Convert.ToInt32 throws a
            // FormatException, which the catch turns into -1. More digits than fit in an int throw
            // an OverflowException and also give -1.
            string text2 = text.Substring(num, num2 - num);
            array = text2.ToCharArray();
            for (int j = text2.Length - 1; j >= 0; j--)
            {
                if (!char.IsDigit(array[j]))
                {
                    return -1;
                }
            }
            // totalCount is written through the ref parameter before pageSize is parsed. If the
            // second number fails, the caller still sees the updated totalCount even though the
            // return value is -1.
            totalCount = Convert.ToInt32(text2);
            num = text.IndexOf(UiText.ᤖᙏ) + UiText.ᤀᙏ.Length;
            array = text.ToCharArray();
            num2 = text.Length;
            for (int k = num; k < text.Length; k++)
            {
                if (!char.IsDigit(array[k]))
                {
                    num2 = k;
                    break;
                }
            }
            if (num2 < num)
            {
                return -1;
            }
            string text3 = text.Substring(num, num2 - num);
            array = text3.ToCharArray();
            for (int l = text3.Length - 1; l >= 0; l--)
            {
                if (!char.IsDigit(array[l]))
                {
                    return -1;
                }
            }
            // A pageSize of 0 makes the division below throw a DivideByZeroException, which is
            // logged and returns -1.
            pageSize = Convert.ToInt32(text3);
            return totalCount / pageSize + 1;
        }
        catch (Exception ex)
        {
            LogException(ex);
            return -1;
        }
    }

    /// <summary>
    /// Starts a scrape on the UI thread only when getTS(false, false) returns false and TargetUrl
    /// exactly equals a fixed constant. Any exception is shown in a message box and logged.
    /// </summary>
    private void StartScrapeIfOnTarget()
    {
        try
        {
            if (!getTS(false, false))
            {
                if (this.TargetUrl == UiText.ᤚᙏ)
                {
                    this.InvokeScrape(true);
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(UiText.ᤙᙏ + ex.Message);
            LogException(ex);
        }
    }

    /// <summary>
    /// Works like the first half of GetPageCount: it returns the run of digits that follows a
    /// marker in the lower-cased text. It returns -1 when the text is empty, non-numeric or too
    /// large for an int.
    /// </summary>
    private int GetNumberAfterMarker(string pageText)
    {
        try
        {
            string text = pageText.ToLower();
            int num = text.IndexOf(UiText.ᤞᙏ) + UiText.ciz.Length;
            char[] array = text.ToCharArray();
            int num2 = text.Length;
            for (int i = num; i < text.Length; i++)
            {
                if (!char.IsDigit(array[i]))
                {
                    num2 = i;
                    break;
                }
            }
            if (num2 < num)
            {
                return -1;
            }
            string text2 = text.Substring(num, num2 - num);
            array = text2.ToCharArray();
            for (int j = text2.Length - 1; j >= 0; j--)
            {
                if (!char.IsDigit(array[j]))
                {
                    return -1;
                }
            }
            return Convert.ToInt32(text2);
        }
        catch (Exception ex)
        {
            LogException(ex);
            return -1;
        }
    }

    /// <summary>
    /// Scrolls the page step by step up to a target position. After each step it waits while
    /// pumping UI messages and then gathers profile links into collectedProfileLinks. It returns
    /// the list built up over all steps, and any exception ends the loop silently with the links
    /// found so far.
    /// </summary>
    private List<string> GetLinksWithScroll()
    {
        try
        {
            // Clearing both shared fields makes each run start with fresh dedup state. Links and
            // keys from a previous run will not block this one.
            this.collectedProfileLinks.Clear();
            this.collectedLinkKeys.Clear();
            int num = CountElements();
            int num2 = GetPageHeight();
            // The target position defaults to 1000 and is replaced by CountElements() only when
            // that is positive.
            int num3 = 1000;
            if (num > 0)
            {
                num3 = num;
            }
            // Scrolling starts one step past the current page height. For example, with a height
            // of 0, a scrollStep of 200 and the default target of 1000, num4 starts at 200. The
            // loop then scrolls to 400, 600, 800 and 1000, which is four passes.
            int num4 = (num2 > 0) ? (num2 + this.scrollStep) : this.scrollStep;
            while (num4 < num3 && !getTS(false, false))
            {
                // The position is raised before the script runs, so the first script call already
                // targets the start value plus one more step.
                num4 += this.scrollStep;
                this.browser.ExecuteScriptAsync(UiText.cjb + num4.ToString() + UiText.cjd);
                // Waits about scrollStepDelayMs milliseconds in 10 ms slices while pumping messages
                // so the form stays responsive. For example, 500 gives 50 slices. The wait stops
                // early when getTS(false, false) returns true.
                for (int i = 0; i < this.scrollStepDelayMs; i += 10)
                {
                    if (getTS(false, false))
                    {
                        break;
                    }
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                // Links are collected only when CheckDocumentState() is true. Each pass adds to the
                // same collectedProfileLinks, and collectedLinkKeys prevents repeats.
                if (CheckDocumentState())
                {
                    this.ExtractRecruiterPopProfilePageLinks(GetFirstTagText(UiText.cjf));
                }
            }
        }
        catch (Exception)
        {
        }
        return this.collectedProfileLinks;
    }

    /// <summary>
    /// Treats the string as JSON only if JToken.Parse accepts it. Any exception, including one from
    /// a null input, gives false.
    /// </summary>
    private bool IsValidJson(string json)
    {
        try
        {
            JToken.Parse(json);
            return true;
        }
        catch (JsonReaderException)
        {
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Packs this form and the flag into a FormInvokeContext and runs RunScrape through
    /// Control.Invoke, which blocks until it finishes on the UI thread.
    /// </summary>
    private void InvokeScrape(bool flag = false)
    {
        FormInvokeContext x = new FormInvokeContext();
        x.Owner = this;
        x.Flag = flag;

        try
        {
            Invoke(new MethodInvoker(x.RunScrape));
        }
        catch (Exception exception)
        {
            // An exception from RunScrape is passed to ExceptionHandler.ShowError, which is itself
            // run on the UI thread.
            ExceptionHandler c = new ExceptionHandler();
            c.Owner = x;
            var e = exception; c.Error = e;
            Invoke(new MethodInvoker(c.ShowError));
        }

        // Called with an empty string on every path, after either success or failure.
        UpdateStatusBar("");
    }

    /// <summary>
    /// Sums PrivateMemorySize64 for this process and for every process returned by a query built
    /// from this process id. It compares the total with memoryLimitMb megabytes, and any failure
    /// counts as over the limit.
    /// </summary>
    private bool IsMemoryLimitExceeded()
    {
        try
        {
            long num = 0L;
            // The query text is a format string with the current process id filled into its {0}
            // placeholder.
            ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(string.Format(UiText.cjh, Process.GetCurrentProcess().Id));
            num += Process.GetCurrentProcess().PrivateMemorySize64;
            foreach (ManagementObject baseObject in managementObjectSearcher.Get())
            {
                try
                {
                    // A process that exits between the query and this call makes GetProcessById
                    // throw. Only that one process is skipped, and the rest are still added.
                    num += Process.GetProcessById(Convert.ToInt32(baseObject[UiText.cjj])).PrivateMemorySize64;
                }
                catch
                {
                }
            }
            // A 64-bit process is allowed four times the configured limit. With memoryLimitMb =
            // 1024 the threshold is 4 × 1024 × 1048576 = 4294967296 bytes. The 4L makes the
            // product a long, so it does not overflow int.
            if (Environment.Is64BitProcess && num > (4L * this.memoryLimitMb * 1048576))
            {
                return true;
            }
            // A 32-bit process uses the limit as given, cast to long before the multiply, so 1024
            // MB becomes 1073741824 bytes.
            if (!Environment.Is64BitProcess && num > ((long)this.memoryLimitMb * 1048576))
            {
                return true;
            }
            return false;
        }
        catch
        {
        }
        // Reached only through the catch. A failed query therefore reports the limit as exceeded
        // and triggers a reload.
        return true;
    }

    /// <summary>
    /// When memory is over the limit, it waits, unloads the page, counts down, and then loads the
    /// same URL again. Exceptions are swallowed, so a failed reload leaves the browser wherever it
    /// stopped.
    /// </summary>
    private void ReloadWhenMemoryHigh()
    {
        try
        {
            if (this.IsMemoryLimitExceeded())
            {
                // Waits up to 5 seconds (50 × 100 ms) before unloading. The wait ends early when
                // getTS(false, false) returns true.
                for (int i = 0; i < 50; i++)
                {
                    if (this.getTS(false, false))
                    {
                        break;
                    }
                    Thread.Sleep(100);
                    Application.DoEvents();
                }
                // The address is saved before the browser is switched to the placeholder page, so
                // the reload can return to it.
                string text = this.urlTextBox.Text;
                // Loading small fixed HTML in place of the current page lets the browser drop the
                // heavy search page before the reload.
                this.browser.LoadHtml(UiText.cjl, UiText.cjn);
                int num = 3000;
                for (int j = 0; j < num; j += 100)
                {
                    if (this.getTS(false, false))
                    {
                        break;
                    }
                    // Shows the whole seconds left, using integer division. It shows 3 only at j =
                    // 0, then 2 for j = 100 to 1000, 1 up to 2000, and 0 up to 2900.
                    UpdateStatusBar(UiText.cjp + ((num - j) / 1000).ToString() + UiText.cjr);
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                // The saved URL is loaded again even when the countdown loop stopped early.
                this.browser.Load(text);
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Returns the text before the first comma after four fragments are removed. Input with no
    /// comma, or a null link, ends in the catch and returns an empty string.
    /// </summary>
    private string ExtractProfileKey(string link)
    {
        string result = link;
        try
        {
            result = result.Replace(UiText.cjt, "").Replace(UiText.cjv, "").Replace(UiText.cjx, "").Replace(UiText.cjz, "");
            // Substring(0, -1) throws when no comma remains, so comma-free links fall through to
            // return "".
            return result.Substring(0, result.IndexOf(','));
        }
        catch (Exception)
        {
        }
        return "";
    }

    /// <summary>
    /// Returns the new unvisited profile links from one page as a fresh list and reports their
    /// number through totLinks. The browser text is scanned as well only when
    /// OpenProfileOnSearchPage is true. Dedup uses the local list2, so this method leaves
    /// collectedProfileLinks and collectedLinkKeys unchanged.
    /// </summary>
    private List<string> ExtractRecruiterPageLinks(string html, bool OpenProfileOnSearchPage, ref int totLinks)
    {
        List<string> list = new List<string>();
        List<string> list2 = new List<string>();
        try
        {
            Regex regex = new Regex(UiText.ckb, RegexOptions.Singleline | RegexOptions.CultureInvariant);
            if (regex.IsMatch(html))
            {
                MatchCollection matchCollection = regex.Matches(html);
                for (int i = 0; i < matchCollection.Count; i++)
                {
                    if ((matchCollection[i].Groups[1].Value.StartsWith(UiText.ᥘᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.cke) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ckf) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᥒᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᥔᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᥖᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ckg) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᥚᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᥙᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᥞᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᥠᙏ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ᥢᙏ) || matchCollection[i].Groups[1].Value.Contains(UiText.ᥤᙏ)) && !list.Contains(matchCollection[i].Groups[1].Value))
                    {
                        string text = matchCollection[i].Groups[1].Value;
                        // When the link contains one marker, everything before another marker is
                        // cut off, so the key is taken from that point onward.
                        if (text.Contains(UiText.ᥦᙏ))
                        {
                            text = text.Remove(0, text.IndexOf(UiText.ᥨᙏ));
                        }
                        text = text.Replace(UiText.ᥪᙏ, "").Replace(UiText.ᥬᙏ, "").Replace(UiText.cki, "").Replace(UiText.ᥰᙏ, "").Replace(UiText.ᥲᙏ, "");
                        // The key ends at the first comma when the original link contains either
                        // of two markers, and at the first '?' otherwise. If that character is
                        // missing, the match is skipped and the regex scan continues.
                        int keyEnd = text.IndexOf(matchCollection[i].Groups[1].Value.Contains(UiText.ᙂᙾ) || matchCollection[i].Groups[1].Value.Contains(UiText.ᙄᙾ) ? ',' : '?');
                        if (keyEnd < 0)
                        {
                            continue;
                        }
                        string item = text.Substring(0, keyEnd);
                        if (!list2.Contains(item))
                        {
                            list2.Add(item);
                            if (!VisitedUrls.ContainsKey(item))
                            {
                                string value = matchCollection[i].Groups[1].Value;
                                // This follows the same four-way choice as the text pass below.
                                // The outer test picks between two families of links, the inner
                                // test decides whether a substring is replaced, and each branch
                                // adds its prefix only when the link lacks that branch's marker.
                                if (!matchCollection[i].Groups[1].Value.Contains(UiText.ᙆᙾ) && !matchCollection[i].Groups[1].Value.Contains(UiText.ᙈᙾ))
                                {
                                    if (matchCollection[i].Groups[1].Value.Contains(UiText.ᙊᙾ) || matchCollection[i].Groups[1].Value.Contains(UiText.ᙘᙾ))
                                    {
                                        list.Add((value.Contains(UiText.ᙎᙾ) ? "" : UiText.ᙾᙾ) + value.Replace(UiText.ᙒᙾ, UiText.ᙔᙾ));
                                    }
                                    else
                                    {
                                        list.Add((value.Contains(UiText.ᙖᙾ) ? "" : UiText.ᙀᙾ) + value);
                                    }
                                }
                                else if (matchCollection[i].Groups[1].Value.Contains(UiText.ᙚᙾ) || matchCollection[i].Groups[1].Value.Contains(UiText.ᙙᙾ))
                                {
                                    list.Add((value.Contains(UiText.ᙞᙾ) ? "" : UiText.ᙠᙾ) + value.Replace(UiText.ᙢᙾ, UiText.ᙤᙾ));
                                }
                                else
                                {
                                    list.Add((value.Contains(UiText.ᙦᙾ) ? "" : UiText.ᙨᙾ) + value);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
        // The text pass adds to the same list and list2, so a link already found in the HTML is
        // not added twice.
        if (OpenProfileOnSearchPage)
        {
            try
            {
                string[] separator = new string[]
                {
                    UiText.ᙪᙾ
                };
                string[] array = this.GetDocumentHtml().Split(separator, StringSplitOptions.None);
                foreach (string text2 in array)
                {
                    if ((text2.StartsWith(UiText.ᙬᙾ) || text2.StartsWith(UiText.ckk) || text2.StartsWith(UiText.ᙰᙾ) || text2.StartsWith(UiText.ᙲᙾ) || text2.StartsWith(UiText.ᝂᙾ) || text2.StartsWith(UiText.ᝄᙾ) || text2.StartsWith(UiText.ᝆᙾ) || text2.StartsWith(UiText.ᝈᙾ) || text2.StartsWith(UiText.ᝊᙾ) || text2.StartsWith(UiText.ckm) || text2.StartsWith(UiText.ᝎᙾ) || text2.Contains(UiText.ckn)) && !list.Contains(text2))
                    {
                        string text3 = text2;
                        if (text3.Contains(UiText.ckp))
                        {
                            text3 = text3.Remove(0, text3.IndexOf(UiText.ckr));
                        }
                        text3 = text3.Replace(UiText.ckt, "").Replace(UiText.ᝀᙾ, "").Replace(UiText.ckw, "").Replace(UiText.cky, "").Replace(UiText.cla, "");
                        int keyEnd = text3.IndexOf(text2.Contains(UiText.ᝠᙾ) || text2.Contains(UiText.ᝢᙾ) ? ',' : '?');
                        if (keyEnd < 0)
                        {
                            continue;
                        }
                        string item2 = text3.Substring(0, keyEnd);
                        if (!list2.Contains(item2))
                        {
                            list2.Add(item2);
                            if (!VisitedUrls.ContainsKey(item2))
                            {
                                if (!text2.Contains(UiText.ᝤᙾ) && !text2.Contains(UiText.ᝦᙾ))
                                {
                                    if (text2.Contains(UiText.ᝨᙾ) || text2.Contains(UiText.ᝪᙾ))
                                    {
                                        list.Add((text2.Contains(UiText.ᝬᙾ) ? "" : UiText.ᝮᙾ) + text2.Replace(UiText.ᝰᙾ, UiText.cle));
                                    }
                                    else
                                    {
                                        list.Add((text2.Contains(UiText.គᙾ) ? "" : UiText.ងᙾ) + text2);
                                    }
                                }
                                else if (text2.Contains(UiText.ឆᙾ) || text2.Contains(UiText.ឈᙾ))
                                {
                                    list.Add((text2.Contains(UiText.ដᙾ) ? "" : UiText.មᙾ) + text2.Replace(UiText.ណᙾ, UiText.clf));
                                }
                                else
                                {
                                    list.Add((text2.Contains(UiText.ធᙾ) ? "" : UiText.បᙾ) + text2);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        // totLinks counts only links returned by this call, after dedup and the visited filter.
        totLinks = list.Count;
        return list;
    }

    /// <summary>
    /// This is the variant of ExtractSalesNavigatorProfilePageLinks called after each scroll step
    /// in GetLinksWithScroll. It writes into the shared collectedProfileLinks and collectedLinkKeys
    /// and returns collectedProfileLinks itself. It accepts more link shapes and can trim a link in
    /// two ways before taking its key.
    /// </summary>
    private List<string> ExtractRecruiterPopProfilePageLinks(string html)
    {
        try
        {
            Regex regex = new Regex(UiText.ពᙾ, RegexOptions.Singleline | RegexOptions.CultureInvariant);
            if (regex.IsMatch(html))
            {
                MatchCollection matchCollection = regex.Matches(html);
                for (int i = 0; i < matchCollection.Count; i++)
                {
                    if ((matchCollection[i].Groups[1].Value.Contains(UiText.រᙾ) || matchCollection[i].Groups[1].Value.Contains(UiText.យᙾ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ឞᙾ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ហᙾ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.អᙾ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ឤᙾ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ឦᙾ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ឨᙾ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ឪᙾ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ឬᙾ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ឮᙾ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ឰᙾ) || matchCollection[i].Groups[1].Value.StartsWith(UiText.ឲᙾ) || matchCollection[i].Groups[1].Value.Contains(UiText.cli)) && !collectedProfileLinks.Contains(matchCollection[i].Groups[1].Value))
                    {
                        string text2 = matchCollection[i].Groups[1].Value;
                        if (text2.Contains(UiText.clk))
                        {
                            // When the link contains one marker, text before another marker is
                            // dropped.
                            text2 = text2.Remove(0, text2.IndexOf(UiText.clm));
                        }
                        if (text2.Contains(UiText.clo))
                        {
                            // The second trim also removes the marker text itself, by skipping its
                            // length.
                            text2 = text2.Remove(0, text2.IndexOf(UiText.clq) + UiText.cls.Length);
                        }
                        text2 = text2.Replace(UiText.clu, "").Replace(UiText.clw, "").Replace(UiText.cly, "").Replace(UiText.cma, "").Replace(UiText.cmb, "");
                        string text3 = "";
                        // The key is computed inside its own try. A missing comma or '?' leaves
                        // the key empty, so only that match is skipped and the scan continues with
                        // the rest.
                        try
                        {
                            if (text2.Contains(",") || text2.Contains(UiText.cmd))
                            {
                                // The key ends at the first comma when the original link contains
                                // either of two markers, and at the first '?' otherwise. When the
                                // text holds neither ',' nor the other marker, the whole cleaned
                                // text becomes the key.
                                text3 = ((matchCollection[i].Groups[1].Value.Contains(UiText.cmf) || matchCollection[i].Groups[1].Value.Contains(UiText.cmh)) ? text2.Substring(0, text2.IndexOf(',')) : text2.Substring(0, text2.IndexOf('?')));
                            }
                            else
                            {
                                text3 = text2;
                            }
                        }
                        catch
                        {
                        }
                        // Empty keys and keys containing '/' are dropped. A key found in
                        // collectedLinkKeys was seen on an earlier scroll pass of this run and is
                        // skipped.
                        if (text3 != "" && !text3.Contains("/") && !collectedLinkKeys.Contains(text3))
                        {
                            collectedLinkKeys.Add(text3);
                            if (!VisitedUrls.ContainsKey(text3))
                            {
                                string value = matchCollection[i].Groups[1].Value;
                                if (!matchCollection[i].Groups[1].Value.Contains(UiText.cmj) && !matchCollection[i].Groups[1].Value.Contains(UiText.cml))
                                {
                                    if (matchCollection[i].Groups[1].Value.Contains(UiText.cmn) || matchCollection[i].Groups[1].Value.Contains(UiText.cmp))
                                    {
                                        collectedProfileLinks.Add(((!value.Contains(UiText.cmr)) ? UiText.cmt : "") + value.Replace(UiText.cmv, UiText.cmx));
                                    }
                                    else
                                    {
                                        collectedProfileLinks.Add(((!value.Contains(UiText.cmz)) ? UiText.cnb : "") + value);
                                    }
                                }
                                else if (matchCollection[i].Groups[1].Value.Contains(UiText.cnd) || matchCollection[i].Groups[1].Value.Contains(UiText.cnf))
                                {
                                    collectedProfileLinks.Add(((!value.Contains(UiText.cnh)) ? UiText.cnj : "") + value.Replace(UiText.cnl, UiText.cnn));
                                }
                                else
                                {
                                    collectedProfileLinks.Add(((!value.Contains(UiText.cnp)) ? UiText.cnr : "") + value);
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            LogException(ex);
        }
        // The text pass repeats the regex pass on the pieces of GetDocumentHtml(). It shares
        // collectedProfileLinks and collectedLinkKeys, and any exception here is swallowed without
        // logging.
        try
        {
            string[] separator = new string[]
            {
                UiText.ᠾᙾ
            };
            string[] array = this.GetDocumentHtml().Split(separator, StringSplitOptions.None);
            foreach (string text4 in array)
            {
                if ((text4.StartsWith(UiText.cnu) || text4.StartsWith(UiText.cnw) || text4.StartsWith(UiText.cny) || text4.StartsWith(UiText.cnz) || text4.StartsWith(UiText.cob) || text4.StartsWith(UiText.cod) || text4.StartsWith(UiText.cof) || text4.StartsWith(UiText.ᠠᙾ) || text4.StartsWith(UiText.ᠢᙾ) || text4.StartsWith(UiText.ᠤᙾ) || text4.StartsWith(UiText.ᠦᙾ) || text4.StartsWith(UiText.ᠨᙾ) || text4.Contains(UiText.ᠪᙾ)) && !collectedProfileLinks.Contains(text4))
                {
                    string text5 = text4;
                    if (text5.Contains(UiText.ᠬᙾ))
                    {
                        text5 = text5.Remove(0, text5.IndexOf(UiText.ᠮᙾ));
                    }
                    if (text5.Contains(UiText.ᠰᙾ))
                    {
                        text5 = text5.Remove(0, text5.IndexOf(UiText.ᠲᙾ) + UiText.ᡂᙾ.Length);
                    }
                    text5 = text5.Replace(UiText.ᡄᙾ, "").Replace(UiText.ᡆᙾ, "").Replace(UiText.ᡈᙾ, "").Replace(UiText.ᡊᙾ, "").Replace(UiText.ᡘᙾ, "");
                    string text6 = "";
                    try
                    {
                        if (text5.Contains(",") || text5.Contains(UiText.ᡎᙾ))
                        {
                            text6 = ((text4.Contains(UiText.cog) || text4.Contains(UiText.ᡒᙾ)) ? text5.Substring(0, text5.IndexOf(',')) : text5.Substring(0, text5.IndexOf('?')));
                        }
                        else
                        {
                            text6 = text5;
                        }
                    }
                    catch
                    {
                    }
                    if (text6 != "" && !text6.Contains("/") && !collectedLinkKeys.Contains(text6))
                    {
                        collectedLinkKeys.Add(text6);
                        if (!VisitedUrls.ContainsKey(text6))
                        {
                            if (!text4.Contains(UiText.ᡔᙾ) && !text4.Contains(UiText.ᡖᙾ))
                            {
                                if (text4.Contains(UiText.ᡀᙾ) || text4.Contains(UiText.ᡚᙾ))
                                {
                                    collectedProfileLinks.Add(((!text4.Contains(UiText.ᡙᙾ)) ? UiText.ᡞᙾ : "") + text4.Replace(UiText.ᡠᙾ, UiText.ᡢᙾ));
                                }
                                else
                                {
                                    collectedProfileLinks.Add(((!text4.Contains(UiText.ᡤᙾ)) ? UiText.ᡦᙾ : "") + text4);
                                }
                            }
                            else if (text4.Contains(UiText.ᡨᙾ) || text4.Contains(UiText.ᡪᙾ))
                            {
                                collectedProfileLinks.Add(((!text4.Contains(UiText.ᡬᙾ)) ? UiText.ᡮᙾ : "") + text4.Replace(UiText.ᡰᙾ, UiText.ᡲᙾ));
                            }
                            else
                            {
                                collectedProfileLinks.Add(((!text4.Contains(UiText.ᢂᙾ)) ? UiText.ᢄᙾ : "") + text4);
                            }
                        }
                    }
                }
            }
        }
        catch
        {
        }
        // The same list object is returned on every call, and the caller's return value is ignored
        // in GetLinksWithScroll, which reads collectedProfileLinks directly.
        return collectedProfileLinks;
    }

    /// <summary>
    /// Removes every match of the static cleanupRegex. The regex is shared by all instances.
    /// </summary>
    private static string Clean(string value)
    {
        return cleanupRegex.Replace(value, "");
    }
}
