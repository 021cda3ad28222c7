using System.Windows.Forms;

namespace BriveRa.CTRL
{
    public partial class DashboardConfiguratorPanel : UserControl
    {
        #region DECLARATION
        /// <summary>
        /// Signature matches DataGridView.DataError, so a grid's handler can forward its sender and
        /// arguments unchanged.
        /// </summary>
        public delegate void DataErrorEvent(object sender, DataGridViewDataErrorEventArgs ea);

        /// <summary>
        /// Takes no arguments; subscribers learn only that the action happened.
        /// </summary>
        public delegate void OperationWithoutConsequencesEvent();

        public delegate void SelectionChangedEvent();
        #endregion DECLARATION
    }
}
