using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.Json;
using System.Text.RegularExpressions;
using FastColoredTextBoxNS;
using BriveRa.CTRL;
using BriveRa.PID;

namespace BriveRa.CTRL
{
    public partial class DashboardConfiguratorPanel : UserControl
    {
        #region ANCHOR Private Fields
        private string _fullFileName;
        private PID_DashboardConfigurator _dashboardConfigurator = new PID_DashboardConfigurator();
        private PID_DashboardConfigurator.DashboardDocumentTypeEnum _panelStyle = PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator;
        private bool? _isJ1939;
        private bool _loadingDataGridViewInProgress = false;
        private bool _undoRedoInProgress = false;
        private DataGridView _activeDataGridView = null;
        private RichTextBox _activeRichTextBox = null;
        private int _selectionLength = 0;
        private string _activeDataGridViewName = null;
        private DataGridViewCell _findStartCell = null;
        private bool _highlightAndCountInProgress = false;
        private System.Text.RegularExpressions.RegexOptions _regularExpressionOptions;
        private string _regularExpressionString;
        private List<DataGridView> Tables;
        private string _notesOriginalValue;
        private bool _newRowEnter;
        private bool _NotesIsInEditMode;
        private bool _pasteInProgress = false;
        private DataGridViewCell _cellCheckedUnderMono;
        private object _valueCheckedUnderMono;
        private bool _shortcutKeyDown;
        #endregion

        #region ANCHOR Designer Controls
        private System.ComponentModel.IContainer components;
        private SplitContainer splHorizBetweenPIDsAndOther;
        private SplitContainer splVertBetweenPIDsRequestsAndComposite;
        private TableLayoutPanel tlpPIDRequests;
        private DataGridView dgvPIDRequests;
        private Label lblPIDRequests;
        private TableLayoutPanel tlpPIDsCompos;
        private DataGridView dgvCompositePIDs;
        private Label lblCompositePIDs;
        private SplitContainer splVertBetweenGaugeAndDashboard;
        private TableLayoutPanel tlpGaugeConfig;
        private DataGridView dgvGauges;
        private Label lblGauges;
        private TableLayoutPanel tlpDashReq;
        private DataGridView dgvDashboard;
        private Label lblDashboard;
        private SplitContainer splHorizBetweenTablesAndOptions;
        private TableLayoutPanel tlpNote;
        private Label lblNotes;
        private RichTextBoxNoZoom rtbNotes;
        private SplitContainer splVertBetweenNoteAndOptions;
        private DataGridView dgvPIDOptions;
        private TableLayoutPanel tlpPIDOptions;
        private Label lblPIDOptions;
        #endregion

        #region ANCHOR Constants
        public const int INDEX_OF_LABEL_CONTROL_FOR_TABLE_NAME = 1; // index of the control is: 0 is the data grid view, 1 is the label for the table name, ...
        private const int _HIDE_COLUMN_COUNT = 0;
        private const int _NOT_ONLY_CURRENT_COLUMN_SEARCH = -1; // in Find and Replace process, when we search in all columns, this must be used instead of DataGridView.CurrentCell.ColumnIndex
        private const int _AVERAGE_NUMBER_OF_CHARS_PER_CELL = 5;

        private const int IDX_PID_ALLS_KEY = 0; // Index of the columns of the table PIDsLibrary

        private const int IDX_PID_GAUGE_ASSOCIATION_GAUGE_INDEX = 0; // Index of the columns of the PIDGaugeAssociation table
        private const int IDX_PID_GAUGE_ASSOCIATION_GAUGE_CONFIGURATION_KEY = 1;
        private const int IDX_PID_GAUGE_ASSOCIATION_PID_COMPOSITE_KEY = 2;
        private const int IDX_PID_GAUGE_ASSOCIATION_NOTES = 3;

