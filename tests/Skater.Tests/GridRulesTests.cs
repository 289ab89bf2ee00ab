using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CefSharp;
using Xunit;

// The grid rules command (ApplySplitRules) with the HeaderCollector dialog answered as a user would.
public class GridRulesTests : FreshDataFolder
{
    const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
    const int Column = 1;

    static GridRulesTests()
    {
        Cef.Initialize(new CefSettings());
    }

    // Four rows of 22 cells: "r<n>" in column 0, "v" elsewhere, except: r0 has "foo bar" in
    // column 1, r1 has "foo" in column 5, r2 has "" in column 1, r3 has no value in column 7.
    static DataGridView Grid(MainForm form)
    {
        var grid = (DataGridView)typeof(MainForm).GetField("resultsGrid", Own).GetValue(form);
        for (int r = 0; r < 4; r++)
        {
            var cells = Enumerable.Range(0, grid.ColumnCount).Select(c => (object)(c == 0 ? "r" + r : "v")).ToArray();
            if (r == 0) cells[Column] = "foo bar";
            if (r == 1) cells[5] = "foo";
            if (r == 2) cells[Column] = "";
            if (r == 3) cells[7] = null;
            grid.Rows.Add(cells);
        }
        return grid;
    }

    // Runs the command on a fresh window; the dialog gets the rule text, the action and the
    // column entry (0 = all columns, else 1 + the column's index).
    static string[][] Apply(string rules, int action, int columnEntry)
    {
        var form = new MainForm();
        var grid = Grid(form);
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var dialog = Application.OpenForms.OfType<HeaderCollector>().FirstOrDefault(f => f.Visible);
            if (dialog == null) return;
            dialog.Controls.Find("rulesTextBox", true).Single().Text = rules;
            ((ComboBox)dialog.Controls.Find("actionComboBox", true).Single()).SelectedIndex = action;
            ((ComboBox)dialog.Controls.Find("columnComboBox", true).Single()).SelectedIndex = columnEntry;
            ((Button)dialog.Controls.Find("okButton", true).Single()).PerformClick();
        };
        timer.Start();
        typeof(MainForm).GetMethod("ApplySplitRules", Own).Invoke(form, new object[] { null, EventArgs.Empty });
        timer.Dispose();
        var rows = grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow)
            .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value as string).ToArray()).ToArray();
        form.Dispose();
        return rows;
    }

    static string Cell(string[][] rows, int row, int column) => rows[row][column];

    static string[] RowNames(string[][] rows) => rows.Select(r => r[0]).ToArray();

    [Fact]
    public void RemoveTextFromAllColumnsOrOne()
    {
        var all = Apply("foo", 0, 0);
        Assert.Equal(" bar", Cell(all, 0, Column));
        Assert.Equal("", Cell(all, 1, 5));

        var one = Apply("foo", 0, Column + 1);
        Assert.Equal(" bar", Cell(one, 0, Column));
        Assert.Equal("foo", Cell(one, 1, 5));
    }

    [Fact]
    public void AddPrefixToAllColumnsOrOne()
    {
        var all = Apply("new", 1, 0);
        Assert.Equal("new r0", Cell(all, 0, 0));
        Assert.Equal("new foo bar", Cell(all, 0, Column));
        Assert.Equal("new", Cell(all, 3, 7));

        var one = Apply("new", 1, Column + 1);
        Assert.Equal("r0", Cell(one, 0, 0));
        Assert.Equal("new foo bar", Cell(one, 0, Column));
    }

    [Fact]
    public void AddSuffixToAllColumnsOrOne()
    {
        var all = Apply("end", 2, 0);
        Assert.Equal("r0 end", Cell(all, 0, 0));
        Assert.Equal("foo bar end", Cell(all, 0, Column));
        Assert.Equal("end", Cell(all, 3, 7));

        var one = Apply("end", 2, Column + 1);
        Assert.Equal("r0", Cell(one, 0, 0));
        Assert.Equal("foo bar end", Cell(one, 0, Column));
    }

    [Fact]
    public void DeleteRowsContainingTextInAnyColumnOrOne()
    {
        Assert.Equal(new[] { "r2", "r3" }, RowNames(Apply("foo", 3, 0)));
        Assert.Equal(new[] { "r1", "r2", "r3" }, RowNames(Apply("foo", 3, Column + 1)));
    }

    [Fact]
    public void DeleteRowsWithAnEmptyCellInAnyColumnOrOne()
    {
        Assert.Equal(new[] { "r0", "r1" }, RowNames(Apply("", 4, 0)));
        Assert.Equal(new[] { "r0", "r1", "r3" }, RowNames(Apply("", 4, Column + 1)));
    }
}
