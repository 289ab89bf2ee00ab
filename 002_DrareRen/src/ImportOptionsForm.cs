/*
 * A modal dialog that collects pasted text and two dropdown choices, then returns them through
 * public fields once it closes with OK. Before showing it, the caller fills the column list with
 * SetColumns or empties it with ClearColumns. The caller then reads SelectedTypeIndex,
 * SelectedColumnIndex and InputText only when the result is OK. After Cancel those fields keep
 * whatever values they held before.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using JsonTool;

public class ImportOptionsForm : Form
{
    #region UIItems
    public int SelectedTypeIndex;//搜索内容的key索引
    public int SelectedColumnIndex;//搜索内容的key索引
    public string InputText;//按key搜索的内容

    private System.ComponentModel.IContainer components = null;
    private RichTextBox txtInput;
    private Label lblInput;
    private Label lblType;
    private ComboBox cboType;
    private Label lblColumn;
    private ComboBox cboColumn;
    private Button btnOK;
    private Button btnCancel;
    #endregion

    #region 重写控件

    public ImportOptionsForm()
    {
        InitializeComponent();
        // The type list always holds these four entries in this order, so SelectedTypeIndex ranges
        // from 0 to 3.
        cboType.Items.Add(UiText.bpn);
        cboType.Items.Add(UiText.bpp);
        cboType.Items.Add(UiText.bpr);
        cboType.Items.Add(UiText.bpt);

        cboType.SelectedIndex = 0;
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
        txtInput = new RichTextBox();
        lblInput = new Label();
        lblType = new Label();
        cboType = new ComboBox();
        lblColumn = new Label();
        cboColumn = new ComboBox();
        btnOK = new Button();
        btnCancel = new Button();
        SuspendLayout();
        // 
        // txtInput
        // 
        txtInput.BorderStyle = BorderStyle.FixedSingle;
        txtInput.Location = new Point(11, 20);
        txtInput.Name = UiText.bpy;
        txtInput.Size = new Size(400, 133);
        txtInput.TabIndex = 0;
        txtInput.Text = "";
        // 
        // lblInput
        // 
        lblInput.AutoSize = true;
        lblInput.ForeColor = Color.Blue;
        lblInput.Location = new Point(11, 5);
        lblInput.Name = UiText.bqa;
        lblInput.Size = new Size(143, 13);
        lblInput.TabIndex = 1;
        lblInput.Text = UiText.bqc;
        // 
        // lblType
        // 
        lblType.AutoSize = true;
        lblType.ForeColor = Color.Blue;
        lblType.Location = new Point(11, 169);
        lblType.Name = UiText.bqe;
        lblType.Size = new Size(89, 13);
        lblType.TabIndex = 2;
        lblType.Text = UiText.bqg;
        // 
        // cboType
        // 
        cboType.DropDownStyle = ComboBoxStyle.DropDownList;
        cboType.FormattingEnabled = true;
        cboType.Location = new Point(11, 185);
        cboType.Name = UiText.bqi;
        cboType.Size = new Size(400, 21);
        cboType.TabIndex = 3;
        // 
        // lblColumn
        // 
        lblColumn.AutoSize = true;
        lblColumn.ForeColor = Color.Blue;
        lblColumn.Location = new Point(11, 223);
        lblColumn.Name = UiText.bqk;
        lblColumn.Size = new Size(149, 13);
        lblColumn.TabIndex = 4;
        lblColumn.Text = UiText.ᠾᙘ;
        // 
        // cboColumn
        // 
        cboColumn.DropDownStyle = ComboBoxStyle.DropDownList;
        cboColumn.FormattingEnabled = true;
        cboColumn.Location = new Point(11, 239);
        cboColumn.Name = UiText.bqn;
        cboColumn.Size = new Size(400, 21);
        cboColumn.TabIndex = 5;
        // 
        // btnOK
        // 
        btnOK.Location = new Point(131, 273);
        btnOK.Name = UiText.bqp;
        btnOK.Size = new Size(131, 35);
        btnOK.TabIndex = 6;
        btnOK.Text = UiText.bqr;
        btnOK.UseVisualStyleBackColor = true;
        btnOK.Click += new EventHandler(btnOK_Click);
        // 
        // btnCancel
        // 
        btnCancel.Location = new Point(280, 273);
        btnCancel.Name = UiText.bqs;
        btnCancel.Size = new Size(131, 35);
        btnCancel.TabIndex = 7;
        btnCancel.Text = UiText.bqu;
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += new EventHandler(btnCancel_Click);
        // 
        // ImportOptionsForm
        // 
        AutoScaleDimensions = new SizeF(96F, 96F);
        AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = Color.FromArgb(227, 252, 252);
        ClientSize = new Size(422, 317);
        ControlBox = false;
        Controls.Add(btnCancel);
        Controls.Add(btnOK);
        Controls.Add(cboColumn);
        Controls.Add(lblColumn);
        Controls.Add(cboType);
        Controls.Add(lblType);
        Controls.Add(lblInput);
        Controls.Add(txtInput);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = UiText.bqw;
        ShowIcon = false;
        ShowInTaskbar = false;
        SizeGripStyle = SizeGripStyle.Hide;
        StartPosition = FormStartPosition.CenterParent;
        Text = UiText.bqy;
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    #region 事件响应

    //取消
    private void btnCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    //确定
    private void btnOK_Click(object sender, EventArgs e)
    {
        // Input that is empty or only whitespace leaves the dialog open and shows no message.
        if (txtInput.Text.Trim().Length <= 0)
            return;

        //搜索内容的索引
        SelectedTypeIndex = cboType.SelectedIndex;
        // Index 0 is the entry SetColumns adds first, so caller-supplied names start at index 1;
        // the index is -1 when no columns were set.
        SelectedColumnIndex = cboColumn.SelectedIndex;
        // The text is stored untrimmed, unlike the check above.
        InputText = txtInput.Text;

        DialogResult = DialogResult.OK;
        Close();
    }
    #endregion

    public void SetColumns(List<string> colsList)
    {
        //移除默认项后将获取的Key值添加到下拉列表中以供选择

        cboColumn.Items.Remove(UiText.bpv);

        cboColumn.Items.Add(UiText.bpw);

        cboColumn.SelectedIndex = 0;

        foreach (var c in colsList)
        {
            cboColumn.Items.Add(c);
        }
    }

    public void ClearColumns()
    {
        cboColumn.Items.Clear();
    }
}
