/*
 * Drives a modeless window that lists categories and parameter filters, resolves the stored
 * classification settings for the chosen one and lays out a result grid for them. Buttons and menu
 * items do no model work themselves: MakeRequest records a RequestId on the handler and raises the
 * external event, and the handler reads back CategoryItem, ClassificationMode, ResetAll, Settings
 * and SelectedRows. LoadSettings runs on each category change and again before an analysis, so
 * Settings and the columns match the current choice. Window bounds, mode and last category are
 * saved to user settings on close and restored on open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CodeTracker
{
    /// <summary>
    /// The TFM window (modeless): the category or filter to classify, the classification mode and the result grid.
    /// Its buttons and menu items hand their request to RequestHandler through the ExternalEvent.
    /// </summary>
    public partial class CodeUI : System.Windows.Forms.Form
    {
        private ExternalEvent exEvent;
        private RequestHandler handler;
        private UIDocument uidoc;
        /// <summary>
        /// Null until LoadSettings finds settings stored for the chosen item or a global entry;
        /// stays null when the document holds neither.
        /// </summary>
        private CodeTrackerStorageEx settings;
        /// <summary>
        /// Rebuilt on every grid selection change, in row order.
        /// </summary>
        private List<DataGridViewRow> selectedRows = new List<DataGridViewRow>();

        public CodeUI(ExternalEvent exEvent, RequestHandler handler, UIDocument uidoc)
        {
            InitializeComponent();
            this.exEvent = exEvent;
            this.handler = handler;
            this.uidoc = uidoc;
            // The mode list is filled before RestoreSettings so that the saved mode can be
            // selected in it.
            cbMode.DataSource = Enum.GetValues(typeof(ClassificationMode));
            FillCategories();
            RestoreSettings();
        }

        public CategoryItem CategoryItem
        {
            get { return cbCategory.SelectedItem as CategoryItem; }
        }

        public ClassificationMode ClassificationMode
        {
            get { return (ClassificationMode)cbMode.SelectedItem; }
        }

        public bool ResetAll
        {
            get { return ckResetAll.Checked; }
        }

        /// <summary>The settings of the chosen category, else the global ones for it.</summary>
        public CodeTrackerStorageEx Settings
        {
            get { return settings; }
        }

        public List<DataGridViewRow> SelectedRows
        {
            get { return selectedRows; }
            set { selectedRows = value; }
        }

        private void FillCategories()
        {
            var doc = uidoc.Document;
            var items = new List<CategoryItem>();
            // Stored settings come first in the list: each named entry except the global one,
            // provided it carries a CategoryItem, with its flags copied over.
            if (CodeTrackerStorageEx.GetAllSettings(doc, out var stored))
            {
                foreach (var entry in stored.Where(s => s.Key != CodeTrackerUtils._Global && s.Value.CategoryItem != null))
                    items.Add(new CategoryItem
                    {
                        Name = entry.Key,
                        SelectionId = entry.Value.CategoryItem.SelectionId,
                        IsCableTrayConduitCategory = entry.Value.CategoryItem.IsCableTrayConduitCategory,
                        IsCurtainCategory = entry.Value.CategoryItem.IsCurtainCategory,
                        IsCustomCircuitCategory = entry.Value.CategoryItem.IsCustomCircuitCategory
                    });
            }
            // Model categories of the document's non-type elements, less the excluded ids; GroupBy
            // on the id keeps one Category object per id.
            var categories = new FilteredElementCollector(doc).WhereElementIsNotElementType()
                .Where(e => e.Category != null && e.Category.CategoryType == CategoryType.Model && !CodeTrackerUtils.ExcludedInDropDowns.Contains(e.Category.Id))
                .Select(e => e.Category).GroupBy(c => c.Id).Select(g => g.First());
            foreach (var category in categories.OrderBy(c => c.Name))
            {
                // A category whose name matches a stored entry is not added again, so the stored
                // entry and its flags take its place.
                if (!items.Any(i => i.Name == category.Name))
                    items.Add(new CategoryItem { Name = category.Name, SelectionId = category.Id.IntegerValue });
            }
            foreach (var filter in new FilteredElementCollector(doc).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>().OrderBy(f => f.Name))
            {
                // Filters are matched by id rather than by name, so a filter already stored under
                // its id is skipped even if the stored name differs.
                if (!items.Any(i => i.SelectionId == filter.Id.IntegerValue))
                    items.Add(new CategoryItem { Name = filter.Name, SelectionId = filter.Id.IntegerValue });
            }
            cbCategory.Items.Clear();
            cbCategory.Items.AddRange(items.ToArray());
        }

        private void RestoreSettings()
        {
            var defaults = Properties.Settings.Default;
            // A zero-sized saved bound, as before any save, leaves the start position set by the
            // designer.
            if (defaults.DesktopBound.Width > 0 && defaults.DesktopBound.Height > 0)
            {
                StartPosition = FormStartPosition.Manual;
                DesktopBounds = defaults.DesktopBound;
            }
            // The mode is saved as its integer text; TryParse reads that, and IsDefined rejects a
            // number with no enum member, leaving the list's default selection.
            if (Enum.TryParse(defaults.ClassMode, out ClassificationMode mode) && Enum.IsDefined(typeof(ClassificationMode), mode))
                cbMode.SelectedItem = mode;
            // The item handed over carries only the saved name.
            CodeTrackerUtils.SetCategoryIndex(cbCategory, new CategoryItem { Name = defaults.LastCategoryInSettings });
        }

        /// <summary>resolves the settings as ClassificationPresenter does and lays out the grid's columns for them</summary>
        private void LoadSettings()
        {
            // Cleared first so that a category with no stored or global settings leaves Settings
            // null instead of keeping the previous category's.
            settings = null;
            var item = CategoryItem;
            if (item == null || !CodeTrackerStorageEx.GetAllSettings(uidoc.Document, out var stored))
                return;
            // Lookup is by name: settings stored under the item's name win; otherwise the global
            // entry is used and given the chosen item as its CategoryItem. The label shows which
            // of the two applies.
            if (stored.ContainsKey(item.Name))
            {
                settings = stored[item.Name];
                lbSettingsName.Text = item.Name;
            }
            else if (stored.ContainsKey(CodeTrackerUtils._Global))
            {
                settings = stored[CodeTrackerUtils._Global];
                settings.CategoryItem = item;
                lbSettingsName.Text = CodeTrackerUtils._Global;
            }
            if (settings != null)
                SetColumns();
        }

        /// <summary>every column, in the order ClassificationPresenter fills them; the optional ones shown when their part is in use</summary>
        private void SetColumns()
        {
            // Rows are dropped too, because their values would no longer line up with the new
            // columns.
            dataGridView1.Rows.Clear();
            dataGridView1.Columns.Clear();
            // The numbers are string ids passed to ResourceStrings.LookupString for the column
            // names; four columns always show, and the other six only when their parameter is not
            // _None.
            AddColumn(36509, true);
            AddColumn(106909, true);
            AddColumn(107126, settings.IdRefPriSysComp.Name != CodeTrackerUtils._None);
            AddColumn(107091, true);
            AddColumn(107058, settings.IdRefPriSysNo1.Name != CodeTrackerUtils._None);
            AddColumn(107049, settings.IdRefPriSysNo2.Name != CodeTrackerUtils._None);
            AddColumn(107012, settings.IdRefCompOccNo.Name != CodeTrackerUtils._None);
            AddColumn(107235, true);
            AddColumn(107230, settings.IdRefCompTypeNo1.Name != CodeTrackerUtils._None);
            AddColumn(107193, settings.IdRefCompTypeNo2.Name != CodeTrackerUtils._None);
        }

        /// <summary>a row's values fill the shown columns in order: a hidden one goes after them</summary>
        private void AddColumn(int id, bool shown)
        {
            string name = ResourceStrings.LookupString(id);
            // A shown column goes right after the visible ones already there, a hidden one at the
            // end. Example: two shown columns, then a hidden one inserted at 2, then a shown one
            // counts 2 visible and goes in at 2, pushing the hidden one to 3.
            int index = shown ? dataGridView1.Columns.Cast<DataGridViewColumn>().Count(c => c.Visible) : dataGridView1.Columns.Count;
            dataGridView1.Columns.Insert(index, new DataGridViewTextBoxColumn { Name = name, HeaderText = name, ReadOnly = true, Visible = shown });
        }

        private void MakeRequest(RequestId request)
        {
            // The request must be stored before Raise, because the handler picks it up later, when
            // Revit runs the external event outside this click.
            handler.Request.Make(request);
            exEvent.Raise();
        }

        private void cbCategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadSettings();
        }

        private void dataGridView1_SelectionChanged(object sender, EventArgs e)
        {
            // Sorted by index so that the list follows grid order, whatever order the rows were
            // picked in.
            SelectedRows = dataGridView1.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).ToList();
        }

        private void btnAnalyze_Click(object sender, EventArgs e)
        {
            // Reloaded so that the handler sees the settings and columns of the category shown
            // now.
            LoadSettings();
            MakeRequest(RequestId.TFMAnalyze);
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.Accept);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // The close request is raised before Close, because FormClosed disposes the external
            // event.
            MakeRequest(RequestId.CloseDialog);
            Close();
        }

        private void overrideRefPriSysClassToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.OverrideRefPriSysClass);
        }

        private void overrideRefCompClassToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.OverrideRefCompClass);
        }

        private void overrideRefPriSysCompToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.OverrideRefPriSysComp);
        }

        private void resetSysNo1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.ResetSysNo1);
        }

        private void resetSysNo2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.ResetSysNo2);
        }

        private void resetCompOccNoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.ResetCompOccNo);
        }

        private void resetCompNo1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.ResetCompNo1);
        }

        private void resetCompNo2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MakeRequest(RequestId.ResetCompNo2);
        }

        private void CodeUI_FormClosed(object sender, FormClosedEventArgs e)
        {
            var defaults = Properties.Settings.Default;
            defaults.DesktopBound = DesktopBounds;
            // Stored as the enum's integer text, the form that RestoreSettings parses.
            defaults.ClassMode = ((int)ClassificationMode).ToString();
            // With no category selected, the previously saved name is kept.
            if (CategoryItem != null)
                defaults.LastCategoryInSettings = CategoryItem.Name;
            defaults.Save();
            // The external event belongs to this window and is released with it.
            exEvent.Dispose();
        }
    }
}
