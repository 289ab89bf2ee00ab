using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using Xunit;

// The main window as Program creates it: its start, the visited-history and saved-results commands
// registration and the output folder. The browser's requests go to a local port where nothing
// listens.
public class MainFormTests : FreshDataFolder
{
    const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    static MainFormTests()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Environment.SetEnvironmentVariable("STANDIN_SITE", "http://localhost:" + port);
        Cef.Initialize(new CefSettings());
    }

    static T Field<T>(MainForm form, string name) => (T)typeof(MainForm).GetField(name, Own).GetValue(form);

    static object Call(MainForm form, string name, params object[] args) => typeof(MainForm).GetMethod(name, Own).Invoke(form, args);

    static void Click(MainForm form, string handler) => Call(form, handler, null, EventArgs.Empty);

    static string DataFile(string name) => Path.Combine(DataFolder, name);

    // Settings.ini of the data folder, written before the window starts.
    static void Settings(string lines)
    {
        Directory.CreateDirectory(DataFolder);
        File.WriteAllText(DataFile("Settings.ini"), "[Settings]\r\n" + lines + "\r\n");
    }

    [Fact]
    public void StartShowsTheGridTheBrowserAndTheUnregisteredState()
    {
        Settings("");
        var form = new MainForm();
        form.Show();
        Application.DoEvents();

        Assert.Equal(22, Field<DataGridView>(form, "resultsGrid").ColumnCount);
        var browser = Field<ChromiumWebBrowser>(form, "browser");
        Assert.Same(Field<SplitContainer>(form, "mainSplit").Panel2, browser.Parent);
        Assert.Equal(DockStyle.Fill, browser.Dock);
        Assert.True(browser.Visible);
        Assert.Equal(UiStrings.UnregisteredText, Field<ToolStripButton>(form, "loadToolButton").Text);
        form.Dispose();
    }

    [Fact]
    public void ClearVisitedHistoryEmptiesTheSetAndItsFileOnlyOnYes()
    {
        // With history kept, the start loads the visited links from their file.
        Settings("SaveHistory=1");
        File.WriteAllText(DataFile("SeenUrls.txt"), "https://example.test/in/a\r\nhttps://example.test/in/b\r\n");
        var form = new MainForm();
        Assert.Equal(2, Field<ConcurrentDictionary<string, object>>(form, "SeenUrls").Count);

        using (new ModalAnswer("No"))
            Click(form, "ClearSeenUrls");
        Assert.Equal(2, Field<ConcurrentDictionary<string, object>>(form, "SeenUrls").Count);
        Assert.Equal(2, File.ReadAllLines(DataFile("SeenUrls.txt")).Length);

        using (new ModalAnswer("Yes"))
            Click(form, "ClearSeenUrls");
        Assert.Empty(Field<ConcurrentDictionary<string, object>>(form, "SeenUrls"));
        Assert.Equal("", File.ReadAllText(DataFile("SeenUrls.txt")));
        form.Dispose();
    }

    [Fact]
    public void ReloadingSavedResultsWhileUnregisteredLoadsNothing()
    {
        Settings("");
        string record = string.Join(",", Enumerable.Range(0, 22).Select(i => "f" + i));
        File.WriteAllText(DataFile("Results.csv"), string.Join(",", Enumerable.Range(0, 22).Select(i => "h" + i)) + "\r\n" + record + "\r\n");
        var form = new MainForm();

        Click(form, "ExportResults");

        Assert.Equal(0, Field<DataGridView>(form, "resultsGrid").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
        Assert.False(Field<ConcurrentDictionary<string, object>>(form, "SeenUrls").ContainsKey("f20"));
        form.Dispose();
    }

    [Fact]
    public void AKeyEnteredIsRefusedAndTheProgramStaysUnregistered()
    {
        Settings("");
        var form = new MainForm();
        string typed = null;
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var dialog = Application.OpenForms.OfType<KeyEntryDialog>().FirstOrDefault(f => f.Visible);
            if (dialog == null) return;
            dialog.Controls.Find("keyTextBox", true).Single().Text = typed = "AAAA-BBBB-CCCC-DDDD";
            ((Button)dialog.Controls.Find("okButton", true).Single()).PerformClick();
        };
        timer.Start();
        using (var box = new ModalAnswer())
        {
            Click(form, "OnRegisterClicked");
            Assert.NotNull(box.Shown);
        }
        timer.Dispose();

        Assert.NotNull(typed);
        Assert.Equal(UiStrings.UnregisteredText, Field<ToolStripButton>(form, "loadToolButton").Text);
        Assert.True((bool)Call(form, "SUT_IsSignDefaultTime", 0));
        form.Dispose();
    }

    [Fact]
    public void AnErrorTheWindowLogsLiesInTheFolderThatOutputFolderOpens()
    {
        Settings("");
        var form = new MainForm();
        var before = Directory.GetDirectories(DataFolder, "*", SearchOption.AllDirectories);
        using (new ModalAnswer())
            Field<ToolStripButton>(form, "logToolButton").PerformClick();
        var made = Directory.GetDirectories(DataFolder, "*", SearchOption.AllDirectories).Except(before);

        // Mono has no folder opener here, so the command logs its own failure to open the folder.
        string log = Directory.GetFiles(DataFolder, "*.log", SearchOption.AllDirectories).Single();
        Assert.Contains(Path.GetDirectoryName(log), made);
        form.Dispose();
    }
}
