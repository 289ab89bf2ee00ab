/*
 * The registration dialog. It shows the machine code the key is issued for (selectable, so it can
 * be copied and sent), an optional message such as the trial days left, and a box for the key.
 * EnteredKey is the key as typed, without surrounding spaces; the caller reads it after OK.
 */
using System.Drawing;
using System.Windows.Forms;

public class KeyEntryDialog : Form
{
    private TextBox machineCodeTextBox;
    private Label messageLabel;
    private TextBox keyTextBox;

    public KeyEntryDialog(string machineCode, string title)
    {
        InitializeComponent();
        machineCodeTextBox.Text = machineCode;
        Text = title;
    }

    public string EnteredKey => keyTextBox.Text.Trim();

    public void SetMessage(string message)
    {
        messageLabel.Text = message;
    }

    private void InitializeComponent()
    {
        machineCodeTextBox = new TextBox { Name = "machineCodeTextBox", ReadOnly = true, Location = new Point(12, 30), Size = new Size(356, 20) };
        messageLabel = new Label { Name = "messageLabel", Text = "", Location = new Point(12, 60), Size = new Size(356, 20) };
        keyTextBox = new TextBox { Name = "keyTextBox", Location = new Point(12, 106), Size = new Size(356, 20) };
        Button okButton = new Button { Name = "okButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(212, 140), Size = new Size(75, 23) };
        Button cancelButton = new Button { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(293, 140), Size = new Size(75, 23) };
        Controls.Add(new Label { Text = "Machine code:", AutoSize = true, Location = new Point(12, 12) });
        Controls.Add(machineCodeTextBox);
        Controls.Add(messageLabel);
        Controls.Add(new Label { Text = "Key:", AutoSize = true, Location = new Point(12, 88) });
        Controls.Add(keyTextBox);
        Controls.Add(okButton);
        Controls.Add(cancelButton);
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(380, 175);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
    }
}
