using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;
using BriveRa.BASE;
using BriveRa.CANL;
using BriveRa.CMP;
using BriveRa.EXC;
using BriveRa.PID;
using BriveRa.SETS;
using Xunit;
using DocType = BriveRa.PID.PID_DashboardConfigurator.DashboardDocumentTypeEnum;

namespace BriveRa.Tests
{
    /// <summary>The core classes (CANL, PID, SETS, BASE, CMP) used directly, without the panels.</summary>
    public class CoreTests
    {
        // Program.Main runs the program in en-US; the export and the parser format numbers with it.
        public CoreTests() { CultureInfo.CurrentCulture = new CultureInfo("en-US"); }

        static byte[] Entry(uint ticks, uint id, uint flags, params byte[] data) =>
            BitConverter.GetBytes(ticks).Concat(BitConverter.GetBytes(id)).Concat(BitConverter.GetBytes(flags)).Concat(data).Concat(new byte[8 - data.Length]).ToArray();

        [Fact]
        public void CanLogParsesIntoPlainTextSkippingInvalidEntriesAndThePartialTail()
        {
            using (var dir = new TempDir())
            {
                File.WriteAllBytes(dir.File("in.log"), BitConverter.GetBytes(7u)
                    .Concat(Entry(48000000, 0x123, 3 << 16, 0x11, 0x22, 0x33))
                    .Concat(Entry(0, 0x456, 9 << 16))                      // DLC 9: invalid, its number is skipped
                    .Concat(Entry(96000000, 0xFFFFFFFF, 0))                  // data-loss marker
                    .Concat(new byte[7]).ToArray());                         // partial tail
                var messages = new List<string>();
                int perthousand = 0;

                new CANL_LogParser(dir.File("in.log")).Parse(dir.File("out.plog"), CANL_OptionList.OPTION_INDEX_TEXT,
                    (text, clear) => messages.Add(text), p => perthousand = p, () => false);

                Assert.Equal("00000000) t:0.50000000 +  0x00000123 - D - 3 - 11 22 33" + new string(' ', 16) + "\r\n" +
                             "00000002) t:1.00000000 +  0xFFFFFFFF - D - 0 -" + new string(' ', 24) + " *** BEWARE! [Data loss marker] ***\r\n",
                             File.ReadAllText(dir.File("out.plog")));
                Assert.Equal(new[] { "Process start...\r\n", "Log version: 7\r\n", "Entries quantity: 3\r\n", "Process finished without errors\r\n" }, messages.Take(4));
                Assert.Equal(1000, perthousand);
            }
        }

        /// <summary>A UDS project with rows in each table, as the grids hand them to the document.</summary>
        static PID_DashboardConfigurator UdsProject()
        {
            var dc = new PID_DashboardConfigurator(DocType.DashboardConfigurator, false) { Notes = "Engine" };
            dc.PIDRequestUDSList.Add(new PID_RequestUDS("PR_0001", "ECU", 0x7E0, 0x7E8, 0x22, 0xF40D, 3, 2, true, 0f, 0.25f, "rpm"));
            dc.PIDRequestUDSList.Add(new PID_RequestUDS("PR_0002", "Temp", null, null, null, null, null, null, null, null, null, null));
            dc.PIDRequestUDSList.Add(new PID_RequestUDS("PR_0003", "Constant", null, null, null, null, null, null, null, null, 2f, null));
            dc.PIDRequestUDSList.UpdateKeys();
            dc.PIDCompositesList.Add(new PID_Composite(dc.PIDRequestUDSList.Keys, 1) { PRKey1 = "PR_0001", Operation1 = "*", PRKey2 = "PR_0003" });
            dc.PIDCompositesList.UpdateKeys();
            dc.PIDGaugeList.Add(Gauge());
            dc.PIDGaugeList.UpdateKeys();
            dc.PIDDashboardRequestList.Add(new PID_PIDGaugeAssociation(dc.PIDGaugeList.Keys, dc.PIDCompositesList.Keys, 1) { GaugeConfigurationKey = "GC_0001", PIDCompositeKey = "PC_0001" });
            dc.PIDOptionList[0].Value = 25u;
            return dc;
        }

