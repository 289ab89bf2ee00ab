using System.Collections.Generic;
using System.Windows.Forms;

public class HeaderCollector : Form
{
    public string RulesText { get; private set; } = "";
    public int ActionIndex { get; private set; }
    public int ColumnIndex { get; private set; }
    public void ᤂᙂ(List<string> headers) { }
}
