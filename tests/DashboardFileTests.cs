/*
 * These tests drive frmMain's Dashboard Configurator tab the way a user would, through its menu
 * items, grids, file dialogs and key handler. They then check the grids, tab captions, Modified
 * flags, stored settings, messages and written files. Each test starts a fresh App on the third
 * tab, and a TempDir for any files. Helpers turn "Column=text" strings into edits in a grid's new
 * row. A file dialog is answered by a one-shot handler that FileName registers, so FileName must
 * be called before the menu click that opens the dialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BriveRa.CTRL;
using BriveRa.PID;
using Xunit;

namespace BriveRa.Tests
{
    /// <summary>
    /// New, open, save, close and export of the Dashboard Configurator's documents through frmMain.
    /// </summary>
    public class DashboardFileTests
    {
        static App Start()
        {
            // Mono's file dialogs fall back on the Desktop folder, and refuse a name typed there while it is missing.
            Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop));
            var app = new App();
            // Every test works on the page at index 2, so it is selected before any menu item is
            // clicked.
            app.Get<TabControlBase>("tabMain").SelectedIndex = 2;
            App.Pump();
            return app;
        }

        /// <summary>
        /// Clicks an item of the mstDashboardConfigurator menu strip by name; every item used below
        /// starts with smiDashboardConfiguratorFile.
        /// </summary>
        static void File(App app, string item) => app.Click("mstDashboardConfigurator", item);

        /// <summary>
        /// The selected page of tfcDashboardConfigurator is the document just made by New or Open;
        /// its Text is the caption and Modified its unsaved flag.
        /// </summary>
        static TabFilePage Tab(App app) => (TabFilePage)app.Get<TabFileControl>("tfcDashboardConfigurator").SelectedTab;

        /// <summary>
        /// The grids are fields of the page's first child control, read by name through App.Field,
        /// so each grid name used below must match such a field.
        /// </summary>
        static DataGridView Grid(App app, string name) => App.Field<DataGridView>(Tab(app).Controls[0], name);

        /// <summary>Types a row into the grid's new row as a user does, "Column=text".</summary>
        static void Row(App app, string grid, params string[] cells)
        {
            DataGridView dgv = Grid(app, grid);
            // r keeps pointing at the typed row after the first cell's edit adds a fresh new row
            // below it.
            int r = dgv.NewRowIndex;
            foreach (string cell in cells)
                Cell(dgv, r, cell);
            // Moving to column 0 of the same row commits the last cell typed, as moving on commits
            // the earlier ones.
            dgv.CurrentCell = dgv[0, r];
            App.Pump();
        }

        /// <summary>Types into a cell's editing control; moving on to another cell commits it.</summary>
        static void Cell(DataGridView dgv, int r, string cell)
        {
            // A split count of 2 keeps every '=' after the first in the text, so "Notes=a=b" types
            // "a=b"; a string without '=' has no nv[1].
            string[] nv = cell.Split(new[] { '=' }, 2);
            dgv.Select();
            dgv.CurrentCell = dgv[nv[0], r];
            // BeginEdit returns false for a cell that can't be edited, and the message carries the
            // cell string so the failure names it.
            Assert.True(dgv.BeginEdit(true), cell);
            dgv.EditingControl.Text = nv[1];
            // Marking the cell dirty turns the typed text into a pending change that is parsed and
            // checked when the current cell moves on.
            dgv.NotifyCurrentCellDirty(true);
            App.Pump();
        }

        /// <summary>
        /// Formatted cells are joined with '|' and rows with '\n', skipping the new row, so a UDS
        /// request reads like "PR_0002|ECU|0x000007E3|...".
        /// </summary>
        static string Rows(App app, string grid) =>
            string.Join("\n", Grid(app, grid).Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow)
                                                  .Select(row => string.Join("|", row.Cells.Cast<DataGridViewCell>().Select(cell => cell.FormattedValue))));

        /// <summary>Types the file name into the next file dialog and presses its Open or Save button.</summary>
        static void FileName(App app, string ffn) => app.OnDialog = f =>
        {
            // The handler removes itself first, so it answers only the next dialog.
            app.OnDialog = null;
            App.FillFileDialog(f, ffn);
        };

        /// <summary>
        /// Adds one request, one composite that refers to PR_0001, and one gauge, so a dashboard
        /// row can then refer to GC_0001 and PC_0001.
        /// </summary>
        static void Project(App app)
        {
            Row(app, "dgvPIDRequests", "Source=Constant", "Scale/Const.=2.5");
            Row(app, "dgvCompositePIDs", "PRKey1=PR_0001");
            Row(app, "dgvGauges", "Desc=Speed", "Units=km/h", "ValMin=0", "ValMax=250", "DecNumb=0",
                "ZoneAColorID=Green", "ZoneBColorID=Yellow", "ZoneCColorID=Red");
        }

        [Fact]
        public void EachKindIsCreatedSavedClosedAndReopenedWithItsRows()
        {
            using (var dir = new TempDir())
            using (var app = Start())
            {
                // Each tuple holds the New item, the Open item, a file name and the grids that
                // kind shows. The grid count tells the loop which kind it has: four for a project,
                // two for a PIDs library and one for a gauges library.
                var kinds = new[] { ("NewDashboardProjectUDS", "OpenDashboardProjectUDS", "p.udp", new[] { "dgvPIDRequests", "dgvCompositePIDs", "dgvGauges", "dgvDashboard" }),
                                    ("NewPIDsLibraryJ1939", "OpenPIDsLibraryJ1939", "l.jplib", new[] { "dgvPIDRequests", "dgvCompositePIDs" }),
                                    ("NewGaugesLibrary", "OpenGaugesLibrary", "g.glib", new[] { "dgvGauges" }) };
                // One app serves all three kinds, so their documents build up in it; the checks
                // after the loop rely on that.
                foreach (var (newItem, openItem, file, grids) in kinds)
                {
                    File(app, "smiDashboardConfiguratorFile" + newItem);
                    if (grids.Length == 4)
                    {
                        Project(app);
                        Row(app, "dgvDashboard", "GaugeConfigurationKey=GC_0001", "PIDCompositeKey=PC_0001");
                        // Typed after the dashboard row, this request still takes PR_0002, and its
                        // hex IDs come back padded to eight digits, 0x7E3 becoming 0x000007E3.
                        Row(app, "dgvPIDRequests", "Source=ECU", "RemoteID=0x7E3", "LocalID=0x7EB", "SID=0x22", "DID=0xF40D", "Start=3", "Length=2");
                        Assert.StartsWith("PR_0002|ECU|0x000007E3|0x000007EB|0x22|0xF40D|3|2", Rows(app, "dgvPIDRequests").Split('\n')[1]);
                    }
                    else if (grids.Length == 2)
                    {
                        Row(app, "dgvPIDRequests", "Source=ECU", "PGN=0xFEEE", "Start=0", "Length=1", "Scale/Const.=1");
                        Row(app, "dgvCompositePIDs", "PRKey1=PR_0001");
                    }
                    else
                        Row(app, "dgvGauges", "Desc=Fuel", "Units=%", "ValMax=100");
                    // The rows are captured before saving, so the reopened document must show
                    // exactly the same text.
                    var rows = grids.Select(grid => Rows(app, grid)).ToList();
                    Assert.True(Tab(app).Modified);

                    // A new document's Save asks for its name.
                    FileName(app, dir.File(file));
                    // Saving a never-saved document opens the dialog answered above; afterwards
                    // the caption is the bare file name and Modified is cleared.
                    File(app, "smiDashboardConfiguratorFileSave");
                    Assert.Equal(file, Tab(app).Text);
                    Assert.False(Tab(app).Modified);

                    File(app, "smiDashboardConfiguratorFileClose");
                    // Open is answered with the same path, so the document is read back from the
                    // file just written.
                    FileName(app, dir.File(file));
                    File(app, "smiDashboardConfiguratorFile" + openItem);
                    Assert.Equal(file, Tab(app).Text);
                    Assert.Equal(rows, grids.Select(grid => Rows(app, grid)));
                    if (grids.Length == 2)
                    {
                        // The cells of a reopened request take typed values.
                        DataGridView requests = Grid(app, "dgvPIDRequests");
                        // Start=9 is committed by moving to column 0 and must arrive as a ushort,
                        // so a reopened request's column still converts typed text.
                        Cell(requests, 0, "Start=9");
                        requests.CurrentCell = requests[0, 0];
                        Assert.Equal((ushort)9, requests["Start", 0].Value);
                    }
                }
                // Each kind was closed before it was reopened, so the list holding three documents
                // means closed ones are dropped from it.
                Assert.Empty(app.Messages);
                Assert.Equal(3, app.Get<List<PID_DashboardConfigurator>>("_dashboardConfiguratorDocumentList").Count);
                // Only the last kind's path is checked: after g.glib is saved and opened it is
                // stored as LastGaugesLibraryPath.
                Assert.Equal(dir.File("g.glib"), app.Form.Settings.DashboardConfiguratorSettings.LastGaugesLibraryPath);
            }
        }

        [Fact]
        public void ProjectIsExportedToAnElroLinScriptHoldingItsRows()
        {
            using (var dir = new TempDir())
            using (var app = Start())
            {
                File(app, "smiDashboardConfiguratorFileNewDashboardProjectJ1939");
                // Typed before Project, this PGN request becomes PR_0001, the key that Project's
                // composite refers to.
                Row(app, "dgvPIDRequests", "Source=ECU", "PGN=0xFEEE", "RAddr=0x00", "Start=0", "Length=1", "Mask=0xFF");
                Project(app);
                Row(app, "dgvDashboard", "GaugeConfigurationKey=GC_0001", "PIDCompositeKey=PC_0001");
                // The Value typed into row 0 of dgvPIDOptions, 0x21, becomes the first argument of
                // j1939.setAddressAndName in the script.
                Cell(Grid(app, "dgvPIDOptions"), 0, "Value=0x21");

                FileName(app, dir.File("p.sds"));
                File(app, "smiDashboardConfiguratorFileExportDashboardProject");
                // The pump is given 200 here, unlike elsewhere, before the export's message and
                // file are read.
                App.Pump(200);

                Assert.Contains("Dashboard Script export Successful.", Assert.Single(app.Messages));
                string text = System.IO.File.ReadAllText(dir.File("p.sds"));
                // Records are written as Lua tables with CRLF line ends and tab indents, so the
                // expected strings carry \r\n and \t.
                Assert.Contains("j1939.setAddressAndName(0x21, '\\xFF\\xFF\\xFF\\xFF\\xFF\\xFF\\xFF\\xFF')", text);
                // IsActive is written as the other booleans are, for Lua to read.
                Assert.Contains("PR_0001 = {\r\n\t\tPGN = 0xFEEE,\r\n\t\tRAddr = 0x00,", text);
                Assert.Contains("\t\tIsActive = 0\r\n}", text);
                Assert.Contains("PC_0001 = pid.pidBegin(PR_0001)", text);
                Assert.Contains("\t\tDesc = \"Speed\",", text);
                // The first dashboard row gets GaugeID 1 and names its gauge and composite by key.
                Assert.Contains("{GaugeID = 1, gConf = GC_0001, pConf = PC_0001}", text);
                // A successful export stores its path as LastDashboardProjectExportPath.
                Assert.Equal(dir.File("p.sds"), app.Form.Settings.DashboardConfiguratorSettings.LastDashboardProjectExportPath);
            }
        }

        [Fact]
        public void ExportWritesRowNotesHoldingBracesAsTyped()
        {
            using (var dir = new TempDir())
            using (var app = Start())
            {
                File(app, "smiDashboardConfiguratorFileNewDashboardProjectUDS");
                Project(app);
                // The Notes hold braces and a {0}, which must reach the script unchanged.
                Row(app, "dgvDashboard", "GaugeConfigurationKey=GC_0001", "PIDCompositeKey=PC_0001", "Notes=speed {0} {km/h}");

                FileName(app, dir.File("p.sds"));
                File(app, "smiDashboardConfiguratorFileExportDashboardProject");
                App.Pump(200);

                Assert.Contains("Dashboard Script export Successful.", Assert.Single(app.Messages));
                // The note is written as a Lua block comment on the line before its row's table.
                Assert.Contains("--[[ speed {0} {km/h} ]]\r\n\t{GaugeID = 1, gConf = GC_0001, pConf = PC_0001}", System.IO.File.ReadAllText(dir.File("p.sds")));
            }
        }

        [Fact]
        public void ExportOfAProjectWithoutDashboardRowsSaysThereIsNothingToExport()
        {
            using (var dir = new TempDir())
            using (var app = Start())
            {
                File(app, "smiDashboardConfiguratorFileNewDashboardProjectUDS");
                Project(app);
                // A file name is offered for the dialog, yet the check below finds no file
                // written.
                FileName(app, dir.File("p.sds"));
                File(app, "smiDashboardConfiguratorFileExportDashboardProject");

                // With no dashboard row, export reports that there is nothing to export.
                Assert.Contains("Nothing to export!", Assert.Single(app.Messages));
                Assert.Empty(Directory.GetFiles(dir.Path));
            }
        }

        [Fact]
        public void OpenedDocumentsNumberNewRowsAfterTheirHighestKeys()
        {
            using (var dir = new TempDir())
            using (var app = Start())
            {
                // Keys out of order, some in the short form a hand-written file may hold.
                System.IO.File.WriteAllText(dir.File("p.udp"), @"{""PIDRequestUDSList"": [{""Key"": ""PR_0102"", ""Source"": ""Constant"", ""Scale"": 1}, {""Key"": ""PR_101"", ""Source"": ""Constant"", ""Scale"": 2}],
                    ""PIDCompositesList"": [{""Key"": ""PC_0102"", ""PRKey1"": ""PR_101""}, {""Key"": ""PC_101"", ""PRKey1"": ""PR_0102""}],
                    ""PIDGaugeList"": [{""Key"": ""GC_0102"", ""Desc"": ""Oil""}, {""Key"": ""GC_101"", ""Desc"": ""Fuel""}],
                    ""PIDDashboardRequestList"": [{""Key"": 2, ""GaugeConfigurationKey"": ""GC_101"", ""PIDCompositeKey"": ""PC_101""}, {""Key"": 1, ""GaugeConfigurationKey"": ""GC_0102"", ""PIDCompositeKey"": ""PC_0102""}]}");
                // The gauges library holds consecutive keys, so its next gauge must follow
                // GC_0002.
                System.IO.File.WriteAllText(dir.File("g.glib"), @"{""PIDGaugeList"": [{""Key"": ""GC_0001"", ""Desc"": ""Oil""}, {""Key"": ""GC_0002"", ""Desc"": ""Fuel""}]}");

                FileName(app, dir.File("p.udp"));
                File(app, "smiDashboardConfiguratorFileOpenDashboardProjectUDS");
                // Each new row takes the number after the highest key read, 102, whatever the
                // keys' order or digit count.
                Row(app, "dgvPIDRequests", "Source=Constant", "Scale/Const.=3");
                Row(app, "dgvCompositePIDs", "PRKey1=PR_0101");
                Row(app, "dgvGauges", "Desc=Speed");
                Row(app, "dgvDashboard", "GaugeConfigurationKey=GC_0101", "PIDCompositeKey=PC_0101");
                string Keys(string grid) => string.Join(" ", Rows(app, grid).Split('\n').Select(row => row.Split('|')[0]));
                // New rows get 0103; PR_101 is shown padded as PR_0101, and dashboard keys are
                // plain integers, so 2 and 1 are followed by 3.
                Assert.Equal(new[] { "PR_0102 PR_0101 PR_0103", "PC_0102 PC_0101 PC_0103", "GC_0102 GC_0101 GC_0103", "2 1 3" },
                             new[] { Keys("dgvPIDRequests"), Keys("dgvCompositePIDs"), Keys("dgvGauges"), Keys("dgvDashboard") });

                // Numbering is per document, so the library's new gauge is GC_0003, not GC_0103.
                FileName(app, dir.File("g.glib"));
                File(app, "smiDashboardConfiguratorFileOpenGaugesLibrary");
                Row(app, "dgvGauges", "Desc=Speed");
                Assert.Equal("GC_0001 GC_0002 GC_0003", Keys("dgvGauges"));
                Assert.Empty(app.Messages);
            }
        }

        [Fact]
        public void OpenRefusesAFileOfAnotherKindThanTheMenuAsksFor()
        {
            using (var dir = new TempDir())
            using (var app = Start())
            {
                File(app, "smiDashboardConfiguratorFileNewGaugesLibrary");
                // SaveAs is called directly with the page and a path, with no dialog involved.
                app.Call("_Action_DashboardConfiguratorFileSaveAs", Tab(app), dir.File("g.glib"));
                File(app, "smiDashboardConfiguratorFileClose");

                FileName(app, dir.File("g.glib"));
                // A gauges library opened through the UDS project item must fail: no page is
                // added, and the message names both kinds.
                File(app, "smiDashboardConfiguratorFileOpenDashboardProjectUDS");

                Assert.Empty(app.Get<TabFileControl>("tfcDashboardConfigurator").TabPages);
                Assert.Contains("The file holds a GaugeLibrary document, not a DashboardConfigurator one!", Assert.Single(app.Messages));
            }
        }

        [Fact]
        public void CloseAsksForAModifiedDocumentAndCloseAllClosesTheRest()
        {
            using (var app = Start())
            {
                File(app, "smiDashboardConfiguratorFileNewGaugesLibrary");
                File(app, "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
                Row(app, "dgvPIDRequests", "Source=Constant", "Scale/Const.=1");

                // With Answer set to "No", closing the modified PIDs library is refused, so both
                // pages stay and the prompt is the only message.
                app.Answer = "No";
                File(app, "smiDashboardConfiguratorFileClose");
                Assert.Equal(2, app.Get<TabFileControl>("tfcDashboardConfigurator").TabPages.Count);
                Assert.Contains("has been modified, close it without saving the changes?", Assert.Single(app.Messages));

                // With "Yes", Close All closes the modified library along with the unmodified
                // gauges library, emptying both the tab control and the document list.
                app.Answer = "Yes";
                File(app, "smiDashboardConfiguratorFileCloseAll");
                Assert.Empty(app.Get<TabFileControl>("tfcDashboardConfigurator").TabPages);
                Assert.Empty(app.Get<List<PID_DashboardConfigurator>>("_dashboardConfiguratorDocumentList"));
            }
        }

        [Fact]
        public void TwoStepShortcutsRunTheFileCommandsUntilCtrlIsReleased()
        {
            using (var app = Start())
            {
                // As Windows hands them on, before the menu shortcuts.
                void Press(params Keys[] keys)
                {
                    // ProcessCmdKey is not public, so it is reached through reflection and called
                    // with an empty Message and each key combination in turn.
                    foreach (Keys k in keys)
                        app.Form.GetType().GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(app.Form, new object[] { new Message(), k });
                    App.Pump();
                }

                // Ctrl+N then Ctrl+J makes a J1939 project, and Ctrl+Shift+N then Ctrl+Shift+U
                // makes a UDS PIDs library; the caption number counts new documents of every kind.
                Press(Keys.Control | Keys.N, Keys.Control | Keys.J);
                Press(Keys.Control | Keys.Shift | Keys.N, Keys.Control | Keys.Shift | Keys.U);
                Assert.Equal(new[] { "New 1.jdp", "New 2.uplib" }, new[] { app.Get<TabFileControl>("tfcDashboardConfigurator").TabPages[0].Text, Tab(app).Text });

                // Releasing Ctrl after the first key ends the chord; Ctrl+U alone is no chord.
                Press(Keys.Control | Keys.N);
                // A KeyUp with ControlKey stands for releasing Ctrl, after which Ctrl+U must not
                // finish the chord, so the count stays at 2.
                app.Call("frmMain_KeyUp", app.Form, new KeyEventArgs(Keys.ControlKey));
                Press(Keys.Control | Keys.U);
                Assert.Equal(2, app.Get<TabFileControl>("tfcDashboardConfigurator").TabPages.Count);
            }
        }

        [Fact]
        public void PanelEventsReachTheUser()
        {
            using (var app = Start())
            {
                File(app, "smiDashboardConfiguratorFileNewGaugesLibrary");
                Row(app, "dgvGauges", "Desc=Fuel");
                DataGridView dgv = Grid(app, "dgvGauges");
                // Focus, current cell and row selection are all set before the status label is
                // read.
                dgv.Focus();
                dgv.CurrentCell = dgv[0, 0];
                dgv.Rows[0].Selected = true;
                App.Pump();
                Assert.Equal("1,18", app.Get<ToolStripStatusLabel>("_lblStatusDashCfgSelVal").Text);

                // A value that fails its column's check is shown to the user.
                dgv.CurrentCell = dgv["ValMin", 0];
                // BeginEdit(false) leaves the text unselected, but assigning Text replaces it all
                // the same.
                Assert.True(dgv.BeginEdit(false));
                dgv.EditingControl.Text = "x";
                // Moving the current cell on checks "x" against ValMin, and the single message
                // names that column's header, Min. Value.
                dgv.CurrentCell = dgv[0, 0];
                App.Pump();
                Assert.Contains("Min. Value", Assert.Single(app.Messages));
            }
        }
    }
}
