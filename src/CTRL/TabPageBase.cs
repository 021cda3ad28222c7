/*
 * Tab page holding a Modified flag; each change made while it has a parent invalidates its own tab
 * rectangle and repaints it at once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BriveRa.CTRL
{
    public partial class TabPageBase : TabPage
    {
        public const int TABFILEPAGE_FILE_PANEL_INDEX = 0;

        /// <summary>
        /// Null means never set and reads as false, yet a first assignment of false still counts as
        /// a change.
        /// </summary>
        private bool? _modified = null;

        public bool Modified
        {
            get
            {
                if (_modified != null && (bool)_modified)
                    return true;

                return false;
            }
            set
            {
                if (_modified != value)
                {
                    _modified = value;
                    Rectangle r;
                    if (Parent != null)
                    {
                        // The parent must be a TabControlBase, or this cast throws.
                        TabControlBase tcb = (TabControlBase)Parent;
                        r = tcb.GetTabRect(tcb.TabPages.IndexOf(this));
                        Parent.Invalidate(r);
                        Parent.Update();
                    }
                }
            }
        }

        public TabPageBase(string text, bool modified)
        {
            InitializeComponent();

            this.Text = text;

            this.Modified = modified;
        }

        public TabPageBase()
        {
            InitializeComponent();
        }
    }
}
