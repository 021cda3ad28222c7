/*
 * Builds the main window's control tree and wires its events to the form's handlers. A two-row
 * table holds a six-page tab control above a status strip. The help page shows product and
 * component details, guide links and logos. The development and dashboard configurator pages each
 * pair a menu strip with a closable file tab control. The compiler and CAN log parser pages each
 * hold a file-process panel, and the last page holds the settings panel. Layout is suspended on
 * every container before its properties are set and resumed at the end, so each table arranges its
 * children once, with final sizes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO.Ports;
using System.Security.AccessControl;
using System.Text.Json;
using System.Windows.Forms;


using BriveRa.CTRL;
using BriveRa.Properties;

namespace BriveRa
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// The order matters: every control is created, then layout is suspended, then properties
        /// are set and children are added, then layout is resumed. KeyPreview is set to true, so
        /// the form's KeyDown and KeyUp handlers receive keys before the focused control does. On
        /// the help page the right column is fixed at 176 pixels, so in the 770-pixel page the left
        /// column gets 594 pixels. After its 3-pixel margins on each side, that leaves the 588
        /// width set for it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.sensorIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.remoteIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.localIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dIDDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.startDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lengthDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.offsetDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.scaleDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.stsStatus = new System.Windows.Forms.StatusStrip();
            this.tabMain = new BriveRa.CTRL.TabControlBase();
            this.tpgHelp = new BriveRa.CTRL.TabPageBase();
            this.tlpHelpMain = new System.Windows.Forms.TableLayoutPanel();
            this.tlpMainLeft = new System.Windows.Forms.TableLayoutPanel();
            this.tlpProductAndComponents = new System.Windows.Forms.TableLayoutPanel();
            this.tlpProductInfo = new System.Windows.Forms.TableLayoutPanel();
            this.lblProductName = new System.Windows.Forms.Label();
            this.lblProductDescription = new System.Windows.Forms.Label();
            this.lblProductCopyright = new System.Windows.Forms.Label();
            this.lblProductVersion = new System.Windows.Forms.Label();
            this.llbLicenseBriveRa = new System.Windows.Forms.LinkLabel();
            this.llbBriveRaSite = new System.Windows.Forms.LinkLabel();
            this.tlpLUAInfo = new System.Windows.Forms.TableLayoutPanel();
            this.llbLUALicense = new System.Windows.Forms.LinkLabel();
            this.lblLUA = new System.Windows.Forms.Label();
            this.llbLUASite = new System.Windows.Forms.LinkLabel();
            this.lblLUAVersion = new System.Windows.Forms.Label();
            this.tlpDevelopmentTextBoxInfo = new System.Windows.Forms.TableLayoutPanel();
            this.lblDevelopmentTextBoxVersion = new System.Windows.Forms.Label();
            this.lblDevelopmentTextBoxLicense = new System.Windows.Forms.LinkLabel();
            this.lblDevelopmentTextBox = new System.Windows.Forms.Label();
            this.lblDevelopmentTextBoxSite = new System.Windows.Forms.LinkLabel();
            this.tlpOtherInfo = new System.Windows.Forms.TableLayoutPanel();
            this.lblOther = new System.Windows.Forms.Label();
            this.lblOtherLicense = new System.Windows.Forms.LinkLabel();
            this.lblOtherSite = new System.Windows.Forms.LinkLabel();
            this.pbxApplicationLogo = new System.Windows.Forms.PictureBox();
            this.pbxOther = new System.Windows.Forms.PictureBox();
            this.pbxLUA = new System.Windows.Forms.PictureBox();
            this.pbxDevelopmentTextBox = new System.Windows.Forms.PictureBox();
            this.gbxSeparator1 = new System.Windows.Forms.GroupBox();
            this.gbxSeparator2 = new System.Windows.Forms.GroupBox();
            this.gbxSeparator3 = new System.Windows.Forms.GroupBox();
            this.txtDisclaimerOrLicense = new System.Windows.Forms.TextBox();
            this.tlpMainRight = new System.Windows.Forms.TableLayoutPanel();
            this.llbGuide = new System.Windows.Forms.LinkLabel();
            this.llbSupport = new System.Windows.Forms.LinkLabel();
            this.llbDevelopmentGuide = new System.Windows.Forms.LinkLabel();
            this.llbDashboardConfiguratorGuide = new System.Windows.Forms.LinkLabel();
            this.llbCompilerGuide = new System.Windows.Forms.LinkLabel();
            this.llbCANLogParserGuide = new System.Windows.Forms.LinkLabel();
            this.llbElroLinDeviceGuide = new System.Windows.Forms.LinkLabel();
            this.llbElroLinDeveloperGuide = new System.Windows.Forms.LinkLabel();
            this.pbxElroLinDeviceLogo = new System.Windows.Forms.PictureBox();
            this.llbLuaReferenceManual = new System.Windows.Forms.LinkLabel();
            this.llbDisclaimer = new System.Windows.Forms.LinkLabel();
            this.tpgDevelopment = new BriveRa.CTRL.TabPageBase();
            this.tfcDevelopment = new BriveRa.CTRL.TabFileControl();
            this.mstDevelopment = new System.Windows.Forms.MenuStrip();
            this.tpgDashboardConfigurator = new BriveRa.CTRL.TabPageBase();
            this.tfcDashboardConfigurator = new BriveRa.CTRL.TabFileControl();
            this.mstDashboardConfigurator = new System.Windows.Forms.MenuStrip();
            this.tpgCompiler = new BriveRa.CTRL.TabPageBase();
            this.fppCompiler = new BriveRa.CTRL.FileProcessPanel();
            this.tpgCANLogParser = new BriveRa.CTRL.TabPageBase();
            this.fppCANLogParser = new BriveRa.CTRL.FileProcessPanel();
            this.tpgSettings = new BriveRa.CTRL.TabPageBase();
            this.setBriveRaSettings = new BriveRa.CTRL.SettingsPanel();
            this.tlpMain.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tpgHelp.SuspendLayout();
            this.tlpHelpMain.SuspendLayout();
            this.tlpMainLeft.SuspendLayout();
            this.tlpProductAndComponents.SuspendLayout();
            this.tlpProductInfo.SuspendLayout();
            this.tlpLUAInfo.SuspendLayout();
            this.tlpDevelopmentTextBoxInfo.SuspendLayout();
            this.tlpOtherInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxApplicationLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxOther)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLUA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxDevelopmentTextBox)).BeginInit();
            this.tlpMainRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxElroLinDeviceLogo)).BeginInit();
            this.tpgDevelopment.SuspendLayout();
            this.tpgDashboardConfigurator.SuspendLayout();
            this.tpgCompiler.SuspendLayout();
            this.tpgCANLogParser.SuspendLayout();
            this.tpgSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // sensorIDDataGridViewTextBoxColumn
            // 
            this.sensorIDDataGridViewTextBoxColumn.DataPropertyName = "SensorID";
            this.sensorIDDataGridViewTextBoxColumn.HeaderText = "SensorID";
            this.sensorIDDataGridViewTextBoxColumn.Name = "sensorIDDataGridViewTextBoxColumn";
            this.sensorIDDataGridViewTextBoxColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.sensorIDDataGridViewTextBoxColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // remoteIDDataGridViewTextBoxColumn
            // 
            this.remoteIDDataGridViewTextBoxColumn.DataPropertyName = "RemoteID";
            this.remoteIDDataGridViewTextBoxColumn.HeaderText = "RemoteID";
            this.remoteIDDataGridViewTextBoxColumn.Name = "remoteIDDataGridViewTextBoxColumn";
            // 
            // localIDDataGridViewTextBoxColumn
            // 
            this.localIDDataGridViewTextBoxColumn.DataPropertyName = "LocalID";
            this.localIDDataGridViewTextBoxColumn.HeaderText = "LocalID";
            this.localIDDataGridViewTextBoxColumn.Name = "localIDDataGridViewTextBoxColumn";
            // 
            // sIDDataGridViewTextBoxColumn
            // 
            this.sIDDataGridViewTextBoxColumn.DataPropertyName = "SID";
            this.sIDDataGridViewTextBoxColumn.HeaderText = "SID";
            this.sIDDataGridViewTextBoxColumn.Name = "sIDDataGridViewTextBoxColumn";
            // 
            // dIDDataGridViewTextBoxColumn
            // 
            this.dIDDataGridViewTextBoxColumn.DataPropertyName = "DID";
            this.dIDDataGridViewTextBoxColumn.HeaderText = "DID";
            this.dIDDataGridViewTextBoxColumn.Name = "dIDDataGridViewTextBoxColumn";
            // 
            // startDataGridViewTextBoxColumn
            // 
            this.startDataGridViewTextBoxColumn.DataPropertyName = "Start";
            this.startDataGridViewTextBoxColumn.HeaderText = "Start";
            this.startDataGridViewTextBoxColumn.Name = "startDataGridViewTextBoxColumn";
            // 
            // lengthDataGridViewTextBoxColumn
            // 
            this.lengthDataGridViewTextBoxColumn.DataPropertyName = "Length";
            this.lengthDataGridViewTextBoxColumn.HeaderText = "Length";
            this.lengthDataGridViewTextBoxColumn.Name = "lengthDataGridViewTextBoxColumn";
            // 
            // offsetDataGridViewTextBoxColumn
            // 
            this.offsetDataGridViewTextBoxColumn.DataPropertyName = "Offset";
            this.offsetDataGridViewTextBoxColumn.HeaderText = "Offset";
            this.offsetDataGridViewTextBoxColumn.Name = "offsetDataGridViewTextBoxColumn";
            // 
            // scaleDataGridViewTextBoxColumn
            // 
            this.scaleDataGridViewTextBoxColumn.DataPropertyName = "Scale";
            this.scaleDataGridViewTextBoxColumn.HeaderText = "Scale";
            this.scaleDataGridViewTextBoxColumn.Name = "scaleDataGridViewTextBoxColumn";
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.stsStatus, 0, 1);
            this.tlpMain.Controls.Add(this.tabMain, 0, 0);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 2;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.Size = new System.Drawing.Size(784, 561);
            this.tlpMain.TabIndex = 1;
            // 
            // stsStatus
            // 
            this.stsStatus.Location = new System.Drawing.Point(0, 539);
            this.stsStatus.Name = "stsStatus";
            this.stsStatus.Size = new System.Drawing.Size(784, 22);
            this.stsStatus.TabIndex = 0;
            this.stsStatus.Text = "statusStrip1";
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tpgHelp);
            this.tabMain.Controls.Add(this.tpgDevelopment);
            this.tabMain.Controls.Add(this.tpgDashboardConfigurator);
            this.tabMain.Controls.Add(this.tpgCompiler);
            this.tabMain.Controls.Add(this.tpgCANLogParser);
            this.tabMain.Controls.Add(this.tpgSettings);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabMain.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tabMain.Location = new System.Drawing.Point(3, 3);
            this.tabMain.Name = "tabMain";
            this.tabMain.Padding = new System.Drawing.Point(8, 5);
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(778, 533);
            this.tabMain.TabIndex = 0;
            this.tabMain.WithCloseButton = false;
            this.tabMain.SelectedIndexChanged += new System.EventHandler(this._tabMain_SelectedIndexChanged);
            // 
            // tpgHelp
            // 
            this.tpgHelp.BackColor = System.Drawing.Color.White;
            this.tpgHelp.Controls.Add(this.tlpHelpMain);
            this.tpgHelp.Location = new System.Drawing.Point(4, 26);
            this.tpgHelp.Modified = false;
            this.tpgHelp.Name = "tpgHelp";
            this.tpgHelp.Size = new System.Drawing.Size(770, 503);
            this.tpgHelp.TabIndex = 4;
            this.tpgHelp.Text = "help";
            // 
            // tlpHelpMain
            // 
            this.tlpHelpMain.ColumnCount = 2;
            this.tlpHelpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHelpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 176F));
            this.tlpHelpMain.Controls.Add(this.tlpMainLeft, 0, 0);
            this.tlpHelpMain.Controls.Add(this.tlpMainRight, 1, 0);
            this.tlpHelpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpHelpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpHelpMain.Name = "tlpHelpMain";
            this.tlpHelpMain.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.tlpHelpMain.RowCount = 1;
            this.tlpHelpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHelpMain.Size = new System.Drawing.Size(770, 503);
            this.tlpHelpMain.TabIndex = 1;
            // 
            // tlpMainLeft
            // 
            this.tlpMainLeft.ColumnCount = 1;
            this.tlpMainLeft.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMainLeft.Controls.Add(this.tlpProductAndComponents, 0, 0);
            this.tlpMainLeft.Controls.Add(this.txtDisclaimerOrLicense, 0, 1);
            this.tlpMainLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMainLeft.Location = new System.Drawing.Point(3, 9);
            this.tlpMainLeft.Name = "tlpMainLeft";
            this.tlpMainLeft.RowCount = 2;
            this.tlpMainLeft.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMainLeft.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMainLeft.Size = new System.Drawing.Size(588, 491);
            this.tlpMainLeft.TabIndex = 0;
            // 
            // tlpProductAndComponents
            // 
            this.tlpProductAndComponents.ColumnCount = 3;
            this.tlpProductAndComponents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpProductAndComponents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tlpProductAndComponents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpProductAndComponents.Controls.Add(this.tlpProductInfo, 2, 0);
            this.tlpProductAndComponents.Controls.Add(this.tlpLUAInfo, 2, 2);
            this.tlpProductAndComponents.Controls.Add(this.tlpDevelopmentTextBoxInfo, 2, 4);
            this.tlpProductAndComponents.Controls.Add(this.tlpOtherInfo, 2, 6);
            this.tlpProductAndComponents.Controls.Add(this.pbxApplicationLogo, 0, 0);
            this.tlpProductAndComponents.Controls.Add(this.pbxOther, 0, 6);
            this.tlpProductAndComponents.Controls.Add(this.pbxLUA, 0, 2);
            this.tlpProductAndComponents.Controls.Add(this.pbxDevelopmentTextBox, 0, 4);
            this.tlpProductAndComponents.Controls.Add(this.gbxSeparator1, 0, 5);
            this.tlpProductAndComponents.Controls.Add(this.gbxSeparator2, 0, 3);
            this.tlpProductAndComponents.Controls.Add(this.gbxSeparator3, 0, 1);
            this.tlpProductAndComponents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpProductAndComponents.Location = new System.Drawing.Point(3, 3);
            this.tlpProductAndComponents.Name = "tlpProductAndComponents";
            this.tlpProductAndComponents.RowCount = 7;
            this.tlpProductAndComponents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tlpProductAndComponents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 14F));
            this.tlpProductAndComponents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpProductAndComponents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tlpProductAndComponents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpProductAndComponents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tlpProductAndComponents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpProductAndComponents.Size = new System.Drawing.Size(582, 400);
            this.tlpProductAndComponents.TabIndex = 0;
            // 
            // tlpProductInfo
            // 
            this.tlpProductInfo.ColumnCount = 1;
            this.tlpProductInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpProductInfo.Controls.Add(this.lblProductName, 0, 0);
            this.tlpProductInfo.Controls.Add(this.lblProductDescription, 0, 1);
            this.tlpProductInfo.Controls.Add(this.lblProductCopyright, 0, 2);
            this.tlpProductInfo.Controls.Add(this.lblProductVersion, 0, 3);
            this.tlpProductInfo.Controls.Add(this.llbLicenseBriveRa, 0, 4);
            this.tlpProductInfo.Controls.Add(this.llbBriveRaSite, 0, 5);
            this.tlpProductInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpProductInfo.Location = new System.Drawing.Point(329, 3);
            this.tlpProductInfo.Name = "tlpProductInfo";
            this.tlpProductInfo.RowCount = 6;
            this.tlpProductInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpProductInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpProductInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpProductInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpProductInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpProductInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpProductInfo.Size = new System.Drawing.Size(250, 142);
            this.tlpProductInfo.TabIndex = 0;
            // 
            // lblProductName
            // 
            this.lblProductName.AutoSize = true;
            this.lblProductName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            this.lblProductName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProductName.Location = new System.Drawing.Point(3, 3);
            this.lblProductName.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new System.Drawing.Size(244, 24);
            this.lblProductName.TabIndex = 0;
            this.lblProductName.Text = "ProductName";
            this.lblProductName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProductDescription
            // 
            this.lblProductDescription.AutoSize = true;
            this.lblProductDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProductDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblProductDescription.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProductDescription.Location = new System.Drawing.Point(5, 30);
            this.lblProductDescription.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.lblProductDescription.Name = "lblProductDescription";
            this.lblProductDescription.Size = new System.Drawing.Size(242, 15);
            this.lblProductDescription.TabIndex = 1;
            this.lblProductDescription.Text = "ProductDescription";
            this.lblProductDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProductCopyright
            // 
            this.lblProductCopyright.AutoSize = true;
            this.lblProductCopyright.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProductCopyright.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProductCopyright.Location = new System.Drawing.Point(5, 48);
            this.lblProductCopyright.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.lblProductCopyright.Name = "lblProductCopyright";
            this.lblProductCopyright.Size = new System.Drawing.Size(242, 13);
            this.lblProductCopyright.TabIndex = 2;
            this.lblProductCopyright.Text = "ProductCopyright";
            this.lblProductCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProductVersion
            // 
            this.lblProductVersion.AutoSize = true;
            this.lblProductVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblProductVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblProductVersion.Location = new System.Drawing.Point(5, 64);
            this.lblProductVersion.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.lblProductVersion.Name = "lblProductVersion";
            this.lblProductVersion.Size = new System.Drawing.Size(242, 13);
            this.lblProductVersion.TabIndex = 3;
            this.lblProductVersion.Text = "ProductVersion";
            this.lblProductVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // llbLicenseBriveRa
            // 
            this.llbLicenseBriveRa.AutoSize = true;
            this.llbLicenseBriveRa.Dock = System.Windows.Forms.DockStyle.Fill;
            this.llbLicenseBriveRa.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbLicenseBriveRa.Location = new System.Drawing.Point(5, 80);
            this.llbLicenseBriveRa.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.llbLicenseBriveRa.Name = "llbLicenseBriveRa";
            this.llbLicenseBriveRa.Size = new System.Drawing.Size(242, 13);
            this.llbLicenseBriveRa.TabIndex = 4;
            this.llbLicenseBriveRa.TabStop = true;
            this.llbLicenseBriveRa.Text = "License";
            this.llbLicenseBriveRa.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbLicenseBriveRa_LinkClicked);
            // 
            // llbBriveRaSite
            // 
            this.llbBriveRaSite.AutoSize = true;
            this.llbBriveRaSite.Dock = System.Windows.Forms.DockStyle.Fill;
            this.llbBriveRaSite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbBriveRaSite.Location = new System.Drawing.Point(5, 96);
            this.llbBriveRaSite.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.llbBriveRaSite.Name = "llbBriveRaSite";
            this.llbBriveRaSite.Size = new System.Drawing.Size(242, 46);
            this.llbBriveRaSite.TabIndex = 5;
            this.llbBriveRaSite.TabStop = true;
            this.llbBriveRaSite.Text = "Site";
            this.llbBriveRaSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbBriveRaSite_LinkClicked);
            // 
            // tlpLUAInfo
            // 
            this.tlpLUAInfo.ColumnCount = 1;
            this.tlpLUAInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpLUAInfo.Controls.Add(this.llbLUALicense, 0, 2);
            this.tlpLUAInfo.Controls.Add(this.lblLUA, 0, 0);
            this.tlpLUAInfo.Controls.Add(this.llbLUASite, 0, 3);
            this.tlpLUAInfo.Controls.Add(this.lblLUAVersion, 0, 1);
            this.tlpLUAInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpLUAInfo.Location = new System.Drawing.Point(329, 165);
            this.tlpLUAInfo.Name = "tlpLUAInfo";
            this.tlpLUAInfo.RowCount = 4;
            this.tlpLUAInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLUAInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLUAInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLUAInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpLUAInfo.Size = new System.Drawing.Size(250, 68);
            this.tlpLUAInfo.TabIndex = 1;
            // 
            // llbLUALicense
            // 
            this.llbLUALicense.AutoSize = true;
            this.llbLUALicense.Dock = System.Windows.Forms.DockStyle.Fill;
            this.llbLUALicense.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbLUALicense.Location = new System.Drawing.Point(5, 35);
            this.llbLUALicense.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.llbLUALicense.Name = "llbLUALicense";
            this.llbLUALicense.Size = new System.Drawing.Size(242, 13);
            this.llbLUALicense.TabIndex = 0;
            this.llbLUALicense.TabStop = true;
            this.llbLUALicense.Text = "License";
            this.llbLUALicense.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbLUALicense.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbLUALicense_LinkClicked);
            // 
            // lblLUA
            // 
            this.lblLUA.AutoSize = true;
            this.lblLUA.BackColor = System.Drawing.Color.Transparent;
            this.lblLUA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLUA.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblLUA.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLUA.Location = new System.Drawing.Point(5, 3);
            this.lblLUA.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.lblLUA.Name = "lblLUA";
            this.lblLUA.Size = new System.Drawing.Size(242, 13);
            this.lblLUA.TabIndex = 1;
            this.lblLUA.Text = "Lua Language";
            this.lblLUA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // llbLUASite
            // 
            this.llbLUASite.AutoSize = true;
            this.llbLUASite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbLUASite.Location = new System.Drawing.Point(5, 51);
            this.llbLUASite.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.llbLUASite.Name = "llbLUASite";
            this.llbLUASite.Size = new System.Drawing.Size(25, 13);
            this.llbLUASite.TabIndex = 2;
            this.llbLUASite.TabStop = true;
            this.llbLUASite.Text = "Site";
            this.llbLUASite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbLUASite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbLUASite_LinkClicked);
            // 
            // lblLUAVersion
            // 
            this.lblLUAVersion.AutoSize = true;
            this.lblLUAVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblLUAVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblLUAVersion.Location = new System.Drawing.Point(5, 19);
            this.lblLUAVersion.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.lblLUAVersion.Name = "lblLUAVersion";
            this.lblLUAVersion.Size = new System.Drawing.Size(242, 13);
            this.lblLUAVersion.TabIndex = 3;
            this.lblLUAVersion.Text = "LUAVersion";
            // 
            // tlpDevelopmentTextBoxInfo
            // 
            this.tlpDevelopmentTextBoxInfo.ColumnCount = 1;
            this.tlpDevelopmentTextBoxInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpDevelopmentTextBoxInfo.Controls.Add(this.lblDevelopmentTextBoxVersion, 0, 1);
            this.tlpDevelopmentTextBoxInfo.Controls.Add(this.lblDevelopmentTextBoxLicense, 0, 2);
            this.tlpDevelopmentTextBoxInfo.Controls.Add(this.lblDevelopmentTextBox, 0, 0);
            this.tlpDevelopmentTextBoxInfo.Controls.Add(this.lblDevelopmentTextBoxSite, 0, 3);
            this.tlpDevelopmentTextBoxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDevelopmentTextBoxInfo.Location = new System.Drawing.Point(329, 246);
            this.tlpDevelopmentTextBoxInfo.Name = "tlpDevelopmentTextBoxInfo";
            this.tlpDevelopmentTextBoxInfo.RowCount = 4;
            this.tlpDevelopmentTextBoxInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDevelopmentTextBoxInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDevelopmentTextBoxInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDevelopmentTextBoxInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpDevelopmentTextBoxInfo.Size = new System.Drawing.Size(250, 68);
            this.tlpDevelopmentTextBoxInfo.TabIndex = 2;
            // 
            // lblDevelopmentTextBoxVersion
            // 
            this.lblDevelopmentTextBoxVersion.AutoSize = true;
            this.lblDevelopmentTextBoxVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDevelopmentTextBoxVersion.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDevelopmentTextBoxVersion.Location = new System.Drawing.Point(5, 19);
            this.lblDevelopmentTextBoxVersion.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.lblDevelopmentTextBoxVersion.Name = "lblDevelopmentTextBoxVersion";
            this.lblDevelopmentTextBoxVersion.Size = new System.Drawing.Size(242, 13);
            this.lblDevelopmentTextBoxVersion.TabIndex = 3;
            this.lblDevelopmentTextBoxVersion.Text = "FastColoredTextBoxVersion";
            this.lblDevelopmentTextBoxVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDevelopmentTextBoxLicense
            // 
            this.lblDevelopmentTextBoxLicense.AutoSize = true;
            this.lblDevelopmentTextBoxLicense.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDevelopmentTextBoxLicense.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDevelopmentTextBoxLicense.Location = new System.Drawing.Point(5, 35);
            this.lblDevelopmentTextBoxLicense.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.lblDevelopmentTextBoxLicense.Name = "lblDevelopmentTextBoxLicense";
            this.lblDevelopmentTextBoxLicense.Size = new System.Drawing.Size(242, 13);
            this.lblDevelopmentTextBoxLicense.TabIndex = 0;
            this.lblDevelopmentTextBoxLicense.TabStop = true;
            this.lblDevelopmentTextBoxLicense.Text = "License";
            this.lblDevelopmentTextBoxLicense.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDevelopmentTextBoxLicense.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblDevelopmentTextBoxLicense_LinkClicked);
            // 
            // lblDevelopmentTextBox
            // 
            this.lblDevelopmentTextBox.AutoSize = true;
            this.lblDevelopmentTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDevelopmentTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblDevelopmentTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDevelopmentTextBox.Location = new System.Drawing.Point(5, 3);
            this.lblDevelopmentTextBox.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.lblDevelopmentTextBox.Name = "lblDevelopmentTextBox";
            this.lblDevelopmentTextBox.Size = new System.Drawing.Size(242, 13);
            this.lblDevelopmentTextBox.TabIndex = 1;
            this.lblDevelopmentTextBox.Text = "FastColoredTextBox";
            this.lblDevelopmentTextBox.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDevelopmentTextBoxSite
            // 
            this.lblDevelopmentTextBoxSite.AutoSize = true;
            this.lblDevelopmentTextBoxSite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDevelopmentTextBoxSite.Location = new System.Drawing.Point(5, 51);
            this.lblDevelopmentTextBoxSite.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.lblDevelopmentTextBoxSite.Name = "lblDevelopmentTextBoxSite";
            this.lblDevelopmentTextBoxSite.Size = new System.Drawing.Size(25, 13);
            this.lblDevelopmentTextBoxSite.TabIndex = 2;
            this.lblDevelopmentTextBoxSite.TabStop = true;
            this.lblDevelopmentTextBoxSite.Text = "Site";
            this.lblDevelopmentTextBoxSite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDevelopmentTextBoxSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblDevelopmentTextBoxSite_LinkClicked);
            // 
            // tlpOtherInfo
            // 
            this.tlpOtherInfo.ColumnCount = 1;
            this.tlpOtherInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpOtherInfo.Controls.Add(this.lblOther, 0, 0);
            this.tlpOtherInfo.Controls.Add(this.lblOtherLicense, 0, 1);
            this.tlpOtherInfo.Controls.Add(this.lblOtherSite, 0, 2);
            this.tlpOtherInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpOtherInfo.Location = new System.Drawing.Point(329, 327);
            this.tlpOtherInfo.Name = "tlpOtherInfo";
            this.tlpOtherInfo.RowCount = 4;
            this.tlpOtherInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOtherInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOtherInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOtherInfo.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpOtherInfo.Size = new System.Drawing.Size(250, 70);
            this.tlpOtherInfo.TabIndex = 7;
            // 
            // lblOther
            // 
            this.lblOther.AutoSize = true;
            this.lblOther.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblOther.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblOther.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblOther.Location = new System.Drawing.Point(5, 3);
            this.lblOther.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.lblOther.Name = "lblOther";
            this.lblOther.Size = new System.Drawing.Size(38, 13);
            this.lblOther.TabIndex = 0;
            this.lblOther.Text = "Other";
            // 
            // lblOtherLicense
            // 
            this.lblOtherLicense.AutoSize = true;
            this.lblOtherLicense.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblOtherLicense.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblOtherLicense.Location = new System.Drawing.Point(5, 19);
            this.lblOtherLicense.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.lblOtherLicense.Name = "lblOtherLicense";
            this.lblOtherLicense.Size = new System.Drawing.Size(44, 13);
            this.lblOtherLicense.TabIndex = 1;
            this.lblOtherLicense.TabStop = true;
            this.lblOtherLicense.Text = "License";
            this.lblOtherLicense.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblOtherLicense_LinkClicked);
            // 
            // lblOtherSite
            // 
            this.lblOtherSite.AutoSize = true;
            this.lblOtherSite.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblOtherSite.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblOtherSite.Location = new System.Drawing.Point(5, 35);
            this.lblOtherSite.Margin = new System.Windows.Forms.Padding(5, 3, 3, 0);
            this.lblOtherSite.Name = "lblOtherSite";
            this.lblOtherSite.Size = new System.Drawing.Size(25, 13);
            this.lblOtherSite.TabIndex = 2;
            this.lblOtherSite.TabStop = true;
            this.lblOtherSite.Text = "Site";
            this.lblOtherSite.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblOtherSite_LinkClicked);
            // 
            // pbxApplicationLogo
            // 
            this.pbxApplicationLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbxApplicationLogo.Dock = System.Windows.Forms.DockStyle.Right;
            this.pbxApplicationLogo.Image = global::BriveRa.Properties.Resources.BriveRaLogo;
            this.pbxApplicationLogo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbxApplicationLogo.Location = new System.Drawing.Point(107, 9);
            this.pbxApplicationLogo.Margin = new System.Windows.Forms.Padding(3, 9, 3, 9);
            this.pbxApplicationLogo.MinimumSize = new System.Drawing.Size(209, 132);
            this.pbxApplicationLogo.Name = "pbxApplicationLogo";
            this.pbxApplicationLogo.Size = new System.Drawing.Size(209, 132);
            this.pbxApplicationLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxApplicationLogo.TabIndex = 6;
            this.pbxApplicationLogo.TabStop = false;
            // 
            // pbxOther
            // 
            this.pbxOther.BackColor = System.Drawing.Color.Transparent;
            this.pbxOther.Dock = System.Windows.Forms.DockStyle.Right;
            this.pbxOther.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbxOther.Location = new System.Drawing.Point(248, 327);
            this.pbxOther.MinimumSize = new System.Drawing.Size(68, 68);
            this.pbxOther.Name = "pbxOther";
            this.pbxOther.Size = new System.Drawing.Size(68, 70);
            this.pbxOther.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxOther.TabIndex = 8;
            this.pbxOther.TabStop = false;
            // 
            // pbxLUA
            // 
            this.pbxLUA.Dock = System.Windows.Forms.DockStyle.Right;
            this.pbxLUA.Image = global::BriveRa.Properties.Resources.LUALogo;
            this.pbxLUA.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbxLUA.Location = new System.Drawing.Point(248, 165);
            this.pbxLUA.MinimumSize = new System.Drawing.Size(68, 68);
            this.pbxLUA.Name = "pbxLUA";
            this.pbxLUA.Size = new System.Drawing.Size(68, 68);
            this.pbxLUA.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxLUA.TabIndex = 10;
            this.pbxLUA.TabStop = false;
            // 
            // pbxDevelopmentTextBox
            // 
            this.pbxDevelopmentTextBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.pbxDevelopmentTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbxDevelopmentTextBox.Location = new System.Drawing.Point(248, 246);
            this.pbxDevelopmentTextBox.MinimumSize = new System.Drawing.Size(68, 68);
            this.pbxDevelopmentTextBox.Name = "pbxDevelopmentTextBox";
            this.pbxDevelopmentTextBox.Size = new System.Drawing.Size(68, 68);
            this.pbxDevelopmentTextBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxDevelopmentTextBox.TabIndex = 11;
            this.pbxDevelopmentTextBox.TabStop = false;
            // 
            // gbxSeparator1
            // 
            this.tlpProductAndComponents.SetColumnSpan(this.gbxSeparator1, 3);
            this.gbxSeparator1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbxSeparator1.Location = new System.Drawing.Point(3, 318);
            this.gbxSeparator1.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.gbxSeparator1.Name = "gbxSeparator1";
            this.gbxSeparator1.Size = new System.Drawing.Size(576, 3);
            this.gbxSeparator1.TabIndex = 14;
            this.gbxSeparator1.TabStop = false;
            // 
            // gbxSeparator2
            // 
            this.tlpProductAndComponents.SetColumnSpan(this.gbxSeparator2, 3);
            this.gbxSeparator2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbxSeparator2.Location = new System.Drawing.Point(3, 237);
            this.gbxSeparator2.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.gbxSeparator2.Name = "gbxSeparator2";
            this.gbxSeparator2.Size = new System.Drawing.Size(576, 3);
            this.gbxSeparator2.TabIndex = 13;
            this.gbxSeparator2.TabStop = false;
            // 
            // gbxSeparator3
            // 
            this.tlpProductAndComponents.SetColumnSpan(this.gbxSeparator3, 3);
            this.gbxSeparator3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbxSeparator3.Location = new System.Drawing.Point(3, 156);
            this.gbxSeparator3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.gbxSeparator3.Name = "gbxSeparator3";
            this.gbxSeparator3.Size = new System.Drawing.Size(576, 3);
            this.gbxSeparator3.TabIndex = 12;
            this.gbxSeparator3.TabStop = false;
            // 
            // txtDisclaimerOrLicense
            // 
            this.txtDisclaimerOrLicense.BackColor = System.Drawing.Color.White;
            this.txtDisclaimerOrLicense.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDisclaimerOrLicense.Location = new System.Drawing.Point(3, 409);
            this.txtDisclaimerOrLicense.Multiline = true;
            this.txtDisclaimerOrLicense.Name = "txtDisclaimerOrLicense";
            this.txtDisclaimerOrLicense.ReadOnly = true;
            this.txtDisclaimerOrLicense.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDisclaimerOrLicense.Size = new System.Drawing.Size(582, 79);
            this.txtDisclaimerOrLicense.TabIndex = 2;
            // 
            // tlpMainRight
            // 
            this.tlpMainRight.ColumnCount = 1;
            this.tlpMainRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMainRight.Controls.Add(this.llbGuide, 0, 0);
            this.tlpMainRight.Controls.Add(this.llbSupport, 0, 6);
            this.tlpMainRight.Controls.Add(this.llbDevelopmentGuide, 0, 1);
            this.tlpMainRight.Controls.Add(this.llbDashboardConfiguratorGuide, 0, 2);
            this.tlpMainRight.Controls.Add(this.llbCompilerGuide, 0, 3);
            this.tlpMainRight.Controls.Add(this.llbCANLogParserGuide, 0, 4);
            this.tlpMainRight.Controls.Add(this.llbElroLinDeviceGuide, 0, 9);
            this.tlpMainRight.Controls.Add(this.llbElroLinDeveloperGuide, 0, 10);
            this.tlpMainRight.Controls.Add(this.pbxElroLinDeviceLogo, 0, 15);
            this.tlpMainRight.Controls.Add(this.llbLuaReferenceManual, 0, 11);
            this.tlpMainRight.Controls.Add(this.llbDisclaimer, 0, 13);
            this.tlpMainRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMainRight.Location = new System.Drawing.Point(597, 9);
            this.tlpMainRight.Name = "tlpMainRight";
            this.tlpMainRight.RowCount = 16;
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMainRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tlpMainRight.Size = new System.Drawing.Size(170, 491);
            this.tlpMainRight.TabIndex = 1;
            // 
            // llbGuide
            // 
            this.llbGuide.AutoSize = true;
            this.llbGuide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.llbGuide.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbGuide.Location = new System.Drawing.Point(5, 3);
            this.llbGuide.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.llbGuide.Name = "llbGuide";
            this.llbGuide.Size = new System.Drawing.Size(162, 13);
            this.llbGuide.TabIndex = 0;
            this.llbGuide.TabStop = true;
            this.llbGuide.Text = "Guide";
            this.llbGuide.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbGuide_LinkClicked);
            // 
            // llbSupport
            // 
            this.llbSupport.AutoSize = true;
            this.llbSupport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.llbSupport.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbSupport.Location = new System.Drawing.Point(5, 123);
            this.llbSupport.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.llbSupport.Name = "llbSupport";
            this.llbSupport.Size = new System.Drawing.Size(162, 13);
            this.llbSupport.TabIndex = 1;
            this.llbSupport.TabStop = true;
            this.llbSupport.Text = "Support";
            this.llbSupport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbSupport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbSupport_LinkClicked);
            // 
            // llbDevelopmentGuide
            // 
            this.llbDevelopmentGuide.AutoSize = true;
            this.llbDevelopmentGuide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.llbDevelopmentGuide.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbDevelopmentGuide.Location = new System.Drawing.Point(5, 22);
            this.llbDevelopmentGuide.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.llbDevelopmentGuide.Name = "llbDevelopmentGuide";
            this.llbDevelopmentGuide.Size = new System.Drawing.Size(162, 13);
            this.llbDevelopmentGuide.TabIndex = 3;
            this.llbDevelopmentGuide.TabStop = true;
            this.llbDevelopmentGuide.Text = "Development Guide";
            this.llbDevelopmentGuide.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbDevelopmentGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbDevelopmentGuide_LinkClicked);
            // 
            // llbDashboardConfiguratorGuide
            // 
            this.llbDashboardConfiguratorGuide.AutoSize = true;
            this.llbDashboardConfiguratorGuide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.llbDashboardConfiguratorGuide.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbDashboardConfiguratorGuide.Location = new System.Drawing.Point(5, 41);
            this.llbDashboardConfiguratorGuide.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.llbDashboardConfiguratorGuide.Name = "llbDashboardConfiguratorGuide";
            this.llbDashboardConfiguratorGuide.Size = new System.Drawing.Size(162, 13);
            this.llbDashboardConfiguratorGuide.TabIndex = 4;
            this.llbDashboardConfiguratorGuide.TabStop = true;
            this.llbDashboardConfiguratorGuide.Text = "Dashboard Configurator Guide";
            this.llbDashboardConfiguratorGuide.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbDashboardConfiguratorGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbDashboardConfiguratorGuide_LinkClicked);
            // 
            // llbCompilerGuide
            // 
            this.llbCompilerGuide.AutoSize = true;
            this.llbCompilerGuide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.llbCompilerGuide.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbCompilerGuide.Location = new System.Drawing.Point(5, 60);
            this.llbCompilerGuide.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.llbCompilerGuide.Name = "llbCompilerGuide";
            this.llbCompilerGuide.Size = new System.Drawing.Size(162, 13);
            this.llbCompilerGuide.TabIndex = 5;
            this.llbCompilerGuide.TabStop = true;
            this.llbCompilerGuide.Text = "Compiler Guide";
            this.llbCompilerGuide.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbCompilerGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbCompilerGuide_LinkClicked);
            // 
            // llbCANLogParserGuide
            // 
            this.llbCANLogParserGuide.AutoSize = true;
            this.llbCANLogParserGuide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.llbCANLogParserGuide.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbCANLogParserGuide.Location = new System.Drawing.Point(5, 79);
            this.llbCANLogParserGuide.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.llbCANLogParserGuide.Name = "llbCANLogParserGuide";
            this.llbCANLogParserGuide.Size = new System.Drawing.Size(162, 13);
            this.llbCANLogParserGuide.TabIndex = 6;
            this.llbCANLogParserGuide.TabStop = true;
            this.llbCANLogParserGuide.Text = "CAN Log Parser Guide";
            this.llbCANLogParserGuide.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbCANLogParserGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbCANLogParserGuide_LinkClicked);
            // 
            // llbElroLinDeviceGuide
            // 
            this.llbElroLinDeviceGuide.AutoSize = true;
            this.llbElroLinDeviceGuide.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbElroLinDeviceGuide.Location = new System.Drawing.Point(5, 167);
            this.llbElroLinDeviceGuide.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.llbElroLinDeviceGuide.Name = "llbElroLinDeviceGuide";
            this.llbElroLinDeviceGuide.Size = new System.Drawing.Size(119, 13);
            this.llbElroLinDeviceGuide.TabIndex = 2;
            this.llbElroLinDeviceGuide.TabStop = true;
            this.llbElroLinDeviceGuide.Text = "ElroLin Device Guide";
            this.llbElroLinDeviceGuide.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbElroLinDeviceGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbElroLinDeviceGuide_LinkClicked);
            // 
            // llbElroLinDeveloperGuide
            // 
            this.llbElroLinDeveloperGuide.AutoSize = true;
            this.llbElroLinDeveloperGuide.Dock = System.Windows.Forms.DockStyle.Fill;
            this.llbElroLinDeveloperGuide.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbElroLinDeveloperGuide.Location = new System.Drawing.Point(5, 186);
            this.llbElroLinDeveloperGuide.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.llbElroLinDeveloperGuide.Name = "llbElroLinDeveloperGuide";
            this.llbElroLinDeveloperGuide.Size = new System.Drawing.Size(162, 13);
            this.llbElroLinDeveloperGuide.TabIndex = 7;
            this.llbElroLinDeveloperGuide.TabStop = true;
            this.llbElroLinDeveloperGuide.Text = "ElroLin Developer Guide";
            this.llbElroLinDeveloperGuide.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbElroLinDeveloperGuide.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbElroLinDeveloperGuide_LinkClicked);
            // 
            // pbxElroLinDeviceLogo
            // 
            this.pbxElroLinDeviceLogo.BackColor = System.Drawing.Color.Transparent;
            this.pbxElroLinDeviceLogo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pbxElroLinDeviceLogo.Image = global::BriveRa.Properties.Resources.RalviFenH;
            this.pbxElroLinDeviceLogo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbxElroLinDeviceLogo.Location = new System.Drawing.Point(3, 446);
            this.pbxElroLinDeviceLogo.Name = "pbxElroLinDeviceLogo";
            this.pbxElroLinDeviceLogo.Size = new System.Drawing.Size(164, 42);
            this.pbxElroLinDeviceLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxElroLinDeviceLogo.TabIndex = 8;
            this.pbxElroLinDeviceLogo.TabStop = false;
            // 
            // llbLuaReferenceManual
            // 
            this.llbLuaReferenceManual.AutoSize = true;
            this.llbLuaReferenceManual.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.llbLuaReferenceManual.Location = new System.Drawing.Point(5, 205);
            this.llbLuaReferenceManual.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.llbLuaReferenceManual.Name = "llbLuaReferenceManual";
            this.llbLuaReferenceManual.Size = new System.Drawing.Size(116, 13);
            this.llbLuaReferenceManual.TabIndex = 8;
            this.llbLuaReferenceManual.TabStop = true;
            this.llbLuaReferenceManual.Text = "Lua Reference Manual";
            this.llbLuaReferenceManual.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbLuaReferenceManual.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbLuaReferenceManual_LinkClicked);
            // 
            // llbDisclaimer
            // 
            this.llbDisclaimer.AutoSize = true;
            this.llbDisclaimer.Location = new System.Drawing.Point(5, 385);
            this.llbDisclaimer.Margin = new System.Windows.Forms.Padding(5, 3, 3, 3);
            this.llbDisclaimer.Name = "llbDisclaimer";
            this.llbDisclaimer.Size = new System.Drawing.Size(55, 13);
            this.llbDisclaimer.TabIndex = 9;
            this.llbDisclaimer.TabStop = true;
            this.llbDisclaimer.Text = "Disclaimer";
            this.llbDisclaimer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbDisclaimer_LinkClicked);
            // 
            // tpgDevelopment
            // 
            this.tpgDevelopment.BackColor = System.Drawing.Color.Transparent;
            this.tpgDevelopment.Controls.Add(this.tfcDevelopment);
            this.tpgDevelopment.Controls.Add(this.mstDevelopment);
            this.tpgDevelopment.Location = new System.Drawing.Point(4, 26);
            this.tpgDevelopment.Modified = false;
            this.tpgDevelopment.Name = "tpgDevelopment";
            this.tpgDevelopment.Padding = new System.Windows.Forms.Padding(3);
            this.tpgDevelopment.Size = new System.Drawing.Size(770, 503);
            this.tpgDevelopment.TabIndex = 0;
            this.tpgDevelopment.Text = "development";
            // 
            // tfcDevelopment
            // 
            this.tfcDevelopment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tfcDevelopment.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tfcDevelopment.Location = new System.Drawing.Point(3, 27);
            this.tfcDevelopment.Name = "tfcDevelopment";
            this.tfcDevelopment.Padding = new System.Drawing.Point(14, 5);
            this.tfcDevelopment.SelectedIndex = 0;
            this.tfcDevelopment.ShowToolTips = true;
            this.tfcDevelopment.Size = new System.Drawing.Size(764, 473);
            this.tfcDevelopment.TabIndex = 1;
            this.tfcDevelopment.WithCloseButton = true;
            this.tfcDevelopment.TabClosed += new BriveRa.CTRL.TabControlBase.TabClosedEvent(this.tfcDevelopment_TabClosed);
            this.tfcDevelopment.SelectedIndexChanged += new System.EventHandler(this.tfcAny_SelectedIndexChanged);
            // 
            // mstDevelopment
            // 
            this.mstDevelopment.Location = new System.Drawing.Point(3, 3);
            this.mstDevelopment.Name = "mstDevelopment";
            this.mstDevelopment.Size = new System.Drawing.Size(764, 24);
            this.mstDevelopment.TabIndex = 2;
            // 
            // tpgDashboardConfigurator
            // 
            this.tpgDashboardConfigurator.Controls.Add(this.tfcDashboardConfigurator);
            this.tpgDashboardConfigurator.Controls.Add(this.mstDashboardConfigurator);
            this.tpgDashboardConfigurator.Location = new System.Drawing.Point(4, 26);
            this.tpgDashboardConfigurator.Modified = false;
            this.tpgDashboardConfigurator.Name = "tpgDashboardConfigurator";
            this.tpgDashboardConfigurator.Padding = new System.Windows.Forms.Padding(3);
            this.tpgDashboardConfigurator.Size = new System.Drawing.Size(770, 503);
            this.tpgDashboardConfigurator.TabIndex = 1;
            this.tpgDashboardConfigurator.Text = "dashboardConfigurator";
            this.tpgDashboardConfigurator.UseVisualStyleBackColor = true;
            // 
            // tfcDashboardConfigurator
            // 
            this.tfcDashboardConfigurator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tfcDashboardConfigurator.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.tfcDashboardConfigurator.Location = new System.Drawing.Point(3, 27);
            this.tfcDashboardConfigurator.Name = "tfcDashboardConfigurator";
            this.tfcDashboardConfigurator.Padding = new System.Drawing.Point(14, 5);
            this.tfcDashboardConfigurator.SelectedIndex = 0;
            this.tfcDashboardConfigurator.ShowToolTips = true;
            this.tfcDashboardConfigurator.Size = new System.Drawing.Size(764, 473);
            this.tfcDashboardConfigurator.TabIndex = 1;
            this.tfcDashboardConfigurator.WithCloseButton = true;
            this.tfcDashboardConfigurator.TabClosed += new BriveRa.CTRL.TabControlBase.TabClosedEvent(this.tfcDashboardConfigurator_TabClosed);
            this.tfcDashboardConfigurator.SelectedIndexChanged += new System.EventHandler(this.tfcAny_SelectedIndexChanged);
            // 
            // mstDashboardConfigurator
            // 
            this.mstDashboardConfigurator.Location = new System.Drawing.Point(3, 3);
            this.mstDashboardConfigurator.Name = "mstDashboardConfigurator";
            this.mstDashboardConfigurator.Size = new System.Drawing.Size(764, 24);
            this.mstDashboardConfigurator.TabIndex = 2;
            // 
            // tpgCompiler
            // 
            this.tpgCompiler.Controls.Add(this.fppCompiler);
            this.tpgCompiler.Location = new System.Drawing.Point(4, 26);
            this.tpgCompiler.Modified = false;
            this.tpgCompiler.Name = "tpgCompiler";
            this.tpgCompiler.Size = new System.Drawing.Size(770, 503);
            this.tpgCompiler.TabIndex = 2;
            this.tpgCompiler.Text = "compiler";
            this.tpgCompiler.UseVisualStyleBackColor = true;
            // 
            // fppCompiler
            // 
            this.fppCompiler.AmbientTitle = null;
            this.fppCompiler.DeviceInfoFileFilter = null;
            this.fppCompiler.DeviceInfoFileFilterDefaultIndex = 0;
            this.fppCompiler.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fppCompiler.FullFileNameDestination = "";
            this.fppCompiler.FullFileNameDeviceInfo = "";
            this.fppCompiler.FullFileNameSource = "";
            this.fppCompiler.InputFileFilter = null;
            this.fppCompiler.InputFileFilterDefaultIndex = 0;
            this.fppCompiler.Location = new System.Drawing.Point(0, 0);
            this.fppCompiler.Name = "fppCompiler";
            this.fppCompiler.OutputFileFilter = null;
            this.fppCompiler.OutputFileFilterDefaultIndex = 0;
            this.fppCompiler.OutputFileSuffix = "";
            this.fppCompiler.OutputText = "";
            this.fppCompiler.Padding = new System.Windows.Forms.Padding(9);
            this.fppCompiler.SelectedOption = null;
            this.fppCompiler.Size = new System.Drawing.Size(770, 503);
            this.fppCompiler.TabIndex = 1;
            this.fppCompiler.WithControllerSN = new System.Nullable<bool>(true);
            this.fppCompiler.OptionChanged += new BriveRa.CTRL.FileProcessPanel.OptionChangedEvent(this.fppCompiler_OptionChanged);
            this.fppCompiler.BeginFileExport += new BriveRa.CTRL.FileProcessPanel.BeginFileExportEvent(this.fppCompiler_BeginFileExport);
            this.fppCompiler.PanelError += new BriveRa.CTRL.FileProcessPanel.PanelErrorEvent(this.fppCompiler_PanelError);
            // 
            // tpgCANLogParser
            // 
            this.tpgCANLogParser.Controls.Add(this.fppCANLogParser);
            this.tpgCANLogParser.Location = new System.Drawing.Point(4, 26);
            this.tpgCANLogParser.Modified = false;
            this.tpgCANLogParser.Name = "tpgCANLogParser";
            this.tpgCANLogParser.Size = new System.Drawing.Size(770, 503);
            this.tpgCANLogParser.TabIndex = 3;
            this.tpgCANLogParser.Text = "canLogParser";
            this.tpgCANLogParser.UseVisualStyleBackColor = true;
            // 
            // fppCANLogParser
            // 
            this.fppCANLogParser.AmbientTitle = null;
            this.fppCANLogParser.DeviceInfoFileFilter = null;
            this.fppCANLogParser.DeviceInfoFileFilterDefaultIndex = 0;
            this.fppCANLogParser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fppCANLogParser.FullFileNameDestination = "";
            this.fppCANLogParser.FullFileNameDeviceInfo = "";
            this.fppCANLogParser.FullFileNameSource = "";
            this.fppCANLogParser.InputFileFilter = null;
            this.fppCANLogParser.InputFileFilterDefaultIndex = 0;
            this.fppCANLogParser.Location = new System.Drawing.Point(0, 0);
            this.fppCANLogParser.Name = "fppCANLogParser";
            this.fppCANLogParser.OutputFileFilter = null;
            this.fppCANLogParser.OutputFileFilterDefaultIndex = 0;
            this.fppCANLogParser.OutputFileSuffix = "";
            this.fppCANLogParser.OutputText = "";
            this.fppCANLogParser.Padding = new System.Windows.Forms.Padding(9);
            this.fppCANLogParser.SelectedOption = null;
            this.fppCANLogParser.Size = new System.Drawing.Size(770, 503);
            this.fppCANLogParser.TabIndex = 1;
            this.fppCANLogParser.BeginFileExport += new BriveRa.CTRL.FileProcessPanel.BeginFileExportEvent(this.fppCANLogParser_BeginFileExport);
            this.fppCANLogParser.AbortFileExport += new BriveRa.CTRL.FileProcessPanel.AbortFileExportEvent(this.fppCANLogParser_AbortFileExport);
            // 
            // tpgSettings
            // 
            this.tpgSettings.Controls.Add(this.setBriveRaSettings);
            this.tpgSettings.Location = new System.Drawing.Point(4, 26);
            this.tpgSettings.Modified = false;
            this.tpgSettings.Name = "tpgSettings";
            this.tpgSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tpgSettings.Size = new System.Drawing.Size(770, 503);
            this.tpgSettings.TabIndex = 5;
            this.tpgSettings.Text = "Settings";
            this.tpgSettings.UseVisualStyleBackColor = true;
            // 
            // setBriveRaSettings
            // 
            this.setBriveRaSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.setBriveRaSettings.Location = new System.Drawing.Point(3, 3);
            this.setBriveRaSettings.Name = "setBriveRaSettings";
            this.setBriveRaSettings.Size = new System.Drawing.Size(764, 497);
            this.setBriveRaSettings.TabIndex = 0;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.tlpMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "frmMain";
            this.Text = "BriveRa";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this._frmMain_FormClosed);
            this.Load += new System.EventHandler(this._frmMain_Load);
            this.Shown += new System.EventHandler(this._frmMain_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this._frmMain_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
            this.Move += new System.EventHandler(this.frmMain_Move);
            this.Resize += new System.EventHandler(this._frmMain_Resize);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.tabMain.ResumeLayout(false);
            this.tpgHelp.ResumeLayout(false);
            this.tlpHelpMain.ResumeLayout(false);
            this.tlpMainLeft.ResumeLayout(false);
            this.tlpMainLeft.PerformLayout();
            this.tlpProductAndComponents.ResumeLayout(false);
            this.tlpProductInfo.ResumeLayout(false);
            this.tlpProductInfo.PerformLayout();
            this.tlpLUAInfo.ResumeLayout(false);
            this.tlpLUAInfo.PerformLayout();
            this.tlpDevelopmentTextBoxInfo.ResumeLayout(false);
            this.tlpDevelopmentTextBoxInfo.PerformLayout();
            this.tlpOtherInfo.ResumeLayout(false);
            this.tlpOtherInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxApplicationLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxOther)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLUA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxDevelopmentTextBox)).EndInit();
            this.tlpMainRight.ResumeLayout(false);
            this.tlpMainRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxElroLinDeviceLogo)).EndInit();
            this.tpgDevelopment.ResumeLayout(false);
            this.tpgDevelopment.PerformLayout();
            this.tpgDashboardConfigurator.ResumeLayout(false);
            this.tpgDashboardConfigurator.PerformLayout();
            this.tpgCompiler.ResumeLayout(false);
            this.tpgCANLogParser.ResumeLayout(false);
            this.tpgSettings.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Nothing in InitializeComponent assigns this container, so it stays null after setup.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridViewComboBoxColumn sensorIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn remoteIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn localIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn sIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dIDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn startDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lengthDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn offsetDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn scaleDataGridViewTextBoxColumn;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.StatusStrip stsStatus;
        /// <summary>
        /// Pages appear in the order they are added: help, development, dashboard configurator,
        /// compiler, CAN log parser, settings. Only this top-level control has its close button
        /// turned off.
        /// </summary>
        private BriveRa.CTRL.TabControlBase tabMain;
        private BriveRa.CTRL.TabPageBase tpgHelp;
        private System.Windows.Forms.TableLayoutPanel tlpHelpMain;
        private System.Windows.Forms.TableLayoutPanel tlpMainLeft;
        /// <summary>
        /// Absolute rows of 14, 7 and 7 pixels come out of the 400-pixel height first. The
        /// remaining 372 pixels are split 40/20/20/20, giving about 149 pixels for the logo row and
        /// 74 for each component row.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tlpProductAndComponents;
        private System.Windows.Forms.TableLayoutPanel tlpProductInfo;
        private System.Windows.Forms.Label lblProductName;
        private System.Windows.Forms.Label lblProductDescription;
        private System.Windows.Forms.Label lblProductCopyright;
        private System.Windows.Forms.Label lblProductVersion;
        private System.Windows.Forms.LinkLabel llbLicenseBriveRa;
        private System.Windows.Forms.LinkLabel llbBriveRaSite;
        private System.Windows.Forms.TableLayoutPanel tlpLUAInfo;
        private System.Windows.Forms.LinkLabel llbLUALicense;
        private System.Windows.Forms.Label lblLUA;
        private System.Windows.Forms.LinkLabel llbLUASite;
        private System.Windows.Forms.Label lblLUAVersion;
        private System.Windows.Forms.TableLayoutPanel tlpDevelopmentTextBoxInfo;
        private System.Windows.Forms.Label lblDevelopmentTextBoxVersion;
        private System.Windows.Forms.LinkLabel lblDevelopmentTextBoxLicense;
        private System.Windows.Forms.Label lblDevelopmentTextBox;
        private System.Windows.Forms.LinkLabel lblDevelopmentTextBoxSite;
        private System.Windows.Forms.TableLayoutPanel tlpOtherInfo;
        private System.Windows.Forms.Label lblOther;
        private System.Windows.Forms.LinkLabel lblOtherLicense;
        private System.Windows.Forms.LinkLabel lblOtherSite;
        private System.Windows.Forms.PictureBox pbxApplicationLogo;
        private System.Windows.Forms.PictureBox pbxOther;
        private System.Windows.Forms.PictureBox pbxLUA;
        private System.Windows.Forms.PictureBox pbxDevelopmentTextBox;
        private System.Windows.Forms.GroupBox gbxSeparator1;
        private System.Windows.Forms.GroupBox gbxSeparator2;
        private System.Windows.Forms.GroupBox gbxSeparator3;
        /// <summary>
        /// A read-only multiline box that fills whatever height the product panel above it leaves.
        /// </summary>
        private System.Windows.Forms.TextBox txtDisclaimerOrLicense;
        private System.Windows.Forms.TableLayoutPanel tlpMainRight;
        private System.Windows.Forms.LinkLabel llbGuide;
        private System.Windows.Forms.LinkLabel llbSupport;
        private System.Windows.Forms.LinkLabel llbDevelopmentGuide;
        private System.Windows.Forms.LinkLabel llbDashboardConfiguratorGuide;
        private System.Windows.Forms.LinkLabel llbCompilerGuide;
        private System.Windows.Forms.LinkLabel llbCANLogParserGuide;
        private System.Windows.Forms.LinkLabel llbElroLinDeviceGuide;
        private System.Windows.Forms.LinkLabel llbElroLinDeveloperGuide;
        private System.Windows.Forms.PictureBox pbxElroLinDeviceLogo;
        private System.Windows.Forms.LinkLabel llbLuaReferenceManual;
        private System.Windows.Forms.LinkLabel llbDisclaimer;
        private BriveRa.CTRL.TabPageBase tpgDevelopment;
        /// <summary>
        /// Both file tab controls share one selection-change handler but have separate tab-closed
        /// handlers.
        /// </summary>
        private BriveRa.CTRL.TabFileControl tfcDevelopment;
        private System.Windows.Forms.MenuStrip mstDevelopment;
        private BriveRa.CTRL.TabPageBase tpgDashboardConfigurator;
        private BriveRa.CTRL.TabFileControl tfcDashboardConfigurator;
        private System.Windows.Forms.MenuStrip mstDashboardConfigurator;
        private BriveRa.CTRL.TabPageBase tpgCompiler;
        /// <summary>
        /// Only this panel is wired to OptionChanged and PanelError and has the controller serial
        /// number enabled. The CAN log parser panel is wired to AbortFileExport instead.
        /// </summary>
        private BriveRa.CTRL.FileProcessPanel fppCompiler;
        private BriveRa.CTRL.TabPageBase tpgCANLogParser;
        private BriveRa.CTRL.FileProcessPanel fppCANLogParser;
        private BriveRa.CTRL.TabPageBase tpgSettings;
        private BriveRa.CTRL.SettingsPanel setBriveRaSettings;
    }
}
