/*
 * Collects PID request records and keeps a list of keys plus the highest default key number, which
 * sets the numbering of new grid rows. Data moves between a DataGridView and the list in both
 * directions: UpdateFromDataGridView fills the list from grid rows, and RowsAddToDataGridView
 * pushes items into the grid and then empties the list. UpdateKeysAndLastKeyNumber rebuilds the
 * keys from the grid and fills the grid's new row with the next default key. UpdateKeys does the
 * same bookkeeping from the list's own items.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using BriveRa.CTRL;

#endregion

namespace BriveRa.PID
{
    public class PID_RequestBaseList : List<PID_RequestBase>
    {
        /// <summary>
        /// RowsAddToDataGridView stops adding once the grid holds this many rows.
        /// </summary>
        public const Int32 MAX_ITEMS_COUNT = 4096;

        public const byte PID_REQUEST_MAX_QUANTITY = 18;

        public PID_RequestBaseList()
        {
            // Every construction overwrites this global reference, so it points to the most
            // recently created list.
            Globals.RefPIDRequestXxxList = this;
        }

        #region Members fields, properties
        /// <summary>
        /// Begins with KEY_EMPTY, and both rebuild methods put an empty entry first again after
        /// clearing.
        /// </summary>
        protected List<string> _keys = new List<string>() { PID_RequestBase.KEY_EMPTY };

        protected UInt16 _lastKeyNumber;
        public UInt16 LastKeyNumber
        {
            set { _lastKeyNumber = value; }
            get { return _lastKeyNumber; }
        }

        public Int32 MaxItemsCount
        {
            get { return MAX_ITEMS_COUNT; }
        }

        public List<string> Keys
        {
            get { return _keys; }
        }

        /// <summary>
        /// When includeNewRow is true, the grid's new row counts as a data row: its key is listed
        /// and it is not refilled. Example: rows PR_0003, X and PR_0007 plus the new row give keys
        /// "", PR_0003, X and PR_0007; the new row gets number 8, which also becomes LastKeyNumber.
        /// </summary>
        public void UpdateKeysAndLastKeyNumber(DataGridView dgv, bool includeNewRow = false)
        {
            _keys.Clear();
            _keys.Add(PID_RequestBase.KEY_EMPTY);

            if (dgv.Rows != null)
            {
                if (dgv.Rows.Count == 0)
                {
                    _lastKeyNumber = 0;
                    return;
                }
                else if (dgv.Rows.Count == 1 && dgv.Rows[0].IsNewRow)
                {
                    // A grid holding only its new row restarts numbering at 1 and fills that row
                    // at once.
                    _lastKeyNumber = 1;
                    SetDefaultDataGridViewRow(dgv.Rows[0], _lastKeyNumber, false);
                    return;
                }
                else
                {
                    // Fall through
                }
            }

            UInt16 lastKeyNumber = (UInt16)0;
            DataGridViewRow dgvrNewRow = null;
            foreach (DataGridViewRow dgvr in dgv.Rows)
            {
                if (dgvr.IsNewRow == false || includeNewRow)
                {
                    if (PID_RequestBase.IsDefaultKeyFormat((string)dgvr.Cells[PID_RequestBase.COL_NAME_KEY].Value, out UInt16 keyNumber))
                    {
                        // Get last key number.
                        if (keyNumber > lastKeyNumber)
                            lastKeyNumber = keyNumber;
                    }

                    // Add key to keys list.
                    _keys.Add((string)dgvr.Cells[PID_RequestBase.COL_NAME_KEY].Value);
                }
                else
                {
                    dgvrNewRow = dgvr;
                }
            }
            // When no row has a default-format key, the numbering starts again at 1 for the new
            // row.
            if (dgvrNewRow != null)
            {
                // The pre-increment gives the new row the number one above the highest found; its
                // key is not added to _keys.
                SetDefaultDataGridViewRow(dgvrNewRow, ++lastKeyNumber, false);
            }

            _lastKeyNumber = lastKeyNumber;
        }


        #endregion

        #region Columns and Rows Addition and Update from/to DataGridView and records

        public void ColumnsAddToDataGridView(DataGridView dgv)
        {
            PID_RequestBase.ColumnsAddToDataGridView(dgv);
        }

        public void RowsAddToDataGridView(DataGridView dgv)
        {
            foreach (PID_RequestBase pidr in this)
            {
                // The count includes the grid's new row, and any items left over once the cap is
                // reached are not added.
                if (dgv.Rows.Count >= this.MaxItemsCount)
                {
                    break;
                }

                var objs = new object[]
                        {
                            pidr.Key,
                            pidr.Start,
                            pidr.Offset,
                            pidr.Scale,
                            pidr.Notes
                        };

                dgv.Rows.Add(objs);
            }

            // The list only carries records into the grid, so it is emptied even when the cap
            // skipped some items.
            Clear();
        }

        public void UpdateFromDataGridView(DataGridView dgv, bool onlySelected = false)
        {
            Clear();

            /*
             * If onlySelected == false 
             * All records are inserted.
             * **************************
             * If onlySelected == true 
             * Only selected records are inserted in the same order of original DataGridView. 
             */
            if (onlySelected)
            {
                var selectedRowsOrderedIndex = new List<int>();
                foreach (DataGridViewRow dgvr in dgv.SelectedRows)
                {
                    if (dgvr.IsNewRow == false)
                    {
                        selectedRowsOrderedIndex.Add(dgvr.Index);
                    }
                }

                // Sorting the collected indices is what puts the selected rows back into grid
                // order.
                selectedRowsOrderedIndex.Sort();

                foreach (var indx in selectedRowsOrderedIndex)
                {
                    // The row constructor runs no value checks, so cell contents are taken as they
                    // are.
                    var pidrb = new PID_RequestBase(dgv.Rows[indx]);
                    this.Add(pidrb);
                }
            }
            else
            {
                var lastRowIndex = dgv.Rows.Count - 1;
                // The trailing new row is skipped, so only committed rows become records.
                if (lastRowIndex >= 0 && dgv.Rows[lastRowIndex].IsNewRow) lastRowIndex--;

                for (int ndx = 0; ndx <= lastRowIndex; ndx++)
                {
                    var pidrb = new PID_RequestBase(dgv.Rows[ndx]);
                    this.Add(pidrb);
                }
            }
        }

        public string[] ImportDataGridViewRow(DashboardConfiguratorPanel dcp, DataGridViewRow sourceRow, DataGridViewRow destRow, 
                                                    Dictionary<string, string> pairOfKeysDictUnused1, Dictionary<string, string> pairOfKeysDictUnused2)
        {
            // Cells are copied by index, so both grids need the same column layout. After each
            // cell, the panel's end-edit handler runs for the destination cell as if a user had
            // edited it.
            for (int indx = 0; indx < sourceRow.Cells.Count; indx++)
            {
                destRow.Cells[indx].Value = sourceRow.Cells[indx].Value;
                var e = new DataGridViewCellEventArgs(destRow.Cells[indx].ColumnIndex, destRow.Cells[indx].RowIndex);
                dcp.dgvPIDRequests_CellEndEdit(destRow.DataGridView, e);
            }

            // Uses the current _lastKeyNumber as it is, without incrementing it the way
            // GetNextKeyNumber does.
            var pidri = new PID_RequestBase(_lastKeyNumber);

            // Returns the copied key and the key that replaces it, in that order.
            var pairOfKeyds = new string[] { (string)destRow.Cells[PID_RequestBase.COL_NAME_KEY].Value, pidri.Key };

            destRow.Cells[PID_RequestBase.COL_NAME_KEY].Value = pidri.Key;

            UpdateKeysAndLastKeyNumber(destRow.DataGridView, false);

            return pairOfKeyds;

        }

        public void SetDefaultDataGridViewRow(DataGridViewRow dgvr, UInt16 lastKeyNumber, bool addToKeys)
        {
            // This constructor sets only the key, so the Start, Offset, Scale and Notes cells are
            // written as null.
            var pidrb = new PID_RequestBase(lastKeyNumber);

            dgvr.Cells[PID_RequestBase.COL_NAME_KEY].Value = pidrb.Key;
            dgvr.Cells[PID_RequestBase.COL_NAME_START].Value = pidrb.Start;
            dgvr.Cells[PID_RequestBase.COL_NAME_OFFSET].Value = pidrb.Offset;
            dgvr.Cells[PID_RequestBase.COL_NAME_SCALE].Value = pidrb.Scale;
            dgvr.Cells[PID_RequestBase.COL_NAME_NOTES].Value = pidrb.Notes;

            if (addToKeys)
            {
                _keys.Add(pidrb.Key);
            }
        }

        public PID_RequestBase GetItemByKey(string key)
        {
            // Returns the first item whose key matches exactly, or null when none does.
            return this.Find(i => i.Key == key);
        }

        public List<string> GetKeysList(DataGridView dgv)
        {
            List<string> list = new List<string>();
            foreach (DataGridViewRow dgvr in dgv.Rows)
            {
                // A key cell can be null, as in an untouched new row; such a row has no key to list.
                if (dgvr.Cells[PID_RequestBase.COL_NAME_KEY].Value != null)
                {
                    list.Add(dgvr.Cells[PID_RequestBase.COL_NAME_KEY].Value.ToString());
                }
            }

            return list;
        }

        public UInt16 GetNextKeyNumber()
        {
            // Example: a LastKeyNumber of 7 becomes 8, and 8 is returned.
            this._lastKeyNumber++;
            return _lastKeyNumber;
        }

        public void UpdateKeys()
        {
            // Built from the list's items rather than from a grid, so it reflects the last
            // UpdateFromDataGridView plus any items added since.
            _keys.Clear();
            _keys.Add(string.Empty);
            foreach (var pidr in this)
            {
                _keys.Add(pidr.Key);
            }

            // Takes the counter from the largest default-format key, whatever order the items are
            // in; other keys are skipped, as in UpdateKeysAndLastKeyNumber.
            if (this.Count > 0)
            {
                // Keys that are not in the default form count as 0. With no items this line is
                // skipped, and the counter keeps its previous value.
                _lastKeyNumber = _keys.Max(key => PID_RequestBase.IsDefaultKeyFormat(key, out UInt16 lastKeyNumber) ? lastKeyNumber : (UInt16)0);
            }
        }

#endregion

    }
}
