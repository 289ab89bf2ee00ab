/*
 * Holds a shared text-cleanup regex and forwards browser loading-state changes to the form's UI
 * thread.
 */
using System;
using System.Management;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

public partial class MainForm : Form
{
    static readonly Regex cleanupPattern = new Regex(UiStrings.CleanupPattern);
    async void OnLoadingStateChanged(object sender, LoadingStateChangedEventArgs args)
    {
        // BeginInvoke runs SetLoading on the form's UI thread, passing true whenever CanReload is
        // false.
        this.BeginInvoke((Action)(() => SetLoading(!args.CanReload)));
    }
}
