using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BriveRa.CTRL;
using BriveRa.PID;
using Xunit;
using DocType = BriveRa.PID.PID_DashboardConfigurator.DashboardDocumentTypeEnum;

namespace BriveRa.Tests
{
    /// <summary>
    /// New, open, save, close and export of the Dashboard Configurator's documents through frmMain.
    /// </summary>
    public class DashboardFileTests
    {
        static App Start()
        {
            var app = new App();
            app.Get<TabControlBase>("tabMain").SelectedIndex = 2;
            App.Pump();
            return app;
        }

        static void File(App app, string item) => app.Click("mstDashboardConfigurator", item);

        static TabFilePage Tab(App app) => (TabFilePage)app.Get<TabFileControl>("tfcDashboardConfigurator").SelectedTab;

        static DataGridView Grid(App app, string name) =>
            (DataGridView)typeof(DashboardConfiguratorPanel).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Tab(app).Controls[0]);

        /// <summary>Adds a row as typed, "Column=text": each text goes through the check in its column's Tag.</summary>
        static void Row(App app, string grid, params string[] cells)
        {
            DataGridView dgv = Grid(app, grid);
            int r = dgv.Rows.Add();
            foreach (string cell in cells)
            {
                string[] nv = cell.Split(new[] { '=' }, 2);
                DataGridViewColumn column = dgv.Columns[nv[0]];
                object value = nv[1];
                if (column.Tag is PID_TableRowBase.CheckValueDelegate check)
                {
                    string error = check(nv[1], (column as DataGridViewComboBoxColumn)?.DataSource, out value, null);
                    Assert.True(error == "", cell + ": " + error);
                }
                dgv[column.Index, r].Value = value;
            }
            // As a row typed in the grid's new row, the key goes into the list the other tables pick from.
            if (dgv.Tag.GetType().GetProperty("Keys").GetValue(dgv.Tag) is List<string> keys)
                keys.Add(dgv[0, r].Value.ToString());
            App.Pump();
        }

        static string Rows(App app, string grid)
        {
            var rows = new List<string>();
            foreach (DataGridViewRow row in Grid(app, grid).Rows)
                if (!row.IsNewRow)
                {
                    var cells = new List<string>();
                    foreach (DataGridViewCell cell in row.Cells) cells.Add(cell.FormattedValue.ToString());
                    rows.Add(string.Join("|", cells));
                }
            return string.Join("\n", rows);
        }

        /// <summary>Types the file name into the next file dialog and presses its Open or Save button.</summary>
        static void FileName(App app, string ffn) => app.OnDialog = f =>
        {
            app.OnDialog = null;
            FileDialog fd = (FileDialog)f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
            FieldInfo Field(string name) => typeof(FileDialog).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
            ((ComboBox)Field("fileNameComboBox").GetValue(fd)).Text = ffn;
            ((Button)Field("openSaveButton").GetValue(fd)).PerformClick();
        };

        static void Project(App app)
        {
            Row(app, "dgvPIDRequests", "Key=PR_0001", "Source=Constant", "Scale/Const.=2.5");
            Row(app, "dgvCompositePIDs", "Key=PC_0001", "PRKey1=PR_0001");
            Row(app, "dgvGauges", "Key=GC_0001", "Desc=Speed", "Units=km/h", "ValMin=0", "ValMax=250", "DecNumb=0",
                "ZoneAColorID=Green", "ZoneBColorID=Yellow", "ZoneCColorID=Red");
        }

        [Fact]
        public void EachKindIsCreatedSavedClosedAndReopenedWithItsRows()
        {
            using (var dir = new TempDir())
            using (var app = Start())
            {
                var kinds = new[] { ("smiDashboardConfiguratorFileNewDashboardProjectUDS", "p.udp", new[] { "dgvPIDRequests", "dgvCompositePIDs", "dgvGauges", "dgvDashboard" }),
                                    ("smiDashboardConfiguratorFileNewPIDsLibraryJ1939", "l.jplib", new[] { "dgvPIDRequests", "dgvCompositePIDs" }),
                                    ("smiDashboardConfiguratorFileNewGaugesLibrary", "g.glib", new[] { "dgvGauges" }) };
                foreach (var (item, file, grids) in kinds)
                {
                    File(app, item);
                    if (grids.Length == 4) { Project(app); Row(app, "dgvDashboard", "Key=1", "GaugeConfigurationKey=GC_0001", "PIDCompositeKey=PC_0001"); }
                    else if (grids.Length == 2) { Row(app, "dgvPIDRequests", "Key=PR_0001", "Source=ECU", "PGN=0xFEEE", "Start=0", "Length=1", "Scale/Const.=1"); Row(app, "dgvCompositePIDs", "Key=PC_0001", "PRKey1=PR_0001"); }
                    else Row(app, "dgvGauges", "Key=GC_0001", "Desc=Fuel", "Units=%", "ValMax=100");
                    var rows = new List<string>();
                    foreach (string grid in grids) rows.Add(Rows(app, grid));
                    Assert.True(Tab(app).Modified);

                    // A new document's Save asks for its name.
                    FileName(app, dir.File(file));
                    File(app, "smiDashboardConfiguratorFileSave");
                    Assert.Equal(file, Tab(app).Text);
                    Assert.False(Tab(app).Modified);

                    File(app, "smiDashboardConfiguratorFileClose");
                    Assert.Empty(app.Messages);
                    app.Call("_Action_DashboardConfiguratorFileOpen", null, null, dir.File(file), null);
                    var reopened = new List<string>();
                    foreach (string grid in grids) reopened.Add(Rows(app, grid));
                    Assert.Equal(rows, reopened);
                }
                Assert.Equal(3, app.Get<List<PID_DashboardConfigurator>>("_dashboardConfiguratorDocumentList").Count);
                Assert.Equal(dir.File("g.glib"), app.Form.Settings.DashboardConfiguratorSettings.LastGaugesLibraryPath);
            }
        }
    }
}
