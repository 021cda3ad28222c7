/*
 * Implements a find-and-replace dialog that holds a caller-supplied FindReplaceSettings object. On
 * Load it restores the window position, the texts and the options from those settings. Each action
 * button disables the form, raises its event with a snapshot of the current control values from
 * GetFindReplaceArguments, and then enables the form again. Closing writes the location and size
 * back into the same settings object and raises CloseClick. The replace controls follow the
 * constructor flag, and the search-area group is shown only when the settings enable it, which
 * also moves Close and changes the maximum height.
 */
using BriveRa.SETS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

namespace BriveRa.DIALOG
{
    public class frmFindReplace: Form
    {
        #region public delegates
        public delegate void CloseClickEvent(object sender, FindReplaceArgs ea);
        public delegate void CountClickEvent(object sender, FindReplaceArgs ea);
        public delegate void FindClickEvent(object sender, FindReplaceArgs ea);
        public delegate void ReplaceAllClickEvent(object sender, FindReplaceArgs ea);
        public delegate void ReplaceClickEvent(object sender, FindReplaceArgs ea);
        #endregion

        #region public/internal Event

        /// <summary>
        /// Each event starts with an empty handler, so raising it with no subscribers does not
        /// throw NullReferenceException.
        /// </summary>
        public event CloseClickEvent CloseClick = (object c, FindReplaceArgs d) => {};
        public event FindClickEvent FindNextClick = (object c, FindReplaceArgs d) => { };
        public event ReplaceClickEvent ReplaceNextClick = (object c, FindReplaceArgs d) => { };
        public event ReplaceAllClickEvent ReplaceAllClick = (object c, FindReplaceArgs d) => { };
        public event CountClickEvent CountAllClick = (object c, FindReplaceArgs d) => { };


        #endregion

        #region private, protected fields
        /// <summary>
        /// The caller's object, held by reference because the class allows null. Load reads it, and
        /// _formClosed writes the dialog location and size into it, so the caller sees them after
        /// closing.
        /// </summary>
        private SETS.FindReplaceSettings _settings = null;
        /// <summary>
        /// Fixed by the constructor, and applied to the Enabled state of the replace controls in
        /// Load.
        /// </summary>
        private bool _enableReplace = true;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lblFind;
        private System.Windows.Forms.TextBox txtFind;
        private System.Windows.Forms.Label lblReplace;
        private System.Windows.Forms.TextBox txtReplace;
        private System.Windows.Forms.Button btnFindNext;
        private System.Windows.Forms.Button btnReplaceNext;
        private System.Windows.Forms.Button btnReplaceAll;
        private System.Windows.Forms.CheckBox chkCaseSensitive;
        private System.Windows.Forms.CheckBox chkWholeWordsOnly;
        private System.Windows.Forms.Button btnCountAll;
        private System.Windows.Forms.StatusStrip stsStatus;
        private System.Windows.Forms.ToolStripStatusLabel tstStatus;
        private System.Windows.Forms.ToolStripStatusLabel tslStatus;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.CheckBox chkFindBack;
        private System.Windows.Forms.RadioButton rbtDashboardConfiguratorOptionAllTables;
        private System.Windows.Forms.RadioButton rbtDashboardConfiguratorOptionOnlyCurrentTable;
        private System.Windows.Forms.RadioButton rbtDashboardConfiguratorOptionOnlyCurrentColumn;
        private System.Windows.Forms.GroupBox gbxArea;
        #endregion

        #region public property
        public SETS.FindReplaceSettings Settings
        {
            get { return _settings; }
        }

        public bool EnableReplace 
        { 
            get { return _enableReplace; } 
        } 

        /// <summary>
        /// Control.Enabled returns false while a parent is disabled, so this reads false while
        /// _busy has disabled the form during a button event.
        /// </summary>
        public bool WithReplace
        {
            get { return btnReplaceNext.Enabled; }
        }

        /// <summary>
        /// Returns the group's effective Enabled state, so it is false when the option is off, and
        /// also while the form is busy.
        /// </summary>
        public bool WithOptions
        {
            get { return gbxArea.Enabled; }
        }

        public string FindText
        {
            get { return txtFind.Text; }
            set { txtFind.Text = value; }
        }

        public string ReplaceText
        {
            get { return txtReplace.Text; }
            set { txtReplace.Text = value; }
        }

        public bool CaseSensitive
        {
            get { return chkCaseSensitive.Checked; }
            set { chkCaseSensitive.Checked = value; }
        }

