using System.Windows.Forms;

namespace BriveRa.CTRL
{
    /// <summary>
    /// A RichTextBox that cannot be zoomed: Ctrl+mouse wheel is swallowed, so ZoomFactor stays
    /// at 1.
    /// </summary>
    public class RichTextBoxNoZoom : RichTextBox
    {
        private const int _WM_MOUSEWHEEL = 0x020A;

        protected override void WndProc(ref Message m)
        {
            // The control zooms itself on Ctrl+wheel, so the message must not reach it at all.
            if (m.Msg == _WM_MOUSEWHEEL && (Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                return;
            }

            base.WndProc(ref m);
        }
    }
}