        private const int IDX_PID_GAUGE_CONFIGURATION_KEY = 0; // Index of the columns of the PIDGaugeConfiguration table
        private const int IDX_PID_GAUGE_CONFIGURATION_DESC = 1;
        private const int IDX_PID_GAUGE_CONFIGURATION_UNITS = 2;
        private const int IDX_PID_GAUGE_CONFIGURATION_DIGITVAL = 3;
        private const int IDX_PID_GAUGE_CONFIGURATION_VALMIN = 4;
        private const int IDX_PID_GAUGE_CONFIGURATION_VALMAX = 5;
        private const int IDX_PID_GAUGE_CONFIGURATION_DECNUMB = 6;
        private const int IDX_PID_GAUGE_CONFIGURATION_ZONEACOLORID = 7;
        private const int IDX_PID_GAUGE_CONFIGURATION_ZONEBCOLORID = 8;
        private const int IDX_PID_GAUGE_CONFIGURATION_ZONECCOLORID = 9;
        private const int IDX_PID_GAUGE_CONFIGURATION_ZONEBSTART = 10;
        private const int IDX_PID_GAUGE_CONFIGURATION_ZONECSTART = 11;
        private const int IDX_PID_GAUGE_CONFIGURATION_ALARMMIN = 12;
        private const int IDX_PID_GAUGE_CONFIGURATION_ALARMMINON = 13;
        private const int IDX_PID_GAUGE_CONFIGURATION_ALARMMAX = 14;
        private const int IDX_PID_GAUGE_CONFIGURATION_ALARMMAXON = 15;
        private const int IDX_PID_GAUGE_CONFIGURATION_NOTES = 16;

        private const int IDX_PID_COMPOSITES_KEY = 0; // Index of the columns of the PIDComposites table
        private const int IDX_PID_COMPOSITES_PRKEY1 = 1;
        private const int IDX_PID_COMPOSITES_OPERATION1 = 2;
        private const int IDX_PID_COMPOSITES_PRKEY2 = 3;
        private const int IDX_PID_COMPOSITES_OPERATION2 = 4;
        private const int IDX_PID_COMPOSITES_PRKEY3 = 5;
        private const int IDX_PID_COMPOSITES_NOTES = 6;

        private const int IDX_PID_REQUEST_KEY = 0; // Index of the columns of the PIDRequests table
        private const int IDX_PID_REQUEST_SOURCE = 1;
        private const int IDX_PID_REQUEST_UDS_REMOTEID = 2;
        private const int IDX_PID_REQUEST_UDS_LOCALID = 3;
        private const int IDX_PID_REQUEST_UDS_SID = 4;
        private const int IDX_PID_REQUEST_UDS_DID = 5;
        private const int IDX_PID_REQUEST_UDS_START = 6;
        private const int IDX_PID_REQUEST_UDS_LENGTH = 7;
        private const int IDX_PID_REQUEST_UDS_LITTLEENDIAN = 8;
        private const int IDX_PID_REQUEST_UDS_OFFSET = 9;
        private const int IDX_PID_REQUEST_UDS_SCALE = 10;
        private const int IDX_PID_REQUEST_UDS_NOTES = 11;
        /// <summary>
        /// The J1939 request columns reuse indexes 2 to 11, which the UDS layout also uses. The
        /// meaning of a column index depends on IsJ1939, and both layouts keep Notes at 11.
        /// </summary>
        private const int IDX_PID_REQUEST_J1939_PGN = 2;
        private const int IDX_PID_REQUEST_J1939_RADDR = 3;
        private const int IDX_PID_REQUEST_J1939_START = 4;
        private const int IDX_PID_REQUEST_J1939_LENGTH = 5;
        private const int IDX_PID_REQUEST_J1939_MASK = 6;
        private const int IDX_PID_REQUEST_J1939_VALIDITYTIME = 7;
        private const int IDX_PID_REQUEST_J1939_OFFSET = 8;
        private const int IDX_PID_REQUEST_J1939_SCALE = 9;
        private const int IDX_PID_REQUEST_J1939_ISACTIVE = 10;
        private const int IDX_PID_REQUEST_J1939_NOTES = 11;

        private const int IDX_OPTION_NAME = 0; // Index of the columns of options table
        private const int IDX_OPTION_VALUE = 1;
        private const int IDX_OPTION_NOTES = 2;
        #endregion

        #region ANCHOR Public Properties
        public string FullFileName
        {
            get
            {
                return _fullFileName;
            }

            set
            {
                _fullFileName = value;
            }
        }

