using System;

namespace BriveRa.CTRL
{
    /// <summary>
    /// The option the user selected in the panel's list.
    /// </summary>
    public class OptionChangedEventArgs : EventArgs
    {
        public object SelectedItem { get; }

        public OptionChangedEventArgs(object selectedItem)
        {
            SelectedItem = selectedItem;
        }
    }

    /// <summary>
    /// What the panel holds when an export starts or is aborted.
    /// </summary>
    public class BeginFileExportEventArgs : EventArgs
    {
        public string InputFile { get; }
        public uint Option { get; }
        public string ControllerSN { get; }
        public string OutputFile { get; }

        public BeginFileExportEventArgs(string inputFile, uint option, string controllerSN, string outputFile)
        {
            InputFile = inputFile;
            Option = option;
            ControllerSN = controllerSN;
            OutputFile = outputFile;
        }
    }

    /// <summary>
    /// A message the panel asks its host to show.
    /// </summary>
    public class PanelErrorEventArgs : EventArgs
    {
        public string ErrorMessage { get; }

        public PanelErrorEventArgs(string errMsg)
        {
            ErrorMessage = errMsg;
        }
    }
}
