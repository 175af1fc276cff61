namespace CodeTracker
{
    partial class SourceSettingsUI
    {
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
            this.lbCategory = new System.Windows.Forms.Label();
            this.cbCategory = new System.Windows.Forms.ComboBox();
            this.lbSettings = new System.Windows.Forms.Label();
            this.lbSettingsName = new System.Windows.Forms.Label();
            this.ckIncludeDependents = new System.Windows.Forms.CheckBox();
            this.lbSource = new System.Windows.Forms.Label();
            this.lbItemize = new System.Windows.Forms.Label();
            this.lbStartIn = new System.Windows.Forms.Label();
            this.lbDigits = new System.Windows.Forms.Label();
            this.lbGroupBy = new System.Windows.Forms.Label();
            this.lbRefPriSysClass = new System.Windows.Forms.Label();
            this.tbRefPriSysClass = new System.Windows.Forms.TextBox();
            this.btnRefPriSysClass = new System.Windows.Forms.Button();
            this.lbRefPriSysNo1 = new System.Windows.Forms.Label();
            this.tbRefPriSysNo1 = new System.Windows.Forms.TextBox();
            this.btnRefPriSysNo1 = new System.Windows.Forms.Button();
            this.ckItemizeRefPriSysNo1 = new System.Windows.Forms.CheckBox();
            this.nudStartInRefPriSysNo1 = new System.Windows.Forms.NumericUpDown();
            this.nudDigitsRefPriSysNo1 = new System.Windows.Forms.NumericUpDown();
            this.tbGroupByRefPriSysNo1X = new System.Windows.Forms.TextBox();
            this.btnGroupByRefPriSysNo1X = new System.Windows.Forms.Button();
            this.lbRefPriSysNo2 = new System.Windows.Forms.Label();
            this.tbRefPriSysNo2 = new System.Windows.Forms.TextBox();
            this.btnRefPriSysNo2 = new System.Windows.Forms.Button();
            this.ckItemizeRefPriSysNo2 = new System.Windows.Forms.CheckBox();
            this.nudStartInRefPriSysNo2 = new System.Windows.Forms.NumericUpDown();
            this.nudDigitsRefPriSysNo2 = new System.Windows.Forms.NumericUpDown();
            this.tbGroupByRefPriSysNo2X = new System.Windows.Forms.TextBox();
            this.btnGroupByRefPriSysNo2X = new System.Windows.Forms.Button();
            this.lbRefPriSysComp = new System.Windows.Forms.Label();
            this.tbRefPriSysComp = new System.Windows.Forms.TextBox();
            this.btnRefPriSysComp = new System.Windows.Forms.Button();
            this.lbRefCompClass = new System.Windows.Forms.Label();
            this.tbRefCompClass = new System.Windows.Forms.TextBox();
            this.btnRefCompClass = new System.Windows.Forms.Button();
            this.lbRefCompOccNo = new System.Windows.Forms.Label();
            this.tbRefCompOccNo = new System.Windows.Forms.TextBox();
            this.btnRefCompOccNo = new System.Windows.Forms.Button();
            this.ckItemizeRefCompOccNo = new System.Windows.Forms.CheckBox();
            this.nudStartInRefCompOccNo = new System.Windows.Forms.NumericUpDown();
            this.nudDigitsRefCompOccNo = new System.Windows.Forms.NumericUpDown();
            this.tbGroupByRefCompOccNoX = new System.Windows.Forms.TextBox();
            this.btnGroupByRefCompOccNoX = new System.Windows.Forms.Button();
            this.lbRefCompTypeNo1 = new System.Windows.Forms.Label();
            this.tbRefCompTypeNo1 = new System.Windows.Forms.TextBox();
            this.btnRefCompTypeNo1 = new System.Windows.Forms.Button();
            this.ckItemizeRefCompTypeNo1 = new System.Windows.Forms.CheckBox();
            this.nudStartInRefCompTypeNo1 = new System.Windows.Forms.NumericUpDown();
            this.nudDigitsRefCompTypeNo1 = new System.Windows.Forms.NumericUpDown();
            this.tbGroupByRefCompTypeNo1X = new System.Windows.Forms.TextBox();
            this.btnGroupByRefCompTypeNo1X = new System.Windows.Forms.Button();
            this.lbRefCompTypeNo2 = new System.Windows.Forms.Label();
            this.tbRefCompTypeNo2 = new System.Windows.Forms.TextBox();
            this.btnRefCompTypeNo2 = new System.Windows.Forms.Button();
            this.ckItemizeRefCompTypeNo2 = new System.Windows.Forms.CheckBox();
            this.nudStartInRefCompTypeNo2 = new System.Windows.Forms.NumericUpDown();
            this.nudDigitsRefCompTypeNo2 = new System.Windows.Forms.NumericUpDown();
            this.tbGroupByRefCompTypeNo2X = new System.Windows.Forms.TextBox();
            this.btnGroupByRefCompTypeNo2X = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartInRefPriSysNo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDigitsRefPriSysNo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartInRefPriSysNo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDigitsRefPriSysNo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartInRefCompOccNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDigitsRefCompOccNo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartInRefCompTypeNo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDigitsRefCompTypeNo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartInRefCompTypeNo2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDigitsRefCompTypeNo2)).BeginInit();
            this.SuspendLayout();
            // 
            // lbCategory
            // 
            this.lbCategory.AutoSize = true;
            this.lbCategory.Location = new System.Drawing.Point(12, 15);
            this.lbCategory.Name = "lbCategory";
            this.lbCategory.Size = new System.Drawing.Size(49, 13);
            this.lbCategory.TabIndex = 0;
            this.lbCategory.Text = "Category";
            // 
            // cbCategory
            // 
            this.cbCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCategory.FormattingEnabled = true;
            this.cbCategory.Location = new System.Drawing.Point(125, 12);
            this.cbCategory.Name = "cbCategory";
            this.cbCategory.Size = new System.Drawing.Size(211, 21);
            this.cbCategory.TabIndex = 1;
            this.cbCategory.SelectedIndexChanged += new System.EventHandler(this.CbCategory_SelectedIndexChanged);
            // 
            // lbSettings
            // 
            this.lbSettings.AutoSize = true;
            this.lbSettings.Location = new System.Drawing.Point(345, 15);
            this.lbSettings.Name = "lbSettings";
            this.lbSettings.Size = new System.Drawing.Size(80, 13);
            this.lbSettings.TabIndex = 2;
            this.lbSettings.Text = "Settings in use:";
            // 
            // lbSettingsName
            // 
            this.lbSettingsName.AutoSize = true;
            this.lbSettingsName.Location = new System.Drawing.Point(430, 15);
            this.lbSettingsName.Name = "lbSettingsName";
            this.lbSettingsName.Size = new System.Drawing.Size(43, 13);
            this.lbSettingsName.TabIndex = 3;
            this.lbSettingsName.Text = "_Global";
            // 
            // ckIncludeDependents
            // 
            this.ckIncludeDependents.AutoSize = true;
            this.ckIncludeDependents.Location = new System.Drawing.Point(125, 39);
            this.ckIncludeDependents.Name = "ckIncludeDependents";
            this.ckIncludeDependents.Size = new System.Drawing.Size(160, 17);
            this.ckIncludeDependents.TabIndex = 4;
            this.ckIncludeDependents.Text = "Include dependent elements";
            this.ckIncludeDependents.UseVisualStyleBackColor = true;
            // 
            // lbSource
            // 
            this.lbSource.AutoSize = true;
            this.lbSource.Location = new System.Drawing.Point(125, 70);
            this.lbSource.Name = "lbSource";
            this.lbSource.Size = new System.Drawing.Size(105, 13);
            this.lbSource.TabIndex = 5;
            this.lbSource.Text = "Read from parameter";
            // 
            // lbItemize
            // 
            this.lbItemize.AutoSize = true;
            this.lbItemize.Location = new System.Drawing.Point(345, 70);
            this.lbItemize.Name = "lbItemize";
            this.lbItemize.Size = new System.Drawing.Size(40, 13);
            this.lbItemize.TabIndex = 6;
            this.lbItemize.Text = "Itemize";
            // 
            // lbStartIn
            // 
            this.lbStartIn.AutoSize = true;
            this.lbStartIn.Location = new System.Drawing.Point(405, 70);
            this.lbStartIn.Name = "lbStartIn";
            this.lbStartIn.Size = new System.Drawing.Size(42, 13);
            this.lbStartIn.TabIndex = 7;
            this.lbStartIn.Text = "Start at";
            // 
            // lbDigits
            // 
            this.lbDigits.AutoSize = true;
            this.lbDigits.Location = new System.Drawing.Point(473, 70);
            this.lbDigits.Name = "lbDigits";
            this.lbDigits.Size = new System.Drawing.Size(33, 13);
            this.lbDigits.TabIndex = 8;
            this.lbDigits.Text = "Digits";
            // 
            // lbGroupBy
            // 
            this.lbGroupBy.AutoSize = true;
            this.lbGroupBy.Location = new System.Drawing.Point(530, 70);
            this.lbGroupBy.Name = "lbGroupBy";
            this.lbGroupBy.Size = new System.Drawing.Size(72, 13);
            this.lbGroupBy.TabIndex = 9;
            this.lbGroupBy.Text = "Numbered per";
            // 
            // lbRefPriSysClass
            // 
            this.lbRefPriSysClass.AutoSize = true;
            this.lbRefPriSysClass.Location = new System.Drawing.Point(12, 91);
            this.lbRefPriSysClass.Name = "lbRefPriSysClass";
            this.lbRefPriSysClass.Size = new System.Drawing.Size(110, 13);
            this.lbRefPriSysClass.TabIndex = 10;
            this.lbRefPriSysClass.Text = "System class";
            // 
            // tbRefPriSysClass
            // 
            this.tbRefPriSysClass.Location = new System.Drawing.Point(125, 88);
            this.tbRefPriSysClass.Name = "tbRefPriSysClass";
            this.tbRefPriSysClass.ReadOnly = true;
            this.tbRefPriSysClass.Size = new System.Drawing.Size(180, 20);
            this.tbRefPriSysClass.TabIndex = 11;
            // 
            // btnRefPriSysClass
            // 
            this.btnRefPriSysClass.Location = new System.Drawing.Point(308, 87);
            this.btnRefPriSysClass.Name = "btnRefPriSysClass";
            this.btnRefPriSysClass.Size = new System.Drawing.Size(28, 22);
            this.btnRefPriSysClass.TabIndex = 12;
            this.btnRefPriSysClass.Text = "...";
            this.btnRefPriSysClass.UseVisualStyleBackColor = true;
            this.btnRefPriSysClass.Click += new System.EventHandler(this.BtnRefPriSysClass_Click);
            // 
            // lbRefPriSysNo1
            // 
            this.lbRefPriSysNo1.AutoSize = true;
            this.lbRefPriSysNo1.Location = new System.Drawing.Point(12, 119);
            this.lbRefPriSysNo1.Name = "lbRefPriSysNo1";
            this.lbRefPriSysNo1.Size = new System.Drawing.Size(110, 13);
            this.lbRefPriSysNo1.TabIndex = 13;
            this.lbRefPriSysNo1.Text = "System number 1";
            // 
            // tbRefPriSysNo1
            // 
            this.tbRefPriSysNo1.Location = new System.Drawing.Point(125, 116);
            this.tbRefPriSysNo1.Name = "tbRefPriSysNo1";
            this.tbRefPriSysNo1.ReadOnly = true;
            this.tbRefPriSysNo1.Size = new System.Drawing.Size(180, 20);
            this.tbRefPriSysNo1.TabIndex = 14;
            // 
            // btnRefPriSysNo1
            // 
            this.btnRefPriSysNo1.Location = new System.Drawing.Point(308, 115);
            this.btnRefPriSysNo1.Name = "btnRefPriSysNo1";
            this.btnRefPriSysNo1.Size = new System.Drawing.Size(28, 22);
            this.btnRefPriSysNo1.TabIndex = 15;
            this.btnRefPriSysNo1.Text = "...";
            this.btnRefPriSysNo1.UseVisualStyleBackColor = true;
            this.btnRefPriSysNo1.Click += new System.EventHandler(this.BtnRefPriSysNo1_Click);
            // 
            // ckItemizeRefPriSysNo1
            // 
            this.ckItemizeRefPriSysNo1.AutoSize = true;
            this.ckItemizeRefPriSysNo1.Location = new System.Drawing.Point(360, 118);
            this.ckItemizeRefPriSysNo1.Name = "ckItemizeRefPriSysNo1";
            this.ckItemizeRefPriSysNo1.Size = new System.Drawing.Size(15, 17);
            this.ckItemizeRefPriSysNo1.TabIndex = 16;
            this.ckItemizeRefPriSysNo1.UseVisualStyleBackColor = true;
            // 
            // nudStartInRefPriSysNo1
            // 
            this.nudStartInRefPriSysNo1.Location = new System.Drawing.Point(405, 116);
            this.nudStartInRefPriSysNo1.Maximum = new decimal(new int[] { 99999, 0, 0, 0});
            this.nudStartInRefPriSysNo1.Minimum = new decimal(new int[] { 0, 0, 0, 0});
            this.nudStartInRefPriSysNo1.Name = "nudStartInRefPriSysNo1";
            this.nudStartInRefPriSysNo1.Size = new System.Drawing.Size(60, 20);
            this.nudStartInRefPriSysNo1.TabIndex = 17;
            this.nudStartInRefPriSysNo1.Value = new decimal(new int[] { 0, 0, 0, 0});
            // 
            // nudDigitsRefPriSysNo1
            // 
            this.nudDigitsRefPriSysNo1.Location = new System.Drawing.Point(473, 116);
            this.nudDigitsRefPriSysNo1.Maximum = new decimal(new int[] { 9, 0, 0, 0});
            this.nudDigitsRefPriSysNo1.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.nudDigitsRefPriSysNo1.Name = "nudDigitsRefPriSysNo1";
            this.nudDigitsRefPriSysNo1.Size = new System.Drawing.Size(45, 20);
            this.nudDigitsRefPriSysNo1.TabIndex = 18;
            this.nudDigitsRefPriSysNo1.Value = new decimal(new int[] { 1, 0, 0, 0});
            // 
            // tbGroupByRefPriSysNo1X
            // 
            this.tbGroupByRefPriSysNo1X.Location = new System.Drawing.Point(530, 116);
            this.tbGroupByRefPriSysNo1X.Name = "tbGroupByRefPriSysNo1X";
            this.tbGroupByRefPriSysNo1X.ReadOnly = true;
            this.tbGroupByRefPriSysNo1X.Size = new System.Drawing.Size(150, 20);
            this.tbGroupByRefPriSysNo1X.TabIndex = 19;
            // 
            // btnGroupByRefPriSysNo1X
            // 
            this.btnGroupByRefPriSysNo1X.Location = new System.Drawing.Point(684, 115);
            this.btnGroupByRefPriSysNo1X.Name = "btnGroupByRefPriSysNo1X";
            this.btnGroupByRefPriSysNo1X.Size = new System.Drawing.Size(28, 22);
            this.btnGroupByRefPriSysNo1X.TabIndex = 20;
            this.btnGroupByRefPriSysNo1X.Text = "...";
            this.btnGroupByRefPriSysNo1X.UseVisualStyleBackColor = true;
            this.btnGroupByRefPriSysNo1X.Click += new System.EventHandler(this.BtnGroupByRefPriSysNo1X_Click);
            // 
            // lbRefPriSysNo2
            // 
            this.lbRefPriSysNo2.AutoSize = true;
            this.lbRefPriSysNo2.Location = new System.Drawing.Point(12, 147);
            this.lbRefPriSysNo2.Name = "lbRefPriSysNo2";
            this.lbRefPriSysNo2.Size = new System.Drawing.Size(110, 13);
            this.lbRefPriSysNo2.TabIndex = 21;
            this.lbRefPriSysNo2.Text = "System number 2";
            // 
            // tbRefPriSysNo2
            // 
            this.tbRefPriSysNo2.Location = new System.Drawing.Point(125, 144);
            this.tbRefPriSysNo2.Name = "tbRefPriSysNo2";
            this.tbRefPriSysNo2.ReadOnly = true;
            this.tbRefPriSysNo2.Size = new System.Drawing.Size(180, 20);
            this.tbRefPriSysNo2.TabIndex = 22;
            // 
            // btnRefPriSysNo2
            // 
            this.btnRefPriSysNo2.Location = new System.Drawing.Point(308, 143);
            this.btnRefPriSysNo2.Name = "btnRefPriSysNo2";
            this.btnRefPriSysNo2.Size = new System.Drawing.Size(28, 22);
            this.btnRefPriSysNo2.TabIndex = 23;
            this.btnRefPriSysNo2.Text = "...";
            this.btnRefPriSysNo2.UseVisualStyleBackColor = true;
            this.btnRefPriSysNo2.Click += new System.EventHandler(this.BtnRefPriSysNo2_Click);
            // 
            // ckItemizeRefPriSysNo2
            // 
            this.ckItemizeRefPriSysNo2.AutoSize = true;
            this.ckItemizeRefPriSysNo2.Location = new System.Drawing.Point(360, 146);
            this.ckItemizeRefPriSysNo2.Name = "ckItemizeRefPriSysNo2";
            this.ckItemizeRefPriSysNo2.Size = new System.Drawing.Size(15, 17);
            this.ckItemizeRefPriSysNo2.TabIndex = 24;
            this.ckItemizeRefPriSysNo2.UseVisualStyleBackColor = true;
            // 
            // nudStartInRefPriSysNo2
            // 
            this.nudStartInRefPriSysNo2.Location = new System.Drawing.Point(405, 144);
            this.nudStartInRefPriSysNo2.Maximum = new decimal(new int[] { 99999, 0, 0, 0});
            this.nudStartInRefPriSysNo2.Minimum = new decimal(new int[] { 0, 0, 0, 0});
            this.nudStartInRefPriSysNo2.Name = "nudStartInRefPriSysNo2";
            this.nudStartInRefPriSysNo2.Size = new System.Drawing.Size(60, 20);
            this.nudStartInRefPriSysNo2.TabIndex = 25;
            this.nudStartInRefPriSysNo2.Value = new decimal(new int[] { 0, 0, 0, 0});
            // 
            // nudDigitsRefPriSysNo2
            // 
            this.nudDigitsRefPriSysNo2.Location = new System.Drawing.Point(473, 144);
            this.nudDigitsRefPriSysNo2.Maximum = new decimal(new int[] { 9, 0, 0, 0});
            this.nudDigitsRefPriSysNo2.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.nudDigitsRefPriSysNo2.Name = "nudDigitsRefPriSysNo2";
            this.nudDigitsRefPriSysNo2.Size = new System.Drawing.Size(45, 20);
            this.nudDigitsRefPriSysNo2.TabIndex = 26;
            this.nudDigitsRefPriSysNo2.Value = new decimal(new int[] { 1, 0, 0, 0});
            // 
            // tbGroupByRefPriSysNo2X
            // 
            this.tbGroupByRefPriSysNo2X.Location = new System.Drawing.Point(530, 144);
            this.tbGroupByRefPriSysNo2X.Name = "tbGroupByRefPriSysNo2X";
            this.tbGroupByRefPriSysNo2X.ReadOnly = true;
            this.tbGroupByRefPriSysNo2X.Size = new System.Drawing.Size(150, 20);
            this.tbGroupByRefPriSysNo2X.TabIndex = 27;
            // 
            // btnGroupByRefPriSysNo2X
            // 
            this.btnGroupByRefPriSysNo2X.Location = new System.Drawing.Point(684, 143);
            this.btnGroupByRefPriSysNo2X.Name = "btnGroupByRefPriSysNo2X";
            this.btnGroupByRefPriSysNo2X.Size = new System.Drawing.Size(28, 22);
            this.btnGroupByRefPriSysNo2X.TabIndex = 28;
            this.btnGroupByRefPriSysNo2X.Text = "...";
            this.btnGroupByRefPriSysNo2X.UseVisualStyleBackColor = true;
            this.btnGroupByRefPriSysNo2X.Click += new System.EventHandler(this.BtnGroupByRefPriSysNo2X_Click);
            // 
            // lbRefPriSysComp
            // 
            this.lbRefPriSysComp.AutoSize = true;
            this.lbRefPriSysComp.Location = new System.Drawing.Point(12, 175);
            this.lbRefPriSysComp.Name = "lbRefPriSysComp";
            this.lbRefPriSysComp.Size = new System.Drawing.Size(110, 13);
            this.lbRefPriSysComp.TabIndex = 29;
            this.lbRefPriSysComp.Text = "System component";
            // 
            // tbRefPriSysComp
            // 
            this.tbRefPriSysComp.Location = new System.Drawing.Point(125, 172);
            this.tbRefPriSysComp.Name = "tbRefPriSysComp";
            this.tbRefPriSysComp.ReadOnly = true;
            this.tbRefPriSysComp.Size = new System.Drawing.Size(180, 20);
            this.tbRefPriSysComp.TabIndex = 30;
            // 
            // btnRefPriSysComp
            // 
            this.btnRefPriSysComp.Location = new System.Drawing.Point(308, 171);
            this.btnRefPriSysComp.Name = "btnRefPriSysComp";
            this.btnRefPriSysComp.Size = new System.Drawing.Size(28, 22);
            this.btnRefPriSysComp.TabIndex = 31;
            this.btnRefPriSysComp.Text = "...";
            this.btnRefPriSysComp.UseVisualStyleBackColor = true;
            this.btnRefPriSysComp.Click += new System.EventHandler(this.BtnRefPriSysComp_Click);
            // 
            // lbRefCompClass
            // 
            this.lbRefCompClass.AutoSize = true;
            this.lbRefCompClass.Location = new System.Drawing.Point(12, 203);
            this.lbRefCompClass.Name = "lbRefCompClass";
            this.lbRefCompClass.Size = new System.Drawing.Size(110, 13);
            this.lbRefCompClass.TabIndex = 32;
            this.lbRefCompClass.Text = "Component class";
            // 
            // tbRefCompClass
            // 
            this.tbRefCompClass.Location = new System.Drawing.Point(125, 200);
            this.tbRefCompClass.Name = "tbRefCompClass";
            this.tbRefCompClass.ReadOnly = true;
            this.tbRefCompClass.Size = new System.Drawing.Size(180, 20);
            this.tbRefCompClass.TabIndex = 33;
            // 
            // btnRefCompClass
            // 
            this.btnRefCompClass.Location = new System.Drawing.Point(308, 199);
            this.btnRefCompClass.Name = "btnRefCompClass";
            this.btnRefCompClass.Size = new System.Drawing.Size(28, 22);
            this.btnRefCompClass.TabIndex = 34;
            this.btnRefCompClass.Text = "...";
            this.btnRefCompClass.UseVisualStyleBackColor = true;
            this.btnRefCompClass.Click += new System.EventHandler(this.BtnRefCompClass_Click);
            // 
            // lbRefCompOccNo
            // 
            this.lbRefCompOccNo.AutoSize = true;
            this.lbRefCompOccNo.Location = new System.Drawing.Point(12, 231);
            this.lbRefCompOccNo.Name = "lbRefCompOccNo";
            this.lbRefCompOccNo.Size = new System.Drawing.Size(110, 13);
            this.lbRefCompOccNo.TabIndex = 35;
            this.lbRefCompOccNo.Text = "Component occurrence no.";
            // 
            // tbRefCompOccNo
            // 
            this.tbRefCompOccNo.Location = new System.Drawing.Point(125, 228);
            this.tbRefCompOccNo.Name = "tbRefCompOccNo";
            this.tbRefCompOccNo.ReadOnly = true;
            this.tbRefCompOccNo.Size = new System.Drawing.Size(180, 20);
            this.tbRefCompOccNo.TabIndex = 36;
            // 
            // btnRefCompOccNo
            // 
            this.btnRefCompOccNo.Location = new System.Drawing.Point(308, 227);
            this.btnRefCompOccNo.Name = "btnRefCompOccNo";
            this.btnRefCompOccNo.Size = new System.Drawing.Size(28, 22);
            this.btnRefCompOccNo.TabIndex = 37;
            this.btnRefCompOccNo.Text = "...";
            this.btnRefCompOccNo.UseVisualStyleBackColor = true;
            this.btnRefCompOccNo.Click += new System.EventHandler(this.BtnRefCompOccNo_Click);
            // 
            // ckItemizeRefCompOccNo
            // 
            this.ckItemizeRefCompOccNo.AutoSize = true;
            this.ckItemizeRefCompOccNo.Location = new System.Drawing.Point(360, 230);
            this.ckItemizeRefCompOccNo.Name = "ckItemizeRefCompOccNo";
            this.ckItemizeRefCompOccNo.Size = new System.Drawing.Size(15, 17);
            this.ckItemizeRefCompOccNo.TabIndex = 38;
            this.ckItemizeRefCompOccNo.UseVisualStyleBackColor = true;
            // 
            // nudStartInRefCompOccNo
            // 
            this.nudStartInRefCompOccNo.Location = new System.Drawing.Point(405, 228);
            this.nudStartInRefCompOccNo.Maximum = new decimal(new int[] { 99999, 0, 0, 0});
            this.nudStartInRefCompOccNo.Minimum = new decimal(new int[] { 0, 0, 0, 0});
            this.nudStartInRefCompOccNo.Name = "nudStartInRefCompOccNo";
            this.nudStartInRefCompOccNo.Size = new System.Drawing.Size(60, 20);
            this.nudStartInRefCompOccNo.TabIndex = 39;
            this.nudStartInRefCompOccNo.Value = new decimal(new int[] { 0, 0, 0, 0});
            // 
            // nudDigitsRefCompOccNo
            // 
            this.nudDigitsRefCompOccNo.Location = new System.Drawing.Point(473, 228);
            this.nudDigitsRefCompOccNo.Maximum = new decimal(new int[] { 9, 0, 0, 0});
            this.nudDigitsRefCompOccNo.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.nudDigitsRefCompOccNo.Name = "nudDigitsRefCompOccNo";
            this.nudDigitsRefCompOccNo.Size = new System.Drawing.Size(45, 20);
            this.nudDigitsRefCompOccNo.TabIndex = 40;
            this.nudDigitsRefCompOccNo.Value = new decimal(new int[] { 1, 0, 0, 0});
            // 
            // tbGroupByRefCompOccNoX
            // 
            this.tbGroupByRefCompOccNoX.Location = new System.Drawing.Point(530, 228);
            this.tbGroupByRefCompOccNoX.Name = "tbGroupByRefCompOccNoX";
            this.tbGroupByRefCompOccNoX.ReadOnly = true;
            this.tbGroupByRefCompOccNoX.Size = new System.Drawing.Size(150, 20);
            this.tbGroupByRefCompOccNoX.TabIndex = 41;
            // 
            // btnGroupByRefCompOccNoX
            // 
            this.btnGroupByRefCompOccNoX.Location = new System.Drawing.Point(684, 227);
            this.btnGroupByRefCompOccNoX.Name = "btnGroupByRefCompOccNoX";
            this.btnGroupByRefCompOccNoX.Size = new System.Drawing.Size(28, 22);
            this.btnGroupByRefCompOccNoX.TabIndex = 42;
            this.btnGroupByRefCompOccNoX.Text = "...";
            this.btnGroupByRefCompOccNoX.UseVisualStyleBackColor = true;
            this.btnGroupByRefCompOccNoX.Click += new System.EventHandler(this.BtnGroupByRefCompOccNoX_Click);
            // 
            // lbRefCompTypeNo1
            // 
            this.lbRefCompTypeNo1.AutoSize = true;
            this.lbRefCompTypeNo1.Location = new System.Drawing.Point(12, 259);
            this.lbRefCompTypeNo1.Name = "lbRefCompTypeNo1";
            this.lbRefCompTypeNo1.Size = new System.Drawing.Size(110, 13);
            this.lbRefCompTypeNo1.TabIndex = 43;
            this.lbRefCompTypeNo1.Text = "Component type no. 1";
            // 
            // tbRefCompTypeNo1
            // 
            this.tbRefCompTypeNo1.Location = new System.Drawing.Point(125, 256);
            this.tbRefCompTypeNo1.Name = "tbRefCompTypeNo1";
            this.tbRefCompTypeNo1.ReadOnly = true;
            this.tbRefCompTypeNo1.Size = new System.Drawing.Size(180, 20);
            this.tbRefCompTypeNo1.TabIndex = 44;
            // 
            // btnRefCompTypeNo1
            // 
            this.btnRefCompTypeNo1.Location = new System.Drawing.Point(308, 255);
            this.btnRefCompTypeNo1.Name = "btnRefCompTypeNo1";
            this.btnRefCompTypeNo1.Size = new System.Drawing.Size(28, 22);
            this.btnRefCompTypeNo1.TabIndex = 45;
            this.btnRefCompTypeNo1.Text = "...";
            this.btnRefCompTypeNo1.UseVisualStyleBackColor = true;
            this.btnRefCompTypeNo1.Click += new System.EventHandler(this.BtnRefCompTypeNo1_Click);
            // 
            // ckItemizeRefCompTypeNo1
            // 
            this.ckItemizeRefCompTypeNo1.AutoSize = true;
            this.ckItemizeRefCompTypeNo1.Location = new System.Drawing.Point(360, 258);
            this.ckItemizeRefCompTypeNo1.Name = "ckItemizeRefCompTypeNo1";
            this.ckItemizeRefCompTypeNo1.Size = new System.Drawing.Size(15, 17);
            this.ckItemizeRefCompTypeNo1.TabIndex = 46;
            this.ckItemizeRefCompTypeNo1.UseVisualStyleBackColor = true;
            // 
            // nudStartInRefCompTypeNo1
            // 
            this.nudStartInRefCompTypeNo1.Location = new System.Drawing.Point(405, 256);
            this.nudStartInRefCompTypeNo1.Maximum = new decimal(new int[] { 99999, 0, 0, 0});
            this.nudStartInRefCompTypeNo1.Minimum = new decimal(new int[] { 0, 0, 0, 0});
            this.nudStartInRefCompTypeNo1.Name = "nudStartInRefCompTypeNo1";
            this.nudStartInRefCompTypeNo1.Size = new System.Drawing.Size(60, 20);
            this.nudStartInRefCompTypeNo1.TabIndex = 47;
            this.nudStartInRefCompTypeNo1.Value = new decimal(new int[] { 0, 0, 0, 0});
            // 
            // nudDigitsRefCompTypeNo1
            // 
            this.nudDigitsRefCompTypeNo1.Location = new System.Drawing.Point(473, 256);
            this.nudDigitsRefCompTypeNo1.Maximum = new decimal(new int[] { 9, 0, 0, 0});
            this.nudDigitsRefCompTypeNo1.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.nudDigitsRefCompTypeNo1.Name = "nudDigitsRefCompTypeNo1";
            this.nudDigitsRefCompTypeNo1.Size = new System.Drawing.Size(45, 20);
            this.nudDigitsRefCompTypeNo1.TabIndex = 48;
            this.nudDigitsRefCompTypeNo1.Value = new decimal(new int[] { 1, 0, 0, 0});
            // 
            // tbGroupByRefCompTypeNo1X
            // 
            this.tbGroupByRefCompTypeNo1X.Location = new System.Drawing.Point(530, 256);
            this.tbGroupByRefCompTypeNo1X.Name = "tbGroupByRefCompTypeNo1X";
            this.tbGroupByRefCompTypeNo1X.ReadOnly = true;
            this.tbGroupByRefCompTypeNo1X.Size = new System.Drawing.Size(150, 20);
            this.tbGroupByRefCompTypeNo1X.TabIndex = 49;
            // 
            // btnGroupByRefCompTypeNo1X
            // 
            this.btnGroupByRefCompTypeNo1X.Location = new System.Drawing.Point(684, 255);
            this.btnGroupByRefCompTypeNo1X.Name = "btnGroupByRefCompTypeNo1X";
            this.btnGroupByRefCompTypeNo1X.Size = new System.Drawing.Size(28, 22);
            this.btnGroupByRefCompTypeNo1X.TabIndex = 50;
            this.btnGroupByRefCompTypeNo1X.Text = "...";
            this.btnGroupByRefCompTypeNo1X.UseVisualStyleBackColor = true;
            this.btnGroupByRefCompTypeNo1X.Click += new System.EventHandler(this.BtnGroupByRefCompTypeNo1X_Click);
            // 
            // lbRefCompTypeNo2
            // 
            this.lbRefCompTypeNo2.AutoSize = true;
            this.lbRefCompTypeNo2.Location = new System.Drawing.Point(12, 287);
            this.lbRefCompTypeNo2.Name = "lbRefCompTypeNo2";
            this.lbRefCompTypeNo2.Size = new System.Drawing.Size(110, 13);
            this.lbRefCompTypeNo2.TabIndex = 51;
            this.lbRefCompTypeNo2.Text = "Component type no. 2";
            // 
            // tbRefCompTypeNo2
            // 
            this.tbRefCompTypeNo2.Location = new System.Drawing.Point(125, 284);
            this.tbRefCompTypeNo2.Name = "tbRefCompTypeNo2";
            this.tbRefCompTypeNo2.ReadOnly = true;
            this.tbRefCompTypeNo2.Size = new System.Drawing.Size(180, 20);
            this.tbRefCompTypeNo2.TabIndex = 52;
            // 
            // btnRefCompTypeNo2
            // 
            this.btnRefCompTypeNo2.Location = new System.Drawing.Point(308, 283);
            this.btnRefCompTypeNo2.Name = "btnRefCompTypeNo2";
            this.btnRefCompTypeNo2.Size = new System.Drawing.Size(28, 22);
            this.btnRefCompTypeNo2.TabIndex = 53;
            this.btnRefCompTypeNo2.Text = "...";
            this.btnRefCompTypeNo2.UseVisualStyleBackColor = true;
            this.btnRefCompTypeNo2.Click += new System.EventHandler(this.BtnRefCompTypeNo2_Click);
            // 
            // ckItemizeRefCompTypeNo2
            // 
            this.ckItemizeRefCompTypeNo2.AutoSize = true;
            this.ckItemizeRefCompTypeNo2.Location = new System.Drawing.Point(360, 286);
            this.ckItemizeRefCompTypeNo2.Name = "ckItemizeRefCompTypeNo2";
            this.ckItemizeRefCompTypeNo2.Size = new System.Drawing.Size(15, 17);
            this.ckItemizeRefCompTypeNo2.TabIndex = 54;
            this.ckItemizeRefCompTypeNo2.UseVisualStyleBackColor = true;
            // 
            // nudStartInRefCompTypeNo2
            // 
            this.nudStartInRefCompTypeNo2.Location = new System.Drawing.Point(405, 284);
            this.nudStartInRefCompTypeNo2.Maximum = new decimal(new int[] { 99999, 0, 0, 0});
            this.nudStartInRefCompTypeNo2.Minimum = new decimal(new int[] { 0, 0, 0, 0});
            this.nudStartInRefCompTypeNo2.Name = "nudStartInRefCompTypeNo2";
            this.nudStartInRefCompTypeNo2.Size = new System.Drawing.Size(60, 20);
            this.nudStartInRefCompTypeNo2.TabIndex = 55;
            this.nudStartInRefCompTypeNo2.Value = new decimal(new int[] { 0, 0, 0, 0});
            // 
            // nudDigitsRefCompTypeNo2
            // 
            this.nudDigitsRefCompTypeNo2.Location = new System.Drawing.Point(473, 284);
            this.nudDigitsRefCompTypeNo2.Maximum = new decimal(new int[] { 9, 0, 0, 0});
            this.nudDigitsRefCompTypeNo2.Minimum = new decimal(new int[] { 1, 0, 0, 0});
            this.nudDigitsRefCompTypeNo2.Name = "nudDigitsRefCompTypeNo2";
            this.nudDigitsRefCompTypeNo2.Size = new System.Drawing.Size(45, 20);
            this.nudDigitsRefCompTypeNo2.TabIndex = 56;
            this.nudDigitsRefCompTypeNo2.Value = new decimal(new int[] { 1, 0, 0, 0});
            // 
            // tbGroupByRefCompTypeNo2X
            // 
            this.tbGroupByRefCompTypeNo2X.Location = new System.Drawing.Point(530, 284);
            this.tbGroupByRefCompTypeNo2X.Name = "tbGroupByRefCompTypeNo2X";
            this.tbGroupByRefCompTypeNo2X.ReadOnly = true;
            this.tbGroupByRefCompTypeNo2X.Size = new System.Drawing.Size(150, 20);
            this.tbGroupByRefCompTypeNo2X.TabIndex = 57;
            // 
            // btnGroupByRefCompTypeNo2X
            // 
            this.btnGroupByRefCompTypeNo2X.Location = new System.Drawing.Point(684, 283);
            this.btnGroupByRefCompTypeNo2X.Name = "btnGroupByRefCompTypeNo2X";
            this.btnGroupByRefCompTypeNo2X.Size = new System.Drawing.Size(28, 22);
            this.btnGroupByRefCompTypeNo2X.TabIndex = 58;
            this.btnGroupByRefCompTypeNo2X.Text = "...";
            this.btnGroupByRefCompTypeNo2X.UseVisualStyleBackColor = true;
            this.btnGroupByRefCompTypeNo2X.Click += new System.EventHandler(this.BtnGroupByRefCompTypeNo2X_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(12, 322);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 59;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(556, 322);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 60;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(637, 322);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 61;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // SourceSettingsUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(724, 357);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnGroupByRefCompTypeNo2X);
            this.Controls.Add(this.tbGroupByRefCompTypeNo2X);
            this.Controls.Add(this.nudDigitsRefCompTypeNo2);
            this.Controls.Add(this.nudStartInRefCompTypeNo2);
            this.Controls.Add(this.ckItemizeRefCompTypeNo2);
            this.Controls.Add(this.btnRefCompTypeNo2);
            this.Controls.Add(this.tbRefCompTypeNo2);
            this.Controls.Add(this.lbRefCompTypeNo2);
            this.Controls.Add(this.btnGroupByRefCompTypeNo1X);
            this.Controls.Add(this.tbGroupByRefCompTypeNo1X);
            this.Controls.Add(this.nudDigitsRefCompTypeNo1);
            this.Controls.Add(this.nudStartInRefCompTypeNo1);
            this.Controls.Add(this.ckItemizeRefCompTypeNo1);
            this.Controls.Add(this.btnRefCompTypeNo1);
            this.Controls.Add(this.tbRefCompTypeNo1);
            this.Controls.Add(this.lbRefCompTypeNo1);
            this.Controls.Add(this.btnGroupByRefCompOccNoX);
            this.Controls.Add(this.tbGroupByRefCompOccNoX);
            this.Controls.Add(this.nudDigitsRefCompOccNo);
            this.Controls.Add(this.nudStartInRefCompOccNo);
            this.Controls.Add(this.ckItemizeRefCompOccNo);
            this.Controls.Add(this.btnRefCompOccNo);
            this.Controls.Add(this.tbRefCompOccNo);
            this.Controls.Add(this.lbRefCompOccNo);
            this.Controls.Add(this.btnRefCompClass);
            this.Controls.Add(this.tbRefCompClass);
            this.Controls.Add(this.lbRefCompClass);
            this.Controls.Add(this.btnRefPriSysComp);
            this.Controls.Add(this.tbRefPriSysComp);
            this.Controls.Add(this.lbRefPriSysComp);
            this.Controls.Add(this.btnGroupByRefPriSysNo2X);
            this.Controls.Add(this.tbGroupByRefPriSysNo2X);
            this.Controls.Add(this.nudDigitsRefPriSysNo2);
            this.Controls.Add(this.nudStartInRefPriSysNo2);
            this.Controls.Add(this.ckItemizeRefPriSysNo2);
            this.Controls.Add(this.btnRefPriSysNo2);
            this.Controls.Add(this.tbRefPriSysNo2);
            this.Controls.Add(this.lbRefPriSysNo2);
            this.Controls.Add(this.btnGroupByRefPriSysNo1X);
            this.Controls.Add(this.tbGroupByRefPriSysNo1X);
            this.Controls.Add(this.nudDigitsRefPriSysNo1);
            this.Controls.Add(this.nudStartInRefPriSysNo1);
            this.Controls.Add(this.ckItemizeRefPriSysNo1);
            this.Controls.Add(this.btnRefPriSysNo1);
            this.Controls.Add(this.tbRefPriSysNo1);
            this.Controls.Add(this.lbRefPriSysNo1);
            this.Controls.Add(this.btnRefPriSysClass);
            this.Controls.Add(this.tbRefPriSysClass);
            this.Controls.Add(this.lbRefPriSysClass);
            this.Controls.Add(this.lbGroupBy);
            this.Controls.Add(this.lbDigits);
            this.Controls.Add(this.lbStartIn);
            this.Controls.Add(this.lbItemize);
            this.Controls.Add(this.lbSource);
            this.Controls.Add(this.ckIncludeDependents);
            this.Controls.Add(this.lbSettingsName);
            this.Controls.Add(this.lbSettings);
            this.Controls.Add(this.cbCategory);
            this.Controls.Add(this.lbCategory);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SourceSettingsUI";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Element Settings";
            ((System.ComponentModel.ISupportInitialize)(this.nudStartInRefPriSysNo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDigitsRefPriSysNo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartInRefPriSysNo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDigitsRefPriSysNo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartInRefCompOccNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDigitsRefCompOccNo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartInRefCompTypeNo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDigitsRefCompTypeNo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartInRefCompTypeNo2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDigitsRefCompTypeNo2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbCategory;
        internal System.Windows.Forms.ComboBox cbCategory;
        private System.Windows.Forms.Label lbSettings;
        internal System.Windows.Forms.Label lbSettingsName;
        internal System.Windows.Forms.CheckBox ckIncludeDependents;
        private System.Windows.Forms.Label lbSource;
        private System.Windows.Forms.Label lbItemize;
        private System.Windows.Forms.Label lbStartIn;
        private System.Windows.Forms.Label lbDigits;
        private System.Windows.Forms.Label lbGroupBy;
        private System.Windows.Forms.Label lbRefPriSysClass;
        internal System.Windows.Forms.TextBox tbRefPriSysClass;
        private System.Windows.Forms.Button btnRefPriSysClass;
        private System.Windows.Forms.Label lbRefPriSysNo1;
        internal System.Windows.Forms.TextBox tbRefPriSysNo1;
        private System.Windows.Forms.Button btnRefPriSysNo1;
        internal System.Windows.Forms.CheckBox ckItemizeRefPriSysNo1;
        internal System.Windows.Forms.NumericUpDown nudStartInRefPriSysNo1;
        internal System.Windows.Forms.NumericUpDown nudDigitsRefPriSysNo1;
        internal System.Windows.Forms.TextBox tbGroupByRefPriSysNo1X;
        private System.Windows.Forms.Button btnGroupByRefPriSysNo1X;
        private System.Windows.Forms.Label lbRefPriSysNo2;
        internal System.Windows.Forms.TextBox tbRefPriSysNo2;
        private System.Windows.Forms.Button btnRefPriSysNo2;
        internal System.Windows.Forms.CheckBox ckItemizeRefPriSysNo2;
        internal System.Windows.Forms.NumericUpDown nudStartInRefPriSysNo2;
        internal System.Windows.Forms.NumericUpDown nudDigitsRefPriSysNo2;
        internal System.Windows.Forms.TextBox tbGroupByRefPriSysNo2X;
        private System.Windows.Forms.Button btnGroupByRefPriSysNo2X;
        private System.Windows.Forms.Label lbRefPriSysComp;
        internal System.Windows.Forms.TextBox tbRefPriSysComp;
        private System.Windows.Forms.Button btnRefPriSysComp;
        private System.Windows.Forms.Label lbRefCompClass;
        internal System.Windows.Forms.TextBox tbRefCompClass;
        private System.Windows.Forms.Button btnRefCompClass;
        private System.Windows.Forms.Label lbRefCompOccNo;
        internal System.Windows.Forms.TextBox tbRefCompOccNo;
        private System.Windows.Forms.Button btnRefCompOccNo;
        internal System.Windows.Forms.CheckBox ckItemizeRefCompOccNo;
        internal System.Windows.Forms.NumericUpDown nudStartInRefCompOccNo;
        internal System.Windows.Forms.NumericUpDown nudDigitsRefCompOccNo;
        internal System.Windows.Forms.TextBox tbGroupByRefCompOccNoX;
        private System.Windows.Forms.Button btnGroupByRefCompOccNoX;
        private System.Windows.Forms.Label lbRefCompTypeNo1;
        internal System.Windows.Forms.TextBox tbRefCompTypeNo1;
        private System.Windows.Forms.Button btnRefCompTypeNo1;
        internal System.Windows.Forms.CheckBox ckItemizeRefCompTypeNo1;
        internal System.Windows.Forms.NumericUpDown nudStartInRefCompTypeNo1;
        internal System.Windows.Forms.NumericUpDown nudDigitsRefCompTypeNo1;
        internal System.Windows.Forms.TextBox tbGroupByRefCompTypeNo1X;
        private System.Windows.Forms.Button btnGroupByRefCompTypeNo1X;
        private System.Windows.Forms.Label lbRefCompTypeNo2;
        internal System.Windows.Forms.TextBox tbRefCompTypeNo2;
        private System.Windows.Forms.Button btnRefCompTypeNo2;
        internal System.Windows.Forms.CheckBox ckItemizeRefCompTypeNo2;
        internal System.Windows.Forms.NumericUpDown nudStartInRefCompTypeNo2;
        internal System.Windows.Forms.NumericUpDown nudDigitsRefCompTypeNo2;
        internal System.Windows.Forms.TextBox tbGroupByRefCompTypeNo2X;
        private System.Windows.Forms.Button btnGroupByRefCompTypeNo2X;
        internal System.Windows.Forms.Button btnDelete;
        internal System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
    }
}
