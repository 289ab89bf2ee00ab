using System.Linq;
using System.Windows.Forms;
using Xunit;

public class FilterDialogTests
{
    [Fact]
    public void RowsWhoseColumnHoldsATermOrWhoseColumnIsEmptyAreRemoved()
    {
        var form = DrareWindow.Open();
        DrareWindow.AddRow(form, ("Name", "Ann"), ("Email", "ann@devshop.test"), ("Website", "ann.test"));
        DrareWindow.AddRow(form, ("Name", "Bob"), ("Email", "bob@shop.test"), ("Website", " "));
        DrareWindow.AddRow(form, ("Name", "Cy"), ("Email", "cy@shop.test"), ("Website", "cy.test"));
        DrareWindow.AddRow(form, ("Name", "Di"), ("Email", "di@QA.test"), ("Website", "di.test"));
        DrareWindow.AddRow(form, ("Name", "Ed"), ("Email", "ed@shop.test"));
        DrareWindow.AddRow(form, ("Name", "Flo"), ("Website", "flo.test"));

        DrareWindow.WhenShown<FilterDialog>(d =>
        {
            d.Controls.Find("txtTerms", true).Single().Text = "dev, qa";
            ((CheckBox)d.Controls.Find("fEmail", true).Single()).Checked = true;
            ((CheckBox)d.Controls.Find("fNoWebsite", true).Single()).Checked = true;
            ((Button)d.Controls.Find("btnOK", true).Single()).PerformClick();
        });
        DrareWindow.Click(form, FilterControl);

        // Ann and Di hold a term in Email (in any case), Bob and Ed have no Website; Flo has no
        // Email, which only the empty test of Email would remove.
        Assert.Equal(new[] { "Cy", "Flo" }, DrareWindow.Rows(form, "Name"));
        form.Close();
        form.Dispose();
    }

    // The main window's control that runs FilterRows.
    const string FilterControl = "reportMenuItem";
}
