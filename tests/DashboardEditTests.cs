using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BriveRa.CTRL;
using Xunit;

namespace BriveRa.Tests
{
    /// <summary>
    /// Editing the Dashboard Configurator grids through the Edit menu and its keys: undo/redo,
    /// cut/paste, find references and send to.
    /// </summary>
    public class DashboardEditTests
    {
        /// <summary>
        /// Two request rows, tab separated and pasted from column 1 so the keys are generated. The
        /// ECU row has a Start of 3, which later tests change. The Constant row ends with the value
        /// 2.5 and the Notes text "k".
        /// </summary>
        const string TwoRequests = "ECU\t0x7E0\t0x7E8\t0x22\t0xF40D\t3\t2\t\t\t\tspeed\r\nConstant\t\t\t\t\t\t\t\t\t2.5\tk";

        /// <summary>
        /// Switches the main tab control to index 2, then creates a document from the given File
        /// New menu item. The new document is the selected tab of the Dashboard Configurator, and
        /// its first control is the panel.
        /// </summary>
        static DashboardConfiguratorPanel NewDocument(App app, string item)
        {
            app.Get<TabControl>("tabMain").SelectedIndex = 2;
            App.Pump();
            app.Click("mstDashboardConfigurator", item);
            return (DashboardConfiguratorPanel)app.Get<TabFileControl>("tfcDashboardConfigurator").SelectedTab.Controls[0];
        }

        static DataGridView Grid(DashboardConfiguratorPanel dcp, string name) => App.Field<DataGridView>(dcp, name);

        /// <summary>Clicks a cell of the grid, as the user does before a command.</summary>
        static void Click(DataGridView dgv, int row, int col)
        {
            // Focus goes to the grid before the current cell is set, and each step is pumped so
            // the grid's focus and cell events run, as they do for a real click.
            dgv.Select();
            App.Pump();
            dgv.CurrentCell = dgv.Rows[row].Cells[col];
            App.Pump();
        }

        static void Paste(App app, DataGridView dgv, int row, int col, string text)
        {
            Click(dgv, row, col);
            Clipboard.SetText(text);
            app.Click("mstDashboardConfigurator", "smiDashboardConfiguratorEditPaste");
        }

        /// <summary>Types into a cell and presses Enter.</summary>
        static void Type(DataGridView dgv, int row, string col, string text)
        {
            Click(dgv, row, dgv.Columns[col].Index);
            // Marking the cell dirty before EndEdit makes the typed text be committed and checked,
            // as pressing Enter does.
            dgv.BeginEdit(true);
            dgv.EditingControl.Text = text;
            dgv.NotifyCurrentCellDirty(true);
            dgv.EndEdit();
            App.Pump();
        }

        /// <summary>Picks an item from a list cell's editor and presses Tab, as a user does.</summary>
        static void Pick(DataGridView dgv, int row, int col, string item)
        {
            Click(dgv, row, col);
            dgv.BeginEdit(true);
            var list = (ComboBox)dgv.EditingControl;
            list.Select();
            list.SelectedItem = item;
            // 0x100 is WM_KEYDOWN. Giving the editor a Tab key press lets the grid commit the
            // picked item and move on, as it does when the user presses Tab.
            var tab = Message.Create(list.Handle, 0x100, (IntPtr)Keys.Tab, IntPtr.Zero);
            list.PreProcessMessage(ref tab);
            App.Pump();
        }

        /// <summary>Selects whole rows, as clicks on their headers do.</summary>
        static void SelectRows(DataGridView dgv, params int[] rows)
        {
            // Clicking the first row first gives the grid a current cell in the selection, which
            // the commands work from.
            Click(dgv, rows[0], 0);
            foreach (int r in rows) dgv.Rows[r].Selected = true;
            App.Pump();
        }

