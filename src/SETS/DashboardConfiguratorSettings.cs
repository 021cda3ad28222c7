using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text.Json.Serialization;
using BriveRa.RES;

namespace BriveRa.SETS
{
    /// <summary>
    /// Dashboard Configurator Settings version 1.
    /// </summary>
    public class DashboardConfiguratorSettings
    {
        /// <summary>
        /// Fixed at 1. The version argument of the JSON constructor is ignored.
        /// </summary>
        private readonly uint? _VERSION_FIRST = 1; // settings version

        private string _lastDashboardProjectUDSPath;
        private string _lastDashboardProjectJ1939Path;

        private string _lastPIDsLibraryUDSPath;
        private string _lastPIDsLibraryJ1939Path;
        private string _lastGaugesLibraryPath;

        private string _lastDashboardProjectExportPath;

        private FindReplaceSettings _findAndReplaceSettings;
        private DialogSettings _sendToDialogSettings;

        /// <summary>
        /// Settings version.
        /// </summary>
        [Browsable(false)]
        public uint? Version => _VERSION_FIRST;

        /// <summary>
        /// Last dashboard project UDS path.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string LastDashboardProjectUDSPath
        {
            get { return _lastDashboardProjectUDSPath; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _lastDashboardProjectUDSPath = string.Empty;

                    return;
                }

                _lastDashboardProjectUDSPath = value;
            }
        }

