#pragma warning disable IDE1006 // Правила именования
#pragma warning disable CS0219 // Variable is assigned but its value is never used
#pragma warning disable CS8618
#pragma warning disable CS8601
#pragma warning disable CS8600

using FastColoredTextBoxNS;
using BriveRa.ScriptEngine;
using BriveRa.ScriptObject;
using BriveRa.ScriptObject.VCI;
using BriveRa.SVC;
using System;
using System.Drawing;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;

#nullable enable

namespace BriveRa.CTRL
{
    /// <summary>
    /// Панелька конфигуратора Dashboard
    /// </summary>
    public partial class DashboardConfiguratorPanel : UserControl
    {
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

        /// <summary>
        /// Конструктор
        /// </summary>
        public DashboardConfiguratorPanel()
        {
            // The scripting object is created before InitializeComponent. Any grid event raised
            // during initialization reaches UpdateChartData, and that needs objDashboardEditor.
            objDashboardEditor = new BriveRaScriptingObject(this);
            InitializeComponent();
        }

        /// <summary>
        /// Always allows closing. Reverce is not read.
        /// </summary>
        public bool ClosingForm(bool Reverce = false)
        {
            return true;
        }

        /// <summary>
        /// Текущая запись дашборда
        /// </summary>
        public MainModel.DasboardRec Current
        {
            get
            {
                // Callers get a copy, so changes they make to it never reach _OriginalRecord. Only
                // assigning Current or calling Commit moves data.
                return _OriginalRecord.MakeCopy();
            }
            set
            {
                // The record is stored as a copy, so the caller's instance and this panel never
                // share state. The control writes below raise change events that route into
                // ApplyCurrentChangeToRecord.
                _OriginalRecord = value.MakeCopy();

                _DashboardName_TextBox.Text = _OriginalRecord.DasboardName;
                _AutoUpdainDashboard_CheckBox.Checked = _OriginalRecord.AutoUpdainDashboard;
                _DashboardFReloadPeriod_TextBox.Text = _OriginalRecord.DashboardFReloadPeriod.ToString();
                _DashboardUISettingDumpFile_TextBox.Text = _OriginalRecord.DashboardUISettingDumpFile;
                _ProtocolSelector_comboBox.SelectedValue = _OriginalRecord.SelectedProtocol;

                _HEXChartMaxBufferSize_TextBox.Text = _OriginalRecord.ChartMaxBufferSize.ToString();
                // The enum's integer value is used as the item index. The combo box's item order
                // must match the enum order, and a value outside the item range throws.
                _ChartColorMode_comboBox.SelectedIndex = ((int)_OriginalRecord.ChartColorMode);

                _ChartVoltageChanel0_DaacCode_TextBox.Text = _OriginalRecord.ChartVoltageChanel0_DaacCode.ToString();
                _ChartVoltageChanel0_Factor_textBox.Text = _OriginalRecord.ChartVoltageChanel0_Factor.ToString();
                _ChartVoltageChanel0_Bias_textBox.Text = _OriginalRecord.ChartVoltageChanel0_Bias.ToString();
                _ChartVoltageChanel0_Units_TextBox.Text = _OriginalRecord.ChartVoltageChanel0_Units.ToString();
                _ChartVoltageChanel0_AverageValue_TextBox.Text = _OriginalRecord.ChartVoltageChanel0_AverageValue.ToString();
                _ChartVoltageChanel0_AverageMethod_comboBox.SelectedIndex = ((int)_OriginalRecord.ChartVoltageChanel0_AverageMethod);

                _ChartVoltageChanel1_DaacCode_TextBox.Text = _OriginalRecord.ChartVoltageChanel1_DaacCode.ToString();
                _ChartVoltageChanel1_Factor_textBox.Text = _OriginalRecord.ChartVoltageChanel1_Factor.ToString();
                _ChartVoltageChanel1_Bias_textBox.Text = _OriginalRecord.ChartVoltageChanel1_Bias.ToString();
                _ChartVoltageChanel1_Units_TextBox.Text = _OriginalRecord.ChartVoltageChanel1_Units.ToString();
                _ChartVoltageChanel1_AverageValue_TextBox.Text = _OriginalRecord.ChartVoltageChanel1_AverageValue.ToString();
                _ChartVoltageChanel1_AverageMethod_comboBox.SelectedIndex = ((int)_OriginalRecord.ChartVoltageChanel1_AverageMethod);

                _ChartVoltageChanel2_DaacCode_TextBox.Text = _OriginalRecord.ChartVoltageChanel2_DaacCode.ToString();
                _ChartVoltageChanel2_Factor_textBox.Text = _OriginalRecord.ChartVoltageChanel2_Factor.ToString();
                _ChartVoltageChanel2_Bias_textBox.Text = _OriginalRecord.ChartVoltageChanel2_Bias.ToString();
                _ChartVoltageChanel2_Units_TextBox.Text = _OriginalRecord.ChartVoltageChanel2_Units.ToString();
                _ChartVoltageChanel2_AverageValue_TextBox.Text = _OriginalRecord.ChartVoltageChanel2_AverageValue.ToString();
                _ChartVoltageChanel2_AverageMethod_comboBox.SelectedIndex = ((int)_OriginalRecord.ChartVoltageChanel2_AverageMethod);
                _chartJSONData_TextBox.Text = _OriginalRecord.ChartJSONData;
                // Clearing and adding rows fires the grid's row events once per row. Each event
                // regenerates the chart JSON from the partly filled grid.
                _dataGridView1.Rows.Clear();
                foreach (MainModel.DasboardLable? lable in _OriginalRecord.Labels)
                {
                    int rn = _dataGridView1.Rows.Add();
                    tIineLables2TableRow(lable, _dataGridView1.Rows[rn]);
                }
            }
        }

