using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Type = System.Type;
using Array = System.Array;
using Enum = System.Enum;
using BriveRa.EXC;
using Event = System.Windows.Forms.DataGridViewCellEventArgs;
using System.Collections.Generic;

namespace BriveRa.PID
{
    /// <summary>
    /// Holds PID_Composite rows between the grid and serialization; the rows are copied into a
    /// DataGridView and the list is then emptied, or refilled from the grid before it is saved.
    /// </summary>
    public class PID_CompositeList: List<PID_Composite>
    {
        /// <summary>
        /// Maximum number of items for the PID Composite List:<br/>
        /// 4096, without header.
        /// </summary>
        public const int MAX_ITEMS_COUNT = 4096;

        /// <summary>
        /// Maximum number of update pairs (PID / Value) per PID Composite.
        /// </summary>
        public const byte PID_COMPOSITE_MAX_QUANTITY = 6;


        /// <summary>
        /// A list of all keys (string format) of the 'PID_RequestX' list.
        /// </summary>
        /// <remarks>
        /// While the List is being filled with data, the keys cannot be returned because they will not have been decoded yet.<br/>
        /// We need a list of all keys in the 'PID_Request' list to check, on the fly (while processing the Compositor List), whether the associations are valid.<br/>
        /// To work around this problem, we created an empty list that will be filled with keys only when the 'PID_Request' list has been fully processed.
        /// </remarks>
        private List<string> _refPIDRequestListKeys;

        /// <summary>
        /// Last key number used in all lines of the 'PCL' table.<br/>
        /// This number is also used to generate a new 'PC' key for other tables (ie: 'DSH', etc.).
        /// </summary>
        private ushort _lastKeyNumber;

        private ListChangedEventHandler onListChanged;

        public event ListChangedEventHandler ListChanged {
            add {
                this.onListChanged += value;
            }
            remove {
                this.onListChanged -= value;
            }
        }


        /// <summary>
        /// Last key number used in all lines of the 'PCP' table.<br/>
        /// This number is also used to generate a new 'PC' key for other tables (ie: 'DSH', etc.).
        /// </summary>
        public ushort LastKeyNumber {
            get => _lastKeyNumber;
            set => _lastKeyNumber = value;
        }

        /// <summary>
        /// Maximum number of items for the PID Composite List:<br/>
        /// 4096, without header.
        /// </summary>
        public int MaxItemsCount => MAX_ITEMS_COUNT;

        /// <summary>
        /// Returns the list of keys defined for this list in string format.
        /// </summary>
        public List<string> Keys => _keys;

        /// <summary>
        /// Update the value of the 'Key' column in the DataGridView.
        /// </summary>
        /// <param name="dgv"></param>
        public void UpdateKeysAndLastKeyNumber(DataGridView dgv, bool includeNewRow = false)
        {
            // Index 0 of the key list is always an empty string, so bound combo boxes can offer
            // "no key" as their first choice.
            _keys.Clear();
            _keys.Add("");

            if (dgv.Rows != null) {
                // With an empty grid the counter restarts at 0, so the next generated key number
                // is 1.
                if (dgv.Rows.Count == 0) {
                    // no record, not even a new row one.
                    _lastKeyNumber = 0;
                    return;
                }
                else if ((dgv.Rows.Count == 1) && (dgv.Rows[0].IsNewRow)) {
                    // no record, only the new row one.
                    _lastKeyNumber = 1;
                    // The only row is the grid's new row; it gets key number 1 and default values,
                    // but its key stays out of _keys.
                    SetDefaultDataGridViewRow(dgv.Rows[0], _lastKeyNumber, false);
                    return;
                }
            }

            /*
             * This happens if: there is at least one record, or including the new row one.
             * Then, we have to:
             * - List all keys (incl. new row, if needed); don't worry, we're using a "static" List, so there's no double entry;
             * - Get the last key number on the list (incl. new row, if needed);
             * - Update the new row, if needed (only if it exists at all, but 'includeNewRow' is false); 
            */
            ushort numberPart = 0, lastNumberPart = 0;
            DataGridViewRow lastRow = null;

            foreach (DataGridViewRow dgvr in dgv.Rows) {
                // A non-short-circuit OR: a row counts when it is a committed row, or when the
                // caller asked to include the new row.
                if ((!dgvr.IsNewRow) | includeNewRow) {
                    // Keys not in the default "PC_" form still go into _keys but are left out of
                    // the highest-number search.
                    if (PID_Composite.IsDefaultKeyFormat((string)dgvr.Cells["Key"].Value, out numberPart)) {
                        if (numberPart > lastNumberPart) {
                            lastNumberPart = numberPart;
                        }
                    }
                    _keys.Add((string)dgvr.Cells["Key"].Value);
                }
                else {
                    // Reached only for the new row when includeNewRow is false; it is filled with
                    // the next key further down.
                    lastRow = dgvr;
                }
            }  // end of "foreach".

            // If no row has a default-format key, the numbering starts again at 1 for the new row.
            if (lastRow != null) {
                // still have a new row.
                lastNumberPart += 1;
                // The new row shows the next free number; for example, committed keys up to
                // number 7 give the new row number 8 and leave _lastKeyNumber at 8.
                SetDefaultDataGridViewRow(lastRow, lastNumberPart, false);
            }
            _lastKeyNumber = lastNumberPart;
        }

