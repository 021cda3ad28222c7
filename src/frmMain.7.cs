/*
 * Provides the main window's shared helpers: a busy indicator, beeps, settings loading, and
 * generic open and save dialogs that run a per-document action. It also handles menu enabling,
 * two-key shortcuts, Find/Replace dispatch, background compile and CAN log parse jobs, and help
 * links. Opening and saving go through _GenericFilesOpen and _GenericFilesSave, which wrap each
 * file's action in ApplicationBusy and turn any exception into a message box. Each Dashboard
 * Configurator document is added to _dashboardConfiguratorDocumentList as its tab is added, and
 * _OnOffMenuDashboardConfigurator refreshes the menu after selection changes and edit commands.
 * Find/Replace handlers work on whichever panel _activeTextContainer holds until
 * _frmFindReplace_CloseClick clears it and the dialog field. Compiler and parser jobs run on
 * background threads and reach the controls only through Invoke.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.Threading;
using System.Windows.Forms;

using BriveRa.CTRL;
using BriveRa.DIALOG;
using BriveRa.PID;
using BriveRa.RES;
using BriveRa.SETS;

namespace BriveRa
{
    public partial class frmMain : Form
    {
        #region Definitions

        /// <summary>
        ///  Main tab pages, in the order of the pages in tabMain.
        /// </summary>
        private enum TabPageString
        {
            /// <summary>
            /// ProcessCmdKey compares these values with tabMain.SelectedIndex, so reordering the
            /// pages in tabMain must be matched here.
            /// </summary>
            Help = 0,
            Development = 1,
            DashboardConfigurator = 2,
            Compiler = 3,
            CANLogParser = 4,
            Settings = 5
        }

        /// <summary>
        ///  Main tab pages that hold documents.
        /// </summary>
        private enum FORM_CONTENT
        {
            /// <summary>
            /// Each value equals the TabPageString value of the same page.
            /// </summary>
            Development = 1,
            DashboardConfigurator = 2
        }

        private const int TIMER_TO_OPEN_DOCUMENT_INTERVAL = 500;
        private const string TOOLS_DIRECTORY_NAME = "Tools";
        /// <summary>
        /// Base name of the compiler tool; fppCompiler_BeginFileExport hands it, with
        /// _toolsDirectoryFullPath, to the binary generator.
        /// </summary>
        private const string COMPILER_TOOL_FILE_NAME = "luac";
        private const string LUA_VERSION = "5.3";
        private const string FASTCOLOREDTEXTBOX_VERSION = "Stand-in 1.0";

        #endregion Definitions

        #region Fields

        /// <summary>
        /// Null until _loadOrCreateSettings runs; after that call it is never null, because a
        /// failed or missing load falls back to defaults.
        /// </summary>
        private BriveRaSettings _settings = null;
        /// <summary>
        /// _GenericFilesSave checks this right after the save action, turns it into an IOException
        /// and clears it in its catch.
        /// </summary>
        private bool _serializationException = false;
        private string[] _args;
        /// <summary>
        /// A ConcurrentQueue, so file names can be enqueued and dequeued from different threads
        /// without a lock.
        /// </summary>
        private ConcurrentQueue<string> _fifoDocumentsToOpen;
        private System.Windows.Forms.Timer _timerDocumentsToOpen;
        /// <summary>
        /// Non-null only while a busy form is shown; ApplicationBusy uses it to tell a first busy
        /// call from a later one and to join the form's thread.
        /// </summary>
        private Thread _threadBusy = null;
        /// <summary>
        /// Replaced by a fresh frmBusy at the end of every busy-form session, because the previous
        /// one has already been shown and closed.
        /// </summary>
        private frmBusy _formBusy;
        /// <summary>
        /// _GuidePath builds guide paths under _applicationBaseDirectoryFullPath, and the compiler
        /// job finds its tool under _toolsDirectoryFullPath.
        /// </summary>
        private string _applicationBaseDirectoryFullPath;
        private string _toolsDirectoryFullPath;
        /// <summary>
        /// Holds the DevelopmentPanel or DashboardConfiguratorPanel the Find/Replace dialog works
        /// on; the dialog handlers cast anything that is not a DevelopmentPanel to
        /// DashboardConfiguratorPanel.
        /// </summary>
        private object _activeTextContainer = null;
        /// <summary>
        /// Non-null while the Find/Replace dialog is open; _frmFindReplace_CloseClick nulls it
        /// before closing the dialog, which makes a repeated close call return early.
        /// </summary>
        private frmFindReplace _frmFindReplace = null;
        /// <summary>
        /// Chord state: set by the first key of a chord and cleared by _chordReset once the second
        /// key arrives.
        /// </summary>
        private bool _chordWaitingForSecondKey = false;
        private Keys _chordFirstPartOfCommandModifierCodes = Keys.None;
        /// <summary>
        /// _chordReset does not clear this; it is read only while _chordWaitingForSecondKey is
        /// true, or just before the reset.
        /// </summary>
        private DashboardConfiguratorFileCommandEnum _chordFirstPartOfCommand;
        private int _develpment_WithoutNameDocumentNumber = 0;
        /// <summary>
        /// _DashboardConfiguratorFileNewOrOpen increments the dashboard counter before building the
        /// name, so the first new document gets number 1, and this code never lowers the counter.
        /// </summary>
        private int _dashboardConfigurator_WithoutNameDocumentNumber = 0;

        #endregion Fields

        #region Properties

        public BriveRaSettings Settings { get { return _settings; } }

        public frmBusy FormBusy { get { return _formBusy; } }

        /// <summary>
        /// The public setter lets other code replace or clear the thread reference that
        /// ApplicationBusy relies on.
        /// </summary>
        public Thread ThreadBusy { get { return _threadBusy; } set { _threadBusy = value; } }

        #endregion Properties

        #region General methods

        /// <summary>
        ///  Marks the application busy with the wait cursor; with the busy form, that form is shown
        ///  modally on its own thread until the matching call with busy false.
        /// </summary>
        public void ApplicationBusy(bool busy, bool withBusyForm = false)
        {
            // The cursor changes on every call, even when no busy form is wanted.
            Cursor.Current = busy ? Cursors.WaitCursor : Cursors.Default;
            // On Mono a second thread pumping messages can take the X events this one waits for
            // (a grid scrolling during an undo hangs for good), so the wait cursor alone is shown.
            if (!withBusyForm || Globals.IsMono)
            {
                return;
            }
            // A busy call while a busy thread exists does nothing more, so nested calls share one
            // form; the first busy-false call closes it.
            if (busy && _threadBusy == null)
            {
                // ShowDialog runs the form's own message loop on this thread, so the form stays
                // responsive while the UI thread does the work; a disposed form is not shown.
                _threadBusy = new Thread(() => { if (!_formBusy.IsDisposed) _formBusy.ShowDialog(); });
                // As a background thread, it does not keep the process alive if the form never
                // closes.
                _threadBusy.IsBackground = true;
                // The caller then waits up to TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS for Busy to turn
                // true; past that timeout the work starts without waiting for the form.
                _threadBusy.Start();
                // The busy form's Shown handler sets Busy and loops until Busy is set false, so the
                // work starts once that loop runs.
                SpinWait.SpinUntil(() => _formBusy.Busy, _settings.BehaviorConstantsSettings.TIMEOUT_FOR_BUSY_WINDOW_SHOW_MS.Value);
            }
            else if (!busy && _threadBusy != null)
            {
                try
                {
                    if (_formBusy.IsHandleCreated)
                    {
                        _formBusy.Busy = false;
                    }
                    // Join waits at most TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS; if the form's thread
                    // is still running then, its reference is dropped anyway.
                    _threadBusy.Join(_settings.BehaviorConstantsSettings.TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS.Value);
                }
                catch (Exception)
                {
                    // The busy form is only a hint; a failure to close it must not stop the work.
                }
                // Cleared whether or not the close worked, so the next busy call starts a new form
                // thread.
                _threadBusy = null;
                _formBusy = new frmBusy(this, "Busy", "Please wait...");
            }
        }

        private void _Beep(bool error)
        {
            // Mono's SystemSounds never return without a sound device and keep a core busy; the
            // console bell does not.
            if (Globals.IsMono)
            {
                Console.Beep();
                return;
            }
            // An error plays the Hand system sound; any other case plays the plain Beep sound.
            if (error)
            {
                SystemSounds.Hand.Play();
            }
            else
            {
                SystemSounds.Beep.Play();
            }
        }

        /// <summary>
        /// Returns false when there is no tab (SelectedIndex -1) and when the index is past the
        /// last page.
        /// </summary>
        private bool AnDocumentIsActive(TabFileControl tabFileControl)
        {
            // While a tab is being removed, the selected index can still name the page that has gone.
            return tabFileControl.SelectedIndex >= 0 && tabFileControl.SelectedIndex < tabFileControl.TabPages.Count;
        }

        private void _UpdateMainFormTitle()
        {
            // The title shows only the product name and version; no document name appears in it.
            this.Text = Application.ProductName + " - " + Application.ProductVersion;
        }

        private void _loadOrCreateSettings()
        {
            // The settings path depends on whether the application runs portable or installed;
            // Paths supplies the file name for each case.
            _settigsFFN = Globals.IsPortable ? Paths.GetOptionsAndSettingsFFNPortable(Paths.FILENAME_SETTINGS)
                                             : Paths.GetOptionsAndSettingsFFNInstalled(Paths.FILENAME_SETTINGS);
            if (File.Exists(_settigsFFN))
            {
                try
                {
                    bool deserializationException;
                    // A missing file skips loading; a load that throws shows the error and falls
                    // back to defaults below.
                    _settings = BriveRaSettings.Load(_settigsFFN, out deserializationException);
                }
                catch (Exception ex)
                {
                    _settings = null;
                    MessageBox.Show(this, Texts.MSG_TEXT_ERROR_READING_SETTINGS.Replace(Texts.PLACEHOLDER_FILENAME, _settigsFFN).Replace(Texts.PLACEHOLDER_EXCEPTION, ex.Message),
                                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Reached when the file is missing, when Load threw, or when Load returned null; the
            // defaults follow the same portable flag.
            if (_settings == null)
            {
                _settings = new BriveRaSettings(Globals.IsPortable);
            }
        }

        /// <summary>
        /// _chordFirstPartOfCommand is left as is; _chordDashboardConfiguratorFile copies it before
        /// calling this.
        /// </summary>
        private void _chordReset()
        {
            _chordWaitingForSecondKey = false;
            _chordFirstPartOfCommandModifierCodes = Keys.None;
        }

        /// <summary>
        ///  Full file name proposed by Save As: the document's file, or its tab name in the folder of
        ///  the last path used.
        /// </summary>
        private string _GetCurrentFullFileName(string fullFileName, string tabText, string lastPath)
        {
            // A document that already has a file always proposes its own name.
            if (!string.IsNullOrEmpty(fullFileName))
            {
                return fullFileName;
            }
            // Example: tabText "X.udp" with lastPath "C:\p\a.udp" gives "C:\p\X.udp"; with no last
            // path the result is just "X.udp". GetDirectoryName returns null for a root path,
            // hence the ?? below.
            string folder = string.IsNullOrEmpty(lastPath) ? string.Empty : Path.GetDirectoryName(lastPath);
            return Path.Combine(folder ?? string.Empty, tabText);
        }

        /// <summary>
        ///  Asks for files and opens each one with the action; files already open are listed, not
        ///  opened again.
        /// </summary>
        private void _GenericFilesOpen(object sender, EventArgs e, PID_DashboardConfigurator.DashboardDocumentTypeEnum? documentType, string title,
                                       string lastFullFileName, string filter, int filterIndex, bool isJ1939, List<string> checkedList,
                                       Action<object, EventArgs, string, PID_DashboardConfigurator.DashboardDocumentTypeEnum?> action, string toolTipAdded)
        {
            // Names found in checkedList are skipped and collected here, then reported together in
            // one message after the loop.
            List<string> filesAlreadyOpen = new List<string>();
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Title = title;
                openFileDialog.Filter = filter;
                openFileDialog.FilterIndex = filterIndex;
                // Each chosen file is handled on its own, so one failing file does not stop the
                // rest.
                openFileDialog.Multiselect = true;
                if (!string.IsNullOrEmpty(lastFullFileName))
                {
                    // The dialog starts in the folder of the last file opened for this kind.
                    openFileDialog.InitialDirectory = Path.GetDirectoryName(lastFullFileName);
                }
                // Cancel returns at once, so no already-open message is shown.
                if (openFileDialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                foreach (string ffn in openFileDialog.FileNames)
                {
                    // The chosen name is lower-cased before the lookup, so the check matches only
                    // entries stored in lower case; with a null list nothing is skipped.
                    if (checkedList != null && checkedList.Contains(ffn.ToLower()))
                    {
                        filesAlreadyOpen.Add(ffn);
                        continue;
                    }
                    try
                    {
                        // Busy without the busy form changes only the wait cursor; the finally
                        // below restores the cursor even when the action throws.
                        ApplicationBusy(true);
                        // The action gets the sender, the event args, the file and the wanted
                        // document type; for dashboard files it is
                        // _Action_DashboardConfiguratorFileOpen.
                        action(sender, e, ffn, documentType);
                    }
                    catch (Exception ex)
                    {
                        // The message names the file and the exception text, and the loop then
                        // goes on with the next file.
                        MessageBox.Show(this, Texts.MSG_TEXT_ERROR_READING_FILE.Replace(Texts.PLACEHOLDER_FILENAME, ffn).Replace(Texts.PLACEHOLDER_EXCEPTION, ex.Message),
                                        toolTipAdded, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        ApplicationBusy(false);
                    }
                }
            }
            if (filesAlreadyOpen.Count > 0)
            {
                // Each name gets its own line with the list prefix: the prefix starts the first
                // line, and the join puts a line break plus the prefix between names.
                MessageBox.Show(this, Texts.MSG_FILES_ALREADY_OPEN.Replace(Texts.PLACEHOLDER_LIST, Texts.TXT_LIST_ELEMENT_PREFIX + string.Join(Texts.TXT_CR_LF + Texts.TXT_LIST_ELEMENT_PREFIX, filesAlreadyOpen)),
                                toolTipAdded, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        ///  Saves a document with the action, under its new name when one is given; the tab then
        ///  shows the file name and is no longer modified.
        /// </summary>
        private void _GenericFilesSave(TabFilePage tabFilePage, string currentFullFileName, string newFullFileName, string fileExtension,
                                       object controlPanelObject, object dataObject, Action<string, object, object> action, string toolTipAdded)
        {
            // A null new name means a plain Save under the current name.
            string ffn = newFullFileName ?? currentFullFileName;
            // The extension list is "|"-separated; a name outside it is refused.
            List<string> extensions = new List<string>(fileExtension.ToLower().Split('|'));
            // Example: fileExtension ".lua" splits to [".lua"], and "main.LUA" gives ".lua", which
            // matches. The entries need the leading dot that GetExtension returns, and a name with
            // no extension gives "" and is refused.
            if (!extensions.Contains(Path.GetExtension(ffn).ToLower()))
            {
                MessageBox.Show(this, Texts.MSG_FILES_NOT_SAVE_FOR_BAD_EXT.Replace(Texts.PLACEHOLDER_FILENAME, ffn), toolTipAdded, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                ApplicationBusy(true);
                // The action writes the file; a failure either throws or leaves
                // _serializationException set, and both cases end in the same error message below.
                action(ffn, controlPanelObject, dataObject);
                if (_serializationException)
                {
                    throw new IOException(Texts.MSG_TEXT_ERROR_SERIALIZATION_FILE.Replace(Texts.PLACEHOLDER_FILENAME, ffn).Replace(Texts.PLACEHOLDER_EXCEPTION, string.Empty));
                }
                // Tab name, tooltip and modified flag change only after a successful write, so a
                // failed save leaves the tab marked modified under its old name.
                tabFilePage.Text = Path.GetFileName(ffn);
                tabFilePage.ToolTipText = ffn;
                tabFilePage.Modified = false;
            }
            catch (Exception ex)
            {
                // Clearing the flag here keeps the next save from reporting this failure again.
                _serializationException = false;
                MessageBox.Show(this, Texts.MSG_TEXT_ERROR_WRITING_FILE.Replace(Texts.PLACEHOLDER_FILENAME, ffn).Replace(Texts.PLACEHOLDER_EXCEPTION, ex.Message),
                                toolTipAdded, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                ApplicationBusy(false);
            }
        }

        /// <summary>
        ///  Asks for a file name to save under and hands it to the action.
        /// </summary>
        private void _GenericFileSaveAs(TabFilePage tabFilePage, string title, string fullFileName, string fileExtension, string filter, int filterIndex,
                                        Action<TabFilePage, string> action)
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Title = title;
                saveFileDialog.Filter = filter;
                saveFileDialog.FilterIndex = filterIndex;
                // With AddExtension, a name typed without an extension gets DefaultExt appended.
                saveFileDialog.DefaultExt = fileExtension;
                saveFileDialog.AddExtension = true;
                saveFileDialog.OverwritePrompt = true;
                if (!string.IsNullOrEmpty(fullFileName))
                {
                    saveFileDialog.InitialDirectory = Path.GetDirectoryName(fullFileName);
                    // The current folder and name are proposed; with no name, the dialog opens
                    // with its own defaults.
                    saveFileDialog.FileName = Path.GetFileName(fullFileName);
                }
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Nothing is saved on cancel; the action receives the full chosen path.
                    action(tabFilePage, saveFileDialog.FileName);
                }
            }
        }

        #endregion General methods

        #region Tabs

        /// <summary>
        /// Both document tab controls share this handler; the sender tells which menu to refresh.
        /// </summary>
        private void tfcAny_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Find/Replace works on the document it was opened for, so it is closed when another
            // document is selected (closing the first tab keeps index 0 and closes it itself).
            if (_frmFindReplace != null)
            {
                // The dialog's current arguments are passed so its settings are kept for the next
                // opening.
                _frmFindReplace_CloseClick(null, _frmFindReplace.GetFindReplaceArguments());
            }
            if (sender == tfcDevelopment)
            {
                // false: items are enabled if a document is still selected after the change.
                _OnOffMenuDevelopment(false);
            }
            else
            {
                _OnOffMenuDashboardConfigurator();
            }
            _updateStatusBar();
        }

        private void setBriveRaSettings_SetToDefault(object sender)
        {
            // Button2 makes No the default, so pressing Enter keeps the settings.
            if (MessageBox.Show(this, Texts.MSG_TEXT_QUESTION_CONFIRM_SET_PARAMETERS_TO_DEFAULT, Texts.MSG_TITLE_SETTINGS,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Only browsable properties, those the property grid shows, are reset; the grid is
                // then refreshed to show the new values.
                _settings.SetToDefaultValuesOnlyBrowsableProperties();
                setBriveRaSettings.SettingsPropertyGrid.Refresh();
            }
        }

        #endregion Tabs

        #region Development

        private void _OnOffMenuDevelopment(bool allOff)
        {
            // The items stay enabled while a document is open, since their shortcuts work only
            // through enabled items; a command with nothing to act on beeps.
            bool active = !allOff && AnDocumentIsActive(tfcDevelopment);

            // allOff turns every item off even while a document is selected.
            smiDevelopmentFileSave.Enabled = active;
            smiDevelopmentFileSaveAs.Enabled = active;
            smiDevelopmentFileClose.Enabled = active;
            smiDevelopmentFileCloseAll.Enabled = active;
            smiDevelopmentEditFind.Enabled = active;
            smiDevelopmentEditReplace.Enabled = active;
            smiDevelopmentEditUndo.Enabled = active;
            smiDevelopmentEditRedo.Enabled = active;
            smiDevelopmentEditToggleInsertReplaceMode.Enabled = active;
            smiDevelopmentEditBackspace.Enabled = active;
            smiDevelopmentEditDelete.Enabled = active;
            smiDevelopmentEditCut.Enabled = active;
            smiDevelopmentEditCopy.Enabled = active;
            smiDevelopmentEditPaste.Enabled = active;
            smiDevelopmentEditComment.Enabled = active;
            smiDevelopmentEditUncomment.Enabled = active;
            smiDevelopmentEditIncreaseIndent.Enabled = active;
            smiDevelopmentEditDecreaseIndent.Enabled = active;
            smiDevelopmentEditSelectAll.Enabled = active;
            smiDevelopmentViewIncreaseZoom.Enabled = active;
            smiDevelopmentViewDecreaseZoom.Enabled = active;
            smiDevelopmentViewDefaultZoom.Enabled = active;
            smiDevelopmentViewGoToLine.Enabled = active;
            smiDevelopmentViewSetBookmark.Enabled = active;
            smiDevelopmentViewRemoveBookmark.Enabled = active;
            smiDevelopmentViewNextBookmark.Enabled = active;
            smiDevelopmentViewPreviousBookmark.Enabled = active;
            smiDevelopmentViewClearAllBookmarks.Enabled = active;
        }

        private void _DevelopmentPanel_CursorPositionChanged(object sender, CursorPositionChangedEventArgs ea)
        {
            // Shown as "line;column", for example "12;5".
            _lblStatusDevelopCurVal.Text = ea.Line + ";" + ea.Column;
        }

        private void _DevelopmentPanel_SelectionChanged(object sender, CTRL.SelectionChangedEventArgs ea)
        {
            // Shown as "lines;chars" of the current selection.
            _lblStatusDevelopSelVal.Text = ea.Lines + ";" + ea.Chars;
        }

        private void _DevelopmentPanel_ZoomChanged(object sender, ZoomChangedEventArgs ea)
        {
            _lblStatusDevelopZomVal.Text = ea.Zoom.ToString();
            // Besides being shown, the zoom is kept in the development settings.
            _settings.DevelopmentSettings.ZoomPercentage = ea.Zoom;
        }

        private void _DevelopmentPanel_InsertOrOverwriteModeChanged(object sender, InsertOrOverwriteModeChangedEventArgs ea)
        {
            // OVR while overwrite mode is on, INS otherwise.
            _lblStatusDevelopModVal.Text = ea.IsOverwriteMode ? "OVR" : "INS";
        }

        #endregion Development

        #region Dashboard Configurator

        private void _OnOffMenuDashboardConfigurator()
        {
            // dcp is null when nothing is selected; every use below sits behind active with &&, so
            // it is never dereferenced then.
            bool active = AnDocumentIsActive(tfcDashboardConfigurator);
            DashboardConfiguratorPanel dcp = active ? (DashboardConfiguratorPanel)tfcDashboardConfigurator.SelectedTab.Controls[0] : null;

            smiDashboardConfiguratorFileSave.Enabled = active;
            smiDashboardConfiguratorFileSaveAs.Enabled = active;
            // Export applies only to dashboard projects, not to libraries.
            smiDashboardConfiguratorFileExportDashboardProject.Enabled = active && dcp.PanelStyle == PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator;
            smiDashboardConfiguratorFileClose.Enabled = active;
            smiDashboardConfiguratorFileCloseAll.Enabled = active;
            smiDashboardConfiguratorEditFind.Enabled = active;
            smiDashboardConfiguratorEditReplace.Enabled = active;
            // References are searched from the four linked tables only, and both ways only in a
            // project; the panel throws in the other cases.
            bool linkedTable = active && dcp.ActiveDataGridView != null && dcp.ActiveDataGridView.Name != "dgvPIDOptions";
            smiDashboardConfiguratorEditFindReferences.Enabled = linkedTable;
            smiDashboardConfiguratorEditFindReferencesAndUses.Enabled = linkedTable && dcp.PanelStyle == PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator;
            // Undo and Redo are hidden and reached only by their keys, which a disabled item does
            // not take; the panel tells when there is nothing to undo or redo.
            smiDashboardConfiguratorEditUndo.Enabled = active;
            smiDashboardConfiguratorEditRedo.Enabled = active;
            smiDashboardConfiguratorEditDelete.Enabled = active;
            smiDashboardConfiguratorEditCut.Enabled = active;
            smiDashboardConfiguratorEditCopy.Enabled = active;
            smiDashboardConfiguratorEditPaste.Enabled = active;
            smiDashboardConfiguratorEditSelectAll.Enabled = active;
            // Send To needs an active grid and at least one other tab besides this one.
            smiDashboardConfiguratorEditSendTo.Enabled = active && dcp.ActiveDataGridView != null && tfcDashboardConfigurator.TabPages.Count > 1;
        }

        /// <summary>
        ///  Adds a tab holding a panel for the document; a null file name makes it a new document
        ///  named "New N" with the extension.
        /// </summary>
        private void _DashboardConfiguratorFileNewOrOpen(object sender, EventArgs ea, PID_DashboardConfigurator document, string fileExtension, string fullFileName)
        {
            TabFilePage newTabFilePage;
            // Example: on the third new document with extension ".udp", the file-number
            // placeholder is replaced by "3.udp".
            if (fullFileName == null)
            {
                _dashboardConfigurator_WithoutNameDocumentNumber++;
                newTabFilePage = new TabFilePage(Texts.TXT_NEW_FILE_NAME.Replace(Texts.PLACEHOLDER_FILENUMBER, _dashboardConfigurator_WithoutNameDocumentNumber.ToString() + fileExtension), false);
            }
            else
            {
                // An opened file's tab shows its file name, and the extension argument is not
                // used.
                newTabFilePage = new TabFilePage(Path.GetFileName(fullFileName), false);
            }
            // For a new document the tooltip stays null until _GenericFilesSave sets the saved
            // path.
            newTabFilePage.ToolTipText = fullFileName;

            var dashboardConfiguratorPanel = new DashboardConfiguratorPanel(document, fullFileName);
            dashboardConfiguratorPanel.Dock = DockStyle.Fill;
            newTabFilePage.Controls.Add(dashboardConfiguratorPanel);
            // Documents are kept at the same index as their tabs.
            _dashboardConfiguratorDocumentList.Add(document);
            tfcDashboardConfigurator.TabPages.Add(newTabFilePage);

            // The panel events are wired after the tab is added; their handlers refresh status and
            // menus for the selected tab.
            dashboardConfiguratorPanel.DataError += _DashboardConfiguratorPanel_DataError;
            dashboardConfiguratorPanel.SelectionChanged += _DashboardConfiguratorPanel_SelectionChanged;
            dashboardConfiguratorPanel.OperationWithoutConsequences += _DashboardConfiguratorPanel_OperationWithoutConsequences;

            tfcDashboardConfigurator.SelectedTab = newTabFilePage;
            // When the new tab is the only one, the index may already read 0 and raise no change
            // event; going through -1 forces the SelectedIndexChanged handlers to run.
            if (tfcDashboardConfigurator.SelectedIndex == 0)
            {
                tfcDashboardConfigurator.SelectedIndex = -1;
                tfcDashboardConfigurator.SelectedIndex = 0;
            }
            // Refreshes the menu directly for the new tab as well.
            _OnOffMenuDashboardConfigurator();
        }

        /// <summary>
        ///  Opens a dashboard document file in a new tab and records its folder as the last one used
        ///  for its kind.
        /// </summary>
        private void _Action_DashboardConfiguratorFileOpen(object sender, EventArgs ea, string fullFileName, PID_DashboardConfigurator.DashboardDocumentTypeEnum? documentType)
        {
            bool deserializationException;
            PID_DashboardConfigurator document = PID_DashboardConfigurator.Open(fullFileName, _fileEncoding, out deserializationException);
            // Both a reported deserialization problem and a null document become an IOException,
            // which _GenericFilesOpen shows with the file name.
            if (deserializationException || document == null)
            {
                throw new IOException(Texts.MSG_TEXT_ERROR_DESERIALIZATION_FILE.Replace(Texts.PLACEHOLDER_FILENAME, fullFileName).Replace(Texts.PLACEHOLDER_EXCEPTION, string.Empty));
            }
            // The menu or the extension tells which kind is wanted; a file of another kind is not opened.
            if (documentType != null && document.DocumentType != documentType)
            {
                // Example: a PIDs library picked from the dashboard project dialog is refused
                // here, before any tab is added.
                throw new IOException("The file holds a <FOUND> document, not a <WANTED> one!".Replace("<FOUND>", document.DocumentType.ToString()).Replace("<WANTED>", documentType.ToString()));
            }

            // A null extension makes the tab take the file's own name.
            _DashboardConfiguratorFileNewOrOpen(sender, ea, document, null, fullFileName);

            // The path is recorded only after the tab exists, so a refused or unreadable file
            // never becomes the last path.
            switch (document.DocumentType)
            {
                case PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator:
                    // UDS and J1939 keep separate last paths, so each open dialog starts in its
                    // own folder.
                    if (document.IsJ1939 == true)
                    {
                        _settings.DashboardConfiguratorSettings.LastDashboardProjectJ1939Path = fullFileName;
                    }
                    else
                    {
                        _settings.DashboardConfiguratorSettings.LastDashboardProjectUDSPath = fullFileName;
                    }
                    break;
                case PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary:
                    if (document.IsJ1939 == true)
                        _settings.DashboardConfiguratorSettings.LastPIDsLibraryJ1939Path = fullFileName;
                    else
                        _settings.DashboardConfiguratorSettings.LastPIDsLibraryUDSPath = fullFileName;
                    break;
                // Any other document type is recorded as a gauges library.
                default:
                    _settings.DashboardConfiguratorSettings.LastGaugesLibraryPath = fullFileName;
                    break;
            }
        }

        private void _DashboardConfiguratorPanel_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // With no exception, ?. yields null, and Replace with null removes the placeholder
            // from the text.
            MessageBox.Show(this, Texts.MSG_TEXT_ERROR_CELL_GENERIC_VALUE_INVALID.Replace(Texts.PLACEHOLDER_EXCEPTION, e.Exception?.Message),
                            Texts.MSG_TITLE_DASHBOARDCONFIGURATOR, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void _DashboardConfiguratorPanel_SelectionChanged()
        {
            // With no document, the selection field is blanked.
            if (!AnDocumentIsActive(tfcDashboardConfigurator))
            {
                _lblStatusDashCfgSelVal.Text = string.Empty;
                return;
            }
            var dcp = (DashboardConfiguratorPanel)tfcDashboardConfigurator.SelectedTab.Controls[0];
            if (dcp.ActiveDataGridView != null)
            {
                // Example: two full rows of five columns selected show "2,10".
                _lblStatusDashCfgSelVal.Text = dcp.ActiveDataGridView.SelectedRows.Count + "," + dcp.ActiveDataGridView.SelectedCells.Count;
            }
            else
            {
                // Without an active grid the selection is text, shown as "0," plus its length.
                _lblStatusDashCfgSelVal.Text = "0," + dcp.SelectionLength;
            }
            // The selection decides Find References and Send To, so the menu is refreshed here.
            _OnOffMenuDashboardConfigurator();
        }

        private void _DashboardConfiguratorPanel_OperationWithoutConsequences()
        {
            _Beep(false);
        }

        /// <summary>
        ///  Takes the Dashboard Configurator's two-step file shortcuts before the menu shortcuts: the
        ///  second key Ctrl+U is also Find References and Uses, and a focused grid passes no key on
        ///  to _frmMain_KeyDown.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Chords are taken only while the Dashboard Configurator page is shown; other keys,
            // and every key on other pages, go on to the menus.
            if (tabMain.SelectedIndex == (int)TabPageString.DashboardConfigurator && _chordDashboardConfiguratorFile(keyData))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Only UDS values are set by the first key, so these two cover every chord started by a
        /// library key.
        /// </summary>
        private bool _chordIsForLibrary => _chordFirstPartOfCommand == DashboardConfiguratorFileCommandEnum.NewLibraryUDS || _chordFirstPartOfCommand == DashboardConfiguratorFileCommandEnum.OpenLibraryUDS;

        /// <summary>
        ///  Ctrl+N or Ctrl+O (with Shift for a PIDs library) starts a chord, then U or J with the same
        ///  modifiers runs the command; frmMain_KeyUp ends the chord when Ctrl is released. Returns
        ///  true for a key used by the chord.
        /// </summary>
        private bool _chordDashboardConfiguratorFile(Keys keyData)
        {
            if (!_chordWaitingForSecondKey)
            {
                // keyData holds the key together with its modifiers, so each case matches one
                // exact combination.
                switch (keyData)
                {
                    case MenuTexts.CHORD_DASHCFG_MENU_FILE_NEW_DOC_L1:
                        _chordFirstPartOfCommand = DashboardConfiguratorFileCommandEnum.NewDocumentUDS;
                        break;
                    case MenuTexts.CHORD_DASHCFG_MENU_FILE_OPEN_DOC_L1:
                        _chordFirstPartOfCommand = DashboardConfiguratorFileCommandEnum.OpenDocumentUDS;
                        break;
                    case MenuTexts.CHORD_DASHCFG_MENU_FILE_NEW_LIB_L1:
                        _chordFirstPartOfCommand = DashboardConfiguratorFileCommandEnum.NewLibraryUDS;
                        break;
                    case MenuTexts.CHORD_DASHCFG_MENU_FILE_OPEN_LIB_L1:
                        _chordFirstPartOfCommand = DashboardConfiguratorFileCommandEnum.OpenLibraryUDS;
                        break;
                    default:
                        // Any other key does not start a chord and goes on to normal processing.
                        return false;
                }
                // The first key's modifier set is recorded for the rest of the chord.
                _chordFirstPartOfCommandModifierCodes = _chordIsForLibrary ? MenuTexts.CHORD_DASHCFG_MENU_FILE_LIB_MODIFIER_KEYCODE : MenuTexts.CHORD_DASHCFG_MENU_FILE_DOC_MODIFIER_KEYCODE;
                _chordWaitingForSecondKey = true;
                // Consuming the first key keeps its own menu shortcut from also firing.
                return true;
            }

            // The modifiers held through the chord repeat or join it without ending it.
            Keys keyCode = keyData & Keys.KeyCode;
            // Example: holding Ctrl after the first key repeats ControlKey, which returns false
            // here and leaves the chord waiting.
            if (keyCode == Keys.ControlKey || keyCode == Keys.ShiftKey)
            {
                return false;
            }

            DashboardConfiguratorFileCommandEnum command = _chordFirstPartOfCommand;
            bool isLibrary = _chordIsForLibrary;
            // The chord ends on any other key, whether or not that key completes the command.
            _chordReset();
            // Only the exact second key with the same modifiers counts.
            if (keyData == (isLibrary ? MenuTexts.CHORD_DASHCFG_MENU_FILE_LIB_J1939_L2 : MenuTexts.CHORD_DASHCFG_MENU_FILE_DOC_J1939_L2))
            {
                // The J1939 commands follow the UDS ones in the same order.
                command += (int)DashboardConfiguratorFileCommandEnum.NewDocumentJ1939;
            }
            else if (keyData != (isLibrary ? MenuTexts.CHORD_DASHCFG_MENU_FILE_LIB_UDS_L2 : MenuTexts.CHORD_DASHCFG_MENU_FILE_DOC_UDS_L2))
            {
                // A wrong second key is passed on, so it still acts as a normal key.
                return false;
            }

            // The menu items in the order of DashboardConfiguratorFileCommandEnum.
            ToolStripMenuItem[] items = { smiDashboardConfiguratorFileNewDashboardProjectUDS, smiDashboardConfiguratorFileOpenDashboardProjectUDS,
                                          smiDashboardConfiguratorFileNewPIDsLibraryUDS, smiDashboardConfiguratorFileOpenPIDsLibraryUDS,
                                          smiDashboardConfiguratorFileNewDashboardProjectJ1939, smiDashboardConfiguratorFileOpenDashboardProjectJ1939,
                                          smiDashboardConfiguratorFileNewPIDsLibraryJ1939, smiDashboardConfiguratorFileOpenPIDsLibraryJ1939 };
            // Example, taking the array in the enum's order: a library-open chord ended by the
            // J1939 key gives OpenLibraryUDS (3) plus NewDocumentJ1939 (4) = 7, the J1939 PIDs
            // library open item. PerformClick runs that item's Click handler as the menu would.
            items[(int)command].PerformClick();
            return true;
        }

        private void _smiDashboardConfiguratorFileNewDashboardProjectUDS_Click(object sender, EventArgs e)
        {
            // The extension becomes part of the new tab's numbered name.
            PID_DashboardConfigurator dc = new PID_DashboardConfigurator(PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator, isJ1939: false);

            _AddNewDashboardTabFile(sender, e, document: dc, fileExtension: ".udp");
        }

        private void _smiDashboardConfiguratorFileNewDashboardProjectJ1939_Click(object sender, EventArgs e)
        {
            PID_DashboardConfigurator dc = new PID_DashboardConfigurator(PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator, isJ1939: true);

            _AddNewDashboardTabFile(sender, e, document: dc, fileExtension: ".jdp");
        }

        private void _smiDashboardConfiguratorFileOpenDashboardProjectUDS_Click(object sender, EventArgs e)
        {
            // Names of documents already open in the tabs, which _GenericFilesOpen skips so a file
            // is not opened twice.
            var list = tfcDashboardConfigurator.GetAllFullFileNames();

            // The documentType makes _Action_DashboardConfiguratorFileOpen refuse a file that
            // holds another kind of document.
            _GenericFilesOpen(sender, e,
                              documentType: PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator,
                              title: Texts.DIALOG_TITLE_UDS_DASHBOARDPROJECT_OPEN,
                              _settings.DashboardConfiguratorSettings.LastDashboardProjectUDSPath,
                              filter: "UDS Dashboard Project file (*.udp)|*.udp",
                              filterIndex: 1,
                              isJ1939: false,
                              checkedList: list,
                              action: _Action_DashboardConfiguratorFileOpen,
                              toolTipAdded: "Dashboard");
        }

        private void _smiDashboardConfiguratorFileOpenDashboardProjectJ1939_Click(object sender, EventArgs e)
        {
            var list = tfcDashboardConfigurator.GetAllFullFileNames();

            _GenericFilesOpen(sender, e,
                              documentType: PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator,
                              title: Texts.DIALOG_TITLE_J1939_DASHBOARDPROJECT_OPEN,
                              _settings.DashboardConfiguratorSettings.LastDashboardProjectJ1939Path,
                              filter: "J1939 Dashboard Project file (*.jdp)|*.jdp",
                              filterIndex: 1,
                              isJ1939: true,
                              checkedList: list,
                              action: _Action_DashboardConfiguratorFileOpen,
                              toolTipAdded: "Dashboard");
        }

        /// <summary>
        ///  The active dashboard panel, or null (with a beep) when no document is open.
        /// </summary>
        private DashboardConfiguratorPanel _activeDashboardConfiguratorPanel()
        {
            if (AnDocumentIsActive(tfcDashboardConfigurator))
            {
                // The panel is the first control of its tab, as
                // _DashboardConfiguratorFileNewOrOpen adds it.
                return (DashboardConfiguratorPanel)tfcDashboardConfigurator.SelectedTab.Controls[0];
            }
            _Beep(false);
            return null;
        }

        /// <summary>
        ///  Runs a command on the active dashboard panel; a command that does nothing beeps.
        /// </summary>
        private void _DashboardConfiguratorEditCommand(Func<DashboardConfiguratorPanel, bool> command)
        {
            var dcp = _activeDashboardConfiguratorPanel();
            if (dcp != null)
            {
                // A command returns false when it had nothing to act on, for example Undo with
                // nothing to undo.
                if (!command(dcp))
                {
                    _Beep(false);
                }
                // The menu is refreshed after every command, since a command can change the
                // selection or the active grid.
                _OnOffMenuDashboardConfigurator();
            }
        }

        private void _smiDashboardConfiguratorEditFind_Click(object sender, EventArgs e)
        {
            var dcp = _activeDashboardConfiguratorPanel();
            if (dcp != null)
                _FindReplace(false, dcp);
        }

        private void _smiDashboardConfiguratorEditReplace_Click(object sender, EventArgs e)
        {
            var dcp = _activeDashboardConfiguratorPanel();
            if (dcp != null)
                _FindReplace(true, dcp);
        }

        private void _smiDashboardConfiguratorEditFindReferences_Click(object sender, EventArgs e)
        {
            _DashboardConfiguratorEditCommand(dcp => dcp.FindReferences(tfcDashboardConfigurator));
        }

        private void _smiDashboardConfiguratorEditFindReferencesAndUses_Click(object sender, EventArgs e)
        {
            _DashboardConfiguratorEditCommand(dcp => dcp.FindReferencesAndUses(tfcDashboardConfigurator));
        }

        private void _smiDashboardConfiguratorEditUndo_Click(object sender, EventArgs e)
        {
            _DashboardConfiguratorEditCommand(dcp => dcp.Undo());
        }

        private void _smiDashboardConfiguratorEditRedo_Click(object sender, EventArgs e)
        {
            _DashboardConfiguratorEditCommand(dcp => dcp.Redo());
        }

        private void _smiDashboardConfiguratorEditDelete_Click(object sender, EventArgs e)
        {
            _DashboardConfiguratorEditCommand(dcp => dcp.Delete());
        }

        private void _smiDashboardConfiguratorEditCut_Click(object sender, EventArgs e)
        {
            _DashboardConfiguratorEditCommand(dcp => dcp.Cut());
        }

        private void _smiDashboardConfiguratorEditCopy_Click(object sender, EventArgs e)
        {
            _DashboardConfiguratorEditCommand(dcp => dcp.Copy());
        }

        private void _smiDashboardConfiguratorEditPaste_Click(object sender, EventArgs e)
        {
            _DashboardConfiguratorEditCommand(dcp => dcp.Paste());
        }

        private void _smiDashboardConfiguratorEditSelectAll_Click(object sender, EventArgs e)
        {
            _DashboardConfiguratorEditCommand(dcp => dcp.SelectAll());
        }

        private void _smiDashboardConfiguratorEditSendTo_Click(object sender, EventArgs e)
        {
            _DashboardConfiguratorEditCommand(dcp => dcp.SendTo(tfcDashboardConfigurator, _settings.DashboardConfiguratorSettings.SendToDialogSettings));
        }

        #endregion Dashboard Configurator

        #region Find and Replace

        private void _frmFindReplace_FindClick(object sender, FindReplaceArgs ea)
        {
            // Here busy only sets the wait cursor; searches do not use the busy form.
            ApplicationBusy(true);
            bool found;
            // Any container that is not a DevelopmentPanel is taken to be a
            // DashboardConfiguratorPanel.
            if (_activeTextContainer is DevelopmentPanel dp)
            {
                found = dp.Find(ea);
            }
            else
            {
                found = ((DashboardConfiguratorPanel)_activeTextContainer).Find(ea);
            }
            ApplicationBusy(false);
            // When nothing is found, the only feedback is a beep.
            if (!found)
                _Beep(false);
        }

        private void _frmFindReplace_ReplaceNextClick(object sender, FindReplaceArgs ea)
        {
            ApplicationBusy(true);
            bool replaced;
            if (_activeTextContainer is DevelopmentPanel dp)
                replaced = dp.Replace(ea);
            else
                replaced = ((DashboardConfiguratorPanel)_activeTextContainer).ReplaceNext(ea);
            ApplicationBusy(false);
            if (!replaced)
                _Beep(false);
        }

        private void _frmFindReplace_ReplaceAllClick(object sender, FindReplaceArgs ea)
        {
            ApplicationBusy(true);
            string status;
            int count;
            if (_activeTextContainer is DevelopmentPanel dp)
                count = dp.ReplaceAll(ea, out status);
            else
                count = ((DashboardConfiguratorPanel)_activeTextContainer).ReplaceAll(ea, out status);
            ApplicationBusy(false);
            // The status line shows how many replacements were made.
            _frmFindReplace.StatusText = string.Format(ControlsTexts.TXT_STATUS_LABEL_REPLACED_COUNT, count);
        }

        private void _frmFindReplace_CountClick(object sender, FindReplaceArgs ea)
        {
            ApplicationBusy(true);
            int count;
            if (_activeTextContainer is DevelopmentPanel dp)
                count = dp.HighlightAndCount(ea);
            else
                count = ((DashboardConfiguratorPanel)_activeTextContainer).HighlightAndCount(ea, false, out DataGridViewCell startCell);
            ApplicationBusy(false);
            _frmFindReplace.StatusText = string.Format(ControlsTexts.TXT_STATUS_LABEL_OCCURRENCES_COUNT, count);
        }

        /// <summary>
        ///  Removes the marks, keeps the dialog's find and replace settings for its tab and closes
        ///  the dialog; a second call for the same dialog does nothing.
        /// </summary>
        private void _frmFindReplace_CloseClick(object sender, FindReplaceArgs arguments)
        {
            // The field is copied and nulled first, so a call raised by the Close below returns at
            // once.
            frmFindReplace frm = _frmFindReplace;
            if (frm == null)
                return;
            _frmFindReplace = null;

            if (_activeTextContainer is DevelopmentPanel dp)
            {
                dp.RemoveHighlightWord();
                // Each panel type keeps its own find and replace settings, taken from the dialog
                // when it closes.
                _settings.DevelopmentSettings.FindAndReplaceSettings = arguments.FindReplaceSettings;
            }
            else if (_activeTextContainer is DashboardConfiguratorPanel dcp)
            {
                dcp.RemoveHighlightWord();
                _settings.DashboardConfiguratorSettings.FindAndReplaceSettings = arguments.FindReplaceSettings;
            }
            _activeTextContainer = null;
            // A dialog already disposed, for example one closed by the user, is not closed again.
            if (!frm.IsDisposed)
                frm.Close();
        }

        #endregion Find and Replace

        #region Compiler and CAN Log Parser

        /// <summary>
        /// volatile because the UI thread writes it and the parser thread reads it through
        /// _CANLogParser_CheckIfAborted.
        /// </summary>
        private volatile bool _canLogParserAborted = false;
        /// <summary>
        /// Last progress value sent to the window; reset to -1 at each start, then read and written
        /// on the parser thread.
        /// </summary>
        private int _canLogParserPerthousand;

        /// <summary>
        ///  Only "Controller S.N. Locked" takes a serial number; it runs before the settings are loaded.
        /// </summary>
        private void fppCompiler_OptionChanged(object sender, OptionChangedEventArgs ea)
        {
            // The selected option's Value is compared with the index of the locked option.
            fppCompiler.EnabledDisabledControllerSN((uint)((BASE.Option)ea.SelectedItem).Value == CMP.CMP_OptionList.OPTION_INDEX_LUA_CONTROLLER_SN_LOCKED);
        }

        private void fppCompiler_PanelError(object sender, PanelErrorEventArgs ea)
        {
            MessageBox.Show(this, ea.ErrorMessage, Texts.MSG_TITLE_COMPILER, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void _Compiler_UpdateOutput(string text, bool firstClear)
        {
            if (fppCompiler.InvokeRequired)
            {
                // When called from the job thread, Invoke runs this same method on the UI thread
                // and waits for it.
                fppCompiler.Invoke(new _Compiler_UpdateOutput_Delegate(_Compiler_UpdateOutput), text, firstClear);
                return;
            }
            // firstClear replaces the output; otherwise the text is appended.
            fppCompiler.OutputText = (firstClear ? string.Empty : fppCompiler.OutputText) + text;
        }

        /// <summary>
        ///  The option's value is the version handed to the generator: 0 copies the compiled script, 1 locks it.
        /// </summary>
        private void fppCompiler_BeginFileExport(object sender, BeginFileExportEventArgs ea)
        {
            // The generator runs off the UI thread so the window stays usable; output and
            // re-enabling go back through Invoke.
            Thread thread = new Thread(() =>
            {
                try
                {
                    CMP.GenerationError rc = new CMP.CMP_BinaryGenerator(ea.Option, _toolsDirectoryFullPath, COMPILER_TOOL_FILE_NAME, ea.InputFile, ea.OutputFile, ea.ControllerSN).Generate();
                    // firstClear is true, so the result replaces the earlier output; a failed
                    // library load gets its own message, and any other result shows as "Result: "
                    // plus the code.
                    _Compiler_UpdateOutput(rc == CMP.GenerationError.ERR_LIBRARY_LOAD_FAILED ? Texts.MSG_TEXT_ERROR_COMPILER_LOAD_LIBRARY_FAILED : "Result: " + rc + Texts.TXT_CR_LF, true);
                    // Controls are re-enabled on the UI thread only after the job ends.
                    fppCompiler.Invoke((MethodInvoker)fppCompiler.ReenableControls);
                }
                catch (InvalidOperationException)
                {
                    // The window was closed while the job ran.
                }
            });
            // As a background thread, the job does not keep the application from closing.
            thread.IsBackground = true;
            thread.Start();
        }

        private void _CANLogParser_UpdateOutput(string text, bool firstClear)
        {
            if (fppCANLogParser.InvokeRequired)
            {
                fppCANLogParser.Invoke(new _CANLogParser_UpdateOutput_Delegate(_CANLogParser_UpdateOutput), text, firstClear);
                return;
            }
            fppCANLogParser.OutputText = (firstClear ? string.Empty : fppCANLogParser.OutputText) + text;
        }

        /// <summary>
        ///  The parser reports every entry; only a changed value is sent to the window.
        /// </summary>
        private void _CANLogParser_UpdatePerthousand(int perthousand)
        {
            if (fppCANLogParser.InvokeRequired)
            {
                // Example: reports 12, 12, 13 send only 12 and 13; starting from -1 makes the
                // first report, even 0, go through.
                if (perthousand != _canLogParserPerthousand)
                {
                    _canLogParserPerthousand = perthousand;
                    fppCANLogParser.Invoke(new _CANLogParser_UpdatePerthousand_Delegate(_CANLogParser_UpdatePerthousand), perthousand);
                }
                return;
            }
            // On the UI thread the value goes straight to the progress bar.
            fppCANLogParser.ExportProgressBar.Value = perthousand;
        }

        private bool _CANLogParser_CheckIfAborted()
        {
            return _canLogParserAborted;
        }

        private void fppCANLogParser_BeginFileExport(object sender, BeginFileExportEventArgs ea)
        {
            // Both are reset before each run, so an earlier abort or progress value does not carry
            // over.
            _canLogParserAborted = false;
            _canLogParserPerthousand = -1;
            Thread thread = new Thread(() =>
            {
                try
                {
                    // The parser receives callbacks for output, progress and abort polling, and
                    // calls them from this thread.
                    new CANL.CANL_LogParser(ea.InputFile).Parse(ea.OutputFile, ea.Option, _CANLogParser_UpdateOutput, _CANLogParser_UpdatePerthousand, _CANLogParser_CheckIfAborted);
                    fppCANLogParser.Invoke((MethodInvoker)fppCANLogParser.ReenableControls);
                }
                catch (InvalidOperationException)
                {
                    // The window was closed while the job ran.
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        private void fppCANLogParser_AbortFileExport(object sender, BeginFileExportEventArgs ea)
        {
            // Only sets the flag; the parser stops when it next polls
            // _CANLogParser_CheckIfAborted.
            _canLogParserAborted = true;
        }

        #endregion Compiler and CAN Log Parser

        #region Help links

        /// <summary>
        ///  Opens a file or an address through the shell; a failure is shown with its target.
        /// </summary>
        private void _OpenLink(string urlOrFileName)
        {
            try
            {
                // Process.Start with a bare path or address lets the shell choose the program,
                // such as a browser or mail client.
                System.Diagnostics.Process.Start(urlOrFileName);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, Texts.MSG_TEXT_ERROR_PROCESS_START_FAILED.Replace(Texts.PLACEHOLDER_URLORFILENAME, urlOrFileName).Replace(Texts.PLACEHOLDER_EXCEPTION, ex.Message),
                                Texts.MSG_TITLE_HELP, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        ///  Full path of a guide kept beside the application folder.
        /// </summary>
        private string _GuidePath(string relativePath)
        {
            // Backslashes in the relative path are turned into the platform separator, so "a\b"
            // becomes "a/b" on Mono under Linux.
            return Path.Combine(_applicationBaseDirectoryFullPath, relativePath.Replace('\\', Path.DirectorySeparatorChar));
        }

        // The code names no license or site of the product itself, nor anything for the Other row
        // (removed at load), so these links only beep.
        private void llbLicenseBriveRa_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _Beep(false);
        }

        private void llbBriveRaSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _Beep(false);
        }

        private void llbLUALicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _OpenLink("https://www.lua.org/license.html");
        }

        private void llbLUASite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _OpenLink("https://www.lua.org/");
        }

        /// <summary>
        /// The text box's license and site links both open the same project page.
        /// </summary>
        private void lblDevelopmentTextBoxLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _OpenLink("https://github.com/PavelTorgashov/FastColoredTextBox");
        }

        private void lblDevelopmentTextBoxSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _OpenLink("https://github.com/PavelTorgashov/FastColoredTextBox");
        }

        private void lblOtherLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _Beep(false);
        }

        private void lblOtherSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _Beep(false);
        }

        private void llbGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The general, development, dashboard, compiler and parser guide links all open this
            // same guide file.
            _OpenLink(_GuidePath(Paths.PATH_RELATIVE_BRIVERA_GUIDE));
        }

        private void llbSupport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The mailto: prefix makes the shell open the default mail client, addressed to the
            // support address.
            _OpenLink("mailto:" + Texts.TXT_EMAIL_SUPPORT_ADDRESS);
        }

        private void llbDevelopmentGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _OpenLink(_GuidePath(Paths.PATH_RELATIVE_BRIVERA_GUIDE));
        }

        private void llbDashboardConfiguratorGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _OpenLink(_GuidePath(Paths.PATH_RELATIVE_BRIVERA_GUIDE));
        }

        private void llbCompilerGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _OpenLink(_GuidePath(Paths.PATH_RELATIVE_BRIVERA_GUIDE));
        }

        private void llbCANLogParserGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _OpenLink(_GuidePath(Paths.PATH_RELATIVE_BRIVERA_GUIDE));
        }

        private void llbElroLinDeviceGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _OpenLink(_GuidePath(Paths.PATH_RELATIVE_ELROLIN_DEVICE_GUIDE));
        }

        private void llbElroLinDeveloperGuide_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _OpenLink(_GuidePath(Paths.PATH_RELATIVE_ELROLIN_DEVELOPER_GUIDE));
        }

        private void llbLuaReferenceManual_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // This manual link and LUA_VERSION name the same Lua version, so both must change
            // together.
            _OpenLink("https://www.lua.org/manual/5.3/");
        }

        private void llbDisclaimer_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _OpenLink(_GuidePath(Paths.PATH_RELATIVE_ELROLIN_DISCLAIMER));
        }

        #endregion Help links
    }
}
