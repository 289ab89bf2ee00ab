using System.Collections.Generic;
using System.Windows.Forms;

public class CrawlerSettings : Form
{
    private readonly MainForm owner;
    public string FilterText { get; set; } = "";
    public string SearchSuffix { get; set; } = "";
    public string ProfileFolder { get; set; } = "";
    public bool UseProfile { get; set; }
    public bool includefilter { get; set; }
    public bool containfilter { get; set; }
    public IEnumerable<string> dateRegexPatterns { get; set; } = new List<string>();
    public int countnum { get; set; }
    public int searchmode { get; set; }
    public int companysearchoptionsbox { get; set; }
    public string companyrawnames { get; set; } = "";
    public string companycatsdata { get; set; } = "";
    public string companydesignationsdata { get; set; } = "";
    public string companydesignationContain { get; set; } = "";
    public string companydesignationNotContain { get; set; } = "";
    public string companydomainnames { get; set; } = "";
    public string dateIndexPattern { get; set; } = "";
    public string companysearchnames { get; set; } = "";
    public string companysearchdesg { get; set; } = "";

    public CrawlerSettings(MainForm owner) { this.owner = owner; }
    public void ᥙ() { }
    public void GetSettingstoSingleton() { }
    public void Apply(bool UseProxy, int fixedDelay, bool ExportEnabled, int MaxPages, bool SaveHistory, int delayMode, int minDelay, int maxDelay, bool UseSecondaryAccount, bool UseHeadless, bool SkipDuplicates, bool FilterEnabled, bool SaveImages, int PageSizeIndex, int PageLimit, int MaxDelay, int WaitSeconds, bool ExcludeEmpty, int ColumnWidth, int ColumnOffset, int MaxRows, int MinRows, string FilterText, bool AutoScroll, int BatchSize, int ScrollCount) { }
    public void GetSettings(ref bool UseProxy, ref int fixedDelay, ref bool ExportEnabled, ref int MaxPages, ref bool SaveHistory, ref int delayMode, ref int minDelay, ref int maxDelay, ref bool UseSecondaryAccount, ref bool UseHeadless, ref bool SkipDuplicates, ref bool FilterEnabled, ref bool SaveImages, ref int PageSizeIndex, ref int PageLimit, ref int MaxDelay, ref int WaitSeconds, ref bool ExcludeEmpty, ref int ColumnWidth, ref int ColumnOffset, ref int MaxRows, ref int MinRows, ref bool AutoScroll, ref int BatchSize, ref int ScrollCount) { }
}
