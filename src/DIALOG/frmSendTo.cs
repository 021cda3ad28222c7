/*
 * Dialog for choosing a target document for the selected rows. The constructor lists the given
 * names in their order and preselects the first, and OK stays enabled only while a list entry is
 * selected. The OK click copies the list index into SelectedIndex and closes the form. Load
 * restores the remembered location and size, and FormClosed writes the current geometry back into
 * the same settings object, whether the user confirmed or cancelled.
 */
using BriveRa.SETS;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BriveRa.DIALOG
{
    /// <summary>
    /// Lets the user pick the open document that the selected rows are sent to. OK closes with
    /// DialogResult.OK only when an item is selected; SelectedIndex is then the index of that
    /// item in the list given to the constructor.
    /// </summary>
    public class frmSendTo : Form
    {
        #region private, protected fields
        private const int _FORM_WIDTH_DEFAULT = 320;
        private const int _FORM_HEIGHT_DEFAULT = 200;

        private SETS.DialogSettings _dialogSettings = null;
        /// <summary>
        /// Only _accept writes this, so it stays -1 after Cancel or the close box; callers must
        /// check the result before indexing their list.
        /// </summary>
        private int _selectedIndex = -1;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lblTargets;
        private System.Windows.Forms.ListBox lstTargets;
        private System.Windows.Forms.FlowLayoutPanel flpButtons;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        #region public property
        /// <summary>
        /// Index of the chosen target in the constructor's list; -1 unless the dialog was closed
        /// with OK.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
        }
        #endregion

        #region private method
        /// <summary>
        /// Writes the geometry back into the settings object given to the constructor. The window
        /// state is always stored as Normal.
        /// </summary>
        private void _formClosed()
        {
            // RestoreBounds holds the normal-state rectangle while the window is minimized or
            // maximized, so such a close does not store the screen-sized or hidden bounds.
            Rectangle bounds = (this.WindowState == FormWindowState.Normal) ? this.Bounds : this.RestoreBounds;
            _dialogSettings.Location = bounds.Location;
            _dialogSettings.Size = bounds.Size;
            _dialogSettings.WindowState = DialogSettings.DialogWindowState.Normal;
        }

        private void _accept()
        {
            // Items were added in constructor order, so this index also indexes sendableTables.
            _selectedIndex = this.lstTargets.SelectedIndex;
            // btnOK has no DialogResult of its own, so this assignment is what closes the modal
            // form.
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        public frmSendTo(SETS.DialogSettings dialogSettings, List<string> sendableTables)
        {
            InitializeComponent();
            this._dialogSettings = dialogSettings;
            this.ShowInTaskbar = false;

            foreach (string target in sendableTables)
            {
                this.lstTargets.Items.Add(target);
            }

            // The first target is preselected, so Enter sends to it directly.
            if (this.lstTargets.Items.Count > 0)
            {
                this.lstTargets.SelectedIndex = 0;
            }

            // With an empty list nothing is selected and OK stays disabled, so the dialog can only
            // end without a target.
            this.btnOK.Enabled = this.lstTargets.SelectedIndex >= 0;
        }

        private void frmSendTo_Load(object sender, EventArgs e)
        {
            // The origin is the "no position remembered" value, which keeps the dialog centred on
            // its owner.
            Point? location = this._dialogSettings.Location;
            if (location == Point.Empty)
            {
                location = null;
            }
            else
            {
                // A remembered Location takes effect only with Manual start; under CenterParent
                // the form would be placed at the centre instead.
                this.StartPosition = FormStartPosition.Manual;
            }

            Globals.RestoreWindowPosition(this, location, this._dialogSettings.Size, null);
        }

        private void frmSendTo_FormClosed(object sender, FormClosedEventArgs e)
        {
            this._formClosed();
        }

        private void lstTargets_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnOK.Enabled = this.lstTargets.SelectedIndex >= 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this._accept();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblTargets = new System.Windows.Forms.Label();
            this.lstTargets = new System.Windows.Forms.ListBox();
            this.flpButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tlpMain.SuspendLayout();
            this.flpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.lblTargets, 0, 0);
            this.tlpMain.Controls.Add(this.lstTargets, 0, 1);
            this.tlpMain.Controls.Add(this.flpButtons, 0, 2);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(6, 6, 6, 3);
            this.tlpMain.RowCount = 3;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.TabIndex = 0;
            // 
            // lblTargets
            // 
            this.lblTargets.AutoSize = true;
            this.lblTargets.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTargets.Margin = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.lblTargets.Name = "lblTargets";
            this.lblTargets.TabIndex = 1;
            this.lblTargets.Text = "Send the selected rows to:";
            // 
            // lstTargets
            // 
            this.lstTargets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstTargets.HorizontalScrollbar = true;
            this.lstTargets.IntegralHeight = false;
            this.lstTargets.Name = "lstTargets";
            this.lstTargets.TabIndex = 2;
            this.lstTargets.SelectedIndexChanged += new System.EventHandler(this.lstTargets_SelectedIndexChanged);
            // 
            // flpButtons
            // 
            this.flpButtons.AutoSize = true;
            this.flpButtons.Controls.Add(this.btnCancel);
            this.flpButtons.Controls.Add(this.btnOK);
            this.flpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flpButtons.Margin = new System.Windows.Forms.Padding(0);
            this.flpButtons.Name = "flpButtons";
            this.flpButtons.TabIndex = 3;
            this.flpButtons.WrapContents = false;
            // 
            // btnOK
            // 
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmSendTo
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Size = new System.Drawing.Size(_FORM_WIDTH_DEFAULT, _FORM_HEIGHT_DEFAULT);
            this.Controls.Add(this.tlpMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(240, 160);
            this.Name = "frmSendTo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Send To";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmSendTo_FormClosed);
            this.Load += new System.EventHandler(this.frmSendTo_Load);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.flpButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
