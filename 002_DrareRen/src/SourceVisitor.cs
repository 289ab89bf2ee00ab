/*
 * Receives the source text of a frame from CefSharp (IFrame.GetSource) and hands it to the
 * BrowserPanel that asked for it, which routes it by its mode in ProcessSource.
 */
using CefSharp;

public class SourceVisitor : IStringVisitor
{
    private BrowserPanel panel;

    public SourceVisitor(BrowserPanel panel)
    {
        this.panel = panel;
    }

    public void Visit(string str)
    {
        this.panel.ProcessSource(str);
    }

    public void Dispose()
    {
    }
}
