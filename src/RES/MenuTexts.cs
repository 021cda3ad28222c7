/*
 * Holds the fixed captions for the WinForms tabs and menus together with the Keys values bound to
 * them, grouped by tab and menu. Each caption puts '&' before the letter that becomes its
 * underlined access key. Close All and Cut put the '&' on a later letter because Close and Copy
 * already take C. Each shortcut joins modifier flags (Control, Shift, Alt) with one key code
 * through bitwise OR. Some shortcuts are built from the numeric values of the Keys enum rather
 * than from named keys. Where the default key name would read poorly, a separate
 * TXT_SHORTCUT_DISPLAY_ string gives the text to show beside the item. Being const, every value is
 * copied into each compiled caller, so a change only takes effect once those callers are rebuilt.
 */
using System.Windows.Forms;


namespace BriveRa.RES
{
    public static class MenuTexts
    {
        #region Main Tab

        /// <summary>
        /// The number in brackets is the digit of the Ctrl+digit shortcut that the matching
        /// SHORTCUT_MAINTAB_ constant below works out to. In TXT_MAINTAB_SHORTCUT, '#' stands for
        /// that digit.
        /// </summary>
        public const string TXT_MAINTAB_HELP = "Help (1)";
        public const string TXT_MAINTAB_DEVELOPMENT = "Development (2)";
        public const string TXT_MAINTAB_DASHBOARDCONFIGURATOR = "Dashboard Configurator (3)";
        public const string TXT_MAINTAB_COMPILER = "Compiler (4)";
        public const string TXT_MAINTAB_CANLOGPARSER = "CAN Log Parser (5)";
        public const string TXT_MAINTAB_SETTINGS = "Settings (6)";

        public const string TXT_MAINTAB_SHORTCUT = "CTRL+(#)";
        /// <summary>
        /// Space (0x20) | ShiftKey (0x10) is 0x30, the key code of Keys.D0, the top-row 0. Adding
        /// LButton (1) gives 0x31, Keys.D1, so this is Ctrl+1. The rest follow the same way:
        /// RButton (2) gives D2, LButton|RButton (3) gives D3, MButton (4) gives D4,
        /// LButton|MButton (5) gives D5, and RButton|MButton (6) gives D6. These match the (1) to
        /// (6) in the tab captions. Space, ShiftKey and the mouse-button names serve here only as
        /// bit patterns, not as keys pressed.
        /// </summary>
        public const Keys SHORTCUT_MAINTAB_HELP                    = Keys.Control | Keys.Space   | Keys.ShiftKey | Keys.LButton;
        public const Keys SHORTCUT_MAINTAB_DEVELOPMENT             = Keys.Control | Keys.Space   | Keys.ShiftKey | Keys.RButton;
        public const Keys SHORTCUT_MAINTAB_DASHBOARDCONFIGURATOR   = Keys.Control | Keys.Space   | Keys.ShiftKey | Keys.LButton | Keys.RButton;
        public const Keys SHORTCUT_MAINTAB_COMPILER                = Keys.Control | Keys.Space   | Keys.ShiftKey | Keys.MButton;
        public const Keys SHORTCUT_MAINTAB_CANLOGPARSER            = Keys.Control | Keys.Space   | Keys.ShiftKey | Keys.LButton | Keys.MButton;
        public const Keys SHORTCUT_MAINTAB_SETTINGS                = Keys.Control | Keys.Space   | Keys.ShiftKey | Keys.RButton | Keys.MButton;

        #endregion


        #region File Menu - Development

        public const string TXT_MENU_FILE = "&File";
        /// <summary>
        /// Each suffix starts with a space so it can follow a verb directly. For example,
        /// "&amp;New" + TXT_MENU_DASHBOARD_PROJECT_SUFFIX gives "&amp;New Dashboard Project", the
        /// same text as TXT_MENU_FILE_NEW_DASHBOARD_PROJECT, so the two must be edited together.
        /// </summary>
        public const string TXT_MENU_DASHBOARD_PROJECT_SUFFIX = " Dashboard Project";
        public const string TXT_MENU_PIDS_LIBRARY_SUFFIX      = " PIDs Library";
        public const string TXT_MENU_GAUGES_LIBRARY_SUFFIX    = " Gauges Library";

