using System;
using System.Drawing;
using System.Windows.Forms;

partial class UrlCollectorForm : Form
{
    private Label lblNote;
    private Button btnCancel;
    private Button btnOK;
    private Label lblWarning;
    private Label lblOfficialWebsite;
    private TextBox txtUrls;
    private Label lblFormatExample;
    private Label lblFormatTitle;
    private Label lblTipTitle;
    private Label lblTip;
    private Panel pnlMain;
    private Label lblCaptureUrlsHint;
    private Button btnSave;
    private Button btnFetchUrls;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UrlCollectorForm));
        lblNote = new System.Windows.Forms.Label();
        btnCancel = new System.Windows.Forms.Button();
        btnOK = new System.Windows.Forms.Button();
        lblWarning = new System.Windows.Forms.Label();
        lblOfficialWebsite = new System.Windows.Forms.Label();
        txtUrls = new System.Windows.Forms.TextBox();
        lblFormatExample = new System.Windows.Forms.Label();
        lblFormatTitle = new System.Windows.Forms.Label();
        lblTipTitle = new System.Windows.Forms.Label();
        lblTip = new System.Windows.Forms.Label();
        pnlMain = new System.Windows.Forms.Panel();
        btnSave = new System.Windows.Forms.Button();
        lblCaptureUrlsHint = new System.Windows.Forms.Label();
        btnFetchUrls = new Button();
        pnlMain.SuspendLayout();
        SuspendLayout();
        // 
        // lblNote
        // 
        lblNote.AutoSize = true;
        lblNote.Font = new System.Drawing.Font(UiText.enq, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        lblNote.ForeColor = Color.Black;
        lblNote.Location = new System.Drawing.Point(9, 29);
        lblNote.Name = UiText.ens;
        lblNote.Size = new System.Drawing.Size(672, 14);
        lblNote.TabIndex = 4;
        lblNote.Text = UiText.enu;
        // 
        // btnCancel
        // 
        btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        btnCancel.BackColor = Color.FromArgb(14, 139, 190);
        btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        btnCancel.Font = new System.Drawing.Font(UiText.enw, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        btnCancel.ForeColor = Color.White;
        btnCancel.Location = new System.Drawing.Point(667, 406);
        btnCancel.Name = UiText.eny;
        btnCancel.Size = new System.Drawing.Size(85, 32);
        btnCancel.TabIndex = 7;
        btnCancel.Text = UiText.eoa;
        btnCancel.UseVisualStyleBackColor = false;
        btnCancel.Click += new System.EventHandler(btnCancel_Click);
        // 
        // btnOK
        // 
        btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        btnOK.BackColor = Color.FromArgb(14, 139, 190);
        btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        btnOK.Font = new System.Drawing.Font(UiText.ᠾᙳ, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        btnOK.ForeColor = Color.White;
        btnOK.Location = new System.Drawing.Point(497, 406);
        btnOK.Name = UiText.eod;
        btnOK.Size = new System.Drawing.Size(163, 32);
        btnOK.TabIndex = 6;
        btnOK.Text = UiText.eof;
        btnOK.UseVisualStyleBackColor = false;
        btnOK.Click += new System.EventHandler(btnOK_Click);
        // 
        // lblWarning
        // 
        lblWarning.AutoSize = true;
        lblWarning.Font = new System.Drawing.Font(UiText.eoh, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        lblWarning.ForeColor = Color.Red;
        lblWarning.Location = new System.Drawing.Point(12, 7);
        lblWarning.Name = UiText.eoi;
        lblWarning.Size = new System.Drawing.Size(610, 14);
        lblWarning.TabIndex = 8;
        lblWarning.Text = UiText.eok;
        // 
        // lblOfficialWebsite
        // 
        lblOfficialWebsite.AutoSize = true;
        lblOfficialWebsite.Font = new System.Drawing.Font(UiText.eom, 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        lblOfficialWebsite.ForeColor = Color.Blue;
        lblOfficialWebsite.Location = new System.Drawing.Point(622, 7);
        lblOfficialWebsite.Name = UiText.eoo;
        lblOfficialWebsite.Size = new System.Drawing.Size(132, 14);
        lblOfficialWebsite.TabIndex = 9;
        lblOfficialWebsite.Text = UiText.ᠠᙳ;
        lblOfficialWebsite.Click += new System.EventHandler(lblOfficialWebsite_Click);
        // 
        // txtUrls
        // 
        txtUrls.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        txtUrls.Location = new System.Drawing.Point(12, 82);
        txtUrls.MaxLength = 932767;
        txtUrls.Multiline = true;
        txtUrls.Name = UiText.ᠢᙳ;
        txtUrls.ScrollBars = ScrollBars.Both;
        txtUrls.Size = new System.Drawing.Size(738, 259);
        txtUrls.TabIndex = 10;
        // 
        // lblFormatExample
        // 
        lblFormatExample.AutoSize = true;
        lblFormatExample.Font = new System.Drawing.Font(UiText.ᠤᙳ, 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
        lblFormatExample.ForeColor = Color.Blue;
        lblFormatExample.Location = new System.Drawing.Point(230, 53);
        lblFormatExample.Name = UiText.ᠦᙳ;
        lblFormatExample.Size = new System.Drawing.Size(181, 13);
        lblFormatExample.TabIndex = 11;
        lblFormatExample.Text = UiText.ᠨᙳ;
        // 
        // lblFormatTitle
        // 
        lblFormatTitle.AutoSize = true;
        lblFormatTitle.Font = new System.Drawing.Font(UiText.ᠪᙳ, 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
        lblFormatTitle.Location = new System.Drawing.Point(9, 53);
        lblFormatTitle.Name = UiText.ᠬᙳ;
        lblFormatTitle.Size = new System.Drawing.Size(220, 13);
        lblFormatTitle.TabIndex = 12;
        lblFormatTitle.Text = UiText.ᠮᙳ;
        // 
        // lblTipTitle
        // 
        lblTipTitle.AutoSize = true;
        lblTipTitle.Font = new System.Drawing.Font(UiText.ᠰᙳ, 9.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(178)));
        lblTipTitle.ForeColor = Color.Red;
        lblTipTitle.Location = new System.Drawing.Point(9, 357);
        lblTipTitle.Name = UiText.ᠲᙳ;
        lblTipTitle.Size = new System.Drawing.Size(48, 16);
        lblTipTitle.TabIndex = 13;
        lblTipTitle.Text = UiText.ᡂᙳ;
        // 
        // lblTip
        // 
        lblTip.AutoSize = true;
        lblTip.Location = new System.Drawing.Point(59, 359);
        lblTip.Name = UiText.ᡄᙳ;
        lblTip.Size = new System.Drawing.Size(289, 13);
        lblTip.TabIndex = 14;
        lblTip.Text = UiText.ᡆᙳ;
        // 
        // pnlMain
        // 
        pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        pnlMain.Controls.Add(btnFetchUrls);
        pnlMain.Controls.Add(btnSave);
        pnlMain.Controls.Add(lblCaptureUrlsHint);
        pnlMain.Controls.Add(lblNote);
        pnlMain.Controls.Add(btnCancel);
        pnlMain.Controls.Add(btnOK);
        pnlMain.Controls.Add(lblTipTitle);
        pnlMain.Controls.Add(lblTip);
        pnlMain.Controls.Add(lblWarning);
        pnlMain.Controls.Add(lblOfficialWebsite);
        pnlMain.Controls.Add(lblFormatTitle);
        pnlMain.Controls.Add(txtUrls);
        pnlMain.Controls.Add(lblFormatExample);
        pnlMain.Location = new System.Drawing.Point(3, 2);
        pnlMain.Name = UiText.ᡈᙳ;
        pnlMain.Size = new System.Drawing.Size(759, 446);
        pnlMain.TabIndex = 15;
        // 
        // btnSave
        // 
        btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        btnSave.BackColor = Color.FromArgb(14, 139, 190);
        btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        btnSave.Font = new System.Drawing.Font(UiText.ᡊᙳ, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        btnSave.ForeColor = Color.White;
        btnSave.Location = new System.Drawing.Point(367, 406);
        btnSave.Name = UiText.ᡘᙳ;
        btnSave.Size = new System.Drawing.Size(124, 32);
        btnSave.TabIndex = 17;
        btnSave.Text = UiText.ᡎᙳ;
        btnSave.UseVisualStyleBackColor = false;
        btnSave.Click += new System.EventHandler(btnSave_Click);
        // 
        // lblCaptureUrlsHint
        // 
        lblCaptureUrlsHint.AutoSize = true;
        lblCaptureUrlsHint.Font = new System.Drawing.Font(UiText.eop, 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(178)));
        lblCaptureUrlsHint.ForeColor = Color.Blue;
        lblCaptureUrlsHint.Location = new System.Drawing.Point(11, 65);
        lblCaptureUrlsHint.Name = UiText.ᡒᙳ;
        lblCaptureUrlsHint.Size = new System.Drawing.Size(735, 13);
        lblCaptureUrlsHint.TabIndex = 16;
        lblCaptureUrlsHint.Text = UiText.ᡔᙳ;
        lblCaptureUrlsHint.Visible = false;
        // 
        // btnFetchUrls
        // 
        btnFetchUrls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        btnFetchUrls.BackColor = Color.Gainsboro;
        btnFetchUrls.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
        btnFetchUrls.Font = new System.Drawing.Font(UiText.ᡖᙳ, 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        btnFetchUrls.ForeColor = Color.Black;
        btnFetchUrls.Location = new System.Drawing.Point(12, 406);
        btnFetchUrls.Name = UiText.ᡀᙳ;
        btnFetchUrls.Size = new System.Drawing.Size(227, 32);
        btnFetchUrls.TabIndex = 18;
        btnFetchUrls.Text = UiText.ᡚᙳ;
        btnFetchUrls.UseVisualStyleBackColor = false;
        btnFetchUrls.Click += new System.EventHandler(btnFetchUrls_Click);
        // 
        // UrlCollectorForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        BackColor = Color.FromArgb(185, 227, 249);
        ClientSize = new System.Drawing.Size(765, 454);
        Controls.Add(pnlMain);
        Icon = (Icon)resources.GetObject(UiText.ᡙᙳ);
        Name = UiText.ᡞᙳ;
        ShowInTaskbar = false;
        Text = UiText.ᡠᙳ;
        Load += new EventHandler(UrlCollectorForm_Load);
        pnlMain.ResumeLayout(false);
        pnlMain.PerformLayout();
        ResumeLayout(false);
    }

    #endregion
}
