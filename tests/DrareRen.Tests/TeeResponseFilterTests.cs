using System.IO;
using CefSharp;

// TeeResponseFilter is how a captured page payload reaches 002: the browser gets the body
// unchanged while the same bytes land in the capture stream.
public class TeeResponseFilterTests : ResponseFilterTests
{
    protected override IResponseFilter Create(Stream capture) => new TeeResponseFilter(capture);
}
