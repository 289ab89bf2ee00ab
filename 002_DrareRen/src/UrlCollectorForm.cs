/*
 * A dialog where links are pasted, appended by the caller, or fetched from the owning CrawlerForm;
 * on OK they are filtered into CollectedUrls for the caller to read when the result is OK.
 * SetLabelMode switches between an explanatory layout and a capture layout, and one of its OK
 * captions makes OK close without filtering. On load the form reads a font name and size from the
 * crawler's settings, applies them to every control, then brings the inputs to the front. Save
 * writes the raw text box contents to a chosen file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Drawing.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using JsonTool;

public partial class UrlCollectorForm : Form
{
    #region UIItems

    /// <summary>
    /// Cleared and refilled on each filtering OK click, and it holds only trimmed links that
    /// matched the pattern.
    /// </summary>
    public List<string> CollectedUrls = new List<string>();

    /// <summary>
    /// Used by Load for settings and by the fetch button, so it must not be null.
    /// </summary>
    private CrawlerForm crawler;

    #endregion

    #region 重写控件

    public UrlCollectorForm(CrawlerForm p)
    {
        InitializeComponent();
        crawler = p;
    }

    #endregion

    #region 自定义方法

    /// <summary>
    /// Shared by all instances; RemoveMatches deletes every match of this pattern from a string.
    /// </summary>
    private static Regex urlCleanupRegex = new Regex(UiText.ᡢᙳ);

    public static string RemoveMatches(string strURL)
    {
        return urlCleanupRegex.Replace(strURL, "");
    }

    public void AppendUrl(string url)
    {
        // Appends with no separator, so the caller must include one if the links are to split
        // apart on OK.
        txtUrls.Text += url;
    }

    #endregion

    #region 事件响应

    private void btnOK_Click(object sender, EventArgs e)
    {
        // When the button shows this caption, OK closes at once and leaves CollectedUrls
        // unchanged.
        if (btnOK.Text == UiText.ហᙳ)
        {
            //取消
            DialogResult = DialogResult.OK;
            Close();
            return;
        }

        var txtCaptureUrls = txtUrls.Text.Trim();

        if (txtCaptureUrls.Length <= 0)
        {
            MessageBox.Show(UiText.អᙳ);
            return;
        }
        //拆分网址
        var arrUrls = Regex.Replace(txtCaptureUrls, UiText.ឤᙳ, " ")
            .Split(' ')
            .Where(webUri => webUri.Trim().Length > 3);

        CollectedUrls.Clear();
        foreach (var webUri in arrUrls)
        {
            try
            {
                //超过1000条记录提示
                if (CollectedUrls.Count > 1000)
                {
                    var dr = MessageBox.Show(UiText.ឦᙳ, UiText.ឨᙳ, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dr == DialogResult.No)
                    {
                        Close();
                        return;
                    }
                    break;
                }

                // A piece containing neither UiText.ឪᙳ nor UiText.ឬᙳ gets UiText.ឮᙳ put in front
                // of it. A piece containing either one is kept as it is.
                var strUrl = (!webUri.Contains(UiText.ឪᙳ) &&
                              !webUri.Contains(UiText.ឬᙳ))
                    ? UiText.ឮᙳ + webUri
                    : webUri;

                //只保留匹配的网址
                var match = Regex.Match(strUrl.Trim(), UiText.ឰᙳ);

                // Pieces that fail pattern UiText.ឰᙳ are skipped without any message.
                if (!match.Success) continue;

                CollectedUrls.Add(strUrl.Trim());
            }
            catch
            {

            }
        }

        // If nothing survives filtering, the dialog stays open and shows UiText.ឲᙳ.
        if (CollectedUrls.Count > 0)
        {
            DialogResult = DialogResult.OK;
            Close();
            return;
        }

        MessageBox.Show(UiText.ឲᙳ);
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        // DialogResult is not set here, so a modal caller sees Cancel.
        Close();
    }

    private void lblOfficialWebsite_Click(object sender, EventArgs e)
    {
        Process.Start(UiText.els);
    }

    #endregion

    /// <summary>
    /// With showLbl true the explanatory labels are shown and the capture hint is hidden; with
    /// false this is reversed, and the title and OK caption change too.
    /// </summary>
    public void SetLabelMode(bool showLbl = true)
    {
        Text = showLbl ? UiText.elw : UiText.elu;

        btnOK.Text = showLbl ? UiText.ema : UiText.ely;

        lblWarning.Visible = showLbl;
        lblOfficialWebsite.Visible = showLbl;
        lblNote.Visible = showLbl;
        lblFormatTitle.Visible = showLbl;
        lblFormatExample.Visible = showLbl;
        lblTipTitle.Visible = showLbl;
        lblTip.Visible = showLbl;

        lblCaptureUrlsHint.Visible = !showLbl;
    }

    private void btnSave_Click(object sender, EventArgs e)
    {
        try
        {
            var saveFileDialog1 = new SaveFileDialog
            {
                Filter = UiText.emc,
                FilterIndex = 0,
                RestoreDirectory = true
            };

            if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;

            using (var sw = new StreamWriter(File.Open(saveFileDialog1.FileName.Trim(), FileMode.Create), Encoding.UTF8))
            {
                // File.Open with Create has already run, so the chosen file exists, empty, even
                // when its name does not end in UiText.eme (compared in lower case) and no text is
                // written.
                if (saveFileDialog1.FileName.ToLower().EndsWith(UiText.eme))
                {
                    sw.Write(txtUrls.Text);
                    sw.Close();
                }
            }
        }
        catch
        {

        }

    }

    /// <summary>
    /// Visits child controls before testing the parent, then raises each TextBox, RichTextBox and
    /// ComboBox within its parent's z-order.
    /// </summary>
    private void BringInputsToFront(Control.ControlCollection controls)
    {
        foreach (Control c in controls)
        {

            if (c.Controls != null) BringInputsToFront(c.Controls);
            if (c == null) continue;
            if (c is TextBox || c is RichTextBox || c is ComboBox) c.BringToFront();
        }
    }

    /// <summary>
    /// Recursively gives each control the new family and size while keeping its own style; the
    /// first exception stops the walk and shows the stack trace and source.
    /// </summary>
    public static void ApplyFont(Control.ControlCollection ctrls, string fontName, float fontSize)
    {
        try
        {
            foreach (Control ctrl in ctrls)
            {
                if (ctrl.Controls != null) ApplyFont(ctrl.Controls, fontName, fontSize);
                if (ctrl == null) continue;
                ctrl.Font = new Font(fontName, fontSize, ctrl.Font.Style);
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(UiText.emg + ex.StackTrace + UiText.emi + ex.Source);
        }

    }

    private void UrlCollectorForm_Load(object sender, EventArgs e)
    {
        try
        {
            var font = crawler.ReadSetting(UiText.emk, UiText.eml, "", 200, CrawlerForm.GetDataFilePath(UiText.emn));

            // An empty font name means no setting was found, so the designer fonts stay.
            if (font != "")
            {
                // The size defaults to "8" and is parsed with the invariant culture, so a value
                // like "9.5" needs a dot.
                var fontSize = crawler.ReadSetting(UiText.emp, UiText.emr, "8", 100, CrawlerForm.GetDataFilePath(UiText.emt));

                ApplyFont(Controls, font, float.Parse(fontSize, NumberFormatInfo.InvariantInfo));
            }

            BringInputsToFront(Controls);
        }
        catch (Exception ex)
        {
            MessageBox.Show(UiText.enm + ex.StackTrace + UiText.eno + ex.Source);
        }
    }

    private void btnFetchUrls_Click(object sender, EventArgs e)
    {
        try
        {
            // Replaces the whole text with what the crawler returns; if that throws, the text
            // stays unchanged.
            txtUrls.Text = crawler.CollectMatchedLinks();
        }
        catch
        {
        }
    }
}
