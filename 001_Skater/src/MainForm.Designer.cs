using System.Drawing;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;

public partial class MainForm
{
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the controls the code uses and wires the form's handlers: menu and tool strips at the
    /// top, the address strip, the run options, the status footer, and a split container with the
    /// results grid and its two view panels on the left and the browser on the right.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.mainMenuStrip = new MenuStrip();
        this.fileMenuItem = new ToolStripMenuItem();
        this.startMenuItem = new ToolStripMenuItem();
        this.stopMenuItem = new ToolStripMenuItem();
        this.menuSeparator = new ToolStripSeparator();
        this.recentMenuItem = new ToolStripMenuItem();
        this.menuSeparatorTwo = new ToolStripSeparator();
        this.exitMenuItem = new ToolStripMenuItem();
        this.viewMenuItem = new ToolStripMenuItem();
        this.optionsMenuItem = new ToolStripMenuItem();
        this.editMenuItem2 = new ToolStripMenuItem();
        this.editMenuItem = new ToolStripMenuItem();
        this.helpMenuItem = new ToolStripMenuItem();
        this.aboutMenuItem = new ToolStripMenuItem();
        this.reportMenuItem = new ToolStripMenuItem();
        this.mainToolStrip = new ToolStrip();
        this.startToolButton = new ToolStripButton();
        this.firstToolSeparator = new ToolStripSeparator();
        this.stopToolButton = new ToolStripButton();
        this.pauseToolButton = new ToolStripButton();
        this.secondToolSeparator = new ToolStripSeparator();
        this.openToolButton = new ToolStripButton();
        this.refreshToolButton = new ToolStripButton();
        this.exportToolButton = new ToolStripButton();
        this.clearToolButton = new ToolStripButton();
        this.thirdToolSeparator = new ToolStripSeparator();
        this.settingsToolButton = new ToolStripButton();
        this.logToolButton = new ToolStripButton();
        this.saveToolButton = new ToolStripButton();
        this.fourthToolSeparator = new ToolStripSeparator();
        this.redoToolButton = new ToolStripButton();
        this.undoToolButton = new ToolStripButton();
        this.fifthToolSeparator = new ToolStripSeparator();
        this.helpToolButton = new ToolStripButton();
        this.loadToolButton = new ToolStripButton();
        this.secondaryToolStrip = new ToolStrip();
        this.connectToolButton = new ToolStripButton();
        this.disconnectToolButton = new ToolStripButton();
        this.urlTextBox = new ToolStripTextBox();
        this.optionsGroupBox = new GroupBox();
        this.startPageLabel = new Label();
        this.StartPageBox = new TextBox();
        this.endPageLabel = new Label();
        this.EndPageBox = new TextBox();
        this.modeComboBox = new ComboBox();
        this.keywordLabel = new Label();
        this.UserNameBox = new TextBox();
        this.locationLabel = new Label();
        this.PasswordBox = new TextBox();
        this.RememberLoginCheckBox = new CheckBox();
        this.startButton = new Button();
        this.clearButton = new Button();
        this.searchButton = new Button();
        this.applyButton = new Button();
        this.browseButton = new Button();
        this.reportButton = new Button();
        this.cancelButton = new Button();
        this.aboutButton = new Button();
        this.resetButton = new Button();
        this.testButton = new Button();
        this.footerPanel = new Panel();
        this.statusLabel = new Label();
        this.statusLabel2 = new Label();
        this.progressLabel = new Label();
        this.subtitleLabel = new Label();
        this.elapsedLabel = new Label();
        this.remainingLabel = new Label();
        this.speedLabel = new Label();
        this.footerLabel = new Label();
        this.dateLabel = new Label();
        this.timeLabel = new Label();
        this.hintLabel = new Label();
        this.noteLabel = new Label();
        this.copyrightLabel = new Label();
        this.versionLabel = new Label();
        this.overlayPanel = new Panel();
        this.mainSplit = new SplitContainer();
        this.resultsGrid = new DataGridView();
        this.linkedInPanel = new Panel();
        this.googlePanel = new Panel();
        this.browser = new ChromiumWebBrowser("");
        this.crawlWorker = new System.ComponentModel.BackgroundWorker();
        this.loginWorker = new System.ComponentModel.BackgroundWorker();
        FlowLayoutPanel statusFlow = new FlowLayoutPanel();
        this.mainMenuStrip.SuspendLayout();
        this.mainToolStrip.SuspendLayout();
        this.secondaryToolStrip.SuspendLayout();
        this.optionsGroupBox.SuspendLayout();
        this.footerPanel.SuspendLayout();
        this.mainSplit.Panel1.SuspendLayout();
        this.mainSplit.Panel2.SuspendLayout();
        this.mainSplit.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).BeginInit();
        this.SuspendLayout();
        //
        // mainMenuStrip
        //
        this.mainMenuStrip.Items.AddRange(new ToolStripItem[] { this.fileMenuItem, this.viewMenuItem, this.editMenuItem });
        this.mainMenuStrip.Dock = DockStyle.Top;
        this.fileMenuItem.Text = "&File";
        this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.startMenuItem, this.stopMenuItem, this.menuSeparator, this.recentMenuItem, this.menuSeparatorTwo, this.exitMenuItem });
        this.fileMenuItem.MouseHover += new System.EventHandler(this.OnFileMenuHover);
        this.fileMenuItem.MouseLeave += new System.EventHandler(this.OnFileMenuLeave);
        this.startMenuItem.Text = "&Start";
        this.startMenuItem.Click += new System.EventHandler(this.StartSearchSetup);
        this.stopMenuItem.Text = "S&top";
        this.recentMenuItem.Text = "Open the &last search";
        this.recentMenuItem.Click += new System.EventHandler(this.LoadSavedData);
        this.exitMenuItem.Text = "E&xit";
        this.exitMenuItem.Click += new System.EventHandler(this.ShutdownWorker);
        this.viewMenuItem.Text = "&Edit";
        this.viewMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.optionsMenuItem, this.editMenuItem2 });
        this.viewMenuItem.MouseHover += new System.EventHandler(this.OnEditMenuHover);
        this.viewMenuItem.MouseLeave += new System.EventHandler(this.OnEditMenuLeave);
        this.optionsMenuItem.Text = "&Options...";
        this.optionsMenuItem.Click += new System.EventHandler(this.ConfigureSettings);
        this.editMenuItem2.Text = "&Grid rules...";
        this.editMenuItem2.Click += new System.EventHandler(this.ApplySplitRules);
        this.editMenuItem.Text = "&Help";
        this.editMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.helpMenuItem, this.aboutMenuItem, this.reportMenuItem });
        this.editMenuItem.MouseHover += new System.EventHandler(this.OnViewMenuHover);
        this.editMenuItem.MouseLeave += new System.EventHandler(this.OnViewMenuLeave);
        this.helpMenuItem.Text = "&Help";
        this.helpMenuItem.Click += new System.EventHandler(this.OpenHelp);
        this.aboutMenuItem.Text = "Check for &updates";
        this.aboutMenuItem.Click += new System.EventHandler(this.CheckForUpdatesManually);
        this.reportMenuItem.Text = "&Support page";
        this.reportMenuItem.Click += new System.EventHandler(this.OpenSupportPage);
        //
        // mainToolStrip
        //
        this.mainToolStrip.Dock = DockStyle.Top;
        this.mainToolStrip.Items.AddRange(new ToolStripItem[] {
            this.loadToolButton, this.startToolButton, this.firstToolSeparator, this.stopToolButton, this.pauseToolButton, this.secondToolSeparator,
            this.openToolButton, this.refreshToolButton, this.exportToolButton, this.clearToolButton, this.thirdToolSeparator,
            this.settingsToolButton, this.logToolButton, this.saveToolButton, this.fourthToolSeparator,
            this.redoToolButton, this.undoToolButton, this.fifthToolSeparator, this.helpToolButton });
        this.startToolButton.Text = "Start";
        this.startToolButton.Click += new System.EventHandler(this.StartSearchSetup);
        this.stopToolButton.Text = "Stop";
        this.pauseToolButton.Text = "Pause";
        this.openToolButton.Text = "URL list";
        this.openToolButton.Click += new System.EventHandler(this.ImportUrlList);
        this.refreshToolButton.Text = "Last search";
        this.refreshToolButton.Click += new System.EventHandler(this.LoadSavedData);
        this.exportToolButton.Text = "Reload results";
        this.exportToolButton.Click += new System.EventHandler(this.ExportResults);
        this.clearToolButton.Text = "Clear history";
        this.clearToolButton.Click += new System.EventHandler(this.ClearSeenUrls);
        this.settingsToolButton.Text = "Options";
        this.settingsToolButton.Click += new System.EventHandler(this.ConfigureSettings);
        this.logToolButton.Text = "Output folder";
        this.logToolButton.Click += new System.EventHandler(this.OpenOutputFolder);
        this.saveToolButton.Text = "Save and exit";
        this.saveToolButton.Click += new System.EventHandler(this.SaveSettingsAndExit);
        this.redoToolButton.Text = "Wider";
        this.redoToolButton.Click += new System.EventHandler(this.WidenColumns);
        this.undoToolButton.Text = "Narrower";
        this.undoToolButton.Click += new System.EventHandler(this.NarrowColumns);
        this.helpToolButton.Text = "Help";
        this.helpToolButton.Click += new System.EventHandler(this.OpenHelp2);
        this.loadToolButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        this.loadToolButton.Click += new System.EventHandler(this.OnRegisterClicked);
        //
        // secondaryToolStrip: back, forward and the address box
        //
        this.secondaryToolStrip.Dock = DockStyle.Top;
        this.secondaryToolStrip.Items.AddRange(new ToolStripItem[] { this.connectToolButton, this.disconnectToolButton, this.urlTextBox });
        this.connectToolButton.Text = "Back";
        this.connectToolButton.Enabled = false;
        this.connectToolButton.Click += new System.EventHandler(this.OnBackClick);
        this.disconnectToolButton.Text = "Forward";
        this.disconnectToolButton.Enabled = false;
        this.disconnectToolButton.Click += new System.EventHandler(this.OnForwardClick);
        this.urlTextBox.AutoSize = false;
        this.urlTextBox.Size = new Size(700, 23);
        // Mono sizes the hosted text box to its text; the minimum keeps it as wide as the item.
        this.urlTextBox.TextBox.MinimumSize = new Size(700, 0);
        this.urlTextBox.KeyDown += new KeyEventHandler(this.SearchOnEnterKey);
        //
        // optionsGroupBox
        //
        this.optionsGroupBox.Dock = DockStyle.Top;
        this.optionsGroupBox.Height = 84;
        this.optionsGroupBox.Text = "Run";
        this.optionsGroupBox.Controls.AddRange(new Control[] {
            this.startPageLabel, this.StartPageBox, this.endPageLabel, this.EndPageBox, this.modeComboBox, this.searchButton,
            this.keywordLabel, this.UserNameBox, this.locationLabel, this.PasswordBox, this.RememberLoginCheckBox,
            this.startButton, this.clearButton, this.applyButton, this.browseButton, this.reportButton, this.cancelButton,
            this.aboutButton, this.resetButton, this.testButton });
        this.startPageLabel.Text = "From page";
        this.startPageLabel.SetBounds(8, 22, 70, 20);
        this.StartPageBox.SetBounds(80, 20, 50, 23);
        this.StartPageBox.KeyPress += new KeyPressEventHandler(this.OnDigitKeyPress);
        this.endPageLabel.Text = "To page";
        this.endPageLabel.SetBounds(138, 22, 56, 20);
        this.EndPageBox.SetBounds(196, 20, 50, 23);
        this.EndPageBox.KeyPress += new KeyPressEventHandler(this.OnDigitKeyPress);
        this.modeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.modeComboBox.Items.AddRange(new object[] { "People search", "Sales Navigator search" });
        this.modeComboBox.SetBounds(256, 20, 170, 23);
        this.modeComboBox.SelectedIndexChanged += new System.EventHandler(this.OnModeChanged);
        this.searchButton.Text = "Go";
        this.searchButton.SetBounds(432, 19, 50, 25);
        this.searchButton.Click += new System.EventHandler(this.SearchFromTextBox);
        this.keywordLabel.Text = "User";
        this.keywordLabel.SetBounds(8, 52, 70, 20);
        this.UserNameBox.SetBounds(80, 50, 166, 23);
        this.locationLabel.Text = "Password";
        this.locationLabel.SetBounds(256, 52, 64, 20);
        this.PasswordBox.PasswordChar = '*';
        this.PasswordBox.SetBounds(322, 50, 104, 23);
        this.RememberLoginCheckBox.Text = "Remember";
        this.RememberLoginCheckBox.SetBounds(432, 50, 90, 23);
        this.startButton.Text = "Start";
        this.startButton.SetBounds(530, 17, 80, 58);
        this.startButton.Click += new System.EventHandler(this.StartSearchSetup);
        this.clearButton.Text = "Clear history";
        this.clearButton.SetBounds(616, 17, 90, 27);
        this.clearButton.Click += new System.EventHandler(this.ClearSeenUrls);
        this.applyButton.Text = "Grid rules";
        this.applyButton.SetBounds(616, 48, 90, 27);
        this.applyButton.Click += new System.EventHandler(this.ApplySplitRules);
        this.browseButton.Text = "Hide browser";
        this.browseButton.SetBounds(712, 17, 100, 27);
        this.browseButton.Click += new System.EventHandler(this.TogglePanel2);
        this.testButton.Text = "Run script";
        this.testButton.SetBounds(712, 48, 100, 27);
        this.testButton.Click += new System.EventHandler(this.RunScriptEvaluation);
        this.reportButton.Text = "Page view";
        this.reportButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        this.reportButton.BackgroundImageLayout = ImageLayout.None;
        this.reportButton.SetBounds(818, 17, 100, 27);
        this.reportButton.Click += new System.EventHandler(this.ShowGoogleView);
        this.cancelButton.Text = "Search view";
        this.cancelButton.BackgroundImageLayout = ImageLayout.None;
        this.cancelButton.SetBounds(818, 48, 100, 27);
        this.cancelButton.Click += new System.EventHandler(this.ShowLinkedInView);
        this.aboutButton.SetBounds(924, 17, 110, 58);
        this.aboutButton.Click += new System.EventHandler(this.OpenProjectPage);
        this.resetButton.SetBounds(1040, 17, 110, 58);
        this.resetButton.Click += new System.EventHandler(this.OpenLinkedInSite);
        //
        // footerPanel: the status labels, and the overlay shown while a run goes
        //
        this.footerPanel.Dock = DockStyle.Bottom;
        this.footerPanel.Height = 52;
        statusFlow.Dock = DockStyle.Fill;
        statusFlow.Controls.AddRange(new Control[] {
            this.statusLabel, this.statusLabel2, this.progressLabel, this.subtitleLabel, this.elapsedLabel, this.remainingLabel,
            this.speedLabel, this.footerLabel, this.dateLabel, this.timeLabel, this.hintLabel, this.noteLabel,
            this.copyrightLabel, this.versionLabel });
        foreach (Control label in statusFlow.Controls)
        {
            label.AutoSize = true;
            label.Margin = new Padding(4, 4, 12, 2);
        }
        this.hintLabel.Text = "?";
        this.noteLabel.Text = "i";
        this.copyrightLabel.Text = "Website";
        this.copyrightLabel.Cursor = Cursors.Hand;
        this.copyrightLabel.Click += new System.EventHandler(this.OpenLink);
        this.versionLabel.Text = AppVersion;
        this.versionLabel.Click += new System.EventHandler(this.OnPlaceholderClick);
        this.overlayPanel.Size = new Size(240, 30);
        this.overlayPanel.BackColor = SystemColors.Info;
        this.overlayPanel.Visible = false;
        this.footerPanel.Controls.Add(this.overlayPanel);
        this.footerPanel.Controls.Add(statusFlow);
        //
        // mainSplit: grid and views on the left, the browser on the right
        //
        this.mainSplit.Dock = DockStyle.Fill;
        this.mainSplit.Orientation = Orientation.Vertical;
        this.mainSplit.Size = new Size(1200, 560);
        this.mainSplit.SplitterDistance = 560;
        this.mainSplit.MouseMove += new MouseEventHandler(this.UpdateHotCursor);
        this.mainSplit.Panel1.Controls.Add(this.resultsGrid);
        this.mainSplit.Panel1.Controls.Add(this.linkedInPanel);
        this.mainSplit.Panel1.Controls.Add(this.googlePanel);
        this.mainSplit.Panel2.Controls.Add(this.browser);
        this.resultsGrid.Dock = DockStyle.Fill;
        this.resultsGrid.AllowUserToAddRows = true;
        this.resultsGrid.RowTemplate.DefaultCellStyle.Font = SystemFonts.DefaultFont;
        this.resultsGrid.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.OnRowPostPaint);
        this.browser.Dock = DockStyle.Fill;
        this.browser.LoadingStateChanged += this.OnBrowserLoadingStateChanged;
        this.browser.StatusMessage += this.OnBrowserStatusMessage;
        this.browser.TitleChanged += this.OnBrowserTitleChanged;
        this.browser.AddressChanged += this.OnBrowserAddressChanged;
        //
        // workers
        //
        this.crawlWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnWorkerDoWork);
        this.crawlWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnWorkerCompleted);
        this.loginWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.CheckForUpdates);
        //
        // MainForm
        //
        this.ClientSize = new Size(1200, 780);
        this.Controls.Add(this.mainSplit);
        this.Controls.Add(this.footerPanel);
        this.Controls.Add(this.optionsGroupBox);
        this.Controls.Add(this.secondaryToolStrip);
        this.Controls.Add(this.mainToolStrip);
        this.Controls.Add(this.mainMenuStrip);
        this.MainMenuStrip = this.mainMenuStrip;
        this.Text = "Skater";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Load += new System.EventHandler(this.OnFormLoad);
        this.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
        this.mainMenuStrip.ResumeLayout(false);
        this.mainMenuStrip.PerformLayout();
        this.mainToolStrip.ResumeLayout(false);
        this.mainToolStrip.PerformLayout();
        this.secondaryToolStrip.ResumeLayout(false);
        this.secondaryToolStrip.PerformLayout();
        this.optionsGroupBox.ResumeLayout(false);
        this.optionsGroupBox.PerformLayout();
        this.footerPanel.ResumeLayout(false);
        this.mainSplit.Panel1.ResumeLayout(false);
        this.mainSplit.Panel2.ResumeLayout(false);
        this.mainSplit.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.resultsGrid)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
