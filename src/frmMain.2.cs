using System;
using System.IO;
using System.Linq;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SETS = BriveRa.SETS;
using DEV = BriveRa.DEV;
using CMP = BriveRa.CMP;
using CANL = BriveRa.CANL;
using PID = BriveRa.PID;
using DIALOG = BriveRa.DIALOG;
using CTRL = BriveRa.CTRL;

namespace BriveRa
{
    public partial class frmMain : Form
    {
        #region Development Tab

        #region Events handler
        /// <summary>
        /// Handles the Click event of the _smiDevelopmentEditRedo control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentEditRedo_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.Redo);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentEditToggleInsertReplaceMode control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentEditToggleInsertReplaceMode_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.ToggleInsertReplace);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentEditBackspace control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentEditBackspace_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.Backspace);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentEditDelete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentEditDelete_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.Delete);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentEditCut control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentEditCut_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.Cut);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentEditCopy control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentEditCopy_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.Copy);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentEditPaste control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentEditPaste_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.Paste);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentEditComment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentEditComment_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.Comment);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentEditUncomment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentEditUncomment_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.Uncomment);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentEditIncreaseIndent control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentEditIncreaseIndent_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.IncreaseIndent);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentEditDecreaseIndent control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentEditDecreaseIndent_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.DecreaseIndent);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentEditSelectAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentEditSelectAll_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.SelectAll);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentViewIncreaseZoom control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentViewIncreaseZoom_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.IncreaseZoom);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentViewDecreaseZoom control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentViewDecreaseZoom_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.DecreaseZoom);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentViewDefaultZoom control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentViewDefaultZoom_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.DefaultZoom);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentViewGoToLine control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentViewGoToLine_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.GoToLine);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentViewSetBookmark control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentViewSetBookmark_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.SetBookmark);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentViewRemoveBookmark control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentViewRemoveBookmark_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.RemoveBookmark);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentViewNextBookmark control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentViewNextBookmark_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.NextBookmark);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentViewPreviousBookmark control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentViewPreviousBookmark_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.PreviousBookmark);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentViewClearAllBookmarks control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentViewClearAllBookmarks_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.ClearAllBookmarks);
        }
        
