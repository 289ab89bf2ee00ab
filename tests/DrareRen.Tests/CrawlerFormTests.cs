using System.Linq;
using System.Windows.Forms;
using CefSharp.WinForms;
using Xunit;

// The main window as Program starts it.
public class CrawlerFormTests
{
    [Fact]
    public void TheWindowOpensWithItsGridColumnsAndTheBrowserPanelInPlaceUnactivated()
    {
        var form = DrareWindow.Open();
        try
        {
            Assert.True(form.Visible);
            // With no stored headers LoadGridColumns builds its default columns, from "Link" on.
            var headers = DrareWindow.Get<DataGridView>(form, "resultsGrid").Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText).ToList();
            Assert.Equal("Link", headers.First());
            Assert.Contains("Super_profile_skill", headers);

            // The browser panel fills the right-hand panel and holds its own browser; the window's
            // browser sits behind the grid.
            var panel = DrareWindow.Get<BrowserPanel>(form, "navigator");
            Assert.Same(DrareWindow.Get<Panel>(form, "controlsPanel"), panel.Parent);
            var panelBrowser = DrareWindow.Get<ChromiumWebBrowser>(panel, "ChromiumBrowser");
            Assert.True(panel.Contains(panelBrowser));
            Assert.True(DrareWindow.Get<ToolStripContainer>(form, "toolContainer").Contains(DrareWindow.Get<ChromiumWebBrowser>(form, "browser")));

            // Unactivated: the count the licence checks compare stays off the crawler's code.
            Assert.NotEqual(DrareWindow.Get<int>(form, "expectedGridCount"), DrareWindow.Get<int>(form, "checkCount"));
        }
        finally
        {
            form.Close();
            form.Dispose();
        }
    }

    [Fact]
    public void ClearWithYesEmptiesTheGridAlsoWhenARowLacksItsCityAndCompany()
    {
        var form = DrareWindow.Open();
        try
        {
            DrareWindow.AddRow(form, ("Link", "http://profiles.test/in/gus"), ("Country", "Norway"), ("Title", "Dev"));
            using (new ModalAnswer("Yes"))
                DrareWindow.Click(form, "clearButton");
            Assert.Empty(DrareWindow.Rows(form, "Link"));
        }
        finally
        {
            form.Close();
            form.Dispose();
        }
    }
}
