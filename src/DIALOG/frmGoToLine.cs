/*
 * Go-to-line dialog: the constructor puts the line count into the label and bounds the spin box to
 * the document's lines, Load restores the remembered position, and FormClosed writes the position
 * back into the settings object it shares with its caller. After ShowDialog returns OK, the caller
 * reads GoToLineNumber.
 */
using BriveRa.RES;
using BriveRa.SETS;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BriveRa.DIALOG
{
    /// <summary>
    /// Asks for a line number from 1 to the number of lines; OK closes with DialogResult.OK and
    /// GoToLineNumber holds the chosen line.
    /// </summary>
    public class frmGoToLine : Form
    {
        #region private, protected fields
        private SETS.DialogSettings _dialogSettings = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Label lblLine;
        private System.Windows.Forms.NumericUpDown nudLine;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        #region public property
        public int GoToLineNumber
        {
            get { return (int)this.nudLine.Value; }
        }
        #endregion

        public frmGoToLine(SETS.DialogSettings dialogSettings, int currentLine, int linesCount)
        {
            InitializeComponent();
            this._dialogSettings = dialogSettings;
            this.ShowInTaskbar = false;
            this.lblLine.Text = ControlsTexts.TXT_GOTOLINE_LABEL.Replace(Texts.PLACEHOLDER_LINESCOUNT, linesCount.ToString());
            // Maximum is kept at 1 or more because the designer sets Minimum to 1, so a document
            // reporting 0 lines still gives a valid range.
            this.nudLine.Maximum = Math.Max(1, linesCount);
            // Clamps the caret line into 1..linesCount; for example, currentLine 250 with 120
            // lines gives 120, and currentLine 0 gives 1. Maximum must be set before this, because
            // assigning a Value outside Minimum..Maximum throws.
            this.nudLine.Value = Math.Max(1, Math.Min(currentLine, linesCount));
        }

        private void frmGoToLine_Load(object sender, EventArgs e)
        {
            // A saved location of (0,0) means none was stored yet, so the dialog stays centred.
            if (this._dialogSettings.Location != new Point(0, 0))
            {
                this.StartPosition = FormStartPosition.Manual;
                Globals.RestoreWindowPosition(this, this._dialogSettings.Location, null, null);
            }
            // Selecting the prefilled number means the user's first keystroke replaces it instead
            // of appending to it.
            this.nudLine.Select(0, this.nudLine.Text.Length);
        }

        private void frmGoToLine_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The position is stored on every close, including Cancel, so the next dialog opens
            // where this one was.
            this._dialogSettings.Location = this.Location;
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
            this.lblLine = new System.Windows.Forms.Label();
            this.nudLine = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpMain.Controls.Add(this.lblLine, 0, 0);
            this.tlpMain.Controls.Add(this.nudLine, 0, 1);
            this.tlpMain.Controls.Add(this.btnOK, 0, 2);
            this.tlpMain.Controls.Add(this.btnCancel, 1, 2);
            this.tlpMain.SetColumnSpan(this.lblLine, 2);
            this.tlpMain.SetColumnSpan(this.nudLine, 2);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(6);
            this.tlpMain.RowCount = 3;
            // 
            // lblLine
            // 
            this.lblLine.AutoSize = true;
            this.lblLine.Name = "lblLine";
            // 
            // nudLine
            // 
            this.nudLine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nudLine.Minimum = 1;
            this.nudLine.Name = "nudLine";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "&OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "&Cancel";
            // 
            // frmGoToLine
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(304, 96);
            this.Controls.Add(this.tlpMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGoToLine";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Go To Line";
            this.Load += new System.EventHandler(this.frmGoToLine_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmGoToLine_FormClosed);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