        public PID_DashboardConfigurator DashboardConfigurator
        {
            get
            {
                return _dashboardConfigurator;
            }
        }

        public string CurrentCellFormattedValue
        {
            get
            {
                if (_activeDataGridView != null && _activeDataGridView.CurrentCell != null)
                {
                    // FormattedValue is not checked for null before ToString is called.
                    return _activeDataGridView.CurrentCell.FormattedValue.ToString();
                }
                else
                {
                    return null;
                }
            }
        }

        [Category("Layout")]
        [Description("Stile del pannello: DashboardConfigurator, PIDsLibrary oppure GaugeLibrary")]
        [Browsable(true)]
        [DefaultValue(PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator)]
        public PID_DashboardConfigurator.DashboardDocumentTypeEnum PanelStyle
        {
            get
            {
                return _panelStyle;
            }

            // Collapsing happens only in the setter and is never undone. A later change back to
            // DashboardConfigurator leaves the earlier collapsed panels hidden.
            set
            {
                switch (value)
                {
                    case PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator:
                        break;

                    case PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary:
                        splHorizBetweenPIDsAndOther.Panel2Collapsed = true;
                        splVertBetweenNoteAndOptions.Panel2Collapsed = true;
                        break;

                    case PID_DashboardConfigurator.DashboardDocumentTypeEnum.GaugeLibrary:
                        splHorizBetweenPIDsAndOther.Panel1Collapsed = true;
                        splVertBetweenGaugeAndDashboard.Panel2Collapsed = true;
                        splVertBetweenNoteAndOptions.Panel2Collapsed = true;
                        break;
                }
                _panelStyle = value;
            }
        }
        
        public bool? IsJ1939
        {
            get
            {
                return _isJ1939;
            }

            set
            {
                // The J1939 choice applies only to the DashboardConfigurator and PIDsLibrary
                // styles. For any other style it is forced to null, so PanelStyle should be set
                // before IsJ1939.
                if (_panelStyle != PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator && _panelStyle != PID_DashboardConfigurator.DashboardDocumentTypeEnum.PIDsLibrary)
                {
                    value = null;
                }
                _isJ1939 = value;
            }
        }

        public bool LoadingDataGridViewInProgress
        {
            get
            {
                return _loadingDataGridViewInProgress;
            }
        }

        public bool UndoRedoInProgress
        {
            get
            {
                return _undoRedoInProgress;
            }
        }

        public BCK_DocumentChangesHandler ChangesHandler
        {
            get
            {
                return _changesHandler;
            }
        }

        public DataGridView ActiveDataGridView
        {
            get
            {
                return _activeDataGridView;
            }
        }

        public RichTextBox ActiveRichTextBox
        {
            get
            {
                return _activeRichTextBox;
            }
        }

        public bool HasElements
        {
            get
            {
                // A grid has elements when it has a row that is not the placeholder new row
                // (NewRowIndex 0 means the placeholder is its only row). dgvPIDOptions is not
                // checked, so options alone do not count.
                return
                    dgvPIDRequests != null && dgvPIDRequests.RowCount > 0 && dgvPIDRequests.NewRowIndex != 0 ||
                    dgvCompositePIDs != null && dgvCompositePIDs.RowCount > 0 && dgvCompositePIDs.NewRowIndex != 0 ||
                    dgvGauges != null && dgvGauges.RowCount > 0 && dgvGauges.NewRowIndex != 0 ||
                    dgvDashboard != null && dgvDashboard.RowCount > 0 && dgvDashboard.NewRowIndex != 0 ||
                    !string.IsNullOrEmpty(rtbNotes.Text);
            }
        }

        public int SelectionLength
        {
            get
            {
                return _selectionLength;
            }
        }
        #endregion
        #region ANCHOR Private Functions
        /// <summary>
        /// Sends a validation failure through the same DataError path that the grid itself raises.
        /// The Commit context makes it report the same way as a failed cell commit.
        /// </summary>
        private void _HandleDataGridViewCellInvalidData(DataGridView dgv, int columnIndex, int rowIndex, string errorMessage)
        {
            Exception ex = new Exception(errorMessage);

            DataGridViewDataErrorEventArgs args = new DataGridViewDataErrorEventArgs(ex, columnIndex, rowIndex, DataGridViewDataErrorContexts.Commit);

            DataError(dgv, args);
        }

