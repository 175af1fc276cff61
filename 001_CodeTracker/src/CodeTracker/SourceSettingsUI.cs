/*
 * Edits the CodeTrackerStorageEx settings stored per category, per filter, or as _Global. The
 * constructor fills the combo with _Global, the stored entries, the model categories in use and
 * the parameter filters, then asks SetCategoryIndex to select _Global. Each selection runs
 * LoadSettings, which points Settings at the stored entry and copies it into the controls through
 * ShowSettings. The parameter pickers change Settings directly and then run ReadSettings followed
 * by ShowSettings. Save and Delete change the storage inside a transaction and then reload.
 * Settings is the one shared state, and it is null until a category has loaded.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CodeTracker
{
    /// <summary>
    /// "Element Settings": the CodeTrackerStorageEx settings of one category (or filter): the parameter each TFM part is
    /// read from, the numbering options and whether dependent elements are included. A category without settings of its
    /// own shows the _Global settings, as the classification reads them for it, and gets its own when saved.
    /// </summary>
    public partial class SourceSettingsUI : Form
    {
        private Document Doc { get; set; }
        /// <summary>
        /// The settings object being edited, taken from GetAllSettings. This is the category's own
        /// entry, or the _Global entry when the category has none.
        /// </summary>
        private CodeTrackerStorageEx Settings { get; set; }
        /// <summary>
        /// The parameters of the selected category, refreshed by LoadSettings and offered by both
        /// pickers.
        /// </summary>
        private List<ParameterData> Parameters { get; set; } = new List<ParameterData>();

        public SourceSettingsUI(Document doc)
        {
            InitializeComponent();

            Doc = doc;
            FillCategories();
            CodeTrackerUtils.SetCategoryIndex(cbCategory, new CategoryItem { Name = CodeTrackerUtils._Global });
        }

        private void FillCategories()
        {
            // _Global always comes first, with SelectionId -1.
            var items = new List<CategoryItem> { new CategoryItem { Name = CodeTrackerUtils._Global, SelectionId = -1 } };
            if (CodeTrackerStorageEx.GetAllSettings(Doc, out var stored))
            {
                // Stored entries are listed under their storage key, which overwrites the item's
                // Name. A category with its own settings therefore stays listed even when no
                // element of it remains in the model.
                foreach (var entry in stored.Where(s => s.Key != CodeTrackerUtils._Global && s.Value.CategoryItem != null))
                {
                    var item = entry.Value.CategoryItem;
                    item.Name = entry.Key;
                    items.Add(item);
                }
            }
            // This collects the model categories of non-type elements, minus ExcludedInDropDowns,
            // keeping each category Id once.
            var categories = new FilteredElementCollector(Doc).WhereElementIsNotElementType()
                .Where(e => e.Category != null && e.Category.CategoryType == CategoryType.Model && !CodeTrackerUtils.ExcludedInDropDowns.Contains(e.Category.Id))
                .Select(e => e.Category).GroupBy(c => c.Id).Select(g => g.First());
            foreach (var category in categories.OrderBy(c => c.Name))
            {
                // Categories are matched by name so that one already listed from storage is not
                // added twice.
                if (!items.Any(i => i.Name == category.Name))
                    items.Add(new CategoryItem { Name = category.Name, SelectionId = category.Id.IntegerValue });
            }
            foreach (var filter in new FilteredElementCollector(Doc).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>().OrderBy(f => f.Name))
            {
                // Filters are matched by element Id, because a stored filter entry carries the
                // prefixed name rather than the bare filter name.
                if (!items.Any(i => i.SelectionId == filter.Id.IntegerValue))
                    items.Add(new CategoryItem { Name = CodeTrackerUtils._FilterPrefix + filter.Name, SelectionId = filter.Id.IntegerValue });
            }
            cbCategory.Items.Clear();
            cbCategory.Items.AddRange(items.ToArray());
        }

        private void CbCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadSettings();
        }

        /// <summary>
        /// Reads the settings of the chosen category as the classification does: its own, else the _Global ones.
        /// </summary>
        private void LoadSettings()
        {
            var item = cbCategory.SelectedItem as CategoryItem;
            // If no settings can be read, Settings and the controls keep their previous contents.
            if (item == null || !CodeTrackerStorageEx.GetAllSettings(Doc, out var stored))
                return;

            // This lookup order matches the classification: the category's own entry first, then
            // _Global.
            if (stored.ContainsKey(item.Name))
            {
                Settings = stored[item.Name];
                lbSettingsName.Text = item.Name;
            }
            else
            {
                // The _Global entry must exist here. The SourceSettings command runs
                // StorageInitializer.InitDefaultStorage before it opens this form.
                Settings = stored[CodeTrackerUtils._Global];
                // The fallback object is tagged with the chosen item. Save also sets it, so saving
                // stores these values as the category's own entry.
                Settings.CategoryItem = item;
                lbSettingsName.Text = CodeTrackerUtils._Global;
            }
            // Delete is enabled only for a non-global item that has its own entry, since there is
            // nothing else to remove.
            btnDelete.Enabled = item.Name != CodeTrackerUtils._Global && stored.ContainsKey(item.Name);
            // Uses the item's SelectionId: -1 for _Global, a category Id, or a filter Id.
            Parameters = CodeTrackerUtils.GetParameters(Doc, item.SelectionId);
            ShowSettings();
        }

        private void ShowSettings()
        {
            // Copies every part of Settings into the controls. This overwrites any unsaved control
            // values, which is why the pickers call ReadSettings first.
            ckIncludeDependents.Checked = Settings.IncludeDependents;

            tbRefPriSysClass.Text = Settings.IdRefPriSysClass.Name;
            tbRefPriSysNo1.Text = Settings.IdRefPriSysNo1.Name;
            tbRefPriSysNo2.Text = Settings.IdRefPriSysNo2.Name;
            tbRefPriSysComp.Text = Settings.IdRefPriSysComp.Name;
            tbRefCompClass.Text = Settings.IdRefCompClass.Name;
            tbRefCompOccNo.Text = Settings.IdRefCompOccNo.Name;
            tbRefCompTypeNo1.Text = Settings.IdRefCompTypeNo1.Name;
            tbRefCompTypeNo2.Text = Settings.IdRefCompTypeNo2.Name;

            // Each group-by list is shown as its items' string forms joined by ", ". The boxes are
            // display only, because ReadSettings never reads them back.
            tbGroupByRefPriSysNo1X.Text = string.Join(", ", Settings.IdGroupByRefPriSysNo1X);
            tbGroupByRefPriSysNo2X.Text = string.Join(", ", Settings.IdGroupByRefPriSysNo2X);
            tbGroupByRefCompOccNoX.Text = string.Join(", ", Settings.IdGroupByRefCompOccNoX);
            tbGroupByRefCompTypeNo1X.Text = string.Join(", ", Settings.IdGroupByRefCompTypeNo1X);
            tbGroupByRefCompTypeNo2X.Text = string.Join(", ", Settings.IdGroupByRefCompTypeNo2X);

            ckItemizeRefPriSysNo1.Checked = Settings.ItemizeRefPriSysNo1;
            ckItemizeRefPriSysNo2.Checked = Settings.ItemizeRefPriSysNo2;
            ckItemizeRefCompOccNo.Checked = Settings.ItemizeRefCompOccNo;
            ckItemizeRefCompTypeNo1.Checked = Settings.ItemizeRefCompTypeNo1;
            ckItemizeRefCompTypeNo2.Checked = Settings.ItemizeRefCompTypeNo2;

            // Each stored value must lie within the control's Minimum and Maximum, because
            // assigning a NumericUpDown.Value outside that range throws.
            nudStartInRefPriSysNo1.Value = Settings.StartInRefPriSysNo1;
            nudStartInRefPriSysNo2.Value = Settings.StartInRefPriSysNo2;
            nudStartInRefCompOccNo.Value = Settings.StartInRefCompOccNo;
            nudStartInRefCompTypeNo1.Value = Settings.StartInRefCompTypeNo1;
            nudStartInRefCompTypeNo2.Value = Settings.StartInRefCompTypeNo2;

            nudDigitsRefPriSysNo1.Value = Settings.DigitsRefPriSysNo1;
            nudDigitsRefPriSysNo2.Value = Settings.DigitsRefPriSysNo2;
            nudDigitsRefCompOccNo.Value = Settings.DigitsRefCompOccNo;
            nudDigitsRefCompTypeNo1.Value = Settings.DigitsRefCompTypeNo1;
            nudDigitsRefCompTypeNo2.Value = Settings.DigitsRefCompTypeNo2;
        }

        private void ReadSettings()
        {
            // Reads back only the check boxes and numbers. Parameter parts and group-by lists are
            // not read here, because the pickers write them into Settings directly.
            Settings.IncludeDependents = ckIncludeDependents.Checked;

            Settings.ItemizeRefPriSysNo1 = ckItemizeRefPriSysNo1.Checked;
            Settings.ItemizeRefPriSysNo2 = ckItemizeRefPriSysNo2.Checked;
            Settings.ItemizeRefCompOccNo = ckItemizeRefCompOccNo.Checked;
            Settings.ItemizeRefCompTypeNo1 = ckItemizeRefCompTypeNo1.Checked;
            Settings.ItemizeRefCompTypeNo2 = ckItemizeRefCompTypeNo2.Checked;

            // The cast drops any fractional part of the decimal Value.
            Settings.StartInRefPriSysNo1 = (int)nudStartInRefPriSysNo1.Value;
            Settings.StartInRefPriSysNo2 = (int)nudStartInRefPriSysNo2.Value;
            Settings.StartInRefCompOccNo = (int)nudStartInRefCompOccNo.Value;
            Settings.StartInRefCompTypeNo1 = (int)nudStartInRefCompTypeNo1.Value;
            Settings.StartInRefCompTypeNo2 = (int)nudStartInRefCompTypeNo2.Value;

            Settings.DigitsRefPriSysNo1 = (int)nudDigitsRefPriSysNo1.Value;
            Settings.DigitsRefPriSysNo2 = (int)nudDigitsRefPriSysNo2.Value;
            Settings.DigitsRefCompOccNo = (int)nudDigitsRefCompOccNo.Value;
            Settings.DigitsRefCompTypeNo1 = (int)nudDigitsRefCompTypeNo1.Value;
            Settings.DigitsRefCompTypeNo2 = (int)nudDigitsRefCompTypeNo2.Value;
        }

        /// <summary>
        /// Takes the parameter a TFM part is read from. Refused: an empty choice; _Auto, _None or _SubDivision for the
        /// class parts (the classification reads them from a parameter); a parameter that may not be changed, since
        /// Accept and the overrides write the part back into it.
        /// </summary>
        internal bool SetParameter(PropertyId id, ParameterData parameter)
        {
            // An empty choice returns false and leaves Settings untouched.
            if (parameter == null || string.IsNullOrEmpty(parameter.Name))
                return false;
            // Placeholder choices are let through for the number parts and skip the
            // IsValidForChange check, which only real parameters must pass.
            if (parameter.NotSet)
            {
                if (id == PropertyId.RefPriSysClass || id == PropertyId.RefCompClass)
                    return false;
            }
            else if (!CodeTrackerUtils.IsValidForChange(parameter))
                return false;

            switch (id)
            {
                case PropertyId.RefPriSysClass: Settings.IdRefPriSysClass = parameter; break;
                case PropertyId.RefPriSysNo1: Settings.IdRefPriSysNo1 = parameter; break;
                case PropertyId.RefPriSysNo2: Settings.IdRefPriSysNo2 = parameter; break;
                case PropertyId.RefPriSysComp: Settings.IdRefPriSysComp = parameter; break;
                case PropertyId.RefCompClass: Settings.IdRefCompClass = parameter; break;
                case PropertyId.RefCompOccNo: Settings.IdRefCompOccNo = parameter; break;
                case PropertyId.RefCompTypeNo1: Settings.IdRefCompTypeNo1 = parameter; break;
                case PropertyId.RefCompTypeNo2: Settings.IdRefCompTypeNo2 = parameter; break;
                default: return false;
            }
            // Reading the controls before redrawing them keeps unsaved check box and number edits.
            // ShowSettings alone would reset them to the values in Settings.
            ReadSettings();
            ShowSettings();
            return true;
        }

        /// <summary>
        /// Adds a parameter the numbers are counted per; _None empties the list.
        /// </summary>
        internal bool AddGroupBy(List<ParameterData> groupBy, ParameterData parameter)
        {
            if (parameter == null || string.IsNullOrEmpty(parameter.Name))
                return false;

            // _None empties the list, and any other placeholder is refused. A parameter whose
            // ParameterKey is already present is not added again, so picking it twice still leaves
            // one entry.
            if (parameter.Name == CodeTrackerUtils._None)
                groupBy.Clear();
            else if (parameter.NotSet)
                return false;
            else if (!groupBy.Any(p => p.ParameterKey == parameter.ParameterKey))
                groupBy.Add(parameter);
            // groupBy is a list held by Settings, so the change is already in place. ReadSettings
            // then ShowSettings keep the other controls and refresh the joined text.
            ReadSettings();
            ShowSettings();
            return true;
        }

        private void PickParameter(PropertyId id, ParameterData current)
        {
            var parameters = new List<ParameterData>
            {
                new ParameterData { Name = CodeTrackerUtils._Auto, Instance = true },
                new ParameterData { Name = CodeTrackerUtils._None, Instance = true },
                new ParameterData { Name = CodeTrackerUtils._SubDivision, Instance = true },
            };
            // The class parts get no placeholders, only real parameters. SetParameter would refuse
            // a placeholder for them anyway.
            if (id == PropertyId.RefPriSysClass || id == PropertyId.RefCompClass)
                parameters.Clear();
            parameters.AddRange(Parameters);
            using (var selector = new ParameterSelector(parameters, current))
            {
                if (selector.ShowDialog(this) == DialogResult.OK)
                    SetParameter(id, selector.ParameterItem);
            }
        }

        private void PickGroupBy(List<ParameterData> groupBy)
        {
            // Only _None is offered as a placeholder, and no current choice is passed because the
            // list can hold several parameters.
            var parameters = new List<ParameterData> { new ParameterData { Name = CodeTrackerUtils._None, Instance = true } };
            parameters.AddRange(Parameters);
            using (var selector = new ParameterSelector(parameters, null))
            {
                if (selector.ShowDialog(this) == DialogResult.OK)
                    AddGroupBy(groupBy, selector.ParameterItem);
            }
        }

        /// <summary>
        /// Each button passes its part and the current parameter, so the selector can start from
        /// it.
        /// </summary>
        private void BtnRefPriSysClass_Click(object sender, EventArgs e) => PickParameter(PropertyId.RefPriSysClass, Settings.IdRefPriSysClass);
        private void BtnRefPriSysNo1_Click(object sender, EventArgs e) => PickParameter(PropertyId.RefPriSysNo1, Settings.IdRefPriSysNo1);
        private void BtnRefPriSysNo2_Click(object sender, EventArgs e) => PickParameter(PropertyId.RefPriSysNo2, Settings.IdRefPriSysNo2);
        private void BtnRefPriSysComp_Click(object sender, EventArgs e) => PickParameter(PropertyId.RefPriSysComp, Settings.IdRefPriSysComp);
        private void BtnRefCompClass_Click(object sender, EventArgs e) => PickParameter(PropertyId.RefCompClass, Settings.IdRefCompClass);
        private void BtnRefCompOccNo_Click(object sender, EventArgs e) => PickParameter(PropertyId.RefCompOccNo, Settings.IdRefCompOccNo);
        private void BtnRefCompTypeNo1_Click(object sender, EventArgs e) => PickParameter(PropertyId.RefCompTypeNo1, Settings.IdRefCompTypeNo1);
        private void BtnRefCompTypeNo2_Click(object sender, EventArgs e) => PickParameter(PropertyId.RefCompTypeNo2, Settings.IdRefCompTypeNo2);

        /// <summary>
        /// Each button passes the list object held by Settings, which AddGroupBy then changes in
        /// place.
        /// </summary>
        private void BtnGroupByRefPriSysNo1X_Click(object sender, EventArgs e) => PickGroupBy(Settings.IdGroupByRefPriSysNo1X);
        private void BtnGroupByRefPriSysNo2X_Click(object sender, EventArgs e) => PickGroupBy(Settings.IdGroupByRefPriSysNo2X);
        private void BtnGroupByRefCompOccNoX_Click(object sender, EventArgs e) => PickGroupBy(Settings.IdGroupByRefCompOccNoX);
        private void BtnGroupByRefCompTypeNo1X_Click(object sender, EventArgs e) => PickGroupBy(Settings.IdGroupByRefCompTypeNo1X);
        private void BtnGroupByRefCompTypeNo2X_Click(object sender, EventArgs e) => PickGroupBy(Settings.IdGroupByRefCompTypeNo2X);

        private void BtnSave_Click(object sender, EventArgs e)
        {
            var item = cbCategory.SelectedItem as CategoryItem;
            if (item == null || Settings == null)
                return;

            // ReadSettings picks up the last control edits, and CategoryItem is stored so that
            // FillCategories can list this entry later under its key.
            ReadSettings();
            Settings.CategoryItem = item;
            // The storage lives in the document, so the write needs an open transaction.
            using (var trans = new Transaction(Doc, Text))
            {
                trans.Start();
                CodeTrackerStorageEx.SaveSettings(Doc, item.Name, Settings);
                trans.Commit();
            }
            // Reloading after a save shows the entry's own name and enables Delete, because the
            // category now has settings of its own.
            LoadSettings();
        }

        private void BtnDelete_Click(object sender, EventArgs e)
        {
            var item = cbCategory.SelectedItem as CategoryItem;
            // The _Global entry cannot be deleted, because every category without its own settings
            // falls back to it.
            if (item == null || item.Name == CodeTrackerUtils._Global)
                return;

            using (var trans = new Transaction(Doc, Text))
            {
                trans.Start();
                CodeTrackerStorageEx.RemoveSettings(Doc, item.Name);
                trans.Commit();
            }
            // After removal, LoadSettings shows the category with the _Global values, as the
            // classification will now read it.
            LoadSettings();
        }
    }
}
