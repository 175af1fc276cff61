/*
 * A Windows Forms window that loads two CSV files through one shared IfcWorker and shows them in
 * grids: a real-life object mapping list, which can be re-sorted, and an IFC schema list. The
 * loaded lists are kept in fields, so the sort box and the create-class button act on whatever was
 * loaded last. The schema list is also published to IFCEntities.IFCSchema for other code. Browsing
 * for a file fills its text box and then clicks the matching load button, so loading by hand and
 * loading by browsing take the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace RealLifeObjectMapping
{
    public partial class ClassificationMapping : Form
    {
        private IfcWorker worker = new IfcWorker();
        private List<IFCMapItem> mapItems = new List<IFCMapItem>();
        private List<IFCSchemaEntity> schemaItems = new List<IFCSchemaEntity>();

        public ClassificationMapping()
        {
            InitializeComponent();

            // The columns are defined in the designer; without this the grids would add a column
            // for each public property of the bound items.
            dgvMapItems.AutoGenerateColumns = false;
            dgvSchema.AutoGenerateColumns = false;

            cbOrderBy.Items.AddRange(Enum.GetValues(typeof(OrderBy)).Cast<object>().ToArray());
            // This makes sure SelectedItem is set before ShowMapItems casts it to OrderBy.
            cbOrderBy.SelectedIndex = 0;

            lbComponents.Items.AddRange(Classifications.TFMNSComponents.Select(i => i.Code + " " + i.PredefinedType).ToArray());
            lbSystems.Items.AddRange(Classifications.TFMSystems.Select(i => i.Code + " " + i.PredefinedType).ToArray());
        }

        private void BtnBrowseRLOM_Click(object sender, EventArgs e)
        {
            if (BrowseCsv(tbRLOMFile))
            { btnLoadRLOM.PerformClick(); }
        }

        private void BtnLoadRLOM_Click(object sender, EventArgs e)
        {
            // The grid is refreshed even when loading fails, using the list LoadRLOM passed out.
            if (!worker.LoadRLOM(tbRLOMFile.Text, out mapItems))
            { MessageBox.Show(this, "Could not read " + tbRLOMFile.Text, Text); }

            ShowMapItems();
        }

        private void CbOrderBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowMapItems();
        }

        private void ShowMapItems()
        {
            // The cast works because the combo box holds boxed OrderBy values; a value with no
            // case here leaves the grid's current source in place.
            switch ((OrderBy)cbOrderBy.SelectedItem)
            {
                case OrderBy.IFCType:
                    // ToList hands the grid a new list each time, so re-sorting rebinds the grid
                    // rather than reordering rows in place.
                    dgvMapItems.DataSource = mapItems.OrderBy(i => i.IFCType).ToList();
                    break;
                case OrderBy.System:
                    dgvMapItems.DataSource = mapItems.OrderBy(i => i.System).ToList();
                    break;
                case OrderBy.Component:
                    dgvMapItems.DataSource = mapItems.OrderBy(i => i.Component).ToList();
                    break;
            }
        }

        private void BtnBrowseSchema_Click(object sender, EventArgs e)
        {
            if (BrowseCsv(tbSchemaFile))
            { btnLoadSchema.PerformClick(); }
        }

        private void BtnLoadSchema_Click(object sender, EventArgs e)
        {
            if (!worker.LoadIFCSchema(tbSchemaFile.Text, out schemaItems))
            { MessageBox.Show(this, "Could not read " + tbSchemaFile.Text, Text); }

            dgvSchema.DataSource = schemaItems;
            // The list is published even when loading failed, so other code sees the same list as
            // the grid.
            IFCEntities.IFCSchema = schemaItems;
        }

        private void BtnCreateSchemaClass_Click(object sender, EventArgs e)
        {
            worker.CreateIfcSchemaClass(schemaItems);
        }

        private void BtnConvertSchemaClass_Click(object sender, EventArgs e)
        {
            worker.ConvertIfcSchemaClass();
        }

        private bool BrowseCsv(TextBox fileBox)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                { return false; }

                fileBox.Text = dialog.FileName;
                return true;
            }
        }
    }
}
