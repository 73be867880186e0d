namespace SmartScreen {
  partial class frmSmartScreen {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing ) {
      if ( disposing && (components != null) ) {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.splitForm = new System.Windows.Forms.SplitContainer();
      this.grpTree = new System.Windows.Forms.GroupBox();
      this.treeEntities = new System.Windows.Forms.TreeView();
      this.grpScreenSize = new System.Windows.Forms.GroupBox();
      this.btnScreenSet = new System.Windows.Forms.Button();
      this.cmbOrientation = new System.Windows.Forms.ComboBox();
      this.label2 = new System.Windows.Forms.Label();
      this.numScreenY = new System.Windows.Forms.NumericUpDown();
      this.label1 = new System.Windows.Forms.Label();
      this.numScreenX = new System.Windows.Forms.NumericUpDown();
      this.chkFullScreen = new System.Windows.Forms.CheckBox();
      this.cmbScreenSize = new System.Windows.Forms.ComboBox();
      this.rdoScreenCustom = new System.Windows.Forms.RadioButton();
      this.rdoScreenPreset = new System.Windows.Forms.RadioButton();
      this.AGKpanel = new System.Windows.Forms.Panel();
      this.stsBar = new System.Windows.Forms.StatusStrip();
      this.stsLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.btnNewSprite = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.splitForm)).BeginInit();
      this.splitForm.Panel1.SuspendLayout();
      this.splitForm.Panel2.SuspendLayout();
      this.splitForm.SuspendLayout();
      this.grpTree.SuspendLayout();
      this.grpScreenSize.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numScreenY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.numScreenX)).BeginInit();
      this.stsBar.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitForm
      // 
      this.splitForm.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitForm.Location = new System.Drawing.Point(0, 0);
      this.splitForm.Name = "splitForm";
      // 
      // splitForm.Panel1
      // 
      this.splitForm.Panel1.Controls.Add(this.btnNewSprite);
      this.splitForm.Panel1.Controls.Add(this.grpTree);
      this.splitForm.Panel1.Controls.Add(this.grpScreenSize);
      // 
      // splitForm.Panel2
      // 
      this.splitForm.Panel2.Controls.Add(this.AGKpanel);
      this.splitForm.Panel2.Resize += new System.EventHandler(this.splitForm_Panel2_Resize);
      this.splitForm.Size = new System.Drawing.Size(1418, 647);
      this.splitForm.SplitterDistance = 250;
      this.splitForm.TabIndex = 0;
      // 
      // grpTree
      // 
      this.grpTree.BackColor = System.Drawing.Color.Transparent;
      this.grpTree.Controls.Add(this.treeEntities);
      this.grpTree.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.grpTree.Location = new System.Drawing.Point(3, 136);
      this.grpTree.Name = "grpTree";
      this.grpTree.Size = new System.Drawing.Size(244, 286);
      this.grpTree.TabIndex = 3;
      this.grpTree.TabStop = false;
      this.grpTree.Text = "Entities";
      // 
      // treeEntities
      // 
      this.treeEntities.BackColor = System.Drawing.Color.Black;
      this.treeEntities.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.treeEntities.Dock = System.Windows.Forms.DockStyle.Fill;
      this.treeEntities.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.treeEntities.LineColor = System.Drawing.Color.Red;
      this.treeEntities.Location = new System.Drawing.Point(3, 16);
      this.treeEntities.Name = "treeEntities";
      this.treeEntities.Size = new System.Drawing.Size(238, 267);
      this.treeEntities.TabIndex = 0;
      // 
      // grpScreenSize
      // 
      this.grpScreenSize.BackColor = System.Drawing.Color.Transparent;
      this.grpScreenSize.Controls.Add(this.btnScreenSet);
      this.grpScreenSize.Controls.Add(this.cmbOrientation);
      this.grpScreenSize.Controls.Add(this.label2);
      this.grpScreenSize.Controls.Add(this.numScreenY);
      this.grpScreenSize.Controls.Add(this.label1);
      this.grpScreenSize.Controls.Add(this.numScreenX);
      this.grpScreenSize.Controls.Add(this.chkFullScreen);
      this.grpScreenSize.Controls.Add(this.cmbScreenSize);
      this.grpScreenSize.Controls.Add(this.rdoScreenCustom);
      this.grpScreenSize.Controls.Add(this.rdoScreenPreset);
      this.grpScreenSize.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.grpScreenSize.Location = new System.Drawing.Point(0, 12);
      this.grpScreenSize.Name = "grpScreenSize";
      this.grpScreenSize.Size = new System.Drawing.Size(247, 118);
      this.grpScreenSize.TabIndex = 2;
      this.grpScreenSize.TabStop = false;
      this.grpScreenSize.Text = "Virtual Dimensions";
      // 
      // btnScreenSet
      // 
      this.btnScreenSet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnScreenSet.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.btnScreenSet.Location = new System.Drawing.Point(178, 81);
      this.btnScreenSet.Name = "btnScreenSet";
      this.btnScreenSet.Size = new System.Drawing.Size(57, 23);
      this.btnScreenSet.TabIndex = 9;
      this.btnScreenSet.Text = "Set";
      this.btnScreenSet.UseVisualStyleBackColor = true;
      this.btnScreenSet.Click += new System.EventHandler(this.btnScreenSet_Click);
      // 
      // cmbOrientation
      // 
      this.cmbOrientation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbOrientation.FormattingEnabled = true;
      this.cmbOrientation.Items.AddRange(new object[] {
            "Portrait",
            "Landscape"});
      this.cmbOrientation.Location = new System.Drawing.Point(158, 19);
      this.cmbOrientation.Name = "cmbOrientation";
      this.cmbOrientation.Size = new System.Drawing.Size(77, 21);
      this.cmbOrientation.TabIndex = 8;
      this.cmbOrientation.SelectedIndexChanged += new System.EventHandler(this.cmbOrientation_SelectedIndexChanged);
      // 
      // label2
      // 
      this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label2.AutoSize = true;
      this.label2.BackColor = System.Drawing.Color.Transparent;
      this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.label2.Location = new System.Drawing.Point(155, 57);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(17, 13);
      this.label2.TabIndex = 7;
      this.label2.Text = "Y:";
      // 
      // numScreenY
      // 
      this.numScreenY.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.numScreenY.Location = new System.Drawing.Point(178, 53);
      this.numScreenY.Maximum = new decimal(new int[] {
            1080,
            0,
            0,
            0});
      this.numScreenY.Minimum = new decimal(new int[] {
            240,
            0,
            0,
            0});
      this.numScreenY.Name = "numScreenY";
      this.numScreenY.Size = new System.Drawing.Size(57, 20);
      this.numScreenY.TabIndex = 6;
      this.numScreenY.Value = new decimal(new int[] {
            1080,
            0,
            0,
            0});
      this.numScreenY.ValueChanged += new System.EventHandler(this.numScreenY_ValueChanged);
      // 
      // label1
      // 
      this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.label1.AutoSize = true;
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.label1.Location = new System.Drawing.Point(78, 55);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(17, 13);
      this.label1.TabIndex = 5;
      this.label1.Text = "X:";
      // 
      // numScreenX
      // 
      this.numScreenX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.numScreenX.Location = new System.Drawing.Point(101, 53);
      this.numScreenX.Maximum = new decimal(new int[] {
            1920,
            0,
            0,
            0});
      this.numScreenX.Minimum = new decimal(new int[] {
            320,
            0,
            0,
            0});
      this.numScreenX.Name = "numScreenX";
      this.numScreenX.Size = new System.Drawing.Size(51, 20);
      this.numScreenX.TabIndex = 4;
      this.numScreenX.Value = new decimal(new int[] {
            1920,
            0,
            0,
            0});
      this.numScreenX.ValueChanged += new System.EventHandler(this.numScreenX_ValueChanged);
      // 
      // chkFullScreen
      // 
      this.chkFullScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.chkFullScreen.AutoSize = true;
      this.chkFullScreen.Checked = true;
      this.chkFullScreen.CheckState = System.Windows.Forms.CheckState.Checked;
      this.chkFullScreen.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.chkFullScreen.Location = new System.Drawing.Point(15, 85);
      this.chkFullScreen.Name = "chkFullScreen";
      this.chkFullScreen.Size = new System.Drawing.Size(76, 17);
      this.chkFullScreen.TabIndex = 3;
      this.chkFullScreen.Text = "FullScreen";
      this.chkFullScreen.UseVisualStyleBackColor = true;
      this.chkFullScreen.CheckedChanged += new System.EventHandler(this.chkFullScreen_CheckedChanged);
      // 
      // cmbScreenSize
      // 
      this.cmbScreenSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbScreenSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbScreenSize.FormattingEnabled = true;
      this.cmbScreenSize.Items.AddRange(new object[] {
            "1920x1080",
            "1600x900",
            "1440x900",
            "1280x800",
            "1280x720",
            "1024x768",
            "960x540",
            "854x480",
            "720x450",
            "640x480",
            "320x240",
            ""});
      this.cmbScreenSize.Location = new System.Drawing.Point(76, 19);
      this.cmbScreenSize.Name = "cmbScreenSize";
      this.cmbScreenSize.Size = new System.Drawing.Size(76, 21);
      this.cmbScreenSize.TabIndex = 2;
      this.cmbScreenSize.SelectedIndexChanged += new System.EventHandler(this.cmbScreenSize_SelectedIndexChanged);
      // 
      // rdoScreenCustom
      // 
      this.rdoScreenCustom.AutoSize = true;
      this.rdoScreenCustom.Checked = true;
      this.rdoScreenCustom.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.rdoScreenCustom.Location = new System.Drawing.Point(15, 53);
      this.rdoScreenCustom.Name = "rdoScreenCustom";
      this.rdoScreenCustom.Size = new System.Drawing.Size(60, 17);
      this.rdoScreenCustom.TabIndex = 1;
      this.rdoScreenCustom.TabStop = true;
      this.rdoScreenCustom.Text = "Custom";
      this.rdoScreenCustom.UseVisualStyleBackColor = true;
      this.rdoScreenCustom.CheckedChanged += new System.EventHandler(this.rdoScreenCustom_CheckedChanged);
      // 
      // rdoScreenPreset
      // 
      this.rdoScreenPreset.AutoSize = true;
      this.rdoScreenPreset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
      this.rdoScreenPreset.Location = new System.Drawing.Point(15, 19);
      this.rdoScreenPreset.Name = "rdoScreenPreset";
      this.rdoScreenPreset.Size = new System.Drawing.Size(55, 17);
      this.rdoScreenPreset.TabIndex = 0;
      this.rdoScreenPreset.Text = "Preset";
      this.rdoScreenPreset.UseVisualStyleBackColor = true;
      this.rdoScreenPreset.CheckedChanged += new System.EventHandler(this.rdoScreenPreset_CheckedChanged);
      // 
      // AGKpanel
      // 
      this.AGKpanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.AGKpanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.AGKpanel.Location = new System.Drawing.Point(14, 67);
      this.AGKpanel.Name = "AGKpanel";
      this.AGKpanel.Size = new System.Drawing.Size(1138, 458);
      this.AGKpanel.TabIndex = 2;
      this.AGKpanel.MouseEnter += new System.EventHandler(this.AGKpanel_MouseEnter);
      // 
      // stsBar
      // 
      this.stsBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stsLabel});
      this.stsBar.Location = new System.Drawing.Point(0, 625);
      this.stsBar.Name = "stsBar";
      this.stsBar.Size = new System.Drawing.Size(1418, 22);
      this.stsBar.TabIndex = 1;
      this.stsBar.Text = "statusStrip1";
      // 
      // stsLabel
      // 
      this.stsLabel.BackColor = System.Drawing.Color.Transparent;
      this.stsLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.stsLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.stsLabel.Name = "stsLabel";
      this.stsLabel.Size = new System.Drawing.Size(1403, 17);
      this.stsLabel.Spring = true;
      this.stsLabel.Text = "Starting";
      this.stsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // btnNewSprite
      // 
      this.btnNewSprite.Location = new System.Drawing.Point(81, 492);
      this.btnNewSprite.Name = "btnNewSprite";
      this.btnNewSprite.Size = new System.Drawing.Size(75, 23);
      this.btnNewSprite.TabIndex = 4;
      this.btnNewSprite.Text = "Sprite!";
      this.btnNewSprite.UseVisualStyleBackColor = true;
      this.btnNewSprite.Click += new System.EventHandler(this.btnNewSprite_Click);
      // 
      // frmSmartScreen
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Black;
      this.ClientSize = new System.Drawing.Size(1418, 647);
      this.Controls.Add(this.stsBar);
      this.Controls.Add(this.splitForm);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmSmartScreen";
      this.Text = "frmSmartScreen";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSmartScreen_FormClosing);
      this.Load += new System.EventHandler(this.frmSmartScreen_Load);
      this.ResizeEnd += new System.EventHandler(this.frmSmartScreen_ResizeEnd);
      this.splitForm.Panel1.ResumeLayout(false);
      this.splitForm.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitForm)).EndInit();
      this.splitForm.ResumeLayout(false);
      this.grpTree.ResumeLayout(false);
      this.grpScreenSize.ResumeLayout(false);
      this.grpScreenSize.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numScreenY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.numScreenX)).EndInit();
      this.stsBar.ResumeLayout(false);
      this.stsBar.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    public System.Threading.Thread AGKthread;
    public System.IntPtr agkHandle;
    public System.Diagnostics.Process pAGK;
    public int testVar;
    private System.Windows.Forms.SplitContainer splitForm;
    private System.Windows.Forms.Panel AGKpanel;
    private System.Windows.Forms.StatusStrip stsBar;
    private System.Windows.Forms.ToolStripStatusLabel stsLabel;
    private System.Windows.Forms.GroupBox grpScreenSize;
    private System.Windows.Forms.RadioButton rdoScreenCustom;
    private System.Windows.Forms.RadioButton rdoScreenPreset;
    private System.Windows.Forms.NumericUpDown numScreenY;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.NumericUpDown numScreenX;
    private System.Windows.Forms.CheckBox chkFullScreen;
    private System.Windows.Forms.ComboBox cmbScreenSize;
    private System.Windows.Forms.ComboBox cmbOrientation;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button btnScreenSet;
    private eScreenSetting iScreenSetting;
    private int iScreenWidth;
    private int iScreenHeight;
    private bool blnFullScreen;
    private bool blnIscreenDirty;
    private System.Windows.Forms.GroupBox grpTree;
    private System.Windows.Forms.TreeView treeEntities;
    private System.Windows.Forms.Button btnNewSprite;
  }
}
