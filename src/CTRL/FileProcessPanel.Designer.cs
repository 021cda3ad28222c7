namespace BriveRa.CTRL
{
    partial class FileProcessPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.tlpFileProcessPanel = new System.Windows.Forms.TableLayoutPanel();
            this.txtInputFile = new System.Windows.Forms.TextBox();
            this.txtOutputFile = new System.Windows.Forms.TextBox();
            this.lblOptions = new System.Windows.Forms.Label();
            this.cmbOptions = new System.Windows.Forms.ComboBox();
            this.btnSelectOutputFile = new System.Windows.Forms.Button();
            this.btnSelectInputFile = new System.Windows.Forms.Button();
            this.lblOutput = new System.Windows.Forms.Label();
            this.btnExportAbort = new System.Windows.Forms.Button();
            this.prbExport = new System.Windows.Forms.ProgressBar();
            this.txtOutput = new System.Windows.Forms.TextBox();
            this.lblControllerSN = new System.Windows.Forms.Label();
            this.txtControllerSN = new System.Windows.Forms.TextBox();
            this.btnGetControllerSN = new System.Windows.Forms.Button();
            this.tlpFileProcessPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpFileProcessPanel
            // 
            this.tlpFileProcessPanel.ColumnCount = 3;
            this.tlpFileProcessPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFileProcessPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpFileProcessPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFileProcessPanel.Controls.Add(this.txtInputFile, 1, 0);
            this.tlpFileProcessPanel.Controls.Add(this.txtOutputFile, 1, 3);
            this.tlpFileProcessPanel.Controls.Add(this.lblOptions, 0, 1);
            this.tlpFileProcessPanel.Controls.Add(this.cmbOptions, 1, 1);
            this.tlpFileProcessPanel.Controls.Add(this.btnSelectOutputFile, 0, 3);
            this.tlpFileProcessPanel.Controls.Add(this.btnSelectInputFile, 0, 0);
            this.tlpFileProcessPanel.Controls.Add(this.lblOutput, 0, 5);
            this.tlpFileProcessPanel.Controls.Add(this.btnExportAbort, 0, 4);
            this.tlpFileProcessPanel.Controls.Add(this.prbExport, 1, 4);
            this.tlpFileProcessPanel.Controls.Add(this.txtOutput, 0, 6);
            this.tlpFileProcessPanel.Controls.Add(this.lblControllerSN, 0, 2);
            this.tlpFileProcessPanel.Controls.Add(this.txtControllerSN, 1, 2);
            this.tlpFileProcessPanel.Controls.Add(this.btnGetControllerSN, 2, 2);
            this.tlpFileProcessPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFileProcessPanel.Location = new System.Drawing.Point(9, 9);
            this.tlpFileProcessPanel.Name = "tlpFileProcessPanel";
            this.tlpFileProcessPanel.RowCount = 7;
            this.tlpFileProcessPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFileProcessPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFileProcessPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFileProcessPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFileProcessPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFileProcessPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFileProcessPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpFileProcessPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpFileProcessPanel.Size = new System.Drawing.Size(462, 302);
            this.tlpFileProcessPanel.TabIndex = 0;
            // 
            // txtInputFile
            // 
            this.tlpFileProcessPanel.SetColumnSpan(this.txtInputFile, 2);
            this.txtInputFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtInputFile.Location = new System.Drawing.Point(87, 5);
            this.txtInputFile.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.txtInputFile.Name = "txtInputFile";
            this.txtInputFile.ReadOnly = true;
            this.txtInputFile.Size = new System.Drawing.Size(372, 20);
            this.txtInputFile.TabIndex = 2;
            // 
            // txtOutputFile
            // 
            this.tlpFileProcessPanel.SetColumnSpan(this.txtOutputFile, 2);
            this.txtOutputFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.txtOutputFile.Location = new System.Drawing.Point(87, 87);
            this.txtOutputFile.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.txtOutputFile.Name = "txtOutputFile";
            this.txtOutputFile.ReadOnly = true;
            this.txtOutputFile.Size = new System.Drawing.Size(372, 20);
            this.txtOutputFile.TabIndex = 9;
            // 
            // lblOptions
            // 
            this.lblOptions.AutoSize = true;
            this.lblOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblOptions.Location = new System.Drawing.Point(3, 35);
            this.lblOptions.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblOptions.Name = "lblOptions";
            this.lblOptions.Size = new System.Drawing.Size(78, 13);
            this.lblOptions.TabIndex = 3;
            this.lblOptions.Text = "O&ptions:";
            // 
            // cmbOptions
            // 
            this.cmbOptions.Dock = System.Windows.Forms.DockStyle.Left;
            this.cmbOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbOptions.FormattingEnabled = true;
            this.cmbOptions.Location = new System.Drawing.Point(87, 31);
            this.cmbOptions.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.cmbOptions.Name = "cmbOptions";
            this.cmbOptions.Size = new System.Drawing.Size(272, 21);
            this.cmbOptions.TabIndex = 4;
            this.cmbOptions.SelectedIndexChanged += new System.EventHandler(this.cmbOptions_SelectedIndexChanged);
            // 
            // btnSelectOutputFile
            // 
            this.btnSelectOutputFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSelectOutputFile.Location = new System.Drawing.Point(3, 85);
            this.btnSelectOutputFile.Name = "btnSelectOutputFile";
            this.btnSelectOutputFile.Size = new System.Drawing.Size(78, 23);
            this.btnSelectOutputFile.TabIndex = 8;
            this.btnSelectOutputFile.Text = "&Output File...";
            this.btnSelectOutputFile.UseVisualStyleBackColor = true;
            this.btnSelectOutputFile.Click += new System.EventHandler(this.btnSelectOutputFile_Click);
            // 
            // btnSelectInputFile
            // 
            this.btnSelectInputFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnSelectInputFile.Location = new System.Drawing.Point(3, 3);
            this.btnSelectInputFile.Name = "btnSelectInputFile";
            this.btnSelectInputFile.Size = new System.Drawing.Size(78, 23);
            this.btnSelectInputFile.TabIndex = 1;
            this.btnSelectInputFile.Text = "&Input File...";
            this.btnSelectInputFile.UseVisualStyleBackColor = true;
            this.btnSelectInputFile.Click += new System.EventHandler(this.btnSelectInputFile_Click);
            // 
            // lblOutput
            // 
            this.lblOutput.AutoSize = true;
            this.lblOutput.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblOutput.Location = new System.Drawing.Point(3, 143);
            this.lblOutput.Margin = new System.Windows.Forms.Padding(3);
            this.lblOutput.Name = "lblOutput";
            this.lblOutput.Size = new System.Drawing.Size(78, 13);
            this.lblOutput.TabIndex = 12;
            this.lblOutput.Text = "Output:";
            // 
            // btnExportAbort
            // 
            this.btnExportAbort.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnExportAbort.Location = new System.Drawing.Point(3, 114);
            this.btnExportAbort.Name = "btnExportAbort";
            this.btnExportAbort.Size = new System.Drawing.Size(78, 23);
            this.btnExportAbort.TabIndex = 10;
            this.btnExportAbort.Text = "&Export";
            this.btnExportAbort.UseVisualStyleBackColor = true;
            this.btnExportAbort.Click += new System.EventHandler(this.btnExportAbort_Click);
            // 
            // prbExport
            // 
            this.tlpFileProcessPanel.SetColumnSpan(this.prbExport, 2);
            this.prbExport.Dock = System.Windows.Forms.DockStyle.Top;
            this.prbExport.Location = new System.Drawing.Point(87, 118);
            this.prbExport.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.prbExport.Name = "prbExport";
            this.prbExport.Size = new System.Drawing.Size(372, 15);
            this.prbExport.TabIndex = 11;
            // 
            // txtOutput
            // 
            this.tlpFileProcessPanel.SetColumnSpan(this.txtOutput, 3);
            this.txtOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtOutput.Location = new System.Drawing.Point(3, 162);
            this.txtOutput.Multiline = true;
            this.txtOutput.Name = "txtOutput";
            this.txtOutput.ReadOnly = true;
            this.txtOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtOutput.Size = new System.Drawing.Size(456, 137);
            this.txtOutput.TabIndex = 13;
            // 
            // lblControllerSN
            // 
            this.lblControllerSN.AutoSize = true;
            this.lblControllerSN.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblControllerSN.Location = new System.Drawing.Point(3, 61);
            this.lblControllerSN.Margin = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblControllerSN.Name = "lblControllerSN";
            this.lblControllerSN.Size = new System.Drawing.Size(78, 13);
            this.lblControllerSN.TabIndex = 5;
            this.lblControllerSN.Text = "&Controller S.N.:";
            this.lblControllerSN.Visible = false;
            // 
            // txtControllerSN
            // 
            this.txtControllerSN.Dock = System.Windows.Forms.DockStyle.Left;
            this.txtControllerSN.Location = new System.Drawing.Point(87, 57);
            this.txtControllerSN.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.txtControllerSN.MaxLength = 35;
            this.txtControllerSN.Name = "txtControllerSN";
            this.txtControllerSN.Size = new System.Drawing.Size(272, 20);
            this.txtControllerSN.TabIndex = 6;
            this.txtControllerSN.Visible = false;
            this.txtControllerSN.TextChanged += new System.EventHandler(this.txtControllerSN_TextChanged);
            // 
            // btnGetControllerSN
            // 
            this.btnGetControllerSN.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnGetControllerSN.Location = new System.Drawing.Point(365, 56);
            this.btnGetControllerSN.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.btnGetControllerSN.Name = "btnGetControllerSN";
            this.btnGetControllerSN.Size = new System.Drawing.Size(94, 23);
            this.btnGetControllerSN.TabIndex = 7;
            this.btnGetControllerSN.Text = "&Get from file...";
            this.btnGetControllerSN.UseVisualStyleBackColor = true;
            this.btnGetControllerSN.Click += new System.EventHandler(this.btnGetControllerSN_Click);
            // 
            // FileProcessPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpFileProcessPanel);
            this.Name = "FileProcessPanel";
            this.Padding = new System.Windows.Forms.Padding(9);
            this.Size = new System.Drawing.Size(480, 320);
            this.tlpFileProcessPanel.ResumeLayout(false);
            this.tlpFileProcessPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpFileProcessPanel;
        private System.Windows.Forms.TextBox txtInputFile;
        private System.Windows.Forms.Button btnSelectInputFile;
        private System.Windows.Forms.TextBox txtOutputFile;
        private System.Windows.Forms.Button btnSelectOutputFile;
        private System.Windows.Forms.Label lblOptions;
        private System.Windows.Forms.ComboBox cmbOptions;
        private System.Windows.Forms.Button btnExportAbort;
        private System.Windows.Forms.ProgressBar prbExport;
        private System.Windows.Forms.Label lblOutput;
        private System.Windows.Forms.TextBox txtOutput;
        private System.Windows.Forms.Label lblControllerSN;
        private System.Windows.Forms.TextBox txtControllerSN;
        private System.Windows.Forms.Button btnGetControllerSN;
    }
}
