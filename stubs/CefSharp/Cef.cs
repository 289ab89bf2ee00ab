/*
 * Stand-in for CefSharp (the embedded Chromium): the global Cef class and its settings. There is
 * no Chromium to start or stop here, so Initialize only answers true and Shutdown does nothing;
 * the version strings name the CefSharp 75 release the programs were built against.
 */
using System.Threading.Tasks;

namespace CefSharp
{
    public static class Cef
    {
        /// <summary>Runs work handed to "the CEF UI thread" (here: the thread pool).</summary>
        public static TaskFactory UIThreadTaskFactory { get; } = new TaskFactory();

        public static string ChromiumVersion => "75.0.3770.100";
        public static string CefVersion => "75.1.14+gc81164e+chromium-75.0.3770.100";
        public static string CefSharpVersion => "75.1.142";

        /// <summary>Returns true: the stand-in needs no start-up.</summary>
        public static bool Initialize(CefSettings settings)
        {
            return true;
        }

        public static void Shutdown()
        {
        }
    }

    /// <summary>Start-up settings (the programs set none).</summary>
    public class CefSettings
    {
    }
}
