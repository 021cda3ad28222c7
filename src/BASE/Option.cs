/*
 * Stores named settings whose accepted value type depends on the name, and shows them in a grid.
 * Setting Value runs OptionValue_CheckValue. That call turns strings into uint, byte or ulong for
 * the known names. For any other accepted input it passes the value through unchanged, and on
 * failure it throws a ValueException built from a message template. OptionList finds options by
 * name without regard to case and fills them from JSON through GetTypedValue. It also builds the
 * "Key", "Value" and "Notes" grid columns and rows, which the DataGridViewRow constructor reads
 * back by those same names. The constructors assign fields directly and do not run the value
 * checks.
 */
using BriveRa.EXC;
using BriveRa.PID;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms;

namespace BriveRa.BASE
{
    public class Option : PID_TableRowBase
    {
        /// <summary>
        /// Version 1 is the only class version here; _version starts at it and only has a getter.
        /// </summary>
        private const uint CLASS_VERSION_001_FIRST = 1;
        private const uint CLASS_VERSION_CURRENT = CLASS_VERSION_001_FIRST;
        private uint _version = CLASS_VERSION_CURRENT;
        private string _name = string.Empty;
        /// <summary>
        /// Until Value or a constructor assigns it, the value is a boxed int 0.
        /// </summary>
        private object _value = (object)0;
        /// <summary>
        /// Only the constructors and the ValueType setter change this; the Value setter leaves it
        /// alone. GetTypedValue uses it to choose how JSON is read.
        /// </summary>
        private Type _valueType;
        private string _notes;

        public const string DISPLAYMEMBER = "Name";

        public const string COL_HEADER_KEY = "Name";
        public const string COL_NAME_VALUE = "Value";
        public const string COL_HEADER_VALUE = "Value";
        public const int COL_MAXINPUTLENGTH_VALUE = 11;