        private Color _EditActiveColor = SystemColors.Window;

        /// <summary>
        /// Only the name, the dump file and the colour mode controls get the edit tint. Other
        /// senders are ignored.
        /// </summary>
        private void UI_OnChange(object sender, EventArgs e)
        {
            if (sender.Equals(_DashboardName_TextBox))
            {
                _DashboardName_TextBox.BackColor = _EditActiveColor;
                return;
            }

            if (sender.Equals(_DashboardUISettingDumpFile_TextBox))
            {
                _DashboardUISettingDumpFile_TextBox.BackColor = _EditActiveColor;
                return;
            }

            if (sender.Equals(_ChartColorMode_comboBox))
            {
                _ChartColorMode_comboBox.BackColor = _EditActiveColor;
            }
        }

        private MainModel.DasboardRec _OriginalRecord = new MainModel.DasboardRec();


        /// <summary>
        /// Overwrites every field of Record and replaces its label list with one label per grid
        /// row, in grid order.
        /// </summary>
        private void _ApplyCurrentChangeToRecord(MainModel.DasboardRec Record)
        {
            Record.DasboardName = _DashboardName_TextBox.Text;
            Record.AutoUpdainDashboard = _AutoUpdainDashboard_CheckBox.Checked;
            // An empty or non-numeric period becomes 0 instead of throwing. The same fallback to 0
            // applies to every numeric field below.
            Record.DashboardFReloadPeriod = int.TryParse(_DashboardFReloadPeriod_TextBox.Text, out int n) ? n : 0;
            Record.DashboardUISettingDumpFile = _DashboardUISettingDumpFile_TextBox.Text;
            // SelectedValue must hold a boxed Guid. A null or any other type makes this unboxing
            // cast throw.
            Record.SelectedProtocol = (System.Guid)_ProtocolSelector_comboBox.SelectedValue;

            Record.ChartMaxBufferSize = int.TryParse(_HEXChartMaxBufferSize_TextBox.Text, out int nc) ? nc : 0;
            // SelectedIndex is -1 when nothing is selected, and that is cast through to the enum
            // unchanged. The same holds for the three AverageMethod combo boxes.
            Record.ChartColorMode = (MainModel.DasboardRec.eColorModel)_ChartColorMode_comboBox.SelectedIndex;

            // Codes outside 0..65535, or negative ones, fail ushort.TryParse and become 0.
            Record.ChartVoltageChanel0_DaacCode = ushort.TryParse(_ChartVoltageChanel0_DaacCode_TextBox.Text, out ushort ncch0cd) ? ncch0cd : (ushort)0;
            // double.TryParse uses the current culture. The decimal separator typed here must
            // match it, otherwise the text fails to parse and 0 is stored.
            Record.ChartVoltageChanel0_Factor = double.TryParse(_ChartVoltageChanel0_Factor_textBox.Text, out double f1) ? f1 : 0;
            Record.ChartVoltageChanel0_Bias = double.TryParse(_ChartVoltageChanel0_Bias_textBox.Text, out double f2) ? f2 : 0;
            Record.ChartVoltageChanel0_Units = _ChartVoltageChanel0_Units_TextBox.Text;
            Record.ChartVoltageChanel0_AverageValue = double.TryParse(_ChartVoltageChanel0_AverageValue_TextBox.Text, out double f3) ? f3 : 0.0;
            Record.ChartVoltageChanel0_AverageMethod = (MainModel.eAverageMethod)_ChartVoltageChanel0_AverageMethod_comboBox.SelectedIndex;

            Record.ChartVoltageChanel1_DaacCode = ushort.TryParse(_ChartVoltageChanel1_DaacCode_TextBox.Text, out ushort ncch1cd) ? ncch1cd : (ushort)0;
            Record.ChartVoltageChanel1_Factor = double.TryParse(_ChartVoltageChanel1_Factor_textBox.Text, out double f4) ? f4 : 0;
            Record.ChartVoltageChanel1_Bias = double.TryParse(_ChartVoltageChanel1_Bias_textBox.Text, out double f5) ? f5 : 0;
            Record.ChartVoltageChanel1_Units = _ChartVoltageChanel1_Units_TextBox.Text;
            Record.ChartVoltageChanel1_AverageValue = double.TryParse(_ChartVoltageChanel1_AverageValue_TextBox.Text, out double f6) ? f6 : 0.0;
            Record.ChartVoltageChanel1_AverageMethod = (MainModel.eAverageMethod)_ChartVoltageChanel1_AverageMethod_comboBox.SelectedIndex;

            Record.ChartVoltageChanel2_DaacCode = ushort.TryParse(_ChartVoltageChanel2_DaacCode_TextBox.Text, out ushort ncch2cd) ? ncch2cd : (ushort)0;
            Record.ChartVoltageChanel2_Factor = double.TryParse(_ChartVoltageChanel2_Factor_textBox.Text, out double f7) ? f7 : 0;
            Record.ChartVoltageChanel2_Bias = double.TryParse(_ChartVoltageChanel2_Bias_textBox.Text, out double f8) ? f8 : 0;
            Record.ChartVoltageChanel2_Units = _ChartVoltageChanel2_Units_TextBox.Text;
            Record.ChartVoltageChanel2_AverageValue = double.TryParse(_ChartVoltageChanel2_AverageValue_TextBox.Text, out double f9) ? f9 : 0.0;
            Record.ChartVoltageChanel2_AverageMethod = (MainModel.eAverageMethod)_ChartVoltageChanel2_AverageMethod_comboBox.SelectedIndex;
            Record.ChartJSONData = _chartJSONData_TextBox.Text;
            // EndEdit pushes a cell that is still being edited into the grid, so the labels read
            // below include the last keystrokes.
            _dataGridView1.EndEdit();
            Record.Labels.Clear();
            foreach (DataGridViewRow row in _dataGridView1.Rows)
            {
                MainModel.DasboardLable lable = tRableRow2DasboardLable(row);
                Record.Labels.Add(lable);
            }
        }

