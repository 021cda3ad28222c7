/*
 * A tab control that paints its own tab headers and can offer a close button on each. With owner
 * drawing on, OnDrawItem fills each header with a color chosen by whether the tab is selected and
 * the control enabled. When WithCloseButton is set, it also draws a close image chosen by the
 * page's Modified flag, then writes the page text. OnMouseDown uses the same flag to test whether
 * a press fell on the selected tab's close area, then raises TabClosed. Pages must be TabPageBase
 * instances; a plain TabPage is left undrawn after a single warning.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BriveRa.CTRL
{
    /*!
     * \class  TabControlBase
     *
     * \brief  Custom tab containing page close button.
     */
    public class TabControlBase : TabControl
    {
        /// <summary>
        /// Signature of TabClosed; the args are built from the selected tab's index at the moment
        /// of the press.
        /// </summary>
        public delegate void TabClosedEvent(object sender, TabClosedEventArgs ea);

        private System.ComponentModel.IContainer components;

        #region Designer

        /// <summary>
        /// OwnerDrawFixed makes the control call OnDrawItem for every tab header; without it none
        /// of the painting below runs and no close image appears. Padding adds 8 px of horizontal
        /// and 5 px of vertical space to each header.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();

            ///////////////////////////////////////
            DrawMode = TabDrawMode.OwnerDrawFixed;
            Padding = new Point(8, 5);

            ///////////////////////////////////////
            ResumeLayout(false);
        }

        #endregion


        #region Constructors / Destructor

        public TabControlBase()
        {
            InitializeComponent();
            Padding = new Point(8, 5);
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
        /// Inflate(-4, -4) shrinks the header by 4 px on each side, giving the inner area where the
        /// close image and text are placed.
        /// </summary>
        private const int _MARGIN_LEFT = 4;
        private const int _MARGIN_TOP = 4;

        /// <summary>
        /// This geometry is used only for hit testing, while the drawn image is positioned from its
        /// own size, so moving one needs checking the other.
        /// </summary>
        private const int _CLOSE_BUTTON_SIZE = 12;
        private const int _CLOSE_BUTTON_MARGIN_TOP = 6;
        private const int _CLOSE_BUTTON_MARGIN_RIGHT = 6;
        private const int _CLOSE_BUTTON_SHIFT_FROM_RIGHT = 18;


        private bool _withCloseButton;
        /// <summary>
        /// Set on the first plain TabPage and never cleared, so each control shows the warning at
        /// most once.
        /// </summary>
        private bool _plainTabPageWarned;
        /*!
         *  \property  WithCloseButton
         *
         *  \brief  specifies whether the close button have to be drawn
         */
        public bool WithCloseButton
        {
            get { return _withCloseButton; }
            set { _withCloseButton = value; }
        }

        /// <summary>
        /// Starts with an empty handler, so TabClosed can be invoked without a null check.
        /// </summary>
        public event TabClosedEvent TabClosed = (c, d) => { };

        /// <summary>
        /// Close clicks are only handled when WithCloseButton is true; otherwise only the base mouse
        /// handling runs, which selects the clicked tab under Mono.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (_withCloseButton)
            {
                base.OnMouseDown(e);

                // SelectedIndex is -1 when nothing is selected, e.g. with no tabs, and GetTabRect
                // cannot take it.
                if (SelectedIndex < 0)
                {
                    return;
                }

                // The test uses SelectedIndex after base handling, so only the selected tab's
                // close area can raise the event.
                Rectangle rectangleCurrentTab = GetTabRect(SelectedIndex);
                // E.g. a header with Right 200 and Top 0 gives a 13 px square at x 183, y 4, so
                // presses at x 183 to 195 and y 4 to 16 count as hits.
                Rectangle buttonRectangleCloseTab = new Rectangle(
                                                            rectangleCurrentTab.Right - _CLOSE_BUTTON_SHIFT_FROM_RIGHT + 1,
                                                            rectangleCurrentTab.Top + _CLOSE_BUTTON_MARGIN_TOP - 2, // -2 for calibration purpose
                                                            _CLOSE_BUTTON_SIZE + 1,   // +1 for calibration purpose
                                                            _CLOSE_BUTTON_SIZE + 1);  // +1 for calibration purpose
                if (buttonRectangleCloseTab.Contains(e.Location))
                {
                    // Only raises the event; removing the page is left to subscribers.
                    TabClosed(this, new TabClosedEventArgs(this.SelectedIndex));
                }
            }
            else
            {
                base.OnMouseDown(e);
            }
        }

        /// <summary>
        /// Only the selected tab of an enabled control gets the ActiveCaption background; every
        /// other state uses Control. Disabled controls draw their text in ButtonShadow.
        /// </summary>
        private readonly Color _COLOR_TAG_BACK_ENABLED__ACTIVE = SystemColors.ActiveCaption;
        private readonly Color _COLOR_TAG_BACK_DISABLED_ACTIVE = SystemColors.Control;
        private readonly Color _COLOR_TAG_BACK_ENABLED__INACTIVE = SystemColors.Control;
        private readonly Color _COLOR_TAG_BACK_DISABLED_INACTIVE = SystemColors.Control;

        private readonly Color _COLOR_TAG_FORE_ENABLED__ACTIVE = SystemColors.ControlText;
        private readonly Color _COLOR_TAG_FORE_DISABLED_ACTIVE = SystemColors.ButtonShadow;
        private readonly Color _COLOR_TAG_FORE_ENABLED__INACTIVE = SystemColors.ControlText;
        private readonly Color _COLOR_TAG_FORE_DISABLED_INACTIVE = SystemColors.ButtonShadow;

        /// <summary>
        /// The active and inactive variants use the same resources, so the image depends only on
        /// Enabled and the page's Modified flag.
        /// </summary>
        private readonly Image _CLOSE_SAVED____ENABLED__ACTIVE = Properties.Resources.CloseUnmodifiedFileEnabled;
        private readonly Image _CLOSE_SAVED____DISABLED_ACTIVE = Properties.Resources.CloseUnmodifiedFileDisabled;
        private readonly Image _CLOSE_SAVED____ENABLED__INACTIVE = Properties.Resources.CloseUnmodifiedFileEnabled;
        private readonly Image _CLOSE_SAVED____DISABLED_INACTIVE = Properties.Resources.CloseUnmodifiedFileDisabled;

        private readonly Image _CLOSE_UNSAVED__ENABLED__ACTIVE = Properties.Resources.CloseModifiedFileEnabled;
        private readonly Image _CLOSE_UNSAVED__DISABLED_ACTIVE = Properties.Resources.CloseModifiedFileDisabled;
        private readonly Image _CLOSE_UNSAVED__ENABLED__INACTIVE = Properties.Resources.CloseModifiedFileEnabled;
        private readonly Image _CLOSE_UNSAVED__DISABLED_INACTIVE = Properties.Resources.CloseModifiedFileDisabled;


        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // The background fill below then paints over the whole header.
            base.OnDrawItem(e);

            TabPageBase tabControl = null;
            try
            {
                // Every page must be a TabPageBase because its Modified flag chooses the close
                // image; a plain TabPage shows a warning once and is left undrawn.
                tabControl = (TabPageBase)TabPages[e.Index];
            }
            catch(InvalidCastException)
            {
                // Warned once: the flag is set first, as the warning's modal loop paints the tabs again.
                if (_plainTabPageWarned)
                    return;
                _plainTabPageWarned = true;
                MessageBox.Show(this, "The tab has been added.\r\nThis is of the native type TabPage but should be of a custom type (TabPageBase or TabFilePage).\r\nIf necessary you can change its type in the *.Designer file, or you can remove it and add it via code.", System.Windows.Forms.Application.ProductName,  MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            Color tagColorBack;
            Color tagColorFore;
            Image tagImageClose;

            // The branches pick one of four color pairs from selected and enabled state. A close
            // image is set only when WithCloseButton is on; otherwise it is null and none is
            // drawn.
            if (e.Index == this.SelectedIndex)
            {
                if (this.Enabled)
                {
                    tagColorBack = _COLOR_TAG_BACK_ENABLED__ACTIVE;
                    tagColorFore = _COLOR_TAG_FORE_ENABLED__ACTIVE;
                    
                    if (_withCloseButton)
                        if (tabControl.Modified)    tagImageClose = _CLOSE_UNSAVED__ENABLED__ACTIVE;
                        else                        tagImageClose = _CLOSE_SAVED____ENABLED__ACTIVE;
                    else                            tagImageClose = null;
                }
                else
                {
                    tagColorBack = _COLOR_TAG_BACK_DISABLED_ACTIVE;
                    tagColorFore = _COLOR_TAG_FORE_DISABLED_ACTIVE;

                    if (_withCloseButton)
                        if (tabControl.Modified)    tagImageClose = _CLOSE_UNSAVED__DISABLED_ACTIVE;
                        else                        tagImageClose = _CLOSE_SAVED____DISABLED_ACTIVE;
                    else                            tagImageClose = null;
                }
            }
            else
            {
                if (this.Enabled)
                {
                    tagColorBack = _COLOR_TAG_BACK_ENABLED__INACTIVE;
                    tagColorFore = _COLOR_TAG_FORE_ENABLED__INACTIVE;

                    if (_withCloseButton)
                        if (tabControl.Modified)    tagImageClose = _CLOSE_UNSAVED__ENABLED__INACTIVE;
                        else                        tagImageClose = _CLOSE_SAVED____ENABLED__INACTIVE;
                    else                            tagImageClose = null;
                }
                else
                {
                    tagColorBack = _COLOR_TAG_BACK_DISABLED_INACTIVE;
                    tagColorFore = _COLOR_TAG_FORE_DISABLED_INACTIVE;

                    if (_withCloseButton)
                        if (tabControl.Modified)    tagImageClose = _CLOSE_UNSAVED__DISABLED_INACTIVE;
                        else                        tagImageClose = _CLOSE_SAVED____DISABLED_INACTIVE;
                    else                            tagImageClose = null;
                }
            }


            // The background covers the whole header, while the image and the text use the inner
            // rectangle.
            Rectangle rectangleCurrentTab = GetTabRect(e.Index);
            Rectangle rectangleCurrentText = rectangleCurrentTab;
            rectangleCurrentText.Inflate(-_MARGIN_LEFT, -_MARGIN_TOP);

            using (SolidBrush brushBack = new SolidBrush(tagColorBack))
                e.Graphics.FillRectangle(brushBack, rectangleCurrentTab);

            if (null != tagImageClose)
            {
                // The image is right-aligned in the inner area and centered vertically. E.g. an
                // inner height of 16 and an image height of 12 place it 2 px below the inner top.
                e.Graphics.DrawImage(tagImageClose,
                                     rectangleCurrentText.Right - tagImageClose.Width,
                                     rectangleCurrentText.Top  +  ((rectangleCurrentText.Height - tagImageClose.Height) / 2));
            }

            // Text uses the page's own Font and the state's text color, laid out from the inner
            // rectangle's top-left corner.
            TextRenderer.DrawText(e.Graphics,
                      tabControl.Text,
                      tabControl.Font,
                      rectangleCurrentText,
                      tagColorFore,
                      TextFormatFlags.Default);
        }
    }
}
