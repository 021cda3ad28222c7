using System;
using BriveRa.SETS;

namespace BriveRa.DIALOG
{
    /// <summary>
    /// Class to help pass generic arguments around, typically WITH the formDialogs.
    /// </summary>
    public class FindReplaceArgs : EventArgs
    {
        private FindReplaceSettings _findReplaceSettings;
        
        /// <summary>
        /// Holds the reference as given; a null value is not rejected.
        /// </summary>
        public FindReplaceSettings FindReplaceSettings
        {
            get { return _findReplaceSettings; }
            set { _findReplaceSettings = value; }
        }

        public FindReplaceArgs(FindReplaceSettings findReplaceSettings) // Constructor 1
        {
            _findReplaceSettings = findReplaceSettings;
        }
   }
}
