/*
 * Shows five TFM text parameters of one element for editing. Each text box is paired with its
 * shared parameter Guid in parameterBoxes, and that one map drives both reading and writing. The
 * constructor fills each box from the element, and OK writes every box back inside a single
 * transaction.
 */
using Autodesk.Revit.DB;
using CommonUtils;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CodeTracker
{
    /// <summary>
    /// "TFM overrides": the manual TFM values of one element (TFM_Category, TFM_Manual, TFM_Manual_Text,
    /// TFM_Manual_Split, TFM_Manual_Split_Notes); OK writes them to the element.
    /// </summary>
    public partial class SetTFMManualUI : Form
    {
        private Element Element { get; set; }
        /// <summary>
        /// Adding a field needs only one entry here; both the constructor loop and BtnOK_Click
        /// iterate this map.
        /// </summary>
        private Dictionary<TextBox, Guid> parameterBoxes;

        public SetTFMManualUI(Element element)
        {
            InitializeComponent();

            Element = element;
            lbElement.Text = CodeTrackerUtils.GetFamilyAndType(element) + " [" + element.Id.IntegerValue + "]";
            parameterBoxes = new Dictionary<TextBox, Guid>
            {
                { tbCategory, ParameterIds.TFM_Category },
                { tbManual, ParameterIds.TFM_Manual },
                { tbManualText, ParameterIds.TFM_Manual_Text },
                { tbManualSplit, ParameterIds.TFM_Manual_Split },
                { tbManualSplitNotes, ParameterIds.TFM_Manual_Split_Notes },
            };
            foreach (var box in parameterBoxes)
            {
                box.Key.Text = SharedParameterFactory.GetStringParameter(element, box.Value);
                // A box is disabled when the element lacks that parameter. The OK loop still
                // passes every box, disabled ones included, to SetStringParameter.
                box.Key.Enabled = element.get_Parameter(box.Value) != null;
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // One transaction makes the five writes a single undo step, named after the window
            // title.
            using (var trans = new Transaction(Element.Document, Text))
            {
                trans.Start();
                foreach (var box in parameterBoxes)
                {
                    SharedParameterFactory.SetStringParameter(box.Key.Text, Element, box.Value);
                }
                trans.Commit();
            }
        }
    }
}
