/*
 * The images the forms draw on buttons and splitter handles. The pictures themselves are not part
 * of the project, so each name hands out a blank (transparent) 16 x 16 placeholder of its own.
 */
using System.Drawing;

namespace LinkedinLeadExtractor.Properties
{
    internal static class Resources
    {
        internal static Bitmap SplitterRight { get; } = new Bitmap(16, 16);
        internal static Bitmap restore { get; } = new Bitmap(16, 16);
        internal static Bitmap Splitter { get; } = new Bitmap(16, 16);
        internal static Bitmap nav_plain_red { get; } = new Bitmap(16, 16);
        internal static Bitmap nav_plain_green { get; } = new Bitmap(16, 16);
        internal static Bitmap grid_16 { get; } = new Bitmap(16, 16);
        internal static Bitmap internet_explorer { get; } = new Bitmap(16, 16);
        internal static Bitmap nav_left_green { get; } = new Bitmap(16, 16);
        internal static Bitmap nav_right_green { get; } = new Bitmap(16, 16);
        internal static Bitmap @remove { get; } = new Bitmap(16, 16);
    }
}
