/*
 * A modal window that tells the result of an update check. The heading says whether a newer
 * version exists; below it stand the message (what the new version brings, or that there is no
 * update) and the notice text that the update server sent with it. The only button closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LinkedinLeadExtractor
{
    public class UpdateForm : Form
    {
        #region UIItems
        private System.ComponentModel.IContainer components = null;
        private Label lblHeading;
        private TextBox txtMessage;
        private Label lblNotice;
        private TextBox txtNotice;
        private Button btnClose;
        #endregion

        public UpdateForm(bool newer, string notice, string msg)
        {
            InitializeComponent();
            lblHeading.Text = newer ? "A newer version is available." : "You have the latest version.";
            txtMessage.Text = msg;
            txtNotice.Text = notice;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblHeading = new Label();
            txtMessage = new TextBox();
            lblNotice = new Label();
            txtNotice = new TextBox();
            btnClose = new Button();
            SuspendLayout();
            // 
            // lblHeading
            // 
            lblHeading.AutoSize = true;
            lblHeading.Font = new Font(Font, FontStyle.Bold);
            lblHeading.ForeColor = Color.Blue;
            lblHeading.Location = new Point(11, 9);
            lblHeading.Name = "lblHeading";
            lblHeading.TabIndex = 0;
            // 
            // txtMessage
            // 
            txtMessage.Location = new Point(11, 32);
            txtMessage.Multiline = true;
            txtMessage.Name = "txtMessage";
            txtMessage.ReadOnly = true;
            txtMessage.ScrollBars = ScrollBars.Vertical;
            txtMessage.TabStop = false;
            txtMessage.Size = new Size(400, 120);
            txtMessage.TabIndex = 1;
            // 
            // lblNotice
            // 
            lblNotice.AutoSize = true;
            lblNotice.ForeColor = Color.Blue;
            lblNotice.Location = new Point(11, 162);
            lblNotice.Name = "lblNotice";
            lblNotice.TabIndex = 2;
            lblNotice.Text = "Notice:";
            // 
            // txtNotice
            // 
            txtNotice.Location = new Point(11, 180);
            txtNotice.Multiline = true;
            txtNotice.Name = "txtNotice";
            txtNotice.ReadOnly = true;
            txtNotice.ScrollBars = ScrollBars.Vertical;
            txtNotice.TabStop = false;
            txtNotice.Size = new Size(400, 60);
            txtNotice.TabIndex = 3;
            // 
            // btnClose
            // 
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new Point(280, 252);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(131, 35);
            btnClose.TabIndex = 4;
            btnClose.Text = "OK";
            btnClose.UseVisualStyleBackColor = true;
            // 
            // UpdateForm
            // 
            AcceptButton = btnClose;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Color.FromArgb(227, 252, 252);
            CancelButton = btnClose;
            ClientSize = new Size(422, 297);
            Controls.Add(lblHeading);
            Controls.Add(txtMessage);
            Controls.Add(lblNotice);
            Controls.Add(txtNotice);
            Controls.Add(btnClose);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UpdateForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = UiText.ProductTitle;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
