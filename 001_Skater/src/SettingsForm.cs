/*
 * Shows a modal options dialog for keyword text, report sections and export formats. Nothing is
 * read from the controls until OK is clicked. OK_Click then copies each check box into a numbered
 * public bool and the keyword box into InputText, so callers should read these fields only after
 * ShowDialog returns OK. Cancel closes the dialog without touching them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class SettingsForm : Form
{
	public SettingsForm()
	{
		this.InitializeComponent();
	}

	private void OK_Click(object sender, EventArgs e)
	{
		// Field numbers follow this assignment order, not the on-screen layout: Option1 is the box
		// captioned "Budget", Option2 is "Staffing", and Options 9 to 16 are the export boxes,
		// starting with PDF.
		this.Option1Enabled = this.CB_Investment_Bases.Checked;
		this.Option2Enabled = this.CB_Requirement.Checked;
		this.Option3Enabled = this.CB_Locations.Checked;
		this.Option4Enabled = this.CB_Synopsis.Checked;
		this.Option5Enabled = this.CB_Targeting.Checked;
		this.Option6Enabled = this.CB_Technology.Checked;
		this.Option7Enabled = this.CB_People.Checked;
		this.Option8Enabled = this.CB_CompanyIntent.Checked;
		this.Option9Enabled = this.CB_PDF_Export.Checked;
		this.Option10Enabled = this.CB_Word_Export.Checked;
		this.Option11Enabled = this.CB_XLS_Export.Checked;
		this.Option12Enabled = this.CB_CRM_Export.Checked;
		this.Option13Enabled = this.CB_CSV_Export.Checked;
		this.Option14Enabled = this.CB_TXT_Export.Checked;
		this.Option15Enabled = this.CB_Export_Option15.Checked;
		this.Option16Enabled = this.CB_Export_Option16.Checked;
		// The multiline text is passed on whole, line breaks included.
		this.InputText = this.TB_TargetingKeywords.Text;
		// OK_Button.DialogResult already sets this result, and either one alone closes the modal
		// dialog with OK.
		base.DialogResult = DialogResult.OK;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(SettingsForm));
		this.OK_Button = new Button();
		this.Cancel_Button = new Button();
		this.GB_Options = new GroupBox();
		this.CB_Locations = new CheckBox();
		this.CB_Investment_Bases = new CheckBox();
		this.CB_Requirement = new CheckBox();
		this.CB_Synopsis = new CheckBox();
		this.CB_Targeting = new CheckBox();
		this.CB_Technology = new CheckBox();
		this.CB_People = new CheckBox();
		this.CB_CompanyIntent = new CheckBox();
		this.TB_TargetingKeywords = new TextBox();
		this.GB_TargetingKeyword = new GroupBox();
		this.CB_XLS_Export = new CheckBox();
		this.CB_PDF_Export = new CheckBox();
		this.CB_Word_Export = new CheckBox();
		this.CB_CRM_Export = new CheckBox();
		this.CB_CSV_Export = new CheckBox();
		this.CB_TXT_Export = new CheckBox();
		this.CB_Export_Option15 = new CheckBox();
		this.CB_Export_Option16 = new CheckBox();
		this.GB_Extract = new GroupBox();
		this.PrintListingLbl = new Label();
		this.CB_PrintListing = new Label();
		this.GB_Options.SuspendLayout();
		this.GB_TargetingKeyword.SuspendLayout();
		this.GB_Extract.SuspendLayout();
		base.SuspendLayout();
		this.OK_Button.DialogResult = DialogResult.OK;
		this.OK_Button.Location = new Point(233, 376);
		this.OK_Button.Name = "OK_Button";
		this.OK_Button.Size = new Size(89, 36);
		this.OK_Button.TabIndex = 5;
		this.OK_Button.Text = "OK";
		this.OK_Button.UseVisualStyleBackColor = true;
		this.OK_Button.Click += this.OK_Click;
		this.Cancel_Button.DialogResult = DialogResult.Cancel;
		this.Cancel_Button.Location = new Point(328, 376);
		this.Cancel_Button.Name = "Cancel_Button";
		this.Cancel_Button.Size = new Size(89, 36);
		this.Cancel_Button.TabIndex = 6;
		this.Cancel_Button.Text = "Cancel";
		this.Cancel_Button.UseVisualStyleBackColor = true;
		this.GB_Options.Controls.Add(this.CB_Locations);
		this.GB_Options.Controls.Add(this.CB_Investment_Bases);
		this.GB_Options.Controls.Add(this.CB_Requirement);
		this.GB_Options.Controls.Add(this.CB_Synopsis);
		this.GB_Options.Controls.Add(this.CB_Targeting);
		this.GB_Options.Controls.Add(this.CB_Technology);
		this.GB_Options.Controls.Add(this.CB_People);
		this.GB_Options.Controls.Add(this.CB_CompanyIntent);
		this.GB_Options.ForeColor = Color.Maroon;
		this.GB_Options.Location = new Point(7, 141);
		this.GB_Options.Name = "GB_Options";
		this.GB_Options.Size = new Size(406, 74);
		this.GB_Options.TabIndex = 7;
		this.GB_Options.TabStop = false;
		this.GB_Options.Text = "Report:";
		this.CB_Locations.AutoSize = true;
		this.CB_Locations.ForeColor = Color.Black;
		this.CB_Locations.ImageAlign = ContentAlignment.MiddleLeft;
		this.CB_Locations.Location = new Point(22, 19);
		this.CB_Locations.Name = "CB_Locations";
		this.CB_Locations.Size = new Size(101, 17);
		this.CB_Locations.TabIndex = 18;
		this.CB_Locations.Text = "Locations Found";
		this.CB_Locations.UseVisualStyleBackColor = true;
		this.CB_Investment_Bases.AutoSize = true;
		this.CB_Investment_Bases.ForeColor = Color.Black;
		this.CB_Investment_Bases.Location = new Point(132, 51);
		this.CB_Investment_Bases.Name = "CB_Investment_Bases";
		this.CB_Investment_Bases.Size = new Size(64, 17);
		this.CB_Investment_Bases.TabIndex = 17;
		this.CB_Investment_Bases.Text = "Budget";
		this.CB_Investment_Bases.UseVisualStyleBackColor = true;
		this.CB_Requirement.AutoSize = true;
		this.CB_Requirement.ForeColor = Color.Black;
		this.CB_Requirement.Location = new Point(218, 51);
		this.CB_Requirement.Name = "CB_Requirement";
		this.CB_Requirement.Size = new Size(71, 17);
		this.CB_Requirement.TabIndex = 15;
		this.CB_Requirement.Text = "Staffing";
		this.CB_Requirement.UseVisualStyleBackColor = true;
		this.CB_Synopsis.AutoSize = true;
		this.CB_Synopsis.ForeColor = Color.Black;
		this.CB_Synopsis.ImageAlign = ContentAlignment.MiddleLeft;
		this.CB_Synopsis.Location = new Point(132, 19);
		this.CB_Synopsis.Name = "CB_Synopsis";
		this.CB_Synopsis.Size = new Size(65, 17);
		this.CB_Synopsis.TabIndex = 9;
		this.CB_Synopsis.Text = "Synopsis";
		this.CB_Synopsis.UseVisualStyleBackColor = true;
		this.CB_Targeting.AutoSize = true;
		this.CB_Targeting.ForeColor = Color.Black;
		this.CB_Targeting.Location = new Point(22, 48);
		this.CB_Targeting.Name = "CB_Targeting";
		this.CB_Targeting.Size = new Size(77, 17);
		this.CB_Targeting.TabIndex = 10;
		this.CB_Targeting.Text = "Targeting";
		this.CB_Targeting.UseVisualStyleBackColor = true;
		this.CB_Technology.AutoSize = true;
		this.CB_Technology.ForeColor = Color.Black;
		this.CB_Technology.Location = new Point(301, 19);
		this.CB_Technology.Name = "CB_Technology";
		this.CB_Technology.Size = new Size(50, 17);
		this.CB_Technology.TabIndex = 14;
		this.CB_Technology.Text = "Tech";
		this.CB_Technology.UseVisualStyleBackColor = true;
		this.CB_People.AutoSize = true;
		this.CB_People.ForeColor = Color.Black;
		this.CB_People.Location = new Point(301, 51);
		this.CB_People.Name = "CB_People";
		this.CB_People.Size = new Size(62, 17);
		this.CB_People.TabIndex = 11;
		this.CB_People.Text = "People";
		this.CB_People.UseVisualStyleBackColor = true;
		this.CB_CompanyIntent.AutoSize = true;
		this.CB_CompanyIntent.ForeColor = Color.Black;
		this.CB_CompanyIntent.Location = new Point(218, 19);
		this.CB_CompanyIntent.Name = "CB_CompanyIntent";
		this.CB_CompanyIntent.Size = new Size(63, 17);
		this.CB_CompanyIntent.TabIndex = 12;
		this.CB_CompanyIntent.Text = "Intent";
		this.CB_CompanyIntent.UseVisualStyleBackColor = true;
		this.TB_TargetingKeywords.BorderStyle = BorderStyle.FixedSingle;
		this.TB_TargetingKeywords.Location = new Point(8, 22);
		this.TB_TargetingKeywords.Multiline = true;
		this.TB_TargetingKeywords.Name = "TB_TargetingKeywords";
		this.TB_TargetingKeywords.Size = new Size(401, 114);
		this.TB_TargetingKeywords.TabIndex = 0;
		this.GB_TargetingKeyword.Controls.Add(this.CB_XLS_Export);
		this.GB_TargetingKeyword.Controls.Add(this.CB_PDF_Export);
		this.GB_TargetingKeyword.Controls.Add(this.CB_Word_Export);
		this.GB_TargetingKeyword.Controls.Add(this.CB_CRM_Export);
		this.GB_TargetingKeyword.Controls.Add(this.CB_CSV_Export);
		this.GB_TargetingKeyword.Controls.Add(this.CB_TXT_Export);
		this.GB_TargetingKeyword.Controls.Add(this.CB_Export_Option15);
		this.GB_TargetingKeyword.Controls.Add(this.CB_Export_Option16);
		this.GB_TargetingKeyword.ForeColor = Color.Red;
		this.GB_TargetingKeyword.Location = new Point(4, 246);
		this.GB_TargetingKeyword.Name = "GB_TargetingKeyword";
		this.GB_TargetingKeyword.Size = new Size(418, 74);
		this.GB_TargetingKeyword.TabIndex = 18;
		this.GB_TargetingKeyword.TabStop = false;
		this.GB_TargetingKeyword.Text = "Export Type:";
		this.CB_XLS_Export.AutoSize = true;
		this.CB_XLS_Export.ForeColor = Color.Black;
		this.CB_XLS_Export.ImageAlign = ContentAlignment.MiddleLeft;
		this.CB_XLS_Export.Location = new Point(22, 19);
		this.CB_XLS_Export.Name = "CB_XLS_Export";
		this.CB_XLS_Export.Size = new Size(101, 17);
		this.CB_XLS_Export.TabIndex = 19;
		this.CB_XLS_Export.Text = "XLS Compress";
		this.CB_XLS_Export.UseVisualStyleBackColor = true;
		this.CB_PDF_Export.AutoSize = true;
		this.CB_PDF_Export.ForeColor = Color.Black;
		this.CB_PDF_Export.Location = new Point(132, 44);
		this.CB_PDF_Export.Name = "CB_PDF_Export";
		this.CB_PDF_Export.Size = new Size(64, 17);
		this.CB_PDF_Export.TabIndex = 17;
		this.CB_PDF_Export.Text = "PDF";
		this.CB_PDF_Export.UseVisualStyleBackColor = true;
		this.CB_Word_Export.AutoSize = true;
		this.CB_Word_Export.ForeColor = Color.Black;
		this.CB_Word_Export.Location = new Point(218, 44);
		this.CB_Word_Export.Name = "CB_Word_Export";
		this.CB_Word_Export.Size = new Size(71, 17);
		this.CB_Word_Export.TabIndex = 15;
		this.CB_Word_Export.Text = "Word";
		this.CB_Word_Export.UseVisualStyleBackColor = true;
		this.CB_CRM_Export.AutoSize = true;
		this.CB_CRM_Export.ForeColor = Color.Black;
		this.CB_CRM_Export.ImageAlign = ContentAlignment.MiddleLeft;
		this.CB_CRM_Export.Location = new Point(132, 19);
		this.CB_CRM_Export.Name = "CB_CRM_Export";
		this.CB_CRM_Export.Size = new Size(65, 17);
		this.CB_CRM_Export.TabIndex = 9;
		this.CB_CRM_Export.Text = "CRM CS";
		this.CB_CRM_Export.UseVisualStyleBackColor = true;
		this.CB_CSV_Export.AutoSize = true;
		this.CB_CSV_Export.ForeColor = Color.Black;
		this.CB_CSV_Export.Location = new Point(22, 44);
		this.CB_CSV_Export.Name = "CB_CSV_Export";
		this.CB_CSV_Export.Size = new Size(77, 17);
		this.CB_CSV_Export.TabIndex = 10;
		this.CB_CSV_Export.Text = "CSV ";
		this.CB_CSV_Export.UseVisualStyleBackColor = true;
		this.CB_TXT_Export.AutoSize = true;
		this.CB_TXT_Export.ForeColor = Color.Black;
		this.CB_TXT_Export.Location = new Point(301, 19);
		this.CB_TXT_Export.Name = "CB_TXT_Export";
		this.CB_TXT_Export.Size = new Size(50, 17);
		this.CB_TXT_Export.TabIndex = 14;
		this.CB_TXT_Export.Text = "TXT";
		this.CB_TXT_Export.UseVisualStyleBackColor = true;
		this.CB_Export_Option15.AutoSize = true;
		this.CB_Export_Option15.ForeColor = Color.Black;
		this.CB_Export_Option15.Location = new Point(301, 44);
		this.CB_Export_Option15.Name = "CB_Export_Option15";
		this.CB_Export_Option15.Size = new Size(62, 17);
		this.CB_Export_Option15.TabIndex = 11;
		this.CB_Export_Option15.Text = "Option 15";
		this.CB_Export_Option15.UseVisualStyleBackColor = true;
		this.CB_Export_Option16.AutoSize = true;
		this.CB_Export_Option16.ForeColor = Color.Black;
		this.CB_Export_Option16.Location = new Point(218, 19);
		this.CB_Export_Option16.Name = "CB_Export_Option16";
		this.CB_Export_Option16.Size = new Size(63, 17);
		this.CB_Export_Option16.TabIndex = 12;
		this.CB_Export_Option16.Text = "Option 16";
		this.CB_Export_Option16.UseVisualStyleBackColor = true;
		this.GB_Extract.Controls.Add(this.GB_Options);
		this.GB_Extract.Controls.Add(this.TB_TargetingKeywords);
		this.GB_Extract.ForeColor = Color.Blue;
		this.GB_Extract.Location = new Point(4, 3);
		this.GB_Extract.Name = "GB_Extract";
		this.GB_Extract.Size = new Size(418, 221);
		this.GB_Extract.TabIndex = 19;
		this.GB_Extract.TabStop = false;
		this.GB_Extract.Text = "Company Intelligence Reports";
		this.PrintListingLbl.AutoSize = true;
		this.PrintListingLbl.Font = new Font("Microsoft Sans Serif", 12.25f, FontStyle.Regular, GraphicsUnit.Point, 178);
		this.PrintListingLbl.ForeColor = Color.Red;
		this.PrintListingLbl.Location = new Point(7, 335);
		this.PrintListingLbl.Name = "PrintListingLbl";
		this.PrintListingLbl.Size = new Size(87, 20);
		this.PrintListingLbl.TabIndex = 20;
		this.PrintListingLbl.Text = "Print Report:";
		this.CB_PrintListing.AutoSize = true;
		this.CB_PrintListing.ForeColor = Color.Red;
		this.CB_PrintListing.Location = new Point(94, 340);
		this.CB_PrintListing.Name = "CB_PrintListing";
		this.CB_PrintListing.Size = new Size(262, 13);
		this.CB_PrintListing.TabIndex = 21;
		this.CB_PrintListing.Text = "Export Report to the default Windows Print Spool Service";
		base.AutoScaleDimensions = new SizeF(6f, 13f);
		base.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = Color.FromArgb(215, 239, 251);
		base.ClientSize = new Size(427, 419);
		base.Controls.Add(this.CB_PrintListing);
		base.Controls.Add(this.PrintListingLbl);
		base.Controls.Add(this.GB_Extract);
		base.Controls.Add(this.GB_TargetingKeyword);
		base.Controls.Add(this.OK_Button);
		base.Controls.Add(this.Cancel_Button);
		base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "Options";
		base.ShowInTaskbar = false;
		base.SizeGripStyle = SizeGripStyle.Hide;
		base.StartPosition = FormStartPosition.CenterParent;
		this.Text = "Options";
		this.GB_Options.ResumeLayout(false);
		this.GB_Options.PerformLayout();
		this.GB_TargetingKeyword.ResumeLayout(false);
		this.GB_TargetingKeyword.PerformLayout();
		this.GB_Extract.ResumeLayout(false);
		this.GB_Extract.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	/// <summary>
	/// Only OK_Click writes these fields, so each stays false until OK is pressed.
	/// </summary>
	public bool Option1Enabled;

	public bool Option2Enabled;

	public bool Option3Enabled;

	public bool Option4Enabled;

	public bool Option5Enabled;

	public bool Option6Enabled;

	public bool Option7Enabled;

	public bool Option8Enabled;

	public bool Option9Enabled;

	public bool Option10Enabled;

	public bool Option11Enabled;

	public bool Option12Enabled;

	public bool Option13Enabled;

	public bool Option14Enabled;

	public bool Option15Enabled;

	public bool Option16Enabled;

	/// <summary>
	/// This is null until OK is pressed, and an empty string if OK is pressed with the box blank.
	/// </summary>
	public string InputText;

	private IContainer components;

	private Button OK_Button;

	private Button Cancel_Button;

	private TextBox TB_TargetingKeywords;

	private GroupBox GB_Options;

	private CheckBox CB_Locations;

	private CheckBox CB_Investment_Bases;

	private CheckBox CB_Requirement;

	private CheckBox CB_Synopsis;

	private CheckBox CB_Targeting;

	private CheckBox CB_Technology;

	private CheckBox CB_People;

	private CheckBox CB_CompanyIntent;

	private GroupBox GB_TargetingKeyword;

	private CheckBox CB_PDF_Export;

	private CheckBox CB_Word_Export;

	private CheckBox CB_CRM_Export;

	private CheckBox CB_CSV_Export;

	private CheckBox CB_TXT_Export;

	private CheckBox CB_Export_Option15;

	private CheckBox CB_Export_Option16;

	private CheckBox CB_XLS_Export;

	private GroupBox GB_Extract;

	private Label PrintListingLbl;

	private Label CB_PrintListing;
}
