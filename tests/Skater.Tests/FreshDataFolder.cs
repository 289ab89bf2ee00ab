using System;
using System.IO;

// The window tests share the program's data folder, CrawlerData in the common application data
// folder: each test starts and ends with it gone, so no test sees another's settings or files.
public abstract class FreshDataFolder : IDisposable
{
    protected static readonly string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CrawlerData");

    protected FreshDataFolder() => Empty();

    public void Dispose() => Empty();

    static void Empty()
    {
        if (Directory.Exists(DataFolder))
            Directory.Delete(DataFolder, true);
    }
}
