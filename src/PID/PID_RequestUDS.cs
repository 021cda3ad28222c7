using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

using System.Text.Json.Serialization; // For [JsonIgnore] and [JsonConstructor]

using BriveRa.EXC;           // For ValueException



namespace BriveRa.PID
{
    /// <summary>
    /// Class derived from PID_RequestBase; a representation of an UDS PID Request entry in the project file.
    /// </summary>
    public class PID_RequestUDS : PID_RequestBase
    {
        #region ---------- 3.2.0.0 Properties ----------

        //////// 3.2.0.0 Versioning CLASS_VERSION_002_ADD_LITTLEENDIAN
        // ADD LittleEndian
        // MODIFY Length: add value 4

        //////// 3.2.0.0 Gauge update
        // Source correction: remove "<Disabled>" and "{ECU}", add "ECU"

        private const UInt32 CLASS_VERSION_002_ADD_LITTLEENDIAN = 2;

        /// <summary>
        /// Bump this to a new CLASS_VERSION_XXX constant whenever a property is added or a value
        /// range changes, as LittleEndian and the Length value 4 did for version 2.
        /// </summary>
        private const UInt32 CLASS_VERSION_CURRENT = CLASS_VERSION_002_ADD_LITTLEENDIAN; // Must correspond to the last-added CLASS_VERSION_XXX...


        //////// Value restrictions, user notifications, custom column display strings and value comparison strings.
        private static readonly PID_SourceList SourceIDs = new PID_SourceList(false);


        /// <summary>
        /// Unsigned, so the lower bound can never fail; only the upper bound of 0x1FFFFFFF (29
        /// bits) rejects values.
        /// </summary>
        private const UInt32 PID_REQUEST_REMOTEANDLOCALID_MIN = 0x00000000;
        private const UInt32 PID_REQUEST_REMOTEANDLOCALID_MAX = 0x1FFFFFFF;

        /// <summary>
        /// Check if a value is a valid source ID, and strip off deprecated values, if needed;
        /// </summary>
        public String Source
        {
            get { return _source; }
            set
            {
                // Recover from an invalid format:
                // If we are still using the project file that uses the "<Disabled>" deprecated value, convert it into "".
                if (value == "<Disabled>")
                {
                    // Old project files used "<Disabled>" and "{ECU}"; they are mapped before
                    // validation because neither string is in SourceIDs.Keys, so loading such a
                    // file would otherwise throw.
                    value = "";
                }
                // If we are still using the project file that uses the "{ECU}" deprecated value, convert it into "ECU".
                else if (value == "{ECU}")
                {
                    value = "ECU";
                }

                // Check for values and issue a corresponding exception, if not valid.
                Object nativeValue;
                // SourceIDs is built with IsJ1939 false, so the accepted set is "", ECU, Temp,
                // Volt, EGTE, EGTI and Constant.
                String errorString = StringListItem_CheckValue(value, SourceIDs.Keys, out nativeValue);
                if (errorString != "")
                {
                    // Replace the generic fields with specific ones.
                    errorString = errorString.Replace("<TABLENAME>", "PID Requests (1)");
                    errorString = errorString.Replace("<RECORDKEY>", _key);
                    throw new ValueException(errorString.Replace("<FIELDNAME>", COL_HEADER_SOURCE));
                }
                else
                {
                    // A null value also reaches here, because StringListItem_CheckValue accepts
                    // null and leaves it as nativeValue.
                    _source = (String)nativeValue;
                }
            }
        }

