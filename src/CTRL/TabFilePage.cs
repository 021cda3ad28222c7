/*
 * Tab page that adds only a system Control background colour to TabPageBase.
 */
using System.Windows.Forms;

namespace BriveRa.CTRL
{
    public partial class TabFilePage : TabPageBase
    {

        public TabFilePage(string text, bool modified) : base(text, modified)
        {
            InitializeComponent();

            this.Text = text;

            this.Modified = modified;
        }

        /// <summary>
        /// Leaves Modified unset, which reads as false.
        /// </summary>
        public TabFilePage()
        {
            InitializeComponent();
        }
    }
}
