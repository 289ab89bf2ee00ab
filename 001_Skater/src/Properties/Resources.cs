/*
 * The images the main window puts on its view buttons and on the register button. The pictures
 * themselves are not part of the project, so each name hands out a blank (transparent) 16 x 16
 * placeholder of its own.
 */
using System.Drawing;

namespace LinkedInCompanyExtractor.Properties
{
    internal static class Resources
    {
        internal static Bitmap google { get; } = new Bitmap(16, 16);
        internal static Bitmap grid_16 { get; } = new Bitmap(16, 16);
        internal static Bitmap linkedin_16 { get; } = new Bitmap(16, 16);
        internal static Bitmap registered { get; } = new Bitmap(16, 16);
        internal static Bitmap Registration { get; } = new Bitmap(16, 16);
    }
}
