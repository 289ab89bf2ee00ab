using System.IO;
using System.Linq;
using CefSharp;
using Xunit;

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

// The checks both programs' capture filters must pass; each test project names its filter.
public abstract class ResponseFilterTests
{
    protected abstract IResponseFilter Create(Stream capture);

    [Fact]
    public void PassesBodyThroughAndCopiesItAcrossSeveralCalls()
    {
        byte[] body = Enumerable.Range(0, 10000).Select(i => (byte)(i * 7)).ToArray();
        var capture = new MemoryStream();
        IResponseFilter filter = Create(capture);

        Assert.True(filter.InitFilter());
        byte[] toBrowser = ResponseFilterRun.Run(filter, body, 4096, out int calls, out FilterStatus status);

        Assert.Equal(FilterStatus.Done, status);
        Assert.Equal(3, calls);
        Assert.Equal(body, toBrowser);
        Assert.Equal(body, capture.ToArray());
    }

    [Fact]
    public void EmptyBodyOrFailedCopyEndsWithNothingConsumed()
    {
        var closed = new MemoryStream();
        closed.Dispose();
        IResponseFilter filter = Create(closed);

        Assert.Equal(FilterStatus.Done, filter.Filter(null, out long read, new MemoryStream(new byte[16]), out long written));
        Assert.Equal(0, read + written);
        Assert.Equal(FilterStatus.Done, filter.Filter(new MemoryStream(new byte[8]), out read, new MemoryStream(new byte[16]), out written));
        Assert.Equal(0, read + written);
    }
}
