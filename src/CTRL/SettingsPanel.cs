/*
 * Hosts a property grid that callers fill through SettingsPropertyGrid and relays the Set Default
 * button's click as SetToDefaultClick, passing the panel as sender.
 */
using System;
using System.Windows.Forms;

namespace BriveRa.CTRL
{
    public partial class SettingsPanel : UserControl
    {
        public delegate void SetToDefaultClickEvent(object sender);
        /// <summary>
        /// The empty starting handler lets the event be raised with no subscribers.
        /// </summary>
        public event SetToDefaultClickEvent SetToDefaultClick = delegate { };

        public SettingsPanel()
        {
            InitializeComponent();
        }

        public PropertyGrid SettingsPropertyGrid
        {
            get
            {
                return pgrSettings;
            }
        }

        private void btnSetDefault_Click(object sender, EventArgs e)
        {
            SetToDefaultClick?.Invoke(this);
        }
    }
}
