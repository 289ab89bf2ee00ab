using System.Windows.Forms;

public class ExportValidator : UserControl
{
    private readonly MainForm owner;
    public ExportValidator(MainForm owner) { this.owner = owner; }
    public string Headline { get; set; } = "";
    public string Details { get; set; } = "";
    public void Load(string url) { }
    public void Submit(string url) { Load(url); }
    public void Reset() { }
    public new void Show() { base.Show(); }
}
