/*
 * Holds process-wide values: a cached check of whether the program runs outside Program Files, a
 * Mono flag, shared references to PID lists, and a helper that reapplies saved window geometry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BriveRa.PID;
using BriveRa.SETS;


namespace BriveRa {
    public static class Globals {

        private static bool? _isPortable = null;
        /// <summary>
        /// Compares the executable's base directory with both Program Files folders, ignoring case.
        /// A path under either folder counts as installed and any other path as portable; any
        /// exception yields false.
        /// </summary>
        private static bool _getIsPortable() {
            try {
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                string programFilesX86 = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                return !baseDir.StartsWith(programFiles, StringComparison.OrdinalIgnoreCase) && !baseDir.StartsWith(programFilesX86, StringComparison.OrdinalIgnoreCase);
            } catch(Exception) {
                return false;
            }
        }
        public static bool IsPortable {
            get {
                // Computed on first read and cached in the nullable field for later reads.
                if(_isPortable == null) {
                    _isPortable = _getIsPortable();
                }
                return (bool)_isPortable;
            }
        }


        /// <summary>
        /// True when running on Mono, whose WinForms needs its own paths in a few places.
        /// </summary>
        public static readonly bool IsMono = Type.GetType("Mono.Runtime") != null;


        // OBD2 PID related globals


        public static PID_RequestBaseList RefPIDRequestXxxList;
        /// <summary>
        /// Nothing in this class assigns these shared references, so they stay null until other
        /// code sets them.
        /// </summary>
        public static PID_CompositeList RefPIDCompositeList;
        public static PID_GaugeList RefPIDGaugeList;
        public static PID_PIDGaugeAssociationList RefPIDPIDGaugeAssociationList;


        /// <summary>
        /// Each saved value is applied only when present, so a null argument leaves that property
        /// unchanged. The state cast relies on DialogWindowState using the same numeric values as
        /// FormWindowState.
        /// </summary>
        public static void RestoreWindowPosition(Form window, Point? savedLocation, Size? savedSize = null, DialogSettings.DialogWindowState? savedState = null) {
            if (savedLocation.HasValue) window.Location = savedLocation.Value;
            if (savedSize.HasValue) window.Size = savedSize.Value;
            if (savedState.HasValue) window.WindowState = (FormWindowState)savedState.Value;
        }


    }
}
