namespace CodeTracker
{
    partial class ResourceDialog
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
            this.gbIfc = new System.Windows.Forms.GroupBox();
            this.ckUpdateIfcName = new System.Windows.Forms.CheckBox();
            this.ckUpdateIfcReference = new System.Windows.Forms.CheckBox();
            this.ckUpdateIfcClassification = new System.Windows.Forms.CheckBox();
            this.ckUpdateIfcLayer = new System.Windows.Forms.CheckBox();
            this.lbDoorFireRating = new System.Windows.Forms.Label();
            this.tbDoorFireRating = new System.Windows.Forms.TextBox();
            this.btnDoorFireRating = new System.Windows.Forms.Button();
            this.lbElementFilter = new System.Windows.Forms.Label();
            this.cbElementFilter = new System.Windows.Forms.ComboBox();
            this.ckFilterIsExclusive = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbIfc.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbIfc
            // 
            this.gbIfc.Controls.Add(this.ckUpdateIfcName);
            this.gbIfc.Controls.Add(this.ckUpdateIfcReference);
            this.gbIfc.Controls.Add(this.ckUpdateIfcClassification);
            this.gbIfc.Controls.Add(this.ckUpdateIfcLayer);
            this.gbIfc.Location = new System.Drawing.Point(12, 12);
            this.gbIfc.Name = "gbIfc";
            this.gbIfc.Size = new System.Drawing.Size(349, 118);
            this.gbIfc.TabIndex = 0;
            this.gbIfc.TabStop = false;
            this.gbIfc.Text = "Update IFC parameters on Accept";
            // 
            // ckUpdateIfcName
            // 
            this.ckUpdateIfcName.AutoSize = true;
            this.ckUpdateIfcName.Location = new System.Drawing.Point(12, 22);
            this.ckUpdateIfcName.Name = "ckUpdateIfcName";
            this.ckUpdateIfcName.Size = new System.Drawing.Size(80, 17);
            this.ckUpdateIfcName.TabIndex = 0;
            this.ckUpdateIfcName.Text = "IFC Name";
            this.ckUpdateIfcName.UseVisualStyleBackColor = true;
            // 
            // ckUpdateIfcReference
            // 
            this.ckUpdateIfcReference.AutoSize = true;
            this.ckUpdateIfcReference.Location = new System.Drawing.Point(12, 45);
            this.ckUpdateIfcReference.Name = "ckUpdateIfcReference";
            this.ckUpdateIfcReference.Size = new System.Drawing.Size(100, 17);
            this.ckUpdateIfcReference.TabIndex = 1;
            this.ckUpdateIfcReference.Text = "IFC Reference";
            this.ckUpdateIfcReference.UseVisualStyleBackColor = true;
            // 
            // ckUpdateIfcClassification
            // 
            this.ckUpdateIfcClassification.AutoSize = true;
            this.ckUpdateIfcClassification.Location = new System.Drawing.Point(12, 68);
            this.ckUpdateIfcClassification.Name = "ckUpdateIfcClassification";
            this.ckUpdateIfcClassification.Size = new System.Drawing.Size(115, 17);
            this.ckUpdateIfcClassification.TabIndex = 2;
            this.ckUpdateIfcClassification.Text = "IFC Classification";
            this.ckUpdateIfcClassification.UseVisualStyleBackColor = true;
            // 
            // ckUpdateIfcLayer
            // 
            this.ckUpdateIfcLayer.AutoSize = true;
            this.ckUpdateIfcLayer.Location = new System.Drawing.Point(12, 91);
            this.ckUpdateIfcLayer.Name = "ckUpdateIfcLayer";
            this.ckUpdateIfcLayer.Size = new System.Drawing.Size(75, 17);
            this.ckUpdateIfcLayer.TabIndex = 3;
            this.ckUpdateIfcLayer.Text = "IFC Layer";
            this.ckUpdateIfcLayer.UseVisualStyleBackColor = true;
            // 
            // lbDoorFireRating
            // 
            this.lbDoorFireRating.AutoSize = true;
            this.lbDoorFireRating.Location = new System.Drawing.Point(12, 142);
            this.lbDoorFireRating.Name = "lbDoorFireRating";
            this.lbDoorFireRating.Size = new System.Drawing.Size(90, 13);
            this.lbDoorFireRating.TabIndex = 1;
            this.lbDoorFireRating.Text = "Door fire rating";
            // 
            // tbDoorFireRating
            // 
            this.tbDoorFireRating.Location = new System.Drawing.Point(12, 158);
            this.tbDoorFireRating.Name = "tbDoorFireRating";
            this.tbDoorFireRating.ReadOnly = true;
            this.tbDoorFireRating.Size = new System.Drawing.Size(312, 20);
            this.tbDoorFireRating.TabIndex = 2;
            // 
            // btnDoorFireRating
            // 
            this.btnDoorFireRating.Location = new System.Drawing.Point(330, 157);
            this.btnDoorFireRating.Name = "btnDoorFireRating";
            this.btnDoorFireRating.Size = new System.Drawing.Size(31, 22);
            this.btnDoorFireRating.TabIndex = 3;
            this.btnDoorFireRating.Text = "...";
            this.btnDoorFireRating.UseVisualStyleBackColor = true;
            this.btnDoorFireRating.Click += new System.EventHandler(this.BtnDoorFireRating_Click);
            // 
            // lbElementFilter
            // 
            this.lbElementFilter.AutoSize = true;
            this.lbElementFilter.Location = new System.Drawing.Point(12, 190);
            this.lbElementFilter.Name = "lbElementFilter";
            this.lbElementFilter.Size = new System.Drawing.Size(150, 13);
            this.lbElementFilter.TabIndex = 4;
            this.lbElementFilter.Text = "Elements left out (filter)";
            // 
            // cbElementFilter
            // 
            this.cbElementFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbElementFilter.FormattingEnabled = true;
            this.cbElementFilter.Location = new System.Drawing.Point(12, 206);
            this.cbElementFilter.Name = "cbElementFilter";
            this.cbElementFilter.Size = new System.Drawing.Size(349, 21);
            this.cbElementFilter.TabIndex = 5;
            // 
            // ckFilterIsExclusive
            // 
            this.ckFilterIsExclusive.AutoSize = true;
            this.ckFilterIsExclusive.Location = new System.Drawing.Point(12, 233);
            this.ckFilterIsExclusive.Name = "ckFilterIsExclusive";
            this.ckFilterIsExclusive.Size = new System.Drawing.Size(110, 17);
            this.ckFilterIsExclusive.TabIndex = 6;
            this.ckFilterIsExclusive.Text = "Filter is exclusive";
            this.ckFilterIsExclusive.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(286, 266);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 266);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ResourceDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(373, 301);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.ckFilterIsExclusive);
            this.Controls.Add(this.cbElementFilter);
            this.Controls.Add(this.lbElementFilter);
            this.Controls.Add(this.btnDoorFireRating);
            this.Controls.Add(this.tbDoorFireRating);
            this.Controls.Add(this.lbDoorFireRating);
            this.Controls.Add(this.gbIfc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ResourceDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Global Settings";
            this.gbIfc.ResumeLayout(false);
            this.gbIfc.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbIfc;
        internal System.Windows.Forms.CheckBox ckUpdateIfcName;
        internal System.Windows.Forms.CheckBox ckUpdateIfcReference;
        internal System.Windows.Forms.CheckBox ckUpdateIfcClassification;
        internal System.Windows.Forms.CheckBox ckUpdateIfcLayer;
        private System.Windows.Forms.Label lbDoorFireRating;
        internal System.Windows.Forms.TextBox tbDoorFireRating;
        private System.Windows.Forms.Button btnDoorFireRating;
        private System.Windows.Forms.Label lbElementFilter;
        internal System.Windows.Forms.ComboBox cbElementFilter;
        internal System.Windows.Forms.CheckBox ckFilterIsExclusive;
        internal System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
