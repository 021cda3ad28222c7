using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.Json.Serialization;
using System.Windows.Forms;

namespace BriveRa.SETS
{
    /// <summary>
    /// Dialog Settings version 1.
    /// </summary>
    public class DialogSettings
    {
        /// <summary>
        /// Possible window states to be remembered.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public enum DialogWindowState : int
        {
            /// <summary>
            /// The values are cast from FormWindowState, so a stored state can be cast straight
            /// back for a form. Minimized has no member and cannot be stored.
            /// </summary>
            Normal = (int)FormWindowState.Normal,
            Maximized = (int)FormWindowState.Maximized
        }

        private readonly uint? _VERSION_FIRST = 1; // settings version

        private Point? _location;
        private Size? _size;

        private DialogWindowState? _windowState;

        /// <summary>
        /// Settings version.
        /// </summary>
        [Browsable(false)]
        public uint? Version => _VERSION_FIRST;

        /// <summary>
        /// Dialog location.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public Point? Location
        {
            get { return _location; }
            set
            {
                // setter - null check
                if (value is null)
                {
                    // A missing location becomes the origin rather than staying null. Because of
                    // this, GetVisibleDialogSettings sees a null location only on objects built
                    // without this setter.
                    _location = new Point(0, 0); // winforms will determine this if needed

                    return;
                }

                _location = value;
            }
        }

        /// <summary>
        /// Dialog size.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public Size? Size
        {
            get { return _size; }
            set
            {
                // Null is accepted and stored. GetVisibleDialogSettings fills in the default size
                // when it meets a null size.
                _size = value;
            }
        }

        /// <summary>
        /// Dialog window state.<br/><c>Normal</c>, or <c>Maximized</c> - <c>Minimized</c> is not allowed.<br/><c>Remembered value</c>
        /// </summary>
        [Browsable(false)]
        public DialogWindowState? WindowState
        {
            get { return _windowState; }
            set
            {
                // setter - null check
                // update anyway
                if (value is not null && Enum.IsDefined(typeof(DialogWindowState), value) && (value is DialogWindowState.Normal || value is DialogWindowState.Maximized))
                {
                    _windowState = value;

                    return;
                }

                _windowState = DialogWindowState.Normal; // revert back to default on wrong call
            }
        }

        /// <summary>
        /// Dialog is set normative if it is not within visible area of the main application window to enable its visibility.<br/><see cref="DialogWindowState.Normal"/> configuration is used to change its size if it is out of screen boundaries.
        /// </summary>
        /// <returns>
        /// Visible dialog in visible boundaries as <see cref="DialogSettings"/> semi-copy of provided <paramref name="value"/>.<br/>
        /// No value change is made with <see cref="DialogSettings"/> object <paramref name="value"/> if its size is smaller and it resides fully inside visible boundaries.
        /// </returns>
        public static DialogSettings GetVisibleDialogSettings(DialogSettings value, int defaultWidth, int defaultHeght, DialogWindowState defaultWindowState)
        {
            // notes:
            // main window is located inside visible boundaries (possibly maximized, or normal)

            // default value
            DialogSettings replaceValue = new DialogSettings(new Point(0, 0), new Size(defaultWidth, defaultHeght), defaultWindowState);

            // A missing object or location returns a fresh default at the origin with the given
            // size and state.
            if (value is null || (value.Location is null))
            {
                // revert to default settings
                return replaceValue;
            }

            if (value.Size is null)
            {
                // This changes the caller's object itself, so the size stays filled in even if a
                // later check returns the default instead.
                value.Size = new Size(defaultWidth, defaultHeght);
            }

            // dialog must be within visible boundaries
            Screen screen = Screen.FromControl(Program.MainForm);

            // Only the top-left corner has to lie in the working area. With X = 0 and Width =
            // 1920, X values from 0 to 1919 pass. Program.MainForm must already exist for
            // Screen.FromControl to find the screen.
            if (!((value.Location.Value.X >= screen.WorkingArea.X) && (value.Location.Value.X <= (screen.WorkingArea.X + screen.WorkingArea.Width - 1))))
            {
                return replaceValue;
            }
            // The same rule applies vertically. With Y = 0 and Height = 1040, Y values from 0 to
            // 1039 pass.
            if (!((value.Location.Value.Y >= screen.WorkingArea.Y) && (value.Location.Value.Y <= (screen.WorkingArea.Y + screen.WorkingArea.Height - 1))))
            {
                return replaceValue;
            }

            // dialog must fit horizontally into visible boundaries
            if (value.Location.Value.X + value.Size.Value.Width > screen.WorkingArea.X + screen.WorkingArea.Width)
            {
                // The width is compared with the space left to the right of the location.
                return replaceValue;
            }

            // dialog must fit vertically into visible boundaries
            if (value.Location.Value.Y + value.Size.Value.Height > screen.WorkingArea.Y + screen.WorkingArea.Height)
            {
                return replaceValue;
            }

            // true visibility
            return value;
        }

        #region constructors

        /// <summary>
        /// Construct dialog settings internally from json deserialization.<br/><c><see cref="Version"/> <paramref name="version"/> :</c> version type, will be changed if needed.<br/><c><see cref="Location"/> <paramref name="location"/> :</c> dialog location values.<br/><c><see cref="Size"/> <paramref name="size"/> :</c> dialog size values.<br/><c><see cref="WindowState"/> <paramref name="windowState"/> :</c> dialog window state.
        /// </summary>
        [JsonConstructor]
        public DialogSettings(uint? version, Point? location, Size? size, DialogWindowState? windowState)
        {
            // constructor properties setter propagation
            Location = location;
            // Setters run in order: location null becomes the origin, size is stored as given, and
            // the state is limited to Normal or Maximized.
            Size = size;
            WindowState = windowState;
        }

        /// <summary>
        /// Constructor with set of parameters.<br/><c><paramref name="location"/> :</c> dialog location/position.<br/><c><paramref name="size"/> :</c> dialog size.<br/><c><paramref name="windowState"/> :</c> dialog window state as <see cref="DialogWindowState"/>.
        /// </summary>
        public DialogSettings(Point location, Size size, DialogWindowState windowState)
        {
            // Fields are set directly, with no visibility or state check. The caller is
            // responsible for valid values.
            _location = location;
            _size = size;
            _windowState = windowState;
        }

        /// <summary>
        /// Hide explicit default constructor.
        /// </summary>
        private DialogSettings()
        {
            return;
        }

        #endregion
    }
}