        private bool _RecursInLock = false;
        private void ApplyCurrentChangeToRecord(bool Now = false)
        {
            // The lock turns nested calls into no-ops. Reassigning Current clears and refills the
            // grid, and that raises RowsAdded, RowsRemoved and CellValueChanged. Each of those
            // reaches UpdateChartData and then this method again, so without the lock the reload
            // would recurse. Now = true bypasses the lock.
            if (_RecursInLock && !Now) return;
            _RecursInLock = true;
            // The getter returns a copy of _OriginalRecord and the setter copies it again. The
            // setter then rewrites every control and rebuilds the grid from that record, not from
            // what is currently typed in the controls.
            Current = Current;
            _RecursInLock = false;
        }

        /// <summary>
        /// Writes the current control values straight into the given record. Now is not read, and
        /// _OriginalRecord is left unchanged.
        /// </summary>
        public void Commit(MainModel.DasboardRec Record, bool Now = false)
        {
            this._ApplyCurrentChangeToRecord(Record);
        }


        private void _DataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index is a header click and carries no row to act on.
            if (e.RowIndex < 0) return;
            int rowIdx = e.RowIndex;
            if (e.ColumnIndex == _DataGridColumn_BtnDelete.Index)
            {
                // RemoveAt already raises RowsRemoved, which regenerates the chart data. The
                // explicit call below runs the regeneration a second time.
                _dataGridView1.Rows.RemoveAt(rowIdx);
                UpdateChartData();
                return;
            }
        }