        public const string TXT_MENU_FILE_NEW_DEVELOPMENT     = "&New";
        public const string TXT_MENU_FILE_OPEN_DEVELOPMENT    = "&Open...";

        public const string TXT_MENU_FILE_NEW_DASHBOARD_PROJECT     = "&New Dashboard Project";
        /// <summary>
        /// The UDS and J1939 captions are short sub-item texts under a parent caption that names
        /// the document kind. The Open variants end in '...', which by the usual menu convention
        /// marks an item that asks for more input before acting.
        /// </summary>
        public const string TXT_MENU_FILE_NEW_DASHBOARD_PROJECT_UDS = "&UDS";
        public const string TXT_MENU_FILE_NEW_DASHBOARD_PROJECT_J1939 = "&J1939";
        public const string TXT_MENU_FILE_OPEN_DASHBOARD_PROJECT      = "&Open Dashboard Project";
        public const string TXT_MENU_FILE_OPEN_DASHBOARD_PROJECT_UDS = "&UDS...";
        public const string TXT_MENU_FILE_OPEN_DASHBOARD_PROJECT_J1939 = "&J1939...";
        public const string TXT_MENU_FILE_NEW_PIDS_LIBRARY = "&New PIDs Library";
        public const string TXT_MENU_FILE_NEW_PIDS_LIBRARY_UDS = "&UDS";
        public const string TXT_MENU_FILE_NEW_PIDS_LIBRARY_J1939 = "&J1939";
        public const string TXT_MENU_FILE_OPEN_PIDS_LIBRARY = "&Open PIDs Library";
        public const string TXT_MENU_FILE_OPEN_PIDS_LIBRARY_UDS = "&UDS...";
        public const string TXT_MENU_FILE_OPEN_PIDS_LIBRARY_J1939 = "&J1939...";
        public const string TXT_MENU_FILE_NEW_GAUGES_LIBRARY     = "&New Gauges Library";
        public const string TXT_MENU_FILE_OPEN_GAUGES_LIBRARY    = "&Open Gauges Library...";

        public const string TXT_MENU_FILE_SAVE    = "&Save";
        public const string TXT_MENU_FILE_SAVE_AS = "Save &As...";
        public const string TXT_MENU_FILE_EXPORT_DASHBOARD_PROJECT = "&Export Dashboard Project...";

        public const string TXT_MENU_FILE_CLOSE     = "&Close";
        public const string TXT_MENU_FILE_CLOSE_ALL = "C&lose All";

