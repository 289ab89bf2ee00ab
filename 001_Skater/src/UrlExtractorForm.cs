/*
 * Turns pasted text into a deduplicated list of page addresses in the public Results list, which
 * the caller reads after the dialog closes with OK. ExtractButton_Click trims and splits the
 * input, then sends each entry down one branch, chosen first by the two checkboxes and then by
 * which marker substring the entry contains. Each branch builds a full address, using StripPrefix
 * where only a bare name is wanted. Results is cleared at the start of every run, so it only ever
 * holds the latest extraction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

public class UrlExtractorForm : Form
{
    /// <summary>
    /// Compiled once and shared by all instances; StripPrefix removes every match of it, not only a
    /// leading one.
    /// </summary>
    private static Regex PrefixRegex = new Regex(UiStrings.ᙙᙎ);

    private IContainer components;

    private Label instructionLabel;
    private Button closeButton;
    private Button extractButton;
    private Label warningLabel;
    private Label helpLinkLabel;
    private TextBox inputTextBox;
    private Label exampleLabel;
    private Label exampleCaptionLabel;
    private CheckBox buildFromNamesCheckBox;
    private CheckBox alternateUrlCheckBox;

    /// <summary>
    /// Keeps insertion order with no duplicates, because every branch checks Contains before
    /// calling Add.
    /// </summary>
    public List<string> Results = new List<string>();

    public UrlExtractorForm()
    {
        InitializeComponent();
    }

    public static string StripPrefix(string strURL)
    {
        return PrefixRegex.Replace(strURL, "");
    }

    private void ExtractButton_Click(object sender, EventArgs e)
    {
        string text = inputTextBox.Text.Trim();

        // Because of the Trim above, input made only of whitespace also gets this message.
        if (text.Length <= 0)
        {
            MessageBox.Show(UiStrings.ᤔᙍ);
            return;
        }

        // Every match of the UiStrings pattern becomes a space before splitting, so runs of
        // separators leave empty entries, which the Length > 3 filter below drops.
        string[] array = Regex.Replace(text, UiStrings.ᤖᙍ, " ").Split(' ');
        Results.Clear();

        foreach (string text2 in array.Where(delegate (string webUri)
        {
            return webUri.Trim().Length > 3;
        }))
        {
            try
            {
                // The check runs before adding, so it trips once 1001 entries are held. Answering
                // No closes the dialog without setting DialogResult to OK; answering Yes keeps
                // those 1001 entries and stops reading.
                if (Results.Count > 1000)
                {
                    if (MessageBox.Show(UiStrings.ᤀᙍ, UiStrings.ᤚᙍ, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        Close();
                        return;
                    }

                    break;
                }

                // Entries of exactly four characters pass the filter above but are skipped here.
                if (text2 != null && text2.Length >= 5)
                {
                    // The alternate option takes precedence over building from names. Every branch
                    // ends in continue, so each entry yields at most one result.
                    if (alternateUrlCheckBox.Checked)
                    {
                        // The UiStrings prefix is added only when neither marker is present. The
                        // result is then kept only if it matches the pattern and contains the
                        // required substring.
                        string text3 = (!text2.Contains(UiStrings.ᤙᙍ) && !text2.Contains(UiStrings.ᤞᙍ)) ? (UiStrings.bzh + text2) : text2;
                        if (!Regex.Match(text3.Trim(), UiStrings.bzj).Success)
                        {
                            continue;
                        }

                        if (text3.Contains(UiStrings.bzl))
                        {
                            string item = text3.Trim();
                            if (!Results.Contains(item)) Results.Add(item);
                        }

                        continue;
                    }

                    if (buildFromNamesCheckBox.Checked)
                    {
                        // This branch treats any entry as a name, so the marker-based branches
                        // below never run while this box is checked, and it starts checked.
                        string text4 = StripPrefix(text2);
                        if (text4.Length > 0)
                        {
                            string item2 = UiStrings.bzn + text4 + "/";
                            if (!Results.Contains(item2.Trim()))
                            {
                                Results.Add(item2.Trim());
                            }
                        }

                        continue;
                    }

                    if (text2.Contains(UiStrings.bzp))
                    {
                        // Four substrings are removed, then the text is cut at the first '&', so
                        // "abc&x=1" keeps "abc". An empty remainder adds nothing.
                        string text5 = text2.Replace(UiStrings.bzr, "").Replace(UiStrings.bzt, "").Replace(UiStrings.bzv, "").Replace(UiStrings.bzx, "");
                        string text6 = text5.Contains("&") ? text5.Substring(0, text5.IndexOf('&')) : text5;
                        if (text6.Length > 0)
                        {
                            string item3 = UiStrings.bzz + text6 + "/";
                            if (!Results.Contains(item3.Trim()))
                            {
                                Results.Add(item3.Trim());
                            }
                        }

                        continue;
                    }

                    if (text2.Contains(UiStrings.cab))
                    {
                        string text7 = StripPrefix(text2);
                        if (text7.Length > 0)
                        {
                            string item4 = UiStrings.cad + text7 + "/";
                            if (!Results.Contains(item4.Trim()))
                            {
                                Results.Add(item4.Trim());
                            }
                        }

                        continue;
                    }

                    // Fallback for entries with no marker: the same prefix, pattern and substring
                    // steps as the alternate branch, but using its own strings.
                    string text8 = (!text2.Contains(UiStrings.caf) && !text2.Contains(UiStrings.cah)) ? (UiStrings.caj + text2) : text2;
                    if (!Regex.Match(text8.Trim(), UiStrings.ᥘᙍ).Success)
                    {
                        continue;
                    }

                    if (text8.Contains(UiStrings.cam))
                    {
                        string item5 = text8.Trim();
                        if (!Results.Contains(item5))
                        {
                            Results.Add(item5);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        // OK is set only when at least one entry was built; otherwise the dialog stays open so the
        // user can edit the input.
        if (Results.Count > 0)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
        else
        {
            MessageBox.Show(UiStrings.can);
        }
    }

    private void CloseButton_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void HelpLinkLabel_Click(object sender, EventArgs e)
    {
        // Hands the UiStrings target to the shell, which opens it with the default handler.
        Process.Start(UiStrings.ᥒᙍ);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Both buttons are anchored bottom-right so they stay in the corner when the dialog is
    /// resized.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UrlExtractorForm));
        instructionLabel = new Label();
        closeButton = new Button();
        extractButton = new Button();
        warningLabel = new Label();
        helpLinkLabel = new Label();
        inputTextBox = new TextBox();
        exampleLabel = new Label();
        exampleCaptionLabel = new Label();
        buildFromNamesCheckBox = new CheckBox();
        alternateUrlCheckBox = new CheckBox();
        SuspendLayout();
        instructionLabel.AutoSize = true;
        instructionLabel.Font = new Font(UiStrings.ᥔᙍ, 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        instructionLabel.ForeColor = Color.Black;
        instructionLabel.Location = new Point(12, 33);
        instructionLabel.Name = UiStrings.ᥖᙍ;
        instructionLabel.Size = new Size(672, 14);
        instructionLabel.TabIndex = 4;
        instructionLabel.Text = UiStrings.cao;
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        closeButton.BackColor = Color.FromArgb(14, 139, 190);
        closeButton.FlatStyle = FlatStyle.Popup;
        closeButton.Font = new Font(UiStrings.ᥚᙍ, 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        closeButton.ForeColor = Color.White;
        closeButton.Location = new Point(626, 345);
        closeButton.Name = UiStrings.ᥙᙍ;
        closeButton.Size = new Size(133, 38);
        closeButton.TabIndex = 7;
        closeButton.Text = UiStrings.ᥞᙍ;
        closeButton.UseVisualStyleBackColor = false;
        closeButton.Click += CloseButton_Click;
        extractButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        extractButton.BackColor = Color.FromArgb(14, 139, 190);
        extractButton.FlatStyle = FlatStyle.Popup;
        extractButton.Font = new Font(UiStrings.ᥠᙍ, 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        extractButton.ForeColor = Color.White;
        extractButton.Location = new Point(472, 345);
        extractButton.Name = UiStrings.ᥢᙍ;
        extractButton.Size = new Size(133, 38);
        extractButton.TabIndex = 6;
        extractButton.Text = UiStrings.ᥤᙍ;
        extractButton.UseVisualStyleBackColor = false;
        extractButton.Click += ExtractButton_Click;
        warningLabel.AutoSize = true;
        warningLabel.Font = new Font(UiStrings.ᥦᙍ, 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        warningLabel.ForeColor = Color.Red;
        warningLabel.Location = new Point(15, 11);
        warningLabel.Name = UiStrings.ᥨᙍ;
        warningLabel.Size = new Size(610, 14);
        warningLabel.TabIndex = 8;
        warningLabel.Text = UiStrings.ᥪᙍ;
        helpLinkLabel.AutoSize = true;
        helpLinkLabel.Font = new Font(UiStrings.ᥬᙍ, 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        helpLinkLabel.ForeColor = Color.Blue;
        helpLinkLabel.Location = new Point(625, 11);
        helpLinkLabel.Name = UiStrings.caq;
        helpLinkLabel.Size = new Size(132, 14);
        helpLinkLabel.TabIndex = 9;
        helpLinkLabel.Text = UiStrings.ᥰᙍ;
        helpLinkLabel.Click += HelpLinkLabel_Click;
        inputTextBox.BorderStyle = BorderStyle.FixedSingle;
        inputTextBox.Location = new Point(15, 76);
        inputTextBox.Multiline = true;
        inputTextBox.Name = UiStrings.ᥲᙍ;
        inputTextBox.ScrollBars = ScrollBars.Both;
        inputTextBox.Size = new Size(738, 219);
        inputTextBox.TabIndex = 10;
        exampleLabel.AutoSize = true;
        exampleLabel.Font = new Font(UiStrings.ᙂᙎ, 8.25f, FontStyle.Regular, GraphicsUnit.Point, 178);
        exampleLabel.ForeColor = Color.Blue;
        exampleLabel.Location = new Point(193, 57);
        exampleLabel.Name = UiStrings.ᙄᙎ;
        exampleLabel.Size = new Size(223, 13);
        exampleLabel.TabIndex = 11;
        exampleLabel.Text = UiStrings.ᙆᙎ;
        exampleCaptionLabel.AutoSize = true;
        exampleCaptionLabel.Font = new Font(UiStrings.ᙈᙎ, 8.25f, FontStyle.Bold, GraphicsUnit.Point, 178);
        exampleCaptionLabel.Location = new Point(12, 57);
        exampleCaptionLabel.Name = UiStrings.ᙊᙎ;
        exampleCaptionLabel.Size = new Size(181, 13);
        exampleCaptionLabel.TabIndex = 12;
        exampleCaptionLabel.Text = UiStrings.ᙘᙎ;
        buildFromNamesCheckBox.AutoSize = true;
        buildFromNamesCheckBox.Checked = true;
        buildFromNamesCheckBox.CheckState = CheckState.Checked;
        buildFromNamesCheckBox.Location = new Point(15, 301);
        buildFromNamesCheckBox.Name = UiStrings.ᙎᙎ;
        buildFromNamesCheckBox.Size = new Size(666, 17);
        buildFromNamesCheckBox.TabIndex = 13;
        buildFromNamesCheckBox.Text = UiStrings.ᙾᙎ;
        buildFromNamesCheckBox.UseVisualStyleBackColor = true;
        alternateUrlCheckBox.AutoSize = true;
        alternateUrlCheckBox.Location = new Point(15, 322);
        alternateUrlCheckBox.Name = UiStrings.ᙒᙎ;
        alternateUrlCheckBox.Size = new Size(284, 17);
        alternateUrlCheckBox.TabIndex = 14;
        alternateUrlCheckBox.Text = UiStrings.ᙔᙎ;
        alternateUrlCheckBox.UseVisualStyleBackColor = true;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        BackColor = Color.FromArgb(185, 227, 249);
        base.ClientSize = new Size(765, 395);
        base.Controls.Add(alternateUrlCheckBox);
        base.Controls.Add(buildFromNamesCheckBox);
        base.Controls.Add(exampleCaptionLabel);
        base.Controls.Add(exampleLabel);
        base.Controls.Add(inputTextBox);
        base.Controls.Add(helpLinkLabel);
        base.Controls.Add(warningLabel);
        base.Controls.Add(closeButton);
        base.Controls.Add(extractButton);
        base.Controls.Add(instructionLabel);
        Icon = (Icon)resources.GetObject(UiStrings.ᙖᙎ);
        Name = UiStrings.ᙀᙎ;
        Text = UiStrings.ᙚᙎ;
        ResumeLayout(performLayout: false);
        PerformLayout();
    }
}
