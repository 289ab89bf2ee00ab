/*
 * The main window's controls: menu strip, tool strip, a split container with the browser and the
 * results grid on the left and the run options with the browser panel on the right, and a status
 * line at the bottom. Every handler the window has for a control is wired here, the background
 * workers included.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public partial class CrawlerForm
{
    private ToolStripButton backBtn;
    private ToolStripButton forwardBtn;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new Container();
        this.mainMenu = new MenuStrip();
        this.mainToolStrip = new ToolStrip();
        this.splitContainer = new SplitContainer();
        this.toolContainer = new ToolStripContainer();
        this.searchToolStrip = new ToolStrip();
        this.resultsGrid = new DataGridView();
        this.optionsGroup = new GroupBox();
        this.loginGroup = new GroupBox();
        this.controlsPanel = new Panel();
        this.progressPanel = new Panel();
        this.StatusLabel = new Label();
        this.footerPanel = new Panel();
        this.docsLink = new LinkLabel();
        this.statusLabel = new Label();
        this.countLabel = new Label();
        this.countLabel2 = new Label();
        this.hintLabel = new Label();
        this.hintLabelB = new Label();
        this.passwordLabel = new Label();
        this.statsLabel = new Label();
        this.userLabel = new Label();
        this.modeLabelB = new Label();
        this.keyLabel = new Label();
        this.emailLabel = new Label();
        this.applyButton = new Button();
        this.cancelButton = new Button();
        this.testButton = new Button();
        this.ToggleGridButton = new Button();
        this.loginButton = new Button();
        this.logoutButton = new Button();
        this.FormatSelector = new ComboBox();
        this.StartPageTextBox = new TextBox();
        this.EndPageTextBox = new TextBox();
        this.KeywordTextBox = new TextBox();
        this.locationTextBox = new TextBox();
        this.loadWorker = new BackgroundWorker();
        this.saveWorker = new BackgroundWorker();
        this.exportWorker = new BackgroundWorker();
        this.fileMenuItem = new ToolStripMenuItem();
        this.importMenuItem = new ToolStripMenuItem();
        this.exportMenuItem = new ToolStripMenuItem();
        this.menuSeparator = new ToolStripSeparator();
        this.clearMenuItem = new ToolStripMenuItem();
        this.separatorO = new ToolStripSeparator();
        this.exitMenuItem = new ToolStripMenuItem();
        this.editMenuItem = new ToolStripMenuItem();
        this.resetMenuItem = new ToolStripMenuItem();
        this.reportMenuItem = new ToolStripMenuItem();
        this.separatorP = new ToolStripSeparator();
        this.menuItem = new ToolStripMenuItem();
        this.viewMenuItem = new ToolStripMenuItem();
        this.debugMenuItem = new ToolStripMenuItem();
        this.traceMenuItem = new ToolStripMenuItem();
        this.separatorQ = new ToolStripSeparator();
        this.dbMenuItem = new ToolStripMenuItem();
        this.logMenuItem = new ToolStripMenuItem();
        this.toolsMenuItem = new ToolStripMenuItem();
        this.settingsMenuItem = new ToolStripMenuItem();
        this.separatorM = new ToolStripSeparator();
        this.advancedMenuItem = new ToolStripMenuItem();
        this.separatorAA = new ToolStripSeparator();
        this.proxyMenuItem = new ToolStripMenuItem();
        this.separatorN = new ToolStripSeparator();
        this.statsMenuItem = new ToolStripMenuItem();
        this.helpMenuItem = new ToolStripMenuItem();
        this.HelpMenuItem = new ToolStripMenuItem();
        this.aboutMenuItem = new ToolStripMenuItem();
        this.licenseItem = new ToolStripMenuItem();
        this.aboutItem = new ToolStripMenuItem();
        this.separatorS = new ToolStripSeparator();
        this.updateMenuItem = new ToolStripMenuItem();
        this.separatorT = new ToolStripSeparator();
        this.checkMenuItem = new ToolStripMenuItem();
        this.runButton = new ToolStripButton();
        this.openButton = new ToolStripButton();
        this.separatorA = new ToolStripSeparator();
        this.browseButton = new ToolStripButton();
        this.stopButton = new ToolStripButton();
        this.separatorB = new ToolStripSeparator();
        this.exportButton = new ToolStripButton();
        this.copyButton = new ToolStripButton();
        this.refreshButton = new ToolStripButton();
        this.clearButton = new ToolStripButton();
        this.separatorC = new ToolStripSeparator();
        this.reloadButton = new ToolStripButton();
        this.saveButton = new ToolStripButton();
        this.exportToolButton = new ToolStripButton();
        this.separatorD = new ToolStripSeparator();
        this.helpButton = new ToolStripButton();
        this.backBtn = new ToolStripButton();
        this.forwardBtn = new ToolStripButton();
        this.urlTextBox = new ToolStripTextBox();
        this.goButton = new ToolStripButton();
        this.searchButton = new ToolStripButton();
        this.filterButton = new ToolStripButton();
        EventHandler[] linkHandlers = { this.OnLinkOneClicked, this.OnLinkTwoClicked, this.OnLinkThreeClicked, this.OnLinkFourClicked, this.OnLinkFiveClicked, this.OnLinkSixClicked, this.OnLinkSevenClicked, this.OnLinkEightClicked, this.OnLinkNineClicked, this.OnLinkTenClicked, this.OnLinkElevenClicked };
        ((ISupportInitialize)this.splitContainer).BeginInit();
        ((ISupportInitialize)this.resultsGrid).BeginInit();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        this.SuspendLayout();
        this.fileMenuItem.Text = "File";
        this.fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.importMenuItem, this.exportMenuItem, this.menuSeparator, this.clearMenuItem, this.separatorO, this.exitMenuItem });
        this.importMenuItem.Text = "Import CSV";
        this.importMenuItem.Click += new EventHandler(this.LoadCsvIntoGrid);
        this.exportMenuItem.Text = "Export...";
        this.exportMenuItem.Click += new EventHandler(this.btnCopy_Click);
        this.clearMenuItem.Text = "Clear history";
        this.clearMenuItem.Click += new EventHandler(this.OnClearDataClick);
        this.exitMenuItem.Text = "Log out and exit";
        this.exitMenuItem.Click += new EventHandler(this.OnLogoutClick);
        this.editMenuItem.Text = "Edit";
        this.editMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.resetMenuItem, this.reportMenuItem, this.separatorP, this.menuItem });
        this.resetMenuItem.Text = "Clear rows";
        this.resetMenuItem.Click += new EventHandler(this.Clear_Rows);
        this.reportMenuItem.Text = "Filter rows...";
        this.reportMenuItem.Click += new EventHandler(this.FilterRows);
        this.menuItem.Text = "Stop the queue";
        this.menuItem.Click += new EventHandler(this.Button1_Click);
        this.viewMenuItem.Text = "View";
        this.viewMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.debugMenuItem, this.traceMenuItem, this.separatorQ, this.dbMenuItem, this.logMenuItem });
        this.debugMenuItem.Text = "Wider columns";
        this.debugMenuItem.Click += new EventHandler(this.OnZoomInClick);
        this.traceMenuItem.Text = "Narrower columns";
        this.traceMenuItem.Click += new EventHandler(this.OnZoomOutClick);
        this.dbMenuItem.Text = "Font...";
        this.dbMenuItem.Click += new EventHandler(this.ChooseFont);
        this.logMenuItem.Text = "Temporary files folder";
        this.logMenuItem.Click += new EventHandler(this.OpenTempFolder);
        this.toolsMenuItem.Text = "Tools";
        this.toolsMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.settingsMenuItem, this.separatorM, this.advancedMenuItem, this.separatorAA, this.proxyMenuItem, this.separatorN, this.statsMenuItem });
        this.settingsMenuItem.Text = "Settings...";
        this.settingsMenuItem.Click += new EventHandler(this.OnSettingsClick);
        this.advancedMenuItem.Text = "Data folder";
        this.advancedMenuItem.Click += new EventHandler(this.OpenCommonDataFolder);
        this.proxyMenuItem.Text = "Open the last search";
        this.proxyMenuItem.Click += new EventHandler(this.OnLoadConfigClick);
        this.statsMenuItem.Text = "Website";
        this.statsMenuItem.Click += new EventHandler(this.OpenSite);
        this.helpMenuItem.Text = "Help";
        this.helpMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.HelpMenuItem, this.aboutMenuItem, this.licenseItem, this.aboutItem, this.separatorS, this.updateMenuItem, this.separatorT, this.checkMenuItem });
        this.HelpMenuItem.Text = "Help";
        this.HelpMenuItem.Click += new EventHandler(this.OnHelpMenuClick);
        this.aboutMenuItem.Text = "Help file";
        this.aboutMenuItem.Click += new EventHandler(this.ShowHelp);
        this.licenseItem.Text = "Support";
        this.licenseItem.Click += new EventHandler(this.OpenSupportPage);
        this.aboutItem.Text = "Homepage";
        this.aboutItem.Click += new EventHandler(this.OnHomepageLinkClick);
        this.updateMenuItem.Text = "Check for updates";
        this.updateMenuItem.Click += new EventHandler(this.OnCheckUpdateClick);
        this.checkMenuItem.Text = "Links";
        for (int i = 0; i < linkHandlers.Length; i++)
        {
            ToolStripMenuItem link = new ToolStripMenuItem("Link " + (i + 1));
            link.Click += linkHandlers[i];
            this.checkMenuItem.DropDownItems.Add(link);
        }
        this.HelpMenuItem.MouseEnter += new EventHandler(this.OnHelpMenuEnter);
        this.HelpMenuItem.MouseLeave += new EventHandler(this.OnHelpMenuLeave);
        this.mainMenu.Items.AddRange(new ToolStripItem[] { this.fileMenuItem, this.editMenuItem, this.viewMenuItem, this.toolsMenuItem, this.helpMenuItem });
        this.mainMenu.Dock = DockStyle.Top;
        this.mainToolStrip.Items.AddRange(new ToolStripItem[] { this.runButton, this.openButton, this.separatorA, this.browseButton, this.stopButton, this.separatorB, this.exportButton, this.copyButton, this.refreshButton, this.clearButton, this.separatorC, this.reloadButton, this.saveButton, this.exportToolButton, this.separatorD, this.helpButton });
        this.runButton.Text = "Start";
        this.runButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.runButton.Click += new EventHandler(this.OnStartClick);
        this.openButton.Text = "Stop";
        this.openButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.openButton.Click += new EventHandler(this.Button1_Click);
        this.browseButton.Text = "Visit URL list";
        this.browseButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.browseButton.Click += new EventHandler(this.OnStartClicked);
        this.stopButton.Text = "Stop and reset";
        this.stopButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.stopButton.Click += new EventHandler(this.btnStop_Click);
        this.exportButton.Text = "Export";
        this.exportButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.exportButton.Click += new EventHandler(this.btnCopy_Click);
        this.copyButton.Text = "Import";
        this.copyButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.copyButton.Click += new EventHandler(this.LoadCsvIntoGrid);
        this.refreshButton.Text = "Filter";
        this.refreshButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.refreshButton.Click += new EventHandler(this.FilterRows);
        this.clearButton.Text = "Clear";
        this.clearButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.clearButton.Click += new EventHandler(this.Clear_Rows);
        this.reloadButton.Text = "Last search";
        this.reloadButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.reloadButton.Click += new EventHandler(this.OnLoadConfigClick);
        this.saveButton.Text = "Data folder";
        this.saveButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.saveButton.Click += new EventHandler(this.OpenCommonDataFolder);
        this.exportToolButton.Text = "Stop search";
        this.exportToolButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.exportToolButton.Click += new EventHandler(this.btnStop_Click);
        this.helpButton.Text = "Help";
        this.helpButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.helpButton.Click += new EventHandler(this.ShowHelp);
        this.mainToolStrip.Dock = DockStyle.Top;
        this.searchToolStrip.Items.AddRange(new ToolStripItem[] { this.backBtn, this.forwardBtn, this.urlTextBox, this.goButton, this.searchButton, this.filterButton });
        this.backBtn.Text = "Back";
        this.backBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.backBtn.Click += new EventHandler(this.OnBackClick);
        this.forwardBtn.Text = "Forward";
        this.forwardBtn.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.forwardBtn.Click += new EventHandler(this.OnForwardClick);
        this.goButton.Text = "Go";
        this.goButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.goButton.Click += new EventHandler(this.OnNavigateClick);
        this.searchButton.Text = "Zoom in";
        this.searchButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.searchButton.Click += new EventHandler(this.ZoomIn);
        this.filterButton.Text = "Zoom out";
        this.filterButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
        this.filterButton.Click += new EventHandler(this.ZoomOut);
        this.urlTextBox.AutoSize = false;
        this.urlTextBox.Size = new Size(400, 23);
        this.urlTextBox.KeyDown += new KeyEventHandler(this.OnAddressKeyDown);
        this.searchToolStrip.Dock = DockStyle.None;
        this.searchToolStrip.Stretch = true;
        this.searchToolStrip.Layout += new LayoutEventHandler(this.OnToolStripLayout);
        this.toolContainer.TopToolStripPanel.Controls.Add(this.searchToolStrip);
        this.toolContainer.Dock = DockStyle.Fill;

        // The grid lies over the browser in the left half; OnToggleGridClicked shows one or the other.
        this.resultsGrid.Dock = DockStyle.Fill;
        this.resultsGrid.AllowUserToAddRows = true;
        this.resultsGrid.RowHeadersWidth = 55;
        this.resultsGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.OpenCellLink);

        this.splitContainer.Dock = DockStyle.Fill;
        this.splitContainer.Size = new Size(1280, 690);
        this.splitContainer.SplitterWidth = 8;
        this.splitContainer.SplitterDistance = 760;
        this.splitContainer.Panel1.Controls.Add(this.resultsGrid);
        this.splitContainer.Panel1.Controls.Add(this.toolContainer);
        this.splitContainer.Paint += new PaintEventHandler(this.PaintSplitterHandles);
        this.splitContainer.MouseMove += new MouseEventHandler(this.OnSplitterMouseMove);
        this.splitContainer.MouseDown += new MouseEventHandler(this.OnSplitterMouseDown);

        // Run options: format, page range, start and stop, the details and grid toggles.
        this.optionsGroup.Text = "Crawl";
        this.optionsGroup.Dock = DockStyle.Top;
        this.optionsGroup.Height = 112;
        this.modeLabelB.Text = "Format";
        this.modeLabelB.SetBounds(8, 22, 60, 20);
        this.FormatSelector.DropDownStyle = ComboBoxStyle.DropDownList;
        this.FormatSelector.Items.AddRange(new object[] { "Profiles", "Search results" });
        this.FormatSelector.SetBounds(70, 19, 150, 23);
        this.FormatSelector.SelectedIndexChanged += new EventHandler(this.OnModeSelectionChanged);
        this.hintLabel.Text = "";
        this.hintLabel.SetBounds(230, 22, 230, 20);
        this.StartPageTextBox.Text = "1";
        this.StartPageTextBox.SetBounds(70, 48, 50, 23);
        this.EndPageTextBox.Text = "10";
        this.EndPageTextBox.SetBounds(130, 48, 50, 23);
        this.hintLabelB.Text = "";
        this.hintLabelB.SetBounds(8, 80, 450, 20);
        this.applyButton.SetBounds(190, 44, 90, 34);
        this.applyButton.Click += new EventHandler(this.OnStartClick);
        this.cancelButton.SetBounds(286, 44, 90, 34);
        this.cancelButton.Click += new EventHandler(this.Button1_Click);
        this.testButton.Text = "Details";
        this.testButton.SetBounds(382, 44, 70, 34);
        this.testButton.Click += new EventHandler(this.ToggleDetailsPanel);
        this.ToggleGridButton.Text = "Grid";
        this.ToggleGridButton.SetBounds(458, 44, 50, 34);
        this.ToggleGridButton.Click += new EventHandler(this.OnToggleGridClicked);
        this.optionsGroup.Controls.AddRange(new Control[] { this.modeLabelB, this.FormatSelector, this.hintLabel, this.StartPageTextBox, this.EndPageTextBox, this.hintLabelB, this.applyButton, this.cancelButton, this.testButton, this.ToggleGridButton });

        // Keyword and location search.
        this.loginGroup.Text = "Search";
        this.loginGroup.Dock = DockStyle.Top;
        this.loginGroup.Height = 80;
        this.keyLabel.Text = "Keyword";
        this.keyLabel.SetBounds(8, 22, 60, 20);
        this.KeywordTextBox.SetBounds(70, 19, 160, 23);
        this.emailLabel.Text = "Location";
        this.emailLabel.SetBounds(8, 50, 60, 20);
        this.locationTextBox.SetBounds(70, 47, 160, 23);
        this.logoutButton.Text = "Search";
        this.logoutButton.SetBounds(240, 18, 90, 26);
        this.logoutButton.Click += new EventHandler(this.btnStart_Click);
        this.loginButton.Text = "Stop search";
        this.loginButton.SetBounds(240, 46, 90, 26);
        this.loginButton.Click += new EventHandler(this.btnStop_Click);
        this.loginGroup.Controls.AddRange(new Control[] { this.keyLabel, this.KeywordTextBox, this.emailLabel, this.locationTextBox, this.logoutButton, this.loginButton });

        // The browser panel is docked into controlsPanel by the constructor.
        this.controlsPanel.Dock = DockStyle.Fill;
        this.progressPanel.Size = new Size(220, 60);
        this.progressPanel.BorderStyle = BorderStyle.FixedSingle;
        this.StatusLabel.Dock = DockStyle.Fill;
        this.StatusLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.progressPanel.Controls.Add(this.StatusLabel);
        this.controlsPanel.Controls.Add(this.progressPanel);
        this.splitContainer.Panel2.Controls.Add(this.controlsPanel);
        this.splitContainer.Panel2.Controls.Add(this.loginGroup);
        this.splitContainer.Panel2.Controls.Add(this.optionsGroup);

        // Status line: elapsed time, counts, status texts and the help link.
        this.footerPanel.Dock = DockStyle.Bottom;
        this.footerPanel.Height = 24;
        this.docsLink.Text = "Help";
        this.docsLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnHelpLinkClicked);
        foreach (Label label in new Label[] { this.docsLink, this.statsLabel, this.userLabel, this.passwordLabel, this.countLabel2, this.countLabel, this.statusLabel })
        {
            label.AutoSize = true;
            label.Dock = DockStyle.Left;
            label.Padding = new Padding(4, 4, 12, 0);
            this.footerPanel.Controls.Add(label);
        }

        this.loadWorker.DoWork += new DoWorkEventHandler(this.RunCrawl);
        this.loadWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.ShowCrawlResult);
        this.saveWorker.DoWork += new DoWorkEventHandler(this.HandleCrawlStart);
        this.saveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.HandleCrawlDone);
        this.exportWorker.DoWork += new DoWorkEventHandler(this.CheckForUpdateWork);
        this.exportWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnUpdateWorkCompleted);

        this.AutoScaleMode = AutoScaleMode.None;
        this.ClientSize = new Size(1280, 800);
        this.Controls.Add(this.splitContainer);
        this.Controls.Add(this.footerPanel);
        this.Controls.Add(this.mainToolStrip);
        this.Controls.Add(this.mainMenu);
        this.MainMenuStrip = this.mainMenu;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel2.ResumeLayout(false);
        ((ISupportInitialize)this.splitContainer).EndInit();
        ((ISupportInitialize)this.resultsGrid).EndInit();
        this.splitContainer.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
