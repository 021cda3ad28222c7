/*
 * Holds the application's fixed strings: date and hex format patterns, placeholder tokens, window
 * and dialog titles, and message templates. Templates carry tokens such as <FILENAME> or
 * <EXCEPTION> where a runtime value belongs. The token inside a template must be exactly the text
 * of the matching PLACEHOLDER_ constant, and many templates type that token out literally instead
 * of using the constant. Longer messages are built at compile time by joining other constants, so
 * a change to a shared piece such as the error-details block reaches every message made from it.
 */
using System;
using System.Linq;


namespace BriveRa.RES
{
    public static class Texts
    {
        #region Constants


        #region Data type Constants

        public const string TXT_EMAIL_SUPPORT_ADDRESS = "support@vendor.example";

        public const string TXT_EMPTY = "";
        public const string TXT_TAB = "\t";
        /// <summary>
        /// This is the Windows line break, carriage return then line feed; most multi-line
        /// templates below break lines with it.
        /// </summary>
        public const string TXT_CR_LF = "\r\n";

        /// <summary>
        /// Has no separators, so it can go in a file name. Example: 2024-03-05 14:07:09.123 becomes
        /// "20240305140709123" because "HH" is the 24-hour hour.
        /// </summary>
        public const string FORMAT_FILENAME_DATETIME = "yyyyMMddHHmmssfff";
        /// <summary>
        /// In .NET custom formats, '/' and ':' are the culture's date and time separators rather
        /// than literal characters, so the output depends on the culture passed to ToString. With
        /// the invariant culture, a time of 14:07:09.123 ends in "14:07:09:123", with a colon
        /// before the milliseconds as well.
        /// </summary>
        public const string FORMAT_DATETIME = "yyyy/MM/dd - HH:mm:ss:fff"; 
        /// <summary>
        /// When paired with a hex format below, 255 with FORMAT_HEX_04 becomes "0x00FF".
        /// </summary>
        public const string TXT_HEXADECIMAL_NUMBER_PREFIX = "0x";
        public const string TXT_INDENT = "    ";
        /// <summary>
        /// The list prefix is TXT_INDENT followed by "- ".
        /// </summary>
        public const string TXT_LIST_ELEMENT_PREFIX = "    - ";
        /// <summary>
        /// X formats give upper-case hex padded with zeros to the digit count: 10 with X2 is "0A",
        /// and 255 with X4 is "00FF". A value that needs more digits is not cut, so 256 with X2 is
        /// "100". X16 fits a full 64-bit value.
        /// </summary>
        public const string FORMAT_HEX_02 = "X2";
        public const string FORMAT_HEX_04 = "X4";
        public const string FORMAT_HEX_08 = "X8";
        public const string FORMAT_HEX_16 = "X16";

        /// <summary>
        /// Unlike most tokens here, ADDRESS, DETAILS, DATE and GREATER carry no angle brackets, so
        /// a template using them must contain the bare word exactly.
        /// </summary>
        public const string PLACEHOLDER_ADDRESS = "ADDRESS";
        public const string PLACEHOLDER_DETAILS = "DETAILS";
        public const string PLACEHOLDER_DATE = "DATE";
        /// <summary>
        /// These tokens are wrapped in angle brackets. Each template below must contain a token's
        /// value, not its constant name.
        /// </summary>
        public const string PLACEHOLDER_PROCESSNAME = "<PROCESSNAME>";
        public const string PLACEHOLDER_NAME = "<NAME>";
        public const string PLACEHOLDER_FILENAME = "<FILENAME>";
        public const string PLACEHOLDER_FILENUMBER = "<FILENUMBER>";
        public const string PLACEHOLDER_EXCEPTION = "<EXCEPTION>";
        public const string PLACEHOLDER_GREATER = "GREATER";
        public const string PLACEHOLDER_MIN = "<MIN>";
        public const string PLACEHOLDER_MAX = "<MAX>";
        public const string PLACEHOLDER_DEF = "<DEF>";
        public const string PLACEHOLDER_UM = "<UM>";
        public const string PLACEHOLDER_URLORFILENAME = "<URLORFILENAME>";
        public const string PLACEHOLDER_YEAR = "<YEAR>";
        public const string PLACEHOLDER_VERSION = "<VERSION>";
        public const string PLACEHOLDER_COPYRIGHTSYMBOL = "<COPYRIGHSYMBOL>";
        public const string PLACEHOLDER_YEARS = "<YEARS>";
        public const string PLACEHOLDER_COPYRIGHTHOLDER = "<COPYRIGHTHOLDER>";
        public const string PLACEHOLDER_LIST = "<LIST>";
        public const string PLACEHOLDER_COLUMNNAME = "<COLUMNNAME>";
        public const string PLACEHOLDER_TABLESLIST = "<TABLESLIST>";
        public const string PLACEHOLDER_TABLENAME = "<TABLENAME>";
        public const string PLACEHOLDER_RECORDKEY = "<RECORDKEY>";
        public const string PLACEHOLDER_ROWINDEX = "<ROWINDEX>";
        public const string PLACEHOLDER_COLUMNINDEXORNAME = "<COLUMNINDEX>";
        public const string PLACEHOLDER_FIELDNAME = "<FIELDNAME>";
        public const string PLACEHOLDER_VALIDVALUES = "<VALIDVALUES>";
        public const string PLACEHOLDER_KEY = "<KEY>";
        public const string PLACEHOLDER_PROTOCOL = "<PROTOCOL>";
        public const string PLACEHOLDER_PARAMETERNAME = "<PARAMETERNAME>";
        public const string PLACEHOLDER_FUNCTIONNAME = "<FUNCTIONNAME>";
        public const string PLACEHOLDER_LENGTH = "<LENGTH>";
        public const string PLACEHOLDER_LINESCOUNT = "<LINESCOUNT>";

