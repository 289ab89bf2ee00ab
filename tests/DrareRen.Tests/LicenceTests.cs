using System.IO;
using System.Linq;
using Xunit;

// The program starts unactivated (the crawler stand-in always refuses), and stays so.
public class LicenceTests
{
    [Fact]
    public void ExportWhileUnactivatedClearsTheGridAndWritesNoFile()
    {
        string file = Path.Combine(Path.GetTempPath(), "drare-export-" + Path.GetRandomFileName() + ".csv");
        var form = DrareWindow.Open();
        DrareWindow.AddRow(form, ("Name", "Ann"), ("Email", "ann@shop.test"));
        DrareWindow.AddRow(form, ("Name", "Bob"), ("Email", "bob@shop.test"));
        DrareWindow.AddRow(form, ("Name", "Cy"), ("Email", "cy@shop.test"));

        // Were the export to go on, its save dialog would be answered with this file.
        var dialogOpened = DrareWindow.AnswerFileDialog(file);
        using (new ModalAnswer())
            DrareWindow.Click(form, ExportControl);

        Assert.Empty(DrareWindow.Rows(form, "Name"));
        Assert.False(dialogOpened());
        Assert.False(File.Exists(file));
        form.Close();
        form.Dispose();
    }

    [Fact]
    public void CsvImportWhileUnactivatedIsRefused()
    {
        var form = DrareWindow.Open();
        // A file the import would take: a header naming every grid column, then one filled row.
        var headers = DrareWindow.Get<System.Windows.Forms.DataGridView>(form, "resultsGrid").Columns
            .Cast<System.Windows.Forms.DataGridViewColumn>().Select(c => c.HeaderText).ToArray();
        string file = CrawlerForm.GetDataFilePath(UiText.ImportFileName);
        File.WriteAllLines(file, new[] { string.Join(",", headers), string.Join(",", headers.Select((h, i) => "v" + i)) });
        try
        {
            using (new ModalAnswer())
                DrareWindow.Click(form, ImportControl);
            Assert.Empty(DrareWindow.Rows(form, "Name"));
        }
        finally
        {
            File.Delete(file);
            form.Close();
            form.Dispose();
        }
    }

    // The main window's controls that run btnCopy_Click and LoadCsvIntoGrid.
    const string ExportControl = "exportMenuItem";
    const string ImportControl = "importMenuItem";
}