        /// <summary>
        /// A combo column's list is refreshed by setting DataSource to null and then back to the
        /// Keys collection. Each Keys collection is read at the moment of the call, so this must
        /// run again after keys are added, renamed or removed. Otherwise cells can hold values that
        /// are not in their list.
        /// </summary>
        private void _RefreshDataGridViewColumnsDataSources()
        {
            // PIDComposites
            if (dgvCompositePIDs != null)
            {
                // The columns 1 "PIDKey1" , 3 "PIDKey2" and 5 "PIDKey3" of PIDComposites are ComboBoxColumn DataGridViewColumn: need for dynamic refresh
                ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[1]).DataSource = null; // for refresh we need to use this method instead of using DataGridView.Refresh()
                ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[1]).DataSource = _dashboardConfigurator.PIDRequestXxxList.Keys;

                ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[3]).DataSource = null; // for refresh we need to use this method instead of using DataGridView.Refresh()
                ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[3]).DataSource = _dashboardConfigurator.PIDRequestXxxList.Keys;

                ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[5]).DataSource = null; // for refresh we need to use this method instead of using DataGridView.Refresh()
                ((DataGridViewComboBoxColumn)dgvCompositePIDs.Columns[5]).DataSource = _dashboardConfigurator.PIDRequestXxxList.Keys;
            }
            // Dashboard
            if (dgvDashboard != null)
            {
                // The columns 1 "Gauge" and 2 "Composite" of Dashboard are ComboBoxColumn DataGridViewColumn: need for dynamic refresh
                ((DataGridViewComboBoxColumn)dgvDashboard.Columns[1]).DataSource = null; // for refresh we need to use this method instead of using DataGridView.Refresh()
                ((DataGridViewComboBoxColumn)dgvDashboard.Columns[1]).DataSource = _dashboardConfigurator.PIDGaugeList.Keys;

                ((DataGridViewComboBoxColumn)dgvDashboard.Columns[2]).DataSource = null; // for refresh we need to use this method instead of using DataGridView.Refresh()
                ((DataGridViewComboBoxColumn)dgvDashboard.Columns[2]).DataSource = _dashboardConfigurator.PIDCompositesList.Keys;
            }
        }

        /// <summary>
        /// SelectAll also selects the placeholder new row, so it is deselected afterwards.
        /// NewRowIndex is -1 when adding rows is off. On Mono SelectAll selects cells, not rows,
        /// and the new row's cells with them, so there the rows are selected one by one.
        /// </summary>
        private void _SelectAllRowsExcludingNewRow(DataGridView dgv)
        {
            if (Globals.IsMono)
            {
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    row.Selected = !row.IsNewRow;
                }
                return;
            }
            dgv.SelectAll();
            if (dgv.NewRowIndex > -1)
            {
                dgv.Rows[dgv.NewRowIndex].Selected = false;
            }
        }

        /// <summary>
        /// Switches AllowUserToAddRows to newState, but only when the current cell is on the last
        /// row. Returns the state it had before the call, so a caller can restore it later. When
        /// the state already equals newState, nothing changes.
        /// </summary>
        private bool _ResumeUserToAddRows(DataGridView dgv, bool newState)
        {
            bool currentState = dgv.AllowUserToAddRows;

            if (newState != dgv.AllowUserToAddRows)
            {
                // The switch happens only when the current cell sits on the last row. Turning
                // AllowUserToAddRows on there appends the placeholder new row at index RowIndex +
                // 1, and the next line moves the caret onto it. For example, with 3 rows and the
                // caret on row 2, rows become 4 and the caret moves to row 3. Turning the flag off
                // on the last row leaves no row at RowIndex + 1, so the caret stays. A grid
                // without a current cell is left as it is.
                if (dgv.CurrentCell != null && dgv.CurrentCell.RowIndex + 1 == dgv.Rows.Count)
                {
                    dgv.AllowUserToAddRows = newState;
                    if (newState)
                    {
                        dgv.CurrentCell = dgv.Rows[dgv.CurrentCell.RowIndex + 1].Cells[dgv.CurrentCell.ColumnIndex];
                    }
                }
            }
            return currentState;
        }

        /// <summary>
        /// By default when data grid has no elements a new row is allowed to be added by cliking the third category data grid's cell. I.e. when we enter in this session. To avoid that and checks whether we are in a new row in currently entering operation. Use it when you want to check so: DataGridView.NewRowIndex > -1
        /// </summary>
        /// <param name="dgv">The DataGridView object</param>
        /// <returns>True if the property DataGridView.AllowUserToAddRows has been suspended</returns>
        private bool _SuspendUserToAddRows(DataGridView dgv, out bool statusChanged)
        {
            // Returns the previous state. statusChanged is true only when rows had been allowed
            // before this call, so a caller knows whether a later restore is needed.
            bool currentState = dgv.AllowUserToAddRows;
            // On Mono, a current cell in the new row leaves the grid editing that row once it is
            // gone, and the new row then never comes back; CancelEdit ends that first.
            dgv.CancelEdit();
            dgv.AllowUserToAddRows = false;
            statusChanged = currentState != dgv.AllowUserToAddRows;
            return currentState;
        }

        /// <summary>
        /// The Tag of the grid must hold an object with a MaxItemsCount member that can be cast to
        /// int. The dynamic lookup fails at run time if it is missing.
        /// </summary>
        private void _ToggleAllowUserToAddRows(DataGridView dataGridView)
        {
            dynamic owner = dataGridView.Tag;
            if (dataGridView.Rows != null)
            {
                // The placeholder new row counts in Rows.Count. With MaxItemsCount = 10, there are
                // two cases. Ten rows with the last one the placeholder means 9 real rows, so
                // adding stays allowed. Ten rows with no placeholder means the limit is reached,
                // so adding is turned off.
                bool canAddRow = dataGridView.Rows.Count != (int)owner.MaxItemsCount ||
                    dataGridView.Rows[dataGridView.Rows.Count - 1].IsNewRow; // if last row is dummy new row
                // A count above the maximum also turns adding off. One case is a placeholder on
                // top of a full table: MaxItemsCount = 10 with 11 rows removes the placeholder.
                if (!canAddRow || dataGridView.Rows.Count > (int)owner.MaxItemsCount)
                {
                    dataGridView.AllowUserToAddRows = false;
                    return;
                }
            }

            if (!dataGridView.AllowUserToAddRows)
            {
                dataGridView.AllowUserToAddRows = true;
            }
        }

        /// <summary>
        /// A row counts as empty when every cell except the one in the "Key" column is null, an
        /// empty string, or false. Any other value type makes the row non-empty. The Key column is
        /// skipped, so a row that holds only a key still counts as empty.
        /// </summary>
        private bool _RowIsEmpty(DataGridView dgv, int rowIndex)
        {
            foreach (DataGridViewCell cell in dgv.Rows[rowIndex].Cells)
            {
                if (cell.OwningColumn.Name != "Key" && cell.Value != null)
                {
                    if (cell.Value.GetType() == typeof(string))
                    {
                        if (((string)cell.Value) != string.Empty)
                        {
                            return false;
                        }
                    }
                    else if (cell.Value.GetType() == typeof(Boolean))
                    {
                        if ((bool)cell.Value == true)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// lastRowIndex is the last real row, which skips the placeholder new row when there is
        /// one. With no real rows it becomes -1, and the method returns false, not true.
        /// </summary>
        private bool _LastRowIsEmpty(DataGridView dgv, out int lastRowIndex)
        {
            if (dgv.NewRowIndex == -1)
            {
                lastRowIndex = dgv.Rows.Count - 1;
            }
            else
            {
                // With the placeholder present, the last real row is the one just before it. For
                // example, NewRowIndex 4 gives lastRowIndex 3.
                lastRowIndex = dgv.NewRowIndex - 1;
            }
            if (lastRowIndex == -1)
            {
                return false;
            }
            else
            {
                return _RowIsEmpty(dgv, lastRowIndex);
            }
        }
        #endregion
    }
}
