/*
 * Checks the find and replace dialog on both things it searches: the text of a Development script
 * and the cells of the Dashboard gauge grid. NewScript and NewProjectGauges open a document on
 * their tab and fill it. Open clicks a Find or Replace menu item and fills the dialog's texts.
 * Press clicks a dialog button by its field name and pumps messages, so the search has run before
 * the asserts. Results are read from the status text, and the Dashboard settings keep the last
 * texts once the dialog closes.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BriveRa.CTRL;
using BriveRa.DIALOG;
using BriveRa.SETS;
using Xunit;

namespace BriveRa.Tests
{
    public class FindReplaceTests
    {
        static DevelopmentPanel NewScript(App app, string text)
        {
            // Tab index 1 is Development; a new script tab is opened, and its panel is taken from
            // the selected tab.
            app.Get<TabControlBase>("tabMain").SelectedIndex = 1;
            app.Click("mstDevelopment", "smiDevelopmentFileNew");
            var dp = (DevelopmentPanel)app.Get<TabFileControl>("tfcDevelopment").SelectedTab.Controls[0];
            // Text is set directly instead of typed, and the caret is put at position 0 so
            // searches start at the top.
            dp.TextArea.Text = text;
            dp.TextArea.SelectionStart = 0;
            return dp;
        }


        /// <summary>A new UDS project on the shown Dashboard tab, with gauge descriptions typed into its grid.</summary>
        static DataGridView NewProjectGauges(App app, params string[] descriptions)
        {
            // Index 2 is the Dashboard tab; the menu item is found in the strip and clicked
            // without opening its menu.
            app.Get<TabControlBase>("tabMain").SelectedIndex = 2;
            App.FindItem(app.Get<MenuStrip>("mstDashboardConfigurator").Items, "smiDashboardConfiguratorFileNewDashboardProjectUDS").PerformClick();
            var dcp = (DashboardConfiguratorPanel)app.Get<TabFileControl>("tfcDashboardConfigurator").SelectedTab.Controls[0];
            App.Pump();
            // The grid is a private field of the panel, and it takes the focus so edits go through
            // it as a user's would.
            var gauges = App.Field<DataGridView>(dcp, "dgvGauges");
            gauges.Focus();
            for (int row = 0; row < descriptions.Length; row++)
            {
                // Column 1 holds the description. Each cell is edited through its editing control
                // and committed with EndEdit, and the pump runs before the next row is used.
                gauges.CurrentCell = gauges[1, row];
                gauges.BeginEdit(false);
                gauges.EditingControl.Text = descriptions[row];
                gauges.NotifyCurrentCellDirty(true);
                gauges.EndEdit();
                App.Pump();
            }
            // The current cell goes back to the first cell, so searches begin at the top of the
            // grid.
            gauges.CurrentCell = gauges[0, 0];
            return gauges;
        }

        /// <summary>
        /// The dialog is looked up by the name it has once the menu item opens it; the texts are
        /// set afterwards, so they replace any saved ones.
        /// </summary>
        static frmFindReplace Open(App app, string menu, string item, string find, string replace = "")
        {
            app.Click(menu, item);
            var f = app.Get<frmFindReplace>("_frmFindReplace");
            f.FindText = find;
            f.ReplaceText = replace;
            return f;
        }

        static void Press(frmFindReplace f, string button)
        {
            // The button is a private field of the dialog, named as the tests pass it.
            App.Field<Button>(f, button).PerformClick();
            App.Pump();
        }

        [Fact]
        public void DevelopmentFindsCountsAndReplacesAllThroughTheDialog()
        {
            using (var app = new App())
            {
                var dp = NewScript(app, "a = b + b\nx = b");
                var f = Open(app, "mstDevelopment", "smiDevelopmentEditFind", "b");
                // The first "b" of "a = b + b" is at offset 4.
                Press(f, "btnFindNext");
                Assert.Equal(4, dp.TextArea.SelectionStart);
                Assert.Equal("b", dp.SelectedText);
                Press(f, "btnCountAll");
                Assert.Equal("Occurrences found: 3", f.StatusText);

                // Replace All on a line with two matches and a longer replacement.
                f = Open(app, "mstDevelopment", "smiDevelopmentEditReplace", "b", "cc");
                // All three matches go, and the text comes back with CRLF between its lines.
                Press(f, "btnReplaceAll");
                Assert.Equal("a = cc + cc\r\nx = cc", dp.TextArea.Text);
                Assert.Equal("Replacements performed: 3", f.StatusText);
            }
        }

        [Fact]
        public void DevelopmentFindNextLeavesAMatchThatEndsItsLine()
        {
            using (var app = new App())
            {
                var dp = NewScript(app, "f(x)\ng(y)");
                var f = Open(app, "mstDevelopment", "smiDevelopmentEditFind", ")");
                Press(f, "btnFindNext");
                Press(f, "btnFindNext");
                Assert.Equal(new FastColoredTextBoxNS.Place(3, 1), dp.TextArea.Selection.Start);
            }
        }

        [Fact]
        public void DevelopmentReplaceReplacesTheSelectedMatchAndSelectsTheNextOneOnItsLine()
        {
            using (var app = new App())
            {
                var dp = NewScript(app, "can.send(1); can.send(2)");
                var f = Open(app, "mstDevelopment", "smiDevelopmentEditReplace", "can.send", "tx");
                // The first press only selects the match. The second replaces it and selects the
                // next match on the line, which starts at 7, after "tx(1); ".
                Press(f, "btnReplaceNext");
                Assert.Equal("can.send", dp.SelectedText);
                Press(f, "btnReplaceNext");
                Assert.Equal("tx(1); can.send(2)", dp.TextArea.Text);
                Assert.Equal(7, dp.TextArea.SelectionStart);
                Assert.Equal("can.send", dp.SelectedText);
            }
        }

        [Fact]
        public void ClosingTheSearchedDocumentClosesTheDialog()
        {
            using (var app = new App())
            {
                // Two scripts, so closing the searched one still leaves a document open.
                NewScript(app, "b");
                NewScript(app, "b");
                var f = Open(app, "mstDevelopment", "smiDevelopmentEditFind", "b");
                app.Answer = "Yes";
                // Yes answers the modified question; the close disposes the dialog, and App.Get no
                // longer finds it.
                app.Click("mstDevelopment", "smiDevelopmentFileClose");
                Assert.True(f.IsDisposed);
                Assert.Null(app.Get<frmFindReplace>("_frmFindReplace"));
            }
        }

        [Fact]
        public void DashboardFindsCountsReplacesAndReplacesAllThroughTheDialog()
        {
            using (var app = new App())
            {
                var gauges = NewProjectGauges(app, "oil temp", "water temp", "temp");
                var f = Open(app, "mstDashboardConfigurator", "smiDashboardConfiguratorEditReplace", "temp", "T");
                Press(f, "btnCountAll");
                Assert.Equal("Occurrences found: 3", f.StatusText);
                // Here a single press already replaces the first row's match.
                Press(f, "btnReplaceNext");
                Assert.Equal("oil T", gauges[1, 0].Value);
                // Find Next moves the current cell to the second row's description.
                Press(f, "btnFindNext");
                Assert.Same(gauges[1, 1], gauges.CurrentCell);
                // Only two matches are left for Replace All, because the first row was already
                // replaced.
                Press(f, "btnReplaceAll");
                Assert.Equal(new object[] { "oil T", "water T", "T" }, new[] { gauges[1, 0].Value, gauges[1, 1].Value, gauges[1, 2].Value });
                Assert.Equal("Replacements performed: 2", f.StatusText);
                // Closing stores the find and replace texts in the Dashboard settings.
                Press(f, "btnClose");
                Assert.Equal("temp", app.Form.Settings.DashboardConfiguratorSettings.FindAndReplaceSettings.FindText);
                Assert.Equal("T", app.Form.Settings.DashboardConfiguratorSettings.FindAndReplaceSettings.ReplaceText);
            }
        }

        [Fact]
        public void DashboardSearchInTheCurrentTableStaysAndWrapsInThatTable()
        {
            using (var app = new App())
            {
                var gauges = NewProjectGauges(app, "oil temp");
                gauges.CurrentCell = gauges[1, 0];
                // The search is limited to the current table, the gauges grid whose description
                // cell is current.
                app.Form.Settings.DashboardConfiguratorSettings.FindAndReplaceSettings.FindReplaceArea = FindReplaceSettings.SearchArea.OnlyCurrentTable;
                // "Request Delay" stands in the options grid only.
                var f = Open(app, "mstDashboardConfigurator", "smiDashboardConfiguratorEditFind", "Delay");
                // The count finds nothing there; Find Next then reaches the end and reports it in
                // a message.
                Press(f, "btnCountAll");
                Assert.Equal("Occurrences found: 0", f.StatusText);
                Press(f, "btnFindNext");
                Assert.Contains(app.Messages, m => m.Contains("Search has reached the end"));
                // Going round, the search took the current cell from the gauges grid it searched.
                Assert.Null(gauges.CurrentCell);
            }
        }
    }
}
