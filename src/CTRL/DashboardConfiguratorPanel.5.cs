/*
 * Pastes clipboard text into the configurator, either whole into the notes box or a grid cell
 * being edited, or split on line breaks and tabs across grid cells starting at the current cell.
 * Paste checks the clipboard and hands _paste to _executeVoidCommandWithPossibleAppBusy. A grid
 * fill is recorded as one Paste change set through _changesHandler. It suspends the grid's add-row
 * behaviour while it runs, then restores that, the current cell and _pasteInProgress before
 * returning. For grid fills the result tells whether any cell took a new value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;
using System.Windows.Forms.VisualStyles;
using System.Web.Configuration;
using FastColoredTextBoxNS;

namespace BriveRa.CTRL
{
    public partial class DashboardConfiguratorPanel : UserControl
    {
        /// <summary>
        /// The notes box is checked first, then an editing grid cell, then a cell-by-cell fill of
        /// the active grid; with no active grid nothing is pasted.
        /// </summary>
        private bool _paste()
        {
            bool containsText;
            try
            {
                // Clipboard access can throw when another process holds the clipboard, so a
                // failure is treated as having no text.
                containsText = Clipboard.ContainsText();
            }
            catch (Exception ex)
            {
                containsText = false;
            }
            if (containsText == false)
            {
                return false;
            }
            string textClipBoard = Clipboard.GetText();
            string[] SplitClipBoardByLine;
            if (rtbNotes.Focused == true)
            {
                _pasteInGenericTextControl(textClipBoard, rtbNotes);
                return true;
            }

            // A non-checkbox cell in edit mode gets the raw text, tabs and line breaks included,
            // through its editing control instead of being split across cells.
            if (_activeDataGridView != null && _activeDataGridView.CurrentCell != null && (_activeDataGridView.CurrentCell.GetType() != typeof(DataGridViewCheckBoxCell) && _activeDataGridView.CurrentCell.IsInEditMode == true))
            {
                _pasteInGenericTextControl(textClipBoard, _activeDataGridView.EditingControl);

                return true;
            }

            if (_activeDataGridView != null)
            {
                // Every return below this point clears this flag again.
                _pasteInProgress = true;
                var dv = _activeDataGridView;
                // Check if there is a selected area
                if (dv.SelectedCells.Count > 0)
                {
                    // The change set opened here is closed by EndChanges on both the normal exit
                    // and the abort exit, so all pasted cells form one change.
                    BCK_DocumentChanges objDTablesChanges = _changesHandler.StartChanges(BCK_DocumentChanges.BCK_DocumentChangesTypeEnum.Paste);
                    BCK_TableChanges objDTableChanges = objDTablesChanges.AddTableChanges(dv);
                    // The starting cell is kept so it can be made current again after the paste
                    // has moved through the rows.
                    int CurRowIndex = dv.CurrentCell.RowIndex, CurColIndex = dv.CurrentCell.ColumnIndex;
                    int CellsPastedCount = 0;
                    // CRLF, or LF as Mono's grid copies and other programs on Linux write, splits
                    // lines. A trailing line break, as a spreadsheet copy ends, closes the last
                    // line and starts no empty one, which would clear or add the row below.
                    SplitClipBoardByLine = textClipBoard.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
                    if (SplitClipBoardByLine.Length > 1 && SplitClipBoardByLine[SplitClipBoardByLine.Length - 1] == string.Empty)
                    {
                        Array.Resize(ref SplitClipBoardByLine, SplitClipBoardByLine.Length - 1);
                    }
                    string[] SplitLineByTab;
                    int rowindex = dv.CurrentCell.RowIndex;
                    int colindex = dv.CurrentCell.ColumnIndex;
                    dynamic objTag = dv.Tag;
                    bool _hadKeyNumber;
                    // When _hadKeyNumber comes back set, LastKeyNumber is stepped back by one
                    // before GetNextKeyNumber is called for added rows.
                    bool originalAllowUserToAddRowsValue = _SuspendUserToAddRows(dv, out _hadKeyNumber);
                    if (_hadKeyNumber)
                    {
                        objTag.LastKeyNumber -= 1;
                    }
                    List<Point> ListCellsPasted = new List<Point>();
                    foreach (string sLine in SplitClipBoardByLine)
                    {
                        BCK_RowChanges.BCK_RowChangeTypeEnum objRowChageTypeApplied = BCK_RowChanges.BCK_RowChangeTypeEnum.None;
                        // Rows are added only while the count is under MaxItemsCount. With a cap
                        // of 5, 4 rows and the paste starting at row 3, three lines fill row 3,
                        // add and fill row 4, then the third line finds no row and is dropped.
                        if (dv.Rows.Count < objTag.MaxItemsCount && rowindex > dv.Rows.Count - 1)
                        {
                            int newRowIndex = dv.Rows.Add();
                            objRowChageTypeApplied = BCK_RowChanges.BCK_RowChangeTypeEnum.AddRow;
                            objTag.SetDefaultDataGridViewRow(dv.Rows[newRowIndex], objTag.GetNextKeyNumber(), true);
                        }
                        // A row change entry is recorded for each clipboard line, including lines
                        // dropped at the row cap.
                        BCK_RowChanges objDRowChanges = objDTableChanges.AddRowChanges(objRowChageTypeApplied, rowindex);
                        // Paste data in clipboard to the control
                        if (rowindex <= dv.Rows.Count - 1)
                        {
                            SplitLineByTab = sLine.Split(new string[] { "\t" }, StringSplitOptions.None);

                            // Loop each cell in the ClipBoad
                            for (int indexCol = colindex, indexClipBoard = 0; indexClipBoard < SplitLineByTab.Length && indexCol <= dv.Columns.Count - 1; indexCol++, indexClipBoard++)
                            {
                                DataGridViewCell cell = dv[indexCol, rowindex];
                                // A result of 1 counts the cell as pasted, -1 stops the whole
                                // paste, and any other value leaves the cell uncounted and moves
                                // on.
                                int newValue = _applyNewCellValue(dv, cell, cell.Value, SplitLineByTab[indexClipBoard], ref objDRowChanges);
                                if (newValue == 1)
                                {
                                    CellsPastedCount += 1;
                                    ListCellsPasted.Add(new Point(cell.ColumnIndex, cell.RowIndex));
                                }
                                else if (newValue == -1)
                                {
                                    // On a stop, cells already written keep their values but are
                                    // not reselected.
                                    _ResumeUserToAddRows(dv, originalAllowUserToAddRowsValue);
                                    _ToggleAllowUserToAddRows(dv);
                                    dv.CurrentCell = dv[CurColIndex, CurRowIndex];
                                    _changesHandler.EndChanges(dv.CurrentCell, false);
                                    _pasteInProgress = false;
                                    return CellsPastedCount > 0;
                                }
                            }

                            // The row advances only after a line was written, so once the cap is
                            // reached the remaining lines all test the same missing row.
                            rowindex += 1;
                        }
                    }

                    _ResumeUserToAddRows(dv, originalAllowUserToAddRowsValue);
                    _ToggleAllowUserToAddRows(dv);
                    dv.CurrentCell = dv[CurColIndex, CurRowIndex];
                    // Only cells whose value was applied end up marked as selected.
                    foreach (var cellpasted in ListCellsPasted)
                    {
                        dv[cellpasted.X, cellpasted.Y].Selected = true;
                    }

                    _changesHandler.EndChanges(dv.CurrentCell, false);

                    _pasteInProgress = false;
                    return CellsPastedCount > 0;
                }

                // With no selected cells, no change set is opened and nothing is written.
                _pasteInProgress = false;
                return false;
            }

            return false;
        }
        public bool Paste()
        {
            bool containsText;
            try
            {
                containsText = Clipboard.ContainsText();
            }
            catch (Exception ex)
            {
                containsText = false;
            }
            if (containsText == true)
            {
                // The result is whatever _executeVoidCommandWithPossibleAppBusy returns after
                // being given _paste as a delegate.
                return _executeVoidCommandWithPossibleAppBusy(_paste);
            }

            return false;
        }
    }

}
