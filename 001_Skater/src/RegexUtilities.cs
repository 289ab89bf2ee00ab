/*
 * The type of the main window's regexHelper field, which is created and never used, so the class
 * has no members.
 */
namespace LinkedInCompanyExtractor
{
    public class RegexUtilities
    {
    }
}