        /// <summary>
        /// Last dashboard project J1939 path.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string LastDashboardProjectJ1939Path
        {
            get { return _lastDashboardProjectJ1939Path; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _lastDashboardProjectJ1939Path = string.Empty;

                    return;
                }

                _lastDashboardProjectJ1939Path = value;
            }
        }

        /// <summary>
        /// Last PIDs library UDS path.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string LastPIDsLibraryUDSPath
        {
            get { return _lastPIDsLibraryUDSPath; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _lastPIDsLibraryUDSPath = string.Empty;

                    return;
                }

                _lastPIDsLibraryUDSPath = value;
            }
        }

        /// <summary>
        /// Last PIDs library J1939 path.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string LastPIDsLibraryJ1939Path
        {
            get { return _lastPIDsLibraryJ1939Path; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _lastPIDsLibraryJ1939Path = string.Empty;

                    return;
                }

                _lastPIDsLibraryJ1939Path = value;
            }
        }

        /// <summary>
        /// Last gauges library path.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string LastGaugesLibraryPath
        {
            get { return _lastGaugesLibraryPath; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _lastGaugesLibraryPath = string.Empty;

                    return;
                }

                _lastGaugesLibraryPath = value;
            }
        }

        /// <summary>
        /// Last dashboard project export path.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string LastDashboardProjectExportPath
        {
            get { return _lastDashboardProjectExportPath; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _lastDashboardProjectExportPath = string.Empty;

                    return;
                }

                _lastDashboardProjectExportPath = value;
            }
        }

        /// <summary>
        /// Find and replace settings.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public FindReplaceSettings FindAndReplaceSettings
        {
            get { return _findAndReplaceSettings; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _findAndReplaceSettings = new FindReplaceSettings(true);

                    return;
                }

                _findAndReplaceSettings = value;
            }
        }

        /// <summary>
        /// Send to dialog settings.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public DialogSettings SendToDialogSettings
        {
            get { return _sendToDialogSettings; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    // The fallback size 320 x 200 must match the one in the bool constructor, so a
                    // null value and a fresh object give the same dialog.
                    _sendToDialogSettings = new DialogSettings(new Point(0, 0), new Size(320, 200), DialogSettings.DialogWindowState.Normal);

                    return;
                }

                // A non-null value is checked against the main window's screen. It is replaced by
                // the 320 x 200 Normal default if it would not be visible there.
                _sendToDialogSettings = DialogSettings.GetVisibleDialogSettings(value, 320, 200, DialogSettings.DialogWindowState.Normal);
            }
        }

        /// <summary>
        /// Sets the six default paths under the document root, all ending in filename.ext. The
        /// gauges library sits in the parent folder of the two PIDs library folders.
        /// </summary>
        private void _setDefaultPaths(bool portable)
        {
            // The portable flag selects which document root is used.
            string documentRoot = Paths.GetDocumentRootPath(portable);

            // dashboard project path UDS
            _lastDashboardProjectUDSPath = Path.Combine(documentRoot, "Dashboard\\Projects\\UDS", "filename.ext");

            // dashboard project path J1939
            _lastDashboardProjectJ1939Path = Path.Combine(documentRoot, "Dashboard\\Projects\\J1939", "filename.ext");

            // PIDs library path UDS
            _lastPIDsLibraryUDSPath = Path.Combine(documentRoot, "Dashboard\\Libraries\\UDS", "filename.ext");

            // PIDs library path J1939
            _lastPIDsLibraryJ1939Path = Path.Combine(documentRoot, "Dashboard\\Libraries\\J1939", "filename.ext");

            // gauges library path
            _lastGaugesLibraryPath = Path.Combine(documentRoot, "Dashboard\\Libraries", "filename.ext");

            // dashboard export path
            _lastDashboardProjectExportPath = Path.Combine(documentRoot, "Dashboard\\Exported", "filename.ext");

            // create directories
            Paths.PossibleFolderCreation(this.LastDashboardProjectUDSPath);
            // Folders are created from the full paths after every field is set. Calls for paths
            // that share a folder, such as the Libraries subtree, run one after another.
            Paths.PossibleFolderCreation(this.LastDashboardProjectJ1939Path);

            Paths.PossibleFolderCreation(this.LastPIDsLibraryUDSPath);
            Paths.PossibleFolderCreation(this.LastPIDsLibraryJ1939Path);
            Paths.PossibleFolderCreation(this.LastGaugesLibraryPath);

            Paths.PossibleFolderCreation(this.LastDashboardProjectExportPath);
        }

        #region constructors

        /// <summary>
        /// Construct dashboard configurator settings internally from json deserialization.<br/><c><see cref="Version"/> <paramref name="version"/> :</c> version type, will be changed if needed.<br/>
        /// <c><see cref="LastDashboardProjectUDSPath"/> <paramref name="lastDashboardProjectUDSPath"/> :</c> last dashboard project UDS path.<br/><c><see cref="LastDashboardProjectJ1939Path"/> <paramref name="lastDashboardProjectJ1939Path"/> :</c> last dashboard project J1939 path.<br/><c><see cref="LastPIDsLibraryUDSPath"/> <paramref name="lastPIDsLibraryUDSPath"/> :</c> last PIDs library UDS path.<br/><c><see cref="LastPIDsLibraryJ1939Path"/> <paramref name="lastPIDsLibraryJ1939Path"/> :</c> last PIDs library J1939 path.<br/><c><see cref="LastGaugesLibraryPath"/> <paramref name="lastGaugesLibraryPath"/> :</c> last gauges library path.<br/><c><see cref="LastDashboardProjectExportPath"/> <paramref name="lastDashboardProjectExportPath"/> :</c> last dashboard project export path.<br/><c><see cref="FindAndReplaceSettings"/> <paramref name="findAndReplaceSettings"/> :</c> find and replace settings.<br/><c><see cref="SendToDialogSettings"/> <paramref name="sendToDialogSettings"/> :</c> send to dialog settings.
        /// </summary>
        [JsonConstructor]
        public DashboardConfiguratorSettings(uint? version, string lastDashboardProjectUDSPath, string lastDashboardProjectJ1939Path, string lastPIDsLibraryUDSPath, string lastPIDsLibraryJ1939Path, string lastGaugesLibraryPath, string lastDashboardProjectExportPath, FindReplaceSettings findAndReplaceSettings, DialogSettings sendToDialogSettings)
        {
            // constructor properties setter propagation
            LastDashboardProjectUDSPath = lastDashboardProjectUDSPath;
            // The properties are assigned instead of the fields, so null JSON values become empty
            // strings or defaults. The dialog value is also checked against the current screen.
            LastDashboardProjectJ1939Path = lastDashboardProjectJ1939Path;
            LastPIDsLibraryUDSPath = lastPIDsLibraryUDSPath;
            LastPIDsLibraryJ1939Path = lastPIDsLibraryJ1939Path;
            LastGaugesLibraryPath = lastGaugesLibraryPath;
            LastDashboardProjectExportPath = lastDashboardProjectExportPath;
            // A missing find/replace block becomes settings with the search area option turned on,
            // the same as in the bool constructor.
            FindAndReplaceSettings = findAndReplaceSettings;
            SendToDialogSettings = sendToDialogSettings;
        }

        /// <summary>
        /// Constructor with set of parameters.<br/><c><paramref name="isPortable"/> :</c> portable setting - required to determine exact default path for folder operations.
        /// </summary>
        public DashboardConfiguratorSettings(bool isPortable)
        {
            // set unoptional default paths
            _setDefaultPaths(isPortable);

            // find and replace settings
            _findAndReplaceSettings = new FindReplaceSettings(true);

            // send to
            _sendToDialogSettings = new DialogSettings(new Point(0, 0), new Size(320, 200), DialogSettings.DialogWindowState.Normal);
        }

        /// <summary>
        /// Hide explicit default constructor.
        /// </summary>
        private DashboardConfiguratorSettings()
        {
            return;
        }

        #endregion
    }
}
