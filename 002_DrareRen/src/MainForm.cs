/*
 * Backs a modal settings dialog opened by a CrawlerForm. The constructor seeds control defaults,
 * reads stored values through crawler.ReadSetting and loads the saved proxy list. ApplySettings
 * pushes run settings into the controls, and ReadSettings pulls them back out through ref
 * parameters. Field lists and proxies are persisted through crawler.WriteSetting into files
 * located by CrawlerForm.GetDataFilePath: field lists are joined by '!', and each proxy is a
 * section keyed by its host. Proxy entry uses four multi-line boxes whose lines are paired by
 * position, and OK validates the delay range before writing and closing with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;

using Microsoft.VisualBasic;

public partial class MainForm : Form
{
    public string SearchText;
    public int PageLimit;
    public bool CrawlEnabled;
    public string OutputPath;
    public string InputPath;

    /// <summary>
    /// Owning crawler form, supplied by the constructor. Every setting read and write in this class
    /// goes through it, so it must be set before any of them run.
    /// </summary>
    private CrawlerForm crawler;
    /// <summary>
    /// Row indexes of proxyListView collected by EditProxiesButton_Click. While it is non-empty,
    /// AddProxyButton_Click overwrites those rows instead of adding new ones. It is cleared when an
    /// edit starts, after a successful add or edit, and when one fails with an exception.
    /// </summary>
    private List<int> editIndexes = new List<int>();

    /// <summary>
    /// Order matters here. InitializeComponent must run before any control is touched, crawler must
    /// be stored before the ReadSetting calls, and the placeholder handlers must be wired before
    /// LoadProxies runs.
    /// </summary>
    public MainForm(CrawlerForm p)
    {
        InitializeComponent();
        crawler = p;

        // Hard-coded starting states that replace the designer values. ApplySettings replaces them
        // again if the caller uses it.
        emailNotFoundCheckBox.Checked = false;
        saveHistoryCheckBox.Checked = false;
        loadImagesCheckBox.Checked = true;
        scrollSearchPageCheckBox.Checked = true;
        scrollDetailPageCheckBox.Checked = true;

        fixedDelayTextBox.Text = "2";
        maxDelayTextBox.Text = "2";
        minDelayTextBox.Text = "5";

        // Both range boxes start disabled, but DelayType_CheckedChanged at the end of the
        // constructor recomputes their state from the radio buttons.
        maxDelayTextBox.Enabled = false;
        minDelayTextBox.Enabled = false;
        autoSaveCheckBox.Checked = true;

        pageLoadTimeTextBox.Text = UiText.ᣬᙉ;
        scrollStepDelayTextBox.Text = UiText.ᣮᙉ;
        scrollStepsTextBox.Text = UiText.ᣰᙉ;

        string userAgentKey = UiText.ᣲᙉ;
        string userAgentRegPath = UiText.ᤂᙉ;
        string userAgentRegPath64 = UiText.ᤄᙉ;
        // The value read here is only tested for a substring. advancedOptionCheckBox is cleared
        // when the substring is present and otherwise keeps its designer state of checked.
        string userAgent = crawler.ReadSetting(userAgentKey, userAgentRegPath, userAgentRegPath64, 10, CrawlerForm.GetDataFilePath(UiText.ᤆᙉ));

        if (userAgent.Contains(UiText.ᤈᙉ))
        {
            advancedOptionCheckBox.Checked = false;
        }

        // The license box keeps its designer text unless a non-empty stored key is found.
        string sCurrentLicenseKey = crawler.ReadSetting(UiText.ᤊᙉ, UiText.ᤘᙉ, "", 500, CrawlerForm.GetDataFilePath(UiText.ᤎᙉ));
        if (sCurrentLicenseKey.Length > 0)
        {
            licenseKeyTextBox.Text = sCurrentLicenseKey;
        }

        // Syncs the delay boxes with the radio button the designer checked (random). This enables
        // min and max and disables fixed, so it overrides the two Enabled lines above.
        DelayType_CheckedChanged(null, null);

        var header1 = new ColumnHeader();
        header1.Text = UiText.azz;
        // Leaves 30 pixels of slack beside the single column; for example, the designer width of
        // 373 gives a column of 343.
        header1.Width = availableFieldsListView.Width - 30;
        availableFieldsListView.Columns.AddRange(new[] { header1 });
        availableFieldsListView.View = View.Details;
        availableFieldsListView.GridLines = true;
        availableFieldsListView.FullRowSelect = true;

        var header2 = new ColumnHeader();
        header2.Text = UiText.ᤒᙉ;
        header2.Width = SelectedListView.Width - 30;
        SelectedListView.Columns.AddRange(new[] { header2 });
        SelectedListView.View = View.Details;
        SelectedListView.GridLines = true;
        SelectedListView.FullRowSelect = true;

        // Four proxy types in a fixed order. EditProxiesButton_Click maps stored type text back to
        // indexes 0 to 3, so this order must stay in step with that mapping.
        proxyTypeComboBox.Items.Add(UiText.ᤔᙉ);
        proxyTypeComboBox.Items.Add(UiText.ᤖᙉ);
        proxyTypeComboBox.Items.Add(UiText.ᤀᙉ);
        proxyTypeComboBox.Items.Add(UiText.ᤚᙉ);
        proxyTypeComboBox.SelectedIndex = 0;

        var header3_0 = new ColumnHeader();
        header3_0.Text = UiText.ᤙᙉ;
        header3_0.Width = 150;
        var header3_1 = new ColumnHeader();
        header3_1.Text = UiText.ᤞᙉ;
        header3_1.Width = 150;
        var header3_2 = new ColumnHeader();
        header3_2.Text = UiText.bad;
        header3_2.Width = 100;
        var header3_3 = new ColumnHeader();
        header3_3.Text = UiText.baf;
        header3_3.Width = 150;
        var header3_4 = new ColumnHeader();
        header3_4.Text = UiText.bah;
        header3_4.Width = 100;
        // Columns in order are host, type, port, user and password. Everywhere else in this class,
        // SubItems[0] to [4] are read by that position, so the order must not change.
        proxyListView.Columns.AddRange(new[] { header3_0, header3_1, header3_2, header3_3, header3_4 });
        proxyListView.View = View.Details;
        proxyListView.GridLines = true;
        proxyListView.FullRowSelect = true;
        // The fifth column (password) still holds data but is hidden by giving it zero width.
        proxyListView.Columns[4].Width = 0;

        // All four entry boxes share one pair of focus handlers, which tell the boxes apart by
        // sender.
        this.proxyHostTextBox.GotFocus += this.PlaceholderGotFocus;
        this.proxyHostTextBox.LostFocus += this.PlaceholderLostFocus;
        this.proxyPortTextBox.GotFocus += this.PlaceholderGotFocus;
        this.proxyPortTextBox.LostFocus += this.PlaceholderLostFocus;
        this.proxyUserTextBox.GotFocus += this.PlaceholderGotFocus;
        this.proxyUserTextBox.LostFocus += this.PlaceholderLostFocus;
        this.proxyPasswordTextBox.GotFocus += this.PlaceholderGotFocus;
        this.proxyPasswordTextBox.LostFocus += this.PlaceholderLostFocus;
        // Field initializers run before the constructor body, so the placeholder strings are
        // already set at this point.
        proxyHostTextBox.Text = hostPlaceholder;
        proxyPortTextBox.Text = portPlaceholder;
        proxyUserTextBox.Text = userPlaceholder;
        proxyPasswordTextBox.Text = passwordPlaceholder;

        // Gray italic marks the text as a placeholder. PlaceholderGotFocus restores the normal
        // colour and style when the user enters the box.
        this.proxyHostTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
        this.proxyHostTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Italic);
        this.proxyPortTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
        this.proxyPortTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Italic);
        this.proxyUserTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
        this.proxyUserTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Italic);
        this.proxyPasswordTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
        this.proxyPasswordTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Italic);

        // Runs last so the five proxy columns exist before any rows are added.
        LoadProxies();
    }

    /// <summary>
    /// Placeholder texts for the empty proxy boxes. AddProxyButton_Click treats a box showing its
    /// placeholder as empty, so a real entry equal to one of these strings would be treated as
    /// missing.
    /// </summary>
    private string passwordPlaceholder = UiText.ᣤᙉ;
    private string userPlaceholder = UiText.ᣦᙉ;
    private string portPlaceholder = UiText.ᣨᙉ;
    private string hostPlaceholder = UiText.ᣪᙉ;

    private void LoadProxies()
    {
        string path = CrawlerForm.GetDataFilePath(UiText.baj);
        if (!File.Exists(path))
        {
            return;
        }

        string regVal;
        foreach (string t in File.ReadAllLines(path).Where(l => l.Trim() != string.Empty).Where(l => l.LastIndexOf('[') == 0).Where(l => l.LastIndexOf(']') > 2))
        {
            // Brackets are turned into spaces and trimmed off, so '[host]' yields 'host'; any
            // bracket inside the name is lost as well.
            string line = t.Replace(']', ' ').Replace('[', ' ').Trim();
            // Sections whose name contains this marker text are skipped and never appear as
            // proxies.
            if (!line.Contains(UiText.bal))
            {
                // Sub-items are appended in column order, so the four reads below must stay in the
                // order type, port, user, password.
                ListViewItem lvi = proxyListView.Items.Add(line);
                lvi.SubItems.Add(crawler.ReadSetting(line, UiText.ban, "", 10000, CrawlerForm.GetDataFilePath(UiText.bap)));
                lvi.SubItems.Add(crawler.ReadSetting(line, UiText.bar, "", 10000, CrawlerForm.GetDataFilePath(UiText.bat)));
                lvi.SubItems.Add(crawler.ReadSetting(line, UiText.bav, "", 10000, CrawlerForm.GetDataFilePath(UiText.bax)));
                lvi.SubItems.Add(crawler.ReadSetting(line, UiText.baz, "", 10000, CrawlerForm.GetDataFilePath(UiText.bbb)));
                // The row starts checked only when the value read is non-empty and contains the
                // marker text.
                regVal = crawler.ReadSetting(line, UiText.bbd, UiText.bbf, 10000, CrawlerForm.GetDataFilePath(UiText.ᥘᙉ));
                if (regVal.Length > 0 && regVal.Contains(UiText.bbi))
                {
                    lvi.Checked = true;
                }
            }
        }

        // Proxies are switched on only when the stored flag contains the marker text and at least
        // one row ended up checked. Turning the box on here raises UseProxies_CheckedChanged,
        // which writes the flag back.
        useProxiesCheckBox.Checked = crawler.ReadSetting(UiText.bbj, UiText.ᥒᙉ, UiText.ᥔᙉ, 100, CrawlerForm.GetDataFilePath(UiText.ᥖᙉ)).Contains(UiText.bbk) && proxyListView.CheckedItems.Count > 0;
    }

    /// <summary>
    /// Clears a box only while it still shows its own placeholder, so text the user typed is never
    /// wiped on focus. The else-if chain handles exactly one box per call, chosen by sender.
    /// </summary>
    public void PlaceholderGotFocus(object sender, EventArgs e)
    {
        if (sender.Equals(proxyHostTextBox) && proxyHostTextBox.Text == hostPlaceholder)
        {
            proxyHostTextBox.Text = "";
            proxyHostTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            proxyHostTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Regular);
        }
        else if (sender.Equals(proxyPortTextBox) && proxyPortTextBox.Text == portPlaceholder)
        {
            proxyPortTextBox.Text = "";
            proxyPortTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            proxyPortTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Regular);
        }
        else if (sender.Equals(proxyUserTextBox) && proxyUserTextBox.Text == userPlaceholder)
        {
            proxyUserTextBox.Text = "";
            proxyUserTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            proxyUserTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Regular);
        }
        else if (sender.Equals(proxyPasswordTextBox) && proxyPasswordTextBox.Text == passwordPlaceholder)
        {
            proxyPasswordTextBox.Text = "";
            proxyPasswordTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            proxyPasswordTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Regular);
        }
    }

    /// <summary>
    /// The reverse of PlaceholderGotFocus: an emptied box gets its placeholder back in gray italic.
    /// Only an exact empty string counts, so a box holding only spaces keeps them.
    /// </summary>
    public void PlaceholderLostFocus(object sender, EventArgs e)
    {
        if (sender.Equals(proxyHostTextBox) && proxyHostTextBox.Text == "")
        {
            proxyHostTextBox.Text = hostPlaceholder;
            proxyHostTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
            proxyHostTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Italic);
        }
        else if (sender.Equals(proxyPortTextBox) && proxyPortTextBox.Text == "")
        {
            proxyPortTextBox.Text = portPlaceholder;
            proxyPortTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
            proxyPortTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Italic);
        }
        else if (sender.Equals(proxyUserTextBox) && proxyUserTextBox.Text == "")
        {
            proxyUserTextBox.Text = userPlaceholder;
            proxyUserTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
            proxyUserTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Italic);
        }
        else if (sender.Equals(proxyPasswordTextBox) && proxyPasswordTextBox.Text == "")
        {
            proxyPasswordTextBox.Text = passwordPlaceholder;
            proxyPasswordTextBox.ForeColor = System.Drawing.SystemColors.GrayText;
            proxyPasswordTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Italic);
        }
    }

    /// <summary>
    /// An empty fixed delay becomes "0" so ReadSettings can convert it later. In random mode both
    /// bounds must be present, and min must not exceed max; for example, min 5 and max 2 shows a
    /// message and leaves the dialog open. Only after validation are the advanced flag, license key
    /// and field lists written. DialogResult is set before Close so the caller sees OK.
    /// </summary>
    private void OkButton_Click(object sender, EventArgs e)
    {
        if (fixedDelayTextBox.Text == "")
            fixedDelayTextBox.Text = "0";

        if (randomDelayRadioButton.Checked)
        {
            if (minDelayTextBox.Text == "" || maxDelayTextBox.Text == "")
            {
                MessageBox.Show(UiText.ᥚᙉ);
                return;
            }
            // Compares as integers, so a min of "10" against a max of "9" is judged 10 > 9 rather
            // than by text order. Text outside the int range makes Convert.ToInt32 throw.
            if (Convert.ToInt32(minDelayTextBox.Text) > Convert.ToInt32(maxDelayTextBox.Text))
            {
                MessageBox.Show(UiText.ᥙᙉ);
                return;
            }
        }

        // Stores the advanced checkbox as one of two marker strings, and the license text as
        // typed, even when the box is empty.
        crawler.WriteSetting(UiText.ᥞᙉ, UiText.ᥠᙉ, advancedOptionCheckBox.Checked ? UiText.ᥤᙉ : UiText.ᥢᙉ, CrawlerForm.GetDataFilePath(UiText.ᥦᙉ));
        crawler.WriteSetting(UiText.ᥨᙉ, UiText.ᥪᙉ, licenseKeyTextBox.Text, CrawlerForm.GetDataFilePath(UiText.ᥬᙉ));

        // The field lists are written only here. Cancel closes without writing them.
        SaveFieldLists();

        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Closes without writing anything and without setting DialogResult to OK.
    /// </summary>
    private void CancelButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// Pushes a caller's run settings into the controls, the reverse of ReadSettings, although it
    /// takes the memory limit as a string. An outOfNetworkProfile other than 1, 2 or 3 leaves the
    /// radio buttons as they were. Both enable/disable handlers run near the end so the text boxes
    /// match the restored check states.
    /// </summary>
    public void ApplySettings(bool emailNotFound, int outOfNetworkProfile, bool dontRecrawl, int Delay, bool autoSaveData, int iAutoSaveNumRecords, bool saveHistory, int iDelayType, int delayMin, int delayMax, bool ManualEmulation, int loadTimeDelay, bool loadImages, bool scrollSearchPage, bool bLongRandomDelay, int minRandextractionNum, int maxRandextractionNum, int minLongDelay, int maxLongDelay, bool bShortProfile, int ScrollStepDelay, int ScrollSteps, bool scrollDetailPage, string memoryLimt)
    {
        emailNotFoundCheckBox.Checked = emailNotFound;

        if (outOfNetworkProfile == 3)
        {
            outOfNetworkMode3RadioButton.Checked = true;
        }
        else if (outOfNetworkProfile == 1)
        {
            outOfNetworkMode1RadioButton.Checked = true;
        }
        else if (outOfNetworkProfile == 2)
        {
            outOfNetworkMode2RadioButton.Checked = true;
        }

        // saveHistoryCheckBox is assigned from dontRecrawl here and again from saveHistory below,
        // so saveHistory decides its final state.
        saveHistoryCheckBox.Checked = dontRecrawl;
        autoSaveCheckBox.Checked = autoSaveData;
        loadImagesCheckBox.Checked = loadImages;
        scrollSearchPageCheckBox.Checked = scrollSearchPage;
        scrollDetailPageCheckBox.Checked = scrollDetailPage;

        fixedDelayTextBox.Text = Delay.ToString();
        autoSaveCountTextBox.Text = iAutoSaveNumRecords.ToString();

        saveHistoryCheckBox.Checked = saveHistory;

        // A delay type of 1 selects fixed; any other value, not only 2, selects random.
        if (iDelayType == 1)
        {
            fixedDelayRadioButton.Checked = true;
        }
        else
        {
            randomDelayRadioButton.Checked = true;
        }

        maxDelayTextBox.Text = delayMax.ToString();
        minDelayTextBox.Text = delayMin.ToString();
        pageLoadTimeTextBox.Text = loadTimeDelay.ToString();
        scrollStepDelayTextBox.Text = ScrollStepDelay.ToString();
        scrollStepsTextBox.Text = ScrollSteps.ToString();

        longRandomDelayCheckBox.Checked = bLongRandomDelay;
        minExtractionTextBox.Text = minRandextractionNum.ToString();
        maxExtractionTextBox.Text = maxRandextractionNum.ToString();
        minLongDelayTextBox.Text = minLongDelay.ToString();
        maxLongDelayTextBox.Text = maxLongDelay.ToString();

        // Called directly because assigning Checked its current value raises no CheckedChanged,
        // which would leave the long-delay boxes out of step.
        LongRandomDelay_CheckedChanged(null, null);

        shortProfileCheckBox.Checked = bShortProfile;

        memoryLimitTextBox.Text = memoryLimt;

        // Same reason as the call above, applied to the fixed and random delay boxes.
        DelayType_CheckedChanged(null, null);
    }

    /// <summary>
    /// Copies control states out into the caller's variables. Each numeric box goes through
    /// Convert.ToInt32, so an empty or non-numeric box throws partway through, and the ref
    /// variables assigned before that point keep their new values. Only the auto-save count is
    /// skipped when empty, which keeps the caller's previous value. outOfNetworkProfile is left
    /// unchanged when none of the mode buttons is checked.
    /// </summary>
    public void ReadSettings(ref bool emailNotFound, ref int outOfNetworkProfile, ref bool dontRecrawl, ref int Delay, ref bool autoSaveData, ref int iAutoSaveNumRecords, ref bool saveHistory, ref int iDelayType, ref int delayMin, ref int delayMax, ref int maxPageLoadTime, ref bool loadImages, ref bool scrollSearchPage, ref bool bLongRandomDelay, ref int minRandextractionNum, ref int maxRandextractionNum, ref int minLongDelay, ref int maxLongDelay, ref bool bShortProfile, ref int ScrollStepDelay, ref int ScrollSteps, ref bool bScrollDetailPage, ref int memLimit)
    {
        emailNotFound = emailNotFoundCheckBox.Checked;

        if (outOfNetworkMode3RadioButton.Checked)
        {
            outOfNetworkProfile = 3;
        }
        else if (outOfNetworkMode1RadioButton.Checked)
        {
            outOfNetworkProfile = 1;
        }
        else if (outOfNetworkMode2RadioButton.Checked)
        {
            outOfNetworkProfile = 2;
        }

        // dontRecrawl and saveHistory both come from saveHistoryCheckBox, so these two outputs are
        // always equal.
        dontRecrawl = saveHistoryCheckBox.Checked;
        loadImages = loadImagesCheckBox.Checked;
        scrollSearchPage = scrollSearchPageCheckBox.Checked;
        bScrollDetailPage = scrollDetailPageCheckBox.Checked;

        Delay = Convert.ToInt32(fixedDelayTextBox.Text);
        autoSaveData = autoSaveCheckBox.Checked;
        saveHistory = saveHistoryCheckBox.Checked;

        if (autoSaveCountTextBox.Text != "")
        {
            iAutoSaveNumRecords = Convert.ToInt32(autoSaveCountTextBox.Text);
        }
        // Fixed gives 1 and random gives 2. ApplySettings maps 1 back to fixed and any other value
        // to random.
        iDelayType = fixedDelayRadioButton.Checked ? 1 : 2;

        delayMin = Convert.ToInt32(minDelayTextBox.Text);
        delayMax = Convert.ToInt32(maxDelayTextBox.Text);
        maxPageLoadTime = Convert.ToInt32(pageLoadTimeTextBox.Text);
        ScrollStepDelay = Convert.ToInt32(scrollStepDelayTextBox.Text);
        ScrollSteps = Convert.ToInt32(scrollStepsTextBox.Text);

        bLongRandomDelay = longRandomDelayCheckBox.Checked;
        minRandextractionNum = Convert.ToInt32(minExtractionTextBox.Text);
        maxRandextractionNum = Convert.ToInt32(maxExtractionTextBox.Text);
        minLongDelay = Convert.ToInt32(minLongDelayTextBox.Text);
        maxLongDelay = Convert.ToInt32(maxLongDelayTextBox.Text);

        // The memory limit goes out as an int, although ApplySettings receives it as a string.
        memLimit = Convert.ToInt32(memoryLimitTextBox.Text);

        bShortProfile = shortProfileCheckBox.Checked;
    }

    /// <summary>
    /// Marks as handled, and so blocks, every key that is neither a control key nor a digit.
    /// Backspace still works, but '-', '.' and space are refused while typing.
    /// </summary>
    private void DigitsOnly_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (!char.IsControl(e.KeyChar)
        && !char.IsDigit(e.KeyChar))
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// Exactly one delay mode is editable at a time: fixed enables only its own box, and random
    /// enables only min and max. Both radio buttons are wired to this handler, so a switch runs it
    /// twice (once for the button that unchecks, once for the one that checks), and both calls
    /// reach the same state.
    /// </summary>
    private void DelayType_CheckedChanged(object sender, EventArgs e)
    {
        if (fixedDelayRadioButton.Checked)
        {
            fixedDelayTextBox.Enabled = true;
            maxDelayTextBox.Enabled = false;
            minDelayTextBox.Enabled = false;
        }
        else
        {
            fixedDelayTextBox.Enabled = false;
            maxDelayTextBox.Enabled = true;
            minDelayTextBox.Enabled = true;
        }
    }

    /// <summary>
    /// Ctrl+S shows and enables the advanced panel, and Ctrl+H hides and disables it; the designer
    /// starts the panel hidden. This works because MainForm_Load sets KeyPreview, so the form sees
    /// keys before the focused control does.
    /// </summary>
    private void MainForm_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.S && e.Control)
        {
            advancedPanel.Visible = true;
            advancedPanel.Enabled = true;
        }
        else if (e.KeyCode == Keys.H && e.Control)
        {
            advancedPanel.Visible = false;
            advancedPanel.Enabled = false;
        }
    }

    /// <summary>
    /// Sets up key preview, then applies an optional stored font. When a font name is stored, the
    /// size text (default "8") is parsed with the invariant culture, so "8.5" means eight and a
    /// half in any locale. The font goes to the form and, recursively, to every child control. Any
    /// failure, such as a size that does not parse, is shown in a message box with its stack trace
    /// and source instead of stopping the load.
    /// </summary>
    private void MainForm_Load(object sender, EventArgs e)
    {
        this.KeyPreview = true;
        this.KeyDown += this.MainForm_KeyDown;

        DelayType_CheckedChanged(null, null);

        try
        {
            string fontName = UiText.bbm;
            string checkFontName = UiText.ᥰᙉ;
            string a = crawler.ReadSetting(fontName, checkFontName, "", 200, CrawlerForm.GetDataFilePath(UiText.ᥲᙉ));
            if (a != "")
            {
                string size = UiText.ᙂᙊ;
                string sizeItem = UiText.ᙄᙊ;
                string reg_DefaultFont = UiText.ᙆᙊ;
                string b = crawler.ReadSetting(size, sizeItem, "8", 100, CrawlerForm.GetDataFilePath(reg_DefaultFont));

                this.Font = new Font(a, float.Parse(b, CultureInfo.InvariantCulture.NumberFormat), this.Font.Style);

                this.Font = new Font(a, float.Parse(b, CultureInfo.InvariantCulture.NumberFormat), this.Font.Style);
                ApplyFont(this.Controls, a, float.Parse(b, CultureInfo.InvariantCulture.NumberFormat));
            }

            // Runs whether or not a font was stored.
            BringInputsToFront(this.Controls);
        }
        catch (Exception ex)
        {
            MessageBox.Show(UiText.ᙚᙊ + ex.StackTrace + UiText.ᙙᙊ + ex.Source);
        }
    }

    /// <summary>
    /// Walks the whole control tree depth first, handling a control's children before the control
    /// itself. Every TextBox, RichTextBox and ComboBox is moved to the top of its container's
    /// z-order, so it draws above any sibling that overlaps it.
    /// </summary>
    private void BringInputsToFront(Control.ControlCollection ctrls)
    {
        Control ctrl;
        foreach (Control ctrl_loopVariable in ctrls)
        {
            ctrl = ctrl_loopVariable;
            if (ctrl.Controls != null)
                BringInputsToFront(ctrl.Controls);
            if (ctrl != null)
            {
                if (ctrl is TextBox || ctrl is RichTextBox || ctrl is ComboBox)
                {
                    ctrl.BringToFront();
                }
            }
        }
    }

    /// <summary>
    /// Recursively gives every control the same face and size while keeping each control's own
    /// style, so a bold group box stays bold. Children are handled before their parent. The first
    /// exception ends the whole walk, so later controls keep their old font, and a message box
    /// reports the error.
    /// </summary>
    public static void ApplyFont(Control.ControlCollection ctrls, string fontName, float fontSize)
    {
        try
        {
            foreach (Control ctrl in ctrls)
            {
                if (ctrl.Controls != null)
                    ApplyFont(ctrl.Controls, fontName, fontSize);
                if (ctrl != null)
                {
                    ctrl.Font = new System.Drawing.Font(fontName, fontSize, ctrl.Font.Style);
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(UiText.ᙞᙊ + ex.StackTrace + UiText.ᙠᙊ + ex.Source);
        }
    }

    /// <summary>
    /// Moves each selected field from the available list to the selected list by adding a new item
    /// with the same text and removing the old one. Only the text is carried over.
    /// </summary>
    private void AddFieldButton_Click(object sender, EventArgs e)
    {
        foreach (ListViewItem item in availableFieldsListView.SelectedItems)
        {
            SelectedListView.Items.Add(new ListViewItem(item.Text));
            availableFieldsListView.Items.Remove(item);
        }
    }

    /// <summary>
    /// The reverse of AddFieldButton_Click: moves selected fields back to the available list by
    /// text.
    /// </summary>
    private void RemoveFieldButton_Click(object sender, EventArgs e)
    {
        foreach (ListViewItem item in SelectedListView.SelectedItems)
        {
            availableFieldsListView.Items.Add(new ListViewItem(item.Text));
            SelectedListView.Items.Remove(item);
        }
    }

    /// <summary>
    /// Joins each list's item texts with '!' in display order and writes them under two value
    /// names. For example, items A, B and C become "A!B!C", and an empty list writes an empty
    /// string. LoadLists splits on the same '!', so a field name containing '!' would come back as
    /// two fields.
    /// </summary>
    private void SaveFieldLists()
    {
        string fieldList = "";

        foreach (ListViewItem item in SelectedListView.Items)
        {
            if (fieldList == "")
            {
                fieldList = item.Text;
            }
            else
            {
                fieldList = fieldList + "!" + item.Text;
            }
        }

        // The selected fields are written first, then the available fields under a second value
        // name.
        SaveFieldSetting(UiText.ᙢᙊ, fieldList);

        fieldList = "";

        foreach (ListViewItem item in availableFieldsListView.Items)
        {
            if (fieldList == "")
            {
                fieldList = item.Text;
            }
            else
            {
                fieldList = fieldList + "!" + item.Text;
            }
        }

        SaveFieldSetting(UiText.ᙤᙊ, fieldList);
    }

    /// <summary>
    /// Empties both field lists, removing from the last index down so each removal never shifts an
    /// index still to be visited. Each list is cleared through Invoke, which needs a window handle;
    /// LoadLists creates the form handle before it can reach here.
    /// </summary>
    private void ClearFieldLists()
    {
        availableFieldsListView.Invoke(new MethodInvoker(() =>
        {
            if (availableFieldsListView.Items.Count > 0)
            {
                for (int i = availableFieldsListView.Items.Count - 1; i >= 0; i--)
                {
                    var item = availableFieldsListView.Items[i];
                    availableFieldsListView.Items.Remove(item);
                }
            }
        }));

        SelectedListView.Invoke(new MethodInvoker(() =>
        {
            if (SelectedListView.Items.Count > 0)
            {
                for (int i = SelectedListView.Items.Count - 1; i >= 0; i--)
                {
                    var item = SelectedListView.Items[i];
                    SelectedListView.Items.Remove(item);
                }
            }
        }));
    }

    /// <summary>
    /// Restores the built-in default: both lists are cleared and every known field goes into the
    /// selected list, leaving the available list empty. The order of these adds is the order the
    /// selected list shows and SaveFieldLists stores.
    /// </summary>
    private void LoadDefaultFields()
    {
        ClearFieldLists();

        SelectedListView.Items.Add(new ListViewItem(UiText.ᙦᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᙨᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᙪᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᙬᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.bbo));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᙰᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᙲᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝂᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝄᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝆᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝈᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝊᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.bbq));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝎᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.bbr));
        SelectedListView.Items.Add(new ListViewItem(UiText.bbt));
        SelectedListView.Items.Add(new ListViewItem(UiText.bbv));
        SelectedListView.Items.Add(new ListViewItem(UiText.bbx));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝀᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.bca));
        SelectedListView.Items.Add(new ListViewItem(UiText.bcc));
        SelectedListView.Items.Add(new ListViewItem(UiText.bce));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝠᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝢᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝤᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝦᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝨᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝪᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝬᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝮᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ᝰᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.bci));
        SelectedListView.Items.Add(new ListViewItem(UiText.គᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ងᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ឆᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ឈᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ដᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.មᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ណᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.bcj));
        SelectedListView.Items.Add(new ListViewItem(UiText.ធᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.បᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ពᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.កᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.រᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.យᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ឞᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ហᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.អᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ឤᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ឦᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ឨᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ឪᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ឬᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ឮᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ឰᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.ឲᙊ));
        SelectedListView.Items.Add(new ListViewItem(UiText.bcm));
        SelectedListView.Items.Add(new ListViewItem(UiText.bco));
        SelectedListView.Items.Add(new ListViewItem(UiText.bcq));
        SelectedListView.Items.Add(new ListViewItem(UiText.bcs));
        SelectedListView.Items.Add(new ListViewItem(UiText.bcu));
        SelectedListView.Items.Add(new ListViewItem(UiText.bcw));
        SelectedListView.Items.Add(new ListViewItem(UiText.bcy));
        SelectedListView.Items.Add(new ListViewItem(UiText.bda));
        SelectedListView.Items.Add(new ListViewItem(UiText.bdc));
        SelectedListView.Items.Add(new ListViewItem(UiText.bde));
        SelectedListView.Items.Add(new ListViewItem(UiText.bdf));
        SelectedListView.Items.Add(new ListViewItem(UiText.bdh));
    }

    /// <summary>
    /// Fills the field lists from saved settings, only once. It first forces the form handle to
    /// exist, so the Invoke calls in ClearFieldLists work even before the dialog is shown. If
    /// either list already has items it returns at once, so repeated calls never duplicate fields.
    /// Each stored string is split on '!', and any error is shown as a message instead of being
    /// thrown.
    /// </summary>
    public void LoadLists()
    {
        try
        {
            if (!this.IsHandleCreated)
            {
                this.CreateHandle();
            }

            if (SelectedListView.Items.Count > 0 || availableFieldsListView.Items.Count > 0)
            {
                return;
            }

            bool found = false;

            // A stored value such as "A!!B" splits into three parts, producing an empty field
            // between the two separators.
            string fieldList = crawler.ReadSetting(UiText.bdj, UiText.bdl, "", 20000, CrawlerForm.GetDataFilePath(UiText.bdn));
            if (!string.IsNullOrEmpty(fieldList))
            {
                foreach (string s in fieldList.Split('!'))
                {
                    SelectedListView.Items.Add(new ListViewItem(s));
                }

                found = true;
            }

            fieldList = crawler.ReadSetting(UiText.bdp, UiText.bdr, "", 20000, CrawlerForm.GetDataFilePath(UiText.bdt));
            if (!string.IsNullOrEmpty(fieldList))
            {
                foreach (string s in fieldList.Split('!'))
                {
                    availableFieldsListView.Items.Add(new ListViewItem(s));
                }

                found = true;
            }

            // found is true if either stored string was non-empty, so a saved selected list with
            // an empty available list does not bring back the defaults.
            if (!found)
            {
                LoadDefaultFields();
            }

        }
        catch (Exception ex)
        {
            MessageBox.Show(UiText.bdv + ex.Message);
        }
    }

    /// <summary>
    /// All field-list values share one section and one file; only the value name changes.
    /// </summary>
    private void SaveFieldSetting(string valueName, string fieldList)
    {
        crawler.WriteSetting(UiText.bdx, valueName, fieldList, CrawlerForm.GetDataFilePath(UiText.bdz));
    }

    /// <summary>
    /// Resets only the on-screen lists; nothing is written until OK.
    /// </summary>
    private void ResetFieldsButton_Click(object sender, EventArgs e)
    {
        LoadDefaultFields();
    }

    /// <summary>
    /// Same rule as DigitsOnly_KeyPress: only control keys and digits get through.
    /// </summary>
    private void NumericOnly_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (!char.IsControl(e.KeyChar)
        && !char.IsDigit(e.KeyChar))
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// Enables the four long-delay boxes while longRandomDelayCheckBox is checked and disables them
    /// otherwise. Their values are kept either way, and ReadSettings still reads them.
    /// </summary>
    private void LongRandomDelay_CheckedChanged(object sender, EventArgs e)
    {
        if (longRandomDelayCheckBox.Checked)
        {
            minLongDelayTextBox.Enabled = true;
            maxLongDelayTextBox.Enabled = true;
            minExtractionTextBox.Enabled = true;
            maxExtractionTextBox.Enabled = true;
        }
        else
        {
            minLongDelayTextBox.Enabled = false;
            maxLongDelayTextBox.Enabled = false;
            minExtractionTextBox.Enabled = false;
            maxExtractionTextBox.Enabled = false;
        }
    }

    /// <summary>
    /// appType 1 hides the image option and its note, and IsRecruiter is then ignored. For any
    /// other type, IsRecruiter only swaps the texts of those two controls.
    /// </summary>
    public void ApplyAppType(int appType, bool IsRecruiter)
    {
        if (appType == 1)
        {
            loadImagesCheckBox.Visible = false;
            loadImagesNoteLabel.Visible = false;
        }
        else if (IsRecruiter)
        {
            loadImagesCheckBox.Text = UiText.beb;
            loadImagesNoteLabel.Text = UiText.bed;
        }
    }

    /// <summary>
    /// Loads every checked proxy row into the four entry boxes, one row per line, and records each
    /// row's index in editIndexes so the next AddProxyButton_Click updates those rows. The boxes
    /// are first cleared and given normal style, and authentication is switched on because user and
    /// password are loaded too. One combo box serves all rows, so it ends up showing the type of
    /// the last checked row whose type text matches a known value.
    /// </summary>
    private void EditProxiesButton_Click(object sender, EventArgs e)
    {
        try
        {
            editIndexes.Clear();
            proxyHostTextBox.Text = "";
            proxyPortTextBox.Text = "";
            proxyUserTextBox.Text = "";
            proxyPasswordTextBox.Text = "";

            proxyHostTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            proxyHostTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Regular);
            proxyPortTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            proxyPortTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Regular);
            proxyUserTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            proxyUserTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Regular);
            proxyPasswordTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            proxyPasswordTextBox.Font = new System.Drawing.Font(this.Font, FontStyle.Regular);

            proxyAuthCheckBox.Checked = true;

            foreach (ListViewItem item in proxyListView.CheckedItems)
            {
                if (proxyHostTextBox.Text == "")
                {
                    proxyHostTextBox.Text = item.SubItems[0].Text;
                    if (item.SubItems[1].Text == UiText.bef)
                        proxyTypeComboBox.SelectedIndex = 0;
                    if (item.SubItems[1].Text == UiText.beg)
                        proxyTypeComboBox.SelectedIndex = 1;
                    else if (item.SubItems[1].Text == UiText.bei)
                        proxyTypeComboBox.SelectedIndex = 2;
                    else if (item.SubItems[1].Text == UiText.bek)
                        proxyTypeComboBox.SelectedIndex = 3;

                    proxyPortTextBox.Text = item.SubItems[2].Text;
                    proxyUserTextBox.Text = item.SubItems[3].Text;
                    proxyPasswordTextBox.Text = item.SubItems[4].Text;
                }
                else
                {
                    // Later rows are appended after a separator. AddProxyButton_Click splits each
                    // box on '\n' and pairs lines by position, so line i of every box must
                    // describe the i-th entry of editIndexes.
                    proxyHostTextBox.Text += UiText.bem + item.SubItems[0].Text;

                    if (item.SubItems[1].Text == UiText.beo)
                        proxyTypeComboBox.SelectedIndex = 0;
                    else if (item.SubItems[1].Text == UiText.beq)
                        proxyTypeComboBox.SelectedIndex = 1;
                    else if (item.SubItems[1].Text == UiText.bes)
                        proxyTypeComboBox.SelectedIndex = 2;
                    else if (item.SubItems[1].Text == UiText.beu)
                        proxyTypeComboBox.SelectedIndex = 3;

                    proxyPortTextBox.Text += UiText.ᠾᙊ + item.SubItems[2].Text;
                    proxyUserTextBox.Text += UiText.bex + item.SubItems[3].Text;
                    proxyPasswordTextBox.Text += UiText.bez + item.SubItems[4].Text;

                }
                // Indexes are recorded in CheckedItems order, which is the same order the lines
                // were appended.
                editIndexes.Add(item.Index);
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Adds or updates proxies from the four entry boxes. Each box is split on '\n', and its lines
    /// are paired by position with the host lines; a box with a single line applies that one value
    /// to every host. For example, hosts a and b with port 8080 give two rows, both on 8080, while
    /// hosts a and b with ports 1, 2 and 3 are rejected. Host and port are required. The user name
    /// is required only when authentication is ticked; otherwise user and password are blanked.
    /// </summary>
    private void AddProxyButton_Click(object sender, EventArgs e)
    {
        try
        {
            string hostText = proxyHostTextBox.Text;
            string portText = proxyPortTextBox.Text;
            string userText = proxyUserTextBox.Text;
            string passwordText = proxyPasswordTextBox.Text;
            // The password placeholder is dropped before validation because a password is
            // optional.
            if (passwordText == passwordPlaceholder)
                passwordText = "";

            if (hostText == hostPlaceholder || hostText.Trim().Length <= 0)
            {
                MessageBox.Show(UiText.bfb, UiText.bfc, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            else if (portText == portPlaceholder || portText.Trim().Length <= 0)
            {
                MessageBox.Show(UiText.bfe, UiText.bfg, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (proxyAuthCheckBox.Checked)
            {
                if (userText == userPlaceholder || userText.Trim().Length <= 0)
                {
                    MessageBox.Show(UiText.bfi, UiText.ᠠᙊ, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }
            else
            {
                userText = passwordText = "";
            }

            // Splits on '\n' only, so each line but the last keeps any '\r' that came before its
            // newline; the Trim calls strip it wherever they are applied.
            string[] hosts = hostText.Trim().Split('\n');
            if (hosts.Length > 1)
            {
                if (portText.Trim().Split('\n').Length > 1 && portText.Trim().Split('\n').Length != hosts.Length)
                {
                    MessageBox.Show(UiText.ᠢᙊ, UiText.ᠤᙊ, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (proxyAuthCheckBox.Checked)
                {
                    if (userText.Trim().Split('\n').Length > 1 && userText.Trim().Split('\n').Length != hosts.Length)
                    {
                        MessageBox.Show(UiText.ᠦᙊ, UiText.ᠨᙊ, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (passwordText.Trim().Split('\n').Length > 1 && passwordText.Trim().Split('\n').Length != hosts.Length)
                    {
                        MessageBox.Show(UiText.ᠪᙊ);
                        return;
                    }
                }
            }

            string[] ports = portText.Trim().Split('\n');
            string[] userNames = userText.Trim().Split('\n');
            string[] passwords = passwordText.Trim().Split('\n');

            // No pending edit means add mode. FindItemWithText does a prefix search that also
            // looks at sub-items, so if any existing row has a cell starting with the new host
            // text, that host is skipped.
            if (editIndexes.Count == 0) // add
            {
                for (int i = 0; i < hosts.Length; i++)
                {
                    ListViewItem item = proxyListView.FindItemWithText(hosts[i].Trim());
                    if (item == null || !proxyListView.Items.Contains(item))
                    {
                        // New rows start checked, so GetExportItems and TestProxies include them
                        // at once. Sub-items follow the column order type, port, user, password.
                        ListViewItem lvi = proxyListView.Items.Add(new ListViewItem(hosts[i]));
                        lvi.Checked = true;
                        lvi.SubItems.Add(proxyTypeComboBox.Text);
                        if (ports.Length == hosts.Length)
                            lvi.SubItems.Add(ports[i].Trim());
                        else
                            lvi.SubItems.Add(ports[0].Trim());
                        if (userNames.Length == hosts.Length)
                            lvi.SubItems.Add(userNames[i].Trim());
                        else
                            lvi.SubItems.Add(userNames[0].Trim());
                        if (passwords.Length == hosts.Length)
                            lvi.SubItems.Add(passwords[i].Trim());
                        else
                            lvi.SubItems.Add(passwords[0].Trim());
                    }
                }
            }
            else
            {
                // Edit mode needs exactly one host line per row loaded by EditProxiesButton_Click.
                // For example, editing three rows with two host lines is refused, and editIndexes
                // is kept for another try.
                if (hosts.Length != editIndexes.Count)
                {
                    MessageBox.Show(UiText.ᠬᙊ, UiText.ᠮᙊ, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                for (int i = 0; i < editIndexes.Count; i++)
                {
                    ListViewItem lvi = proxyListView.Items[editIndexes[i]];
                    lvi.SubItems[0].Text = hosts[i].Trim();
                    lvi.SubItems[1].Text = proxyTypeComboBox.Text;
                    if (ports.Length == hosts.Length)
                        lvi.SubItems[2].Text = ports[i].Trim();
                    else
                        lvi.SubItems[2].Text = ports[0].Trim();
                    if (userNames.Length == hosts.Length)
                        lvi.SubItems[3].Text = userNames[i].Trim();
                    else
                        lvi.SubItems[3].Text = userNames[0].Trim();
                    if (passwords.Length == hosts.Length)
                        lvi.SubItems[4].Text = passwords[i].Trim();
                    else
                        lvi.SubItems[4].Text = passwords[0].Trim();
                }
            }

            // Every successful add or edit rewrites the saved proxy list, then empties the boxes
            // and leaves edit mode.
            SaveProxies();

            proxyHostTextBox.Text = proxyPortTextBox.Text = proxyUserTextBox.Text = proxyPasswordTextBox.Text = "";
            editIndexes.Clear();
        }
        catch (Exception ex)
        {
            editIndexes.Clear();
            MessageBox.Show(ex.Message);
        }
    }

    /// <summary>
    /// Deletes one data file, then writes each row back as a section named by its trimmed host,
    /// holding type, port, user, password and an enabled flag. Rows are written from last to first,
    /// and rows sharing a host write to the same section. An exception ends the loop, so rows not
    /// yet written are absent afterwards.
    /// </summary>
    private void SaveProxies()
    {
        try
        {
            File.Delete(CrawlerForm.GetDataFilePath(UiText.ᠰᙊ));
            for (int i = proxyListView.Items.Count - 1; i >= 0; i--)
            {
                ListViewItem lvi = proxyListView.Items[i];
                crawler.WriteSetting(lvi.SubItems[0].Text.Trim(), UiText.ᠲᙊ, lvi.SubItems[1].Text, CrawlerForm.GetDataFilePath(UiText.ᡂᙊ));
                crawler.WriteSetting(lvi.SubItems[0].Text.Trim(), UiText.ᡄᙊ, lvi.SubItems[2].Text, CrawlerForm.GetDataFilePath(UiText.ᡆᙊ));
                crawler.WriteSetting(lvi.SubItems[0].Text.Trim(), UiText.ᡈᙊ, lvi.SubItems[3].Text, CrawlerForm.GetDataFilePath(UiText.ᡊᙊ));
                crawler.WriteSetting(lvi.SubItems[0].Text.Trim(), UiText.ᡘᙊ, lvi.SubItems[4].Text, CrawlerForm.GetDataFilePath(UiText.ᡎᙊ));
                crawler.WriteSetting(lvi.SubItems[0].Text.Trim(), UiText.bfj, lvi.Checked ? UiText.ᡔᙊ : UiText.ᡒᙊ, CrawlerForm.GetDataFilePath(UiText.ᡖᙊ));
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Asks for confirmation, then removes every checked row through Invoke on the list's thread.
    /// The list is saved afterwards, so the deleted hosts leave the file. A row that is selected
    /// but not checked stays.
    /// </summary>
    private void DeleteProxiesButton_Click(object sender, EventArgs e)
    {
        try
        {
            if (MessageBox.Show(UiText.ᡀᙊ, UiText.ᡚᙊ, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
            {
                return;
            }

            proxyListView.Invoke(new MethodInvoker(delegate
            {
                foreach (ListViewItem item in proxyListView.CheckedItems)
                {
                    item.Remove();
                }

                proxyListView.Refresh();
            }));

            SaveProxies();
            proxyStatusLabel.Invoke(new MethodInvoker(delegate
            {
                this.proxyStatusLabel.Visible = false;
            }));
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Disables the button while testing runs and starts TestProxies on a new thread; TestProxies
    /// re-enables the button when it finishes.
    /// </summary>
    private void TestProxiesButton_Click(object sender, EventArgs e)
    {
        testProxiesButton.Enabled = false;
        Thread t = new Thread(TestProxies);
        t.Start();
    }

    /// <summary>
    /// Sends one request to the URL in testUrlTextBox through the given proxy and returns true if
    /// any response arrives. Credentials are attached only when a user name is given. Any exception
    /// counts as failure, including an HTTP error status, which GetResponse raises as a
    /// WebException.
    /// </summary>
    private bool TestProxy(string server, int port, string username, string password)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(testUrlTextBox.Text.Trim());
        WebProxy p = new WebProxy(server, port);
        if (username.Length > 0)
        {
            p.Credentials = new NetworkCredential(username, password);
        }
        request.Proxy = p;
        request.UserAgent = UiText.ᡙᙊ;
        request.Accept = UiText.ᡞᙊ;
        // 2000 ms applies to GetResponse, so a proxy that answers more slowly is marked as failed.
        request.Timeout = 2000;

        try
        {
            request.GetResponse();
        }
        catch (Exception ex)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Started on a worker thread, but the loop over checked rows runs inside proxyListView.Invoke,
    /// so each blocking TestProxy call executes on the UI thread. Application.DoEvents lets the
    /// status label repaint between rows. Each tested row turns green on success and red on
    /// failure.
    /// </summary>
    private void TestProxies()
    {
        try
        {
            proxyStatusLabel.Invoke(new MethodInvoker(delegate
            {
                this.proxyStatusLabel.Visible = true;
            }));

            proxyListView.Invoke(new MethodInvoker(delegate
            {
                foreach (ListViewItem item in proxyListView.CheckedItems)
                {
                    proxyStatusLabel.Invoke(new MethodInvoker(delegate
            {
                this.proxyStatusLabel.Text = UiText.ᣢᙉ + item.SubItems[0].Text.Trim() + ":" + item.SubItems[2].Text.Trim();
            }));
                    Thread.Sleep(1);
                    Application.DoEvents();

                    // The port text goes through Convert.ToInt32, so a row with a non-numeric port
                    // throws, and the run ends in the catch below.
                    item.ForeColor = TestProxy(item.SubItems[0].Text.Trim(), Convert.ToInt32(item.SubItems[2].Text.Trim()), item.SubItems[3].Text.Trim(), item.SubItems[4].Text.Trim()) ? Color.Green : Color.Red;

                    proxyListView.Refresh();
                }
            }));

            this.proxyStatusLabel.Invoke(new MethodInvoker(delegate
            {
                this.proxyStatusLabel.Visible = false;
            }));
        }
        catch (Exception ex)
        {
            // On failure the label is hidden and the button re-enabled. The same two steps run
            // again after the catch, so the normal and failing paths end in the same state.
            this.proxyStatusLabel.Invoke(new MethodInvoker(delegate
            {
                this.proxyStatusLabel.Visible = false;
            }));
            testProxiesButton.Invoke(new MethodInvoker(delegate
            {
                testProxiesButton.Enabled = true;
            }));
        }

        this.proxyStatusLabel.Invoke(new MethodInvoker(delegate
        {
            this.proxyStatusLabel.Visible = false;
        }));
        testProxiesButton.Invoke(new MethodInvoker(delegate
        {
            testProxiesButton.Enabled = true;
        }));
    }

    private void ImportProxiesButton_Click(object sender, EventArgs e)
    {
        try
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = UiText.ᡠᙊ;
            fileDialog.FilterIndex = 1;
            fileDialog.RestoreDirectory = true;
            fileDialog.CheckPathExists = true;
            fileDialog.CheckFileExists = true;

            if (fileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string[] txt = File.ReadAllLines(fileDialog.FileName);

            foreach (string line in txt)
            {
                if (line.Trim() == string.Empty)
                    continue;

                string s = line.Trim();
                if (s.Length > 0)
                {
                    string[] x = s.Split(':');
                    if (x.Count() >= 3 && x[0] != "" && x[1] != "" && x[2] != "")
                    {
                        ListViewItem item = proxyListView.FindItemWithText(x[1].Trim());
                        if (item == null || !proxyListView.Items.Contains(item))
                        {
                            ListViewItem lvi = proxyListView.Items.Add(new ListViewItem(x[1].Trim()));
                            lvi.SubItems.Add(x[0].Trim()); // type
                            lvi.SubItems.Add(x[2].Trim()); // port
                            // Parts after the fifth are dropped, so a password containing ':'
                            // keeps only the text before its first colon.
                            lvi.SubItems.Add(x.Count() > 3 ? x[3].Trim() : ""); // username
                            lvi.SubItems.Add(x.Count() > 4 ? x[4].Trim() : ""); // password
                        }
                    }
                }
            }

            // The whole list is saved once, after all lines are imported.
            SaveProxies();
        }
        catch
        {
        }
    }

    public List<System.Tuple<string, string, string>> GetExportItems()
    {
        if (!useProxiesCheckBox.Checked)
        {
            return null;
        }

        List<System.Tuple<string, string, string>> r = new List<System.Tuple<string, string, string>>();
        try
        {
            foreach (ListViewItem lvi in proxyListView.CheckedItems)
            {
                r.Add(Tuple.Create(lvi.SubItems[1].Text + UiText.ᡢᙊ + lvi.SubItems[0].Text + ":" + lvi.SubItems[2].Text, lvi.SubItems[3].Text, lvi.SubItems[4].Text));
            }
        }
        catch
        {
        }

        return r;
    }

    /// <summary>
    /// Refuses to switch proxies on when the list is empty or nothing is checked: it shows a
    /// message, stores the off value and unchecks the box. Unchecking raises this handler again,
    /// which takes the else branch and writes the off value once more. Otherwise the current state
    /// is stored.
    /// </summary>
    private void UseProxies_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            if (useProxiesCheckBox.Checked)
            {
                if (proxyListView.Items.Count <= 0)
                {
                    MessageBox.Show(UiText.ᡤᙊ);
                    crawler.WriteSetting(UiText.ᡦᙊ, UiText.ᡨᙊ, UiText.ᡪᙊ, CrawlerForm.GetDataFilePath(UiText.ᡬᙊ));
                    useProxiesCheckBox.Checked = false;
                    return;
                }
                else if (proxyListView.CheckedItems.Count <= 0)
                {
                    MessageBox.Show(UiText.ᡮᙊ);
                    crawler.WriteSetting(UiText.ᡰᙊ, UiText.ᡲᙊ, UiText.ᢂᙊ, CrawlerForm.GetDataFilePath(UiText.ᢄᙊ));
                    useProxiesCheckBox.Checked = false;
                    return;
                }

                // The box is checked at this point, so the first of the two values is written.
                crawler.WriteSetting(UiText.bfl, UiText.ᢈᙊ, useProxiesCheckBox.Checked ? UiText.ᢘᙊ : UiText.ᢊᙊ, CrawlerForm.GetDataFilePath(UiText.ᢎᙊ));
            }
            else
            {
                crawler.WriteSetting(UiText.ᢾᙊ, UiText.ᢒᙊ, UiText.ᢔᙊ, CrawlerForm.GetDataFilePath(UiText.ᢖᙊ));
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Reports the same checkbox that GetExportItems tests, so true means GetExportItems returns a
    /// list rather than null.
    /// </summary>
    public bool IsExportEnabled()
    {
        return useProxiesCheckBox.Checked;
    }

    /// <summary>
    /// Writes the toggled row's whole section at once, keyed by its trimmed host, so a tick is
    /// stored without pressing OK. Errors are ignored.
    /// </summary>
    private void ProxyListView_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
        try
        {
            ListViewItem item = e.Item;
            crawler.WriteSetting(item.SubItems[0].Text.Trim(), UiText.ᢀᙊ, item.SubItems[1].Text, CrawlerForm.GetDataFilePath(UiText.ᢚᙊ));
            crawler.WriteSetting(item.SubItems[0].Text.Trim(), UiText.ᢙᙊ, item.SubItems[2].Text, CrawlerForm.GetDataFilePath(UiText.ᢞᙊ));
            crawler.WriteSetting(item.SubItems[0].Text.Trim(), UiText.ᢠᙊ, item.SubItems[3].Text, CrawlerForm.GetDataFilePath(UiText.ᢢᙊ));
            crawler.WriteSetting(item.SubItems[0].Text.Trim(), UiText.ᢤᙊ, item.SubItems[4].Text, CrawlerForm.GetDataFilePath(UiText.ᢦᙊ));
            crawler.WriteSetting(item.SubItems[0].Text.Trim(), UiText.ᢨᙊ, item.Checked ? UiText.bfp : UiText.ᢪᙊ, CrawlerForm.GetDataFilePath(UiText.bfr));
        }
        catch
        {

        }
    }

    /// <summary>
    /// Disposes the designer components only when called through Dispose rather than from a
    /// finalizer, then lets the base form release everything else.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

}
