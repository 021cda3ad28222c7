/*
 * Exercises the core document, log parser, option and settings classes directly, with no panel.
 * Small builders make the inputs: Entry packs one binary CAN log record, UdsProject fills every
 * table of a UDS project whose keys link requests, composites, gauges and dashboard rows, and Row
 * makes an empty row of a named table for the setter theory. Each test builds its own objects, and
 * tests that write files keep them in a TempDir disposed at the end. The constructor sets the
 * culture to en-US before every test, so formatted and parsed numbers match the expected strings.
 */
using System;
using System.Collections.Generic;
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

        /// <summary>
        /// Packs one 20-byte log record: three 32-bit values in the machine's byte order, then the
        /// data padded with zeros to 8 bytes. With three data bytes that is 4 + 4 + 4 + 3 + 5
        /// bytes. More than 8 data bytes makes the padding length negative, and the array
        /// allocation throws.
        /// </summary>
        static byte[] Entry(uint ticks, uint id, uint flags, params byte[] data) =>
            BitConverter.GetBytes(ticks).Concat(BitConverter.GetBytes(id)).Concat(BitConverter.GetBytes(flags)).Concat(data).Concat(new byte[8 - data.Length]).ToArray();

        /// <summary>A UDS project with rows in each table, as the grids hand them to the document.</summary>
        static PID_DashboardConfigurator UdsProject()
        {
            // The project is built in dependency order. Each table's keys are refreshed with
            // UpdateKeys before the next table's rows are made from that key list, because the
            // composite and association constructors take the Keys of the tables they point into.
            var dc = new PID_DashboardConfigurator(DocType.DashboardConfigurator, false) { Notes = "Engine" };
            // The first request has every column set; the export test replaces it with a copy
            // whose sixth argument is null.
            dc.PIDRequestUDSList.Add(new PID_RequestUDS("PR_0001", "ECU", 0x7E0, 0x7E8, 0x22, 0xF40D, 3, 2, true, 0f, 0.25f, "rpm"));
            // A request with every value null, kept in the table by its key and description alone.
            dc.PIDRequestUDSList.Add(new PID_RequestUDS("PR_0002", "Temp", null, null, null, null, null, null, null, null, null, null));
            // Only the eleventh argument is set here, to 2f; the composite below multiplies
            // PR_0001 by this row.
            dc.PIDRequestUDSList.Add(new PID_RequestUDS("PR_0003", "Constant", null, null, null, null, null, null, null, null, 2f, null));
            dc.PIDRequestUDSList.UpdateKeys();
            // Refers by key to the first and third requests; those keys are in
            // PIDRequestUDSList.Keys only because of the UpdateKeys just above.
            dc.PIDCompositesList.Add(new PID_Composite(dc.PIDRequestUDSList.Keys, 1) { PRKey1 = "PR_0001", Operation1 = "*", PRKey2 = "PR_0003" });
            dc.PIDCompositesList.UpdateKeys();
            dc.PIDGaugeList.Add(Gauge());
            dc.PIDGaugeList.UpdateKeys();
            // The dashboard row links gauge GC_0001 to composite PC_0001, the keys their tables
            // gave to their first rows.
            dc.PIDDashboardRequestList.Add(new PID_PIDGaugeAssociation(dc.PIDGaugeList.Keys, dc.PIDCompositesList.Keys, 1) { GaugeConfigurationKey = "GC_0001", PIDCompositeKey = "PC_0001" });
            // Sets the first option's value; the export test swaps this entry for a new "Request
            // Delay" option with the same value.
            dc.PIDOptionList[0].Value = 25u;
            return dc;
        }

        /// <summary>
        /// A gauge over 0 to 8000 with three coloured zones, zone B starting at 5000, an enabled
        /// maximum alarm at 7000 and weight 1.
        /// </summary>
        static PID_Gauge Gauge() => new PID_Gauge(1) { Desc = "Engine", Units = "rpm", ValMin = 0, ValMax = 8000, DecNumb = 0, ZoneAColorID = "Green",
            ZoneBColorID = "Yellow", ZoneCColorID = "Red", ZoneBstart = 5000, AlarmMax = 7000, AlarmMaxOn = true, Weight = 1 };

        /// <summary>
        /// Writes a log made of a 32-bit 1 followed by one record, parses it with the given option
        /// and compares the whole output text with the expected string.
        /// </summary>
        [Theory]
        [InlineData(5u, "")]
        public void CanLogOptionsSelectTheFormatTheyAreNamedFor(uint option, string expected)
        {
            using (var dir = new TempDir())
            {
                // A single record with 48000000 ticks, identifier 0x123, flags 3 << 16 (196608)
                // and three data bytes.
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
                // Two bytes, fewer than the four-byte leading value that the other log test
                // writes.
                File.WriteAllBytes(dir.File("in.log"), new byte[] { 1, 0 });
                var messages = new List<string>();

                // The callback collects each message the parser reports; its second argument is
                // ignored here.
                new CANL_LogParser(dir.File("in.log")).Parse(dir.File("out.plog"), CANL_OptionList.OPTION_INDEX_TEXT, (text, clear) => messages.Add(text));

                Assert.StartsWith("Source file error: ", messages.Last());
                // A source error leaves no output file behind.
                Assert.False(File.Exists(dir.File("out.plog")));
            }
        }

        /// <summary>
        /// Expected value marking a theory row whose setter must throw ValueException.
        /// </summary>
        const string Rejected = "(rejected)";

        /// <summary>
        /// Builds an empty row for the named table. The key lists given to the composite and
        /// dashboard rows start with an empty entry, as the tables' own Keys lists do. Any other
        /// name makes an Option with that name and no value or type. The theory's option rows
        /// differ only in that name, yet they convert values to different types.
        /// </summary>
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

        /// <summary>
        /// Each row sets one property by reflection and expects either the stored value or a
        /// rejection. "PR_7" is padded to "PR_0007", and a key of another table is refused.
        /// RemoteID accepts up to 0x1FFFFFFF. UDS Length refuses 3, and J1939 Length stops at 1785.
        /// "{ECU}" loses its braces. Units is cut to 12 characters, so "kilopascal abs" keeps
        /// "kilopascal a". DecNumb stops at 4, and Weight must be above 0. "0xFE" becomes byte 254,
        /// while "256" is out of byte range.
        /// </summary>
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
        [InlineData("Dashboard", "Key", (ushort)6, (ushort)6)]
        [InlineData("Dashboard", "Key", (ushort)0, Rejected)]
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
            // PropertyInfo.SetValue wraps an exception thrown by the setter in
            // TargetInvocationException; unwrapping it lets the assertion see the setter's own
            // exception type.
            Exception error = Record.Exception(() => { try { p.SetValue(row, value); } catch (TargetInvocationException e) { throw e.InnerException; } });
            if (Rejected.Equals(stored))
                Assert.IsType<ValueException>(error);
            else
                Assert.Equal(stored, error == null ? p.GetValue(row) : error);
        }

        [Fact]
        public void RequestKeysNumberNewRowsAfterTheHighestKeyAndStopPastTheTableSize()
        {
            // The list comes from a new PIDs library document and is bound to a fresh grid whose
            // columns it adds itself.
            var list = new PID_DashboardConfigurator(DocType.PIDsLibrary, false).PIDRequestUDSList;
            var grid = new DataGridView();
            list.ColumnsAddToDataGridView(grid);
            grid.Rows.Add("PR_0007");
            // A row whose key cell holds text with no number in it.
            grid.Rows.Add("Engine");

            // Reads the keys back from the grid. Keys starts with an empty entry, and "Engine" is
            // kept as typed. LastKeyNumber is one past the highest number found, 7 + 1 = 8, so the
            // text key does not count.
            list.UpdateKeysAndLastKeyNumber(grid);

            Assert.Equal(new[] { "", "PR_0007", "Engine" }, list.Keys);
            Assert.Equal(8, list.LastKeyNumber);
            // 4097 is the highest key number a request accepts; 4098 throws
            // KeyOutOfRangeException.
            Assert.Equal("PR_4097", new PID_RequestUDS(4097).Key);
            Assert.Throws<KeyOutOfRangeException>(() => new PID_RequestUDS(4098));
        }

        [Fact]
        public void SavedOptionsAreLaidOverTheDefaultsByNameAndLookedUpByValue()
        {
            // true gives the J1939 option set, ElroLin Address and ElroLin Name; false gives the
            // UDS set, which holds only Request Delay.
            var j1939 = new PID_OptionList();
            j1939.InitializeList(true);
            var uds = new PID_OptionList();
            uds.InitializeList(false);

            // The name matches regardless of case, and the saved value and notes are laid over the
            // default entry. The unknown name on the next line is dropped and adds no entry.
            j1939.SetOption("elrolin address", JsonDocument.Parse("37").RootElement, "unit 1");
            j1939.SetOption("Unknown", JsonDocument.Parse("1").RootElement, null);

            // ElroLin Name keeps its default ulong.MaxValue and null notes, and Request Delay
            // keeps its default 0u.
            Assert.Equal(new object[] { "ElroLin Address", (byte)37, "unit 1", "ElroLin Name", ulong.MaxValue, null },
                         j1939.SelectMany(o => new[] { o.Name, o.Value, o.Notes }));
            Assert.Equal(new object[] { "Request Delay", 0u }, uds.SelectMany(o => new[] { o.Name, o.Value }));
            // A null value is refused for Request Delay, unlike the null that the setter theory
            // accepts for ElroLin Address.
            Assert.Throws<ValueException>(() => uds.SetOption("Request Delay", null, null));
            // Lookup by value on the CMP option list: 1 finds "Controller S.N. Locked", and 9
            // finds "LUA Binary".
            Assert.Equal("Controller S.N. Locked", Option.GetOptionFromListByValue(new CMP_OptionList().ToList(), JsonDocument.Parse("1").RootElement).Name);
            Assert.Equal("LUA Binary", Option.GetOptionFromListByValue(new CMP_OptionList().ToList(), JsonDocument.Parse("9").RootElement).Name);
        }

        [Fact]
        public void OldDocumentsOpenWithTheirDeprecatedNamesAndValuesMoved()
        {
            using (var dir = new TempDir())
            {
                // A version 3 document with the deprecated PIDRequestList name, placeholder
                // sources "{ECU}" and "<Disabled>", a dashboard row carrying GaugeIndex instead of
                // Key, and a saved Request Delay of 40.
                File.WriteAllText(dir.File("old.udp"), "{\"Version\": 3, \"PIDRequestList\": [{\"Key\": \"PR_0001\", \"Source\": \"{ECU}\"}, {\"Key\": \"PR_0002\", \"Source\": \"<Disabled>\"}]," +
                    "\"PIDCompositesList\": [{\"Key\": \"PC_0001\", \"PRKey1\": \"PR_0002\"}], \"PIDGaugeList\": [{\"Key\": \"GC_0001\"}]," +
                    "\"PIDDashboardRequestList\": [{\"GaugeIndex\": 2, \"GaugeConfigurationKey\": \"GC_0001\", \"PIDCompositeKey\": \"PC_0001\"}]," +
                    "\"PIDOptionList\": [{\"Name\": \"Request Delay\", \"Value\": 40}]}");

                var dc = PID_DashboardConfigurator.Open(dir.File("old.udp"), Encoding.UTF8, out _);

                Assert.Equal(DocType.DashboardConfigurator, dc.DocumentType);
                // Open moves the deprecated list's rows into PIDRequestUDSList and leaves the old
                // property null.
                Assert.Null(dc.PIDRequestList);
                // "{ECU}" loses its braces, and "<Disabled>" becomes an empty source.
                Assert.Equal(new[] { "ECU", "" }, dc.PIDRequestUDSList.Select(r => ((PID_RequestUDS)r).Source));
                // GaugeIndex 2 is moved into Key, and GaugeIndex is then cleared.
                Assert.Equal((ushort)2, dc.PIDDashboardRequestList[0].Key);
                Assert.Null(dc.PIDDashboardRequestList[0].GaugeIndex);
                // The JSON number 40 is stored as a uint, the type of the Request Delay option.
                Assert.Equal(40u, dc.PIDOptionList[0].Value);
            }
        }

        [Fact]
        public void ExportStopsAtTheFirstMissingValueAndLeavesThePreviousScript()
        {
            var dc = UdsProject();
            // The same first request as in UdsProject, but with the sixth argument, the DID
            // column, set to null.
            dc.PIDRequestUDSList[0] = new PID_RequestUDS("PR_0001", "ECU", 0x7E0, 0x7E8, 0x22, null, 3, 2, true, 0f, 0.25f, "rpm");
            dc.PIDOptionList[0] = new PID_Option("Request Delay", 25u, typeof(uint));
            using (var dir = new TempDir())
            {
                File.WriteAllText(dir.File("out.sds"), "previous");
                string temp = null;

                // The export writes to a temporary file first, and on the missing DID it throws
                // before the target is replaced.
                var error = Assert.Throws<ExportException>(() => dc.DashboardConfiguratorFileExport(dir.File("out.sds"), Encoding.UTF8, "BriveRa", "1.2", out temp));

                // The message names the table, the one-based row and the column title, on two
                // lines joined by CRLF and four spaces.
                Assert.Equal("No valid value in table 'PID Requests (1)',\r\n    row 1, column 'DID'!", error.Message);
                Assert.Equal("previous", File.ReadAllText(dir.File("out.sds")));
                // The temporary path is the target's path with the extension .temp, and it comes
                // back through the out parameter even when the export throws.
                Assert.Equal(dir.File("out.temp"), temp);
            }
        }

        [Fact]
        public void SavedWindowPlacesOffTheScreenOrTooLargeFallBackToTheDefault()
        {
            // App starts the program, so the screen bounds that GetVisibleDialogSettings checks
            // against exist.
            using (new App())   // the screen is the one of Program.MainForm
            {
                var visible = new DialogSettings(new Point(10, 20), new Size(400, 300), DialogSettings.DialogWindowState.Maximized);
                // A saved place that lies within the screen is returned as the same object,
                // maximized state included.
                Assert.Same(visible, DialogSettings.GetVisibleDialogSettings(visible, 320, 200, DialogSettings.DialogWindowState.Normal));
                // Three places that fail the check: far off to the left, far below, and wider than
                // the screen.
                foreach (var (location, size) in new[] { (new Point(-5000, 20), new Size(400, 300)), (new Point(10, 5000), new Size(400, 300)), (new Point(10, 20), new Size(5000, 300)) })
                {
                    var placed = DialogSettings.GetVisibleDialogSettings(new DialogSettings(location, size, DialogSettings.DialogWindowState.Maximized), 320, 200, DialogSettings.DialogWindowState.Normal);
                    // Each one falls back to the defaults for every part: location (0, 0), the
                    // given size of 320 x 200 and the given state Normal, not only for the part
                    // that was off the screen.
                    Assert.Equal((new Point(0, 0), new Size(320, 200), DialogSettings.DialogWindowState.Normal), (placed.Location.Value, placed.Size.Value, placed.WindowState.Value));
                }
            }
        }
    }
}
