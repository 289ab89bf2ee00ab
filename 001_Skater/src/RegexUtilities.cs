namespace LinkedInCompanyExtractor
{
    public class RegexUtilities
    {
    }
}
