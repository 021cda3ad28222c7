using BriveRa.PID;
using System;
using System.CodeDom;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Text.Json;
using System.Timers;
using System.Windows.Forms;

namespace BriveRa.CTRL
{
    public partial class DashboardConfiguratorPanel : UserControl
    {
        private void _RemoveLastEmptyRows(DataGridView dgv, BCK_DocumentChanges docChanges)
        {
            //This function removes potential modified empty last rows;
            //It grants that those eventual modifications were rolled back in the account of the DocChanges
            //It is expected that this method is to be called only in the following cases:
            // - the last BCK_TableChanges in the DocChanges are related to the specified DataGridview, and
            // - the last BCK_TableChanges has empty BCK_RowChanges;
            object lastTableChanges = docChanges.Changes.Last();
            // Only table-level change records are handled; any other kind of last entry leaves the
            // grid untouched.
            if (lastTableChanges.GetType() != typeof(BCK_TableChanges))
            {
                return;
            }

            // Handle potential empty last rows -------------------
            List<string> emptyRowKeys = new();
            // Runs once per recorded row change, walking from the end, and each pass removes at
            // most one trailing empty row; the row change at the same position from the end is the
            // one turned into RemoveRow, so the counts of empty rows and recorded row changes are
            // expected to line up.
            for (int iRowsChanges = ((BCK_TableChanges)lastTableChanges).RowsChanges.Count - 1; iRowsChanges > -1; iRowsChanges--)
            {
                if (_LastRowIsEmpty(dgv, out int rowIndex))
                {
                    // The key is read before RemoveAt because the row is gone afterwards. The
                    // saved keys drive both the key-list trimming and the clearing of references
                    // in linked tables.
                    emptyRowKeys.Add(dgv.Rows[rowIndex].Cells["Key"].Value.ToString());  // save key for clean-up of related composites if case
                    dgv.Rows.RemoveAt(rowIndex);
                    ((BCK_TableChanges)lastTableChanges).RowsChanges[iRowsChanges].ChangeType = BCK_RowChanges.BCK_RowChangeTypeEnum.RemoveRow;
                }
            }
            // Handle remove modified composites when PIDRequest was the DGV
            if (dgv == dgvPIDRequests)
            {
                // Assumes the removed rows own the last entries of Keys, one per removed row. For
                // example, with 10 keys and 2 empty rows removed, the entries at indexes 8 and 9
                // are dropped. With no empty rows this removes nothing.
                _dashboardConfigurator.PIDRequestXxxList.Keys.RemoveRange(_dashboardConfigurator.PIDRequestXxxList.Keys.Count - emptyRowKeys.Count, emptyRowKeys.Count);
                // Lowered by the same count so the next added row is numbered from the last
                // surviving key, for example from 10 down to 8.
                _dashboardConfigurator.PIDRequestXxxList.LastKeyNumber -= (ushort)emptyRowKeys.Count;

                //// Handle new last row set right
                _ToggleAllowUserToAddRows(dgvPIDRequests);
                // Read after the toggle so the trailing new-entry row, if present, gets default
                // values numbered from the lowered LastKeyNumber.
                DataGridViewRow lastRow = dgvPIDRequests.Rows[dgvPIDRequests.Rows.Count - 1];
                if (lastRow.IsNewRow)
                { // It doesn't matter if doesn't have a key assigned
                    _dashboardConfigurator.PIDRequestXxxList.SetDefaultDataGridViewRow(lastRow, _dashboardConfigurator.PIDRequestXxxList.LastKeyNumber, false);
                }

                // Process referencing table dgvCompositePIDs =================
                BCK_TableChanges updateChangesTableChanges = docChanges.AddTableChanges(dgvCompositePIDs);
                // Every composite row is scanned. A row change is created with type None so it
                // carries only cell changes, which restore the old key on undo.
                foreach (DataGridViewRow updateChangesRow in dgvCompositePIDs.Rows)
                {
                    // Organize UpdateChanges structure -----------------
                    BCK_RowChanges updateCompositeChangesRowChanges = new(BCK_RowChanges.BCK_RowChangeTypeEnum.None, updateChangesRow.Index);
                    // Process change operation ---------------
                    // ## CELL PRKey1
                    DataGridViewCell currupdateCompositeCell = updateChangesRow.Cells["PRKey1"];
                    // The old key is recorded before the cell is cleared, so undo can restore it.
                    if (currupdateCompositeCell.Value != null && emptyRowKeys.Contains(currupdateCompositeCell.Value.ToString()))
                    {
                        updateCompositeChangesRowChanges.AddCellChange((byte)currupdateCompositeCell.ColumnIndex, currupdateCompositeCell.Value);
                        // Setting the value raises CellValueChanged handlers, so clearing happens
                        // after the change is recorded.
                        currupdateCompositeCell.Value = string.Empty; // null does not pass as valid for the checkers!! // issues a couple of events related to CellValueChanged
                    }
                    // ## CELL PRKey2
                    currupdateCompositeCell = updateChangesRow.Cells["PRKey2"];
                    if (currupdateCompositeCell.Value != null && emptyRowKeys.Contains(currupdateCompositeCell.Value.ToString()))
                    {
                        updateCompositeChangesRowChanges.AddCellChange((byte)currupdateCompositeCell.ColumnIndex, currupdateCompositeCell.Value);
                        currupdateCompositeCell.Value = string.Empty; // issues a couple of events related to CellValueChanged
                    }
                    // ## CELL PRKey3
                    currupdateCompositeCell = updateChangesRow.Cells["PRKey3"];
                    if (currupdateCompositeCell.Value != null && emptyRowKeys.Contains(currupdateCompositeCell.Value.ToString()))
                    {
                        updateCompositeChangesRowChanges.AddCellChange((byte)currupdateCompositeCell.ColumnIndex, currupdateCompositeCell.Value);
                        currupdateCompositeCell.Value = string.Empty; // issues a couple of events related to CellValueChanged
                    }
                    // Only rows where at least one key cell was cleared are added, so untouched
                    // rows leave no undo entries.
                    if (updateCompositeChangesRowChanges.CellsChanges.Count > 0)
                    {
                        updateChangesTableChanges.RowsChanges.Add(updateCompositeChangesRowChanges);
                    }
                }
                // Setting DataSource to null first forces each combo column to rebind to the
                // trimmed key list. Otherwise a cleared key could stay listed as a choice.
                if (dgvCompositePIDs != null)
                {
                    ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[1]).DataSource = null;
                    ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[1]).DataSource = _dashboardConfigurator.PIDRequestXxxList.Keys;
                    ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[3]).DataSource = null;
                    ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[3]).DataSource = _dashboardConfigurator.PIDRequestXxxList.Keys;
                    ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[5]).DataSource = null;
                    ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[5]).DataSource = _dashboardConfigurator.PIDRequestXxxList.Keys;
                }
            }
            else if (dgv == dgvCompositePIDs)
            {
                _dashboardConfigurator.PIDCompositesList.Keys.RemoveRange(_dashboardConfigurator.PIDCompositesList.Keys.Count - emptyRowKeys.Count, emptyRowKeys.Count);
                _dashboardConfigurator.PIDCompositesList.LastKeyNumber -= (ushort)emptyRowKeys.Count;

                // Handle new last row set right
                _ToggleAllowUserToAddRows(dgvCompositePIDs);
                DataGridViewRow lastRow = dgvCompositePIDs.Rows[dgvCompositePIDs.Rows.Count - 1];
                if (lastRow.IsNewRow)
                { // It doesn't matter if doesn't have a key assigned
                    _dashboardConfigurator.PIDCompositesList.SetDefaultDataGridViewRow(lastRow, _dashboardConfigurator.PIDCompositesList.LastKeyNumber, false);
                }

                // The dashboard grid can still be null during construction, so reference clean-up
                // is skipped until it exists.
                if (dgvDashboard != null) // Note that dgvDashboard may not be instanced yet while creating (other UI object has priority to the Dashboard one, and this processing can produce events)
                {
                    // Process referencing table dgvDashboard ---------------

                    BCK_TableChanges updateChangesTableChanges = docChanges.AddTableChanges(dgvDashboard);
                    foreach (DataGridViewRow updateChangesRow in dgvDashboard.Rows)
                    {
                        // Organize UpdateChanges structure -----------------
                        BCK_RowChanges updateChangesRowChanges = new (BCK_RowChanges.BCK_RowChangeTypeEnum.None, updateChangesRow.Index);
                        // Process change operation ---------------
                        DataGridViewCell currupdateCompositeCell = updateChangesRow.Cells["PIDCompositeKey"];
                        // Same pattern as the composite keys: record the old value, then clear it
                        // to an empty string.
                        if (currupdateCompositeCell.Value != null && emptyRowKeys.Contains(currupdateCompositeCell.Value.ToString()))
                        {
                            updateChangesRowChanges.AddCellChange((byte)currupdateCompositeCell.ColumnIndex, currupdateCompositeCell.Value);
                            currupdateCompositeCell.Value = string.Empty; // null does not pass as valid for the checkers!!
                        }
                        if (updateChangesRowChanges.CellsChanges.Count > 0)
                        {
                            updateChangesTableChanges.RowsChanges.Add(updateChangesRowChanges);
                        }
                    }
                    ((DataGridViewComboBoxColumn)dgvDashboard.Columns[2]).DataSource = null;
                    ((DataGridViewComboBoxColumn)dgvDashboard.Columns[2]).DataSource = _dashboardConfigurator.PIDCompositesList.Keys;
                }
            }
            else if (dgv == dgvGauges)
            {
                _dashboardConfigurator.PIDGaugeList.Keys.RemoveRange(_dashboardConfigurator.PIDGaugeList.Keys.Count - emptyRowKeys.Count, emptyRowKeys.Count);
                _dashboardConfigurator.PIDGaugeList.LastKeyNumber -= (ushort)emptyRowKeys.Count;

                // Handle new last row set right
                _ToggleAllowUserToAddRows(dgvGauges);
                DataGridViewRow lastRow = dgvGauges.Rows[dgvGauges.Rows.Count - 1];
                if (lastRow.IsNewRow)
                { // It doesn't matter if doesn't have a key assigned
                    _dashboardConfigurator.PIDGaugeList.SetDefaultDataGridViewRow(lastRow, _dashboardConfigurator.PIDGaugeList.LastKeyNumber, false);
                }

                if (dgvDashboard != null) // Note that dgvDashboard may not be instanced yet while creating (other UI object has priority to the Dashboard one, and this processing can produce events)
                {
                    // Process referencing table dgvDashboard ---------------

                    BCK_TableChanges updateChangesTableChanges = docChanges.AddTableChanges(dgvDashboard);
                    foreach (DataGridViewRow updateChangesRow in dgvDashboard.Rows)
                    {
                        // Organize UpdateChanges structure -----------------
                        BCK_RowChanges updateChangesRowChanges = new (BCK_RowChanges.BCK_RowChangeTypeEnum.None, updateChangesRow.Index);
                        // Process change operation ---------------
                        DataGridViewCell currupdateCompositeCell = updateChangesRow.Cells["GaugeConfigurationKey"];
                        // Dashboard rows that reference a removed gauge key are cleared and
                        // recorded for undo.
                        if (currupdateCompositeCell.Value != null && emptyRowKeys.Contains(currupdateCompositeCell.Value.ToString()))
                        {
                            updateChangesRowChanges.AddCellChange((byte)currupdateCompositeCell.ColumnIndex, currupdateCompositeCell.Value);
                            currupdateCompositeCell.Value = string.Empty; // null does not pass as valid for the checkers!!
                        }
                        if (updateChangesRowChanges.CellsChanges.Count > 0)
                        {
                            updateChangesTableChanges.RowsChanges.Add(updateChangesRowChanges);
                        }
                    }
                    ((DataGridViewComboBoxColumn)dgvDashboard.Columns[1]).DataSource = null;
                    ((DataGridViewComboBoxColumn)dgvDashboard.Columns[1]).DataSource = _dashboardConfigurator.PIDGaugeList.Keys;
                }
            }
            else if (dgv == dgvDashboard)
            {
                _dashboardConfigurator.PIDDashboardRequestList.Keys.RemoveRange(_dashboardConfigurator.PIDDashboardRequestList.Keys.Count - emptyRowKeys.Count, emptyRowKeys.Count);
                _dashboardConfigurator.PIDDashboardRequestList.LastKeyNumber -= (ushort)emptyRowKeys.Count;

                // Handle new last row set right
                _ToggleAllowUserToAddRows(dgvDashboard);
                DataGridViewRow lastRow = dgvDashboard.Rows[dgvDashboard.Rows.Count - 1];
                if (lastRow.IsNewRow)
                {
                    // Dashboard rows take their default key from their position rather than from
                    // LastKeyNumber. For example, a new row at index 4 gets key 5.
                    _dashboardConfigurator.PIDDashboardRequestList.SetDefaultDataGridViewRow(lastRow, (ushort)(lastRow.Index + 1), false);
                }
            }
            // Toggled a second time at the end to put the add-row setting of the edited grid back
            // to its state before this method.
            _ToggleAllowUserToAddRows(dgv);

        }

        /// <summary>
        /// Re-runs the end-edit handler so dependent cells are enabled, disabled or emptied to
        /// match the new value. This happens only for the request and composite grids; other grids
        /// are left as they are.
        /// </summary>
        private void _UpdateCellsAspect(DataGridView dgv, DataGridViewCell cell)
        {
            DataGridViewCellEventArgs e = new DataGridViewCellEventArgs(cell.ColumnIndex, cell.RowIndex);
            if (dgv == dgvPIDRequests)
            {
                dgvPIDRequests_CellEndEdit(dgv, e);
            }
            else if (dgv == dgvCompositePIDs)
            {
                dgvCompositePIDs_CellEndEdit(dgv, e);
            }

        }

        /// <summary>
        /// Returns 0 for column 0, which is never edited here, -1 when validation fails after the
        /// old value is restored, and 1 when the value was accepted.
        /// </summary>
        private int _applyNewCellValue(DataGridView dgv, DataGridViewCell cell, object initialCellValue, string newCellValue, ref BCK_RowChanges rowChanges)
        {
            int ret = 0;
            if (cell.ColumnIndex > 0)
            {
                // Check for empty cell value
                if (newCellValue == string.Empty)
                {
                    // Empty input means "no value" for non-string columns, while string columns
                    // keep the empty string, which the checkers accept.
                    if(cell.ValueType != typeof(string))
                    {
                        newCellValue = null;
                    }
                }

                //Evaluate and store the cell changes process with the data values
                if (cell.OwningColumn.Tag == null || cell.OwningColumn.Tag.GetType() != typeof(PID_TableRowBase.CheckValueDelegate))
                {
                    // Every editable column must carry its CheckValueDelegate in Tag; a column
                    // without one stops processing with an exception.
                    throw new ApplicationException("Column <<COLUMNNAME>> does not have a valid delegate method for validating values!".Replace("<COLUMNNAME>", cell.OwningColumn.HeaderText));
                }

                // Acquire error handling data (not all columns do have combobox; in this case, text columns do have a combo with no rows). 
                List<string> options = null;
                if (cell.OwningColumn.GetType() == typeof(DataGridViewComboBoxColumn))
                {
                    // Only combo columns supply a list of allowed options; for other columns the
                    // checker receives null.
                    options = (List<string>)((DataGridViewComboBoxColumn)cell.OwningColumn).DataSource;
                }

                // Process cell value in the meaningful columns
                object fixedCellValue;
                string ret1;
                if (dgv == dgvPIDOptions)
                {
                    // The options grid also passes its column 0 value, giving the checker the row
                    // context it needs.
                    ret1 = ((PID_TableRowBase.CheckValueDelegate)cell.OwningColumn.Tag)(newCellValue, options, out fixedCellValue, (string)dgv.Rows[cell.RowIndex].Cells[0].Value);
                }
                else
                {
                    ret1 = ((PID_TableRowBase.CheckValueDelegate)cell.OwningColumn.Tag)(newCellValue, options, out fixedCellValue, null);
                }
                // An empty result string means the value passed the check; any other string is an
                // error message template.
                if (ret1 == "")
                {
                    // The value is written only when it actually differs, including null-to-value
                    // changes, so no-op edits leave no undo entry.
                    if ((cell.Value == null && fixedCellValue != null) || (cell.Value != null && !cell.Value.Equals(fixedCellValue)))
                    {
                        cell.Value = fixedCellValue;
                        // Track changes in this row
                        if (rowChanges.ChangeType == BCK_RowChanges.BCK_RowChangeTypeEnum.None)
                        {
                            // Stores the value from before the edit, so undo returns to what the
                            // user saw, not to an intermediate value.
                            BCK_CellChange cellChange = new ((byte)cell.ColumnIndex, initialCellValue);
                            rowChanges.CellsChanges.Add(cellChange);
                        }
                        else if (rowChanges.ChangeType != BCK_RowChanges.BCK_RowChangeTypeEnum.AddRow)
                        {
                            // Rows added in this change need no per-cell history because undo
                            // removes the whole row; any other change type is unexpected and
                            // throws.
                            throw new ApplicationException("Unexpected case in function '<NAME>'!".Replace("<NAME>", "_applyNewCellValue"));
                        }
                    }
                }
                else
                {
                    ret1 = ret1.Replace("<TABLENAME>", _activeDataGridViewName);
                    // The Key cell can hold either a ushort or a string, depending on the table.
                    if(cell.OwningRow.Cells["Key"].Value.GetType() == typeof(ushort))
                    {
                        ret1 = ret1.Replace("<RECORDKEY>", ((ushort)cell.OwningRow.Cells["Key"].Value).ToString());
                    }
                    else
                    {
                        ret1 = ret1.Replace("<RECORDKEY>", (string)cell.OwningRow.Cells["Key"].Value);
                    }
                    ret1 = ret1.Replace("<FIELDNAME>", cell.OwningColumn.HeaderText);
                    // restore initial cell value to avoid continuous error events until the proper cell value is typed in by the user
                    cell.Value = initialCellValue;
                    // EXIT WITH VALIDATION ERROR
                    _HandleDataGridViewCellInvalidData(dgv, cell.ColumnIndex, cell.RowIndex, ret1);
                    return -1;
                }

                // Additional processing ---------------------------
                // Update associated columns to empty/enabled/disabled
                this._UpdateCellsAspect(dgv, cell);

                // Committing changes to properly update the UC data source without causing exceptions related to
                // Set datagridview values which are not properly contained in the DataSource
                if (cell.IsInEditMode)
                {
                    // Ending and reopening the edit commits the value to the data source while
                    // keeping the cell in edit mode for the user.
                    dgv.EndEdit();
                    dgv.BeginEdit(false);
                }
                ret = 1;
            }
            return ret;
        }

    }
}
