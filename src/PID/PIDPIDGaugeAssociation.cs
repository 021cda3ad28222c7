using BriveRa.EXC;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using static BriveRa.PID.PID_TableRowBase;

namespace BriveRa.PID
{
    /// <summary>
    /// Holds gauge configuration to composite links. It is capped at PID_GAUGE_MAX_QUANTITY rows,
    /// and its keys are plain numbers kept as ushort.
    /// </summary>
    public class PID_PIDGaugeAssociationList : List<PID_PIDGaugeAssociation>
    {
        /// <summary>
        /// Maximum number of items for the PID Guage Association List:<br/>
        /// 6, without header.
        /// </summary>
        public const int MAX_ITEMS_COUNT = PID_PIDGaugeAssociation.PID_GAUGE_MAX_QUANTITY;


        /// <summary>
        /// A list of all keys (string format) of the 'PID_GaugeConfigurationList' list.
        /// </summary>
        /// <remarks>
        /// While the List is being filled with data, the keys cannot be returned because they will not have been decoded yet.<br/>
        /// We need a list of all keys in the 'PID_GaugeConfigurationList' list to check, on the fly (while processing the Gauge Association List), whether the associations are valid.<br/>
        /// To work around this problem, we created an empty list that will be filled with keys only when the 'PID_GaugeConfigurationList' list has been fully processed.
        /// </remarks>
        private List<string> _refPIDGaugeListKeys;


        /// <summary>
        /// A list of all keys (string format) of the 'PID_CompositeList' list.
        /// </summary>
        /// <remarks>
        /// While the List is being filled with data, the keys cannot be returned because they will not have been decoded yet.<br/>
        /// We need a list of all keys in the 'PID_CompositeList' list to check, on the fly (while processing the Gauge Association List), whether the associations are valid.<br/>
        /// To work around this problem, we created an empty list that will be filled with keys only when the 'PID_CompositeList' list has been fully processed.
        /// </remarks>
        private List<string> _refPIDCompositeListKeys;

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
        /// Last key number used in all lines of the 'PGA' table.<br/>
        /// This number is also used to generate a new 'PGA' key for other tables (ie: 'DSH', etc.).
        /// </summary>
        /// <remarks> Do not delete this line. It is needed.</remarks>
        private ushort _lastKeyNumber;


        /// <summary>
        /// Last key number used in all lines of the 'PGA' table.<br/>
        /// This number is also used to generate a new 'PGA' key for other tables (ie: 'DSH', etc.).
        /// </summary>
        public ushort LastKeyNumber {
            get => _lastKeyNumber;
            set => _lastKeyNumber = value;
        }


        /// <summary>
        /// Maximum number of items for the PID Gauge Association List:<br/>
        /// 6, without header.
        /// </summary>
        public int MaxItemsCount => MAX_ITEMS_COUNT;

        /// <summary>
        /// Returns the list of keys defined for this list in string format.
        /// </summary>

        public List<string> Keys => _keys;