        static PID_DashboardConfigurator J1939Library()
        {
            var dc = new PID_DashboardConfigurator(DocType.PIDsLibrary, true);
            dc.PIDRequestJ1939List.Add(new PID_RequestJ1939("PR_0001", "ECU", 0xFEEE, 0x00, 0, 1, 0xFF, 500, -40f, 1f, true, "coolant"));
            dc.PIDRequestJ1939List.Add(new PID_RequestJ1939("PR_0002", "Constant", null, null, null, null, null, null, null, 1.8f, null, null));
            dc.PIDRequestJ1939List.UpdateKeys();
            dc.PIDCompositesList.Add(new PID_Composite(dc.PIDRequestJ1939List.Keys, 1) { PRKey1 = "PR_0001", Operation1 = "*", PRKey2 = "PR_0002" });
            return dc;
        }

        static PID_Gauge Gauge() => new PID_Gauge(1) { Desc = "Engine", Units = "rpm", ValMin = 0, ValMax = 8000, DecNumb = 0, ZoneAColorID = "Green",
            ZoneBColorID = "Yellow", ZoneCColorID = "Red", ZoneBstart = 5000, AlarmMax = 7000, AlarmMaxOn = true, Weight = 1 };

        /// <summary>Every table row of a document as JSON, each row by its own type.</summary>
        static string Rows(PID_DashboardConfigurator d) => JsonSerializer.Serialize(new object[] {
            ((PID_RequestBaseList)d.PIDRequestUDSList ?? d.PIDRequestJ1939List)?.Cast<object>(), d.PIDCompositesList, d.PIDGaugeList, d.PIDDashboardRequestList, d.Notes });

        [Fact]
        public void DashboardDocumentsKeepTheirRowsThroughSaveAndOpen()
        {
            var j1939Library = J1939Library();
            var gaugeLibrary = new PID_DashboardConfigurator(DocType.GaugeLibrary, null);
            gaugeLibrary.PIDGaugeList.Add(Gauge());

            using (var dir = new TempDir())
                foreach (var (document, kind, isJ1939) in new[] { (UdsProject(), DocType.DashboardConfigurator, (bool?)false),
                                                                  (j1939Library, DocType.PIDsLibrary, true), (gaugeLibrary, DocType.GaugeLibrary, null) })
                {
                    document.Save(dir.File("doc"), Encoding.UTF8, out bool serializationException);
                    var opened = PID_DashboardConfigurator.Open(dir.File("doc"), Encoding.UTF8, out bool deserializationException);

                    Assert.False(serializationException || deserializationException || document.IsNew || opened.IsNew);
                    Assert.Equal(kind, opened.DocumentType);
                    Assert.Equal(isJ1939, opened.IsJ1939);
                    Assert.Equal(Rows(document), Rows(opened));
                }
        }

