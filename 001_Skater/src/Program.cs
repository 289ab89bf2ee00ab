/*
 * Starts the program: one browser engine for the whole process, then the main window.
 */
using System;
using System.Windows.Forms;
using CefSharp;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Cef.Initialize(new CefSettings());
        Application.Run(new MainForm());
    }
}
