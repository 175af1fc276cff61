/*
 * Static helpers that give a WinForms DataGridView a fixed row set, full-row selection and columns
 * filling its width, optionally without column headers, and that turn column fill off or back on.
 */
using System.Windows.Forms;

namespace CommonUtils
{
    public class DataGridViewUtils
    {
        public static void InitializeDGV(DataGridView dgv)
        {
            dgv.RowHeadersVisible = false;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.AllowUserToResizeRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToOrderColumns = false;
        }
        /// <summary>
        /// Same settings as InitializeDGV plus hidden column headers; the bodies are separate
        /// copies, so edit both together.
        /// </summary>
        public static void InitializeDGVHideHeaders(DataGridView dgv)
        {
            dgv.RowHeadersVisible = false;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv.AllowUserToResizeRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToOrderColumns = false;

            dgv.ColumnHeadersVisible = false;
        }

        /// <summary>
        /// Sets both the grid mode and each existing column's own mode, because a column's mode
        /// overrides the grid's; later columns follow only the grid setting.
        /// </summary>
        public static void DeactivateAutosize(DataGridView dgv, bool deactivate)
        {
            dgv.AutoSizeColumnsMode = deactivate ? DataGridViewAutoSizeColumnsMode.None : DataGridViewAutoSizeColumnsMode.Fill;
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                column.AutoSizeMode = deactivate ? DataGridViewAutoSizeColumnMode.None : DataGridViewAutoSizeColumnMode.Fill;
            }
        }
    }
}
