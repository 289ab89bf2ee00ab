using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LinkedInProcessorLib;
using CefSharp.WinForms;
using JsonTool;
using CefSharp;
using CefSharp.Structs;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

public partial class CrawlerForm : Form {
    private string GetQueryParameter(string Url, string ItemIDFound) {
        try {

            string ItemIDFound2 = "";
            Uri myUri = new Uri(Url);
            foreach (var KVpair in myUri.Query.TrimStart('?').Split('&').ToDictionary(sValues => sValues.Split('=')[0], sValues => sValues.Split('=')[1]).Where(kc => kc.Key == ItemIDFound)) {
                ItemIDFound2 = KVpair.Value;
                break;
            }
            return ItemIDFound2;
        } catch (Exception) {         }
        return "";
    }
    private void EnsurePageLoaded() {
        bool bIdle = false;
        bool bIdleProf = ElementExistsById(UiText.BusyIdleProfileSelector);
        bool bIdleEdit = ElementExistsById(UiText.BusyIdleEditSelector);
        bool bIdleChrome = ElementExistsById(UiText.BusyIdleChromeSelector);
        if (bIdleProf && bIdleEdit && bIdleChrome) {
            bIdle = true;
            ApplyConfig(UiText.IdleProfileStatusPath, UiText.IdleProfileStatus, UiText.IdleProfileSalesEditChrome);
        } else {
            bIdleEdit = ElementExistsById(UiText.BusyIdleEditSelector2);
            bIdleProf = ElementExistsById(UiText.BusyIdleProfileSelector2);
            bIdleChrome = ElementExistsById(UiText.BusyIdleChromeSelector2);
            if (bIdleProf && bIdleEdit && bIdleChrome) {
                bIdle = true;
                ApplyConfig(UiText.IdleSearchStatusPath, UiText.IdleSearchStatus, UiText.IdleProfileSearchChrome);
            }
        }
        if (!bIdle) {
            if (ElementExistsByClassName(UiText.PreLoginSelector)) {
                HasElementWithClass(UiText.LoginButtonSelector);
                frameLoaded = false;
                WaitForReady();
                bIdle = true;
                ApplyConfig(UiText.PreLoginStatusPath, UiText.PreLoginStatus, UiText.IdlePreLogin);
            }
        }
        if (bIdle) { return; }
        NavigateTo(homeUrl);
        EnsurePageLoaded();
    }
    private void RunProfileCrawl() {

        this.Invoke(new System.Windows.Forms.MethodInvoker(() => {
            try {

                List<string> test = new List<string>();

                WaitForLoad();

                WaitForIdle();

                if (scrollSearchPage && CheckDocumentState()) {
                    ScrollPage(false);
                }

                // Store the entered Search Url
                string sUrl = urlTextBox.Text;
                if (sUrl.Contains(UiText.UrlForSearch)) {
                    crawler.WriteConfig(UiText.ConfigSection, UiText.ConfigKeyUrl, sUrl, GetDataFilePath(UiText.MeProfileFolder));
                }

                // Set text in form
                UpdateStatusBar("");
                // Validate if we didn't touch error LinkedIn that wont let download list
                // If there is error return
                if (getTS(false, false)) {
                    UpdateStatusBar("");
                    CheckRunning(true);
                    SetControlsEnabled(true);
                    MessageBox.Show(this, UiText.MsgConnectError, UiText.MsgInform);
                    return;
                }

                if (CheckDocumentState()) {
                    bool bNavigate = false;
                    if (CheckDocumentState()) {
                        if (ElementExistsById(UiText.SalesNavigatorSelector)) {
                            UpdateStatusBar("");
                            CheckRunning(true);
                            SetControlsEnabled(true);
                            MessageBox.Show(UiText.MsgSelectOne);
                            return;
                        }

                        if (ElementExistsById(UiText.ErrorPanelSelector1) || ElementExistsById(UiText.ErrorPanelSelector2) || ElementExistsById(UiText.ErrorPanelSelector3) || ElementExistsById(UiText.ErrorPanelSelector4) || ElementExistsById(UiText.ErrorPanelSelector5)) {
                            ProcessedCount++;
                            EnsurePageLoaded();


                            for (int j = 0; j < 50; j++) {
                                System.Threading.Thread.Sleep(100);
                                Application.DoEvents();
                            }

                            if (getTS(false, false)) {
                                UpdateStatusBar("");
                                CheckRunning(true);
                                SetControlsEnabled(true);
                                MessageBox.Show(this, UiText.MsgLinkedInConnectError, UiText.MsgHeadingInvalid);
                                return;
                            } else if (ProcessedCount < 4) {
                                Thread trd = new Thread(() => {
                                    RunProfileCrawl();
                                });
                                trd.Start();
                                return;
                            }
                        }

                        ProcessedCount = 0;
                        string strHtmlBody = GetFirstTagText(UiText.SearchLinkSelector);

                        if (isSalesNavigatorMode) {
                            ClearProfileFields();
                            if (jsonPayload != "" && IsValidJson(jsonPayload)) {
                                JsonObject objJson = new JsonObject(jsonPayload);
                                ParseJsonObject(objJson, "", ref test, -1, false);
                                objJson.Dispose();
                            } else {
                                ParseProfileRows(GetFrameName());
                            }
                        } else {
                            ClearProfileFields();
                            if (jsonPayload != "" && IsValidJson(jsonPayload)) {
                                JsonObject objJson = new JsonObject(jsonPayload);
                                ParseJsonObject(objJson, "", ref test, -1, true);
                                objJson.Dispose();
                            }
                        }

                        CheckPageMatch(UiText.PageMatch1);
                        CheckPageMatch(UiText.PageMatch2);
                        CheckPageMatch(UiText.PageMatch3);
                        string strResultsHtml = GetSrc(UiText.ResultsListSelector);
                        if (strResultsHtml == "") {
                            strResultsHtml = GetSrc(UiText.ResultsListSelector2);
                        }

                        List<string> lstProfileLinks = NewExtractProfileLinks(strResultsHtml == "" ? strHtmlBody : strResultsHtml);

                        bool bProfileVisited = false;

                        if (!sUrl.Contains(UiText.SalesProfileUrlPart)) {
                            countLabel.Text = UiText.NextPageLabel + ++pageCounter2;

                            try {
                                if (getTS(false, false)) {
                                    UpdateStatusBar("");
                                    CheckRunning(true);
                                    SetControlsEnabled(true);
                                    MessageBox.Show(this, UiText.MsgConnectErrorOnScroll, UiText.MsgHeadingInvalid2);
                                    return;
                                }

                                if (ElementExistsByClassName(UiText.NextButtonSelector)) {
                                    browser.ExecuteScriptAsync(UiText.NextButtonScript);
                                    if (lstProfileLinks.Count < 5) {
                                        WaitForReady();
                                    }

                                    bNavigate = true;
                                } else if (ElementExistsByClassName(UiText.NextButtonSelector2)) {
                                    if (!TryClickByClass(UiText.PleaseTryAgain)) {
                                        browser.ExecuteScriptAsync(UiText.NextButtonScript2);
                                        if (lstProfileLinks.Count < 5) {
                                            WaitForReady();
                                        }

                                        bNavigate = true;
                                    }
                                } else if (ElementExistsByClassName(UiText.NextButtonSelector3)) {
                                    browser.ExecuteScriptAsync(UiText.NextButtonScript3);
                                    if (lstProfileLinks.Count < 5) {
                                        WaitForReady();
                                    }

                                    bNavigate = true;
                                }
                            } catch (Exception ex) {         }

                            if (!string.IsNullOrEmpty(strHtmlBody)) {
                                try {
                                    if (ElementExistsByClassName(UiText.MaxResultsSelector) && !IsCompleted) {
                                        MessageBox.Show(UiText.MsgStartFrom + Environment.NewLine + Environment.NewLine + UiText.MsgAfterLoadingSearchPage +
                                        Environment.NewLine + Environment.NewLine + UiText.MsgResultsLinkedInProfile, UiText.MsgExclamation, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        IsCompleted = true;
                                    }
                                } catch (Exception ex) {         }
                            }

                            if (bNavigate && StartPage > 2 && !IsCompleted) {
                                // If there is error return
                                if (getTS(false, false)) {
                                    UpdateStatusBar("");
                                    CheckRunning(true);
                                    SetControlsEnabled(true);
                                    MessageBox.Show(this, UiText.MsgNoData, UiText.MsgHeadingNoData);
                                    return;
                                }

                                Thread trd = new Thread(() => {
                                    RunProfileCrawl();
                                });
                                trd.Start();
                                return;
                            }
                        } else {
                            string strCompanyIDFound = GetQueryParameter(sUrl, UiText.PageQueryKey);

                            int iCompanyIdFound = strCompanyIDFound != "" ? Convert.ToInt32(strCompanyIDFound) : -1;
                            countLabel.Text = UiText.PageLabel + iCompanyIdFound.ToString();

                            if (iCompanyIdFound > -1 && StartPage > 2 && iCompanyIdFound < StartPage && !IsCompleted) {
                                string newurl = new Uri(sUrl.Replace(UiText.PageParamPrefix + iCompanyIdFound.ToString(), UiText.PageParamPrefixNew + StartPage.ToString())).AbsoluteUri;
                                UpdateStatusBar(newurl);

                                urlTextBox.Text = newurl;

                                NavigateTo(newurl);

                                WaitForReady();

                                for (int x = 0; x < 80 && !getTS(false, false); x++) {
                                    System.Threading.Thread.Sleep(100);
                                    Application.DoEvents();
                                }

                                if (getTS(false, false)) {
                                    UpdateStatusBar("");
                                    CheckRunning(true);
                                    SetControlsEnabled(true);
                                    MessageBox.Show(this, UiText.MsgLinkedInConnectError2, UiText.MsgInvalid);
                                }

                                Thread trd = new Thread(() => {
                                    RunProfileCrawl();
                                });                                
                                trd.Start();
                                return;
                            }

                            if (iCompanyIdFound >= 0 && iCompanyIdFound + 1 <= CurrentPageLimit) {
                                try {
                                    if (ElementExistsByClassName(UiText.NextPageSelector4)) {
                                        browser.ExecuteScriptAsync(UiText.NextPageScript4);
                                        if (lstProfileLinks.Count < 5) {
                                            WaitForReady();
                                        }

                                        bNavigate = true;
                                    } else if (ElementExistsByClassName(UiText.NextPageSelector5) && !TryClickByClass(UiText.PleaseTryAgain2)) {
                                        browser.ExecuteScriptAsync(UiText.NextPageScript5);
                                        if (lstProfileLinks.Count < 5) {
                                            WaitForReady();
                                        }

                                        bNavigate = true;
                                    }

                                } catch (Exception ex) {             }

                            }
                        }

                        int t = 1;
                        UpdateStatusBar(UiText.MsgUsersConnectDetails);

                        MarkVisitedExtractedProfiles();

                        if (!isSalesNavigatorMode && lstProfileLinks.Count > 0) {
                            foreach (var searchResultItem in lstProfileLinks) {
                                if (getTS(false, false)) {
                                    CheckRunning(true);
                                    MessageBox.Show(UiText.MsgError2);
                                    SetControlsEnabled(true);
                                    UpdateStatusBar("");
                                    return;
                                }

                                if (networkMode == 2 || networkMode == 1) {
                                    if (CheckOutofNetworkProfileLinkedIn(ref test, searchResultItem)) {
                                        UpdateStatusBar("[" + (t++).ToString() + "/" + lstProfileLinks.Count.ToString() + UiText.MsgSkippingProfile + CurrentProfileUrl);
                                        System.Threading.Thread.Sleep(100);
                                        Application.DoEvents();
                                        continue;
                                    }
                                }

                                CurrentProfileUrl = searchResultItem.Replace(UiText.AmpersandEncoded, "&").Replace(":", UiText.ColonReplacement).Replace(",", UiText.CommaReplacement).Replace(UiText.SlashEncoded, UiText.SlashReplacement).Replace(UiText.EncodedToken, UiText.EncodedTokenReplacement);

                                UpdateStatusBar("[" + (t++).ToString() + "/" + lstProfileLinks.Count.ToString() + UiText.MsgSavingDetails + CurrentProfileUrl);

                                retryCount = 0;
                                pageLoaded = false;

                                navigator.LoadUrlAndWait(CurrentProfileUrl);

                                int iProfileWaitTime = 0;

                                while (!getTS(false, false) && !pageLoaded) {
                                    System.Threading.Thread.Sleep(100);
                                    Application.DoEvents();

                                    iProfileWaitTime += 100;
                                    if (iProfileWaitTime > pageTimeoutMs) {
                                        string strProfileID = CleanProfileUrl(CurrentProfileUrl);
                                        if (strProfileID != "" && !VisitedUrls.ContainsKey(strProfileID)) {
                                            failedProfiles.Add(CurrentProfileUrl);
                                        }

                                        System.Threading.Thread.Sleep(1000);
                                        break;
                                    }
                                }

                                if (delayMode == 1) {
                                    if (delaySeconds <= 0 || getTS(false, false)) {
                                        continue;
                                    }
                                    int iWaitForContactId = delaySeconds * 1000;
                                    UpdateStatusBar(UiText.MsgWaiting + delaySeconds.ToString() + UiText.MsgSeconds);
                                    int totalWaitForCID = 0;
                                    UpdateStatusBar(UiText.MsgWaitFor + delaySeconds.ToString());
                                    while (totalWaitForCID < iWaitForContactId) {
                                        UpdateStatusBar(UiText.MsgResumingIn + delaySeconds.ToString() + UiText.MsgSecsStopByClose);
                                        System.Threading.Thread.Sleep(100);
                                        totalWaitForCID += 100;
                                        Application.DoEvents();
                                    }
                                } else {
                                    // If iWaitTime is not defined, skip wait time
                                    if ((minDelaySeconds <= 0 && maxDelaySeconds <= 0) || getTS(false, false)) {
                                        continue;
                                    }
                                    int iWaitIteration = 0;

                                    if (minDelaySeconds == maxDelaySeconds) {
                                        iWaitIteration = minDelaySeconds * 1000;
                                    } else {
                                        Random rnd = new Random();

                                        iWaitIteration = rnd.Next(minDelaySeconds, maxDelaySeconds) * 1000;
                                    }

                                    UpdateStatusBar(UiText.MsgWaiting2 + (iWaitIteration / 1000).ToString() + UiText.MsgSeconds2);

                                    int totalWait = 0;
                                    while (totalWait < iWaitIteration && !getTS(false, false)) {
                                        UpdateStatusBar(UiText.MsgResumingIn2 + (iWaitIteration - totalWait) / 1000 + UiText.MsgSecsStopByClose2);
                                        System.Threading.Thread.Sleep(100);
                                        totalWait += 100;
                                        Application.DoEvents();
                                    }
                                }

                                RunCountdown();
                            }
                        } else {
                            if (isSalesNavigatorMode) {
                                int totalWait = 0;

                                if (delayMode == 1) {
                                    if (delaySeconds > 0 && !getTS(false, false)) {
                                        int iWaitIteression = delaySeconds * 1000;
                                        UpdateStatusBar(UiText.MsgWaiting3 + delaySeconds.ToString() + UiText.MsgSeconds3);
                                        totalWait = 0;
                                        UpdateStatusBar(UiText.MsgWaitFor3 + delaySeconds.ToString());
                                        while (totalWait < iWaitIteression) {
                                            UpdateStatusBar(UiText.MsgResumingIn3 + delaySeconds.ToString() + UiText.MsgSecsStopByClose3);
                                            System.Threading.Thread.Sleep(100);
                                            totalWait += 100;
                                            Application.DoEvents();
                                        }
                                    }
                                } else if (minDelaySeconds > 0 || maxDelaySeconds > 0) {
                                    if (!getTS(false, false)) {
                                        // Get Random number between iMinTime and iMaxTime
                                        int iWaitIteration = 0;
                                        if (minDelaySeconds == maxDelaySeconds) {
                                            iWaitIteration = minDelaySeconds * 1000;
                                        } else {
                                            Random rnd = new Random();

                                            iWaitIteration = rnd.Next(minDelaySeconds, maxDelaySeconds) * 1000;
                                        }

                                        UpdateStatusBar(UiText.MsgWaiting4 + (iWaitIteration / 1000).ToString() + UiText.MsgSeconds4);

                                        totalWait = 0;
                                        while (totalWait < iWaitIteration && !getTS(false, false)) {
                                            UpdateStatusBar(UiText.MsgResumingIn4 + (iWaitIteration - totalWait) / 1000 + UiText.MsgSecsStopByClose4);
                                            System.Threading.Thread.Sleep(100);
                                            totalWait += 100;
                                            Application.DoEvents();
                                        }
                                    }
                                }

                                RunCountdown();
                            }
                        }

                        if (bNavigate || bProfileVisited) {
                            Thread trd = new Thread(() => {
                                RunProfileCrawl();
                            });
                            trd.Start();
                        } else {
                            UpdateStatusBar("");
                            CheckRunning(true);
                            MessageBox.Show(UiText.MsgNoMoreResults);
                            SetControlsEnabled(true);
                        }
                    }
                } else {
                    CheckRunning(true);
                    UpdateStatusBar("");
                    MessageBox.Show(UiText.MsgNotOnSearchPage);
                    SetControlsEnabled(true);
                }
            } catch (Exception ex) {
                CheckRunning(true);
                SetControlsEnabled(true);
                MessageBox.Show(ex.ToString());
            }

            UpdateStatusBar("");
        }));
    }

    private int GetPageHeight() {
        CrawlerForm.FrameCountState state = new CrawlerForm.FrameCountState();
        state.Owner = this;
        IFrame focusedFrame = browser.GetFocusedFrame();
        state.Result = 0;
        state.Completed = false;
        try {
            FrameScriptExtensions.CountLinks(focusedFrame).ContinueWith(new Action<Task<int>>(state.OnTaskCompleted));
            WaitForFlag(ref state.Completed);
        } catch {
        }
        return state.Result;
    }

    private void ScrollPage(bool bUpdateHeight = false) {
        try {
            int iBrowserHeight = CountElements();
            int iScrolledHeight = GetPageHeight();
            int iMaxHeight = 1000;
            if (iBrowserHeight > 0)  {
                iMaxHeight = iBrowserHeight;
            }

            int iTotalScrolled = iScrolledHeight > 0 ? iScrolledHeight + scrollStep : scrollStep;

            while (iTotalScrolled < iMaxHeight && !getTS(false, false)) {
                iTotalScrolled += scrollStep;
                browser.ExecuteScriptAsync(UiText.ScrollScriptPrefix + iTotalScrolled.ToString() + UiText.ScrollScriptSuffix);

                for (int j = 0; j < scrollStepDelayMs && !getTS(false, false); j += 10) {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }

                if (bUpdateHeight) {
                    iBrowserHeight = CountElements();
                    if (iBrowserHeight > iMaxHeight) {
                        iMaxHeight = iBrowserHeight;
                    }
                }
            }
        } catch { }
    }

    private void CollectSalesNavigatorLinks(string sUrl, bool bSalesNavigator = false) {
        collectedProfileLinks.Clear();
        collectedLinkKeys.Clear();

        UpdateStatusBar(UiText.MsgExtractProfile);
        string strPageSource = "";
        if (bSalesNavigator) {
            strPageSource = GetElementValueById(sUrl);
        } else {
            if (ElementExistsByClassName(UiText.SearchExecuteSelector)) {
                strPageSource = GetSrc(UiText.PageSourceSelectorA);
            } else {
                strPageSource = GetSrc(UiText.PageSourceSelectorB);
            }
        }

        ExtractSalesNavigatorProfilePageLinks(strPageSource);

        int iMaxScrollHeight = GetResultCount(sUrl, bSalesNavigator);
        int iMaxHeight = 1000;
        if (iMaxScrollHeight > 0)  {
            iMaxHeight = iMaxScrollHeight;
        }

        int iTotalScrolled = 0;
        while (iTotalScrolled < iMaxHeight && !getTS(false, false)) {
            ScrollSalesNavigatorResults(sUrl, scrollStep, bSalesNavigator);
            iTotalScrolled += scrollStep;

            for (int j = 0; j < scrollStepDelayMs && !getTS(false, false); j += 10) {
                Application.DoEvents();
                Thread.Sleep(10);
            }

            if (iTotalScrolled >= iMaxHeight) {
                iMaxHeight = GetResultCount(sUrl, false);
            }

            // Extract profile links
            if (bSalesNavigator) {
                strPageSource = GetElementValueById(sUrl);
            } else {
                if (ElementExistsByClassName(UiText.SearchExecuteSelector2)) {
                    strPageSource = GetSrc(UiText.PageSourceSelectorA2);
                } else {
                    strPageSource = GetSrc(UiText.PageSourceSelectorB2);
                }
            }

            ExtractSalesNavigatorProfilePageLinks(strPageSource);
        }
    }

    private bool ScrollSalesNavigatorResults(string url, int iWaitTime, bool bSalesNavigator = false) {
        CrawlerForm.BoolTaskHolderB state = new CrawlerForm.BoolTaskHolderB();
        state.Owner = this;
        IFrame focusedFrame = browser.GetFocusedFrame();
        state.Result = false;
        state.Completed = false;
        FrameScriptExtensions.ScrollClassIntoView(focusedFrame, url, iWaitTime.ToString(), bSalesNavigator).ContinueWith(new Action<Task<bool>>(state.OnTaskCompleted));
        WaitForFlag(ref state.Completed);
        return state.Result;
    }

    private bool TryAdvanceResults(string url, int iWaitTime, bool bSalesNavigator = false) {
        CrawlerForm.BoolTaskHolderC state = new CrawlerForm.BoolTaskHolderC();
        state.Owner = this;
        IFrame focusedFrame = browser.GetFocusedFrame();
        state.Result = false;
        state.Completed = false;
        FrameScriptExtensions.ScrollClassIntoViewIndexed(focusedFrame, url, iWaitTime.ToString(), bSalesNavigator).ContinueWith(new Action<Task<bool>>(state.OnTaskCompleted));
        WaitForFlag(ref state.Completed);
        return state.Result;
    }

    private int GetResultCount(string url, bool bSalesNavigator = false) {
        CrawlerForm.IntTaskHolderB state = new CrawlerForm.IntTaskHolderB();
        state.Owner = this;
        state.Result = 0;
        try {
            IFrame mainFrame = browser.GetMainFrame();
            state.Completed = false;
            FrameScriptExtensions.CountClassElements(mainFrame, url, bSalesNavigator).ContinueWith(new Action<Task<int>>(state.OnTaskCompleted));
            WaitForFlag(ref state.Completed);
        } catch { }
        return state.Result;
    }

    private bool HasPageElement(string path, int iPos) {
        CrawlerForm.BoolTaskHolderD state = new CrawlerForm.BoolTaskHolderD();
        state.Owner = this;
        IFrame focusedFrame = browser.GetFocusedFrame();
        state.Result = false;
        state.Completed = false;
        FrameScriptExtensions.AttributeMatchesType(focusedFrame, path, iPos).ContinueWith(new Action<Task<bool>>(state.OnTaskCompleted));
        WaitForFlag(ref state.Completed);
        return state.Result;
    }

    private void RunSearchCrawl() {
        this.Invoke(new System.Windows.Forms.MethodInvoker(() => {
            try {

                WaitForLoad();
                WaitForIdle();

                // Store last enterd url in textebox
                string zUrl = urlTextBox.Text;
                crawler.WriteConfig(UiText.ProfileSection, UiText.ProfileKeyUrl, zUrl, GetDataFilePath(UiText.ProfileWiseFolder));

                UpdateStatusBar("");

                if (CheckDocumentState()) {
                    if (scrollSearchPage) {
                        ScrollPage(false);
                    }

                    bool bAnyData = false;

                    if (ElementExistsById(UiText.SalesNavigatorSelector2)) {
                        UpdateStatusBar("");
                        CheckRunning(true);
                        SetControlsEnabled(true);
                        MessageBox.Show(UiText.MsgChooseOne);
                        return;
                    }

                    if (ElementExistsById(UiText.SearchErrorSelector1) || ElementExistsById(UiText.SearchErrorSelector2) || ElementExistsById(UiText.SearchErrorSelector3) || ElementExistsById(UiText.SearchErrorSelector4) || ElementExistsById(UiText.SearchErrorSelector5)) {
                        ProcessedCount++;
                        EnsurePageLoaded();

                        for (int i = 0; i < 50; i++) {
                            System.Threading.Thread.Sleep(100);
                            Application.DoEvents();
                        }

                        if (getTS(false, false)) {
                            UpdateStatusBar("");
                            CheckRunning(true);
                            SetControlsEnabled(true);
                            MessageBox.Show(this, UiText.MsgLinkedInConnectError3, UiText.MsgInvalid2);
                            return;
                        }

                        if (ProcessedCount < 4) {
                            Thread trd = new Thread(() => {
                                RunSearchCrawl();
                            });
                            trd.Start();
                            return;
                        }
                    }

                    ProcessedCount = 0;
                    string strHtmlBody = GetFirstTagText(UiText.SearchLinkSelector2);

                    List<string> lstProfileLinks = NewExtractProfileLinks(strHtmlBody);

                    bool bNavegation = false;

                    if (!zUrl.Contains(UiText.SearchUrlPart2)) {
                        countLabel.Text = UiText.SearchPageLabel;

                        try {
                            if (ElementExistsByClassName(UiText.SearchNextSelector)) {
                                browser.ExecuteScriptAsync(UiText.SearchNextScript);
                                if (lstProfileLinks.Count < 5) {
                                    WaitForReady();
                                }
                                bNavegation = true;
                            } else if (ElementExistsByClassName(UiText.SearchNextSelector2)) {
                                browser.ExecuteScriptAsync(UiText.SearchNextScript2);
                                if (lstProfileLinks.Count < 5) {
                                    WaitForReady();
                                }
                                bNavegation = true;
                            }

                        } catch (Exception ex) {
                        }

                        if (!string.IsNullOrEmpty(strHtmlBody)) {
                            try {
                                if (ElementExistsByClassName(UiText.SearchMaxResultsSelector) && !IsCompleted) {
                                    MessageBox.Show(UiText.MsgStartFrom2 + Environment.NewLine + Environment.NewLine + UiText.MsgAfterLoadingSearchPage2 +
                                    Environment.NewLine + Environment.NewLine + UiText.MsgResultsLinkedInProfile2, UiText.MsgExclamation2, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    IsCompleted = true;
                                }
                            } catch (Exception ex) {
                            }
                        }
                    }

                    int t = 1;
                    if (scrollSearchPage && lstProfileLinks.Count > 0)
                        bAnyData = true;

                    UpdateStatusBar(UiText.MsgUsersConnectDetails2);
                    MarkVisitedExtractedProfiles();

                    if (lstProfileLinks.Count > 0) {
                        foreach (var searchResultItem in lstProfileLinks) {
                            if (getTS(false, false)) {
                                CheckRunning(true);
                                MessageBox.Show(UiText.MsgError);
                                SetControlsEnabled(true);
                                UpdateStatusBar("");
                                return;
                            }

                            CurrentProfileUrl = searchResultItem.Replace(UiText.AmpersandEncoded2, "&").Replace(":", UiText.ColonReplacement2).Replace(",", UiText.CommaReplacement2).Replace(UiText.SlashEncoded2, UiText.SlashReplacement2).Replace(UiText.EncodedToken2, UiText.EncodedTokenReplacement2);

                            UpdateStatusBar("[" + (t++).ToString() + "/" + lstProfileLinks.Count.ToString() + UiText.MsgSavingDetails2 + CurrentProfileUrl);

                            retryCount = 0;
                            pageLoaded = false;
                            navigator.LoadUrlAndWait(CurrentProfileUrl);

                            int iProfileWaitTime = 0;

                            while (!getTS(false, false) && !pageLoaded) {
                                System.Threading.Thread.Sleep(100);
                                Application.DoEvents();

                                iProfileWaitTime += 100;
                                if (iProfileWaitTime > pageTimeoutMs) {
                                    string strProfileID = CleanProfileUrl(CurrentProfileUrl);
                                    if (strProfileID != "" && !VisitedUrls.ContainsKey(strProfileID)) {
                                        failedProfiles.Add(CurrentProfileUrl);
                                    }

                                    System.Threading.Thread.Sleep(1000);
                                    break;
                                }
                            }

                            if (delayMode == 1) {
                                if (delaySeconds <= 0 || getTS(false, false)) {
                                    continue;
                                }
                                int iWaitForContactId = delaySeconds * 1000;
                                int totalWaitForCID = 0;
                                UpdateStatusBar(UiText.MsgWaiting5 + delaySeconds.ToString() + UiText.MsgSeconds5);
                                while (totalWaitForCID < iWaitForContactId) {
                                    UpdateStatusBar(UiText.MsgResumingIn5 + delaySeconds.ToString() + UiText.MsgSecsStopByClose5);
                                    System.Threading.Thread.Sleep(100);
                                    totalWaitForCID += 100;
                                    Application.DoEvents();
                                }
                            } else {
                                // If iWaitTime is not defined, skip wait time
                                if ((minDelaySeconds <= 0 && maxDelaySeconds <= 0) || getTS(false, false)) {
                                    continue;
                                }
                                int iWaitIteration = 0;

                                if (minDelaySeconds == maxDelaySeconds) {
                                    iWaitIteration = minDelaySeconds * 1000;
                                } else {
                                    Random rnd = new Random();
                                    iWaitIteration = rnd.Next(minDelaySeconds, maxDelaySeconds) * 1000;
                                }

                                UpdateStatusBar(UiText.MsgWaiting6 + (iWaitIteration / 1000).ToString() + UiText.MsgSeconds6);

                                int totalWait = 0;
                                while (totalWait < iWaitIteration && !getTS(false, false)) {
                                    UpdateStatusBar(UiText.MsgResumingIn6 + ((iWaitIteration - totalWait) / 1000).ToString() + UiText.MsgSecsStopByClose6);
                                    System.Threading.Thread.Sleep(100);
                                    totalWait += 100;
                                    Application.DoEvents();
                                }
                            }

                            RunCountdown();
                        }
                    }

                    if (bNavegation || bAnyData) {
                        Thread trd = new Thread(() => {
                            RunSearchCrawl();
                        });
                        trd.Start();
                    } else {
                        UpdateStatusBar("");
                        CheckRunning(true);
                        MessageBox.Show(UiText.MsgNoMoreResults2);
                        SetControlsEnabled(true);
                    }
                } else {
                    CheckRunning(true);
                    UpdateStatusBar("");
                    MessageBox.Show(UiText.MsgNotOnSearchPage2);
                    SetControlsEnabled(true);
                }
            } catch (Exception ex) {
                CheckRunning(true);
                SetControlsEnabled(true);
                MessageBox.Show(ex.ToString());
            }

            UpdateStatusBar("");
        }));
    }
    private void OnDocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e) {
        try   {
            System.Windows.Forms.WebBrowser web = sender as System.Windows.Forms.WebBrowser;
            if (web != null) {
                web.DocumentCompleted -= OnDocumentCompleted;
            }

            if (!getTS(false, false) && TargetUrl == UiText.CompletedPageUrl) {
                SaveSeenList();
            }
        } catch (Exception exc) {
            LogException(exc);
            MessageBox.Show(UiText.MsgPageError + exc.Message);
        }
    }    
}
