/*
 * Lists the document's parameter filters by name, shows how many elements the highlighted filter
 * yields and, on Select, makes those elements the current selection of the active document. Both
 * handlers call CodeTrackerUtils.GetElementsByFilter again for the chosen filter instead of
 * caching the result.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CodeTracker
{
    /// <summary>
    /// "Select by Filter": lists the filters (ParameterFilterElement) of the document; Select selects the elements
    /// that pass the chosen filter.
    /// </summary>
    public partial class FilterSelector : Form
    {
        private UIApplication UIApp { get; set; }
        private List<FilterItem> filterItems;

        public FilterSelector(UIApplication uiApp)
        {
            InitializeComponent();

            UIApp = uiApp;
            filterItems = new FilteredElementCollector(uiApp.ActiveUIDocument.Document).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>().Select(f => new FilterItem(f)).OrderBy(x => x.Name).ToList();
            lstFilters.DataSource = filterItems;
        }

        private void LstFilters_SelectedIndexChanged(object sender, EventArgs e)
        {
            var filter = (lstFilters.SelectedItem as FilterItem)?.FilterElement;
            lbCount.Text = CodeTrackerUtils.GetElementsByFilter(filter).Count + " elements";
            // Select stays enabled only while a filter is highlighted.
            btnSelect.Enabled = filter != null;
        }

        private void BtnSelect_Click(object sender, EventArgs e)
        {
            var filter = (lstFilters.SelectedItem as FilterItem)?.FilterElement;
            // SetElementIds replaces the current selection rather than adding to it.
            UIApp.ActiveUIDocument.Selection.SetElementIds(CodeTrackerUtils.GetElementsByFilter(filter).Select(x => x.Id).ToList());
        }
    }
}
