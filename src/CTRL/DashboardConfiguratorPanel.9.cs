/*
 * Runs a reference search from the selected row of the active grid while the main form shows its
 * busy state, and counts how many more rows a grid may take. The two public entry points differ
 * only in the direction flag they pass.
 */
using System;
using System.Windows.Forms;
using System.Text.Json;

namespace BriveRa.CTRL
{
    public partial class DashboardConfiguratorPanel : UserControl
    {
        /* -------------------------- Cross-Search Referential Integrity Index engine: -------------------------*/
        /// <summary>
        /// Find References/Uses control engine
        /// </summary>
        private bool _FindReferences(TabFileControl tfcDashboardConfigurator, bool bothDirections)
        {
            // Returns false before the busy state is set when there is no grid or no selected row.
            if (_activeDataGridView == null || _activeDataGridView.SelectedRows.Count == 0)
                return false;
            ((BriveRa.frmMain)ParentForm).ApplicationBusy(true, true);
            ForceEventualEndEditCellOrControl();
            // The flag is true from FindReferencesAndUses and false from FindReferences.
            _FindReferencesAtAnotherTablesFromActiveTable(bothDirections);
            ((BriveRa.frmMain)ParentForm).ApplicationBusy(false, true);
            return true;
        }

        /// <summary>
        /// FindReferencesAndUses
        /// </summary>
        public bool FindReferencesAndUses(TabFileControl tfcDashboardConfigurator) { return _FindReferences(tfcDashboardConfigurator, true); }

        /// <summary>
        /// FindReferences
        /// </summary>
        public bool FindReferences(TabFileControl tfcDashboardConfigurator) { return _FindReferences(tfcDashboardConfigurator, false); }

        /// <summary>
        /// Returns the quantity of not used rows.
        /// </summary>
        private int _getFreeRowsCount(int maxRowsCount, DataGridView dgv)
        {
            int usedRowsCount = dgv.Rows.Count;
            // The trailing new-row placeholder is not counted as used. With a maximum of 10 and 4
            // rows, the last being new, the result is 10 - 3 = 7.
            if (usedRowsCount > 0 && dgv.Rows[usedRowsCount - 1].IsNewRow)
                usedRowsCount -= 1;
            // Goes negative if the grid holds more rows than the maximum.
            return maxRowsCount - usedRowsCount;
        }
    }
}