        /// <summary>
        /// Developments the file new or open.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// <param name="d">The development.</param>
        /// <param name="fileExtension">The file extension.</param>
        /// <param name="fullFileName">Full name of the file.</param>
        private void _DevelopmentFileNewOrOpen(object sender, EventArgs e, DEV.DEV_Development d, string fileExtension, string fullFileName)
        {
            CTRL.TabFilePage newTabFilePage;
            if (fullFileName == null)
            {
                _develpment_WithoutNameDocumentNumber++;
                // The counter only ever grows, so numbers are not reused after a tab closes. With
                // a counter of 3 and ".sds" the tab reads "New 3.sds".
                newTabFilePage = new CTRL.TabFilePage("New <FILENUMBER>".Replace("<FILENUMBER>", _develpment_WithoutNameDocumentNumber.ToString() + fileExtension), false);
            }
            else
            {
                newTabFilePage = new CTRL.TabFilePage(Path.GetFileName(fullFileName), false);
            }
            // For a new document fullFileName is null, so the tab has no tooltip until it is saved
            // under a name.
            newTabFilePage.ToolTipText = fullFileName;

            // FontHeight is in pixels and Font takes points, assuming 96 pixels per inch. A
            // FontHeight of 16 gives 16 * 72 / 96 = 12 points.
            Font fontControl = new Font("Courier New", (this.FontHeight * 72.0f / 96.0f), FontStyle.Regular);
            var developmentPanel = new CTRL.DevelopmentPanel(newTabFilePage, d, fullFileName, fontControl, _settings.DevelopmentSettings.ZoomPercentage.Value);
            // Documents in _developmentDocumentList are kept at the same index as their tabs in
            // tfcDevelopment. Closing removes the same index from both, so anything that adds or
            // removes a tab must do the same to this list.
            _developmentDocumentList.Add(developmentPanel.Development);

            tfcDevelopment.TabPages.Add(newTabFilePage);

            developmentPanel.InsertOrOverwriteModeChanged += _DevelopmentPanel_InsertOrOverwriteModeChanged;
            developmentPanel.ZoomChanged += _DevelopmentPanel_ZoomChanged;
            developmentPanel.SelectionChanged += _DevelopmentPanel_SelectionChanged;
            developmentPanel.CursorPositionChanged += _DevelopmentPanel_CursorPositionChanged;

            tfcDevelopment.SelectedTab = newTabFilePage;

            // Setting SelectedTab to a tab already at index 0 does not change SelectedIndex, so no
            // SelectedIndexChanged event would be raised. Stepping through -1 and back to 0 forces
            // the event, so the menus and status follow the new document.
            if (tfcDevelopment.SelectedIndex == 0)
            {
                tfcDevelopment.SelectedIndex = -1;
                tfcDevelopment.SelectedIndex = 0;
            }

            developmentPanel.TextArea.SelectionStart = 0;

            _OnOffMenuDevelopment(false);
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentFileNew control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentFileNew_Click(object sender, EventArgs e)
        {
            // The busy state is set around creating the tab and reset afterwards.
            ApplicationBusy(true, true);
            var d = new DEV.DEV_Development();
            // A new document gets the ".sds" extension in its tab name.
            _DevelopmentFileNewOrOpen(sender, e, d, ".sds", null);
            ApplicationBusy(false, true);
        }

        /// <summary>
        /// Actions the development source file open.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="ea">The <see cref="EventArgs"/> instance containing the event data.</param>
        /// <param name="ffn">The FFN.</param>
        private void _Action_DevelopmentSourceFileOpen(object sender, EventArgs ea, string ffn, PID.PID_DashboardConfigurator.DashboardDocumentTypeEnum? documentType = null)
        {
            var d = DEV.DEV_Development.Open(ffn, _fileEncoding);

            // A null extension is passed because the tab is named from the file on disk.
            _DevelopmentFileNewOrOpen(sender, ea, d, null, ffn); //null --> DEV file not new
            // The next Open dialog starts from this file's location.
            _settings.DevelopmentSettings.LastSourcePath = ffn;
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentFileOpen control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentFileOpen_Click(object sender, EventArgs e)
        {
            List<string> fullFileNames = tfcDevelopment.GetAllFullFileNames(null);

            _GenericFilesOpen(sender,
                        e,
                        null,
                        "Development - Open",
                        _settings.DevelopmentSettings.LastSourcePath,
                        string.Join("|", "ElroLin Script file (*.sds)|*.sds", "Lua file (*.lua)|*.lua", "Text file (*.txt)|*.txt"),
                        1,
                        true,
                        fullFileNames,
                        _Action_DevelopmentSourceFileOpen,
                        "Development");
        }

        /// <summary>
        /// Actions the development file save.
        /// </summary>
        /// <param name="fullFileName">Full name of the file.</param>
        /// <param name="controlPanelObject">The panel control object.</param>
        /// <param name="dataObject">The data object.</param>
        private void _Action_DevelopmentFileSave(string fullFileName, Object controlPanelObject, Object dataObject)
        {
            CTRL.DevelopmentPanel developmentPanel = (CTRL.DevelopmentPanel)controlPanelObject;
            DEV.DEV_Development d = (DEV.DEV_Development)dataObject;

            // The editor text is copied into the document before saving, so the model holds what
            // was written to disk.
            developmentPanel.Development.Code = developmentPanel.TextArea.Text;
            developmentPanel.Development.Save(fullFileName, developmentPanel.Development.Code, _fileEncoding);
            // The text area's changed flag is mirrored into the document on the next edit.
            developmentPanel.TextArea.IsChanged = false;
            // The panel takes the new name only after Save returns, so a failed save keeps the old
            // name.
            developmentPanel.FullFileName = fullFileName;
        }

        /// <summary>
        /// Developments the file save.
        /// </summary>
        /// <param name="tabFilePage">The tab file page.</param>
        /// <param name="newFullFileName">New full name of the file.</param>
        private void _DevelopmentFileSave(CTRL.TabFilePage tabFilePage, string newFullFileName = null)
        {
            CTRL.DevelopmentPanel developmentPanel = (CTRL.DevelopmentPanel)tabFilePage.Controls[0];
            DEV.DEV_Development d = developmentPanel.Development;

            _GenericFilesSave(tabFilePage,
                              developmentPanel.FullFileName,
                              newFullFileName,
                              string.Join("|", ".sds", ".lua", ".txt"),
                              developmentPanel,
                              d,
                              _Action_DevelopmentFileSave,
                              "Development");

            _OnOffMenuDevelopment(false);
        }


        /// <summary>
        /// Handles the file save as of the _DevelopmentFileSaveAs.
        /// </summary>
        /// <param name="tabFilePage">The tab file page.</param>
        /// <param name="fullFileName">Full name of the file.</param>
        private void _Action_DevelopmentFileSaveAs(CTRL.TabFilePage tabFilePage, string fullFileName)
        {
            _DevelopmentFileSave(tabFilePage, fullFileName);
            // The last path is recorded only after the save call returns.
            _settings.DevelopmentSettings.LastSourcePath = fullFileName;
        }

        /// <summary>
        /// Developments the file save as.
        /// </summary>
        /// <param name="tabFilePage">The tab file page.</param>
        private void _DevelopmentFileSaveAs(CTRL.TabFilePage tabFilePage)
        {
            CTRL.DevelopmentPanel developmentPanel = (CTRL.DevelopmentPanel)tabFilePage.Controls[0];
            DEV.DEV_Development d = developmentPanel.Development;

            string currentFullFileName = _GetCurrentFullFileName(developmentPanel.FullFileName, developmentPanel.Parent.Text, _settings.DevelopmentSettings.LastSourcePath);
            _GenericFileSaveAs(tabFilePage,
                               "Development - Save",
                               currentFullFileName,
                               ".sds",
                               string.Join("|", "ElroLin Script file (*.sds)|*.sds", "Lua file (*.lua)|*.lua", "Text file (*.txt)|*.txt"),
                               1,
                               _Action_DevelopmentFileSaveAs);

            // The tooltip is refreshed from the panel, which the save action updates. If the
            // dialog is cancelled, the old name remains.
            tabFilePage.ToolTipText = developmentPanel.FullFileName;
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentFileSave control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentFileSave_Click(object sender, EventArgs e)
        {
            if (AnDocumentIsActive(tfcDevelopment))
            {
                CTRL.TabFilePage tabFilePage = (CTRL.TabFilePage)tfcDevelopment.TabPages[tfcDevelopment.SelectedIndex];
                string tfpText = tabFilePage.Text;

                CTRL.DevelopmentPanel developmentPanel = (CTRL.DevelopmentPanel)tabFilePage.Controls[0];
                // A new document has no file yet, so Save goes through Save As to get a name.
                if (developmentPanel.Development.IsNew)
                {
                    _DevelopmentFileSaveAs(tabFilePage);
                }
                else
                {
                    _DevelopmentFileSave(tabFilePage);
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentFileSaveAs control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentFileSaveAs_Click(object sender, EventArgs e)
        {
            if (AnDocumentIsActive(tfcDevelopment))
            {
                CTRL.TabFilePage tabFilePage = (CTRL.TabFilePage)tfcDevelopment.TabPages[tfcDevelopment.SelectedIndex];
                _DevelopmentFileSaveAs(tabFilePage);
            }
        }

        /// <summary>
        /// Closes the Development file.
        /// </summary>
        /// <param name="tfp">The tfp.</param>
        private void _CloseDevelopmentFile(CTRL.TabFilePage tfp)
        {
            bool doClose;
            CTRL.DevelopmentPanel developmentPanel = (CTRL.DevelopmentPanel)tfp.Controls[0];
            DEV.DEV_Development d = developmentPanel.Development;

            if (d.Modified)
            {
                // The default button is No, so pressing Enter keeps the modified document open.
                doClose = MessageBox.Show(this,
                                          ("The <FILENAME> file has been modified, " +
                                          "close it without saving the changes?").Replace("<FILENAME>", developmentPanel.FullFileName ?? tfp.Text),
                                          "Development",
                                          MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Question,
                                          MessageBoxDefaultButton.Button2) == DialogResult.Yes;
            }
            else
            {
                doClose = true;
            }

            if (doClose)
            {
                // This removes the selected tab, not necessarily tfp. Callers select tfp first,
                // and Close All does so before each call.
                int i = tfcDevelopment.SelectedIndex;
                tfcDevelopment.TabPages.RemoveAt(i);
                _developmentDocumentList.RemoveAt(i);
                // Selection moves to the tab before the closed one. If the first tab was closed,
                // it stays at index 0, and the Find/Replace window is closed.
                i--;
                if (i < 0)
                {
                    i = 0;
                    if (_frmFindReplace != null)
                    {
                        _frmFindReplace_CloseClick(null, _frmFindReplace.GetFindReplaceArguments());
                    }
                }
                // When the last tab is gone there is nothing to select, and SelectedIndex is left
                // alone.
                if (tfcDevelopment.TabPages.Count > 0)
                {
                    // After the first tab is removed, Mono keeps index 0 selected without showing
                    // its page, so setting 0 again does nothing; stepping through -1, as New does,
                    // shows it.
                    if (i == 0 && Globals.IsMono)
                    {
                        tfcDevelopment.SelectedIndex = -1;
                    }
                    tfcDevelopment.SelectedIndex = i;
                }
                _OnOffMenuDevelopment(false);
            }
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentFileClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentFileClose_Click(object sender, EventArgs e)
        {
            if (AnDocumentIsActive(tfcDevelopment))
            {
                CTRL.TabFilePage tabFilePage = (CTRL.TabFilePage)tfcDevelopment.TabPages[tfcDevelopment.SelectedIndex];
                _CloseDevelopmentFile(tabFilePage);
            }
        }

        /// <summary>
        /// Handles the TabClosed event of the tfcDevelopment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="ea">The <see cref="CTRL.TabClosedEventArgs"/> instance containing the event data.</param>
        private void tfcDevelopment_TabClosed(object sender, CTRL.TabClosedEventArgs ea)
        {
            // This closes the selected tab through the same path as the menu, with the same
            // unsaved-change prompt.
            _smiDevelopmentFileClose_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Handles the Click event of the _smiDevelopmentFileCloseAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _smiDevelopmentFileCloseAll_Click(object sender, EventArgs e)
        {
            if (tfcDevelopment.TabPages.Count > 0)
            {
                int currIdx = 0;

                // If the user keeps a modified document, the count is unchanged and the loop steps
                // past it. If the document closed, the next one has moved into the same index, so
                // the index stays.
                while (currIdx < _developmentDocumentList.Count)
                {
                    tfcDevelopment.SelectedIndex = currIdx;
                    int currCount = _developmentDocumentList.Count;

                    CTRL.TabFilePage tabFilePage = (CTRL.TabFilePage)tfcDevelopment.TabPages[tfcDevelopment.SelectedIndex];
                    _CloseDevelopmentFile(tabFilePage);

                    if (currCount == _developmentDocumentList.Count)
                    {
                        currIdx++;
                    }
                }
            }
            else
            {
                // A null sender means the call came from form closing, not the menu, so an empty
                // tab set needs no beep.
                if (sender != null)
                {
                    _Beep(false);
                }
            }
        }
        #endregion
        #endregion

        #region General (private) methods
        /// <summary>
        /// Saves the settings.
        /// </summary>
        /// <param name="settigsFFN">The settigs FFN.</param>
        private void _saveSettings(string settigsFFN)
        {
            // The settings folder is created first, since saving into a missing directory would
            // fail.
            string path = Path.GetDirectoryName(settigsFFN);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            // The flag is reset before each save, so it reports only this attempt.
            _serializationException = false;
            SETS.BriveRaSettings.Save(_settings, settigsFFN, out _serializationException);
        }
        /// <summary>
        /// Handles the FormClosed event of the _frmMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosedEventArgs"/> instance containing the event data.</param>
        private void _frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Save CMP settings
            _settings.CompilerSettings.CompilerOption = (CMP.CMP_Option)fppCompiler.SelectedOption;
            // Tool options are copied from the panels just before the settings are written, so the
            // file holds their state at exit.
            _settings.CompilerSettings.ControllerSN = fppCompiler.ControllerSN;
            _settings.CompilerSettings.LastDeviceInfoFilePath = fppCompiler.FullFileNameDeviceInfo;
            _settings.CompilerSettings.LastCompilerSourcePath = fppCompiler.FullFileNameSource;
            _settings.CompilerSettings.LastCompilerDestinationPath = fppCompiler.FullFileNameDestination;

            // Save CANL settings
            _settings.CANLogParserSettings.CANLogParserOption = (CANL.CANL_Option)fppCANLogParser.SelectedOption;
            _settings.CANLogParserSettings.LastCANLogParserSourcePath = fppCANLogParser.FullFileNameSource;
            _settings.CANLogParserSettings.LastCANLogParserDestinationPath = fppCANLogParser.FullFileNameDestination;

            try
            {
                // A failed write is reported but does not stop the window closing.
                _saveSettings(_settigsFFN);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this,
                                "Writing settings file '<FILENAME>' failed!\r\n\r\nError details:\r\n<EXCEPTION>\r\n\r\nThe next time you run it, the default settings will be used.".Replace("<FILENAME>", _settigsFFN).Replace("<EXCEPTION>", ex.Message),
                                Application.ProductName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Handles the FormClosing event of the frmMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="FormClosingEventArgs"/> instance containing the event data.</param>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every document is offered for closing. If any document remains because the user kept
            // it, the window stays open.
            _smiDevelopmentFileCloseAll_Click(null, new EventArgs());
            _smiDashboardConfiguratorFileCloseAll_Click(null, new EventArgs());
            if (_developmentDocumentList.Count > 0 || _dashboardConfiguratorDocumentList.Count > 0)
            {
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Handles the Move event of the frmMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void frmMain_Move(object sender, EventArgs e)
        {
            // Only a normal window stores its location, so a maximized or minimized position does
            // not replace the restore position.
            if (_settings != null && WindowState == FormWindowState.Normal)
            {
                _settings.MainFormDialogSettings.Location = this.Location;
            }
        }
        /// <summary>
        /// Handles the Resize event of the _frmMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _frmMain_Resize(object sender, EventArgs e)
        {
            // Resize already fires while the designer code runs, before the settings exist.
            if (_settings == null)
            {
                return;
            }
            // Size and location are recorded only in the normal state.
            if (WindowState == FormWindowState.Normal)
            {
                _settings.MainFormDialogSettings.Location = this.Location;
                _settings.MainFormDialogSettings.Size = this.Size;
                _settings.MainFormDialogSettings.WindowState = SETS.DialogSettings.DialogWindowState.Normal;
            }
            else if (this.WindowState == FormWindowState.Maximized)
            {
                _settings.MainFormDialogSettings.WindowState = SETS.DialogSettings.DialogWindowState.Maximized;
            }
            else
            {
                // A minimized window is saved as Normal, so the next start is not minimized.
                _settings.MainFormDialogSettings.WindowState = SETS.DialogSettings.DialogWindowState.Normal;
            }
        }
        /// <summary>
        /// Handles the KeyUp event of the frmMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void frmMain_KeyUp(object sender, KeyEventArgs e)
        {
            if (_chordWaitingForSecondKey)
            {
                // This is true when the released key code already holds every bit of the stored
                // modifiers, which ends the pending chord.
                bool releaseFirstCursoryKey = (_chordFirstPartOfCommandModifierCodes | e.KeyCode) == e.KeyCode;
                if (releaseFirstCursoryKey)
                {
                    _chordReset();
                }
            }
        }

        /// <summary>
        /// Determines whether [has visible forms].
        /// </summary>
        /// <returns></returns>
        private bool HasVisibleForms()
        {
            foreach (Form form in Application.OpenForms)
            {
                // skip myself
                if (form == this)
                {
                    continue;
                }
                // return true as soon as another visible form is found
                if (form.Visible)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handles the Tick event of the _timerDocumentsToOpen control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _timerDocumentsToOpen_Tick(object sender, EventArgs e)
        {
            // Queued documents are opened only when no worker thread is running and no other form
            // is visible, so no open dialog is interrupted.
            if (_threadBusy == null && !HasVisibleForms() && _fifoDocumentsToOpen.Count() > 0)
            {
                // The array is sized from the count at this moment. Slots that stay null are
                // skipped by OpenDocuments; documents queued meanwhile wait for the next tick.
                _args = new string[_fifoDocumentsToOpen.Count()];
                int i = 0;
                // With one allowed trial, the first failed dequeue ends the loop and reports the
                // error. Documents dequeued so far are still opened.
                uint maxTrials = 1;
                uint currTrials = 0;

                while (i < _args.Length && !_fifoDocumentsToOpen.IsEmpty && currTrials < maxTrials)
                {
                    string ffn;
                    bool isDequeued = _fifoDocumentsToOpen.TryDequeue(out ffn);
                    if (isDequeued)
                    {
                        _args[i] = ffn;
                        i++;
                    }
                    else
                    {
                        currTrials++;
                    }
                }
                if (currTrials >= maxTrials)
                {
                    MessageBox.Show(this,
                                    "Unable to get documents to open from queue!",
                                    "BriveRa",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error,
                                    MessageBoxDefaultButton.Button1);
                }
                OpenDocuments();
            }
        }
        #endregion

        #region Shared by all tabs
        /// <summary>
        /// Handles the DrawItem event of the _tabMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DrawItemEventArgs"/> instance containing the event data.</param>
        private void _tabMain_DrawItem(object sender, DrawItemEventArgs e)
        {
            SolidBrush backBrush = new SolidBrush(tabMain.TabPages[e.Index].BackColor);
            e.Graphics.FillRectangle(backBrush, e.Bounds);
            backBrush.Dispose();
            string txtTab = tabMain.TabPages[e.Index].Text;
            TextRenderer.DrawText(e.Graphics, txtTab, this.Font, e.Bounds, Color.Black);
            if (e.Index == tabMain.TabCount - 1)
            {
                Rectangle r = tabMain.GetTabRect(e.Index);
                // The "CTRL+(#)" hint is drawn only while it fits to the right of the last tab.
                // The two leading underscores add margin to the measured width.
                Size s = TextRenderer.MeasureText("__CTRL+(#)", tabMain.Font);
                if (r.X + r.Width < tabMain.ClientRectangle.X + tabMain.ClientRectangle.Width - s.Width)
                {
                    // The rectangle spans the whole control width less 5 pixels, and the text is
                    // right-aligned, so the hint sits at the far right of the tab strip.
                    Rectangle r2 = new Rectangle(0, 0, tabMain.Width - 5, r.Height);
                    StringFormat f = new StringFormat();
                    f.Alignment = StringAlignment.Far;
                    f.LineAlignment = StringAlignment.Center;
                    e.Graphics.DrawString("CTRL+(#)", tabMain.Font, Brushes.Black, r2, f);
                    f.Dispose();
                }
            }
        }
        /// <summary>
        /// Handles the SelectedIndexChanged event of the _tabMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Find/Replace works on the current editor, so it is closed whenever the main tab
            // changes.
            if (_frmFindReplace != null)
            {
                _frmFindReplace_CloseClick(null, _frmFindReplace.GetFindReplaceArguments());
            }
            TabControl tc = (TabControl)sender;
            if (tc.SelectedIndex == 1)
            {
                // A control has only one parent, so each menu strip is removed before it is added
                // elsewhere. The one mstEmptyMenu ends up on whichever of pages 1 and 2 is not
                // showing its own menu.
                tabMain.TabPages[1].Controls.Remove(mstEmptyMenu);
                tabMain.TabPages[1].Controls.Add(mstDevelopment);
                tabMain.TabPages[2].Controls.Remove(mstDashboardConfigurator);
                tabMain.TabPages[2].Controls.Add(mstEmptyMenu);

                if (tfcDevelopment.SelectedIndex > -1)
                {
                    // Focus goes to the editor of the current document, if there is one.
                    tfcDevelopment.TabPages[tfcDevelopment.SelectedIndex].Controls[0].Focus(); //Give focus to current TextBox
                }
                tfcAny_SelectedIndexChanged(tfcDevelopment, new EventArgs());
                _OnOffMenuDevelopment(false);
            }
            else if (tc.SelectedIndex == 2)
            {
                tabMain.TabPages[1].Controls.Remove(mstDevelopment);
                tabMain.TabPages[1].Controls.Add(mstEmptyMenu);
                tabMain.TabPages[2].Controls.Remove(mstEmptyMenu);
                tabMain.TabPages[2].Controls.Add(mstDashboardConfigurator);

                if (tfcDashboardConfigurator.SelectedIndex > -1)
                {
                    tfcDashboardConfigurator.TabPages[tfcDashboardConfigurator.SelectedIndex].Controls[0].Focus(); //Give focus to current TextBox
                }
                tfcAny_SelectedIndexChanged(tfcDashboardConfigurator, new EventArgs());
                _OnOffMenuDashboardConfigurator();
            }
            else
            {
                // On any other tab both pages get the empty menu, so neither editor menu stays
                // attached.
                tabMain.TabPages[1].Controls.Remove(mstDevelopment);
                tabMain.TabPages[1].Controls.Add(mstEmptyMenu);
                tabMain.TabPages[2].Controls.Remove(mstDashboardConfigurator);
                tabMain.TabPages[2].Controls.Add(mstEmptyMenu);
            }
            _setupEnvironmentStatus();
        }
        /// <summary>
        /// Handles the KeyDown event of the _frmMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void _frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+1 to Ctrl+6 select main tabs 0 to 5. Handled stops the key going on to the
            // focused control.
            switch (e.KeyData)
            {
                case Keys.Control | Keys.D1:
                    tabMain.SelectedIndex = 0;
                    e.Handled = true;
                    break;
                case Keys.Control | Keys.D2:
                    tabMain.SelectedIndex = 1;
                    e.Handled = true;
                    break;
                case Keys.Control | Keys.D3:
                    tabMain.SelectedIndex = 2;
                    e.Handled = true;
                    break;
                case Keys.Control | Keys.D4:
                    tabMain.SelectedIndex = 3;
                    e.Handled = true;
                    break;
                case Keys.Control | Keys.D5:
                    tabMain.SelectedIndex = 4;
                    e.Handled = true;
                    break;
                case Keys.Control | Keys.D6:
                    tabMain.SelectedIndex = 5;
                    e.Handled = true;
                    break;
            }
        }
        /// <summary>
        /// Gets the stringList.
        /// </summary>
        /// <param name="listString">The list string.</param>
        /// <returns></returns>
        private string _getstringList(string prefix, List<string> listString)
        {
            string text;
            if (listString.Count > 0)
            {
                List<string> checkedItems = new List<string>();
                text = prefix;
                foreach (string s in listString)
                {
                    if (!checkedItems.Contains(s))
                    {
                        checkedItems.Add(s);
                        text += "\n    - " + s + ";";
                    }
                }
                // The trailing ";" of the last entry becomes ".". For "a" and "b" the text ends
                // "\n    - a;\n    - b.". Duplicates are listed once, compared case-sensitively.
                text = text.Substring(0, text.Length - 1) + ".";
            }
            else
            {
                // An empty list gives an empty string, which OpenDocuments reads as nothing to
                // report.
                text = string.Empty;
            }
            return text;
        }

        /// <summary>
        /// Refreshes the Dashboard doc.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="docType">Type of the document.</param>
        /// <param name="filesAlreadyOpened">The files already opened.</param>
        private void _openDashboardDoc(string fileName, PID.PID_DashboardConfigurator.DashboardDocumentTypeEnum docType, ref List<string> filesAlreadyOpened)
        {
            List<string> fullFileNames = tfcDashboardConfigurator.GetAllFullFileNames(null);
            // The name is lowercased before the lookup, so a match needs the list to hold
            // lowercase names.
            bool dowork = !fullFileNames.Contains(fileName.ToLower());
            if (dowork)
            {
                // The Dashboard tab is selected before opening, so the menu swap runs before the
                // new document tab is added.
                tabMain.SelectedIndex = 2;
                _Action_DashboardConfiguratorFileOpen(null, null, fileName, docType);
            }
            else
            {
                filesAlreadyOpened.Add(fileName);
            }
        }

        /// <summary>
        /// Refreshes the Development doc.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="filesAlreadyOpened">The files already opened.</param>
        private void _openDevelopmentDoc(string fileName, ref List<string> filesAlreadyOpened)
        {
            List<string> fullFileNames = tfcDevelopment.GetAllFullFileNames(null);
            // The name is lowercased before the lookup, so a match needs the list to hold
            // lowercase names.
            bool dowork = !fullFileNames.Contains(fileName.ToLower());
            if (dowork)
            {
                // The Development tab is selected before opening, so the menu swap runs before the
                // new document tab is added.
                tabMain.SelectedIndex = 1;
                _Action_DevelopmentSourceFileOpen(null, null, fileName);
            }
            else
            {
                filesAlreadyOpened.Add(fileName);
            }
        }

        /// <summary>
        /// Refreshes the view.
        /// </summary>
        public void OpenDocuments()
        {
            List<string> filesNotFound = new List<string>();
            List<string> filesNotSupported = new List<string>();
            List<string> filesAlreadyOpened = new List<string>();

            // _args must not be null here. The timer fills it before calling, and it is cleared
            // again below.
            if (_args.Length > 0)
            {
                ApplicationBusy(true, true);

                foreach (string ffn in _args)
                {
                    // Null or empty entries, including unused queue slots, are skipped.
                    if (!string.IsNullOrEmpty(ffn))
                    {
                        try
                        {
                            if (File.Exists(ffn))
                            {
                                // The extension is lowercased, so ".SDS" and ".sds" open the same
                                // way.
                                string extension = Path.GetExtension(ffn).ToLower();
                                if (extension == ".sds")
                                {
                                    _openDevelopmentDoc(ffn, ref filesAlreadyOpened);
                                }
                                else if (extension == ".udp")
                                {
                                    _openDashboardDoc(ffn, PID.PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator, ref filesAlreadyOpened);
                                }
                                else if (extension == ".uplib")
                                {
                                    _openDashboardDoc(ffn, PID.PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary, ref filesAlreadyOpened);
                                }
                                else if (extension == ".jdp")
                                {
                                    _openDashboardDoc(ffn, PID.PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator, ref filesAlreadyOpened);
                                }
                                else if (extension == ".jplib")
                                {
                                    _openDashboardDoc(ffn, PID.PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary, ref filesAlreadyOpened);
                                }
                                else if (extension == ".glib")
                                {
                                    _openDashboardDoc(ffn, PID.PID_DashboardConfigurator.DashboardDocumentTypeEnum.GaugeLibrary, ref filesAlreadyOpened);
                                }
                                else
                                {
                                    filesNotSupported.Add(ffn);
                                }


                            }
                            else
                            {
                                filesNotFound.Add(ffn);
                            }
                        }
                        catch (Exception)
                        {
                            filesNotSupported.Add(ffn);
                        }
                    }
                } //end foreach

                ApplicationBusy(false, true);
                this.Refresh();
            } //end  if (_args.Length > 0)

            // _args is cleared so the timer builds a new array for the next batch.
            _args = null; //reset queue

            string tempFilesNotFound = _getstringList("Files not found:", filesNotFound);
            string tempFilesNotSupported = _getstringList("Files not opened:", filesNotSupported);
            string tempfilesAlreadyOpened = _getstringList("Files already opened:", filesAlreadyOpened);


            // The three lists are joined with new lines in a fixed order: not found, not opened,
            // already opened. Empty parts are left out.
            string warningListOfDocuments = tempFilesNotFound;

            if (tempFilesNotSupported != string.Empty)
            {
                if (warningListOfDocuments != string.Empty)
                {
                    warningListOfDocuments += "\n" + tempFilesNotSupported;
                }
                else
                {
                    warningListOfDocuments = tempFilesNotSupported;
                }
            }
            if (tempfilesAlreadyOpened != string.Empty)
            {
                if (warningListOfDocuments != string.Empty)
                {
                    warningListOfDocuments += "\n" + tempfilesAlreadyOpened;
                }
                else
                {
                    warningListOfDocuments = tempfilesAlreadyOpened;
                }
            }
            // A message is shown only when at least one file could not be opened or was already
            // open.
            if (warningListOfDocuments != string.Empty)
            {
                MessageBox.Show(this,
                                warningListOfDocuments,
                                Application.ProductName,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Handles the Shown event of the frmMain control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void _frmMain_Shown(object sender, EventArgs e)
        {
            OpenDocuments();
        }
        #endregion
    }
}
