/*
 * Fixed English texts for status bar, dialog, button, label and option captions.
 */
namespace BriveRa.RES
{
    static public class ControlsTexts
    {
        public const string TXT_STATUSBAR_DEVELOP_CURSOR = "Cur (L;C):";
        public const string TXT_STATUSBAR_DEVELOP_SELECTION = "Sel (L;Chs):";
        public const string TXT_STATUSBAR_ZOOM = "Zoom (%):";
        public const string TXT_STATUSBAR_MODE = "Mode:";

        /// <summary>
        /// Placed between values that share one status bar field.
        /// </summary>
        public const string TXT_STATUSBAR_VALUE_SEPARATOR = "; ";
        public const string TXT_STATUSBAR_MODE_INSERT = "INS";
        public const string TXT_STATUSBAR_MODE_OVERWRITE = "OVR";

        /// <summary>
        /// Unlike the other status captions, this one ends with its own trailing space.
        /// </summary>
        public const string TXT_STATUSBAR_DASHCFG_SELECTION = "Sel (R,Cells): ";

        public const string TXT_BUSY_FORM_TITLE = "Busy";
        public const string TXT_BUSY_TEXT = "Please wait...";

        /// <summary>
        /// These hold a {0} format item, so they suit string.Format.
        /// </summary>
        public const string TXT_STATUS_LABEL_OCCURRENCES_COUNT = "Occurrences found: {0}";
        public const string TXT_STATUS_LABEL_REPLACED_COUNT = "Replacements performed: {0}";

        /// <summary>
        /// Holds a &lt;LINESCOUNT&gt; token rather than a format item, so it needs a string
        /// Replace, not string.Format. The &amp; makes the following letter the access key.
        /// </summary>
        public const string TXT_GOTOLINE_LABEL = "Line &number 1 to <LINESCOUNT>";

        public const string TXT_OPTION_LUA_BINARY = "LUA Binary";
        public const string TXT_OPTION_LUA_CONTROLLER_SN_LOCKED = "Controller S.N. Locked";
        public const string TXT_OPTION_LUA_FREE_FOR_ALL = "Free For All";

        public const string TXT_OPTION_TEXT = "Plain Text";
        public const string TXT_OPTION_CSV_WITHOUT_PADDING = "CSV Without Padding";
        public const string TXT_OPTION_CSV_WITH_PADDING = "CSV With Padding";
        public const string TXT_OPTION_ASC_WITHOUT_PADDING = "ASC Without Padding";
        public const string TXT_OPTION_ASC_WITH_PADDING = "ASC With Padding";

        /// <summary>
        /// In WinForms captions &amp; marks the next letter as the Alt access key, so "&amp;Export"
        /// answers to Alt+E.
        /// </summary>
        public const string TXT_BUTTON_EXPORT = "&Export";
        public const string TXT_BUTTON_ABORT = "&Abort";

        /// <summary>
        /// The UDS and J1939 labels both use &amp;1, so they share an access key.
        /// </summary>
        public const string TXT_LABEL_TABLE_PIDREQUESTS_UDS = "PID Requests UDS (&1)";
        public const string TXT_LABEL_TABLE_PIDREQUESTS_J1939 = "PID Requests J1939 (&1)";
        public const string TXT_LABEL_TABLE_COMPOSITEPIDS = "Composite PIDs (&2)";
        public const string TXT_LABEL_TABLE_GAUGES = "Gauges (&3)";
        public const string TXT_LABEL_TABLE_DASHBOARD = "Dashboard (&4)";
        public const string TXT_LABEL_TEXTBOX_NOTES = "&Notes";
        public const string TXT_LABEL_TABLE_OPTIONS = "&Options";

        /// <summary>
        /// These table names keep the digit in parentheses but have no &amp; access key.
        /// </summary>
        public const string TXT_TABLE_NAME_PIDREQUESTS = "PID Requests (1)";
        public const string TXT_TABLE_NAME_COMPOSITEPIDS = "Composite PIDs (2)";
        public const string TXT_TABLE_NAME_GAUGES = "Gauges (3)";
        public const string TXT_TABLE_NAME_DASHBOARD = "Dashboard (4)";
        public const string TXT_TEXTBOX_NAME_NOTES = "Notes";
        public const string TXT_TABLE_NAME_OPTIONS = "Options";
    }
}
