using System.Linq;
using System.Windows.Forms;
using Xunit;

// The URL extractor: pasted text becomes the de-duplicated address list that a Direct URL run
// visits. The dialog is driven as a user drives it: paste, tick the options, press Extract.
public class UrlExtractorFormTests
{
    static UrlExtractorForm Extract(string pasted, bool buildFromNames, bool alternate)
    {
        var form = new UrlExtractorForm();
        form.Show();
        Named<TextBox>(form, UiStrings.ᥲᙍ).Text = pasted;
        Named<CheckBox>(form, UiStrings.ᙎᙎ).Checked = buildFromNames;
        Named<CheckBox>(form, UiStrings.ᙒᙎ).Checked = alternate;
        Named<Button>(form, UiStrings.ᥢᙍ).PerformClick();
        return form;
    }

    // The controls' names are hidden strings, which only an ordinal comparison tells apart.
    static T Named<T>(Form form, string name) where T : Control => form.Controls.OfType<T>().Single(c => c.Name == name);

    [Theory]
    // Build from names (the default): every entry is a name, its prefix stripped.
    [InlineData(true, false, UiStrings.ᙙᙎ + "alice1" + UiStrings.ᤖᙍ + "robert alice1 bob",
        new[] { UiStrings.bzn + "alice1/", UiStrings.bzn + "robert/" })]
    // Alternate addresses: the prefix is added where no marker is present, then the pattern and
    // the required text decide.
    [InlineData(false, true, UiStrings.ᤙᙍ + UiStrings.bzj + UiStrings.bzl + " plain" + UiStrings.bzj + UiStrings.bzl + " " + UiStrings.ᤙᙍ + UiStrings.bzj + UiStrings.bzl + " nomatch",
        new[] { UiStrings.ᤙᙍ + UiStrings.bzj + UiStrings.bzl, UiStrings.bzh + "plain" + UiStrings.bzj + UiStrings.bzl })]
    // Neither option: the marker of each entry picks its branch, the rest takes the fallback.
    [InlineData(false, false, UiStrings.bzp + UiStrings.bzr + "name&x=1 " + UiStrings.cab + "person " + UiStrings.ᥘᙍ + UiStrings.cam + "x " + UiStrings.cab + "person",
        new[] { UiStrings.bzz + UiStrings.bzp + "name/", UiStrings.cad + UiStrings.cab + "person/", UiStrings.caj + UiStrings.ᥘᙍ + UiStrings.cam + "x" })]
    public void ExtractsEachEntryOnceDownTheBranchTheOptionsChoose(bool buildFromNames, bool alternate, string pasted, string[] expected)
    {
        using (var answer = new ModalAnswer())
        {
            var form = Extract(pasted, buildFromNames, alternate);

            Assert.Equal(expected, form.Results);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Null(answer.Shown);
        }
    }

    [Fact]
    public void EmptyInputShowsItsMessageAndDoesNotReturnOk()
    {
        using (var answer = new ModalAnswer())
        {
            var form = Extract("  \r\n ", true, false);

            Assert.Equal(UiStrings.ᤔᙍ, answer.Shown);
            Assert.Empty(form.Results);
            Assert.NotEqual(DialogResult.OK, form.DialogResult);
            form.Close();
        }
    }

    [Fact]
    public void AboveAThousandEntriesAsksAndKeepsWhatItHasOnYes()
    {
        using (var answer = new ModalAnswer("Yes"))
        {
            var form = Extract(string.Join(" ", Enumerable.Range(10000, 1100).Select(i => "name" + i)), true, false);

            Assert.Equal(UiStrings.ᤀᙍ, answer.Shown);
            Assert.Equal(1001, form.Results.Count);
            Assert.Equal(DialogResult.OK, form.DialogResult);
        }
    }
}