        #endregion


        #region Common Texts

        /// <summary>
        /// The &lt;VERSION&gt; in this text is PLACEHOLDER_VERSION, typed out literally.
        /// </summary>
        public const string TXT_PRODUCT_VERSION = "Version: <VERSION>";

        public const string TXT_NEW_FILE_NAME_PREFIX = "New ";
        /// <summary>
        /// This template begins with TXT_NEW_FILE_NAME_PREFIX. With file number 3 it becomes "New
        /// 3", which still starts with the prefix, so the two must change together.
        /// </summary>
        public const string TXT_NEW_FILE_NAME = "New <FILENUMBER>";

        #endregion

        #endregion


        #region Texts
        public const string MSG_TITLE_APPLICATION = "BriveRa";
        public const string MSG_TITLE_UNHANDLEDEXCEPTION = "Unhandled Exception";
        public const string MSG_TITLE_DEVELOPMENT = "Development";
        public const string MSG_TITLE_DASHBOARDCONFIGURATOR = "Dashboard";
        public const string MSG_TITLE_X_DASHBOARDPROJECT = "Dashboard Project";
        public const string MSG_TITLE_UDS_DASHBOARDPROJECT = "UDS Dashboard Project";
        public const string MSG_TITLE_J1939_DASHBOARDPROJECT = "J1939 Dashboard Project";
        public const string MSG_TITLE_UDS_PIDS_LIBRARY = "UDS PIDs Library";
        public const string MSG_TITLE_J1939_PIDS_LIBRARY = "J1939 PIDs Library";
        public const string MSG_TITLE_GAUGES_LIBRARY = "Gauge Library";
        public const string MSG_TITLE_COMPILER = "Compiler";
        public const string MSG_TITLE_CANLOGPARSER = "CAN Log Parser";
        public const string MSG_TITLE_SETTINGS = "Settings";
        public const string MSG_TITLE_HELP = "Help";

        /// <summary>
        /// A title plus a suffix gives a dialog title: MSG_TITLE_DEVELOPMENT + SUFFIX_SAVE is
        /// "Development - Save", the same text as DIALOG_TITLE_DEVELOPMENT_SAVE. Each fixed
        /// DIALOG_TITLE_ string repeats such a result, so renaming a title means editing those
        /// strings too.
        /// </summary>
        public const string SUFFIX_SELECT_INPUT         = " - Select Input";
        public const string SUFFIX_SELECT_OUTPUT        = " - Select Output";
        public const string SUFFIX_SELECT_DEVICE_INFO_FILE = " - Select Device Info File";
        public const string SUFFIX_SAVE                 = " - Save";
        public const string SUFFIX_OPEN                 = " - Open";
        public const string SUFFIX_EXPORT               = " - Export";
        public const string DIALOG_TITLE_DEVELOPMENT_SAVE = "Development - Save";
        public const string DIALOG_TITLE_DEVELOPMENT_OPEN = "Development - Open";
        public const string DIALOG_TITLE_UDS_DASHBOARDPROJECT_SAVE = "UDS Dashboard Project - Save";
        public const string DIALOG_TITLE_J1939_DASHBOARDPROJECT_SAVE = "J1939 Dashboard Project - Save";
        public const string DIALOG_TITLE_UDS_DASHBOARDPROJECT_OPEN = "UDS Dashboard Project - Open";
        public const string DIALOG_TITLE_J1939_DASHBOARDPROJECT_OPEN = "J1939 Dashboard Project - Open";
        public const string DIALOG_TITLE_UDS_DASHBOARDPROJECT_EXPORT = "UDS Dashboard Project - Export";
        public const string DIALOG_TITLE_J1939_DASHBOARDPROJECT_EXPORT = "J1939 Dashboard Project - Export";
        public const string DIALOG_TITLE_UDS_PIDS_LIBRARY_SAVE = "UDS PIDs Library - Save";
        public const string DIALOG_TITLE_J1939_PIDS_LIBRARY_SAVE = "J1939 PIDs Library - Save";
        public const string DIALOG_TITLE_UDS_PIDS_LIBRARY_OPEN = "UDS PIDs Library - Open";
        public const string DIALOG_TITLE_J1939_PIDS_LIBRARY_OPEN = "J1939 PIDs Library - Open";
        public const string DIALOG_TITLE_GAUGES_LIBRARY_SAVE = "Gauge Library - Save";
        public const string DIALOG_TITLE_GAUGES_LIBRARY_OPEN = "Gauge Library - Open";

