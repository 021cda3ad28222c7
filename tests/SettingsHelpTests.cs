/*
 * Drives the main form through reflection to check the Settings tab's property grid, its Set
 * Default button and the Help tab. The helpers select tab index 5, then either type a value into a
 * grid row and commit it with Enter, or press Set Default with a preset message-box answer. App's
 * timer records every message box in app.Messages while Pump lets the events run. One test starts
 * the app twice around a deleted settings file, so the first run saves on close and the second
 * reads that file back.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BriveRa.CTRL;
using BriveRa.RES;
using Xunit;

namespace BriveRa.Tests
{
    public class SettingsHelpTests
    {
        const string SERIAL = "0123ABCD-4567EF01-89ABCDEF-00000001";

        /// <summary>
        /// The settings file the app reads at start; the first test deletes it so the app starts
        /// from its defaults.
        /// </summary>
        static readonly string SettingsFile = Paths.GetOptionsAndSettingsFFNInstalled(Paths.FILENAME_SETTINGS);

        /// <summary>Types a value into the settings grid's row and presses Enter, as a user does.</summary>
        static void TypeInGrid(App app, string label, string text)
        {
            // Index 5 is the "Settings (6)" tab, which holds the grid.
            app.Get<TabControlBase>("tabMain").SelectedIndex = 5;
            PropertyGrid grid = app.Get<SettingsPanel>("setBriveRaSettings").SettingsPropertyGrid;
            // Climbs from the selected item to the root so that Find searches the whole tree of
            // categories and rows.
            GridItem root = grid.SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            Assert.True(Find(root, label).Select(), label);
            // Selecting a row opens its edit box; this finds the first TextBox anywhere in the
            // grid's child controls.
            TextBox box = Box(grid);
            box.Text = text;
            // ProcessDialogKey is protected, so it is invoked through reflection to make Enter
            // commit the edit as a key press would.
            typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { Keys.Enter });
            App.Pump();
        }

        static GridItem Find(GridItem item, string label)
        {
            if (item.Label == label) return item;
            foreach (GridItem child in item.GridItems) if (Find(child, label) is GridItem found) return found;
            return null;
        }

        static TextBox Box(Control c)
        {
            // Depth-first: a control's own children are searched before its later siblings.
            foreach (Control x in c.Controls) if ((x as TextBox ?? Box(x)) is TextBox t) return t;
            return null;
        }

        static void SetDefault(App app, string answer)
        {
            // The answer is set before the click so that the confirmation box which opens is
            // answered with it.
            app.Answer = answer;
            app.Get<TabControlBase>("tabMain").SelectedIndex = 5;
            ((Button)app.Get<SettingsPanel>("setBriveRaSettings").Controls.Find("btnSetDefault", true)[0]).PerformClick();
            // A longer pump gives the 50 ms dialog timer time to find and answer the box.
            App.Pump(300);
        }

        [Fact]
        public void ValuesTypedInTheGridAndTheSerialAreSavedOnCloseAndReadBackAtTheNextStart()
        {
            if (File.Exists(SettingsFile)) File.Delete(SettingsFile);
            using (var app = new App())
            {
                // Text that is not a number is rejected with a range message, and the value stays
                // at its default of 100.
                TypeInGrid(app, "Zoom Percentage", "abc");
                Assert.Contains(app.Messages, m => m.Contains("Valid range is 50 to 300."));
                Assert.Equal(100, app.Form.Settings.DevelopmentSettings.ZoomPercentage);

                TypeInGrid(app, "Zoom Percentage", "124");
                TypeInGrid(app, "MAXIMUM LENGTH OF SEARCH TEXT", "10");
                // The stored values differ from the typed ones: 124 reads back as 120, and 10 as
                // 16.
                Assert.Equal(120, app.Form.Settings.DevelopmentSettings.ZoomPercentage);
                Assert.Equal(16, app.Form.Settings.BehaviorConstantsSettings.MAXIMUM_LENGTH_OF_SEARCH_TEXT);

                // The serial is typed on the Compiler tab with the serial-locked option chosen.
                var compiler = app.Get<FileProcessPanel>("fppCompiler");
                ((ComboBox)compiler.Controls.Find("cmbOptions", true)[0]).SelectedIndex = 1;
                compiler.Controls.Find("txtControllerSN", true)[0].Text = SERIAL;
            }
            // Read after Dispose has closed the form, which is when the settings are written.
            string saved = File.ReadAllText(SettingsFile);
            Assert.DoesNotContain(SERIAL, saved);
            // The serial must be absent in its typed form, yet the field must hold some value of
            // at least 20 characters.
            Assert.Matches("\"ControllerSN\": \"[^\"]{20,}\"", saved);

            using (var app = new App())
            {
                // A clean second start opens no message box; any that did open are joined into the
                // failure text.
                Assert.True(app.Messages.Count == 0, string.Join("|", app.Messages));
                Assert.Equal(120, app.Form.Settings.DevelopmentSettings.ZoomPercentage);
                Assert.Equal(16, app.Form.Settings.BehaviorConstantsSettings.MAXIMUM_LENGTH_OF_SEARCH_TEXT);
                Assert.Equal(SERIAL, app.Get<FileProcessPanel>("fppCompiler").ControllerSN);
            }
        }

        [Fact]
        public void SetDefaultAsksFirstAndThenResetsOnlyTheValuesTheGridShows()
        {
            using (var app = new App())
            {
                TypeInGrid(app, "Zoom Percentage", "200");
                TypeInGrid(app, "BUSY WINDOW DELAY MS", "300");
                // Set on the settings object directly rather than through the grid; the reset is
                // expected to leave it unchanged.
                app.Form.Settings.CompilerSettings.ControllerSN = SERIAL;

                SetDefault(app, "No");
                Assert.Contains(app.Messages, m => m.Contains(Texts.MSG_TEXT_QUESTION_CONFIRM_SET_PARAMETERS_TO_DEFAULT));
                Assert.Equal(200, app.Form.Settings.DevelopmentSettings.ZoomPercentage);

                SetDefault(app, "Yes");
                Assert.Equal(100, app.Form.Settings.DevelopmentSettings.ZoomPercentage);
                // 1500 is the value the reset is expected to restore in place of the typed 300.
                Assert.Equal(1500, app.Form.Settings.BehaviorConstantsSettings.BUSY_WINDOW_DELAY_NOT_TRANSPARENT_MS);
                Assert.Equal(SERIAL, app.Form.Settings.CompilerSettings.ControllerSN);
            }
        }

        [Fact]
        public void HelpPageShowsTheLuaVersionAndAFailedLinkNamesItsTarget()
        {
            using (var app = new App())
            {
                Assert.Equal("5.3", app.Get<Label>("lblLUAVersion").Text);

                // No guide is installed beside the test's program folder, and without a PATH no
                // opener can take the file over.
                string path = Environment.GetEnvironmentVariable("PATH");
                // The old PATH is restored in finally so that later tests still have it.
                Environment.SetEnvironmentVariable("PATH", "");
                try
                {
                    LinkLabel guide = app.Get<LinkLabel>("llbElroLinDeviceGuide");
                    // OnLinkClicked is protected, so reflection raises the click on the guide
                    // link.
                    typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(guide, new object[] { new LinkLabelLinkClickedEventArgs(guide.Links[0]) });
                    App.Pump();
                }
                finally
                {
                    Environment.SetEnvironmentVariable("PATH", path);
                }
                // TrimEnd drops the trailing slash so GetDirectoryName yields the base directory's
                // parent: "/x/bin/" becomes "/x/bin" and then "/x".
                string target = Path.Combine(Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd('/')), "Guides", "ElroLin_Device_Guide.pdf");
                Assert.Contains(app.Messages, m => m.Contains("Opening of '" + target + "' failed!"));
            }
        }
    }
}
