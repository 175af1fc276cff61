/*
 * Dialog that copies the shared TFM string parameters from source elements onto target elements of
 * the active document. The constructor fixes the targets from the current selection and lists the
 * loaded linked documents. Pick sets one source element. Copy builds source/target pairs in one of
 * two ways: from the picked element to each selected element, or by matching UniqueId in the
 * chosen linked document. It then writes every pair inside a single transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CommonUtils;

namespace CodeTracker
{
    /// <summary>
    /// "Transfer TFM Values": copies the TFM values of one picked element to the selected elements,
    /// or those of a linked model to the elements of this model with the same UniqueId.
    /// </summary>
    public partial class CopyFromUI : Form
    {
        // The TFM values that Accept writes.
        private static readonly Guid[] TFMValues =
        {
            ParameterIds.RefComplex, ParameterIds.RefPriSysLoc, ParameterIds.RefPriSysComp, ParameterIds.RefPriSysClass, ParameterIds.RefPriSysNo1, ParameterIds.RefPriSysNo2,
            ParameterIds.RefCompOccNo, ParameterIds.RefCompClass, ParameterIds.RefCompTypeNo1, ParameterIds.RefCompTypeNo2, ParameterIds.RefString, ParameterIds.RefPriSysOcc,
            ParameterIds.RefCompOcc, ParameterIds.RefCompType, ParameterIds.RefStringHist1, ParameterIds.RefStringHist2
        };

        private readonly UIDocument uidoc;
        private readonly Document doc;
        private readonly List<ElementId> targetIds;
        private Element sourceElement;

        public CopyFromUI(UIApplication uiapp)
        {
            InitializeComponent();
            uidoc = uiapp.ActiveUIDocument;
            doc = uidoc.Document;
            // The targets are read once, when the dialog opens, so selection changes made while it
            // is open, including the pick, do not alter them.
            targetIds = uidoc.Selection.GetElementIds().ToList();
            lbTargets.Text = targetIds.Count.ToString() + " elements selected.";
            cbModel.DisplayMember = "Title";
            foreach (RevitLinkInstance link in new FilteredElementCollector(doc).OfClass(typeof(RevitLinkInstance)))
            {
                Document linkDoc = link.GetLinkDocument();
                // Several link instances can share one linked document, so Contains keeps each
                // document listed once; an unloaded link returns null and is skipped.
                if (linkDoc != null && !cbModel.Items.Contains(linkDoc))
                {
                    cbModel.Items.Add(linkDoc);
                }
            }
            if (cbModel.Items.Count > 0)
            {
                cbModel.SelectedIndex = 0;
            }
            else
            {
                // With no loaded links the model option cannot be chosen, leaving only the element
                // option.
                rbModel.Enabled = false;
            }
        }

        private void BtnPick_Click(object sender, EventArgs e)
        {
            try
            {
                // Pressing Esc makes PickObject throw OperationCanceledException, caught below,
                // which leaves any earlier source and label unchanged.
                Reference reference = uidoc.Selection.PickObject(ObjectType.Element, "Pick the element to copy the TFM values from");
                sourceElement = doc.GetElement(reference);
                lbSource.Text = sourceElement.Name + " [" + sourceElement.Id + "]";
                rbElement.Checked = true;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
        }

        private void BtnCopy_Click(object sender, EventArgs e)
        {
            var pairs = new List<KeyValuePair<Element, Element>>();
            if (rbElement.Checked && sourceElement != null)
            {
                // The source is excluded so it is never copied onto itself when it is also part of
                // the selection.
                foreach (ElementId id in targetIds.Where(a => a != sourceElement.Id))
                {
                    pairs.Add(new KeyValuePair<Element, Element>(sourceElement, doc.GetElement(id)));
                }
            }
            else if (rbModel.Checked && cbModel.SelectedItem is Document model)
            {
                // When nothing is selected, every non-type element of this document is tried
                // against the linked model.
                IEnumerable<Element> targets = targetIds.Any()
                    ? targetIds.Select(a => doc.GetElement(a))
                    : new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements();
                foreach (Element target in targets)
                {
                    // Only elements whose UniqueId also exists in the linked document get a pair;
                    // the rest are silently left out.
                    Element source = model.GetElement(target.UniqueId);
                    if (source != null)
                    {
                        pairs.Add(new KeyValuePair<Element, Element>(source, target));
                    }
                }
            }
            // All writes share one transaction, so they are committed together as one undoable
            // step.
            using (Transaction t = new Transaction(doc, "Transfer TFM Values"))
            {
                t.Start();
                foreach (var pair in pairs)
                {
                    CopyValues(pair.Key, pair.Value);
                }
                t.Commit();
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private static void CopyValues(Element source, Element target)
        {
            foreach (Guid guid in TFMValues)
            {
                Parameter parameter = source.get_Parameter(guid);
                if (parameter != null)
                {
                    // A source parameter with no value is written as an empty string and clears
                    // the target; a parameter missing on the source is skipped, so the target
                    // keeps its value.
                    SharedParameterFactory.SetStringParameter(parameter.AsString() ?? string.Empty, target, guid);
                }
            }
        }
    }
}
