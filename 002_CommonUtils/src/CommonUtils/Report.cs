/*
 * Shows a list of error strings in a window, one per row of a grid that fills the form and hides
 * its headers. The constructor builds the controls first, then styles and fills the grid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CommonUtils
{
    public class Report : Form
    {
        private System.ComponentModel.IContainer components = null;

        private DataGridView dgv_reportError;

        public Report(List<string> errors)
        {

            // Creates dgv_reportError; the next two lines would reach a null grid if they ran
            // before this.
            InitializeComponent();
            DataGridViewUtils.InitializeDGVHideHeaders(dgv_reportError);
            // Each string is wrapped in a ValueHolder, so the grid gets one bound object per row;
            // an empty list gives an empty grid.
            dgv_reportError.DataSource = errors.Select(a => new ValueHolder<string>(a)).ToList();
        }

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
            dgv_reportError = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)dgv_reportError).BeginInit();
            SuspendLayout();
            // 
            // dgv_reportError
            // 
            dgv_reportError.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            dgv_reportError.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv_reportError.Dock = System.Windows.Forms.DockStyle.Fill;
            dgv_reportError.Location = new System.Drawing.Point(0, 0);
            dgv_reportError.Name = "dgv_reportError";
            dgv_reportError.Size = new System.Drawing.Size(653, 450);
            dgv_reportError.TabIndex = 0;
            // 
            // Report
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(653, 450);
            Controls.Add(dgv_reportError);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Report";
            Text = "Report";
            ((System.ComponentModel.ISupportInitialize)dgv_reportError).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
