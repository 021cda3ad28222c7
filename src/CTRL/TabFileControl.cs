/*
 * A tab control for file pages: it always shows close buttons, widens headers with 14 px of
 * horizontal padding, and can list the full file names its pages hold.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BriveRa.CTRL
{
    public class TabFileControl: TabControlBase
    {
        private System.ComponentModel.IContainer components;

        #region Designer Stuff

        private void InitializeComponent()
        {
            SuspendLayout();

            ///////////////////////////////////////
            Padding = new Point(14, 5);

            ///////////////////////////////////////
            ResumeLayout(false);
        }
        #endregion


        #region Constructors / Destructor

        public TabFileControl()
        {
            InitializeComponent();
            Padding = new Point(14, 5);
            // Turns on both close-image drawing and close-area hit testing in TabControlBase.
            WithCloseButton = true;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        /// <summary>
        /// Reads the first control of each page, so every page needs at least one control. Only
        /// exact DashboardConfiguratorPanel and DevelopmentPanel types supply FullFileName; any
        /// other control, or a null name, yields an empty string. Names are lower-cased, and every
        /// one equal to the lower-cased exclusion is skipped. E.g. excluding "A.TXT" from pages
        /// "a.txt" and "B.txt" returns ["b.txt"].
        /// </summary>
        public List<string> GetAllFullFileNames(string ffnToBeExclude = null)
        {
            if (ffnToBeExclude != null)
            {
                ffnToBeExclude = ffnToBeExclude.ToLower();
            }

            List<string> list = new List<string>();
            foreach (TabPage page in this.TabPages)
            {
                Object panel = page.Controls[0];

                string ffn = string.Empty;
                if (panel.GetType() == typeof(DashboardConfiguratorPanel))
                {
                    ffn = ((DashboardConfiguratorPanel)panel).FullFileName;
                }
                else if (panel.GetType() == typeof(DevelopmentPanel))
                {
                    ffn = ((DevelopmentPanel)panel).FullFileName;
                }

                if (ffn == null)
                {
                    ffn =  string.Empty;
                }
                ffn = ffn.ToLower();

                if ((ffnToBeExclude == null) || (ffnToBeExclude != ffn))
                {
                    list.Add(ffn);
                }
            }
            return list;
        }
    }
}
