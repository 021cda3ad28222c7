using System;

namespace BriveRa.CTRL
{
    /// <summary>
    /// Index of the tab whose close button was clicked.
    /// </summary>
    public class TabClosedEventArgs : EventArgs
    {
        public int TabIndex { get; }

        public TabClosedEventArgs(int tabIndex)
        {
            TabIndex = tabIndex;
        }
    }
}
