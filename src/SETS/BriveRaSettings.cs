using BriveRa.RES;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.Json.Serialization;

namespace BriveRa.SETS
{
    /// <summary>
    /// Holds all user options; every section property replaces a null with a default, so after
    /// construction or a load no section is null except through a direct field write.
    /// </summary>
    public class BriveRaSettings
    {
        #region Constants

        // Property categories.
        private const string _CATEGORY_GENERAL = "General";
        private const string _CATEGORY_ENVIRONMENTS = "Environments";

        #endregion Constants

        #region Private variables

        /// <summary>
        /// Reported as Version, so every saved file carries 1; a file without the field gives the
        /// JSON constructor a null, which can mark an older file.
        /// </summary>
        private readonly uint? _VERSION_FIRST = 1;

        private DialogSettings _mainFormDialogSettings;
        private BehaviorConstantsSettings _behaviorConstantsSettings = new BehaviorConstantsSettings();

        private DevelopmentSettings _developmentSettings;
        private DashboardConfiguratorSettings _dashboardConfiguratorSettings;
        private CompilerSettings _compilerSettings;
        private CANLogParserSettings _canLogParserSettings;

        #endregion Private variables

        #region Public properties

        /// <summary>
        /// Version of the options and settings, the value is always _VERSION_FIRST, and it can not be edited.
        /// The CLASS_VERSION_X ensure that this class can read older settings files. In the case of an older settings file, the missing field 'Version' 
        /// will result in a null, so trigger that an old file is read an decisions can be made to be backwards compatible.
        /// </summary>
        [Browsable(false)]
        public uint? Version
        {
            get { return _VERSION_FIRST; }
        }

        /// <summary>
        /// Location and size of the main form.
        /// Nullable not possible, because the json deserializer will just not call any of the constructors...
        /// </summary>
        [Browsable(false)]
        public DialogSettings MainFormDialogSettings
        {
            get { return _mainFormDialogSettings; }
            set
            {
                // A file without this section gives null here; fall back to 800x600 at the origin
                // in the normal state.
                if (value == null)
                {
                    _mainFormDialogSettings = new DialogSettings(new Point(0, 0), new Size(800, 600), DialogSettings.DialogWindowState.Normal);
                }
                else
                {
                    // A stored position or size is passed through GetVisibleDialogSettings with
                    // 800x600 as the fallback size before it is kept.
                    value = DialogSettings.GetVisibleDialogSettings(value, 800, 600, DialogSettings.DialogWindowState.Normal); // 800x600 because that was a reputable size for VS09.
                    _mainFormDialogSettings = value;
                }
            }
        }

