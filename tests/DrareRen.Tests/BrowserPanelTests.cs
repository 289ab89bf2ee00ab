using System;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The browser panel's capture path: a page load in the panel's browser, each response body through
// the panel's request handler chain (MyResourceRequestHandler and TeeResponseFilter) into
// ProcessSource, the JSON walkers and the profile report, which ends in the main window's grid.
public class BrowserPanelTests
{
    // The start of a captured body that the panel's default mode takes (ProcessSource mode 3),
    // then the profile block the payload handler cuts out, its JSON written as a page writes it
    // (entity-encoded). The member names are those the walkers compare against.
    static string Payload(string block) =>
        UiText.ClientUrlAttTagged + "1," + UiText.FromSmt + ":1}" + UiText.ProfileStartMarker + WebUtility.HtmlEncode(block) + UiText.ProfileEndMarker;

    static readonly string Profile = "{\"" + UiText.CompletionKey + "\":\"yes\",\"" + UiText.CanonicalUrlKey + "\":\"http://profiles.test/in/ada\",\"" +
        UiText.AliasesKey + "\":\"Ada\",\"" + UiText.AuthorEmailKey + "\":\"ada@engine.test\",\"" + UiText.CompanyKey + "\":\"Analytical Engines\"}";

    [Fact]
    public void ACapturedProfilePayloadEndsAsOneRowInTheGrid()
    {
        var form = DrareWindow.Open();
        using (var site = new LocalSite())
        {
            site.Pages["/in/ada"] = Payload(Profile);
            try
            {
                var panel = DrareWindow.Get<BrowserPanel>(form, "navigator");
                // A run goes on to its next page as soon as the window takes the record, so by
                // then the panel has ended its send: the flag that stops it handling more of this
                // page is set, and the next page will not meet it.
                bool? sendEnded = null;
                DrareWindow.Get<DataGridView>(form, "resultsGrid").RowsAdded += (s, e) => sendEnded = sendEnded ?? panel.SendProfileToClient;
                panel.LoadUrl("http://profiles.test/in/ada");
                Pump(() => DrareWindow.Rows(form, "Link").Length > 0);
                Assert.True(sendEnded);
                Pump(() => false, 1000);

                Assert.Equal(new[] { "http://profiles.test/in/ada|Ada|ada@engine.test|Analytical Engines" },
                    DrareWindow.Rows(form, "Link", "FirstName", "EmailAd", "CurrentCompany"));
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }
    }

    [Fact]
    public void ABodyThatIsNotJsonAddsNoRow()
    {
        var form = DrareWindow.Open();
        using (var site = new LocalSite())
        {
            site.Pages["/in/bob"] = Payload("Bob, not a record");
            try
            {
                var panel = DrareWindow.Get<BrowserPanel>(form, "navigator");
                panel.LoadUrl("http://profiles.test/in/bob");
                // The payload handler marks the fetch failed once the cut block is not JSON.
                Pump(() => DrareWindow.Get<bool>(panel, "IsFetchFailed"));

                Assert.True(DrareWindow.Get<bool>(panel, "IsFetchFailed"));
                Assert.Empty(DrareWindow.Rows(form, "Link"));
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }
    }

    [Fact]
    public void ASearchPayloadWhoseBlockIsNotJsonLeavesThePanelFreeForTheNextPayload()
    {
        var form = DrareWindow.Open();
        using (var site = new LocalSite())
        {
            site.Pages["/search/cy"] = UiText.ClientOpenUrl + UiText.SearchStartMarker + "Cy, not a record" + UiText.SearchEndMarker;
            try
            {
                var panel = DrareWindow.Get<BrowserPanel>(form, "navigator");
                // The search mode; its one reload of a bad block has been used up already.
                panel.SetOptions(false, false, false, 0, 0, 2);
                typeof(BrowserPanel).GetField("ReloadAttempts", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(panel, 1);
                panel.LoadUrl("http://profiles.test/search/cy");
                var status = DrareWindow.Get<Label>(form, "hintLabelB");
                Pump(() => status.Text == UiText.StatusSearchReading);
                Pump(() => !DrareWindow.Get<bool>(panel, "IsBusy"), 3000);

                Assert.Equal(UiText.StatusSearchReading, status.Text);
                Assert.False(DrareWindow.Get<bool>(panel, "IsBusy"));
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }
    }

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
}