        [Fact]
        public void DashboardProjectExportsAsElroLinScript()
        {
            var dc = UdsProject();
            // As before every export, the options come back from their grid.
            var grid = new DataGridView { AllowUserToAddRows = false };
            dc.PIDOptionList.ColumnsAddToDataGridView(grid);
            dc.PIDOptionList.RowsAddToDataGridView(grid);
            dc.PIDOptionList.UpdateFromDataGridView(grid);

            using (var dir = new TempDir())
            {
                dc.DashboardConfiguratorFileExport(dir.File("out.sds"), Encoding.GetEncoding(1252), "BriveRa", "1.2", out string temp);

                // WriteLine ends lines with the platform's newline, the composed blocks with CR LF.
                string text = File.ReadAllText(dir.File("out.sds")).Replace("\r\n", "\n");
                Assert.Null(temp);
                Assert.Equal(new[] { dir.File("out.sds") }, Directory.GetFiles(dir.Path));
                Assert.StartsWith("-- Dashboard Configurator Script ---", text);
                Assert.Contains("-- BriveRa - Version: 1.2\n", text);
                Assert.Contains("--[[ Engine ]]\n", text);
                Assert.Contains("pid.pidSetDelay(25)\n", text);
                Assert.Contains("--[[ rpm ]]\nPR_0001 = {\n\t\tRemoteID = 0x000007E0,\n\t\tLocalID = 0x000007E8,\n\t\tSID = 0x22,\n\t\tDID = 0xF40D,\n" +
                                "\t\tStart = 3,\n\t\tLength = -2, --[[ Little Endian ]]\n\t\tOffset = 0,\n\t\tScale = 0.25\n}\n", text);
                Assert.Contains("PR_0002 = {\tSensorID = \"Temp\"\t}\nPR_0003 = 2\n", text);
                Assert.Contains("PC_0001 = pid.pidBegin(PR_0001)\npid.pidMul(PC_0001, PR_0003)\n", text);
                Assert.Contains("GC_0001 = {\n\t\tDesc = \"Engine\",\n\t\tUnits = \"rpm\",\n\t\tDigitVal = 0,\n\t\tValMin = 0,\n\t\tValMax = 8000,\n" +
                                "\t\tDecNumb = 0,\n\t\tZoneAColorID = \"Green\",\n\t\tZoneBColorID = \"Yellow\",\n\t\tZoneCColorID = \"Red\",\n\t\tZoneBstart = 5000,\n" +
                                "\t\tZoneCstart = nil,\n\t\tAlarmMin = nil,\n\t\tAlarmMinOn = 0,\n\t\tAlarmMax = 7000,\n\t\tAlarmMaxOn = 1,\n\t\tWeight = 1\n}\n", text);
                Assert.Contains("pid.request(\n\t{GaugeID = 1, gConf = GC_0001, pConf = PC_0001}\n)\n", text);
                Assert.EndsWith("-- End of file -----------------------------------------------------------------\n", text);
            }
        }

        [Fact]
        public void SettingsSaveAndLoadKeepTheControllerSerialEncryptedOnDisk()
        {
            const string serial = "0123ABCD-4567EF01-89ABCDEF-00000001";
            using (var app = new App())   // the loaded window position is checked against Program.MainForm's screen
            using (var dir = new TempDir())
            {
                var settings = new BriveRaSettings(Globals.IsPortable);
                settings.CompilerSettings.ControllerSN = serial;
                settings.CANLogParserSettings.CANLogParserOption = (CANL_Option)new CANL_OptionList()[4];
                settings.DevelopmentSettings.ZoomPercentage = 120;
                settings.DashboardConfiguratorSettings.FindAndReplaceSettings.FindReplaceArea = FindReplaceSettings.SearchArea.OnlyCurrentTable;
                settings.DashboardConfiguratorSettings.LastGaugesLibraryPath = dir.File("gauges.glib");
                settings.MainFormDialogSettings = new DialogSettings(new Point(30, 40), new Size(900, 700), DialogSettings.DialogWindowState.Maximized);

                BriveRaSettings.Save(settings, dir.File("s.cfg"), out bool serializationException);
                string file = File.ReadAllText(dir.File("s.cfg"));
                var loaded = BriveRaSettings.Load(dir.File("s.cfg"), out bool deserializationException);

                Assert.False(serializationException || deserializationException);
                Assert.Equal(serial, settings.CompilerSettings.ControllerSN);
                string stored = JsonDocument.Parse(file).RootElement.GetProperty("CompilerSettings").GetProperty("ControllerSN").GetString();
                Assert.NotEmpty(Convert.FromBase64String(stored));
                Assert.DoesNotContain("ABCD", file);
                Assert.Equal(SerializationTools.SerializeClass(settings, typeof(BriveRaSettings)), SerializationTools.SerializeClass(loaded, typeof(BriveRaSettings)));
                Assert.Equal("ASC With Padding", Option.GetOptionFromListByValue(new CANL_OptionList().ToList(), (JsonElement)loaded.CANLogParserSettings.CANLogParserOption.Value).Name);
            }
        }

