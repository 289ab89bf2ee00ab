/*
 * Asked before a crawl starts when the settings say the browser signs in by itself: Yes means the
 * user still has to sign in, and the caller then does not start; No starts the crawl.
 */
using System.Drawing;
using System.Windows.Forms;

public class ConfirmDialog : Form
{
    public ConfirmDialog()
    {
        Label question = new Label
        {
            Text = "Sign in to the site in the browser first?" + "\r\n\r\n" + "Yes stops here so that you can sign in; No starts the search now.",
            Location = new Point(12, 12),
            Size = new Size(336, 60)
        };
        Button yesButton = new Button { Name = "yesButton", Text = "Yes", DialogResult = DialogResult.Yes, Location = new Point(192, 80), Size = new Size(75, 23) };
        Button noButton = new Button { Name = "noButton", Text = "No", DialogResult = DialogResult.No, Location = new Point(273, 80), Size = new Size(75, 23) };
        Controls.Add(question);
        Controls.Add(yesButton);
        Controls.Add(noButton);
        AcceptButton = noButton;
        CancelButton = yesButton;
        ClientSize = new Size(360, 115);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Sign in";
    }
}
