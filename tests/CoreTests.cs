using System;
using System.Collections.Generic;
using System.ComponentModel;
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

        static PID_Gauge Gauge() => new PID_Gauge(1) { Desc = "Engine", Units = "rpm", ValMin = 0, ValMax = 8000, DecNumb = 0, ZoneAColorID = "Green",
            ZoneBColorID = "Yellow", ZoneCColorID = "Red", ZoneBstart = 5000, AlarmMax = 7000, AlarmMaxOn = true, Weight = 1 };

        /// <summary>Every table row of a document as JSON, each row by its own type.</summary>
        static string Rows(PID_DashboardConfigurator d) => JsonSerializer.Serialize(new object[] {
            ((PID_RequestBaseList)d.PIDRequestUDSList ?? d.PIDRequestJ1939List)?.Cast<object>(), d.PIDCompositesList, d.PIDGaugeList, d.PIDDashboardRequestList, d.Notes });

        [Fact]
        public void DashboardDocumentsKeepTheirRowsThroughSaveAndOpen()
        {
            var j1939Library = new PID_DashboardConfigurator(DocType.PIDsLibrary, true);
            j1939Library.PIDRequestJ1939List.Add(new PID_RequestJ1939("PR_0001", "ECU", 0xFEEE, 0x00, 0, 1, 0xFF, 500, -40f, 1f, true, "coolant"));
            j1939Library.PIDRequestJ1939List.Add(new PID_RequestJ1939("PR_0002", "Constant", null, null, null, null, null, null, null, 1.8f, null, null));
            j1939Library.PIDRequestJ1939List.UpdateKeys();
            j1939Library.PIDCompositesList.Add(new PID_Composite(j1939Library.PIDRequestJ1939List.Keys, 1) { PRKey1 = "PR_0001", Operation1 = "*", PRKey2 = "PR_0002" });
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

                BriveRaSettings.Save(settings, dir.File("s.cfg"), out bool serializationException);
                string file = File.ReadAllText(dir.File("s.cfg"));
                var loaded = BriveRaSettings.Load(dir.File("s.cfg"), out bool deserializationException);

                Assert.False(serializationException || deserializationException);
                Assert.Equal(serial, settings.CompilerSettings.ControllerSN);
                string stored = JsonDocument.Parse(file).RootElement.GetProperty("CompilerSettings").GetProperty("ControllerSN").GetString();
                Assert.NotEmpty(Convert.FromBase64String(stored));
                Assert.DoesNotContain("ABCD", file);
                Assert.Equal(serial, loaded.CompilerSettings.ControllerSN);
                Assert.Equal(120, loaded.DevelopmentSettings.ZoomPercentage);
                Assert.Equal("ASC With Padding", Option.GetOptionFromListByValue(new CANL_OptionList().ToList(), (JsonElement)loaded.CANLogParserSettings.CANLogParserOption.Value).Name);
            }
        }
    }
}
