using System.IO;
using System.Linq;
using CefSharp;
using Xunit;

// TeeResponseFilter is how a captured page payload reaches 002: the browser gets the body
// unchanged while the same bytes land in the capture stream.
public class TeeResponseFilterTests
{
    [Fact]
    public void PassesBodyThroughAndCopiesItAcrossSeveralCalls()
    {
        byte[] body = Enumerable.Range(0, 10000).Select(i => (byte)(i * 7)).ToArray();
        var capture = new MemoryStream();
        IResponseFilter filter = new TeeResponseFilter(capture);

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
        IResponseFilter filter = new TeeResponseFilter(closed);

        Assert.Equal(FilterStatus.Done, filter.Filter(null, out long read, new MemoryStream(new byte[16]), out long written));
        Assert.Equal(0, read + written);
        Assert.Equal(FilterStatus.Done, filter.Filter(new MemoryStream(new byte[8]), out read, new MemoryStream(new byte[16]), out written));
        Assert.Equal(0, read + written);
    }
}
