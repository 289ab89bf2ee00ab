using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

// Windows Forms under Mono is not safe across threads: the tests that open forms run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Answers the message boxes a form opens while a test drives it, the way a user would, and keeps
// the text each one showed.
sealed class ModalAnswer : IDisposable
{
    readonly Timer timer = new Timer { Interval = 30 };
    public string Shown;

    public ModalAnswer(string button = "OK")
    {
        timer.Tick += (s, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
            {
                // Mono's message box keeps its text in a private field.
                Shown = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) as string ?? box.Text;
                box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            }
        };
        timer.Start();
    }

    public void Dispose() => timer.Dispose();
}
