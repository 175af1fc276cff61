namespace RealLifeObjectMapping
{
    partial class ClassificationMapping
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
            this.lblRLOMFile = new System.Windows.Forms.Label();
            this.tbRLOMFile = new System.Windows.Forms.TextBox();
            this.btnBrowseRLOM = new System.Windows.Forms.Button();
            this.btnLoadRLOM = new System.Windows.Forms.Button();
            this.lblOrderBy = new System.Windows.Forms.Label();
            this.cbOrderBy = new System.Windows.Forms.ComboBox();
            this.lblSchemaFile = new System.Windows.Forms.Label();
            this.tbSchemaFile = new System.Windows.Forms.TextBox();
            this.btnBrowseSchema = new System.Windows.Forms.Button();
            this.btnLoadSchema = new System.Windows.Forms.Button();
            this.btnCreateSchemaClass = new System.Windows.Forms.Button();
            this.btnConvertSchemaClass = new System.Windows.Forms.Button();
            this.colComponent = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSystem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colIFCType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colComment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvMapItems = new System.Windows.Forms.DataGridView();
            this.colDomain = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colShortDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvSchema = new System.Windows.Forms.DataGridView();
            this.tpMapItems = new System.Windows.Forms.TabPage();
            this.tpSchema = new System.Windows.Forms.TabPage();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.lblComponents = new System.Windows.Forms.Label();
            this.lbComponents = new System.Windows.Forms.ListBox();
            this.lblSystems = new System.Windows.Forms.Label();
            this.lbSystems = new System.Windows.Forms.ListBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMapItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSchema)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tpMapItems.SuspendLayout();
            this.tpSchema.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblRLOMFile
            // 
            this.lblRLOMFile.AutoSize = true;
            this.lblRLOMFile.Location = new System.Drawing.Point(12, 16);
            this.lblRLOMFile.Name = "lblRLOMFile";
            this.lblRLOMFile.Size = new System.Drawing.Size(52, 13);
            this.lblRLOMFile.TabIndex = 0;
            this.lblRLOMFile.Text = "RLOM file";
            // 
            // tbRLOMFile
            // 
            this.tbRLOMFile.Location = new System.Drawing.Point(110, 13);
            this.tbRLOMFile.Name = "tbRLOMFile";
            this.tbRLOMFile.Size = new System.Drawing.Size(430, 20);
            this.tbRLOMFile.TabIndex = 1;
            // 
            // btnBrowseRLOM
            // 
            this.btnBrowseRLOM.Location = new System.Drawing.Point(546, 11);
            this.btnBrowseRLOM.Name = "btnBrowseRLOM";
            this.btnBrowseRLOM.Size = new System.Drawing.Size(30, 23);
            this.btnBrowseRLOM.TabIndex = 2;
            this.btnBrowseRLOM.Text = "...";
            this.btnBrowseRLOM.UseVisualStyleBackColor = true;
            this.btnBrowseRLOM.Click += new System.EventHandler(this.BtnBrowseRLOM_Click);
            // 
            // btnLoadRLOM
            // 
            this.btnLoadRLOM.Location = new System.Drawing.Point(582, 11);
            this.btnLoadRLOM.Name = "btnLoadRLOM";
            this.btnLoadRLOM.Size = new System.Drawing.Size(90, 23);
            this.btnLoadRLOM.TabIndex = 3;
            this.btnLoadRLOM.Text = "Load RLOM";
            this.btnLoadRLOM.UseVisualStyleBackColor = true;
            this.btnLoadRLOM.Click += new System.EventHandler(this.BtnLoadRLOM_Click);
            // 
            // lblOrderBy
            // 
            this.lblOrderBy.AutoSize = true;
            this.lblOrderBy.Location = new System.Drawing.Point(690, 16);
            this.lblOrderBy.Name = "lblOrderBy";
            this.lblOrderBy.Size = new System.Drawing.Size(47, 13);
            this.lblOrderBy.TabIndex = 4;
            this.lblOrderBy.Text = "Order by";
            // 
            // cbOrderBy
            // 
            this.cbOrderBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrderBy.FormattingEnabled = true;
            this.cbOrderBy.Location = new System.Drawing.Point(752, 13);
            this.cbOrderBy.Name = "cbOrderBy";
            this.cbOrderBy.Size = new System.Drawing.Size(132, 21);
            this.cbOrderBy.TabIndex = 5;
            this.cbOrderBy.SelectedIndexChanged += new System.EventHandler(this.CbOrderBy_SelectedIndexChanged);
            // 
            // lblSchemaFile
            // 
            this.lblSchemaFile.AutoSize = true;
            this.lblSchemaFile.Location = new System.Drawing.Point(12, 45);
            this.lblSchemaFile.Name = "lblSchemaFile";
            this.lblSchemaFile.Size = new System.Drawing.Size(79, 13);
            this.lblSchemaFile.TabIndex = 6;
            this.lblSchemaFile.Text = "IFC schema file";
            // 
            // tbSchemaFile
            // 
            this.tbSchemaFile.Location = new System.Drawing.Point(110, 42);
            this.tbSchemaFile.Name = "tbSchemaFile";
            this.tbSchemaFile.Size = new System.Drawing.Size(430, 20);
            this.tbSchemaFile.TabIndex = 7;
            // 
            // btnBrowseSchema
            // 
            this.btnBrowseSchema.Location = new System.Drawing.Point(546, 40);
            this.btnBrowseSchema.Name = "btnBrowseSchema";
            this.btnBrowseSchema.Size = new System.Drawing.Size(30, 23);
            this.btnBrowseSchema.TabIndex = 8;
            this.btnBrowseSchema.Text = "...";
            this.btnBrowseSchema.UseVisualStyleBackColor = true;
            this.btnBrowseSchema.Click += new System.EventHandler(this.BtnBrowseSchema_Click);
            // 
            // btnLoadSchema
            // 
            this.btnLoadSchema.Location = new System.Drawing.Point(582, 40);
            this.btnLoadSchema.Name = "btnLoadSchema";
            this.btnLoadSchema.Size = new System.Drawing.Size(90, 23);
            this.btnLoadSchema.TabIndex = 9;
            this.btnLoadSchema.Text = "Load schema";
            this.btnLoadSchema.UseVisualStyleBackColor = true;
            this.btnLoadSchema.Click += new System.EventHandler(this.BtnLoadSchema_Click);
            // 
            // btnCreateSchemaClass
            // 
            this.btnCreateSchemaClass.Location = new System.Drawing.Point(110, 69);
            this.btnCreateSchemaClass.Name = "btnCreateSchemaClass";
            this.btnCreateSchemaClass.Size = new System.Drawing.Size(160, 23);
            this.btnCreateSchemaClass.TabIndex = 10;
            this.btnCreateSchemaClass.Text = "Create IFC schema class";
            this.btnCreateSchemaClass.UseVisualStyleBackColor = true;
            this.btnCreateSchemaClass.Click += new System.EventHandler(this.BtnCreateSchemaClass_Click);
            // 
            // btnConvertSchemaClass
            // 
            this.btnConvertSchemaClass.Location = new System.Drawing.Point(276, 69);
            this.btnConvertSchemaClass.Name = "btnConvertSchemaClass";
            this.btnConvertSchemaClass.Size = new System.Drawing.Size(160, 23);
            this.btnConvertSchemaClass.TabIndex = 11;
            this.btnConvertSchemaClass.Text = "Convert Revit IFC schema";
            this.btnConvertSchemaClass.UseVisualStyleBackColor = true;
            this.btnConvertSchemaClass.Click += new System.EventHandler(this.BtnConvertSchemaClass_Click);
            // 
            // dgvMapItems
            // 
            this.dgvMapItems.AllowUserToAddRows = false;
            this.dgvMapItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMapItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colComponent,
            this.colSystem,
            this.colIFCType,
            this.colComment});
            this.dgvMapItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMapItems.Location = new System.Drawing.Point(3, 3);
            this.dgvMapItems.Name = "dgvMapItems";
            this.dgvMapItems.ReadOnly = true;
            this.dgvMapItems.Size = new System.Drawing.Size(646, 456);
            this.dgvMapItems.TabIndex = 0;
            // 
            // colComponent
            // 
            this.colComponent.DataPropertyName = "Component";
            this.colComponent.HeaderText = "Component";
            this.colComponent.Name = "colComponent";
            this.colComponent.ReadOnly = true;
            this.colComponent.Width = 120;
            // 
            // colSystem
            // 
            this.colSystem.DataPropertyName = "System";
            this.colSystem.HeaderText = "System";
            this.colSystem.Name = "colSystem";
            this.colSystem.ReadOnly = true;
            this.colSystem.Width = 120;
            // 
            // colIFCType
            // 
            this.colIFCType.DataPropertyName = "IFCType";
            this.colIFCType.HeaderText = "IFC type";
            this.colIFCType.Name = "colIFCType";
            this.colIFCType.ReadOnly = true;
            this.colIFCType.Width = 200;
            // 
            // colComment
            // 
            this.colComment.DataPropertyName = "Comment";
            this.colComment.HeaderText = "Comment";
            this.colComment.Name = "colComment";
            this.colComment.ReadOnly = true;
            this.colComment.Width = 160;
            // 
            // dgvSchema
            // 
            this.dgvSchema.AllowUserToAddRows = false;
            this.dgvSchema.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSchema.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDomain,
            this.colCode,
            this.colShortDescription});
            this.dgvSchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSchema.Location = new System.Drawing.Point(3, 3);
            this.dgvSchema.Name = "dgvSchema";
            this.dgvSchema.ReadOnly = true;
            this.dgvSchema.Size = new System.Drawing.Size(646, 456);
            this.dgvSchema.TabIndex = 0;
            // 
            // colDomain
            // 
            this.colDomain.DataPropertyName = "Domain";
            this.colDomain.HeaderText = "Domain";
            this.colDomain.Name = "colDomain";
            this.colDomain.ReadOnly = true;
            this.colDomain.Width = 140;
            // 
            // colCode
            // 
            this.colCode.DataPropertyName = "Code";
            this.colCode.HeaderText = "Code";
            this.colCode.Name = "colCode";
            this.colCode.ReadOnly = true;
            this.colCode.Width = 200;
            // 
            // colShortDescription
            // 
            this.colShortDescription.DataPropertyName = "ShortDescription";
            this.colShortDescription.HeaderText = "Description";
            this.colShortDescription.Name = "colShortDescription";
            this.colShortDescription.ReadOnly = true;
            this.colShortDescription.Width = 260;
            // 
            // tpMapItems
            // 
            this.tpMapItems.Controls.Add(this.dgvMapItems);
            this.tpMapItems.Location = new System.Drawing.Point(4, 22);
            this.tpMapItems.Name = "tpMapItems";
            this.tpMapItems.Padding = new System.Windows.Forms.Padding(3);
            this.tpMapItems.Size = new System.Drawing.Size(652, 462);
            this.tpMapItems.TabIndex = 0;
            this.tpMapItems.Text = "Mapping";
            this.tpMapItems.UseVisualStyleBackColor = true;
            // 
            // tpSchema
            // 
            this.tpSchema.Controls.Add(this.dgvSchema);
            this.tpSchema.Location = new System.Drawing.Point(4, 22);
            this.tpSchema.Name = "tpSchema";
            this.tpSchema.Padding = new System.Windows.Forms.Padding(3);
            this.tpSchema.Size = new System.Drawing.Size(652, 462);
            this.tpSchema.TabIndex = 1;
            this.tpSchema.Text = "IFC schema";
            this.tpSchema.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tpMapItems);
            this.tabControl.Controls.Add(this.tpSchema);
            this.tabControl.Location = new System.Drawing.Point(12, 100);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(660, 488);
            this.tabControl.TabIndex = 23;
            // 
            // lblComponents
            // 
            this.lblComponents.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblComponents.AutoSize = true;
            this.lblComponents.Location = new System.Drawing.Point(684, 100);
            this.lblComponents.Name = "lblComponents";
            this.lblComponents.Size = new System.Drawing.Size(101, 13);
            this.lblComponents.TabIndex = 24;
            this.lblComponents.Text = "TFM NS components";
            // 
            // lbComponents
            // 
            this.lbComponents.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbComponents.FormattingEnabled = true;
            this.lbComponents.Location = new System.Drawing.Point(684, 118);
            this.lbComponents.Name = "lbComponents";
            this.lbComponents.Size = new System.Drawing.Size(200, 212);
            this.lbComponents.TabIndex = 25;
            // 
            // lblSystems
            // 
            this.lblSystems.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSystems.AutoSize = true;
            this.lblSystems.Location = new System.Drawing.Point(684, 344);
            this.lblSystems.Name = "lblSystems";
            this.lblSystems.Size = new System.Drawing.Size(67, 13);
            this.lblSystems.TabIndex = 26;
            this.lblSystems.Text = "TFM systems";
            // 
            // lbSystems
            // 
            this.lbSystems.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbSystems.FormattingEnabled = true;
            this.lbSystems.Location = new System.Drawing.Point(684, 362);
            this.lbSystems.Name = "lbSystems";
            this.lbSystems.Size = new System.Drawing.Size(200, 225);
            this.lbSystems.TabIndex = 27;
            // 
            // ClassificationMapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(896, 600);
            this.Controls.Add(this.lbSystems);
            this.Controls.Add(this.lblSystems);
            this.Controls.Add(this.lbComponents);
            this.Controls.Add(this.lblComponents);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnConvertSchemaClass);
            this.Controls.Add(this.btnCreateSchemaClass);
            this.Controls.Add(this.btnLoadSchema);
            this.Controls.Add(this.btnBrowseSchema);
            this.Controls.Add(this.tbSchemaFile);
            this.Controls.Add(this.lblSchemaFile);
            this.Controls.Add(this.cbOrderBy);
            this.Controls.Add(this.lblOrderBy);
            this.Controls.Add(this.btnLoadRLOM);
            this.Controls.Add(this.btnBrowseRLOM);
            this.Controls.Add(this.tbRLOMFile);
            this.Controls.Add(this.lblRLOMFile);
            this.Name = "ClassificationMapping";
            this.Text = "Classification Mapping";
            ((System.ComponentModel.ISupportInitialize)(this.dgvMapItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSchema)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tpMapItems.ResumeLayout(false);
            this.tpSchema.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblRLOMFile;
        private System.Windows.Forms.TextBox tbRLOMFile;
        private System.Windows.Forms.Button btnBrowseRLOM;
        private System.Windows.Forms.Button btnLoadRLOM;
        private System.Windows.Forms.Label lblOrderBy;
        private System.Windows.Forms.ComboBox cbOrderBy;
        private System.Windows.Forms.Label lblSchemaFile;
        private System.Windows.Forms.TextBox tbSchemaFile;
        private System.Windows.Forms.Button btnBrowseSchema;
        private System.Windows.Forms.Button btnLoadSchema;
        private System.Windows.Forms.Button btnCreateSchemaClass;
        private System.Windows.Forms.Button btnConvertSchemaClass;
        private System.Windows.Forms.DataGridViewTextBoxColumn colComponent;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSystem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colIFCType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colComment;
        private System.Windows.Forms.DataGridView dgvMapItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDomain;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colShortDescription;
        private System.Windows.Forms.DataGridView dgvSchema;
        private System.Windows.Forms.TabPage tpMapItems;
        private System.Windows.Forms.TabPage tpSchema;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.Label lblComponents;
        private System.Windows.Forms.ListBox lbComponents;
        private System.Windows.Forms.Label lblSystems;
        private System.Windows.Forms.ListBox lbSystems;
    }
}
