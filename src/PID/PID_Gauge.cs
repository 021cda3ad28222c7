/*
 * Holds one record of the gauge table and makes sure each value fits that table's rules: every
 * property setter passes its value to a static check method. Each check returns KEY_EMPTY on
 * success, or an error template containing <TABLENAME>, <RECORDKEY> and <FIELDNAME>, which the
 * setter fills in and throws as a ValueException. The same check methods are attached through the
 * Tag of each DataGridView column that ColumnsAddToDataGridView builds. Records are created from a
 * grid row, whose values are copied without checks; from JSON, where every value passes through
 * the setters; or from a bare key number.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Text.Json.Serialization;
using BriveRa.EXC;

namespace BriveRa.PID
{
    /// <summary>
    /// COL_NAME_KEY, COL_NAME_NOTES, GetValue, GetKey and the Bool, Float, StringListItem and Notes
    /// check methods and delegates used below are not declared in this class, so they come from
    /// PID_TableRowBase or its ancestors.
    /// </summary>
    public class PID_Gauge : PID_TableRowBase
    {
        #region Static

        /// <summary>
        /// One color list shared by all gauges; the three zone color setters pass its Keys as the
        /// list of values to check against.
        /// </summary>
        public static readonly PID_ColorList Colors = new PID_ColorList();

        /// <summary>
        /// Length bounds used by DescUnits_CheckValue. A longer string is cut to 12 characters
        /// rather than rejected.
        /// </summary>
        public const int PID_GAUGE_DESC_UNITS_MIN_LENGTH = 0;
        public const int PID_GAUGE_DESC_UNITS_MAX_LENGTH = 12;

        /// <summary>
        /// Inclusive range for DecNumb, enforced in DecNumb_CheckValue after the value has been
        /// turned into a byte.
        /// </summary>
        public const int PID_GAUGE_DECNUMBER_MIN = 0;
        public const int PID_GAUGE_DECNUMBER_MAX = 4;

        /// <summary>
        /// Every check method in this class returns this constant to mean "valid", and each setter
        /// tests for success with s.Equals(KEY_EMPTY). Any other return value is an error template.
        /// </summary>
        public const string KEY_EMPTY = "";

        /// <summary>
        /// The check methods are stored once as delegate instances, so every column that
        /// ColumnsAddToDataGridView creates for a field holds the same delegate object in its Tag.
        /// </summary>
        private static CheckValueDelegate Key_CheckValue_Delegate = Key_CheckValue;
        private static CheckValueDelegate DescUnits_CheckValue_Delegate = DescUnits_CheckValue;
        private static CheckValueDelegate DecNumb_CheckValue_Delegate = DecNumb_CheckValue;
        private static CheckValueDelegate Weight_CheckValue_Delegate = Weight_CheckValue;

        #endregion


        #region Constants

        // Class Versioning
        private const uint CLASS_VERSION_001_FIRST = 1;
        /// <summary>
        /// Has the same value as the first version, and _version starts from
        /// CLASS_VERSION_001_FIRST, so every instance reports version 1.
        /// </summary>
        private const uint CLASS_VERSION_CURRENT = 1;

        /// <summary>
        /// Each COL_NAME_* value is the DataGridView column Name and the key the row constructor
        /// uses to look up cells. Each COL_HEADER_* value is the column header, and most setters
        /// also put it into the &lt;FIELDNAME&gt; slot of their error message.
        /// </summary>
        public const string COL_NAME_DESC = "Desc";
        public const string COL_HEADER_DESC = "Description";
        /// <summary>
        /// The grid allows 11 typed characters, one fewer than the 12 that DescUnits_CheckValue
        /// keeps when it truncates a value set in code.
        /// </summary>
        public const int COL_MAXINPUTLENGTH_DESC = 11;
        public const string COL_NAME_UNITS = "Units";
        public const string COL_HEADER_UNITS = "Measurement Unit";
        public const int COL_MAXINPUTLENGTH_UNITS = 11;

        /// <summary>
        /// DigitVal is a checkbox column, so it has no input length constant.
        /// </summary>
        public const string COL_NAME_DIGITVAL = "DigitVal";
        public const string COL_HEADER_DIGITVAL = "Digital Value";

        public const string COL_NAME_VALMIN = "ValMin";
        public const string COL_HEADER_VALMIN = "Min. Value";
        /// <summary>
        /// The float columns share a limit of 48 typed characters; the number itself is checked by
        /// Float_CheckValue.
        /// </summary>
        public const int COL_MAXINPUTLENGTH_VALMIN = 48;
        public const string COL_NAME_VALMAX = "ValMax";
        public const string COL_HEADER_VALMAX = "Max. Value";
        public const int COL_MAXINPUTLENGTH_VALMAX = 48;

        public const string COL_NAME_DECNUMB = "DecNumb";
        public const string COL_HEADER_DECNUMB = "Decimal Places";
        /// <summary>
        /// A single typed character allows 0 to 9, and DecNumb_CheckValue then narrows that to 0 to
        /// 4.
        /// </summary>
        public const int COL_MAXINPUTLENGTH_DECNUMB = 1;

        /// <summary>
        /// The zone color columns are combo boxes, so they have no input length limit.
        /// </summary>
        public const string COL_NAME_ZONEACOLORID = "ZoneAColorID";
        public const string COL_HEADER_ZONEACOLORID = "First Zone Color";

        public const string COL_NAME_ZONEBCOLORID = "ZoneBColorID";
        public const string COL_HEADER_ZONEBCOLORID = "Second Zone Color";

        public const string COL_NAME_ZONECCOLORID = "ZoneCColorID";
        public const string COL_HEADER_ZONECCOLORID = "Third Zone Color";

        public const string COL_NAME_ZONEBSTART = "ZoneBstart";
        public const string COL_HEADER_ZONEBSTART = "Second Zone Start";
        public const int COL_MAXINPUTLENGTH_ZONEBSTART = 48;

        public const string COL_NAME_ZONECSTART = "ZoneCstart";
        public const string COL_HEADER_ZONECSTART = "Third Zone Start";
        public const int COL_MAXINPUTLENGTH_ZONECSTART = 48;

        public const string COL_NAME_ALARMMIN = "AlarmMin";
        public const string COL_HEADER_ALARMMIN = "Alarm Min.";
        public const int COL_MAXINPUTLENGTH_ALARMMIN = 48;
        public const string COL_NAME_ALARMMINON = "AlarmMinOn";
        public const string COL_HEADER_ALARMMINON = "Alarm Min. On";

        public const string COL_NAME_ALARMMAX = "AlarmMax";
        public const string COL_HEADER_ALARMMAX = "Alarm Max.";
        public const int COL_MAXINPUTLENGTH_ALARMMAX = 48;
        public const string COL_NAME_ALARMMAXON = "AlarmMaxOn";
        public const string COL_HEADER_ALARMMAXON = "Alarm Max. On";

        public const string COL_NAME_WEIGHT = "Weight";
        public const string COL_HEADER_WEIGHT = "Weight";
        /// <summary>
        /// Six characters are just enough for the smallest valid weight written as "0.0001".
        /// </summary>
        public const int COL_MAXINPUTLENGTH_WEIGHT = 6;
        /// <summary>
        /// Inclusive bounds checked in Weight_CheckValue: 0.0001 and 1.0 pass, while 0.00005 and
        /// 1.5 fail.
        /// </summary>
        private const float WEIGH_MIN = 0.0001f;
        private const float WEIGH_MAX = 1.0f;
        /// <summary>
        /// Formats used only by the Weight setter to fill any &lt;MIN&gt;/&lt;MAX&gt; placeholders
        /// that are still in an error message.
        /// </summary>
        private const string WEIGH_MIN_FORMAT = "0.0000";
        private const string WEIGH_MAX_FORMAT = "0.0";
        /// <summary>
        /// This is built from the constants below. Because they are compile-time constants, the
        /// declaration order does not matter. With the current values, the pattern is
        /// "^GC_[0-9]{4}\z", which matches the whole key only.
        /// </summary>
        public static readonly string DEFAULT_KEY_REGEX = "^" + DEFAULT_KEY_PREFIX + "[0-9]{" + DEFAULT_KEY_DIGITS_COUNT.ToString() + "}\\z";
        /// <summary>
        /// Case-sensitive prefix: "gc_0001" does not match the key pattern.
        /// </summary>
        public const string DEFAULT_KEY_PREFIX = "GC_";
        /// <summary>
        /// Four digits allow at most 9999, which always fits the ushort that IsDefaultKeyFormat
        /// parses into.
        /// </summary>
        public const int DEFAULT_KEY_DIGITS_COUNT = 4;
        /// <summary>
        /// Prefix length 3 plus 4 digits. The Key setter uses it as an exclusive upper bound when
        /// it looks for short keys to rewrite.
        /// </summary>
        public const int DEFAULT_KEY_LENGHT = 7;

        #endregion


        #region Fields

        // Class Versioning
        private uint _version = CLASS_VERSION_001_FIRST;

        /// <summary>
        /// Remains null until Key is assigned. The other setters place this value in the
        /// &lt;RECORDKEY&gt; slot of their error messages.
        /// </summary>
        private string _key;
        private string _desc;
        private string _units;
        /// <summary>
        /// The nullable fields use null for "no value". DescUnits_CheckValue, DecNumb_CheckValue
        /// and Weight_CheckValue accept null.
        /// </summary>
        private bool? _digitVal;
        private float? _valMin;
        private float? _valMax;
        private byte? _decNumb;
        private string _zoneAColorID;
        private string _zoneBColorID;
        private string _zoneCColorID;
        private float? _zoneBstart;
        private float? _zoneCstart;
        private float? _alarmMin;
        /// <summary>
        /// Defaults to false, but every constructor except PID_Gauge(ushort) overwrites it with the
        /// value passed in.
        /// </summary>
        private bool? _alarmMinOn = false;
        private float? _alarmMax;
        private bool? _alarmMaxOn = false;
        private float? _weight;
        /// <summary>
        /// Protected, unlike the other fields, so derived classes can reach it directly without
        /// going through the Notes check.
        /// </summary>
        protected string _notes;

        #endregion



        #region Accessors

        /// <summary>
        /// Read-only. Nothing in this class changes _version after it is initialized.
        /// </summary>
        public uint Version
        {
            get
            {
                return _version;
            }
        }

        /// <summary>
        /// Validates a key value. It rejects null, any non-string, an empty string, and any string
        /// that IsDefaultKeyFormat refuses. valuesList and name are not used; the signature matches
        /// CheckValueDelegate.
        /// </summary>
        private static string Key_CheckValue(object value, object valuesList, out object nativeValue, string name = null)
        {
            // The key is never changed here, so the setter stores exactly the string that was
            // checked.
            nativeValue = value;

            if (value == null)
            {
                return "Table: '<TABLENAME>'" + Environment.NewLine + "Record: '<RECORDKEY>'" + Environment.NewLine + "Invalid value 'null' in field '<FIELDNAME>'!";
            }

            // string is sealed, so this exact type test rejects every value that is not a string.
            if (value.GetType() == typeof(string))
            {
                if (((string)value) == string.Empty)
                {
                    return "Table: '<TABLENAME>'" + Environment.NewLine + "Record: '<RECORDKEY>'" + Environment.NewLine + "Invalid value 'empty' in field '<FIELDNAME>'!";
                }
            }
            else
            {
                return "Table: '<TABLENAME>'" + Environment.NewLine + "Record: '<RECORDKEY>'" + Environment.NewLine + "Invalid value type in field '<FIELDNAME>'!";
            }

            ushort number;
            // Only the true/false result matters; the parsed number is thrown away.
            if (IsDefaultKeyFormat((string)value, out number))
            {
                return KEY_EMPTY;
            }
            else
            {
                return "Table: '<TABLENAME>'" + Environment.NewLine + "Record: '<RECORDKEY>'" + Environment.NewLine + "Invalid format in field '<FIELDNAME>'!";
            }
        }
        /// <summary>
        /// Assigning a key always validates it. The JSON constructor assigns Key first so that the
        /// later setters can name the record in their errors.
        /// </summary>
        public string Key
        {
            get
            {
                return _key;
            }
            set
            {
                // If the key is the default format, convert it to the current number of digits
                if ((value != null) && (value.Length > DEFAULT_KEY_PREFIX.Length) && (value.Length < DEFAULT_KEY_LENGHT) &&
                    (value.Substring(0, DEFAULT_KEY_PREFIX.Length) == DEFAULT_KEY_PREFIX))
                {
                    // Only values 4 to 6 characters long that start with "GC_" get here, for
                    // example "GC_12", whose numeric part is "12".
                    string numericPart = value.Substring(DEFAULT_KEY_PREFIX.Length);
                    // A numeric part that will not parse, as in "GC_x1", leaves value unchanged,
                    // and Key_CheckValue then rejects it.
                    if (ushort.TryParse(numericPart, out ushort number))
                    {
                        // Whatever GetKey returns still goes through Key_CheckValue below, so it
                        // is stored only if it matches the full default key pattern.
                        value = GetKey(DEFAULT_KEY_PREFIX, number, COL_MAXINPUTLENGTH_NOTES, DEFAULT_KEY_DIGITS_COUNT, value);
                    }
                }

                object v;
                string s;
                // "GC_0042" passes. "GC_12345" skips the rewrite because it is not shorter than 7
                // characters, then fails the pattern with "Invalid format".
                s = Key_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _key = (string)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    // _key has not changed yet, so the message shows the rejected value.
                    // String.Replace with a null new value removes the placeholder.
                    s = s.Replace("<RECORDKEY>", value);
                    // Unlike most setters, this message uses the column name instead of the header
                    // text.
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_NAME_KEY));
                }
            }
        }

        /// <summary>
        /// Shared by Desc and Units. It accepts null, cuts strings longer than
        /// PID_GAUGE_DESC_UNITS_MAX_LENGTH, and rejects any non-string.
        /// </summary>
        private static string DescUnits_CheckValue(object value, object valuesList, out object nativeValue, string name = null)
        {
            nativeValue = value;

            if (value == null)
            {
                // Null is valid, and nativeValue stays null.
                return KEY_EMPTY;
            }

            if (value.GetType() == typeof(string))
            {
                if (((string)value).Length < PID_GAUGE_DESC_UNITS_MIN_LENGTH)
                {
                    return "Table: '<TABLENAME>'" + Environment.NewLine + "Record: '<RECORDKEY>'" + Environment.NewLine + "Invalid value length in field '<FIELDNAME>'!" + Environment.NewLine + "Valid lengths are: <MIN> to <MAX>.".Replace("<MIN>", PID_GAUGE_DESC_UNITS_MIN_LENGTH.ToString()).Replace("<MAX>", PID_GAUGE_DESC_UNITS_MAX_LENGTH.ToString());
                }

                if (((string)value).Length > PID_GAUGE_DESC_UNITS_MAX_LENGTH)
                {
                    // Truncation is silent and still counts as success. A 15-character text is
                    // stored as its first 12 characters.
                    nativeValue = ((string)value).Substring(0, PID_GAUGE_DESC_UNITS_MAX_LENGTH);
                }
            }
            else
            {
                return "Table: '<TABLENAME>'" + Environment.NewLine + "Record: '<RECORDKEY>'" + Environment.NewLine + "Invalid value type in field '<FIELDNAME>'!";
            }

            return KEY_EMPTY;
        }
        /// <summary>
        /// Stores the value that may have been truncated, not necessarily the string that was
        /// assigned.
        /// </summary>
        public string Desc
        {
            get
            {
                return _desc;
            }
            set
            {
                object v;
                string s;
                s = DescUnits_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _desc = (string)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    // When _key is still null, Replace removes the <RECORDKEY> placeholder and
                    // leaves the record line empty.
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_DESC));
                }
            }
        }
        /// <summary>
        /// Follows the same rules as Desc, including the 12-character cut. Only the header named in
        /// the error differs.
        /// </summary>
        public string Units
        {
            get
            {
                return _units;
            }
            set
            {
                object v;
                string s;
                s = DescUnits_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _units = (string)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_UNITS));
                }
            }
        }
        /// <summary>
        /// Validity and null handling for this value are left entirely to Bool_CheckValue.
        /// </summary>
        public bool? DigitVal
        {
            get
            {
                return _digitVal;
            }
            set
            {
                object v;
                string s;
                s = Bool_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _digitVal = (bool?)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_DIGITVAL));
                }
            }
        }
        /// <summary>
        /// ValMin and ValMax are each checked only by Float_CheckValue. No setter compares ValMin
        /// with ValMax.
        /// </summary>
        public float? ValMin
        {
            get
            {
                return _valMin;
            }
            set
            {
                object v;
                string s;
                s = Float_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _valMin = (float?)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_VALMIN));
                }
            }
        }
        /// <summary>
        /// Can be set lower than ValMin, because nothing here checks one against the other.
        /// </summary>
        public float? ValMax
        {
            get
            {
                return _valMax;
            }
            set
            {
                object v;
                string s;
                s = Float_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _valMax = (float?)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_VALMAX));
                }
            }
        }

        /// <summary>
        /// Turns strings, bytes or null into a byte? between 0 and 4. Grid cells may pass text,
        /// while the DecNumb setter passes a boxed byte or null.
        /// </summary>
        private static string DecNumb_CheckValue(object value, object valuesList, out object nativeValue, string name = null)
        {
            nativeValue = value;

            if (value == null)
            {
                return KEY_EMPTY;
            }

            if (value.GetType() == typeof(string))
            {
                if ((string)value == string.Empty)
                {
                    // An empty grid cell means "no value", so it is stored as null instead of
                    // being rejected.
                    nativeValue = null;
                    return KEY_EMPTY;
                }

                byte result;
                // NumberStyles.Integer allows surrounding whitespace and a sign, and the null
                // provider uses the current culture. "300" overflows a byte and "abc" will not
                // parse; both return the "can not be casted" error.
                bool success = byte.TryParse((string)value, NumberStyles.Integer, null, out result);
                if (success)
                {
                    nativeValue = result;
                }
                else
                {
                    return "Table: '<TABLENAME>'" + Environment.NewLine + "Record: '<RECORDKEY>'" + Environment.NewLine + "Value in field '<FIELDNAME>' can not be casted!";
                }
            }
            else if (value.GetType() != typeof(byte))
            {
                // This is also the only place a non-string, non-byte value such as a boxed int is
                // rejected; a byte passes through as it is.
                return "Table: '<TABLENAME>'" + Environment.NewLine + "Record: '<RECORDKEY>'" + Environment.NewLine + "Invalid value type in field '<FIELDNAME>'!";
            }

            // A byte can never be below 0, so only the upper bound can fail here. "3" is stored as
            // 3; "7" parses but returns the out-of-range error.
            if (((byte)nativeValue < PID_GAUGE_DECNUMBER_MIN) || ((byte)nativeValue > PID_GAUGE_DECNUMBER_MAX))
            {
                return "Table: '<TABLENAME>'" + Environment.NewLine + "Record: '<RECORDKEY>'" + Environment.NewLine + "Value out of range in field '<FIELDNAME>'!" + Environment.NewLine + "Valid range: <MIN> to <MAX>.".Replace("<MIN>", PID_GAUGE_DECNUMBER_MIN.ToString()).Replace("<MAX>", PID_GAUGE_DECNUMBER_MAX.ToString());
            }

            return KEY_EMPTY;
        }
        /// <summary>
        /// Setting this in code checks only the 0 to 4 range, because a byte? can never fail the
        /// type or parse steps.
        /// </summary>
        public byte? DecNumb
        {
            get
            {
                return _decNumb;
            }
            set
            {
                object v;
                string s;
                s = DecNumb_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _decNumb = (byte?)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_DECNUMB));
                }
            }
        }
        /// <summary>
        /// Colors.Keys is passed as the values list. Whether a value is accepted, and what is
        /// stored, is decided by StringListItem_CheckValue.
        /// </summary>
        public string ZoneAColorID
        {
            get
            {
                return _zoneAColorID;
            }
            set
            {
                object v;
                string s;
                s = StringListItem_CheckValue(value, Colors.Keys, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _zoneAColorID = (string)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_ZONEACOLORID));
                }
            }
        }
        /// <summary>
        /// Uses the same check and color list as ZoneAColorID.
        /// </summary>
        public string ZoneBColorID
        {
            get
            {
                return _zoneBColorID;
            }
            set
            {
                object v;
                string s;
                s = StringListItem_CheckValue(value, Colors.Keys, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _zoneBColorID = (string)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_ZONEBCOLORID));
                }
            }
        }
        /// <summary>
        /// Uses the same check and color list as the other two zone colors.
        /// </summary>
        public string ZoneCColorID
        {
            get
            {
                return _zoneCColorID;
            }
            set
            {
                object v;
                string s;
                s = StringListItem_CheckValue(value, Colors.Keys, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _zoneCColorID = (string)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_ZONECCOLORID));
                }
            }
        }
        /// <summary>
        /// Checked only as a float. Its position relative to ValMin, ValMax or ZoneCstart is not
        /// enforced.
        /// </summary>
        public float? ZoneBstart
        {
            get
            {
                return _zoneBstart;
            }
            set
            {
                object v;
                string s;
                s = Float_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _zoneBstart = (float?)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_ZONEBSTART));
                }
            }
        }
        /// <summary>
        /// Nothing here requires it to come after ZoneBstart.
        /// </summary>
        public float? ZoneCstart
        {
            get
            {
                return _zoneCstart;
            }
            set
            {
                object v;
                string s;
                s = Float_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _zoneCstart = (float?)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_ZONECSTART));
                }
            }
        }
        /// <summary>
        /// Not compared with AlarmMax or with the ValMin..ValMax range.
        /// </summary>
        public float? AlarmMin
        {
            get
            {
                return _alarmMin;
            }
            set
            {
                object v;
                string s;
                s = Float_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _alarmMin = (float?)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_ALARMMIN));
                }
            }
        }
        /// <summary>
        /// Bool_CheckValue decides whether null is allowed. If it is, a null can replace the false
        /// this field starts with.
        /// </summary>
        public bool? AlarmMinOn
        {
            get
            {
                return _alarmMinOn;
            }
            set
            {
                object v;
                string s;
                s = Bool_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _alarmMinOn = (bool?)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_ALARMMINON));
                }
            }
        }
        /// <summary>
        /// Uses the same float-only check as AlarmMin.
        /// </summary>
        public float? AlarmMax
        {
            get
            {
                return _alarmMax;
            }
            set
            {
                object v;
                string s;
                s = Float_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _alarmMax = (float?)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_ALARMMAX));
                }
            }
        }
        /// <summary>
        /// Validated the same way as AlarmMinOn.
        /// </summary>
        public bool? AlarmMaxOn
        {
            get
            {
                return _alarmMaxOn;
            }
            set
            {
                object v;
                string s;
                s = Bool_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _alarmMaxOn = (bool?)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_HEADER_ALARMMAXON));
                }
            }
        }

        /// <summary>
        /// Runs Float_CheckValue first and returns its error unchanged. If that passes and the
        /// value is not null, it also requires WEIGH_MIN &lt;= value &lt;= WEIGH_MAX.
        /// </summary>
        protected static string Weight_CheckValue(object value, object valuesList, out object nativeValue, string name = null)
        {
            string s;
            s = Float_CheckValue(value, valuesList, out nativeValue, name);
            if (s.Equals(KEY_EMPTY))
            {
                // A null weight is valid and is not range-checked.
                if (nativeValue != null)
                {
                    // The negated inclusive test also rejects NaN, because every comparison with
                    // NaN is false.
                    if (!(((float)nativeValue >= WEIGH_MIN) && ((float)nativeValue <= WEIGH_MAX)))
                    {
                        // Here <MIN> and <MAX> are filled with the default float ToString, so the
                        // Weight setter's formatted replacements act only on placeholders left in
                        // messages from Float_CheckValue.
                        return "Table: '<TABLENAME>'" + Environment.NewLine + "Record: '<RECORDKEY>'" + Environment.NewLine + "Value out of range in field '<FIELDNAME>'!" + Environment.NewLine + "Valid range: <MIN> to <MAX>.".Replace("<MIN>", WEIGH_MIN.ToString()).Replace("<MAX>", WEIGH_MAX.ToString());
                    }
                }
            }
            else
            {
                return s;
            }

            return KEY_EMPTY;
        }
        /// <summary>
        /// Only this float property has a range, through Weight_CheckValue.
        /// </summary>
        public float? Weight
        {
            get
            {
                return _weight;
            }
            set
            {
                object v;
                string s;
                s = Weight_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _weight = (float?)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    s = s.Replace("<RECORDKEY>", _key);
                    // Fills any <MIN>/<MAX> still present, as "0.0001" and "1.0".
                    s = s.Replace("<MIN>", WEIGH_MIN.ToString(WEIGH_MIN_FORMAT));
                    s = s.Replace("<MAX>", WEIGH_MAX.ToString(WEIGH_MAX_FORMAT));
                    // Names the field by its column name, not its header.
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_NAME_WEIGHT));
                }
            }
        }

        /// <summary>
        /// Validity depends entirely on Notes_CheckValue.
        /// </summary>
        public string Notes
        {
            get
            {
                return _notes;
            }
            set
            {
                object v;
                string s;
                s = Notes_CheckValue(value, null, out v);
                if (s.Equals(KEY_EMPTY))
                {
                    _notes = (string)v;
                }
                else
                {
                    s = s.Replace("<TABLENAME>", "Gauges (3)");
                    // Reads Key instead of _key; the getter returns the same field.
                    s = s.Replace("<RECORDKEY>", Key);
                    throw new ValueException(s.Replace("<FIELDNAME>", COL_NAME_NOTES));
                }
            }
        }

        #endregion


        #region DataGridView

        /// <summary>
        /// Adds the 18 columns of the gauge table to the grid in a fixed order: key, description,
        /// units, digital flag, min/max, decimals, three zone colors, two zone starts, the two
        /// alarms with their on-flags, weight and notes. Each column's Name matches a COL_NAME_*
        /// constant that the row constructor reads, and each Tag holds the check delegate for that
        /// field.
        /// </summary>
        public static void ColumnsAddToDataGridView(DataGridView dgv)
        {
            // m_West and m_Manual both mean AutoSizeMode None. Only the notes column uses Fill.
            DataGridViewAutoSizeColumnMode m_West = DataGridViewAutoSizeColumnMode.None;
            DataGridViewAutoSizeColumnMode m_Manual = DataGridViewAutoSizeColumnMode.None;
            DataGridViewAutoSizeColumnMode m_Fill = DataGridViewAutoSizeColumnMode.Fill;

            DataGridViewColumnSortMode s_NotSortable = DataGridViewColumnSortMode.NotSortable;

            // Smallest width allowed for every column except key and notes, which both use their
            // starting width as their minimum.
            int w_Min = 24;
            DataGridViewColumn tmp;
            DataGridViewTextBoxColumn c_Text;
            DataGridViewCheckBoxColumn c_Boolean;
            DataGridViewComboBoxColumn c_Combo;

            c_Text = new DataGridViewTextBoxColumn();
            c_Text.Name = COL_NAME_KEY;
            c_Text.HeaderText = COL_HEADER_KEY;
            c_Text.AutoSizeMode = m_West;
            c_Text.Width = 80;
            c_Text.MinimumWidth = 80;
            c_Text.ReadOnly = false;
            c_Text.ValueType = typeof(string);
            // Typing allows 8 characters, but Key_CheckValue accepts only the 7-character default
            // form.
            c_Text.MaxInputLength = 8; //8
            c_Text.SortMode = s_NotSortable;
            tmp = c_Text;
            // Code that validates a cell can read this Tag back as a CheckValueDelegate. No column
            // gets a null Tag.
            tmp.Tag = Key_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Text = new DataGridViewTextBoxColumn();
            c_Text.Name = COL_NAME_DESC;
            c_Text.HeaderText = COL_HEADER_DESC;
            c_Text.AutoSizeMode = m_Manual;
            c_Text.Width = 80;
            c_Text.MinimumWidth = w_Min;
            c_Text.ReadOnly = false;
            c_Text.ValueType = typeof(string);
            c_Text.MaxInputLength = COL_MAXINPUTLENGTH_DESC; //11
            c_Text.SortMode = s_NotSortable;
            tmp = c_Text;
            tmp.Tag = DescUnits_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Text = new DataGridViewTextBoxColumn();
            c_Text.Name = COL_NAME_UNITS;
            c_Text.HeaderText = COL_HEADER_UNITS;
            c_Text.AutoSizeMode = m_Manual;
            c_Text.Width = 80;
            c_Text.MinimumWidth = w_Min;
            c_Text.ReadOnly = false;
            c_Text.ValueType = typeof(string);
            c_Text.MaxInputLength = COL_MAXINPUTLENGTH_UNITS; //11
            c_Text.SortMode = s_NotSortable;
            tmp = c_Text;
            tmp.Tag = DescUnits_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Boolean = new DataGridViewCheckBoxColumn();
            c_Boolean.Name = COL_NAME_DIGITVAL;
            c_Boolean.HeaderText = COL_HEADER_DIGITVAL;
            c_Boolean.AutoSizeMode = m_Manual;
            c_Boolean.Width = 48;
            c_Boolean.MinimumWidth = w_Min;
            c_Boolean.ReadOnly = false;
            // bool? allows the cell to hold null as well as true or false.
            c_Boolean.ValueType = typeof(bool?);
            c_Boolean.SortMode = s_NotSortable;
            tmp = c_Boolean;
            tmp.Tag = Bool_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Text = new DataGridViewTextBoxColumn();
            c_Text.Name = COL_NAME_VALMIN;
            c_Text.HeaderText = COL_HEADER_VALMIN;
            c_Text.AutoSizeMode = m_Manual;
            c_Text.Width = 72;
            c_Text.MinimumWidth = w_Min;
            c_Text.ReadOnly = false;
            c_Text.ValueType = typeof(float?);
            c_Text.MaxInputLength = COL_MAXINPUTLENGTH_VALMIN;
            c_Text.SortMode = s_NotSortable;
            tmp = c_Text;
            tmp.Tag = Float_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Text = new DataGridViewTextBoxColumn();
            c_Text.Name = COL_NAME_VALMAX;
            c_Text.HeaderText = COL_HEADER_VALMAX;
            c_Text.AutoSizeMode = m_Manual;
            c_Text.Width = 72;
            c_Text.MinimumWidth = w_Min;
            c_Text.ReadOnly = false;
            c_Text.ValueType = typeof(float?);
            c_Text.MaxInputLength = COL_MAXINPUTLENGTH_VALMAX;
            c_Text.SortMode = s_NotSortable;
            tmp = c_Text;
            tmp.Tag = Float_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Text = new DataGridViewTextBoxColumn();
            c_Text.Name = COL_NAME_DECNUMB;
            c_Text.HeaderText = COL_HEADER_DECNUMB;
            c_Text.AutoSizeMode = m_Manual;
            c_Text.Width = 56;
            c_Text.MinimumWidth = w_Min;
            c_Text.ReadOnly = false;
            // The column holds byte?, and its Tag delegate converts typed text with
            // DecNumb_CheckValue.
            c_Text.ValueType = typeof(byte?);
            c_Text.MaxInputLength = COL_MAXINPUTLENGTH_DECNUMB;
            c_Text.SortMode = s_NotSortable;
            tmp = c_Text;
            tmp.Tag = DecNumb_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            // The three color columns add no Items or DataSource here.
            c_Combo = new DataGridViewComboBoxColumn();
            c_Combo.Name = COL_NAME_ZONEACOLORID;
            c_Combo.HeaderText = COL_HEADER_ZONEACOLORID;
            c_Combo.AutoSizeMode = m_Manual;
            c_Combo.Width = 80;
            c_Combo.MinimumWidth = w_Min;
            c_Combo.ReadOnly = false;
            c_Combo.ValueType = typeof(string);
            // The dropdown button is drawn only in the current cell; other cells show plain text.
            c_Combo.DisplayStyleForCurrentCellOnly = true;
            c_Combo.SortMode = s_NotSortable;
            tmp = c_Combo;
            tmp.Tag = StringListItem_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Combo = new DataGridViewComboBoxColumn();
            c_Combo.Name = COL_NAME_ZONEBCOLORID;
            c_Combo.HeaderText = COL_HEADER_ZONEBCOLORID;
            c_Combo.AutoSizeMode = m_Manual;
            c_Combo.Width = 80;
            c_Combo.MinimumWidth = w_Min;
            c_Combo.ReadOnly = false;
            c_Combo.ValueType = typeof(string);
            c_Combo.DisplayStyleForCurrentCellOnly = true;
            c_Combo.SortMode = s_NotSortable;
            tmp = c_Combo;
            tmp.Tag = StringListItem_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Combo = new DataGridViewComboBoxColumn();
            c_Combo.Name = COL_NAME_ZONECCOLORID;
            c_Combo.HeaderText = COL_HEADER_ZONECCOLORID;
            c_Combo.AutoSizeMode = m_Manual;
            c_Combo.Width = 80;
            c_Combo.MinimumWidth = w_Min;
            c_Combo.ReadOnly = false;
            c_Combo.ValueType = typeof(string);
            c_Combo.DisplayStyleForCurrentCellOnly = true;
            c_Combo.SortMode = s_NotSortable;
            tmp = c_Combo;
            tmp.Tag = StringListItem_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Text = new DataGridViewTextBoxColumn();
            c_Text.Name = COL_NAME_ZONEBSTART;
            c_Text.HeaderText = COL_HEADER_ZONEBSTART;
            c_Text.AutoSizeMode = m_Manual;
            c_Text.Width = 72;
            c_Text.MinimumWidth = w_Min;
            c_Text.ReadOnly = false;
            c_Text.ValueType = typeof(float?);
            c_Text.MaxInputLength = COL_MAXINPUTLENGTH_ZONEBSTART;
            c_Text.SortMode = s_NotSortable;
            tmp = c_Text;
            tmp.Tag = Float_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Text = new DataGridViewTextBoxColumn();
            c_Text.Name = COL_NAME_ZONECSTART;
            c_Text.HeaderText = COL_HEADER_ZONECSTART;
            c_Text.AutoSizeMode = m_Manual;
            c_Text.Width = 72;
            c_Text.MinimumWidth = w_Min;
            c_Text.ReadOnly = false;
            c_Text.ValueType = typeof(float?);
            c_Text.MaxInputLength = COL_MAXINPUTLENGTH_ZONECSTART;
            c_Text.SortMode = s_NotSortable;
            tmp = c_Text;
            tmp.Tag = Float_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Text = new DataGridViewTextBoxColumn();
            c_Text.Name = COL_NAME_ALARMMIN;
            c_Text.HeaderText = COL_HEADER_ALARMMIN;
            c_Text.AutoSizeMode = m_Manual;
            c_Text.Width = 72;
            c_Text.MinimumWidth = w_Min;
            c_Text.ReadOnly = false;
            c_Text.ValueType = typeof(float?);
            c_Text.MaxInputLength = COL_MAXINPUTLENGTH_ALARMMIN;
            c_Text.SortMode = s_NotSortable;
            tmp = c_Text;
            tmp.Tag = Float_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Boolean = new DataGridViewCheckBoxColumn();
            c_Boolean.Name = COL_NAME_ALARMMINON;
            c_Boolean.HeaderText = COL_HEADER_ALARMMINON;
            c_Boolean.AutoSizeMode = m_Manual;
            c_Boolean.Width = 56;
            c_Boolean.MinimumWidth = w_Min;
            c_Boolean.ReadOnly = false;
            c_Boolean.ValueType = typeof(bool?);
            c_Boolean.SortMode = s_NotSortable;
            tmp = c_Boolean;
            tmp.Tag = Bool_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Text = new DataGridViewTextBoxColumn();
            c_Text.Name = COL_NAME_ALARMMAX;
            c_Text.HeaderText = COL_HEADER_ALARMMAX;
            c_Text.AutoSizeMode = m_Manual;
            c_Text.Width = 72;
            c_Text.MinimumWidth = w_Min;
            c_Text.ReadOnly = false;
            c_Text.ValueType = typeof(float?);
            c_Text.MaxInputLength = COL_MAXINPUTLENGTH_ALARMMAX;
            c_Text.SortMode = s_NotSortable;
            tmp = c_Text;
            tmp.Tag = Float_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Boolean = new DataGridViewCheckBoxColumn();
            c_Boolean.Name = COL_NAME_ALARMMAXON;
            c_Boolean.HeaderText = COL_HEADER_ALARMMAXON;
            c_Boolean.AutoSizeMode = m_Manual;
            c_Boolean.Width = 56;
            c_Boolean.MinimumWidth = w_Min;
            c_Boolean.ReadOnly = false;
            c_Boolean.ValueType = typeof(bool?);
            c_Boolean.SortMode = s_NotSortable;
            tmp = c_Boolean;
            tmp.Tag = Bool_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Text = new DataGridViewTextBoxColumn();
            c_Text.Name = COL_NAME_WEIGHT;
            c_Text.HeaderText = COL_HEADER_WEIGHT;
            c_Text.AutoSizeMode = m_Manual;
            c_Text.Width = 48;
            c_Text.MinimumWidth = w_Min;
            c_Text.ReadOnly = false;
            c_Text.ValueType = typeof(float?);
            c_Text.MaxInputLength = COL_MAXINPUTLENGTH_WEIGHT;
            c_Text.SortMode = s_NotSortable;
            tmp = c_Text;
            // This column uses Weight_CheckValue instead of the general float check, so the grid
            // applies the same range as the setter.
            tmp.Tag = Weight_CheckValue_Delegate;
            dgv.Columns.Add(tmp);

            c_Text = new DataGridViewTextBoxColumn();
            c_Text.Name = COL_NAME_NOTES;
            c_Text.HeaderText = COL_HEADER_NOTES;
            // Fill gives this last column the remaining grid width, never narrower than 160.
            c_Text.AutoSizeMode = m_Fill;
            c_Text.Width = 160;
            c_Text.MinimumWidth = 160;
            c_Text.ReadOnly = false;
            c_Text.ValueType = typeof(string);
            c_Text.MaxInputLength = COL_MAXINPUTLENGTH_NOTES;
            c_Text.SortMode = s_NotSortable;
            tmp = c_Text;
            tmp.Tag = Notes_CheckValue_Delegate;
            dgv.Columns.Add(tmp);
        }

        #endregion


        #region Methods

        /// <summary>
        /// True only when the key matches DEFAULT_KEY_REGEX exactly and the digits parse as a
        /// ushort. "GC_0042" gives true and 42.
        /// </summary>
        public static bool IsDefaultKeyFormat(string key, out ushort keyNumber)
        {
            // Set first so callers get 0 whenever the result is false.
            keyNumber = 0;
            // Regex.IsMatch throws on a null key; Key_CheckValue checks for null before it calls
            // this.
            bool result = Regex.IsMatch(key, DEFAULT_KEY_REGEX);
            if (result)
            {
                // Four ASCII digits are at most 9999, so after a match this parse always succeeds.
                result = ushort.TryParse(key.Substring(DEFAULT_KEY_PREFIX.Length), out keyNumber);
            }
            return result;
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Copies every cell straight into the fields, so no setter check runs. Each cell is looked
        /// up by its COL_NAME_* column name, so the row must come from a grid built by
        /// ColumnsAddToDataGridView.
        /// </summary>
        public PID_Gauge(DataGridViewRow dgvr)
        {
            // A string cast of a null cell value gives null.
            _key = (string)dgvr.Cells[COL_NAME_KEY].Value;
            _desc = (string)dgvr.Cells[COL_NAME_DESC].Value;
            _units = (string)dgvr.Cells[COL_NAME_UNITS].Value;
            // Value-type cells first pass through GetValue and are then cast to the matching
            // nullable type.
            _digitVal = (bool?)GetValue(dgvr.Cells[COL_NAME_DIGITVAL].Value);
            _valMin = (float?)GetValue(dgvr.Cells[COL_NAME_VALMIN].Value);
            _valMax = (float?)GetValue(dgvr.Cells[COL_NAME_VALMAX].Value);
            _decNumb = (byte?)GetValue(dgvr.Cells[COL_NAME_DECNUMB].Value);
            _zoneAColorID = (string)dgvr.Cells[COL_NAME_ZONEACOLORID].Value;
            _zoneBColorID = (string)dgvr.Cells[COL_NAME_ZONEBCOLORID].Value;
            _zoneCColorID = (string)dgvr.Cells[COL_NAME_ZONECCOLORID].Value;
            _zoneBstart = (float?)GetValue(dgvr.Cells[COL_NAME_ZONEBSTART].Value);
            _zoneCstart = (float?)GetValue(dgvr.Cells[COL_NAME_ZONECSTART].Value);
            _alarmMin = (float?)GetValue(dgvr.Cells[COL_NAME_ALARMMIN].Value);
            _alarmMinOn = (bool?)GetValue(dgvr.Cells[COL_NAME_ALARMMINON].Value);
            _alarmMax = (float?)GetValue(dgvr.Cells[COL_NAME_ALARMMAX].Value);
            _alarmMaxOn = (bool?)GetValue(dgvr.Cells[COL_NAME_ALARMMAXON].Value);
            _weight = (float?)GetValue(dgvr.Cells[COL_NAME_WEIGHT].Value);
            _notes = (string)dgvr.Cells[COL_NAME_NOTES].Value;
        }

        /// <summary>
        /// Used by System.Text.Json. Each argument goes through its property setter, so any invalid
        /// value throws ValueException and stops the object from being built.
        /// </summary>
        [JsonConstructor]
        public PID_Gauge(string key,
                        string desc,
                        string units,
                        bool? digitVal,
                        float? valMin,
                        float? valMax,
                        byte? decNumb,
                        string zoneAColorID,
                        string zoneBColorID,
                        string zoneCColorID,
                        float? zoneBstart,
                        float? zoneCstart,
                        float? alarmMin,
                        bool? alarmMinOn,
                        float? alarmMax,
                        bool? alarmMaxOn,
                        float? weight,
                        string notes)
        {
            // Must come first: the later setters write _key into their error messages, and Key may
            // also rewrite a short key such as "GC_12".
            Key = key;
            Desc = desc;
            Units = units;
            DigitVal = digitVal;
            ValMin = valMin;
            ValMax = valMax;
            DecNumb = decNumb;
            ZoneAColorID = zoneAColorID;
            ZoneBColorID = zoneBColorID;
            ZoneCColorID = zoneCColorID;
            ZoneBstart = zoneBstart;
            ZoneCstart = zoneCstart;
            AlarmMin = alarmMin;
            AlarmMinOn = alarmMinOn;
            AlarmMax = alarmMax;
            AlarmMaxOn = alarmMaxOn;
            Weight = weight;
            Notes = notes;
        }

        /// <summary>
        /// Sets only the key and leaves every other field at its default: null, apart from the two
        /// alarm flags (false) and _version (1).
        /// </summary>
        public PID_Gauge(ushort keyNumber)
        {
            // "D4" pads to at least four digits, so 42 gives "GC_0042". Numbers above 9999 give
            // longer keys such as "GC_12345", which IsDefaultKeyFormat does not accept.
            _key = DEFAULT_KEY_PREFIX + keyNumber.ToString("D" + DEFAULT_KEY_DIGITS_COUNT.ToString());
        }

        #endregion
    }
}
