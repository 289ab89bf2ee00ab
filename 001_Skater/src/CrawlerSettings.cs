/*
 * The Options dialog. Apply pushes the main form's run settings into the controls and GetSettings
 * pulls them back out through ref arguments, in the same order. The filter texts are read by the
 * main form through the properties, which GetSettingstoSingleton refreshes from the controls.
 * OK keeps what the controls hold; Cancel (or closing the window) puts every control back the way
 * it was when the dialog opened. A number box takes digits only, and OK refuses a box that does
 * not hold a whole number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class CrawlerSettings : Form
{
    private readonly TabControl tabs = new TabControl();
    private readonly Dictionary<Control, object> openedWith = new Dictionary<Control, object>();
    private readonly List<TextBox> numberBoxes = new List<TextBox>();

    private CheckBox useProxyCheckBox, exportCheckBox, saveHistoryCheckBox, secondaryAccountCheckBox, headlessCheckBox,
        skipDuplicatesCheckBox, filterEnabledCheckBox, saveImagesCheckBox, excludeEmptyCheckBox, autoScrollCheckBox,
        useProfileCheckBox, includeFilterCheckBox, containFilterCheckBox;
    private RadioButton fixedDelayRadioButton, randomDelayRadioButton;
    private TextBox fixedDelayTextBox, maxPagesTextBox, minDelayTextBox, maxDelayTextBox, pageSizeTextBox, pageLimitTextBox,
        maxDelay2TextBox, waitSecondsTextBox, columnWidthTextBox, columnOffsetTextBox, maxRowsTextBox, minRowsTextBox,
        batchSizeTextBox, scrollCountTextBox, countTextBox, searchModeTextBox, searchOptionsTextBox;
    private TextBox filterTextBox, searchSuffixTextBox, profileFolderTextBox, rawNamesTextBox, catsTextBox, designationsTextBox,
        designationContainTextBox, designationNotContainTextBox, domainNamesTextBox, dateIndexTextBox, dateRegexTextBox,
        searchNamesTextBox, searchDesgTextBox;
    private Button okButton, cancelButton;

    public CrawlerSettings(MainForm owner)
    {
        InitializeComponent();
    }

    public string FilterText { get => filterTextBox.Text; set => filterTextBox.Text = value ?? ""; }
    public string SearchSuffix { get => searchSuffixTextBox.Text; set => searchSuffixTextBox.Text = value ?? ""; }
    public string ProfileFolder { get => profileFolderTextBox.Text; set => profileFolderTextBox.Text = value ?? ""; }
    public bool UseProfile { get => useProfileCheckBox.Checked; set => useProfileCheckBox.Checked = value; }

    // The singleton: filled from the controls by GetSettingstoSingleton.
    public bool includefilter { get; private set; }
    public bool containfilter { get; private set; }
    public IEnumerable<string> dateRegexPatterns { get; private set; } = new List<string>();
    public int countnum { get; private set; }
    public int searchmode { get; private set; }
    public int companysearchoptionsbox { get; private set; }
    public string companyrawnames { get; private set; } = "";
    public string companycatsdata { get; private set; } = "";
    public string companydesignationsdata { get; private set; } = "";
    public string companydesignationContain { get; private set; } = "";
    public string companydesignationNotContain { get; private set; } = "";
    public string companydomainnames { get; private set; } = "";
    public string dateIndexPattern { get; private set; } = "";
    public string companysearchnames { get; private set; } = "";
    public string companysearchdesg { get; private set; } = "";

    /// <summary>
    /// Brings the delay boxes in step with the delay mode the controls hold and fills the
    /// singleton, so the filter properties hold the dialog's values before any run reads them.
    /// </summary>
    public void ᥙ()
    {
        DelayType_CheckedChanged(null, null);
        GetSettingstoSingleton();
    }

    /// <summary>
    /// Copies the filter controls into the properties the main form reads. Each text keeps its
    /// line breaks; the date patterns are one regular expression per non-empty line.
    /// </summary>
    public void GetSettingstoSingleton()
    {
        includefilter = includeFilterCheckBox.Checked;
        containfilter = containFilterCheckBox.Checked;
        dateRegexPatterns = dateRegexTextBox.Lines.Select(line => line.Trim()).Where(line => line != "").ToList();
        countnum = Convert.ToInt32(countTextBox.Text);
        searchmode = Convert.ToInt32(searchModeTextBox.Text);
        companysearchoptionsbox = Convert.ToInt32(searchOptionsTextBox.Text);
        companyrawnames = rawNamesTextBox.Text;
        companycatsdata = catsTextBox.Text;
        companydesignationsdata = designationsTextBox.Text;
        companydesignationContain = designationContainTextBox.Text;
        companydesignationNotContain = designationNotContainTextBox.Text;
        companydomainnames = domainNamesTextBox.Text;
        dateIndexPattern = dateIndexTextBox.Text;
        companysearchnames = searchNamesTextBox.Text;
        companysearchdesg = searchDesgTextBox.Text;
    }

    /// <summary>
    /// Pushes the main form's run settings into the controls, the reverse of GetSettings. A delay
    /// mode of 1 selects the fixed delay; any other value selects the random delay.
    /// </summary>
    public void Apply(bool UseProxy, int fixedDelay, bool ExportEnabled, int RowsPerExport, bool SaveHistory, int delayMode, int minDelay, int maxDelay, bool UseSecondaryAccount, bool UseHeadless, bool SkipDuplicates, bool FilterEnabled, bool SaveImages, int LinksPerBatch, int PageTimeoutSeconds, int MaxDelay, int WaitSeconds, bool PauseEnabled, int MinPagesBetweenPauses, int MaxPagesBetweenPauses, int MinPauseMinutes, int MaxPauseMinutes, string FilterText, bool AutoScroll, int ScrollStep, int ScrollPauseMs)
    {
        useProxyCheckBox.Checked = UseProxy;
        fixedDelayTextBox.Text = fixedDelay.ToString();
        exportCheckBox.Checked = ExportEnabled;
        maxPagesTextBox.Text = RowsPerExport.ToString();
        saveHistoryCheckBox.Checked = SaveHistory;

        if (delayMode == 1)
        {
            fixedDelayRadioButton.Checked = true;
        }
        else
        {
            randomDelayRadioButton.Checked = true;
        }

        minDelayTextBox.Text = minDelay.ToString();
        maxDelayTextBox.Text = maxDelay.ToString();
        secondaryAccountCheckBox.Checked = UseSecondaryAccount;
        headlessCheckBox.Checked = UseHeadless;
        skipDuplicatesCheckBox.Checked = SkipDuplicates;
        filterEnabledCheckBox.Checked = FilterEnabled;
        saveImagesCheckBox.Checked = SaveImages;
        pageSizeTextBox.Text = LinksPerBatch.ToString();
        pageLimitTextBox.Text = PageTimeoutSeconds.ToString();
        maxDelay2TextBox.Text = MaxDelay.ToString();
        waitSecondsTextBox.Text = WaitSeconds.ToString();
        excludeEmptyCheckBox.Checked = PauseEnabled;
        columnWidthTextBox.Text = MinPagesBetweenPauses.ToString();
        columnOffsetTextBox.Text = MaxPagesBetweenPauses.ToString();
        maxRowsTextBox.Text = MinPauseMinutes.ToString();
        minRowsTextBox.Text = MaxPauseMinutes.ToString();
        this.FilterText = FilterText;
        autoScrollCheckBox.Checked = AutoScroll;
        batchSizeTextBox.Text = ScrollStep.ToString();
        scrollCountTextBox.Text = ScrollPauseMs.ToString();

        DelayType_CheckedChanged(null, null);
    }

    /// <summary>
    /// Copies the controls out into the caller's variables, in Apply's order without the filter
    /// text. Fixed delay gives delay mode 1 and random gives 2.
    /// </summary>
    public void GetSettings(ref bool UseProxy, ref int fixedDelay, ref bool ExportEnabled, ref int RowsPerExport, ref bool SaveHistory, ref int delayMode, ref int minDelay, ref int maxDelay, ref bool UseSecondaryAccount, ref bool UseHeadless, ref bool SkipDuplicates, ref bool FilterEnabled, ref bool SaveImages, ref int LinksPerBatch, ref int PageTimeoutSeconds, ref int MaxDelay, ref int WaitSeconds, ref bool PauseEnabled, ref int MinPagesBetweenPauses, ref int MaxPagesBetweenPauses, ref int MinPauseMinutes, ref int MaxPauseMinutes, ref bool AutoScroll, ref int ScrollStep, ref int ScrollPauseMs)
    {
        UseProxy = useProxyCheckBox.Checked;
        fixedDelay = Convert.ToInt32(fixedDelayTextBox.Text);
        ExportEnabled = exportCheckBox.Checked;
        RowsPerExport = Convert.ToInt32(maxPagesTextBox.Text);
        SaveHistory = saveHistoryCheckBox.Checked;
        delayMode = fixedDelayRadioButton.Checked ? 1 : 2;
        minDelay = Convert.ToInt32(minDelayTextBox.Text);
        maxDelay = Convert.ToInt32(maxDelayTextBox.Text);
        UseSecondaryAccount = secondaryAccountCheckBox.Checked;
        UseHeadless = headlessCheckBox.Checked;
        SkipDuplicates = skipDuplicatesCheckBox.Checked;
        FilterEnabled = filterEnabledCheckBox.Checked;
        SaveImages = saveImagesCheckBox.Checked;
        LinksPerBatch = Convert.ToInt32(pageSizeTextBox.Text);
        PageTimeoutSeconds = Convert.ToInt32(pageLimitTextBox.Text);
        MaxDelay = Convert.ToInt32(maxDelay2TextBox.Text);
        WaitSeconds = Convert.ToInt32(waitSecondsTextBox.Text);
        PauseEnabled = excludeEmptyCheckBox.Checked;
        MinPagesBetweenPauses = Convert.ToInt32(columnWidthTextBox.Text);
        MaxPagesBetweenPauses = Convert.ToInt32(columnOffsetTextBox.Text);
        MinPauseMinutes = Convert.ToInt32(maxRowsTextBox.Text);
        MaxPauseMinutes = Convert.ToInt32(minRowsTextBox.Text);
        AutoScroll = autoScrollCheckBox.Checked;
        ScrollStep = Convert.ToInt32(batchSizeTextBox.Text);
        ScrollPauseMs = Convert.ToInt32(scrollCountTextBox.Text);
    }

    /// <summary>
    /// Remembers every control's value each time the dialog opens, so Cancel can put it back.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e)
    {
        base.OnVisibleChanged(e);
        if (!Visible)
        {
            return;
        }
        openedWith.Clear();
        foreach (Control control in AllControls(this))
        {
            if (control is TextBox box)
            {
                openedWith[box] = box.Text;
            }
            else if (control is CheckBox check)
            {
                openedWith[check] = check.Checked;
            }
            else if (control is RadioButton radio)
            {
                openedWith[radio] = radio.Checked;
            }
        }
    }

    /// <summary>
    /// Any close other than OK discards the edits: every control gets back the value it held when
    /// the dialog opened.
    /// </summary>
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        base.OnFormClosed(e);
        if (DialogResult == DialogResult.OK)
        {
            return;
        }
        foreach (KeyValuePair<Control, object> pair in openedWith)
        {
            if (pair.Key is TextBox box)
            {
                box.Text = (string)pair.Value;
            }
            else if (pair.Key is CheckBox check)
            {
                check.Checked = (bool)pair.Value;
            }
            else if (pair.Key is RadioButton radio)
            {
                radio.Checked = (bool)pair.Value;
            }
        }
        DelayType_CheckedChanged(null, null);
    }

    private static IEnumerable<Control> AllControls(Control parent)
    {
        foreach (Control control in parent.Controls)
        {
            yield return control;
            foreach (Control child in AllControls(control))
            {
                yield return child;
            }
        }
    }

    /// <summary>
    /// Refuses to close while a number box does not hold a whole number: the message names the
    /// box, which gets the focus. Otherwise the singleton is refreshed and the dialog closes OK.
    /// </summary>
    private void OkButton_Click(object sender, EventArgs e)
    {
        foreach (TextBox box in numberBoxes)
        {
            if (!int.TryParse(box.Text, out _))
            {
                MessageBox.Show(this, "\"" + box.AccessibleName + "\" needs a whole number.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                tabs.SelectedTab = (TabPage)box.Parent.Parent;
                box.Focus();
                return;
            }
        }
        GetSettingstoSingleton();
        DialogResult = DialogResult.OK;
        Close();
    }

    private void CancelButton_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// Marks as handled, and so blocks, every key that is neither a control key nor a digit.
    /// </summary>
    private void DigitsOnly_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// Fixed delay enables only its own box; random delay enables only the min and max boxes.
    /// </summary>
    private void DelayType_CheckedChanged(object sender, EventArgs e)
    {
        fixedDelayTextBox.Enabled = fixedDelayRadioButton.Checked;
        minDelayTextBox.Enabled = !fixedDelayRadioButton.Checked;
        maxDelayTextBox.Enabled = !fixedDelayRadioButton.Checked;
    }

    private void InitializeComponent()
    {
        SuspendLayout();
        TableLayoutPanel crawl = AddPage("Crawl");
        useProxyCheckBox = AddCheck(crawl, "useProxyCheckBox", "Use a proxy");
        fixedDelayRadioButton = AddRadio(crawl, "fixedDelayRadioButton", "Fixed delay between pages");
        fixedDelayTextBox = AddNumber(crawl, "fixedDelayTextBox", "Fixed delay (seconds)");
        randomDelayRadioButton = AddRadio(crawl, "randomDelayRadioButton", "Random delay between pages");
        minDelayTextBox = AddNumber(crawl, "minDelayTextBox", "Random delay from (seconds)");
        maxDelayTextBox = AddNumber(crawl, "maxDelayTextBox", "Random delay to (seconds)");
        maxPagesTextBox = AddNumber(crawl, "maxPagesTextBox", "Rows per export");
        pageSizeTextBox = AddNumber(crawl, "pageSizeTextBox", "Pages before a pause");
        pageLimitTextBox = AddNumber(crawl, "pageLimitTextBox", "Page load time limit (seconds)");
        maxDelay2TextBox = AddNumber(crawl, "maxDelay2TextBox", "Maximum delay (seconds)");
        waitSecondsTextBox = AddNumber(crawl, "waitSecondsTextBox", "Wait (seconds)");
        columnWidthTextBox = AddNumber(crawl, "columnWidthTextBox", "Refresh after pages, from");
        columnOffsetTextBox = AddNumber(crawl, "columnOffsetTextBox", "Refresh after pages, to");
        maxRowsTextBox = AddNumber(crawl, "maxRowsTextBox", "Long pause, from (minutes)");
        minRowsTextBox = AddNumber(crawl, "minRowsTextBox", "Long pause, to (minutes)");
        batchSizeTextBox = AddNumber(crawl, "batchSizeTextBox", "Scroll step");
        scrollCountTextBox = AddNumber(crawl, "scrollCountTextBox", "Scroll length");
        exportCheckBox = AddCheck(crawl, "exportCheckBox", "Export results as they come");
        saveHistoryCheckBox = AddCheck(crawl, "saveHistoryCheckBox", "Remember visited links");
        secondaryAccountCheckBox = AddCheck(crawl, "secondaryAccountCheckBox", "Use the secondary account");
        headlessCheckBox = AddCheck(crawl, "headlessCheckBox", "Search the web for each company");
        skipDuplicatesCheckBox = AddCheck(crawl, "skipDuplicatesCheckBox", "Skip duplicates");
        filterEnabledCheckBox = AddCheck(crawl, "filterEnabledCheckBox", "Filter results");
        saveImagesCheckBox = AddCheck(crawl, "saveImagesCheckBox", "Load images");
        excludeEmptyCheckBox = AddCheck(crawl, "excludeEmptyCheckBox", "Exclude empty rows");
        autoScrollCheckBox = AddCheck(crawl, "autoScrollCheckBox", "Scroll pages");
        fixedDelayRadioButton.CheckedChanged += DelayType_CheckedChanged;
        randomDelayRadioButton.CheckedChanged += DelayType_CheckedChanged;
        fixedDelayRadioButton.Checked = true;

        TableLayoutPanel filters = AddPage("Filters");
        filterTextBox = AddText(filters, "filterTextBox", "Company links to skip", true);
        searchSuffixTextBox = AddText(filters, "searchSuffixTextBox", "Search suffix", false);
        useProfileCheckBox = AddCheck(filters, "useProfileCheckBox", "Use a browser profile");
        profileFolderTextBox = AddText(filters, "profileFolderTextBox", "Profile folder", false);
        countTextBox = AddNumber(filters, "countTextBox", "Results per search");
        searchModeTextBox = AddNumber(filters, "searchModeTextBox", "Title length");
        searchOptionsTextBox = AddNumber(filters, "searchOptionsTextBox", "Start page");
        includeFilterCheckBox = AddCheck(filters, "includeFilterCheckBox", "Include filter");
        containFilterCheckBox = AddCheck(filters, "containFilterCheckBox", "Contain filter");
        rawNamesTextBox = AddText(filters, "rawNamesTextBox", "Locations", true);
        catsTextBox = AddText(filters, "catsTextBox", "Categories", true);
        designationsTextBox = AddText(filters, "designationsTextBox", "Excluded companies", true);
        designationContainTextBox = AddText(filters, "designationContainTextBox", "Keywords to include", true);
        designationNotContainTextBox = AddText(filters, "designationNotContainTextBox", "Domains to block", true);
        domainNamesTextBox = AddText(filters, "domainNamesTextBox", "Industries", true);
        dateIndexTextBox = AddText(filters, "dateIndexTextBox", "Hosts", true);
        dateRegexTextBox = AddText(filters, "dateRegexTextBox", "Date patterns", true);
        searchNamesTextBox = AddText(filters, "searchNamesTextBox", "Employee counts", true);
        searchDesgTextBox = AddText(filters, "searchDesgTextBox", "Keywords", true);
        countTextBox.Text = "8";
        searchModeTextBox.Text = "12";
        searchOptionsTextBox.Text = "0";

        tabs.Dock = DockStyle.Fill;
        okButton = new Button { Name = "okButton", Text = "OK", Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
        cancelButton = new Button { Name = "cancelButton", Text = "Cancel", Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
        okButton.Click += OkButton_Click;
        cancelButton.Click += CancelButton_Click;
        FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
        buttons.Controls.Add(cancelButton);
        buttons.Controls.Add(okButton);

        Controls.Add(tabs);
        Controls.Add(buttons);
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(520, 560);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Name = "CrawlerSettings";
        Text = "Options";
        ResumeLayout(false);
    }

    private TableLayoutPanel AddPage(string title)
    {
        TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoScroll = true };
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 210));
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        TabPage page = new TabPage(title);
        page.Controls.Add(table);
        tabs.TabPages.Add(page);
        return table;
    }

    private CheckBox AddCheck(TableLayoutPanel table, string name, string caption)
    {
        CheckBox check = new CheckBox { Name = name, Text = caption, AutoSize = true };
        table.Controls.Add(check);
        table.SetColumnSpan(check, 2);
        return check;
    }

    private RadioButton AddRadio(TableLayoutPanel table, string name, string caption)
    {
        RadioButton radio = new RadioButton { Name = name, Text = caption, AutoSize = true };
        table.Controls.Add(radio);
        table.SetColumnSpan(radio, 2);
        return radio;
    }

    private TextBox AddNumber(TableLayoutPanel table, string name, string caption)
    {
        TextBox box = AddText(table, name, caption, false);
        box.Text = "0";
        box.KeyPress += DigitsOnly_KeyPress;
        numberBoxes.Add(box);
        return box;
    }

    private TextBox AddText(TableLayoutPanel table, string name, string caption, bool multiline)
    {
        TextBox box = new TextBox { Name = name, AccessibleName = caption, Dock = DockStyle.Fill, Multiline = multiline };
        if (multiline)
        {
            box.Height = 54;
            box.ScrollBars = ScrollBars.Vertical;
        }
        table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
        table.Controls.Add(box);
        return box;
    }
}