        /// <summary>
        /// These hold the same values as the first chord steps below (Ctrl+N, Ctrl+O); the region
        /// names place them on a different tab.
        /// </summary>
        public const Keys SHORTCUT_DEVELOP_MENU_FILE_NEW  = Keys.Control | Keys.N;
        public const Keys SHORTCUT_DEVELOP_MENU_FILE_OPEN = Keys.Control | Keys.O;
        /// <summary>
        /// Keys.ControlKey is the key code of the Ctrl key itself, as reported in KeyCode when Ctrl
        /// alone goes down or up. Keys.Control is the modifier bit carried in KeyData alongside
        /// another key. The chord steps below use the modifier form.
        /// </summary>
        public const Keys CHORD_DASHCFG_MENU_FILE_DOC_MODIFIER_KEYCODE = Keys.ControlKey;
        /// <summary>
        /// A chord is two presses: an L1 combination, then an L2 combination, and both include
        /// Ctrl. For example, Ctrl+N followed by Ctrl+U is written "Ctrl+N+U" in
        /// CHORD_DASHCFG_MENU_FILE_NEW_DOC_UDS_HOTKEYS.
        /// </summary>
        public const Keys CHORD_DASHCFG_MENU_FILE_NEW_DOC_L1 = Keys.Control | Keys.N;
        public const Keys CHORD_DASHCFG_MENU_FILE_OPEN_DOC_L1 = Keys.Control | Keys.O;
        public const Keys CHORD_DASHCFG_MENU_FILE_DOC_UDS_L2 = Keys.Control | Keys.U;
        public const Keys CHORD_DASHCFG_MENU_FILE_DOC_J1939_L2 = Keys.Control | Keys.J;
        public const Keys CHORD_DASHCFG_MENU_FILE_LIB_MODIFIER_KEYCODE = Keys.ControlKey;
        /// <summary>
        /// The library chords are the document chords with Shift added to both steps. For example,
        /// Ctrl+Shift+O followed by Ctrl+Shift+J gives "Ctrl+Shift+O+J".
        /// </summary>
        public const Keys CHORD_DASHCFG_MENU_FILE_NEW_LIB_L1 = Keys.Control | Keys.Shift | Keys.N;
        public const Keys CHORD_DASHCFG_MENU_FILE_OPEN_LIB_L1 = Keys.Control | Keys.Shift | Keys.O;
        public const Keys CHORD_DASHCFG_MENU_FILE_LIB_UDS_L2 = Keys.Control | Keys.Shift | Keys.U;
        public const Keys CHORD_DASHCFG_MENU_FILE_LIB_J1939_L2 = Keys.Control | Keys.Shift | Keys.J;
        /// <summary>
        /// The gauges library uses a single step with Alt instead of a chord, matching its single
        /// New and Open captions with no UDS or J1939 split.
        /// </summary>
        public const Keys SHORTCUT_MENU_FILE_NEW_GAUGES_LIBRARY  = Keys.Control | Keys.Alt | Keys.N;
        public const Keys SHORTCUT_MENU_FILE_OPEN_GAUGES_LIBRARY = Keys.Control | Keys.Alt | Keys.O;

        public const Keys SHORTCUT_MENU_FILE_SAVE    = Keys.Control | Keys.S;
        public const Keys SHORTCUT_MENU_FILE_SAVE_AS = Keys.Control | Keys.Shift | Keys.S;
        public const Keys SHORTCUT_MENU_FILE_EXPORT  = Keys.Control | Keys.E;

        public const Keys SHORTCUT_MENU_FILE_CLOSE     = Keys.Control | Keys.W;
        public const Keys SHORTCUT_MENU_FILE_CLOSE_ALL = Keys.Control | Keys.Shift | Keys.W;

        /// <summary>
        /// These texts describe each chord, because one Keys value holds only one combination and
        /// cannot express two presses. Each string must stay in step with the L1 and L2 pair it
        /// names.
        /// </summary>
        public const string CHORD_DASHCFG_MENU_FILE_NEW_DOC_UDS_HOTKEYS  = "Ctrl+N+U";
        public const string CHORD_DASHCFG_MENU_FILE_NEW_DOC_J1939_HOTKEYS = "Ctrl+N+J";
        public const string CHORD_DASHCFG_MENU_FILE_NEW_LIB_UDS_HOTKEYS  = "Ctrl+Shift+N+U";
        public const string CHORD_DASHCFG_MENU_FILE_NEW_LIB_J1939_HOTKEYS = "Ctrl+Shift+N+J";
        public const string CHORD_DASHCFG_MENU_FILE_OPEN_DOC_UDS_HOTKEYS  = "Ctrl+O+U";
        public const string CHORD_DASHCFG_MENU_FILE_OPEN_DOC_J1939_HOTKEYS = "Ctrl+O+J";
        public const string CHORD_DASHCFG_MENU_FILE_OPEN_LIB_UDS_HOTKEYS  = "Ctrl+Shift+O+U";
        public const string CHORD_DASHCFG_MENU_FILE_OPEN_LIB_J1939_HOTKEYS = "Ctrl+Shift+O+J";

        #endregion


        #region Edit Menu - Development

        public const string TXT_MENU_EDIT = "&Edit";

        public const string TXT_MENU_EDIT_FIND        = "&Find...";
        public const string TXT_MENU_EDIT_REPLACE     = "&Replace...";
        public const string TXT_MENU_EDIT_FIND_REFERENCES = "Find &References";
        public const string TXT_MENU_EDIT_FIND_REFERENCES_AND_USES = "Find References and &Uses";

