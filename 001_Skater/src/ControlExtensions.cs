/*
 * Adds an extension method to every Windows Forms control that runs an action on the thread owning
 * the control's handle.
 */
using System;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using JsonTool;

public static class ControlExtensions
{
    public static void InvokeOnControlThread(this Control control, Action action)
    {
        // BeginInvoke returns without waiting, so a worker thread continues before the action
        // runs; on the owning thread the action runs at once.
        if (control.InvokeRequired)
            control.BeginInvoke(action);
        else
            action();
    }
}
