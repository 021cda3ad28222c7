/*
 * Holds the tunable numeric limits for search text length and busy-window timing, in a form that
 * suits both a property grid and JSON. Each value has an int backing field seeded with its default
 * and a nullable int property. Its setter passes the incoming value to CheckRanges.CheckRange with
 * that value's min, max and default, and its attributes are built from the same constants. The
 * JSON constructor assigns through these setters, so loaded values get the same check as edits,
 * while the parameterless constructor keeps the field initializers. Version is fixed at 1 and the
 * thread sleep value is kept out of JSON.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.Json.Serialization;

namespace BriveRa.SETS
{
    /// <summary>
    ///  Settings for the program behavior constants.
    /// </summary>
    [DebuggerDisplay("{BehaviorConstantsSettings}")]
    public class BehaviorConstantsSettings
    {
        #region Range limits.

        /// <summary>
        /// Readonly, and Version has no setter, so the value reported is 1 for every instance
        /// however it was built.
        /// </summary>
        private readonly uint? _VERSION_FIRST = 1;

        /// <summary>
        /// Each setting has three ints and three matching strings. The ints feed the setter check
        /// and the RangeLimit attribute, and the strings feed the Description text. Every default
        /// in this region equals its maximum.
        /// </summary>
        private const int _MAXIMUM_LENGTH_OF_SEARCH_TEXT_MIN = 16;
        private const int _MAXIMUM_LENGTH_OF_SEARCH_TEXT_MAX = 4096;
        private const int _MAXIMUM_LENGTH_OF_SEARCH_TEXT_DEF = 4096;
        /// <summary>
        /// The string twins exist because attribute arguments must be compile-time constants:
        /// joining const strings is constant, turning an int into text is not. They must be edited
        /// together with the ints above, or the grid description will show limits other than the
        /// ones enforced. For this setting the description reads "Possible range from 16 to 4096,
        /// default value 4096 [Chars]."
        /// </summary>
        private const string _MAXIMUM_LENGTH_OF_SEARCH_TEXT_MIN_STR = "16";
        private const string _MAXIMUM_LENGTH_OF_SEARCH_TEXT_MAX_STR = "4096";
        private const string _MAXIMUM_LENGTH_OF_SEARCH_TEXT_DEF_STR = "4096";

        /// <summary>
        /// The lower limit is 0, so zero is itself an accepted value for this setting.
        /// </summary>
        private const int _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_MIN = 0;
        private const int _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_MAX = 1024;
        private const int _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_DEF = 1024;
        private const string _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_MIN_STR = "0";
        private const string _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_MAX_STR = "1024";
        private const string _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_DEF_STR = "1024";

        /// <summary>
        /// Milliseconds, accepted from 250 to 1500; with the default at the top, an unchanged
        /// setting uses the longest allowed delay.
        /// </summary>
        private const int _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_MIN = 250;
        private const int _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_MAX = 1500;
        private const int _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_DEF = 1500;
        private const string _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_MIN_STR = "250";
        private const string _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_MAX_STR = "1500";
        private const string _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_DEF_STR = "1500";

        private const int _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_MIN = 300;
        private const int _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_MAX = 2000;
        private const int _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_DEF = 2000;
        private const string _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_MIN_STR = "300";
        private const string _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_MAX_STR = "2000";
        private const string _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_DEF_STR = "2000";

        private const int _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_MIN = 500;
        private const int _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_MAX = 3000;
        private const int _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_DEF = 3000;
        private const string _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_MIN_STR = "500";
        private const string _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_MAX_STR = "3000";
        private const string _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_DEF_STR = "3000";

        /// <summary>
        /// A plain const with no min, max or string twin, because it is only exposed read-only and
        /// is never set from JSON or the grid.
        /// </summary>
        private const int _BUSY_WINDOWS_THREAD_SLEEP_MS = 10;

        #endregion Range limits.

        #region Fields

        /// <summary>
        /// The backing fields are non-nullable ints started from the defaults, so even though the
        /// properties are int?, their getters never return null.
        /// </summary>
        private int _MAXIMUM_LENGTH_OF_SEARCH_TEXT = _MAXIMUM_LENGTH_OF_SEARCH_TEXT_DEF;
        private int _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY = _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_DEF;
        private int _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS = _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_DEF;
        private int _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS = _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_DEF;
        private int _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS = _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_DEF;

        #endregion Fields

        #region Properties

        /// <summary>
        ///  Settings version. Not editable.
        /// </summary>
        [Browsable(false)]
        public uint? Version
        {
            // Returns the readonly field; with no setter, nothing outside its initializer changes
            // it.
            get { return _VERSION_FIRST; }
        }

        // User settable.

        /// <summary>
        ///  Maximum length of search text [Chars].
        /// </summary>
        [Browsable(true)]
        [DisplayName("MAXIMUM LENGTH OF SEARCH TEXT")]
        [DefaultValue(_MAXIMUM_LENGTH_OF_SEARCH_TEXT_DEF)]
        [Description("Possible range from " + _MAXIMUM_LENGTH_OF_SEARCH_TEXT_MIN_STR + " to " + _MAXIMUM_LENGTH_OF_SEARCH_TEXT_MAX_STR
                        + ", default value " + _MAXIMUM_LENGTH_OF_SEARCH_TEXT_DEF_STR + " [Chars].")]
        [TypeConverter(typeof(GenericIntTypeConverter))]
        [GenericIntTypeConverter.RangeLimit(_MAXIMUM_LENGTH_OF_SEARCH_TEXT_MIN, _MAXIMUM_LENGTH_OF_SEARCH_TEXT_MAX)]
        public int? MAXIMUM_LENGTH_OF_SEARCH_TEXT
        {
            get
            {
                // The int field widens implicitly to int?, so the grid and the serializer always
                // see a number here.
                return _MAXIMUM_LENGTH_OF_SEARCH_TEXT;
            }
            set
            {
                // The raw value, null included, goes to CheckRanges.CheckRange with this setting's
                // limits and default, and the field keeps whatever that returns. The same two
                // limits also appear in the RangeLimit attribute above, so both places must change
                // together.
                _MAXIMUM_LENGTH_OF_SEARCH_TEXT = CheckRanges.CheckRange(value, _MAXIMUM_LENGTH_OF_SEARCH_TEXT_MIN, _MAXIMUM_LENGTH_OF_SEARCH_TEXT_MAX, _MAXIMUM_LENGTH_OF_SEARCH_TEXT_DEF);
            }
        }

        /// <summary>
        ///  Minimum len of the selection for sufficient to start the busy window machine [Chars].
        /// </summary>
        [Browsable(true)]
        [DisplayName("MINIMUM SELECTION LENGTH FOR APPBUSY")]
        [DefaultValue(_MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_DEF)]
        [Description("Possible range from " + _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_MIN_STR + " to " + _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_MAX_STR
                        + ", default value " + _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_DEF_STR + " [Chars].")]
        [TypeConverter(typeof(GenericIntTypeConverter))]
        [GenericIntTypeConverter.RangeLimit(_MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_MIN, _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_MAX)]
        public int? MINIMUM_SELECTION_LENGTH_FOR_APPBUSY
        {
            get
            {
                return _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY;
            }
            set
            {
                // Same check with this setting's limits of 0 to 1024 and its default of 1024.
                _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY = CheckRanges.CheckRange(value, _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_MIN, _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_MAX, _MINIMUM_SELECTION_LENGTH_FOR_APPBUSY_DEF);
            }
        }

        /// <summary>
        ///  Timeout to show the busy window that is not transparent to allow a thread for performing an action [ms].
        /// </summary>
        [Browsable(true)]
        [DisplayName("BUSY WINDOW DELAY MS")]
        [DefaultValue(_BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_DEF)]
        [Description("Possible range from " + _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_MIN_STR + " to " + _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_MAX_STR
                        + ", default value " + _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_DEF_STR + " [ms].")]
        [TypeConverter(typeof(GenericIntTypeConverter))]
        [GenericIntTypeConverter.RangeLimit(_BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_MIN, _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_MAX)]
        public int? BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS
        {
            get
            {
                return _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS;
            }
            set
            {
                // Same pattern with 250 to 1500 ms and a default of 1500.
                _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS = CheckRanges.CheckRange(value, _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_MIN, _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_MAX, _BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS_DEF);
            }
        }

        // Hidden.

        /// <summary>
        ///  Timeout for the busy thread exit [ms].
        /// </summary>
        [Browsable(false)]
        [DisplayName("TIMEOUT FOR BUSY THREAD FINISHED MS")]
        [DefaultValue(_TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_DEF)]
        [Description("Possible range from " + _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_MIN_STR + " to " + _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_MAX_STR
                + ", default value " + _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_DEF_STR + " [ms].")]
        [TypeConverter(typeof(GenericIntTypeConverter))]
        [GenericIntTypeConverter.RangeLimit(_TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_MIN, _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_MAX)]
        public int? TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS
        {
            // Browsable(false) only hides this from the grid. The property is still public with a
            // getter and setter and has no JsonIgnore, so the serializer still writes it and the
            // JSON constructor still receives it.
            get
            {
                return _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS;
            }
            set
            {
                // Checked against 300 to 2000 ms with a default of 2000, like the visible
                // settings.
                _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS = CheckRanges.CheckRange(value, _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_MIN, _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_MAX, _TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS_DEF);
            }
        }


        /// <summary>
        ///  Timeout to show the busy window having explicit transparency [ms].
        /// </summary>
        [Browsable(false)]
        [DisplayName("TIMEOUT FOR BUSY WINDOW SHOW MS")]
        [DefaultValue(_TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_DEF)]
        [Description("Possible range from " + _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_MIN_STR + " to " + _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_MAX_STR
                + ", default value " + _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_DEF_STR + " [ms].")]
        [TypeConverter(typeof(GenericIntTypeConverter))]
        [GenericIntTypeConverter.RangeLimit(_TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_MIN, _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_MAX)]
        public int? TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS
        {
            get
            {
                return _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS;
            }
            set
            {
                // Checked against 500 to 3000 ms with a default of 3000.
                _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS = CheckRanges.CheckRange(value, _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_MIN, _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_MAX, _TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS_DEF);
            }
        }

        /// <summary>
        ///  Thread sleep value for busy windows mechanism [ms].
        /// </summary>
        [JsonIgnore]
        [Browsable(false)]
        public int BUSY_WINDOWS_THREAD_SLEEP_MS
        {
            // JsonIgnore keeps this out of the saved file, and the constructor has no matching
            // parameter, so it always reports the constant 10.
            get
            {
                return _BUSY_WINDOWS_THREAD_SLEEP_MS;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        ///  Serialization override for return not <see cref="null"/> string to ensure the correct viewing of some properties.
        /// </summary>
        /// <returns> The not <see cref="null"/> string.</returns>
        public override string ToString()
        {
            // Instead of object's default type name, an empty string is returned wherever this
            // object is shown as a value.
            return string.Empty;
        }

        #endregion Methods

        #region Constructors

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="version"></param>
        /// <param name="mAXIMUM_LENGTH_OF_SEARCH_TEXT"></param>
        /// <param name="bUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS"></param>
        [JsonConstructor]
        public BehaviorConstantsSettings(uint? version, int? mAXIMUM_LENGTH_OF_SEARCH_TEXT, int? mINIMUM_SELECTION_LENGTH_FOR_APPBUSY,
                                                         int? bUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS, int? tIMEOUT_FOR_BUSY_THREAD_FINISHED_MS, int? tIMEOUT_FOR_BUSY_WINDOW_SHOW_MS)
        {
            // Initialize the fields.
            MAXIMUM_LENGTH_OF_SEARCH_TEXT = mAXIMUM_LENGTH_OF_SEARCH_TEXT;
            // Each assignment goes through its property rather than the field, so every argument
            // is range-checked. A property missing from the JSON arrives as null and is handed to
            // the same check. Order does not matter, because no setter reads another setting.
            MINIMUM_SELECTION_LENGTH_FOR_APPBUSY = mINIMUM_SELECTION_LENGTH_FOR_APPBUSY;
            BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS = bUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS;
            TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS = tIMEOUT_FOR_BUSY_THREAD_FINISHED_MS;
            TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS = tIMEOUT_FOR_BUSY_WINDOW_SHOW_MS;
        }


        /// <summary>
        ///  Constructor.
        /// </summary>
        public BehaviorConstantsSettings()
        {
            // No settings required.
        }

        #endregion Constructors
    }
}
