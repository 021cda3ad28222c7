using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.Json.Serialization;

namespace BriveRa.SETS
{
    /// <summary>
    /// Find And Replace Settings version 1.
    /// </summary>
    public class FindReplaceSettings
    {
        /// <summary>
        /// Search area used as settings for tables using <see cref="D_Highlight"/> and <see cref="D_ReplaceText"/>.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public enum SearchArea : int
        {
            /// <summary>
            /// These numbers are what appear if the enum is stored as a number. The
            /// JsonStringEnumConverter writes names, so renaming a member breaks existing stored
            /// values.
            /// </summary>
            All = 0,
            OnlyCurrentTable = 1,
            OnlyCurrentColumn = 2
        }

        /// <summary>
        /// Fixed at 1. The version argument of the JSON constructor is ignored.
        /// </summary>
        private readonly uint? _VERSION_FIRST = 1; // settings version

        /// <summary>
        /// Option to enable <see cref="SearchArea"/> for tables using <see cref="D_Highlight"/> and <see cref="D_ReplaceText"/>.
        /// </summary>
        private bool? _enableSearchAreaOption;

        private string _findText = string.Empty;
        private string _replaceText = string.Empty;

        /// <summary>
        /// These defaults apply only to the private constructor. The public constructors set every
        /// field themselves.
        /// </summary>
        private bool? _findBack = false;
        private bool? _caseSensitive = false;
        private bool? _wholeWordOnly = false;

        private DialogSettings _dialogSettings;

        /// <summary>
        /// Possible <see cref="SearchArea"/> for tables using <see cref="D_Highlight"/> and <see cref="D_ReplaceText"/>.
        /// </summary>
        private SearchArea? _findReplaceArea;

        /// <summary>
        /// Settings version.
        /// </summary>
        [Browsable(false)]
        public uint? Version => _VERSION_FIRST;

        /// <summary>
        /// Option to enable <see cref="SearchArea"/> for tables using <see cref="D_Highlight"/> and <see cref="D_ReplaceText"/>.
        /// </summary>
        [Browsable(false)]
        public bool? EnableSearchAreaOption
        {
            get { return _enableSearchAreaOption; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _enableSearchAreaOption = false;

                    return;
                }

                _enableSearchAreaOption = value;
            }
        }

