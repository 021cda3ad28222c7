using System.ComponentModel;
using System.Windows.Forms;

namespace BriveRa.CTRL
{
    partial class SettingsPanel
    {
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            pgrSettings = new PropertyGrid();
            tlpSettings = new TableLayoutPanel();
            btnCancel = new Button();
            btnSetDefault = new Button();
            btnApply = new Button();
            tlpSettings.SuspendLayout();
            SuspendLayout();
            // 
            // pgrSettings
            // 
            tlpSettings.SetColumnSpan(pgrSettings, 5);
            pgrSettings.Dock = DockStyle.Fill;
            pgrSettings.Location = new System.Drawing.Point(3, 3);
            pgrSettings.Name = "pgrSettings";
            pgrSettings.PropertySort = PropertySort.NoSort;
            pgrSettings.Size = new System.Drawing.Size(314, 285);
            pgrSettings.TabIndex = 0;
            pgrSettings.ToolbarVisible = false;
            // 
            // tlpSettings
            // 
            tlpSettings.ColumnCount = 5;
            tlpSettings.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpSettings.ColumnStyles.Add(new ColumnStyle());
            tlpSettings.ColumnStyles.Add(new ColumnStyle());
            tlpSettings.ColumnStyles.Add(new ColumnStyle());
            tlpSettings.ColumnStyles.Add(new ColumnStyle());
            tlpSettings.Controls.Add(pgrSettings, 0, 0);
            tlpSettings.Controls.Add(btnCancel, 3, 1);
            tlpSettings.Controls.Add(btnSetDefault, 4, 1);
            tlpSettings.Controls.Add(btnApply, 2, 1);
            tlpSettings.Dock = DockStyle.Fill;
            tlpSettings.Location = new System.Drawing.Point(0, 0);
            tlpSettings.Name = "tlpSettings";
            tlpSettings.RowCount = 2;
            tlpSettings.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpSettings.RowStyles.Add(new RowStyle());
            tlpSettings.Size = new System.Drawing.Size(320, 320);
            tlpSettings.TabIndex = 1;
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(151, 294);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(80, 23);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "&Cancel...";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Visible = false;
            // 
            // btnSetDefault
            // 
            btnSetDefault.Location = new System.Drawing.Point(237, 294);
            btnSetDefault.Name = "btnSetDefault";
            btnSetDefault.Size = new System.Drawing.Size(80, 23);
            btnSetDefault.TabIndex = 1;
            btnSetDefault.Text = "Set &Default...";
            btnSetDefault.UseVisualStyleBackColor = true;
            btnSetDefault.Click += btnSetDefault_Click;
            // 
            // btnApply
            // 
            btnApply.Location = new System.Drawing.Point(65, 294);
            btnApply.Name = "btnApply";
            btnApply.Size = new System.Drawing.Size(80, 23);
            btnApply.TabIndex = 2;
            btnApply.Text = "Apply...";
            btnApply.UseVisualStyleBackColor = true;
            btnApply.Visible = false;
            // 
            // SettingsPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tlpSettings);
            Name = "SettingsPanel";
            Size = new System.Drawing.Size(320, 320);
            tlpSettings.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private PropertyGrid pgrSettings;
        private TableLayoutPanel tlpSettings;
        private Button btnSetDefault;
        private Button btnCancel;
        private Button btnApply;
    }
}
