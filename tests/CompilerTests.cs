/*
 * Drives the compiler panel on tab 3 of the main form through its own buttons and file dialogs,
 * with every input file written into a temporary directory. The first test checks that the plain
 * option's output matches a luac run byte for byte, then checks the layout of the serial-locked
 * output. The second test checks that a device file without a plain "SN:" line is refused and that
 * a script with a syntax error ends in a compilation error. The Panel helpers wait by calling
 * App.Pump rather than by blocking.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BriveRa.CTRL;
using Xunit;

namespace BriveRa.Tests
{
    public class CompilerTests
    {
        const string SN = "0123ABCD-4567EF01-89ABCDEF-00000001";

        [Fact]
        public void CompilesAScriptAsLuaBinaryAndLockedToTheSerialOfADeviceInfoFile()
        {
            using (var dir = new TempDir())
            using (var app = new App())
            {
                string script = dir.File("script.sds"), device = dir.File("device.txt"), reference = dir.File("ref.bin");
                File.WriteAllText(script, "local x = 1\nprint(x + 1)\n");
                // The Board SN line comes first, so the later text check shows that the serial is
                // taken from the plain "SN:" line, not from the first line that contains SN.
                File.WriteAllText(device, "Board SN: FFFFFFFF-FFFFFFFF-FFFFFFFF-FFFFFFFF\r\nSN: " + SN + "\r\n");
                // With -s, luac strips debug information; its output is the reference for the
                // plain option and supplies the header and body used to build the expected locked
                // layout.
                var luac = Process.Start(new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "..", "Tools", "luac"), $"-s -o \"{reference}\" \"{script}\"") { UseShellExecute = false });
                luac.WaitForExit();
                byte[] compiled = File.ReadAllBytes(reference);

                var panel = Panel.Open(app, "fppCompiler", 3);
                panel.SelectedOption = panel.OptionsList[0];
                // Option 0 leaves the serial box disabled; option 1 enables it, as checked further
                // down.
                Assert.False(Panel.Control(panel, "txtControllerSN").Enabled);
                Panel.ClickWithDialog(app, panel, "btnSelectInputFile", script);
                // "Output File..." proposes <input>_OUTPUT.sds beside the input.
                Panel.ClickWithDialog(app, panel, "btnSelectOutputFile", null);
                Assert.Equal(dir.File("script_OUTPUT.sds"), panel.FullFileNameDestination);

                Assert.Equal("Result: OK\r\n", Panel.Export(panel));
                Assert.Equal(compiled, File.ReadAllBytes(panel.FullFileNameDestination));

                panel.SelectedOption = panel.OptionsList[1];
                Assert.True(Panel.Control(panel, "txtControllerSN").Enabled);
                Panel.ClickWithDialog(app, panel, "btnGetControllerSN", device);
                Assert.Equal(SN, Panel.Control(panel, "txtControllerSN").Text);

                Assert.Equal("Result: OK\r\n", Panel.Export(panel));
                byte[] locked = File.ReadAllBytes(panel.FullFileNameDestination);
                // Only byte 5 of the 23-byte header differs from luac's output; the 256 bytes
                // after the header change on every run, so they are skipped, not compared.
                byte[] header = compiled.Take(23).ToArray();
                header[5] = 0xFF;
                // The stand-in's output: 256 random bytes, the serial block, the version (option 1), the compiled body.
                byte[] serial = { 0xCD, 0xAB, 0x23, 0x01, 0x01, 0xEF, 0x67, 0x45, 0xEF, 0xCD, 0xAB, 0x89, 0x01, 0, 0, 0, 0xFF };
                Assert.Equal(header, locked.Take(23));
                // Any change in the header length, the skipped length or the order of the serial
                // block, the 4-byte option value and the body breaks this equality.
                Assert.Equal(serial.Concat(new byte[] { 1, 0, 0, 0 }).Concat(compiled.Skip(23)), locked.Skip(23 + 256));
            }
        }

        [Fact]
        public void ASyntaxErrorEndsInTheCompilationErrorAndADeviceInfoFileWithoutSerialIsRefused()
        {
            using (var dir = new TempDir())
            using (var app = new App())
            {
                File.WriteAllText(dir.File("bad.sds"), "print(\n");
                File.WriteAllText(dir.File("device.txt"), "Controller SN: " + SN + "\r\n");

                var panel = Panel.Open(app, "fppCompiler", 3);
                panel.SelectedOption = panel.OptionsList[1];
                Panel.ClickWithDialog(app, panel, "btnGetControllerSN", dir.File("device.txt"));
                // The expected array has one element, so exactly one message must name the file as
                // invalid; First throws if a message has no line that starts with "File".
                Assert.Equal(new[] { $"File '{dir.File("device.txt")}' is invalid!" }, app.Messages.Select(m => m.Split('\n').First(l => l.StartsWith("File"))));

                // Setting the paths directly bypasses the dialogs; the unclosed "print(" must make
                // the export report the compilation error.
                panel.FullFileNameSource = dir.File("bad.sds");
                panel.FullFileNameDestination = dir.File("bad_OUTPUT.sds");
                Assert.Equal("Result: ERR_FILE_OUT_COMPILATION\r\n", Panel.Export(panel));
            }
        }
    }

    /// <summary>Drives a FileProcessPanel of the main form the way a user does.</summary>
    static class Panel
    {
        public static FileProcessPanel Open(App app, string field, int tab)
        {
            // Pumping after the tab change lets the form handle it before the panel is fetched by
            // field name.
            app.Get<TabControlBase>("tabMain").SelectedIndex = tab;
            App.Pump();
            return app.Get<FileProcessPanel>(field);
        }

        /// <summary>
        /// The search is recursive; [0] throws if no control has that name.
        /// </summary>
        public static Control Control(FileProcessPanel panel, string name) => panel.Controls.Find(name, true)[0];

        /// <summary>Clicks Export and pumps until the panel is enabled again; returns its output text.</summary>
        public static string Export(FileProcessPanel panel)
        {
            var button = Control(panel, "btnExportAbort");
            ((Button)button).PerformClick();
            Assert.Equal("&Abort", button.Text);
            // At most 1200 pumps of 25 ms, about 30 seconds; after a timeout the loop ends and the
            // text is returned unchecked.
            for (int i = 0; i < 1200 && button.Text != "&Export"; i++) App.Pump(25);
            Assert.True(button.Enabled);
            return panel.OutputText;
        }

        /// <summary>Clicks a button that opens a file dialog, types fileName (or keeps the proposed one) and accepts.</summary>
        public static void ClickWithDialog(App app, FileProcessPanel panel, string button, string fileName)
        {
            // The handler clears itself first, so a second dialog is not filled; the reset after
            // Pump covers a click that opened no dialog.
            app.OnDialog = f =>
            {
                app.OnDialog = null;
                App.FillFileDialog(f, fileName);
            };
            ((Button)Control(panel, button)).PerformClick();
            App.Pump();
            app.OnDialog = null;
        }
    }
}
