using BriveRa.PID;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BriveRa.CTRL
{
    public partial class DashboardConfiguratorPanel : UserControl
    {

        #region Public interfaces

        public bool SelectOnlyDashboardConfigurationRows()
        {
            if (PanelStyle == PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator)
            {
                // RowCount includes the new-row placeholder, so more than 1 means at least one
                // real row. The placeholder itself is never selected.
                if (dgvDashboard.RowCount > 1)
                {
                    dgvDashboard.Focus();
                    dgvDashboard.ClearSelection();
                    dgvDashboard.CurrentCell = null;

                    foreach (DataGridViewRow row in dgvDashboard.Rows)
                    {
                        row.Selected = (row.IsNewRow ? false : true);
                    }
                    _FindReferencesAtAnotherTablesFromActiveTable(false);

                    UpdateFromDataGridViews(true);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the Modified value from before the change, not the new one.
        /// </summary>
        public bool SetModified(bool modified)
        {
            // var to return 
            bool changedValue = _dashboardConfigurator.Modified;

            // Sets the modified value of the configurator
            _dashboardConfigurator.Modified = modified;
            // The parent is expected to be a TabFilePage. Both the configurator and the tab are
            // updated, so the tab's modified mark stays in step with the document.
            TabFilePage tabFilePage = (TabFilePage)(object)this.Parent;
            tabFilePage.Modified = modified;
            return changedValue;
        }

        public void ClearAllSelections()
        {
            if (PanelStyle == PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator)
            {
                // Validation is detached while selections are cleared. Setting CurrentCell to null
                // raises CellValidating, which would otherwise check or record the pending cell.
                // Each table is re-attached exactly once, so handlers never stack.
                dgvPIDRequests.CellValidating -= _dgvAlls_CellValidating;
                dgvCompositePIDs.CellValidating -= _dgvAlls_CellValidating;
                dgvGauges.CellValidating -= _dgvAlls_CellValidating;
                dgvDashboard.CellValidating -= _dgvAlls_CellValidating;
                dgvPIDRequests.CurrentCell = null;
                dgvPIDRequests.ClearSelection();
                dgvCompositePIDs.CurrentCell = null;
                dgvCompositePIDs.ClearSelection();
                dgvGauges.CurrentCell = null;
                dgvGauges.ClearSelection();
                dgvDashboard.CurrentCell = null;
                dgvDashboard.ClearSelection();
                dgvPIDRequests.CellValidating += _dgvAlls_CellValidating;
                dgvCompositePIDs.CellValidating += _dgvAlls_CellValidating;
                dgvGauges.CellValidating += _dgvAlls_CellValidating;
                dgvDashboard.CellValidating += _dgvAlls_CellValidating;
            }
            else if (PanelStyle == PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary)
            {
                dgvPIDRequests.CellValidating -= _dgvAlls_CellValidating;
                dgvCompositePIDs.CellValidating -= _dgvAlls_CellValidating;
                dgvPIDRequests.CurrentCell = null;
                dgvPIDRequests.ClearSelection();
                dgvCompositePIDs.CurrentCell = null;
                dgvCompositePIDs.ClearSelection();
                dgvPIDRequests.CellValidating += _dgvAlls_CellValidating;
                dgvCompositePIDs.CellValidating += _dgvAlls_CellValidating;
            }
            else if (PanelStyle == PID_DashboardConfigurator.DashboardDocumentTypeEnum.GaugeLibrary)
            {
                dgvGauges.CellValidating -= _dgvAlls_CellValidating;
                dgvGauges.CurrentCell = null;
                dgvGauges.ClearSelection();
                dgvGauges.CellValidating += _dgvAlls_CellValidating;
            }
            else
            {
                // Every document type must be handled by one of the branches above. Any other type
                // is thrown instead of being silently ignored.
                throw new ApplicationException(
                  "Unexpected case in function '<NAME>'!".Replace("<NAME>", "ClearAllSelections"));
            }
        }

        #endregion

        #region DataGridView / RichTextBox events

        void _SetOnOffReadOnlyCells(DataGridView dgv, DataGridViewCellStyle dgvCellStyleStandard, DataGridViewCellStyle dgvCellStyleForReadOnly, int startColIndex, int endColIndex, int startRowIndex, int endRowIndex, bool readOnly, bool emptyIfReadOnly = false)
        {
            for (int i = startRowIndex; i <= endRowIndex; i++)
            {
                for (int j = startColIndex; j <= endColIndex; j++)
                {
                    DataGridViewCell dgvCell = dgv[j, i];
                    dgvCell.ReadOnly = readOnly;
                    if (readOnly)
                    {
                        dgvCell.Style = dgvCellStyleForReadOnly;
                        if (emptyIfReadOnly)
                        {
                            dgvCell.Value = null;
                        }
                    }
                    else
                    {
                        dgvCell.Style = dgvCellStyleStandard;
                    }
                }
            }
        }

        void _dgvAllsEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e, List<int> columnIndices)
        {
            DataGridView dgv = (DataGridView)sender;

            // Only the listed column indices are combo columns in each table. For any other
            // column, e.Control is not a combo editing control and the cast would throw.
            if (columnIndices.Contains(dgv.CurrentCell.ColumnIndex))
            {
                DataGridViewComboBoxEditingControl comboboxCell = (DataGridViewComboBoxEditingControl)e.Control;

                if (comboboxCell != null)
                {
                    comboboxCell.AutoCompleteSource = AutoCompleteSource.ListItems;
                    comboboxCell.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
                    comboboxCell.DropDownStyle = ComboBoxStyle.DropDown;
                    comboboxCell.MinimumSize = new Size(128, 0);
                    // Mono binds each new editor to the position in the key list that the last
                    // pick left and keeps the editors it drops bound too, with their old items;
                    // the editor gets a binding of its own and shows the cell's value.
                    if (Globals.IsMono)
                    {
                        comboboxCell.BindingContext = new BindingContext();
                        comboboxCell.Text = Convert.ToString(dgv.CurrentCell.FormattedValue);
                    }

                    // Editing controls are reused by the grid. The Tag marks a control that
                    // already has the Validating handler, so the handler is not attached again
                    // each time editing starts.
                    if (true.Equals(comboboxCell.Tag) == false)
                    {
                        comboboxCell.Tag = true;
                        comboboxCell.Validating += new CancelEventHandler(_dgvComboBoxCell_Validating);
                    }
                }
            }
        }

        void _splAlls_MouseDown(object sender, MouseEventArgs e)
        {
            SplitContainer spl = (SplitContainer)sender;
            // Only a press on the splitter bar itself ends a pending edit first. This commits or
            // cancels the cell before the layout changes.
            if (spl.SplitterRectangle.Contains(e.Location))
            {
                ForceEventualEndEditCellOrControl();
            }
        }

        private void rtbNotes_SelectionChanged(object sender, EventArgs e)
        {
            bool anyTextSelected = (string.IsNullOrEmpty(((RichTextBox)sender).SelectedText) ? false : true);
            _selectionLength = ((RichTextBox)sender).SelectedText.Length;
            SelectionChanged();
        }

        private void rtbNotes_Validating(object sender, CancelEventArgs e)
        {
            // Validating can fire while the control is being removed and Parent is null. In that
            // case nothing is written back or recorded.
            if (Parent != null)
            {
                _NotesIsInEditMode = false;
                string currentText;
                if (_dashboardConfigurator.Notes != null)
                {
                    currentText = _dashboardConfigurator.Notes;
                }
                else
                {
                    currentText = string.Empty;
                }
                if (currentText != rtbNotes.Text)
                {
                    _dashboardConfigurator.Notes = rtbNotes.Text;
                    SetModified(true);
                }
                // Undo/redo writes the notes itself. Recording that write as a change would start
                // a new undo step and break the redo chain.
                if (!_undoRedoInProgress)
                {
                    if (_notesOriginalValue != ((RichTextBox)sender).Text)
                    {
                        BCK_DocumentChanges docChanges = _changesHandler.StartChanges(BCK_DocumentChanges.BCK_DocumentChangesTypeEnum.NotesEdit);
                        // Only the text from before editing is stored, taken when the box got
                        // focus. Undoing puts the notes back to that text.
                        BCK_NotesChanges notesChange = docChanges.AddNotesChanges(_notesOriginalValue);
                        _changesHandler.EndChanges(null, false);
                    }
                }
            }
        }

        private void rtbNotes_Enter(object sender, EventArgs e)
        {
            _activeDataGridView = null;
            _activeRichTextBox = (RichTextBox)sender;
            if (!_undoRedoInProgress)
            {
                // The pre-edit text is captured only for user edits. During undo/redo the text is
                // changing under the program's control.
                _notesOriginalValue = ((RichTextBox)sender).Text;
            }
            _NotesIsInEditMode = true;
            SelectionChanged();
        }

        void _dgvAlls_DataError(object sender, DataGridViewDataErrorEventArgs ea)
        {
            DataError(sender, ea);
        }

        void _dgvSomeone_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            _EnableDisableTables();
        }

        /// <summary>
        /// Core cell check shared by the grid's CellValidating event and the combo editing
        /// control's Validating handler. Returns true to accept the value and false to reject it;
        /// on rejection it reports the message and cancels the edit.
        /// </summary>
        private bool __dgvAlls_CellValidating(DataGridView dgv, int rowIndex, int columnIndex, object validatingFormattedValue)
        {
            DataGridViewCell dgvCell = dgv.Rows[rowIndex].Cells[columnIndex];

            bool newRow = dgv.Rows[rowIndex].IsNewRow;
            bool rowIsEmpty = _RowIsEmpty(dgv, rowIndex);
            // The cell Tag holds the last formatted value already checked (set on CellEnter and
            // below). A matching Tag means this value was handled before, so a second validation
            // pass does not record a duplicate undo step or show the error again.
            bool alreadyValidatedTest = ((validatingFormattedValue.Equals(dgvCell.Tag)) ? true : false);

            // A new row passes this early exit only when it is also empty. A new row with content
            // is checked again, so the AddRow change still gets recorded.
            if ((!newRow && alreadyValidatedTest) || (newRow && rowIsEmpty && alreadyValidatedTest))
            {
                return true;
            }

            // The Tag is stored before the undo/redo and change-in-progress exits below. A value
            // written by those paths then counts as validated and is not checked again later.
            dgvCell.Tag = validatingFormattedValue;

            if (_undoRedoInProgress)
            {
                return true;
            }
            else if (_changesHandler.ChangesInProgress)
            {
                return true;
            }
            else if (_changesHandler.CurrenteCellOfLastChanges == dgvCell)
            {
                _changesHandler.LeaveCurrentCell();
                return true;
            }

            // Each column must carry its CheckValueDelegate in Column.Tag. A column without one is
            // a setup error, and it is thrown here instead of letting the value through unchecked.
            if (dgvCell.OwningColumn.Tag == null || (dgvCell.OwningColumn.Tag.GetType() != typeof(PID_TableRowBase.CheckValueDelegate)))
            {
                throw new ApplicationException("Column <<COLUMNNAME>> does not have a valid delegate method for validating values!".Replace("<COLUMNNAME>", dgvCell.OwningColumn.HeaderText));
            }

            List<string> dataSource = null;

            // Only combo box columns pass their list of allowed keys to the delegate. For other
            // columns the delegate receives null.
            if (dgvCell.OwningColumn.GetType() == typeof(DataGridViewComboBoxColumn))
            {
                dataSource = (List<string>)((DataGridViewComboBoxColumn)dgvCell.OwningColumn).DataSource;
            }
            object returnFormattedValue;

            string PID;

            // The options table is the only one whose check also depends on the row's key. The
            // other tables pass null.
            if (dgv == dgvPIDOptions)
            {
                PID = dgv.Rows[rowIndex].Cells["Key"].Value.ToString();
            }
            else
            {
                PID = null;
            }

            string checkResult = ((PID_TableRowBase.CheckValueDelegate)dgvCell.OwningColumn.Tag)(validatingFormattedValue, dataSource, out returnFormattedValue, PID);

            // An empty string from the delegate means the value is valid. Any other string is an
            // error template with placeholders that are filled in below.
            if (checkResult == string.Empty)
            {
                // Mono raises no CellParsing and its text cells ignore their column's ValueType, so
                // it commits the typed text; the checked value replaces it once it is committed.
                if (Globals.IsMono)
                {
                    _cellCheckedUnderMono = dgvCell;
                    _valueCheckedUnderMono = returnFormattedValue;
                }
                // Record the changes
                BCK_DocumentChanges docChanges;
                BCK_TableChanges tabChanges;
                // The first valid edit in a freshly entered new row is recorded as one AddRow
                // change, not as a cell change. The flag is cleared so the next cells of that row
                // are recorded as cell edits.
                if (_newRowEnter)
                {
                    _newRowEnter = false;
                    docChanges = _changesHandler.StartChanges(BCK_DocumentChanges.BCK_DocumentChangesTypeEnum.CellEdit);
                    tabChanges = docChanges.AddTableChanges(dgv);
                    tabChanges.AddRowChanges(BCK_RowChanges.BCK_RowChangeTypeEnum.AddRow, rowIndex);
                    _changesHandler.EndChanges(dgv.CurrentCell, false);
                }
                else
                {
                    docChanges = _changesHandler.StartChanges(BCK_DocumentChanges.BCK_DocumentChangesTypeEnum.CellEdit);
                    tabChanges = docChanges.AddTableChanges(dgv);
                    // The column index is stored as a byte, so this scheme expects tables with
                    // fewer than 256 columns. The value recorded is the cell's Value, which is
                    // still the value from before the edit, so undo can restore it.
                    BCK_CellChange cellChange = new BCK_CellChange((byte)columnIndex, dgvCell.Value);
                    tabChanges.AddRowChanges(BCK_RowChanges.BCK_RowChangeTypeEnum.None, rowIndex, cellChange);
                    _changesHandler.EndChanges(null, false);
                }
                return true;
            }

            checkResult = checkResult.Replace("<TABLENAME>", _activeDataGridViewName);
            object key = dgvCell.OwningRow.Cells["Key"].Value;
            // Mono reads the cells of the new row as empty until the row is committed; the key is
            // then read where Mono keeps it.
            if (key == null && Globals.IsMono)
            {
                System.Reflection.FieldInfo monoCellValue = typeof(DataGridViewCell).GetField("valuex", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                key = monoCellValue.GetValue(dgvCell.OwningRow.Cells["Key"]);
            }
            // Dashboard keys are UInt16 and the other tables use string keys. A direct string cast
            // would throw on the numeric case.
            if (key.GetType() == typeof(UInt16))
            {
                checkResult = checkResult.Replace("<RECORDKEY>", key.ToString());
            }
            else
            {
                checkResult = checkResult.Replace("<RECORDKEY>", (string)key);
            }
            checkResult = checkResult.Replace("<FIELDNAME>", dgvCell.OwningColumn.HeaderText);
            _HandleDataGridViewCellInvalidData(dgv, columnIndex, rowIndex, checkResult);
            // The refused value is not a checked one: the Tag goes back to the value shown.
            dgvCell.Tag = dgvCell.FormattedValue;
            // CancelEdit puts the cell back to its old value. Together with the false return
            // (e.Cancel), focus stays on the cell.
            dgv.CancelEdit();
            return false;
        }

        void _dgvAlls_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Mono passes the parsed value here; the text typed or shown is the edited one.
            object formattedValue = Globals.IsMono ? ((DataGridView)sender)[e.ColumnIndex, e.RowIndex].EditedFormattedValue : e.FormattedValue;
            e.Cancel = !(__dgvAlls_CellValidating((DataGridView)sender, e.RowIndex, e.ColumnIndex, formattedValue));
        }

        private void _dgvComboBoxCell_Validating(object sender, CancelEventArgs e)
        {
            DataGridViewComboBoxEditingControl dataGridViewComboBoxEditingControl = (DataGridViewComboBoxEditingControl)sender;

            // Marks the cell as not dirty so the grid does not commit the raw typed text on its
            // own before it has been checked.
            dataGridViewComboBoxEditingControl.EditingControlDataGridView.NotifyCurrentCellDirty(false);

            string formattedValue = dataGridViewComboBoxEditingControl.Text;

            DataGridView dataGridView = dataGridViewComboBoxEditingControl.EditingControlDataGridView;
            // The check is given EditedFormattedValue, which is the value still being edited. That
            // way, text typed into the combo's DropDown style is checked before it is committed.
            // Mono raises this once the grid has ended the edit, when the new row's cell reads
            // empty; the editor's text is the value edited.
            e.Cancel = !(__dgvAlls_CellValidating(dataGridView, dataGridView.CurrentCell.RowIndex, dataGridView.CurrentCell.ColumnIndex, Globals.IsMono ? formattedValue : dataGridView.CurrentCell.EditedFormattedValue));

            if (e.Cancel)
            {
                return;
            }

            DataGridViewComboBoxCell dataGridViewComboBoxCell = (DataGridViewComboBoxCell)dataGridView.CurrentCell;
            // Writes the typed text into the cell once it has passed. This is needed because with
            // DropDown style the text may not match a selected list item.
            dataGridView.CurrentCell.Value = formattedValue;
        }

        void _dgvAlls_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (Parent != null)
            {
                SetModified(true);
            }
            if (Globals.IsMono && e.RowIndex > -1)
            {
                DataGridViewCell cell = ((DataGridView)sender)[e.ColumnIndex, e.RowIndex];
                if (cell == _cellCheckedUnderMono)
                {
                    _cellCheckedUnderMono = null;
                    cell.Value = _valueCheckedUnderMono;
                }
                // Mono raises RowsAdded before it fills the added row, so the cells that the
                // row's values lock are set as each value arrives.
                _UpdateCellsAspect((DataGridView)sender, cell);
            }
        }

        /// <summary>
        /// Stores the shown value at entry so validation can tell whether the cell really changed.
        /// </summary>
        void _dgvAlls_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].Tag = ((DataGridView)sender).Rows[e.RowIndex].Cells[e.ColumnIndex].FormattedValue;
        }

        private void dgvAlls_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.Rows[e.RowIndex].IsNewRow)
            {
                _newRowEnter = true;
            }
            else
            {
                _newRowEnter = false;
            }
        }

        private void _dgvAlls_RowHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            dgv.CurrentCell = dgv.Rows[e.RowIndex].Cells[0];
        }

        private void _dgvAlls_Leave(object sender, EventArgs e)
        {
            // During a highlight-and-count pass, focus moves between tables. The active table is
            // kept so that pass can still refer to it.
            if ((_activeDataGridView != null) && (!_highlightAndCountInProgress))
            {
                _activeDataGridView = null;
            }
        }

        private void _dgvAlls_Enter(object sender, EventArgs e)
        {
            _activeRichTextBox = null;
            _newRowEnter = false;

            _activeDataGridView = (DataGridView)sender;
            if (_activeDataGridView == dgvPIDRequests)
            {
                _activeDataGridViewName = "PID Requests (1)";
            }
            else if (_activeDataGridView == dgvCompositePIDs)
            {
                _activeDataGridViewName = "Composite PIDs (2)";
            }
            else if (_activeDataGridView == dgvGauges)
            {
                _activeDataGridViewName = "Gauges (3)";
            }
            else if (_activeDataGridView == dgvDashboard)
            {
                _activeDataGridViewName = "Dashboard (4)";
            }
            else if (_activeDataGridView == dgvPIDOptions)
            {
                _activeDataGridViewName = "Options";
            }
            else
            {
                throw new ApplicationException("Unexpected case in function '<NAME>'!".Replace("<NAME>", "_dgvAlls_Enter"));
            }

            // During highlight-and-count, the other tables keep the cell where the find started.
            // Any other current cell is only deselected, not cleared, so the find position is
            // kept.
            if (_highlightAndCountInProgress)
            {
                foreach (DataGridView dgv in Tables)
                {
                    if ((!dgv.Equals(_activeDataGridView)) &&
                      (dgv.CurrentCell != null) && (dgv.CurrentCell != _findStartCell))
                    {
                        dgv.CurrentCell.Selected = false;
                    }
                }
            }
            else
            {
                // Only one table holds a selection at a time. Entering a table clears the
                // selection and current cell of every other table. A table still holding its
                // editing control is left alone: Mono ends an edit by removing that control, which
                // enters the next table before the edit is over.
                foreach (DataGridView dgv in Tables)
                {
                    if (!dgv.Equals(_activeDataGridView) && dgv.EditingControl == null)
                    {
                        dgv.ClearSelection();
                        dgv.CurrentCell = null;
                    }
                }
            }

            SelectionChanged();
        }


        private void dgvAlls_UserDeletedRow(object sender, DataGridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// Mono begins an edit on the key-up of a shortcut such as Ctrl+S, whose key-down the menu
        /// took, and Ctrl may be up by then; .NET begins none for a key pressed with Ctrl or Alt.
        /// The next edit begun after such a key-down in the grid is cancelled.
        /// </summary>
        private void dgvAlls_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            _shortcutKeyDown = (e.Control || e.Alt) && e.KeyCode != Keys.ControlKey && e.KeyCode != Keys.Menu && e.KeyCode != Keys.ShiftKey;
        }

        private void dgvAlls_MouseDown(object sender, MouseEventArgs e)
        {
            _shortcutKeyDown = false;
        }

        private void dgvAlls_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            e.Cancel = Globals.IsMono && _shortcutKeyDown;
            _shortcutKeyDown = false;
        }

        /// <summary>
        /// Mono adds the new row without raising RowsAdded, which on .NET gives it its key, its
        /// defaults and a read-only key cell and counts the key of the row above; the new row gets
        /// that handling here when AllowUserToAddRows is set and, from dgvAlls_UserAddedRow, when
        /// a typed row is committed. Mono reads the new row's values as empty until it is committed.
        /// </summary>
        private void dgvAlls_AllowUserToAddRowsChanged(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.NewRowIndex > -1 && !dgv.Rows[dgv.NewRowIndex].Cells[0].ReadOnly)
            {
                System.Reflection.MethodInfo onRowsAdded = typeof(DataGridView).GetMethod("OnRowsAdded", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                onRowsAdded.Invoke(dgv, new object[] { new DataGridViewRowsAddedEventArgs(dgv.NewRowIndex, 1) });
            }
        }

        /// <summary>
        /// On .NET this comes when the user types into the new row, which becomes the row above
        /// e.Row. Mono raises it whenever the new row is entered, which modifies nothing, also
        /// just after it committed a typed row and added a new row without handling.
        /// </summary>
        private void dgvAlls_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            // Mono shows the values of a row typed into the new row only once it is committed,
            // just before it adds the next new row.
            if (e.Row.Index > 0)
            {
                foreach (DataGridViewCell cell in dgv.Rows[e.Row.Index - 1].Cells)
                {
                    _UpdateCellsAspect(dgv, cell);
                }
            }
            if (dgv.CurrentCellAddress.Y != e.Row.Index)
            {
                _dashboardConfigurator.Modified = true;
                _ToggleAllowUserToAddRows(dgv);
                return;
            }
            if (!e.Row.Cells[0].ReadOnly)
            {
                // Mono also makes the new row again, without its values, when it rebinds the grid.
                // That row's key number is already taken unless a committed row above is uncounted.
                // Its default values do not modify the document.
                dynamic list = dgv.Tag;
                if (e.Row.Index == 0 || list.Keys.Contains(Convert.ToString(dgv.Rows[e.Row.Index - 1].Cells[0].Value)))
                {
                    list.LastKeyNumber -= 1;
                }
                bool modified = _dashboardConfigurator.Modified;
                dgvAlls_AllowUserToAddRowsChanged(dgv, e);
                SetModified(modified);
            }
            // Mono is still moving onto the new row; a full table drops it once that is done.
            dgv.BeginInvoke((Action<DataGridView>)_ToggleAllowUserToAddRows, dgv);
        }

        private void dgvAlls_SelectionChanged(object sender, EventArgs e)
        {
            // Paste changes the selection many times. Updating on each change is skipped until the
            // paste finishes.
            if (!_pasteInProgress)
            {
                int selectedCellsCount = ((DataGridView)sender).SelectedCells.Count;
                if (selectedCellsCount == 0)
                {
                    _selectionLength = 0;
                }
                else if (selectedCellsCount == 1)
                {
                    _selectionLength = ((DataGridView)sender).SelectedCells[0].FormattedValue.ToString().Length;
                }
                else
                {
                    // With several cells selected, the length is an estimate of 5 characters per
                    // cell. Reading every cell's value is avoided.
                    _selectionLength = ((DataGridView)sender).SelectedCells.Count * 5;
                }

                bool anyCellSelected = (_selectionLength > 0 ? true : false);

                SelectionChanged();
            }
        }
        #endregion

        #region dgvDashboard events

        private void _dgvDashboard_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            _dgvAllsEditingControlShowing(sender, e, new List<int>() { 1, 2 });
        }

        private void dgvDashboard_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Go through all the rows that have been added
            for (int i = e.RowIndex; i < (e.RowIndex + e.RowCount); i++)
            {
                ((DataGridViewComboBoxCell)((DataGridView)sender)[1, i]).DataSource = _dashboardConfigurator.PIDGaugeList.Keys;
                ((DataGridViewComboBoxCell)((DataGridView)sender)[2, i]).DataSource = _dashboardConfigurator.PIDCompositesList.Keys;
                ((DataGridView)sender).Rows[i].Cells[0].ReadOnly = true;
                ((DataGridView)sender).Rows[i].Cells[0].Style = _dgvDashboardCellStyleForReadOnly;

                #region Only for row dgvDashboard
                // New default dashboard rows get a key only within the first 6 rows. No default
                // key is generated for rows at index 6 and beyond.
                if (i < 6)
                {
                    if (((DataGridView)sender).Rows[i].IsNewRow)
                    {
                        _dashboardConfigurator.PIDDashboardRequestList.SetDefaultDataGridViewRow(((DataGridView)sender).Rows[i], _dashboardConfigurator.PIDDashboardRequestList.GetNextKeyNumber(), false);
                        // if row index is greater than 0 most probably it was not adding somewhere between otherwiese it is the last row
                        if (i > 0 && !_loadingDataGridViewInProgress)
                        {
                            // Dashboard keys are UInt16, unlike the string keys of the other
                            // tables. The key of the row above is added to the key list unless it
                            // is already the last entry, so appending a row does not add a
                            // duplicate key.
                            var previousKey = ((UInt16)((DataGridView)sender).Rows[i - 1].Cells[0].Value).ToString();

                            // If previous key is not the last key in _dashboardConfigurator.PIDDashboardRequestList.Keys then add it to the keys
                            if ((_dashboardConfigurator.PIDDashboardRequestList.Keys.Count == 0) ||
                              ((_dashboardConfigurator.PIDDashboardRequestList.Keys.Count > 0) &&
                                  (previousKey != _dashboardConfigurator.PIDDashboardRequestList.Keys.Last())))
                            {
                                // add the previous key to the list of keys
                                _dashboardConfigurator.PIDDashboardRequestList.Keys.Add(previousKey);
                            }
                        }
                    }
                }
                #endregion
            }
        }

        private void _dgvDashboard_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            if (e.Column.Index == 1)
            {
                DataGridViewComboBoxColumn cboc = (DataGridViewComboBoxColumn)e.Column;
                cboc.DataSource = DashboardConfigurator.PIDGaugeList.Keys;
            }
            else if (e.Column.Index == 2)
            {
                DataGridViewComboBoxColumn cboc = (DataGridViewComboBoxColumn)e.Column;
                cboc.DataSource = DashboardConfigurator.PIDCompositesList.Keys;
            }
        }
        #endregion

        #region dgvGauges events

        private void _dgvGauges_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            _dgvAllsEditingControlShowing(sender, e, new List<int>() { 7, 8, 9 });
        }

        private void dgvGauges_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Go through all the rows that have been added
            for (int i = e.RowIndex; i < (e.RowIndex + e.RowCount); i++)
            {
                ((DataGridView)sender).Rows[i].Cells[0].ReadOnly = true;
                ((DataGridView)sender).Rows[i].Cells[0].Style = _dgvGaugesCellStyleForReadOnly;

                // Default gauge rows get a key only for row indices below 0x1000 (4096).
                if (i < 0x1000)
                {
                    if (((DataGridView)sender).Rows[i].IsNewRow)
                    {
                        _dashboardConfigurator.PIDGaugeList.SetDefaultDataGridViewRow(((DataGridView)sender).Rows[i], _dashboardConfigurator.PIDGaugeList.GetNextKeyNumber(), false);
                        // if row index is greater than 0 most probably it was not adding somewhere between otherwiese it is the last row
                        if (i > 0 && !_loadingDataGridViewInProgress)
                        {
                            var previousKey = (string)((DataGridView)sender).Rows[i - 1].Cells[0].Value;

                            // If previous key is not the last key in _dashboardConfigurator.PIDGaugeList.Keys then add it to the keys
                            if ((_dashboardConfigurator.PIDGaugeList.Keys.Count == 0) ||
                              ((_dashboardConfigurator.PIDGaugeList.Keys.Count > 0) &&
                                (previousKey != _dashboardConfigurator.PIDGaugeList.Keys.Last())))
                            {
                                // add the previous key to the list of keys
                                _dashboardConfigurator.PIDGaugeList.Keys.Add(previousKey);
                            }
                        }
                    }
                }
            }
            _EnableDisableTables();

            /*
              This code necessary to update ragne input when keys in  _dashboardConfigurator.PIDGaugeList changed
              */
            if (Parent != null && dgvDashboard != null)
            {
                // refresh  list of values because user can add,copy,paste (these are the only scenarios)
                ((DataGridViewComboBoxColumn)dgvDashboard.Columns[1]).DataSource = null;
                ((DataGridViewComboBoxColumn)dgvDashboard.Columns[1]).DataSource = _dashboardConfigurator.PIDGaugeList.Keys;
            }
        }

        private void _dgvGauges_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            if ((e.Column.Index == 7) || (e.Column.Index == 8) || (e.Column.Index == 9))
            {
                DataGridViewComboBoxColumn cboc = (DataGridViewComboBoxColumn)e.Column;
                cboc.DataSource = DashboardConfigurator.ColorList.Keys;
            }
        }

        #endregion

        #region dgvCompositePIDs events

        private void dgvCompositePIDs_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 2)
            {
                // Clearing the first operation in column 2 also clears its operands and the second
                // operation (columns 3 to 5). Clearing the second operation (column 4) clears only
                // column 5. This keeps partial expressions out of the row.
                if (((string)((DataGridView)sender)[2, e.RowIndex].Value) == null)
                {
                    ((DataGridView)sender)[3, e.RowIndex].Value = null;
                    ((DataGridView)sender)[4, e.RowIndex].Value = null;
                    ((DataGridView)sender)[5, e.RowIndex].Value = null;
                }
            }
            else if (e.ColumnIndex == 4)
            {
                if (((string)((DataGridView)sender)[4, e.RowIndex].Value) == null)
                {
                    ((DataGridView)sender)[5, e.RowIndex].Value = null;
                }
            }
        }

        public void dgvCompositePIDs_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 2)
            {
                // Column 2 controls columns 3 and 4, and column 4 controls column 5. When the
                // operation is empty, the dependent cells are locked and emptied, so no leftover
                // values remain.
                if ((((DataGridView)sender)[2, e.RowIndex].Value != null) && ((string)((DataGridView)sender)[2, e.RowIndex].Value != string.Empty))
                {
                    _SetOnOffReadOnlyCells((DataGridView)sender, _dgvCompositePIDsCellStyleStandard, _dgvCompositePIDsCellStyleForReadOnly, 3, 4, e.RowIndex, e.RowIndex, false);
                }
                else
                {
                    _SetOnOffReadOnlyCells((DataGridView)sender, _dgvCompositePIDsCellStyleStandard, _dgvCompositePIDsCellStyleForReadOnly, 3, 5, e.RowIndex, e.RowIndex, true, true);
                }
            }
            else if (e.ColumnIndex == 4)
            {
                if ((((DataGridView)sender)[4, e.RowIndex].Value != null) && ((string)((DataGridView)sender)[4, e.RowIndex].Value != string.Empty))
                {
                    _SetOnOffReadOnlyCells((DataGridView)sender, _dgvCompositePIDsCellStyleStandard, _dgvCompositePIDsCellStyleForReadOnly, 5, 5, e.RowIndex, e.RowIndex, false);
                }
                else
                {
                    _SetOnOffReadOnlyCells((DataGridView)sender, _dgvCompositePIDsCellStyleStandard, _dgvCompositePIDsCellStyleForReadOnly, 5, 5, e.RowIndex, e.RowIndex, true, true);
                }
            }
        }

        private void _dgvCompositePIDs_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            _dgvAllsEditingControlShowing(sender, e, new List<int>() { 1, 2, 3, 4, 5 });
        }

        private void dgvCompositePIDs_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Go through all the rows that have been added
            for (int i = e.RowIndex; i < (e.RowIndex + e.RowCount); i++)
            {
                ((DataGridView)sender).Rows[i].Cells[0].ReadOnly = true;
                ((DataGridView)sender).Rows[i].Cells[0].Style = _dgvCompositePIDsCellStyleForReadOnly;

                // When rows are loaded, the same locking is applied from the stored values:
                // without an operation in column 2, columns 3 to 5 are read-only. Without one in
                // column 4, only column 5 is read-only.
                bool readOnly = (((DataGridView)sender)[2, i].Value == null);
                if (readOnly)
                {
                    for (int j = 3; j <= 5; j++)
                    {
                        ((DataGridView)sender).Rows[i].Cells[j].ReadOnly = readOnly;
                        ((DataGridView)sender).Rows[i].Cells[j].Style = _dgvCompositePIDsCellStyleForReadOnly;
                    }
                }
                else
                {
                    readOnly = (((DataGridView)sender)[4, i].Value == null);
                    if (readOnly)
                    {
                        ((DataGridView)sender).Rows[i].Cells[5].ReadOnly = readOnly;
                        ((DataGridView)sender).Rows[i].Cells[5].Style = _dgvCompositePIDsCellStyleForReadOnly;
                    }
                }

                #region Only for row dgvCompositePIDs
                if (i < 0x1000)
                {
                    if (((DataGridView)sender).Rows[i].IsNewRow)
                    {
                        _dashboardConfigurator.PIDCompositesList.SetDefaultDataGridViewRow(((DataGridView)sender).Rows[i], _dashboardConfigurator.PIDCompositesList.GetNextKeyNumber(), false);
                        // if row index is greater than 0 most probably it was not adding somewhere between otherwiese it is the last row
                        if (i > 0 && !_loadingDataGridViewInProgress)
                        {
                            var previousKey = (string)((DataGridView)sender).Rows[i - 1].Cells[0].Value;

                            // If previous key is not the last key in _dashboardConfigurator.PIDCompositesList.Keys then add it to the keys
                            if ((_dashboardConfigurator.PIDCompositesList.Keys.Count == 0) ||
                              ((_dashboardConfigurator.PIDCompositesList.Keys.Count > 0) &&
                                (previousKey != _dashboardConfigurator.PIDCompositesList.Keys.Last())))
                            {
                                // add the previous key to the list of keys
                                _dashboardConfigurator.PIDCompositesList.Keys.Add(previousKey);
                            }
                        }
                    }
                }
                #endregion
            }

            _EnableDisableTables();

            /*
              This code necessary to update ragne input when keys in  _dashboardConfigurator.PIDCompositesList changed
              */
            if (Parent != null && dgvDashboard != null)
            {
                // refresh  list of values because user can add,copy,paste (these are the only scenarios)
                ((DataGridViewComboBoxColumn)dgvDashboard.Columns[2]).DataSource = null;
                ((DataGridViewComboBoxColumn)dgvDashboard.Columns[2]).DataSource = _dashboardConfigurator.PIDCompositesList.Keys;
            }
        }

        private void _dgvCompositePIDs_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            // Columns 1, 3 and 5 are operand columns and pick from the request keys. Columns 2 and
            // 4 are operation columns and pick from the operation list.
            if ((e.Column.Index == 1) || (e.Column.Index == 3) || (e.Column.Index == 5))
            {
                DataGridViewComboBoxColumn cboc = (DataGridViewComboBoxColumn)e.Column;
                cboc.DataSource = DashboardConfigurator.PIDRequestXxxList.Keys;
            }
            else if ((e.Column.Index == 2) || (e.Column.Index == 4))
            {
                DataGridViewComboBoxColumn cboc = (DataGridViewComboBoxColumn)e.Column;
                cboc.DataSource = DashboardConfigurator.PIDOperationList.Keys;
            }
        }

        #endregion

        #region Aux procs

        /// <summary>
        /// Strips a leading "0x", compared without regard to case. For example "0X1F" gives "1F",
        /// "1F" is returned unchanged, and both null and the empty string give the empty string.
        /// </summary>
        string _GetHexStringWithoutPrefix(string hex)
        {
            if (hex == null)
            {
                return string.Empty;
            }
            else if (hex == string.Empty)
            {
                return string.Empty;
            }
            else
            {
                if (hex.Length >= "0x".Length)
                {
                    if (hex.Substring(0, "0x".Length).ToLower() == "0x")
                    {
                        return hex.Substring("0x".Length);
                    }
                    else
                    {
                        return hex;
                    }
                }
                else
                {
                    return hex;
                }
            }
        }
        #endregion
    }
}
