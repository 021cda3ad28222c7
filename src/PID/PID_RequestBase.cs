/*
 * Holds one PID request record (key, start, offset, scale, notes) and the rules that keep each
 * field valid, whether the record comes from JSON, from a key number or from a WinForms grid row.
 * Every property setter runs a static check function that returns an empty string on success. On
 * failure it returns a message template, and the setter fills its <TABLENAME>, <RECORDKEY> and
 * <FIELDNAME> placeholders before throwing EXC.ValueException. ColumnsAddToDataGridView stores the
 * same check functions as delegates in the grid columns' Tag, so grid cells and properties share
 * one set of rules. Keys follow a default form of the "PR_" prefix plus four digits, which
 * IsDefaultKeyFormat tests and Key_CheckValue enforces.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using System.Text.Json.Serialization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

#endregion

namespace BriveRa.PID
{
    /// <summary>
    /// Start, offset, scale and notes are stored as nullable values, so an unset field is null
    /// rather than zero; only the JSON constructor goes through the validating setters.
    /// </summary>
    public class PID_RequestBase : PID_TableRowBase
    {
        #region Constants & Enums

        #region Source list for base group

        protected static readonly PID_SourceList SourceIDs = null;

        #endregion

        #region Source list for class version numbers

        const UInt32 CLASS_VERSION_001_FIRST = 1; // First version
        const UInt32 CLASS_VERSION_CURRENT = CLASS_VERSION_001_FIRST; // First version

        #endregion

        #region Source list for class general data

        /// <summary>
        /// Represents the empty value for the Key field.
        /// </summary>
        public const string KEY_EMPTY = "";

        #endregion

        #region DataGridView Columns Header Names and Input Value Length Sizes

        /// <summary>
        /// The name is what the row constructor and SetDefaultDataGridViewRow use to find the cell;
        /// the header is only the caption shown above the column.
        /// </summary>
        public const string COL_NAME_START = "Start";
        public const string COL_HEADER_START = "Start";
        /// <summary>
        /// Five characters fit the largest UInt16, 65535, written in decimal.
        /// </summary>
        public const int COL_MAXINPUTLENGTH_START = 5;

        public const string COL_NAME_LENGTH = "Length";
        public const string COL_HEADER_LENGTH = "Length";
        public const int COL_MAXINPUTLENGTH_LENGTH = 1;

        public const string COL_NAME_OFFSET = "Offset";
        public const string COL_HEADER_OFFSET = "Offset";
        /// <summary>
        /// Offset and Scale hold float text, so their input limit is far larger than the five
        /// characters Start needs.
        /// </summary>
        public const int COL_MAXINPUTLENGTH_OFFSET = 48;

        /// <summary>
        /// Column name and header differ here; the Scale setter reports errors using the header
        /// text.
        /// </summary>
        public const string COL_NAME_SCALE = "Scale/Const.";
        public const string COL_HEADER_SCALE = "Scale or Constant";
        public const int COL_MAXINPUTLENGTH_SCALE = 48;

        #endregion

        #endregion

        #region Concrete Class members

        /// <summary>
        /// The grid-row and key-number constructors write _key directly, so only assignments made
        /// through the Key setter are checked.
        /// </summary>
        protected string _key;
        protected System.UInt16? _start;
        protected System.Single? _offset;
        protected System.Single? _scale;
        protected string _notes;

        #region Version members

        /// <summary>
        /// Both version constants equal 1, and nothing in this class changes _version, so Version
        /// reports 1 for every instance.
        /// </summary>
        protected uint _version = CLASS_VERSION_001_FIRST;

        public uint Version
        {
            get { return _version; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Copies a grid row into the fields without running any check function, so cell values
        /// that a setter would reject are kept as they are. Each cast needs the cell value (after
        /// GetValue for the numeric ones) to be null or a boxed value of exactly the target type;
        /// any other boxed type throws InvalidCastException.
        /// </summary>
        public PID_RequestBase(DataGridViewRow dgvr)
        {
            _key = (string)dgvr.Cells[COL_NAME_KEY].Value;
            _start = (ushort?)GetValue(dgvr.Cells[COL_NAME_START].Value);
            _offset = (float?)GetValue(dgvr.Cells[COL_NAME_OFFSET].Value);
            _scale = (float?)GetValue(dgvr.Cells[COL_NAME_SCALE].Value);
            _notes = (string)dgvr.Cells[COL_NAME_NOTES].Value;
        }

        /// <summary>
        /// System.Text.Json builds instances through this constructor. Each value passes through
        /// its validating setter, so bad data throws EXC.ValueException during deserialization.
        /// </summary>
        [JsonConstructor]
        public PID_RequestBase(
            string key,
            ushort? start,
            float? offset,
            float? scale,
            string notes)
        {
            // Key is assigned first so the later setters, which put _key into their error text,
            // can name the record; an invalid key throws before any other field is set.
            Key = key;
            Start = start;
            Offset = offset;
            Scale = scale;
            Notes = notes;
        }

        /// <summary>
        /// Produces a default record with a generated key and every other field left null;
        /// SetDefaultDataGridViewRow relies on this to blank the other cells of a row.
        /// </summary>
        public PID_RequestBase(UInt16 keyNumber)
        {
            _key = PID_TableRowBase.GetKey(DEFAULT_KEY_PREFIX, keyNumber, COL_MAXINPUTLENGTH_NOTES, DEFAULT_KEY_DIGITS_COUNT, null);
        }

        #endregion

        #endregion

        #region Key

        public const string DEFAULT_KEY_PREFIX = "PR_";

        public const int DEFAULT_KEY_DIGITS_COUNT = 4;

        /// <summary>
        /// Evaluates to "^PR_[0-9]{4}\z". Its anchors make IsMatch succeed only when the whole
        /// string is that pattern.
        /// </summary>
        public static readonly string DEFAULT_KEY_REGEX = @"^" + DEFAULT_KEY_PREFIX + @"[0-9]{" + DEFAULT_KEY_DIGITS_COUNT.ToString() + @"}\z";

        /// <summary>
        /// Three prefix characters plus four digits, as in "PR_0042".
        /// </summary>
        public const int DEFAULT_KEY_LENGHT = 7;

        /// <summary>
        /// ColumnsAddToDataGridView places this delegate in the Key column's Tag.
        /// </summary>
        public static PID_TableRowBase.CheckValueDelegate Key_CheckValue_Delegate = new PID_TableRowBase.CheckValueDelegate(Key_CheckValue);

        #region Key_CheckValueFormat

        /// <summary>
        /// Accepts only a string in the default key form and never converts it, so nativeValue is
        /// always the input. For example, "PR_0042" returns an empty string, "ABC" returns the
        /// format message, and a boxed number returns the type message.
        /// </summary>
        public static string Key_CheckValue(object value, object valuesList, out object nativeValue, string name = null)
        {
            nativeValue = value;
            if (value == null)
            {
                return 
                    "Table: '<TABLENAME>'" +
                    Environment.NewLine +
                    "Record: '<RECORDKEY>'" +
                    Environment.NewLine +
                    "Invalid value 'null' in field '<FIELDNAME>'!";
            }
            else if (value.GetType() == typeof(string))
            {
                UInt16 keyNumber;
                if ((string)value == string.Empty)
                {
                    return 
                        "Table: '<TABLENAME>'" +
                        Environment.NewLine +
                        "Record: '<RECORDKEY>'" +
                        Environment.NewLine +
                        "Invalid value 'empty' in field '<FIELDNAME>'!";
                }
                else if (IsDefaultKeyFormat((string)value, out keyNumber))
                {
                    // The empty string is the success signal that every setter tests for.
                    return "";
                }
                else
                {
                    return
                        "Table: '<TABLENAME>'" +
                        Environment.NewLine +
                        "Record: '<RECORDKEY>'" +
                        Environment.NewLine +
                        "Invalid format in field '<FIELDNAME>'!";
                }
            }
            else
            {
                // Value is not a string
                return 
                    "Table: '<TABLENAME>'" +
                    Environment.NewLine +
                    "Record: '<RECORDKEY>'" +
                    Environment.NewLine +
                    "Invalid value type in field '<FIELDNAME>'!";
            }
        }

        #endregion

        public string Key
        {
            get { return _key; }
            // A null or malformed key throws instead of being stored, so a key set through this
            // setter is always in the default form.
            set
            {
                object valueToSave;
                // Short keys of 4 to 6 characters with the prefix, such as "PR_7" or "PR_123", are
                // passed to GetKey along with the digit count, so they can become the full default
                // form before the format check runs.
                if (value != null && value.Length > 3 && value.Length < DEFAULT_KEY_LENGHT
                    && value.Substring(0, DEFAULT_KEY_PREFIX.Length) == DEFAULT_KEY_PREFIX)
                {
                    UInt16 keyNumber;
                    // A suffix that is not a number, as in "PR_ab", fails TryParse; the value then
                    // stays unchanged and the format check below rejects it.
                    if (UInt16.TryParse(value.Substring(DEFAULT_KEY_PREFIX.Length), out keyNumber))
                    {
                        value = PID_TableRowBase.GetKey(DEFAULT_KEY_PREFIX, keyNumber, COL_MAXINPUTLENGTH_NOTES, DEFAULT_KEY_DIGITS_COUNT, value);
                    }
                }
                // A key is a kind of singleton and it is not data entry against a list, thus check value with null in valueList.
                string checkValueTestResult = Key_CheckValue(value, null, out valueToSave);
                if (checkValueTestResult == "")
                {
                    _key = (string)valueToSave;
                }
                else
                {
                    checkValueTestResult = checkValueTestResult.Replace("<TABLENAME>", "PID Requests (1)");
                    // The record is named by the rejected value rather than the current key;
                    // String.Replace removes the placeholder when value is null.
                    checkValueTestResult = checkValueTestResult.Replace("<RECORDKEY>", value);
                    throw new EXC.ValueException(checkValueTestResult.Replace("<FIELDNAME>", "Key"));
                }
            }
        }

        #endregion

        #region _Hex_CheckValue

        protected static PID_TableRowBase.CheckValueDelegate UInt16Hex_CheckValue_Delegate = new PID_TableRowBase.CheckValueDelegate(
            UInt16Hex_CheckValue);

        /// <summary>
        /// Accepts a decimal value or one written with "0x". Splitting on "0x" after lowercasing
        /// gives 2 parts for "0x1F" (parsed as hex, 31), 1 part for "31" (parsed as decimal), and
        /// more than 2 parts for something like "0x1x0x2", which is rejected. A value like "1f0x"
        /// also splits into 2 parts, and is rejected for the text before "0x".
        /// </summary>
        protected static string UInt16Hex_CheckValue(object value, object valuesList, out object nativeValue, string name = null)
        {
            // nativeValue starts as the input, so null and a boxed UInt16 pass through unchanged.
            nativeValue = value;
            string checkValueTestResult = "";
            if (value == null)
            {
                // Nullable types are accepted.
            }
            else
            {
                // Only a string or a boxed UInt16 gets past this point; the string path converts
                // the text, while the UInt16 path keeps the object.
                if (value.GetType() == typeof(string))
                {
                    if ((string)value == string.Empty)
                    {
                        // Force null for value not settled.
                        nativeValue = null;
                    }
                    else
                    {
                        // Lowercasing first means an upper-case prefix such as "0X1F" splits the
                        // same way as "0x1f".
                        string[] splittedOups = ((string)value).ToLower().Split(new string[] { "0x" }, StringSplitOptions.None);
                        UInt16 uint16val;
                        bool castOk;
                        if (splittedOups.Count() == 2 && splittedOups[0] == string.Empty)
                        {
                            // HexNumber accepts digits only, with no prefix. So "0x" on its own
                            // leaves an empty part that fails to parse, and "0x10000" fails
                            // because it is too large for UInt16.
                            castOk = UInt16.TryParse(splittedOups[1], NumberStyles.HexNumber, null, out uint16val);
                        }
                        else if (splittedOups.Count() == 1)
                        {
                            // NumberStyles.Integer with a null provider parses using the current
                            // culture; "65536" fails because it is larger than UInt16 allows.
                            castOk = UInt16.TryParse(splittedOups[0], NumberStyles.Integer, null, out uint16val);
                        }
                        else
                        {
                            checkValueTestResult = 
                                "Table: '<TABLENAME>'" +
                                Environment.NewLine +
                                "Record: '<RECORDKEY>'" +
                                Environment.NewLine +
                                "Value in field '<FIELDNAME>' is not in a castable format!";
                            // Returns at once, because castOk and uint16val are not assigned on
                            // this path, and the code after the branches reads them.
                            return checkValueTestResult;
                        }

                        if (castOk)
                        {
                            nativeValue = uint16val;
                        }
                        else
                        {
                            checkValueTestResult = 
                                "Table: '<TABLENAME>'" +
                                Environment.NewLine +
                                "Record: '<RECORDKEY>'" +
                                Environment.NewLine +
                                "Value in field '<FIELDNAME>' can not be casted!";
                        }
                    }
                }
                else if (value.GetType() == typeof(UInt16))
                {
                    // Take up the object as it is.
                }
                else
                {
                    // The type test is exact, so a boxed Int32 is refused here even when its value
                    // would fit in a UInt16.
                    checkValueTestResult =
                        "Table: '<TABLENAME>'" +
                        Environment.NewLine +
                        "Record: '<RECORDKEY>'" +
                        Environment.NewLine +
                        "Invalid value type in field '<FIELDNAME>'!";
                }
            }
            return checkValueTestResult;
        }
        #endregion

        #region Start_CheckValue

        /// <summary>
        /// ColumnsAddToDataGridView puts this delegate on the Start column, which is how typed cell
        /// text reaches the string branch below.
        /// </summary>
        public static PID_TableRowBase.CheckValueDelegate UInt16_CheckValue_Delegate = new PID_TableRowBase.CheckValueDelegate(
            UInt16_CheckValue);

        /// <summary>
        /// Works like UInt16Hex_CheckValue but accepts decimal only. Null passes, an empty string
        /// becomes null, digits become a boxed UInt16, and any other type is refused. For example,
        /// "300" gives 300, while "0x1F" fails to parse.
        /// </summary>
        public static string UInt16_CheckValue(object value, object valuesList, out object nativeValue, string name = null)
        {
            nativeValue = value;
            if (value == null)
            {
                // Nullable types are accepted.
                return "";
            }
            else if (value.GetType() == typeof(string))
            {
                if ((string)value == string.Empty)
                {
                    // Force null for value not settled.
                    nativeValue = null;
                    return "";
                }
                else
                {
                    UInt16 uint16val;
                    bool castOk = UInt16.TryParse((string)value,
                        NumberStyles.Integer,
                        null,
                        out uint16val);
                    if (castOk)
                    {
                        nativeValue = uint16val;
                        return "";
                    }
                    else
                    {
                        return 
                            "Table: '<TABLENAME>'" +
                            Environment.NewLine +
                            "Record: '<RECORDKEY>'" +
                            Environment.NewLine +
                            "Value in field '<FIELDNAME>' can not be casted!";
                    }
                }
            }
            else if (value.GetType() == typeof(UInt16))
            {
                // Take up the object as it is.
                return "";
            }
            else
            {
                return
                    "Table: '<TABLENAME>'" +
                    Environment.NewLine +
                    "Record: '<RECORDKEY>'" +
                    Environment.NewLine +
                    "Invalid value type in field '<FIELDNAME>'!";
            }
        }

        #endregion

        public System.UInt16? Start
        {
            get { return _start; }
            set
            {
                object valueToSave;
                // The setter passes a UInt16?, which boxes to either null or a UInt16, so from
                // here only the null and UInt16 branches of the check are ever reached.
                string checkValueTestResult = UInt16_CheckValue(value, null, out valueToSave);
                if (checkValueTestResult == "")
                {
                    _start = (UInt16?)valueToSave;
                }
                else
                {
                    checkValueTestResult = checkValueTestResult.Replace("<TABLENAME>", "PID Requests (1)");
                    checkValueTestResult = checkValueTestResult.Replace("<RECORDKEY>", _key);
                    throw new EXC.ValueException(checkValueTestResult.Replace("<FIELDNAME>", "Start"));
                }
            }
        }

        #region Offset_CheckValue

        public System.Single? Offset
        {
            get { return _offset; }
            set
            {
                object valueToSave;
                // As in every setter, only an empty result counts as success; any other text
                // becomes the exception message.
                string checkValueTestResult = PID_TableRowBase.Float_CheckValue(value, null, out valueToSave);
                if (checkValueTestResult == "")
                {
                    _offset = (Single?)valueToSave;
                }
                else
                {
                    checkValueTestResult = checkValueTestResult.Replace("<TABLENAME>", "PID Requests (1)");
                    checkValueTestResult = checkValueTestResult.Replace("<RECORDKEY>", _key);
                    throw new EXC.ValueException(checkValueTestResult.Replace("<FIELDNAME>", "Offset"));
                }
            }
        }

        #endregion

        #region Scale_CheckValue

        public System.Single? Scale
        {
            get { return _scale; }
            set
            {
                object valueToSave;
                string checkValueTestResult = PID_TableRowBase.Float_CheckValue(value, null, out valueToSave);
                if (checkValueTestResult == "")
                {
                    _scale = (Single?)valueToSave;
                }
                else
                {
                    checkValueTestResult = checkValueTestResult.Replace("<TABLENAME>", "PID Requests (1)");
                    checkValueTestResult = checkValueTestResult.Replace("<RECORDKEY>", _key);
                    // The field is named by the header text "Scale or Constant", not by the column
                    // name "Scale/Const.".
                    throw new EXC.ValueException(checkValueTestResult.Replace("<FIELDNAME>", COL_HEADER_SCALE));
                }
            }
        }

        #endregion

        #region Notes_CheckValue

        public System.String Notes
        {
            get { return _notes; }
            set
            {
                object valueToSave;
                string checkValueTestResult = PID_TableRowBase.Notes_CheckValue(value, null, out valueToSave);
                if (checkValueTestResult == "")
                {
                    _notes = (String)valueToSave;
                }
                else
                {
                    checkValueTestResult = checkValueTestResult.Replace("<TABLENAME>", "PID Requests (1)");
                    // Goes through the Key property, which returns the same _key that the other
                    // setters use directly.
                    checkValueTestResult = checkValueTestResult.Replace("<RECORDKEY>", Key);
                    throw new EXC.ValueException(checkValueTestResult.Replace("<FIELDNAME>", COL_NAME_NOTES));
                }
            }
        }

        #endregion

        #region Columns and Rows Addition and Update from/to DataGridView and records

        /// <summary>
        /// Adds the five editable columns in the order Key, Start, Offset, Scale, Notes.
        /// RowsAddToDataGridView adds rows as object arrays whose positions follow this order, so
        /// the two must change together. Each column's Tag holds the check delegate for its values,
        /// and no column can be sorted.
        /// </summary>
        public static void ColumnsAddToDataGridView(DataGridView dgv)
        {
            var autosizeMode_None = DataGridViewAutoSizeColumnMode.None;

            var autosizeMode_Fill = DataGridViewAutoSizeColumnMode.Fill;

            var noSortColumn = DataGridViewColumnSortMode.NotSortable;
            // Start, Offset and Scale may shrink to 24 pixels, while Key and Notes keep wider
            // minimum widths of their own.
            var minColWidth = 24;

            /* The ValueType property of each column specifies what kind of data 
             * can be contained in the column. */

            DataGridViewColumn dgvcol;
            DataGridViewTextBoxColumn dgvtbcol;
            {
                dgvtbcol = new DataGridViewTextBoxColumn();
                dgvcol = dgvtbcol;
                {
                    dgvcol.Name = COL_NAME_KEY;
                    dgvtbcol.HeaderText = COL_NAME_KEY;
                    dgvtbcol.AutoSizeMode = autosizeMode_None;
                    dgvtbcol.Width = 80;
                    dgvtbcol.MinimumWidth = 80;
                    dgvtbcol.ReadOnly = false;
                    dgvtbcol.ValueType = typeof(string);
                    // Eight characters is one more than the seven of a default key such as
                    // "PR_0001".
                    dgvtbcol.MaxInputLength = 8;
                    dgvtbcol.SortMode = noSortColumn;
                    dgvcol.Tag = PID_RequestBase.Key_CheckValue_Delegate;
                }
                dgv.Columns.Add(dgvcol);

                #region STARTTIME
                dgvtbcol = new DataGridViewTextBoxColumn();
                dgvcol = dgvtbcol;
                {
                    dgvcol.Name = COL_NAME_START; // DATA
                    dgvtbcol.HeaderText = COL_HEADER_START;
                    dgvtbcol.AutoSizeMode = autosizeMode_None;
                    dgvtbcol.Width = 44;
                    dgvtbcol.MinimumWidth = minColWidth;
                    dgvtbcol.ReadOnly = false;
                    dgvtbcol.ValueType = typeof(UInt16?);
                    dgvtbcol.MaxInputLength = COL_MAXINPUTLENGTH_START;
                    dgvtbcol.SortMode = noSortColumn;
                    dgvcol.Tag = PID_RequestBase.UInt16_CheckValue_Delegate;
                }
                dgv.Columns.Add(dgvcol);
                #endregion

                #region OFFSET
                dgvtbcol = new DataGridViewTextBoxColumn();
                dgvcol = dgvtbcol;
                {
                    dgvcol.Name = COL_NAME_OFFSET; // DATA
                    dgvtbcol.HeaderText = COL_HEADER_OFFSET;
                    dgvtbcol.AutoSizeMode = autosizeMode_None;
                    dgvtbcol.Width = 80;
                    dgvtbcol.MinimumWidth = minColWidth;
                    dgvtbcol.ReadOnly = false;
                    dgvtbcol.ValueType = typeof(Single?);
                    dgvtbcol.MaxInputLength = COL_MAXINPUTLENGTH_OFFSET;
                    dgvtbcol.SortMode = noSortColumn;
                    dgvcol.Tag = PID_RequestBase.Float_CheckValue_Delegate;
                }
                dgv.Columns.Add(dgvcol);
                #endregion

                #region SCALE
                dgvtbcol = new DataGridViewTextBoxColumn();
                dgvcol = dgvtbcol;
                {
                    dgvcol.Name = COL_NAME_SCALE; // DATA
                    dgvtbcol.HeaderText = COL_HEADER_SCALE;
                    dgvtbcol.AutoSizeMode = autosizeMode_None;
                    dgvtbcol.Width = 80;
                    dgvtbcol.MinimumWidth = minColWidth;
                    dgvtbcol.ReadOnly = false;
                    dgvtbcol.ValueType = typeof(Single?);
                    dgvtbcol.MaxInputLength = COL_MAXINPUTLENGTH_SCALE;
                    dgvtbcol.SortMode = noSortColumn;
                    dgvcol.Tag = PID_RequestBase.Float_CheckValue_Delegate;
                }
                dgv.Columns.Add(dgvcol);
                #endregion


                #region NOTES
                dgvtbcol = new DataGridViewTextBoxColumn();
                dgvcol = dgvtbcol;
                {
                    dgvcol.Name = COL_NAME_NOTES;
                    dgvtbcol.HeaderText = COL_NAME_NOTES;
                    // Notes is the only Fill column, so it takes up whatever width the fixed
                    // columns leave and never shrinks below 160.
                    dgvtbcol.AutoSizeMode = autosizeMode_Fill;
                    dgvtbcol.Width = 160;
                    dgvtbcol.MinimumWidth = 160;
                    dgvtbcol.ReadOnly = false;
                    dgvtbcol.ValueType = typeof(String);
                    dgvtbcol.MaxInputLength = COL_MAXINPUTLENGTH_NOTES;
                    dgvtbcol.SortMode = noSortColumn;
                    dgvcol.Tag = PID_RequestBase.Notes_CheckValue_Delegate;
                }
                dgv.Columns.Add(dgvcol);
                #endregion
            }

        }

        #endregion

        #region IsDefaultKeyFormat

        /// <summary>
        /// A key that is exactly "PR_" and four digits always parses, because 9999 fits in
        /// UInt16.
        /// </summary>
        public static bool IsDefaultKeyFormat(string key, out UInt16 keyNumber)
        {
            // keyNumber is 0 whenever the method returns false, whether the pattern or the parse
            // failed.
            keyNumber = 0;
            // [0-9] matches ASCII digits only, and matching is case-sensitive, so "pr_0001" is
            // refused.
            bool isDefaultFormat = Regex.IsMatch(key, DEFAULT_KEY_REGEX);
            if (isDefaultFormat)
                isDefaultFormat = UInt16.TryParse(key.Substring(DEFAULT_KEY_PREFIX.Length), out keyNumber);
            return isDefaultFormat;
        }
        #endregion

    }

}
