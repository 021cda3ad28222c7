/*
 * Handles the main form's menu commands for dashboard documents (UDS and J1939 PIDs libraries,
 * gauge libraries and dashboard projects) and for the text editor on the development tab. New and
 * Open build or locate a PID_DashboardConfigurator and pass it, with an extension or file filter,
 * to generic file helpers. Save, Save As and Export go through callback methods that those helpers
 * call with the chosen file name. Each dashboard tab holds a DashboardConfiguratorPanel as
 * Controls[0], and a tab's index is also its index in _dashboardConfiguratorDocumentList, so
 * closing a tab removes the entry at the same position in both. Edit commands run only when their
 * menu item is enabled, and the form beeps when the editor reports that the action did nothing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text.Json;

using BriveRa.SETS;
using BriveRa.PID;
using BriveRa.CTRL;
using BriveRa.DIALOG;

namespace BriveRa
{
    public partial class frmMain : Form
    {
        #region Event handler from "Dashboard File" UDS/J1939 pair sub-menus

        /// <summary>
        /// Shared by the New handlers. It brackets the tab creation with ApplicationBusy(true) and
        /// ApplicationBusy(false) and passes null as the last argument of
        /// _DashboardConfiguratorFileNewOrOpen. The document is typed dynamic, so the call is bound
        /// at run time.
        /// </summary>
        private void _AddNewDashboardTabFile(object sender, EventArgs ea, dynamic document, string fileExtension)
        {
            ApplicationBusy(true);

            _DashboardConfiguratorFileNewOrOpen(sender, ea, document, fileExtension, null);

            ApplicationBusy(false);
        }

        /// <summary>
        /// A new UDS library is a PIDsLibrary configurator with isJ1939 false, opened in a tab
        /// whose extension is ".uplib". The J1939 handler below differs only by isJ1939 true and
        /// ".jplib".
        /// </summary>
        private void _smiDashboardConfiguratorFileNewPIDsLibraryUDS_Click(object sender, System.EventArgs e)
        {
            PID_DashboardConfigurator dc = new PID_DashboardConfigurator(PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary, isJ1939: false);

            _AddNewDashboardTabFile(sender, e, document: dc, fileExtension: ".uplib");
        }

        private void _smiDashboardConfiguratorFileNewPIDsLibraryJ1939_Click(object sender, System.EventArgs e)
        {
            PID_DashboardConfigurator dc = new PID_DashboardConfigurator(PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary, isJ1939: true);

            _AddNewDashboardTabFile(sender, e, document: dc, fileExtension: ".jplib");
        }

        private void _smiDashboardConfiguratorFileOpenPIDsLibraryUDS_Click(object sender, System.EventArgs e)
        {
            // The full names of every file already open in a dashboard tab go to the generic
            // opener as checkedList.
            var list = tfcDashboardConfigurator.GetAllFullFileNames();

            // The last UDS PIDs library path from settings is passed positionally as the fourth
            // argument. _Action_DashboardConfiguratorFileOpen is the callback that is handed each
            // chosen file.
            _GenericFilesOpen(sender, e,
                              documentType: PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary,
                              title: "UDS PIDs Library - Open",
                              _settings.DashboardConfiguratorSettings.LastPIDsLibraryUDSPath,
                              filter: "UDS PIDs Library file (*.uplib)|*.uplib",
                              filterIndex: 1,
                              isJ1939: true,
                              checkedList: list,
                              action: _Action_DashboardConfiguratorFileOpen,
                              toolTipAdded: "Dashboard");
        }

        private void _smiDashboardConfiguratorFileOpenPIDsLibraryJ1939_Click(object sender, System.EventArgs e)
        {
            var list = tfcDashboardConfigurator.GetAllFullFileNames();

            _GenericFilesOpen(sender, e,
                              documentType: PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary,
                              title: "J1939 PIDs Library - Open",
                              _settings.DashboardConfiguratorSettings.LastPIDsLibraryJ1939Path,
                              filter: "J1939 PIDs Library file (*.jplib)|*.jplib",
                              filterIndex: 1,
                              isJ1939: true,
                              checkedList: list,
                              action: _Action_DashboardConfiguratorFileOpen,
                              toolTipAdded: "Dashboard");
        }

        /// <summary>
        /// A gauge library belongs to neither protocol, so isJ1939 is null. For that reason the
        /// Save As code never reads IsJ1939.Value for this document type.
        /// </summary>
        private void _smiDashboardConfiguratorFileNewGaugesLibrary_Click(object sender, System.EventArgs e)
        {
            PID_DashboardConfigurator dc = new PID_DashboardConfigurator(PID_DashboardConfigurator.DashboardDocumentTypeEnum.GaugeLibrary, isJ1939: null);

            _AddNewDashboardTabFile(sender, e, document: dc, fileExtension: ".glib");
        }


        private void _smiDashboardConfiguratorFileOpenGaugesLibraryClick(object sender, System.EventArgs e)
        {
            var list = tfcDashboardConfigurator.GetAllFullFileNames();
            _GenericFilesOpen(sender, e,
                              documentType: PID_DashboardConfigurator.DashboardDocumentTypeEnum.GaugeLibrary,
                              title: "Gauge Library - Open",
                              _settings.DashboardConfiguratorSettings.LastGaugesLibraryPath,
                              filter: "Gauge Library file (*.glib)|*.glib",
                              filterIndex: 1,
                              isJ1939: true,
                              checkedList: list,
                              action: _Action_DashboardConfiguratorFileOpen,
                              toolTipAdded: "Dashboard");
        }

        #endregion

        #region Event handler from "Dashboard File" sub-menus

        /// <summary>
        /// Callback that _GenericFilesSave uses to write one file. The order matters: any cell or
        /// control still being edited is ended first, then the grid contents are copied into the
        /// configurator by UpdateFromDataGridViews(false), and only then is the file written with
        /// _fileEncoding. The panel's FullFileName is set to the target name after the Save call
        /// returns.
        /// </summary>
        private void _Action_DashboardConfiguratorFileSave(string fullFileName, object controlPanelObject, object dataObject)
        {
            var dashboardConfiguratorPanel = (DashboardConfiguratorPanel)controlPanelObject;
            dashboardConfiguratorPanel.ForceEventualEndEditCellOrControl();

            PID_DashboardConfigurator dashboardConfigurator = (PID_DashboardConfigurator)dataObject;
            dashboardConfiguratorPanel.UpdateFromDataGridViews(false);
            // Whatever Save reports through its out parameter is stored in the
            // _serializationException field. No exception from that parameter is thrown here.
            dashboardConfigurator.Save(fullFileName, _fileEncoding, out _serializationException);
            dashboardConfiguratorPanel.FullFileName = fullFileName;
        }

        /// <summary>
        /// Saves one dashboard tab. newFullFileName is null for a plain Save and carries the
        /// dialog's choice when called from Save As.
        /// </summary>
        private void _DashboardConfiguratorFileSave(TabFilePage tabFilePage, string newFullFileName = null)
        {
            var dashboardConfiguratorPanel = (DashboardConfiguratorPanel)tabFilePage.Controls[0];
            var dashboardConfigurator = dashboardConfiguratorPanel.DashboardConfigurator;
            // The extension comes from the tab caption and is lowercased, so a caption
            // "Engine.JPLIB" gives ".jplib". A caption with no dot gives an empty string.
            var fileExtension = Path.GetExtension(tabFilePage.Text).ToLower();

            _GenericFilesSave(  tabFilePage,
                                currentFullFileName: dashboardConfiguratorPanel.FullFileName,
                                newFullFileName,
                                fileExtension: fileExtension,
                                controlPanelObject: dashboardConfiguratorPanel,
                                dataObject: dashboardConfigurator,
                                action: _Action_DashboardConfiguratorFileSave,
                                toolTipAdded: "Dashboard");

            // Runs after every call to _GenericFilesSave, because no result is checked here. The
            // menu state is refreshed afterwards.
            dashboardConfigurator.ClearAllLists();

            _OnOffMenuDashboardConfigurator();
        }


        /// <summary>
        /// Adapter that matches the Save As callback shape (tab page, file name). It sends the
        /// chosen name into the normal save path as newFullFileName.
        /// </summary>
        private void _Action_DashboardConfiguratorFileSaveAs(TabFilePage tabFilePage, string fullFileName)
        {
            _DashboardConfiguratorFileSave(tabFilePage, newFullFileName: fullFileName);
        }

        /// <summary>
        /// Chooses the dialog title, extension and filter from the panel's PanelStyle and, for
        /// projects and PIDs libraries, from IsJ1939. After the dialog it reads FullFileName back
        /// from the panel and stores it as the last-used path for that kind of document. Example: a
        /// J1939 PIDs library gets ".jplib" and the filter "J1939 PIDs Library file
        /// (*.jplib)|*.jplib", and the saved name goes to LastPIDsLibraryJ1939Path.
        /// </summary>
        private void _DashboardConfiguratorFileSaveAs(TabFilePage tabFilePage)
        {
            var dashboardConfiguratorPanel = (DashboardConfiguratorPanel)tabFilePage.Controls[0];

            switch (dashboardConfiguratorPanel.PanelStyle)
            {
                case PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator:
                    {
                        // The suggested name is built from the panel's file name, the tab caption
                        // and the last project path for the panel's protocol.
                        var currentFullFileName = _GetCurrentFullFileName(dashboardConfiguratorPanel.FullFileName,dashboardConfiguratorPanel.Parent.Text,
                                                                            dashboardConfiguratorPanel.IsJ1939.Value ? _settings.DashboardConfiguratorSettings.LastDashboardProjectJ1939Path
                                                                                                                     : _settings.DashboardConfiguratorSettings.LastDashboardProjectUDSPath);
                        var title           = dashboardConfiguratorPanel.IsJ1939.Value ? "J1939 Dashboard Project - Save"
                                                                                       : "UDS Dashboard Project - Save";
                        var fileExtension   = dashboardConfiguratorPanel.IsJ1939.Value ? ".jdp" : ".udp";
                        var filter          = dashboardConfiguratorPanel.IsJ1939.Value ? "J1939 Dashboard Project file (*.jdp)|*.jdp": "UDS Dashboard Project file (*.udp)|*.udp";

                        // _Action_DashboardConfiguratorFileSaveAs is the callback that receives
                        // the name the user picks.
                        _GenericFileSaveAs(tabFilePage,
                                            title: title,
                                            fullFileName: currentFullFileName,
                                            fileExtension: fileExtension,
                                            filter: filter,
                                            filterIndex: 1,
                                            action: _Action_DashboardConfiguratorFileSaveAs);
                        // Records the path read back from the panel after the dialog; a Save As
                        // cancelled on a new document leaves no file name, and the last path stays.
                        if (string.IsNullOrEmpty(dashboardConfiguratorPanel.FullFileName))
                            break;
                        // IsJ1939.Value is read here as well, so a project panel must carry a
                        // protocol flag.
                        if (dashboardConfiguratorPanel.IsJ1939.Value)
                            _settings.DashboardConfiguratorSettings.LastDashboardProjectJ1939Path = dashboardConfiguratorPanel.FullFileName;
                        else
                            _settings.DashboardConfiguratorSettings.LastDashboardProjectUDSPath = dashboardConfiguratorPanel.FullFileName;

                  }
                    break;

                case PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary:
                    {
                        // Same pattern as the project branch, using the last PIDs library path for
                        // the panel's protocol.
                        var currentFullFileName = _GetCurrentFullFileName(dashboardConfiguratorPanel.FullFileName, dashboardConfiguratorPanel.Parent.Text,
                                                                            dashboardConfiguratorPanel.IsJ1939.Value ? _settings.DashboardConfiguratorSettings.LastPIDsLibraryJ1939Path
                                                                                                                     : _settings.DashboardConfiguratorSettings.LastPIDsLibraryUDSPath);
                        var title           = dashboardConfiguratorPanel.IsJ1939.Value ? "J1939 PIDs Library - Save"
                                                                                       : "UDS PIDs Library - Save";
                        var fileExtension   = dashboardConfiguratorPanel.IsJ1939.Value ? ".jplib" : ".uplib";
                        var filter          = dashboardConfiguratorPanel.IsJ1939.Value ? "J1939 PIDs Library file (*.jplib)|*.jplib" : "UDS PIDs Library file (*.uplib)|*.uplib";

                        _GenericFileSaveAs(tabFilePage,
                                            title: title,
                                            fullFileName: currentFullFileName,
                                            fileExtension: fileExtension,
                                            filter: filter,
                                            filterIndex: 1,
                                            action: _Action_DashboardConfiguratorFileSaveAs);

                        // The tooltip is set from FullFileName before the empty check, so it is
                        // updated even when no name was chosen.
                        tabFilePage.ToolTipText = dashboardConfiguratorPanel.FullFileName;

                        if (string.IsNullOrEmpty(dashboardConfiguratorPanel.FullFileName))
                            break;
                        if (dashboardConfiguratorPanel.IsJ1939.Value)
                            _settings.DashboardConfiguratorSettings.LastPIDsLibraryJ1939Path = dashboardConfiguratorPanel.FullFileName;
                        else
                            _settings.DashboardConfiguratorSettings.LastPIDsLibraryUDSPath = dashboardConfiguratorPanel.FullFileName;
                    }
                    break;

                case PID_DashboardConfigurator.DashboardDocumentTypeEnum.GaugeLibrary:
                    {
                        // A gauge library has a single last-used path that serves both protocols.
                        var currentFullFileName = _GetCurrentFullFileName(dashboardConfiguratorPanel.FullFileName, dashboardConfiguratorPanel.Parent.Text,
                                                                            _settings.DashboardConfiguratorSettings.LastGaugesLibraryPath);
                        _GenericFileSaveAs( tabFilePage,
                                            title: "Gauge Library - Save",
                                            fullFileName: currentFullFileName,
                                            fileExtension: ".glib",
                                            filter: "Gauge Library file (*.glib)|*.glib",
                                            filterIndex: 1,
                                            action: _Action_DashboardConfiguratorFileSaveAs);

                        // As in the library branch, the tooltip is set first and the last path is
                        // stored only when a name exists.
                        tabFilePage.ToolTipText = dashboardConfiguratorPanel.FullFileName;
                        if (string.IsNullOrEmpty(dashboardConfiguratorPanel.FullFileName))
                            break;
                        _settings.DashboardConfiguratorSettings.LastGaugesLibraryPath = dashboardConfiguratorPanel.FullFileName;
                    }
                    break;

                default:
                    // Any PanelStyle not handled above stops here with an ApplicationException.
                    // The function name is put into the message by replacing the <NAME>
                    // placeholder.
                    throw new ApplicationException("Unexpected case in function '<NAME>'!".Replace("<NAME>", "_DashboardConfiguratorFileSaveAs"));
            }
        }

        /// <summary>
        /// A document still marked IsNew has no file of its own, so Save is turned into Save As.
        /// Any other document is saved under its current name. Nothing happens when no dashboard
        /// document is active.
        /// </summary>
        private void _smiDashboardConfiguratorFileSave_Click(object sender, System.EventArgs e)
        {
            if (AnDocumentIsActive(tfcDashboardConfigurator))
            {
                TabFilePage tfp = (TabFilePage)tfcDashboardConfigurator.TabPages[tfcDashboardConfigurator.SelectedIndex];
                string tabName = tfp.Text;
                DashboardConfiguratorPanel dcp = (DashboardConfiguratorPanel)tfp.Controls[0];
                // The test is an explicit comparison with true, so only true routes the document
                // to Save As.
                if (dcp.DashboardConfigurator.IsNew == true)
                    _DashboardConfiguratorFileSaveAs(tfp);
                else
                    _DashboardConfiguratorFileSave(tfp);
            }
        }

        /// <summary>
        /// Save As always opens the dialog, even for documents that already have a file name.
        /// </summary>
        private void _smiDashboardConfiguratorFileSaveAs_Click(object sender, System.EventArgs e)
        {
            if (AnDocumentIsActive(tfcDashboardConfigurator))
            {
                TabFilePage tfp = (TabFilePage)tfcDashboardConfigurator.TabPages[tfcDashboardConfigurator.SelectedIndex];

                _DashboardConfiguratorFileSaveAs(tfp);
            }
        }


        /// <summary>
        /// Export callback. SelectOnlyDashboardConfigurationRows decides whether there is anything
        /// to export. On success the export path is remembered and a success message is queued. On
        /// failure an error message is queued and any partly written UTF file is deleted. In every
        /// case the configurator's lists are cleared in the finally block.
        /// </summary>
        private void _Action_DashboardConfiguratorFileExport(TabFilePage tabFilePage, string fullFileName)
        {
            DashboardConfiguratorPanel dcp = (DashboardConfiguratorPanel)tabFilePage.Controls[0];
            dcp.ForceEventualEndEditCellOrControl();

            PID_DashboardConfigurator pdc = dcp.DashboardConfigurator;

            string utfFileName = null;

            try
            {
                if (dcp.SelectOnlyDashboardConfigurationRows())     //True if found any rows to export
                {
                    // The product name and version are passed along with the file name and
                    // encoding. utfFileName is an out argument, so after an exception it is
                    // non-null only if the export assigned it before throwing.
                    pdc.DashboardConfiguratorFileExport(fullFileName, _fileEncoding, Application.ProductName, Application.ProductVersion, out utfFileName);
                    // The export path is stored only after DashboardConfiguratorFileExport has
                    // returned without an exception.
                    _settings.DashboardConfiguratorSettings.LastDashboardProjectExportPath = fullFileName;
                    //Show Success Dialog
                    this.BeginInvoke(new MethodInvoker(() =>
                    {
                        dcp.SelectOnlyDashboardConfigurationRows();     //Just to indicate what was exported!
                        // The message box runs through BeginInvoke, so it appears after the
                        // current handler (and the dialog that called it) has returned. The rows
                        // are selected again just before it shows.
                        MessageBox.Show(this,
                                        "Dashboard Script export Successful.\r\n\r\n<FILENAME>".Replace("<FILENAME>", fullFileName),
                                        "Dashboard",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Asterisk);
                    }));
             }
                else
                    MessageBox.Show(this, "Nothing to export!", "Dashboard", MessageBoxButtons.OK, MessageBoxIcon.Warning);                   
            }
            catch (Exception exc)
            {
                // The error message is queued the same way, so it shows after this method has
                // returned and the file cleanup below has already run.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    dcp.SelectOnlyDashboardConfigurationRows(); //Just to indicate what was exported!
                    MessageBox.Show(this,
                                    "Dashboard Script export failed!\r\n\r\nError details:\r\n<EXCEPTION>".Replace("<EXCEPTION>", exc.Message),
                                    "Dashboard",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                }));

                if (utfFileName != null)
                {
                    // Failures while deleting the partial file are ignored, so the original error
                    // is the one the user sees.
                    try { File.Delete(utfFileName); } catch (Exception) { }
                }
            }
            finally
            {
                // Runs after success, after the "Nothing to export!" warning and after a failure
                // alike.
                pdc.ClearAllLists();
            }
         }


        /// <summary>
        /// Only a panel whose PanelStyle is DashboardConfigurator can be exported; any other style
        /// just beeps. The dialog suggests LastDashboardProjectExportPath and forces the ".sds"
        /// extension, and the dialog title always says UDS.
        /// </summary>
        private void _smiDashboardConfiguratorFileExportDashboardProject_Click(object sender, System.EventArgs e)
        {
            if (AnDocumentIsActive(tfcDashboardConfigurator))
            {
                // The panel is taken from SelectedTab here, while the tab page below is taken
                // through SelectedIndex. Both point to the current tab.
                DashboardConfiguratorPanel dashboardConfiguratorPanel = (DashboardConfiguratorPanel)tfcDashboardConfigurator.SelectedTab.Controls[0];
                switch (dashboardConfiguratorPanel.PanelStyle)
                {
                    case PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator:
                        {
                            TabFilePage tabFilePage = (TabFilePage)tfcDashboardConfigurator.TabPages[tfcDashboardConfigurator.SelectedIndex];

                            _GenericFileSaveAs(tabFilePage,
                                                title: "UDS Dashboard Project - Export",
                                                fullFileName: _settings.DashboardConfiguratorSettings.LastDashboardProjectExportPath,
                                                fileExtension: ".sds",
                                                filter: "ElroLin Script file (*.sds)|*.sds",
                                                filterIndex: 1,
                                                action: _Action_DashboardConfiguratorFileExport);
                        }
                        break;

                    default:
                        _Beep(false);
                        break;
                }

            }
        }
        #endregion

        #region Event handler from "Dashboard - File - Close" sub-menus

        /// <summary>
        /// Closes a dashboard tab. Any edit still open is ended first so that Modified is current,
        /// and a modified document asks for confirmation, with No as the default button. The
        /// removal uses tfcDashboardConfigurator.SelectedIndex, not the index of tfp, so callers
        /// must pass the currently selected tab.
        /// </summary>
        private void _CloseDashboardConfiguratorFile(TabFilePage tfp)
        {
            DashboardConfiguratorPanel dcp = (DashboardConfiguratorPanel)tfp.Controls[0];
            dcp.ForceEventualEndEditCellOrControl();
            PID_DashboardConfigurator pdc = dcp.DashboardConfigurator;

            bool canClose = false;
            if (pdc.Modified == true)
                canClose = (MessageBox.Show(this,
                                       "The <FILENAME> file has been modified, close it without saving the changes?".Replace("<FILENAME>", dcp.FullFileName), "Dashboard", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes);
            else
                canClose = true;

            if (canClose == true)
            {
                var idx = tfcDashboardConfigurator.SelectedIndex;
                // The tab and its document entry are removed at the same index. This keeps the two
                // collections aligned.
                tfcDashboardConfigurator.TabPages.RemoveAt(idx);
                _dashboardConfiguratorDocumentList.RemoveAt(idx);

                // The tab to the left is selected next. Example: closing index 2 selects 1, and
                // closing index 0 gives -1, which is clamped to 0. In that case an open
                // find/replace window is also closed with its current arguments.
                idx--;
                if (idx < 0)
                {
                    idx = 0;
                    if (_frmFindReplace != null)
                        _frmFindReplace_CloseClick(null, arguments: _frmFindReplace.GetFindReplaceArguments());
                }

                // When no tabs remain, SelectedIndex is left alone.
                if (tfcDashboardConfigurator.TabPages.Count > 0)
                    tfcDashboardConfigurator.SelectedIndex = idx;
            }

            // The menus are refreshed even when the user chose not to close.
            _OnOffMenuDashboardConfigurator();
        }


        private void _smiDashboardConfiguratorFileClose_Click(object sender, System.EventArgs e)
        {
            if (AnDocumentIsActive(tfcDashboardConfigurator))
            {
                TabFilePage tfp = (TabFilePage)tfcDashboardConfigurator.TabPages[tfcDashboardConfigurator.SelectedIndex];

                _CloseDashboardConfiguratorFile(tfp);
            }
        }

        /// <summary>
        /// A tab's own close button goes through the menu Close handler with a fresh EventArgs, so
        /// it acts on the selected tab.
        /// </summary>
        private void tfcDashboardConfigurator_TabClosed(object sender, TabClosedEventArgs ea)
        {
            _smiDashboardConfiguratorFileClose_Click(sender, new EventArgs());
        }

        /// <summary>
        /// Closes every dashboard tab one by one. Each tab is selected before the call, because
        /// _CloseDashboardConfiguratorFile removes at SelectedIndex. With no tabs open, it beeps
        /// only when sender is non-null.
        /// </summary>
        private void _smiDashboardConfiguratorFileCloseAll_Click(object sender, System.EventArgs e)
        {
            if (tfcDashboardConfigurator.TabPages.Count > 0)
            {
                int i = 0;

                while (i < _dashboardConfiguratorDocumentList.Count)
                {
                    tfcDashboardConfigurator.SelectedIndex = i;

                    int beforeCount = _dashboardConfiguratorDocumentList.Count;

                    TabFilePage tfp = (TabFilePage)tfcDashboardConfigurator.TabPages[tfcDashboardConfigurator.SelectedIndex];
                    _CloseDashboardConfiguratorFile(tfp);

                    // If the count did not change, the user kept that document, so i moves past
                    // it. Otherwise the next tab has shifted into slot i. Example: with three tabs
                    // where the first is kept, i becomes 1, and the other two are both closed at
                    // index 1 before the loop ends.
                    if (beforeCount == _dashboardConfiguratorDocumentList.Count)
                        i++;
                }
            }
            else
                if (sender != null)
                _Beep(false);
        }


        #endregion

        #region Event handler from "Development - Edit" sub-menus

        private bool _GoToLine(DevelopmentPanel dp)
        {
            frmGoToLine ggl = new frmGoToLine(_settings.DevelopmentSettings.GoToLineDialogSettings, dp.TextArea.Selection.Start.iLine + 1, dp.TextArea.LinesCount);
            return (ggl.ShowDialog(this) == DialogResult.OK) ? dp.GoToLine(ggl.GoToLineNumber) : false;
        }


        /// <summary>
        /// Opens a modeless find/replace window for one text container. Any earlier window that is
        /// not disposed is closed through the close handler first. The container is stored in
        /// _activeTextContainer for the find, replace, count and close handlers hooked below.
        /// </summary>
        private void _FindReplace(bool enableReplace, object textContainer)
        {
            if ((_frmFindReplace != null) && !_frmFindReplace.IsDisposed)
                _frmFindReplace_CloseClick(null, arguments: _frmFindReplace.GetFindReplaceArguments());

            FindReplaceSettings findReplaceSettings = null;
            bool isDashboard = false;
            string selectedText = string.Empty;
            _activeTextContainer = textContainer;
            // The type is compared exactly, so a subclass of either panel type falls through to
            // the exception.
            var type = _activeTextContainer.GetType();
            if (type == typeof(DevelopmentPanel))
            {
                _frmFindReplace = new frmFindReplace(_settings.DevelopmentSettings.FindAndReplaceSettings, enableReplace, parentForm: this);
                findReplaceSettings = _settings.DevelopmentSettings.FindAndReplaceSettings;
                isDashboard = false;
                DevelopmentPanel dp = (DevelopmentPanel)textContainer;
                selectedText = dp.SelectedText;
            }
            else if (type == typeof(DashboardConfiguratorPanel))
            {
                // Dashboard searches use the dashboard's own find/replace settings, and the seed
                // text is the current cell's formatted value rather than a text selection.
                _frmFindReplace = new frmFindReplace(_settings.DashboardConfiguratorSettings.FindAndReplaceSettings, enableReplace, parentForm: this);
                var dcp = (DashboardConfiguratorPanel)textContainer;
                dcp.ForceEventualEndEditCellOrControl();
                findReplaceSettings = _settings.DashboardConfiguratorSettings.FindAndReplaceSettings;
                isDashboard = true;
                selectedText = dcp.CurrentCellFormattedValue;
                dcp.ForceEventualEndEditCellOrControl();
            }
            else
                throw new ApplicationException($"Unexpected case in function '<NAME>'!".Replace("<NAME>", "_FindReplace"));


            // When the settings object is null, a fresh FindReplaceSettings is created locally so
            // FindText can still be assigned below.
            if (findReplaceSettings == null)
                findReplaceSettings = new FindReplaceSettings(isDashboard);

            // All five window events are connected each time a new window is created here.
            _frmFindReplace.FindNextClick += _frmFindReplace_FindClick;
            _frmFindReplace.ReplaceNextClick += _frmFindReplace_ReplaceNextClick;
            _frmFindReplace.ReplaceAllClick += _frmFindReplace_ReplaceAllClick;
            _frmFindReplace.CountAllClick += _frmFindReplace_CountClick;
            _frmFindReplace.CloseClick += _frmFindReplace_CloseClick;

            if (!string.IsNullOrEmpty(selectedText))
            {
                //Truncate the SelectedText if it was too long!
                int max = _settings.BehaviorConstantsSettings.MAXIMUM_LENGTH_OF_SEARCH_TEXT.Value;
                // Over-long seed text is cut to MAXIMUM_LENGTH_OF_SEARCH_TEXT after a notice.
                // Example: with a maximum of 100, a 150-character selection keeps its first 100
                // characters.
                if (selectedText.Length > max)
                {
                    MessageBox.Show(this,
                                    "The selected text is too long, only the first <LENGTH> characters are used!".Replace("<LENGTH>", max.ToString()),
                                    "Development", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    selectedText = selectedText.Substring(0, max);
                }

                findReplaceSettings.FindText = selectedText;
            }

            // The window is shown by setting Visible rather than with ShowDialog, so the caller
            // continues at once.
            _frmFindReplace.Visible = true;
        }


        /// <summary>
        /// Runs one edit or view command on the active development tab. The menu state is refreshed
        /// before the switch so that each Enabled check reflects the current editor. Every case
        /// runs only when its menu item is enabled, and a false result from the editor gives a
        /// beep. The menus are refreshed again afterwards.
        /// </summary>
        private void _DevelopmentTextEditCommand(EditAndViewCommandEnum textEditCommand)
        {
            if (AnDocumentIsActive(tfcDevelopment))
            {
                _OnOffMenuDevelopment(false);

                TabFilePage tfp = (TabFilePage)tfcDevelopment.TabPages[tfcDevelopment.SelectedIndex];
                DevelopmentPanel dp = (DevelopmentPanel)tfp.Controls[0];

                switch (textEditCommand)
                {
                    case EditAndViewCommandEnum.Find:
                        if (smiDevelopmentEditFind.Enabled)
                            _FindReplace(false, dp);
                        break;

                    case EditAndViewCommandEnum.Replace:
                        if (smiDevelopmentEditReplace.Enabled)
                            _FindReplace(true, dp);
                        break;

                    case EditAndViewCommandEnum.Undo:
                        if (smiDevelopmentEditUndo.Enabled)
                        {
                            // Undo and Redo check CanUndo and CanRedo first and beep instead of
                            // calling the editor when nothing is available.
                            if (dp.CanUndo)
                                dp.Undo();
                            else
                                _Beep(false);
                        }
                        break;

                    case EditAndViewCommandEnum.Redo:
                        if (smiDevelopmentEditRedo.Enabled)
                        {
                            if (dp.CanRedo)
                                dp.Redo();
                            else
                                _Beep(false);
                        }
                        break;

                    case EditAndViewCommandEnum.Backspace:
                        if (smiDevelopmentEditBackspace.Enabled)
                            if (!dp.Backspace())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.Delete:
                        if (smiDevelopmentEditDelete.Enabled)
                            if (!dp.Delete())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.DecreaseIndent:
                        if (smiDevelopmentEditDecreaseIndent.Enabled)
                            if (!dp.DecreaseIndent())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.IncreaseIndent:
                        if (smiDevelopmentEditIncreaseIndent.Enabled)
                            if (!dp.IncreaseIndent())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.Cut:
                        if (smiDevelopmentEditCut.Enabled)
                            if (!dp.Cut())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.Copy:
                        if (smiDevelopmentEditCopy.Enabled)
                            if (!dp.Copy())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.Paste:
                        if (smiDevelopmentEditPaste.Enabled)
                            if (!dp.Paste())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.Comment:
                        // CommentUncomment(false) adds comment marks and CommentUncomment(true)
                        // removes them, matching the Comment and Uncomment cases.
                        if (smiDevelopmentEditComment.Enabled)
                            if (!dp.CommentUncomment(false))
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.Uncomment:
                        if (smiDevelopmentEditUncomment.Enabled)
                            if (!dp.CommentUncomment(true))
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.ToggleInsertReplace:
                        // Toggling insert/replace mode is the only editor action here whose result
                        // is not checked.
                        if (smiDevelopmentEditToggleInsertReplaceMode.Enabled)
                            dp.ToggleInsert();
                        break;

                    case EditAndViewCommandEnum.SelectAll:
                        if (smiDevelopmentEditSelectAll.Enabled)
                            if (!dp.SelectAll())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.IncreaseZoom:
                        if (smiDevelopmentViewIncreaseZoom.Enabled)
                            if (!dp.IncreaseZoom())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.DecreaseZoom:
                        if (smiDevelopmentViewDecreaseZoom.Enabled)
                            if (!dp.DecreaseZoom())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.DefaultZoom:
                        if (smiDevelopmentViewDefaultZoom.Enabled)
                            if (!dp.DefaultZoom())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.GoToLine:
                        // The go-to-line helper returns false on cancel as well as on failure, so
                        // both beep.
                        if (smiDevelopmentViewGoToLine.Enabled)
                            if (!_GoToLine(dp))
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.SetBookmark:
                        if (smiDevelopmentViewSetBookmark.Enabled)
                            if (!dp.SetBookmark())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.RemoveBookmark:
                        if (smiDevelopmentViewRemoveBookmark.Enabled)
                            if (!dp.RemoveBookmark())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.NextBookmark:
                        if (smiDevelopmentViewNextBookmark.Enabled)
                            if (!dp.NextBookmark())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.PreviousBookmark:
                        if (smiDevelopmentViewPreviousBookmark.Enabled)
                            if (!dp.PreviousBookmark())
                                _Beep(false);
                        break;

                    case EditAndViewCommandEnum.ClearAllBookmarks:
                        // With no bookmarks it beeps without asking. Otherwise it asks for
                        // confirmation, and answering No also beeps.
                        if (smiDevelopmentViewClearAllBookmarks.Enabled)
                        {
                            if (dp.TextArea.Bookmarks.Count == 0)
                                _Beep(false);
                            else if (MessageBox.Show(this,
                                                        "Delete all bookmarks?",
                                                        "Development", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                if (!dp.ClearAllBookmarks())
                                    _Beep(false);
                            }
                            else
                                _Beep(false);
                        }
                        break;

                    // A command with no case here only beeps.
                    default:
                        _Beep(false);
                        break;
                }

                _OnOffMenuDevelopment(false);
            }
        }


        #endregion

        #region Event handler from "Development - View" sub-menus
        /// <summary>
        /// Opening the File, Edit or View menu refreshes the enabled state of its items before the
        /// list is shown.
        /// </summary>
        private void _smiDevelopmentFile_Click(object sender, System.EventArgs e)
        {
            _OnOffMenuDevelopment(false);
        }

        private void _smiDevelopmentEdit_Click(object sender, System.EventArgs e)
        {
            _OnOffMenuDevelopment(false);
        }

        private void _smiDevelopmentView_Click(object sender, System.EventArgs e)
        {
            _OnOffMenuDevelopment(false);
        }
        #endregion


        /// <summary>
        /// The dashboard File and Edit menus refresh their items the same way when opened.
        /// </summary>
        private void smiDashboardConfiguratorFile_Click(object sender, EventArgs e)
        {
            _OnOffMenuDashboardConfigurator();
        }

        private void smiDashboardConfiguratorEdit_Click(object sender, EventArgs e)
        {
            _OnOffMenuDashboardConfigurator();
        }

        /// <summary>
        /// These menu handlers map each item to its command value, and _DevelopmentTextEditCommand
        /// applies it to the active tab.
        /// </summary>
        private void _smiDevelopmentEditFind_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.Find);
        }

        private void _smiDevelopmentEditReplace_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.Replace);
        }

        private void _smiDevelopmentEditUndo_Click(object sender, EventArgs e)
        {
            _DevelopmentTextEditCommand(EditAndViewCommandEnum.Undo);
        }
    }
}
