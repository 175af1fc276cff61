/*
 * Edits and saves the document's GlobalSettingsEx. The constructor loads the stored values into
 * the checkboxes, the door fire-rating text and a filter combo; SetDoorFireRating swaps the chosen
 * parameter in memory; BtnOK copies the controls back and writes everything in one transaction.
 * Nothing reaches the document before OK.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CodeTracker
{
    /// <summary>
    /// "Global Settings": edits the GlobalSettingsEx of the document (the IFC update switches, the door fire rating
    /// parameter and the element filter the classification leaves out).
    /// </summary>
    public partial class ResourceDialog : Form
    {
        private Document Doc { get; set; }
        private GlobalSettingsEx Settings { get; set; }
        private List<FilterItem> filterItems;

        public ResourceDialog(Document doc)
        {
            InitializeComponent();

            Doc = doc;
            Settings = GlobalSettingsEx.GetSettings(doc, false);

            ckUpdateIfcName.Checked = Settings.UpdateIfcName;
            ckUpdateIfcReference.Checked = Settings.UpdateIfcReference;
            ckUpdateIfcClassification.Checked = Settings.UpdateIfcClassification;
            ckUpdateIfcLayer.Checked = Settings.UpdateIfcLayer;
            tbDoorFireRating.Text = Settings.IdDoorFireRating.Name;
            ckFilterIsExclusive.Checked = Settings.FilterIsExclusive;

            filterItems = new FilteredElementCollector(doc).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>().Select(f => new FilterItem(f)).OrderBy(x => x.Name).ToList();
            // The inserted first entry is the fallback selection when no filter matches the stored
            // id.
            filterItems.Insert(0, new FilterItem(ResourceStrings.LookupString(112997))); // Insert default value
            cbElementFilter.DataSource = filterItems;
            // Matched by element id: a stored -1, or the id of a filter no longer in the document,
            // finds no match, so index 0 is selected.
            var stored = filterItems.FindIndex(x => x.FilterElement != null && x.FilterElement.Id.IntegerValue == Settings.IdElementFilter);
            cbElementFilter.SelectedIndex = stored >= 0 ? stored : 0;
        }

        /// <summary>
        /// Takes the parameter the door fire rating is read from; refuses an empty choice.
        /// </summary>
        internal bool SetDoorFireRating(ParameterData parameter)
        {
            // A null or nameless choice is refused and the stored parameter and the text stay as
            // they were; true means the change was taken.
            if (parameter == null || string.IsNullOrEmpty(parameter.Name))
                return false;

            Settings.IdDoorFireRating = parameter;
            tbDoorFireRating.Text = parameter.Name;
            return true;
        }

        private void BtnDoorFireRating_Click(object sender, EventArgs e)
        {
            var parameters = CodeTrackerUtils.GetParameters(Doc, BuiltInCategory.OST_Doors);
            // The _Auto entry goes first and has no ParameterKey, so NotSet is true for it.
            parameters.Insert(0, new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true });
            using (var selector = new ParameterSelector(parameters, Settings.IdDoorFireRating))
            {
                // The choice is applied only on OK; a refused choice leaves the settings
                // unchanged.
                if (selector.ShowDialog(this) == DialogResult.OK)
                    SetDoorFireRating(selector.ParameterItem);
            }
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            Settings.UpdateIfcName = ckUpdateIfcName.Checked;
            Settings.UpdateIfcReference = ckUpdateIfcReference.Checked;
            Settings.UpdateIfcClassification = ckUpdateIfcClassification.Checked;
            Settings.UpdateIfcLayer = ckUpdateIfcLayer.Checked;
            Settings.FilterIsExclusive = ckFilterIsExclusive.Checked;
            var filter = (cbElementFilter.SelectedItem as FilterItem)?.FilterElement;
            // An entry without a FilterElement is stored as -1, which the constructor maps back to
            // index 0.
            Settings.IdElementFilter = filter != null ? filter.Id.IntegerValue : -1;

            // Writing to the document needs an open transaction; the window caption is used as its
            // name.
            using (var trans = new Transaction(Doc, Text))
            {
                trans.Start();
                GlobalSettingsEx.SetSettings(Settings, Doc);
                trans.Commit();
            }
        }
    }
}
