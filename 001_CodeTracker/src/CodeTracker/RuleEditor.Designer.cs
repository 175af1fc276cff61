namespace CodeTracker
{
    partial class RuleEditor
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
            this.dgvRules = new System.Windows.Forms.DataGridView();
            this.colClassification = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colParameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCompareType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colOperator = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValues = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lbSortOrder = new System.Windows.Forms.Label();
            this.cbSortOrder = new System.Windows.Forms.ComboBox();
            this.btnRemove = new System.Windows.Forms.Button();
            this.lbClassification = new System.Windows.Forms.Label();
            this.tbClassification = new System.Windows.Forms.TextBox();
            this.lbParameter = new System.Windows.Forms.Label();
            this.tbParameter = new System.Windows.Forms.TextBox();
            this.btnParameter = new System.Windows.Forms.Button();
            this.lbProperty = new System.Windows.Forms.Label();
            this.cbProperty = new System.Windows.Forms.ComboBox();
            this.lbCompareType = new System.Windows.Forms.Label();
            this.cbCompareType = new System.Windows.Forms.ComboBox();
            this.lbOperator = new System.Windows.Forms.Label();
            this.cbOperator = new System.Windows.Forms.ComboBox();
            this.lbValues = new System.Windows.Forms.Label();
            this.tbValues = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRules)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvRules
            // 
            this.dgvRules.AllowUserToAddRows = false;
            this.dgvRules.AllowUserToDeleteRows = false;
            this.dgvRules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvRules.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRules.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colClassification,
            this.colParameter,
            this.colCompareType,
            this.colOperator,
            this.colValues});
            this.dgvRules.Location = new System.Drawing.Point(12, 12);
            this.dgvRules.Name = "dgvRules";
            this.dgvRules.ReadOnly = true;
            this.dgvRules.RowHeadersVisible = false;
            this.dgvRules.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRules.Size = new System.Drawing.Size(616, 220);
            this.dgvRules.TabIndex = 0;
            // 
            // colClassification
            // 
            this.colClassification.HeaderText = "Classification";
            this.colClassification.Name = "colClassification";
            this.colClassification.ReadOnly = true;
            this.colClassification.Width = 100;
            // 
            // colParameter
            // 
            this.colParameter.HeaderText = "Parameter";
            this.colParameter.Name = "colParameter";
            this.colParameter.ReadOnly = true;
            this.colParameter.Width = 140;
            // 
            // colCompareType
            // 
            this.colCompareType.HeaderText = "Compare";
            this.colCompareType.Name = "colCompareType";
            this.colCompareType.ReadOnly = true;
            this.colCompareType.Width = 90;
            // 
            // colOperator
            // 
            this.colOperator.HeaderText = "Operator";
            this.colOperator.Name = "colOperator";
            this.colOperator.ReadOnly = true;
            this.colOperator.Width = 70;
            // 
            // colValues
            // 
            this.colValues.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colValues.HeaderText = "Values";
            this.colValues.Name = "colValues";
            this.colValues.ReadOnly = true;
            // 
            // lbSortOrder
            // 
            this.lbSortOrder.AutoSize = true;
            this.lbSortOrder.Location = new System.Drawing.Point(12, 243);
            this.lbSortOrder.Name = "lbSortOrder";
            this.lbSortOrder.TabIndex = 1;
            this.lbSortOrder.Text = "Sort order";
            // 
            // cbSortOrder
            // 
            this.cbSortOrder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSortOrder.FormattingEnabled = true;
            this.cbSortOrder.Location = new System.Drawing.Point(110, 240);
            this.cbSortOrder.Name = "cbSortOrder";
            this.cbSortOrder.Size = new System.Drawing.Size(150, 21);
            this.cbSortOrder.TabIndex = 2;
            this.cbSortOrder.SelectedIndexChanged += new System.EventHandler(this.CbSortOrder_SelectedIndexChanged);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(553, 239);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.BtnRemove_Click);
            // 
            // lbClassification
            // 
            this.lbClassification.AutoSize = true;
            this.lbClassification.Location = new System.Drawing.Point(12, 275);
            this.lbClassification.Name = "lbClassification";
            this.lbClassification.TabIndex = 4;
            this.lbClassification.Text = "Classification";
            // 
            // tbClassification
            // 
            this.tbClassification.Location = new System.Drawing.Point(110, 272);
            this.tbClassification.Name = "tbClassification";
            this.tbClassification.Size = new System.Drawing.Size(150, 20);
            this.tbClassification.TabIndex = 5;
            // 
            // lbParameter
            // 
            this.lbParameter.AutoSize = true;
            this.lbParameter.Location = new System.Drawing.Point(12, 302);
            this.lbParameter.Name = "lbParameter";
            this.lbParameter.TabIndex = 6;
            this.lbParameter.Text = "Parameter";
            // 
            // tbParameter
            // 
            this.tbParameter.ReadOnly = true;
            this.tbParameter.Location = new System.Drawing.Point(110, 299);
            this.tbParameter.Name = "tbParameter";
            this.tbParameter.Size = new System.Drawing.Size(300, 20);
            this.tbParameter.TabIndex = 7;
            // 
            // btnParameter
            // 
            this.btnParameter.Location = new System.Drawing.Point(416, 298);
            this.btnParameter.Name = "btnParameter";
            this.btnParameter.Size = new System.Drawing.Size(30, 23);
            this.btnParameter.TabIndex = 8;
            this.btnParameter.Text = "...";
            this.btnParameter.UseVisualStyleBackColor = true;
            this.btnParameter.Click += new System.EventHandler(this.BtnParameter_Click);
            // 
            // lbProperty
            // 
            this.lbProperty.AutoSize = true;
            this.lbProperty.Location = new System.Drawing.Point(12, 329);
            this.lbProperty.Name = "lbProperty";
            this.lbProperty.TabIndex = 9;
            this.lbProperty.Text = "Property";
            // 
            // cbProperty
            // 
            this.cbProperty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProperty.FormattingEnabled = true;
            this.cbProperty.Location = new System.Drawing.Point(110, 326);
            this.cbProperty.Name = "cbProperty";
            this.cbProperty.Size = new System.Drawing.Size(150, 21);
            this.cbProperty.TabIndex = 10;
            // 
            // lbCompareType
            // 
            this.lbCompareType.AutoSize = true;
            this.lbCompareType.Location = new System.Drawing.Point(12, 356);
            this.lbCompareType.Name = "lbCompareType";
            this.lbCompareType.TabIndex = 11;
            this.lbCompareType.Text = "Compare";
            // 
            // cbCompareType
            // 
            this.cbCompareType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCompareType.FormattingEnabled = true;
            this.cbCompareType.Location = new System.Drawing.Point(110, 353);
            this.cbCompareType.Name = "cbCompareType";
            this.cbCompareType.Size = new System.Drawing.Size(150, 21);
            this.cbCompareType.TabIndex = 12;
            // 
            // lbOperator
            // 
            this.lbOperator.AutoSize = true;
            this.lbOperator.Location = new System.Drawing.Point(12, 383);
            this.lbOperator.Name = "lbOperator";
            this.lbOperator.TabIndex = 13;
            this.lbOperator.Text = "Operator";
            // 
            // cbOperator
            // 
            this.cbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOperator.FormattingEnabled = true;
            this.cbOperator.Location = new System.Drawing.Point(110, 380);
            this.cbOperator.Name = "cbOperator";
            this.cbOperator.Size = new System.Drawing.Size(150, 21);
            this.cbOperator.TabIndex = 14;
            // 
            // lbValues
            // 
            this.lbValues.AutoSize = true;
            this.lbValues.Location = new System.Drawing.Point(280, 329);
            this.lbValues.Name = "lbValues";
            this.lbValues.TabIndex = 15;
            this.lbValues.Text = "Values (one a line)";
            // 
            // tbValues
            // 
            this.tbValues.AcceptsReturn = true;
            this.tbValues.Multiline = true;
            this.tbValues.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbValues.Location = new System.Drawing.Point(280, 345);
            this.tbValues.Name = "tbValues";
            this.tbValues.Size = new System.Drawing.Size(266, 80);
            this.tbValues.TabIndex = 16;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(553, 345);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 17;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(472, 430);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 18;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(553, 430);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // RuleEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(640, 465);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.tbValues);
            this.Controls.Add(this.lbValues);
            this.Controls.Add(this.cbOperator);
            this.Controls.Add(this.lbOperator);
            this.Controls.Add(this.cbCompareType);
            this.Controls.Add(this.lbCompareType);
            this.Controls.Add(this.cbProperty);
            this.Controls.Add(this.lbProperty);
            this.Controls.Add(this.btnParameter);
            this.Controls.Add(this.tbParameter);
            this.Controls.Add(this.lbParameter);
            this.Controls.Add(this.tbClassification);
            this.Controls.Add(this.lbClassification);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.cbSortOrder);
            this.Controls.Add(this.lbSortOrder);
            this.Controls.Add(this.dgvRules);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RuleEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RuleEditor";
            ((System.ComponentModel.ISupportInitialize)(this.dgvRules)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvRules;
        private System.Windows.Forms.DataGridViewTextBoxColumn colClassification;
        private System.Windows.Forms.DataGridViewTextBoxColumn colParameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCompareType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colOperator;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValues;
        private System.Windows.Forms.Label lbSortOrder;
        private System.Windows.Forms.ComboBox cbSortOrder;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Label lbClassification;
        private System.Windows.Forms.TextBox tbClassification;
        private System.Windows.Forms.Label lbParameter;
        private System.Windows.Forms.TextBox tbParameter;
        private System.Windows.Forms.Button btnParameter;
        private System.Windows.Forms.Label lbProperty;
        private System.Windows.Forms.ComboBox cbProperty;
        private System.Windows.Forms.Label lbCompareType;
        private System.Windows.Forms.ComboBox cbCompareType;
        private System.Windows.Forms.Label lbOperator;
        private System.Windows.Forms.ComboBox cbOperator;
        private System.Windows.Forms.Label lbValues;
        private System.Windows.Forms.TextBox tbValues;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
