using BriveRa.BASE;
using System;
using System.Text.Json.Serialization;
using System.Windows.Forms;

namespace BriveRa.PID
{
    /// <summary>
    /// Used for exporting, saving and a load of options that are added to the option-monitor-selection-UI.
    /// </summary>
    public class PID_Option : Option
    {
        #region Constructors

        /// <summary>
        /// Builds the option from a grid row of the option-monitor-selection UI.
        /// </summary>
        public PID_Option(DataGridViewRow dgvr) : base(dgvr) { }

        [JsonConstructor]
        public PID_Option(string name, object value, Type valueType, string notes = null) :
            base(name, value, valueType, notes)
            {}
        #endregion Constructors

        private PID_Option() { } // Not available, to force the use of constructors with an actual version number.
    }
}
