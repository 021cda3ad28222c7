namespace BriveRa.CTRL
{
    public partial class DashboardConfiguratorPanel : System.Windows.Forms.UserControl
    {
#pragma warning disable IDE0051    // Remove unused private members (because method is referenced in designer, but Visual Studio IDE doesn't notice that.)
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            splHorizBetweenPIDsAndOther = new System.Windows.Forms.SplitContainer();
            splVertBetweenPIDsRequestsAndComposite = new System.Windows.Forms.SplitContainer();
            tlpPIDRequests = new System.Windows.Forms.TableLayoutPanel();
            dgvPIDRequests = new System.Windows.Forms.DataGridView();
            lblPIDRequests = new System.Windows.Forms.Label();
            tlpPIDsCompos = new System.Windows.Forms.TableLayoutPanel();
            dgvCompositePIDs = new System.Windows.Forms.DataGridView();
            lblCompositePIDs = new System.Windows.Forms.Label();
            splVertBetweenGaugeAndDashboard = new System.Windows.Forms.SplitContainer();
            tlpGaugeConfig = new System.Windows.Forms.TableLayoutPanel();
            dgvGauges = new System.Windows.Forms.DataGridView();
            lblGauges = new System.Windows.Forms.Label();
            tlpDashReq = new System.Windows.Forms.TableLayoutPanel();
            dgvDashboard = new System.Windows.Forms.DataGridView();
            lblDashboard = new System.Windows.Forms.Label();
            splHorizBetweenTablesAndOptions = new System.Windows.Forms.SplitContainer();
            splVertBetweenNoteAndOptions = new System.Windows.Forms.SplitContainer();
            tlpNote = new System.Windows.Forms.TableLayoutPanel();
            lblNotes = new System.Windows.Forms.Label();
            rtbNotes = new RichTextBoxNoZoom();
            tlpPIDOptions = new System.Windows.Forms.TableLayoutPanel();
            dgvPIDOptions = new System.Windows.Forms.DataGridView();
            lblPIDOptions = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)splHorizBetweenPIDsAndOther).BeginInit();
            splHorizBetweenPIDsAndOther.Panel1.SuspendLayout();
            splHorizBetweenPIDsAndOther.Panel2.SuspendLayout();
            splHorizBetweenPIDsAndOther.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splVertBetweenPIDsRequestsAndComposite).BeginInit();
            splVertBetweenPIDsRequestsAndComposite.Panel1.SuspendLayout();
            splVertBetweenPIDsRequestsAndComposite.Panel2.SuspendLayout();
            splVertBetweenPIDsRequestsAndComposite.SuspendLayout();
            tlpPIDRequests.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvPIDRequests).BeginInit();
            tlpPIDsCompos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvCompositePIDs).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splVertBetweenGaugeAndDashboard).BeginInit();
            splVertBetweenGaugeAndDashboard.Panel1.SuspendLayout();
            splVertBetweenGaugeAndDashboard.Panel2.SuspendLayout();
            splVertBetweenGaugeAndDashboard.SuspendLayout();
            tlpGaugeConfig.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvGauges).BeginInit();
            tlpDashReq.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvDashboard).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splHorizBetweenTablesAndOptions).BeginInit();
            splHorizBetweenTablesAndOptions.Panel1.SuspendLayout();
            splHorizBetweenTablesAndOptions.Panel2.SuspendLayout();
            splHorizBetweenTablesAndOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splVertBetweenNoteAndOptions).BeginInit();
            splVertBetweenNoteAndOptions.Panel1.SuspendLayout();
            splVertBetweenNoteAndOptions.Panel2.SuspendLayout();
            splVertBetweenNoteAndOptions.SuspendLayout();
            tlpNote.SuspendLayout();
            tlpPIDOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dgvPIDOptions).BeginInit();
            SuspendLayout();
            // 
            // splHorizBetweenPIDsAndOther
            // 
            splHorizBetweenPIDsAndOther.Dock = System.Windows.Forms.DockStyle.Fill;
            splHorizBetweenPIDsAndOther.Location = new System.Drawing.Point(0, 0);
            splHorizBetweenPIDsAndOther.Name = "splHorizBetweenPIDsAndOther";
            splHorizBetweenPIDsAndOther.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splHorizBetweenPIDsAndOther.Panel1
            // 
            splHorizBetweenPIDsAndOther.Panel1.Controls.Add(splVertBetweenPIDsRequestsAndComposite);
            splHorizBetweenPIDsAndOther.Panel1MinSize = 88;
            // 
            // splHorizBetweenPIDsAndOther.Panel2
            // 
            splHorizBetweenPIDsAndOther.Panel2.Controls.Add(splVertBetweenGaugeAndDashboard);
            splHorizBetweenPIDsAndOther.Panel2MinSize = 88;
            splHorizBetweenPIDsAndOther.Size = new System.Drawing.Size(768, 244);
            splHorizBetweenPIDsAndOther.SplitterDistance = 116;
            splHorizBetweenPIDsAndOther.TabIndex = 1;
            splHorizBetweenPIDsAndOther.MouseDown += _splAlls_MouseDown;
            // 
            // splVertBetweenPIDsRequestsAndComposite
            // 
            splVertBetweenPIDsRequestsAndComposite.Dock = System.Windows.Forms.DockStyle.Fill;
            splVertBetweenPIDsRequestsAndComposite.Location = new System.Drawing.Point(0, 0);
            splVertBetweenPIDsRequestsAndComposite.Name = "splVertBetweenPIDsRequestsAndComposite";
            // 
            // splVertBetweenPIDsRequestsAndComposite.Panel1
            // 
            splVertBetweenPIDsRequestsAndComposite.Panel1.Controls.Add(tlpPIDRequests);
            splVertBetweenPIDsRequestsAndComposite.Panel1MinSize = 100;
            // 
            // splVertBetweenPIDsRequestsAndComposite.Panel2
            // 
            splVertBetweenPIDsRequestsAndComposite.Panel2.Controls.Add(tlpPIDsCompos);
            splVertBetweenPIDsRequestsAndComposite.Panel2MinSize = 100;
            splVertBetweenPIDsRequestsAndComposite.Size = new System.Drawing.Size(768, 116);
            splVertBetweenPIDsRequestsAndComposite.SplitterDistance = 407;
            splVertBetweenPIDsRequestsAndComposite.TabIndex = 2;
            splVertBetweenPIDsRequestsAndComposite.MouseDown += _splAlls_MouseDown;
            // 
            // tlpPIDRequests
            // 
            tlpPIDRequests.ColumnCount = 1;
            tlpPIDRequests.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpPIDRequests.Controls.Add(dgvPIDRequests, 0, 1);
            tlpPIDRequests.Controls.Add(lblPIDRequests, 0, 0);
            tlpPIDRequests.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpPIDRequests.Location = new System.Drawing.Point(0, 0);
            tlpPIDRequests.Name = "tlpPIDRequests";
            tlpPIDRequests.RowCount = 2;
            tlpPIDRequests.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpPIDRequests.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpPIDRequests.Size = new System.Drawing.Size(407, 116);
            tlpPIDRequests.TabIndex = 3;
            // 
            // dgvPIDRequests
            // 
            dgvPIDRequests.AllowUserToResizeRows = false;
            dgvPIDRequests.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvPIDRequests.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dgvPIDRequests.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvPIDRequests.DefaultCellStyle = dataGridViewCellStyle2;
            dgvPIDRequests.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvPIDRequests.Location = new System.Drawing.Point(3, 19);
            dgvPIDRequests.MultiSelect = false;
            dgvPIDRequests.Name = "dgvPIDRequests";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvPIDRequests.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dgvPIDRequests.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgvPIDRequests.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvPIDRequests.Size = new System.Drawing.Size(401, 94);
            dgvPIDRequests.TabIndex = 5;
            dgvPIDRequests.CellEndEdit += dgvPIDRequests_CellEndEdit;
            dgvPIDRequests.CellEnter += _dgvAlls_CellEnter;
            dgvPIDRequests.CellFormatting += dgvPIDRequests_CellFormatting;
            dgvPIDRequests.CellParsing += dgvPIDRequests_CellParsing;
            dgvPIDRequests.CellValidating += _dgvAlls_CellValidating;
            dgvPIDRequests.CellValueChanged += _dgvAlls_CellValueChanged;
            dgvPIDRequests.ColumnAdded += _dgvPIDRequests_ColumnAdded;
            dgvPIDRequests.DataError += _dgvAlls_DataError;
            dgvPIDRequests.EditingControlShowing += _dgvPIDRequests_EditingControlShowing;
            dgvPIDRequests.RowEnter += dgvAlls_RowEnter;
            dgvPIDRequests.RowHeaderMouseClick += _dgvAlls_RowHeaderMouseClick;
            dgvPIDRequests.RowsAdded += dgvPIDRequests_RowsAdded;
            dgvPIDRequests.RowsRemoved += _dgvSomeone_RowsRemoved;
            dgvPIDRequests.SelectionChanged += dgvAlls_SelectionChanged;
            dgvPIDRequests.UserAddedRow += dgvAlls_UserAddedRow;
            dgvPIDRequests.UserDeletedRow += dgvAlls_UserDeletedRow;
            dgvPIDRequests.Enter += _dgvAlls_Enter;
            dgvPIDRequests.Leave += _dgvAlls_Leave;
            // 
            // lblPIDRequests
            // 
            lblPIDRequests.AutoSize = true;
            lblPIDRequests.Location = new System.Drawing.Point(3, 3);
            lblPIDRequests.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            lblPIDRequests.Name = "lblPIDRequests";
            lblPIDRequests.Size = new System.Drawing.Size(88, IDX_PID_GAUGE_CONFIGURATION_ALARMMINON);
            lblPIDRequests.TabIndex = 4;
            lblPIDRequests.Text = "PID &Requests (1)";
            // 
            // tlpPIDsCompos
            // 
            tlpPIDsCompos.ColumnCount = 1;
            tlpPIDsCompos.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpPIDsCompos.Controls.Add(dgvCompositePIDs, 0, 1);
            tlpPIDsCompos.Controls.Add(lblCompositePIDs, 0, 0);
            tlpPIDsCompos.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpPIDsCompos.Location = new System.Drawing.Point(0, 0);
            tlpPIDsCompos.Name = "tlpPIDsCompos";
            tlpPIDsCompos.RowCount = 2;
            tlpPIDsCompos.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpPIDsCompos.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpPIDsCompos.Size = new System.Drawing.Size(357, 116);
            tlpPIDsCompos.TabIndex = 6;
            // 
            // dgvCompositePIDs
            // 
            dgvCompositePIDs.AllowUserToResizeRows = false;
            dgvCompositePIDs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvCompositePIDs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            dgvCompositePIDs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvCompositePIDs.DefaultCellStyle = dataGridViewCellStyle5;
            dgvCompositePIDs.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvCompositePIDs.Location = new System.Drawing.Point(3, 19);
            dgvCompositePIDs.MultiSelect = false;
            dgvCompositePIDs.Name = "dgvCompositePIDs";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvCompositePIDs.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            dgvCompositePIDs.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgvCompositePIDs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvCompositePIDs.Size = new System.Drawing.Size(351, 94);
            dgvCompositePIDs.TabIndex = 8;
            dgvCompositePIDs.CellEndEdit += dgvCompositePIDs_CellEndEdit;
            dgvCompositePIDs.CellEnter += _dgvAlls_CellEnter;
            dgvCompositePIDs.CellValidated += dgvCompositePIDs_CellValidated;
            dgvCompositePIDs.CellValidating += _dgvAlls_CellValidating;
            dgvCompositePIDs.CellValueChanged += _dgvAlls_CellValueChanged;
            dgvCompositePIDs.ColumnAdded += _dgvCompositePIDs_ColumnAdded;
            dgvCompositePIDs.DataError += _dgvAlls_DataError;
            dgvCompositePIDs.EditingControlShowing += _dgvCompositePIDs_EditingControlShowing;
            dgvCompositePIDs.RowEnter += dgvAlls_RowEnter;
            dgvCompositePIDs.RowHeaderMouseClick += _dgvAlls_RowHeaderMouseClick;
            dgvCompositePIDs.RowsAdded += dgvCompositePIDs_RowsAdded;
            dgvCompositePIDs.RowsRemoved += _dgvSomeone_RowsRemoved;
            dgvCompositePIDs.SelectionChanged += dgvAlls_SelectionChanged;
            dgvCompositePIDs.UserAddedRow += dgvAlls_UserAddedRow;
            dgvCompositePIDs.UserDeletedRow += dgvAlls_UserDeletedRow;
            dgvCompositePIDs.Enter += _dgvAlls_Enter;
            dgvCompositePIDs.Leave += _dgvAlls_Leave;
            // 
            // lblCompositePIDs
            // 
            lblCompositePIDs.AutoSize = true;
            lblCompositePIDs.Location = new System.Drawing.Point(3, 3);
            lblCompositePIDs.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            lblCompositePIDs.Name = "lblCompositePIDs";
            lblCompositePIDs.Size = new System.Drawing.Size(97, IDX_PID_GAUGE_CONFIGURATION_ALARMMINON);
            lblCompositePIDs.TabIndex = 7;
            lblCompositePIDs.Text = "&Composite PIDs (2)";
            // 
            // splVertBetweenGaugeAndDashboard
            // 
            splVertBetweenGaugeAndDashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            splVertBetweenGaugeAndDashboard.Location = new System.Drawing.Point(0, 0);
            splVertBetweenGaugeAndDashboard.Name = "splVertBetweenGaugeAndDashboard";
            // 
            // splVertBetweenGaugeAndDashboard.Panel1
            // 
            splVertBetweenGaugeAndDashboard.Panel1.Controls.Add(tlpGaugeConfig);
            splVertBetweenGaugeAndDashboard.Panel1MinSize = 100;
            // 
            // splVertBetweenGaugeAndDashboard.Panel2
            // 
            splVertBetweenGaugeAndDashboard.Panel2.Controls.Add(tlpDashReq);
            splVertBetweenGaugeAndDashboard.Panel2MinSize = 100;
            splVertBetweenGaugeAndDashboard.Size = new System.Drawing.Size(768, 124);
            splVertBetweenGaugeAndDashboard.SplitterDistance = 528;
            splVertBetweenGaugeAndDashboard.TabIndex = 2;
            splVertBetweenGaugeAndDashboard.MouseDown += _splAlls_MouseDown;
            // 
            // tlpGaugeConfig
            // 
            tlpGaugeConfig.ColumnCount = 1;
            tlpGaugeConfig.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpGaugeConfig.Controls.Add(dgvGauges, 0, 1);
            tlpGaugeConfig.Controls.Add(lblGauges, 0, 0);
            tlpGaugeConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpGaugeConfig.Location = new System.Drawing.Point(0, 0);
            tlpGaugeConfig.Name = "tlpGaugeConfig";
            tlpGaugeConfig.RowCount = 2;
            tlpGaugeConfig.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpGaugeConfig.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpGaugeConfig.Size = new System.Drawing.Size(528, 124);
            tlpGaugeConfig.TabIndex = 9;
            // 
            // dgvGauges
            // 
            dgvGauges.AllowUserToResizeRows = false;
            dgvGauges.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvGauges.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            dgvGauges.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvGauges.DefaultCellStyle = dataGridViewCellStyle8;
            dgvGauges.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvGauges.Location = new System.Drawing.Point(3, 19);
            dgvGauges.MultiSelect = false;
            dgvGauges.Name = "dgvGauges";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvGauges.RowHeadersDefaultCellStyle = dataGridViewCellStyle9;
            dgvGauges.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgvGauges.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvGauges.Size = new System.Drawing.Size(522, 102);
            dgvGauges.TabIndex = 11;
            dgvGauges.CellEnter += _dgvAlls_CellEnter;
            dgvGauges.CellValidating += _dgvAlls_CellValidating;
            dgvGauges.CellValueChanged += _dgvAlls_CellValueChanged;
            dgvGauges.ColumnAdded += _dgvGauges_ColumnAdded;
            dgvGauges.DataError += _dgvAlls_DataError;
            dgvGauges.EditingControlShowing += _dgvGauges_EditingControlShowing;
            dgvGauges.RowEnter += dgvAlls_RowEnter;
            dgvGauges.RowHeaderMouseClick += _dgvAlls_RowHeaderMouseClick;
            dgvGauges.RowsAdded += dgvGauges_RowsAdded;
            dgvGauges.RowsRemoved += _dgvSomeone_RowsRemoved;
            dgvGauges.SelectionChanged += dgvAlls_SelectionChanged;
            dgvGauges.UserAddedRow += dgvAlls_UserAddedRow;
            dgvGauges.UserDeletedRow += dgvAlls_UserDeletedRow;
            dgvGauges.Enter += _dgvAlls_Enter;
            dgvGauges.Leave += _dgvAlls_Leave;
            // 
            // lblGauges
            // 
            lblGauges.AutoSize = true;
            lblGauges.Location = new System.Drawing.Point(3, 3);
            lblGauges.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            lblGauges.Name = "lblGauges";
            lblGauges.Size = new System.Drawing.Size(59, IDX_PID_GAUGE_CONFIGURATION_ALARMMINON);
            lblGauges.TabIndex = 10;
            lblGauges.Text = "&Gauges (3)";
            // 
            // tlpDashReq
            // 
            tlpDashReq.ColumnCount = 1;
            tlpDashReq.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpDashReq.Controls.Add(dgvDashboard, 0, 1);
            tlpDashReq.Controls.Add(lblDashboard, 0, 0);
            tlpDashReq.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpDashReq.Location = new System.Drawing.Point(0, 0);
            tlpDashReq.Name = "tlpDashReq";
            tlpDashReq.RowCount = 2;
            tlpDashReq.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tlpDashReq.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpDashReq.Size = new System.Drawing.Size(236, 124);
            tlpDashReq.TabIndex = IDX_PID_GAUGE_CONFIGURATION_ALARMMIN;
            // 
            // dgvDashboard
            // 
            dgvDashboard.AllowUserToResizeRows = false;
            dgvDashboard.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvDashboard.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
            dgvDashboard.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvDashboard.DefaultCellStyle = dataGridViewCellStyle11;
            dgvDashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvDashboard.Location = new System.Drawing.Point(3, 19);
            dgvDashboard.MultiSelect = false;
            dgvDashboard.Name = "dgvDashboard";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle12.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle12.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle12.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvDashboard.RowHeadersDefaultCellStyle = dataGridViewCellStyle12;
            dgvDashboard.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dgvDashboard.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dgvDashboard.Size = new System.Drawing.Size(230, 102);
            dgvDashboard.TabIndex = IDX_PID_GAUGE_CONFIGURATION_ALARMMAX;
            dgvDashboard.CellEnter += _dgvAlls_CellEnter;
            dgvDashboard.CellValidating += _dgvAlls_CellValidating;
            dgvDashboard.CellValueChanged += _dgvAlls_CellValueChanged;
            dgvDashboard.ColumnAdded += _dgvDashboard_ColumnAdded;
            dgvDashboard.DataError += _dgvAlls_DataError;
            dgvDashboard.EditingControlShowing += _dgvDashboard_EditingControlShowing;
            dgvDashboard.RowEnter += dgvAlls_RowEnter;
            dgvDashboard.RowHeaderMouseClick += _dgvAlls_RowHeaderMouseClick;
            dgvDashboard.RowsAdded += dgvDashboard_RowsAdded;
            dgvDashboard.SelectionChanged += dgvAlls_SelectionChanged;
            dgvDashboard.UserAddedRow += dgvAlls_UserAddedRow;
            dgvDashboard.UserDeletedRow += dgvAlls_UserDeletedRow;
            dgvDashboard.Enter += _dgvAlls_Enter;
            dgvDashboard.Leave += _dgvAlls_Leave;
            // 
            // lblDashboard
            // 
            lblDashboard.AutoSize = true;
            lblDashboard.Location = new System.Drawing.Point(3, 3);
            lblDashboard.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            lblDashboard.Name = "lblDashboard";
            lblDashboard.Size = new System.Drawing.Size(74, IDX_PID_GAUGE_CONFIGURATION_ALARMMINON);
            lblDashboard.TabIndex = IDX_PID_GAUGE_CONFIGURATION_ALARMMINON;
            lblDashboard.Text = "&Dashboard (4)";
            // 
            // splHorizBetweenTablesAndOptions
            // 
            splHorizBetweenTablesAndOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            splHorizBetweenTablesAndOptions.Location = new System.Drawing.Point(0, 0);
            splHorizBetweenTablesAndOptions.Name = "splHorizBetweenTablesAndOptions";
            splHorizBetweenTablesAndOptions.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splHorizBetweenTablesAndOptions.Panel1
            // 
            splHorizBetweenTablesAndOptions.Panel1.Controls.Add(splHorizBetweenPIDsAndOther);
            splHorizBetweenTablesAndOptions.Panel1MinSize = 180;
            // 
            // splHorizBetweenTablesAndOptions.Panel2
            // 
            splHorizBetweenTablesAndOptions.Panel2.Controls.Add(splVertBetweenNoteAndOptions);
            splHorizBetweenTablesAndOptions.Panel2MinSize = 96;
            splHorizBetweenTablesAndOptions.Size = new System.Drawing.Size(768, 368);
            splHorizBetweenTablesAndOptions.SplitterDistance = 244;
            splHorizBetweenTablesAndOptions.TabIndex = 0;
            splHorizBetweenTablesAndOptions.MouseDown += _splAlls_MouseDown;
            // 
            // splVertBetweenNoteAndOptions
            // 
            splVertBetweenNoteAndOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            splVertBetweenNoteAndOptions.Location = new System.Drawing.Point(0, 0);
            splVertBetweenNoteAndOptions.Name = "splVertBetweenNoteAndOptions";
            // 
            // splVertBetweenNoteAndOptions.Panel1
            // 
            splVertBetweenNoteAndOptions.Panel1.Controls.Add(tlpNote);
            splVertBetweenNoteAndOptions.Panel1MinSize = 100;
            // 
            // splVertBetweenNoteAndOptions.Panel2
            // 
            splVertBetweenNoteAndOptions.Panel2.Controls.Add(tlpPIDOptions);
            splVertBetweenNoteAndOptions.Panel2MinSize = 100;
            splVertBetweenNoteAndOptions.Size = new System.Drawing.Size(768, 120);
            splVertBetweenNoteAndOptions.SplitterDistance = 479;
            splVertBetweenNoteAndOptions.TabIndex = 3;
            splVertBetweenNoteAndOptions.MouseDown += _splAlls_MouseDown;
            // 
            // tlpNote
            // 
            tlpNote.ColumnCount = 2;
            tlpNote.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpNote.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpNote.Controls.Add(lblNotes, 0, 0);
            tlpNote.Controls.Add(rtbNotes, 1, 0);
            tlpNote.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpNote.Location = new System.Drawing.Point(0, 0);
            tlpNote.Name = "tlpNote";
            tlpNote.RowCount = 1;
            tlpNote.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpNote.Size = new System.Drawing.Size(479, 120);
            tlpNote.TabIndex = IDX_PID_GAUGE_CONFIGURATION_ALARMMAXON;
            // 
            // lblNotes
            // 
            lblNotes.AutoSize = true;
            lblNotes.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            lblNotes.Location = new System.Drawing.Point(3, 3);
            lblNotes.Name = "lblNotes";
            lblNotes.Size = new System.Drawing.Size(35, IDX_PID_GAUGE_CONFIGURATION_ALARMMINON);
            lblNotes.TabIndex = 16;
            lblNotes.Text = "&Notes";
            // 
            // rtbNotes
            // 
            rtbNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            rtbNotes.Location = new System.Drawing.Point(44, 3);
            rtbNotes.Name = "rtbNotes";
            rtbNotes.Size = new System.Drawing.Size(481, 114);
            rtbNotes.TabIndex = 17;
            rtbNotes.Text = "";
            rtbNotes.SelectionChanged += rtbNotes_SelectionChanged;
            rtbNotes.Enter += rtbNotes_Enter;
            rtbNotes.Validating += rtbNotes_Validating;
            // 
            // tlpPIDOptions
            // 
            tlpPIDOptions.ColumnCount = 2;
            tlpPIDOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpPIDOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tlpPIDOptions.Controls.Add(dgvPIDOptions, 1, 0);
            tlpPIDOptions.Controls.Add(lblPIDOptions, 0, 0);
            tlpPIDOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            tlpPIDOptions.Location = new System.Drawing.Point(0, 0);
            tlpPIDOptions.Name = "tlpPIDOptions";
            tlpPIDOptions.RowCount = 1;
            tlpPIDOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tlpPIDOptions.Size = new System.Drawing.Size(285, 120);
            tlpPIDOptions.TabIndex = 18;
            // 
            // dgvPIDOptions
            // 
            dgvPIDOptions.AllowUserToAddRows = false;
            dgvPIDOptions.AllowUserToDeleteRows = false;
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle13.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvPIDOptions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
            dgvPIDOptions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvPIDOptions.DefaultCellStyle = dataGridViewCellStyle14;
            dgvPIDOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            dgvPIDOptions.Location = new System.Drawing.Point(52, 3);
            dgvPIDOptions.Name = "dgvPIDOptions";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle15.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle15.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle15.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle15.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle15.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvPIDOptions.RowHeadersDefaultCellStyle = dataGridViewCellStyle15;
            dgvPIDOptions.RowHeadersVisible = false;
            dgvPIDOptions.Size = new System.Drawing.Size(230, 114);
            dgvPIDOptions.TabIndex = 20;
            dgvPIDOptions.CellEnter += _dgvAlls_CellEnter;
            dgvPIDOptions.CellFormatting += dgvPIDOptions_CellFormatting;
            dgvPIDOptions.CellParsing += dgvPIDOptions_CellParsing;
            dgvPIDOptions.CellValidating += _dgvAlls_CellValidating;
            dgvPIDOptions.CellValueChanged += _dgvAlls_CellValueChanged;
            dgvPIDOptions.SelectionChanged += dgvAlls_SelectionChanged;
            dgvPIDOptions.Enter += _dgvAlls_Enter;
            // 
            // lblPIDOptions
            // 
            lblPIDOptions.AutoSize = true;
            lblPIDOptions.Location = new System.Drawing.Point(3, 3);
            lblPIDOptions.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            lblPIDOptions.Name = "lblPIDOptions";
            lblPIDOptions.Size = new System.Drawing.Size(43, IDX_PID_GAUGE_CONFIGURATION_ALARMMINON);
            lblPIDOptions.TabIndex = 19;
            lblPIDOptions.Text = "&Options";
            // 
            // DashboardConfiguratorPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splHorizBetweenTablesAndOptions);
            Name = "DashboardConfiguratorPanel";
            Size = new System.Drawing.Size(768, 368);
            splHorizBetweenPIDsAndOther.Panel1.ResumeLayout(false);
            splHorizBetweenPIDsAndOther.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splHorizBetweenPIDsAndOther).EndInit();
            splHorizBetweenPIDsAndOther.ResumeLayout(false);
            splVertBetweenPIDsRequestsAndComposite.Panel1.ResumeLayout(false);
            splVertBetweenPIDsRequestsAndComposite.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splVertBetweenPIDsRequestsAndComposite).EndInit();
            splVertBetweenPIDsRequestsAndComposite.ResumeLayout(false);
            tlpPIDRequests.ResumeLayout(false);
            tlpPIDRequests.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvPIDRequests).EndInit();
            tlpPIDsCompos.ResumeLayout(false);
            tlpPIDsCompos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvCompositePIDs).EndInit();
            splVertBetweenGaugeAndDashboard.Panel1.ResumeLayout(false);
            splVertBetweenGaugeAndDashboard.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splVertBetweenGaugeAndDashboard).EndInit();
            splVertBetweenGaugeAndDashboard.ResumeLayout(false);
            tlpGaugeConfig.ResumeLayout(false);
            tlpGaugeConfig.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvGauges).EndInit();
            tlpDashReq.ResumeLayout(false);
            tlpDashReq.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvDashboard).EndInit();
            splHorizBetweenTablesAndOptions.Panel1.ResumeLayout(false);
            splHorizBetweenTablesAndOptions.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splHorizBetweenTablesAndOptions).EndInit();
            splHorizBetweenTablesAndOptions.ResumeLayout(false);
            splVertBetweenNoteAndOptions.Panel1.ResumeLayout(false);
            splVertBetweenNoteAndOptions.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splVertBetweenNoteAndOptions).EndInit();
            splVertBetweenNoteAndOptions.ResumeLayout(false);
            tlpNote.ResumeLayout(false);
            tlpNote.PerformLayout();
            tlpPIDOptions.ResumeLayout(false);
            tlpPIDOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)dgvPIDOptions).EndInit();
            ResumeLayout(false);
        }
    }
#pragma warning restore IDE0051 // Remove unused private members
}
