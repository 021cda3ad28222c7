/*
 * Implements clipboard copy, cut and delete for the panel's notes box and its active grid. The
 * public Delete, Copy and Cut methods return false when SelectionLength is zero. Otherwise they
 * pass a private wrapper to _executeVoidCommandWithPossibleAppBusy. Each wrapper calls _cutCopy
 * with a flag pair: copy-only means copy, cut-only means delete, and both mean cut. _cutCopy sends
 * focused text editors to _cutCopyFromGenericTextControl. A plain grid cell selection is copied to
 * the clipboard, cleared inside a change set opened on _changesHandler and closed with EndChanges,
 * or both.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Windows.Forms.VisualStyles;


using System.Linq.Expressions;
using System.Security.Authentication.ExtendedProtection.Configuration;
using System.Web.UI.WebControls;
using BindingSource = System.Windows.Forms.BindingSource;
using CheckBox = System.Windows.Forms.CheckBox;
using ColumnHeader = System.Windows.Forms.ColumnHeader;
using Timer = System.Windows.Forms.Timer;
using TextBox = System.Windows.Forms.TextBox;

namespace BriveRa.CTRL {
    public partial class DashboardConfiguratorPanel :UserControl {

        /// <summary>
        /// Returns whether the command did something. The branches are tried in order: the focused
        /// notes box, then a grid cell being edited as text, then a plain grid cell selection;
        /// anything else returns false.
        /// </summary>
        bool _cutCopy(bool copy, bool cut) {
            if (rtbNotes.Focused) {
                if (!string.IsNullOrEmpty(rtbNotes.SelectedText)) {
                    _cutCopyFromGenericTextControl(rtbNotes, copy, cut);
                    return true;
                } else if (cut && !copy && rtbNotes.SelectionStart < rtbNotes.Text.Length) {
                    // With nothing selected, a delete (cut without copy) selects the one character
                    // after the caret, like the Delete key. At the end of the text there is
                    // nothing to remove, so false is returned.
                    rtbNotes.SelectionLength = 1;
                    _cutCopyFromGenericTextControl(rtbNotes, copy, cut);
                    return true;
                } else
                    return false;
            } else if (_activeDataGridView != null && _activeDataGridView.CurrentCell != null && _activeDataGridView.CurrentCell.GetType() != typeof(DataGridViewCheckBoxCell) && _activeDataGridView.CurrentCell.IsInEditMode) {
                // The editing control is used through dynamic, so its selection and text members
                // are resolved at run time. Checkbox cells are excluded above, so they never reach
                // this point.
                dynamic editingControl = _activeDataGridView.EditingControl;
                if (!string.IsNullOrEmpty(editingControl.SelectedText)) {
                    _cutCopyFromGenericTextControl(editingControl, copy, cut);
                    return true;
                } else if (cut && !copy && editingControl.SelectionStart < editingControl.Text.Length) {
                    // This is the same single-character forward delete as for the notes box.
                    editingControl.SelectionLength = 1;
                    _cutCopyFromGenericTextControl(editingControl, copy, cut);
                    return true;
                } else
                    return false;
            } else if (_activeDataGridView != null && _activeDataGridView.CurrentCell != null) {
                DataGridView dgv = _activeDataGridView;
                // result stays true for a delete, which never touches the clipboard. For copy and
                // cut it reports whether the clipboard ends up holding non-empty text.
                bool result = true;
                if (copy) {
                    var data = dgv.GetClipboardContent();
                    // When the selected last row is the new-row placeholder, its line is stripped
                    // from the text. For "a\tb\r\n\t" the last '\n' is at 4; minus one gives 3,
                    // and Substring keeps "a\tb". A break found before index 2 leaves the text
                    // empty.
                    if (dgv.Rows[dgv.Rows.Count - 1].Selected && dgv.Rows[dgv.Rows.Count - 1].IsNewRow) {
                        string text = (string)data.GetData(DataFormats.StringFormat, true);
                        string _c = "\r\n";
                        char[] _charArray = _c.ToCharArray();
                        int lastIndex = text.LastIndexOfAny(_charArray);
                        if (lastIndex >= _charArray.Length) {
                            lastIndex -= _charArray.Length - 1;
                            text = text.Substring(0, lastIndex);
                        } else {
                            text = string.Empty;
                        }
                        // The trimmed text replaces the whole clipboard object built by
                        // GetClipboardContent.
                        DataObject dataWithoutNewRow = new DataObject();
                        dataWithoutNewRow.SetData(text);
                        data = dataWithoutNewRow;
                    }
                    Clipboard.SetDataObject(data);
                    bool textDataExist;
                    // Any exception while reading the clipboard counts as no text.
                    try {
                        textDataExist = Clipboard.ContainsData(DataFormats.Text);
                    } catch (Exception) {
                        textDataExist = false;
                    }
                    if (textDataExist) {
                        result = Clipboard.GetText() != String.Empty;
                    } else {
                        result = false;
                    }
                }
                if (cut) {
                    // Cells are visited in row order, then column order. Each row's cleared cells
                    // then land in a single BCK_RowChanges, and rows are added in ascending index
                    // order, which the trailing-row pass below relies on.
                    var cells = from rc in dgv.SelectedCells.Cast<DataGridViewCell>()
                                orderby rc.RowIndex, rc.ColumnIndex
                                select rc;
                    // Old values are recorded in a Delete change set before they are cleared;
                    // EndChanges at the end closes it.
                    BCK_DocumentChanges changes = _changesHandler.StartChanges(BCK_DocumentChanges.BCK_DocumentChangesTypeEnum.Delete);
                    BCK_TableChanges tableChanges = changes.AddTableChanges(dgv);
                    int rowIndex = -1;
                    BCK_RowChanges rowChanges = null;
                    int colCount = 0;
                    bool withoutConsequences;
                    foreach (DataGridViewCell cell in cells) {
                        // Cells of the new-row placeholder are neither recorded nor cleared.
                        if (!dgv.Rows[cell.RowIndex].IsNewRow) {
                            if (rowIndex < cell.RowIndex) {
                                rowChanges = tableChanges.AddRowChanges(BCK_RowChanges.BCK_RowChangeTypeEnum.None, cell.RowIndex);
                                rowIndex = cell.RowIndex;
                                colCount = 0;
                            }
                            // The Key column is never cleared nor counted, so a row counts as fully
                            // cleared when its ColumnCount - 1 other cells were selected.
                            if (cell.OwningColumn.Name != "Key") {
                                colCount++;
                                BCK_CellChange cellChange = new BCK_CellChange((byte)cell.ColumnIndex, cell.Value);
                                rowChanges.CellsChanges.Add(cellChange);
                                cell.Value = null;
                                // Ending and restarting the edit leaves the cell in edit mode
                                // after its value was set to null.
                                if (cell.IsInEditMode) {
                                    dgv.EndEdit();
                                    dgv.BeginEdit(false);
                                }
                            }
                            // RemoveRowTemp only marks a candidate; the pass below decides. With
                            // four columns including Key, three cleared cells mark the row.
                            if (colCount == dgv.ColumnCount - 1) {
                                rowChanges.ChangeType = BCK_RowChanges.BCK_RowChangeTypeEnum.RemoveRowTemp;
                            }
                        }
                    }
                    if (tableChanges.RowsChanges.Count > 0) {
                        int rowIndexForCheck = tableChanges.RowsChanges[tableChanges.RowsChanges.Count - 1].RowIndex;
                        // The last touched row must be the grid's last data row, which sits just
                        // above the new-row placeholder when there is one.
                        if (((dgv.Rows[dgv.Rows.Count - 1].IsNewRow && rowIndexForCheck == dgv.Rows.Count - 2)) || (!dgv.Rows[dgv.Rows.Count - 1].IsNewRow && rowIndexForCheck == dgv.Rows.Count - 1)) {
                            int lastValidatedRowIndex = rowIndexForCheck;
                            BCK_RowChanges.BCK_RowChangeTypeEnum changeTypeToApply = BCK_RowChanges.BCK_RowChangeTypeEnum.RemoveRow;
                            // Walking backwards, rows 3, 4 and 5 fully cleared at the bottom all
                            // become RemoveRow. A gap (rows 2 and 5: 4 > 2) or a partly cleared
                            // row sets that row and every earlier one to None. Only the unbroken
                            // run of fully cleared rows at the bottom is removed.
                            for (int i = tableChanges.RowsChanges.Count - 1; i > -1; i--) {
                                if (lastValidatedRowIndex - 1 > tableChanges.RowsChanges[i].RowIndex) {
                                    changeTypeToApply = BCK_RowChanges.BCK_RowChangeTypeEnum.None;
                                }
                                BCK_RowChanges rowToCheck = tableChanges.RowsChanges[i];
                                if (rowToCheck.ChangeType == BCK_RowChanges.BCK_RowChangeTypeEnum.RemoveRowTemp) {
                                    rowToCheck.ChangeType = changeTypeToApply;
                                } else {
                                    rowToCheck.ChangeType = BCK_RowChanges.BCK_RowChangeTypeEnum.None;
                                    changeTypeToApply = BCK_RowChanges.BCK_RowChangeTypeEnum.None;
                                }
                                lastValidatedRowIndex = tableChanges.RowsChanges[i].RowIndex;
                            }
                            // dgvPIDOptions is left out of _RemoveLastEmptyRows, which also
                            // receives the change set.
                            if (dgv != dgvPIDOptions) {
                                _RemoveLastEmptyRows(dgv, changes);
                            }
                        } else {
                            // The touched rows do not reach the end of the grid, so candidates are
                            // reset to None and cleared rows stay in place as empty rows.
                            for (int i = tableChanges.RowsChanges.Count - 1; i > -1; i--) {
                                if (tableChanges.RowsChanges[i].ChangeType == BCK_RowChanges.BCK_RowChangeTypeEnum.RemoveRowTemp) {
                                    tableChanges.RowsChanges[i].ChangeType = BCK_RowChanges.BCK_RowChangeTypeEnum.None;
                                }
                            }
                        }
                        withoutConsequences = false;
                    } else {
                        // Nothing was cleared, so OperationWithoutConsequences runs and the change
                        // set is closed with withoutConsequences set to true.
                        withoutConsequences = true;
                        OperationWithoutConsequences();
                    }
                    _changesHandler.EndChanges(dgv.CurrentCell, withoutConsequences);
                }
                return result;
            }
            return false;
        }

        /// <summary>
        /// Delete is cut without copy: the text paths may remove a single character, and the grid
        /// path clears cells without using the clipboard.
        /// </summary>
        bool _delete() {
            return _cutCopy(false, true);
        }

        bool _copy() {
            return _cutCopy(true, false);
        }

        /// <summary>
        /// Cut passes both flags, so the text paths never fall back to the single-character delete.
        /// </summary>
        bool _cut() {
            return _cutCopy(true, true);
        }

        /// <summary>
        /// When SelectionLength is zero this returns false without running anything. Otherwise it
        /// returns the result of _executeVoidCommandWithPossibleAppBusy, and Copy and Cut below
        /// follow the same pattern.
        /// </summary>
        public bool Delete() {
            if (SelectionLength == 0)
                return false;
            else
                return _executeVoidCommandWithPossibleAppBusy(_delete);
        }

        public bool Copy() {
            if (SelectionLength == 0)
                return false;
            else
                return _executeVoidCommandWithPossibleAppBusy(_copy);
        }

        public bool Cut() {
            if (SelectionLength == 0)
                return false;
            else
                return _executeVoidCommandWithPossibleAppBusy(_cut);
        }
    }
}