        [Theory]
        [InlineData(CANL_OptionList.OPTION_INDEX_CSV_WITHOUT_PADDING, "00000000;0.50000000;00000123;D;3;11;22;33;;;;;; \r\n")]
        [InlineData(CANL_OptionList.OPTION_INDEX_CSV_WITH_PADDING, "00000000;0.50000000;00000123;D;3;11;22;33;FF;FF;FF;FF;FF; \r\n")]
        [InlineData(CANL_OptionList.OPTION_INDEX_ASC_WITHOUT_PADDING, "base hex  timestamps absolute\n00.50000 1 123 Rx d 3 11 22 33\r\n")]
        [InlineData(CANL_OptionList.OPTION_INDEX_ASC_WITH_PADDING, "base hex  timestamps absolute\n00.50000 1 123 Rx d 3 11 22 33 FF FF FF FF FF\r\n")]
        [InlineData(5u, "")]
        public void CanLogOptionsSelectTheFormatTheyAreNamedFor(uint option, string expected)
        {
            using (var dir = new TempDir())
            {
                File.WriteAllBytes(dir.File("in.log"), BitConverter.GetBytes(1u).Concat(Entry(48000000, 0x123, 3 << 16, 0x11, 0x22, 0x33)).ToArray());
                new CANL_LogParser(dir.File("in.log")).Parse(dir.File("out.plog"), option);
                Assert.Equal(expected, File.ReadAllText(dir.File("out.plog")));
            }
        }

        [Fact]
        public void CanLogTooShortForItsVersionIsReportedAsASourceError()
        {
            using (var dir = new TempDir())
            {
                File.WriteAllBytes(dir.File("in.log"), new byte[] { 1, 0 });
                var messages = new List<string>();

                new CANL_LogParser(dir.File("in.log")).Parse(dir.File("out.plog"), CANL_OptionList.OPTION_INDEX_TEXT, (text, clear) => messages.Add(text));

                Assert.StartsWith("Source file error: ", messages.Last());
                Assert.False(File.Exists(dir.File("out.plog")));
            }
        }

        const string Rejected = "(rejected)";

        static object Row(string table)
        {
            switch (table)
            {
                case "UDS": return new PID_RequestUDS(1);
                case "J1939": return new PID_RequestJ1939(1);
                case "Composite": return new PID_Composite(new List<string> { "", "PR_0001" }, 1);
                case "Gauge": return new PID_Gauge(1);
                case "Dashboard": return new PID_PIDGaugeAssociation(new List<string> { "", "GC_0001" }, new List<string> { "", "PC_0001" }, 1);
                default: return new Option(table, null, null);
            }
        }

        [Theory]
        [InlineData("UDS", "Key", "PR_7", "PR_0007")]
        [InlineData("UDS", "Key", "PR_x", Rejected)]
        [InlineData("UDS", "Key", "PC_0001", Rejected)]
        [InlineData("Composite", "Key", "PC_12", "PC_0012")]
        [InlineData("Gauge", "Key", "GC_42", "GC_0042")]
        [InlineData("Gauge", "Key", "", Rejected)]
        [InlineData("UDS", "RemoteID", 0x1FFFFFFFu, 0x1FFFFFFFu)]
        [InlineData("UDS", "RemoteID", 0x20000000u, Rejected)]
        [InlineData("UDS", "Length", (ushort)4, (ushort)4)]
        [InlineData("UDS", "Length", (ushort)3, Rejected)]
        [InlineData("UDS", "Source", "{ECU}", "ECU")]
        [InlineData("J1939", "Source", "Temp", Rejected)]
        [InlineData("J1939", "Length", (ushort)1785, (ushort)1785)]
        [InlineData("J1939", "Length", (ushort)1786, Rejected)]
        [InlineData("Composite", "PRKey1", "PR_1", "PR_0001")]
        [InlineData("Composite", "PRKey2", "PR_0002", Rejected)]
        [InlineData("Composite", "Operation2", "%", Rejected)]
        [InlineData("Gauge", "Units", "kilopascal abs", "kilopascal a")]
        [InlineData("Gauge", "ZoneCColorID", "Pink", Rejected)]
        [InlineData("Gauge", "DecNumb", (byte)4, (byte)4)]
        [InlineData("Gauge", "DecNumb", (byte)5, Rejected)]
        [InlineData("Gauge", "Weight", 0.0001f, 0.0001f)]
        [InlineData("Gauge", "Weight", 0f, Rejected)]
        [InlineData("Gauge", "Weight", 1.01f, Rejected)]
        [InlineData("Dashboard", "Key", (ushort)6, (ushort)6)]
        [InlineData("Dashboard", "Key", (ushort)0, Rejected)]
        [InlineData("Dashboard", "Key", (ushort)7, Rejected)]
        [InlineData("Dashboard", "GaugeConfigurationKey", "GC_1", "GC_0001")]
        [InlineData("Dashboard", "PIDCompositeKey", "PC_0002", Rejected)]
        [InlineData("Request Delay", "Value", "25", 25u)]
        [InlineData("Request Delay", "Value", null, Rejected)]
        [InlineData("ElroLin Address", "Value", null, null)]
        [InlineData("ElroLin Address", "Value", "0xFE", (byte)254)]
        [InlineData("ElroLin Address", "Value", "256", Rejected)]
        [InlineData("ElroLin Address", "Value", "0x0x1", Rejected)]
        [InlineData("ElroLin Name", "Value", "0x0102030405060708", 0x0102030405060708ul)]
        [InlineData("ElroLin Name", "Value", 5u, Rejected)]
        public void RowSettersCheckAndNormaliseTheirValues(string table, string property, object value, object stored)
        {
            object row = Row(table);
            PropertyInfo p = row.GetType().GetProperty(property);
            Exception error = Record.Exception(() => { try { p.SetValue(row, value); } catch (TargetInvocationException e) { throw e.InnerException; } });
            if (Rejected.Equals(stored))
                Assert.IsType<ValueException>(error);
            else
                Assert.Equal(stored, error == null ? p.GetValue(row) : error);
        }