        /// <summary>
        /// Helper method to check the value of a one of the two U32 Hexidecimal fields: Remote And Local ID
        /// Check if a value is a valid U32 hexidecimal format, a requested integer, null, or an empty string.
        /// </summary>
        private static String RemoteAndLocalIDHex_CheckValue(Object value, Object valuesList, out Object nativeValue, String name = null)
        {
            // Pre-set to the input so that a UInt32 passed in unchanged flows straight into the
            // range check below.
            nativeValue = value;

            if (value == null)
            {
                // This is a "legal" value that tells the JsonSerializer to not include the field in the JSON.
                return "";
            }

            // Check if value's type is not a String.
            if (value.GetType() == typeof(String))
            {
                // Check if a blank string. Allow it, but only after casting to a null.
                // This allows the user to simply hit "Apply" on the protcols settings, without getting
                // a value exception, because at least one protocol has not yet been configured with remote or local ids.
                if ((String)value == String.Empty)
                {
                    nativeValue = null;
                    return "";
                }

                // If the value string is not blank, it may have "0x" in front of it, so
                // strip off the "0x" and convert the remaining, hex number from a string to uint.
                String[] delimiterStrings = { "0x" };
                // Splitting on "0x" after ToLower accepts "0X" too; for example "0x1A" gives { "",
                // "1a" } and "26" gives { "26" }, both parsing to 26.
                String[] stringParts = ((String)value).ToLower().Split(delimiterStrings, StringSplitOptions.None);

                UInt32 x;
                Boolean tryParseResult;
                // Two parts with nothing before the "0x" parse as hex; text before it, as in
                // "5x0x10", is not in a castable format.
                if (stringParts.Count() == 2 && stringParts[0] == String.Empty)
                {
                    // Cast as a 32bit hex value. With 0x
                    tryParseResult = UInt32.TryParse(stringParts[1], System.Globalization.NumberStyles.HexNumber, null,  out x);
                }
                else if (stringParts.Count() == 1)
                {
                    // Cast as a 32bit decimal value. Without 0x
                    tryParseResult = UInt32.TryParse(stringParts[0], System.Globalization.NumberStyles.Integer, null, out x);
                }
                else
                {
                    // More than one "0x", as in "0x0x1", gives three or more parts and lands here,
                    // as does text before the "0x".
                    return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' is not in a castable format!";
                }

                if (tryParseResult)
                {
                    nativeValue = x;
                }
                else
                {
                    return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!";
                }
            }
            // Else, check if the value's type is not a U32.
            else if (value.GetType() != typeof(UInt32))
            {
                // Any non-string type other than UInt32, such as Int32, is rejected even when its
                // value would fit.
                return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value type in field '<FIELDNAME>'!";
            }


            // Remaining checks only apply to U32 numbers.
            // Do not remove or replace this.
            if (((UInt32)nativeValue < PID_REQUEST_REMOTEANDLOCALID_MIN) || ((UInt32)nativeValue > PID_REQUEST_REMOTEANDLOCALID_MAX))
            {
                // Reached only with a UInt32 in nativeValue, because every failing path above has
                // already returned.
                String errorString = "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue out of range in field '<FIELDNAME>'!\r\nValid range: <MIN> to <MAX>.";
                // The limits appear as eight hex digits, for example "0x00000000 to 0x1FFFFFFF".
                errorString = errorString.Replace("<MIN>", "0x" + PID_REQUEST_REMOTEANDLOCALID_MIN.ToString("X8"));
                errorString = errorString.Replace("<MAX>", "0x" + PID_REQUEST_REMOTEANDLOCALID_MAX.ToString("X8"));

                return errorString;
            }

            return ""; // Seems to be OK!
	    }

        /// <summary>
        /// Check if a value is a valid UInt32 or null as a hex remote ID (0x00000000-0x1FFFFFFF) for the 2-field entry.
        /// </summary>
        public UInt32? RemoteID
        {
            get { return _remoteID; }
            set
            {
                // Check for values and issue a corresponding exception, if not valid.
                Object nativeValue;
                // The argument is a boxed UInt32 or null and is never a string, so in this path
                // only the range check can fail.
                String errorString = RemoteAndLocalIDHex_CheckValue(value, null, out nativeValue);
                if (errorString != "")
                {
                    // Replace the generic fields with specific ones.
                    errorString = errorString.Replace("<TABLENAME>", "PID Requests (1)");
                    errorString = errorString.Replace("<RECORDKEY>", _key);
                    throw new ValueException(errorString.Replace("<FIELDNAME>", COL_HEADER_REMOTEID));
                }
                else
                {
                    // Null is stored as is; a null ID is left out of the JSON.
                    _remoteID = (UInt32?)nativeValue;
                }
            }
        }