        /// <summary>
        /// Behavior constants.
        /// </summary>
        [Browsable(true)]
        [DisplayName("Behavior Constants")]
        [Category(_CATEGORY_GENERAL)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public BehaviorConstantsSettings BehaviorConstantsSettings
        {
            get { return _behaviorConstantsSettings; }
            // Null from an old or partial file becomes a fresh default instance, so callers never
            // have to check for null.
            set { if (value == null) { _behaviorConstantsSettings = new BehaviorConstantsSettings(); } else { _behaviorConstantsSettings = value; } }
        }

        [Browsable(true)]
        [DisplayName("Development")]
        [Category(_CATEGORY_ENVIRONMENTS)]
        [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
        public DevelopmentSettings DevelopmentSettings
        {
            get { return _developmentSettings; }
            // Defaults depend on Globals.IsPortable at the moment of the set, not on the
            // isPortable flag of the other constructor.
            set { if (value == null) { _developmentSettings = new DevelopmentSettings(Globals.IsPortable); } else { _developmentSettings = value; } }
        }

        /// <summary>
        /// Settings for dashboard configurator.
        /// </summary>
        [Browsable(false)]
        public DashboardConfiguratorSettings DashboardConfiguratorSettings
        {
            get { return _dashboardConfiguratorSettings; }
            set { if (value == null) { _dashboardConfiguratorSettings = new DashboardConfiguratorSettings(Globals.IsPortable); } else { _dashboardConfiguratorSettings = value; } }
        }

        /// <summary>
        /// Settings for compiler.
        /// </summary>
        [Browsable(false)]
        public CompilerSettings CompilerSettings
        {
            get { return _compilerSettings; }
            set { if (value == null) { _compilerSettings = new CompilerSettings(Globals.IsPortable); } else { _compilerSettings = value; } }
        }

        /// <summary>
        /// Settings for cAN log parser.
        /// </summary>
        [Browsable(false)]
        public CANLogParserSettings CANLogParserSettings
        {
            get { return _canLogParserSettings; }
            set { if (value == null) { _canLogParserSettings = new CANLogParserSettings(Globals.IsPortable); } else { _canLogParserSettings = value; } }
        }

        #endregion Public properties

        /// <summary>
        /// Limits the reset to default settings to a subset that only includes the PG visable settings, so the settings remaining in the settings file are perserved.
        /// </summary>
        public void SetToDefaultValuesOnlyBrowsableProperties()
        {
            this.BehaviorConstantsSettings = new BehaviorConstantsSettings();

            // Only the zoom is reset, so the other development entries in the settings file keep
            // their values.
            this.DevelopmentSettings.ZoomPercentage = 100;
        }

        #region Public methods

        #region Serialization methods

        /// <summary>
        /// Serializing the SDS to json for use in dashboard controls.
        /// </summary>
        /// <param name="optionValue"></param>
        /// <returns></returns>
        public static System.Text.Json.JsonElement GetUInt32OptionAsJsonElement(object optionValue)
        {
            // Throws InvalidCastException unless optionValue is a boxed uint; a boxed int or long
            // also fails.
            uint temp = (uint)optionValue;
            string serialized = SerializationTools.SerializeClass(temp, typeof(uint));

            // Round trip through text turns the number into a JsonElement that can be stored
            // beside other JSON values.
            System.Text.Json.JsonElement deserializedUInt32 = (System.Text.Json.JsonElement)SerializationTools.DeserializeClass(serialized, typeof(System.Text.Json.JsonElement));

            return deserializedUInt32;
        }

        /// <summary>
        /// Manual encrypt property wiith CompilerSettings.ControllerSN before saving as a "dump" and decrypt it directly hereafter. Because it requires a setter.
        /// </summary>
        public static void Save(BriveRaSettings optionsAndSettings, string fullFileName, out bool serializationException)
        {
            serializationException = false;

            // The serializer writes the live object, so the serial is encrypted in place and the
            // plain value is put back after writing.
            string unprotectes_ControllerSN = optionsAndSettings.CompilerSettings.ControllerSN;
            optionsAndSettings.CompilerSettings.ControllerSN = SettingsCrypto.EncryptString(optionsAndSettings.CompilerSettings.ControllerSN);
            SerializationTools.SerializeClass(optionsAndSettings, typeof(BriveRaSettings), fullFileName, out serializationException);
            // This restore is skipped if the serializer throws, which leaves the in-memory serial
            // encrypted.
            optionsAndSettings.CompilerSettings.ControllerSN = unprotectes_ControllerSN; // Restore.
        }

        /// <summary>
        /// Manual decrypt property wiith CompilerSettings.ControllerSN after loading as a "dump". Because it requires a setter.
        /// </summary>
        public static BriveRaSettings Load(string fullFileName, out bool deserializationException)
        {
            deserializationException = false;

            // A deserialization error is rethrown with deserializationException set. A file that
            // holds only null gives a null result, and the next line then throws.
            BriveRaSettings restored = (BriveRaSettings)SerializationTools.DeserializeClass(fullFileName, typeof(BriveRaSettings), out deserializationException);
            restored.CompilerSettings.ControllerSN = SettingsCrypto.DecryptString(restored.CompilerSettings.ControllerSN);

            return restored;
        }
        #endregion Serialization methods  

        #endregion Public methods

        #region Constructors

        /// <summary>
        /// System.Text.Json matches these parameters to JSON properties by name; version is
        /// accepted but ignored because Version is always 1.
        /// </summary>
        [JsonConstructor]
        public BriveRaSettings(uint? version, DialogSettings mainFormDialogSettings, BehaviorConstantsSettings behaviorConstantsSettings, DevelopmentSettings developmentSettings,
            DashboardConfiguratorSettings dashboardConfiguratorSettings, CompilerSettings compilerSettings, CANLogParserSettings canLogParserSettings)
        {
            // Goes through the property setters so null sections from old files are replaced by
            // defaults.
            MainFormDialogSettings = mainFormDialogSettings;
            BehaviorConstantsSettings = behaviorConstantsSettings;
            DevelopmentSettings = developmentSettings;
            DashboardConfiguratorSettings = dashboardConfiguratorSettings;
            CompilerSettings = compilerSettings;
            CANLogParserSettings = canLogParserSettings;
        }

        public BriveRaSettings(bool isPortable)
        {
            _mainFormDialogSettings = new DialogSettings(new Point(0, 0), new Size(800, 600), DialogSettings.DialogWindowState.Normal);
            _behaviorConstantsSettings = new BehaviorConstantsSettings();            
            _developmentSettings = new DevelopmentSettings(isPortable);
            _dashboardConfiguratorSettings = new DashboardConfiguratorSettings(isPortable);
            _compilerSettings = new CompilerSettings(isPortable);
            _canLogParserSettings = new CANLogParserSettings(isPortable);
        }

        /// <summary>
        /// Private so callers must choose between the JSON constructor and the portable flag.
        /// </summary>
        private BriveRaSettings() { } // Not available, to force the use of constructors with an actual version number.

        #endregion Constructors
    }
}
