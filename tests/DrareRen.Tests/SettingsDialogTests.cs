using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CefSharp;
using Xunit;

// Opens the main window the way Program does and answers the dialogs it opens, from inside their
// modal loops, the way a user would.
static class DrareWindow
{
    static bool started;

    public static CrawlerForm Open()
    {
        if (!started)
        {
            Environment.CurrentDirectory = Path.GetDirectoryName(new Uri(typeof(CrawlerForm).Assembly.CodeBase).LocalPath);
            // Nothing listens there: the browser's own page loads fail at once instead of going out.
            if (Environment.GetEnvironmentVariable("STANDIN_SITE") == null)
                Environment.SetEnvironmentVariable("STANDIN_SITE", "http://localhost:9");
            Cef.Initialize(new CefSettings());
            started = true;
        }
        var form = new CrawlerForm();
        form.Show();
        Application.DoEvents();
        return form;
    }

    // A field of the object's class or of a class it derives from.
    public static T Get<T>(object owner, string field)
    {
        for (Type type = owner.GetType(); ; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (info != null)
                return (T)info.GetValue(owner);
        }
    }

    public static void Click(object owner, string field)
    {
        object item = Get<object>(owner, field);
        if (item is ToolStripItem menu)
            menu.PerformClick();
        else
            ((Button)item).PerformClick();
    }

    // Runs the action once, on the first form of type T that shows.
    public static void WhenShown<T>(Action<T> act) where T : Form
    {
        var timer = new Timer { Interval = 30 };
        timer.Tick += (s, e) =>
        {
            T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            if (form == null)
                return;
            timer.Dispose();
            act(form);
        };
        timer.Start();
    }

    // Answers the next file dialog (Mono's own) with the given path; tells whether one opened.
    // It answers a second after the dialog shows: closing it while it still draws the icons of
    // the folder's files deadlocks Mono.
    public static Func<bool> AnswerFileDialog(string path)
    {
        bool seen = false;
        var timer = new Timer { Interval = 1000 };
        timer.Tick += (s, e) =>
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
            if (box == null)
                return;
            if (!seen)
            {
                seen = true;
                return;
            }
            timer.Dispose();
            object dialog = Get<object>(box, "owner");
            Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
            Get<Button>(dialog, "openSaveButton").PerformClick();
        };
        timer.Start();
        return () => seen;
    }

    // The values of the named grid columns in every filled row.
    public static string[] Rows(CrawlerForm form, params string[] columns)
    {
        var grid = Get<DataGridView>(form, "resultsGrid");
        return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
            .Select(r => string.Join("|", columns.Select(c => r.Cells[Column(grid, c)].Value))).ToArray();
    }

    public static void AddRow(CrawlerForm form, params (string column, string value)[] cells)
    {
        var grid = Get<DataGridView>(form, "resultsGrid");
        int row = grid.Rows.Add();
        foreach (var cell in cells)
            grid.Rows[row].Cells[Column(grid, cell.column)].Value = cell.value;
    }

    static int Column(DataGridView grid, string header) =>
        grid.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == header).Index;
}

public class SettingsDialogTests
{
    static readonly string[] Boxes = { "fixedDelayTextBox", "pageLoadTimeTextBox", "autoSaveCountTextBox", "minLongDelayTextBox", "maxLongDelayTextBox" };

    // Opens the settings dialog from the menu, reads the boxes it shows and cancels it.
    static string[] Shown(CrawlerForm form)
    {
        string[] shown = null;
        DrareWindow.WhenShown<MainForm>(d =>
        {
            shown = Boxes.Select(b => DrareWindow.Get<TextBox>(d, b).Text).Append(DrareWindow.Get<RadioButton>(d, "fixedDelayRadioButton").Checked.ToString()).ToArray();
            DrareWindow.Click(d, "cancelButton");
        });
        DrareWindow.Click(form, "settingsMenuItem");
        return shown;
    }