        /// <summary>
        /// Check if a value is a valid UInt32 or null as a hex local ID (0x00000000-0x1FFFFFFF) for the 2-field entry.
        /// </summary>
        public UInt32? LocalID
        {
            get { return _localID; }
            set
            {
                // Check for values and issue a corresponding exception, if not valid.
                Object nativeValue;
                String errorString = RemoteAndLocalIDHex_CheckValue(value, null, out nativeValue);
                if (errorString != "")
                {
                    // Replace the generic fields with specific ones.
                    errorString = errorString.Replace("<TABLENAME>", "PID Requests (1)");
                    errorString = errorString.Replace("<RECORDKEY>", _key);
                    throw new ValueException(errorString.Replace("<FIELDNAME>", COL_HEADER_LOCALID));
                }
                else
                {
                    _localID = (UInt32?)nativeValue;
                }
            }
        }

        /// <summary>
        /// Check if a value is a valid byte or null as a hex service id.
        /// </summary>
        public Byte? SID
        {
            get { return _sid; }
            set
            {
                // Check for values and issue a corresponding exception, if not valid.
                Object nativeValue;
                // ByteHex_CheckValue has no range check of its own; Byte.TryParse limits text to 0
                // to 255.
                String errorString = PID_TableRowBase.ByteHex_CheckValue(value, null, out nativeValue);
                if (errorString != "")
                {
                    // Replace the generic fields with specific ones.
                    errorString = errorString.Replace("<TABLENAME>", "PID Requests (1)");
                    errorString = errorString.Replace("<RECORDKEY>", _key);
                    throw new ValueException(errorString.Replace("<FIELDNAME>", COL_HEADER_SID));
                }
                else
                {
                    _sid = (Byte?)nativeValue;
                }
            }
        }

        /// <summary>
        /// Check if a value is a valid UShort (16-bit) or null as a hex data identifier for the SID..
        /// </summary>
        public UInt16? DID
        {
            get { return _did; }
            set
            {
                // Check for values and issue a corresponding exception, if not valid.
                Object nativeValue;
                // UInt16Hex_CheckValue sits in PID_RequestBase, and the DID column uses its
                // delegate in the same way.
                String errorString = UInt16Hex_CheckValue(value, null, out nativeValue);
                if (errorString != "")
                {
                    // Replace the generic fields with specific ones.
                    errorString = errorString.Replace("<TABLENAME>", "PID Requests (1)");
                    errorString = errorString.Replace("<RECORDKEY>", _key);
                    throw new ValueException(errorString.Replace("<FIELDNAME>", COL_HEADER_DID));
                }
                else
                {
                    _did = (UInt16?)nativeValue;
                }
            }
        }

        /// <summary>
        /// Helper method to check the value of one of the U16 fields: Length
        /// Check if a value is a valid U16, a requested integer, null, or an empty string.
        /// </summary>
        public static String Length_CheckValue(Object value, Object valuesList, out Object nativeValue, String name = null)
        {
            // Pre-set to the input so that a UInt16 passed in unchanged reaches the Lengths check.
            nativeValue = value;

            if (value == null)
            {
                // This is a "legal" value that tells the JsonSerializer to not include the field in the JSON.
                return "";
            }

            // Check if value's type is not a String.
            if (value.GetType() == typeof(String))
            {
                // Check if a blank string. Allow it, but only after casting to a null.
                // This allows the editing using the datagridview
                if ((String)value == String.Empty)
                {
                    nativeValue = null;
                    return "";
                }

                UInt16 x;
                // Length is decimal only; "0x2" fails here because there is no "0x" handling as
                // there is for the ID fields.
                Boolean tryParseResult = UInt16.TryParse((String)value, NumberStyles.Integer, null, out x);
                if (tryParseResult)
                {
                    nativeValue = x;
                }
                else
                {
                    return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!";
                }
            }
            // Else, check if the value's type is not a U16.
            else if (value.GetType() != typeof(UInt16))
            {
                return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value type in field '<FIELDNAME>'!";
            }


            // Remaining checks only apply to U16 numbers.
            // Do not remove or replace this.
            if (Lengths.Contains((UInt16)nativeValue))
            {
                return "";
            }
            else
            {
                return "Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue not expected in field '<FIELDNAME>'!\r\nValid values are: <VALIDVALUES>.".Replace("<VALIDVALUES>", "1, 2 and 4");
            }
        }

