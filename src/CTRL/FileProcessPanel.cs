/*
 * A WinForms user control that collects an input path, an output path, an option from a combo box
 * and, optionally, a controller serial number, then hands the work to its host through events. One
 * button toggles between Export and Abort based on its own text, and both modes raise an event
 * carrying the same four current values. Every change of file, option or serial resets the
 * progress bar and clears the output text so stale results are not shown. Once an export starts,
 * the panel only returns to its Export state when the host calls ReenableControls, because no code
 * in this class does so.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using BriveRa.BASE;
using BriveRa.CMP;

namespace BriveRa.CTRL
{
    public partial class FileProcessPanel : UserControl
    {
        private const float _ROW_HEIGHT_OF_OPTIONS = 27f;

        /// <summary>
        /// Set while EnabledDisabledControllerSN writes the serial text box, so
        /// txtControllerSN_TextChanged does not copy that programmatic text into _controllerSN;
        /// disabling, which empties the box, then re-enabling restores the serial the user had
        /// typed.
        /// </summary>
        bool _optionChanging;

        public delegate void OptionChangedEvent(object sender, OptionChangedEventArgs ea);
        /// <summary>
        /// Each event starts with an empty handler, so it can be raised without a null check even
        /// when the host has not subscribed.
        /// </summary>
        public event OptionChangedEvent OptionChanged = (object c, OptionChangedEventArgs d) => { };

        public delegate void BeginFileExportEvent(object sender, BeginFileExportEventArgs ea);
        public event BeginFileExportEvent BeginFileExport = (object c, BeginFileExportEventArgs d) => { };

        /// <summary>
        /// The abort event reuses BeginFileExportEventArgs and is given the same input, option
        /// value, serial and output that the export was started with.
        /// </summary>
        public delegate void AbortFileExportEvent(object sender, BeginFileExportEventArgs ea);

        public event AbortFileExportEvent AbortFileExport = (object c, BeginFileExportEventArgs d) => { };

        public delegate void PanelErrorEvent(object sender, PanelErrorEventArgs ea);
        /// <summary>
        /// File read errors are reported through this event as a ready-made message instead of
        /// being shown by the panel itself.
        /// </summary>
        public event PanelErrorEvent PanelError = (object c, PanelErrorEventArgs d) => { };

        private string _ambientName;
        /// <summary>
        /// Prefixed to the title of every file dialog the panel opens, followed by a fixed " -
        /// Select ..." suffix.
        /// </summary>
        public string AmbientTitle
        {
            get { return _ambientName; }
            set { _ambientName = value; }
        }

        private string _deviceInfoFileFilter;
        public string DeviceInfoFileFilter
        {
            get { return _deviceInfoFileFilter; }
            set { _deviceInfoFileFilter = value; }
        }

        private int _deviceInfoFileFilterDefaultIndex;
        public int DeviceInfoFileFilterDefaultIndex
        {
            get { return _deviceInfoFileFilterDefaultIndex; }
            set { _deviceInfoFileFilterDefaultIndex = value; }
        }

        private string _inputFileFilter;
        public string InputFileFilter
        {
            get { return _inputFileFilter; }
            set { _inputFileFilter = value; }
        }

        private int _inputFileFilterDefaultIndex;
        public int InputFileFilterDefaultIndex
        {
            get { return _inputFileFilterDefaultIndex; }
            set { _inputFileFilterDefaultIndex = value; }
        }

        private string _outputFileFilter;
        public string OutputFileFilter
        {
            get { return _outputFileFilter; }
            set { _outputFileFilter = value; }
        }

        private int _outputFileFilterDefaultIndex;
        public int OutputFileFilterDefaultIndex
        {
            get { return _outputFileFilterDefaultIndex; }
            set { _outputFileFilterDefaultIndex = value; }
        }

        /// <summary>
        /// Inserted between the input file's name without its extension and the output extension
        /// when the output dialog proposes a file name.
        /// </summary>
        private string _outputFileFilterSuffix = string.Empty;
        public string OutputFileSuffix
        {
            get { return _outputFileFilterSuffix; }
            set { _outputFileFilterSuffix = value; }
        }

        private bool _withOptionsComboBox = true;
        [Category("Layout")]
        [Description("Mostra o nasconde la riga che contiene la combo box Options.")]
        [Browsable(true),
         DefaultValue(true)]
        public bool WithOptionsComboBox
        {
            get { return _withOptionsComboBox; }
            // Only toggles the visibility of the label and the combo box; the stored options and
            // the current selection are left unchanged.
            set
            {
                _withOptionsComboBox = value;
                this.lblOptions.Visible = _withOptionsComboBox;
                this.cmbOptions.Visible = _withOptionsComboBox;

                this.Invalidate();
            }
        }

        private bool? _withControllerSN;
        [Category("Layout")]
        [Description("Mostra o nasconde la riga che contiene il ControllerSN.")]
        [Browsable(true),
         DefaultValue(null)]
        public bool? WithControllerSN
        {
            get { return _withControllerSN; }
            // Tri-state value where null and false both hide the serial label, text box and
            // button, and only true shows them; whether they are enabled is set separately by
            // EnabledDisabledControllerSN.
            set
            {
                _withControllerSN = value;
                bool showControllerSNControls;
                if (!(_withControllerSN == null || _withControllerSN == false))
                {
                    showControllerSNControls = true;
                }
                else
                {
                    showControllerSNControls = false;
                }

                this.lblControllerSN.Visible = showControllerSNControls;
                this.txtControllerSN.Visible = showControllerSNControls;
                this.btnGetControllerSN.Visible = showControllerSNControls;

                this.Invalidate();
            }
        }

        [Browsable(false)]
        public string FullFileNameSource
        {
            get { return this.txtInputFile.Text; }
            set
            {
                this.txtInputFile.Text = value;
                // Export becomes clickable only when both the input and the output paths are
                // non-empty, the same rule PossibleEnablingExportButton applies.
                this.btnExportAbort.Enabled = (this.txtInputFile.Text != string.Empty) && (this.txtOutputFile.Text != string.Empty);
            }
        }

        [Browsable(false)]
        public string FullFileNameDestination
        {
            get { return this.txtOutputFile.Text; }
            set
            {
                this.txtOutputFile.Text = value;
                this.btnExportAbort.Enabled = (this.txtInputFile.Text != string.Empty) && (this.txtOutputFile.Text != string.Empty);
            }
        }

        /// <summary>
        /// Path of the last device-info file whose serial was accepted; it seeds the directory and
        /// file name of the next device-info dialog.
        /// </summary>
        private string _fullFileNameDeviceInfo = string.Empty;
        [Browsable(false)]
        public string FullFileNameDeviceInfo
        {
            get { return _fullFileNameDeviceInfo; }
            set { _fullFileNameDeviceInfo = value; }
        }

        [Category("Data")]
        [Description("Opzione selezionata.")]
        [Browsable(true)]
        public object SelectedOption
        {
            get { return cmbOptions.SelectedItem; }
            // Finds the index by matching Value across _optionsList, which lines up with the
            // combo's positions because SetOptionsList binds that same list; every item is cast to
            // Option, and with no match the selection stays as it was.
            set
            {
                int index = 0;
                foreach (Option option in _optionsList)
                {
                    if (option.Value == ((Option)value).Value)
                        cmbOptions.SelectedIndex = index;

                    index++;
                }
            }
        }

        /// <summary>
        /// Holds the user's serial even while the text box is emptied by disabling, so it can be
        /// put back when the serial is enabled again.
        /// </summary>
        private string _controllerSN = string.Empty;
        [Category("Data")]
        [Description("Controller Serial Number.")]
        [Browsable(true),
         DefaultValue("")]
        public string ControllerSN { get { return _controllerSN; } set { _controllerSN = value; } }

        private List<object> _optionsList = new List<object>();
        [Category("Data")]
        [Description("Raccolta delle opzioni.")]
        [Browsable(true)]
        [DefaultValue(true)]
        public List<object> OptionsList { get { return _optionsList; } }

        /// <summary>
        /// The constructor sets this bar's range to 0..1000, so a host reporting 50% progress sets
        /// Value to 500.
        /// </summary>
        public ProgressBar ExportProgressBar { get { return this.prbExport; } }

        public string OutputText { get { return this.txtOutput.Text; } set { this.txtOutput.Text = value; } }

        #region Metodi...
        /// <summary>
        /// Enabling copies _controllerSN into the text box, and disabling empties it; in both cases
        /// TextChanged still fires, so the progress bar and output text are reset as well.
        /// </summary>
        public void EnabledDisabledControllerSN(bool enabled)
        {
            _optionChanging = true;

            this.lblControllerSN.Enabled = enabled;
            if (enabled)
            {
                this.txtControllerSN.Text = _controllerSN;
                this.txtControllerSN.Enabled = true;
            }
            else
            {
                this.txtControllerSN.Text = string.Empty;
                this.txtControllerSN.Enabled = false;
            }
            this.btnGetControllerSN.Enabled = enabled;

            _optionChanging = false;
        }

        /// <summary>
        /// Locks the file and option inputs during an export while keeping the single Export/Abort
        /// button enabled with the given caption.
        /// </summary>
        private void _EnableDisableControls(bool enabled, string exportAbortButtonText)
        {
            this.btnSelectInputFile.Enabled = enabled;
            this.txtInputFile.Enabled = enabled;
            this.lblOptions.Enabled = enabled;
            this.cmbOptions.Enabled = enabled;
            this.btnSelectOutputFile.Enabled = enabled;
            this.txtOutputFile.Enabled = enabled;
            this.btnExportAbort.Text = exportAbortButtonText;
            // The same button exports, then aborts, so it stays enabled in both states.
            this.btnExportAbort.Enabled = true;
        }

        /// <summary>
        /// Restores the "&amp;Export" caption and re-enables the button even after an abort
        /// disabled it; this is the only way back to the Export state.
        /// </summary>
        public void ReenableControls()
        {
            _EnableDisableControls(true, "&Export");
        }

        #endregion

        public FileProcessPanel()
        {
            InitializeComponent();

            // Both path boxes start empty, so this leaves Export disabled until an input and an
            // output are chosen.
            PossibleEnablingExportButton();

            // Hides the serial row and then clears and disables it, so a host that never sets
            // WithControllerSN gets an empty serial in the export arguments.
            WithControllerSN = null;
            EnabledDisabledControllerSN(false);

            this.prbExport.Style = ProgressBarStyle.Continuous;
            this.prbExport.Minimum = 0;
            this.prbExport.Maximum = 1000;
            this.prbExport.Value = 0;
        }

        /// <summary>
        /// ValueMember must name a property of type uint, because btnExportAbort_Click unboxes
        /// SelectedValue with a (uint) cast, which fails for any other boxed type.
        /// </summary>
        public void SetOptionsList(string displayMember, string valueMember, List<object> optionsList)
        {
            this._optionsList = optionsList;

            cmbOptions.DataSource = optionsList;
            cmbOptions.DisplayMember = displayMember;
            cmbOptions.ValueMember = valueMember;
        }

        private void txtControllerSN_TextChanged(object sender, EventArgs e)
        {
            this.prbExport.Value = 0;
            this.txtOutput.Text = string.Empty;
            // Only user edits update the stored serial; programmatic writes from
            // EnabledDisabledControllerSN are skipped by the guard.
            if (!_optionChanging)
                _controllerSN = this.txtControllerSN.Text;
        }

        private void cmbOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Because OptionChanged is initialised with an empty handler, this branch runs on
            // every selection change, so the reset below also happens each time.
            if (OptionChanged != null)
            {
                OptionChanged(this, new OptionChangedEventArgs(this.cmbOptions.SelectedItem));

                this.prbExport.Value = 0;
                this.txtOutput.Text = string.Empty;
            }
        }

        private void btnGetControllerSN_Click(object sender, EventArgs e)
        {
            // Reads a device-info file and takes the serial from its first line that begins with
            // "SN: ", a case-sensitive match that includes the space. If the dialog is cancelled,
            // nothing changes.
            using (OpenFileDialog fDialog = new OpenFileDialog())
            {
                fDialog.Title = this.AmbientTitle + " - Select Device Info File";

                string fileName;
                fileName = _fullFileNameDeviceInfo;
                if (fileName != string.Empty)
                    fDialog.InitialDirectory = Path.GetDirectoryName(fileName);
                else
                    fDialog.InitialDirectory = string.Empty;

                fDialog.Filter = this.DeviceInfoFileFilter;
                fDialog.FilterIndex = this.DeviceInfoFileFilterDefaultIndex;
                fDialog.Multiselect = false;

                fDialog.FileName = Path.GetFileName(fileName);

                fDialog.RestoreDirectory = true;

                WorkaroundOpenFileDialogDefaultName.Workaround(fDialog.FileName);

                if (fDialog.ShowDialog() == DialogResult.OK)
                {
                    fileName = fDialog.FileName;

                    string line;
                    string controllerSN = null;

                    StreamReader file = null;
                    // A failure to open or read the file is reported through PanelError and ends
                    // the method, leaving the stored serial and the device-info path unchanged.
                    try
                    {
                        file = new StreamReader(fileName);
                        line = file.ReadLine();
                        while (line != null)
                        {
                            if (line.StartsWith("SN: "))
                            {
                                // The value is everything after the marker at the start of the
                                // line. For example, "SN: ABC123" gives "ABC123". Only the first
                                // matching line is used.
                                controllerSN = line.Substring("SN: ".Length);
                                break;
                            }

                            line = file.ReadLine();
                        }
                    }
                    catch (Exception ex)
                    {
                        string errMsg = "File '<FILENAME>' access error!\r\n\r\n\r\nError details:\r\n<EXCEPTION>"
                            .Replace("<FILENAME>", fileName);
                        errMsg = errMsg.Replace("<EXCEPTION>", ex.Message);
                        PanelError(this, new PanelErrorEventArgs(errMsg));
                        return;
                    }
                    finally
                    {
                        // The finally block also runs after the return in catch, so the reader is
                        // closed on the error path too.
                        if (file != null)
                            file.Close();
                    }

                    // The serial stays null when no line carries the marker, and that case gets
                    // the same "invalid" message as a serial that fails validation.
                    if (controllerSN != null && CMP_BinaryGenerator.IsControllerSNValid(controllerSN))
                    {
                        _controllerSN = controllerSN;
                        // Setting the text box also fires TextChanged, which resets the progress
                        // bar and output text.
                        this.txtControllerSN.Text = controllerSN;
                        _fullFileNameDeviceInfo = fileName;
                    }
                    else
                    {
                        string errMsg = "File '<FILENAME>' is invalid!"
                            .Replace("<FILENAME>", fileName);
                        PanelError(this, new PanelErrorEventArgs(errMsg));
                    }
                }
            }
        }

        /// <summary>
        /// Called after each dialog changes a path, applying the rule that Export needs both paths
        /// to be non-empty.
        /// </summary>
        private void PossibleEnablingExportButton()
        {
            this.btnExportAbort.Enabled = (this.txtInputFile.Text != string.Empty) && (this.txtOutputFile.Text != string.Empty);
        }

        private void btnSelectInputFile_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog fDialog = new OpenFileDialog())
            {
                fDialog.Title = this.AmbientTitle + " - Select Input";

                string fileName;
                fileName = txtInputFile.Text;
                if (fileName != string.Empty)
                    fDialog.InitialDirectory = Path.GetDirectoryName(fileName);
                else
                    fDialog.InitialDirectory = string.Empty;

                fDialog.Filter = this.InputFileFilter;
                fDialog.FilterIndex = this.InputFileFilterDefaultIndex;
                fDialog.Multiselect = false;

                fDialog.FileName = Path.GetFileName(fileName);

                fDialog.RestoreDirectory = true;

                WorkaroundOpenFileDialogDefaultName.Workaround(fDialog.FileName);

                if (fDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtInputFile.Text = fDialog.FileName;
                    // A new input clears the chosen output, so Export stays disabled until an
                    // output is picked again, and the output name will then be proposed from this
                    // input.
                    this.txtOutputFile.Text = string.Empty;
                    PossibleEnablingExportButton();
                    this.prbExport.Value = 0;
                    this.prbExport.Value = 0;
                    this.txtOutput.Text = string.Empty;
                }
            }
        }

        private void btnSelectOutputFile_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog fDialog = new SaveFileDialog())
            {
                // Takes the pattern at the given position of the split filter and drops its first
                // character. For example, "Binary (*.bin)|*.bin" with index 1 gives "*.bin" and
                // then ".bin".
                string fileExtension = this.OutputFileFilter.Split('|')[this.OutputFileFilterDefaultIndex].Substring(1);

                string newFileName;
                // Proposes a name in one of three ways. With both paths empty, it gives "New" plus
                // the extension, such as "New.bin", whose empty directory leaves the dialog at its
                // default folder. An existing output path is reused as it is. Otherwise, input
                // "C:\data\fw.hex" with suffix "_out" gives "C:\data\fw_out.bin".
                if (this.txtInputFile.Text == string.Empty && this.txtOutputFile.Text == string.Empty)
                    newFileName = "New ".Trim() + fileExtension;
                else if (this.txtOutputFile.Text != string.Empty)
                    newFileName = this.txtOutputFile.Text;
                else
                    newFileName = Path.ChangeExtension(this.txtInputFile.Text, null) + this.OutputFileSuffix + fileExtension;

                fDialog.Title = this.AmbientTitle + " - Select Output";
                fDialog.InitialDirectory = Path.GetDirectoryName(newFileName);
                fDialog.Filter = OutputFileFilter;
                fDialog.FilterIndex = OutputFileFilterDefaultIndex;
                fDialog.FileName = Path.GetFileName(newFileName);
                fDialog.RestoreDirectory = true;

                if (fDialog.ShowDialog() == DialogResult.OK)
                {
                    this.txtOutputFile.Text = fDialog.FileName;
                    PossibleEnablingExportButton();
                    this.prbExport.Value = 0;
                    this.prbExport.Value = 0;
                    this.txtOutput.Text = string.Empty;
                }
            }
        }

        private void btnExportAbort_Click(object sender, EventArgs e)
        {
            // The mode is chosen by the button caption, so this literal must stay identical to the
            // captions set in the designer and by ReenableControls.
            if ((string)this.btnExportAbort.Text == "&Export")
            {
                // Disable buttons and combo
                _EnableDisableControls(false, "&Abort");
                BeginFileExport(this, 
                    new BeginFileExportEventArgs(this.txtInputFile.Text, 
                                                 (uint)this.cmbOptions.SelectedValue, 
                                                 this.txtControllerSN.Text,
                                                 this.txtOutputFile.Text));
            }
            else
            {
                AbortFileExport(this, new BeginFileExportEventArgs(this.txtInputFile.Text, 
                                                                    (uint)this.cmbOptions.SelectedValue, 
                                                                    this.txtControllerSN.Text,
                                                                    this.txtOutputFile.Text));
                // Disabling the button after raising the abort prevents a second abort; it stays
                // disabled until the host calls ReenableControls.
                this.btnExportAbort.Enabled = false;
            }
        }
    }
}
