/*
 * Tests how the program opens files given on its command line or sent through its named pipe, and
 * how it reports an unhandled exception. Program's private members are reached by reflection
 * through the assembly that holds frmMain. Paths from the pipe are put into a shared queue, and a
 * form timer empties it on its tick, so the tests pump the message loop until the tabs or messages
 * they expect appear. The crash test starts a second test runner process that runs only that test.
 * In that process, _runAndCrash starts the program and makes it throw, and the parent checks the
 * exit code, the printed text and the report file.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using BriveRa.CTRL;
using BriveRa.PID;
using Xunit;

namespace BriveRa.Tests
{
    public class CommandLineTests
    {
        const string CRASH_CHILD = "BRIVERA_TEST_CRASH_CHILD";
        const BindingFlags STATIC = BindingFlags.Static | BindingFlags.NonPublic;
        /// <summary>
        /// Program is not public, so its type is looked up by name in the assembly that holds
        /// frmMain.
        /// </summary>
        static readonly Type Program = typeof(frmMain).Assembly.GetType("BriveRa.Program");

        /// <summary>
        /// Returns the tab captions of the named TabFileControl, which for these documents are the
        /// file names.
        /// </summary>
        static string[] Tabs(App app, string field) => app.Get<TabFileControl>(field).TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();

        /// <summary>
        /// Pumps in steps of 50 ms, at most 200 times (about 10 s). The final call to done decides
        /// the result, so a condition met on the last step still counts.
        /// </summary>
        static bool PumpUntil(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++) App.Pump(50);
            return done();
        }

        [Fact]
        public void AStartWithFilesOpensScriptAndProjectInTheirTabsAndListsTheOthersInOneMessage()
        {
            using (var dir = new TempDir())
            {
                // There is one file of each kind: a script, a project, an existing file with an
                // extension the program does not open, and a path that does not exist.
                string script = dir.File("script.sds"), project = dir.File("project.udp"), unknown = dir.File("notes.xyz"), missing = dir.File("missing.sds");
                File.WriteAllText(script, "print(\"hello\")");
                File.WriteAllText(unknown, "notes");
                // Saves an empty Dashboard Configurator document, so that the .udp file is a
                // project the program can load.
                new PID_DashboardConfigurator(PID_DashboardConfigurator.DashboardDocumentTypeEnum.DashboardConfigurator, false).Save(project, Encoding.UTF8, out bool _);

                using (var app = new App(script, project, unknown, missing))
                {
                    Assert.Equal(new[] { "script.sds" }, Tabs(app, "tfcDevelopment"));
                    Assert.Equal(new[] { "project.udp" }, Tabs(app, "tfcDashboardConfigurator"));
                    // Both lists of problems come in a single message: missing files first, then
                    // files that were not opened.
                    Assert.Contains("Files not found:\n    - " + missing + ".\nFiles not opened:\n    - " + unknown + ".", Assert.Single(app.Messages));
                }
            }
        }

        [Fact]
        public void PathsSentThroughThePipeOpenOnceNoOtherFormIsVisible()
        {
            var queue = (ConcurrentQueue<string>)Program.GetField("_fifoDocumentsToOpen", STATIC).GetValue(null);
            // The pipe number is taken from the process id and lies between 9000 and 9999, so test
            // runs in different processes use different pipes.
            uint pipe = (uint)(9000 + Process.GetCurrentProcess().Id % 1000);
            // The server runs on a background thread so that it cannot keep the test process
            // alive. It is stopped by the "<quit>" message at the end of the test.
            var server = new Thread(() => Program.GetMethod("_createNamedPipeServerStream", STATIC).Invoke(null, new object[] { pipe })) { IsBackground = true };
            server.Start();
            // Mono's pipe server listens on this socket.
            Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(Path.GetTempPath(), "CoreFxPipe_BriveRaPipe_" + pipe)), 5000));
            Action<string> send = text => Program.GetMethod("_createNamedPipeClientStream", STATIC).Invoke(null, new object[] { new[] { text }, pipe });

            using (var dir = new TempDir())
            using (var app = new App(queue))
            using (var other = new Form())
            {
                string script = dir.File("queued.sds");
                File.WriteAllText(script, "print(1)");
                other.Show();
                send(script);
                // The path must reach the queue before the check below, which shows that it is
                // held there and not yet opened.
                Assert.True(PumpUntil(() => !queue.IsEmpty));
                // While another form is visible, 1.2 s of pumping opens nothing.
                App.Pump(1200);
                Assert.Empty(Tabs(app, "tfcDevelopment"));

                // Once the other form is hidden, the timer takes the queued path and opens it.
                other.Hide();
                Assert.True(PumpUntil(() => Tabs(app, "tfcDevelopment").Length == 1));
                Assert.Equal(new[] { "queued.sds" }, Tabs(app, "tfcDevelopment"));

                // Sending a path that is already open adds a message naming it and opens no second
                // tab.
                send(script);
                Assert.True(PumpUntil(() => app.Messages.Any(m => m.Contains("Files already opened:\n    - " + script + "."))));
            }
            // This text ends the pipe server's loop, so the thread can be joined.
            send("<quit>");
            Assert.True(server.Join(5000));
        }

        [Fact]
        public void PathsQueuedWhileTheTimerTakesTheQueueWaitForItsNextTick()
        {
            // The queue is passed to App directly, so this test needs no pipe.
            var queue = new ConcurrentQueue<string>();
            using (var dir = new TempDir())
            using (var app = new App(queue))
            {
                string missing = dir.File("missing.sds");
                // Only the tick called below takes the queue.
                app.Get<System.Windows.Forms.Timer>("_timerDocumentsToOpen").Stop();
                // Another thread keeps queuing paths, as the pipe does, while the tick sizes its array and takes them.
                var sender = new Thread(() => { for (int i = 0; i < 2000000; i++) queue.Enqueue(missing); });
                sender.Start();
                // The tick is made to start only once more than 100000 paths are waiting and the
                // sender is still adding more.
                SpinWait.SpinUntil(() => queue.Count > 100000);
                app.Call("_timerDocumentsToOpen_Tick", null, EventArgs.Empty);
                sender.Join();
                // All the paths the tick took are reported in one message.
                Assert.Contains("Files not found:\n    - " + missing + ".", Assert.Single(app.Messages));
                // Paths added after the tick took its share stay in the queue for a later tick.
                Assert.False(queue.IsEmpty);
            }
        }

        [Fact]
        public void AnUnhandledExceptionWritesTheReportIntoTheDocumentsFolderAndSaysWhereItIs()
        {
            // The report ends the process, so a second test runner runs the program up to its crash.
            if (Environment.GetEnvironmentVariable(CRASH_CHILD) != null)
            {
                _runAndCrash();
                return;
            }
            using (var dir = new TempDir())
            {
                // The documents folder lies beside the running program's folder: here a copy of the runner.
                string runnerFolder = Directory.CreateDirectory(dir.File("runner")).FullName;
                // The first command line argument is the test runner. Its whole folder is copied
                // so that the copy runs from inside the temporary directory.
                string runner = Environment.GetCommandLineArgs()[0];
                foreach (string f in Directory.GetFiles(Path.GetDirectoryName(runner)))
                    File.Copy(f, Path.Combine(runnerFolder, Path.GetFileName(f)));
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(runnerFolder, Path.GetFileName(runner)) + "\" \"" +
                                                         typeof(CommandLineTests).Assembly.Location + "\" -noshadow -appdomains denied -method " +
                                                         typeof(CommandLineTests).FullName + "." + nameof(AnUnhandledExceptionWritesTheReportIntoTheDocumentsFolderAndSaysWhereItIs))
                { UseShellExecute = false, RedirectStandardOutput = true };
                // This variable makes the child process run _runAndCrash instead of the parent's
                // part of the test.
                start.EnvironmentVariables[CRASH_CHILD] = "1";
                using (Process child = Process.Start(start))
                {
                    // A child still running after 60 s is killed, and the assertions below then
                    // fail.
                    if (!child.WaitForExit(60000)) { child.Kill(); child.WaitForExit(); }
                    string output = child.StandardOutput.ReadToEnd();
                    // The exit code 255 is what the program returns after writing the report.
                    Assert.Equal(255, child.ExitCode);
                    // The report name is BriveRa_ErrorReport_ followed by 17 digits, and it lies
                    // in a Documents folder beside the copied runner's folder. The printed message
                    // boxes must contain its full path.
                    Match report = Regex.Match(output, Regex.Escape(dir.File("Documents") + "/") + @"BriveRa_ErrorReport_\d{17}\.txt");
                    Assert.True(report.Success, output);
                    Assert.Contains("MESSAGE: Test crash", File.ReadAllText(report.Value));
                    Assert.Contains("Prepare the email", output);
                }
            }
        }

        /// <summary>
        /// Runs the program as Program does, throws while painting its window once shown, prints the message
        /// boxes and answers them: OK to the report, No to the mail.
        /// </summary>
        static void _runAndCrash()
        {
            bool thrown = false;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            // Each tick handles at most one thing: it answers one visible message box, or, until
            // the crash has been set up, it hooks the main form once it is visible.
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")))
                {
                    // Prints the message box's private string fields, which is how its text
                    // reaches the parent through standard output.
                    Console.WriteLine(string.Join("\n", f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f))));
                    f.Controls.OfType<Button>().First(b => b.Text == "OK" || b.Text == "&No" || b.Text == "No").PerformClick();
                    return;
                }
                var main = (Form)Program.GetProperty("MainForm", BindingFlags.Static | BindingFlags.Public).GetValue(null);
                if (!thrown && main != null && main.Visible)
                {
                    thrown = true;
                    // The thrown flag makes sure the Paint handler is added only once. Invalidate
                    // then forces a paint, so the exception is thrown inside the message loop.
                    main.Paint += (sender, ea) => { throw new Exception("Test crash"); };
                    main.Invalidate();
                }
            };
            timer.Start();
            // _run blocks while the program's message loop runs, and the timer above keeps ticking
            // inside that loop.
            Program.GetMethod("_run", STATIC).Invoke(null, new object[] { new string[0] });
        }
    }
}
