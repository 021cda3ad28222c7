/*
 * Copies the selected rows of this panel's active grid, together with the other tables that
 * `_FindReferencesAtAnotherTablesFromActiveTable` returns, into another open document that the
 * user picks. `SendTo` first collects compatible panels from the other tabs and shows them in a
 * dialog. It then checks that each destination table has room. Finally it imports the rows table
 * by table inside one change-tracking session. The `srcData` and `dstData` dictionaries carry the
 * strings returned by one table's import into the imports of later tables. The application busy
 * flag is raised while collecting and copying, and lowered before each dialog and on the normal
 * exits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ComboBox = System.Windows.Forms.ComboBox;
using ScrollBar = System.Windows.Forms.ScrollBar;
using BriveRa.SETS;
using BriveRa.PID;
using DashboardDocumentTypeEnum = BriveRa.PID.PID_DashboardConfigurator.DashboardDocumentTypeEnum;

namespace BriveRa.CTRL
{
    public partial class DashboardConfiguratorPanel : UserControl
    {
        /// <summary>
        /// Returns false when nothing can be sent: fewer than two tabs, no active grid or selected
        /// row, no compatible target, or a cancelled dialog. Returns true once a target has been
        /// chosen, even if the copy is then refused for lack of space.
        /// </summary>
        public bool SendTo(TabFileControl tfcDashboardConfigurator, DialogSettings dialogSettings)
        {
            if (tfcDashboardConfigurator.TabPages.Count < 2 || _activeDataGridView == null || _activeDataGridView.SelectedRows.Count == 0)
                return false;

            ForceEventualEndEditCellOrControl();

            ((frmMain)ParentForm).ApplicationBusy(true);
            // Has one slot per other tab, since the sending tab is skipped. The columns hold the
            // tab page, its file name and its configurator, and only the first `index` rows get
            // filled.
            var targetIndexes = new object[tfcDashboardConfigurator.TabPages.Count - 1, 3];
            var index = 0;
            var sendableTables = new List<string>();

            foreach (TabFilePage tabFilePage in tfcDashboardConfigurator.TabPages)
            {
                // Each tab page's first control is cast to a `DashboardConfiguratorPanel`. Any
                // other control there would throw `InvalidCastException`.
                var panel = (DashboardConfiguratorPanel) tabFilePage.Controls[0];
                if (this != panel)
                {
                    // Request and composite rows go to configurator or PID library documents with
                    // the same `IsJ1939`. Gauge rows go to configurator or gauge library documents
                    // whatever their `IsJ1939`. Dashboard rows go only to configurator documents
                    // with the same `IsJ1939`.
                    if ((_activeDataGridView.Name == nameof(dgvPIDRequests) && (panel.PanelStyle == DashboardDocumentTypeEnum.DashboardConfigurator || panel.PanelStyle == DashboardDocumentTypeEnum.PIDsLibrary) && IsJ1939 == panel.IsJ1939) ||
                         (_activeDataGridView.Name == nameof(dgvCompositePIDs) && (panel.PanelStyle == DashboardDocumentTypeEnum.DashboardConfigurator || panel.PanelStyle == DashboardDocumentTypeEnum.PIDsLibrary) && panel.IsJ1939 == IsJ1939) ||
                         (_activeDataGridView.Name == nameof(dgvGauges) && (panel.PanelStyle == DashboardDocumentTypeEnum.DashboardConfigurator || panel.PanelStyle == DashboardDocumentTypeEnum.GaugeLibrary)) ||
                         (_activeDataGridView.Name == nameof(dgvDashboard) && panel.PanelStyle == DashboardDocumentTypeEnum.DashboardConfigurator && panel.IsJ1939 == IsJ1939))
                    {
                        targetIndexes[index, 0] = tabFilePage;
                        targetIndexes[index, 1] = panel.FullFileName;
                        targetIndexes[index, 2] = panel.DashboardConfigurator;

                        // A document without a file name is listed by its parent's text. Because
                        // `targetIndexes` and `sendableTables` grow together, the dialog's
                        // selected index points at the matching `targetIndexes` row.
                        if (string.IsNullOrEmpty(panel.FullFileName))
                            sendableTables.Add(panel.Parent.Text);
                        else
                            sendableTables.Add(panel.FullFileName);
                        
                        index++;
                    }
                }
            }

            if (index == 0)
            {
                ((frmMain)ParentForm).ApplicationBusy(false);
                return false;
            }

            // Each returned grid is a source table whose `SelectedRows` are copied. Below, it is
            // matched by name against the destination panel's grids and by instance against this
            // panel's grids.
            var references = _FindReferencesAtAnotherTablesFromActiveTable(false);
            ((frmMain)ParentForm).ApplicationBusy(false);

            int selectedIndex;
            var frmSendTo = new DIALOG.frmSendTo(dialogSettings, sendableTables);
            // The dialog is disposed on both branches. The chosen index follows the order in which
            // targets were added above.
            if (frmSendTo.ShowDialog(this) == DialogResult.OK)
            {
                selectedIndex = frmSendTo.SelectedIndex;
                frmSendTo.Dispose();
                frmSendTo = null;
            }
            else
            {
                frmSendTo.Dispose();
                return false;
            }
            
            ((frmMain)ParentForm).ApplicationBusy(true);
            var dstPanel = (DashboardConfiguratorPanel) ((TabFilePage) targetIndexes[selectedIndex, 0]).Controls[0];

            var notEnoughSpace = string.Empty;
            // Checks space before anything is changed. For each source table, its selected-row
            // count is compared with the free rows of the matching destination table, which
            // `_getFreeRowsCount` works out from `MaxItemsCount`. For example, 5 selected gauges
            // sent to a gauge table with 3 free rows adds that table's label to the message.
            foreach (var reference in references)
            {
                if (dstPanel.dgvPIDRequests != null && dstPanel.dgvPIDRequests.Name == reference.Name)
                {
                    if (reference.SelectedRows.Count > _getFreeRowsCount(dstPanel.DashboardConfigurator.PIDRequestXxxList.MaxItemsCount, dstPanel.dgvPIDRequests))
                        notEnoughSpace += $"\r\n    - {dstPanel.lblPIDRequests.Text};";
                }
                else if (dstPanel.dgvCompositePIDs != null && dstPanel.dgvCompositePIDs.Name == reference.Name)
                {
                    if (reference.SelectedRows.Count > _getFreeRowsCount(dstPanel.DashboardConfigurator.PIDCompositesList.MaxItemsCount, dstPanel.dgvCompositePIDs))
                        notEnoughSpace += $"\r\n    - {dstPanel.lblCompositePIDs.Text};";
                }
                else if (dstPanel.dgvGauges != null && dstPanel.dgvGauges.Name == reference.Name)
                {
                    if (reference.SelectedRows.Count > _getFreeRowsCount(dstPanel.DashboardConfigurator.PIDGaugeList.MaxItemsCount, dstPanel.dgvGauges))
                        notEnoughSpace += $"\r\n    - {dstPanel.lblGauges.Text};";
                }
                else if (dstPanel.dgvDashboard != null && dstPanel.dgvDashboard.Name == reference.Name)
                {
                    if (reference.SelectedRows.Count > _getFreeRowsCount(dstPanel.DashboardConfigurator.PIDDashboardRequestList.MaxItemsCount, dstPanel.dgvDashboard))
                        notEnoughSpace += $"\r\n    - {dstPanel.lblDashboard.Text};";
                }
            }

            if (notEnoughSpace != string.Empty)
            {
                ((frmMain)ParentForm).ApplicationBusy(false);
                // Every entry ends with ';', so replacing the last character with '.' ends the
                // list with a period, e.g. "- Gauges;" becomes "- Gauges.".
                notEnoughSpace = notEnoughSpace.Substring(0, notEnoughSpace.Length - 1) + ".";
                MessageBox.Show((IWin32Window)ParentForm, "Unable to send requested rows to target document.\nThe following tables do not have enough space:<TABLESLIST>".Replace("<TABLESLIST>", notEnoughSpace),
                    "Send &To...".Replace("&", ""), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Nothing has been copied, but true is returned because a target was already
                // chosen.
                return true;
            }

            // Every row added below is recorded in this one Import change set, which `EndChanges`
            // closes after the loop.
            var documentChanges = dstPanel.ChangesHandler.StartChanges(BCK_DocumentChanges.BCK_DocumentChangesTypeEnum.Import);

            // Each import call receives both dictionaries. After a table is done, the pairs
            // returned for its rows become `dstData` for the next table and the previous `dstData`
            // becomes `srcData`, so the order of `references` decides which mappings each table
            // sees.
            var srcData = new Dictionary<string, string>();
            var dstData = new Dictionary<string, string>();
            // Switching tabs shows the destination document while its rows are being added.
            tfcDashboardConfigurator.SelectedTab = (TabPage) targetIndexes[selectedIndex, 0];

            DataGridViewCell dgvCurrentCell = null;

            foreach (var reference in references)
            {
                Func<DashboardConfiguratorPanel, DataGridViewRow, DataGridViewRow, Dictionary<string, string>, Dictionary<string, string>, string[]> importRowFunctionPointer;
                DataGridView dstReference;
                if (reference == dgvPIDRequests)
                {
                    // The request list is cast to `PID_RequestBaseList` to reach its
                    // `ImportDataGridViewRow`.
                    importRowFunctionPointer = ((PID_RequestBaseList) dstPanel.DashboardConfigurator.PIDRequestXxxList).ImportDataGridViewRow;
                    dstReference = dstPanel.dgvPIDRequests;
                }
                else if (reference == dgvCompositePIDs)
                {
                    importRowFunctionPointer = dstPanel.DashboardConfigurator.PIDCompositesList.ImportDataGridViewRow;
                    dstReference = dstPanel.dgvCompositePIDs;
                    ((DataGridViewComboBoxColumn) dstReference.Columns[1]).DataSource = dstPanel.DashboardConfigurator.PIDRequestXxxList.Keys;
                    ((DataGridViewComboBoxColumn) dstReference.Columns[3]).DataSource = dstPanel.DashboardConfigurator.PIDRequestXxxList.Keys;
                    ((DataGridViewComboBoxColumn) dstReference.Columns[5]).DataSource = dstPanel.DashboardConfigurator.PIDRequestXxxList.Keys;
                }
                else if (reference == dgvGauges)
                {
                    importRowFunctionPointer = dstPanel.DashboardConfigurator.PIDGaugeList.ImportDataGridViewRow;
                    dstReference = dstPanel.dgvGauges;
                }
                else if (reference == dgvDashboard)
                {
                    importRowFunctionPointer = dstPanel.DashboardConfigurator.PIDDashboardRequestList.ImportDataGridViewRow;
                    dstReference = dstPanel.dgvDashboard;
                    ((DataGridViewComboBoxColumn) dstReference.Columns[1]).DataSource = dstPanel.DashboardConfigurator.PIDGaugeList.Keys;
                    ((DataGridViewComboBoxColumn) dstReference.Columns[2]).DataSource = dstPanel.DashboardConfigurator.PIDCompositesList.Keys;
                }
                else
                    throw new ApplicationException("Unexpected case in function '<NAME>'!".Replace("<NAME>", "SendTo"));

                dstReference.SuspendLayout();
                var tableChanges = documentChanges.AddTableChanges(dstReference);

                var srcData1 = new Dictionary<string, string>();
                // Drops the new-row placeholder and sorts by index, so copies keep the source
                // order rather than the order of selection.
                var rows = reference.SelectedRows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow).OrderBy(row => row.Index).ToList();
                // Clears the selection and current cell so that only the imported rows end up
                // selected.
                dstReference.ClearSelection();
                dstReference.CurrentCell = null;
                var outputRowIndexes = new List<int>();
                foreach (var row in rows)
                {
                    // `Rows.Add` appends an empty row and returns its index, and the import
                    // function then fills that row.
                    var dstIndex = dstReference.Rows.Add();
                    
                    var keyValuePair = importRowFunctionPointer(dstPanel, row, dstReference.Rows[dstIndex], srcData, dstData);
                    outputRowIndexes.Add(dstIndex);
                    // `Dictionary.Add` throws `ArgumentException` if two rows of one table return
                    // the same first string.
                    srcData1.Add(keyValuePair[0], keyValuePair[1]);

                    // Each added row is logged by its destination index under this table's
                    // changes.
                    tableChanges.AddRowChanges(BCK_RowChanges.BCK_RowChangeTypeEnum.AddRow, dstIndex);
                }
                
                // Puts the current cell on the last column of the last imported row.
                dstReference.CurrentCell = dstReference.Rows[outputRowIndexes.Last()].Cells[dstReference.ColumnCount - 1];
                foreach (var rowIndex in outputRowIndexes)
                {
                    dstReference.Rows[rowIndex].Selected = true;
                }

                // Rotates the mappings: what this table received as `dstData` moves to `srcData`,
                // and this table's own pairs become the next `dstData`.
                srcData = dstData;
                dstData = srcData1;

                // Only the last processed table's current cell is kept and handed to `EndChanges`.
                dgvCurrentCell = dstReference.CurrentCell;
                dstReference.ResumeLayout();
            }

            dstPanel.ChangesHandler.EndChanges(dgvCurrentCell);

            // The request keys, which serve as combo data sources, are sorted once after all
            // tables are imported.
            if (dstPanel.DashboardConfigurator.PIDRequestXxxList != null &&
                dstPanel.DashboardConfigurator.PIDRequestXxxList.Keys != null)
                dstPanel.DashboardConfigurator.PIDRequestXxxList.Keys.Sort();
                
            ((frmMain)ParentForm).ApplicationBusy(false);
            return true;
        }
    }
}
