/*
 * A Revit dialog where the user picks a zone filter, an optional linked model and an element
 * filter, chooses parameters for each in two grids, and then runs a zone comparison. On load it
 * reads the stored UI settings inside a transaction and fills the three combo boxes, each sorted
 * by name with a default entry at index 0. It then calls the change handlers directly so the two
 * grids get built. Grid edits and zone-height changes are written to storage at once through
 * SetFilterSettings, each in its own transaction, while the combo selections are saved through
 * SetUISettings on OK and on close. The _eventHandlingDeactivated flag silences handlers while the
 * code fills controls, and CompDocument tracks whether zones are searched in the host or in a
 * linked document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CommonUtils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CodeTracker
{
    /// <summary>
    /// Form for defining comparison locations for "Compare Horizontal Locations" command.
    /// </summary>
    public class RefCompLocHorDialog : System.Windows.Forms.Form
    {
        #region Fields

        /// <summary>
        /// Revit application handle; its active document is the target of the transactions and
        /// storage calls made by the save and load routines.
        /// </summary>
        private UIApplication UIApp { get; set; }

        /// <summary>
        /// Active document at construction time; filters, link instances and stored settings are
        /// read from it and never replaced.
        /// </summary>
        private Document RefDocument { get; set; }
        /// <summary>
        /// Document searched for zones; starts equal to RefDocument and is switched to the linked
        /// document by linkFileInstance_SelectedIndexChanged.
        /// </summary>
        private Document CompDocument { get; set; }
        /// <summary>
        /// UI settings read at load; they supply the initial combo selections, the fallback
        /// parameter lists for the grids and the fallback zone height.
        /// </summary>
        private RefComplexStorageEx CurrentRefComplexStorage { get; set; }

        // This flag is used to turn off event handling while we are programmatically 
        // changing the UI.
        private bool _eventHandlingDeactivated;

        /// <summary>
        /// Designer container, disposed in Dispose only when non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        /// <summary>
        /// Zone filters that have exactly one category; index 0 is a default item with no
        /// FilterElement, which GetZones treats as volumes of interest.
        /// </summary>
        private System.Windows.Forms.ComboBox refZoneComboX;
        /// <summary>
        /// All parameter filters; index 0 is a default item with no FilterElement, stored as
        /// ElementFilter -1.
        /// </summary>
        private System.Windows.Forms.ComboBox refElementComboX;
        private System.Windows.Forms.Label zoneLabel;
        private System.Windows.Forms.Label elementLabel;
        private System.Windows.Forms.Button refSelectToolButton;
        private System.Windows.Forms.Button compSelectToolButton;
        /// <summary>
        /// Bound to LinkItem entries; index 0 has Id -1 and stands for the host document.
        /// </summary>
        private System.Windows.Forms.ComboBox linkFileInstanceX;
        private System.Windows.Forms.Label linkLabel;
        private System.Windows.Forms.GroupBox zoneGroupBox;
        private System.Windows.Forms.GroupBox elementGroupBox;
        /// <summary>
        /// Its checked state is passed as the third argument to ProcessZoneElements.
        /// </summary>
        private System.Windows.Forms.CheckBox ignoreCutVCBox;
        /// <summary>
        /// Holds the three ZoneHeight values added at load; SaveZoneHeight parses its text back
        /// into the enum.
        /// </summary>
        private System.Windows.Forms.ComboBox zoneHeightCombo;
        private System.Windows.Forms.Label zoneHeightLabel;
        private System.Windows.Forms.TextBox descriptionTextBox;
        /// <summary>
        /// One combo column of zone parameters; the ParameterItem in each cell's Tag, not its
        /// Value, is what SaveZoneHeight reads.
        /// </summary>
        private System.Windows.Forms.DataGridView compParametersDataGrid;
        /// <summary>
        /// One combo column of element parameters; cell Tags are read by SaveParameters.
        /// </summary>
        private System.Windows.Forms.DataGridView refParametersDataGrid;
        private System.Windows.Forms.Label compParametersLabel;
        private System.Windows.Forms.Label refParametersLabel;
        #endregion

        #region Constructor

        /// <summary>
        /// Sentinel with key -1, inserted first in every parameter list; the save loops stop at the
        /// first row holding it, and setupDataGrid uses it for stored keys that are no longer
        /// available.
        /// </summary>
        private ParameterItem _noParameter = new ParameterItem(-1, CodeTrackerUtils._None);

        /// <summary>
        /// Constructor for the dialog
        /// </summary>
        public RefCompLocHorDialog(UIApplication uiapp)
        {
            
            // Required to initialize designer generated code
            InitializeComponent();

            // Assign RefDocument
            UIApp = uiapp;
            // Host and comparison document start out the same; only picking a link changes
            // CompDocument.
            RefDocument = UIApp.ActiveUIDocument.Document;
            CompDocument = RefDocument;

            //add event handling
            refParametersDataGrid.DataError += new DataGridViewDataErrorEventHandler(dataGridView_DataError);
            // Committing as soon as the cell is dirty makes a combo pick take effect immediately
            // instead of waiting for the cell to lose focus.
            refParametersDataGrid.CurrentCellDirtyStateChanged += new EventHandler(refDataGrid_CurrentCellDirtyStateChanged); // fix the selected index state error for combo boxes
            refParametersDataGrid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(refDataGrid_EditingControlShowing);

            // Both grids share one DataError handler, so neither grid shows its default error
            // dialog.
            compParametersDataGrid.DataError += new DataGridViewDataErrorEventHandler(dataGridView_DataError);
            compParametersDataGrid.CurrentCellDirtyStateChanged += new EventHandler(componentDataGrid_CurrentCellDirtyStateChanged); // fix the selected index state error for combo boxes
            compParametersDataGrid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(compDataGrid_EditingControlShowing);

        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Commits a pending combo edit in the zone-parameter grid as soon as the cell becomes
        /// dirty.
        /// </summary>
        void componentDataGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (compParametersDataGrid.IsCurrentCellDirty)
            {
                compParametersDataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Same as the zone grid: commits a pending combo edit in the element-parameter grid right
        /// away.
        /// </summary>
        void refDataGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (refParametersDataGrid.IsCurrentCellDirty)
            {
                refParametersDataGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Both branches do nothing, so data errors such as a cell value missing from the column's
        /// data source are silently ignored.
        /// </summary>
        void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            switch (anError.Context)
            {
                case DataGridViewDataErrorContexts.Display:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Selects the entry whose ParameterKey equals parameterId, or index 0 if the id is -1 or
        /// has no match. It assumes the combo is bound to listItems in the same order. Example:
        /// keys [-1, 12, 30] with id 30 gives index 2; id 99 gives index 0.
        /// </summary>
        private void SelectStoredFirst(System.Windows.Forms.ComboBox combo, List<ParameterItem> listItems, int parameterId)
        {
            if (parameterId != -1)
            {
                var matches = listItems.Where(x => x.ParameterKey == parameterId);
                var selectedIdx = 0;

                if (matches.Any())
                {
                    selectedIdx = listItems.IndexOf(matches.First());
                    // IndexOf returns -1 only if the match is not in the list; the guard keeps the
                    // index valid.
                    selectedIdx = selectedIdx >= 0 ? selectedIdx : 0;
                }

                // Setting SelectedIndex on an empty combo would throw, hence the count check.
                if (combo.Items.Count > 0) { combo.SelectedIndex = selectedIdx; }
            }
            else
            {
                if (combo.Items.Count > 0) { combo.SelectedIndex = 0; }
            }
        }

        /// <summary>
        /// Matches on the FilterElement's integer id. Default items have a null FilterElement and
        /// are filtered out first, so they only win through the fallback to index 0, where load
        /// inserts them.
        /// </summary>
        private void SelectStoredFirst(System.Windows.Forms.ComboBox combo, List<FilterItem> listItems, int parameterId)
        {
            if (combo.Items.Count == 0) { return; }

            if (parameterId == -1)
            {
                combo.SelectedIndex = 0;
                return;
            }

            // Example: stored filter id 4711 selects the sorted position of that filter; a deleted
            // filter falls back to the default item.
            var matches = listItems.Where(x => x.FilterElement != null).Where(x => x.FilterElement.Id.IntegerValue == parameterId);
            var selectedIdx = 0;

            if (matches.Any())
            {
                selectedIdx = listItems.IndexOf(matches.First());
                selectedIdx = selectedIdx >= 0 ? selectedIdx : 0;
            }

            combo.SelectedIndex = selectedIdx;
        }

        /// <summary>
        /// Matches on LinkItem.Id; -1, or an id no longer present, selects the host entry at index
        /// 0.
        /// </summary>
        private void SelectStoredFirst(System.Windows.Forms.ComboBox combo, List<LinkItem> listItems, int linkId)
        {
            if (combo.Items.Count == 0) { return; }

            if (linkId == -1)
            {
                combo.SelectedIndex = 0;
                return;
            }

            var matches = listItems.Where(x => x.Id == linkId);
            var selectedIdx = 0;

            if (matches.Any())
            {
                selectedIdx = listItems.IndexOf(matches.First());
                selectedIdx = selectedIdx >= 0 ? selectedIdx : 0;
            }

            combo.SelectedIndex = selectedIdx;
        }

        /// <summary>
        /// Load order matters: settings are read first, then the zone, link and element combos are
        /// bound with handlers silenced, and finally the grids are built explicitly.
        /// </summary>
        private void FormLoadEventHandler(object sender, EventArgs e)
        {
            using (var trans = new Transaction(UIApp.ActiveUIDocument.Document, ResourceStrings.LookupString(108485)))
            {
                trans.Start();
                // GetUISettings is called inside a committed transaction, so any document change
                // it makes is kept.
                CurrentRefComplexStorage = RefComplexStorageEx.GetUISettings(UIApp.ActiveUIDocument.Document);
                trans.Commit();
            }
            CommonUtils.RVTDebugUtils.CleanUpDebug(RefDocument);

            // Get all parameter filters
            var parameterFilters = new FilteredElementCollector(RefDocument).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>().ToList();

            // ZoneFilter list
            var zoneFilterItems = parameterFilters.Where(el => el.GetCategories().Count == 1).Select(se => new FilterItem(se)).ToList();
            // Binding a DataSource and setting SelectedIndex raise SelectedIndexChanged; with the
            // flag set, the zone and element handlers return early. The link handler does not
            // check the flag.
            _eventHandlingDeactivated = true;
            // Sorting happens before the default item is inserted, so the default always stays at
            // index 0.
            zoneFilterItems = zoneFilterItems.OrderBy(x => x.Name).ToList();

            // Insert default value
            zoneFilterItems.Insert(0, new FilterItem(string.Concat(ResourceStrings.LookupString(108281), LabelUtils.GetLabelFor(BuiltInCategory.OST_VolumeOfInterest), ResourceStrings.LookupString(108287))));
            // The zone combo is bound before the link combo, so refZoneComboX.SelectedItem is
            // already set if binding the links fires linkFileInstance_SelectedIndexChanged.
            refZoneComboX.DataSource = zoneFilterItems;
            SelectStoredFirst(refZoneComboX, zoneFilterItems, CurrentRefComplexStorage.ZoneFilter);

            // Link List

            var linkedFilesList = CodeTrackerUtils.GetRVTLinkedInstances(RefDocument).Select(x => new LinkItem(x.Id.IntegerValue, x.Name)).ToList();
            linkedFilesList = linkedFilesList.OrderBy(x => x.Name).ToList();
            // Id -1 becomes an invalid ElementId, so GetElement finds no RevitLinkInstance and
            // callers fall back to the host document and identity transform.
            linkedFilesList.Insert(0, new LinkItem(-1, ResourceStrings.LookupString(113013)));
            linkFileInstanceX.DataSource = linkedFilesList;


            SelectStoredFirst(linkFileInstanceX, linkedFilesList, CurrentRefComplexStorage.LinkId);

            // Element List
            var elementFilterItems = parameterFilters.Select(s => new FilterItem(s)).ToList();
            // Unlike the zone list, the element list keeps filters with any number of categories.
            elementFilterItems = elementFilterItems.OrderBy(x => x.Name).ToList();
            // Default entry with no FilterElement; selecting it stores ElementFilter -1, which
            // okButton_Click rejects.
            elementFilterItems.Insert(0, new FilterItem(ResourceStrings.LookupString(112997))); // Insert default value
            refElementComboX.DataSource = elementFilterItems;

            SelectStoredFirst(refElementComboX, elementFilterItems, CurrentRefComplexStorage.ElementFilter);
            // Items are added in this order; refZoneSelection_SelectedIndexChanged selects one by
            // IndexOf and falls back to index 0, ActualHeight.
            zoneHeightCombo.Items.Add(ZoneHeight.ActualHeight);
            zoneHeightCombo.Items.Add(ZoneHeight.HeightParameter);
            zoneHeightCombo.Items.Add(ZoneHeight.NextBuildingStorey);

            // Initialize parameter grids
            _eventHandlingDeactivated = false;
            // A null sender makes the link handler only set CompDocument and return, so the
            // document is settled before the zone and element grids are built.
            linkFileInstance_SelectedIndexChanged(null, null);
            refZoneSelection_SelectedIndexChanged(null, null);
            refElementSelection_SelectedIndexChanged(null, null);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The combo selections are saved before anything runs; a failed save shows a task
            // dialog and processing is skipped.
            var success = SaveSettings();
            if (success)
            {
                // Identity transform for zones in the host; replaced by the link's total transform
                // when a link is selected.
                var transform = Autodesk.Revit.DB.Transform.Identity;
                // Get linkInstace element
                var comboListItem = linkFileInstanceX.SelectedItem as LinkItem;
                // The host entry's id -1 yields null here, so the identity transform stays.
                var linkInstance = RefDocument.GetElement(new ElementId(comboListItem.Id)) as RevitLinkInstance;
                if (linkInstance != null)
                {
                    transform = linkInstance.GetTotalTransform();
                }
                var zoneItem = refZoneComboX.SelectedItem as FilterItem;
                // linkInstance may be null, which makes GetZones apply the host-side filter
                // directly.
                IList<Element> zones = GetZones(linkInstance, zoneItem);

                var refElementItem = refElementComboX.SelectedItem as FilterItem;

                // Zone settings are keyed to the zone filter element, which is null for the
                // default item.
                var zoneStorage = RefComplexStorageEx.GetFilterSettings(RefDocument, zoneItem.FilterElement);

                var targetStorage = RefComplexStorageEx.GetFilterSettings(RefDocument, refElementItem.FilterElement);
                // test that filters are selected
                if (targetStorage.ElementFilter == -1)
                {
                    // Runs when the chosen element filter has no stored settings, for example the
                    // default entry.
                    System.Windows.Forms.MessageBox.Show(ResourceStrings.LookupString(112964));
                    return;
                }

                // At least one zone parameter must be stored for the chosen zone filter.
                if (zoneStorage.Parameters.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceStrings.LookupString(112943));
                    return;
                }
                // At least one element parameter must be stored for the chosen element filter.
                if (targetStorage.Parameters.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceStrings.LookupString(113139));
                    return;
                }

                var zoneProcessor = new ZoneProcessor(UIApp, zoneStorage, targetStorage);
                // Zones, the link transform and the checkbox state are handed over; the dialog
                // stays open afterwards.
                zoneProcessor.ProcessZoneElements(zones, transform, ignoreCutVCBox.Checked);
            }
            else
            {
                Autodesk.Revit.UI.TaskDialog.Show(ResourceStrings.LookupString(108320), ResourceStrings.LookupString(113004));
            }

        }

        /// <summary>
        /// Returns zone elements from CompDocument. With the default item it returns volumes of
        /// interest. With a host filter it ANDs the filter's rules with its categories. With a link
        /// it first maps the filter to the linked document, and a failed mapping yields an empty
        /// list. Level filters return all levels sorted by elevation instead of filtered results.
        /// </summary>
        private List<Element> GetZones(RevitLinkInstance linkInstance, FilterItem comboListItem)
        {
            if (comboListItem.FilterElement == null)
            {
                return CodeTrackerUtils.GetZones(CompDocument, new ElementCategoryFilter(BuiltInCategory.OST_VolumeOfInterest));
            }

            ElementFilter hybridFilter = null;
            var categories = comboListItem.FilterElement.GetCategories();

            if (linkInstance == null)
            {
                ElementFilter filter = comboListItem.FilterElement.GetElementFilter();
                ElementMulticategoryFilter catFilter = new ElementMulticategoryFilter(categories);

                // GetElementFilter can return null for a filter with categories only; the category
                // filter alone is then used.
                hybridFilter = filter == null ? (ElementFilter)catFilter : new LogicalAndFilter(filter, catFilter);
            }
            else
            {
                // The filter has to be mapped to the linked document
                var filterMapper = new ParameterFilterMapper(RefDocument, CompDocument);
                ElementLogicalFilter linkFilter;
                // The filter's rules refer to host elements and parameters and must be translated
                // before they can run against the linked document.
                if (filterMapper.TryConvertFilter(comboListItem.FilterElement, out linkFilter))
                {
                    ElementMulticategoryFilter catFilter = new ElementMulticategoryFilter(categories);
                    hybridFilter = linkFilter == null ? (ElementFilter)catFilter : new LogicalAndFilter(linkFilter, catFilter);
                }
            }

            // Reached only when link mapping failed; no elements are returned.
            if (hybridFilter == null)
            {
                return new List<Element>();
            }

            // Checked after the filter is built, so a failed link mapping returns empty even for
            // level filters; otherwise every level is returned in ProjectElevation order,
            // regardless of the filter rules.
            if (categories.Contains(new ElementId(BuiltInCategory.OST_Levels)))
            {
                return LevelUtil.FindAllLevels(CompDocument)
                    .OrderBy(x => x.ProjectElevation).Cast<Element>().ToList();
            }
            // Zones matching both the filter rules and the filter's categories.
            return CodeTrackerUtils.GetZones(CompDocument, hybridFilter);
        }

        /// <summary>
        /// Closing raises FormClosing, which still saves the selections.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs on every close, so the combo selections persist; a failed save only shows a dialog
        /// and does not cancel the close.
        /// </summary>
        private void RefCompLocHorDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!SaveSettings())
            {
                Autodesk.Revit.UI.TaskDialog.Show(ResourceStrings.LookupString(108320), ResourceStrings.LookupString(113004));
            }
        }

        /// <summary>
        /// Saves only on user changes; programmatic selection in
        /// refZoneSelection_SelectedIndexChanged raises the flag first.
        /// </summary>
        private void zoneHeightCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_eventHandlingDeactivated)
            {
                SaveZoneHeight();
            }
        }

        /// <summary>
        /// Wraps SaveUISettings in a transaction; the transaction is committed whether or not the
        /// save succeeded.
        /// </summary>
        private bool SaveSettings()
        {
            bool success;
            using (var trans = new Transaction(UIApp.ActiveUIDocument.Document, ResourceStrings.LookupString(113114)))
            {
                trans.Start();
                success = SaveUISettings();
                trans.Commit();
            }
            return success;
        }

        /// <summary>
        /// Builds fresh settings from the zone combo, the height combo and the zone grid, and
        /// stores them against the selected zone filter in their own transaction.
        /// </summary>
        private bool SaveZoneHeight()
        {

            // Null for the default zone item; it is passed as-is to SetFilterSettings.
            var parameterFilter = (refZoneComboX.SelectedItem as FilterItem).FilterElement;

            var setting = new RefComplexStorageEx();
            
            // Save zone height

            var success = Enum.TryParse<ZoneHeight>(zoneHeightCombo.Text, true, out ZoneHeight zoneHeight);

            // -1 marks the default zone item.
            setting.ZoneFilter = parameterFilter == null ? -1 : parameterFilter.Id.IntegerValue;
            // If the text does not parse, zoneHeight holds the enum's default value; the method's
            // result comes from SetFilterSettings below.
            setting.SpatialHeight = zoneHeight;

            // Rows are read in order and the loop stops at the first empty or none row, so [A,
            // none, B] saves only [A]; the grid's blank new row has no Tag and also ends the loop.
            for (var i = 0; i < compParametersDataGrid.Rows.Count; i++)
            {
                // Right now the first column is the only column
                var item = compParametersDataGrid.Rows[i].Cells[0].Tag as ParameterItem;
                if (item == null || item.ParameterKey == -1)
                {
                    break;
                }
                setting.Parameters.Add(item);

            }

            // A separate transaction from SaveSettings, because this runs on each cell or height
            // change.
            using (var trans = new Transaction(UIApp.ActiveUIDocument.Document, ResourceStrings.LookupString(113114)))
            {
                trans.Start();
                 success = RefComplexStorageEx.SetFilterSettings(setting, UIApp.ActiveUIDocument.Document, parameterFilter);

                trans.Commit();
            }

            return success;
        }

        /// <summary>
        /// Same pattern as SaveZoneHeight for the element grid: stores the element filter id and
        /// the parameters up to the first empty or none row, keyed to the element filter.
        /// </summary>
        private bool SaveParameters()
        {
           var setting = new RefComplexStorageEx();

            // Store which filter element is used
            var filter = refElementComboX.SelectedItem as FilterItem;
            var parameterFilter = filter.FilterElement;
            // -1 marks the default element item, which okButton_Click refuses to process.
            setting.ElementFilter = parameterFilter == null ? -1 : parameterFilter.Id.IntegerValue;

            // Save the selected parameters in grid 
            for (var i = 0; i < refParametersDataGrid.Rows.Count; i++)
            {
                var item = refParametersDataGrid.Rows[i].Cells[0].Tag as ParameterItem;

                if (item == null || item.ParameterKey == -1)
                {
                    break;
                }
                setting.Parameters.Add(item);
            }

            bool success;
            using (var trans = new Transaction(UIApp.ActiveUIDocument.Document, ResourceStrings.LookupString(113114)))
            {
                trans.Start();

                success = RefComplexStorageEx.SetFilterSettings(setting, UIApp.ActiveUIDocument.Document, parameterFilter);

                trans.Commit();
            }

            return success;
        }

        /// <summary>
        /// Captures only the three combo selections, without parameters, and expects the caller to
        /// have a transaction open and each combo to have a selected item.
        /// </summary>
        private bool SaveUISettings()
        {
            var setting = new RefComplexStorageEx();

            // Save UI settings immidately
            var comboListItem = refZoneComboX.SelectedItem as FilterItem;
            setting.ZoneFilter = comboListItem.FilterElement == null ? -1 : comboListItem.FilterElement.Id.IntegerValue;

            var refElementItem = refElementComboX.SelectedItem as FilterItem;
            setting.ElementFilter = refElementItem.FilterElement == null ? -1 : refElementItem.FilterElement.Id.IntegerValue;

            var linkInstanceItem = linkFileInstanceX.SelectedItem as LinkItem;
            // The host entry stores -1.
            setting.LinkId = linkInstanceItem.Id;

            return RefComplexStorageEx.SetUISettings(setting, UIApp.ActiveUIDocument.Document);

        }

        /// <summary>
        /// Reads stored settings for one filter inside a transaction and returns true in every
        /// case.
        /// </summary>
        private bool GetFilterSettings(ParameterFilterElement parameterFilter, out RefComplexStorageEx filterSettings)
        {
            using (var trans = new Transaction(RefDocument, ResourceStrings.LookupString(113092)))
            {
                trans.Start();
                filterSettings = RefComplexStorageEx.GetFilterSettings(RefDocument, parameterFilter);
                trans.Commit();
            }
            return true;
        }

        /// <summary>
        /// Attached to the grid's editing combo; stores the pick in the current cell's Tag, which
        /// the save loop reads, then saves the element parameters immediately.
        /// </summary>
        private void refCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = (sender as System.Windows.Forms.ComboBox).SelectedItem as ParameterItem;
            if (item == null)
            {
                return;
            }
            // Tag rather than Value is written, because the save routines and
            // EditingControlShowing read Tag.
            refParametersDataGrid.CurrentCell.Tag = item;
            SaveParameters();
        }

        private void compCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = (sender as System.Windows.Forms.ComboBox).SelectedItem as ParameterItem;
            if (item == null)
            {
                return;
            }
            compParametersDataGrid.CurrentCell.Tag = item;
            // Saving through SaveZoneHeight stores the zone height together with the zone
            // parameters.
            SaveZoneHeight();
        }

        /// <summary>
        /// The grid reuses one editing ComboBox. The handler is detached while SelectedItem is
        /// synced from the cell's Tag, so the sync does not trigger a save, then reattached. The -=
        /// before += keeps a single subscription.
        /// </summary>
        private void refDataGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var combo = e.Control as System.Windows.Forms.ComboBox;

            if (combo != null)
            {
                combo.SelectedIndexChanged -= new EventHandler(refCombo_SelectedIndexChanged);
                combo.SelectedItem = refParametersDataGrid.CurrentCell.Tag;
                combo.SelectedIndexChanged += new EventHandler(refCombo_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Zone-grid counterpart of refDataGrid_EditingControlShowing, with the same detach, sync
        /// and reattach order.
        /// </summary>
        private void compDataGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var combo = e.Control as System.Windows.Forms.ComboBox;

            if (combo != null)
            {
                combo.SelectedIndexChanged -= new EventHandler(compCombo_SelectedIndexChanged);
                combo.SelectedItem = compParametersDataGrid.CurrentCell.Tag;
                combo.SelectedIndexChanged += new EventHandler(compCombo_SelectedIndexChanged);
            }
        }

        /// <summary>
        /// Rebuilds a grid from scratch: rows are cleared, the single combo column is created or
        /// rebound to availableItems, and one row is added per stored item. Stored keys missing
        /// from availableItems show as none. With nothing stored, only the grid's new row is set to
        /// none.
        /// </summary>
        void setupDataGrid(DataGridView dataGrid, List<ParameterItem> availableItems, List<ParameterItem> storedItems)
        {
            // Lazy query; each Contains below re-enumerates availableItems.
            var availableIds = availableItems.Select(x => x.ParameterKey);

            //Initialize the DataGrids rows.
            dataGrid.Rows.Clear();

            //Initialize the DataGrids columns.
            if (dataGrid.Columns.Count == 0)
            {
                var nameColumn = new DataGridViewComboBoxColumn()
                {
                    DataSource = availableItems,
                    ValueMember = ResourceStrings.LookupString(113075)
                };
                // The column is created only once per grid; later calls take the rebinding branch.
                dataGrid.Columns.Add(nameColumn);
            }
            else
            {
                var comboColumn = dataGrid.Columns[0] as DataGridViewComboBoxColumn;
                comboColumn.DataSource = availableItems;
                // After Rows.Clear only the blank new row can remain, so this rebinds at most that
                // row.
                foreach (DataGridViewRow row in dataGrid.Rows)
                {
                    (row.Cells[0] as DataGridViewComboBoxCell).DataSource = availableItems;
                }
            }

            // _noParameter, let old files work
            if (storedItems.Count() == 0)
            {
                // Rows[0] is the grid's blank new row, which survives Rows.Clear, so index 0
                // exists here.
                dataGrid.Rows[0].Cells[0].Value = _noParameter;
                dataGrid.Rows[0].Cells[0].Tag = _noParameter;
            }
            else
            {
                for (var i = 0; i < storedItems.Count(); i++)
                {
                    // Rows.Add inserts above the blank new row and returns the inserted index.
                    var idx = dataGrid.Rows.Add();
                    // Example: stored keys [5, 8] with available keys [-1, 5, 9] produce the rows
                    // 5 and none.
                    if (!availableIds.Contains(storedItems[i].ParameterKey)) // in case the schema item is missing
                    {
                        dataGrid.Rows[idx].Cells[0].Value = _noParameter;
                        dataGrid.Rows[idx].Cells[0].Tag = _noParameter;
                        continue;
                    }
                    dataGrid.Rows[idx].Cells[0].Value = storedItems[i];
                    dataGrid.Rows[idx].Cells[0].Tag = storedItems[i];
                }
            }
            dataGrid.CancelEdit(); // the edit began with the first row, before its value was set
            // Restarting the edit raises EditingControlShowing again, which syncs the editing
            // combo to the current cell's Tag.
            dataGrid.BeginEdit(false);
        }

        /// <summary>
        /// With a filter, the parameters filterable in common across its categories are returned.
        /// With the default item, the list is the room-from parameter, plus the window-room
        /// parameter when the document is workshared. Ids are turned into items by
        /// GetParameterItems.
        /// </summary>
        private List<ParameterItem> GetZoneParametersForFilter(ParameterFilterElement parameterFilter)
        {
            var parameterIds = new List<ElementId>();

            if (parameterFilter != null)
            {
                // Get all parameters for categories in filter expression
                var filterCategories = parameterFilter.GetCategories().ToList();
                parameterIds = Autodesk.Revit.DB.ParameterFilterUtilities.GetFilterableParametersInCommon(RefDocument, filterCategories).ToList();
            }
            else
            {
                parameterIds.Add(new ElementId(BuiltInParameter.FROM_ROOM_ELEMENT_ID));

                if (RefDocument.IsWorkshared)
                {
                    parameterIds.Add(new ElementId(BuiltInParameter.WINDOW_ROOM_ELEMENT_ID));
                }
            }

            return CodeTrackerUtils.GetParameterItems(RefDocument, parameterIds);
        }

        /// <summary>
        /// With a filter, its categories are used; with the default item, walls, electrical
        /// fixtures and duct terminals are used. The parameters filterable in common across them
        /// are returned.
        /// </summary>
        private List<ParameterItem> GetElementParametersForFilter(ParameterFilterElement parameterFilter)
        {
            var categories = new List<ElementId>();

            if (parameterFilter != null)
            {
                // Get all parameters for categories in filter expression
                categories = parameterFilter.GetCategories().ToList();

            }
            else
            {
                // Fallback categories used when no element filter is chosen.
                categories = new List<ElementId>() { new ElementId(BuiltInCategory.OST_Walls), new ElementId(BuiltInCategory.OST_ElectricalFixtures), new ElementId(BuiltInCategory.OST_DuctTerminal) };
            }

            // Get all parameters for categories in filter expression
            var parameters = Autodesk.Revit.DB.ParameterFilterUtilities.GetFilterableParametersInCommon(RefDocument, categories).ToList();
            return CodeTrackerUtils.GetParameterItems(RefDocument, parameters);
        }

        /// <summary>
        /// Rebuilds the zone grid for the selected zone filter and restores its stored zone height.
        /// </summary>
        private void refZoneSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_eventHandlingDeactivated) { return; }

            var comboListItem = refZoneComboX.SelectedItem as FilterItem;

            // Parameter choices come from RefDocument even when zones will be read from a linked
            // document.
            var parameterItems = GetZoneParametersForFilter(comboListItem.FilterElement);

            // by default the no parameter is added
            parameterItems.Insert(0, _noParameter);

            RefComplexStorageEx filterSettings;
            if (GetFilterSettings(comboListItem.FilterElement, out filterSettings))
            {
                setupDataGrid(compParametersDataGrid, parameterItems, filterSettings.Parameters);
                // Items hold boxed ZoneHeight values, so IndexOf matches by enum value; a value
                // not in the list gives -1, and index 0 is selected instead.
                var index = zoneHeightCombo.Items.IndexOf(filterSettings.SpatialHeight); // default to no height option...
                // Raised so the height change is not saved back while it is being restored.
                _eventHandlingDeactivated = true;
                zoneHeightCombo.SelectedIndex = index > -1 ? index : 0;
                _eventHandlingDeactivated = false;
            }
            else
            {
                setupDataGrid(compParametersDataGrid, parameterItems, CurrentRefComplexStorage.Parameters);
                var index = zoneHeightCombo.Items.IndexOf(CurrentRefComplexStorage.SpatialHeight); // default to no height option...
                _eventHandlingDeactivated = true;
                zoneHeightCombo.SelectedIndex = index > -1 ? index : 0;
                _eventHandlingDeactivated = false;
            }
        }

        /// <summary>
        /// Rebuilds the element grid: the default item uses the parameters from the load-time UI
        /// settings, and a real filter uses its own stored parameters.
        /// </summary>
        private void refElementSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_eventHandlingDeactivated) { return; }
            var filterItem = refElementComboX.SelectedItem as FilterItem;
            var parameterItems = GetElementParametersForFilter(filterItem.FilterElement);
            parameterItems.Insert(0, _noParameter);
            if (filterItem.FilterElement == null)
            {
                setupDataGrid(refParametersDataGrid, parameterItems, CurrentRefComplexStorage.Parameters);
            }
            else
            {
                RefComplexStorageEx filterSettings;
                if (GetFilterSettings(filterItem.FilterElement, out filterSettings))
                {
                    setupDataGrid(refParametersDataGrid, parameterItems, filterSettings.Parameters);
                }
                else
                {
                    // default back to existing schema
                    setupDataGrid(refParametersDataGrid, parameterItems, CurrentRefComplexStorage.Parameters);
                }
            }
        }

        /// <summary>
        /// Runs the selection tool for zone elements in the linked document when a link is chosen,
        /// otherwise in the host, with a label that depends on which document is used.
        /// </summary>
        private void refSelectToolButton_Clicked(object sender, EventArgs e)
        {
            // Get linkInstace element
            var linkListItem = linkFileInstanceX.SelectedItem as LinkItem;
            var label = ResourceStrings.LookupString(113076);
            var refLinkDocument = RefDocument;
            var linkInstance = RefDocument.GetElement(new ElementId(linkListItem.Id)) as RevitLinkInstance;
            if (linkInstance != null)
            {
                label = ResourceStrings.LookupString(113052);
                refLinkDocument = linkInstance.GetLinkDocument();
            }
            // select zone elements
            var zoneListItem = refZoneComboX.SelectedItem as FilterItem;
            // InvalidElementId is passed instead of a view id, unlike the element tool, which uses
            // the active view.
            CodeTrackerUtils.GetElementsByFilter(refLinkDocument, ElementId.InvalidElementId, zoneListItem.FilterElement, label);
        }

        /// <summary>
        /// Runs the selection tool for elements of the chosen element filter in the host, limited
        /// to the active graphical view.
        /// </summary>
        private void compSelectToolButton_Clicked(object sender, EventArgs e)
        {
            //use current view
            var listItem = refElementComboX.SelectedItem as FilterItem;
            CodeTrackerUtils.GetElementsByFilter(RefDocument, UIApp.ActiveUIDocument.ActiveGraphicalView.Id, listItem.FilterElement, ResourceStrings.LookupString(113276));
        }

        /// <summary>
        /// Sets CompDocument from the selected link. On a user change it also rebuilds the zone
        /// grid from the stored settings of the current zone filter; the zone height is left
        /// unchanged.
        /// </summary>
        private void linkFileInstance_SelectedIndexChanged(object sender, EventArgs e)
        {
            var listItem = linkFileInstanceX.SelectedItem as LinkItem;

            // Determine which document to look for the schema from
            if (listItem == null)
            {
                CompDocument = RefDocument;
            }
            else
            {
                var linkInstance = RefDocument.GetElement(
                    new ElementId(listItem.Id)) as RevitLinkInstance;
                // An entry that no longer resolves to a link instance falls back to the host
                // document.
                CompDocument = linkInstance != null ? linkInstance.GetLinkDocument() : RefDocument;
            }

            // The load routine calls this with a null sender only to set CompDocument before the
            // grids exist.
            if (sender == null)
            {
                return;
            }

            var filterItem = refZoneComboX.SelectedItem as FilterItem;

            // Guards against the link combo firing before the zone combo has a selection.
            if (filterItem == null)
            {
                return;
            }

            // Get all parameters for schema
            var filterSetting = RefComplexStorageEx.GetFilterSettings(RefDocument, filterItem.FilterElement);
            // Choices are read from RefDocument, the same as in
            // refZoneSelection_SelectedIndexChanged.
            var parameterItems = GetZoneParametersForFilter(filterItem.FilterElement);
            parameterItems.Insert(0, _noParameter);
            setupDataGrid(compParametersDataGrid, parameterItems, filterSetting.Parameters);
        }
        #endregion

        #region Designer

        /// <summary>
        /// Standard form disposal; components is disposed only when non-null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; control names, captions, the font name and the icon key all come from
        /// ResourceStrings lookups.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(RefCompLocHorDialog));
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.refZoneComboX = new System.Windows.Forms.ComboBox();
            this.refElementComboX = new System.Windows.Forms.ComboBox();
            this.zoneLabel = new System.Windows.Forms.Label();
            this.elementLabel = new System.Windows.Forms.Label();
            this.linkFileInstanceX = new System.Windows.Forms.ComboBox();
            this.linkLabel = new System.Windows.Forms.Label();
            this.zoneGroupBox = new System.Windows.Forms.GroupBox();
            this.compParametersLabel = new System.Windows.Forms.Label();
            this.compParametersDataGrid = new System.Windows.Forms.DataGridView();
            this.zoneHeightCombo = new System.Windows.Forms.ComboBox();
            this.zoneHeightLabel = new System.Windows.Forms.Label();
            this.refSelectToolButton = new System.Windows.Forms.Button();
            this.ignoreCutVCBox = new System.Windows.Forms.CheckBox();
            this.elementGroupBox = new System.Windows.Forms.GroupBox();
            this.refParametersLabel = new System.Windows.Forms.Label();
            this.refParametersDataGrid = new System.Windows.Forms.DataGridView();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.compSelectToolButton = new System.Windows.Forms.Button();
            this.zoneGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.compParametersDataGrid)).BeginInit();
            this.elementGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.refParametersDataGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.cancelButton.Location = new System.Drawing.Point(620, 406);
            this.cancelButton.Name = ResourceStrings.LookupString(113233);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = ResourceStrings.LookupString(113241);
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.okButton.Location = new System.Drawing.Point(539, 406);
            this.okButton.Name = ResourceStrings.LookupString(113219);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = ResourceStrings.LookupString(113224);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // refZoneComboX
            // 
            this.refZoneComboX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.refZoneComboX.FormattingEnabled = true;
            this.refZoneComboX.Location = new System.Drawing.Point(23, 96);
            this.refZoneComboX.Name = ResourceStrings.LookupString(113203);
            this.refZoneComboX.Size = new System.Drawing.Size(268, 21);
            this.refZoneComboX.TabIndex = 1;
            this.refZoneComboX.SelectedIndexChanged += new System.EventHandler(this.refZoneSelection_SelectedIndexChanged);
            // 
            // refElementComboX
            // 
            this.refElementComboX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.refElementComboX.FormattingEnabled = true;
            this.refElementComboX.Location = new System.Drawing.Point(17, 94);
            this.refElementComboX.Name = ResourceStrings.LookupString(113211);
            this.refElementComboX.Size = new System.Drawing.Size(268, 21);
            this.refElementComboX.TabIndex = 1;
            this.refElementComboX.SelectedIndexChanged += new System.EventHandler(this.refElementSelection_SelectedIndexChanged);
            // 
            // zoneLabel
            // 
            this.zoneLabel.AutoSize = true;
            this.zoneLabel.Font = new System.Drawing.Font(ResourceStrings.LookupString(36819), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zoneLabel.Location = new System.Drawing.Point(20, 78);
            this.zoneLabel.Name = ResourceStrings.LookupString(113187);
            this.zoneLabel.Size = new System.Drawing.Size(54, 13);
            this.zoneLabel.TabIndex = 2;
            this.zoneLabel.Text = ResourceStrings.LookupString(113194);
            // 
            // elementLabel
            // 
            this.elementLabel.AutoSize = true;
            this.elementLabel.Font = new System.Drawing.Font(ResourceStrings.LookupString(36819), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.elementLabel.Location = new System.Drawing.Point(14, 76);
            this.elementLabel.Name = ResourceStrings.LookupString(113174);
            this.elementLabel.Size = new System.Drawing.Size(67, 13);
            this.elementLabel.TabIndex = 2;
            this.elementLabel.Text = ResourceStrings.LookupString(113177);
            // 
            // linkFileInstanceX
            // 
            this.linkFileInstanceX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.linkFileInstanceX.FormattingEnabled = true;
            this.linkFileInstanceX.Location = new System.Drawing.Point(23, 44);
            this.linkFileInstanceX.Name = ResourceStrings.LookupString(113160);
            this.linkFileInstanceX.Size = new System.Drawing.Size(300, 21);
            this.linkFileInstanceX.TabIndex = 1;
            this.linkFileInstanceX.SelectedIndexChanged += new System.EventHandler(this.linkFileInstance_SelectedIndexChanged);
            // 
            // linkLabel
            // 
            this.linkLabel.AutoSize = true;
            this.linkLabel.Font = new System.Drawing.Font(ResourceStrings.LookupString(36819), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel.Location = new System.Drawing.Point(20, 25);
            this.linkLabel.Name = ResourceStrings.LookupString(36115);
            this.linkLabel.Size = new System.Drawing.Size(306, 13);
            this.linkLabel.TabIndex = 2;
            this.linkLabel.Text = ResourceStrings.LookupString(113393);
            // 
            // zoneGroupBox
            // 
            this.zoneGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.zoneGroupBox.Controls.Add(this.compParametersLabel);
            this.zoneGroupBox.Controls.Add(this.compParametersDataGrid);
            this.zoneGroupBox.Controls.Add(this.zoneHeightCombo);
            this.zoneGroupBox.Controls.Add(this.zoneHeightLabel);
            this.zoneGroupBox.Controls.Add(this.linkFileInstanceX);
            this.zoneGroupBox.Controls.Add(this.refZoneComboX);
            this.zoneGroupBox.Controls.Add(this.refSelectToolButton);
            this.zoneGroupBox.Controls.Add(this.zoneLabel);
            this.zoneGroupBox.Controls.Add(this.linkLabel);
            this.zoneGroupBox.Location = new System.Drawing.Point(12, 12);
            this.zoneGroupBox.Name = ResourceStrings.LookupString(36022);
            this.zoneGroupBox.Size = new System.Drawing.Size(340, 388);
            this.zoneGroupBox.TabIndex = 4;
            this.zoneGroupBox.TabStop = false;
            this.zoneGroupBox.Text = ResourceStrings.LookupString(113329);
            // 
            // compParametersLabel
            // 
            this.compParametersLabel.AutoSize = true;
            this.compParametersLabel.Font = new System.Drawing.Font(ResourceStrings.LookupString(36819), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.compParametersLabel.Location = new System.Drawing.Point(20, 130);
            this.compParametersLabel.Name = ResourceStrings.LookupString(36758);
            this.compParametersLabel.Size = new System.Drawing.Size(96, 13);
            this.compParametersLabel.TabIndex = 8;
            this.compParametersLabel.Text = ResourceStrings.LookupString(113339);
            // 
            // compParametersDataGrid
            // 
            this.compParametersDataGrid.AllowUserToResizeRows = false;
            this.compParametersDataGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.compParametersDataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.compParametersDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.compParametersDataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.compParametersDataGrid.Location = new System.Drawing.Point(23, 149);
            this.compParametersDataGrid.Name = ResourceStrings.LookupString(36852);
            this.compParametersDataGrid.Size = new System.Drawing.Size(300, 199);
            this.compParametersDataGrid.TabIndex = 7;
            // 
            // zoneHeightCombo
            // 
            this.zoneHeightCombo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.zoneHeightCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zoneHeightCombo.FormattingEnabled = true;
            this.zoneHeightCombo.Location = new System.Drawing.Point(110, 354);
            this.zoneHeightCombo.Name = ResourceStrings.LookupString(113321);
            this.zoneHeightCombo.Size = new System.Drawing.Size(213, 21);
            this.zoneHeightCombo.TabIndex = 5;
            this.zoneHeightCombo.SelectedIndexChanged += new System.EventHandler(this.zoneHeightCombo_SelectedIndexChanged);
            // 
            // zoneHeightLabel
            // 
            this.zoneHeightLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.zoneHeightLabel.AutoSize = true;
            this.zoneHeightLabel.Font = new System.Drawing.Font(ResourceStrings.LookupString(36819), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.zoneHeightLabel.Location = new System.Drawing.Point(20, 357);
            this.zoneHeightLabel.Name = ResourceStrings.LookupString(113838);
            this.zoneHeightLabel.Size = new System.Drawing.Size(64, 13);
            this.zoneHeightLabel.TabIndex = 6;
            this.zoneHeightLabel.Text = ResourceStrings.LookupString(113306);
            // 
            // refSelectToolButton
            // 
            this.refSelectToolButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.refSelectToolButton.ForeColor = System.Drawing.SystemColors.Control;
            this.refSelectToolButton.Image = CodeTracker.Properties.Resources.ResourceBitmap8;
            this.refSelectToolButton.Location = new System.Drawing.Point(297, 94);
            this.refSelectToolButton.Name = ResourceStrings.LookupString(113286);
            this.refSelectToolButton.Size = new System.Drawing.Size(26, 23);
            this.refSelectToolButton.TabIndex = 3;
            this.refSelectToolButton.UseVisualStyleBackColor = true;
            this.refSelectToolButton.Click += new System.EventHandler(this.refSelectToolButton_Clicked);
            // 
            // ignoreCutVCBox
            // 
            this.ignoreCutVCBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.ignoreCutVCBox.AutoSize = true;
            this.ignoreCutVCBox.Location = new System.Drawing.Point(35, 410);
            this.ignoreCutVCBox.Name = ResourceStrings.LookupString(113526);
            this.ignoreCutVCBox.Size = new System.Drawing.Size(122, 17);
            this.ignoreCutVCBox.TabIndex = 4;
            this.ignoreCutVCBox.Text = ResourceStrings.LookupString(113505);
            this.ignoreCutVCBox.UseVisualStyleBackColor = true;
            // 
            // elementGroupBox
            // 
            this.elementGroupBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.elementGroupBox.Controls.Add(this.refParametersLabel);
            this.elementGroupBox.Controls.Add(this.refParametersDataGrid);
            this.elementGroupBox.Controls.Add(this.descriptionTextBox);
            this.elementGroupBox.Controls.Add(this.refElementComboX);
            this.elementGroupBox.Controls.Add(this.compSelectToolButton);
            this.elementGroupBox.Controls.Add(this.elementLabel);
            this.elementGroupBox.Location = new System.Drawing.Point(358, 12);
            this.elementGroupBox.Name = ResourceStrings.LookupString(113493);
            this.elementGroupBox.Size = new System.Drawing.Size(337, 388);
            this.elementGroupBox.TabIndex = 4;
            this.elementGroupBox.TabStop = false;
            this.elementGroupBox.Text = ResourceStrings.LookupString(113475);
            // 
            // refParametersLabel
            // 
            this.refParametersLabel.AutoSize = true;
            this.refParametersLabel.Font = new System.Drawing.Font(ResourceStrings.LookupString(36819), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.refParametersLabel.Location = new System.Drawing.Point(16, 130);
            this.refParametersLabel.Name = ResourceStrings.LookupString(36804);
            this.refParametersLabel.Size = new System.Drawing.Size(93, 13);
            this.refParametersLabel.TabIndex = 8;
            this.refParametersLabel.Text = ResourceStrings.LookupString(113480);
            // 
            // refParametersDataGrid
            // 
            this.refParametersDataGrid.AllowUserToResizeRows = false;
            this.refParametersDataGrid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.refParametersDataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.refParametersDataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.refParametersDataGrid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.refParametersDataGrid.Location = new System.Drawing.Point(19, 149);
            this.refParametersDataGrid.Name = ResourceStrings.LookupString(113470);
            this.refParametersDataGrid.Size = new System.Drawing.Size(298, 199);
            this.refParametersDataGrid.TabIndex = 10;
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.descriptionTextBox.BackColor = System.Drawing.SystemColors.Control;
            this.descriptionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.descriptionTextBox.Location = new System.Drawing.Point(17, 19);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = ResourceStrings.LookupString(113448);
            this.descriptionTextBox.Size = new System.Drawing.Size(300, 49);
            this.descriptionTextBox.TabIndex = 9;
            this.descriptionTextBox.Text = ResourceStrings.LookupString(113425);
            // 
            // compSelectToolButton
            // 
            this.compSelectToolButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.compSelectToolButton.ForeColor = System.Drawing.SystemColors.Control;
            this.compSelectToolButton.Image = CodeTracker.Properties.Resources.ResourceBitmap8;
            this.compSelectToolButton.Location = new System.Drawing.Point(291, 92);
            this.compSelectToolButton.Name = ResourceStrings.LookupString(113653);
            this.compSelectToolButton.Size = new System.Drawing.Size(26, 23);
            this.compSelectToolButton.TabIndex = 3;
            this.compSelectToolButton.UseVisualStyleBackColor = true;
            this.compSelectToolButton.Click += new System.EventHandler(this.compSelectToolButton_Clicked);
            // 
            // RefCompLocHorDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(712, 442);
            this.Controls.Add(this.elementGroupBox);
            this.Controls.Add(this.zoneGroupBox);
            this.Controls.Add(this.ignoreCutVCBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.LookupString(35867))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.LookupString(113637);
            this.Text = ResourceStrings.LookupString(113625);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RefCompLocHorDialog_FormClosing);
            this.Load += new System.EventHandler(this.FormLoadEventHandler);
            this.zoneGroupBox.ResumeLayout(false);
            this.zoneGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.compParametersDataGrid)).EndInit();
            this.elementGroupBox.ResumeLayout(false);
            this.elementGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.refParametersDataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Nested Types

        /// <summary>
        /// Pairs a link instance's integer id with its name for the link combo; the host entry uses
        /// id -1.
        /// </summary>
        private class LinkItem
        {
            public string Name { get; set; }

            public int Id { get; set; }

            public LinkItem(int id, string name)
            {
                Id = id;
                Name = name;
            }

            /// <summary>
            /// The combo displays this text, since no DisplayMember is set on the link combo.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }
        #endregion
    }
}