        // --- Вспомогательные методы по пересборке PIDrequest из строки ---

        private MainModel.DasboardLable tRableRow2DasboardLable(DataGridViewRow Row)
        {
            MainModel.eProtocol protocol = (MainModel.eProtocol)Row.Cells[_DataGridColumn_ProtocolName.Index].Value;
            // Only CAN yields a CAN label. Every other protocol value, including ones added later,
            // becomes an OBD-II label.
            MainModel.DasboardLable lbl = protocol == MainModel.eProtocol.CAN ? 
                ((MainModel.DasboardLable) new MainModel.DasboardLable_CAN()) : 
                ((MainModel.DasboardLable)new MainModel.DasboardLable_OBDII());
            tableRow2DasboardLable(Row, lbl);
            return lbl;
        }

        private void tableRow2DasboardLable(DataGridViewRow Row, MainModel.DasboardLable lbl)
        {
            // An empty Enable cell holds null, and unboxing null to bool throws. A row must always
            // carry a bool here.
            lbl.Enable = (bool)Row.Cells[_DataGridColumn_Enable.Index].Value;
            lbl.ParamName = (string)Row.Cells[_DataGridColumn_ParamName.Index].Value;
            lbl.Factor = Convert.ToDouble(Row.Cells[_DataGridColumn_Factor.Index].Value);
            lbl.Bias = Convert.ToDouble(Row.Cells[_DataGridColumn_Bias.Index].Value);
            // The string casts accept null, so empty cells give null Units, ParamName or
            // PIDCommand.
            lbl.Units = (string)Row.Cells[_DataGridColumn_Units.Index].Value;
            lbl.PIDCommand = (string)Row.Cells[_DataGridColumn_PIDCommand.Index].Value;
        }

        /// <summary>
        /// The protocol cell receives the enum value itself, not text. tRableRow2DasboardLable
        /// unboxes it back.
        /// </summary>
        private void tIineLables2TableRow(MainModel.DasboardLable Lable, DataGridViewRow targetRow)
        {
            targetRow.Cells[_DataGridColumn_Enable.Index].Value = Lable.Enable;
            targetRow.Cells[_DataGridColumn_ParamName.Index].Value = Lable.ParamName;
            targetRow.Cells[_DataGridColumn_ProtocolName.Index].Value = Lable.Protocol;
            targetRow.Cells[_DataGridColumn_PIDCommand.Index].Value = Lable.PIDCommand;
            targetRow.Cells[_DataGridColumn_Factor.Index].Value = Lable.Factor;
            targetRow.Cells[_DataGridColumn_Bias.Index].Value = Lable.Bias;
            targetRow.Cells[_DataGridColumn_Units.Index].Value = Lable.Units;
        }

