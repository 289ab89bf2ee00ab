using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The jobs that drive the browser, run from the main window as a user runs them, against pages
// the test serves on this machine.
public class PageJobsTests
{
    // The link dialog keeps a pasted link only when it matches its pattern and takes it as it is
    // when it holds its marker; both are hidden strings, whose values are their own names. The
    // fragment carries them, so the page asked for is the path alone.
    const string Kept = "#" + UiText.ឪᙳ + UiText.ឰᙳ;

    static string Link(string name) => "http://profiles.test/in/" + name + "/" + Kept;

    // A profile page as BrowserPanelTests writes it: the captured body's start that the panel's
    // mode takes, then the profile block, entity-encoded, between its markers.
    static string ProfilePage(string name) =>
        UiText.ClientUrlAttTagged + "1," + UiText.FromSmt + ":1}" + UiText.ProfileStartMarker + WebUtility.HtmlEncode(
            "{\"" + UiText.CompletionKey + "\":\"yes\",\"" + UiText.CanonicalUrlKey + "\":\"http://profiles.test/in/" + name + "\",\"" +
            UiText.AliasesKey + "\":\"" + name + "\",\"" + UiText.AuthorEmailKey + "\":\"" + name + "@shop.test\"}") + UiText.ProfileEndMarker;

    // Run settings through the settings dialog: pages are given up after one second, and no
    // pause between them.
    static void QuickRuns(CrawlerForm form, bool keepHistory = false)
    {
        DrareWindow.WhenShown<MainForm>(d =>
        {
            DrareWindow.Get<RadioButton>(d, "fixedDelayRadioButton").Checked = true;
            DrareWindow.Get<TextBox>(d, "fixedDelayTextBox").Text = "0";
            DrareWindow.Get<TextBox>(d, "pageLoadTimeTextBox").Text = "1";
            DrareWindow.Get<CheckBox>(d, "saveHistoryCheckBox").Checked = keepHistory;
            DrareWindow.Click(d, "okButton");
        });
        DrareWindow.Click(form, "settingsMenuItem");
    }

    // Pastes the links into the link dialog that the control opens and accepts it; returns the
    // message boxes the run showed, in order.
    static List<string> Visit(CrawlerForm form, string control, params string[] links)
    {
        var shown = new List<string>();
        using (var answer = new ModalAnswer())
        using (var watch = new System.Windows.Forms.Timer { Interval = 10 })
        {
            watch.Tick += (s, e) =>
            {
                if (answer.Shown != null && (shown.Count == 0 || shown.Last() != answer.Shown))
                    shown.Add(answer.Shown);
            };
            watch.Start();
            DrareWindow.WhenShown<UrlCollectorForm>(d =>
            {
                if (links.Length > 0)
                    DrareWindow.Get<TextBox>(d, "txtUrls").Text = string.Join(" ", links);
                DrareWindow.Click(d, "btnOK");
            });
            if (control == null)
                Call(form, "OnResumeClicked");
            else
                DrareWindow.Click(form, control);
            Pump(() => answer.Shown != null && shown.LastOrDefault() == answer.Shown, 2000);
        }
        return shown;
    }

