using System.Drawing;
using System.Windows.Forms;

public partial class MainForm
{
    private System.ComponentModel.IContainer components;
    private Button okButton;
    private Button cancelButton;
    private Label pageLoadSecondsLabel;
    private Label pageLoadTimeLabel;
    private TextBox pageLoadTimeTextBox;
    private Panel advancedPanel;
    private CheckBox scrollSearchPageCheckBox;
    private TextBox licenseKeyTextBox;
    private Label licenseKeyLabel;
    private CheckBox advancedOptionCheckBox;
    private TabPage fieldsTabPage;
    private GroupBox fieldsGroupBox;
    private Button resetFieldsButton;
    private Label selectedFieldsLabel;
    private Label availableFieldsLabel;
    private ListView availableFieldsListView;
    private Button removeFieldButton;
    public ListView SelectedListView;
    private Button addFieldButton;
    private TabPage generalTabPage;
    private GroupBox generalGroupBox;
    private Label loadImagesNoteLabel;
    private CheckBox loadImagesCheckBox;
    private GroupBox delayGroupBox;
    private Label delayInfoLabel;
    private Label randomDelaySecondsLabel;
    private CheckBox delayOptionCheckBox;
    private TextBox fixedDelayTextBox;
    private Label maxDelayLabel;
    private Label fixedDelaySecondsLabel;
    private TextBox maxDelayTextBox;
    private RadioButton fixedDelayRadioButton;
    private Label minDelayLabel;
    private RadioButton randomDelayRadioButton;
    private TextBox minDelayTextBox;
    private Label historyNoteLabel;
    private Label generalNoteLabel;
    private Label autoSaveRecordsLabel;
    private Label autoSaveNoteLabel;
    private TextBox autoSaveCountTextBox;
    private Label emailNoteLabel;
    private CheckBox autoSaveCheckBox;
    private CheckBox saveHistoryCheckBox;
    private CheckBox emailNotFoundCheckBox;
    private TabControl settingsTabControl;
    private TabPage proxyTabPage;
    private GroupBox longDelayGroupBox;
    private Label longDelayLabel;
    private Label extractionCountLabel;
    private Label extractionCountSuffixLabel;
    private Label maxExtractionLabel;
    private TextBox maxExtractionTextBox;
    private Label minExtractionLabel;
    private TextBox minExtractionTextBox;
    private Label longDelaySecondsLabel;
    private Label maxLongDelayLabel;
    private TextBox maxLongDelayTextBox;
    private Label minLongDelayLabel;
    private TextBox minLongDelayTextBox;
    private CheckBox longRandomDelayCheckBox;
    private Label longDelayInfoLabel;
    private CheckBox shortProfileCheckBox;
    private Label scrollStepDelayLabel;
    private Label scrollStepDelayUnitLabel;
    private TextBox scrollStepDelayTextBox;
    private Label scrollStepsLabel;
    private TextBox scrollStepsTextBox;
    private GroupBox scrollGroupBox;
    private CheckBox scrollDetailPageCheckBox;
    private RadioButton outOfNetworkMode3RadioButton;
    private RadioButton outOfNetworkMode2RadioButton;
    private RadioButton outOfNetworkMode1RadioButton;
    private Label memoryLimitUnitLabel;
    private Label memoryLimitLabel;
    private TextBox memoryLimitTextBox;
    private Label proxyStatusLabel;
    private Label proxyInfoLabel;
    private Label proxyWarningLabel;
    private Button importProxiesButton;
    private CheckBox useProxiesCheckBox;
    private Label proxyFailLegendLabel;
    private TextBox testUrlTextBox;
    private Label testUrlLabel;
    private Label proxyOkLegendLabel;
    private Label proxyLegendLabel;
    private Button testProxiesButton;
    private Button deleteProxiesButton;
    private Button editProxiesButton;
    private Button addProxyButton;
    private ListView proxyListView;
    private GroupBox proxyGroupBox;
    private ComboBox proxyTypeComboBox;
    private Label proxyTypeLabel;
    private CheckBox proxyAuthCheckBox;
    private TextBox proxyPortTextBox;
    private Label proxyPortLabel;
    private TextBox proxyPasswordTextBox;
    private Label proxyPasswordLabel;
    private TextBox proxyHostTextBox;
    private TextBox proxyUserTextBox;
    private Label proxyUserLabel;
    private Label proxyHostLabel;
    private Label proxyHintLabel;

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        this.pageLoadSecondsLabel = new Label();
        this.pageLoadTimeLabel = new Label();
        this.pageLoadTimeTextBox = new TextBox();
        this.advancedPanel = new Panel();
        this.memoryLimitUnitLabel = new Label();
        this.advancedOptionCheckBox = new CheckBox();
        this.licenseKeyLabel = new Label();
        this.memoryLimitLabel = new Label();
        this.memoryLimitTextBox = new TextBox();
        this.licenseKeyTextBox = new TextBox();
        this.scrollStepsLabel = new Label();
        this.scrollStepsTextBox = new TextBox();
        this.scrollStepDelayLabel = new Label();
        this.scrollStepDelayUnitLabel = new Label();
        this.scrollStepDelayTextBox = new TextBox();
        this.scrollSearchPageCheckBox = new CheckBox();
        this.fieldsTabPage = new TabPage();
        this.fieldsGroupBox = new GroupBox();
        this.resetFieldsButton = new Button();
        this.selectedFieldsLabel = new Label();
        this.availableFieldsLabel = new Label();
        this.availableFieldsListView = new ListView();
        this.SelectedListView = new ListView();
        this.shortProfileCheckBox = new CheckBox();
        this.generalTabPage = new TabPage();
        this.scrollGroupBox = new GroupBox();
        this.scrollDetailPageCheckBox = new CheckBox();
        this.longDelayGroupBox = new GroupBox();
        this.longDelayLabel = new Label();
        this.extractionCountLabel = new Label();
        this.extractionCountSuffixLabel = new Label();
        this.maxExtractionLabel = new Label();
        this.maxExtractionTextBox = new TextBox();
        this.minExtractionLabel = new Label();
        this.minExtractionTextBox = new TextBox();
        this.longDelaySecondsLabel = new Label();
        this.maxLongDelayLabel = new Label();
        this.maxLongDelayTextBox = new TextBox();
        this.minLongDelayLabel = new Label();
        this.minLongDelayTextBox = new TextBox();
        this.longRandomDelayCheckBox = new CheckBox();
        this.longDelayInfoLabel = new Label();
        this.generalGroupBox = new GroupBox();
        this.outOfNetworkMode3RadioButton = new RadioButton();
        this.outOfNetworkMode2RadioButton = new RadioButton();
        this.outOfNetworkMode1RadioButton = new RadioButton();
        this.loadImagesNoteLabel = new Label();
        this.loadImagesCheckBox = new CheckBox();
        this.historyNoteLabel = new Label();
        this.generalNoteLabel = new Label();
        this.autoSaveRecordsLabel = new Label();
        this.autoSaveNoteLabel = new Label();
        this.autoSaveCountTextBox = new TextBox();
        this.emailNoteLabel = new Label();
        this.autoSaveCheckBox = new CheckBox();
        this.saveHistoryCheckBox = new CheckBox();
        this.emailNotFoundCheckBox = new CheckBox();
        this.delayGroupBox = new GroupBox();
        this.delayInfoLabel = new Label();
        this.randomDelaySecondsLabel = new Label();
        this.delayOptionCheckBox = new CheckBox();
        this.fixedDelayTextBox = new TextBox();
        this.maxDelayLabel = new Label();
        this.fixedDelaySecondsLabel = new Label();
        this.maxDelayTextBox = new TextBox();
        this.fixedDelayRadioButton = new RadioButton();
        this.minDelayLabel = new Label();
        this.randomDelayRadioButton = new RadioButton();
        this.minDelayTextBox = new TextBox();
        this.settingsTabControl = new TabControl();
        this.proxyTabPage = new TabPage();
        this.proxyHintLabel = new Label();
        this.proxyStatusLabel = new Label();
        this.proxyInfoLabel = new Label();
        this.proxyWarningLabel = new Label();
        this.importProxiesButton = new Button();
        this.useProxiesCheckBox = new CheckBox();
        this.proxyFailLegendLabel = new Label();
        this.testUrlTextBox = new TextBox();
        this.testUrlLabel = new Label();
        this.proxyOkLegendLabel = new Label();
        this.proxyLegendLabel = new Label();
        this.testProxiesButton = new Button();
        this.deleteProxiesButton = new Button();
        this.proxyListView = new ListView();
        this.proxyGroupBox = new GroupBox();
        this.proxyTypeComboBox = new ComboBox();
        this.proxyTypeLabel = new Label();
        this.proxyAuthCheckBox = new CheckBox();
        this.proxyPortTextBox = new TextBox();
        this.proxyPortLabel = new Label();
        this.proxyPasswordTextBox = new TextBox();
        this.proxyPasswordLabel = new Label();
        this.proxyHostTextBox = new TextBox();
        this.proxyUserTextBox = new TextBox();
        this.proxyUserLabel = new Label();
        this.proxyHostLabel = new Label();
        this.removeFieldButton = new Button();
        this.addFieldButton = new Button();
        this.editProxiesButton = new Button();
        this.addProxyButton = new Button();
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.advancedPanel.SuspendLayout();
        this.fieldsTabPage.SuspendLayout();
        this.fieldsGroupBox.SuspendLayout();
        this.generalTabPage.SuspendLayout();
        this.scrollGroupBox.SuspendLayout();
        this.longDelayGroupBox.SuspendLayout();
        this.generalGroupBox.SuspendLayout();
        this.delayGroupBox.SuspendLayout();
        this.settingsTabControl.SuspendLayout();
        this.proxyTabPage.SuspendLayout();
        this.proxyGroupBox.SuspendLayout();
        this.SuspendLayout();
        // 
        // pageLoadSecondsLabel
        // 
        this.pageLoadSecondsLabel.AutoSize = true;
        this.pageLoadSecondsLabel.Font = new Font(UiText.ᢰᙊ, 6.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.pageLoadSecondsLabel.ForeColor = Color.Black;
        this.pageLoadSecondsLabel.Location = new Point(173, 10);
        this.pageLoadSecondsLabel.Name = UiText.ᢲᙊ;
        this.pageLoadSecondsLabel.Size = new Size(20, 12);
        this.pageLoadSecondsLabel.TabIndex = 43;
        this.pageLoadSecondsLabel.Text = UiText.ᣂᙊ;
        // 
        // pageLoadTimeLabel
        // 
        this.pageLoadTimeLabel.AutoSize = true;
        this.pageLoadTimeLabel.Font = new Font(UiText.ᣄᙊ, 6.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.pageLoadTimeLabel.ForeColor = Color.Maroon;
        this.pageLoadTimeLabel.Location = new Point(3, 10);
        this.pageLoadTimeLabel.Name = UiText.ᣆᙊ;
        this.pageLoadTimeLabel.Size = new Size(138, 12);
        this.pageLoadTimeLabel.TabIndex = 42;
        this.pageLoadTimeLabel.Text = UiText.ᣈᙊ;
        // 
        // pageLoadTimeTextBox
        // 
        this.pageLoadTimeTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.pageLoadTimeTextBox.Font = new Font(UiText.ᣊᙊ, 6.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.pageLoadTimeTextBox.Location = new Point(141, 8);
        this.pageLoadTimeTextBox.Name = UiText.ᣘᙊ;
        this.pageLoadTimeTextBox.Size = new Size(29, 18);
        this.pageLoadTimeTextBox.TabIndex = 41;
        this.pageLoadTimeTextBox.Text = UiText.ᣎᙊ;
        this.pageLoadTimeTextBox.TextAlign = HorizontalAlignment.Center;
        this.pageLoadTimeTextBox.KeyPress += new KeyPressEventHandler(this.DigitsOnly_KeyPress);
        // 
        // advancedPanel
        // 
        this.advancedPanel.BorderStyle = BorderStyle.FixedSingle;
        this.advancedPanel.Controls.Add(this.memoryLimitUnitLabel);
        this.advancedPanel.Controls.Add(this.advancedOptionCheckBox);
        this.advancedPanel.Controls.Add(this.licenseKeyLabel);
        this.advancedPanel.Controls.Add(this.memoryLimitLabel);
        this.advancedPanel.Controls.Add(this.memoryLimitTextBox);
        this.advancedPanel.Controls.Add(this.licenseKeyTextBox);
        this.advancedPanel.Controls.Add(this.pageLoadTimeLabel);
        this.advancedPanel.Controls.Add(this.pageLoadSecondsLabel);
        this.advancedPanel.Controls.Add(this.pageLoadTimeTextBox);
        this.advancedPanel.Location = new Point(272, 594);
        this.advancedPanel.Name = UiText.bfs;
        this.advancedPanel.Size = new Size(838, 44);
        this.advancedPanel.TabIndex = 47;
        this.advancedPanel.Visible = false;
        // 
        // memoryLimitUnitLabel
        // 
        this.memoryLimitUnitLabel.AutoSize = true;
        this.memoryLimitUnitLabel.Font = new Font(UiText.ᣒᙊ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.memoryLimitUnitLabel.ForeColor = Color.Black;
        this.memoryLimitUnitLabel.Location = new Point(804, 10);
        this.memoryLimitUnitLabel.Name = UiText.ᣔᙊ;
        this.memoryLimitUnitLabel.Size = new Size(26, 15);
        this.memoryLimitUnitLabel.TabIndex = 51;
        this.memoryLimitUnitLabel.Text = UiText.ᣖᙊ;
        // 
        // advancedOptionCheckBox
        // 
        this.advancedOptionCheckBox.AutoSize = true;
        this.advancedOptionCheckBox.Checked = true;
        this.advancedOptionCheckBox.CheckState = CheckState.Checked;
        this.advancedOptionCheckBox.Font = new Font(UiText.ᣀᙊ, 6.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.advancedOptionCheckBox.Location = new Point(206, 10);
        this.advancedOptionCheckBox.Name = UiText.ᣚᙊ;
        this.advancedOptionCheckBox.Size = new Size(134, 16);
        this.advancedOptionCheckBox.TabIndex = 50;
        this.advancedOptionCheckBox.Text = UiText.ᣙᙊ;
        this.advancedOptionCheckBox.UseVisualStyleBackColor = true;
        // 
        // licenseKeyLabel
        // 
        this.licenseKeyLabel.AutoSize = true;
        this.licenseKeyLabel.Font = new Font(UiText.ᣞᙊ, 6.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.licenseKeyLabel.ForeColor = Color.Maroon;
        this.licenseKeyLabel.Location = new Point(343, 10);
        this.licenseKeyLabel.Name = UiText.ᣠᙊ;
        this.licenseKeyLabel.Size = new Size(70, 12);
        this.licenseKeyLabel.TabIndex = 49;
        this.licenseKeyLabel.Text = UiText.ᣢᙊ;
        // 
        // memoryLimitLabel
        // 
        this.memoryLimitLabel.AutoSize = true;
        this.memoryLimitLabel.Font = new Font(UiText.ᣤᙊ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.memoryLimitLabel.ForeColor = Color.Maroon;
        this.memoryLimitLabel.Location = new Point(607, 8);
        this.memoryLimitLabel.Name = UiText.ᣦᙊ;
        this.memoryLimitLabel.Size = new Size(115, 15);
        this.memoryLimitLabel.TabIndex = 50;
        this.memoryLimitLabel.Text = UiText.ᣨᙊ;
        // 
        // memoryLimitTextBox
        // 
        this.memoryLimitTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.memoryLimitTextBox.Font = new Font(UiText.ᣪᙊ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.memoryLimitTextBox.Location = new Point(724, 6);
        this.memoryLimitTextBox.Name = UiText.ᣬᙊ;
        this.memoryLimitTextBox.Size = new Size(77, 21);
        this.memoryLimitTextBox.TabIndex = 49;
        this.memoryLimitTextBox.Text = UiText.ᣮᙊ;
        this.memoryLimitTextBox.TextAlign = HorizontalAlignment.Center;
        this.memoryLimitTextBox.KeyPress += new KeyPressEventHandler(this.DigitsOnly_KeyPress);
        // 
        // licenseKeyTextBox
        // 
        this.licenseKeyTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.licenseKeyTextBox.Font = new Font(UiText.ᣰᙊ, 6.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.licenseKeyTextBox.Location = new Point(416, 8);
        this.licenseKeyTextBox.Name = UiText.ᣲᙊ;
        this.licenseKeyTextBox.Size = new Size(155, 18);
        this.licenseKeyTextBox.TabIndex = 48;
        this.licenseKeyTextBox.Text = UiText.ᤂᙊ;
        this.licenseKeyTextBox.TextAlign = HorizontalAlignment.Center;
        // 
        // scrollStepsLabel
        // 
        this.scrollStepsLabel.AutoSize = true;
        this.scrollStepsLabel.Font = new Font(UiText.ᤄᙊ, 8.25f);
        this.scrollStepsLabel.ForeColor = Color.Maroon;
        this.scrollStepsLabel.Location = new Point(502, 20);
        this.scrollStepsLabel.Name = UiText.ᤆᙊ;
        this.scrollStepsLabel.Size = new Size(90, 13);
        this.scrollStepsLabel.TabIndex = 55;
        this.scrollStepsLabel.Text = UiText.ᤈᙊ;
        // 
        // scrollStepsTextBox
        // 
        this.scrollStepsTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.scrollStepsTextBox.Font = new Font(UiText.ᤊᙊ, 8.25f);
        this.scrollStepsTextBox.Location = new Point(596, 16);
        this.scrollStepsTextBox.Name = UiText.ᤘᙊ;
        this.scrollStepsTextBox.Size = new Size(34, 20);
        this.scrollStepsTextBox.TabIndex = 54;
        this.scrollStepsTextBox.Text = UiText.ᤎᙊ;
        this.scrollStepsTextBox.TextAlign = HorizontalAlignment.Center;
        // 
        // scrollStepDelayLabel
        // 
        this.scrollStepDelayLabel.AutoSize = true;
        this.scrollStepDelayLabel.Font = new Font(UiText.bfu, 8.25f);
        this.scrollStepDelayLabel.ForeColor = Color.Maroon;
        this.scrollStepDelayLabel.Location = new Point(633, 20);
        this.scrollStepDelayLabel.Name = UiText.ᤒᙊ;
        this.scrollStepDelayLabel.Size = new Size(87, 13);
        this.scrollStepDelayLabel.TabIndex = 52;
        this.scrollStepDelayLabel.Text = UiText.ᤔᙊ;
        // 
        // scrollStepDelayUnitLabel
        // 
        this.scrollStepDelayUnitLabel.AutoSize = true;
        this.scrollStepDelayUnitLabel.Font = new Font(UiText.ᤖᙊ, 8.25f);
        this.scrollStepDelayUnitLabel.ForeColor = Color.Black;
        this.scrollStepDelayUnitLabel.Location = new Point(759, 20);
        this.scrollStepDelayUnitLabel.Name = UiText.ᤀᙊ;
        this.scrollStepDelayUnitLabel.Size = new Size(42, 13);
        this.scrollStepDelayUnitLabel.TabIndex = 53;
        this.scrollStepDelayUnitLabel.Text = UiText.ᤚᙊ;
        // 
        // scrollStepDelayTextBox
        // 
        this.scrollStepDelayTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.scrollStepDelayTextBox.Font = new Font(UiText.ᤙᙊ, 8.25f);
        this.scrollStepDelayTextBox.Location = new Point(722, 16);
        this.scrollStepDelayTextBox.Name = UiText.ᤞᙊ;
        this.scrollStepDelayTextBox.Size = new Size(37, 20);
        this.scrollStepDelayTextBox.TabIndex = 51;
        this.scrollStepDelayTextBox.Text = UiText.bfy;
        this.scrollStepDelayTextBox.TextAlign = HorizontalAlignment.Center;
        this.scrollStepDelayTextBox.KeyPress += new KeyPressEventHandler(this.DigitsOnly_KeyPress);
        // 
        // scrollSearchPageCheckBox
        // 
        this.scrollSearchPageCheckBox.AutoSize = true;
        this.scrollSearchPageCheckBox.Checked = true;
        this.scrollSearchPageCheckBox.CheckState = CheckState.Checked;
        this.scrollSearchPageCheckBox.Font = new Font(UiText.bga, 8.25f);
        this.scrollSearchPageCheckBox.ForeColor = Color.Black;
        this.scrollSearchPageCheckBox.Location = new Point(18, 20);
        this.scrollSearchPageCheckBox.Name = UiText.bgc;
        this.scrollSearchPageCheckBox.Size = new Size(227, 17);
        this.scrollSearchPageCheckBox.TabIndex = 47;
        this.scrollSearchPageCheckBox.Text = UiText.bge;
        this.scrollSearchPageCheckBox.UseVisualStyleBackColor = true;
        // 
        // fieldsTabPage
        // 
        this.fieldsTabPage.BackColor = Color.LightCyan;
        this.fieldsTabPage.Controls.Add(this.fieldsGroupBox);
        this.fieldsTabPage.Location = new Point(4, 22);
        this.fieldsTabPage.Name = UiText.bgg;
        this.fieldsTabPage.Padding = new Padding(3);
        this.fieldsTabPage.Size = new Size(1112, 566);
        this.fieldsTabPage.TabIndex = 1;
        this.fieldsTabPage.Text = UiText.bgi;
        // 
        // fieldsGroupBox
        // 
        this.fieldsGroupBox.Controls.Add(this.resetFieldsButton);
        this.fieldsGroupBox.Controls.Add(this.selectedFieldsLabel);
        this.fieldsGroupBox.Controls.Add(this.availableFieldsLabel);
        this.fieldsGroupBox.Controls.Add(this.availableFieldsListView);
        this.fieldsGroupBox.Controls.Add(this.removeFieldButton);
        this.fieldsGroupBox.Controls.Add(this.SelectedListView);
        this.fieldsGroupBox.Controls.Add(this.addFieldButton);
        this.fieldsGroupBox.Font = new Font(UiText.bgk, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.fieldsGroupBox.ForeColor = Color.Blue;
        this.fieldsGroupBox.Location = new Point(4, 12);
        this.fieldsGroupBox.Name = UiText.bgm;
        this.fieldsGroupBox.Size = new Size(829, 554);
        this.fieldsGroupBox.TabIndex = 21;
        this.fieldsGroupBox.TabStop = false;
        this.fieldsGroupBox.Text = UiText.bgo;
        // 
        // resetFieldsButton
        // 
        this.resetFieldsButton.FlatStyle = FlatStyle.System;
        this.resetFieldsButton.Font = new Font(UiText.bgq, 9f);
        this.resetFieldsButton.Location = new Point(380, 409);
        this.resetFieldsButton.Name = UiText.bgs;
        this.resetFieldsButton.Size = new Size(66, 94);
        this.resetFieldsButton.TabIndex = 20;
        this.resetFieldsButton.Text = UiText.bgu;
        this.resetFieldsButton.UseVisualStyleBackColor = true;
        this.resetFieldsButton.Click += new System.EventHandler(this.ResetFieldsButton_Click);
        // 
        // selectedFieldsLabel
        // 
        this.selectedFieldsLabel.AutoSize = true;
        this.selectedFieldsLabel.Font = new Font(UiText.bgw, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.selectedFieldsLabel.ForeColor = Color.Maroon;
        this.selectedFieldsLabel.Location = new Point(444, 19);
        this.selectedFieldsLabel.Name = UiText.bgy;
        this.selectedFieldsLabel.Size = new Size(109, 13);
        this.selectedFieldsLabel.TabIndex = 19;
        this.selectedFieldsLabel.Text = UiText.bha;
        // 
        // availableFieldsLabel
        // 
        this.availableFieldsLabel.AutoSize = true;
        this.availableFieldsLabel.Font = new Font(UiText.ᥘᙊ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.availableFieldsLabel.ForeColor = Color.Maroon;
        this.availableFieldsLabel.Location = new Point(3, 20);
        this.availableFieldsLabel.Name = UiText.bhd;
        this.availableFieldsLabel.Size = new Size(115, 13);
        this.availableFieldsLabel.TabIndex = 18;
        this.availableFieldsLabel.Text = UiText.bhe;
        // 
        // availableFieldsListView
        // 
        this.availableFieldsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.availableFieldsListView.BackColor = Color.Azure;
        this.availableFieldsListView.Font = new Font(UiText.ᥒᙊ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.availableFieldsListView.HideSelection = false;
        this.availableFieldsListView.Location = new Point(6, 36);
        this.availableFieldsListView.Name = UiText.ᥔᙊ;
        this.availableFieldsListView.Size = new Size(373, 512);
        this.availableFieldsListView.TabIndex = 17;
        this.availableFieldsListView.UseCompatibleStateImageBehavior = false;
        // 
        // SelectedListView
        // 
        this.SelectedListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
        this.SelectedListView.BackColor = Color.Azure;
        this.SelectedListView.Font = new Font(UiText.ᥖᙊ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.SelectedListView.HideSelection = false;
        this.SelectedListView.Location = new Point(447, 36);
        this.SelectedListView.Name = UiText.bhf;
        this.SelectedListView.Size = new Size(373, 512);
        this.SelectedListView.TabIndex = 14;
        this.SelectedListView.UseCompatibleStateImageBehavior = false;
        // 
        // shortProfileCheckBox
        // 
        this.shortProfileCheckBox.AutoSize = true;
        this.shortProfileCheckBox.Font = new Font(UiText.ᥚᙊ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.shortProfileCheckBox.ForeColor = Color.Black;
        this.shortProfileCheckBox.Location = new Point(18, 240);
        this.shortProfileCheckBox.Name = UiText.ᥙᙊ;
        this.shortProfileCheckBox.Size = new Size(550, 17);
        this.shortProfileCheckBox.TabIndex = 21;
        this.shortProfileCheckBox.Text = UiText.ᥞᙊ;
        this.shortProfileCheckBox.UseVisualStyleBackColor = true;
        // 
        // generalTabPage
        // 
        this.generalTabPage.BackColor = Color.LightCyan;
        this.generalTabPage.Controls.Add(this.scrollGroupBox);
        this.generalTabPage.Controls.Add(this.longDelayGroupBox);
        this.generalTabPage.Controls.Add(this.generalGroupBox);
        this.generalTabPage.Controls.Add(this.delayGroupBox);
        this.generalTabPage.Location = new Point(4, 22);
        this.generalTabPage.Name = UiText.ᥠᙊ;
        this.generalTabPage.Padding = new Padding(3);
        this.generalTabPage.Size = new Size(1112, 566);
        this.generalTabPage.TabIndex = 0;
        this.generalTabPage.Text = UiText.ᥢᙊ;
        // 
        // scrollGroupBox
        // 
        this.scrollGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.scrollGroupBox.Controls.Add(this.scrollStepsLabel);
        this.scrollGroupBox.Controls.Add(this.scrollDetailPageCheckBox);
        this.scrollGroupBox.Controls.Add(this.scrollStepsTextBox);
        this.scrollGroupBox.Controls.Add(this.scrollSearchPageCheckBox);
        this.scrollGroupBox.Controls.Add(this.scrollStepDelayLabel);
        this.scrollGroupBox.Controls.Add(this.scrollStepDelayUnitLabel);
        this.scrollGroupBox.Controls.Add(this.scrollStepDelayTextBox);
        this.scrollGroupBox.Font = new Font(UiText.ᥤᙊ, 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.scrollGroupBox.ForeColor = Color.Black;
        this.scrollGroupBox.Location = new Point(6, 267);
        this.scrollGroupBox.Name = UiText.ᥦᙊ;
        this.scrollGroupBox.Size = new Size(1102, 46);
        this.scrollGroupBox.TabIndex = 69;
        this.scrollGroupBox.TabStop = false;
        this.scrollGroupBox.Text = UiText.ᥨᙊ;
        // 
        // scrollDetailPageCheckBox
        // 
        this.scrollDetailPageCheckBox.AutoSize = true;
        this.scrollDetailPageCheckBox.Font = new Font(UiText.ᥪᙊ, 8.25f);
        this.scrollDetailPageCheckBox.ForeColor = Color.Black;
        this.scrollDetailPageCheckBox.Location = new Point(249, 20);
        this.scrollDetailPageCheckBox.Name = UiText.ᥬᙊ;
        this.scrollDetailPageCheckBox.Size = new Size(238, 17);
        this.scrollDetailPageCheckBox.TabIndex = 64;
        this.scrollDetailPageCheckBox.Text = UiText.bhh;
        this.scrollDetailPageCheckBox.UseVisualStyleBackColor = true;
        // 
        // longDelayGroupBox
        // 
        this.longDelayGroupBox.Controls.Add(this.longDelayLabel);
        this.longDelayGroupBox.Controls.Add(this.extractionCountLabel);
        this.longDelayGroupBox.Controls.Add(this.extractionCountSuffixLabel);
        this.longDelayGroupBox.Controls.Add(this.maxExtractionLabel);
        this.longDelayGroupBox.Controls.Add(this.maxExtractionTextBox);
        this.longDelayGroupBox.Controls.Add(this.minExtractionLabel);
        this.longDelayGroupBox.Controls.Add(this.minExtractionTextBox);
        this.longDelayGroupBox.Controls.Add(this.longDelaySecondsLabel);
        this.longDelayGroupBox.Controls.Add(this.maxLongDelayLabel);
        this.longDelayGroupBox.Controls.Add(this.maxLongDelayTextBox);
        this.longDelayGroupBox.Controls.Add(this.minLongDelayLabel);
        this.longDelayGroupBox.Controls.Add(this.minLongDelayTextBox);
        this.longDelayGroupBox.Controls.Add(this.longRandomDelayCheckBox);
        this.longDelayGroupBox.Controls.Add(this.longDelayInfoLabel);
        this.longDelayGroupBox.Font = new Font(UiText.ᥰᙊ, 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.longDelayGroupBox.Location = new Point(6, 428);
        this.longDelayGroupBox.Name = UiText.ᥲᙊ;
        this.longDelayGroupBox.Size = new Size(1102, 136);
        this.longDelayGroupBox.TabIndex = 38;
        this.longDelayGroupBox.TabStop = false;
        this.longDelayGroupBox.Text = UiText.ᙂᙋ;
        // 
        // longDelayLabel
        // 
        this.longDelayLabel.AutoSize = true;
        this.longDelayLabel.Font = new Font(UiText.ᙄᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.longDelayLabel.ForeColor = Color.Black;
        this.longDelayLabel.Location = new Point(6, 110);
        this.longDelayLabel.Name = UiText.ᙆᙋ;
        this.longDelayLabel.Size = new Size(287, 15);
        this.longDelayLabel.TabIndex = 46;
        this.longDelayLabel.Text = UiText.ᙈᙋ;
        // 
        // extractionCountLabel
        // 
        this.extractionCountLabel.AutoSize = true;
        this.extractionCountLabel.Font = new Font(UiText.ᙊᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.extractionCountLabel.ForeColor = Color.Black;
        this.extractionCountLabel.Location = new Point(5, 81);
        this.extractionCountLabel.Name = UiText.ᙘᙋ;
        this.extractionCountLabel.Size = new Size(243, 15);
        this.extractionCountLabel.TabIndex = 45;
        this.extractionCountLabel.Text = UiText.ᙎᙋ;
        // 
        // extractionCountSuffixLabel
        // 
        this.extractionCountSuffixLabel.AutoSize = true;
        this.extractionCountSuffixLabel.Font = new Font(UiText.ᙾᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.extractionCountSuffixLabel.ForeColor = Color.Black;
        this.extractionCountSuffixLabel.Location = new Point(544, 81);
        this.extractionCountSuffixLabel.Name = UiText.ᙒᙋ;
        this.extractionCountSuffixLabel.Size = new Size(47, 15);
        this.extractionCountSuffixLabel.TabIndex = 44;
        this.extractionCountSuffixLabel.Text = UiText.ᙔᙋ;
        // 
        // maxExtractionLabel
        // 
        this.maxExtractionLabel.AutoSize = true;
        this.maxExtractionLabel.Font = new Font(UiText.ᙖᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.maxExtractionLabel.ForeColor = Color.Maroon;
        this.maxExtractionLabel.Location = new Point(381, 81);
        this.maxExtractionLabel.Name = UiText.ᙀᙋ;
        this.maxExtractionLabel.Size = new Size(90, 15);
        this.maxExtractionLabel.TabIndex = 43;
        this.maxExtractionLabel.Text = UiText.ᙚᙋ;
        // 
        // maxExtractionTextBox
        // 
        this.maxExtractionTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.maxExtractionTextBox.Font = new Font(UiText.ᙙᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.maxExtractionTextBox.Location = new Point(472, 79);
        this.maxExtractionTextBox.Name = UiText.ᙞᙋ;
        this.maxExtractionTextBox.Size = new Size(66, 21);
        this.maxExtractionTextBox.TabIndex = 42;
        this.maxExtractionTextBox.Text = UiText.ᙠᙋ;
        this.maxExtractionTextBox.TextAlign = HorizontalAlignment.Center;
        this.maxExtractionTextBox.KeyPress += new KeyPressEventHandler(this.DigitsOnly_KeyPress);
        // 
        // minExtractionLabel
        // 
        this.minExtractionLabel.AutoSize = true;
        this.minExtractionLabel.Font = new Font(UiText.ᙢᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.minExtractionLabel.ForeColor = Color.Maroon;
        this.minExtractionLabel.Location = new Point(247, 81);
        this.minExtractionLabel.Name = UiText.ᙤᙋ;
        this.minExtractionLabel.Size = new Size(60, 15);
        this.minExtractionLabel.TabIndex = 41;
        this.minExtractionLabel.Text = UiText.ᙦᙋ;
        // 
        // minExtractionTextBox
        // 
        this.minExtractionTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.minExtractionTextBox.Font = new Font(UiText.ᙨᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.minExtractionTextBox.Location = new Point(311, 79);
        this.minExtractionTextBox.Name = UiText.ᙪᙋ;
        this.minExtractionTextBox.Size = new Size(66, 21);
        this.minExtractionTextBox.TabIndex = 40;
        this.minExtractionTextBox.Text = UiText.ᙬᙋ;
        this.minExtractionTextBox.TextAlign = HorizontalAlignment.Center;
        this.minExtractionTextBox.KeyPress += new KeyPressEventHandler(this.DigitsOnly_KeyPress);
        // 
        // longDelaySecondsLabel
        // 
        this.longDelaySecondsLabel.AutoSize = true;
        this.longDelaySecondsLabel.Font = new Font(UiText.bhj, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.longDelaySecondsLabel.ForeColor = Color.Black;
        this.longDelaySecondsLabel.Location = new Point(586, 110);
        this.longDelaySecondsLabel.Name = UiText.ᙰᙋ;
        this.longDelaySecondsLabel.Size = new Size(51, 15);
        this.longDelaySecondsLabel.TabIndex = 39;
        this.longDelaySecondsLabel.Text = UiText.ᙲᙋ;
        // 
        // maxLongDelayLabel
        // 
        this.maxLongDelayLabel.AutoSize = true;
        this.maxLongDelayLabel.Font = new Font(UiText.ᝂᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.maxLongDelayLabel.ForeColor = Color.Maroon;
        this.maxLongDelayLabel.Location = new Point(436, 110);
        this.maxLongDelayLabel.Name = UiText.ᝄᙋ;
        this.maxLongDelayLabel.Size = new Size(71, 15);
        this.maxLongDelayLabel.TabIndex = 38;
        this.maxLongDelayLabel.Text = UiText.ᝆᙋ;
        // 
        // maxLongDelayTextBox
        // 
        this.maxLongDelayTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.maxLongDelayTextBox.Font = new Font(UiText.ᝈᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.maxLongDelayTextBox.Location = new Point(517, 108);
        this.maxLongDelayTextBox.Name = UiText.ᝊᙋ;
        this.maxLongDelayTextBox.Size = new Size(66, 21);
        this.maxLongDelayTextBox.TabIndex = 37;
        this.maxLongDelayTextBox.Text = UiText.bhl;
        this.maxLongDelayTextBox.TextAlign = HorizontalAlignment.Center;
        this.maxLongDelayTextBox.KeyPress += new KeyPressEventHandler(this.DigitsOnly_KeyPress);
        // 
        // minLongDelayLabel
        // 
        this.minLongDelayLabel.AutoSize = true;
        this.minLongDelayLabel.Font = new Font(UiText.ᝎᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.minLongDelayLabel.ForeColor = Color.Maroon;
        this.minLongDelayLabel.Location = new Point(290, 110);
        this.minLongDelayLabel.Name = UiText.bhm;
        this.minLongDelayLabel.Size = new Size(68, 15);
        this.minLongDelayLabel.TabIndex = 36;
        this.minLongDelayLabel.Text = UiText.bho;
        // 
        // minLongDelayTextBox
        // 
        this.minLongDelayTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.minLongDelayTextBox.Font = new Font(UiText.bhq, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.minLongDelayTextBox.Location = new Point(367, 108);
        this.minLongDelayTextBox.Name = UiText.bhs;
        this.minLongDelayTextBox.Size = new Size(66, 21);
        this.minLongDelayTextBox.TabIndex = 35;
        this.minLongDelayTextBox.Text = UiText.ᝀᙋ;
        this.minLongDelayTextBox.TextAlign = HorizontalAlignment.Center;
        this.minLongDelayTextBox.KeyPress += new KeyPressEventHandler(this.DigitsOnly_KeyPress);
        // 
        // longRandomDelayCheckBox
        // 
        this.longRandomDelayCheckBox.AutoSize = true;
        this.longRandomDelayCheckBox.Checked = true;
        this.longRandomDelayCheckBox.CheckState = CheckState.Checked;
        this.longRandomDelayCheckBox.Font = new Font(UiText.bhv, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.longRandomDelayCheckBox.ForeColor = Color.DarkRed;
        this.longRandomDelayCheckBox.Location = new Point(8, 52);
        this.longRandomDelayCheckBox.Name = UiText.bhx;
        this.longRandomDelayCheckBox.Size = new Size(508, 19);
        this.longRandomDelayCheckBox.TabIndex = 18;
        this.longRandomDelayCheckBox.Text = UiText.bhz;
        this.longRandomDelayCheckBox.UseVisualStyleBackColor = true;
        this.longRandomDelayCheckBox.CheckedChanged += new System.EventHandler(this.LongRandomDelay_CheckedChanged);
        // 
        // longDelayInfoLabel
        // 
        this.longDelayInfoLabel.Font = new Font(UiText.ᝠᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.longDelayInfoLabel.Location = new Point(6, 17);
        this.longDelayInfoLabel.Name = UiText.ᝢᙋ;
        this.longDelayInfoLabel.Size = new Size(1094, 32);
        this.longDelayInfoLabel.TabIndex = 0;
        this.longDelayInfoLabel.Text = resources.GetString(UiText.ᝤᙋ);
        // 
        // generalGroupBox
        // 
        this.generalGroupBox.BackColor = Color.LightCyan;
        this.generalGroupBox.Controls.Add(this.outOfNetworkMode3RadioButton);
        this.generalGroupBox.Controls.Add(this.outOfNetworkMode2RadioButton);
        this.generalGroupBox.Controls.Add(this.outOfNetworkMode1RadioButton);
        this.generalGroupBox.Controls.Add(this.shortProfileCheckBox);
        this.generalGroupBox.Controls.Add(this.loadImagesNoteLabel);
        this.generalGroupBox.Controls.Add(this.loadImagesCheckBox);
        this.generalGroupBox.Controls.Add(this.historyNoteLabel);
        this.generalGroupBox.Controls.Add(this.generalNoteLabel);
        this.generalGroupBox.Controls.Add(this.autoSaveRecordsLabel);
        this.generalGroupBox.Controls.Add(this.autoSaveNoteLabel);
        this.generalGroupBox.Controls.Add(this.autoSaveCountTextBox);
        this.generalGroupBox.Controls.Add(this.emailNoteLabel);
        this.generalGroupBox.Controls.Add(this.autoSaveCheckBox);
        this.generalGroupBox.Controls.Add(this.saveHistoryCheckBox);
        this.generalGroupBox.Controls.Add(this.emailNotFoundCheckBox);
        this.generalGroupBox.Font = new Font(UiText.ᝦᙋ, 9.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)178);
        this.generalGroupBox.ForeColor = Color.Blue;
        this.generalGroupBox.Location = new Point(6, 0);
        this.generalGroupBox.Name = UiText.ᝨᙋ;
        this.generalGroupBox.Size = new Size(1102, 264);
        this.generalGroupBox.TabIndex = 19;
        this.generalGroupBox.TabStop = false;
        this.generalGroupBox.Text = UiText.ᝪᙋ;
        // 
        // outOfNetworkMode3RadioButton
        // 
        this.outOfNetworkMode3RadioButton.AutoSize = true;
        this.outOfNetworkMode3RadioButton.Font = new Font(UiText.ᝬᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.outOfNetworkMode3RadioButton.ForeColor = Color.Black;
        this.outOfNetworkMode3RadioButton.Location = new Point(762, 58);
        this.outOfNetworkMode3RadioButton.Name = UiText.ᝮᙋ;
        this.outOfNetworkMode3RadioButton.Size = new Size(244, 19);
        this.outOfNetworkMode3RadioButton.TabIndex = 50;
        this.outOfNetworkMode3RadioButton.Text = UiText.ᝰᙋ;
        this.outOfNetworkMode3RadioButton.UseVisualStyleBackColor = true;
        // 
        // outOfNetworkMode2RadioButton
        // 
        this.outOfNetworkMode2RadioButton.AutoSize = true;
        this.outOfNetworkMode2RadioButton.Checked = true;
        this.outOfNetworkMode2RadioButton.Font = new Font(UiText.bid, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.outOfNetworkMode2RadioButton.ForeColor = Color.Black;
        this.outOfNetworkMode2RadioButton.Location = new Point(302, 58);
        this.outOfNetworkMode2RadioButton.Name = UiText.គᙋ;
        this.outOfNetworkMode2RadioButton.Size = new Size(442, 19);
        this.outOfNetworkMode2RadioButton.TabIndex = 49;
        this.outOfNetworkMode2RadioButton.TabStop = true;
        this.outOfNetworkMode2RadioButton.Text = UiText.ងᙋ;
        this.outOfNetworkMode2RadioButton.UseVisualStyleBackColor = true;
        // 
        // outOfNetworkMode1RadioButton
        // 
        this.outOfNetworkMode1RadioButton.AutoSize = true;
        this.outOfNetworkMode1RadioButton.Font = new Font(UiText.ឆᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.outOfNetworkMode1RadioButton.ForeColor = Color.Black;
        this.outOfNetworkMode1RadioButton.Location = new Point(18, 58);
        this.outOfNetworkMode1RadioButton.Name = UiText.ឈᙋ;
        this.outOfNetworkMode1RadioButton.Size = new Size(224, 19);
        this.outOfNetworkMode1RadioButton.TabIndex = 48;
        this.outOfNetworkMode1RadioButton.Text = UiText.ដᙋ;
        this.outOfNetworkMode1RadioButton.UseVisualStyleBackColor = true;
        // 
        // loadImagesNoteLabel
        // 
        this.loadImagesNoteLabel.AutoSize = true;
        this.loadImagesNoteLabel.Font = new Font(UiText.មᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.loadImagesNoteLabel.ForeColor = Color.Blue;
        this.loadImagesNoteLabel.Location = new Point(33, 216);
        this.loadImagesNoteLabel.Name = UiText.ណᙋ;
        this.loadImagesNoteLabel.Size = new Size(526, 15);
        this.loadImagesNoteLabel.TabIndex = 45;
        this.loadImagesNoteLabel.Text = UiText.bie;
        // 
        // loadImagesCheckBox
        // 
        this.loadImagesCheckBox.AutoSize = true;
        this.loadImagesCheckBox.Checked = true;
        this.loadImagesCheckBox.CheckState = CheckState.Checked;
        this.loadImagesCheckBox.Font = new Font(UiText.ធᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.loadImagesCheckBox.ForeColor = Color.Black;
        this.loadImagesCheckBox.Location = new Point(18, 197);
        this.loadImagesCheckBox.Name = UiText.បᙋ;
        this.loadImagesCheckBox.Size = new Size(419, 19);
        this.loadImagesCheckBox.TabIndex = 44;
        this.loadImagesCheckBox.Text = UiText.ពᙋ;
        this.loadImagesCheckBox.UseVisualStyleBackColor = true;
        // 
        // historyNoteLabel
        // 
        this.historyNoteLabel.Font = new Font(UiText.កᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.historyNoteLabel.ForeColor = Color.Blue;
        this.historyNoteLabel.Location = new Point(33, 121);
        this.historyNoteLabel.Name = UiText.រᙋ;
        this.historyNoteLabel.Size = new Size(759, 24);
        this.historyNoteLabel.TabIndex = 26;
        this.historyNoteLabel.Text = UiText.យᙋ;
        // 
        // generalNoteLabel
        // 
        this.generalNoteLabel.Font = new Font(UiText.ឞᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.generalNoteLabel.ForeColor = Color.Blue;
        this.generalNoteLabel.Location = new Point(37, 162);
        this.generalNoteLabel.Name = UiText.ហᙋ;
        this.generalNoteLabel.Size = new Size(1065, 38);
        this.generalNoteLabel.TabIndex = 23;
        this.generalNoteLabel.Text = resources.GetString(UiText.អᙋ);
        // 
        // autoSaveRecordsLabel
        // 
        this.autoSaveRecordsLabel.AutoSize = true;
        this.autoSaveRecordsLabel.Font = new Font(UiText.ឤᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.autoSaveRecordsLabel.ForeColor = Color.Black;
        this.autoSaveRecordsLabel.Location = new Point(410, 102);
        this.autoSaveRecordsLabel.Name = UiText.ឦᙋ;
        this.autoSaveRecordsLabel.Size = new Size(51, 15);
        this.autoSaveRecordsLabel.TabIndex = 22;
        this.autoSaveRecordsLabel.Text = UiText.ឨᙋ;
        // 
        // autoSaveNoteLabel
        // 
        this.autoSaveNoteLabel.AutoSize = true;
        this.autoSaveNoteLabel.Font = new Font(UiText.ឪᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.autoSaveNoteLabel.ForeColor = Color.FromArgb(192, 0, 0);
        this.autoSaveNoteLabel.Location = new Point(33, 78);
        this.autoSaveNoteLabel.Name = UiText.ឬᙋ;
        this.autoSaveNoteLabel.Size = new Size(888, 15);
        this.autoSaveNoteLabel.TabIndex = 22;
        this.autoSaveNoteLabel.Text = UiText.ឮᙋ;
        // 
        // autoSaveCountTextBox
        // 
        this.autoSaveCountTextBox.BackColor = SystemColors.Info;
        this.autoSaveCountTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.autoSaveCountTextBox.Font = new Font(UiText.ឰᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.autoSaveCountTextBox.ForeColor = Color.Black;
        this.autoSaveCountTextBox.Location = new Point(350, 99);
        this.autoSaveCountTextBox.Name = UiText.ឲᙋ;
        this.autoSaveCountTextBox.Size = new Size(55, 21);
        this.autoSaveCountTextBox.TabIndex = 21;
        this.autoSaveCountTextBox.Text = "1";
        this.autoSaveCountTextBox.TextAlign = HorizontalAlignment.Center;
        this.autoSaveCountTextBox.KeyPress += new KeyPressEventHandler(this.DigitsOnly_KeyPress);
        // 
        // emailNoteLabel
        // 
        this.emailNoteLabel.AutoSize = true;
        this.emailNoteLabel.Font = new Font(UiText.bih, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.emailNoteLabel.ForeColor = Color.Blue;
        this.emailNoteLabel.Location = new Point(33, 39);
        this.emailNoteLabel.Name = UiText.bij;
        this.emailNoteLabel.Size = new Size(403, 15);
        this.emailNoteLabel.TabIndex = 21;
        this.emailNoteLabel.Text = UiText.bil;
        // 
        // autoSaveCheckBox
        // 
        this.autoSaveCheckBox.AutoSize = true;
        this.autoSaveCheckBox.Checked = true;
        this.autoSaveCheckBox.CheckState = CheckState.Checked;
        this.autoSaveCheckBox.Font = new Font(UiText.bin, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.autoSaveCheckBox.ForeColor = Color.Black;
        this.autoSaveCheckBox.Location = new Point(18, 101);
        this.autoSaveCheckBox.Name = UiText.bip;
        this.autoSaveCheckBox.Size = new Size(333, 19);
        this.autoSaveCheckBox.TabIndex = 19;
        this.autoSaveCheckBox.Text = UiText.bir;
        this.autoSaveCheckBox.UseVisualStyleBackColor = true;
        // 
        // saveHistoryCheckBox
        // 
        this.saveHistoryCheckBox.AutoSize = true;
        this.saveHistoryCheckBox.Font = new Font(UiText.bit, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.saveHistoryCheckBox.ForeColor = Color.Black;
        this.saveHistoryCheckBox.Location = new Point(18, 144);
        this.saveHistoryCheckBox.Name = UiText.biv;
        this.saveHistoryCheckBox.Size = new Size(474, 19);
        this.saveHistoryCheckBox.TabIndex = 15;
        this.saveHistoryCheckBox.Text = UiText.bix;
        this.saveHistoryCheckBox.UseVisualStyleBackColor = true;
        // 
        // emailNotFoundCheckBox
        // 
        this.emailNotFoundCheckBox.AutoSize = true;
        this.emailNotFoundCheckBox.Font = new Font(UiText.biz, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.emailNotFoundCheckBox.ForeColor = Color.Black;
        this.emailNotFoundCheckBox.ImageAlign = ContentAlignment.MiddleLeft;
        this.emailNotFoundCheckBox.Location = new Point(18, 22);
        this.emailNotFoundCheckBox.Name = UiText.bja;
        this.emailNotFoundCheckBox.Size = new Size(742, 19);
        this.emailNotFoundCheckBox.TabIndex = 9;
        this.emailNotFoundCheckBox.Text = UiText.bjc;
        this.emailNotFoundCheckBox.UseVisualStyleBackColor = true;
        // 
        // delayGroupBox
        // 
        this.delayGroupBox.Controls.Add(this.delayInfoLabel);
        this.delayGroupBox.Controls.Add(this.randomDelaySecondsLabel);
        this.delayGroupBox.Controls.Add(this.delayOptionCheckBox);
        this.delayGroupBox.Controls.Add(this.fixedDelayTextBox);
        this.delayGroupBox.Controls.Add(this.maxDelayLabel);
        this.delayGroupBox.Controls.Add(this.fixedDelaySecondsLabel);
        this.delayGroupBox.Controls.Add(this.maxDelayTextBox);
        this.delayGroupBox.Controls.Add(this.fixedDelayRadioButton);
        this.delayGroupBox.Controls.Add(this.minDelayLabel);
        this.delayGroupBox.Controls.Add(this.randomDelayRadioButton);
        this.delayGroupBox.Controls.Add(this.minDelayTextBox);
        this.delayGroupBox.Font = new Font(UiText.bje, 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.delayGroupBox.Location = new Point(6, 315);
        this.delayGroupBox.Name = UiText.bjg;
        this.delayGroupBox.Size = new Size(1102, 110);
        this.delayGroupBox.TabIndex = 35;
        this.delayGroupBox.TabStop = false;
        this.delayGroupBox.Text = UiText.bji;
        // 
        // delayInfoLabel
        // 
        this.delayInfoLabel.Font = new Font(UiText.bjk, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.delayInfoLabel.ForeColor = Color.Blue;
        this.delayInfoLabel.Location = new Point(8, 19);
        this.delayInfoLabel.Name = UiText.bjm;
        this.delayInfoLabel.Size = new Size(1088, 35);
        this.delayInfoLabel.TabIndex = 20;
        this.delayInfoLabel.Text = resources.GetString(UiText.bjo);
        // 
        // randomDelaySecondsLabel
        // 
        this.randomDelaySecondsLabel.AutoSize = true;
        this.randomDelaySecondsLabel.Font = new Font(UiText.bjq, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.randomDelaySecondsLabel.ForeColor = Color.Black;
        this.randomDelaySecondsLabel.Location = new Point(620, 84);
        this.randomDelaySecondsLabel.Name = UiText.bjs;
        this.randomDelaySecondsLabel.Size = new Size(53, 15);
        this.randomDelaySecondsLabel.TabIndex = 34;
        this.randomDelaySecondsLabel.Text = UiText.bju;
        // 
        // delayOptionCheckBox
        // 
        this.delayOptionCheckBox.AutoSize = true;
        this.delayOptionCheckBox.Font = new Font(UiText.bjw, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.delayOptionCheckBox.ForeColor = Color.Black;
        this.delayOptionCheckBox.Location = new Point(207, 34);
        this.delayOptionCheckBox.Name = UiText.bjy;
        this.delayOptionCheckBox.Size = new Size(529, 19);
        this.delayOptionCheckBox.TabIndex = 36;
        this.delayOptionCheckBox.Text = UiText.bka;
        this.delayOptionCheckBox.UseVisualStyleBackColor = true;
        this.delayOptionCheckBox.Visible = false;
        // 
        // fixedDelayTextBox
        // 
        this.fixedDelayTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.fixedDelayTextBox.Font = new Font(UiText.bkb, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.fixedDelayTextBox.Location = new Point(291, 56);
        this.fixedDelayTextBox.Name = UiText.bkd;
        this.fixedDelayTextBox.Size = new Size(66, 21);
        this.fixedDelayTextBox.TabIndex = 19;
        this.fixedDelayTextBox.Text = "2";
        this.fixedDelayTextBox.TextAlign = HorizontalAlignment.Center;
        this.fixedDelayTextBox.KeyPress += new KeyPressEventHandler(this.DigitsOnly_KeyPress);
        // 
        // maxDelayLabel
        // 
        this.maxDelayLabel.AutoSize = true;
        this.maxDelayLabel.Font = new Font(UiText.bkf, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.maxDelayLabel.ForeColor = Color.Maroon;
        this.maxDelayLabel.Location = new Point(470, 84);
        this.maxDelayLabel.Name = UiText.bkh;
        this.maxDelayLabel.Size = new Size(71, 15);
        this.maxDelayLabel.TabIndex = 33;
        this.maxDelayLabel.Text = UiText.bkj;
        // 
        // fixedDelaySecondsLabel
        // 
        this.fixedDelaySecondsLabel.AutoSize = true;
        this.fixedDelaySecondsLabel.Font = new Font(UiText.bkl, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.fixedDelaySecondsLabel.ForeColor = Color.Black;
        this.fixedDelaySecondsLabel.Location = new Point(357, 59);
        this.fixedDelaySecondsLabel.Name = UiText.bkn;
        this.fixedDelaySecondsLabel.Size = new Size(53, 15);
        this.fixedDelaySecondsLabel.TabIndex = 24;
        this.fixedDelaySecondsLabel.Text = UiText.bkp;
        // 
        // maxDelayTextBox
        // 
        this.maxDelayTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.maxDelayTextBox.Font = new Font(UiText.ᠾᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.maxDelayTextBox.Location = new Point(551, 81);
        this.maxDelayTextBox.Name = UiText.bks;
        this.maxDelayTextBox.Size = new Size(66, 21);
        this.maxDelayTextBox.TabIndex = 32;
        this.maxDelayTextBox.Text = "7";
        this.maxDelayTextBox.TextAlign = HorizontalAlignment.Center;
        this.maxDelayTextBox.KeyPress += new KeyPressEventHandler(this.DigitsOnly_KeyPress);
        // 
        // fixedDelayRadioButton
        // 
        this.fixedDelayRadioButton.AutoSize = true;
        this.fixedDelayRadioButton.Font = new Font(UiText.bku, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.fixedDelayRadioButton.ForeColor = Color.Black;
        this.fixedDelayRadioButton.Location = new Point(18, 56);
        this.fixedDelayRadioButton.Name = UiText.bkw;
        this.fixedDelayRadioButton.Size = new Size(251, 19);
        this.fixedDelayRadioButton.TabIndex = 28;
        this.fixedDelayRadioButton.Text = UiText.bkx;
        this.fixedDelayRadioButton.UseVisualStyleBackColor = true;
        this.fixedDelayRadioButton.CheckedChanged += new System.EventHandler(this.DelayType_CheckedChanged);
        // 
        // minDelayLabel
        // 
        this.minDelayLabel.AutoSize = true;
        this.minDelayLabel.Font = new Font(UiText.bkz, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.minDelayLabel.ForeColor = Color.Maroon;
        this.minDelayLabel.Location = new Point(324, 84);
        this.minDelayLabel.Name = UiText.blb;
        this.minDelayLabel.Size = new Size(68, 15);
        this.minDelayLabel.TabIndex = 31;
        this.minDelayLabel.Text = UiText.bld;
        // 
        // randomDelayRadioButton
        // 
        this.randomDelayRadioButton.AutoSize = true;
        this.randomDelayRadioButton.Checked = true;
        this.randomDelayRadioButton.Font = new Font(UiText.ᠠᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.randomDelayRadioButton.ForeColor = Color.Black;
        this.randomDelayRadioButton.Location = new Point(18, 81);
        this.randomDelayRadioButton.Name = UiText.ᠢᙋ;
        this.randomDelayRadioButton.Size = new Size(280, 19);
        this.randomDelayRadioButton.TabIndex = 29;
        this.randomDelayRadioButton.TabStop = true;
        this.randomDelayRadioButton.Text = UiText.ᠤᙋ;
        this.randomDelayRadioButton.UseVisualStyleBackColor = true;
        this.randomDelayRadioButton.CheckedChanged += new System.EventHandler(this.DelayType_CheckedChanged);
        // 
        // minDelayTextBox
        // 
        this.minDelayTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.minDelayTextBox.Font = new Font(UiText.ᠦᙋ, 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)178);
        this.minDelayTextBox.Location = new Point(401, 81);
        this.minDelayTextBox.Name = UiText.ᠨᙋ;
        this.minDelayTextBox.Size = new Size(66, 21);
        this.minDelayTextBox.TabIndex = 30;
        this.minDelayTextBox.Text = "2";
        this.minDelayTextBox.TextAlign = HorizontalAlignment.Center;
        this.minDelayTextBox.KeyPress += new KeyPressEventHandler(this.DigitsOnly_KeyPress);
        // 
        // settingsTabControl
        // 
        this.settingsTabControl.Controls.Add(this.generalTabPage);
        this.settingsTabControl.Controls.Add(this.fieldsTabPage);
        this.settingsTabControl.Controls.Add(this.proxyTabPage);
        this.settingsTabControl.Font = new Font(UiText.ᠪᙋ, 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.settingsTabControl.Location = new Point(-3, -2);
        this.settingsTabControl.Name = UiText.ᠬᙋ;
        this.settingsTabControl.SelectedIndex = 0;
        this.settingsTabControl.Size = new Size(1120, 592);
        this.settingsTabControl.TabIndex = 48;
        // 
        // proxyTabPage
        // 
        this.proxyTabPage.BackColor = Color.LightCyan;
        this.proxyTabPage.Controls.Add(this.proxyHintLabel);
        this.proxyTabPage.Controls.Add(this.proxyStatusLabel);
        this.proxyTabPage.Controls.Add(this.proxyInfoLabel);
        this.proxyTabPage.Controls.Add(this.proxyWarningLabel);
        this.proxyTabPage.Controls.Add(this.importProxiesButton);
        this.proxyTabPage.Controls.Add(this.useProxiesCheckBox);
        this.proxyTabPage.Controls.Add(this.proxyFailLegendLabel);
        this.proxyTabPage.Controls.Add(this.testUrlTextBox);
        this.proxyTabPage.Controls.Add(this.testUrlLabel);
        this.proxyTabPage.Controls.Add(this.proxyOkLegendLabel);
        this.proxyTabPage.Controls.Add(this.proxyLegendLabel);
        this.proxyTabPage.Controls.Add(this.testProxiesButton);
        this.proxyTabPage.Controls.Add(this.deleteProxiesButton);
        this.proxyTabPage.Controls.Add(this.editProxiesButton);
        this.proxyTabPage.Controls.Add(this.addProxyButton);
        this.proxyTabPage.Controls.Add(this.proxyListView);
        this.proxyTabPage.Controls.Add(this.proxyGroupBox);
        this.proxyTabPage.Location = new Point(4, 22);
        this.proxyTabPage.Name = UiText.ᠮᙋ;
        this.proxyTabPage.Padding = new Padding(3);
        this.proxyTabPage.Size = new Size(1112, 566);
        this.proxyTabPage.TabIndex = 2;
        this.proxyTabPage.Text = UiText.ᠰᙋ;
        // 
        // proxyHintLabel
        // 
        this.proxyHintLabel.AutoSize = true;
        this.proxyHintLabel.Font = new Font(UiText.ᠲᙋ, 8.25f);
        this.proxyHintLabel.ForeColor = Color.FromArgb(0, 64, 0);
        this.proxyHintLabel.Location = new Point(354, 50);
        this.proxyHintLabel.Name = UiText.ᡂᙋ;
        this.proxyHintLabel.Size = new Size(160, 13);
        this.proxyHintLabel.TabIndex = 98;
        this.proxyHintLabel.Text = UiText.ᡄᙋ;
        // 
        // proxyStatusLabel
        // 
        this.proxyStatusLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.proxyStatusLabel.BackColor = SystemColors.Info;
        this.proxyStatusLabel.BorderStyle = BorderStyle.FixedSingle;
        this.proxyStatusLabel.Font = new Font(UiText.ᡆᙋ, 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.proxyStatusLabel.ForeColor = Color.OrangeRed;
        this.proxyStatusLabel.Location = new Point(458, 164);
        this.proxyStatusLabel.Name = UiText.ᡈᙋ;
        this.proxyStatusLabel.Size = new Size(350, 76);
        this.proxyStatusLabel.TabIndex = 97;
        this.proxyStatusLabel.Text = UiText.ᡊᙋ;
        this.proxyStatusLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.proxyStatusLabel.Visible = false;
        // 
        // proxyInfoLabel
        // 
        this.proxyInfoLabel.AutoSize = true;
        this.proxyInfoLabel.Font = new Font(UiText.ᡘᙋ, 8.25f);
        this.proxyInfoLabel.ForeColor = Color.Blue;
        this.proxyInfoLabel.Location = new Point(345, 26);
        this.proxyInfoLabel.Name = UiText.ᡎᙋ;
        this.proxyInfoLabel.Size = new Size(295, 13);
        this.proxyInfoLabel.TabIndex = 96;
        this.proxyInfoLabel.Text = UiText.ble;
        // 
        // proxyWarningLabel
        // 
        this.proxyWarningLabel.AutoSize = true;
        this.proxyWarningLabel.Font = new Font(UiText.ᡒᙋ, 8.25f);
        this.proxyWarningLabel.ForeColor = Color.Red;
        this.proxyWarningLabel.Location = new Point(345, 6);
        this.proxyWarningLabel.Name = UiText.ᡔᙋ;
        this.proxyWarningLabel.Size = new Size(419, 13);
        this.proxyWarningLabel.TabIndex = 95;
        this.proxyWarningLabel.Text = UiText.ᡖᙋ;
        // 
        // importProxiesButton
        // 
        this.importProxiesButton.BackColor = Color.FromArgb(185, 227, 249);
        this.importProxiesButton.FlatStyle = FlatStyle.Flat;
        this.importProxiesButton.Font = new Font(UiText.ᡀᙋ, 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.importProxiesButton.ForeColor = Color.FromArgb(11, 124, 170);
        this.importProxiesButton.Location = new Point(982, 5);
        this.importProxiesButton.Name = UiText.ᡚᙋ;
        this.importProxiesButton.Size = new Size(124, 29);
        this.importProxiesButton.TabIndex = 94;
        this.importProxiesButton.Text = UiText.ᡙᙋ;
        this.importProxiesButton.UseVisualStyleBackColor = false;
        this.importProxiesButton.Click += new System.EventHandler(this.ImportProxiesButton_Click);
        // 
        // useProxiesCheckBox
        // 
        this.useProxiesCheckBox.AutoSize = true;
        this.useProxiesCheckBox.Font = new Font(UiText.ᡞᙋ, 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.useProxiesCheckBox.ForeColor = Color.Green;
        this.useProxiesCheckBox.Location = new Point(357, 538);
        this.useProxiesCheckBox.Name = UiText.ᡠᙋ;
        this.useProxiesCheckBox.Size = new Size(372, 17);
        this.useProxiesCheckBox.TabIndex = 93;
        this.useProxiesCheckBox.Text = UiText.ᡢᙋ;
        this.useProxiesCheckBox.UseVisualStyleBackColor = true;
        this.useProxiesCheckBox.CheckedChanged += new System.EventHandler(this.UseProxies_CheckedChanged);
        // 
        // proxyFailLegendLabel
        // 
        this.proxyFailLegendLabel.AutoSize = true;
        this.proxyFailLegendLabel.ForeColor = Color.Red;
        this.proxyFailLegendLabel.Location = new Point(823, 539);
        this.proxyFailLegendLabel.Name = UiText.ᡤᙋ;
        this.proxyFailLegendLabel.Size = new Size(177, 13);
        this.proxyFailLegendLabel.TabIndex = 92;
        this.proxyFailLegendLabel.Text = UiText.ᡦᙋ;
        this.proxyFailLegendLabel.Visible = false;
        // 
        // testUrlTextBox
        // 
        this.testUrlTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.testUrlTextBox.Font = new Font(UiText.ᡨᙋ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.testUrlTextBox.ForeColor = Color.Blue;
        this.testUrlTextBox.Location = new Point(997, 500);
        this.testUrlTextBox.Name = UiText.ᡪᙋ;
        this.testUrlTextBox.Size = new Size(357, 20);
        this.testUrlTextBox.TabIndex = 88;
        this.testUrlTextBox.Text = UiText.ᡬᙋ;
        this.testUrlTextBox.Visible = false;
        // 
        // testUrlLabel
        // 
        this.testUrlLabel.AutoSize = true;
        this.testUrlLabel.Font = new Font(UiText.ᡮᙋ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.testUrlLabel.ForeColor = Color.Blue;
        this.testUrlLabel.Location = new Point(879, 504);
        this.testUrlLabel.Name = UiText.ᡰᙋ;
        this.testUrlLabel.Size = new Size(116, 13);
        this.testUrlLabel.TabIndex = 87;
        this.testUrlLabel.Text = UiText.ᡲᙋ;
        this.testUrlLabel.Visible = false;
        // 
        // proxyOkLegendLabel
        // 
        this.proxyOkLegendLabel.AutoSize = true;
        this.proxyOkLegendLabel.ForeColor = Color.Green;
        this.proxyOkLegendLabel.Location = new Point(672, 539);
        this.proxyOkLegendLabel.Name = UiText.ᢂᙋ;
        this.proxyOkLegendLabel.Size = new Size(181, 13);
        this.proxyOkLegendLabel.TabIndex = 91;
        this.proxyOkLegendLabel.Text = UiText.ᢄᙋ;
        this.proxyOkLegendLabel.Visible = false;
        // 
        // proxyLegendLabel
        // 
        this.proxyLegendLabel.AutoSize = true;
        this.proxyLegendLabel.Location = new Point(519, 539);
        this.proxyLegendLabel.Name = UiText.blg;
        this.proxyLegendLabel.Size = new Size(184, 13);
        this.proxyLegendLabel.TabIndex = 90;
        this.proxyLegendLabel.Text = UiText.ᢈᙋ;
        this.proxyLegendLabel.Visible = false;
        // 
        // testProxiesButton
        // 
        this.testProxiesButton.BackColor = Color.FromArgb(185, 227, 249);
        this.testProxiesButton.FlatStyle = FlatStyle.Flat;
        this.testProxiesButton.Font = new Font(UiText.ᢊᙋ, 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.testProxiesButton.ForeColor = Color.FromArgb(11, 124, 170);
        this.testProxiesButton.Location = new Point(979, 526);
        this.testProxiesButton.Name = UiText.ᢘᙋ;
        this.testProxiesButton.Size = new Size(124, 26);
        this.testProxiesButton.TabIndex = 89;
        this.testProxiesButton.Text = UiText.ᢎᙋ;
        this.testProxiesButton.UseVisualStyleBackColor = false;
        this.testProxiesButton.Visible = false;
        this.testProxiesButton.Click += new System.EventHandler(this.TestProxiesButton_Click);
        // 
        // deleteProxiesButton
        // 
        this.deleteProxiesButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.deleteProxiesButton.BackColor = Color.FromArgb(185, 227, 249);
        this.deleteProxiesButton.BackgroundImageLayout = ImageLayout.None;
        this.deleteProxiesButton.FlatStyle = FlatStyle.Flat;
        this.deleteProxiesButton.Font = new Font(UiText.ᢾᙋ, 8.25f);
        this.deleteProxiesButton.ForeColor = Color.FromArgb(11, 124, 170);
        this.deleteProxiesButton.ImageAlign = ContentAlignment.MiddleLeft;
        this.deleteProxiesButton.Location = new Point(357, 494);
        this.deleteProxiesButton.Name = UiText.ᢒᙋ;
        this.deleteProxiesButton.Size = new Size(137, 30);
        this.deleteProxiesButton.TabIndex = 86;
        this.deleteProxiesButton.Text = UiText.ᢔᙋ;
        this.deleteProxiesButton.UseVisualStyleBackColor = false;
        this.deleteProxiesButton.Click += new System.EventHandler(this.DeleteProxiesButton_Click);
        // 
        // proxyListView
        // 
        this.proxyListView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.proxyListView.BackColor = Color.Azure;
        this.proxyListView.CheckBoxes = true;
        this.proxyListView.Font = new Font(UiText.ᢖᙋ, 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.proxyListView.HideSelection = false;
        this.proxyListView.Location = new Point(357, 66);
        this.proxyListView.Name = UiText.ᢀᙋ;
        this.proxyListView.Size = new Size(751, 419);
        this.proxyListView.TabIndex = 83;
        this.proxyListView.UseCompatibleStateImageBehavior = false;
        this.proxyListView.ItemChecked += new ItemCheckedEventHandler(this.ProxyListView_ItemChecked);
        // 
        // proxyGroupBox
        // 
        this.proxyGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.proxyGroupBox.Controls.Add(this.proxyTypeComboBox);
        this.proxyGroupBox.Controls.Add(this.proxyTypeLabel);
        this.proxyGroupBox.Controls.Add(this.proxyAuthCheckBox);
        this.proxyGroupBox.Controls.Add(this.proxyPortTextBox);
        this.proxyGroupBox.Controls.Add(this.proxyPortLabel);
        this.proxyGroupBox.Controls.Add(this.proxyPasswordTextBox);
        this.proxyGroupBox.Controls.Add(this.proxyPasswordLabel);
        this.proxyGroupBox.Controls.Add(this.proxyHostTextBox);
        this.proxyGroupBox.Controls.Add(this.proxyUserTextBox);
        this.proxyGroupBox.Controls.Add(this.proxyUserLabel);
        this.proxyGroupBox.Controls.Add(this.proxyHostLabel);
        this.proxyGroupBox.Font = new Font(UiText.ᢚᙋ, 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.proxyGroupBox.ForeColor = Color.Blue;
        this.proxyGroupBox.Location = new Point(3, 6);
        this.proxyGroupBox.Name = UiText.ᢙᙋ;
        this.proxyGroupBox.Size = new Size(315, 554);
        this.proxyGroupBox.TabIndex = 82;
        this.proxyGroupBox.TabStop = false;
        this.proxyGroupBox.Text = UiText.ᢞᙋ;
        // 
        // proxyTypeComboBox
        // 
        this.proxyTypeComboBox.FormattingEnabled = true;
        this.proxyTypeComboBox.Location = new Point(72, 260);
        this.proxyTypeComboBox.Name = UiText.ᢠᙋ;
        this.proxyTypeComboBox.Size = new Size(237, 21);
        this.proxyTypeComboBox.TabIndex = 24;
        // 
        // proxyTypeLabel
        // 
        this.proxyTypeLabel.AutoSize = true;
        this.proxyTypeLabel.Font = new Font(UiText.ᢢᙋ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.proxyTypeLabel.ForeColor = Color.DarkViolet;
        this.proxyTypeLabel.Location = new Point(8, 263);
        this.proxyTypeLabel.Name = UiText.ᢤᙋ;
        this.proxyTypeLabel.Size = new Size(63, 13);
        this.proxyTypeLabel.TabIndex = 23;
        this.proxyTypeLabel.Text = UiText.ᢦᙋ;
        // 
        // proxyAuthCheckBox
        // 
        this.proxyAuthCheckBox.AutoSize = true;
        this.proxyAuthCheckBox.Location = new Point(9, 288);
        this.proxyAuthCheckBox.Name = UiText.ᢨᙋ;
        this.proxyAuthCheckBox.Size = new Size(143, 17);
        this.proxyAuthCheckBox.TabIndex = 22;
        this.proxyAuthCheckBox.Text = UiText.ᢪᙋ;
        this.proxyAuthCheckBox.UseVisualStyleBackColor = true;
        // 
        // proxyPortTextBox
        // 
        this.proxyPortTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.proxyPortTextBox.Font = new Font(UiText.blk, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.proxyPortTextBox.ForeColor = Color.Black;
        this.proxyPortTextBox.Location = new Point(9, 152);
        this.proxyPortTextBox.Multiline = true;
        this.proxyPortTextBox.Name = UiText.blm;
        this.proxyPortTextBox.ScrollBars = ScrollBars.Vertical;
        this.proxyPortTextBox.Size = new Size(300, 96);
        this.proxyPortTextBox.TabIndex = 20;
        // 
        // proxyPortLabel
        // 
        this.proxyPortLabel.AutoSize = true;
        this.proxyPortLabel.Font = new Font(UiText.ᢰᙋ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.proxyPortLabel.ForeColor = Color.DarkViolet;
        this.proxyPortLabel.Location = new Point(7, 135);
        this.proxyPortLabel.Name = UiText.ᢲᙋ;
        this.proxyPortLabel.Size = new Size(69, 13);
        this.proxyPortLabel.TabIndex = 19;
        this.proxyPortLabel.Text = UiText.ᣂᙋ;
        // 
        // proxyPasswordTextBox
        // 
        this.proxyPasswordTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.proxyPasswordTextBox.Font = new Font(UiText.ᣄᙋ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.proxyPasswordTextBox.ForeColor = Color.Black;
        this.proxyPasswordTextBox.Location = new Point(7, 450);
        this.proxyPasswordTextBox.Multiline = true;
        this.proxyPasswordTextBox.Name = UiText.ᣆᙋ;
        this.proxyPasswordTextBox.ReadOnly = true;
        this.proxyPasswordTextBox.ScrollBars = ScrollBars.Vertical;
        this.proxyPasswordTextBox.Size = new Size(302, 96);
        this.proxyPasswordTextBox.TabIndex = 15;
        this.proxyPasswordTextBox.UseSystemPasswordChar = true;
        // 
        // proxyPasswordLabel
        // 
        this.proxyPasswordLabel.AutoSize = true;
        this.proxyPasswordLabel.Font = new Font(UiText.ᣈᙋ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.proxyPasswordLabel.ForeColor = Color.DarkViolet;
        this.proxyPasswordLabel.Location = new Point(6, 434);
        this.proxyPasswordLabel.Name = UiText.ᣊᙋ;
        this.proxyPasswordLabel.Size = new Size(56, 13);
        this.proxyPasswordLabel.TabIndex = 14;
        this.proxyPasswordLabel.Text = UiText.ᣘᙋ;
        // 
        // proxyHostTextBox
        // 
        this.proxyHostTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.proxyHostTextBox.Font = new Font(UiText.ᣎᙋ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.proxyHostTextBox.ForeColor = Color.Black;
        this.proxyHostTextBox.Location = new Point(9, 32);
        this.proxyHostTextBox.Multiline = true;
        this.proxyHostTextBox.Name = UiText.bln;
        this.proxyHostTextBox.ScrollBars = ScrollBars.Vertical;
        this.proxyHostTextBox.Size = new Size(300, 96);
        this.proxyHostTextBox.TabIndex = 11;
        // 
        // proxyUserTextBox
        // 
        this.proxyUserTextBox.BorderStyle = BorderStyle.FixedSingle;
        this.proxyUserTextBox.Font = new Font(UiText.ᣒᙋ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.proxyUserTextBox.ForeColor = Color.Black;
        this.proxyUserTextBox.Location = new Point(9, 327);
        this.proxyUserTextBox.Multiline = true;
        this.proxyUserTextBox.Name = UiText.ᣔᙋ;
        this.proxyUserTextBox.ReadOnly = true;
        this.proxyUserTextBox.ScrollBars = ScrollBars.Vertical;
        this.proxyUserTextBox.Size = new Size(300, 96);
        this.proxyUserTextBox.TabIndex = 13;
        // 
        // proxyUserLabel
        // 
        this.proxyUserLabel.AutoSize = true;
        this.proxyUserLabel.Font = new Font(UiText.ᣖᙋ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.proxyUserLabel.ForeColor = Color.DarkViolet;
        this.proxyUserLabel.Location = new Point(6, 311);
        this.proxyUserLabel.Name = UiText.ᣀᙋ;
        this.proxyUserLabel.Size = new Size(58, 13);
        this.proxyUserLabel.TabIndex = 12;
        this.proxyUserLabel.Text = UiText.ᣚᙋ;
        // 
        // proxyHostLabel
        // 
        this.proxyHostLabel.AutoSize = true;
        this.proxyHostLabel.Font = new Font(UiText.ᣙᙋ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.proxyHostLabel.ForeColor = Color.DarkViolet;
        this.proxyHostLabel.Location = new Point(7, 16);
        this.proxyHostLabel.Name = UiText.ᣞᙋ;
        this.proxyHostLabel.Size = new Size(77, 13);
        this.proxyHostLabel.TabIndex = 10;
        this.proxyHostLabel.Text = UiText.ᣠᙋ;
        // 
        // removeFieldButton
        // 
        this.removeFieldButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.removeFieldButton.BackColor = Color.Transparent;
        this.removeFieldButton.BackgroundImage = LinkedinLeadExtractor.Properties.Resources.nav_left_green;
        this.removeFieldButton.BackgroundImageLayout = ImageLayout.Center;
        this.removeFieldButton.FlatStyle = FlatStyle.Flat;
        this.removeFieldButton.Font = new Font(UiText.ᣢᙋ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.removeFieldButton.ForeColor = Color.FromArgb(185, 227, 249);
        this.removeFieldButton.Location = new Point(388, 275);
        this.removeFieldButton.Name = UiText.ᣤᙋ;
        this.removeFieldButton.Size = new Size(51, 54);
        this.removeFieldButton.TabIndex = 16;
        this.removeFieldButton.UseVisualStyleBackColor = false;
        this.removeFieldButton.Click += new System.EventHandler(this.RemoveFieldButton_Click);
        // 
        // addFieldButton
        // 
        this.addFieldButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.addFieldButton.BackColor = Color.Transparent;
        this.addFieldButton.BackgroundImage = LinkedinLeadExtractor.Properties.Resources.nav_right_green;
        this.addFieldButton.BackgroundImageLayout = ImageLayout.Center;
        this.addFieldButton.FlatStyle = FlatStyle.Flat;
        this.addFieldButton.Font = new Font(UiText.ᣦᙋ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.addFieldButton.ForeColor = Color.FromArgb(185, 227, 249);
        this.addFieldButton.Location = new Point(388, 200);
        this.addFieldButton.Name = UiText.ᣨᙋ;
        this.addFieldButton.Size = new Size(51, 54);
        this.addFieldButton.TabIndex = 15;
        this.addFieldButton.UseVisualStyleBackColor = false;
        this.addFieldButton.Click += new System.EventHandler(this.AddFieldButton_Click);
        // 
        // editProxiesButton
        // 
        this.editProxiesButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.editProxiesButton.BackColor = Color.FromArgb(11, 124, 170);
        this.editProxiesButton.FlatStyle = FlatStyle.Flat;
        this.editProxiesButton.Font = new Font(UiText.ᣪᙋ, 6.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.editProxiesButton.ForeColor = Color.FromArgb(185, 227, 249);
        this.editProxiesButton.Image = LinkedinLeadExtractor.Properties.Resources.@remove;
        this.editProxiesButton.Location = new Point(324, 224);
        this.editProxiesButton.Name = UiText.ᣬᙋ;
        this.editProxiesButton.Size = new Size(30, 30);
        this.editProxiesButton.TabIndex = 85;
        this.editProxiesButton.UseVisualStyleBackColor = false;
        this.editProxiesButton.Click += new System.EventHandler(this.EditProxiesButton_Click);
        // 
        // addProxyButton
        // 
        this.addProxyButton.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.addProxyButton.BackColor = Color.FromArgb(11, 124, 170);
        this.addProxyButton.FlatStyle = FlatStyle.Flat;
        this.addProxyButton.Font = new Font(UiText.ᣮᙋ, 6.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        this.addProxyButton.ForeColor = Color.FromArgb(185, 227, 249);
        this.addProxyButton.Image = (Image)resources.GetObject(UiText.ᣰᙋ);
        this.addProxyButton.Location = new Point(324, 193);
        this.addProxyButton.Name = UiText.ᣲᙋ;
        this.addProxyButton.Size = new Size(30, 30);
        this.addProxyButton.TabIndex = 84;
        this.addProxyButton.UseVisualStyleBackColor = false;
        this.addProxyButton.Click += new System.EventHandler(this.AddProxyButton_Click);
        // 
        // cancelButton
        // 
        this.cancelButton.BackgroundImage = (Image)resources.GetObject(UiText.ᤂᙋ);
        this.cancelButton.BackgroundImageLayout = ImageLayout.Stretch;
        this.cancelButton.FlatStyle = FlatStyle.Flat;
        this.cancelButton.Font = new Font(UiText.ᤄᙋ, 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)178);
        this.cancelButton.ForeColor = Color.Blue;
        this.cancelButton.Location = new Point(149, 592);
        this.cancelButton.Name = UiText.ᤆᙋ;
        this.cancelButton.Size = new Size(114, 44);
        this.cancelButton.TabIndex = 21;
        this.cancelButton.Text = UiText.ᤈᙋ;
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
        // 
        // okButton
        // 
        this.okButton.BackgroundImage = (Image)resources.GetObject(UiText.ᤊᙋ);
        this.okButton.BackgroundImageLayout = ImageLayout.Stretch;
        this.okButton.FlatStyle = FlatStyle.Flat;
        this.okButton.Font = new Font(UiText.ᤘᙋ, 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)178);
        this.okButton.ForeColor = Color.Blue;
        this.okButton.Location = new Point(7, 592);
        this.okButton.Name = UiText.ᤎᙋ;
        this.okButton.Size = new Size(136, 44);
        this.okButton.TabIndex = 20;
        this.okButton.Text = UiText.blp;
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.OkButton_Click);
        // 
        // MainForm
        // 
        this.AutoScaleDimensions = new SizeF(96f, 96f);
        this.AutoScaleMode = AutoScaleMode.Dpi;
        this.AutoScroll = true;
        this.BackColor = Color.FromArgb(215, 239, 251);
        this.ClientSize = new Size(1116, 659);
        this.Controls.Add(this.settingsTabControl);
        this.Controls.Add(this.advancedPanel);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.Icon = (Icon)resources.GetObject(UiText.ᤒᙋ);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = UiText.ᤔᙋ;
        this.ShowInTaskbar = false;
        this.SizeGripStyle = SizeGripStyle.Hide;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = UiText.ᤖᙋ;
        this.Load += new System.EventHandler(this.MainForm_Load);
        this.advancedPanel.ResumeLayout(false);
        this.advancedPanel.PerformLayout();
        this.fieldsTabPage.ResumeLayout(false);
        this.fieldsGroupBox.ResumeLayout(false);
        this.fieldsGroupBox.PerformLayout();
        this.generalTabPage.ResumeLayout(false);
        this.scrollGroupBox.ResumeLayout(false);
        this.scrollGroupBox.PerformLayout();
        this.longDelayGroupBox.ResumeLayout(false);
        this.longDelayGroupBox.PerformLayout();
        this.generalGroupBox.ResumeLayout(false);
        this.generalGroupBox.PerformLayout();
        this.delayGroupBox.ResumeLayout(false);
        this.delayGroupBox.PerformLayout();
        this.settingsTabControl.ResumeLayout(false);
        this.proxyTabPage.ResumeLayout(false);
        this.proxyTabPage.PerformLayout();
        this.proxyGroupBox.ResumeLayout(false);
        this.proxyGroupBox.PerformLayout();
        this.ResumeLayout(false);
    }
}
