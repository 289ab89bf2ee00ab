/*
 * Stand-in for CefSharp (the embedded Chromium): the namespaces CefSharp.Handler and
 * CefSharp.Structs, which the programs import but use nothing from. A namespace only exists in a
 * compiled library through a type, so each holds one internal marker class and nothing else.
 */
namespace CefSharp.Handler
{
    internal static class NamespaceMarker
    {
    }
}

namespace CefSharp.Structs
{
    internal static class NamespaceMarker
    {
    }
}