        public void ColumnsAddToDataGridView(DataGridView dgv)
        {
            PID_Composite.ColumnsAddToDataGridView(dgv);
        }

        public void RowsAddToDataGridView(DataGridView dgv)
        {
            foreach (PID_Composite item in this) {
                // Stops copying at MAX_ITEMS_COUNT rows, counted from rows already in the grid, so
                // any surplus items are dropped without notice.
                if (dgv.Rows.Count >= MaxItemsCount) {
                    // it can never be 'greater', but just in case...
                    break;
                }
                object[] rowParameters = {
                    item.Key,
                    item.PRKey1, item.Operation1,
                    item.PRKey2, item.Operation2, item.PRKey3,
                    item.Notes
                };

                int n = dgv.Rows.Add(rowParameters);
            }

            // The items now live only in the grid; the list is rebuilt from it through
            // UpdateFromDataGridView.
            Clear();  // whipping out
        }

        public void UpdateFromDataGridView(DataGridView dgv, bool onlySelected = false)
        {
            Clear();  // toasting...

            if (onlySelected) {
                // Selection order is not respected (as selection).
                List<int> selectedsIndex = new List<int>();

                foreach (DataGridViewRow dgvr in dgv.SelectedRows) {
                    if (!dgvr.IsNewRow) {
                        selectedsIndex.Add(dgvr.Index);
                    }
                }
                // SelectedRows gives rows in selection order; sorting by index keeps the list in
                // grid order.
                selectedsIndex.Sort();   // now in correct order 

                foreach (int index in selectedsIndex) {
                    // Each row is checked against the PID request keys captured at construction;
                    // those keys must be loaded before rows are built.
                    PID_Composite item = new PID_Composite(_refPIDRequestListKeys, dgv.Rows[index]);
                    Add(item);
                }
            }
            else {

                int lastIndex = dgv.Rows.Count - 1;
                // An empty grid, without even the new row, gives no record.
                if (lastIndex >= 0 && dgv.Rows[lastIndex].IsNewRow) {
                    lastIndex -= 1;
                }
                for (int index = 0; index <= lastIndex; index++) {
                    PID_Composite item = new PID_Composite(_refPIDRequestListKeys, dgv.Rows[index]);
                    Add(item);
                }
            } // end of "if-else (onlySelected)".
        }

        /// <summary>
        /// Copies one row from another configuration. PRKey cells are mapped to the target's PID
        /// request keys, and a key with no mapping throws before the new key is assigned. The first
        /// dictionary is never read.
        /// </summary>
        public string[] ImportDataGridViewRow(CTRL.DashboardConfiguratorPanel dcp, DataGridViewRow sourceRow, DataGridViewRow destRow, Dictionary<string, string> pairOfKeysDictUnused, Dictionary<string, string> pairOfKeysDictForPIDRequestsKey)
        {
            for (int i = 0; i < sourceRow.Cells.Count; i++) {
                string columnName = destRow.DataGridView.Columns[i].Name;
                if ((columnName == "PRKey1") || (columnName == "PRKey2") || (columnName == "PRKey3")) {
                    if (string.IsNullOrEmpty((string)sourceRow.Cells[i].Value)) {
                        destRow.Cells[i].Value = null;
                    }
                    else if (pairOfKeysDictForPIDRequestsKey.TryGetValue((string)sourceRow.Cells[i].Value, out string newKey)) {
                        destRow.Cells[i].Value = newKey;
                    }
                    else {
                        throw new KeyNotFoundException("Source key not found to be replaced with new key in column '<COLUMNNAME>'!".Replace("<COLUMNNAME>", columnName));
                    }
                }
                else {
                    destRow.Cells[i].Value = sourceRow.Cells[i].Value;
                }
                Event e = new Event(destRow.Cells[i].ColumnIndex, destRow.Cells[i].RowIndex);
                // Runs the panel's end-edit handler on each cell, so imported values go through
                // the same checks as typed values.
                dcp.dgvCompositePIDs_CellEndEdit(destRow.DataGridView, e);
            } // end of "for".

            // The new key is built from _lastKeyNumber as it stands; how PID_Composite derives a
            // key from that number is not shown here.
            PID_Composite newrec = new PID_Composite(_refPIDRequestListKeys, _lastKeyNumber);
            // Returns [old key, new key] so rows that point to the old composite key can be
            // remapped later.
            string[] keys = { (string)destRow.Cells["Key"].Value, newrec.Key };  // To FillConversionKeys()

            destRow.Cells["Key"].Value = newrec.Key;

            // Called with includeNewRow false, so the grid's new row is refreshed with the next
            // number after this import.
            UpdateKeysAndLastKeyNumber(destRow.DataGridView);

            return keys;
        }

