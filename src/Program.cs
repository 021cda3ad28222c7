/*
 * Starts the WinForms application as a single running instance, which later starts can hand their
 * command-line paths to over a local named pipe. Main first looks for existing pipes that carry
 * the name prefix and a number. If one exists and Shift is not held, Main either informs the user
 * or sends each argument to that instance, and then returns. Otherwise it takes the next pipe
 * number and runs _createNamedPipeServerStream on a thread that feeds received paths into a queue
 * shared with frmMain. It then shows the form through _run, and when the form closes it sends the
 * quit command over its own pipe to end that thread. Main_UnhandledException reports any unhandled
 * exception and then ends the process.
 */
using BriveRa.RES;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace BriveRa
{
    /// <summary>
    ///  Class for WinForms starup.
    /// </summary>
    internal static class Program
    {
        #region Definitions

        /// <summary>
        /// Prefix of the pipe name, with the instance number appended; Main finds running instances
        /// by listing pipes that start with it and parsing the digits after the last underscore.
        /// </summary>
        private const string PIPESTREAM_NAME = "BriveRaPipe_";
        /// <summary>
        /// Milliseconds a client waits for the server pipe; after that, Connect throws and the
        /// error is shown for that argument.
        /// </summary>
        private const int PIPESTREAM_CLIENT_CONNECT_TIMEOUT = 500;
        /// <summary>
        /// Sent as a whole message through the pipe to end the server loop; any other non-empty
        /// message is taken as a path to open.
        /// </summary>
        private const string PIPESTREAM_CMD_QUIT = "<quit>";

        #endregion Definitions

        #region Fields

        /// <summary>
        /// Set by _run just before Application.Run; the exception handler checks it for null
        /// because an exception can occur before the form exists.
        /// </summary>
        private static frmMain _mainForm = null;
        /// <summary>
        /// Filled by the pipe server thread and handed to frmMain, so two threads share it;
        /// ConcurrentQueue needs no locks and keeps the order of arrival.
        /// </summary>
        private static ConcurrentQueue<string> _fifoDocumentsToOpen = new ConcurrentQueue<string>();

        #endregion Fields

        #region Properties

        /// <summary>
        ///  Singleton.
        /// </summary>
        public static frmMain MainForm { get { return _mainForm; } }

        #endregion Properties

        #region Methods

        #region Main Methods

        /// <summary>
        ///  Manages all unhandled main form exceptions.
        /// </summary>
        /// <param name="sender"> see <see cref="UnhandledExceptionEventHandler"/></param>
        /// <param name="ea"> see <see cref="UnhandledExceptionEventArgs"/></param>
        private static void Main_UnhandledException(object sender, UnhandledExceptionEventArgs ea)
        {
            // Get the exception.
            Exception exception = (Exception)(ea.ExceptionObject);

            // Reset the cursor to be seen.
            Cursor.Current = Cursors.Default;

            // Abort the busy handler if still busy.
            if ((_mainForm != null) && _mainForm.FormBusy.Busy)
            { try { _mainForm.FormBusy.Busy = false; _mainForm.ThreadBusy.Join(_mainForm.Settings.BehaviorConstantsSettings.TIMEOUT_FOR_BUSY_THREAD_FINISHED_MS.Value); if (!_mainForm.ThreadBusy.IsAlive) { _mainForm.ThreadBusy = null; } else { throw new Exception("Busy thread join timeout!"); } } catch (Exception) { } }

            // Preset some string builders for the message text.
            string messageTextPart1 = string.Empty;
            // Holds the system information section; the two parts are joined for the report file
            // and URL-encoded one by one for the mail body.
            string messageTextPart2 = string.Empty;

            // Get the needed values for the main window text window.
            messageTextPart1 += "APPLICATION: " + Application.ProductName + " Version: " + Application.ProductVersion.ToString() + "\r\n\r\n";
            messageTextPart1 += "SOURCE: " + exception.Source + "\r\n\r\n";
            messageTextPart1 += "MESSAGE: " + exception.Message + "\r\n";
            // Removing triple spaces strips the indentation .NET places before each line of the
            // stack trace.
            messageTextPart1 += "STACK:\r\n" + exception.StackTrace.Replace("   ", "") + "\r\n";
            string messageText = "\r\n";
            // A failure reading the OS version must not stop the report, so a fixed note takes its
            // place.
            try { messageText += "OSVERSION: " + Environment.OSVersion.ToString() + "\r\n"; } catch (Exception) { messageText += "Reading system information failed!"; }
            messageTextPart2 = messageText;

            // Preset the text for the main window.
            string messageText1 = messageTextPart1 + messageTextPart2;

            // Preset the text for the mail.
            bool sendMail;

            // Write the text on a file on the desktop.
            try
            {
                // Provoke an error to allow fake crash messages.
                if ((exception.Message == "Simulated exception!") && (MessageBox.Show(_mainForm, "Simulating an error writing the file with the details?", "Unhandled Exception", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes))
                {
                    // Thrown only for the simulated message after the user answers Yes; it jumps
                    // to the catch below, which shows the details inside the message box instead
                    // of writing a file.
                    throw new IOException("Writing file simulation failed!");
                }
                else
                {
                    // Get the main folder.
                    string documentPath;
                    // Tries GetDocumentRootPath with true, then with false, and falls back to the
                    // desktop folder if both throw, so the report always gets a target folder.
                    try { documentPath = BriveRa.RES.Paths.GetDocumentRootPath(true); } catch (Exception) { try { documentPath = BriveRa.RES.Paths.GetDocumentRootPath(false); } catch (Exception) { documentPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop); } }

                    // Preset the file name.
                    string fileName = "BriveRa_ErrorReport_DATE.txt".Replace("DATE", DateTime.Now.ToString("yyyyMMddHHmmssfff"));

                    // Compose the file path.
                    string filePath = Path.Combine(documentPath, fileName);

                    // Delete the file if it exists.
                    if (File.Exists(filePath))
                    {
                        // The file name carries the time down to milliseconds, so an existing file
                        // can only come from a report made in the same millisecond.
                        File.Delete(filePath);
                    }

                    // Create the stream.
                    using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
                    {
                        // Convert the text.
                        byte[] content = System.Text.Encoding.ASCII.GetBytes(messageText1);

                        // Write the bytes.
                        fileStream.Write(content, 0, content.Length);

                        // Close out all.
                        fileStream.Close();
                    }

                    // Set the message.
                    string text = Resource.Culture01_frmMain_008.Replace("<FILENAME>", filePath).Replace("ADDRESS", "support@diagsuite.example");

                    // Inform the user.
                    MessageBox.Show(_mainForm, text, "Unhandled Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception)
            {
                // Set the message.
                string text = "There was an unhandled error!\r\n\r\nContact our customer service ADDRESS\r\n    by sending the following details: DETAILS".Replace("DETAILS", "\r\n\r\n" + messageText1).Replace("ADDRESS", "support@diagsuite.example");

                // Inform the user.
                MessageBox.Show(_mainForm, text, "Unhandled Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

            // Ask to the user if sending via mail.
            sendMail = MessageBox.Show(_mainForm, Resource.Culture01_frmMain_012, "Unhandled Exception", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;

            // Eventually prepare the mail.
            if (sendMail)
            {
                // Open main mail editor.
                try
                {
                    // Get the assembly.
                    Assembly assembly = typeof(Program).Assembly;

                    // Set the message.
                    string subject = assembly.GetName().Name + " - Error";

                    // Encode the string.
                    messageTextPart1 = HttpUtility.UrlEncode(messageTextPart1);
                    // HttpUtility.UrlEncode writes spaces as '+', which a mailto URI does not read
                    // as a space, so each '+' becomes %20; a literal plus in the text was already
                    // encoded as %2B and is not touched.
                    messageTextPart1 = messageTextPart1.Replace("+", "%20");
                    messageTextPart2 = HttpUtility.UrlEncode(messageTextPart2);
                    messageTextPart2 = messageTextPart2.Replace("+", "%20");
                    // The body joins the two encoded parts, so the mail carries the same text as
                    // the report file.
                    string body = string.Empty;
                    body += messageTextPart1;
                    body += messageTextPart2;

                    // Compose the email.
                    string email = string.Format("mailto:{0}?Subject={1}&Body={2}", "support@diagsuite.example", subject, body);

                    // Open the email editor.
                    try
                    {
                        // Start the process of the default mail editor.
                        Process p = Process.Start(email);

                        // Get the process name; no process is returned when a running mail editor takes the link.
                        string processName = p?.ProcessName;

                        // Check the result.
                        if ((p != null) && p.HasExited)
                        {
                            // Only a process that has already ended is checked; a null process or
                            // one still running counts as success.
                            if (p.ExitCode != 0)
                            {
                                // A non-zero exit code is turned into an exception, so the inner
                                // catch shows it together with the process name.
                                throw new Exception(Resource.Culture01_frmMain_013.Replace("<PROCESSNAME>", processName));
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // Set the message.
                        string text = Resource.Culture01_frmMain_014.Replace("<EXCEPTION>", exc.Message);

                        // Inform the user.
                        MessageBox.Show(_mainForm, text, "Unhandled Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
                catch (Exception exc)
                {
                    // Set the message.
                    string text = Resource.Culture01_frmMain_015.Replace("<EXCEPTION>", exc.Message);

                    // Inform the user.
                    MessageBox.Show(_mainForm, text, "Unhandled Exception", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
            }

            // Try to close the program gracefully.
            try
            {
                // Ends the process with exit code -1 after the report, whether or not the file and
                // mail steps worked, so the application never goes on running after an unhandled
                // exception.
                Environment.Exit(-1);
            }
            catch (Exception)
            {
                // Do nothing.
            }
        }

        /// <summary>
        ///  Create a named pipe client stream to send the content to the instance already running..
        /// </summary>
        /// <param name="args"> List of arguments from the command line.</param>
        /// <param name="pipeNumber"> Number of the pipe to use for communication.</param>
        private static void _createNamedPipeClientStream(string[] args, uint pipeNumber)
        {
            // Each argument gets its own connection, because the server reads one message per
            // connection up to the end of the stream; two paths give two connections and two queue
            // entries.
            foreach (string filePath in args)
            {
                // Preset a pipe client.
                using (NamedPipeClientStream namedPipeClientStream = new NamedPipeClientStream
                (
                    ".", // local
                    PIPESTREAM_NAME + pipeNumber.ToString(),
                    PipeDirection.Out
                ))
                {
                    // A failed connect or write is shown, and the loop goes on with the next
                    // argument, so one lost path does not stop the others.
                    try
                    {
                        // Connect.
                        namedPipeClientStream.Connect(PIPESTREAM_CLIENT_CONNECT_TIMEOUT);

                        // Send the content of dialog to main form.
                        using (var streamWriter = new StreamWriter(namedPipeClientStream))
                        {
                            // AutoFlush pushes the text into the pipe on Write instead of holding
                            // it in the writer's buffer.
                            streamWriter.AutoFlush = true;
                            // Disposing the writer at the end of this block closes the pipe, which
                            // lets the server's ReadToEnd return and marks the end of the message.
                            streamWriter.Write(filePath);
                        }
                    }
                    catch (Exception e)
                    {
                        // Set the message.
                        string text = Resource.Culture01_frmMain_017.Replace("<EXCEPTION>", e.Message);

                        // Inform the user.
                        MessageBox.Show(text, "BriveRa", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
            }
        }

        /// <summary>
        ///  Create a named pipe server stream to receive the new content.
        /// </summary>
        /// <param name="pipeNumber"> Number of the pipe to use for communication.</param>
        private static void _createNamedPipeServerStream(uint pipeNumber)
        {
            // Stays true until the quit command arrives; each pass builds a fresh server stream,
            // since each stream here serves a single connection.
            bool sentinel = true;

            // Loop while quit not received.
            while (sentinel)
            {
                // Preset a named pipe server.
                using (NamedPipeServerStream namedPipeServerStream = new NamedPipeServerStream
                (
                    PIPESTREAM_NAME + pipeNumber.ToString(),
                    PipeDirection.In
                ))
                {
                    // An error in one connection is shown and the loop starts a new server, so the
                    // listener keeps running; only the quit command ends it.
                    try
                    {
                        // Wait.
                        namedPipeServerStream.WaitForConnection();

                        // Receive i.
                        using (var streamReader = new StreamReader(namedPipeServerStream))
                        {
                            // Get the filepath.
                            string filePath = streamReader.ReadToEnd();

                            // Check.
                            if (!string.IsNullOrEmpty(filePath))
                            {
                                // Check for termination request.
                                if (filePath == PIPESTREAM_CMD_QUIT)
                                {
                                    // Terminate this second thread task.
                                    sentinel = false;
                                }
                                else
                                {
                                    // Open the file.
                                    _fifoDocumentsToOpen.Enqueue(filePath);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Set the message.
                        string text = Resource.Culture01_frmMain_018.Replace("<EXCEPTION>", e.Message);

                        // Inform the user.
                        MessageBox.Show(text, "BriveRa", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                }
            }
        }

        /// <summary>
        ///  Runs application.
        /// </summary>
        /// <param name="args"> Optional starting path.</param>
        private static void _run(string[] args)
        {
            // Setup the application environment.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The same en-US culture that Main sets for the threads, applied to the application as
            // well.
            Application.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo("en-US");
            // ThrowException lets exceptions on the window thread leave Application.Run instead of
            // showing the WinForms error dialog, so they reach the AppDomain handler below.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);

            // Subscribe the main exception event.
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // Receives exceptions not caught on any thread and routes them to the report handler.
            currentDomain.UnhandledException += new UnhandledExceptionEventHandler(Main_UnhandledException);
            // Mono ignores the ThrowException mode and hands the window thread's exceptions to ThreadException.
            Application.ThreadException += (sender, ea) => Main_UnhandledException(sender, new UnhandledExceptionEventArgs(ea.Exception, true));

            // Start the main form.
            _mainForm = new frmMain(args, _fifoDocumentsToOpen);
            // Blocks until the main form closes; only then does Main go on to stop the pipe server
            // thread.
            Application.Run(_mainForm);
        }

        /// <summary>
        ///  Main entry point for the application.
        /// </summary>
        /// <param name="args"> Optional command line arguments.</param>
        [STAThread]
        private static void Main(string[] args)
        {
            #region Set the culture as defined in Program class.

            const string culture = "en-US";
            CultureInfo c = new CultureInfo(culture);
            Thread.CurrentThread.CurrentCulture = c;
            Thread.CurrentThread.CurrentUICulture = c;
            // Setting the defaults for new threads, besides the current thread, gives the pipe
            // server thread started later the same en-US formatting.
            CultureInfo.DefaultThreadCurrentCulture = c;
            CultureInfo.DefaultThreadCurrentUICulture = c;

            #endregion Set the culture as defined in Program class.

            #region Evaluate starting if a previous instance is running with a Named Pipe to that one if done.

            // Force the 1st instance if needed.
            bool forceFirst = false;
            // Holding Shift at start skips the hand-off to a running instance and starts a full
            // new instance on the next pipe number.
            if (Control.ModifierKeys == Keys.Shift)
            {
                forceFirst = true;
            }

            // Get the last named pipe if a named pipe (other) instance of the app is running (this msut be the first instance).
            uint pipeNumber;
            try
            {
                // Zero means no running instance was found; the loop keeps the largest number
                // among the existing pipes.
                pipeNumber = 0;
                string[] array;
                // Lists the machine's named pipes through the pipe file system; if listing throws,
                // the catch below treats it as no instance running.
                array = System.IO.Directory.GetFiles(@"\\.\pipe\", "BriveRaPipe_*");
                foreach (string pipe in array)
                {
                    // Scans back from the end to the last underscore and parses what follows, so
                    // BriveRaPipe_3 gives 3; a tail that is not a number is skipped by TryParse.
                    int firstUnderscore = pipe.Length - 1;
                    while ((firstUnderscore > 0) && (pipe[firstUnderscore] != '_'))
                    {
                        firstUnderscore--;
                    }
                    firstUnderscore++;
                    if (uint.TryParse(pipe.Substring(firstUnderscore), out uint n))
                    {
                        // With pipes _1 and _2 open, the result is 2, and a new instance started
                        // with Shift then takes 3.
                        if (n > pipeNumber)
                        {
                            pipeNumber = n;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A failed listing counts as no running instance, so this start becomes the first
                // instance on pipe 1.
                pipeNumber = 0;
            }

            // Check if already a named pipe instance is running or this is the first instance.
            if (pipeNumber != 0)
            {
                // Check if there are no arguments.
                if (args.Length == 0)
                {
                    // Check if running one must be shown.
                    if (!forceFirst)
                    {
                        // Set the information text.
                        var text = Resource.Culture01_frmMain_001; ;

                        // This must be an empty application start, inform the user.
                        MessageBox.Show(text, "BriveRa", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        // Returns without starting the pipe server or the form.
                        return;
                    }
                }
                else
                {
                    // Check if the first instance was not forced.
                    if (!forceFirst)
                    {
                        // Send to the 1st instance the needed actions and path.
                        _createNamedPipeClientStream(args, pipeNumber);

                        // Terminate this instance.
                        return;
                    }
                }
            }

            // Else this was or become the first instance, start the second named pipe thread for allowing others to start/trigger events in this instance,
            pipeNumber++;
            // Under Mono every start is a first instance, and on a shared pipe 1 the quit of one
            // instance reached the server of another, so each takes a pipe of its own.
            if (Globals.IsMono)
            {
                // The process id also becomes the pipe number that the quit message at the end of
                // Main uses.
                pipeNumber = (uint)Process.GetCurrentProcess().Id;
            }

            // Configure the second thread task.
            Thread secondNamedPipeServerStreamThread = new Thread(() =>
            {
                // The lambda captures pipeNumber, which no longer changes after Start, so the
                // server and the closing quit message use the same pipe name.
                _createNamedPipeServerStream(pipeNumber);
            });
            // A thread made with new Thread is a foreground thread, so the process keeps running
            // until the quit message ends its loop.
            secondNamedPipeServerStreamThread.Start();

            #endregion Evaluate starting if a previous instance is running with a Named Pipe to that one if done.

            // Start the main program.
            _run(args);

            #region Terminating this instance

            // Create the request to kill the second thread.
            string[] argsFinish = { PIPESTREAM_CMD_QUIT };

            // Terminate this instance.
            _createNamedPipeClientStream(argsFinish, pipeNumber);

            #endregion Terminating this instance
        }

        #endregion Main Methods

        #endregion Methods
    }
}