    static object Call(object owner, string method) =>
        owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, null);

    static void Pump(Func<bool> done, int milliseconds)
    {
        var until = DateTime.Now.AddMilliseconds(milliseconds);
        while (!done() && DateTime.Now < until)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    static int Asked(LocalSite site, string name) => site.Requests.Count(r => r == "/in/" + name + "/");

    [Fact]
    public void AVisitedUrlListGivesARowPerProfileAndTheRetryVisitsThePageThatNeverAnswered()
    {
        var form = DrareWindow.Open();
        using (var site = new LocalSite())
        {
            try
            {
                QuickRuns(form);
                site.Page("/in/ann/", ProfilePage("ann"));
                site.Page("/in/bob/", ProfilePage("bob"));
                // cy's page never sends a profile to the window.
                site.Page("/in/cy/", "<html><body>Away</body></html>");

                var shown = Visit(form, "browseButton", Link("ann"), Link("bob"), Link("ann"), Link("cy"));

                Assert.Equal(UiText.CompletedMessage, shown.Last());
                Assert.Equal(new[] { "http://profiles.test/in/ann|ann|ann@shop.test", "http://profiles.test/in/bob|bob|bob@shop.test" },
                    DrareWindow.Rows(form, "Link", "FirstName", "EmailAd").OrderBy(r => r));
                Assert.Equal(1, Asked(site, "ann"));
                Assert.Equal(new[] { Link("cy") }, DrareWindow.Get<List<string>>(form, "failedProfiles"));

                // The retry offers the failures in the link dialog and visits them again.
                shown = Visit(form, null);
                Assert.Equal(UiText.ResumeCompletedMessage, shown.Last());
                Assert.Equal(2, Asked(site, "cy"));
                Assert.Equal(2, DrareWindow.Rows(form, "Link").Length);
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }
    }

    [Fact]
    public void TheCapOfThreeHundredRowsEndsAnUnactivatedRun()
    {
        var form = DrareWindow.Open();
        using (var site = new LocalSite())
        {
            try
            {
                QuickRuns(form);
                // 299 rows and the grid's new-row line: the next row is the 301st the cap counts.
                for (int i = 0; i < 299; i++)
                    DrareWindow.AddRow(form, ("Link", "http://profiles.test/in/row" + i));
                site.Page("/in/dan/", ProfilePage("dan"));
                site.Page("/in/eve/", ProfilePage("eve"));

                var shown = Visit(form, "browseButton", Link("dan"), Link("eve"));

                Assert.Equal(DrareWindow.Get<string>(form, "limitMessage"), shown.First());
                var links = DrareWindow.Rows(form, "Link");
                Assert.Equal(300, links.Length);
                Assert.Contains("http://profiles.test/in/dan", links);
                Assert.DoesNotContain("http://profiles.test/in/eve", links);
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }
    }

    [Fact]
    public void TheSeenListSurvivesASaveAndANewWindow()
    {
        var form = DrareWindow.Open();
        using (var site = new LocalSite())
        {
            string profile = "http://profiles.test/in/fay" + Guid.NewGuid().ToString("N");
            try
            {
                QuickRuns(form, keepHistory: true);
                DrareWindow.Get<ConcurrentDictionary<string, object>>(form, "VisitedUrls").TryAdd(profile, "");
                Call(form, "SaveSeenList");
            }
            finally
            {
                form.Close();
                form.Dispose();
            }

            var again = DrareWindow.Open();
            try
            {
                Assert.True(DrareWindow.Get<ConcurrentDictionary<string, object>>(again, "VisitedUrls").ContainsKey(profile));
            }
            finally
            {
                again.Close();
                again.Dispose();
            }
        }
    }

    [Fact]
    public void AnInvertedPageRangeIsRefused()
    {
        var form = DrareWindow.Open();
        using (var site = new LocalSite())
        {
            try
            {
                DrareWindow.Get<TextBox>(form, "StartPageTextBox").Text = "5";
                DrareWindow.Get<TextBox>(form, "EndPageTextBox").Text = "2";
                int before = site.Requests.Count;
                using (var answer = new ModalAnswer())
                {
                    DrareWindow.Click(form, "runButton");
                    Pump(() => answer.Shown != null, 2000);
                    Assert.Equal("Số Trang Cào Bắt Đầu phải nhỏ hơn Số Trang Cào Kết Thúc.", answer.Shown);
                }
                Assert.False(DrareWindow.Get<bool>(form, "IsRunning"));
                Assert.Equal(before, site.Requests.Count);
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }
    }

    [Fact]
    public void TheUpdateCheckTakesItsErrorPathWithoutHangingTheWindow()
    {
        var form = DrareWindow.Open();
        try
        {
            using (var answer = new ModalAnswer())
            {
                DrareWindow.Click(form, "updateMenuItem");
                var worker = DrareWindow.Get<BackgroundWorker>(form, "exportWorker");
                Pump(() => !worker.IsBusy, 20000);

                Assert.False(worker.IsBusy);
                Assert.Null(answer.Shown);
                Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.GetType().Name == "UpdateForm");
            }
        }
        finally
        {
            form.Close();
            form.Dispose();
        }
    }

    [Fact]
    public void ARecordTheProfileLoopParsesFromThePageLandsInTheGrid()
    {
        var form = DrareWindow.Open();
        try
        {
            // One record of the page text that RunProfileCrawl hands to ParseProfileRows: the
            // profile id, the full name and four more fields.
            string record = string.Join(UiText.FieldSeparator, "dee", "Dee Vance", "", "", "", "");
            form.GetType().GetMethod("ParseProfileRows", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { record });

            Assert.Equal(new[] { UiText.ᙰᙏ + "dee|Dee" }, DrareWindow.Rows(form, UiText.Column1, UiText.Column2));
        }
        finally
        {
            form.Close();
            form.Dispose();
        }
    }

    [Fact]
    public void ASalesPageTextThatBeginsWithAShortRecordStillGivesARowForTheRecordAfterIt()
    {
        var form = DrareWindow.Open();
        try
        {
            // The page text before the first record separator is a record of one field.
            string text = "header" + UiText.AcceptHeader + string.Join(UiText.FieldSeparator, "eve", "Eve Stone", "", "", "", "");
            var args = new object[] { text, new List<string>(), true };
            form.GetType().GetMethod("ParseSalesRows", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);

            Assert.Contains(UiText.SeparatorText + "Eve" + UiText.SeparatorText, Assert.Single((List<string>)args[1]));
        }
        finally
        {
            form.Close();
            form.Dispose();
        }
    }

    [Fact]
    public void APageLoopThatEndsEndsTheRunThatTheStartButtonWaitsOn()
    {
        // The start button sets the run flag, starts the page loop on its own thread and waits
        // while CheckRunning(false) holds, then retries the failed profiles. Here the loop ends
        // at its page check, which the stand-in browser cannot answer.
        var form = DrareWindow.Open();
        try
        {
            var running = form.GetType().GetMethod("CheckRunning", BindingFlags.NonPublic | BindingFlags.Instance);
            form.GetType().GetField("IsWorkerStarted", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, true);
            using (new ModalAnswer())
            {
                new Thread(() => Call(form, "RunProfileCrawl")).Start();
                Pump(() => !(bool)running.Invoke(form, new object[] { false }), 20000);
            }

            Assert.False((bool)running.Invoke(form, new object[] { false }));
        }
        finally
        {
            form.Close();
            form.Dispose();
        }
    }
}
