namespace CodeTracker
{
    partial class CodeUI
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.cbCategory = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.ckResetAll = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbSettingsName = new System.Windows.Forms.Label();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.overrideRefPriSysClassToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.overrideRefCompClassToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.overrideRefPriSysCompToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.resetSysNo1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetSysNo2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetCompOccNoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetCompNo1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetCompNo2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAnalyze = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Category or filter";
            // 
            // cbCategory
            // 
            this.cbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCategory.FormattingEnabled = true;
            this.cbCategory.Location = new System.Drawing.Point(110, 12);
            this.cbCategory.Name = "cbCategory";
            this.cbCategory.Size = new System.Drawing.Size(250, 21);
            this.cbCategory.TabIndex = 1;
            this.cbCategory.SelectedIndexChanged += new System.EventHandler(this.cbCategory_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(375, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Mode";
            // 
            // cbMode
            // 
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Location = new System.Drawing.Point(415, 12);
            this.cbMode.Name = "cbMode";
            this.cbMode.Size = new System.Drawing.Size(130, 21);
            this.cbMode.TabIndex = 3;
            // 
            // ckResetAll
            // 
            this.ckResetAll.AutoSize = true;
            this.ckResetAll.Location = new System.Drawing.Point(560, 14);
            this.ckResetAll.Name = "ckResetAll";
            this.ckResetAll.Size = new System.Drawing.Size(120, 17);
            this.ckResetAll.TabIndex = 4;
            this.ckResetAll.Text = "Reset all numbers";
            this.ckResetAll.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Settings:";
            // 
            // lbSettingsName
            // 
            this.lbSettingsName.AutoSize = true;
            this.lbSettingsName.Location = new System.Drawing.Point(110, 42);
            this.lbSettingsName.Name = "lbSettingsName";
            this.lbSettingsName.Size = new System.Drawing.Size(0, 13);
            this.lbSettingsName.TabIndex = 6;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
            this.dataGridView1.Location = new System.Drawing.Point(12, 64);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.Size = new System.Drawing.Size(860, 440);
            this.dataGridView1.TabIndex = 7;
            this.dataGridView1.SelectionChanged += new System.EventHandler(this.dataGridView1_SelectionChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.overrideRefPriSysClassToolStripMenuItem,
            this.overrideRefCompClassToolStripMenuItem,
            this.overrideRefPriSysCompToolStripMenuItem,
            this.toolStripSeparator1,
            this.resetSysNo1ToolStripMenuItem,
            this.resetSysNo2ToolStripMenuItem,
            this.resetCompOccNoToolStripMenuItem,
            this.resetCompNo1ToolStripMenuItem,
            this.resetCompNo2ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(230, 186);
            // 
            // overrideRefPriSysClassToolStripMenuItem
            // 
            this.overrideRefPriSysClassToolStripMenuItem.Name = "overrideRefPriSysClassToolStripMenuItem";
            this.overrideRefPriSysClassToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.overrideRefPriSysClassToolStripMenuItem.Text = "Override system class";
            this.overrideRefPriSysClassToolStripMenuItem.Click += new System.EventHandler(this.overrideRefPriSysClassToolStripMenuItem_Click);
            // 
            // overrideRefCompClassToolStripMenuItem
            // 
            this.overrideRefCompClassToolStripMenuItem.Name = "overrideRefCompClassToolStripMenuItem";
            this.overrideRefCompClassToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.overrideRefCompClassToolStripMenuItem.Text = "Override component class";
            this.overrideRefCompClassToolStripMenuItem.Click += new System.EventHandler(this.overrideRefCompClassToolStripMenuItem_Click);
            // 
            // overrideRefPriSysCompToolStripMenuItem
            // 
            this.overrideRefPriSysCompToolStripMenuItem.Name = "overrideRefPriSysCompToolStripMenuItem";
            this.overrideRefPriSysCompToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.overrideRefPriSysCompToolStripMenuItem.Text = "Override system component";
            this.overrideRefPriSysCompToolStripMenuItem.Click += new System.EventHandler(this.overrideRefPriSysCompToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(226, 6);
            // 
            // resetSysNo1ToolStripMenuItem
            // 
            this.resetSysNo1ToolStripMenuItem.Name = "resetSysNo1ToolStripMenuItem";
            this.resetSysNo1ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.resetSysNo1ToolStripMenuItem.Text = "Reset system number 1";
            this.resetSysNo1ToolStripMenuItem.Click += new System.EventHandler(this.resetSysNo1ToolStripMenuItem_Click);
            // 
            // resetSysNo2ToolStripMenuItem
            // 
            this.resetSysNo2ToolStripMenuItem.Name = "resetSysNo2ToolStripMenuItem";
            this.resetSysNo2ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.resetSysNo2ToolStripMenuItem.Text = "Reset system number 2";
            this.resetSysNo2ToolStripMenuItem.Click += new System.EventHandler(this.resetSysNo2ToolStripMenuItem_Click);
            // 
            // resetCompOccNoToolStripMenuItem
            // 
            this.resetCompOccNoToolStripMenuItem.Name = "resetCompOccNoToolStripMenuItem";
            this.resetCompOccNoToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.resetCompOccNoToolStripMenuItem.Text = "Reset component occurrence number";
            this.resetCompOccNoToolStripMenuItem.Click += new System.EventHandler(this.resetCompOccNoToolStripMenuItem_Click);
            // 
            // resetCompNo1ToolStripMenuItem
            // 
            this.resetCompNo1ToolStripMenuItem.Name = "resetCompNo1ToolStripMenuItem";
            this.resetCompNo1ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.resetCompNo1ToolStripMenuItem.Text = "Reset component type number 1";
            this.resetCompNo1ToolStripMenuItem.Click += new System.EventHandler(this.resetCompNo1ToolStripMenuItem_Click);
            // 
            // resetCompNo2ToolStripMenuItem
            // 
            this.resetCompNo2ToolStripMenuItem.Name = "resetCompNo2ToolStripMenuItem";
            this.resetCompNo2ToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
            this.resetCompNo2ToolStripMenuItem.Text = "Reset component type number 2";
            this.resetCompNo2ToolStripMenuItem.Click += new System.EventHandler(this.resetCompNo2ToolStripMenuItem_Click);
            // 
            // btnAnalyze
            // 
            this.btnAnalyze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnalyze.Location = new System.Drawing.Point(635, 515);
            this.btnAnalyze.Name = "btnAnalyze";
            this.btnAnalyze.Size = new System.Drawing.Size(75, 23);
            this.btnAnalyze.TabIndex = 8;
            this.btnAnalyze.Text = "Analyze";
            this.btnAnalyze.UseVisualStyleBackColor = true;
            this.btnAnalyze.Click += new System.EventHandler(this.btnAnalyze_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAccept.Location = new System.Drawing.Point(716, 515);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(75, 23);
            this.btnAccept.TabIndex = 9;
            this.btnAccept.Text = "Accept";
            this.btnAccept.UseVisualStyleBackColor = true;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(797, 515);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // CodeUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 550);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.btnAnalyze);
            this.Controls.Add(this.dataGridView1);
            this.Controls.Add(this.lbSettingsName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ckResetAll);
            this.Controls.Add(this.cbMode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbCategory);
            this.Controls.Add(this.label1);
            this.Name = "CodeUI";
            this.Text = "TFM";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CodeUI_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbCategory;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.CheckBox ckResetAll;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label lbSettingsName;
        public System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem overrideRefPriSysClassToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem overrideRefCompClassToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem overrideRefPriSysCompToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem resetSysNo1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetSysNo2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetCompOccNoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetCompNo1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetCompNo2ToolStripMenuItem;
        private System.Windows.Forms.Button btnAnalyze;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Button btnClose;
    }
}