        public uint Version
        {
            get
            {
                return _version;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Returns "" on success, or a message template with &lt;TABLENAME&gt;, &lt;RECORDKEY&gt;
        /// and &lt;FIELDNAME&gt; tokens for the caller to fill; the converted value comes back
        /// through nativeValue. Names it does not recognise throw instead of returning a message.
        /// The signature fits CheckValueDelegate so it can also be stored in a grid column Tag.
        /// </summary>
        private static string OptionValue_CheckValue(object value, object valuesList, out object nativeValue, string name)
        {
            if (string.IsNullOrEmpty(name)) throw new Exception("Option name is null or empty!");

            // Values that are already typed leave this method as the same object unless a branch
            // below replaces it.
            nativeValue = value;
            if (value == null)
            {
                // Null is allowed only for "ElroLin Address", "Dummy" and names that start with
                // "TEST_" and end with '?'. Names shorter than five characters throw
                // ArgumentOutOfRangeException from Substring once they get past the exact matches.
                if ((name == "ElroLin Address") || (name == "Dummy") || (((name.Substring(0, 5) == "TEST_") && (name.Last() == '?'))))
                {
                    return "";
                }

                return ("Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value 'empty' in field '<FIELDNAME>'!");
            }
            var valueType = value.GetType();

            if (valueType == typeof(string))
            {
                if ((string)value == string.Empty)
                {
                    // Unlike the null case, an empty string is not accepted for "ElroLin Address".
                    if ((name == "Dummy") || ((((name.Substring(0, 5) == "TEST_") && (name.Last() == '?')))))
                    {
                        return "";
                    }

                    return ("Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value 'empty' in field '<FIELDNAME>'!");
                }
                // Decimal unsigned text only. For example "250" becomes uint 250, while "-1",
                // "0x10" or "abc" return the cast message.
                if (name == "Request Delay")
                {
                    uint u;
                    bool success = uint.TryParse((string)value, System.Globalization.NumberStyles.Integer, null, out u);
                    if (success)
                    {
                        nativeValue = (uint)u;

                        return "";
                    }
                    return ("Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!");
                }
                else if (name == "ElroLin Address")
                {
                    // Lowercasing makes "0X1F" match too. For example "0x1F" splits into "" and
                    // "1f", which parses as hex to byte 31.
                    string[] separator = new string[] { "0x" };
                    string[] split = ((string)value).ToLower().Split(separator, StringSplitOptions.None);
                    if (split.Count() == 2 && split[0] == string.Empty)
                    {
                        byte b;
                        bool success = byte.TryParse(split[1], System.Globalization.NumberStyles.HexNumber, null, out b);
                        if (success)
                        {
                            nativeValue = (byte)b;

                            return "";
                        }

                        return ("Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!");
                    }
                    else if (split.Count() == 1)
                    {
                        byte b;
                        bool success = byte.TryParse(split[0], System.Globalization.NumberStyles.Integer, null, out b);
                        if (success)
                        {
                            nativeValue = (byte)b;

                            return "";
                        }

                        return ("Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!");
                    }
                    // Reached when "0x" appears more than once, for example "0x0x1", or follows
                    // other text, as in "1x0x1".
                    return ("Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' is not in a castable format!");
                }
                else if (name == "ElroLin Name")
                {
                    // Same prefix rules as the address, but into a ulong. For example
                    // "0xFFFFFFFFFFFFFFFF" fits, and "18446744073709551616" overflows.
                    string[] separator = new string[] { "0x" };
                    string[] split = ((string)value).ToLower().Split(separator, StringSplitOptions.None);
                    if (split.Count() == 2 && split[0] == string.Empty)
                    {
                        ulong u;
                        bool success = ulong.TryParse(split[1], System.Globalization.NumberStyles.HexNumber, null, out u);
                        if (success)
                        {
                            nativeValue = (ulong)u;

                            return "";
                        }

                        return ("Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!");
                    }
                    else if (split.Count() == 1)
                    {
                        ulong u;
                        bool success = ulong.TryParse(split[0], System.Globalization.NumberStyles.Integer, null, out u);
                        if (success)
                        {
                            nativeValue = (ulong)u;

                            return "";
                        }

                        return ("Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' can not be casted!");
                    }
                    // Reached when "0x" occurs more than once or does not start the text.
                    return ("Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nValue in field '<FIELDNAME>' is not in a castable format!");
                }
                else if (name.Substring(0, 5) == "TEST_") return ("");

                throw new Exception("Invalid Option name!");
            }

            // Non-string values must already have the exact native type. A boxed int 5 for
            // "Request Delay" is not uint, so it falls through to the type message.
            if (name == "Request Delay")
            {
                if (valueType == typeof(uint)) return "";
            }
            else if (name == "ElroLin Address")
            {
                if (valueType == typeof(byte)) return "";
            }
            else if (name == "ElroLin Name")
            {
                if (valueType == typeof(ulong)) return "";
            }
            else if (name.Substring(0, 5) == "TEST_") return ("");
            else throw new Exception("Invalid Option name!");

            return ("Table: '<TABLENAME>'\r\nRecord: '<RECORDKEY>'\r\nInvalid value type in field '<FIELDNAME>'!");
        }

        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                // The check uses the current _name, so Name must be set before Value; an empty
                // name throws a plain Exception here. On failure _value keeps its old value.
                string rv = OptionValue_CheckValue(value, null, out var nativeValue, _name);
                if (rv == "")
                {
                    _value = nativeValue;
                }
                else
                {
                    rv = rv.Replace("<TABLENAME>", "Options");
                    rv = rv.Replace("<RECORDKEY>", _name);

                    throw new ValueException(rv.Replace("<FIELDNAME>", "Value"));
                }
            }
        }