        public const string TXT_MENU_EDIT_UNDO        = "&Undo";
        public const string TXT_MENU_EDIT_REDO        = "&Redo";
        public const string TXT_MENU_EDIT_TOGGLE_INSERT_REPLACE_MODE = "Insert/Replace &Mode";
        public const string TXT_MENU_EDIT_BACKSPACE   = "&Backspace";
        public const string TXT_MENU_EDIT_DELETE      = "&Delete";
        public const string TXT_MENU_EDIT_CUT         = "Cu&t";
        public const string TXT_MENU_EDIT_COPY        = "&Copy";
        public const string TXT_MENU_EDIT_PASTE       = "&Paste";
        public const string TXT_MENU_EDIT_COMMENT     = "Co&mment";
        public const string TXT_MENU_EDIT_UNCOMMENT   = "Uncomme&nt";
        public const string TXT_MENU_EDIT_INCREASE_INDENT = "&Increase Indent";
        public const string TXT_MENU_EDIT_DECREASE_INDENT = "&Decrease Indent";
        public const string TXT_MENU_EDIT_SELECT_ALL  = "&Select All";
        public const string TXT_MENU_EDIT_SEND_TO     = "Send &To...";

        /// <summary>
        /// These texts show beside Backspace and Decrease Indent in place of the name the Keys
        /// value would produce.
        /// </summary>
        public const string TXT_SHORTCUT_DISPLAY_MENU_EDIT_BACKSPACE    = "Backspace";
        public const string TXT_SHORTCUT_DISPLAY_MENU_EDIT_DECREASE_INDENT = "Shift+Tab";

        public const Keys SHORTCUT_MENU_EDIT_FIND        = Keys.Control | Keys.F;
        public const Keys SHORTCUT_MENU_EDIT_REPLACE     = Keys.Control | Keys.H;
        public const Keys SHORTCUT_MENU_EDIT_FIND_REFERENCES   = Keys.Control | Keys.R;
        public const Keys SHORTCUT_MENU_EDIT_FIND_REFERENCES_AND_USES = Keys.Control | Keys.U;

        public const Keys SHORTCUT_MENU_EDIT_UNDO = Keys.Control | Keys.Z;
        public const Keys SHORTCUT_MENU_EDIT_REDO = Keys.Control | Keys.Y;
        /// <summary>
        /// Backspace and Delete carry no modifier, so each fires on the bare key.
        /// </summary>
        public const Keys SHORTCUT_MENU_EDIT_BACKSPACE    = Keys.Back;
        public const Keys SHORTCUT_MENU_EDIT_DELETE       = Keys.Delete;
        public const Keys SHORTCUT_MENU_EDIT_CUT          = Keys.Control | Keys.X;
        public const Keys SHORTCUT_MENU_EDIT_COPY         = Keys.Control | Keys.C;
        public const Keys SHORTCUT_MENU_EDIT_PASTE        = Keys.Control | Keys.V;
        public const Keys SHORTCUT_MENU_EDIT_COMMENT      = Keys.Control | Keys.K;
        public const Keys SHORTCUT_MENU_EDIT_UNCOMMENT    = Keys.Control | Keys.Shift | Keys.K;
        /// <summary>
        /// Back (8) | LButton (1) is 9, the value of Keys.Tab. So Increase Indent is Ctrl+Tab and
        /// Decrease Indent is Shift+Tab, the latter matching
        /// TXT_SHORTCUT_DISPLAY_MENU_EDIT_DECREASE_INDENT.
        /// </summary>
        public const Keys SHORTCUT_MENU_EDIT_INCREASE_INDENT = Keys.Control | Keys.Back | Keys.LButton;
        public const Keys SHORTCUT_MENU_EDIT_DECREASE_INDENT = Keys.Shift   | Keys.Back | Keys.LButton;
        /// <summary>
        /// Insert alone, with no modifier, toggles the mode.
        /// </summary>
        public const Keys SHORTCUT_MENU_EDIT_TOGGLE_INSERT_REPLACE_MODE = Keys.Insert;
        public const Keys SHORTCUT_MENU_EDIT_SELECT_ALL   = Keys.Control | Keys.A;
        public const Keys SHORTCUT_MENU_EDIT_SEND_TO      = Keys.Control | Keys.T;

