using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.Json.Serialization;
using BriveRa.RES;

namespace BriveRa.SETS
{
    /// <summary>
    /// Development Settings version 1.
    /// </summary>
    [DebuggerDisplay("{DevelopmentSettings}")]
    public class DevelopmentSettings
    {
        /// <summary>
        /// Fixed at 1. The version argument of the JSON constructor is ignored.
        /// </summary>
        private readonly uint? _VERSION_FIRST = 1; // settings version

        private string _lastSourcePath = string.Empty;
        /// <summary>
        /// Starts at 100, which matches the DefaultValue attribute and the fallback passed to
        /// CheckRange.
        /// </summary>
        private int? _zoomPercentage = 100;

        private FindReplaceSettings _findAndReplaceSettings;
        private DialogSettings _goToLineDialogSettings;

        /// <summary>
        /// Settings version.
        /// </summary>
        [Browsable(false)]
        public uint? Version => _VERSION_FIRST;

        /// <summary>
        /// Last source path.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string LastSourcePath
        {
            get { return _lastSourcePath; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _lastSourcePath = string.Empty;

                    return;
                }

                _lastSourcePath = value;
            }
        }

        /// <summary>
        /// Zoom percentage of development.<br/><c>Range: <b>{[50 - 300], 100, Step: 10 [%]}</b></c>
        /// </summary>
        [Browsable(true), DisplayName("Zoom Percentage")]
        [DefaultValue(100), Description("Possible range from 50 to 300, default value 100, step 10 [%].")]
        [TypeConverter(typeof(GenericIntTypeConverter))]
        [GenericIntTypeConverter.RangeLimit(50, 300)]
        public int? ZoomPercentage
        {
            get { return _zoomPercentage; }
            set
            {
                // Every value, including null from JSON, goes through CheckRange with limits 50
                // and 300, fallback 100 and step 10. These are the same limits declared in the
                // attributes.
                _zoomPercentage = CheckRanges.CheckRange(value, 50, 300, 100, 10);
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
                    // The search area option is off here, unlike the dashboard settings, so the
                    // default dialog height is 226.
                    _findAndReplaceSettings = new FindReplaceSettings(false);

                    return;
                }

                _findAndReplaceSettings = value;
            }
        }

        /// <summary>
        /// Go to line dialog settings.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public DialogSettings GoToLineDialogSettings
        {
            get { return _goToLineDialogSettings; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    // The fallback size 320 x 128 must match the one in the bool constructor and
                    // the defaults passed to GetVisibleDialogSettings below.
                    _goToLineDialogSettings = new DialogSettings(new Point(0, 0), new Size(320, 128), DialogSettings.DialogWindowState.Normal);

                    return;
                }

                _goToLineDialogSettings = DialogSettings.GetVisibleDialogSettings(value, 320, 128, DialogSettings.DialogWindowState.Normal);
            }
        }

        /// <summary>
        /// Only one default path is built here: Development/filename.ext under the document root.
        /// Its folder is created right away.
        /// </summary>
        private void _setDefaultPaths(bool portable)
        {
            string documentRoot = Paths.GetDocumentRootPath(portable);

            // source path
            _lastSourcePath = Path.Combine(documentRoot, "Development", "filename.ext");

            // create directories
            Paths.PossibleFolderCreation(_lastSourcePath);
        }

        public override string ToString()
        {
            var value = string.Empty;

            return value;
        }

        #region constructors

        /// <summary>
        /// Construct development settings internally from json deserialization.<br/><c><see cref="Version"/> <paramref name="version"/> :</c> version type, will be changed if needed.<br/><c><see cref="LastSourcePath"/> <paramref name="lastSourcePath"/> :</c> last project source path, needed for file operations.<br/><c><see cref="ZoomPercentage"/> <paramref name="zoomPercentage"/> :</c> zoom percentage of development.<br/><c><see cref="FindAndReplaceSettings"/> <paramref name="findAndReplaceSettings"/> :</c> find and replace settings.<br/><c><see cref="GoToLineDialogSettings"/> <paramref name="goToLineDialogSettings"/> :</c> go to line dialog settings.
        /// </summary>
        [JsonConstructor]
        public DevelopmentSettings(uint? version, string lastSourcePath, int? zoomPercentage, FindReplaceSettings findAndReplaceSettings, DialogSettings goToLineDialogSettings)
        {
            // constructor properties setter propagation
            LastSourcePath = lastSourcePath;
            // ZoomPercentage is assigned through its setter, so an out-of-range or missing value
            // from JSON is corrected by CheckRange.
            ZoomPercentage = zoomPercentage;
            FindAndReplaceSettings = findAndReplaceSettings;
            GoToLineDialogSettings = goToLineDialogSettings;
        }

        /// <summary>
        /// Constructor with set of parameters.<br/><c><paramref name="isPortable"/> :</c> portable setting - required to determine exact default path for folder operations.
        /// </summary>
        public DevelopmentSettings(bool isPortable)
        {
            // set unoptional default paths
            _setDefaultPaths(isPortable);

            // find and replace settings
            _findAndReplaceSettings = new FindReplaceSettings(false);

            // go to line dialog settings
            _goToLineDialogSettings = new DialogSettings(new Point(0, 0), new Size(320, 128), DialogSettings.DialogWindowState.Normal);
        }

        /// <summary>
        /// Hide explicit default constructor.
        /// </summary>
        private DevelopmentSettings()
        {
            return;
        }

        #endregion
    }
}
