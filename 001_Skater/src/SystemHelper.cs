/*
 * Helpers the main window calls for the machine and for its settings. ReadConfig, WriteConfig and
 * Activate go to the crawler object of the open main window (ActiveForm), the same one the form's
 * own code asks, so settings land in the same files and the licence answer is the crawler's.
 */
using System.Net.NetworkInformation;

public partial class MainForm
{
    private static class SystemHelper
    {
        /// <summary>1 when the machine has a working network connection, else 0.</summary>
        public static int IsInternetAvailable()
        {
            return NetworkInterface.GetIsNetworkAvailable() ? 1 : 0;
        }

        public static string ReadConfig(string app, string name, string def, int len, string path)
        {
            return ActiveForm.crawler.ReadConfig(app, name, def, len, path);
        }

        public static void WriteConfig(string app, string name, string value, string path)
        {
            ActiveForm.crawler.WriteConfig(app, name, value, path);
        }

        public static int Activate()
        {
            return ActiveForm.crawler.Activate();
        }
    }
}