        public bool WholeWordOnly
        {
            get { return chkWholeWordsOnly.Checked; }
            set { chkWholeWordsOnly.Checked = value; }

        }

        /// <summary>
        /// Subscribers can set this during an event to report a result, and Load clears it.
        /// </summary>
        public string StatusText
        {
            get { return tstStatus.Text; }
            set { tstStatus.Text = value;}
        }
        #endregion

        #region private method
        /// <summary>
        /// Runs from FormClosed, where Location and Size still hold the last window bounds. The
        /// settings are updated before CloseClick is raised, and the arguments carry the same
        /// bounds.
        /// </summary>
        private void _formClosed()
        {
            _settings.DialogSettings.Location = this.Location;
            _settings.DialogSettings.Size = this.Size;
            _settings.DialogSettings.WindowState = DialogSettings.DialogWindowState.Normal;
            this.CloseClick(btnClose, this.GetFindReplaceArguments());
        }

        /// <summary>
        /// Disabling the whole form blocks further clicks and typing while a subscriber runs
        /// synchronously on the UI thread. Cursor.Current sets the wait cursor only until the next
        /// message is processed.
        /// </summary>
        private void _busy(bool busy)
        {
            if (busy)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                this.Enabled = false;
            }
            else
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                this.Enabled = true;
            }
        }
        #endregion

        #region public method
        /// <summary>
        /// Builds a fresh settings snapshot from the controls rather than returning _settings. When
        /// the settings' EnableSearchAreaOption is off, the search area is All, whatever the radio
        /// buttons hold.
        /// </summary>
        public FindReplaceArgs GetFindReplaceArguments()
        {
            SETS.FindReplaceSettings.SearchArea searchArea;
            // The option comes from the settings, not from WithOptions: the buttons disable the
            // form, and with it the area group, before they read the arguments.
            if ((bool)this._settings.EnableSearchAreaOption)
            {
                if (this.rbtDashboardConfiguratorOptionOnlyCurrentColumn.Checked)
                    searchArea = SETS.FindReplaceSettings.SearchArea.OnlyCurrentColumn;
                else if (this.rbtDashboardConfiguratorOptionOnlyCurrentTable.Checked)
                    searchArea = SETS.FindReplaceSettings.SearchArea.OnlyCurrentTable;
                else
                    searchArea = SETS.FindReplaceSettings.SearchArea.All;
            }
            else
                searchArea = SETS.FindReplaceSettings.SearchArea.All;

            FindReplaceSettings settings = new FindReplaceSettings(
                    (bool)this._settings.EnableSearchAreaOption,
                    new DialogSettings(this.Location, this.Size, DialogSettings.DialogWindowState.Normal),
                    this.txtFind.Text, this.txtReplace.Text, this.chkFindBack.Checked, this.chkCaseSensitive.Checked, this.chkWholeWordsOnly.Checked,
                    searchArea);

            return new FindReplaceArgs(settings);
        }
        #endregion
        #region public constants

        public const int FORM_WIDTH_MINIMUM = 320;
        public const int FORM_WIDTH_MAXIMUM = 1920;
        public const int FORM_WIDTH_DEFAULT = 320;

        /// <summary>
        /// Load uses one of these two values as MaximumSize.Height, chosen by whether the
        /// search-area option is enabled.
        /// </summary>
        public const int FORM_HEIGHT_WITHOUT_SEARCHAREA_OPTION = 226;
        public const int FORM_HEIGHT_WITH_SEARCHAREA_OPTION = 320;

        private const int _CLOSE_BUTTON_ROW_INDEX_WITH_SEARCHAREA_OPTION = 5;
        private const int _CLOSE_BUTTON_ROW_INDEX_WITHOUT_SEARCHAREA_OPTION = 4;
        #endregion
        /// <summary>
        /// Setting Owner keeps the dialog in front of the parent form, and ShowInTaskbar false
        /// gives it no taskbar entry of its own.
        /// </summary>
        public frmFindReplace(BriveRa.SETS.FindReplaceSettings settings, bool enableReplace, Form parentForm)
        {
            InitializeComponent();
            this._settings = settings;
            this._enableReplace = enableReplace;
            this.Owner = parentForm;
            this.ShowInTaskbar = false;
        }
        /// <summary>
        /// Runs only InitializeComponent, so _settings stays null. Load and _formClosed dereference
        /// it, which means only the public constructor produces a working dialog.
        /// </summary>
        private frmFindReplace()
        {
            InitializeComponent();
        }


        private void frmFindReplace_FormClosed(object sender, FormClosedEventArgs e)
        {
            this._formClosed();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // FormClosed raises CloseClick, so the click only closes the form.
            this.Close();
        }

        /// <summary>
        /// The button, not the form, is passed as sender. The form is enabled again only after
        /// every subscriber has returned.
        /// </summary>
        private void btnFindNext_Click(object sender, EventArgs e)
        {
            this._busy(true);
            this.FindNextClick(btnFindNext, this.GetFindReplaceArguments());
            this._busy(false);
        }

        private void btnReplaceNext_Click(object sender, EventArgs e)
        {
            this._busy(true);
            this.ReplaceNextClick(btnReplaceNext, this.GetFindReplaceArguments());
            this._busy(false);

        }

        private void btnCountAll_Click(object sender, EventArgs e)
        {
            this._busy(true);
            this.CountAllClick(btnCountAll, this.GetFindReplaceArguments());
            this._busy(false);
        }

        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            this._busy(true);
            this.ReplaceAllClick(btnReplaceAll, this.GetFindReplaceArguments());
            this._busy(false);
        }
        private void frmFindReplace_Load(object sender, EventArgs e)
        {
            // The saved location and size are passed on, with null as the last argument.
            Globals.RestoreWindowPosition(this, this._settings.DialogSettings.Location, this._settings.DialogSettings.Size, null);

            this.lblReplace.Enabled = this._enableReplace;
            this.txtReplace.Enabled = this._enableReplace;
            this.btnReplaceNext.Enabled = this._enableReplace;
            this.btnReplaceAll.Enabled = this._enableReplace;

            this.txtFind.Text = this._settings.FindText;
            // A null ReplaceText is shown as an empty box.
            if (String.IsNullOrEmpty(this._settings.ReplaceText))
                this.txtReplace.Text = String.Empty;
            else
                this.txtReplace.Text = this._settings.ReplaceText;

            this.chkFindBack.Checked = (bool)this._settings.FindBack;
            this.chkCaseSensitive.Checked = (bool)this._settings.CaseSensitive;
            this.chkWholeWordsOnly.Checked = (bool)this._settings.WholeWordOnly;

            this.tstStatus.Text = string.Empty;
            // Each radio button is checked only when the saved area matches it. If the saved area
            // matches none of them, all three stay unchecked, and GetFindReplaceArguments then
            // falls back to All.
            if ((bool)this._settings.EnableSearchAreaOption)
            {
                this.rbtDashboardConfiguratorOptionOnlyCurrentColumn.Checked = this._settings.FindReplaceArea == SETS.FindReplaceSettings.SearchArea.OnlyCurrentColumn;
                this.rbtDashboardConfiguratorOptionOnlyCurrentTable.Checked = this._settings.FindReplaceArea == SETS.FindReplaceSettings.SearchArea.OnlyCurrentTable;
                this.rbtDashboardConfiguratorOptionAllTables.Checked = this._settings.FindReplaceArea == SETS.FindReplaceSettings.SearchArea.All;
                // Close shares row 5 with the area group. Without the group, Close moves up to row
                // 4, into the free third column beside the whole-words checkbox, which spans only
                // two columns.
                this.tlpMain.SetRow(this.btnClose, 5);
                this.MaximumSize = new System.Drawing.Size(this.MaximumSize.Width, frmFindReplace.FORM_HEIGHT_WITH_SEARCHAREA_OPTION);
            }
            else
            {
                this.rbtDashboardConfiguratorOptionOnlyCurrentColumn.Checked = false;
                this.rbtDashboardConfiguratorOptionOnlyCurrentTable.Checked = false;
                this.rbtDashboardConfiguratorOptionAllTables.Checked = false;
                this.tlpMain.SetRow(this.btnClose, 4);
                this.MaximumSize = new System.Drawing.Size(this.MaximumSize.Width, frmFindReplace.FORM_HEIGHT_WITHOUT_SEARCHAREA_OPTION);
            }
            // When the option is off, the group is both disabled and hidden, so its row takes no
            // visible space under the lower maximum height.
            this.gbxArea.Enabled = (bool)this._settings.EnableSearchAreaOption;
            this.gbxArea.Visible = (bool)this._settings.EnableSearchAreaOption;

        }

        /// <summary>
        /// Disposes the designer container when it was created, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout has three columns: labels, a stretching middle column for the text boxes, and
        /// buttons. Rows 0 to 5 auto-size to their content, and row 6 is fixed at 16 pixels. Enter
        /// triggers Find Next through AcceptButton, and Esc clicks Close through CancelButton. The
        /// maximum height of 320 set here is replaced in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblFind = new System.Windows.Forms.Label();
            this.txtFind = new System.Windows.Forms.TextBox();
            this.lblReplace = new System.Windows.Forms.Label();
            this.txtReplace = new System.Windows.Forms.TextBox();
            this.btnFindNext = new System.Windows.Forms.Button();
            this.btnReplaceNext = new System.Windows.Forms.Button();
            this.btnReplaceAll = new System.Windows.Forms.Button();
            this.chkCaseSensitive = new System.Windows.Forms.CheckBox();
            this.chkWholeWordsOnly = new System.Windows.Forms.CheckBox();
            this.btnCountAll = new System.Windows.Forms.Button();
            this.chkFindBack = new System.Windows.Forms.CheckBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.gbxArea = new System.Windows.Forms.GroupBox();
            this.rbtDashboardConfiguratorOptionOnlyCurrentColumn = new System.Windows.Forms.RadioButton();
            this.rbtDashboardConfiguratorOptionAllTables = new System.Windows.Forms.RadioButton();
            this.rbtDashboardConfiguratorOptionOnlyCurrentTable = new System.Windows.Forms.RadioButton();
            this.stsStatus = new System.Windows.Forms.StatusStrip();
            this.tstStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tslStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tlpMain.SuspendLayout();
            this.gbxArea.SuspendLayout();
            this.stsStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 3;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.lblFind, 0, 0);
            this.tlpMain.Controls.Add(this.txtFind, 1, 0);
            this.tlpMain.Controls.Add(this.lblReplace, 0, 1);
            this.tlpMain.Controls.Add(this.txtReplace, 1, 1);
            this.tlpMain.Controls.Add(this.btnFindNext, 2, 0);
            this.tlpMain.Controls.Add(this.btnReplaceNext, 2, 1);
            this.tlpMain.Controls.Add(this.btnReplaceAll, 2, 3);
            this.tlpMain.Controls.Add(this.chkCaseSensitive, 0, 3);
            this.tlpMain.Controls.Add(this.chkWholeWordsOnly, 0, 4);
            this.tlpMain.Controls.Add(this.btnCountAll, 2, 2);
            this.tlpMain.Controls.Add(this.chkFindBack, 0, 2);
            this.tlpMain.Controls.Add(this.btnClose, 2, 5);
            this.tlpMain.Controls.Add(this.gbxArea, 0, 5);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 6);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(6, 10, 8, 3);
            this.tlpMain.RowCount = 7;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlpMain.Size = new System.Drawing.Size(304, 275);
            this.tlpMain.TabIndex = 0;
            // 
            // lblFind
            // 
            this.lblFind.AutoSize = true;
            this.lblFind.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblFind.Location = new System.Drawing.Point(9, 16);
            this.lblFind.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblFind.Name = "lblFind";
            this.lblFind.Size = new System.Drawing.Size(50, 13);
            this.lblFind.TabIndex = 1;
            this.lblFind.Text = "&Find:";
            // 
            // txtFind
            // 
            this.txtFind.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtFind.Location = new System.Drawing.Point(65, 13);
            this.txtFind.Name = "txtFind";
            this.txtFind.Size = new System.Drawing.Size(142, 20);
            this.txtFind.TabIndex = 2;
            // 
            // lblReplace
            // 
            this.lblReplace.AutoSize = true;
            this.lblReplace.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblReplace.Location = new System.Drawing.Point(9, 45);
            this.lblReplace.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblReplace.Name = "lblReplace";
            this.lblReplace.Size = new System.Drawing.Size(50, 13);
            this.lblReplace.TabIndex = 4;
            this.lblReplace.Text = "&Replace:";
            // 
            // txtReplace
            // 
            this.txtReplace.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtReplace.Location = new System.Drawing.Point(65, 42);
            this.txtReplace.Name = "txtReplace";
            this.txtReplace.Size = new System.Drawing.Size(142, 20);
            this.txtReplace.TabIndex = 5;
            // 
            // btnFindNext
            // 
            this.btnFindNext.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnFindNext.Location = new System.Drawing.Point(213, 13);
            this.btnFindNext.Name = "btnFindNext";
            this.btnFindNext.Size = new System.Drawing.Size(80, 23);
            this.btnFindNext.TabIndex = 3;
            this.btnFindNext.Text = "&Find Next";
            this.btnFindNext.UseVisualStyleBackColor = true;
            this.btnFindNext.Click += new System.EventHandler(this.btnFindNext_Click);
            // 
            // btnReplaceNext
            // 
            this.btnReplaceNext.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnReplaceNext.Location = new System.Drawing.Point(213, 42);
            this.btnReplaceNext.Name = "btnReplaceNext";
            this.btnReplaceNext.Size = new System.Drawing.Size(80, 23);
            this.btnReplaceNext.TabIndex = 6;
            this.btnReplaceNext.Text = "&Replace";
            this.btnReplaceNext.UseVisualStyleBackColor = true;
            this.btnReplaceNext.Click += new System.EventHandler(this.btnReplaceNext_Click);
            // 
            // btnReplaceAll
            // 
            this.btnReplaceAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnReplaceAll.Location = new System.Drawing.Point(213, 100);
            this.btnReplaceAll.Name = "btnReplaceAll";
            this.btnReplaceAll.Size = new System.Drawing.Size(80, 23);
            this.btnReplaceAll.TabIndex = 10;
            this.btnReplaceAll.Text = "&Replace All";
            this.btnReplaceAll.UseVisualStyleBackColor = true;
            this.btnReplaceAll.Click += new System.EventHandler(this.btnReplaceAll_Click);
            // 
            // chkCaseSensitive
            // 
            this.chkCaseSensitive.AutoSize = true;
            this.tlpMain.SetColumnSpan(this.chkCaseSensitive, 2);
            this.chkCaseSensitive.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkCaseSensitive.Location = new System.Drawing.Point(12, 103);
            this.chkCaseSensitive.Margin = new System.Windows.Forms.Padding(6, 6, 3, 3);
            this.chkCaseSensitive.Name = "chkCaseSensitive";
            this.chkCaseSensitive.Size = new System.Drawing.Size(195, 17);
            this.chkCaseSensitive.TabIndex = 9;
            this.chkCaseSensitive.Text = "Case &sensitive";
            this.chkCaseSensitive.UseVisualStyleBackColor = true;
            // 
            // chkWholeWordsOnly
            // 
            this.chkWholeWordsOnly.AutoSize = true;
            this.tlpMain.SetColumnSpan(this.chkWholeWordsOnly, 2);
            this.chkWholeWordsOnly.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkWholeWordsOnly.Location = new System.Drawing.Point(12, 132);
            this.chkWholeWordsOnly.Margin = new System.Windows.Forms.Padding(6, 6, 3, 3);
            this.chkWholeWordsOnly.Name = "chkWholeWordsOnly";
            this.chkWholeWordsOnly.Size = new System.Drawing.Size(195, 17);
            this.chkWholeWordsOnly.TabIndex = 11;
            this.chkWholeWordsOnly.Text = "&Whole words only";
            this.chkWholeWordsOnly.UseVisualStyleBackColor = true;
            // 
            // btnCountAll
            // 
            this.btnCountAll.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnCountAll.Location = new System.Drawing.Point(213, 71);
            this.btnCountAll.Name = "btnCountAll";
            this.btnCountAll.Size = new System.Drawing.Size(80, 23);
            this.btnCountAll.TabIndex = 8;
            this.btnCountAll.Text = "&Count All";
            this.btnCountAll.UseVisualStyleBackColor = true;
            this.btnCountAll.Click += new System.EventHandler(this.btnCountAll_Click);
            // 
            // chkFindBack
            // 
            this.chkFindBack.AutoSize = true;
            this.tlpMain.SetColumnSpan(this.chkFindBack, 2);
            this.chkFindBack.Dock = System.Windows.Forms.DockStyle.Top;
            this.chkFindBack.Location = new System.Drawing.Point(12, 74);
            this.chkFindBack.Margin = new System.Windows.Forms.Padding(6, 6, 3, 3);
            this.chkFindBack.Name = "chkFindBack";
            this.chkFindBack.Size = new System.Drawing.Size(195, 17);
            this.chkFindBack.TabIndex = 7;
            this.chkFindBack.Text = "Find &back";
            this.chkFindBack.UseVisualStyleBackColor = true;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnClose.Location = new System.Drawing.Point(213, 223);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 23);
            this.btnClose.TabIndex = 16;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // gbxArea
            // 
            this.tlpMain.SetColumnSpan(this.gbxArea, 2);
            this.gbxArea.Controls.Add(this.rbtDashboardConfiguratorOptionOnlyCurrentColumn);
            this.gbxArea.Controls.Add(this.rbtDashboardConfiguratorOptionAllTables);
            this.gbxArea.Controls.Add(this.rbtDashboardConfiguratorOptionOnlyCurrentTable);
            this.gbxArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxArea.Location = new System.Drawing.Point(12, 155);
            this.gbxArea.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
            this.gbxArea.Name = "gbxArea";
            this.gbxArea.Size = new System.Drawing.Size(195, 91);
            this.gbxArea.TabIndex = 12;
            this.gbxArea.TabStop = false;
            this.gbxArea.Text = "Find area";
            // 
            // rbtDashboardConfiguratorOptionOnlyCurrentColumn
            // 
            this.rbtDashboardConfiguratorOptionOnlyCurrentColumn.AutoSize = true;
            this.rbtDashboardConfiguratorOptionOnlyCurrentColumn.Location = new System.Drawing.Point(3, 19);
            this.rbtDashboardConfiguratorOptionOnlyCurrentColumn.Name = "rbtDashboardConfiguratorOptionOnlyCurrentColumn";
            this.rbtDashboardConfiguratorOptionOnlyCurrentColumn.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.rbtDashboardConfiguratorOptionOnlyCurrentColumn.Size = new System.Drawing.Size(122, 17);
            this.rbtDashboardConfiguratorOptionOnlyCurrentColumn.TabIndex = 13;
            this.rbtDashboardConfiguratorOptionOnlyCurrentColumn.Text = "&Only current column";
            this.rbtDashboardConfiguratorOptionOnlyCurrentColumn.UseVisualStyleBackColor = true;
            // 
            // rbtDashboardConfiguratorOptionAllTables
            // 
            this.rbtDashboardConfiguratorOptionAllTables.AutoSize = true;
            this.rbtDashboardConfiguratorOptionAllTables.Location = new System.Drawing.Point(3, 65);
            this.rbtDashboardConfiguratorOptionAllTables.Name = "rbtDashboardConfiguratorOptionAllTables";
            this.rbtDashboardConfiguratorOptionAllTables.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.rbtDashboardConfiguratorOptionAllTables.Size = new System.Drawing.Size(70, 17);
            this.rbtDashboardConfiguratorOptionAllTables.TabIndex = 15;
            this.rbtDashboardConfiguratorOptionAllTables.Text = "&All tables";
            this.rbtDashboardConfiguratorOptionAllTables.UseVisualStyleBackColor = true;
            // 
            // rbtDashboardConfiguratorOptionOnlyCurrentTable
            // 
            this.rbtDashboardConfiguratorOptionOnlyCurrentTable.AutoSize = true;
            this.rbtDashboardConfiguratorOptionOnlyCurrentTable.Location = new System.Drawing.Point(3, 42);
            this.rbtDashboardConfiguratorOptionOnlyCurrentTable.Name = "rbtDashboardConfiguratorOptionOnlyCurrentTable";
            this.rbtDashboardConfiguratorOptionOnlyCurrentTable.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.rbtDashboardConfiguratorOptionOnlyCurrentTable.Size = new System.Drawing.Size(111, 17);
            this.rbtDashboardConfiguratorOptionOnlyCurrentTable.TabIndex = 14;
            this.rbtDashboardConfiguratorOptionOnlyCurrentTable.Text = "Only current &table";
            this.rbtDashboardConfiguratorOptionOnlyCurrentTable.UseVisualStyleBackColor = true;
            // 
            // stsStatus
            // 
            this.stsStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tstStatus,
            this.tslStatus});
            this.stsStatus.Location = new System.Drawing.Point(0, 259);
            this.stsStatus.Name = "stsStatus";
            this.stsStatus.Size = new System.Drawing.Size(304, 22);
            this.stsStatus.TabIndex = 1;
            // 
            // tstStatus
            // 
            this.tstStatus.Name = "tstStatus";
            this.tstStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // tslStatus
            // 
            this.tslStatus.Name = "tslStatus";
            this.tslStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // frmFindReplace
            // 
            this.AcceptButton = this.btnFindNext;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(304, 281);
            this.Controls.Add(this.stsStatus);
            this.Controls.Add(this.tlpMain);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(FORM_WIDTH_MAXIMUM, 320);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(320, 320);
            this.Name = "frmFindReplace";
            this.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.Text = "Find and Replace";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmFindReplace_FormClosed);
            this.Load += new System.EventHandler(this.frmFindReplace_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.gbxArea.ResumeLayout(false);
            this.gbxArea.PerformLayout();
            this.stsStatus.ResumeLayout(false);
            this.stsStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
