using System.Windows.Forms;

public class ConfirmDialog : Form
{
}
