using System.Drawing;

namespace LinkedInCompanyExtractor.Properties
{
    internal static class Resources
    {
        internal static Bitmap google => null;
        internal static Bitmap grid_16 => null;
        internal static Bitmap linkedin_16 => null;
        internal static Bitmap registered => null;
        internal static Bitmap Registration => null;
    }
}
