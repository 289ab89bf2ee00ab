using System;
using System.Threading.Tasks;
using CefSharp;
using CefSharp.WinForms;
using Xunit;

// Every page query of a crawl goes through FrameExtensions: a bad frame or a failed script must
// reach the caller as an exception, never as a made-up result.
public class FrameExtensionsTests
{
    [Fact]
    public async Task NullFrameIsRejected()
    {
        await Assert.ThrowsAsync<ArgumentException>(() => FrameExtensions.ElementExistsByIdAsync(null, "id"));
    }

    [Fact]
    public async Task FailedScriptThrowsTheEnginesMessage()
    {
        using (var browser = new ChromiumWebBrowser("about:blank"))
        {
            IFrame frame = browser.GetMainFrame();
            string engineMessage = (await frame.EvaluateScriptAsync("1", "about:blank", 1)).Message;

            var error = await Assert.ThrowsAsync<Exception>(() => frame.ElementExistsByIdAsync("id"));
            Assert.Equal(engineMessage, error.Message);
            error = await Assert.ThrowsAsync<Exception>(() => frame.GetPageSourceAsync());
            Assert.Equal(engineMessage, error.Message);
        }
    }
}