        /// <summary>
        /// Fills a row with a fresh record's defaults; addToKeys is false for the grid's new row so
        /// uncommitted keys stay out of _keys.
        /// </summary>
        public void SetDefaultDataGridViewRow(DataGridViewRow dgvr, ushort lastKeyNumber, bool addToKeys)
        {
            PID_Composite newrec = new PID_Composite(_refPIDRequestListKeys, lastKeyNumber);
            dgvr.Cells["Key"].Value = newrec.Key;
            dgvr.Cells["PRKey1"].Value = newrec.PRKey1;
            dgvr.Cells["Operation1"].Value = newrec.Operation1;
            dgvr.Cells["PRKey2"].Value = newrec.PRKey2;
            dgvr.Cells["Operation2"].Value = newrec.Operation2;
            dgvr.Cells["PRKey3"].Value = newrec.PRKey3;
            dgvr.Cells["Notes"].Value = newrec.Notes;
            if (addToKeys) {
                _keys.Add(newrec.Key);
            }
        }


        /// <summary>
        /// List of keys for the List.
        /// </summary>
        private List<string> _keys = new List<string>() { "" };

        /// <summary>
        /// Get an item by your key in the list.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public PID_Composite GetItemByKey(string key)
        {
            return this.Find(i => i.Key == key);
        }

        /// <summary>
        /// Get a list of keys from the DataGridView itens.
        /// </summary>
        /// <param name="dgv"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<string> GetKeysList(DataGridView dgv)
        {
            System.Collections.Generic.List<string> keysList = new System.Collections.Generic.List<string>();

            foreach (DataGridViewRow dgvr in dgv.Rows) {
                // Includes the new row when it holds a key; a row without one has no key to list.
                if (dgvr.Cells["Key"].Value != null) {
                    keysList.Add(dgvr.Cells["Key"].Value.ToString());
                }
            }

            return keysList;

        }

        /// <summary>
        /// Returns the next sequential key number for generating a new 'PC' key.<br/>
        /// Also updates the '_lastKeyNumber'.
        /// </summary>
        /// <returns></returns>
        public ushort GetNextKeyNumber()
        {
            // Increments before returning; ushort wraps to 0 after 65535.
            _lastKeyNumber++;
            return _lastKeyNumber;
        }

        public void UpdateKeys()
        {
            _keys.Clear();
            _keys.Add(string.Empty);

            foreach (PID_Composite item in this) {
                _keys.Add(item.Key);
            }

            if (this.Count > 0) {
                // Takes the largest number of the keys in the default "PC_" form, whatever order the
                // items are stored in; other keys are skipped, as in UpdateKeysAndLastKeyNumber.
                _lastKeyNumber = _keys.Max(key => PID_Composite.IsDefaultKeyFormat(key, out ushort value) ? value : (ushort)0);
            }
        }

        // Warning: These constructors should never receive another list from the application, as - if it exists - it is from other program state.
        [System.Text.Json.Serialization.JsonConstructorAttribute]
        public PID_CompositeList()
        {
            // The PID request list must already be deserialized and registered in Globals before
            // this list is built; its keys are refreshed first so row checks see them.
            Globals.RefPIDRequestXxxList.UpdateKeys();
            _refPIDRequestListKeys = Globals.RefPIDRequestXxxList.Keys;

            // Registers this instance globally; the gauge association list's constructor reads
            // keys from here.
            Globals.RefPIDCompositeList = this;
        }

        public PID_CompositeList(List<string> refPIDRequestListKeys)
        {
            // The caller's list is shared, not copied; later changes to it are seen by the row
            // checks.
            _refPIDRequestListKeys = refPIDRequestListKeys;

            Globals.RefPIDCompositeList = this;
        }
    }
}
