namespace CodeTracker
{
    partial class SetTFMManualUI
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
            this.lbElement = new System.Windows.Forms.Label();
            this.lbCategory = new System.Windows.Forms.Label();
            this.tbCategory = new System.Windows.Forms.TextBox();
            this.lbManual = new System.Windows.Forms.Label();
            this.tbManual = new System.Windows.Forms.TextBox();
            this.lbManualText = new System.Windows.Forms.Label();
            this.tbManualText = new System.Windows.Forms.TextBox();
            this.lbManualSplit = new System.Windows.Forms.Label();
            this.tbManualSplit = new System.Windows.Forms.TextBox();
            this.lbManualSplitNotes = new System.Windows.Forms.Label();
            this.tbManualSplitNotes = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbElement
            // 
            this.lbElement.AutoSize = true;
            this.lbElement.Location = new System.Drawing.Point(12, 12);
            this.lbElement.Name = "lbElement";
            this.lbElement.Size = new System.Drawing.Size(0, 13);
            this.lbElement.TabIndex = 0;
            // 
            // lbCategory
            // 
            this.lbCategory.AutoSize = true;
            this.lbCategory.Location = new System.Drawing.Point(12, 43);
            this.lbCategory.Name = "lbCategory";
            this.lbCategory.Size = new System.Drawing.Size(130, 13);
            this.lbCategory.TabIndex = 1;
            this.lbCategory.Text = "TFM_Category";
            // 
            // tbCategory
            // 
            this.tbCategory.Location = new System.Drawing.Point(160, 40);
            this.tbCategory.Name = "tbCategory";
            this.tbCategory.Size = new System.Drawing.Size(260, 20);
            this.tbCategory.TabIndex = 2;
            // 
            // lbManual
            // 
            this.lbManual.AutoSize = true;
            this.lbManual.Location = new System.Drawing.Point(12, 71);
            this.lbManual.Name = "lbManual";
            this.lbManual.Size = new System.Drawing.Size(130, 13);
            this.lbManual.TabIndex = 3;
            this.lbManual.Text = "TFM_Manual";
            // 
            // tbManual
            // 
            this.tbManual.Location = new System.Drawing.Point(160, 68);
            this.tbManual.Name = "tbManual";
            this.tbManual.Size = new System.Drawing.Size(260, 20);
            this.tbManual.TabIndex = 4;
            // 
            // lbManualText
            // 
            this.lbManualText.AutoSize = true;
            this.lbManualText.Location = new System.Drawing.Point(12, 99);
            this.lbManualText.Name = "lbManualText";
            this.lbManualText.Size = new System.Drawing.Size(130, 13);
            this.lbManualText.TabIndex = 5;
            this.lbManualText.Text = "TFM_Manual_Text";
            // 
            // tbManualText
            // 
            this.tbManualText.Location = new System.Drawing.Point(160, 96);
            this.tbManualText.Name = "tbManualText";
            this.tbManualText.Size = new System.Drawing.Size(260, 20);
            this.tbManualText.TabIndex = 6;
            // 
            // lbManualSplit
            // 
            this.lbManualSplit.AutoSize = true;
            this.lbManualSplit.Location = new System.Drawing.Point(12, 127);
            this.lbManualSplit.Name = "lbManualSplit";
            this.lbManualSplit.Size = new System.Drawing.Size(130, 13);
            this.lbManualSplit.TabIndex = 7;
            this.lbManualSplit.Text = "TFM_Manual_Split";
            // 
            // tbManualSplit
            // 
            this.tbManualSplit.Location = new System.Drawing.Point(160, 124);
            this.tbManualSplit.Name = "tbManualSplit";
            this.tbManualSplit.Size = new System.Drawing.Size(260, 20);
            this.tbManualSplit.TabIndex = 8;
            // 
            // lbManualSplitNotes
            // 
            this.lbManualSplitNotes.AutoSize = true;
            this.lbManualSplitNotes.Location = new System.Drawing.Point(12, 155);
            this.lbManualSplitNotes.Name = "lbManualSplitNotes";
            this.lbManualSplitNotes.Size = new System.Drawing.Size(130, 13);
            this.lbManualSplitNotes.TabIndex = 9;
            this.lbManualSplitNotes.Text = "TFM_Manual_Split_Notes";
            // 
            // tbManualSplitNotes
            // 
            this.tbManualSplitNotes.Location = new System.Drawing.Point(160, 152);
            this.tbManualSplitNotes.Name = "tbManualSplitNotes";
            this.tbManualSplitNotes.Size = new System.Drawing.Size(260, 20);
            this.tbManualSplitNotes.TabIndex = 10;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(264, 190);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(345, 190);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // SetTFMManualUI
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(432, 225);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbManualSplitNotes);
            this.Controls.Add(this.lbManualSplitNotes);
            this.Controls.Add(this.tbManualSplit);
            this.Controls.Add(this.lbManualSplit);
            this.Controls.Add(this.tbManualText);
            this.Controls.Add(this.lbManualText);
            this.Controls.Add(this.tbManual);
            this.Controls.Add(this.lbManual);
            this.Controls.Add(this.tbCategory);
            this.Controls.Add(this.lbCategory);
            this.Controls.Add(this.lbElement);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetTFMManualUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TFM Overrides";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbElement;
        private System.Windows.Forms.Label lbCategory;
        internal System.Windows.Forms.TextBox tbCategory;
        private System.Windows.Forms.Label lbManual;
        internal System.Windows.Forms.TextBox tbManual;
        private System.Windows.Forms.Label lbManualText;
        internal System.Windows.Forms.TextBox tbManualText;
        private System.Windows.Forms.Label lbManualSplit;
        internal System.Windows.Forms.TextBox tbManualSplit;
        private System.Windows.Forms.Label lbManualSplitNotes;
        internal System.Windows.Forms.TextBox tbManualSplitNotes;
        internal System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