        [Fact]
        public void RequestKeysNumberNewRowsAfterTheHighestKeyAndStopPastTheTableSize()
        {
            var list = new PID_DashboardConfigurator(DocType.PIDsLibrary, false).PIDRequestUDSList;
            var grid = new DataGridView();
            list.ColumnsAddToDataGridView(grid);
            grid.Rows.Add("PR_0007");
            grid.Rows.Add("Engine");

            list.UpdateKeysAndLastKeyNumber(grid);

            Assert.Equal(new[] { "", "PR_0007", "Engine" }, list.Keys);
            Assert.Equal(8, list.LastKeyNumber);
            Assert.Equal("PR_4097", new PID_RequestUDS(4097).Key);
            Assert.Throws<KeyOutOfRangeException>(() => new PID_RequestUDS(4098));
        }

        [Fact]
        public void SavedOptionsAreLaidOverTheDefaultsByNameAndLookedUpByValue()
        {
            var j1939 = new PID_OptionList();
            j1939.InitializeList(true);
            var uds = new PID_OptionList();
            uds.InitializeList(false);

            j1939.SetOption("elrolin address", JsonDocument.Parse("37").RootElement, "unit 1");
            j1939.SetOption("Unknown", JsonDocument.Parse("1").RootElement, null);

            Assert.Equal(new object[] { "ElroLin Address", (byte)37, "unit 1", "ElroLin Name", ulong.MaxValue, null },
                         j1939.SelectMany(o => new[] { o.Name, o.Value, o.Notes }));
            Assert.Equal(new object[] { "Request Delay", 0u }, uds.SelectMany(o => new[] { o.Name, o.Value }));
            Assert.Throws<ValueException>(() => uds.SetOption("Request Delay", null, null));
            Assert.Equal("Controller S.N. Locked", Option.GetOptionFromListByValue(new CMP_OptionList().ToList(), JsonDocument.Parse("1").RootElement).Name);
            Assert.Equal("LUA Binary", Option.GetOptionFromListByValue(new CMP_OptionList().ToList(), JsonDocument.Parse("9").RootElement).Name);
        }

        [Fact]
        public void OldDocumentsOpenWithTheirDeprecatedNamesAndValuesMoved()
        {
            using (var dir = new TempDir())
            {
                File.WriteAllText(dir.File("old.udp"), "{\"Version\": 3, \"PIDRequestList\": [{\"Key\": \"PR_0001\", \"Source\": \"{ECU}\"}, {\"Key\": \"PR_0002\", \"Source\": \"<Disabled>\"}]," +
                    "\"PIDCompositesList\": [{\"Key\": \"PC_0001\", \"PRKey1\": \"PR_0002\"}], \"PIDGaugeList\": [{\"Key\": \"GC_0001\"}]," +
                    "\"PIDDashboardRequestList\": [{\"GaugeIndex\": 2, \"GaugeConfigurationKey\": \"GC_0001\", \"PIDCompositeKey\": \"PC_0001\"}]," +
                    "\"PIDOptionList\": [{\"Name\": \"Request Delay\", \"Value\": 40}]}");

                var dc = PID_DashboardConfigurator.Open(dir.File("old.udp"), Encoding.UTF8, out _);

                Assert.Equal(DocType.DashboardConfigurator, dc.DocumentType);
                Assert.Null(dc.PIDRequestList);
                Assert.Equal(new[] { "ECU", "" }, dc.PIDRequestUDSList.Select(r => ((PID_RequestUDS)r).Source));
                Assert.Equal((ushort)2, dc.PIDDashboardRequestList[0].Key);
                Assert.Null(dc.PIDDashboardRequestList[0].GaugeIndex);
                Assert.Equal(40u, dc.PIDOptionList[0].Value);
            }
        }