        private void _DataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (sender.Equals(_dataGridView1))
            {
                // Committing on every dirty change makes check box and combo box cells raise
                // CellValueChanged at once, instead of only when the cell loses focus.
                _dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
                return;
            }
        }

        private void _DataGridView1_EditingControlShowing(object? sender, DataGridViewEditingControlShowingEventArgs? e)
        {
            if (e is null || e.Control is null || !(e.Control is TextBox)) return;
            TextBox textBox = (TextBox)e.Control;
            // The grid reuses one editing TextBox across cells. The handler is removed first so it
            // never stacks up and stays attached only while a ParamName cell is being edited.
            textBox.TextChanged -= _ParamForBindingTB_TextChanged;

            if (e.Control is TextBox)
            {
                textBox = (TextBox)e.Control;
                if (_dataGridView1.CurrentCell.OwningColumn.Equals(_DataGridColumn_ParamName))
                {
                    textBox.TextChanged += _ParamForBindingTB_TextChanged;
                }
            }
        }

        private void _AddNewLableBTN_Click(object sender, EventArgs e)
        {
            ApplyCurrentChangeToRecord();

            // With nothing selected, CAN is assumed.
            MainModel.eProtocol protocol = (MainModel.eProtocol)(_ProtocolSelector_comboBox.SelectedValue is null ? 
                MainModel.eProtocol.CAN : _ProtocolSelector_comboBox.SelectedValue);
            MainModel.DasboardLable lbl = protocol is MainModel.eProtocol.CAN ?
                ((MainModel.DasboardLable)new MainModel.DasboardLable_CAN() {  DASboardLableType = MainModel.RecordType.CAN_END }) :
                ((MainModel.DasboardLable)new MainModel.DasboardLable_OBDII() { DASboardLableType = MainModel.RecordType.PID_END });

            int rowNumber;

            DataGridViewRow row;

            // In an empty grid the row is added directly. Rows.Add fires RowsAdded before the
            // cells below are filled.
            if (_dataGridView1.Rows.Count == 0)
            {
                rowNumber = _dataGridView1.Rows.Add();
                row = _dataGridView1.Rows[rowNumber];
                row.Cells[_DataGridColumn_ProtocolName.Index].Value = protocol;
                switch (protocol)
                {
                    case MainModel.eProtocol.OBD2:
                    default:
                        lbl.DASboardLableType = MainModel.RecordType.PID_END;
                        break;
                    case MainModel.eProtocol.CAN:
                        lbl.DASboardLableType = MainModel.RecordType.CAN_END;
                        break;
                }
            }
            else
            {
                // A new row is placed right after the last existing row of the same protocol,
                // which keeps protocols grouped. For example, with rows 0..3 and the last CAN row
                // at index 1, a CAN row goes in at 2.
                int? lrn = _dataGridView1.Rows
                    .Cast<DataGridViewRow>()
                    .Where(x => (MainModel.eProtocol)x.Cells[_DataGridColumn_ProtocolName.Index].Value == protocol)
                    .LastOrDefault()?.Index;
                
                // If no row has this protocol, the index of the last row is used, so the new row
                // is appended at the end.
                if (lrn is null) { lrn = _dataGridView1.Rows.Count - 1; }
                rowNumber = ((int)lrn) + 1;
                // The row is built detached and its protocol cell is filled before Insert. The
                // RowsAdded handler that fires on insertion can then read a protocol from it.
                row = new DataGridViewRow();
                row.CreateCells(_dataGridView1);
                row.Cells[_DataGridColumn_ProtocolName.Index].Value = protocol;
                switch (protocol)
                {
                    case MainModel.eProtocol.OBD2:
                    default:
                        lbl.DASboardLableType = MainModel.RecordType.PID_END;
                        break;
                    case MainModel.eProtocol.CAN:
                        lbl.DASboardLableType = MainModel.RecordType.CAN_END;
                        break;
                }
                _dataGridView1.Rows.Insert(rowNumber, row);
                // The row is read back from the grid after Insert. Cells must be written through
                // the row the grid holds at that index.
                row = _dataGridView1.Rows[rowNumber];
            }

            lbl.Enable = true;
            lbl.Units = "V";
            lbl.PIDCommand = "***.**";
            lbl.Factor = 1;
            lbl.Bias = 0;
            // The default name uses the insertion index, so adding at index 2 gives "Param-2". The
            // name can repeat after deletions.
            lbl.ParamName = $"Param-{rowNumber}";
            tIineLables2TableRow(lbl, row);
        }

        private void _DataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            UpdateChartData();
        }

        private void _DataGridView1_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            UpdateChartData();
        }

        private void _DataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UpdateChartData();
        }

        private void UpdateChartData()
        {
            // Sorting by ParamName makes the chart JSON depend on names, not grid order. OrderBy
            // is stable, so rows with equal names keep their grid order. Every row must hold a
            // boxed eProtocol in its protocol cell and a bool in its Enable cell, or the unboxing
            // casts throw.
            MainModel.DasboardLable[] v = _dataGridView1.Rows
                .Cast<DataGridViewRow>()
                .Select(x => tRableRow2DasboardLable(x))
                .OrderBy(x => x.ParamName)
                .ToArray();

            // The record is synced before and after the JSON text is written. Setting
            // _chartJSONData_TextBox.Text is itself a change that must pass through the same
            // guarded path.
            ApplyCurrentChangeToRecord();
            _chartJSONData_TextBox.Text = objDashboardEditor.GenerateChartJSONObjectScript(v);
            ApplyCurrentChangeToRecord();
        }
       

        #region Раздел - ScriptObject

        BriveRaScriptingObject objDashboardEditor;

        #endregion

        #region Events

        /// <summary>
        /// Событие: Начинается редактирвоание
        /// </summary>
        public event EventHandler OnBeginEdit = null;
        /// <summary>
        /// Событие: ИЗменился выбраный вариант на шкале дашборда
        /// </summary>
        public event EventHandler DashboardSelectChanged = null;

        #endregion

        /// <inheritdoc cref="System.IDisposable"/>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released when disposing is true. The finalizer path goes
            // straight to the base class.
            if (disposing && (components is not null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        #pragma warning disable IDE1006
        #pragma warning disable CS0169
        #pragma warning disable CS8618
        private System.Windows.Forms.Panel? panel1;
        private System.Windows.Forms.ComboBox? _ProtocolSelector_comboBox;
        private System.Windows.Forms.TabControl? tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel? panel5;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox? _DashboardName_TextBox;
        private System.Windows.Forms.CheckBox _AutoUpdainDashboard_CheckBox;
        private System.Windows.Forms.TextBox _DashboardFReloadPeriod_TextBox;
        private System.Windows.Forms.TextBox? _DashboardUISettingDumpFile_TextBox;
        private System.Windows.Forms.TabPage? tabPage2;
        private System.Windows.Forms.Panel? panel3;
        private System.Windows.Forms.Label? label8;
        private System.Windows.Forms.Label? label7;
        private System.Windows.Forms.TextBox? _HEXChartMaxBufferSize_TextBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label? label12;
        private System.Windows.Forms.Label? label13;
        private System.Windows.Forms.Label? label14;
        private System.Windows.Forms.Label? label15;
        private System.Windows.Forms.Label? label16;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel0_DaacCode_TextBox;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel0_Factor_textBox;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel0_Bias_textBox;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel0_Units_TextBox;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel0_AverageValue_TextBox;
        private System.Windows.Forms.ComboBox? _ChartColorMode_comboBox;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label? label17;
        private System.Windows.Forms.Label? label18;
        private System.Windows.Forms.Label? label19;
        private System.Windows.Forms.Label? label20;
        private System.Windows.Forms.Label? label21;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel1_DaacCode_TextBox;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel1_Factor_textBox;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel1_Bias_textBox;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel1_Units_TextBox;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel1_AverageValue_TextBox;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label? label22;
        private System.Windows.Forms.Label? label23;
        private System.Windows.Forms.Label? label24;
        private System.Windows.Forms.Label? label25;
        private System.Windows.Forms.Label? label26;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel2_DaacCode_TextBox;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel2_Factor_textBox;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel2_Bias_textBox;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel2_Units_TextBox;
        private System.Windows.Forms.TextBox? _ChartVoltageChanel2_AverageValue_TextBox;
        private System.Windows.Forms.ComboBox? _ChartVoltageChanel0_AverageMethod_comboBox;
        private System.Windows.Forms.ComboBox? _ChartVoltageChanel2_AverageMethod_comboBox;
        private System.Windows.Forms.ComboBox? _ChartVoltageChanel1_AverageMethod_comboBox;
        private System.Windows.Forms.TabPage? tabPage3;
        private System.Windows.Forms.CheckBox? _AutoSetParamNameCB;
        private System.Windows.Forms.DataGridViewColumn? _DataGridColumn_ParamName;
        private System.Windows.Forms.Panel? panel1_Spacer;
        private System.Windows.Forms.DataGridView? _dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn? _DataGridColumn_ParamPName;
        private System.Windows.Forms.Button _AddNewLableBTN;
        private System.Windows.Forms.DataGridViewColumn? _DataGridColumn_Enable;
        private System.Windows.Forms.DataGridViewTextBoxColumn _DataGridColumn_BtnDelete;
        private System.Windows.Forms.DataGridViewTextBoxColumn? _DataGridColumn_ProtocolName;
        private System.Windows.Forms.DataGridViewTextBoxColumn? _DataGridColumn_Units;
        private System.Windows.Forms.DataGridViewTextBoxColumn? _DataGridColumn_Bias;
        private System.Windows.Forms.DataGridViewTextBoxColumn? _DataGridColumn_Factor;
        private System.Windows.Forms.DataGridViewTextBoxColumn? _DataGridColumn_PIDCommand;
        private System.Windows.Forms.Button? btn_ApplyDashboarChanges;
        #pragma warning restore CS8618
        #pragma warning restore CS0169
        #pragma warning restore IDE1006
        #endregion

    }
}
#pragma warning restore IDE1006 // Правила именования
#pragma warning restore CS0219 // Variable is assigned but its value is never used
#pragma warning restore CS8618
#pragma warning restore CS8601
#pragma warning restore CS8600
