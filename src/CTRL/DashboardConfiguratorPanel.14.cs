/*
 * A UserControl that edits one PID_DashboardConfigurator document in up to five DataGridViews (PID
 * requests, composite PIDs, gauges, dashboard, options) plus a notes box. The constructor sets
 * PanelStyle and the label texts from the document type and stores the document, then _setPanel
 * removes the controls that type does not use. It fills each remaining grid through
 * _setDataGridView, where the list object adds its own columns and rows.
 * _loadingDataGridViewInProgress is true only while grids are being filled. The options grid shows
 * two rows as hex text and stores them as byte or UInt64, and every resize re-places the splitters
 * at fixed shares of the parent size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using BriveRa.PID;


namespace BriveRa.CTRL {
    public partial class DashboardConfiguratorPanel : UserControl {
        BCK_DocumentChangesHandler _changesHandler = new BCK_DocumentChangesHandler();
        int _onlyCurrentRow = -1;

        /// <summary>
        /// System colours for the enabled and disabled looks of the workspace and cells, so they
        /// follow the user's display settings.
        /// </summary>
        private static readonly Color _Color_WorkspaceBackgroundColorEnable = SystemColors.AppWorkspace;
        private static readonly Color _Color_WorkspaceBackgroundColorDisable = SystemColors.ButtonFace;
        private static readonly Color _Color_CellBackColorEnable = SystemColors.Window;
        private static readonly Color _Color_CellForeColorEnable = SystemColors.ControlText;
        private static readonly Color _Color_CellBackColorDisable = SystemColors.ButtonFace;
        private static readonly Color _Color_CellForeColorDisable = SystemColors.GrayText;
        private static readonly Color _Color_ReadOnlyCellBackColorEnable = SystemColors.InactiveCaption;
        private static readonly Color _Color_ReadOnlyCellForeColorEnable = SystemColors.ControlText;
        private static readonly Color _Color_ReadOnlyCellBackColorDisable = SystemColors.ButtonFace;
        private static readonly Color _Color_ReadOnlyCellForeColorDisable = SystemColors.GrayText;

        #region DataGridView cell style

        /// <summary>
        /// These standard styles start empty; _setDataGridView merges the designer's default style
        /// into them before assigning them to a grid.
        /// </summary>
        DataGridViewCellStyle _dgvPIDRequestsCellStyleStandard = new DataGridViewCellStyle();
        DataGridViewCellStyle _dgvCompositePIDsCellStyleStandard = new DataGridViewCellStyle();
        DataGridViewCellStyle _dgvGaugesCellStyleStandard = new DataGridViewCellStyle();
        DataGridViewCellStyle _dgvDashboardCellStyleStandard = new DataGridViewCellStyle();
        /// <summary>
        /// Read-only styles set only BackColor, so every other property comes from the grid's
        /// default style.
        /// </summary>
        DataGridViewCellStyle _dgvPIDRequestsCellStyleForReadOnly = new DataGridViewCellStyle { BackColor = _Color_ReadOnlyCellBackColorEnable };
        DataGridViewCellStyle _dgvCompositePIDsCellStyleForReadOnly = new DataGridViewCellStyle { BackColor = _Color_ReadOnlyCellBackColorEnable };
        DataGridViewCellStyle _dgvGaugesCellStyleForReadOnly = new DataGridViewCellStyle { BackColor = _Color_ReadOnlyCellBackColorEnable };
        DataGridViewCellStyle _dgvDashboardCellStyleForReadOnly = new DataGridViewCellStyle { BackColor = _Color_ReadOnlyCellBackColorEnable };
        DataGridViewCellStyle _dgvOptionsCellStyleStandard = new DataGridViewCellStyle();
        DataGridViewCellStyle _dgvOptionsCellStyleForReadOnly = new DataGridViewCellStyle { BackColor = _Color_ReadOnlyCellBackColorEnable };

        #endregion

        #region "Delegates and Events"

        public delegate void DataErrorEvent(object sender, DataGridViewDataErrorEventArgs e);
        public new event DataErrorEvent DataError = delegate { /* Do nothing. This avoids the null check when raising the event. */ };

        public delegate void OperationWithoutConsequencesEvent();
        public event OperationWithoutConsequencesEvent OperationWithoutConsequences = delegate { /* Do nothing. This avoids the null check when raising the event. */ };

        public delegate void SelectionChangedEvent();
        public event SelectionChangedEvent SelectionChanged = delegate { /* Do nothing. This avoids the null check when raising the event. */ };

        #endregion

        #region OnEvent

        /// <summary>
        /// A "Source" column must be a DataGridViewComboBoxColumn or the cast throws; its choices
        /// are exactly the keys of DashboardConfigurator.SensorIDList.
        /// </summary>
        private void _dgvPIDRequests_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            if (e.Column.Name == "Source")
            {
                DataGridViewComboBoxColumn dataGridViewComboBoxColumn = (DataGridViewComboBoxColumn)e.Column;
                dataGridViewComboBoxColumn.DataSource = DashboardConfigurator.SensorIDList.Keys;
            }
        }

        #endregion

        #region Dashboard Options          
        /// <summary>
        /// Turns text typed into the value column (index 1) of the options grid into a byte or
        /// UInt64, chosen by the key text in column 0. Null or empty input, other columns and other
        /// keys are left to the grid's own parsing. When TryParse fails, ParsingApplied stays false
        /// and the grid parses as usual.
        /// </summary>
        private void dgvPIDOptions_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.Value == null || ((e.Value.GetType() == typeof(string)) && ((string)e.Value == String.Empty))) return;

            if (e.ColumnIndex == 1)
            {
                DataGridView dgv = (DataGridView)sender;

                if ((String)dgv.Rows[e.RowIndex].Cells[0].Value == "ElroLin Address")
                {
                    // The prefix test reads the current cell's edited text lowercased, so "0X1F"
                    // and "0x1f" both count as hex; "0x1F" gives 31, and "0x100" fails because it
                    // exceeds 255.
                    string s = dgv.CurrentCell.EditedFormattedValue.ToString().ToLower();
                    // Text must be longer than the prefix: "0x" alone falls to the decimal branch,
                    // where Byte.TryParse fails and nothing is applied.
                    if ((s.Length > "0x".Length) && (s.Substring(0, "0x".Length) == "0x"))
                    {
                        byte b = 0;
                        if (Byte.TryParse(_GetHexStringWithoutPrefix(e.Value.ToString()), NumberStyles.HexNumber, null, out b))
                        {
                            e.Value = b;
                            e.ParsingApplied = true;
                        }
                    }
                    // Text without the prefix is decimal, as the option's check reads it.
                    else if (Byte.TryParse(e.Value.ToString(), NumberStyles.Integer, null, out byte d))
                    {
                        e.Value = d;
                        e.ParsingApplied = true;
                    }
                }
                else if ((String)dgv.Rows[e.RowIndex].Cells[0].Value == "ElroLin Name")
                {
                    // Same rule with UInt64: up to 16 hex digits fit, so a 17-digit value fails to
                    // parse.
                    string s = dgv.CurrentCell.EditedFormattedValue.ToString().ToLower();
                    if ((s.Length > "0x".Length) && (s.Substring(0, "0x".Length) == "0x"))
                    {
                        UInt64 b = 0;
                        if (UInt64.TryParse(_GetHexStringWithoutPrefix(e.Value.ToString()), NumberStyles.HexNumber, null, out b))
                        {
                            e.Value = b;
                            e.ParsingApplied = true;
                        }
                    }
                    else if (UInt64.TryParse(e.Value.ToString(), NumberStyles.Integer, null, out UInt64 d))
                    {
                        e.Value = d;
                        e.ParsingApplied = true;
                    }
                }
            }
        }

        /// <summary>
        /// Inverse of dgvPIDOptions_CellParsing for the same two rows, so a parsed value shows
        /// again as hex text.
        /// </summary>
        private void dgvPIDOptions_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.Value == null || ((e.Value.GetType() == typeof(string)) && ((string)e.Value == String.Empty))) return;

            if (e.ColumnIndex == 1)
            {
                DataGridView dgv = (DataGridView)sender;

                if ((String)dgv.Rows[e.RowIndex].Cells[0].Value == "ElroLin Address")
                {
                    // The cell must hold a boxed byte, since unboxing an int or other type throws;
                    // 31 shows as "0x1F".
                    byte b = (Byte)e.Value;
                    e.Value = ("0x" + b.ToString("X2"));
                    e.FormattingApplied = true;
                }
                else if ((String)dgv.Rows[e.RowIndex].Cells[0].Value == "ElroLin Name")
                {
                    // The cell must hold a boxed UInt64; the value is padded to 16 digits, so 255
                    // shows as "0x00000000000000FF".
                    UInt64 b = (UInt64)e.Value;
                    e.Value = ("0x" + b.ToString("X16"));
                    e.FormattingApplied = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Sets all five splitters from their parents' current client sizes, so the layout keeps
        /// its shares after any resize.
        /// </summary>
        private void _PlaceSplitter()
        {
            // Skipped with no parent or parent form and while the form is minimized, so no
            // distance is derived from a minimized window.
            if (Parent != null && ParentForm != null && ParentForm.WindowState != FormWindowState.Minimized)
            {
                // The multiply comes before the integer division, so the share is kept, e.g.
                // height 455 -> 409, not 4 * 90 = 360, nor 0 under 100 pixels.
                splHorizBetweenTablesAndOptions.SplitterDistance = splHorizBetweenTablesAndOptions.Parent.ClientSize.Height * 90 / 100;
                // Half the parent height, e.g. 600 -> 300.
                splHorizBetweenPIDsAndOther.SplitterDistance = splHorizBetweenPIDsAndOther.Parent.ClientSize.Height / 2;
                // Integer arithmetic, e.g. width 1000 -> 590 for the request table's side.
                splVertBetweenPIDsRequestsAndComposite.SplitterDistance = splVertBetweenPIDsRequestsAndComposite.Parent.ClientSize.Width * 59 / 100;
                splVertBetweenGaugeAndDashboard.SplitterDistance = splVertBetweenGaugeAndDashboard.Parent.ClientSize.Width * 79 / 100;
                // Follows the gauge/dashboard splitter less 49 pixels, e.g. 790 -> 741, so it must
                // be set after the line above.
                splVertBetweenNoteAndOptions.SplitterDistance = (splVertBetweenGaugeAndDashboard.SplitterDistance - 49);
            }
        }

        /// <summary>
        /// The base call runs first, so Resize subscribers are notified before the splitters move.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            _PlaceSplitter();
        }

        /// <summary>
        /// Prepares the options grid: the row set is fixed by PID_OptionList, since users cannot
        /// add, delete, reorder or resize, and only one row can be selected.
        /// </summary>
        private void _setOptionsDataGridView()
        {
            DataGridView dgv = dgvPIDOptions;

            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToResizeRows = false;
            dgv.AllowUserToOrderColumns = false;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            dgv.MultiSelect = false;
            dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgv.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            dgv.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;

            // Mono fills in nothing a default cell style leaves unset, so the designer's font and
            // colours are kept under the style's own values.
            DataGridViewCellStyle designerCellStyle = new DataGridViewCellStyle(dgv.DefaultCellStyle);
            // The designer's style is copied, the options style's own set values are laid over the
            // copy, and the result is copied back, so values set in code win and unset ones take
            // the designer's.
            designerCellStyle.ApplyStyle(_dgvOptionsCellStyleStandard);
            _dgvOptionsCellStyleStandard.ApplyStyle(designerCellStyle);
            dgv.DefaultCellStyle = _dgvOptionsCellStyleStandard;
            PID_OptionList list = _dashboardConfigurator.PIDOptionList;
            // PID-Liste speichern im Tag des DataGridView
            dgv.Tag = list;

            // Raised while PID_OptionList adds columns and rows, and cleared once both are in.
            _loadingDataGridViewInProgress = true;

            // Spalten der PID-Liste in das DataGridView einfügen
            list.ColumnsAddToDataGridView(dgv);
            // PID_OptionList must create a column named "Key", or this indexer returns null and
            // the assignment throws.
            dgv.Columns["Key"].DefaultCellStyle = _dgvOptionsCellStyleForReadOnly;

            // Zeilen dem DatagridView aus der PID-Liste per Reflection hinzufügen
            list.RowsAddToDataGridView(dgv);

            _loadingDataGridViewInProgress = false;
        }

        /// <summary>
        /// dataSource is dynamic, so ColumnsAddToDataGridView and RowsAddToDataGridView are bound
        /// at run time; any list offering both works, and one lacking them throws when called.
        /// </summary>
        private void _setDataGridView(DataGridView dgv, DataGridViewCellStyle dgvCellStyle, dynamic dataSource)
        {

            dgv.AllowUserToAddRows = false;  // Important to load because of the AllowUserToAddRows setting for ReadOnly
            dgv.AllowUserToDeleteRows = true;
            dgv.AllowUserToResizeRows = false;
            dgv.AllowUserToOrderColumns = false;
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            dgv.MultiSelect = true;
            dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgv.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
            dgv.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;

            // Same merge as in _setOptionsDataGridView: the given style keeps its own values and
            // takes the designer's for the rest.
            DataGridViewCellStyle designerCellStyle = new DataGridViewCellStyle(dgv.DefaultCellStyle);
            designerCellStyle.ApplyStyle(dgvCellStyle);
            dgvCellStyle.ApplyStyle(designerCellStyle);
            dgv.DefaultCellStyle = dgvCellStyle;
            // The Tag holds the list, so grid handlers can reach the list behind the grid.
            dgv.Tag = dataSource;

            _loadingDataGridViewInProgress = true;

            dataSource.ColumnsAddToDataGridView(dgv);
            dataSource.RowsAddToDataGridView(dgv);
            
            // Handlers are attached only after the rows are loaded, so the fill does not raise
            // them; calling this twice for one grid would attach each handler twice.
            dgv.AllowUserToAddRowsChanged += dgvAlls_AllowUserToAddRowsChanged;
            dgv.CellBeginEdit += dgvAlls_CellBeginEdit;
            dgv.PreviewKeyDown += dgvAlls_PreviewKeyDown;
            dgv.MouseDown += dgvAlls_MouseDown;
            // The grid was set to false above, so this change raises AllowUserToAddRowsChanged
            // with the new handler attached, while the loading flag is still true.
            dgv.AllowUserToAddRows = true;

            _loadingDataGridViewInProgress = false;
        }

        /// <summary>
        /// Detaches the control from its parent, disposes it and sets the caller's field to null
        /// through ref, so later code sees the control as gone. The control must still have a
        /// parent, or the first line throws.
        /// </summary>
        private void _RemoveUnusedControl(ref TableLayoutPanel tlpCtrl)
        {
            tlpCtrl.Parent.Controls.Remove(tlpCtrl);
            tlpCtrl.Dispose();
            tlpCtrl = null;
        }

        private void _RemoveUnusedControl(ref DataGridView dgvCtrl)
        {
            dgvCtrl.Parent.Controls.Remove(dgvCtrl);
            dgvCtrl.Dispose();
            dgvCtrl = null;
        }

        private void _RemoveUnusedControl(ref Label lblCtrl)
        {
            lblCtrl.Parent.Controls.Remove(lblCtrl);
            lblCtrl.Dispose();
            lblCtrl = null;
        }

        /// <summary>
        /// Control.DoubleBuffered is protected, so it is set through reflection with NonPublic
        /// binding; DataGridView painting is then double-buffered.
        /// </summary>
        public void EnableDoubleBufferedOfDataGridView(DataGridView dgv)
        {
            typeof(DataGridView).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, dgv, new object[] { true });
        }


        private void _setPanel()
        {
            // Double buffering is applied to all four grids here, before the switch removes the
            // ones a library type does not use.
            this.DoubleBuffered = true;
            EnableDoubleBufferedOfDataGridView(dgvPIDRequests);
            EnableDoubleBufferedOfDataGridView(dgvCompositePIDs);
            EnableDoubleBufferedOfDataGridView(dgvGauges);
            EnableDoubleBufferedOfDataGridView(dgvDashboard);

            Dock = DockStyle.Fill;

            // Each case removes unused labels, grids and panels, lists the kept grids in Tables in
            // their on-screen order, and fills each kept grid; the options grid is filled only for
            // a dashboard document.
            switch (PanelStyle)
            {
                case PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator:
                    Tables = new List<DataGridView> { dgvPIDRequests, dgvCompositePIDs, dgvGauges, dgvDashboard, dgvPIDOptions };

                    _setDataGridView(dgvPIDRequests, _dgvPIDRequestsCellStyleStandard, _dashboardConfigurator.PIDRequestXxxList);
                    _setDataGridView(dgvCompositePIDs, _dgvCompositePIDsCellStyleStandard, _dashboardConfigurator.PIDCompositesList);
                    _setDataGridView(dgvGauges, _dgvGaugesCellStyleStandard, _dashboardConfigurator.PIDGaugeList);
                    _setDataGridView(dgvDashboard, _dgvDashboardCellStyleStandard, _dashboardConfigurator.PIDDashboardRequestList);

                    // Called only after each grid has its rows and handlers from _setDataGridView.
                    _ToggleAllowUserToAddRows(dgvPIDRequests);
                    _ToggleAllowUserToAddRows(dgvCompositePIDs);
                    _ToggleAllowUserToAddRows(dgvGauges);
                    _ToggleAllowUserToAddRows(dgvDashboard);
                    _setOptionsDataGridView();

                    break;
                // A PIDs library keeps only the request and composite grids and loses the options
                // panel.
                case PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary:
                    _RemoveUnusedControl(ref lblGauges);
                    _RemoveUnusedControl(ref dgvGauges);
                    _RemoveUnusedControl(ref lblDashboard);
                    _RemoveUnusedControl(ref dgvDashboard);
                    Tables = new List<DataGridView> { dgvPIDRequests, dgvCompositePIDs };
                    _setDataGridView(dgvPIDRequests, _dgvPIDRequestsCellStyleStandard, _dashboardConfigurator.PIDRequestXxxList);
                    _setDataGridView(dgvCompositePIDs, _dgvCompositePIDsCellStyleStandard, _dashboardConfigurator.PIDCompositesList);
                    _ToggleAllowUserToAddRows(dgvPIDRequests);
                    _ToggleAllowUserToAddRows(dgvCompositePIDs);
                    _RemoveUnusedControl(ref lblPIDOptions);
                    _RemoveUnusedControl(ref dgvPIDOptions);
                    _RemoveUnusedControl(ref tlpPIDOptions);
                    break;
                // A gauge library keeps only the gauge grid.
                case PID_DashboardConfigurator.DashboardDocumentTypeEnum.GaugeLibrary:
                    _RemoveUnusedControl(ref lblPIDRequests);
                    _RemoveUnusedControl(ref dgvPIDRequests);
                    _RemoveUnusedControl(ref lblCompositePIDs);
                    _RemoveUnusedControl(ref dgvCompositePIDs);
                    _RemoveUnusedControl(ref lblDashboard);
                    _RemoveUnusedControl(ref dgvDashboard);
                    Tables = new List<DataGridView> { dgvGauges };
                    _setDataGridView(dgvGauges, _dgvGaugesCellStyleStandard, _dashboardConfigurator.PIDGaugeList);
                    _ToggleAllowUserToAddRows(dgvGauges);
                    _RemoveUnusedControl(ref lblPIDOptions);
                    _RemoveUnusedControl(ref dgvPIDOptions);
                    _RemoveUnusedControl(ref tlpPIDOptions);
                    break;
                // An unknown document type keeps every control, leaves Tables unassigned and fills
                // no grid.
                default:
                    break;
            }

            // The notes box is filled for every document type, including the default case.
            rtbNotes.Text = _dashboardConfigurator.Notes;
        }

        /// <summary>
        /// InitializeComponent must come first, since the labels set below are created there.
        /// </summary>
        public DashboardConfiguratorPanel(PID_DashboardConfigurator dashboardConfigurator, string fullFileName)
        {
            InitializeComponent();

            if (dashboardConfigurator.DocumentType == PID_DashboardConfigurator.DashboardDocumentTypeEnum.GaugeLibrary)
            {
                PanelStyle = PID_DashboardConfigurator.DashboardDocumentTypeEnum.GaugeLibrary;
                // IsJ1939 is null for a gauge library; for the other two types it is true when the
                // document has a J1939 request list and false otherwise.
                IsJ1939 = null;
                lblGauges.Text = "Gauges (&3)";
                lblNotes.Text = "&Notes";
            }
            else if (dashboardConfigurator.DocumentType == PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary)
            {
                PanelStyle = PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary;
                IsJ1939 = dashboardConfigurator.PIDRequestJ1939List != null;
                if ((bool)IsJ1939) lblPIDRequests.Text = "PID Requests J1939 (&1)";
                else lblPIDRequests.Text = "PID Requests UDS (&1)";
                lblCompositePIDs.Text = "Composite PIDs (&2)";
                lblNotes.Text = "&Notes";
            }
            else
            {
                // A type matching none of the three branches sets no PanelStyle or label text
                // here.
                if (dashboardConfigurator.DocumentType == PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator)
                {
                   PanelStyle = PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator;
                   IsJ1939 = dashboardConfigurator.PIDRequestJ1939List != null;
                   if ((bool)IsJ1939) lblPIDRequests.Text = "PID Requests J1939 (&1)";
                   else lblPIDRequests.Text = "PID Requests UDS (&1)";
                   lblCompositePIDs.Text = "Composite PIDs (&2)";
                   lblGauges.Text = "Gauges (&3)";
                   lblDashboard.Text = "Dashboard (&4)";
                   lblNotes.Text = "&Notes";
                   lblPIDOptions.Text = "&Options";
                }                
            }

            // The document is stored before _setPanel, which reads its lists and notes.
            _dashboardConfigurator = dashboardConfigurator;
            _fullFileName = fullFileName;

            _setPanel();
        }

        /// <summary>
        /// Builds only the designer controls: no document is stored and no grid is filled.
        /// </summary>
        protected DashboardConfiguratorPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only when called from Dispose(), not from a finalizer.
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }
    }
}
