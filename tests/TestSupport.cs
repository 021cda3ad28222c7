using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using BriveRa;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BriveRa.Tests
{
    /// <summary>
    /// Starts the main form as Program does, reaches its private parts, and answers the message
    /// boxes and dialogs it opens while a test runs.
    /// </summary>
    public sealed class App : IDisposable
    {
        public readonly frmMain Form;
        public readonly List<string> Messages = new List<string>();
        /// <summary>Button pressed on the next message boxes (by its text, e.g. "Yes", "No", "OK").</summary>
        public string Answer = "OK";
        /// <summary>Called with each dialog other than a message box that opens; it must close it.</summary>
        public Action<Form> OnDialog;
        private readonly Timer _timer = new Timer { Interval = 50 };

        public App(params string[] args) : this(new ConcurrentQueue<string>(), args) { }

        public App(ConcurrentQueue<string> queue, params string[] args)
        {
            _timer.Tick += (s, e) => _closeDialogs();
            _timer.Start();
            Form = new frmMain(args, queue);
            // Program keeps the main form as its singleton before the form loads.
            typeof(frmMain).Assembly.GetType("BriveRa.Program").GetField("_mainForm", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Form);
            Form.Show();
            Pump();
        }

        public static void Pump(int milliseconds = 50)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            do { Application.DoEvents(); System.Threading.Thread.Sleep(5); } while (DateTime.Now < end);
        }

        public T Get<T>(string name) => Field<T>(Form, name);

        /// <summary>A field of any object, private or inherited.</summary>
        public static T Field<T>(object o, string name) => (T)Find(o.GetType(), name).GetValue(o);

        /// <summary>
        /// Types a file name (null keeps the proposed one) into Mono's file dialog and presses its
        /// Open or Save button; the press is posted, so a message box it opens is answered too.
        /// </summary>
        public static void FillFileDialog(Form dialog, string fileName)
        {
            object fileDialog = Field<object>(dialog, "owner");
            if (fileName != null) Field<ComboBox>(fileDialog, "fileNameComboBox").Text = fileName;
            dialog.BeginInvoke((Action)Field<Button>(fileDialog, "openSaveButton").PerformClick);
        }

        public object Call(string name, params object[] args)
        {
            var m = Form.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try { return m.Invoke(Form, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>Clicks a menu item the way a user does, found by its name in a menu strip field.</summary>
        public void Click(string menuStripField, string itemName)
        {
            ToolStripItem item = FindItem(Get<MenuStrip>(menuStripField).Items, itemName);
            Assert.True(item != null, itemName + " not found");
            item.PerformClick();
            Pump();
        }

        public static ToolStripItem FindItem(ToolStripItemCollection items, string name)
        {
            foreach (ToolStripItem i in items)
            {
                if (i.Name == name) return i;
                if (i is ToolStripMenuItem m && FindItem(m.DropDownItems, name) is ToolStripItem found) return found;
            }
            return null;
        }

        static FieldInfo Find(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f;
            }
            throw new MissingFieldException(name);
        }

        private void _closeDialogs()
        {
            foreach (Form f in new List<Form>(Application.OpenForms.Cast()))
            {
                if (f == Form || !f.Visible || f.GetType().Name == "frmBusy" || f.GetType().Name == "frmFindReplace") continue;
                if (f.GetType().Name.Contains("MessageBox"))
                {
                    Messages.Add(string.Join("\n", Texts(f)));
                    foreach (Control c in All(f))
                        if (c is Button b && b.Text.Replace("&", "") == Answer) { b.PerformClick(); break; }
                }
                else if (OnDialog != null)
                {
                    OnDialog(f);
                }
            }
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls) { yield return x; foreach (Control y in All(x)) yield return y; }
        }

        static IEnumerable<string> Texts(Form f)
        {
            yield return f.Text;
            foreach (Control c in All(f)) if (!(c is Button)) yield return c.Text;
            // Mono draws the message box text itself and keeps it in a field.
            foreach (var fi in f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
                if (fi.FieldType == typeof(string)) yield return (string)fi.GetValue(f);
        }

        public void Dispose()
        {
            Answer = "Yes";
            if (!Form.IsDisposed) Form.Close();
            Pump();
            _timer.Stop();
            _timer.Dispose();
            if (!Form.IsDisposed) Form.Dispose();
        }
    }

    static class FormCollectionExtensions
    {
        public static IEnumerable<Form> Cast(this FormCollection forms)
        {
            foreach (Form f in forms) yield return f;
        }
    }

    /// <summary>A folder of its own for each test's files.</summary>
    public sealed class TempDir : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "briveratest_" + Guid.NewGuid().ToString("N"));
        public TempDir() { Directory.CreateDirectory(Path); }
        public string File(string name) => System.IO.Path.Combine(Path, name);
        public void Dispose() { try { Directory.Delete(Path, true); } catch (Exception) { } }
    }
}
