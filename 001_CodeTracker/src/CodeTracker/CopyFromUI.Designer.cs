namespace CodeTracker
{
    partial class CopyFromUI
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
            this.rbElement = new System.Windows.Forms.RadioButton();
            this.btnPick = new System.Windows.Forms.Button();
            this.lbSource = new System.Windows.Forms.Label();
            this.rbModel = new System.Windows.Forms.RadioButton();
            this.cbModel = new System.Windows.Forms.ComboBox();
            this.lbTargets = new System.Windows.Forms.Label();
            this.btnCopy = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // rbElement
            // 
            this.rbElement.AutoSize = true;
            this.rbElement.Checked = true;
            this.rbElement.Location = new System.Drawing.Point(12, 14);
            this.rbElement.Name = "rbElement";
            this.rbElement.Size = new System.Drawing.Size(90, 17);
            this.rbElement.TabIndex = 0;
            this.rbElement.TabStop = true;
            this.rbElement.Text = "From element";
            this.rbElement.UseVisualStyleBackColor = true;
            // 
            // btnPick
            // 
            this.btnPick.Location = new System.Drawing.Point(120, 10);
            this.btnPick.Name = "btnPick";
            this.btnPick.Size = new System.Drawing.Size(75, 23);
            this.btnPick.TabIndex = 1;
            this.btnPick.Text = "Pick...";
            this.btnPick.UseVisualStyleBackColor = true;
            this.btnPick.Click += new System.EventHandler(this.BtnPick_Click);
            // 
            // lbSource
            // 
            this.lbSource.AutoEllipsis = true;
            this.lbSource.Location = new System.Drawing.Point(201, 15);
            this.lbSource.Name = "lbSource";
            this.lbSource.Size = new System.Drawing.Size(171, 13);
            this.lbSource.TabIndex = 2;
            // 
            // rbModel
            // 
            this.rbModel.AutoSize = true;
            this.rbModel.Location = new System.Drawing.Point(12, 45);
            this.rbModel.Name = "rbModel";
            this.rbModel.Size = new System.Drawing.Size(82, 17);
            this.rbModel.TabIndex = 3;
            this.rbModel.Text = "From model";
            this.rbModel.UseVisualStyleBackColor = true;
            // 
            // cbModel
            // 
            this.cbModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbModel.FormattingEnabled = true;
            this.cbModel.Location = new System.Drawing.Point(120, 44);
            this.cbModel.Name = "cbModel";
            this.cbModel.Size = new System.Drawing.Size(252, 21);
            this.cbModel.TabIndex = 4;
            // 
            // lbTargets
            // 
            this.lbTargets.AutoSize = true;
            this.lbTargets.Location = new System.Drawing.Point(12, 80);
            this.lbTargets.Name = "lbTargets";
            this.lbTargets.Size = new System.Drawing.Size(0, 13);
            this.lbTargets.TabIndex = 5;
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(216, 106);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(75, 23);
            this.btnCopy.TabIndex = 6;
            this.btnCopy.Text = "Copy";
            this.btnCopy.UseVisualStyleBackColor = true;
            this.btnCopy.Click += new System.EventHandler(this.BtnCopy_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 106);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // CopyFromUI
            // 
            this.AcceptButton = this.btnCopy;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 141);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.lbTargets);
            this.Controls.Add(this.cbModel);
            this.Controls.Add(this.rbModel);
            this.Controls.Add(this.lbSource);
            this.Controls.Add(this.btnPick);
            this.Controls.Add(this.rbElement);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyFromUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Transfer TFM Values";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbElement;
        private System.Windows.Forms.Button btnPick;
        private System.Windows.Forms.Label lbSource;
        private System.Windows.Forms.RadioButton rbModel;
        private System.Windows.Forms.ComboBox cbModel;
        private System.Windows.Forms.Label lbTargets;
        private System.Windows.Forms.Button btnCopy;
        private System.Windows.Forms.Button btnCancel;
    }
}
