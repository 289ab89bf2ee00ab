/*
 * The view in the main window's googlePanel: the settings as the window last saved them, the text
 * of its settings file, read again each time the view is shown. An unsaved window shows an empty
 * view.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

public partial class MainForm
{
    private class SettingsPanel : UserControl
    {
        private readonly MainForm owner;
        private readonly TextBox settingsTextBox;

        public SettingsPanel(MainForm owner)
        {
            this.owner = owner;
            settingsTextBox = new TextBox
            {
                Name = "settingsTextBox",
                Dock = DockStyle.Fill,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Font = new Font(FontFamily.GenericMonospace, 9f)
            };
            Controls.Add(settingsTextBox);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!Visible)
            {
                return;
            }
            string path = owner.DataFilePath(UiStrings.ReadUseProxyPath);
            settingsTextBox.Text = File.Exists(path) ? File.ReadAllText(path) : "";
        }
    }
}
