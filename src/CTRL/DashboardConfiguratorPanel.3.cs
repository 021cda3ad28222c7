/*
 * Implements cell find and replace stepping, selection resets across the panel's grids, enabling
 * of dependent grids, undo/redo playback and copying grid contents back into the document. A
 * search starts at _getFirstCell, which fixes the starting grid and cell and sets _onlyCurrentRow.
 * It then walks with _getNextCell, which reads that field to step by row or by column and wraps
 * across the list of grids. _replace rewrites one cell and hands the old value and a fresh row
 * entry to _applyNewCellValue. _UndoRedo takes a change set from _changesHandler, replays it onto
 * the grids or the notes box while building the inverse set, and detaches SelectionChanged
 * handlers for the whole run. Both _UndoRedo and large pastes bracket their work with the main
 * form's ApplicationBusy.
 */
using BriveRa.DIALOG;
using BriveRa.PID;
using BriveRa.SETS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace BriveRa.CTRL
{
    public partial class DashboardConfiguratorPanel : UserControl
    {

        #region Public methods

        /// <summary>
        /// Rewrites the current cell of the active grid only when _highlightAndCount, called with
        /// true, returns exactly 1; any other count returns 0 and changes nothing. It returns 1 or
        /// -1 when _applyNewCellValue does, else 0.
        /// </summary>
        private int _replace(FindReplaceArgs ea, out DataGridViewCell replCell, BCK_DocumentChanges docChanges)
        {
            if (_highlightAndCount(ea, true, out replCell) == 1)
            {
                // Determino e memorizzo il testo prima della Replace.
                string cellContent = _activeDataGridView.CurrentCell.FormattedValue.ToString();

                // Marks where the text not yet copied starts. It is moved to each next match's
                // start, so for every match after the first the prefix copy at the top of the loop
                // copies zero characters, because the gap was already appended in the branch
                // below.
                int stringPosition = 0;

                int matchesCount = 0;

                // Built from FormattedValue, so the replacement works on the text shown in the
                // cell, not on the raw Value.
                string newContent = string.Empty;

                // Uso regex per la ricerca del contenuto
                Match oneMatch = Regex.Match(cellContent, _regularExpressionString, _regularExpressionOptions);

                // ciclo fino all'esaurimento degli eventuali match nel contenuto della cella...
                while (oneMatch.Success)
                {
                    // copio il contenuto prima del match nella nuova Content, solo se ha almeno 1 carattere (altrimenti non serve!!)...
                    if (oneMatch.Index > 0)
                    {
                        // Example with pattern "ab", replace text "X" and cell "abcab": the match
                        // at 0 copies no prefix and appends X. The next match at 3 appends "c"
                        // (from 2, length 1). The match at 3 then appends Substring(3, 0) here,
                        // which is empty, then X, and the tail from 5 is empty, giving "XcX".
                        newContent += cellContent.Substring(stringPosition, oneMatch.Index - stringPosition);
                    }

                    // eseguo la replace del contenuto di replace...
                    newContent += ea.FindReplaceSettings.ReplaceText;

                    matchesCount++;

                    // NextMatch resumes after the current match, so matches never overlap and are
                    // taken left to right.
                    Match nextMatch = oneMatch.NextMatch();

                    if (nextMatch.Success)
                    {
                        stringPosition = nextMatch.Index;

                        // copio il contenuto dopo il match e prima del prossimo, sempre e solo se ha almeno 1 carattere, nella nuova Content...
                        newContent += cellContent.Substring(oneMatch.Index + oneMatch.Length, nextMatch.Index - oneMatch.Index - oneMatch.Length);
                    }
                    else
                    {
                        // copio il contenuto rimasto fino alla fine della stringa, sempre e solo se ha almeno 1 carattere, nella nuova Content...
                        newContent += cellContent.Substring(oneMatch.Index + oneMatch.Length);
                    }

                    oneMatch = nextMatch;
                }

                // With zero matches the cell is left alone and no change entry is added to
                // docChanges.
                if (matchesCount > 0)
                {
                    // A table entry and a row entry of type None are added before the value is
                    // written, so _applyNewCellValue can fill the row entry through its ref
                    // parameter.
                    BCK_TableChanges tableChanges = docChanges.AddTableChanges(_activeDataGridView);

                    BCK_RowChanges rowChanges = tableChanges.AddRowChanges(BCK_RowChanges.BCK_RowChangeTypeEnum.None, _activeDataGridView.CurrentCell.RowIndex);

                    var res = _applyNewCellValue(_activeDataGridView, _activeDataGridView.CurrentCell, _activeDataGridView.CurrentCell.Value, newContent, ref rowChanges);

                    // Only 1 and -1 are passed on; any other result of _applyNewCellValue becomes
                    // 0.
                    if (res == 1)
                    {
                        return 1;
                    }
                    else if (res == -1)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the cell one step from currentCell in the given direction (+1 or -1), moving to
        /// the neighbouring grid in the list when the step leaves the current grid. It also reports
        /// the grid's index and whether the list was wrapped.
        /// </summary>
        private DataGridViewCell _getNextCell(List<DataGridView> tablesWhereToSearch, int currentTableIndex, DataGridViewCell currentCell, int direction, out int nextTableIndex, out bool jump)
        {
            var currentDataGridView = tablesWhereToSearch[currentTableIndex];

            int lastRowIndex;

            // lastRowIndex leaves out the placeholder row kept at the bottom when users may add
            // rows. Reading Rows[RowCount - 1] needs the grid to have at least one row.
            if (currentDataGridView.Rows[currentDataGridView.RowCount - 1].IsNewRow)
            {
                lastRowIndex = currentDataGridView.RowCount - 2;
            }
            else
            {
                lastRowIndex = currentDataGridView.RowCount - 1;
            }

            DataGridViewCell nextCell = null;

            int nextColumnIndex = currentCell.ColumnIndex;
            int nextRowIndex = currentCell.RowIndex;

            int lastColumnIndex = currentDataGridView.ColumnCount - 1;

            jump = false;

            // -1 means a full search, so the step moves along the columns. Otherwise _getFirstCell
            // stored the starting column here, and the step moves along the rows of that column,
            // wrapping inside the current grid. Example: with data rows 0 to 4 and direction -1
            // from row 0, the next row is 4.
            if (_onlyCurrentRow == -1)
            {
                nextColumnIndex += direction;
            }
            else
            {
                nextRowIndex += direction;

                if (nextRowIndex < 0)
                {
                    nextRowIndex = lastRowIndex;
                }
                else if (nextRowIndex > lastRowIndex)
                {
                    nextRowIndex = 0;
                }
            }

            // Leaving the column range wraps to the other edge and moves one row. Example with 3
            // columns: forward from column 2 gives column 0 of the next row, and backward from
            // column 0 gives column 2 of the previous row. In the single-column mode the column is
            // not moved, so this block is not entered.
            if ((nextColumnIndex < 0) || (nextColumnIndex > lastColumnIndex))
            {
                if (direction < 0)
                {
                    nextColumnIndex = lastColumnIndex;
                }
                else
                {
                    nextColumnIndex = 0;
                }

                nextRowIndex += direction;

                // Leaving the row range moves to the adjacent grid. jump is set only when the
                // index wraps past either end of the list, so the caller can tell a wrap-around
                // from a move into an adjacent grid.
                if ((nextRowIndex < 0) || (nextRowIndex > lastRowIndex))
                {
                    currentTableIndex += direction;

                    if (currentTableIndex < 0)
                    {
                        currentTableIndex = tablesWhereToSearch.Count - 1;

                        jump = true;
                    }
                    else if (currentTableIndex > tablesWhereToSearch.Count - 1)
                    {
                        currentTableIndex = 0;

                        jump = true;
                    }

                    if (direction < 0)
                    {
                        nextColumnIndex = tablesWhereToSearch[currentTableIndex].ColumnCount - 1;
                        // Moving backwards starts at the bottom-right cell of the new grid, above
                        // its placeholder new row; moving forwards starts at its top-left cell.
                        nextRowIndex = tablesWhereToSearch[currentTableIndex].RowCount - 1;
                        if (nextRowIndex > 0 && tablesWhereToSearch[currentTableIndex].Rows[nextRowIndex].IsNewRow)
                        {
                            nextRowIndex--;
                        }
                    }
                    else
                    {
                        nextColumnIndex = 0;
                        nextRowIndex = 0;
                    }

                    // Focus moves to the grid the search has entered.
                    tablesWhereToSearch[currentTableIndex].Select();
                }
            }

            // The DataGridView indexer takes the column first, then the row.
            nextCell = tablesWhereToSearch[currentTableIndex][nextColumnIndex, nextRowIndex];

            nextTableIndex = currentTableIndex;

            return nextCell;
        }

        /// <summary>
        /// Finds the active grid's index in tablesWhereToSearch and returns its current cell, or
        /// cell (0, 0) when it has none, as the search start. It also sets _onlyCurrentRow for
        /// _getNextCell.
        /// </summary>
        private DataGridViewCell _getFirstCell(List<DataGridView> tablesWhereToSearch, FindReplaceArgs ea, out int firstTableIndex)
        {
            if (_activeDataGridView == null)
            {
                // With no active grid, the PID requests grid is given focus. The lookup below
                // still compares against _activeDataGridView, and if that matches none of the
                // searched grids the method throws.
                dgvPIDRequests.Select();
            }

            firstTableIndex = -1;
            int nextColumnIndex = 0;
            int nextRowIndex = 0;

            for (int i = 0; i < tablesWhereToSearch.Count; i++)
            {
                if (_activeDataGridView == tablesWhereToSearch[i])
                {
                    firstTableIndex = i;
                    break;
                }
            }

            if (firstTableIndex < 0)
            {
                throw new ApplicationException("Unexpected case in function '<NAME>'!".Replace("<NAME>", nameof(_getFirstCell)));
            }

            if (_activeDataGridView.CurrentCell != null)
            {
                nextColumnIndex = _activeDataGridView.CurrentCell.ColumnIndex;
                nextRowIndex = _activeDataGridView.CurrentCell.RowIndex;
            }
            else
            {
                nextColumnIndex = 0;
                nextRowIndex = 0;
            }

            // Reassigning CurrentCell makes the start cell current even when it came from the (0,
            // 0) default. That cell must exist, so the grid needs at least one row and one column.
            tablesWhereToSearch[firstTableIndex].CurrentCell = tablesWhereToSearch[firstTableIndex][nextColumnIndex, nextRowIndex];

            // Here _onlyCurrentRow receives a column index: the starting column when the search is
            // limited to the current column, otherwise -1.
            if (ea.FindReplaceSettings.FindReplaceArea == FindReplaceSettings.SearchArea.OnlyCurrentColumn)
            {
                _onlyCurrentRow = nextColumnIndex;
            }
            else
            {
                _onlyCurrentRow = -1;
            }

            return tablesWhereToSearch[firstTableIndex].CurrentCell;
        }

        //questo seguente metodo serve ad arrivare al cambio colore per l'HighlightAndCount delle celle di tutte le dataGridView perchè
        //la scelta di mantenere lo stesso colore di selezione per gli altri controlli DataGridView va fatta qui oltre che in CTRL_Main della S5K, 
        //visto che stiamo gestendo i controlli dentro il controllo che fa da padre (CTRL_Main diventerà il padre padre) 
        //se fosse solo per selezionare lo & dovremmo andare in CTRL_Main
        private void _ClearSelectionAndCurrentCellInAllTables()
        {
            // Every grid in Tables loses both its current cell and its selection. _UndoRedo calls
            // this before selecting restored notes text, so no cell stays highlighted beside it.
            foreach (var table in Tables)
            {
                table.CurrentCell = null;

                table.ClearSelection();
            }
        }

        /// <summary>
        /// Questo metodo è stato creato per "aggiustare" i problemi di selezione della tabella che NON ha "focus" 
        /// e serve per aggiustare il problema dovuto all'evento SelectionChanged di tutte le DataGridView
        /// degli ini.
        /// </summary>
        private void _ClearSelectionInAllTables()
        {
            // Clears every grid's selection, keeps a current cell only in the active grid and
            // clears it in all the others.
            foreach (var table in Tables)
            {
                table.ClearSelection();

                if (table.Equals(_activeDataGridView))
                {
                    var currentCell_BAK = table.CurrentCell;

                    // Setting null first makes the next assignment a real change even when it is
                    // the same cell, so the active grid's current cell is set again after
                    // ClearSelection. With no previous current cell it falls back to (0, 0), which
                    // must exist.
                    table.CurrentCell = null;

                    if (currentCell_BAK == null)
                    {
                        table.CurrentCell = table[0, 0];
                    }
                    else
                    {
                        table.CurrentCell = table[currentCell_BAK.ColumnIndex, currentCell_BAK.RowIndex];
                    }
                }
                else
                {
                    table.CurrentCell = null;
                }
            }
        }

        /// <summary>
        /// Enables grids in dependency order: composite PIDs need PID requests, and the dashboard
        /// needs both composite PIDs and gauges. Count - 1 &gt; 0 means more than one row, which
        /// with the placeholder new row is at least one data row. Example: a requests grid holding
        /// only its new row gives 0, so the composite and dashboard grids are disabled and their
        /// cell styles take the disabled colors.
        /// </summary>
        private void _EnableDisableTables()
        {
            if ((dgvPIDRequests != null) && (dgvPIDRequests.Rows.Count - 1) > 0)
            {
                dgvCompositePIDs.Enabled = true;
                dgvCompositePIDs.BackgroundColor = _Color_WorkspaceBackgroundColorEnable;

                // Standard and read-only cell styles each switch their own back and fore colors
                // together with the grid's state.
                _dgvCompositePIDsCellStyleStandard.BackColor = _Color_CellBackColorEnable;
                _dgvCompositePIDsCellStyleForReadOnly.BackColor = _Color_ReadOnlyCellBackColorEnable;

                _dgvCompositePIDsCellStyleStandard.ForeColor = _Color_CellForeColorEnable;
                _dgvCompositePIDsCellStyleForReadOnly.ForeColor = _Color_ReadOnlyCellForeColorEnable;

                // A null gauges grid counts as empty and keeps the dashboard disabled.
                if (((dgvCompositePIDs.Rows.Count - 1) > 0) && (dgvGauges != null && (dgvGauges.Rows.Count - 1) > 0))
                {
                    if (dgvDashboard != null)
                    {
                        dgvDashboard.Enabled = true;
                        dgvDashboard.BackgroundColor = _Color_WorkspaceBackgroundColorEnable;
                    }

                    _dgvDashboardCellStyleStandard.BackColor = _Color_CellBackColorEnable;
                    _dgvDashboardCellStyleForReadOnly.BackColor = _Color_ReadOnlyCellBackColorEnable;

                    _dgvDashboardCellStyleStandard.ForeColor = _Color_CellForeColorEnable;
                    _dgvDashboardCellStyleForReadOnly.ForeColor = _Color_ReadOnlyCellForeColorEnable;
                }
                else
                {
                    if (dgvDashboard != null)
                    {
                        dgvDashboard.Enabled = false;
                        dgvDashboard.BackgroundColor = _Color_WorkspaceBackgroundColorDisable;
                    }

                    _dgvDashboardCellStyleStandard.BackColor = _Color_CellBackColorDisable;
                    _dgvDashboardCellStyleForReadOnly.BackColor = _Color_ReadOnlyCellBackColorDisable;

                    _dgvDashboardCellStyleStandard.ForeColor = _Color_CellForeColorDisable;
                    _dgvDashboardCellStyleForReadOnly.ForeColor = _Color_ReadOnlyCellForeColorDisable;
                }
            }
            else
            {
                // When PID requests are empty, both dependent grids are switched off, whatever the
                // gauges grid holds.
                if (dgvCompositePIDs != null)
                {
                    dgvCompositePIDs.Enabled = false;
                    dgvCompositePIDs.BackgroundColor = _Color_WorkspaceBackgroundColorDisable;
                }
                if (dgvDashboard != null)
                {
                    dgvDashboard.Enabled = false;
                    dgvDashboard.BackgroundColor = _Color_WorkspaceBackgroundColorDisable;
                }

                _dgvCompositePIDsCellStyleStandard.BackColor = _Color_CellBackColorDisable;
                _dgvCompositePIDsCellStyleForReadOnly.BackColor = _Color_ReadOnlyCellBackColorDisable;

                _dgvDashboardCellStyleStandard.BackColor = _Color_CellBackColorDisable;
                _dgvDashboardCellStyleForReadOnly.BackColor = _Color_ReadOnlyCellBackColorDisable;

                _dgvCompositePIDsCellStyleStandard.ForeColor = _Color_CellForeColorDisable;
                _dgvCompositePIDsCellStyleForReadOnly.ForeColor = _Color_ReadOnlyCellForeColorDisable;

                _dgvDashboardCellStyleStandard.ForeColor = _Color_CellForeColorDisable;
                _dgvDashboardCellStyleForReadOnly.ForeColor = _Color_ReadOnlyCellForeColorDisable;
            }

        }

        /// <summary>
        /// Runs act and returns its result. The call is wrapped in the main form's busy state when
        /// the clipboard text length (paste only) or the current SelectionLength is above
        /// MINIMUM_SELECTION_LENGTH_FOR_APPBUSY. Example: with a limit of 500, pasting 1200
        /// characters is bracketed by ApplicationBusy(true, true) and ApplicationBusy(false, true).
        /// </summary>
        private bool _executeVoidCommandWithPossibleAppBusy(Func<bool> act)
        {
            bool res = false;

            int TextLength;

            // Delegate equality holds when act targets the same _paste method on this instance.
            if (act == _paste)
            {
                if (Clipboard.ContainsText())
                {
                    TextLength = Clipboard.GetText().Length;
                }
                else
                {
                    TextLength = 0;
                }
            }
            else
            {
                TextLength = 0;
            }

            // ParentForm is cast to frmMain, so the panel must be hosted in that form.
            int min = ((frmMain)ParentForm).Settings.BehaviorConstantsSettings.MINIMUM_SELECTION_LENGTH_FOR_APPBUSY.Value;

            if (TextLength > min || (SelectionLength > min))
            {
                ((frmMain)ParentForm).ApplicationBusy(true, true);

                res = act();

                ((frmMain)ParentForm).ApplicationBusy(false, true);
            }
            else
            {
                res = act();
            }

            return res;
        }

        /// <summary>
        /// Refreshes status information without a real selection change.
        /// </summary>
        public void InvokeStatusInfosUpdate()
        {
            SelectionChanged();
        }

        /// <summary>
        /// Commits an edit still open. A cell being edited in the active grid goes through the
        /// grid's validation handler and is then ended. Otherwise, if the notes box is being
        /// edited, its Validating handler runs with a fresh CancelEventArgs whose Cancel value is
        /// not read.
        /// </summary>
        public void ForceEventualEndEditCellOrControl()
        {
            if (_activeDataGridView != null && _activeDataGridView.CurrentCell != null && _activeDataGridView.CurrentCell.IsInEditMode)
            {
                // The handler gets the row, the column and the edited value directly, ahead of
                // EndEdit, so validation sees the text typed rather than the committed value.
                __dgvAlls_CellValidating(_activeDataGridView, _activeDataGridView.CurrentCell.RowIndex, _activeDataGridView.CurrentCell.ColumnIndex, _activeDataGridView.CurrentCell.EditedFormattedValue);

                _activeDataGridView.EndEdit();
            }
            else
            {
                if (_NotesIsInEditMode)
                {
                    rtbNotes_Validating(rtbNotes, new CancelEventArgs());
                }
            }
        }

        /// <summary>
        /// Replays one change set from _changesHandler and returns false, touching nothing, when
        /// there is none. While replaying, it records the inverse of each step in allChanges, taken
        /// from the opposite stack, so the next Redo or Undo can restore what this call overwrote.
        /// </summary>
        private bool _UndoRedo(bool isRedo)
        {
            bool isUndo = !isRedo;

            // Open edits are committed before CanUndo and CanRedo are checked.
            ForceEventualEndEditCellOrControl();

            // && binds tighter than ||, so this reads as (undo with nothing to undo) or (redo with
            // nothing to redo).
            if (isUndo && (!_changesHandler.CanUndo) || (isRedo && !_changesHandler.CanRedo))
            {
                return false;
            }

            ((frmMain)ParentForm).ApplicationBusy(true, true);

            // Raised for the whole replay and lowered just before the single SelectionChanged call
            // at the end.
            _undoRedoInProgress = true;

            //Unsubscribe dei SelectionChanged, riagganciati sotto!!!
            // Tables holds only the grids this kind of document keeps; the others are null.
            foreach (DataGridView dgv in Tables)
                dgv.SelectionChanged -= dgvAlls_SelectionChanged;
            rtbNotes.SelectionChanged -= rtbNotes_SelectionChanged;

            BCK_DocumentChanges currentDocChanges;
            BCK_DocumentChanges allChanges;

            if (isUndo)
            {
                currentDocChanges = _changesHandler.GetUndoData();
                // The inverse set gets the same change type as the set being replayed.
                allChanges = _changesHandler.AddDataForRedo(currentDocChanges.DocumentChangesType);
            }
            else
            {
                currentDocChanges = _changesHandler.GetRedoData();
                allChanges = _changesHandler.AddDataForUndo(currentDocChanges.DocumentChangesType);
            }


            // Restore sets, Delete and Import are replayed from the first change to the last;
            // every other set from the last to the first, so later edits are undone before earlier
            // ones.
            bool forRestoreOrItemsCut = currentDocChanges.ForRestore || (!currentDocChanges.ForRestore && (currentDocChanges.DocumentChangesType == BCK_DocumentChanges.BCK_DocumentChangesTypeEnum.Delete || currentDocChanges.DocumentChangesType == BCK_DocumentChanges.BCK_DocumentChangesTypeEnum.Import));
            bool pre;
            int preIndex;
            int nextOrPrevious;

            if (forRestoreOrItemsCut)
            {
                pre = false;
                preIndex = 0;
                nextOrPrevious = 1;
            }
            else
            {
                pre = true;
                preIndex = currentDocChanges.Changes.Count - 1;
                nextOrPrevious = -1;
            }

            for (int i = preIndex; (pre && i > -1) || (!pre && i < currentDocChanges.Changes.Count); i += nextOrPrevious)
            {
                var change = currentDocChanges.Changes[i];

                // An exact type check: a subclass of either change type falls through to the
                // exception below.
                if (change.GetType() == typeof(BCK_NotesChanges))
                {
                    var notesChanges = (BCK_NotesChanges)currentDocChanges.Changes[i];

                    //Aggiungo la change di redo.
                    var toReUndo = allChanges.AddNotesChanges(rtbNotes.Text);

                    _ClearSelectionAndCurrentCellInAllTables();
                    rtbNotes.HideSelection = false;

                    //Aggiorno la textBox
                    rtbNotes.Text = notesChanges.PreviousValue;
                    // The document takes the notes only when the box is left after an edit.
                    _dashboardConfigurator.Notes = rtbNotes.Text;
                    // The document is marked modified on every notes undo or redo.
                    SetModified(true);

                    rtbNotes.SelectAll();
                }
                else if (change.GetType() == typeof(BCK_TableChanges))
                {
                    var tableChanges = (BCK_TableChanges)currentDocChanges.Changes[i];

                    var dataGridView = tableChanges.DataGridView;

                    rtbNotes.HideSelection = true;

                    var formerCellInEditMode = new List<DataGridViewCell>();

                    //Aggiungo la change di redo.
                    var toReUndo = allChanges.AddTableChanges(dataGridView);

                    //Case of restore action for a cell...
                    bool lastChangeIsAddRowChangeType;
                    int jj;
                    int nextOrPrevious2;

                    // When undoing a set whose last row entry is RemoveRow, row entries are
                    // replayed from first to last; otherwise from last to first.
                    // lastChangeIsAddRowChangeType is true for the backward walk.
                    if (isUndo && tableChanges.RowsChanges.Count > 0 && tableChanges.RowsChanges.Last().ChangeType == BCK_RowChanges.BCK_RowChangeTypeEnum.RemoveRow)
                    {
                        lastChangeIsAddRowChangeType = false;
                        jj = 0;
                        nextOrPrevious2 = 1;
                    }
                    else
                    {
                        lastChangeIsAddRowChangeType = true;
                        jj = tableChanges.RowsChanges.Count - 1;
                        nextOrPrevious2 = -1;
                    }

                    for (int j = jj; (lastChangeIsAddRowChangeType && j > -1) || (!lastChangeIsAddRowChangeType && j < tableChanges.RowsChanges.Count); j += nextOrPrevious2)
                    {
                        var rowChanges = tableChanges.RowsChanges[j];

                        BCK_RowChanges reRowChanges;
                        DataGridViewRow currentRow;

                        // Se è stato cancellata una riga allora prima ripristino la nuova riga vuota (in coda), 
                        // poi sostituisco la coda dei cells changes della riga ripristinata con quella di quella salvata
                        // nel RowsChanges che conteneva la riga di tp RemoveRow. Infine metto a posto le key!
                        if (rowChanges.ChangeType == BCK_RowChanges.BCK_RowChangeTypeEnum.RemoveRow)
                        {
                            // Rows.Add appends a row at the end of the grid, above the placeholder
                            // row. The cell loop below writes the saved values into it, and the
                            // AddRow inverse records the index returned here.
                            var rowIndex = dataGridView.Rows.Add();

                            //Aggiungo la change di redo con unico caso AddRow (No NewBlankRow change).
                            reRowChanges = toReUndo.AddRowChanges(BCK_RowChanges.BCK_RowChangeTypeEnum.AddRow, rowIndex);

                            currentRow = dataGridView.Rows[rowIndex];

                            dynamic tableDefinition = dataGridView.Tag;

                            // One less than GetNextKeyNumber is the key given to the row's
                            // defaults. UpdateKeysAndLastKeyNumber then brings the grid's keys and
                            // last key number up to date.
                            ushort lastKeyNumber = tableDefinition.GetNextKeyNumber();

                            lastKeyNumber--;

                            tableDefinition.SetDefaultDataGridViewRow(currentRow, lastKeyNumber, true);

                            // aggiorno le chiavi e infine chiamo _ToggleAllowUserToAddRows(dataGridView);
                            tableDefinition.UpdateKeysAndLastKeyNumber(dataGridView);
                        }
                        else if (rowChanges.ChangeType == BCK_RowChanges.BCK_RowChangeTypeEnum.AddRow)
                        {
                            //Aggiungo la change di redo con CellsChanges del caso RemoveRow.
                            reRowChanges = toReUndo.AddRowChanges(BCK_RowChanges.BCK_RowChangeTypeEnum.RemoveRow, rowChanges.RowIndex);

                            // Before the row is removed, each cell value except the Key column is
                            // saved into the RemoveRow inverse, with the column index stored as a
                            // byte, so a redo can refill a re-added row. Keys come from the table
                            // definition instead.
                            foreach (DataGridViewCell cell in dataGridView.Rows[rowChanges.RowIndex].Cells)
                            {
                                if (cell.OwningColumn.Name != "Key")
                                {
                                    var cellChange = new BCK_CellChange((byte)cell.ColumnIndex, cell.Value);

                                    reRowChanges.CellsChanges.Add(cellChange);
                                }
                            }

                            //Rimuovo la riga
                            dataGridView.Rows.RemoveAt(rowChanges.RowIndex);

                            // aggiorno le chiavi di tutto il dgv dopo il rowIndex e l'eventuale lastKeyNumber
                            dynamic tableDefinition = dataGridView.Tag;

                            tableDefinition.UpdateKeysAndLastKeyNumber(dataGridView);

                            // The cell loop below reads currentRow, so an AddRow entry is expected
                            // to carry no cell changes.
                            currentRow = null;
                        }
                        else if (rowChanges.ChangeType == BCK_RowChanges.BCK_RowChangeTypeEnum.None)
                        {
                            reRowChanges = toReUndo.AddRowChanges(BCK_RowChanges.BCK_RowChangeTypeEnum.None, rowChanges.RowIndex);

                            currentRow = dataGridView.Rows[rowChanges.RowIndex];
                        }
                        else
                        {
                            throw new ApplicationException("Unexpected case in function '<NAME>'!".Replace("<NAME>", nameof(_UndoRedo)));
                        }

                        // Cell changes are applied last to first, so when one cell changed twice
                        // the earliest previous value is written last and stays. Example: A went
                        // from 1 to 2, then from 2 to 3, stored as (A,1),(A,2). Undo writes 2,
                        // then 1, and the inverse records 3, then 2, which a backward redo writes
                        // as 2, then 3.
                        for (int k = rowChanges.CellsChanges.Count - 1; k > -1; k--)
                        {
                            var cellChanges = rowChanges.CellsChanges[k];

                            var currentCell = currentRow.Cells[cellChanges.ColumnIndex];

                            //Aggiungo la change di undo.
                            if (reRowChanges.ChangeType == BCK_RowChanges.BCK_RowChangeTypeEnum.None)
                            {
                                // Only rows that still exist record per-cell inverses. A re-added
                                // row's inverse is a whole-row AddRow and needs none.
                                var reCellChanges = new BCK_CellChange(cellChanges.ColumnIndex, currentCell.Value);

                                reRowChanges.CellsChanges.Add(reCellChanges);
                            }

                            currentCell.Value = cellChanges.PreviousValue;
                            // The value written is the one shown, so an edit left open on it is no change.
                            currentCell.Tag = currentCell.FormattedValue;

                            _UpdateCellsAspect(dataGridView, currentCell);

                            // Each written cell becomes current in turn, so the last one handled
                            // stays current. All of them are collected to be selected together
                            // afterwards.
                            dataGridView.CurrentCell = currentCell;

                            formerCellInEditMode.Add(currentCell);
                        }
                    }

                    // Selection is applied after all rows are replayed, since making cells current
                    // above can change the selection.
                    foreach (var cell in formerCellInEditMode)
                    {
                        cell.Selected = true;
                    }

                    // Metto a posto allowUserToAddRows (mi serve preimpostarla a false prima di aggiungere righe quando faccio il reimport)
                    _ToggleAllowUserToAddRows(dataGridView);
                }
                else
                {
                    // Any change type other than notes or table changes stops the replay with an
                    // exception.
                    throw new ApplicationException("Unexpected case in function '<NAME>'!".Replace("<NAME>", nameof(_UndoRedo)));
                }
            }

            //RIAGGANCIO QUI, DOPO CHE HO FINITO GLI UNDO/REDO TUTTO DI SEGUITO I SelectionChanged!!!
            foreach (DataGridView dgv in Tables)
                dgv.SelectionChanged += dgvAlls_SelectionChanged;
            rtbNotes.SelectionChanged += rtbNotes_SelectionChanged;

            // Column data sources are rebuilt once, after every change is applied and before the
            // selection refresh.
            _RefreshDataGridViewColumnsDataSources();

            _undoRedoInProgress = false;

            // One SelectionChanged call stands in for the events held back during the replay.
            SelectionChanged();

            ((frmMain)ParentForm).ApplicationBusy(false, true);

            return true;
        }

        /// <summary>
        /// Redo and Undo share _UndoRedo; true selects the redo stack.
        /// </summary>
        public bool Redo()
        {
            return _UndoRedo(true);
        }

        public bool Undo()
        {
            return _UndoRedo(false);
        }

        /// <summary>
        /// Copies grid contents back into the document lists for the grids the current PanelStyle
        /// uses. onlySelected is forwarded to every list except the PID options, which gets no such
        /// argument. Any PanelStyle value other than these three updates nothing.
        /// </summary>
        public void UpdateFromDataGridViews(bool onlySelected = false)
        {
            switch (PanelStyle)
            {
                case PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary:
                    {
                        _dashboardConfigurator.PIDRequestXxxList.UpdateFromDataGridView(dgvPIDRequests, onlySelected);

                        _dashboardConfigurator.PIDCompositesList.UpdateFromDataGridView(dgvCompositePIDs, onlySelected);
                        break;
                    }
                case PID_DashboardConfigurator.DashboardDocumentTypeEnum.GaugeLibrary:
                    {
                        _dashboardConfigurator.PIDGaugeList.UpdateFromDataGridView(dgvGauges, onlySelected);
                        break;
                    }
                case PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator:
                    {
                        _dashboardConfigurator.PIDRequestXxxList.UpdateFromDataGridView(dgvPIDRequests, onlySelected);

                        _dashboardConfigurator.PIDCompositesList.UpdateFromDataGridView(dgvCompositePIDs, onlySelected);
                        _dashboardConfigurator.PIDGaugeList.UpdateFromDataGridView(dgvGauges, onlySelected);
                        _dashboardConfigurator.PIDDashboardRequestList.UpdateFromDataGridView(dgvDashboard, onlySelected);
                        _dashboardConfigurator.PIDOptionList.UpdateFromDataGridView(dgvPIDOptions);
                        break;
                    }
            }
        }

        /// <summary>
        /// Removes the highlighted selection from every grid while keeping a current cell in the
        /// active grid.
        /// </summary>
        public void RemoveHighlightWord()
        {
            _ClearSelectionInAllTables();
        }

        #endregion
    }
}
