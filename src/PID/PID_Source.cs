using System;
using System.Text.Json.Serialization; // For [JsonIgnore] and [JsonConstructor]


namespace BriveRa.PID
{
    /// <summary>
    /// 3.2.0.0 New class with String for 'ID' and U32 'Version' number for future proofing backwards compatibility after changes to ID property.
    /// PID_Source derived class; to hold single source items (value/string/item) with a version number independent of class body.
    /// </summary>
    public class PID_Source
    {
        #region ---------- Source IDs ----------

        public const String ID_DISABLED_DEPRECATED = "<Disabled>";
        public const String ID_EMPTY = "";
        public const String ID_ECU_DEPRECATED = "{ECU}";
        public const String ID_ECU = "ECU";
        public const String ID_CONTROLLER_DEVICE_TEMPERATURE = "Temp";
        public const String ID_CONTROLLER_DEVICE_VOLT = "Volt";
        public const String ID_EXHAUST_GAS_TEMPERATURE_EXTERNAL = "EGTE";
        public const String ID_EXHAUST_GAS_TEMPERATURE_INTERNAL = "EGTI";
        public const String ID_CONST = "Constant";
        #endregion

        #region ---------- Property (2) ----------

        public UInt32 Version // To track any big changes to class body or ID string.
        {
            get { return _version; }
        }
        /// <summary>
        /// Set from CLASS_VERSION_001_FIRST; there is no setter, so Version is fixed for each
        /// instance and is serialized as read-only.
        /// </summary>
        private UInt32 _version = CLASS_VERSION_001_FIRST; // Static during operation but only in the scopr of this assemblies older version, so not 'const float'.
        
        
        /// <summary>
        /// The setter does no validation; PID_RequestUDS.Source checks any value against the key
        /// list.
        /// </summary>
        public String ID // MUST BE NULL or ""or deprecated values to be an option.
        {
            get
            {
                return _id;
            }
            set
            {
                    _id = value;
            }
        }
        private String _id;
        #endregion

        #region ---------- Constructor (2) ----------

        /// <summary>
        /// Constructor 1.
        /// Empty constructor HAS to be public and without parameters, too!
        /// </summary>
        public PID_Source()
        {
            _id = "";
        }

        // As with the initial declaration for ID, following are for future proofing of backwards compatibility for update of setter behaviors.
        private const UInt32 CLASS_VERSION_001_FIRST = 1; // Static during operation but only in the scopr of this assemblies older version, so not 'const float'.

        /// <summary>
        /// Bump this to a new CLASS_VERSION_XXX constant when the meaning of ID changes.
        /// </summary>
        private const UInt32 CLASS_VERSION_CURRENT = CLASS_VERSION_001_FIRST; // Must correspond to the last-added CLASS_VERSION_XXX...

        /// <summary>
        /// Used to intialize a PID_Source object instance from a value... Do not remove; this is required for the '[JsonConstructor]' to work!.
        /// </summary>
        [JsonConstructor]
        public PID_Source(String id)
        {
            // A null id is stored as is, unlike the parameterless constructor, which stores "".
            _id = id;
        }
        #endregion
    }
}