        public const string MSG_FEATURE_NOT_YET_AVAILABLE       = "Feature not available yet.";
        public const string MSG_FEATURE_NOT_YET_DEVELOPED       = "Feature not yet developed.";

        /// <summary>
        /// Both templates put &lt;LIST&gt; on its own line after a CR LF.
        /// </summary>
        public const string MSG_FILES_ALREADY_OPEN = "The following files are already open:\r\n<LIST>";
        public const string MSG_FILES_NOT_OPEN_FOR_BAD_EXT = "The following files have an invalid extension and will not be opened:\r\n<LIST>";
        public const string MSG_FILES_NOT_SAVE_FOR_BAD_EXT = "The file '<FILENAME>' has an invalid extension and cannot be saved!";
        /// <summary>
        /// TXT_CR_LF splits the two sentences onto separate lines.
        /// </summary>
        public const string MSG_FIND_JUMP_TO_START_OR_END_DOCUMENT = "Search has reached the end in this direction." + TXT_CR_LF +
                                                                     "It will continue from the other side of the document.";
        public const string MSG_UNABLE_TO_SEND_ROWS             = "Unable to send requested rows to target document." + "\n" +
                                                                  "The following tables do not have enough space:" + PLACEHOLDER_TABLESLIST;
        public const string MSG_INFO_EXPORT_DASHBOARD_SCRIPT_NONE = "Nothing to export!";
        public const string MSG_INFO_EXPORT_DASHBOARD_SCRIPT_OK   = "Dashboard Script export Successful.";
        /// <summary>
        /// The &lt;LENGTH&gt; here is PLACEHOLDER_LENGTH, typed out literally.
        /// </summary>
        public const string MSG_INFO_SELECTED_TEXT_TOO_LONG       = "The selected text is too long, only the first <LENGTH> characters are used!";
        public const string MSG_TEXT_ALREADY_RUNNING            = "Instance already running.";
        /// <summary>
        /// This warning spans three lines.
        /// </summary>
        public const string MSG_TEXT_WARNING_TABPAGE_ADDED      = "The tab has been added." + TXT_CR_LF +
                                                                  "This is of the native type TabPage but should be of a custom type (TabPageBase or TabFilePage)." + TXT_CR_LF +
                                                                  "If necessary you can change its type in the *.Designer file, or you can remove it and add it via code.";
        public const string MSG_TEXT_WARNING_FILES_NOT_FOUND = "Files not found:";
        public const string MSG_TEXT_WARNING_FILES_NOT_OPENED = "Files not opened:";
        public const string MSG_TEXT_WARNING_FILES_ALREADY_OPENED = "Files already opened:";

