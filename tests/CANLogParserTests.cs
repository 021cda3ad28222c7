/*
 * Builds small binary CAN logs with known entries and runs them through the CAN log parser panel,
 * checking the text it writes in each of its five output formats and that Abort stops a long parse
 * early. Entry writes the fixed-size records; each test writes the log, points the panel at a
 * source and destination file, and then starts the export. The first test checks the panel's
 * status text, its progress bar and the exact output file. The second test drives the Export/Abort
 * button while the parse runs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace BriveRa.Tests
{
    public class CANLogParserTests
    {
        /// <summary>
        /// Writes one log record: tick count, identifier and flags as little-endian uints, then the
        /// data bytes padded with zeros to eight bytes. Every record is therefore 20 bytes long,
        /// whatever its DLC.
        /// </summary>
        static void Entry(BinaryWriter w, uint ticks, uint id, uint flags, params byte[] data)
        {
            w.Write(ticks); w.Write(id); w.Write(flags); w.Write(data); w.Write(new byte[8 - data.Length]);
        }

        [Fact]
        public void ParsesADataFrameARemoteFrameADataLossMarkerAndSkipsAnEntryWithDlcAbove8InEachFormatFromALogHeldOpen()
        {
            using (var dir = new TempDir())
            using (var app = new App())
            {
                using (var w = new BinaryWriter(File.Create(dir.File("bus.log"))))
                {
                    // The leading uint is the log version, echoed by the panel as "Log version:
                    // 1".
                    w.Write(1u);
                    // Ticks 48000000 appear as t:0.50000000 in every format, so 96000000 ticks
                    // make one second. The flags give DLC 3, so only the first three bytes are
                    // printed, even though eight were written.
                    Entry(w, 48000000, 0x123, 0x00030000, 0x11, 0x22, 0x33, 0x44, 0x55, 0x66, 0x77, 0x88);
                    // These flags give a remote frame ("R" or "r") with DLC 2, and no data bytes
                    // are printed for it.
                    Entry(w, 96000000, 0x456, 0x40020000);
                    // The flags give DLC 9 here, and the expected text has no record numbered
                    // 00000002: the entry is skipped, but the numbering still counts it.
                    Entry(w, 120000000, 0x789, 0x00090000, 1, 2, 3, 4, 5, 6, 7, 8);
                    // Identifier 0xFFFFFFFF is printed with the data loss warning in the first
                    // three formats, while the last two formats print it as a plain data frame.
                    Entry(w, 144000000, 0xFFFFFFFF, 0x00080000, 1, 2, 3, 4, 5, 6, 7, 8);
                }
                // Formats 1 and 2 differ only in how they fill the unused bytes of a short frame
                // (empty fields or FF), and formats 3 and 4 differ in the same way. The header
                // line ends in "\n", and every record line ends in "\r\n".
                string[] expected =
                {
                    "00000000) t:0.50000000 +  0x00000123 - D - 3 - 11 22 33                \r\n00000001) t:1.00000000 +  0x00000456 - R - 2 - \r\n00000003) t:1.50000000 +  0xFFFFFFFF - D - 8 - 01 02 03 04 05 06 07 08 *** BEWARE! [Data loss marker] ***\r\n",
                    "00000000;0.50000000;00000123;D;3;11;22;33;;;;;; \r\n00000001;1.00000000;00000456;R;2; \r\n00000003;1.50000000;FFFFFFFF;D;8;01;02;03;04;05;06;07;08; *** BEWARE! [Data loss marker] ***\r\n",
                    "00000000;0.50000000;00000123;D;3;11;22;33;FF;FF;FF;FF;FF; \r\n00000001;1.00000000;00000456;R;2; \r\n00000003;1.50000000;FFFFFFFF;D;8;01;02;03;04;05;06;07;08; *** BEWARE! [Data loss marker] ***\r\n",
                    "base hex  timestamps absolute\n00.50000 1 123 Rx d 3 11 22 33\r\n01.00000 1 456 Rx r 2\r\n01.50000 1 FFFFFFFF Rx d 8 01 02 03 04 05 06 07 08\r\n",
                    "base hex  timestamps absolute\n00.50000 1 123 Rx d 3 11 22 33 FF FF FF FF FF\r\n01.00000 1 456 Rx r 2\r\n01.50000 1 FFFFFFFF Rx d 8 01 02 03 04 05 06 07 08\r\n",
                };

                var panel = Panel.Open(app, "fppCANLogParser", 4);
                // The log stays open in another reader, as a viewer keeps it, while it is parsed.
                using (File.Open(dir.File("bus.log"), FileMode.Open, FileAccess.Read, FileShare.Read))
                for (int option = 0; option < expected.Length; option++)
                {
                    // The option is chosen before the file names on each pass, so every format
                    // writes to its own destination file.
                    panel.SelectedOption = panel.OptionsList[option];
                    panel.FullFileNameSource = dir.File("bus.log");
                    panel.FullFileNameDestination = dir.File($"bus{option}.plog");
                    string output = Panel.Export(panel);
                    Assert.StartsWith("Process start...\r\nLog version: 1\r\nEntries quantity: 4\r\nProcess finished without errors\r\nLasted: ", output);
                    // The progress bar runs from 0 to 1000, so 1000 means the whole log was read.
                    Assert.Equal(1000, panel.ExportProgressBar.Value);
                    Assert.Equal(expected[option], File.ReadAllText(dir.File($"bus{option}.plog")));
                }
            }
        }

        [Fact]
        public void AbortStopsALongParseAtTheEntryReached()
        {
            // The log is large enough that the parse is still running when Abort is clicked.
            const int entries = 200000;
            using (var dir = new TempDir())
            using (var app = new App())
            {
                using (var w = new BinaryWriter(File.Create(dir.File("long.log"))))
                {
                    // This log is version 2. Each record has DLC 1 and a tick count equal to its
                    // index.
                    w.Write(2u);
                    for (uint i = 0; i < entries; i++)
                        Entry(w, i, 0x100, 0x00010000, 0xAA);
                }
                var panel = Panel.Open(app, "fppCANLogParser", 4);
                panel.SelectedOption = panel.OptionsList[0];
                panel.FullFileNameSource = dir.File("long.log");
                panel.FullFileNameDestination = dir.File("long.plog");
                var button = (Button)Panel.Control(panel, "btnExportAbort");

                // The same button starts the export, and while the export runs it is the Abort
                // button.
                button.PerformClick();
                // Each new progress value waits for the window, so the parse cannot finish before Abort is clicked.
                for (int i = 0; i < 1000 && panel.ExportProgressBar.Value == 0; i++) App.Pump(1);
                int reached = panel.ExportProgressBar.Value;
                // A value strictly between 0 and 1000 shows that the parse has started and has not
                // finished.
                Assert.InRange(reached, 1, 999);
                button.PerformClick();
                // The button text goes back to "&Export" once the parse has stopped. The wait is
                // at most 1200 × 25 ms, which is 30 s.
                for (int i = 0; i < 1200 && button.Text != "&Export"; i++) App.Pump(25);

                Assert.True(button.Enabled);
                // After an abort, the status text has no entry count and no duration, only
                // "Aborted!".
                Assert.Equal("Process start...\r\nLog version: 2\r\nAborted!\r\n", panel.OutputText);
                // The output file keeps the lines written before the abort: at least one, and
                // fewer than the number of entries.
                Assert.InRange(File.ReadAllLines(dir.File("long.plog")).Length, 1, entries - 1);
            }
        }
    }
}
