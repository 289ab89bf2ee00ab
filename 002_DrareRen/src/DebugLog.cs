/*
 * Appends captured page texts to files in the data folder, for looking at what the browser
 * received. _degbug picks the level the capture code asks for: 0 writes nothing, 2 every long text,
 * 3 only the texts that matched a pattern.
 */
using System;
using System.IO;
using System.Text;

public static class DebugLog
{
    public static int _degbug;

    private static readonly object fileLock = new object();

    /// <summary>
    /// Appends one text, with the time before it, to the debug file.
    /// </summary>
    public static void WriteText(string text)
    {
        Append("Debug.txt", text);
    }

    /// <summary>
    /// Appends one payload, with the time before it, to the payload file.
    /// </summary>
    public static void WritePayload(string text)
    {
        Append("Payload.txt", text);
    }

    private static void Append(string fileName, string text)
    {
        try
        {
            lock (fileLock)
            {
                File.AppendAllText(CrawlerForm.GetDataFilePath(fileName), "[" + DateTime.Now.ToString("s") + "] " + text + Environment.NewLine, Encoding.UTF8);
            }
        }
        catch (Exception)
        {
        }
    }
}
