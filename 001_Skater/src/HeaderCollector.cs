/*
 * The grid rules dialog. The user writes one rule text per line, picks what to do with it and
 * which column it applies to. ᤂᙂ fills the column list with the grid's header texts after the
 * entry for all columns, so ColumnIndex 0 means every column and n means header n - 1.
 * ActionIndex follows the order of the action list: 0 removes the text from cells, 1 puts it
 * before each cell's value, 2 after it, 3 deletes rows holding the text, 4 deletes rows with an
 * empty cell. The caller reads the three values after ShowDialog returns OK.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

public class HeaderCollector : Form
{
    private TextBox rulesTextBox;
    private ComboBox actionComboBox;
    private ComboBox columnComboBox;
    private Button okButton;
    private Button cancelButton;

    public HeaderCollector()
    {
        InitializeComponent();
    }

    public string RulesText => rulesTextBox.Text;

    public int ActionIndex => actionComboBox.SelectedIndex;

    public int ColumnIndex => columnComboBox.SelectedIndex;

    /// <summary>
    /// Lists the given header texts, in grid order, after the entry for all columns, which stays
    /// selected.
    /// </summary>
    public void ᤂᙂ(List<string> headers)
    {
        columnComboBox.Items.Clear();
        columnComboBox.Items.Add("All columns");
        foreach (string header in headers)
        {
            columnComboBox.Items.Add(header);
        }
        columnComboBox.SelectedIndex = 0;
    }

    private void InitializeComponent()
    {
        rulesTextBox = new TextBox { Name = "rulesTextBox", Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true, Location = new Point(12, 30), Size = new Size(396, 150) };
        actionComboBox = new ComboBox { Name = "actionComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 206), Size = new Size(396, 21) };
        actionComboBox.Items.AddRange(new object[]
        {
            "Remove the text from cells",
            "Add the text before each cell",
            "Add the text after each cell",
            "Delete rows that contain the text",
            "Delete rows with an empty cell"
        });
        actionComboBox.SelectedIndex = 0;
        columnComboBox = new ComboBox { Name = "columnComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 254), Size = new Size(396, 21) };
        columnComboBox.Items.Add("All columns");
        columnComboBox.SelectedIndex = 0;
        okButton = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(252, 290), Size = new Size(75, 23) };
        cancelButton = new Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 290), Size = new Size(75, 23) };

        Controls.Add(new Label { Text = "Text, one per line:", AutoSize = true, Location = new Point(12, 10) });
        Controls.Add(rulesTextBox);
        Controls.Add(new Label { Text = "Action:", AutoSize = true, Location = new Point(12, 188) });
        Controls.Add(actionComboBox);
        Controls.Add(new Label { Text = "Column:", AutoSize = true, Location = new Point(12, 236) });
        Controls.Add(columnComboBox);
        Controls.Add(okButton);
        Controls.Add(cancelButton);
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(420, 325);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Name = "HeaderCollector";
        Text = "Grid rules";
    }
}