    [Fact]
    public void ValuesAndProxiesAcceptedWithOkComeBackIntoTheWindowAndAreReadByANewOne()
    {
        // Values differ from run to run, so a value left by an earlier run cannot pass for one saved now.
        var random = new Random(Guid.NewGuid().GetHashCode());
        string[] values = Boxes.Select(b => random.Next(11, 99).ToString()).Append("True").ToArray();

        // Two proxies on this machine, where nothing listens, are typed in as host, type, port, user
        // and password; the second is unchecked, and proxies are switched on until the test ends.
        string[][] proxies = { new[] { "127.0.0.1", "1", "9", "ann", "pw1" }, new[] { "localhost", "0", "19", "bob", "pw2" } };
        string[] proxyFiles = { CrawlerForm.GetDataFilePath(UiText.baj), CrawlerForm.GetDataFilePath(UiText.ᥖᙉ) };
        Array.ForEach(proxyFiles, File.Delete);
        try
        {
            var form = DrareWindow.Open();
            DrareWindow.WhenShown<MainForm>(d =>
            {
                DrareWindow.Get<RadioButton>(d, "fixedDelayRadioButton").Checked = true;
                for (int i = 0; i < Boxes.Length; i++)
                    DrareWindow.Get<TextBox>(d, Boxes[i]).Text = values[i];
                DrareWindow.Get<TabControl>(d, "settingsTabControl").SelectedTab = DrareWindow.Get<TabPage>(d, "proxyTabPage");
                DrareWindow.Get<CheckBox>(d, "proxyAuthCheckBox").Checked = true;
                foreach (string[] proxy in proxies)
                {
                    DrareWindow.Get<TextBox>(d, "proxyHostTextBox").Text = proxy[0];
                    DrareWindow.Get<ComboBox>(d, "proxyTypeComboBox").SelectedIndex = int.Parse(proxy[1]);
                    DrareWindow.Get<TextBox>(d, "proxyPortTextBox").Text = proxy[2];
                    DrareWindow.Get<TextBox>(d, "proxyUserTextBox").Text = proxy[3];
                    DrareWindow.Get<TextBox>(d, "proxyPasswordTextBox").Text = proxy[4];
                    DrareWindow.Click(d, "addProxyButton");
                }
                DrareWindow.Get<ListView>(d, "proxyListView").Items[1].Checked = false;
                // The checked row is edited, with Edit pressed twice, to port 8 and its own type.
                DrareWindow.Click(d, "editProxiesButton");
                DrareWindow.Click(d, "editProxiesButton");
                DrareWindow.Get<TextBox>(d, "proxyPortTextBox").Text = "8";
                DrareWindow.Get<ComboBox>(d, "proxyTypeComboBox").SelectedIndex = 1;
                DrareWindow.Click(d, "addProxyButton");
                DrareWindow.Get<CheckBox>(d, "useProxiesCheckBox").Checked = true;
                DrareWindow.Click(d, "okButton");
            });
            using (new ModalAnswer())
                DrareWindow.Click(form, "settingsMenuItem");

            Assert.Equal(values, Shown(form));
            form.Close();
            form.Dispose();

            var again = DrareWindow.Open();
            Assert.Equal(values, Shown(again));
            string[] listed = null;
            DrareWindow.WhenShown<MainForm>(d =>
            {
                listed = DrareWindow.Get<ListView>(d, "proxyListView").Items.Cast<ListViewItem>()
                    .Select(p => string.Join("|", p.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text)) + "|" + p.Checked).OrderBy(p => p)
                    .Append("use proxies: " + DrareWindow.Get<CheckBox>(d, "useProxiesCheckBox").Checked).ToArray();
                DrareWindow.Click(d, "cancelButton");
            });
            DrareWindow.Click(again, "settingsMenuItem");
            string[] types = { UiText.ᤔᙉ, UiText.ᤖᙉ };
            Assert.Equal(new[] { "127.0.0.1|" + types[1] + "|8|ann|pw1|True", "localhost|" + types[0] + "|19|bob|pw2|False", "use proxies: True" }, listed);
            again.Close();
            again.Dispose();
        }
        finally
        {
            Array.ForEach(proxyFiles, File.Delete);
        }
    }

    [Fact]
    public void ARandomDelayWithMinAboveMaxIsRefusedAndTheDialogStaysOpen()
    {
        var form = DrareWindow.Open();
        bool stayedOpen = false;
        string[] before = Shown(form);
        using (var answer = new ModalAnswer())
        {
            DrareWindow.WhenShown<MainForm>(d =>
            {
                DrareWindow.Get<RadioButton>(d, "randomDelayRadioButton").Checked = true;
                DrareWindow.Get<TextBox>(d, "minDelayTextBox").Text = "9";
                DrareWindow.Get<TextBox>(d, "maxDelayTextBox").Text = "3";
                DrareWindow.Click(d, "okButton");
                stayedOpen = d.Visible && d.DialogResult != DialogResult.OK;
                DrareWindow.Click(d, "cancelButton");
            });
            DrareWindow.Click(form, "settingsMenuItem");
            Assert.Equal(UiText.ᥙᙉ, answer.Shown);
        }

        Assert.True(stayedOpen);
        Assert.Equal(before, Shown(form));
        form.Close();
        form.Dispose();
    }
}
