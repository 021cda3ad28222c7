using System.ComponentModel;
using System.IO;
using System.Text.Json.Serialization;
using BriveRa.CMP;
using BriveRa.RES;

namespace BriveRa.SETS
{
    /// <summary>
    /// Compiler Settings version 1.
    /// </summary>
    public class CompilerSettings
    {
        /// <summary>
        /// Fixed at 1. The JSON constructor accepts a version argument but never stores it, so a
        /// loaded object always reports this value.
        /// </summary>
        private readonly uint? _VERSION_FIRST = 1; // settings version

        private string _lastCompilerSourcePath;
        private string _lastDeviceInfoFilePath;
        private string _lastCompilerDestinationPath;

        /// <summary>
        /// This initializer runs before every constructor, including the private one, so the option
        /// has a value even before the JSON constructor assigns one.
        /// </summary>
        private CMP_Option _compilerOption = new CMP_Option("LUA Binary", uint.MinValue, typeof(uint));

        private string _controllerSN;

        /// <summary>
        /// Settings version.
        /// </summary>
        [Browsable(false)]
        public uint? Version => _VERSION_FIRST;

        /// <summary>
        /// Last compiler source path.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string LastCompilerSourcePath
        {
            // The setter turns null into an empty string, so after either public constructor this
            // getter returns a string and never null.
            get { return _lastCompilerSourcePath; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _lastCompilerSourcePath = string.Empty;

                    return;
                }

                _lastCompilerSourcePath = value;
            }
        }

        /// <summary>
        /// Last device info file path.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string LastDeviceInfoFilePath
        {
            get { return _lastDeviceInfoFilePath; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _lastDeviceInfoFilePath = string.Empty;

                    return;
                }

                _lastDeviceInfoFilePath = value;
            }
        }

        /// <summary>
        /// Last compiler destination path.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string LastCompilerDestinationPath
        {
            get { return _lastCompilerDestinationPath; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _lastCompilerDestinationPath = string.Empty;

                    return;
                }

                _lastCompilerDestinationPath = value;
            }
        }

        /// <summary>
        /// Compiler option.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public CMP_Option CompilerOption
        {
            get { return _compilerOption; }
            set
            {
                // setter - null check
                if (value is null || value.Value is null)
                {
                    // A null option, or one whose Value is null, is replaced by the first entry of
                    // a newly built option list. The previous value is not kept.
                    CMP_OptionList LIST = new CMP_OptionList();
                    _compilerOption = (CMP_Option)LIST[0];

                    return;
                }

                _compilerOption = value;
            }
        }

        /// <summary>
        /// Controller SN.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string ControllerSN
        {
            get { return _controllerSN; }
            set
            {
                if (value is null)
                {
                    _controllerSN = string.Empty;

                    return;
                }

                _controllerSN = value;
            }
        }

        /// <summary>
        /// Builds the default paths under the document root. Each path ends in the fixed name
        /// filename.ext, and only its folder part is created on disk.
        /// </summary>
        private void _setDefaultPaths(bool portable)
        {
            // The portable flag selects which document root is used, so it decides where every
            // default folder is placed.
            string documentRoot = Paths.GetDocumentRootPath(portable);

            // compile source
            _lastCompilerSourcePath = Path.Combine(documentRoot, "Compiler", "filename.ext");

            // device info file path
            _lastDeviceInfoFilePath = Path.Combine(documentRoot, "Compiler\\DeviceInfo", "filename.ext");

            // compile destination
            _lastCompilerDestinationPath = Path.Combine(documentRoot, "Compiler", "filename.ext");

            // create directories
            Paths.PossibleFolderCreation(LastCompilerSourcePath);
            // Folders are created from the finished paths, so the fields above must be assigned
            // first. The source and destination paths share the Compiler folder.
            Paths.PossibleFolderCreation(LastDeviceInfoFilePath);
            Paths.PossibleFolderCreation(LastCompilerDestinationPath);
        }

        /// <summary>
        /// Construct compiler settings internally from json deserialization.<br/><c><see cref="Version"/> <paramref name="version"/> :</c> version type, will be changed if needed.<br/><c><see cref="LastCompilerSourcePath"/> <paramref name="lastCompilerSourcePath"/> :</c> last compiler source path.<br/><c><see cref="LastDeviceInfoFilePath"/> <paramref name="lastDeviceInfoFilePath"/> :</c> device info file path.<br/><c><see cref="LastCompilerDestinationPath"/> <paramref name="lastCompilerDestinationPath"/> :</c> last compiler destination path.<br/><c><see cref="CompilerOption"/> <paramref name="compilerOption"/> :</c> compiler option.<br/><c><see cref="ControllerSN"/> <paramref name="controllerSN"/> :</c> controller SN.
        /// </summary>
        [JsonConstructor]
        public CompilerSettings(uint? version, string lastCompilerSourcePath, string lastDeviceInfoFilePath, string lastCompilerDestinationPath, CMP_Option compilerOption, string controllerSN)
        {
            // constructor properties setter propagation
            LastCompilerSourcePath = lastCompilerSourcePath;
            // The properties are assigned instead of the fields so that null or missing JSON
            // values go through the null handling. Only the bool constructor creates folders; this
            // one never touches the file system.
            LastDeviceInfoFilePath = lastDeviceInfoFilePath;
            LastCompilerDestinationPath = lastCompilerDestinationPath;
            CompilerOption = compilerOption;
            ControllerSN = controllerSN;
        }

        /// <summary>
        /// Constructor with set of parameters.<br/><c><paramref name="isPortable"/> :</c> portable setting - required to determine exact default path for folder operations.
        /// </summary>
        public CompilerSettings(bool isPortable)
        {
            // set unoptional default paths
            _setDefaultPaths(isPortable);

            // default option
            _compilerOption = new CMP_Option("LUA Binary", uint.MinValue, typeof(uint));

            // controller info
            _controllerSN = string.Empty;
        }

        /// <summary>
        /// Hide explicit default constructor.
        /// </summary>
        private CompilerSettings()
        {
            return;
        }
    }
}
