using System.Linq;
using System.Windows.Forms;
using Xunit;

public class SettingsFormTests
{
    // The check boxes in the order of the numbered options they fill.
    static readonly string[] Boxes =
    {
        "CB_Investment_Bases", "CB_Requirement", "CB_Locations", "CB_Synopsis", "CB_Targeting", "CB_Technology",
        "CB_People", "CB_CompanyIntent", "CB_PDF_Export", "CB_Word_Export", "CB_XLS_Export", "CB_CRM_Export",
        "CB_CSV_Export", "CB_TXT_Export", "CB_Export_Option15", "CB_Export_Option16"
    };

    static bool[] Options(SettingsForm form) =>
        Enumerable.Range(1, 16).Select(i => (bool)typeof(SettingsForm).GetField("Option" + i + "Enabled").GetValue(form)).ToArray();

    static SettingsForm Fill(int checkedBox, string keywords)
    {
        var form = new SettingsForm();
        form.Show();
        for (int i = 0; i < Boxes.Length; i++)
            ((CheckBox)form.Controls.Find(Boxes[i], true).Single()).Checked = i == checkedBox;
        form.Controls.Find("TB_TargetingKeywords", true).Single().Text = keywords;
        return form;
    }

    [Fact]
    public void OkCopiesEachBoxIntoItsNumberedOptionAndTheKeywords()
    {
        for (int box = 0; box < Boxes.Length; box++)
        {
            var form = Fill(box, "sales\r\nmarketing");
            ((Button)form.Controls["OK_Button"]).PerformClick();

            Assert.Equal(Enumerable.Range(0, 16).Select(i => i == box).ToArray(), Options(form));
            Assert.Equal("sales\r\nmarketing", form.InputText);
            Assert.Equal(DialogResult.OK, form.DialogResult);
            form.Dispose();
        }
    }

    [Fact]
    public void CancelLeavesTheOptionsAsTheyWere()
    {
        var form = Fill(0, "sales");
        ((Button)form.Controls["Cancel_Button"]).PerformClick();

        Assert.All(Options(form), Assert.False);
        Assert.Null(form.InputText);
        Assert.Equal(DialogResult.Cancel, form.DialogResult);
        form.Dispose();
    }
}
