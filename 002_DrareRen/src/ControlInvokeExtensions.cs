/// <summary>
/// Runs an action on the control's UI thread, directly or queued from other threads.
/// </summary>
public static class ControlInvokeExtensions {

    public static void InvokeOnUiThread(this System.Windows.Forms.Control control, System.Action action) {
        if (control.InvokeRequired) {
            // Queued without waiting, so the caller may continue before the action runs.
            control.BeginInvoke(action);
        }
        else {
            action();
        }
    }
}