        /// <summary>
        /// Kept out of JSON, so the type must be supplied by a constructor or this setter.
        /// </summary>
        [JsonIgnore]
        public Type ValueType
        {
            get
            {
                return _valueType;
            }
            set
            {
                _valueType = value;
            }
        }

        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                // Checked with the base class Notes rules. A failure throws after the record key
                // is filled in and leaves _notes unchanged.
                string rv = Notes_CheckValue(value, null, out var nativeValue, null);
                if (rv == "")
                {
                    _notes = (string)nativeValue;
                }
                else
                {
                    rv = rv.Replace("<TABLENAME>", "Options");
                    rv = rv.Replace("<RECORDKEY>", _name);

                    throw new ValueException(rv.Replace("<FIELDNAME>", "Notes"));
                }
            }
        }
        /// <summary>
        /// Held statically so the Value column Tag can carry the same check that the Value setter
        /// applies.
        /// </summary>
        private static CheckValueDelegate OptionValue_CheckValue_Delegate = OptionValue_CheckValue;

        /// <summary>
        /// Adds three columns in the order Key, Value, Notes. Only Key is read-only, Notes fills
        /// the spare width, and the editable columns carry their check delegates in Tag.
        /// </summary>
        public static void ColumnsAddToDataGridView(DataGridView dgv)
        {
            DataGridViewAutoSizeColumnMode modeNone = DataGridViewAutoSizeColumnMode.None;
            DataGridViewAutoSizeColumnMode modeFill = DataGridViewAutoSizeColumnMode.Fill;
            DataGridViewColumnSortMode smNotSortable = DataGridViewColumnSortMode.NotSortable;
            int fillMinWidspread = 24;

            DataGridViewColumn colPID = new DataGridViewTextBoxColumn
            {
                Name = "Key",
                HeaderText = COL_HEADER_KEY,
                AutoSizeMode = modeNone,
                Width = 96,
                MinimumWidth = 96,
                ReadOnly = true,
                ValueType = typeof(string),
                SortMode = smNotSortable,
                Tag = null,
            };
            dgv.Columns.Add(colPID);

            DataGridViewColumn colValue = new DataGridViewTextBoxColumn
            {
                Name = "Value",
                HeaderText = COL_HEADER_VALUE,
                AutoSizeMode = modeNone,
                Width = 152,
                MinimumWidth = fillMinWidspread,
                ReadOnly = false,
                ValueType = typeof(object),
                SortMode = smNotSortable,
                Tag = OptionValue_CheckValue_Delegate,
            };
            dgv.Columns.Add(colValue);

            DataGridViewColumn colNotes = new DataGridViewTextBoxColumn
            {
                Name = "Notes",
                HeaderText = "Notes",
                AutoSizeMode = modeFill,
                Width = 200,
                MinimumWidth = 200,
                ReadOnly = false,
                ValueType = typeof(string),
                MaxInputLength = COL_MAXINPUTLENGTH_NOTES,
                SortMode = smNotSortable,
                Tag = PID_TableRowBase.Notes_CheckValue_Delegate,
            };
            dgv.Columns.Add(colNotes);
        }

        /// <summary>
        /// Maps a CLR type onto the JsonElement getter for it. For example uint with JSON 250 gives
        /// a boxed uint 250. Nullable types are read like their plain types, so a JSON null makes
        /// the getter throw InvalidOperationException. A null or unlisted type reaches the final
        /// throw, with the option name put into the message.
        /// </summary>
        public static object GetTypedValue(JsonElement jsonElement, Type valueType, string name)
        {
            object value;

            if (valueType == typeof(bool)) value = jsonElement.GetBoolean();
            else if (valueType == typeof(sbyte)) value = jsonElement.GetSByte();
            else if (valueType == typeof(byte)) value = jsonElement.GetByte();
            else if (valueType == typeof(short)) value = jsonElement.GetInt16();
            else if (valueType == typeof(int)) value = jsonElement.GetInt32();
            else if (valueType == typeof(long)) value = jsonElement.GetInt64();
            else if (valueType == typeof(ushort)) value = jsonElement.GetUInt16();
            else if (valueType == typeof(uint)) value = jsonElement.GetUInt32();
            else if (valueType == typeof(ulong)) value = jsonElement.GetUInt64();
            else if (valueType == typeof(float)) value = jsonElement.GetSingle();
            else if (valueType == typeof(double)) value = jsonElement.GetDouble();
            else if (valueType == typeof(bool?)) value = jsonElement.GetBoolean();
            else if (valueType == typeof(sbyte?)) value = jsonElement.GetSByte();
            else if (valueType == typeof(byte?)) value = jsonElement.GetByte();
            else if (valueType == typeof(short?)) value = jsonElement.GetInt16();
            else if (valueType == typeof(int?)) value = jsonElement.GetInt32();
            else if (valueType == typeof(long?)) value = jsonElement.GetInt64();
            else if (valueType == typeof(ushort?)) value = jsonElement.GetUInt16();
            else if (valueType == typeof(uint?)) value = jsonElement.GetUInt32();
            else if (valueType == typeof(ulong?)) value = jsonElement.GetUInt64();
            else if (valueType == typeof(float?)) value = jsonElement.GetSingle();
            else if (valueType == typeof(double?)) value = jsonElement.GetDouble();
            else if (valueType == typeof(string)) value = jsonElement.GetString();
            else throw new Exception("Invalid value type for option '<NAME>'!".Replace("<NAME>", name));

            return value;
        }

        /// <summary>
        /// Converts the JSON value to each option's own type and compares it using object.Equals,
        /// so both the boxed type and the value must match. If nothing matches, the first option is
        /// returned; an empty list throws from the indexer. A conversion error for any option stops
        /// the search and propagates.
        /// </summary>
        public static Option GetOptionFromListByValue(List<dynamic> optionsList, JsonElement optionValue)
        {
            foreach (var option in optionsList)
            {
                var value = Option.GetTypedValue(optionValue, option.ValueType, option.Name);
                if (object.Equals(option.Value, value)) return option;
            }

            return (Option)optionsList[0];
        }

        /// <summary>
        /// Fields are assigned as given, without OptionValue_CheckValue or the Notes check.
        /// </summary>
        [JsonConstructor]
        public Option(string name, object value, Type valueType, string notes = null)
        {
            _name = name;
            _value = value;
            _valueType = valueType;
            _notes = notes;
        }

        public Option()
        {
        }

        /// <summary>
        /// Reads cells by the column names set in ColumnsAddToDataGridView. The option's type comes
        /// from the Value cell's ValueType, which RowsAddToDataGridView sets per row.
        /// </summary>
        public Option(DataGridViewRow dgvr)
        {
            _name = ((string)dgvr.Cells["Key"].Value);
            _value = dgvr.Cells["Value"].Value;
            _valueType = dgvr.Cells["Value"].ValueType;
            _notes = ((string)dgvr.Cells["Notes"].Value);
        }
    }

    public class OptionList: List<Option>
    {
        /// <summary>
        /// Exposed through MaxItemsCount on instances.
        /// </summary>
        public const int MAX_ITEMS_COUNT = 4096;

        public int MaxItemsCount
        {
            get { return MAX_ITEMS_COUNT; }
        }

        /// <summary>
        /// Only the first option whose name matches without regard to case is changed; an unknown
        /// name does nothing. A null value passes only for the names OptionValue_CheckValue allows,
        /// otherwise ValueException is thrown. Notes are set after the value, so a value failure
        /// leaves the notes unchanged.
        /// </summary>
        public void SetOption(string name, JsonElement? value, string note)
        {
            name = name.ToLower();
            foreach (var option in this)
            {
                if (option.Name.ToLower() == name)
                {
                    if (value == null)
                    {
                        option.Value = null;
                    }
                    else
                    {
                        option.Value = Option.GetTypedValue((JsonElement)value, option.ValueType, option.Name);
                    }
                    option.Notes = note;

                    return;
                }
            }
        }

        public void ColumnsAddToDataGridView(DataGridView dgv)
        {
            Option.ColumnsAddToDataGridView(dgv);
        }

        public void RowsAddToDataGridView(DataGridView dgv)
        {
            // The row data follows the column order Key, Value, Notes, so the columns must be
            // added first.
            foreach (var oe in this)
            {
                var value = oe.Value;
                object[] rowData = new object[] { oe.Name, value, oe.Notes };
                int idx = dgv.Rows.Add(rowData);
                var dgvr = dgv.Rows[idx];
                // Giving each Value cell the option's type lets the row constructor rebuild
                // ValueType later.
                dgvr.Cells["Value"].ValueType = oe.ValueType;
            }
        }

        /// <summary>
        /// Copies the references into a List&lt;dynamic&gt;, the form GetOptionFromListByValue
        /// takes; the Option objects are shared, not cloned.
        /// </summary>
        public List<dynamic> ToList()
        {
            List<dynamic> newList = new List<dynamic>();
            foreach (dynamic oe in this)
            {
                newList.Add(oe);
            }
            return newList;
        }
    }
}
