/*
 * Takes page payloads as they arrive in the embedded browser and turns them into one profile
 * report for the host form. A payload handler checks for an access-denied signal, cuts a JSON
 * block out of the text between known markers, and resets the shared field set with ResetCaches.
 * It then walks the JSON with the node processors to fill dozens of string fields, and adds a
 * profile link, a code and keywords taken from CurrentProfile and the address box. When a
 * completion or error marker has been set, it sends the report once and sets SendProfileToClient
 * so later payloads are ignored. IsBusy and sleep-and-DoEvents polling keep handlers from
 * overlapping on the shared fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using System.Data;
using System.Threading;
using JsonTool;
using Newtonsoft.Json.Linq;
using System.Text.RegularExpressions;
using System.Collections.Concurrent;
using System.Globalization;

public partial class BrowserPanel : UserControl
{
    /// <summary>
    /// Owning form, used to read settings, show status text, pass messages to the user and receive
    /// the finished report.
    /// </summary>
    private CrawlerForm Host;
    private string Slot1Dates;
    private string Slot1Duration;
    private string Slot1Company;
    private string Slot2Dates;
    private string Slot2Duration;
    private string Slot2Company;
    private string Slot3Dates;
    private string Slot3Duration;
    private string Slot3Company;
    private string Column1Label;
    private string Column1Duration;
    private string Column1Company;
    private string Column2Label;
    private string Column2Duration;
    private string Column2Company;
    private string Column3Label;
    private string Column3Duration;
    private string Column3Company;
    private const int StateIdle = 1;
    private const int StateLoading = 2;
    private const int StateReady = 3;
    private int PrimaryLevel;
    private int PrimaryIndex;
    private bool IsFlaggedRecord;
    private bool IsCaptured;
    private bool IsWaitingForPage;
    private bool IsPageLoaded;
    private int ScrollStep;
    private int ScrollDelay;
    private Thread LoaderThread;
    private Thread ProbeThread;
    private bool IsDisposed;
    private bool IsMergeEnabled;
    private IWinFormsWebBrowser Browser;
    /// <summary>
    /// Once true, both payload handlers return straight away without parsing. ResetCaches is the
    /// only place shown that sets it back to false.
    /// </summary>
    public bool SendProfileToClient;
    /// <summary>
    /// Set from the debug setting in the constructor to 1, 2 or 3, and otherwise left at 0. Only
    /// value 1 is checked here: together with a ResponseBuffer longer than 1000 characters, it
    /// makes both handlers dump the raw response through DebugLog.WriteText.
    /// </summary>
    public int _degbug;
    private string ProfileUrl;
    private string ProfileHtml;
    private string ProfileJson;
    private string ProfileTitle;
    /// <summary>
    /// Static handle to the panel, overwritten by each constructor call, so it always points at the
    /// most recently created instance.
    /// </summary>
    public static BrowserPanel _CBDFMainInstance;
    private bool IsDirty;
    private bool IsHidden;
    private const string EmailPattern = "([a-zA-Z0-9_\\-\\.]+)@([a-zA-Z0-9_\\-\\.]+)\\.([a-zA-Z]{2,5})";
    /// <summary>
    /// Set true when the cut-out block, including the retry cut, is not valid JSON, and set false
    /// once a block parses. ResetCaches also clears it.
    /// </summary>
    private bool IsFetchFailed;
    /// <summary>
    /// Set for capture-shaped payloads and for the second and third alternate markers. When set,
    /// the cut starts at the start marker itself rather than after it, the JSON goes through
    /// ProcessObject instead of ParseRecordNode, and the report is sent with the partial notice.
    /// ResetCaches does not clear it.
    /// </summary>
    private bool IsPartial;
    private bool IsCancelled;
    /// <summary>
    /// Counts automatic re-navigations in HandleAlternatePayload, which only navigates while this
    /// is below 1.
    /// </summary>
    private int ReloadAttempts;
    /// <summary>
    /// Guard for the shared parse fields. Each handler spins with Sleep and DoEvents while it is
    /// true, sets it for its own run, and clears it on the exit paths shown.
    /// </summary>
    private bool IsBusy;
    private bool IsInitialized;
    /// <summary>
    /// Once a capture-shaped payload has been seen, HandleCapturedPayload skips the whole
    /// marker-extraction block for this and every later payload.
    /// </summary>
    private bool IsFromCapture;
    private int Generation;
    private string RawPayload;
    private int Revision;
    private long LastCheckTicks;
    private long LastSeenTicks;
    private bool HasKeywordMatch;
    private bool IsLoaded;
    private int MatchKind;
    private int CountKind;
    private bool IsSaved;
    private int CaptureDepth;
    private ChromiumWebBrowser ChromiumBrowser;
    private bool IsDocumentReady;
    private System.ComponentModel.IContainer Components;
    private ToolStripContainer ToolbarContainer;
    private Label StatusLabel;
    private Label ConsoleLabel;
    private ToolStrip Toolbar;
    private ToolStripButton BackButton;
    private ToolStripButton ForwardButton;
    private ToolStripTextBox AddressBox;
    private ToolStripButton GoButton;

    /// <summary>
    /// Win32 INI reader. It copies the value for a section and key into the byte buffer, or copies
    /// the default when the key is absent, and returns the number of characters copied.
    /// </summary>
    [DllImport("kernel32.dll")]
    private static extern int GetPrivateProfileString(
[MarshalAs(UnmanagedType.LPStr)] string lpApplicationName,
[MarshalAs(UnmanagedType.LPStr)] string lpKeyName,
[MarshalAs(UnmanagedType.LPStr)] string lpDefault,
byte[] lpReturnedString, int nSize,
[MarshalAs(UnmanagedType.LPStr)] string lpFileName);

    /// <summary>
    /// Filled only while empty and only when IsMergeEnabled is set. Its value comes from
    /// ExtractWords.
    /// </summary>
    private string Keywords = "";
    private string Categories = "";
    private string DateText = "";
    /// <summary>
    /// CompletionMarker and ErrorMarker are set during JSON parsing. If both are still empty after
    /// parsing, HandleCapturedPayload returns without sending anything.
    /// </summary>
    private string CompletionMarker = "";
    private string ErrorMarker = "";
    private string Categories2 = "";
    private string OriginUrl = "";
    private string CanonicalUrl = "";
    private string Aliases = "";
    private string AuthorEmail = "";
    private string Slot1Headline = "";
    private string Slot1Summary = "";
    private string CompanyName = "";
    private string Slot1Location = "";
    private string Slot1Industry = "";
    private string Slot2Headline = "";
    private string Slot2Summary = "";
    private string Slot2Industry = "";
    private string Slot2Location = "";
    private string Slot3Headline = "";
    private string Slot3Summary = "";
    private string Slot3Industry = "";
    private string Slot3Location = "";
    private string Column1Title = "";
    private string Column1Subtitle = "";
    private string Column1Note = "";
    private string Column1Location = "";
    private string Column2Title = "";
    private string Column2Subtitle = "";
    private string Column2Note = "";
    private string Column2Location = "";
    private string Column3Title = "";
    private string Column3Subtitle = "";
    private string Column3Note = "";
    private string Column3Location = "";
    private string AccountNumber = "";
    private string Banner = "";
    private string ProfileLink = "";
    private string AuthorText = "";
    private string outputBuffer = "";
    private string Authors = "";
    private string ProfileKind = "";
    private string CurrentProfile = "";
    /// <summary>
    /// The text before the first comma of CurrentProfile after the noise strings are removed. Each
    /// handler computes it only while it is empty.
    /// </summary>
    private string CleanedCode = "";
    private string ProjectText = "";
    private string Genre = "";
    private string Edition = "";
    private string ReportDate = "";
    private string linkOne = "";
    private string ExportFormat = "";
    private string CategoryName = "";
    private string ParsedFieldTwo = "";
    private string ParsedFieldThree = "";
    private string NoteSummary = "";
    private string FooterText = "";
    private string ParsedFieldSix = "";
    private string FooterText2 = "";
    private int Mode = 3;
    private readonly string[] DomainList = new string[] { UiText.DomainEntry };
    private string DefaultTemplate = UiText.DefaultTemplateText;
    /// <summary>
    /// Pattern used by ExtractUrls to find candidate links in page text.
    /// </summary>
    private readonly Regex ExtractRegex = new Regex(UiText.ExtractPattern);
    private object SyncRoot = new object();
    private string PendingJson = "";
    private string ProxyUser = "";
    private string ProxyPassword = "";
    private string ExtractedLinks = "";
    private string DefaultCulture = UiText.DefaultCultureName;
    private string LastError = "";
    private int startMonth = -1;
    private int startYear = -1;
    private int endMonth = -1;
    private int endYear = -1;
    private string FilterText = "";
    /// <summary>
    /// Node caches filled while walking JSON. ResetCaches clears Entries, NameMap, Counts, Groups
    /// and ExtraMap, while ContactMap and LinkMap are cleared only by ClearParsedFields.
    /// </summary>
    private ConcurrentDictionary<string, Entry>
    Entries = new ConcurrentDictionary<string, Entry>();
    private ConcurrentDictionary<string, NameEntry>
    NameMap = new ConcurrentDictionary<string, NameEntry>();
    private ConcurrentDictionary<string, CountRecord>
    Counts = new ConcurrentDictionary<string, CountRecord>();
    private ConcurrentDictionary<string, DetailEntry>
    Groups = new ConcurrentDictionary<string, DetailEntry>();
    private ConcurrentDictionary<string, ContactRecord>
    ContactMap = new ConcurrentDictionary<string, ContactRecord>();
    private ConcurrentDictionary<string, LinkRecord>
    LinkMap = new ConcurrentDictionary<string, LinkRecord>();
    private ConcurrentDictionary<string, ExtraRecord>
    ExtraMap = new ConcurrentDictionary<string, ExtraRecord>();
    private ConcurrentDictionary<int, string> LineCache = new ConcurrentDictionary<int, string>();
    /// <summary>
    /// Month names for the culture named in UiText. .NET returns 13 entries here, and the last one
    /// is an empty string.
    /// </summary>
    readonly string[] monthNames = new CultureInfo(UiText.MonthCultureName).DateTimeFormat.MonthNames;
    private string Keyword = "";
    private string CurrentIndexText = "";
    private string[] KnownHosts = new string[] {
    UiText.KnownHost1, UiText.KnownHost2, UiText.KnownHost3, UiText.KnownHost4, UiText.KnownHost5, UiText.KnownHost6,
    UiText.KnownHost7, UiText.KnownHost8, UiText.KnownHost9, UiText.KnownHost10, UiText.KnownHost11, UiText.KnownHost12 };
    private readonly object 
    LockObject = new object();
    /// <summary>
    /// Checked only for length: it must exceed 1000 characters for a debug dump to be written.
    /// </summary>
    private string ResponseBuffer = "";
    private string RequestBuffer = "";
    /// <summary>
    /// HandleCapturedPayload compares against this to drop a payload identical to the previous one.
    /// HandleAlternatePayload only records it.
    /// </summary>
    private string LastPayload = "";

    /// <summary>
    /// Disposes the browser control. IsDisposed is not set here.
    /// </summary>
    public void ReleaseBrowser()
    {
        Browser.Dispose();
    }

    /// <summary>
    /// Reads the debug level from the settings file, using the default "0" and a buffer size of 10,
    /// and registers this instance as the static one. ApplySettings runs last, after _degbug is
    /// known.
    /// </summary>
    public BrowserPanel(CrawlerForm inst)
    {
        InitializeComponent();
        Host = inst;
        _CBDFMainInstance = this;
        CurrentProfile = "";
        string debugSetting = Host.ReadSetting(
        UiText.SettingsSection, UiText.DebugSettingKey,
            "0",
            10, CrawlerForm.GetDataFilePath(UiText.SettingsFileName));
        if (debugSetting == "1")
        {
            _degbug = 1;
        }
        else if (debugSetting == "2")
        {
            _degbug = 2;
        }
        else if (debugSetting == "3")
        {
            _degbug = 3;
        }
        ApplySettings();
    }

    /// <summary>
    /// Returns the text that follows the start tag and ends at the end marker, or an empty string.
    /// The start marker must sit after position 0 and the end marker must be found, so a start
    /// marker at index 0 is rejected. The offset adds BetweenStartTag.Length to where
    /// BetweenStartMarker was found: with the start at 10, a tag length of 5 and the end at 20, the
    /// result is Substring(15, 5).
    /// </summary>
    internal string ExtractBetweenMarkers(string str)
    {
        string semicolon = "";
        try
        {
            int startIndex = str.IndexOf(UiText.BetweenStartMarker);
            int tagLength = UiText.BetweenStartTag.Length;
            int endIndex = str.IndexOf(UiText.BetweenEndMarker);
            if ((startIndex > 0) && (endIndex > 0)
            && (endIndex - (startIndex + tagLength) > 0))
            {
                semicolon = str.Substring(
                startIndex + tagLength,
                endIndex - (startIndex + tagLength));
            }
        }
        catch (Exception ex)
        {
            return semicolon;
        }
        return semicolon;
    }

    /// <summary>
    /// Collects the regex matches one at a time, decodes the encoded colon, slash, dot and space,
    /// trims each match at a cut marker and removes the trailing noise, then joins the results with
    /// UrlSeparator. The joined string lives in filter.excludedText, and because Where is evaluated
    /// lazily, IsNotExcluded sees the values already added when it tests each later match. If
    /// anything throws, the links gathered so far are returned.
    /// </summary>
    private string ExtractUrls(string str)
    {
        ExclusionFilter filter = new ExclusionFilter();
        filter.excludedText = "";

        try
        {
            var ms = ExtractRegex.Matches(str).Cast<object>().Where(filter.IsNotExcluded);

            foreach (var value in ms)
            {
                var y = value.ToString().Replace(UiText.UrlPrefixNoise, "").Replace(UiText.EncodedColon, ":").Replace(UiText.EncodedSlash, "/").Replace(UiText.EncodedDot, ".").Replace(UiText.EncodedSpace, " ");
                if (y.Contains(UiText.UrlCutMarker))
                {
                    y = y.Substring(0, y.IndexOf(UiText.UrlCutIndexMarker));
                }
                else if(y.Contains(UiText.UrlCutMarker2))
                {
                    y = y.Substring(0, y.IndexOf(UiText.UrlCutIndexMarker2));
                }
                y = y.Replace(UiText.UrlTrailingNoise, "");

                filter.excludedText = filter.excludedText + (filter.excludedText == "" ? y : UiText.UrlSeparator + y);
            }
        }
        catch (Exception ex)
        {
            return filter.excludedText;
        }
        return filter.excludedText;

    }

    /// <summary>
    /// Removes every match of the removal pattern. IgnoreCase makes the match case-insensitive, and
    /// Singleline lets "." cross line breaks. If the pattern or the input makes Regex.Replace
    /// throw, the input is returned unchanged.
    /// </summary>
    private string RemoveMatches(string strings)
    {
        try
        {
            string str = UiText.RemovalPattern;
            return Regex.Replace(strings, str, "",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
        catch
        {
            return strings;
        }
    }

    /// <summary>
    /// Gathers words from the text that pass both exclusion checks, then filters them once more
    /// with IsNotContained and folds them into one string with JoinTrimmed, starting from an empty
    /// string. Null or empty input gives an empty string. Any exception is swallowed, and the
    /// result is then whatever the fold had assigned.
    /// </summary>
    private static string ExtractWords(string strings)
    {
        MatchExclusion exclusion = new MatchExclusion();
        if (string.IsNullOrEmpty(strings))
        {
            return "";
        }
        string email = "";
        exclusion.excludedValues = new List<string>();

        try
        {
            // Where is lazy over the foreach, so both exclusion checks see excludedValues as it
            // grows with each value already added.
            foreach (Match matched in
            new Regex(UiText.WordPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase)
            .Matches(strings)
            .Cast<Match>()
            .Where(exclusion.IsUnlistedFirst)
            .Where(exclusion.IsUnlistedSecond))
            {
                exclusion.excludedValues.Add(matched.Value);
            }

            email = exclusion.excludedValues
            .Where(DelegateCache.Instance.IsNotContained)
            .Aggregate(email, DelegateCache.Instance.JoinTrimmed);
        }

        catch (Exception ex)
        {
        }
        return email;
    }

    public void AppendLinks(string text)
    {
        var cleanedEmail = ExtractWords(RemoveMatches(text));

        if (!string.IsNullOrEmpty(cleanedEmail.Trim()))
        {
            string[] temp = cleanedEmail.Split(';');
            foreach (var s in temp)
            {
                if (!s.ToLower().Trim().EndsWith(UiText.IgnoredLinkSuffix) && !ExtractedLinks.Contains(s.ToLower()))
                {
                    if (ExtractedLinks == "")
                    {
                        ExtractedLinks = s.ToLower();
                    }

                    else
                    {
                        ExtractedLinks = ExtractedLinks + UiText.LinkSeparator + s.ToLower();
                    }

                }
            }

        }
    }
    /// <summary>
    /// True when every character passes DelegateCache's digit-or-dot test. An empty string also
    /// gives true, because All over no characters is true. A null string makes All throw, which
    /// gives false.
    /// </summary>
    private bool IsNumericText(string str)
    {
        try
        {
            return str.All(DelegateCache.Instance.IsDigitOrDotTest);

        }
        catch
        {
        }
        return false;
    }
    /// <summary>
    /// Clears the five summary fields that the send step in HandleCapturedPayload waits on,
    /// together with ContactMap and LinkMap.
    /// </summary>
    private void ClearParsedFields()
    {
        ContactMap.Clear();
        LinkMap.Clear();
        CategoryName = "";
        ParsedFieldTwo = "";
        ParsedFieldThree = "";
        NoteSummary = "";
        AuthorText = "";
    }
    /// <summary>
    /// Run before each parse so values from an earlier profile don't carry into the new report. It
    /// also clears SendProfileToClient, so the handlers accept payloads again. It leaves IsPartial,
    /// IsFromCapture, CurrentProfile, LastPayload, ContactMap, LinkMap and the five summary fields
    /// untouched.
    /// </summary>
    private void ResetCaches()
    {
        // -1 marks both tick stamps as not yet taken.
        LastSeenTicks = LastCheckTicks = -1L;
        Entries.Clear();
        LineCache.Clear();
        NameMap.Clear();
        Groups.Clear();
        ExtraMap.Clear();
        Counts.Clear();
        IsFetchFailed = false;
        SendProfileToClient = false;
        Keywords = "";
        Categories = "";
        ProjectText = "";
        DateText = "";
        CompletionMarker = "";
        ErrorMarker = "";
        Categories2 = "";
        OriginUrl = "";
        CanonicalUrl = "";
        Aliases = "";
        AuthorEmail = "";
        Slot1Headline = "";
        Slot1Summary = "";
        Slot1Industry = "";
        Slot2Headline = "";
        Slot2Summary = "";
        Slot2Dates = "";
        Slot2Duration = "";
        Slot2Company = "";
        Slot2Industry = "";
        Slot2Location = "";
        Slot3Headline = "";
        Slot3Summary = "";
        Slot3Dates = "";
        Slot3Duration = "";
        Slot3Company = "";
        Slot3Industry = "";
        Slot3Location = "";
        Column1Company = "";
        Column2Company = "";
        Column3Company = "";
        Column1Label = "";
        Column2Label = "";
        Column3Label = "";
        Column1Duration = "";
        Column2Duration = "";
        Column3Duration = "";
        Slot1Dates = "";
        Slot1Duration = "";
        Slot1Company = "";
        CompanyName = "";
        Slot1Location = "";
        Column1Title = "";
        Column1Subtitle = "";
        Column1Note = "";
        Column1Location = "";
        Column2Title = "";
        Column2Subtitle = "";
        Column2Note = "";
        Column2Location = "";
        Column3Title = "";
        Column3Subtitle = "";
        Column3Note = "";
        Column3Location = "";
        AccountNumber = "";
        Banner = "";
        ProfileLink = "";
        Authors = "";
        outputBuffer = "";
        PrimaryLevel = 0;
        PrimaryIndex = 0;
        CleanedCode = "";
        Genre = "";
        Edition = "";
        ReportDate = "";
        linkOne = "";
        ExtractedLinks = "";
        Keyword = "";
        IsSaved = false;
    }
    /// <summary>
    /// Returns false for any input that JToken.Parse rejects. Null is also rejected, because every
    /// exception is caught.
    /// </summary>
    private bool IsValidJson(string str)
    {
        try
        {
            Newtonsoft.Json.Linq.JToken.Parse(str);
        }
        catch (Newtonsoft.Json.JsonReaderException)
        {
            return false;
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Runs only while a page is awaited and not yet loaded. It polls IsDocumentReady every 100 ms
    /// and pumps messages, and cycles counts milliseconds, so it gives up after about 20 seconds
    /// (200 passes). If the page is still not loaded after that, it runs the pending script.
    /// </summary>
    private void WaitForPageLoad()
    {
        try
        {
            if (IsWaitingForPage && !IsPageLoaded)
            {
                var cycles = 0;
                while (cycles < 20000 && !IsDocumentReady)
                {
                    Thread.Sleep(100);
                    cycles += 100;
                    Application.DoEvents();
                }
                if (!IsPageLoaded && HasScrollStep())
                {
                    ScrollThroughPage();
                }
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Parses valid JSON, walks its members, releases the JsonObject and then builds both
    /// summaries. Invalid JSON and any exception leave all state unchanged.
    /// </summary>
    private void ProcessJsonPayload(string response)
    {
        try
        {
            if (IsValidJson(response))
            {
                JsonTool.JsonObject jsonO = new JsonTool.JsonObject(response);

                ProcessObjectMembers(jsonO, "", "");

                jsonO.Dispose();
                jsonO = null;

                BuildSubGroupSummary();
                BuildNoteSummary();
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Same as ProcessJsonPayload, but runs ProcessObject over the same JSON before
    /// ProcessObjectMembers.
    /// </summary>
    private void ProcessJsonPayloadWithLinks(string response)
    {
        try
        {
            if (IsValidJson(response))
            {
                JsonTool.JsonObject jsonO = new JsonTool.JsonObject(response);
                ProcessObject(jsonO, "", "");
                ProcessObjectMembers(jsonO, "", "");

                jsonO.Dispose();
                jsonO = null;

                BuildSubGroupSummary();
                BuildNoteSummary();
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Main handler for a captured response. It drops duplicates, waits for any running handler,
    /// parses a record, then either takes the capture-shaped path or cuts JSON out between markers,
    /// derives contact and code text, and sends the report once a completion or error marker
    /// exists.
    /// </summary>
    private void HandleCapturedPayload(string response)
    {
        try
        {
            if (IsDisposed)
            {
                IsBusy = false;
                return;
            }
            // An identical repeat returns here before IsBusy is touched.
            if (LastPayload.Equals(response))
            {
                return;
            }
            LastPayload = response;
            int extraCyclesWait1 = 0;
            // Because DoEvents pumps messages, another handler call can start and finish during
            // this wait.
            while (IsBusy)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
            if (SendProfileToClient)
            {
                IsBusy = false;
                return;
            }
            IsBusy = true;
            bool isJson = true;
            Host.UpdateStatusBar(UiText.StatusProcessing);
            if (string.IsNullOrEmpty(response))
            {
                Host.UpdateStatusBar(UiText.StatusEmptyResponse);
                IsBusy = false;
                return;
            }
            WaitForPageLoad();
            try
            {
                Host.UpdateStatusBar(UiText.StatusReadingRecord);
                // First pass over a payload that starts as JSON. ResetCaches is not called before
                // this pass.
                if (response.StartsWith(UiText.JsonStart))
                {
                    JsonTool.JsonObject jsonO = new JsonTool.JsonObject(response);
                    ProcessRecord(jsonO, "", "");
                }
            }
            catch
            {
            }
            Host.UpdateStatusBar(UiText.StatusRecordRead);

            // A capture-shaped payload is taken only while neither marker is set. ResetCaches runs
            // before the second ProcessRecord, which throws away what the first pass filled.
            // Setting IsFromCapture here means the marker block below is skipped.
            if (CompletionMarker == "" && ErrorMarker == "" &&
            response.StartsWith(UiText.CapturePrefix) &&
            response.EndsWith(UiText.CaptureSuffix))
            {
                IsFromCapture = true;
                if (IsValidJson(response))
                {
                    try
                    {
                        JsonTool.JsonObject jsonO = new JsonTool.JsonObject(response);
                        ResetCaches();
                        ProcessRecord(jsonO, "", "");
                        jsonO.Dispose();
                        jsonO = null;
                        jsonO = null;
                    }
                    catch
                    {
                    }
                }
                IsPartial = true;
            }

            // Derives CleanedCode from CurrentProfile by stripping the noise strings and keeping
            // the text before the first comma, so "abc, def" gives "abc". If there is no comma,
            // IndexOf returns -1, Substring throws, and CleanedCode stays empty.
            if (CleanedCode == "" && response.Contains(UiText.ContactMarker))
            {
                if (CleanedCode == "")
                {
                    try
                    {
                        string cleanedProfile = CurrentProfile;

                        cleanedProfile = cleanedProfile.Replace(UiText.ProfileNoise1, "").Replace(UiText.ProfileNoise2, "").Replace(UiText.ProfileNoise3, "")
                        .Replace(UiText.ProfileNoise4, "").Replace(UiText.ProfileNoise5, "").Replace(UiText.ProfileNoise6, "");
                        CleanedCode = cleanedProfile.Substring(0, cleanedProfile.IndexOf(',')).Trim();
                    }
                    catch
                    {
                    }
                }
                // The address box text is used only if it is set, is not the placeholder, differs
                // from CurrentProfile, and ProfileLink is still empty.
                var addressText = AddressBox.Text.Trim();
                if (addressText != "" &&
                    addressText != UiText.AddressPlaceholder &&
                    CurrentProfile != addressText &&
                        ProfileLink == "")
                {
                    try
                    {
                        ProfileLink = addressText;

                        if (ProjectText == "")
                        {
                            string cleanedLink = ProfileLink.Replace(UiText.ContactNoise1, "").Replace(UiText.ContactNoise2, "").Replace(UiText.ContactNoise3, "").Replace(UiText.ContactNoise4, "");
                            // If the cleaned text has no comma, the resulting exception skips
                            // every later step in this try block.
                            ProjectText = cleanedLink.Substring(0, cleanedLink.IndexOf(','))
                            .Trim();
                        }
                        // A ProjectText equal to CleanedCode is treated as no project and cleared.
                        if (!(CleanedCode.Equals("")) && CleanedCode == ProjectText)
                        {
                            ProjectText = "";
                        }

                        if (ProfileLink.Contains(UiText.ContactFixMarker1))
                        {
                            ProfileLink = ProfileLink.Replace(
                            UiText.ContactFixFrom1, UiText.ContactFixTo1);
                        }
                        if (ProfileLink.Contains(UiText.ContactFixMarker2))
                        {
                            ProfileLink = ProfileLink.Replace(
                            UiText.ContactFixFrom2, UiText.ContactFixTo2);
                        }

                        // Cuts ProfileLink at the first comma and appends "/", so "abc, def"
                        // becomes "abc/".
                        if (ProfileLink.Contains(","))
                        {
                            ProfileLink = ProfileLink.Substring(
                            0, ProfileLink.IndexOf(',')).Trim() + "/";
                        }
                    }
                    catch
                    {
                    }
                }
            }
            if (_degbug == 1 && ResponseBuffer.Length > 1000)
            {
                DebugLog.WriteText(response);
            }

            if (!IsFromCapture)
            {

                string secondaid_id = UiText.ProfileStartMarker;
                string marker_id = UiText.ProfileEndMarker;
                // Access is treated as denied only when the regex group holds the denied value and
                // the profile start marker is absent. The user is told, and nothing is parsed.
                if (Regex.Match(response, UiText.AccessPattern, RegexOptions.IgnoreCase)
                    .Groups[UiText.AccessGroup].Value
                    .Contains(UiText.AccessDeniedValue)
                    && !response.Contains(secondaid_id))
                {
                    Host.UpdateStatusBar(UiText.StatusAccessDenied);
                    Host.HandleMessage(
                    UiText.AccessMessageStart + DomainList?.ToString() + UiText.AccessMessageMiddle +
                    Environment.NewLine + Environment.NewLine +
                    UiText.AccessNotice + Environment.NewLine + Environment.NewLine +
                    UiText.AccessHint + Environment.NewLine + Environment.NewLine +
                    UiText.AccessFooter);
                    IsBusy = false;
                    return;
                }
                // Fallback markers. AltMarker1 changes only the start marker and marks the text as
                // not JSON. AltMarker2 changes both markers and sets IsPartial. AltMarker3 changes
                // both and sets IsPartial. Without any of them, processing stops.
                if (!response.Contains(secondaid_id))
                {
                    if (response.Contains(UiText.AltMarker1))
                    {
                        isJson = false;
                        secondaid_id = UiText.AltStart1;
                    }
                    else if (response.Contains(UiText.AltMarker2))
                    {
                        isJson = false;
                        secondaid_id = UiText.AltStart2;
                        marker_id = UiText.AltEnd2;
                        int startIndex2 = response.IndexOf(secondaid_id);

                        int endIndex2 = (secondaid_id == UiText.WholeBodyStart
                        && response.EndsWith("}")) ? response.Length : response.IndexOf(marker_id, startIndex2);
                        // A missing end marker makes IndexOf return -1, which is below the start,
                        // so the fallback end marker is used instead.
                        if (endIndex2 < startIndex2)
                        {
                            marker_id = UiText.AltEnd2Fallback;
                        }
                        IsPartial = true;
                    }
                    else if (response.Contains(UiText.AltMarker3))
                    {
                        IsPartial = true;
                        secondaid_id = UiText.AltStart3;
                        marker_id = UiText.AltEnd3;
                    }

                    else
                    {
                        Host.UpdateStatusBar(UiText.StatusNoProfileData);
                        IsBusy = false;
                        return;
                    }
                }


                // Without IsPartial the cut begins after the start marker. With it, the cut
                // includes the marker. For a marker at index 100 with length 8, the cut begins at
                // 108 or at 100.
                int startIndex = secondaid_id.Length;
                if (IsPartial)
                {
                    startIndex = 0;
                }
                int messageBegin = response.IndexOf(secondaid_id) + startIndex;
                // For WholeBodyStart2 and a response ending in "}", the cut runs to the end of the
                // response instead of to an end marker.
                int messageEnd = (secondaid_id == UiText.WholeBodyStart2 && response.EndsWith("}"))
                    ? response.Length : response.IndexOf(marker_id, messageBegin);

                // Also catches a missing end marker, since IndexOf then returns -1.
                if (messageEnd < messageBegin)
                {
                    Host.UpdateStatusBar(UiText.StatusBadRange);
                    IsBusy = false;
                    return;
                }
                try
                {
                    string response1 = response.Substring(messageBegin, messageEnd - messageBegin);

                    if (string.IsNullOrEmpty(response1))
                    {
                        IsBusy = false;
                        return;
                    }
                    Host.UpdateStatusBar(UiText.StatusValidating);

                    if (!IsValidJson(response1))
                    {
                        // A second cut from RetryStart is tried only when no fallback marker
                        // cleared isJson and the response holds RetryMarker. Every other invalid
                        // block marks the fetch as failed.
                        if (isJson && response.Contains(UiText.RetryMarker))
                        {
                            secondaid_id = UiText.RetryStart;
                            messageBegin = response.IndexOf(secondaid_id) + secondaid_id.Length;
                            messageEnd = response.IndexOf(marker_id, messageBegin);
                            if (messageEnd < messageBegin)
                            {
                                Host.UpdateStatusBar(UiText.StatusRetryBadRange);
                                IsBusy = false;
                                return;
                            }
                            response1 = response.Substring(messageBegin, messageEnd - messageBegin);
                            if (string.IsNullOrEmpty(response1))
                            {
                                IsBusy = false;
                                return;
                            }
                            if (!IsValidJson(response1))
                            {
                                IsFetchFailed = true;
                                IsBusy = false;
                                return;
                            }
                        }
                        else
                        {
                            IsFetchFailed = true;
                            IsBusy = false;
                            return;
                        }
                    }
                    IsFetchFailed = false;
                    JsonTool.JsonObject jsonO1 = new JsonTool.JsonObject(response1);
                    // The partial path resets, walks the JSON with ProcessObject, releases it and
                    // waits briefly. The full path resets and hands the root to ParseRecordNode.
                    if (IsPartial)
                    {
                        ResetCaches();
                        ProcessObject(jsonO1, "", "");
                        jsonO1.Dispose();
                        jsonO1 = null;
                        extraCyclesWait1 = 0;
                        WaitForDocumentReady();
                    }
                    else
                    {
                        ResetCaches();
                        ParseRecordNode(jsonO1, "");
                    }
                    try
                    {
                        // The project text is cut from the parsed block between the project
                        // markers, starting at ProjectStartTag's length past ProjectStart. If a
                        // marker is missing, the exception leaves ProjectText as it was.
                        if (response1.IndexOf(UiText.ProjectMarker) >= 0)
                        {
                            messageBegin = response1.IndexOf(UiText.ProjectStart) + UiText.ProjectStartTag.Length;
                            messageEnd = response1.IndexOf(UiText.ProjectEnd, messageBegin);
                            ProjectText = response1.Substring(messageBegin, messageEnd - messageBegin);
                        }
                    }
                    catch
                    {
                    }
                }
                catch (Exception)
                {
                    IsBusy = false;
                    return;
                }
                // A recruiter-kind profile gets a completion marker even when parsing set none,
                // which lets the send step run.
                if (ProfileKind == UiText.RecruiterKind && string.IsNullOrEmpty(CompletionMarker))
                {
                    CompletionMarker = UiText.RecruiterCompletion;
                }

                if ((string.IsNullOrEmpty(Keywords))
                && IsMergeEnabled)
                {
                    // Keyword text comes from two evaluated sources, or from the whole response
                    // when both are empty. The result is then run through ExtractWords a second
                    // time together with the existing Keywords.
                    var text = EvaluateText(UiText.KeywordSource1) + EvaluateText(UiText.KeywordSource2);
                    var innerText = ExtractWords(text != "" ? text : response);
                    var searchText = ExtractWords(Keywords + " " + innerText);
                    Keywords = searchText;
                }

                string leadingPart = "";
                try
                {
                    string cleaned = CurrentProfile;
                    // Second derivation, using the CodeNoise set. leadingPart is the text before the
                    // first comma. When it is not numeric it replaces ProjectText, and any value
                    // set earlier is overwritten. It is cleared again when it equals CleanedCode.
                    cleaned = cleaned.Replace(UiText.CodeNoise1, "").Replace(UiText.CodeNoise2, "").Replace(UiText.CodeNoise3, "")
                        .Replace(UiText.CodeNoise4, "").Replace(UiText.CodeNoise5, "").Replace(UiText.CodeNoise6, "");
                    if (CleanedCode == "")
                    {
                        CleanedCode = cleaned.Substring(0, cleaned.IndexOf(',')).Trim();
                    }
                    leadingPart = cleaned.Substring(0, cleaned.IndexOf(',')).Trim();
                    if (!IsNumericText(leadingPart))
                    {
                        ProjectText = cleaned.Substring(0, cleaned.IndexOf(',')).Trim();
                    }
                    if (CleanedCode == ProjectText)
                    {
                        ProjectText = "";
                    }
                }
                catch
                {
                }

                // The profile link is taken from CurrentProfile only when its leading part is
                // non-numeric and no profile link exists yet. Unlike the address-box path, no "/"
                // is appended after the cut.
                if (leadingPart != "" && !IsNumericText(leadingPart) && ProfileLink == "")
                {
                    try
                    {
                        ProfileLink = CurrentProfile;
                        if (ProfileLink.Contains(UiText.ContactSwapMarker1))
                        {
                            ProfileLink = ProfileLink.Replace(UiText.ContactSwapFrom1, UiText.ContactSwapTo1);
                        }
                        if (ProfileLink.Contains(UiText.ContactSwapMarker2))
                        {
                            ProfileLink = ProfileLink.Replace(UiText.ContactSwapFrom2, UiText.ContactSwapTo2);
                        }
                        if (ProfileLink.Contains(UiText.ContactSwapMarker3))
                        {
                            ProfileLink = ProfileLink.Replace(UiText.ContactSwapFrom3, UiText.ContactSwapTo3);
                        }
                        if (ProfileLink.Contains(","))
                        {
                            ProfileLink = ProfileLink.Substring(0, ProfileLink.IndexOf(',')).Trim();
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // With neither marker set, nothing is sent and the handler waits for a later payload.
            if (ErrorMarker == "" && CompletionMarker == "")
            {
                IsBusy = false;
                return;
            }

            // Pumps messages for up to 100 passes of about 1 ms while all five summary fields are
            // still empty.
            for (extraCyclesWait1 = 0; extraCyclesWait1 < 100 && AuthorText == "" && ParsedFieldTwo == "" &&
                NoteSummary == "" && CategoryName == "" && ParsedFieldThree == ""; extraCyclesWait1++)
            {
                System.Threading.Thread.Sleep(1);
                Application.DoEvents();
            }
            // The export path is built only once per reset, because ResetCaches clears it.
            if (ReportDate == "")
            {
                ReportDate = FormatTodayDate(UiText.ExportFolder, UiText.ExportExtension);
            }

            // A full profile is always sent. A partial one is sent here only if at least one
            // summary field is filled. The browser is then pointed at a local sent page, and
            // SendProfileToClient blocks further handling.
            if (!IsPartial || IsPartial && (AuthorText != "" || ParsedFieldTwo != "" ||
                NoteSummary != "" || CategoryName != "" || ParsedFieldThree != ""))
            {
                SendProfileReport();
                Browser.LoadHtml(UiText.SentHtml, UiText.SentUrl);
                SendProfileToClient = true;
                if (IsPartial)
                {
                    Host.HandleMessage(UiText.PartialNotice + DefaultTemplate);
                }
                Host.UpdateStatusBar(UiText.StatusSent);
            }
            else if (IsPartial && AuthorText == "")
            {
                for (extraCyclesWait1 = 0; extraCyclesWait1 < 100 && AuthorText == "" && ParsedFieldTwo == "" &&
                    NoteSummary == "" && CategoryName == "" && ParsedFieldThree == ""; extraCyclesWait1++)
                {
                    System.Threading.Thread.Sleep(1);
                    Application.DoEvents();
                }
                SendProfileReport();
                Browser.LoadHtml(UiText.SentHtml2, UiText.SentUrl2);
                SendProfileToClient = true;
                if (IsPartial)
                {
                    Host.HandleMessage(UiText.PartialNotice2 + DefaultTemplate);
                }
                Host.UpdateStatusBar(UiText.StatusSent2);
            }

        }
        catch (Exception)
        {
            IsBusy = false;
            return;
        }
        // Normal completion clears the guard so waiting handlers can proceed.
        IsBusy = false;
    }
    /// <summary>
    /// Handler for search-result payloads. It has no duplicate check and no ResetCaches call, so
    /// fields from earlier payloads stay in place. It cuts the JSON between the search markers and
    /// sends a report whenever that JSON parses, without checking for completion or error markers.
    /// </summary>
    private void HandleAlternatePayload(string response)
    {

        try
        {
            if (IsDisposed)
            {
                IsBusy = false;
                return;
            }
            LastPayload = response;
            while (IsBusy)
            {
                Thread.Sleep(100);
                Application.DoEvents();
            }
            if (SendProfileToClient)
            {
                IsBusy = false;
                return;
            }
            IsBusy = true;
            Host.UpdateStatusBar(UiText.StatusSearchProcessing);
            if (string.IsNullOrEmpty(response))
            {
                Host.UpdateStatusBar(UiText.StatusSearchEmpty);
                IsBusy = false;
                return;
            }


            if (_degbug == 1 && ResponseBuffer.Length > 1000)
            {
                DebugLog.WriteText(response);
            }

            WaitForPageLoad();

            Host.UpdateStatusBar(UiText.StatusSearchReading);
            var secondaid_id = UiText.SearchStartMarker;

            string marker_id = UiText.SearchEndMarker;

            if (Regex.Match(response, UiText.SearchAccessPattern, RegexOptions.IgnoreCase).Groups[UiText.SearchAccessGroup].Value.Contains(UiText.SearchAccessDeniedValue)
                && !response.Contains(secondaid_id))
            {
                // Denied access is reported only when the search start marker is absent.
                // Processing then stops.
                Host.HandleMessage(UiText.SearchAccessMessageStart + DomainList?.ToString() + UiText.SearchAccessMessageMiddle + Environment.NewLine + Environment.NewLine + UiText.SearchAccessNotice + Environment.NewLine + Environment.NewLine + UiText.SearchAccessHint + Environment.NewLine + Environment.NewLine + UiText.SearchAccessFooter);

                IsBusy = false;
                return;
            }
            if (!response.Contains(secondaid_id))
            {
                IsBusy = false;
                return;
            }
            // The cut always begins 4 characters after the start of the search marker, whatever
            // that marker's length.
            int messageBegin = response.IndexOf(secondaid_id) + 4;
            int messageEnd = response.IndexOf(marker_id, messageBegin);
            if (messageEnd < messageBegin)
            {
                IsBusy = false;
                return;
            }
            string processedMessage = response.Substring(messageBegin, messageEnd - messageBegin);

            if (string.IsNullOrEmpty(processedMessage))
            {
                IsBusy = false;
                return;
            }

            if (!IsValidJson(processedMessage))
            {
                // Invalid JSON triggers one re-navigation to the address box URL, after about 10
                // seconds of pumped waiting. Later invalid payloads just return.
                if (ReloadAttempts < 1)
                {
                    for (var i = 0; i < 100; i++)
                    {
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }
                    ReloadAttempts = ReloadAttempts + 1;
                    LoadUrl(AddressBox.Text);
                }
                IsBusy = false;
                return;
            }

            try
            {
                JsonTool.JsonObject jsonO = new JsonTool.JsonObject(processedMessage.ToString());
                _LIXtractor(jsonO, "");
                jsonO.Dispose();
                jsonO = null;
            }
            catch (Exception)
            {
            }

            // A search recruiter profile gets a default completion marker when none was parsed.
            if (ProfileKind == UiText.SearchRecruiterKind && CompletionMarker == "")
            {
                CompletionMarker = UiText.SearchRecruiterCompletion;
            }

            // Here CleanedCode is cut at the first comma without trimming, unlike the
            // captured-payload path.
            if (CleanedCode == "")
            {
                string cleanedProfile = CurrentProfile;
                try
                {
                    cleanedProfile = cleanedProfile.Replace(UiText.SearchNoise1, "").Replace(UiText.SearchNoise2, "");
                    CleanedCode = cleanedProfile.Substring(0, cleanedProfile.IndexOf(','));

                }
                catch (Exception)
                {
                }
            }
            // Keywords merge words from the whole response with the cut JSON text, and only while
            // Keywords is empty and merging is enabled.
            if (string.IsNullOrEmpty(Keywords) && IsMergeEnabled)
            {
                var innerText = ExtractWords(response);
                var searchText = ExtractWords(Keywords + " " + innerText + " " + processedMessage);
                Keywords = searchText;
            }
            // The report is sent and further payloads are blocked even if _LIXtractor threw.
            SendProfileReport();

            SendProfileToClient = true;

            Host.UpdateStatusBar(UiText.StatusSearchSent);
        }
        catch (Exception)
        {
            IsBusy = false;

            return;
        }
        IsBusy = false;
    }
    /// <summary>
    /// Reloads the current profile only when the address box holds the profile path marker.
    /// Exceptions are swallowed.
    /// </summary>
    private void RefreshIfMatched()
    {
        try
        {
            if (!AddressBox.Text.ToString().Contains(UiText.ProfilePathMarker))
            {
                return;
            }
            LoadUrl(CurrentProfile);
        }
        catch (Exception)
        {
        }
    }
}
