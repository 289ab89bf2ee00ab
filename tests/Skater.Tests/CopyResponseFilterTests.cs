using System.IO;
using CefSharp;

// CopyResponseFilter is how a captured page payload reaches 001: the browser gets the body
// unchanged while the same bytes land in the capture stream.
public class CopyResponseFilterTests : ResponseFilterTests
{
    protected override IResponseFilter Create(Stream capture) => new CopyResponseFilter(capture);
}