        [Fact]
        public void ExportStopsAtTheFirstMissingValueAndLeavesThePreviousScript()
        {
            var dc = UdsProject();
            dc.PIDRequestUDSList[0] = new PID_RequestUDS("PR_0001", "ECU", 0x7E0, 0x7E8, 0x22, null, 3, 2, true, 0f, 0.25f, "rpm");
            dc.PIDOptionList[0] = new PID_Option("Request Delay", 25u, typeof(uint));
            using (var dir = new TempDir())
            {
                File.WriteAllText(dir.File("out.sds"), "previous");
                string temp = null;

                var error = Assert.Throws<ExportException>(() => dc.DashboardConfiguratorFileExport(dir.File("out.sds"), Encoding.UTF8, "BriveRa", "1.2", out temp));

                Assert.Equal("No valid value in table 'PID Requests (1)',\r\n    row 1, column 'DID'!", error.Message);
                Assert.Equal("previous", File.ReadAllText(dir.File("out.sds")));
                Assert.Equal(dir.File("out.temp"), temp);
            }
        }

        sealed class GridContext : ITypeDescriptorContext
        {
            public PropertyDescriptor PropertyDescriptor { get; set; }
            public IContainer Container => null;
            public object Instance => null;
            public void OnComponentChanged() { }
            public bool OnComponentChanging() => true;
            public object GetService(Type serviceType) => null;
        }

        [Theory]
        [InlineData("1000", 300)]
        [InlineData("10", 50)]
        [InlineData("125", 130)]
        [InlineData("abc", null)]
        public void ZoomTypedInTheSettingsGridIsKeptInItsRangeAndStep(string typed, int? expected)
        {
            var development = new DevelopmentSettings(Globals.IsPortable);
            PropertyDescriptor zoom = TypeDescriptor.GetProperties(development)["ZoomPercentage"];
            var context = new GridContext { PropertyDescriptor = zoom };

            if (expected == null)
                Assert.Equal("Valid range is 50 to 300.", Assert.ThrowsAny<Exception>(() => zoom.Converter.ConvertFrom(context, null, typed)).Message);
            else
            {
                zoom.SetValue(development, zoom.Converter.ConvertFrom(context, null, typed));
                Assert.Equal(expected, development.ZoomPercentage);
            }
        }

        [Fact]
        public void SavedWindowPlacesOffTheScreenOrTooLargeFallBackToTheDefault()
        {
            using (new App())   // the screen is the one of Program.MainForm
            {
                var visible = new DialogSettings(new Point(10, 20), new Size(400, 300), DialogSettings.DialogWindowState.Maximized);
                Assert.Same(visible, DialogSettings.GetVisibleDialogSettings(visible, 320, 200, DialogSettings.DialogWindowState.Normal));
                foreach (var (location, size) in new[] { (new Point(-5000, 20), new Size(400, 300)), (new Point(10, 5000), new Size(400, 300)), (new Point(10, 20), new Size(5000, 300)) })
                {
                    var placed = DialogSettings.GetVisibleDialogSettings(new DialogSettings(location, size, DialogSettings.DialogWindowState.Maximized), 320, 200, DialogSettings.DialogWindowState.Normal);
                    Assert.Equal((new Point(0, 0), new Size(320, 200), DialogSettings.DialogWindowState.Normal), (placed.Location.Value, placed.Size.Value, placed.WindowState.Value));
                }
            }
        }
    }
}