        /// <summary>
        /// Check if a value is a valid UShont ( 16-bit unsigned decimal) or null as a length to read in bytes from the reponse.
        /// </summary>
        public UInt16? Length
        {
            get { return _length; }
            set
            {
                // Check for values and issue a corresponding exception, if not valid.
                Object nativeValue;
                String errorString = Length_CheckValue(value, null, out nativeValue);
                if (errorString != "")
                {
                    // Replace the generic fields with specific ones.
                    errorString = errorString.Replace("<TABLENAME>", "PID Requests (1)");
                    errorString = errorString.Replace("<RECORDKEY>", _key);
                    // "Length" is a literal that is also used as the column name and header, so
                    // all three must change together.
                    throw new ValueException(errorString.Replace("<FIELDNAME>", "Length"));
                }
                else
                {
                    _length = (UInt16?)nativeValue;
                }
            }
        }


        /// <summary>
        /// Check if a value is a valid bool or null as byte order within extracted bytes (for Length > 2).
        /// </summary>
        public Boolean? LittleEndian
        {
            get { return _littleEndian; }
            set
            {
                // Check for values and issue a corresponding exception, if not valid.
                Object nativeValue;
                // Accepts null, a Boolean, or "true"/"false" text, which Boolean.TryParse reads
                // without regard to case.
                String errorString = PID_TableRowBase.Bool_CheckValue(value, null, out nativeValue);
                if (errorString != "")
                {
                    // Replace the generic fields with specific ones.
                    errorString = errorString.Replace("<TABLENAME>", "PID Requests (1)");
                    errorString = errorString.Replace("<RECORDKEY>", _key);
                    throw new ValueException(errorString.Replace("<FIELDNAME>", COL_HEADER_LITTLEENDIAN));
                }
                else
                {
                    _littleEndian = (Boolean?)nativeValue;
                }
            }
        }


        #region -------------------- 3.2.0.0 JSON strings and associated properties --------------------
        
        // 3.2.0.0 JSON associated strings

        public const String COL_NAME_SOURCE = "Source";
        /// <summary>
        /// The COL_NAME_ values are DataGridView column names used to look up cells; the
        /// COL_HEADER_ values are the display text and also fill &lt;FIELDNAME&gt; in error
        /// messages.
        /// </summary>
        public const String COL_HEADER_SOURCE = "Source";

        public const String COL_NAME_REMOTEID = "RemoteID";
        public const String COL_HEADER_REMOTEID = "Remote ID";
        /// <summary>
        /// Ten characters fit "0x" plus eight hex digits, as in "0x1FFFFFFF".
        /// </summary>
        public const Int32 COL_MAXINPUTLENGTH_REMOTEID = 10;

        public const String COL_NAME_LOCALID = "LocalID";
        public const String COL_HEADER_LOCALID = "Local ID";
        public const Int32 COL_MAXINPUTLENGTH_LOCALID = 10;

        public const String COL_NAME_SID = "SID";
        public const String COL_HEADER_SID = "SID";
        /// <summary>
        /// Four characters fit "0x" plus two hex digits.
        /// </summary>
        public const Int32 COL_MAXINPUTLENGTH_SID = 4;

        public const String COL_NAME_DID = "DID";
        public const String COL_HEADER_DID = "DID";
        public const Int32 COL_MAXINPUTLENGTH_DID = 6; // Includes "0x" not just max mumber of char's after '0x'.