        /// <summary>
        /// Dialog can be set normative (replacement for remembered value in settings).<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public DialogSettings DialogSettings
        {
            get { return _dialogSettings; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    // The ! operator only suppresses a nullable warning; if the option is still
                    // null, reading Value throws. The option must therefore be set before
                    // DialogSettings, as the JSON constructor does.
                    if (_enableSearchAreaOption!.Value)
                    {
                        // With the search area option on, the dialog is 320 x 320; without it, 320
                        // x 226. These sizes must match the bool constructor.
                        _dialogSettings = new DialogSettings(new Point(0, 0), new Size(320, 320), DialogSettings.DialogWindowState.Normal);
                    }
                    else
                    {
                        _dialogSettings = new DialogSettings(new Point(0, 0), new Size(320, 226), DialogSettings.DialogWindowState.Normal);
                    }

                    return;
                }

                // A stored dialog is checked against the screen using the default size that
                // matches the option. A value that is not visible is replaced by that default.
                if (_enableSearchAreaOption!.Value)
                {
                    value = DialogSettings.GetVisibleDialogSettings(value, 320, 320, DialogSettings.DialogWindowState.Normal);
                }
                else
                {
                    value = DialogSettings.GetVisibleDialogSettings(value, 320, 226, DialogSettings.DialogWindowState.Normal);
                }

                _dialogSettings = value;
            }
        }

        /// <summary>
        /// Find what input text box value.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string FindText
        {
            get { return _findText; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _findText = string.Empty;

                    return;
                }

                _findText = value;
            }
        }

        /// <summary>
        /// Replace with input text box value.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public string ReplaceText
        {
            get { return _replaceText; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _replaceText = string.Empty;

                    return;
                }

                _replaceText = value;
            }
        }

        /// <summary>
        /// Find back check box value.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public bool? FindBack
        {
            get { return _findBack; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _findBack = false;

                    return;
                }

                _findBack = value;
            }
        }

        /// <summary>
        /// Case sensitive check box value.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public bool? CaseSensitive
        {
            get { return _caseSensitive; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _caseSensitive = false;

                    return;
                }

                _caseSensitive = value;
            }
        }

        /// <summary>
        /// Whole word only check box value.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public bool? WholeWordOnly
        {
            get { return _wholeWordOnly; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    _wholeWordOnly = false;

                    return;
                }

                _wholeWordOnly = value;
            }
        }

        /// <summary>
        /// Find and replace area.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public SearchArea? FindReplaceArea
        {
            get { return _findReplaceArea; }
            set
            {
                // setter - null check
                if (value is null || !Enum.IsDefined(typeof(SearchArea), value) || !_enableSearchAreaOption!.Value)
                {
                    // set to default, enum is new
                    value = SearchArea.All;
                }

                // When the search area option is off, the area is always All, whatever was stored.
                // Undefined numbers and null also become All.
                _findReplaceArea = value;
            }
        }

        #region constructors

        /// <summary>
        /// Construct find and replace settings internally from json deserialization.<br/><c><see cref="Version"/> <paramref name="version"/> :</c> version type, will be changed if needed.<br/><c><see cref="EnableSearchAreaOption"/> <paramref name="enableSearchAreaOption"/> :</c> option to enable <see cref="SearchArea"/> for tables using <see cref="D_Highlight"/> and <see cref="D_ReplaceText"/>.<br/><c><see cref="DialogSettings"/> <paramref name="dialogSettings"/> :</c> dialog can be set normative (replacement for remembered value in settings).<br/><c><see cref="FindText"/> <paramref name="findText"/> :</c> find what input text box value.<br/><c><see cref="ReplaceText"/> <paramref name="replaceText"/> :</c> replace with input text box value.<br/><c><see cref="FindBack"/> <paramref name="findBack"/> :</c> find back check box value.<br/><c><see cref="CaseSensitive"/> <paramref name="caseSensitive"/> :</c> case sensitive check box value.<br/><c><see cref="WholeWordOnly"/> <paramref name="wholeWordOnly"/> :</c> whole word only check box value.<br/><c><see cref="FindReplaceArea"/> <paramref name="findReplaceArea"/> :</c> find and replace area.
        /// </summary>
        [JsonConstructor]
        public FindReplaceSettings(uint? version, bool? enableSearchAreaOption, DialogSettings dialogSettings, string findText, string replaceText, bool? findBack, bool? caseSensitive, bool? wholeWordOnly, SearchArea? findReplaceArea)
        {
            // constructor properties setter propagation
            EnableSearchAreaOption = enableSearchAreaOption;
            // Order matters: EnableSearchAreaOption must be assigned first, because the
            // DialogSettings and FindReplaceArea setters read it.
            DialogSettings = dialogSettings;
            FindText = findText;
            ReplaceText = replaceText;
            FindBack = findBack;
            CaseSensitive = caseSensitive;
            WholeWordOnly = wholeWordOnly;
            // This runs last so that the area is checked against the option that has already been
            // loaded.
            FindReplaceArea = findReplaceArea;
        }

        /// <summary>
        /// Constructor with set of parameters.<br/><c><paramref name="enableSearchAreaOption"/> :</c> option to enable <see cref="SearchArea"/> for tables using <see cref="D_Highlight"/> and <see cref="D_ReplaceText"/>.<br/><c><paramref name="dialogSettings"/> :</c> dialog can be set normative (replacement for remembered value in settings).<br/><c><paramref name="findText"/> :</c> find what input text box value.<br/><c><paramref name="findBack"/> :</c> find back check box value.<br/><c><paramref name="replaceText"/> :</c> replace with input text box value.<br/><c><paramref name="caseSensitive"/> :</c> case sensitive check box value.<br/><c><paramref name="wholeWordOnly"/> :</c> whole word only check box value.<br/><c><paramref name="findReplaceArea"/> :</c> find and replace area.
        /// </summary>
        public FindReplaceSettings(bool enableSearchAreaOption, DialogSettings dialogSettings, string findText, string replaceText, bool findBack, bool caseSensitive, bool wholeWordOnly, SearchArea findReplaceArea)
        {
            // constructor properties setter propagation
            _enableSearchAreaOption = enableSearchAreaOption;
            // This constructor assigns the fields directly, with no null handling. Null strings or
            // a null dialog passed here are stored as given.
            _dialogSettings = dialogSettings;
            _findText = findText;
            _replaceText = replaceText;
            _findBack = findBack;
            _caseSensitive = caseSensitive;
            _wholeWordOnly = wholeWordOnly;
            _findReplaceArea = findReplaceArea;
        }

        /// <summary>
        /// Constructor with set of parameters.<br/><c><paramref name="enableSearchAreaOption"/> :</c> option to enable <see cref="SearchArea"/> for tables using <see cref="D_Highlight"/> and <see cref="D_ReplaceText"/>.
        /// </summary>
        public FindReplaceSettings(bool enableSearchAreaOption)
        {
            // set default values
            _enableSearchAreaOption = enableSearchAreaOption;

            // match default size depending on search area option
            if (enableSearchAreaOption)
            {
                // The dialog size follows the option, 320 x 320 or 320 x 226, matching the
                // DialogSettings setter fallback.
                _dialogSettings = new DialogSettings(new Point(0, 0), new Size(320, 320), DialogSettings.DialogWindowState.Normal);
            }
            else
            {
                _dialogSettings = new DialogSettings(new Point(0, 0), new Size(320, 226), DialogSettings.DialogWindowState.Normal);
            }

            _findReplaceArea = SearchArea.All;

            _findText = string.Empty;
            _replaceText = string.Empty;
            _findBack = false;
            _caseSensitive = false;
            _wholeWordOnly = false;
        }

        /// <summary>
        /// Hide explicit default constructor.
        /// </summary>
        private FindReplaceSettings()
        {
            return;
        }

        #endregion
    }
}
