/*
 * A small Windows Forms dialog that lists ParameterData items in a drop-down and preselects one
 * whose ParameterKey matches a given parameter. The chosen item is copied into ParameterItem
 * whenever the selection changes. RegexCheckBox is public for callers to read. The OK and Cancel
 * buttons close the form through their DialogResult values.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CodeTracker
{
    public class ParameterSelector : Form
    {
        public ParameterData ParameterItem;
        private IContainer components;
        private ComboBox cbTarget;
        private Button btnSelect;
        private Button btnCancel;
        private Label label1;
        public CheckBox RegexCheckBox;

        public ParameterSelector(List<ParameterData> parameterItems, ParameterData selectedParameter)
        {
            InitializeComponent();

            cbTarget.DataSource = parameterItems;
            IndexDefaultParameter(cbTarget, parameterItems, selectedParameter);
        }

        /// <summary>
        /// ParameterItem is filled only here, so it stays null while the list is empty.
        /// </summary>
        private void CbTarget_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.ParameterItem = cbTarget.SelectedItem as ParameterData;
        }

        /// <summary>
        /// Picks the first item whose ParameterKey equals the default's key, else index 0. For keys
        /// [A, B, C] and default B the index is 1; for default D it is 0. The Items.Count checks
        /// matter because setting SelectedIndex on an empty ComboBox throws.
        /// </summary>
        private void IndexDefaultParameter(ComboBox comboParam, List<ParameterData> paramList, ParameterData defaultParameter)
        {
            if (defaultParameter == null || string.IsNullOrEmpty(defaultParameter.ParameterKey))
            {
                if (comboParam.Items.Count > 0)
                    comboParam.SelectedIndex = 0;
                return;
            }

            var foundParams = paramList.Where(a => a.ParameterKey == defaultParameter.ParameterKey);
            int index = 0;
            if (foundParams.Any())
            {
                index = paramList.IndexOf(foundParams.First());
            }
            index = (index >= 0) ? index : 0;
            if (comboParam.Items.Count > 0)
                comboParam.SelectedIndex = index;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: places the controls and loads the form icon from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterSelector));
            this.cbTarget = new System.Windows.Forms.ComboBox();
            this.RegexCheckBox = new System.Windows.Forms.CheckBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbTarget
            // 
            this.cbTarget.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTarget.FormattingEnabled = true;
            this.cbTarget.Location = new System.Drawing.Point(12, 39);
            this.cbTarget.Name = "cbTarget";
            this.cbTarget.Size = new System.Drawing.Size(349, 21);
            this.cbTarget.TabIndex = 0;
            this.cbTarget.SelectedIndexChanged += new System.EventHandler(this.CbTarget_SelectedIndexChanged);
            // 
            // RegexCheckBox
            // 
            this.RegexCheckBox.AutoSize = true;
            this.RegexCheckBox.Location = new System.Drawing.Point(12, 92);
            this.RegexCheckBox.Name = "ckRGX";
            this.RegexCheckBox.Size = new System.Drawing.Size(170, 17);
            this.RegexCheckBox.TabIndex = 1;
            this.RegexCheckBox.Text = "ckRGX";
            this.RegexCheckBox.UseVisualStyleBackColor = true;
            // 
            // btnSelect
            // 
            this.btnSelect.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnSelect.Location = new System.Drawing.Point(286, 86);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "OK";
            this.btnSelect.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(205, 86);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            // 
            // ParameterSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(373, 121);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelect);
            this.Controls.Add(this.RegexCheckBox);
            this.Controls.Add(this.cbTarget);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParameterSelector";
            this.Text = "ParameterSelector";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