        #endregion


        #region View Menu - Development        

        public const string TXT_MENU_VIEW = "&View";
        public const string TXT_MENU_VIEW_INCREASE_ZOOM = "&Increase Zoom";
        public const string TXT_MENU_VIEW_DECREASE_ZOOM = "&Decrease Zoom";
        public const string TXT_MENU_VIEW_DEFAULT_ZOOM  = "Default &Zoom";
        public const string TXT_MENU_VIEW_GO_TO_LINE    = "&Go To Line...";
        public const string TXT_MENU_VIEW_SET_BOOKMARK  = "&Set Bookmark";
        public const string TXT_MENU_VIEW_REMOVE_BOOKMARK    = "&Remove Bookmark";
        public const string TXT_MENU_VIEW_NEXT_BOOKMARK      = "&Next Bookmark";
        public const string TXT_MENU_VIEW_PREVIOUS_BOOKMARK  = "&Previous Bookmark";
        public const string TXT_MENU_VIEW_CLEAR_ALL_BOOKMARKS = "&Clear All Bookmarks...";

        /// <summary>
        /// Add, Subtract and Divide are the numeric keypad keys, not the main-row + and - keys.
        /// That is why the display strings below say "Num".
        /// </summary>
        public const Keys SHORTCUT_MENU_VIEW_INCREASE_ZOOM = Keys.Control | Keys.Add;
        public const Keys SHORTCUT_MENU_VIEW_DECREASE_ZOOM = Keys.Control | Keys.Subtract;

        public const Keys SHORTCUT_MENU_VIEW_DEFAULT_ZOOM  = Keys.Control | Keys.Divide;
        public const string TXT_SHORTCUT_DISPLAY_MENU_VIEW_INCREASE_ZOOM = "Ctrl+Num +";
        public const string TXT_SHORTCUT_DISPLAY_MENU_VIEW_DECREASE_ZOOM = "Ctrl+Num -";
        public const string TXT_SHORTCUT_DISPLAY_MENU_VIEW_DEFAULT_ZOOM  = "Ctrl+Num /";
        public const Keys SHORTCUT_MENU_VIEW_GO_TO_LINE          = Keys.Control | Keys.G;
        /// <summary>
        /// Set uses Ctrl+B, Remove adds Shift, and Clear All uses Alt instead of Shift.
        /// </summary>
        public const Keys SHORTCUT_MENU_VIEW_SET_BOOKMARK        = Keys.Control | Keys.B;
        public const Keys SHORTCUT_MENU_VIEW_REMOVE_BOOKMARK     = Keys.Control | Keys.Shift | Keys.B;
        /// <summary>
        /// Next and Previous share Ctrl+Alt and differ only in the letter, N or P.
        /// </summary>
        public const Keys SHORTCUT_MENU_VIEW_NEXT_BOOKMARK       = Keys.Control | Keys.Alt   | Keys.N;
        public const Keys SHORTCUT_MENU_VIEW_PREVIOUS_BOOKMARK   = Keys.Control | Keys.Alt   | Keys.P;
        public const Keys SHORTCUT_MENU_VIEW_CLEAR_ALL_BOOKMARKS = Keys.Control | Keys.Alt   | Keys.B;
        #endregion


        #region Debug Menu - Development

        public const string TXT_MENU_DEBUG = "&DEBUG";
        public const string TXT_MENU_DEBUG_CREATE_FULL_DOC_FILE = "Create a full document file...";
        public const string TXT_MENU_DEBUG_SIMULATED_EXCEPTION  = "Simulated exception!";

        /// <summary>
        /// Keys.None is the zero value, so neither debug item has a shortcut.
        /// </summary>
        public const Keys SHORTCUT_MENU_DEBUG_CREATE_FULL_DOC_FILE = Keys.None;
        public const Keys SHORTCUT_MENU_DEBUG_SIMULATED_EXCEPTION  = Keys.None;

        #endregion
    }
}
