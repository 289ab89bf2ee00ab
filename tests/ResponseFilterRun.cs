using System.IO;
using CefSharp;

// Feeds a response body through a response filter the way the browser does: each call gets the
// unread rest of the body and a fresh output buffer of a fixed size. Shared by both test projects.
static class ResponseFilterRun
{
    public static byte[] Run(IResponseFilter filter, byte[] body, int room, out int calls, out FilterStatus status)
    {
        var toBrowser = new MemoryStream();
        int offset = 0;
        calls = 0;
        do
        {
            var output = new MemoryStream(new byte[room]);
            status = filter.Filter(new MemoryStream(body, offset, body.Length - offset), out long read, output, out long written);
            toBrowser.Write(output.ToArray(), 0, (int)written);
            offset += (int)read;
            calls++;
        } while (status == FilterStatus.NeedMoreData);
        return toBrowser.ToArray();
    }
}
