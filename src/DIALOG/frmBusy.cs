/*
 * Shows a topmost busy dialog with a marquee bar that stays fully transparent for a configured
 * delay and then turns opaque, until Busy is set false. The Shown handler runs a loop that pumps
 * messages and sleeps while Busy stays true. Setting Busy false hides the form and ends that loop.
 * The parent must be a frmMain, because its settings supply the delay and the sleep interval.
 */
using BriveRa.SETS;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace BriveRa.DIALOG {
    public class frmBusy : Form {
        private Form _parentForm;
        private int _tickStart;
        private bool _busy;

        private IContainer components;
        private TableLayoutPanel tlpBusy;
        private Label lblBusy;
        private ProgressBar pbrBusy;

        public bool Busy {
            get => _busy;
            set {
                // Invoke runs the change on the thread that owns the form, where the Shown loop
                // reads _busy between its DoEvents calls.
                this.Invoke((MethodInvoker)delegate {
                    _busy = value;

                    if (!_busy) {
                        Hide();
                        Opacity = 0F;
                    }
                });
            }
        }

        private void frmBusy_Deactivate(object sender, EventArgs e) {
            // Takes activation back whenever another window takes it.
            Activate();
        }

        private void frmBusy_Shown(object sender, EventArgs e) {
            int _delay; // in ms

            _tickStart = Environment.TickCount;
            Opacity = 0F;
            // A Busy set false before Shown has hidden the form already, so the loop is not entered.
            _busy = Visible;

            //Center over the parent form
            Location = new Point(_parentForm.Location.X + (_parentForm.Width - this.Width) / 2, _parentForm.Location.Y + (_parentForm.Height - this.Height) / 2);

            // The cast throws if the parent form is not a frmMain.
            BehaviorConstantsSettings _behaviorConstantsSettings = ((frmMain)_parentForm).Settings.BehaviorConstantsSettings;

            while (_busy) {
                _delay = Environment.TickCount - _tickStart;

                // With a delay setting of 500, the form stays at opacity 0 for the first 500 ms,
                // so short operations never show it.
                if ((_delay > _behaviorConstantsSettings.BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS) && _busy) {
                    Opacity = 1D; //Undim from view
                }

                Application.DoEvents();
                // Messages are pumped only between sleeps, so this interval bounds how quickly the
                // dialog reacts.
                Thread.Sleep(_behaviorConstantsSettings.BUSY_WINDOWS_THREAD_SLEEP_MS);
            }
        }

        public frmBusy(Form parentForm, string titleText, string busyText) {
            InitializeComponent();

            _parentForm = parentForm;

            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            this.Text = titleText;
            lblBusy.Text = busyText;

            pbrBusy.Style = ProgressBarStyle.Marquee;
            pbrBusy.MarqueeAnimationSpeed = 1;

            //Set the child window properties
            ShowInTaskbar = false;
            Opacity = 0D; //Dim from view
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.tlpBusy = new TableLayoutPanel();
            this.lblBusy = new Label();
            this.pbrBusy = new ProgressBar();
            this.tlpBusy.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpBusy
            // 
            this.tlpBusy.ColumnCount = 1;
            this.tlpBusy.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpBusy.Controls.Add(this.lblBusy, 0, 0);
            this.tlpBusy.Controls.Add(this.pbrBusy, 0, 1);
            this.tlpBusy.Dock = DockStyle.Fill;
            this.tlpBusy.Location = new Point(0, 6);
            this.tlpBusy.Name = "tlpBusy";
            this.tlpBusy.Padding = new Padding(9, 9, 9, 3);
            this.tlpBusy.RowCount = 2;
            this.tlpBusy.RowStyles.Add(new RowStyle());
            this.tlpBusy.RowStyles.Add(new RowStyle());
            this.tlpBusy.Size = new Size(304, 55);
            this.tlpBusy.TabIndex = 0;
            // 
            // lblBusy
            // 
            this.lblBusy.AutoSize = true;
            this.lblBusy.Dock = DockStyle.Top;
            this.lblBusy.Location = new Point(12, 12);
            this.lblBusy.Margin = new Padding(3);
            this.lblBusy.Name = "lblBusy";
            this.lblBusy.Size = new Size(280, 13);
            this.lblBusy.TabIndex = 0;
            this.lblBusy.Text = "Busy";
            // 
            // pbrBusy
            // 
            this.pbrBusy.Dock = DockStyle.Top;
            this.pbrBusy.Location = new Point(12, 31);
            this.pbrBusy.Name = "pbrBusy";
            this.pbrBusy.Size = new Size(280, 16);
            this.pbrBusy.TabIndex = 1;
            // 
            // frmBusy
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(304, 61);
            this.ControlBox = false;
            this.Controls.Add(this.tlpBusy);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximumSize = new Size(320, 100);
            this.MinimumSize = new Size(320, 100);
            this.Name = "frmBusy";
            this.Padding = new Padding(0, 6, 0, 0);
            this.Text = "Busy";
            this.Deactivate += new EventHandler(this.frmBusy_Deactivate);
            this.Shown += new EventHandler(this.frmBusy_Shown);
            this.tlpBusy.ResumeLayout(false);
            this.tlpBusy.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
