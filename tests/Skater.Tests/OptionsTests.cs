using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CefSharp;
using Xunit;

// The Options dialog (CrawlerSettings) driven through the main window's own Options command.
public class OptionsTests : FreshDataFolder
{
    const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

    static OptionsTests()
    {
        Cef.Initialize(new CefSettings());
    }

    static object Field(MainForm form, string name) => typeof(MainForm).GetField(name, Own).GetValue(form);

    static string SettingsFile(MainForm form) =>
        (string)typeof(MainForm).GetMethod("DataFilePath", Own).Invoke(form, new object[] { UiStrings.SaveUseProxyPath });

    // Opens the Options dialog through the form's handler; while it is shown, answer() gets it.
    static void ConfigureSettings(MainForm form, Action<CrawlerSettings> answer)
    {
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var dialog = Application.OpenForms.OfType<CrawlerSettings>().FirstOrDefault(f => f.Visible);
            if (dialog != null && !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm"))
            {
                answer(dialog);
            }
        };
        timer.Start();
        try
        {
            typeof(MainForm).GetMethod("ConfigureSettings", Own).Invoke(form, new object[] { null, EventArgs.Empty });
        }
        finally
        {
            timer.Dispose();
        }
    }

    static T Find<T>(Form dialog, string name) where T : Control => (T)dialog.Controls.Find(name, true).Single();

    [Fact]
    public void AcceptedOptionsAreSavedAndReadBackByANewWindow()
    {
        var expected = new Dictionary<string, object>
        {
            ["UseProxy"] = true, ["fixedDelaySeconds"] = 7, ["ExportEnabled"] = false, ["RowsPerExport"] = 25,
            ["SaveHistory"] = true, ["delayMode"] = 2, ["minDelaySeconds2"] = 3, ["maxDelaySeconds"] = 9,
            ["UseSecondaryAccount"] = true, ["UseHeadless"] = true, ["SkipDuplicates"] = true, ["FilterEnabled"] = true,
            ["SaveImages"] = true, ["LinksPerBatch"] = 4, ["PageTimeoutSeconds"] = 45, ["MaxDelay"] = 6, ["WaitSeconds"] = 12,
            ["PauseEnabled"] = true, ["MinPagesBetweenPauses"] = 3, ["MaxPagesBetweenPauses"] = 8, ["MinPauseMinutes"] = 2, ["MaxPauseMinutes"] = 5,
            ["AutoScroll"] = true, ["ScrollStep"] = 120, ["ScrollPauseMs"] = 450,
        };
        var boxes = new Dictionary<string, string>
        {
            ["fixedDelayTextBox"] = "7", ["maxPagesTextBox"] = "25", ["minDelayTextBox"] = "3", ["maxDelayTextBox"] = "9",
            ["pageSizeTextBox"] = "4", ["pageLimitTextBox"] = "45", ["maxDelay2TextBox"] = "6", ["waitSecondsTextBox"] = "12",
            ["columnWidthTextBox"] = "3", ["columnOffsetTextBox"] = "8", ["maxRowsTextBox"] = "2", ["minRowsTextBox"] = "5",
            ["batchSizeTextBox"] = "120", ["scrollCountTextBox"] = "450", ["filterTextBox"] = "acme, globex",
        };
        var checks = new Dictionary<string, bool>
        {
            ["useProxyCheckBox"] = true, ["exportCheckBox"] = false, ["saveHistoryCheckBox"] = true,
            ["secondaryAccountCheckBox"] = true, ["headlessCheckBox"] = true, ["skipDuplicatesCheckBox"] = true,
            ["filterEnabledCheckBox"] = true, ["saveImagesCheckBox"] = true, ["excludeEmptyCheckBox"] = true,
            ["autoScrollCheckBox"] = true, ["randomDelayRadioButton"] = true,
        };

        var first = new MainForm();
        string file = SettingsFile(first);
        File.Delete(file);
        try
        {
            ConfigureSettings(first, dialog =>
            {
                foreach (var box in boxes)
                    Find<TextBox>(dialog, box.Key).Text = box.Value;
                foreach (var check in checks)
                {
                    var control = dialog.Controls.Find(check.Key, true).Single();
                    if (control is CheckBox box)
                        box.Checked = check.Value;
                    else
                        ((RadioButton)control).Checked = check.Value;
                }
                Find<Button>(dialog, "okButton").PerformClick();
            });
            first.Dispose();

            var second = new MainForm();
            foreach (var value in expected)
                Assert.True(value.Value.Equals(Field(second, value.Key)), value.Key + " came back as " + Field(second, value.Key));
            Assert.Equal("acme, globex", ((CrawlerSettings)Field(second, "Settings")).FilterText);
            second.Dispose();
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void ANumberBoxRefusesANonNumber()
    {
        var form = new MainForm();
        string file = SettingsFile(form);
        File.Delete(file);
        int rowsPerExport = (int)Field(form, "RowsPerExport");
        var typed = new List<bool>();
        bool stayedOpen = false;
        using (var answer = new ModalAnswer())
        {
            int step = 0;
            ConfigureSettings(form, dialog =>
            {
                var box = Find<TextBox>(dialog, "maxPagesTextBox");
                if (step++ == 0)
                {
                    // Typing: a letter is refused, a digit goes in.
                    foreach (char key in new[] { 'x', '7' })
                    {
                        var press = new KeyPressEventArgs(key);
                        typeof(Control).GetMethod("OnKeyPress", Own).Invoke(box, new object[] { press });
                        typed.Add(press.Handled);
                    }
                    // Pasted text is refused by OK, which keeps the dialog open.
                    box.Text = "ten";
                    Find<Button>(dialog, "okButton").PerformClick();
                }
                else
                {
                    stayedOpen = box.Text == "ten";
                    Find<Button>(dialog, "cancelButton").PerformClick();
                }
            });
            Assert.Contains("whole number", answer.Shown);
        }

        Assert.Equal(new[] { true, false }, typed);
        Assert.True(stayedOpen);
        Assert.Equal(rowsPerExport, (int)Field(form, "RowsPerExport"));
        Assert.Equal(rowsPerExport.ToString(), ((TextBox)((CrawlerSettings)Field(form, "Settings")).Controls.Find("maxPagesTextBox", true).Single()).Text);
        Assert.True(!File.Exists(file) || !File.ReadAllText(file).Contains(UiStrings.SaveMaxPagesKey));
        form.Dispose();
    }
}
