/*
 * Builds the main crawler window: the constructor sets defaults, creates the crawler helper, the
 * job scheduler, the filter dialog and the embedded browser panel, then adapts titles, icons,
 * menus and tooltips to the export mode. Every settings read and write goes through the crawler
 * object, so CreateCrawler must run before any config call. If a settings value asks for it, the
 * executable is registered with the Windows firewall through COM policy objects. Helpers check for
 * a newer release over HTTPS and can relaunch the program elevated after asking the user.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using CefSharp.WinForms;
using LinkedInProcessorLib;
using NetFwTypeLib;

public partial class CrawlerForm : Form
{
    /// <summary>
    /// Static handle to the form, assigned near the end of the constructor; code reading it before
    /// that point sees null or an earlier instance.
    /// </summary>
    public static CrawlerForm _mainInstance;

    private string homeUrl;

    private string TargetUrl;

    private bool isEnabled;

    private int retryCount;

    private string CurrentProfileUrl;

    private int windowHandle;

    /// <summary>
    /// Starts empty; a ConcurrentDictionary allows reads and writes from several threads without an
    /// outside lock.
    /// </summary>
    private ConcurrentDictionary<string, object> VisitedUrls;

    private ConcurrentDictionary<object, object> tagStore;

    /// <summary>
    /// Readonly, so it can only be set in the constructor, which does so after the grid exists and
    /// then overrides its color with SteelBlue.
    /// </summary>
    private readonly SolidBrush highlightBrush;

    private int CurrentPageLimit;

    private int StartPage;

    private int EndPage;

    private bool IsRunning;

    private string CompanySlug;

    private Crawler crawler;

    private int checkCount;

    private string latestVersion;

    private int expectedGridCount;

    private object syncRoot;

    private bool isLoggedIn;

    private bool stopRequested;

    private bool IsFirstRun;

    private bool IsCompleted;

    private int pollPeriodMs;

    /// <summary>
    /// Three slots, all null until something fills them.
    /// </summary>
    private string[] statusLines;

    private int crawlEndpoint;

    private int startEndpoint;

    private int endEndpoint;

    private Regex linkPattern;

    private object syncLock;

    private string limitMessage;

    private FilterDialog filterDialog;

    private Stopwatch stopwatch;

    private bool IsWorkerStarted;

    private List<Tuple<string, string, string>> recordList;

    private string sourceUrl;

    private string targetUrl;

    private string outputPath;

    private Thread WorkerThread;

    private MainForm jobScheduler;

    private bool manualEmulation;

    private object queueLock;

    private string urlPattern;

    private int networkMode;

    private bool UseProxy;

    private bool shortProfile;

    private bool isRefreshing;

    private int gridMode;

    private bool autoSaveEnabled;

    private StreamWriter logWriter;

    private StreamWriter errorWriter;

    private StreamWriter reportWriter;

    private int savedRowCount;

    private int delaySeconds;

    private int autoSaveRowCount;

    private bool saveHistory;

    private int connectionValue;

    private int totalPages;

    private string Skills;

    private string Notes;

    private string Edition;

    private string companyText;

    private string countryName;

    private string locationText;

    private string CurrentTitle;

    private string CurrentCompany;

    private string Experience;

    private string Abstract;

    private string Education;

    private string currentTitle;

    private string currentCompany;

    private string Email;

    private string Identifier;

    private string EducationOne;

    private string EducationTwo;

    private string EducationThree;

    private string EducationDegreeOne;

    private string EducationDegreeTwo;

    private string EducationDegreeThree;

    private string ExperienceCompanyOne;

    private string ExperienceTitleOne;

    private string ExperienceDatesOne;

    private string Copyright;

    private string ExperienceCompanyTwo;

    private string ExperienceTitleTwo;

    private string ExperienceDatesTwo;

    private string Reference;

    private string ExperienceCompanyThree;

    private string ExperienceTitleThree;

    private string ExperienceDatesThree;

    private string Review;

    private string Excerpt;

    private string Connections;

    private string Birthday;

    private string ProfileUrl;

    private string Contributors;

    private string Url;

    private string Sponsor;

    private string Archive;

    private string About;

    /// <summary>
    /// Filled in the constructor from the excluded-words file, one trimmed entry per non-blank
    /// line; stays empty if the file cannot be read.
    /// </summary>
    private List<string> excludedWords;

    /// <summary>
    /// Work-history entries 1 to 3, picked by CurrentIndex: each range field first holds the
    /// entry's start year, with the start month, end year and end month beside it, and the row
    /// builders then rewrite it as month-year range text and put the length of the range in the
    /// matching span field.
    /// </summary>
    private string ExperienceRangeOne;

    private string ExperienceRangeThree;

    private string ExperienceRangeTwo;

    private string ExperienceStartMonthOne;

    private string ExperienceStartMonthTwo;

    private string ExperienceStartMonthThree;

    private string ExperienceEndYearOne;

    private string ExperienceEndYearThree;

    private string ExperienceEndYearTwo;

    private string ExperienceEndMonthOne;

    private string ExperienceEndMonthTwo;

    private string ExperienceEndMonthThree;

    private string ExperienceSpanOne;

    private string ExperienceSpanTwo;

    private string ExperienceSpanThree;

    /// <summary>
    /// Entries 1 to 3 of the group picked by EducationIndex: each start field first holds the
    /// entry's start year, with its start month beside it, and the row builders rewrite it as
    /// month-year text. A span field holds a month count or the length of the entry up to today,
    /// and the years fields the year count that goes in front of it.
    /// </summary>
    private string EducationStartOne;

    private string EducationStartTwo;

    private string EducationStartThree;

    private string EducationStartMonthOne;

    private string EducationStartMonthTwo;

    private string EducationStartMonthThree;

    private string EducationYearsOne;

    private string EducationYearsTwo;

    private string EducationYearsThree;

    private string EducationSpanOne;

    private string EducationSpanTwo;

    private string EducationSpanThree;

    private string Cover;

    private string Annotation;

    private string Quotation;

    private string FootNote;

    private string Bibliography;

    private string CitationText;

    private string Keyword;

    private string Acknowledgement;

    private string Affiliation;

    private string Appendix;

    private string Glossary;

    private string Preface;

    private string Foreword;

    private string keywordText;

    private const string versionString = "4.0.2175";

    private int delayMode;

    /// <summary>
    /// Defaults are 2 and 5 seconds, set in the constructor, forming a delay range where min is
    /// below max.
    /// </summary>
    private int minDelaySeconds;

    private int maxDelaySeconds;

    private int exportFilterIndex;

    private int uiDelay;

    private int connectionFailures;

    private string lastUrl;

    private string errorMessage;

    private bool loadImages;

    private bool scrollSearchPage;

    private bool scrollDetailPage;

    private Rectangle shrinkLeftRect;

    private Rectangle restoreRect;

    private Rectangle shrinkRightRect;

    /// <summary>
    /// Holds the grid's column header texts in column order, captured once after the grid is built.
    /// </summary>
    private List<string> headerNames;

    private List<string> failedProfiles;

    private int TimeoutSeconds;

    private int pageTimeoutMs;

    /// <summary>
    /// Digits of the version text with the dots removed, parsed as a number; for example "1.2.3"
    /// becomes 123.
    /// </summary>
    private long buildNumber;

    private string modeLabel;

    private bool isTrial;

    private BrowserPanel navigator;

    private ChromiumWebBrowser browser;

    private bool formatChangeFromCode;

    private bool longPauseEnabled;

    private int pagesBeforePauseMin;

    private int pagesBeforePauseMax;

    private int longPauseMinutesMin;

    private int longPauseMinutesMax;

    private int longPauseMs;

    private int pagesBeforePause;

    private int pagesSincePause;

    private bool isSalesNavigatorMode;

    private int scrollStepDelayMs;

    private int scrollStep;

    private int memoryLimitMb;

    private string exePath;

    private List<string> gridColumnNames;

    private int pageCounter2;

    private string SearchKeyword;

    private int proxyTimeout;

    /// <summary>
    /// Readonly lock objects, created once, so every lock statement that uses one shares the same
    /// monitor.
    /// </summary>
    private readonly object cacheLock;

    private string contactLine;

    private string contactLabel;

    private string contactPrefix;

    private string contactSuffix;

    private string contactValue;

    private int CurrentIndex;

    private int EducationIndex;

    private bool hasMatch;

    private string[] fieldSeparators;

    private string[] pieceSeparators;

    private string[] recordSeparators;

    private string[] rowColumnSeparators;

    private string Separator;

    private bool pageLoaded;

    private string accountName;

    private int currentRowIndex;

    private List<string> collectedProfileLinks;

    private List<string> collectedLinkKeys;

    private int ProcessedCount;

    private bool openProfileOnSearchPage;

    private int sortColumn;

    private int sortDirection;

    private short dayStep;

    private short monthStep;

    private int yearStep;

    private int hourStep;

    private int bitDepth;

    private bool isDebugMode;

    private int lastIndex;

    private int daysOld;

    private bool isReady;

    private string[] tagNames;

    private int tagIndex;

    private bool isMuted;

    private bool isHidden;

    private readonly object stateLock;

    private bool frameLoaded;

    private int ZoomLevel;

    /// <summary>
    /// Month names for the culture named in settings; the DateTimeFormat array has 13 entries, and
    /// for 12-month calendars the last one is empty.
    /// </summary>
    private readonly string[] monthNames;

    private string originalUrl;

    private string canonicalUrl;

    private string profileSlug;

    private string infoMessage;

    private string debugMessage;

    private string linkPrefixThree;

    private string linkAccumulator;

    private string alertMessage;

    private string jsonPayload;

    private int formatSelectorIndex;

    private IContainer components;

    private ToolStripSeparator toolStripSeparatorA;

    private SplitContainer splitContainer;

    private Panel leftPanel;

    private Label titleLabel;

    private Label statusLabel;

    private Label countLabel2;

    private BackgroundWorker loadWorker;

    private Label hintLabel;

    private BackgroundWorker saveWorker;

    private Label countLabel;

    private MenuStrip mainMenu;

    private ToolStripMenuItem fileMenuItem;

    private ToolStripMenuItem editMenuItem;

    private ToolStripMenuItem viewMenuItem;

    private ToolStripMenuItem toolsMenuItem;

    private ToolStripMenuItem helpMenuItem;

    private ToolStripMenuItem exportMenuItem;

    private ToolStripMenuItem importMenuItem;

    private ToolStripMenuItem settingsMenuItem;

    private ToolStripMenuItem aboutMenuItem;

    private ToolStripMenuItem exitMenuItem;

    private ToolStripSeparator menuSeparator;

    private Label hintLabelB;

    private Label hintLabelC;

    private BackgroundWorker exportWorker;

    private ToolStripMenuItem logMenuItem;

    private Panel controlsPanel;

    private Panel progressPanel;

    private Label StatusLabel;

    private PictureBox logoBox;

    private DataGridView resultsGrid;

    private Panel gridPanel;

    private ToolStrip mainToolStrip;

    private ToolStripButton exportToolButton;

    private ToolStripSeparator separatorA;

    private ToolStripButton openButton;

    private ToolStripSeparator separatorB;

    private ToolStripButton saveButton;

    private ToolStripSeparator separatorC;

    private ToolStripButton runButton;

    private ToolStripSeparator separatorD;

    private ToolStripButton stopButton;

    private ToolStripSeparator separatorE;

    private ToolStripButton refreshButton;

    private ToolStripSeparator separatorF;

    private ToolStripButton clearButton;

    private ToolStripSeparator separatorG;

    private ToolStripButton exportButton;

    private ToolStripSeparator separatorH;

    private ToolStripButton helpButton;

    private ToolStripButton pauseButton;

    private ToolStripSeparator separatorI;

    private ToolStripButton reloadButton;

    private ToolStripSeparator separatorJ;

    private ToolStripButton browseButton;

    private ToolStripSeparator separatorK;

    private ToolStripButton copyButton;

    private ToolStripSeparator separatorL;

    private Button ToggleGridButton;

    private ToolStripContentPanel toolContentPanel;

    private ToolStripContainer toolContainer;

    private ToolStrip searchToolStrip;

    private ToolStripButton searchButton;

    private ToolStripButton filterButton;

    private ToolStripTextBox urlTextBox;

    private ToolStripButton goButton;

    private ToolStripPanel topPanel;

    private ToolStripPanel bottomPanel;

    private ToolStripPanel leftToolPanel;

    private ToolStripPanel rightToolPanel;

    private Label userLabel;

    private Label passwordLabel;

    private GroupBox loginGroup;

    private Button loginButton;

    private Button logoutButton;

    private CheckBox rememberCheck;

    private TextBox locationTextBox;

    private TextBox KeywordTextBox;

    private Label emailLabel;

    private Label keyLabel;

    private GroupBox optionsGroup;

    private Button applyButton;

    private Button cancelButton;

    private Button testButton;

    private Label modeLabelB;

    private ComboBox FormatSelector;

    private Label urlLabel;

    private TextBox EndPageTextBox;

    private TextBox StartPageTextBox;

    private Label cookieLabel;

    private Label userAgentLabel;

    private Label proxyLabel;

    private Label timeoutLabel;

    private Panel footerPanel;

    private Button okButton;

    private Button closeButton;

    private LinkLabel docsLink;

    private LinkLabel supportLink;

    private Label versionLabel;

    private Label copyrightLabel;

    private ToolStripMenuItem menuItem;

    private ToolStripMenuItem HelpMenuItem;

    private ToolStripMenuItem advancedMenuItem;

    private ToolStripSeparator separatorM;

    private ToolStripMenuItem proxyMenuItem;

    private ToolStripSeparator separatorN;

    private ToolStripMenuItem dbMenuItem;

    private ToolStripSeparator separatorO;

    private ToolStripMenuItem reportMenuItem;

    private ToolStripSeparator separatorP;

    private ToolStripMenuItem debugMenuItem;

    private ToolStripSeparator separatorQ;

    private ToolStripMenuItem traceMenuItem;

    private ToolStripSeparator separatorR;

    private ToolStripMenuItem clearMenuItem;

    private ToolStripSeparator separatorS;

    private ToolStripMenuItem resetMenuItem;

    private ToolStripSeparator separatorT;

    private ToolStripMenuItem updateMenuItem;

    private ToolStripSeparator separatorU;

    private ToolStripMenuItem checkMenuItem;

    private ToolStripSeparator separatorV;

    private ToolStripSeparator separatorW;

    private ToolStripSeparator separatorX;

    private ToolStripSeparator separatorY;

    private ToolStripSeparator separatorZ;

    private ToolStripSeparator separatorAA;

    private ToolStripMenuItem statsMenuItem;

    private Label statsLabel;

    private ToolStripButton statsButton;

    private ToolStripButton quitButton;

    private ToolStripSeparator separatorAB;

    private ToolStripMenuItem aboutItem;

    private ToolStripMenuItem licenseItem;

    private ToolStripSeparator separatorAC;

    /// <summary>
    /// Win32 user32 import for synthesizing mouse input; dwFlags selects the action and dx/dy give
    /// the position or movement.
    /// </summary>
    [DllImport("user32.dll")]
    private static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint dwData, uint dwExtraInf);

    /// <summary>
    /// Order matters: field defaults first, then InitializeComponent before any control is touched,
    /// then CreateCrawler before any config read or crawler property, and the browser panel last.
    /// </summary>
    public CrawlerForm()
    {
        homeUrl = UiText.HomeUrl;
        TargetUrl = "";
        isEnabled = true;
        CurrentProfileUrl = "";
        VisitedUrls = new ConcurrentDictionary<string, object>();
        tagStore = new ConcurrentDictionary<object, object>();
        // Default page limit of 10, used until settings or the page text boxes change it.
        CurrentPageLimit = 10;
        CompanySlug = "";
        syncRoot = new object();
        statusLines = new string[3];
        startEndpoint = 1;
        endEndpoint = 2;
        syncLock = new object();
        limitMessage = UiText.LimitMessage;
        sourceUrl = "";
        targetUrl = "";
        outputPath = "";
        queueLock = new object();
        urlPattern = UiText.UrlPattern;
        networkMode = 2;
        UseProxy = true;
        autoSaveEnabled = true;
        autoSaveRowCount = 10;
        Skills = "";
        Notes = "";
        Edition = "";
        companyText = "";
        countryName = "";
        locationText = "";
        CurrentTitle = "";
        CurrentCompany = "";
        Experience = "";
        Abstract = "";
        Education = "";
        currentTitle = "";
        currentCompany = "";
        Email = "";
        Identifier = "";
        EducationOne = "";
        EducationTwo = "";
        EducationThree = "";
        EducationDegreeOne = "";
        EducationDegreeTwo = "";
        EducationDegreeThree = "";
        ExperienceCompanyOne = "";
        ExperienceTitleOne = "";
        ExperienceDatesOne = "";
        Copyright = "";
        ExperienceCompanyTwo = "";
        ExperienceTitleTwo = "";
        ExperienceDatesTwo = "";
        Reference = "";
        ExperienceCompanyThree = "";
        ExperienceTitleThree = "";
        ExperienceDatesThree = "";
        Review = "";
        Excerpt = "";
        Connections = "";
        Birthday = "";
        ProfileUrl = "";
        Contributors = "";
        Url = "";
        Sponsor = "";
        Archive = "";
        About = "";
        excludedWords = new List<string>();
        keywordText = "";
        delayMode = 2;
        minDelaySeconds = 2;
        maxDelaySeconds = 5;
        exportFilterIndex = 1;
        lastUrl = "";
        errorMessage = "";
        loadImages = true;
        headerNames = new List<string>();
        failedProfiles = new List<string>();
        modeLabel = UiText.DefaultModeLabel;
        memoryLimitMb = 500;
        gridColumnNames = new List<string>();
        SearchKeyword = "";
        proxyTimeout = 100;
        cacheLock = new object();
        contactLine = "";
        contactLabel = "";
        contactPrefix = "";
        contactSuffix = "";
        contactValue = "";
        fieldSeparators = new string[] { UiText.FieldSeparator };
        pieceSeparators = new string[] { UiText.Referer };
        recordSeparators = new string[] { UiText.AcceptHeader };
        rowColumnSeparators = new string[] { UiText.LanguageHeader };
        Separator = UiText.SeparatorText;
        accountName = "";
        // -1 serves as a sentinel below any valid zero-based index; lastIndex, daysOld and
        // tagIndex below use the same convention.
        currentRowIndex = -1;
        collectedProfileLinks = new List<string>();
        collectedLinkKeys = new List<string>();
        sortDirection = 1;
        dayStep = 1;
        monthStep = 2;
        yearStep = 1;
        bitDepth = 8;
        lastIndex = -1;
        daysOld = -1;
        tagNames = new string[] { UiText.TagName };
        tagIndex = -1;
        stateLock = new object();
        ZoomLevel = 100;
        // Throws CultureNotFoundException if the culture name is unknown, and this line sits
        // outside any try, so the constructor would fail.
        monthNames = new CultureInfo(UiText.MonthCulture).DateTimeFormat.MonthNames;
        originalUrl = "";
        canonicalUrl = "";
        profileSlug = "";
        jsonPayload = "";
        // Designer controls such as FormatSelector, applyButton and resultsGrid only exist after
        // this call.
        InitializeComponent();
        filterDialog = new FilterDialog(this);
        // Every later ReadConfig, WriteConfig and crawler property assignment depends on the
        // crawler created here.
        CreateCrawler(UiText.CrawlerName);
        jobScheduler = new MainForm(this);
        CacheExecutablePath();
        // Process name plus extension, e.g. "App" becomes "App.exe"; used both to find the
        // firewall target and to prepare the process.
        string exeName = Process.GetCurrentProcess().ProcessName + UiText.ExeExtension;
        PrepareProcess(exeName);
        // Mode 1 gives the classic title, mode 2 the recruiter title, and any other value the
        // default title.
        crawler.appTlt = ExportMode == 1 ? UiText.TitleClassic : (ExportMode == 2 ? UiText.TitleRecruiter : UiText.TitleDefault);
        crawler.verdpth = GetDataFilePath("");
        // Reads with a 10000-character buffer; Contains rather than equality means any stored
        // value that includes the enabled marker triggers registration.
        if (crawler.ReadConfig(UiText.FirewallSection, UiText.FirewallKey, UiText.FirewallDefault, 10000, GetDataFilePath(UiText.SettingsFile)).Contains(UiText.FirewallEnabledValue))
        {
            // Removes the file name from the full module path, e.g. "C:\Tools\App.exe" with
            // "App.exe" gives "C:\Tools\", so directory plus name rebuilds the full path.
            string exeDirectory = Process.GetCurrentProcess().MainModule.FileName.Replace(exeName, "");
            // ApplyFirewallRule returns true only when a rule with that name already exists, so
            // the outbound rule below is attempted whenever the inbound call returns false: after
            // a successful add, or after a swallowed failure.
            if (File.Exists(Process.GetCurrentProcess().MainModule.FileName) && !ApplyFirewallRule(exeDirectory + exeName, NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN, NET_FW_ACTION_.NET_FW_ACTION_ALLOW, "1"))
            {
                // skipIfExists is false here, so the outbound rule is added even if one with the
                // same name is present.
                ApplyFirewallRule(exeDirectory + exeName, NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_OUT, NET_FW_ACTION_.NET_FW_ACTION_ALLOW, "1", false);
            }

            // The marker is written after the attempt whatever its outcome, and to a different
            // file than the one read above.
            crawler.WriteConfig(UiText.FirewallWriteSection, UiText.FirewallWriteKey, UiText.FirewallWriteValue, GetDataFilePath(UiText.FirewallSettingsFile));
        }

        // Each of these buttons shows two lines of text split by Environment.NewLine.
        applyButton.Text = UiText.ApplyButtonLine1 + Environment.NewLine + UiText.ApplyButtonLine2;
        cancelButton.Text = UiText.CancelButtonLine1 + Environment.NewLine + UiText.CancelButtonLine2;
        _mainInstance = this;
        // Reading Handle forces the window handle to be created if it does not exist yet.
        windowHandle = (int)Handle;
        UpdateStatusBar("");
        try
        {
            // Blank and whitespace-only lines are skipped and entries are trimmed; a missing or
            // unreadable file is silently ignored by the empty catch.
            foreach (string text in File.ReadAllLines(GetDataFilePath(UiText.ExcludedWordsFile)))
            {
                if (!string.IsNullOrEmpty(text.Trim()))
                {
                    excludedWords.Add(text.Trim());
                }
            }
        }
        catch
        {
        }

        // Modes 1 to 3 each set a label, a grid mode and hidden menu items; any other value keeps
        // the default label, and gridMode stays 0.
        switch (ExportMode)
        {
            case 1:
                modeLabel = UiText.ModeLabelClassic;
                gridMode = crawler.GridPropertyA;
                Text = UiText.FormTitleClassic;
                Icon = new Icon(UiText.IconClassic);
                // Replacing Items[1] requires the designer to have put at least two entries in
                // FormatSelector.
                FormatSelector.Items[1] = UiText.FormatClassic;
                advancedMenuItem.Visible = false;
                separatorM.Visible = false;
                break;
            case 2:
                modeLabel = UiText.ModeLabelRecruiter;
                gridMode = crawler.GridPropertyB;
                proxyMenuItem.Visible = false;
                separatorAA.Visible = false;
                break;
            case 3:
                FormatSelector.Items[1] = UiText.FormatNavigator;
                modeLabel = UiText.ModeLabelNavigator;
                gridMode = crawler.GridPropertyD;
                Text = UiText.FormTitleNavigator;
                Icon = new Icon(UiText.IconNavigator);
                statsMenuItem.Visible = false;
                separatorN.Visible = false;
                break;
        }

        // The second argument is true only in mode 3.
        jobScheduler.ApplyAppType(ExportMode, ExportMode == 3);
        // Rebuilt from the mode label chosen above, replacing the default message set earlier in
        // the constructor.
        limitMessage = modeLabel + UiText.LimitSuffix;
        uiDelay = 30;
        InitializeConfig();
        // Convert.ToInt64 throws if anything other than digits remains after dots are removed, and
        // this line is not inside a try.
        buildNumber = Convert.ToInt64(UiText.VersionText.Replace(".", ""));
        foreach (DataGridViewColumn dataGridViewColumn in resultsGrid.Columns)
        {
            headerNames.Add(dataGridViewColumn.HeaderText);
        }

        linkPattern = new Regex(UiText.LinkRegex);
        // Called directly with null sender and null args, so the handler must not use either.
        OnGridRefresh(null, null);
        // The initializer's Color assignment runs after construction, so the brush ends up
        // SteelBlue, not the row header color.
        highlightBrush = new SolidBrush(resultsGrid.RowHeadersDefaultCellStyle.ForeColor)
        {
            Color = Color.SteelBlue
        };
        resultsGrid.ReadOnly = true;
        // Selecting index 0 may raise the combo's SelectedIndexChanged handler if one is attached.
        FormatSelector.SelectedIndex = 0;
        progressPanel.Visible = false;
        crawler.SDYVer = UiText.SdyVersion;
        splitContainer.Panel2MinSize = 300;
        splitContainer.Panel1MinSize = 300;
        HelpRequested += OnHelpRequested;
        // Disabling clipboard copy stops Ctrl+C on the grid from copying cell contents.
        resultsGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
        RestoreLayout();
        LoadSeenList();
        // Loaded after layout is restored; the list comes from the scheduler created earlier in
        // this constructor.
        recordList = jobScheduler.GetExportItems();
        // A balloon tip that appears after 1 s, stays 15 s, and waits 0.5 s before showing again
        // when the pointer moves to another control.
        ToolTip toolTip = new ToolTip
        {
            ToolTipTitle = UiText.ToolTipTitle,
            UseFading = true,
            UseAnimation = true,
            IsBalloon = true,
            ShowAlways = true,
            AutoPopDelay = 15000,
            InitialDelay = 1000,
            ReshowDelay = 500
        };
        toolTip.SetToolTip(StartPageTextBox, UiText.StartPageTip);
        toolTip.SetToolTip(EndPageTextBox, UiText.EndPageTip);
        toolTip.SetToolTip(applyButton, UiText.ApplyTip);
        toolTip.SetToolTip(hintLabelB, UiText.HintTip);
        toolTip.SetToolTip(testButton, UiText.TestTip);
        toolTip.SetToolTip(cancelButton, UiText.CancelTip);
        switch (ExportMode)
        {
            case 1: toolTip.SetToolTip(FormatSelector, UiText.FormatTipClassic); break;
            case 2: toolTip.SetToolTip(FormatSelector, UiText.FormatTipRecruiter); break;
            case 3: toolTip.SetToolTip(FormatSelector, UiText.FormatTipNavigator); break;
        }
        toolTip.SetToolTip(modeLabelB, UiText.ModeTip);
        // The browser is initialized before the panel that shows it is created, and the panel is
        // docked to fill controlsPanel.
        InitializeBrowser();
        navigator = new BrowserPanel(this);
        navigator.Dock = DockStyle.Fill;
        controlsPanel.Controls.Add(navigator);
    }
    /// <summary>
    /// Pass-through to the crawler's config reader; other classes use it to read settings without
    /// holding the crawler.
    /// </summary>
    public string ReadSetting(string app, string name, string def, int len, string path)
    {
        return crawler.ReadConfig(app, name, def, len, path);
    }

    /// <summary>
    /// Pass-through to the crawler's config writer, taking section, key, value and file path.
    /// </summary>
    public void WriteSetting(string lpApplicationName, string lpKeyName, string lpKeyVal, string lpFileName)
    {
        crawler.WriteConfig(lpApplicationName, lpKeyName, lpKeyVal, lpFileName);
    }

    private void CacheExecutablePath()
    {
        exePath = Process.GetCurrentProcess().MainModule.FileName;
    }

    /// <summary>
    /// Returns early when the skip file exists or checkCount equals expectedGridCount. Otherwise it
    /// fetches text from the update address, stores it on the crawler if it is longer than 10
    /// characters, and may write a marker and refresh progress. Any exception is swallowed.
    /// </summary>
    private void CheckForUpdate()
    {
        try
        {
            if (File.Exists(UiText.UpdateSkipFile) || checkCount == expectedGridCount)
            {
                return;
            }

            // These ServicePointManager settings are process-wide and apply to every later
            // WebClient or HttpWebRequest, not only this one.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            WebClient webClient = new WebClient();
            webClient.UseDefaultCredentials = true;
            webClient.Headers.Add(UiText.UpdateHeaderName, UiText.UpdateHeaderValue);
            // String concatenation treats a null latestVersion as empty, so an unset version still
            // yields an address.
            string address = crawler.LoadStats + latestVersion + UiText.UpdateQuery;
            Stream stream = webClient.OpenRead(address);
            if (stream == null)
            {
                return;
            }

            string text = new StreamReader(stream).ReadToEnd();
            // Responses of 10 characters or fewer leave crawler.UpdateApp unchanged.
            if (text.Length > 10)
            {
                crawler.UpdateApp = text;
            }

            stream.Close();
            // The marker write and the progress update happen only when the crawler's isNetActive
            // equals expectedGridCount.
            if (crawler.isNetActive != expectedGridCount)
            {
                return;
            }

            crawler.WriteConfig(UiText.UpdateSection, UiText.UpdateKey, "1", GetDataFilePath(UiText.UpdateSettingsFile));
            ResetSession(true, false, "");
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Creates a firewall rule object and names it after the executable's file name,
    /// e.g. "C:\Tools\App.exe" gives "App.exe". It returns true only when skipIfExists is set and a
    /// rule with that name already exists. Adding, removing and any swallowed exception, such as
    /// missing administrative rights, all return false.
    /// </summary>
    private bool ApplyFirewallRule(string applicationPath, NET_FW_RULE_DIRECTION_ direction, NET_FW_ACTION_ action, string mode, bool skipIfExists = true)
    {
        try
        {
            INetFwRule rule = new NetFwRule();
            rule.Action = action;
            rule.Enabled = true;
            rule.InterfaceTypes = UiText.FirewallInterfaceTypes;
            rule.ApplicationName = applicationPath;
            rule.Name = Path.GetFileName(applicationPath);
            INetFwPolicy2 netFwPolicy = new NetFwPolicy2();
            // The check matches by name only and runs before Direction is set, so an existing
            // inbound rule also counts as existing for an outbound request.
            if (skipIfExists && netFwPolicy.Rules.Cast<INetFwRule>().Any((INetFwRule r) => r.Name == rule.Name))
            {
                return true;
            }

            rule.Direction = direction;
            // Mode "1" adds the rule; any other string removes every rule with that name.
            if (mode == "1")
            {
                netFwPolicy.Rules.Add(rule);
            }
            else
            {
                netFwPolicy.Rules.Remove(rule.Name);
            }
        }
        catch (Exception)
        {
        }

        return false;
    }

    /// <summary>
    /// Opens the help address when the user presses F1 or asks for help on the form.
    /// </summary>
    private void OnHelpRequested(object sender, HelpEventArgs e)
    {
        Help.ShowHelp(this, UiText.HelpUrl);
    }

    /// <summary>
    /// Under UAC, a non-elevated token of an admin account is not in the Administrator role, so
    /// this is true only for an elevated process.
    /// </summary>
    private bool IsAdministrator()
    {
        WindowsIdentity current = WindowsIdentity.GetCurrent();
        return current != null && new WindowsPrincipal(current).IsInRole(WindowsBuiltInRole.Administrator);
    }

    /// <summary>
    /// Returns false when already elevated, when the user answers No, or when the launch fails. It
    /// returns true once a new elevated instance has started, and leaves shutting down the current
    /// instance to the caller.
    /// </summary>
    private bool RestartAsAdmin(string reason)
    {
        if (IsAdministrator())
        {
            return false;
        }

        // The caption is the admin caption text, then the reason, then a closing bracket.
        if (MessageBox.Show(UiText.AdminPrompt + Environment.NewLine + Environment.NewLine + UiText.AdminQuestion, UiText.AdminCaption + reason + "]", MessageBoxButtons.YesNo) == DialogResult.No)
        {
            return false;
        }

        // The Verb is only honored when UseShellExecute is true; the new process starts in the
        // current working directory.
        ProcessStartInfo startInfo = new ProcessStartInfo
        {
            UseShellExecute = true,
            WorkingDirectory = Environment.CurrentDirectory,
            FileName = Application.ExecutablePath,
            Verb = UiText.RunAsVerb
        };
        try
        {
            Process.Start(startInfo);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
