/*
 * Part of the main form that holds one shared random generator, two private enums numbering the
 * dashboard configurator file commands and the edit and view commands, and several delegate types.
 * The delegate signatures match text output updates, an abort check, a per-thousand progress
 * update and a message box call.
 */
using FastColoredTextBoxNS;
using Microsoft.Win32;
using BriveRa.CANL;
using BriveRa.CTRL;
using BriveRa.RES;
using BriveRa.SETS;
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using static BriveRa.frmMain;

namespace BriveRa
{
    /// <summary>
    ///  Main form of the application.
    /// </summary>
    public partial class frmMain : Form
    {
        #region Definitions

        /// <summary>
        /// Static, so one generator is shared by all frmMain instances. The seed is
        /// DateTime.Now.Ticks narrowed to int, which keeps only the low 32 bits under unchecked
        /// conversion.
        /// </summary>
        private static Random _random = new Random((int)DateTime.Now.Ticks);

        /// <summary>
        ///  Types of file command of the DashboardConfigurator.
        /// </summary>
        private enum DashboardConfiguratorFileCommandEnum
        {
            /// <summary>
            /// Values 0 to 3 cover new and open for documents and libraries under UDS, and 4 to 7
            /// repeat the same four for J1939.
            /// </summary>
            NewDocumentUDS = 0,
            OpenDocumentUDS = 1,
            NewLibraryUDS = 2,
            OpenLibraryUDS = 3,
            NewDocumentJ1939 = 4,
            OpenDocumentJ1939 = 5,
            NewLibraryJ1939 = 6,
            OpenLibraryJ1939 = 7
        }

        /// <summary>
        ///  Types of edit and view commands.
        /// </summary>
        private enum EditAndViewCommandEnum : byte
        {
            /// <summary>
            /// Backed by a byte and starting at 1, so the default value 0 names no command.
            /// </summary>
            Find = 1,
            Replace = 2,
            Undo = 3,
            Redo = 4,
            ToggleInsertReplace = 5,
            Backspace = 6,
            Delete = 7,
            Cut = 8,
            Copy = 9,
            Paste = 10,
            Comment = 11,
            Uncomment = 12,
            IncreaseIndent = 13,
            DecreaseIndent = 14,
            SelectAll = 15,
            SearchReferences = 16,
            SearchReferencesAndUses = 17,
            SendTo = 18,
            IncreaseZoom = 19,
            DecreaseZoom = 20,
            DefaultZoom = 21,
            GoToLine = 22,
            SetBookmark = 23,
            RemoveBookmark = 24,
            NextBookmark = 25,
            PreviousBookmark = 26,
            ClearAllBookmarks = 27
        }

        #endregion Definitions

        #region Delegates

        private delegate void _Compiler_UpdateOutput_Delegate(string text, bool firstClear);

        private delegate bool _CANLogParser_CheckIfAborted_Delegate();

        private delegate void _CANLogParser_UpdateOutput_Delegate(string text, bool firstClear);

        /// <summary>
        /// Progress is an int in thousandths, so 500 means halfway.
        /// </summary>
        private delegate void _CANLogParser_UpdatePerthousand_Delegate(int perthousand);

        /// <summary>
        /// The parameters follow the order of the MessageBox.Show overload that takes owner, text,
        /// caption, buttons and icon.
        /// </summary>
        private delegate void _InvokeMessageBoxShow_Delegate(IWin32Window owner, string message, string title, MessageBoxButtons defaultButtons, MessageBoxIcon icon);

        #endregion Delegates
    }
}
