using System.Windows.Forms;

namespace BriveRa.CTRL
{
    partial class DashboardConfiguratorPanel
    {
        private void _cutCopyFromGenericTextControl(object control, bool copy, bool cut)
        {
            dynamic textControl = control;
            if (copy) Clipboard.SetDataObject(textControl.SelectedText);
            if (cut)
            {
                var idx = (int)textControl.SelectionStart;
                textControl.Text = textControl.Text.Substring(0, textControl.SelectionStart) + textControl.Text.Substring(textControl.SelectionStart + textControl.SelectionLength);
                textControl.SelectionStart = idx;
                textControl.SelectionLength = 0;
            }
        }
    }
}
