/*
 * Sets up the main form: the constructor owner-draws the main tabs, hooks the settings reset
 * event, stores the start-up arguments and the queue of documents to open, and starts a timer
 * whose tick handler services that queue. The menu items for the Development and Dashboard
 * Configurator menus and the status-strip labels are created as fields. _setupEnvironmentStatus
 * rebuilds the status strip for whichever main tab is selected and then calls _updateStatusBar.
 * That call has the active document panel refresh its values, or blanks the value labels when no
 * document tab is open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Collections.Concurrent;
using System.IO;

using BriveRa.DEV;
using BriveRa.PID;
using BriveRa.CTRL;
using BriveRa.DIALOG;
using System.Text.Json;

namespace BriveRa
{
    public partial class frmMain : Form
    {
        #region >-- FIELD --------------------------------------------------------------------------------------------------
        /// <summary>
        /// Path of the settings file; it starts empty until it is assigned elsewhere.
        /// </summary>
        private string _settigsFFN = String.Empty;
        /// <summary>
        /// Windows-1252 single-byte code page, fixed for the form's lifetime because the field is
        /// readonly.
        /// </summary>
        private readonly Encoding _fileEncoding = Encoding.GetEncoding(1252);
        /// <summary>
        /// Per-editor document lists, one for dashboard configurator documents and one for
        /// development documents; both start empty rather than null, so they can be enumerated
        /// before any document is opened.
        /// </summary>
        private List<PID_DashboardConfigurator> _dashboardConfiguratorDocumentList = new List<PID_DashboardConfigurator>();
        private List<DEV_Development> _developmentDocumentList = new List<DEV_Development>();
        #endregion >-- FIELD -----------------------------------------------------------------------------------------------
        #region >-- CONSTRUCTORS&DESTRUCTOR ---------------------------------------------------------------------------------
        //
        // METHOD MUST BE INVOKED BEFORE CreateControl; THUS >> IN CONSTRUCTOR AFTER InitializeComponent 
        //
        public frmMain(string[] args, ConcurrentQueue<string> fifoDocumentsToOpen)
        {
            // InitializeComponent must run first, because every control touched below (tabMain,
            // setBriveRaSettings, fppCompiler, fppCANLogParser) is created inside it and would
            // still be null before it.
            InitializeComponent();

            // With OwnerDrawFixed the TabControl gives every tab header the same size and raises
            // DrawItem for each one, so _tabMain_DrawItem must paint the header text itself.
            tabMain.DrawMode = TabDrawMode.OwnerDrawFixed;
            tabMain.DrawItem += _tabMain_DrawItem;

            // Subscribes through SettingsPanel's own delegate type, so
            // setBriveRaSettings_SetToDefault must match the SetToDefaultClickEvent signature.
            setBriveRaSettings.SetToDefaultClick += new SettingsPanel.SetToDefaultClickEvent(setBriveRaSettings_SetToDefault);

            // Captions shown by the compiler and CAN log parser panels.
            fppCompiler.AmbientTitle = "Compiler";
            fppCANLogParser.AmbientTitle = "CAN Log Parser";

            // The arguments and the queue are only stored here; the work on them happens later,
            // once the timer ticks.
            _args = args;
            // A ConcurrentQueue lets other threads enqueue file names while the UI thread dequeues
            // them without extra locking.
            _fifoDocumentsToOpen = fifoDocumentsToOpen;
            // The unqualified Timer resolves to System.Windows.Forms.Timer, so its Tick runs on
            // the UI thread and may touch controls directly.
            _timerDocumentsToOpen = new Timer();
            // Interval is in milliseconds.
            _timerDocumentsToOpen.Interval = TIMER_TO_OPEN_DOCUMENT_INTERVAL;
            _timerDocumentsToOpen.Tick += _timerDocumentsToOpen_Tick;
            // Starting in the constructor is enough: the Windows Forms timer only delivers ticks
            // through the message loop, so the first tick arrives after the form has begun
            // running.
            _timerDocumentsToOpen.Start();

            // The busy dialog is built once here with this form passed in, so later long
            // operations can reuse the same instance.
            _formBusy = new frmBusy(this, "Busy", "Please wait...");
            
        }
        /// <summary>
        /// Standard Windows Forms dispose pattern: managed resources are released only when
        /// disposing is true, that is, when called from Dispose() and not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is the designer's container and can be null when the designer added
            // nothing to it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call must still run in both cases so the window handle and the Form's own
            // resources are released.
            base.Dispose(disposing);
        }
        #endregion >-- CONSTRUCTORS&DESTRUCTOR ------------------------------------------------------------------------------
        #region >-- Development -------------------------------------------------------------------------------------------
        #region >-- '[0]File' --------------------------------------------------------------------------------------------
        /// <summary>
        /// These menu objects are field initializers, so they exist before the constructor body and
        /// InitializeComponent run; their text, shortcuts and handlers are not set here. The
        /// bracketed numbers mark the menu and its item groups.
        /// </summary>
        MenuStrip mstEmptyMenu = new MenuStrip();
        // [0]
        ToolStripMenuItem smiDevelopmentFile = new ToolStripMenuItem();
        // [00]
        ToolStripMenuItem smiDevelopmentFileNew = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentFileOpen = new ToolStripMenuItem();
        // [01]
        ToolStripMenuItem smiDevelopmentFileSave = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentFileSaveAs = new ToolStripMenuItem();
        // [02]
        ToolStripMenuItem smiDevelopmentFileClose = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentFileCloseAll = new ToolStripMenuItem();


        #endregion >-- '[0]File' -----------------------------------------------------------------------------------------
        #region >-- '[1]Edit' --------------------------------------------------------------------------------------------
        // [1]
        ToolStripMenuItem smiDevelopmentEdit = new ToolStripMenuItem();
        // [00]
        ToolStripMenuItem smiDevelopmentEditFind = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentEditReplace = new ToolStripMenuItem();
        // [01]
        ToolStripMenuItem smiDevelopmentEditUndo = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentEditRedo = new ToolStripMenuItem();
        // [02]
        ToolStripMenuItem smiDevelopmentEditToggleInsertReplaceMode = new ToolStripMenuItem();
        // [03]
        ToolStripMenuItem smiDevelopmentEditBackspace = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentEditDelete = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentEditCut = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentEditCopy = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentEditPaste = new ToolStripMenuItem();
        // [04]
        ToolStripMenuItem smiDevelopmentEditComment = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentEditUncomment = new ToolStripMenuItem();
        // [05]
        ToolStripMenuItem smiDevelopmentEditIncreaseIndent = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentEditDecreaseIndent = new ToolStripMenuItem();
        // [06]
        ToolStripMenuItem smiDevelopmentEditSelectAll = new ToolStripMenuItem();
        #endregion >-- '[1]Edit' -----------------------------------------------------------------------------------------
        #region >-- '[2]View' --------------------------------------------------------------------------------------------
        // [2]
        ToolStripMenuItem smiDevelopmentView = new ToolStripMenuItem();
        // [00]
        ToolStripMenuItem smiDevelopmentViewIncreaseZoom = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentViewDecreaseZoom = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentViewDefaultZoom = new ToolStripMenuItem();
        // [01]
        ToolStripMenuItem smiDevelopmentViewGoToLine = new ToolStripMenuItem();
        // [02]
        ToolStripMenuItem smiDevelopmentViewSetBookmark = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentViewRemoveBookmark = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentViewNextBookmark = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentViewPreviousBookmark = new ToolStripMenuItem();
        ToolStripMenuItem smiDevelopmentViewClearAllBookmarks = new ToolStripMenuItem();
        #endregion >-- '[2]View' -----------------------------------------------------------------------------------------
        #endregion >-- Development ----------------------------------------------------------------------------------------
        #region >-- Dashboard Configurator -----------------------------------------------------------------------------------
        #region >-- '[0]File' --------------------------------------------------------------------------------------------
        // [0]
        ToolStripMenuItem smiDashboardConfiguratorFile = new ToolStripMenuItem();
        // [00]
        ToolStripMenuItem smiDashboardConfiguratorFileNewDashboardProject = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileNewDashboardProjectUDS = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileNewDashboardProjectJ1939 = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileOpenDashboardProject = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileOpenDashboardProjectUDS = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileOpenDashboardProjectJ1939 = new ToolStripMenuItem();
        // [01]
        ToolStripMenuItem smiDashboardConfiguratorFileNewPIDsLibrary = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileNewPIDsLibraryUDS = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileNewPIDsLibraryJ1939 = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileOpenPIDsLibrary = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileOpenPIDsLibraryUDS = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileOpenPIDsLibraryJ1939 = new ToolStripMenuItem();
        // [02]
        ToolStripMenuItem smiDashboardConfiguratorFileNewGaugesLibrary = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileOpenGaugesLibrary = new ToolStripMenuItem();
        // [03]
        ToolStripMenuItem smiDashboardConfiguratorFileSave = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileSaveAs = new ToolStripMenuItem();
        // [04]
        ToolStripMenuItem smiDashboardConfiguratorFileExportDashboardProject = new ToolStripMenuItem();
        // [05]
        ToolStripMenuItem smiDashboardConfiguratorFileClose = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorFileCloseAll = new ToolStripMenuItem();

        #endregion >-- '[0]File' -----------------------------------------------------------------------------------------
        #region >-- '[1]Edit' --------------------------------------------------------------------------------------------
        // [1]
        ToolStripMenuItem smiDashboardConfiguratorEdit = new ToolStripMenuItem();
        // [00]
        ToolStripMenuItem smiDashboardConfiguratorEditFind = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorEditReplace = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorEditFindReferences = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorEditFindReferencesAndUses = new ToolStripMenuItem();
        // [01]
        ToolStripSeparator smiDashboardConfiguratorEditSeparatorPreUndoRedo = new ToolStripSeparator();
        ToolStripMenuItem smiDashboardConfiguratorEditUndo = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorEditRedo = new ToolStripMenuItem();
        // [03]
        ToolStripMenuItem smiDashboardConfiguratorEditDelete = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorEditCut = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorEditCopy = new ToolStripMenuItem();
        ToolStripMenuItem smiDashboardConfiguratorEditPaste = new ToolStripMenuItem();
        // [06]
        ToolStripMenuItem smiDashboardConfiguratorEditSelectAll = new ToolStripMenuItem();
        // [07]
        ToolStripMenuItem smiDashboardConfiguratorEditSendTo = new ToolStripMenuItem();
        #endregion >-- '[1]Edit' -----------------------------------------------------------------------------------------
        #region >-- '[9]DEBUG' -------------------------------------------------------------------------------------------
        // [9]
        ToolStripMenuItem smiDashboardConfiguratorDEBUG = new ToolStripMenuItem();
        // [00]
        ToolStripMenuItem smiDashboardConfiguratorDEBUGCreateFullDocument = new ToolStripMenuItem();
        // [01]
        ToolStripMenuItem smiDashboardConfiguratorDEBUGUnhandledException = new ToolStripMenuItem();
        #endregion >-- '[9]DEBUG' ----------------------------------------------------------------------------------------
        #endregion >-- Dashboard Configurator -------------------------------------------------------------------------------
        #region >-- '[Status Line]' --------------------------------------------------------------------------------------
        /// <summary>
        /// Four right-aligned separators shared by both status layouts. Each one is named after its
        /// field through nameof, so a lookup by Name matches the field name.
        /// </summary>
        ToolStripSeparator _tssStatusInfSeparator1 = new ToolStripSeparator() { Name = nameof(_tssStatusInfSeparator1), Alignment = ToolStripItemAlignment.Right };
        ToolStripSeparator _tssStatusInfSeparator2 = new ToolStripSeparator() { Name = nameof(_tssStatusInfSeparator2), Alignment = ToolStripItemAlignment.Right };
        ToolStripSeparator _tssStatusInfSeparator3 = new ToolStripSeparator() { Name = nameof(_tssStatusInfSeparator3), Alignment = ToolStripItemAlignment.Right };
        ToolStripSeparator _tssStatusInfSeparator4 = new ToolStripSeparator() { Name = nameof(_tssStatusInfSeparator4), Alignment = ToolStripItemAlignment.Right };
        #region >-- Basic -------------------------------------------------------------------------------------------------
        /// <summary>
        /// With Spring = true this label takes all the free width of the StatusStrip, which pushes
        /// every item added after it to the right edge.
        /// </summary>
        ToolStripStatusLabel _lblStatusLeftToFillPad = new ToolStripStatusLabel() { Name = nameof(_lblStatusLeftToFillPad), Spring = true }; // IT'S AN OBJECT SEPARATOR; IT MUST BE TREATED AS AN OBJECT
        #endregion >-- Basic ----------------------------------------------------------------------------------------------
        #region >-- Development -----------------------------------------------------------------------------------------
        /// <summary>
        /// Each "Fix" label holds a constant caption and sits just before its matching "Val" label,
        /// which carries the changing value.
        /// </summary>
        ToolStripStatusLabel _lblStatusDevelopCurFix = new ToolStripStatusLabel() { Name = nameof(_lblStatusDevelopCurFix), Text = "Cur (L;C):" };
        /// <summary>
        /// With AutoSize false and a fixed 112-pixel width, the value label does not resize as its
        /// text changes, so the labels to its right stay in place.
        /// </summary>
        ToolStripStatusLabel _lblStatusDevelopCurVal = new ToolStripStatusLabel() { Name = nameof(_lblStatusDevelopCurVal), Text = "", AutoSize = false, Width = 112, Alignment = ToolStripItemAlignment.Right, TextAlign = ContentAlignment.MiddleLeft };
        ToolStripStatusLabel _lblStatusDevelopSelFix = new ToolStripStatusLabel() { Name = nameof(_lblStatusDevelopSelFix), Text = "Sel (L;Chs):" };
        ToolStripStatusLabel _lblStatusDevelopSelVal = new ToolStripStatusLabel() { Name = nameof(_lblStatusDevelopSelVal), Text = "", AutoSize = false, Width = 112, Alignment = ToolStripItemAlignment.Right, TextAlign = ContentAlignment.MiddleLeft };
        ToolStripStatusLabel _lblStatusDevelopZomFix = new ToolStripStatusLabel() { Name = nameof(_lblStatusDevelopZomFix), Text = "Zoom (%):" };
        /// <summary>
        /// The zoom and mode values use a narrower fixed width of 32 pixels.
        /// </summary>
        ToolStripStatusLabel _lblStatusDevelopZomVal = new ToolStripStatusLabel() { Name = nameof(_lblStatusDevelopZomVal), Text = "", AutoSize = false, Width = 32, Alignment = ToolStripItemAlignment.Right, TextAlign = ContentAlignment.MiddleLeft };
        ToolStripStatusLabel _lblStatusDevelopModFix = new ToolStripStatusLabel() { Name = nameof(_lblStatusDevelopModFix), Text = "Mode:" };
        ToolStripStatusLabel _lblStatusDevelopModVal = new ToolStripStatusLabel() { Name = nameof(_lblStatusDevelopModVal), Text = "", AutoSize = false, Width = 32, Alignment = ToolStripItemAlignment.Right, TextAlign = ContentAlignment.MiddleLeft };
        #endregion >-- Development --------------------------------------------------------------------------------------
        #region >-- Dashboard Configurator --------------------------------------------------------------------------------
        /// <summary>
        /// The dashboard configurator layout has only this selection pair.
        /// </summary>
        ToolStripStatusLabel _lblStatusDashCfgSelFix = new ToolStripStatusLabel() { Name = nameof(_lblStatusDashCfgSelFix), Text = "Sel (R,Cells): " };
        ToolStripStatusLabel _lblStatusDashCfgSelVal = new ToolStripStatusLabel() { Name = nameof(_lblStatusDashCfgSelVal), Text = "", AutoSize = false, Width = 112, Alignment = ToolStripItemAlignment.Right, TextAlign = ContentAlignment.MiddleLeft };
        #endregion >-- Dashboard Configurator -----------------------------------------------------------------------------
        #region >-- '[Status Line] Functions' ---------------------------------------------------------------------------
        /// <summary>
        /// Refreshes the status values for the selected main tab. For a main tab other than
        /// Development or DashboardConfigurator it does nothing.
        /// </summary>
        void _updateStatusBar()
        {
            // The selected index is compared with the FORM_CONTENT values cast to int, so those
            // enum values must match the order of the pages in tabMain.
            if (tabMain.SelectedIndex == (int)FORM_CONTENT.Development)
            {
                if (tfcDevelopment.SelectedTab != null)
                {
                    // The panel is expected to be the first control of the selected document tab.
                    // A tab with no controls makes Controls[0] throw, and a first control of
                    // another type makes the direct cast throw instead of yielding null.
                    var currentDevelopmentPanel = (DevelopmentPanel)tfcDevelopment.SelectedTab.Controls[0];
                    if (currentDevelopmentPanel != null)
                    {
                        // Producing the values is left to the panel; this form only triggers the
                        // refresh.
                        currentDevelopmentPanel.InvokeStatusInfosUpdate();
                    }
                }
                else
                {
                    // When no document tab is open, the four value labels are blanked so the
                    // values of a closed document do not remain; the captions stay.
                    _lblStatusDevelopCurVal.Text = string.Empty;
                    _lblStatusDevelopSelVal.Text = string.Empty;
                    _lblStatusDevelopZomVal.Text = string.Empty;
                    _lblStatusDevelopModVal.Text = string.Empty;
                }
            }
            else if (tabMain.SelectedIndex == (int)FORM_CONTENT.DashboardConfigurator)
            {
                // Same pattern as the Development branch, using a DashboardConfiguratorPanel as
                // the first control of each tab.
                if (tfcDashboardConfigurator.SelectedTab != null)
                {
                    var currentDashboardConfiguratorPanel = (DashboardConfiguratorPanel)tfcDashboardConfigurator.SelectedTab.Controls[0];
                    if (currentDashboardConfiguratorPanel != null)
                    {
                        currentDashboardConfiguratorPanel.InvokeStatusInfosUpdate();
                    }
                }
                else
                {
                    // Only one value label exists in this layout, so only it is cleared.
                    _lblStatusDashCfgSelVal.Text = string.Empty;
                }
            }
        }
        /// <summary>
        /// Rebuilds the status strip for the selected main tab, then fills in its values. It reuses
        /// the same label and separator objects each time instead of creating new ones.
        /// </summary>
        void _setupEnvironmentStatus()
        {
            // Clearing first removes the previous layout. Because the separators and the spacer
            // are shared, they must be detached before being added again.
            stsStatus.Items.Clear();
            if (tabMain.SelectedIndex == (int)FORM_CONTENT.Development)
            {
                // Add order sets the left-to-right order: spacer, then one separator, caption and
                // value per item, giving 13 items for Development (1 + 4 × 3).
                stsStatus.Items.Add(_lblStatusLeftToFillPad);                                           // dummy, left (with Spring = true) to spread status informations on the right
                stsStatus.Items.Add(_tssStatusInfSeparator1);
                stsStatus.Items.Add(_lblStatusDevelopCurFix);                                           // statusInf 1 [cursor position L;C]
                stsStatus.Items.Add(_lblStatusDevelopCurVal);
                stsStatus.Items.Add(_tssStatusInfSeparator2);
                stsStatus.Items.Add(_lblStatusDevelopSelFix);                                           // statusInf 2 [selection line;size]
                stsStatus.Items.Add(_lblStatusDevelopSelVal);
                stsStatus.Items.Add(_tssStatusInfSeparator3);
                stsStatus.Items.Add(_lblStatusDevelopZomFix);                                           // statusInf 3 [zoom scale]
                stsStatus.Items.Add(_lblStatusDevelopZomVal);
                stsStatus.Items.Add(_tssStatusInfSeparator4);
                stsStatus.Items.Add(_lblStatusDevelopModFix);                                           // statusInf 4 [INS;OVR]
                stsStatus.Items.Add(_lblStatusDevelopModVal);
            }
            else if (tabMain.SelectedIndex == (int)FORM_CONTENT.DashboardConfigurator)
            {
                // The dashboard layout yields 4 items: spacer, separator, caption and value. For
                // any other main tab the strip is left empty.
                stsStatus.Items.Add(_lblStatusLeftToFillPad);                                           // dummy, left (with Spring = true) to spread status informations on the right
                stsStatus.Items.Add(_tssStatusInfSeparator1);
                stsStatus.Items.Add(_lblStatusDashCfgSelFix);                                           // statusInf 1 [selection line;size]
                stsStatus.Items.Add(_lblStatusDashCfgSelVal);
            }
            // Called last so the values match the newly built layout; calling it before the Add
            // calls would refresh labels that are not yet shown.
            _updateStatusBar();
        }
        #endregion >-- '[Status Line] Functions' ----------------------------------------------------------------------
        #endregion >-- '[Status Line]' -----------------------------------------------------------------------------------
    }

}
