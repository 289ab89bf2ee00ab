public partial class MainForm
{
    private static class SystemHelper
    {
        public static int IsInternetAvailable() { return 0; }
        public static string ReadConfig(string app, string name, string def, int len, string path) { return def; }
        public static void WriteConfig(string app, string name, string value, string path) { }
        public static int Activate() { return 0; }
    }
}