        /// <summary>
        /// The two line breaks leave a blank line before "Error details:", and the final break puts
        /// whatever follows on a line of its own. It is private and serves only to build the public
        /// messages below.
        /// </summary>
        private const string _TEXT_ERROR_DETAILS          = TXT_CR_LF + TXT_CR_LF + "Error details:" + TXT_CR_LF;
        private const string _TEXT_INVALID_VALUE_EXCLAMATION = "Invalid value!"; 
        /// <summary>
        /// Expanded, this reads: the failure line naming &lt;FILENAME&gt;, a blank line, "Error
        /// details:", the &lt;EXCEPTION&gt; token, a blank line, and then the closing sentence.
        /// Both tokens need values before display.
        /// </summary>
        public const string MSG_TEXT_ERROR_WRITING_SETTINGS     = "Writing settings file '<FILENAME>' failed!" + _TEXT_ERROR_DETAILS +
                                                                  PLACEHOLDER_EXCEPTION + TXT_CR_LF + TXT_CR_LF +
                                                                  "The next time you run it, the default settings will be used.";
        /// <summary>
        /// This has the same shape as the writing message; only the first and last sentences
        /// differ.
        /// </summary>
        public const string MSG_TEXT_ERROR_READING_SETTINGS     = "Reading settings file '<FILENAME>' failed!" + _TEXT_ERROR_DETAILS +
                                                                  PLACEHOLDER_EXCEPTION + TXT_CR_LF + TXT_CR_LF +
                                                                  "The default settings will be used.";
        /// <summary>
        /// This reads "Invalid value!", then a blank line, then the exception token.
        /// </summary>
        public const string MSG_TEXT_ERROR_CELL_GENERIC_VALUE_INVALID     = _TEXT_INVALID_VALUE_EXCLAMATION + TXT_CR_LF + TXT_CR_LF + PLACEHOLDER_EXCEPTION;
        public const string MSG_TEXT_ERROR_ROW_NOT_ENABLED      = "The line cannot be enabled," + TXT_CR_LF +
                                                                  "one or more keys are deactivated!";
        /// <summary>
        /// The file messages share one shape: a headline naming &lt;FILENAME&gt;, then the
        /// error-details block, then &lt;EXCEPTION&gt;, with no closing sentence.
        /// </summary>
        public const string MSG_TEXT_ERROR_READING_FILE         = "Failed to read file '<FILENAME>'!" + _TEXT_ERROR_DETAILS +
                                                                  PLACEHOLDER_EXCEPTION;
        public const string MSG_TEXT_ERROR_DESERIALIZATION_FILE = "Deserialization of file '<FILENAME>' failed!" + _TEXT_ERROR_DETAILS +
                                                                  PLACEHOLDER_EXCEPTION;
        public const string MSG_TEXT_ERROR_SERIALIZATION_FILE   = "Serialization of file '<FILENAME>' failed!" + _TEXT_ERROR_DETAILS +
                                                                  PLACEHOLDER_EXCEPTION;
        public const string MSG_TEXT_ERROR_WRITING_FILE         = "Failed to write file '<FILENAME>'!" + _TEXT_ERROR_DETAILS +
                                                                  PLACEHOLDER_EXCEPTION;
        /// <summary>
        /// This message has no token. The '+' pieces are joined at compile time, and the last two
        /// join with no line break into one sentence.
        /// </summary>
        public const string MSG_TEXT_ERROR_COMPILER_LOAD_LIBRARY_FAILED = "Unable to load 'ElroLinLIB.dll'." + 
                                                                          TXT_CR_LF + TXT_CR_LF + 
                                                                          "If the error persists make sure the file exists along side"
                                    + " the main program executable and your system is x64.";

        /// <summary>
        /// This uses &lt;URLORFILENAME&gt; rather than &lt;FILENAME&gt;, so it needs its own
        /// replacement token.
        /// </summary>
        public const string MSG_TEXT_ERROR_PROCESS_START_FAILED = "Opening of '<URLORFILENAME>' failed!" + _TEXT_ERROR_DETAILS +
                                                                  PLACEHOLDER_EXCEPTION;
        /// <summary>
        /// These two messages follow the error-details shape with only the exception token, and
        /// name no file.
        /// </summary>
        public const string MSG_TEXT_ERROR_CONNEC_OR_RECEPT_TO_CLIENT_FAILED = "Connection or reception from client failed!!" + _TEXT_ERROR_DETAILS +
                                                                               PLACEHOLDER_EXCEPTION;
        public const string MSG_TEXT_ERROR_CONNEC_OR_SEND_TO_SERVER_FAILED = "Connection or send to main instance failed!" + _TEXT_ERROR_DETAILS +
                                                                             PLACEHOLDER_EXCEPTION;
        public const string MSG_TEXT_ERROR_UNABLE_QUEUE_GET_DOC_PATH = "Unable to get documents to open from queue!";
        /// <summary>
        /// Here &lt;FILENAME&gt; sits mid-sentence without quotes, unlike the error messages above.
        /// </summary>
        public const string MSG_TEXT_QUESTION_CLOSE_FILE_MODIFIED   = "The <FILENAME> file has been modified, close it without saving the changes?";
        public const string MSG_TEXT_QUESTION_SIMULATE_ERROR_WRITE_DETAILS = "Simulating an error writing the file with the details?";
        /// <summary>
        /// After the CR LF, the second line starts with four spaces.
        /// </summary>
        public const string MSG_TEXT_QUESTION_PREPARE_EMAIL_ERROR_TO_SUPPORT = "Prepare the email with the error details" + TXT_CR_LF +
                                                                               "    to be sent to the support?";
        public const string MSG_TEXT_QUESTION_CONFIRM_DELETION_ALL_BOOKMARKS = "Delete all bookmarks?";
        public const string MSG_TEXT_QUESTION_CONFIRM_SET_PARAMETERS_TO_DEFAULT = "Reset these parameters to default values?";
        #endregion
    }
}