        /// <summary>
        /// Update the value of the 'Key' column in the DataGridView and public property.
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="includeNewRow"></param>
        public void UpdateKeysAndLastKeyNumber(DataGridView dgv, bool includeNewRow = false)
        {
            _keys.Clear();
            _keys.Add("");

            if (dgv.Rows != null) {
                if (dgv.Rows.Count == 0) {
                    // no record, not even a new row one.
                    _lastKeyNumber = 0;
                    return;
                }
                else if (dgv.Rows.Count == 1 && dgv.Rows[0].IsNewRow) {
                    // no record, only the new row one.
                    _lastKeyNumber = 1;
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
            ushort lastNumberPart = 0;
            DataGridViewRow lastRow = null;

            foreach (DataGridViewRow dgvr in dgv.Rows) {
                if (!dgvr.IsNewRow | includeNewRow) {
                    // Unboxes the cell directly; a null or non-ushort Key cell throws
                    // InvalidCastException or NullReferenceException.
                    ushort numberPart = (ushort)dgvr.Cells["Key"].Value;
                    if (numberPart > lastNumberPart) {
                        lastNumberPart = numberPart;
                    }
                    // Keys are stored as decimal text, with no prefix, unlike the "PC_" keys of
                    // the composite list.
                    _keys.Add(((ushort)dgvr.Cells["Key"].Value).ToString());
                }
                else {
                    lastRow = dgvr;
                }
            }  // end of "foreach".

            if (lastNumberPart > 0) {
                // some records and new row were considered.
                if (lastRow != null) {
                    // still have a new row.
                    lastNumberPart += 1;
                    // The new row gets the largest key plus one; with keys 1 to 6 it would get 7,
                    // which Key_CheckValue rejects.
                    SetDefaultDataGridViewRow(lastRow, lastNumberPart, false);
                }
                _lastKeyNumber = lastNumberPart;
            }
        }

        /// <summary>
        /// Prepare and configure the DataGridView columns for data display.
        /// </summary>
        /// <param name="dgv">DataGridView to be configured.</param>
        public void ColumnsAddToDataGridView(DataGridView dgv)
        {
            PID_PIDGaugeAssociation.ColumnsAddToDataGridView(dgv);
        }

        /// <summary>
        /// Adds the items of the list to the DataGridView.<br/>
        /// The list is empty after the transfer.
        /// </summary>
        /// <param name="dgv"></param>
        public void RowsAddToDataGridView(DataGridView dgv)
        {
            foreach (PID_PIDGaugeAssociation item in this) {
                // The grid holds at most 6 rows, matching the valid key range of 1 to 6.
                if (dgv.Rows.Count >= MaxItemsCount) {
                    // it can never be 'greater', but just in case...
                    break;
                }
                object[] rowParameters = {
                    item.Key,
                    item.GaugeConfigurationKey,
                    item.PIDCompositeKey,
                    item.Notes
                };

                int i = dgv.Rows.Add(rowParameters);
            }

            Clear();  // whipping out
        }

        /// <summary>
        /// Update the list with new (and valid) records from the DataGridView.
        /// </summary>
        /// <param name="dgv">DataGridView with data.</param>
        /// <param name="onlySelected">True: update the list only with selected lines. Default is false.</param>
        public void UpdateFromDataGridView(DataGridView dgv, bool onlySelected = false)
        {
            Clear();  // toasting...

            if (onlySelected) {
                // Selection order is not respected (as selection).
                System.Collections.Generic.List<int> selectedsIndex = new System.Collections.Generic.List<int>();

                foreach (DataGridViewRow dgvr in dgv.SelectedRows) {
                    if (!dgvr.IsNewRow) {
                        selectedsIndex.Add(dgvr.Index);
                    }
                }
                selectedsIndex.Sort();   // now in correct order 

                foreach (int index in selectedsIndex) {
                    PID_PIDGaugeAssociation item = new PID_PIDGaugeAssociation(_refPIDGaugeListKeys, _refPIDCompositeListKeys, dgv.Rows[index]);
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
                    PID_PIDGaugeAssociation item = new PID_PIDGaugeAssociation(_refPIDGaugeListKeys, _refPIDCompositeListKeys, dgv.Rows[index]);
                    Add(item);
                }
            } // end of "if-else (onlySelected)".
        }

        /// <summary>
        /// Maps both reference columns through their dictionaries. A null reference is copied as
        /// null, and an unmapped one throws, possibly after earlier cells were already written.
        /// This import does not call the cell-edit handler.
        /// </summary>
        public string[] ImportDataGridViewRow(CTRL.DashboardConfiguratorPanel dcp, DataGridViewRow sourceRow, DataGridViewRow destRow, System.Collections.Generic.Dictionary<string, string> pairOfKeysDictForPIDCompositteKey, System.Collections.Generic.Dictionary<string, string> pairOfKeysDictForGaugeConfigKey)
        {
            for (int i = 0; i < sourceRow.Cells.Count; i++) {
                string columnName = destRow.DataGridView.Columns[i].Name;
                if (destRow.DataGridView.Columns[i].Name == "GaugeConfigurationKey") {
                    if (sourceRow.Cells[i].Value == null) {
                        destRow.Cells[i].Value = null;
                        continue;
                    }

                    if (pairOfKeysDictForGaugeConfigKey.TryGetValue((string)sourceRow.Cells[i].Value, out string newKey)) {
                        destRow.Cells[i].Value = newKey;
                    }
                    else {
                        throw new System.Collections.Generic.KeyNotFoundException("Source key not found to be replaced with new key in column '<COLUMNNAME>'!".Replace("<COLUMNNAME>", columnName));
                    }
                }
                else if (destRow.DataGridView.Columns[i].Name == "PIDCompositeKey") {
                    if (sourceRow.Cells[i].Value == null) {
                        destRow.Cells[i].Value = null;
                        continue;
                    }

                    if (pairOfKeysDictForPIDCompositteKey.TryGetValue((string)sourceRow.Cells[i].Value, out string newKey)) {
                        destRow.Cells[i].Value = newKey;
                    }
                    else {
                        throw new System.Collections.Generic.KeyNotFoundException("Source key not found to be replaced with new key in column '<COLUMNNAME>'!".Replace("<COLUMNNAME>", columnName));
                    }
                }
                else {
                    destRow.Cells[i].Value = sourceRow.Cells[i].Value;
                }
            } // end of "for".

            // Uses _lastKeyNumber directly, so the imported row takes the last key number already
            // in use.
            PID_PIDGaugeAssociation newrec = new PID_PIDGaugeAssociation(_refPIDGaugeListKeys, _refPIDCompositeListKeys, _lastKeyNumber);
            // Returns [old key, new key] as text; a null source Key cell throws here.
            string[] keys = { destRow.Cells["Key"].Value.ToString(), newrec.Key.ToString() };  // To FillConversionKeys()

            destRow.Cells["Key"].Value = newrec.Key;

            // Recomputes _keys and the counter, and refreshes the new row, after the key change.
            UpdateKeysAndLastKeyNumber(destRow.DataGridView);

            return keys;
        }

        public void SetDefaultDataGridViewRow(DataGridViewRow dgvr, ushort lastKeyNumber, bool addToKeys)
        {
            PID_PIDGaugeAssociation newrec = new PID_PIDGaugeAssociation(_refPIDGaugeListKeys, _refPIDCompositeListKeys, lastKeyNumber);
            dgvr.Cells["Key"].Value = newrec.Key;
            dgvr.Cells["GaugeConfigurationKey"].Value = newrec.GaugeConfigurationKey;
            dgvr.Cells["PIDCompositeKey"].Value = newrec.PIDCompositeKey;
            dgvr.Cells["Notes"].Value = newrec.Notes;
            if (addToKeys) {
                _keys.Add(newrec.Key.ToString());
            }
        }


        /// <summary>
        /// List of keys for the List.
        /// </summary>
        private System.Collections.Generic.List<string> _keys = new System.Collections.Generic.List<string>() { "" };

        /// <summary>
        /// Get an item by your key in the list.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public PID_PIDGaugeAssociation GetItemByKey(byte key)
        {
            // A byte argument is widened to compare against the ushort? key; a null key never
            // matches.
            return this.Find(delegate (PID_PIDGaugeAssociation i) { return i.Key == key; });
        }

        /// <summary>
        /// Returns the next sequential key number for generating a new 'PGA' key.<br/>
        /// Also updates the '_lastKeyNumber'.
        /// </summary>
        /// <returns></returns>
        public ushort GetNextKeyNumber()
        {
            _lastKeyNumber++;
            return _lastKeyNumber;
        }

        public void UpdateKeys()
        {
            // This clear, unlike the other key lists, does not add a leading empty entry.
            _keys.Clear();
            foreach (PID_PIDGaugeAssociation item in this) {
                _keys.Add(item.Key.ToString());
            }

            if (this.Count > 0) {
                // Takes the largest key number, whatever order the items are stored in.
                string lastKey = this.Max(item => item.Key).ToString();

                if (ushort.TryParse(lastKey, out ushort value)) {
                    _lastKeyNumber = value;
                }
                else throw new System.ApplicationException($"Invalid key '{_keys.Last()}'!");
            }
        }

        // Warning: These constructors should never receive another list from the application, as - if it exists - it is from other program state.
        [System.Text.Json.Serialization.JsonConstructorAttribute]
        public PID_PIDGaugeAssociationList()
        {
            // Gauge and composite lists must be registered in Globals before this one is
            // deserialized, or this throws on null.
            Globals.RefPIDGaugeList.UpdateKeys();
            _refPIDGaugeListKeys = Globals.RefPIDGaugeList.Keys;

            Globals.RefPIDCompositeList.UpdateKeys();
            _refPIDCompositeListKeys = Globals.RefPIDCompositeList.Keys;

            Globals.RefPIDPIDGaugeAssociationList = this;
        }

        /// <summary>
        /// Stores the caller's key lists by reference, so later additions to them are seen by the
        /// row checks.
        /// </summary>
        public PID_PIDGaugeAssociationList(System.Collections.Generic.List<string> refPIDGaugeList, System.Collections.Generic.List<string> refPIDCompositeList)
        {
            _refPIDGaugeListKeys = refPIDGaugeList;
            _refPIDCompositeListKeys = refPIDCompositeList;
            Globals.RefPIDPIDGaugeAssociationList = this;
        }

    }

    /// <summary>
    /// Instantiates a Gauge Configs / Composite PIDs association.<br/>
    /// These associations are used by PG2 gauges in the Dashboard Design and Dashboard Records in order to show the current value based on an atomic (composite included) DTC Request Frame.
    /// </summary>
    public class PID_PIDGaugeAssociation : PID_TableRowBase
    {

        /// <summary>
        /// Maximum number of linked PID Gauge for a Dashboard Composite PID Record.
        /// </summary>
        public const byte PID_GAUGE_MAX_QUANTITY = 6;
        /// <summary>
        /// Key range is 1 to 6 inclusive, enforced by Key_CheckValue.
        /// </summary>
        public const byte PID_GAUGE_INDEX_MIN = 1;
        public const byte PID_GAUGE_INDEX_MAX = PID_GAUGE_MAX_QUANTITY;

        /// <summary>
        /// Class version in numeric format bytes [Major:Minor:Review:Build].<br/>
        /// It is uint32 type.
        /// </summary>
        private const uint CLASS_VERSION_001_FIRST = 0x00_00_00_01;

        //! Change VERSION_CURRENT as new class features happen!
        /// <summary>
        /// Class current version in numeric format bytes [Major:Minor:Review:Build].<br/>
        /// It is uint32 type.
        /// </summary>
        private const uint CLASS_VERSION_CURRENT = CLASS_VERSION_001_FIRST;

        /// <summary>
        /// Class current version. Only changes with class features.
        /// </summary>
        private uint _version = CLASS_VERSION_CURRENT;


        /// <summary>
        /// <inheritdoc cref= "TableBase.Version"/>.
        /// </summary>
        /// <value> Returns the class internal version.</value>
        public uint Version => _version;


        // Field Index
        public const int COL_MAXINPUTLENGTH_KEY = 1;
        //                                                                                ["Key"]
        public const string COL_NAME_GAUGECONFIGKEY = "GaugeConfigurationKey"; public const string COL_HEADER_GAUGECONFIGKEY = "Gauge Configuration Key";
        /// <summary>
        /// These column names must match the cell names used by the row constructor and
        /// SetDefaultDataGridViewRow.
        /// </summary>
        public const string COL_NAME_PIDCOMPOSITEKEY = "PIDCompositeKey"; public const string COL_HEADER_PIDCOMPOSITEKEY = "Composite PID Key";
        //                                                                                ["Notes"]


        public const string KEY_EMPTY = "";
        /// <summary>
        /// Stored in the Key column's Tag so that grid validation can call the same check as the
        /// property setter.
        /// </summary>
        static private PID_TableRowBase.CheckValueDelegate Key_CheckValue_Delegate = new PID_TableRowBase.CheckValueDelegate(Key_CheckValue);


        /// <summary>
        /// A list of all keys (string format) of the 'PID_GaugeList' list.
        /// </summary>
        /// <remarks>
        /// While the List is being filled with data, the keys cannot be returned because they will not have been decoded yet.<br/>
        /// We need a list of all keys in the 'PID_GaugeList' list to check, on the fly (while processing the Association List), whether the configs are valid.<br/>
        /// To work around this problem, we created an empty list that will be filled with keys only when the 'PID_GaugeList' list has been fully processed.
        /// </remarks>
        private System.Collections.Generic.List<string> _refPIDGaugeListKeys;


        /// <summary>
        /// A list of all keys (string format) of the 'PID_CompositeList' list.
        /// </summary>
        /// <remarks>
        /// While the List is being filled with data, the keys cannot be returned because they will not have been decoded yet.<br/>
        /// We need a list of all keys in the 'PID_CompositeList' list to check, on the fly (while processing the Association List), whether the configs are valid.<br/>
        /// To work around this problem, we created an empty list that will be filled with keys only when the 'PID_GaugeList' list has been fully processed.
        /// </remarks>
        private System.Collections.Generic.List<string> _refPIDCompositeListKeys;


        /// <summary>
        /// "Gauge# (Index)". Verification: value range must be true.<br/>
        /// </summary>
        /// <remarks>The 'GaugeIndex' column is deprecated. Use the 'Key' field instead.</remarks>
        private ushort? _gaugeIndex_DEPRECATED;

        /// <summary>
        /// "Gauge# (Index)". Verification: value range must be true.<br/>
        /// </summary>
        private ushort? _key;


        /// <summary>
        /// "Gauge Configuration Key". Verification: value is a key on the references lists and value is different than empty.
        /// </summary>
        private string _gaugeConfigurationKey;

        /// <summary>
        /// "Composite PID Key". Verification: value is a key on the references lists and value is different than empty.
        /// </summary>
        private string _pidCompositeKey;


        /// <summary>
        /// "Notes". Verification: max string length is set on column declaration.
        /// </summary>
        protected string _notes;

        /// <summary>
        /// Returns KEY_EMPTY on success, or a message template with &lt;TABLENAME&gt;,
        /// &lt;RECORDKEY&gt; and &lt;FIELDNAME&gt; placeholders that the caller fills in.
        /// nativeValue holds the value converted to ushort.
        /// </summary>
        private static string Key_CheckValue(object value, object valuesList, out object nativeValue, string name = null)
        {
            nativeValue = value;

            //1. Should we do anything if there's no value?
            if (value == null) {
                // Null is rejected here; the Key setter tries the legacy index first, so a null
                // key is accepted only when GaugeIndex was set.
                return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value 'null' in field '<FIELDNAME>'!";
            }

            //2. Is it a string or ushort?
            if (value.GetType() == typeof(string)) {
                if ((string)value == string.Empty) {
                    return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value 'empty' in field '<FIELDNAME>'!";
                }
                else {
                    // NumberStyles.Integer lets surrounding whitespace and a sign through; "-1"
                    // still fails, because ushort cannot hold it.
                    bool b = ushort.TryParse((string)value, System.Globalization.NumberStyles.Integer, null, out ushort result);     // hexadecimal value is not allowed here, but is not a big deal since we are limiting the number for that lines to [1 to 6].
                    if (b) {
                        nativeValue = result;
                    }
                    else {
                        return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!";
                    }
                }
            }
            else if (value.GetType() != typeof(ushort)) {
                // Any type other than string or ushort is rejected, including an int such as 3.
                return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value type in field '<FIELDNAME>'!";
            }

            //3. Does it meet the valid range?
            if (((ushort)nativeValue < PID_GAUGE_INDEX_MIN) || ((ushort)nativeValue > PID_GAUGE_INDEX_MAX)) {
                return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue out of range in field '<FIELDNAME>'!\r\nValid range: <MIN> to <MAX>."
                    .Replace("<MIN>", PID_GAUGE_INDEX_MIN.ToString())
                    .Replace("<MAX>", PID_GAUGE_INDEX_MAX.ToString());
            }

            return KEY_EMPTY;
        }



        /// <summary>
        /// "Gauge Index (Deprecated; use 'Key' instead)". Verification: value range is true.<br/>
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore(Condition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull)]
        public ushort? GaugeIndex {
            // Kept only so older files can be read; WhenWritingNull leaves it out of output once
            // it has been moved into Key.
            get => _gaugeIndex_DEPRECATED;
            set {
                // Null is accepted quietly, which is the normal case for files that already use
                // Key.
                if (value != null) {
                    string ret = Key_CheckValue(value, null, out object nativeValue);
                    if (ret == KEY_EMPTY) {
                        _gaugeIndex_DEPRECATED = (ushort)nativeValue;
                    }
                    else {
                        ret = ret.Replace("<TABLENAME>", "Dashboard (4)");
                        ret = ret.Replace("<RECORDKEY>", value.ToString());
                        throw new ValueException(ret.Replace("<FIELDNAME>", "GaugeIndex"));
                    }
                }
            }
        }

        /// <summary>
        /// "Key". Verification: value range is true.<br/>
        /// </summary>
        public ushort? Key {
            get => _key;
            set {
                // Legacy field checking. 'key' can never be 'null'.
                if (value == null && _gaugeIndex_DEPRECATED != null) {
                    value = _gaugeIndex_DEPRECATED;
                    _gaugeIndex_DEPRECATED = null;
                }

                string ret = Key_CheckValue(value, null, out object nativeValue);
                if (ret == KEY_EMPTY) {
                    _key = (ushort)nativeValue;
                }
                else {
                    ret = ret.Replace("<TABLENAME>", "Dashboard (4)");
                    // Uses the previous key in the message, because the new value was rejected.
                    ret = ret.Replace("<RECORDKEY>", this._key.ToString());
                    throw new ValueException(ret.Replace("<FIELDNAME>", COL_NAME_KEY));
                }
            }
        }


        /// <summary>
        /// "Gauge Configuration Key". Verification: value is a key on the references lists and value is different than empty.
        /// </summary>
        public string GaugeConfigurationKey {
            get => _gaugeConfigurationKey;
            set {
                // A new key number was required by the DataGridViewMain.
                if (value != null) {
                    // Matches "GC_" with 1 to 3 characters after it, for example "GC_5" or
                    // "GC_123", and rebuilds it through GetKey, presumably in the padded form;
                    // longer values pass through unchanged.
                    if ((value.Length > "GC_".Length) && (value.Length < "GC_0000".Length) && (value.Substring(0, "GC_".Length) == "GC_")) {
                        string valueWithoutPrefix = value.Substring("GC_".Length);
                        bool bValue00k = ushort.TryParse(valueWithoutPrefix, out ushort v);
                        if (bValue00k) {
                            // The padding arguments come from PID_TableRowBase.GetKey and are not
                            // explained here.
                            value = PID_TableRowBase.GetKey("GC_", v, COL_MAXINPUTLENGTH_NOTES, 4, value);
                        }
                    }
                }

                // The value must be one of the gauge configuration keys captured when this row was
                // built.
                string ret = StringListItem_CheckValue(value, _refPIDGaugeListKeys, out object nativeValue);
                if (ret == KEY_EMPTY) {
                    _gaugeConfigurationKey = (string)nativeValue;
                }
                else {
                    ret = ret.Replace("<TABLENAME>", "Dashboard (4)");
                    ret = ret.Replace("<RECORDKEY>", this._key.ToString());
                    throw new ValueException(ret.Replace("<FIELDNAME>", COL_HEADER_GAUGECONFIGKEY));
                }
            }
        }

        /// <summary>
        /// "Composite PID Key". Verification: value is a key on the references lists and value is different than empty.
        /// </summary>
        public string PIDCompositeKey {
            get => _pidCompositeKey;
            set {
                // A new key number was required by the DataGridViewMain.
                if (value != null) {
                    // Same short-form handling as for gauge keys, using the "PC_" prefix.
                    if ((value.Length > "PC_".Length) && (value.Length < "PC_0000".Length) && (value.Substring(0, "PC_".Length) == "PC_")) {
                        string valueWithoutPrefix = value.Substring("PC_".Length);
                        bool bValue00k = ushort.TryParse(valueWithoutPrefix, out ushort v);
                        if (bValue00k) {
                            value = PID_TableRowBase.GetKey("PC_", v, COL_MAXINPUTLENGTH_NOTES, 4, value);
                        }
                    }
                }

                // The value must appear in the composite keys captured when this row was built.
                string ret = StringListItem_CheckValue(value, _refPIDCompositeListKeys, out object nativeValue);
                if (ret == KEY_EMPTY) {
                    _pidCompositeKey = (string)nativeValue;
                }
                else {
                    ret = ret.Replace("<TABLENAME>", "Dashboard (4)");
                    ret = ret.Replace("<RECORDKEY>", this._key.ToString());
                    throw new ValueException(ret.Replace("<FIELDNAME>", COL_HEADER_PIDCOMPOSITEKEY));
                }
            }
        }

        /// <summary>
        /// "Notes". Verification: max string length is set on column declaration.
        /// </summary>
        public string Notes {
            get => _notes;
            set {
                string ret = PID_TableRowBase.Notes_CheckValue(value, null, out object nativeValue);
                if (ret == KEY_EMPTY) {
                    _notes = (string)nativeValue;
                }
                else {
                    ret = ret.Replace("<TABLENAME>", "Dashboard (4)");
                    ret = ret.Replace("<RECORDKEY>", this.Key.ToString());
                    throw new ValueException(ret.Replace("<FIELDNAME>", COL_NAME_NOTES));
                }
            }
        }

        /// <summary>
        /// Prepare and configure the DataGridView column data display.
        /// </summary>
        /// <param name="dgv"></param>
        public static void ColumnsAddToDataGridView(DataGridView dgv)
        {
            // Change as required:
            DataGridViewAutoSizeColumnMode modeColWidthContent = DataGridViewAutoSizeColumnMode.None;
            DataGridViewAutoSizeColumnMode modeColWidthDefined = DataGridViewAutoSizeColumnMode.None;
            DataGridViewAutoSizeColumnMode modeColWidthFilling = DataGridViewAutoSizeColumnMode.Fill;
            DataGridViewColumnSortMode modeColSortOption = DataGridViewColumnSortMode.NotSortable;
            int minColWidthContent = 24;
            // Order of columns in the: .Add() list
            DataGridViewColumn dgvc;
            // MaxInputLength 1 allows a single digit, which covers keys 1 to 6.
            dgvc = new DataGridViewTextBoxColumn() { Name = COL_NAME_KEY, HeaderText = COL_HEADER_KEY, AutoSizeMode = modeColWidthContent, Width = 36, MinimumWidth = 36, ReadOnly = false, ValueType = typeof(ushort?), MaxInputLength = COL_MAXINPUTLENGTH_KEY, SortMode = modeColSortOption }; dgvc.Tag = Key_CheckValue_Delegate; dgv.Columns.Add(dgvc);
            // The combo column is left without items here; they must be filled in elsewhere before
            // references can be chosen.
            dgvc = new DataGridViewComboBoxColumn() { Name = COL_NAME_GAUGECONFIGKEY, HeaderText = COL_HEADER_GAUGECONFIGKEY, AutoSizeMode = modeColWidthDefined, Width = 80, MinimumWidth = minColWidthContent, ReadOnly = false, ValueType = typeof(string), DisplayStyleForCurrentCellOnly = true, SortMode = modeColSortOption }; dgvc.Tag = StringListItem_CheckValue_Delegate; dgv.Columns.Add(dgvc);
            dgvc = new DataGridViewComboBoxColumn() { Name = COL_NAME_PIDCOMPOSITEKEY, HeaderText = COL_HEADER_PIDCOMPOSITEKEY, AutoSizeMode = modeColWidthDefined, Width = 80, MinimumWidth = minColWidthContent, ReadOnly = false, ValueType = typeof(string), DisplayStyleForCurrentCellOnly = true, SortMode = modeColSortOption }; dgvc.Tag = StringListItem_CheckValue_Delegate; dgv.Columns.Add(dgvc);
            dgvc = new DataGridViewTextBoxColumn() { Name = COL_NAME_NOTES, HeaderText = COL_HEADER_NOTES, AutoSizeMode = modeColWidthFilling, Width = 160, MinimumWidth = 160, ReadOnly = false, ValueType = typeof(string), MaxInputLength = COL_MAXINPUTLENGTH_NOTES, SortMode = modeColSortOption }; dgvc.Tag = Notes_CheckValue_Delegate; dgv.Columns.Add(dgvc);
        }

        /// <summary>
        /// New item List constructor by DataGridView directly.
        /// </summary>
        /// <remarks> DataGridViewRow.Cells.ColumnIndex and DataGridViewRow.Cells.RowIndex undefined. Must be done directly by the using function, if needed.</remarks>
        /// <param name="dgvr"></param>
        public PID_PIDGaugeAssociation(System.Collections.Generic.List<string> refPIDGaugeList, System.Collections.Generic.List<string> refPIDCompositeListKeys, DataGridViewRow dgvr)
        {
            _refPIDGaugeListKeys = refPIDGaugeList;
            _refPIDCompositeListKeys = refPIDCompositeListKeys;

            // Reads grid values with no checks; the validation in the setters is skipped on this
            // path.
            _key = (ushort?)GetValue(dgvr.Cells["Key"].Value);
            _gaugeConfigurationKey = (string)dgvr.Cells[COL_NAME_GAUGECONFIGKEY].Value;
            _pidCompositeKey = (string)dgvr.Cells[COL_NAME_PIDCOMPOSITEKEY].Value;
            _notes = (string)dgvr.Cells["Notes"].Value;
        }

        [System.Text.Json.Serialization.JsonConstructorAttribute]
        public PID_PIDGaugeAssociation(ushort? gaugeIndex, ushort? key, string gaugeConfigurationKey, string pidCompositeKey, string notes)
        {
            // Deserialization reads reference keys from Globals, so the gauge and composite lists
            // must be loaded first.
            _refPIDGaugeListKeys = Globals.RefPIDGaugeList.Keys;
            _refPIDCompositeListKeys = Globals.RefPIDCompositeList.Keys;

            // Legacy field checking.
            this.GaugeIndex = gaugeIndex;

            // The assignment order matters: GaugeIndex before Key so the legacy move can happen,
            // and Key before the reference fields so error messages show the record key.
            this.Key = key;
            this.GaugeConfigurationKey = gaugeConfigurationKey;
            this.PIDCompositeKey = pidCompositeKey;
            this.Notes = notes;
        }

        /// <summary>
        /// Creates a row holding only a key; the references and notes stay null until set.
        /// </summary>
        public PID_PIDGaugeAssociation(System.Collections.Generic.List<string> refPIDGaugeList, System.Collections.Generic.List<string> refPIDCompositeListKeys, ushort key)
        {
            _refPIDGaugeListKeys = refPIDGaugeList;
            _refPIDCompositeListKeys = refPIDCompositeListKeys;
            this._key = key;
        }
    }
}
