/*
 * Starts the program: the data files the window reads by relative name sit beside the executable,
 * so that folder becomes the current one; then one browser engine for the whole process, the main
 * window in its default edition, and the engine shut down when the window has closed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CefSharp;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        Cef.Initialize(new CefSettings());
        Application.Run(new CrawlerForm());
        Cef.Shutdown();
    }
}
