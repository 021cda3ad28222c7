/*
 * Works on a file dialog's name box on Windows by polling the focused control with a WinForms
 * timer that is started just before the dialog opens. When the focused Edit control's text equals
 * the given name, it rewrites that text, selects all of it and stops. Otherwise the timer gives up
 * after a fixed number of ticks.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;


namespace BriveRa {
    internal static class WorkaroundOpenFileDialogDefaultName {
        private const int _BUFFER_1_SIZE = 256;
        private const int _BUFFER_2_SIZE = 1000;
        private const int _MAX_RETRY = 10;
        private const int _EXPIRED_RETRY = 11;
        private const int _TIMER_TICK_DELAY = 100;

        private const int _CLASS_NAME_MAX_COUNT = 128;
        private const int _GET_TEXT_MAX_COUNT = 500;
        private const int WM_SETTEXT = 0x000C;
        private const int WM_GETTEXT = 0x000D;
        private const int EM_SETSEL = 0x00B1;

        [DllImport("user32.dll")]
        public static extern int GetFocus();

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, int wMsg, int wParam, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int GetClassName(int hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, int wMsg, int wParam, string lpData);

        [DllImport("user32.dll")]
        public static extern int SendMessage(int hWnd, int wMsg, int wParam, StringBuilder lpData);

        // In the main thread before opening the OpenFileDialog
        public static void Workaround(string defaultFileName) {
            // A blank name starts no timer, so the dialog opens untouched; so does a system
            // without the Win32 user32 calls (Mono on Linux), whose dialog has no Edit control.
            if(!string.IsNullOrWhiteSpace(defaultFileName) && Environment.OSVersion.Platform == PlatformID.Win32NT) {
                int cnt = 0;
                // A WinForms timer ticks through the UI thread's message loop, which the modal
                // dialog keeps running, so ticks arrive while the dialog is open.
                Timer t = new Timer();
                t.Interval = _TIMER_TICK_DELAY; //default tick interval
                t.Tick += delegate (Object s, EventArgs eee) {
                    cnt++;
                    int focushWnd = GetFocus();
                    if(focushWnd != 0) {
                        StringBuilder classname = new StringBuilder(_BUFFER_1_SIZE);
                        // Only a focused control whose window class is Edit is touched; any other
                        // focused window just uses up a tick.
                        GetClassName(focushWnd, classname, _CLASS_NAME_MAX_COUNT);
                        if(classname.ToString().Equals("Edit")) {
                            StringBuilder buffer = new StringBuilder(_BUFFER_2_SIZE);
                            SendMessage(focushWnd, WM_GETTEXT, _GET_TEXT_MAX_COUNT, buffer);
                            if(!string.IsNullOrWhiteSpace(buffer.ToString())) {
                                string b = buffer.ToString().ToLower();
                                // Both sides are lowercased, so a name given as Report.JSON
                                // matches report.json in the box.
                                if(b.Equals(defaultFileName.ToLower())) {
                                    // Clears the box and writes the same text back. EM_SETSEL with
                                    // 0 and -1 then selects all of it.
                                    SendMessage(focushWnd, WM_SETTEXT, 0, "");
                                    SendMessage(focushWnd, WM_SETTEXT, 0, buffer);
                                    SendMessage(focushWnd, EM_SETSEL, 0, -1);
                                    cnt = _EXPIRED_RETRY; // force exit
                                }
                            }
                        }
                    }
                    // cnt rises by one per 100 ms tick, so without a match the timer stops on the
                    // eleventh tick, about 1.1 s in. A match sets cnt to 11, which stops the timer
                    // on that same tick.
                    if(cnt > _MAX_RETRY) {
                        t.Stop();
                    }
                };
                t.Start();
            }
        }
    }
}