        public const String COL_NAME_LITTLEENDIAN = "LittleEndian";
        public const String COL_HEADER_LITTLEENDIAN = "Little Endian";

        #endregion

        /// <summary>
        /// Kept sorted only for the message text; List.Contains ignores order.
        /// </summary>
        private static readonly List<UInt16> Lengths = new List<UInt16>() { 1, 2, 4 };

        private String _source;
        private UInt32? _remoteID;
        private UInt32? _localID;
        private Byte? _sid;
        private UInt16? _did; // 3.1.3.0: UShort -> UInt16
        private UInt16? _length; // 3.2.0.0: UShort -> UInt16
        private Boolean? _littleEndian; // 3.2.0.0

        /// <summary>
        /// Static delegates are stored in column Tags so that the grid's edit validation can call
        /// the same checkers as the property setters.
        /// </summary>
        private static CheckValueDelegate RemoteAndLocalIDHex_CheckValue_Delegate = new CheckValueDelegate(RemoteAndLocalIDHex_CheckValue);
        private static CheckValueDelegate Length_CheckValue_Delegate = new CheckValueDelegate(Length_CheckValue);

        #endregion

        #region ---------- 3.2.0.0 Constructors (3) ----------

        /// <summary>
        /// Parameterized Constructor 1: Used to intialize a PID_RequestUDS object instance for one
        /// DataGridView row. Works with PID_RequestBase.ColumnsAddToDataGridView() method.
        /// </summary>
        public PID_RequestUDS(DataGridViewRow dgvr) : base(dgvr)
        {
            // Cells are read straight into the fields and skip the setters, so the grid must
            // already hold validated, typed values; a cell type that does not match makes the cast
            // throw.
            _source = (String)dgvr.Cells[COL_NAME_SOURCE].Value;

            // GetValue turns an empty string cell into null so that the nullable casts do not
            // throw.
            _remoteID = (UInt32?)GetValue(dgvr.Cells[COL_NAME_REMOTEID].Value);
            _localID = (UInt32?)GetValue(dgvr.Cells[COL_NAME_LOCALID].Value);
            _sid = (Byte?)GetValue(dgvr.Cells[COL_NAME_SID].Value);
            _did = (UInt16?)GetValue(dgvr.Cells[COL_NAME_DID].Value);
            _length = (UInt16?)GetValue(dgvr.Cells["Length"].Value);
            _littleEndian = (Boolean?)GetValue(dgvr.Cells[COL_NAME_LITTLEENDIAN].Value); // 3.2.0.0 Added

            // Nothing else to do as base constructor and GetValue(dgvr.Cells[COLNUMNAME].Value) work.
        }

        /// <summary>
        /// Parameterized Constructor 2: Used to intialize a PID_RequestUDS object instance from values. Do not remove;
        /// this is required for the '[JsonConstructor]' to work!.
        /// </summary>
        [JsonConstructor]
        public PID_RequestUDS(String key, String source, UInt32? remoteID, UInt32? localID, Byte? sid, UInt16? did, UInt16? start, UInt16? length, Boolean? littleEndian, Single? offset, Single? scale, String notes) : base(key, start, offset, scale, notes)
        {
            // Disregard Squiggly warning(s); Need to pre-initialize some things before they run through derived Constructor,
            // and some things after the Base Constructor, since the base calls ToJson in the setter.
            Key          = key;
            // These run through the setters, so JSON values are validated and deprecated Source
            // strings are mapped, and invalid data throws ValueException. Key is assigned first so
            // that _key is available to the error messages.
            Source       = source;
            RemoteID     = remoteID;
            LocalID      = localID;
            SID          = sid;
            DID          = did;

            // Disregard Squiggly warning(s); Need to pre-initialize some things before they run through derived Constructor,
            // and some things after the Base Constructor, since the base calls ToJson in the setter.
            Start        = start;
            // Start is assigned before Length, and Length before LittleEndian, keeping the order
            // of the grid columns.
            Length       = length;
            LittleEndian = littleEndian;
            Offset       = offset;
            Scale        = scale;
            Notes        = notes; // 3.0.0.0 Reorder
        }

