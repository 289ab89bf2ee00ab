using System.Windows.Forms;

public class KeyEntryDialog : Form
{
    public KeyEntryDialog(string machineCode, string title) { }
    public string EnteredKey { get; private set; } = "";
    public void SetMessage(string message) { }
}
