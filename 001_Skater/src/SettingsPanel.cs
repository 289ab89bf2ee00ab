using System.Windows.Forms;

public class SettingsPanel : UserControl
{
    public SettingsPanel(MainForm owner) { }
}