        /// <summary>
        /// Parameterized Constructor 3: Used to intialize a PID_RequestUDS object instance from values minimal values.
        /// </summary>
        public PID_RequestUDS(UInt16 keyNumber) : base(keyNumber)
        {
            // 3.1.3.0 Use method in PID_TableRowBase
            _key = PID_TableRowBase.GetKey(DEFAULT_KEY_PREFIX, keyNumber, COL_MAXINPUTLENGTH_NOTES, 4, null);
            // Source starts as "" (no source) instead of null; other fields stay null and are left
            // out of the JSON.
            _source = "";
        }
        #endregion

        #region ---------- 3.2.0.0 Static Support Methods(1) ----------

        /// <summary>
        /// Add the DataGridView columns to the supplied DataGridView control for writing values to them.
        /// </summary>
        public static void ColumnsAddToDataGridView(DataGridView dgv)
        {
            // Add the Column from the base class first.
            PID_RequestBase.ColumnsAddToDataGridView(dgv);

            // Add/insert new derived columns after all the Base Class columns have been added,
            // but before removing any non-desired base columns.
            DataGridViewAutoSizeColumnMode autosizeMode = DataGridViewAutoSizeColumnMode.None;
            // Sorting is turned off on every column, so row order always matches list order and
            // key order.
            DataGridViewColumnSortMode sortMode = DataGridViewColumnSortMode.NotSortable;

            // 3.2.0.0 NEW Source
            Int32 columnMinWidth = 24;
            DataGridViewColumn col;

            var combocol = new DataGridViewComboBoxColumn();
            combocol.Name             = COL_NAME_SOURCE;
            combocol.HeaderText       = COL_HEADER_SOURCE;
            combocol.AutoSizeMode     = autosizeMode;
            combocol.Width            = 72;
            combocol.MinimumWidth     = columnMinWidth;
            combocol.ReadOnly         = false;
            combocol.ValueType        = typeof(String);
            // With the editing control shown only in the current cell, a multi-cell Delete can
            // clear combo cells.
            combocol.DisplayStyleForCurrentCellOnly = true; // To allow 'Delete' to work after selecting multiple cells.
            combocol.SortMode         = sortMode;

            col = combocol;
            col.Tag = PID_TableRowBase.StringListItem_CheckValue_Delegate;
            // The Insert indexes assume that the base columns are already in place with Key at 0;
            // each insert shifts later columns right, and this order must match the rowObject
            // order in PID_RequestUDSList.RowsAddToDataGridView.
            dgv.Columns.Insert(1, col);
            // 3.2.0.0 NEW Source ##############################################


            var textcol = new DataGridViewTextBoxColumn();
            textcol.Name             = COL_NAME_REMOTEID;
            textcol.HeaderText       = COL_HEADER_REMOTEID;
            textcol.AutoSizeMode     = autosizeMode;
            textcol.Width            = 72;
            textcol.MinimumWidth     = columnMinWidth;
            textcol.ReadOnly         = false;
            textcol.ValueType        = typeof(UInt32?);
            // MaxInputLength limits only what is typed into the cell; values set in code are not
            // limited, so the range check in the checker is still needed.
            textcol.MaxInputLength   = COL_MAXINPUTLENGTH_REMOTEID; // Spec with "0x" but no enforcement, See: https://docs.microsoft.com/en-us/dotnet/api/system.windows.forms.datagridviewtextboxcolumn.maxinputlength?view=net-6.0#remarks
            textcol.SortMode         = sortMode;

            col = textcol;
            col.Tag = RemoteAndLocalIDHex_CheckValue_Delegate;
            dgv.Columns.Insert(2, col); // 3.1.3.0 From end to after Key
            // End of New Remote ID 1 of 2 Field #################################


            textcol = new DataGridViewTextBoxColumn();
            textcol.Name             = COL_NAME_LOCALID;
            textcol.HeaderText       = COL_HEADER_LOCALID;
            textcol.AutoSizeMode     = autosizeMode;
            textcol.Width            = 72;
            textcol.MinimumWidth     = columnMinWidth;
            textcol.ReadOnly         = false;
            textcol.ValueType        = typeof(UInt32?);
            textcol.MaxInputLength   = COL_MAXINPUTLENGTH_LOCALID; // Spec with "0x" but no enforcement, See: https://docs.microsoft.com/en-us/dotnet/api/system.windows.forms.datagridviewtextboxcolumn.maxinputlength?view=net-6.0#remarks
            textcol.SortMode         = sortMode;

            col = textcol;
            col.Tag = RemoteAndLocalIDHex_CheckValue_Delegate;
            dgv.Columns.Insert(3, col);
            // End of New Local ID 2 of 2 Field ##################################


            textcol = new DataGridViewTextBoxColumn();
            textcol.Name             = COL_NAME_SID;
            textcol.HeaderText       = COL_HEADER_SID;
            textcol.AutoSizeMode     = autosizeMode;
            textcol.Width            = 36;
            textcol.MinimumWidth     = columnMinWidth;
            textcol.ReadOnly         = false;
            textcol.ValueType        = typeof(Byte?);
            textcol.MaxInputLength   = COL_MAXINPUTLENGTH_SID; // for 0xF5
            textcol.SortMode         = sortMode;

            col = textcol;
            col.Tag = PID_TableRowBase.ByteHex_CheckValue_Delegate;
            dgv.Columns.Insert(4, col); // 3.1.3.0 From end to after Key
            // End of New Service ID #############################################


            textcol = new DataGridViewTextBoxColumn();
            textcol.Name             = COL_NAME_DID;
            textcol.HeaderText       = COL_HEADER_DID;
            textcol.AutoSizeMode     = autosizeMode;
            textcol.Width            = 48;
            textcol.MinimumWidth     = columnMinWidth;
            textcol.ReadOnly         = false;
            textcol.ValueType        = typeof(UInt16?);
            textcol.MaxInputLength   = COL_MAXINPUTLENGTH_DID; // Count with "0x", See: https://docs.microsoft.com/en-us/dotnet/api/system.windows.forms.datagridviewtextboxcolumn.maxinputlength?view=net-6.0#remarks
            textcol.SortMode         = sortMode;

            col = textcol;
            col.Tag = PID_RequestBase.UInt16Hex_CheckValue_Delegate;
            dgv.Columns.Insert(5, col);


            // 3.1.3.0 Length after changing ...
            textcol = new DataGridViewTextBoxColumn();
            textcol.Name             = "Length";
            textcol.HeaderText       = "Length";
            textcol.AutoSizeMode     = autosizeMode;
            textcol.Width            = 52; // 3.1.3.0 Make all these 52 now.
            textcol.MinimumWidth     = columnMinWidth;
            textcol.ReadOnly         = false;
            textcol.ValueType        = typeof(UInt16?);
            // A single character is enough because the only valid lengths are 1, 2 and 4.
            textcol.MaxInputLength   = 1;
            textcol.SortMode         = sortMode;

            col = textcol;
            col.Tag = Length_CheckValue_Delegate;
            // Index 7 leaves position 6 for the base class Start column, which sits between DID
            // and Length.
            dgv.Columns.Insert(7, col);


            // 3.2.0.0 NEW LittleEndian

            var checkcol = new DataGridViewCheckBoxColumn();
            checkcol.Name             = COL_NAME_LITTLEENDIAN;
            checkcol.HeaderText       = COL_HEADER_LITTLEENDIAN;
            checkcol.AutoSizeMode     = autosizeMode;
            checkcol.Width            = 48;
            checkcol.MinimumWidth     = columnMinWidth;
            checkcol.ReadOnly         = false;
            checkcol.ValueType        = typeof(Boolean?);
            checkcol.SortMode         = sortMode;

            col = checkcol;
            col.Tag = PID_TableRowBase.Bool_CheckValue_Delegate;
            dgv.Columns.Insert(8, col);
        }
        #endregion
    }
}
