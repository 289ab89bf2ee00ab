/*
 * The modal dialog behind CrawlerForm.FilterRows. It collects the filter terms (one per line, or
 * separated by ',' or ';') and two sets of column options: "contains" options, which remove a row
 * when that column holds any term, and "empty" options (the fNo... flags), which remove a row when
 * that column is empty. OK copies the text and every option into the public fields and closes with
 * DialogResult.OK; Cancel closes with DialogResult.Cancel and the fields keep the values they held.
 * The dialog is created once by the main window and shown again for each filter run, so the boxes
 * keep their last state. It takes the main window's font when it opens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public class FilterDialog : Form
{
    #region UIItems
    public string localFilterText = "";

    public bool fCustom1;
    public bool fEmail;
    public bool fSecEmail;
    public bool fEmailSMTP;
    public bool fCustom2;
    public bool fTwitter;
    public bool fCustom3;
    public bool fWebsite;
    public bool fCustom4;
    public bool fWorkEmail;
    public bool fUsername;
    public bool fAddress;
    public bool fPhone1;
    public bool fPhone2;
    public bool fPhone3;
    public bool fPhone4;

    public bool fNoEmail;
    public bool fNoSecEmail;
    public bool fNoWebsite;
    public bool fNoTwitter;
    public bool fNoEmailSMTP;
    public bool fNoUsername;
    public bool fNoCustom1;
    public bool fNoCustom2;
    public bool fNoCustom3;
    public bool fNoCustom4;
    public bool fNoWorkEmail;
    public bool fNoAddress;
    public bool fNoPhone1;
    public bool fNoPhone2;
    public bool fNoPhone3;
    public bool fNoPhone4;

    private CrawlerForm host;

    private System.ComponentModel.IContainer components = null;
    private Label lblTerms;
    private TextBox txtTerms;
    private GroupBox grpContains;
    private GroupBox grpEmpty;
    private Button btnOK;
    private Button btnCancel;

    private CheckBox chkCustom1, chkEmail, chkSecEmail, chkEmailSMTP, chkCustom2, chkTwitter, chkCustom3, chkWebsite;
    private CheckBox chkCustom4, chkWorkEmail, chkUsername, chkAddress, chkPhone1, chkPhone2, chkPhone3, chkPhone4;
    private CheckBox chkNoEmail, chkNoSecEmail, chkNoWebsite, chkNoTwitter, chkNoEmailSMTP, chkNoUsername, chkNoCustom1, chkNoCustom2;
    private CheckBox chkNoCustom3, chkNoCustom4, chkNoWorkEmail, chkNoAddress, chkNoPhone1, chkNoPhone2, chkNoPhone3, chkNoPhone4;
    #endregion

    public FilterDialog(CrawlerForm p)
    {
        InitializeComponent();
        host = p;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Adds one option box to a group, four to a row, named after the flag it sets and labelled
    /// with the grid column it tests.
    /// </summary>
    private CheckBox AddOption(GroupBox group, string name, string text, int index)
    {
        CheckBox box = new CheckBox();
        box.AutoSize = false;
        box.Location = new Point(12 + (index % 4) * 135, 22 + (index / 4) * 28);
        box.Name = name;
        box.Size = new Size(130, 24);
        box.TabIndex = index;
        box.Text = text;
        box.UseVisualStyleBackColor = true;
        group.Controls.Add(box);
        return box;
    }

    private void InitializeComponent()
    {
        lblTerms = new Label();
        txtTerms = new TextBox();
        grpContains = new GroupBox();
        grpEmpty = new GroupBox();
        btnOK = new Button();
        btnCancel = new Button();
        SuspendLayout();
        // 
        // lblTerms
        // 
        lblTerms.AutoSize = true;
        lblTerms.ForeColor = Color.Blue;
        lblTerms.Location = new Point(11, 5);
        lblTerms.Name = "lblTerms";
        lblTerms.TabIndex = 0;
        lblTerms.Text = "Filter terms (one per line, or separated by , or ;):";
        // 
        // txtTerms
        // 
        txtTerms.AcceptsReturn = true;
        txtTerms.Location = new Point(11, 22);
        txtTerms.Multiline = true;
        txtTerms.Name = "txtTerms";
        txtTerms.ScrollBars = ScrollBars.Vertical;
        txtTerms.Size = new Size(560, 80);
        txtTerms.TabIndex = 1;
        // 
        // grpContains
        // 
        grpContains.Location = new Point(11, 112);
        grpContains.Name = "grpContains";
        grpContains.Size = new Size(560, 140);
        grpContains.TabIndex = 2;
        grpContains.Text = "Remove rows whose column contains a term";
        chkCustom1 = AddOption(grpContains, "fCustom1", UiText.FilterColumn1, 0);
        chkEmail = AddOption(grpContains, "fEmail", UiText.FilterColumn2, 1);
        chkSecEmail = AddOption(grpContains, "fSecEmail", UiText.FilterColumn3, 2);
        chkEmailSMTP = AddOption(grpContains, "fEmailSMTP", UiText.FilterColumn4, 3);
        chkCustom2 = AddOption(grpContains, "fCustom2", UiText.FilterColumn5, 4);
        chkTwitter = AddOption(grpContains, "fTwitter", UiText.FilterColumn6, 5);
        chkCustom3 = AddOption(grpContains, "fCustom3", UiText.FilterColumn7, 6);
        chkWebsite = AddOption(grpContains, "fWebsite", UiText.FilterColumn8, 7);
        chkCustom4 = AddOption(grpContains, "fCustom4", UiText.FilterColumn9, 8);
        chkWorkEmail = AddOption(grpContains, "fWorkEmail", UiText.FilterColumn10, 9);
        chkUsername = AddOption(grpContains, "fUsername", UiText.FilterColumn11, 10);
        chkAddress = AddOption(grpContains, "fAddress", UiText.FilterColumn12, 11);
        chkPhone1 = AddOption(grpContains, "fPhone1", UiText.FilterColumn13, 12);
        chkPhone2 = AddOption(grpContains, "fPhone2", UiText.FilterColumn14, 13);
        chkPhone3 = AddOption(grpContains, "fPhone3", UiText.FilterColumn15, 14);
        chkPhone4 = AddOption(grpContains, "fPhone4", UiText.FilterColumn16, 15);
        // 
        // grpEmpty
        // 
        grpEmpty.Location = new Point(11, 262);
        grpEmpty.Name = "grpEmpty";
        grpEmpty.Size = new Size(560, 140);
        grpEmpty.TabIndex = 3;
        grpEmpty.Text = "Remove rows whose column is empty";
        chkNoEmail = AddOption(grpEmpty, "fNoEmail", UiText.EmptyColumn1, 0);
        chkNoSecEmail = AddOption(grpEmpty, "fNoSecEmail", UiText.EmptyColumn2, 1);
        chkNoWebsite = AddOption(grpEmpty, "fNoWebsite", UiText.EmptyColumn3, 2);
        chkNoTwitter = AddOption(grpEmpty, "fNoTwitter", UiText.EmptyColumn4, 3);
        chkNoEmailSMTP = AddOption(grpEmpty, "fNoEmailSMTP", UiText.EmptyColumn5, 4);
        chkNoUsername = AddOption(grpEmpty, "fNoUsername", UiText.EmptyColumn6, 5);
        chkNoCustom1 = AddOption(grpEmpty, "fNoCustom1", UiText.EmptyColumn7, 6);
        chkNoCustom2 = AddOption(grpEmpty, "fNoCustom2", UiText.EmptyColumn8, 7);
        chkNoCustom3 = AddOption(grpEmpty, "fNoCustom3", UiText.EmptyColumn9, 8);
        chkNoCustom4 = AddOption(grpEmpty, "fNoCustom4", UiText.EmptyColumn10, 9);
        chkNoWorkEmail = AddOption(grpEmpty, "fNoWorkEmail", UiText.EmptyColumn11, 10);
        chkNoAddress = AddOption(grpEmpty, "fNoAddress", UiText.EmptyColumn12, 11);
        chkNoPhone1 = AddOption(grpEmpty, "fNoPhone1", UiText.EmptyColumn13, 12);
        chkNoPhone2 = AddOption(grpEmpty, "fNoPhone2", UiText.EmptyColumn14, 13);
        chkNoPhone3 = AddOption(grpEmpty, "fNoPhone3", UiText.EmptyColumn15, 14);
        chkNoPhone4 = AddOption(grpEmpty, "fNoPhone4", UiText.EmptyColumn16, 15);
        // 
        // btnOK
        // 
        btnOK.Location = new Point(302, 412);
        btnOK.Name = "btnOK";
        btnOK.Size = new Size(131, 35);
        btnOK.TabIndex = 4;
        btnOK.Text = "OK";
        btnOK.UseVisualStyleBackColor = true;
        btnOK.Click += new EventHandler(btnOK_Click);
        // 
        // btnCancel
        // 
        btnCancel.Location = new Point(440, 412);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new Size(131, 35);
        btnCancel.TabIndex = 5;
        btnCancel.Text = "Cancel";
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += new EventHandler(btnCancel_Click);
        // 
        // FilterDialog
        // 
        AutoScaleDimensions = new SizeF(96F, 96F);
        AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = Color.FromArgb(227, 252, 252);
        CancelButton = btnCancel;
        ClientSize = new Size(582, 457);
        Controls.Add(btnCancel);
        Controls.Add(btnOK);
        Controls.Add(grpEmpty);
        Controls.Add(grpContains);
        Controls.Add(txtTerms);
        Controls.Add(lblTerms);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "FilterDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Filter rows";
        Load += new EventHandler(FilterDialog_Load);
        ResumeLayout(false);
        PerformLayout();
    }

    private void FilterDialog_Load(object sender, EventArgs e)
    {
        Font = host.Font;
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
        localFilterText = txtTerms.Text;

        fCustom1 = chkCustom1.Checked;
        fEmail = chkEmail.Checked;
        fSecEmail = chkSecEmail.Checked;
        fEmailSMTP = chkEmailSMTP.Checked;
        fCustom2 = chkCustom2.Checked;
        fTwitter = chkTwitter.Checked;
        fCustom3 = chkCustom3.Checked;
        fWebsite = chkWebsite.Checked;
        fCustom4 = chkCustom4.Checked;
        fWorkEmail = chkWorkEmail.Checked;
        fUsername = chkUsername.Checked;
        fAddress = chkAddress.Checked;
        fPhone1 = chkPhone1.Checked;
        fPhone2 = chkPhone2.Checked;
        fPhone3 = chkPhone3.Checked;
        fPhone4 = chkPhone4.Checked;

        fNoEmail = chkNoEmail.Checked;
        fNoSecEmail = chkNoSecEmail.Checked;
        fNoWebsite = chkNoWebsite.Checked;
        fNoTwitter = chkNoTwitter.Checked;
        fNoEmailSMTP = chkNoEmailSMTP.Checked;
        fNoUsername = chkNoUsername.Checked;
        fNoCustom1 = chkNoCustom1.Checked;
        fNoCustom2 = chkNoCustom2.Checked;
        fNoCustom3 = chkNoCustom3.Checked;
        fNoCustom4 = chkNoCustom4.Checked;
        fNoWorkEmail = chkNoWorkEmail.Checked;
        fNoAddress = chkNoAddress.Checked;
        fNoPhone1 = chkNoPhone1.Checked;
        fNoPhone2 = chkNoPhone2.Checked;
        fNoPhone3 = chkNoPhone3.Checked;
        fNoPhone4 = chkNoPhone4.Checked;

        DialogResult = DialogResult.OK;
        Close();
    }
}
