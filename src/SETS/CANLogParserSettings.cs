/*
 * Keeps the CAN log parser's last source path, last destination path and selected option so they
 * can be saved as JSON. The path setters turn null into an empty string. The option setter
 * replaces a null option, or one whose Value is null, with the first entry of a new
 * CANL_OptionList. The JSON constructor assigns through those setters. The bool constructor
 * instead builds default paths under the document root, creates the folders and sets a "Plain
 * Text" option directly. The private parameterless constructor leaves all three fields null.
 */
using System;
using System.ComponentModel;
using System.Text.Json.Serialization;
using BriveRa.CANL;
using BriveRa.RES;

namespace BriveRa.SETS
{
    /// <summary>
    ///  Settings for CAN log parer.
    /// </summary>
    public class CANLogParserSettings
    {
        #region Fields

        /// <summary>
        /// As in BehaviorConstantsSettings, a readonly field behind a get-only Version, so every
        /// instance reports 1.
        /// </summary>
        private readonly uint? _VERSION_FIRST = 1;
        private string _lastCANLogParserSourcePath;
        private string _lastCANLogParserDestinationPath;
        private CANL_Option _canLogParserOption;

        #endregion Fields

        #region Properties

        /// <summary>
        ///  Settings version. Not editable.
        /// </summary>
        [Browsable(false)]
        public uint? Version
        {
            get { return _VERSION_FIRST; }
        }


        /// <summary>
        /// Hidden from property grids but still public and settable, so it is persisted as JSON.
        /// </summary>
        [Browsable(false)]
        public string LastCANLogParserSourcePath
        {
            get
            {
                return _lastCANLogParserSourcePath;
            }
            set
            {
                // A null from JSON or a caller becomes string.Empty, so after any assignment the
                // getter does not yield null; only the private constructor leaves the field null.
                if (value == null)
                {
                    _lastCANLogParserSourcePath = string.Empty;
                }
                else
                {
                    _lastCANLogParserSourcePath = value;
                }
            }
        }

        [Browsable(false)]
        public string LastCANLogParserDestinationPath
        {
            get
            {
                return _lastCANLogParserDestinationPath;
            }
            set
            {
                // Same null-to-empty rule as the source path.
                if (value == null)
                {
                    _lastCANLogParserDestinationPath = string.Empty;
                }
                else
                {
                    _lastCANLogParserDestinationPath = value;
                }
            }
        }

        [Browsable(false)]
        public CANL_Option CANLogParserOption
        {
            get
            {
                return _canLogParserOption;
            }
            set
            {
                // Both the option and its Value are tested. Because || short-circuits, value.Value
                // is only read when value itself is not null.
                if ((value == null) || (value.Value == null))
                {
                    CANL_OptionList cANL_OptionList = new CANL_OptionList();
                    // A fresh list is built just to take its first element, cast to CANL_Option,
                    // so the list must hold at least one entry for this fallback to work.
                    _canLogParserOption = (CANL_Option)cANL_OptionList[0];
                }
                else
                {
                    _canLogParserOption = value;
                }
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        ///  Set paths to default value.
        /// </summary>
        /// <param name="portable"></param>
        private void _setDefaultPaths(bool portable)
        {
            // Get the document folder path and set the editor folder default.
            string docPath = BriveRa.RES.Paths.GetDocumentRootPath(portable);

            // Configure source path file.
            _lastCANLogParserSourcePath = System.IO.Path.Combine(docPath, Resource.Culture01_Settings_020, Resource.Culture01_Settings_040);

            // Configure destination path file.
            _lastCANLogParserDestinationPath = System.IO.Path.Combine(docPath, Resource.Culture01_Settings_020, Resource.Culture01_Settings_040);

            // Create if needed the folders.
            BriveRa.RES.Paths.PossibleFolderCreation(_lastCANLogParserSourcePath);
            // Source and destination are combined from the same resource strings, so both start as
            // the same path under the document root chosen by the portable flag. Each path is then
            // handed to the folder-creation helper.
            BriveRa.RES.Paths.PossibleFolderCreation(_lastCANLogParserDestinationPath);
        }

        #endregion Methods

        #region Constructors

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="version"></param>
        /// <param name="lastCANLogParserSourcePath"></param>
        [JsonConstructor]
        public CANLogParserSettings(uint? version, string lastCANLogParserSourcePath, string lastCANLogParserDestinationPath, CANL_Option canLogParserOption)
        {
            // Assign the correct values.
            LastCANLogParserSourcePath = lastCANLogParserSourcePath;
            // Each argument passes through its property setter, so nulls coming from missing JSON
            // fields are replaced rather than stored.
            LastCANLogParserDestinationPath = lastCANLogParserDestinationPath;
            CANLogParserOption = canLogParserOption;
        }

        /// <summary>
        ///  Constructor.
        /// </summary>
        /// <param name="isPortable"></param>
        public CANLogParserSettings(bool isPortable)
        {
            // Configure paths.
            _setDefaultPaths(isPortable);
            // Assigned to the field directly, bypassing the setter, with value 0 typed as uint.
            _canLogParserOption = new CANL_Option("Plain Text", (uint)0, typeof(uint));
        }

        /// <summary>
        ///  Constructor.
        /// </summary>
        private CANLogParserSettings()
        {
            // No default settings.
        }

        #endregion Constructors
    }
}