        /// <summary>A key pressed while the focus is in the grid.</summary>
        static void Press(DataGridView dgv, Keys keys)
        {
            // Only the key code goes into the message, while ProcessCmdKey gets the full value
            // with its modifiers. This is how a shortcut reaches the grid and the menu.
            var m = Message.Create(dgv.Handle, 0x100, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero);
            typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dgv, new object[] { m, keys });
            App.Pump();
        }

        static object[] Values(DataGridView dgv, int row) => dgv.Rows[row].Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray();

        /// <summary>
        /// The grid's empty new row is not counted.
        /// </summary>
        static int DataRows(DataGridView dgv) => dgv.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow);

        /// <summary>
        /// Selected row indices are sorted, so comparisons do not depend on the order of selection.
        /// </summary>
        static int[] Selected(DataGridView dgv) => dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();

        [Fact]
        public void CellEditIsUndoneByCtrlZAndRedoneByCtrlYWithItsTypedValue()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
                var requests = Grid(dcp, "dgvPIDRequests");
                Paste(app, requests, 0, 1, TwoRequests);

                Type(requests, 0, "Start", "5");
                // The typed text is stored as a ushort, not as a string.
                Assert.Equal((ushort)5, requests.Rows[0].Cells["Start"].Value);
                // The Undo menu item is not visible, yet Ctrl+Z below still undoes the edit, so
                // the shortcut works without the menu being open.
                Assert.False(app.Get<ToolStripMenuItem>("smiDashboardConfiguratorEditUndo").Visible);

                // The undo returns Start to the pasted value 3, and the redo brings back the typed
                // 5.
                Press(requests, Keys.Control | Keys.Z);
                Assert.Equal((ushort)3, requests.Rows[0].Cells["Start"].Value);
                Press(requests, Keys.Control | Keys.Y);
                Assert.Equal((ushort)5, requests.Rows[0].Cells["Start"].Value);
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void UndoRedoUndoWithAnEditLeftOpenEndsOnTheValueBeforeTheEdit()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
                var requests = Grid(dcp, "dgvPIDRequests");
                Paste(app, requests, 0, 1, TwoRequests);
                Type(requests, 0, "Start", "7");

                // Each key leaves the cell in an edit that changes nothing, as F2 does.
                foreach (Keys key in new[] { Keys.Z, Keys.Y, Keys.Z })
                {
                    Press(requests, Keys.Control | key);
                    requests.BeginEdit(true);
                }
                // The open edits add no steps to the history. Undo, redo, undo ends on the value
                // before the typed edit, and one redo restores 7.
                Assert.Equal((ushort)3, requests.Rows[0].Cells["Start"].Value);
                Press(requests, Keys.Control | Keys.Y);
                Assert.Equal((ushort)7, requests.Rows[0].Cells["Start"].Value);
            }
        }

        [Fact]
        public void AValueRefusedByItsCheckIsRefusedAgainWhenTypedAgain()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewGaugesLibrary");
                var gauges = Grid(dcp, "dgvGauges");
                // The gauge row is created with a description first, so that the Weight edits
                // apply to an existing row.
                Type(gauges, 0, "Desc", "Fuel");
                Type(gauges, 0, "Weight", "5");
                Type(gauges, 0, "Weight", "5");

                // Each time 5 is typed it is refused with its own message, so the check runs again
                // on an equal value and is not skipped.
                Assert.Equal(2, app.Messages.Count(m => m.Contains("Value out of range in field 'Weight'")));
                Assert.NotEqual(5f, gauges.Rows[0].Cells["Weight"].Value);
            }
        }

        [Fact]
        public void RowsTypedIntoTheNewRowGetTheNextKeys()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
                var requests = Grid(dcp, "dgvPIDRequests");
                // Only clicking the new row must not mark the document as modified.
                Click(requests, 0, 1);
                Assert.False(dcp.DashboardConfigurator.Modified);

                Type(requests, 0, "Source", "ECU");
                Type(requests, 1, "Source", "Constant");
                Assert.Equal(new object[] { "PR_0001", "ECU" }, Values(requests, 0).Take(2));
                Assert.Equal(new object[] { "PR_0002", "Constant" }, Values(requests, 1).Take(2));
                // The generated key is read-only in every row, including the second one typed.
                Assert.True(requests.Rows[1].Cells[0].ReadOnly);
                // The key list starts with an empty key, followed by the keys in the order the
                // rows were added.
                Assert.Equal(new[] { "", "PR_0001", "PR_0002" }, dcp.DashboardConfigurator.PIDRequestUDSList.Keys);
                Assert.True(dcp.DashboardConfigurator.Modified);
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void ListCellsOpenOnTheirValueAndKeepAPickOfAKeyAddedAfterTheListWasUsed()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
                var requests = Grid(dcp, "dgvPIDRequests");
                var composites = Grid(dcp, "dgvCompositePIDs");
                Paste(app, requests, 0, 1, TwoRequests);

                // An editor opened on a list cell and left unchanged keeps the cell's value.
                Click(requests, 1, 1);
                requests.BeginEdit(true);
                Assert.Equal("Constant", requests.EditingControl.Text);
                Click(requests, 0, 1);
                Assert.Equal("Constant", requests["Source", 1].Value);

                // Picked in the new row then Tab: the request PR_0003 gets its Source and unlocks.
                Pick(composites, 0, 1, "PR_0001");
                Pick(requests, 2, 1, "ECU");
                Assert.Equal("ECU", requests["Source", 2].Value);
                // Choosing a Source unlocks the other cells of the new request, such as RemoteID.
                Assert.False(requests["RemoteID", 2].ReadOnly);
                Pick(composites, 1, 1, "PR_0003");
                // The second pick of PR_0003 is kept, which shows the list picks up keys added
                // after it was first used.
                Assert.Equal(new object[] { "PR_0001", "PR_0003" }, new[] { composites["PRKey1", 0].Value, composites["PRKey1", 1].Value });
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void NotesEditUndoneAndRedoneReachesTheDocument()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewGaugesLibrary");
                var notes = App.Field<RichTextBox>(dcp, "rtbNotes");
                notes.Select();
                App.Pump();
                // The text is set as a selection, as typing does, so the notes box records an undo
                // step.
                notes.SelectedText = "first gauges";
                // Moving the focus to the grid is what copies the notes into the document.
                Click(Grid(dcp, "dgvGauges"), 0, 1);
                Assert.Equal("first gauges", dcp.DashboardConfigurator.Notes);

                Press(Grid(dcp, "dgvGauges"), Keys.Control | Keys.Z);
                // Undo is pressed in the grid, yet it reverts the notes, and the document's Notes
                // follow the box.
                Assert.Equal("", notes.Text);
                Assert.Equal("", dcp.DashboardConfigurator.Notes);
                Press(Grid(dcp, "dgvGauges"), Keys.Control | Keys.Y);
                Assert.Equal("first gauges", dcp.DashboardConfigurator.Notes);
            }
        }

        [Fact]
        public void RowsCutAndPastedBackGetTheirValuesAndKeys()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
                var requests = Grid(dcp, "dgvPIDRequests");
                var composites = Grid(dcp, "dgvCompositePIDs");
                Paste(app, requests, 0, 1, TwoRequests);
                Paste(app, composites, 0, 1, "PR_0001\t*\tPR_0002");
                var first = Values(requests, 0);
                var second = Values(requests, 1);

                SelectRows(requests, 0, 1);
                app.Click("mstDashboardConfigurator", "smiDashboardConfiguratorEditCut");
                Assert.Equal(0, DataRows(requests));
                // Cutting the requests clears the composite's references to them. The composite
                // row stays with its key, operator and empty texts.
                Assert.Equal(new object[] { "PC_0001", "", "*", "", null, null, null }, Values(composites, 0));
                // The clipboard holds the keys, and RemoteID is written as eight-digit hex.
                Assert.StartsWith("PR_0001\tECU\t0x000007E0\t", Clipboard.GetText());

                // Pasting into column 0 includes the keys, so the rows come back with their old
                // keys and values.
                Paste(app, requests, 0, 0, Clipboard.GetText());
                Assert.Equal(2, DataRows(requests));
                Assert.Equal(first, Values(requests, 0));
                Assert.Equal(second, Values(requests, 1));
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void RowsSelectedAllCopiedAndDeletedComeBackWithOneUndo()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
                var requests = Grid(dcp, "dgvPIDRequests");
                Paste(app, requests, 0, 1, TwoRequests);

                Click(requests, 1, 1);
                // Ctrl+A selects every data row, but not the new row.
                Press(requests, Keys.Control | Keys.A);
                Assert.Equal(new[] { 0, 1 }, Selected(requests));
                Press(requests, Keys.Control | Keys.C);
                // Copy puts the rows on the clipboard in the same tab-separated form as
                // TwoRequests, keys included.
                Assert.EndsWith("PR_0002\tConstant\t\t\t\t\t\t\t\t\t2.5\tk", Clipboard.GetText());
                Press(requests, Keys.Delete);
                Assert.Equal(0, DataRows(requests));

                // A single undo restores both deleted rows with their keys, and the document's key
                // list as well.
                Press(requests, Keys.Control | Keys.Z);
                Assert.Equal(new object[] { "PR_0001", "ECU" }, Values(requests, 0).Take(2));
                Assert.Equal(new object[] { "PR_0002", "Constant" }, Values(requests, 1).Take(2));
                Assert.Equal(new[] { "", "PR_0001", "PR_0002" }, dcp.DashboardConfigurator.PIDRequestUDSList.Keys);
            }
        }

        [Fact]
        public void PasteOfTabSeparatedTextStopsAtAnInvalidValueAndOneUndoTakesItBack()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewDashboardProjectUDS");
                var requests = Grid(dcp, "dgvPIDRequests");
                // The three pasted lines would become PR_0001 to PR_0003. In a project "Volt" is
                // accepted as a Source and "Battery" is not, so pasting stops at the third line.
                Paste(app, requests, 0, 1, "ECU\t0x7E0\nVolt\t\t\t\t\t\t\t\t\t\tbattery\nBattery\t\t\t\t\t\t\t\t\t\tnext");
                string message = Assert.Single(app.Messages);
                Assert.Contains("Record: 'PR_0003'", message);
                Assert.Contains("Value not expected in field 'Source'!", message);
                // The first two lines stay in place after the error.
                Assert.Equal(new object[] { "PR_0002", "Volt" }, Values(requests, 1).Take(2));

                // One undo removes everything the paste added, including the rows that were
                // accepted.
                Press(requests, Keys.Control | Keys.Z);
                Assert.Equal(0, DataRows(requests));
            }
        }

        [Fact]
        public void PasteOfLinesEndingInALineBreakLeavesTheRowBelowAsItWas()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
                var requests = Grid(dcp, "dgvPIDRequests");
                Paste(app, requests, 0, 1, TwoRequests);

                // As a spreadsheet copies its cells: each line ends with a line break.
                Paste(app, requests, 0, 11, "rpm\r\n");
                // The final line break does not count as another line, so row 1 keeps its Notes
                // "k".
                Assert.Equal(new object[] { "rpm", "k" }, new[] { requests["Notes", 0].Value, requests["Notes", 1].Value });
                // Pasting the same kind of text into the last row adds no empty row after it.
                Paste(app, requests, 1, 11, "volt\r\n");
                Assert.Equal(2, DataRows(requests));
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void CutOfARowButOneFilledCellKeepsTheRowAndOneUndoBringsItBack()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
                var requests = Grid(dcp, "dgvPIDRequests");
                Paste(app, requests, 0, 1, TwoRequests);
                var second = Values(requests, 1);

                // The key and every cell of the last row but its Notes.
                Click(requests, 1, 0);
                // Column 0 is the key, and the last column is Notes. Both the key and Notes keep
                // their values after the cut, so the row is not removed.
                for (int c = 0; c < requests.ColumnCount - 1; c++) requests[c, 1].Selected = true;
                app.Click("mstDashboardConfigurator", "smiDashboardConfiguratorEditCut");
                Assert.Equal(new object[] { "PR_0002", "k" }, new[] { requests["Key", 1].Value, requests["Notes", 1].Value });

                Press(requests, Keys.Control | Keys.Z);
                Assert.Equal(2, DataRows(requests));
                Assert.Equal(second, Values(requests, 1));
            }
        }

        [Fact]
        public void TheRequestsTakeTheirShareOfTheResizedPanel()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewDashboardProjectUDS");
                var split = App.Field<SplitContainer>(dcp, "splVertBetweenPIDsRequestsAndComposite");
                // A width that is no whole number of hundreds: 59 % of it is no multiple of 59.
                app.Form.Width += 150 - split.Parent.ClientSize.Width % 100;
                App.Pump();
                Assert.Equal(split.Parent.ClientSize.Width * 59 / 100, split.SplitterDistance);
            }
        }

        [Fact]
        public void ReferencesOfACompositeAreFoundInTheRequestsAndGaugesGrids()
        {
            using (var app = new App())
            {
                var dcp = NewDocument(app, "smiDashboardConfiguratorFileNewDashboardProjectUDS");
                var requests = Grid(dcp, "dgvPIDRequests");
                var composites = Grid(dcp, "dgvCompositePIDs");
                var gauges = Grid(dcp, "dgvGauges");
                var dashboard = Grid(dcp, "dgvDashboard");
                Paste(app, requests, 0, 1, TwoRequests);
                // Composite PC_0001 uses PR_0001 and PR_0002, and composite PC_0002 uses only
                // PR_0002.
                Paste(app, composites, 0, 1, "PR_0001\t*\tPR_0002\nPR_0002");
                Paste(app, gauges, 0, 1, "Speed\tkm/h\nRPM\t1/min");
                // The dashboard row links gauge GC_0002 (RPM) with composite PC_0001.
                Paste(app, dashboard, 0, 1, "GC_0002\tPC_0001");

                SelectRows(composites, 0);
                // Ctrl+U on PC_0001 selects both of its requests, the dashboard row that uses it
                // and that row's gauge.
                Press(composites, Keys.Control | Keys.U);
                Assert.Equal(new[] { 0, 1 }, Selected(requests));
                Assert.Equal(new[] { 1 }, Selected(gauges));
                Assert.Equal(new[] { 0 }, Selected(dashboard));
                SelectRows(composites, 1);
                // Ctrl+R on PC_0002 selects only its own request and no gauge.
                Press(composites, Keys.Control | Keys.R);
                Assert.Equal(new[] { 1 }, Selected(requests));
                Assert.Empty(Selected(gauges));

                // A library has no uses to follow, and the panel would throw.
                var library = NewDocument(app, "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
                Paste(app, Grid(library, "dgvPIDRequests"), 0, 1, TwoRequests);
                Paste(app, Grid(library, "dgvCompositePIDs"), 0, 1, "PR_0001");
                SelectRows(Grid(library, "dgvCompositePIDs"), 0);
                // In a library Ctrl+U returns without selecting anything.
                Press(Grid(library, "dgvCompositePIDs"), Keys.Control | Keys.U);
                Assert.Empty(Selected(Grid(library, "dgvPIDRequests")));
            }
        }

        [Fact]
        public void RowsAreSentFromAPIDsLibraryToAnOpenProjectWithNewKeys()
        {
            using (var app = new App())
            {
                var project = NewDocument(app, "smiDashboardConfiguratorFileNewDashboardProjectUDS");
                // The project already has PR_0001, so the rows sent to it must take new keys.
                Paste(app, Grid(project, "dgvPIDRequests"), 0, 1, "Volt");
                var library = NewDocument(app, "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
                Paste(app, Grid(library, "dgvPIDRequests"), 0, 1, TwoRequests);
                Paste(app, Grid(library, "dgvCompositePIDs"), 0, 1, "PR_0001\t*\tPR_0002");
                string[] targets = null;
                // The handler reads the list of target documents, picks the first one, moves the
                // dialog and confirms it.
                app.OnDialog = f =>
                {
                    var list = (ListBox)f.Controls.Find("lstTargets", true)[0];
                    targets = list.Items.Cast<string>().ToArray();
                    list.SelectedIndex = 0;
                    f.Location = new Point(40, 50);
                    ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
                };

                SelectRows(Grid(library, "dgvCompositePIDs"), 0);
                app.Click("mstDashboardConfigurator", "smiDashboardConfiguratorEditSendTo");
                // Only the open project is offered as a target, not the library the rows come
                // from.
                Assert.Equal(new[] { "New 1.udp" }, targets);
                // The dialog's position is saved in the settings when it closes.
                Assert.Equal(new Point(40, 50), app.Form.Settings.DashboardConfiguratorSettings.SendToDialogSettings.Location);
                var requests = Grid(project, "dgvPIDRequests");
                // The requests used by the sent composite arrive as PR_0002 and PR_0003, after the
                // project's existing PR_0001, and keep their values. RemoteID is held as a uint.
                Assert.Equal(new object[] { "PR_0002", "ECU", 2016u }, Values(requests, 1).Take(3));
                Assert.Equal(new object[] { "PR_0003", "Constant" }, Values(requests, 2).Take(2));
                // The sent composite gets a new key, and its references point to the requests' new
                // keys.
                Assert.Equal(new object[] { "PC_0001", "PR_0002", "*", "PR_0003" }, Values(Grid(project, "dgvCompositePIDs"), 0).Take(4));
                Assert.Empty(app.Messages);

                // The dialog opens again where it was left; Cancel sends nothing.
                Point opened = Point.Empty;
                // Selects the library's tab again before sending for the second time.
                app.Get<TabFileControl>("tfcDashboardConfigurator").SelectedIndex = 1;
                SelectRows(Grid(library, "dgvCompositePIDs"), 0);
                app.OnDialog = f => { opened = f.Location; ((Button)f.Controls.Find("btnCancel", true)[0]).PerformClick(); };
                app.Click("mstDashboardConfigurator", "smiDashboardConfiguratorEditSendTo");
                Assert.Equal(new Point(40, 50), opened);
                Assert.Equal(3, DataRows(requests));
            }
        }

        [Fact]
        public void ACompositeWithEmptyFieldsIsSentToAnOpenProject()
        {
            using (var app = new App())
            {
                var project = NewDocument(app, "smiDashboardConfiguratorFileNewDashboardProjectUDS");
                var library = NewDocument(app, "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
                Paste(app, Grid(library, "dgvPIDRequests"), 0, 1, TwoRequests);
                // Paste writes the empty fields as empty texts.
                Paste(app, Grid(library, "dgvCompositePIDs"), 0, 1, "PR_0002\t\t\t\t");
                app.OnDialog = f =>
                {
                    ((ListBox)f.Controls.Find("lstTargets", true)[0]).SelectedIndex = 0;
                    ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
                };

                SelectRows(Grid(library, "dgvCompositePIDs"), 0);
                app.Click("mstDashboardConfigurator", "smiDashboardConfiguratorEditSendTo");
                // Sending does not complain about the empty fields.
                Assert.Empty(app.Messages);
                Assert.Equal(new object[] { "PC_0001", "PR_0001" }, Values(Grid(project, "dgvCompositePIDs"), 0).Take(2));
                Assert.Equal(new object[] { "PR_0001", "Constant" }, Values(Grid(project, "dgvPIDRequests"), 0).Take(2));
            }
        }
    }
}
