/*
 * Finds, highlights, counts and replaces text in the dashboard's grid views, and pastes text into
 * a text control at its selection. The public find and replace methods clear _findStartCell and
 * then call _highlightAndCount or _replace. _highlightAndCount turns the find settings into an
 * escaped regular expression, stored in _regularExpressionString and _regularExpressionOptions. It
 * then steps from cell to cell with _getFirstCell and _getNextCell in the chosen direction until
 * the walk returns to the start cell. The replace methods open a Replace change on _changesHandler
 * before their _replace calls and close it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BriveRa.DIALOG;
using BriveRa.SETS;
namespace BriveRa.CTRL
{
    public partial class DashboardConfiguratorPanel : UserControl
    {        

        #region fct find replace support

        /// <summary>
        /// With onlyFirstOccurrence it returns 1 at the first matching cell and makes it current,
        /// or 0 if nothing matches. Otherwise it selects every matching cell and returns how many
        /// there were. replCell receives the cell from _getFirstCell.
        /// </summary>
        int _highlightAndCount(FindReplaceArgs ea, bool onlyFirstOccurrence, out DataGridViewCell replCell)
        {
            replCell = null;
            RemoveHighlightWord();
            if(_activeDataGridView == null)
            {
                dgvPIDRequests.Select();
            }

            List<DataGridView> tables;
            // The All area searches every grid in Tables, and any other area searches only the
            // active grid.
            if(ea.FindReplaceSettings.FindReplaceArea == FindReplaceSettings.SearchArea.All) //if all was selected
            {
                tables = Tables;
            }
            else
            {
                tables = new List<DataGridView>();
                tables.Add(_activeDataGridView);
            }


            // The step of -1 or +1 is passed to _getNextCell, so backward searches walk the cells
            // in reverse.
            int direction;
            if(ea.FindReplaceSettings.FindBack.Value)
                direction = -1;
            else
                direction = 1;

            _regularExpressionOptions = RegexOptions.None;
            if(!(ea.FindReplaceSettings.CaseSensitive.Value))
            {
                _regularExpressionOptions |= RegexOptions.IgnoreCase;
            }

            string textToFind = ea.FindReplaceSettings.FindText;

            // Each regex metacharacter gets a backslash so the find text matches literally, for
            // example "a.b" becomes "a\.b". The backslash comes first so the backslashes added
            // later are not escaped again.
            string[] escapeCode = new string[] { "\\", "^", "$", ".", "|", "?", "*", "+", "(", ")", "[", "]", "{", "}" };

            foreach(string escStr in escapeCode)
            {
                textToFind = textToFind.Replace(escStr, "\\" + escStr);
            }


            // Whole-word mode accepts the end of the text as a boundary after the word. For "cat"
            // it matches "cat food" but not "category".
            if(ea.FindReplaceSettings.WholeWordOnly.Value)
            {
                _regularExpressionString = @"\b" + textToFind + @"(\b|$)";
            }
            else
            {
                _regularExpressionString = textToFind;
            }

            // The flag stays set during the walk and is cleared on both exits.
            _highlightAndCountInProgress = true;
            int startTableIndex;
            replCell = _getFirstCell(tables, ea, out startTableIndex);

            DataGridViewCell currCell = replCell;
            // First-occurrence mode starts at the cell after replCell, so a repeated Find moves
            // past the current match. When the step wraps around, the current cell is cleared and
            // a message is shown. The busy state is switched off while the message box is open.
            if(onlyFirstOccurrence)
            {
                int currTableIndex = startTableIndex;
                bool finished;
                currCell = _getNextCell(tables, startTableIndex, replCell, direction, out startTableIndex, out finished);
                if(finished)
                {
                    tables[currTableIndex].CurrentCell = null;

                    ((frmMain)(this.ParentForm)).ApplicationBusy(false, false);
                    System.Windows.Forms.MessageBox.Show(this.ParentForm, "Search has reached the end in this direction.\r\nIt will continue from the other side of the document.",
                                                         "Dashboard",
                                                         MessageBoxButtons.OK,
                                                         MessageBoxIcon.Information);
                    ((frmMain)(this.ParentForm)).ApplicationBusy(true, false);
                }
            }

            //nu sunt identice
            if(currCell != replCell || !onlyFirstOccurrence)
            {
                // The starting cell stays selected only when a first-occurrence walk lands back on
                // it, as in a one-cell search.
                replCell.Selected = false;
            }
            bool firstIter;

            // A null start makes the first cell examined the stop marker, and firstIter lets the
            // loop run even though currCell equals it. A start left set by an earlier call makes
            // the walk stop at that remembered cell instead.
            if(_findStartCell == null)
            {
                _findStartCell = currCell;
                firstIter = true;
            }
            else
            {
                firstIter = false;
            }

            int countMatches = 0;
            int countCells = 0;

            while(firstIter || !(_findStartCell.Equals(currCell)))
            {
                firstIter = false;
                // Matching uses the formatted text shown in the cell, not the underlying value.
                string cellText = currCell.FormattedValue.ToString();
                if(Regex.IsMatch(cellText, _regularExpressionString, _regularExpressionOptions))
                {
                    currCell.Selected = true;
                    // if the cell is on a row that is not yet visible, make it so
                    currCell.DataGridView.FirstDisplayedScrollingRowIndex = currCell.RowIndex;
                    countMatches++;
                    if(onlyFirstOccurrence)
                    {
                        currCell.DataGridView.CurrentCell = currCell;

                        _highlightAndCountInProgress = false;
                        return 1;
                    }
                }
                countCells++;
                int currTableIndex = startTableIndex;

                bool finished;
                currCell = _getNextCell(tables, startTableIndex, currCell, direction, out startTableIndex, out finished);
                if(onlyFirstOccurrence && finished)
                {

                    tables[currTableIndex].CurrentCell = null;
                    ((frmMain)(this.ParentForm)).ApplicationBusy(false, false);
                    System.Windows.Forms.MessageBox.Show(this.ParentForm, "Search has reached the end in this direction.\r\nIt will continue from the other side of the document.",
                                                         "Dashboard",
                                                         MessageBoxButtons.OK,
                                                         MessageBoxIcon.Information);
                    ((frmMain)(this.ParentForm)).ApplicationBusy(true, false);
                }
            }

            _highlightAndCountInProgress = false;
            return countMatches;
        }

        /// <summary>
        /// Clearing the start cell makes the count cover one full lap from the first cell.
        /// </summary>
        public int HighlightAndCount(FindReplaceArgs ea, bool onlyFirstOccurrence, out DataGridViewCell startCell)
        {
            _findStartCell = null;
            return _highlightAndCount(ea, onlyFirstOccurrence, out startCell);
        }

        public bool Find(FindReplaceArgs ea)
        {
            _findStartCell = null;
            DataGridViewCell startCell;
            // Returns true only when a match was found and made current.
            return _highlightAndCount(ea, true, out startCell) == 1;
        }

        /// <summary>
        /// Calls _replace until it returns a negative result or reports the same cell twice in a
        /// row. Every result counts toward the total: results 1, 0, 1 and then -1 give a total of
        /// 2. Cells whose result was 1 are selected again at the end.
        /// </summary>
        public int ReplaceAll(FindReplaceArgs ea, out string statusTxt)
        {
            BCK_DocumentChanges bck = _changesHandler.StartChanges(BCK_DocumentChanges.BCK_DocumentChangesTypeEnum.Replace);

            int result;
            int total = 0;

            DataGridViewCell replCell = null;
            _findStartCell = null;
            result = _replace(ea, out replCell, bck);
            List<DataGridViewCell> selectedCells = new List<DataGridViewCell>();
            while(result > -1)
            {
                if(result == 1)
                {
                    selectedCells.Add(replCell);
                }
                DataGridViewCell currCell = replCell;
                total += result;
                result = _replace(ea, out replCell, bck);
                if(currCell == replCell)
                    break;
            }
            foreach(DataGridViewCell cell in selectedCells)
            {
                cell.Selected = true;
            }

            statusTxt = "Replacements performed: {0}";
            statusTxt = String.Format(statusTxt, total.ToString());
            // The change is closed with the last cell that _replace reported.
            _changesHandler.EndChanges(replCell, false);
            return total;
        }

        public bool ReplaceNext(FindReplaceArgs ea)
        {
            BCK_DocumentChanges bck = _changesHandler.StartChanges(BCK_DocumentChanges.BCK_DocumentChangesTypeEnum.Replace);
            _findStartCell = null;
            DataGridViewCell replCell;
            // Performs one replacement and reports true when the result is positive.
            int result = _replace(ea, out replCell, bck);

            _changesHandler.EndChanges(_activeDataGridView.CurrentCell, false);
            return result > 0;
        }



        #endregion

        /// <summary>
        /// Replaces the selected text of any control with Text, SelectionStart and SelectionLength,
        /// then puts the caret after the pasted text. For "abcdef" with start 2, length 2 and text
        /// "XY", the result is "abXYef" with the caret at 4.
        /// </summary>
        private void _pasteInGenericTextControl(string text, dynamic control)
        {
            // The start is read before Text is assigned, because setting Text may change the
            // control's selection.
            int SelectionStart = control.SelectionStart;
            control.Text = control.Text.Substring(0, control.SelectionStart) + text + control.Text.Substring(control.SelectionStart + control.SelectionLength);
            control.SelectionStart = SelectionStart + text.Length;
            control.SelectionLength = 0;
        }
    }
}
