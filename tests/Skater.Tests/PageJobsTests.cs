using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Xunit;

// The jobs that drive the browser, from the main window as Program creates it, against a site the
// test serves (LocalSite): opening a page, a direct URL list, a search crawl, and a record that
// the page view answers. The program starts unregistered (the crawler stand-in refuses), so every
// run meets the licence check the code has.
public class PageJobsTests : FreshDataFolder
{
    const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    static PageJobsTests()
    {
        Cef.Initialize(new CefSettings());
    }

    static T Field<T>(MainForm form, string name) => (T)typeof(MainForm).GetField(name, Own).GetValue(form);

    static MainForm Open()
    {
        var form = new MainForm();
        form.Show();
        // The window opens the default mode's page at start; runs begin once it has loaded.
        Pump(() => Field<ToolStripTextBox>(form, "urlTextBox").Text == UiStrings.DefaultModeUrl, 5000);
        Pump(() => false, 500);
        return form;
    }

    static int Rows(MainForm form) => Field<DataGridView>(form, "resultsGrid").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);

    // Pumps the window's messages until done says so or the time is up.
    static void Pump(Func<bool> done, int milliseconds = 20000)
    {
        var until = DateTime.Now.AddMilliseconds(milliseconds);
        while (!done() && DateTime.Now < until)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    static string Html(string title, string body) => "<html><head><title>" + title + "</title></head><body>" + body + "</body></html>";

    // A profile page holding its record as a JSON object whose member names are the grid's
    // column header texts; the first two columns are the key columns.
    static string ProfilePage(MainForm form, string first, string second)
    {
        var grid = Field<DataGridView>(form, "resultsGrid");
        return Html(first, "<script>var profile = {\"" + grid.Columns[0].HeaderText + "\":\"" + first + "\",\"" + grid.Columns[1].HeaderText + "\":\"" + second + "\"};</script>");
    }

    [Fact]
    public void OpeningLocalPagesSetsTheAddressBoxAndTheCaptionAndBackAndForwardGoThroughThem()
    {
        using (var site = new LocalSite())
        {
            site.Page("/first", Html("First page", "one"));
            site.Page("/second", Html("Second page", "two"));
            var form = Open();
            try
            {
                var address = Field<ToolStripTextBox>(form, "urlTextBox");
                address.Text = "http://pages.test/first";
                Field<Button>(form, "searchButton").PerformClick();
                Pump(() => form.Text == "First page");

                Assert.Equal("First page", form.Text);
                Assert.Equal("http://pages.test/first", address.Text);

                // Enter in the address box opens the next page; back becomes available.
                address.Text = "http://pages.test/second";
                typeof(MainForm).GetMethod("SearchOnEnterKey", Own).Invoke(form, new object[] { address, new KeyEventArgs(Keys.Return) });
                Pump(() => form.Text == "Second page");

                Assert.Equal("Second page", form.Text);
                Assert.Equal("http://pages.test/second", address.Text);
                Assert.True(Field<ToolStripButton>(form, "connectToolButton").Enabled);
                Assert.False(Field<ToolStripButton>(form, "disconnectToolButton").Enabled);
                Assert.Equal(new[] { "/first", "/second" }, site.Requests.Where(r => r != new Uri(UiStrings.DefaultModeUrl).PathAndQuery));

                // Back and Forward, as the tool strip's buttons, go through the history.
                Field<ToolStripButton>(form, "connectToolButton").PerformClick();
                Pump(() => form.Text == "First page");
                Assert.Equal("http://pages.test/first", address.Text);
                Assert.True(Field<ToolStripButton>(form, "disconnectToolButton").Enabled);
                Field<ToolStripButton>(form, "disconnectToolButton").PerformClick();
                Pump(() => form.Text == "Second page");
                Assert.Equal("http://pages.test/second", address.Text);
            }
            finally
            {
                form.Dispose();
            }
        }
    }

    [Fact]
    public void ADirectUrlListWhileUnregisteredIsStoppedByTheLicenceBeforeAnyLinkIsOpened()
    {
        using (var site = new LocalSite())
        {
            var form = Open();
            try
            {
                site.Page("/in/ada", ProfilePage(form, "Ada", "Lovelace"));
                site.Page("/in/bob", ProfilePage(form, "Bob", "Babbage"));
                site.Page("/in/none", Html("No record", "nothing here"));
                Field<TextBox>(form, "StartPageBox").Text = "1";
                Field<TextBox>(form, "EndPageBox").Text = "1";

                // The extractor dialog gets the links pasted (one twice) with the alternate-address
                // option, which keeps each full address that carries the markers.
                string[] links = { "ada", "bob", "ada", "none" };
                string pasted = string.Join(" ", links.Select(l => "http://profiles.test/in/" + l + "?" + UiStrings.ᤙᙍ + UiStrings.bzj + UiStrings.bzl));
                UrlExtractorForm extractor = null;
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    extractor = Application.OpenForms.OfType<UrlExtractorForm>().FirstOrDefault(f => f.Visible);
                    if (extractor == null) return;
                    timer.Stop();
                    var boxes = extractor.Controls.OfType<Control>().ToList();
                    boxes.OfType<TextBox>().Single(c => c.Name == UiStrings.ᥲᙍ).Text = pasted;
                    boxes.OfType<CheckBox>().Single(c => c.Name == UiStrings.ᙒᙎ).Checked = true;
                    boxes.OfType<Button>().Single(c => c.Name == UiStrings.ᥢᙍ).PerformClick();
                };
                timer.Start();
                using (var box = new ModalAnswer())
                {
                    Field<ToolStripButton>(form, "openToolButton").PerformClick();
                    timer.Dispose();

                    Assert.Equal(3, extractor.Results.Count);
                    Assert.Equal(UiStrings.DefaultTimeLicenseDirect + Environment.NewLine + Environment.NewLine + UiStrings.ContactForActivationDirect, box.Shown);
                }
                Pump(() => false, 1000);

                Assert.Equal(0, Rows(form));
                Assert.DoesNotContain(site.Requests, r => r.StartsWith("/in/"));
                Assert.True(Field<Button>(form, "startButton").Enabled);
            }
            finally
            {
                form.Dispose();
            }
        }
    }

    [Fact]
    public void ASearchCrawlWhileUnregisteredIsBlockedAndAnEmptyPageBoxIsRefused()
    {
        using (var site = new LocalSite())
        {
            var form = Open();
            try
            {
                int before = site.Requests.Count;
                var start = Field<Button>(form, "startButton");
                Field<TextBox>(form, "StartPageBox").Text = "";
                Field<TextBox>(form, "EndPageBox").Text = "3";
                using (var box = new ModalAnswer())
                {
                    start.PerformClick();
                    Assert.Equal(UiStrings.StartNumberRequired, box.Shown);
                }

                Field<TextBox>(form, "StartPageBox").Text = "1";
                using (var box = new ModalAnswer())
                {
                    start.PerformClick();
                    Assert.Equal(UiStrings.DefaultTimeLicense + Environment.NewLine + Environment.NewLine + UiStrings.ContactForActivation, box.Shown);
                }
                Pump(() => false, 1000);

                Assert.Equal(0, Rows(form));
                Assert.Equal(before, site.Requests.Count);
                Assert.True(start.Enabled);
            }
            finally
            {
                form.Dispose();
            }
        }
    }

    [Fact]
    public void SignInWhereNoSignInFormShowsEndsOnceAStopIsAsked()
    {
        using (var site = new LocalSite())
        {
            var form = Open();
            var browser = Field<ChromiumWebBrowser>(form, "browser");
            string login = new Uri(UiStrings.LoginPageUrl).PathAndQuery;
            // Should sign-in go on to the login page all the same, the browser is taken away, so
            // that its next load throws instead of retrying without end.
            var guard = new System.Windows.Forms.Timer { Interval = 20 };
            guard.Tick += (s, e) => { if (site.Requests.Contains(login)) typeof(MainForm).GetField("browser", Own).SetValue(form, null); };
            try
            {
                typeof(MainForm).GetMethod("StopRequested", Own).Invoke(form, new object[] { true, true });
                guard.Start();
                typeof(MainForm).GetMethod("SignIn", Own).Invoke(form, null);

                Assert.DoesNotContain(login, site.Requests);
            }
            finally
            {
                guard.Dispose();
                typeof(MainForm).GetField("browser", Own).SetValue(form, browser);
                form.Dispose();
            }
        }
    }

    [Fact]
    public void ARecordAnsweredWhileUnregisteredAddsNoRow()
    {
        using (var site = new LocalSite())
        {
            var form = Open();
            try
            {
                site.Page("/in/ada", ProfilePage(form, "Ada", "Lovelace"));
                var view = Field<ExportValidator>(form, "profileView");
                var stopped = typeof(MainForm).GetField("isLinkDone", Own);

                // The page view opens the link, captures the record and answers the window; the
                // licence check in WriteLinkedInMobile drops it, and the trial's notice never shows.
                stopped.SetValue(form, false);
                using (var box = new ModalAnswer())
                {
                    view.Load("http://profiles.test/in/ada");
                    Pump(() => (bool)stopped.GetValue(form));
                    Pump(() => false, 300);

                    Assert.True((bool)stopped.GetValue(form));
                    Assert.Equal(0, Rows(form));
                    Assert.Null(box.Shown);
                }
                Assert.Equal(new[] { "/in/ada" }, site.Requests.Where(r => r.StartsWith("/in/")));
                Assert.False(Field<System.Collections.Concurrent.ConcurrentDictionary<string, object>>(form, "SeenUrls").ContainsKey("http://profiles.test/in/ada"));
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
