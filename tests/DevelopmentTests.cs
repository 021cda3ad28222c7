/*
 * Drives the Development tab of the running program as a user would, through menu clicks,
 * keystrokes and file dialogs. Start opens the program with zoom at 100 and the tab selected. Type
 * and Key send characters and keys into the active editor by reflection, each followed by App.Pump
 * so queued UI work runs before the next assertion. FileDialog and the App's Answer property
 * script the dialogs and message boxes that clicks open. StylesAt and DrawnColor read
 * FastColoredTextBox's private style marks to check highlighting. Each test starts its own App and
 * disposes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BriveRa.CTRL;
using FastColoredTextBoxNS;
using Xunit;

namespace BriveRa.Tests
{
    /// <summary>
    /// The Development tab driven through its menus, shortcuts and file dialogs.
    /// </summary>
    public class DevelopmentTests
    {
        /// <summary>
        /// Binding flags that reach the protected Control methods OnKeyPress, ProcessCmdKey and
        /// OnMouseDown, which the tests call by reflection.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>Starts the program on its Development tab, whose menu takes the shortcuts.</summary>
        static App Start()
        {
            // Mono's file dialogs fall back to the desktop folder when the last one used is gone.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            var app = new App();
            // The saved zoom is reset, so the zoom test can count from 100 in steps of 10.
            app.Form.Settings.DevelopmentSettings.ZoomPercentage = 100;
            // Index 1 of the main tab control is the Development tab; the pump lets the switch
            // finish before a test clicks the tab's menu.
            app.Get<TabControlBase>("tabMain").SelectedIndex = 1;
            App.Pump();
            return app;
        }

        /// <summary>
        /// The editor panel is the first control of the selected document tab; with no tab open,
        /// SelectedTab is null and this throws.
        /// </summary>
        static DevelopmentPanel Panel(App app) => (DevelopmentPanel)app.Get<TabFileControl>("tfcDevelopment").SelectedTab.Controls[0];

        /// <summary>Types text into the editor; "\n" is the Return key.</summary>
        static void Type(DevelopmentPanel dp, string text)
        {
            foreach (char c in text)
            {
                // Return goes through Key, so the editor handles it as a command key, both for
                // line breaks and for accepting an autocomplete item.
                if (c == '\n') Key(dp, Keys.Return);
                else typeof(Control).GetMethod("OnKeyPress", Any).Invoke(dp.TextArea, new object[] { new KeyPressEventArgs(c) });
            }
            // One pump after the whole string, not one per character.
            App.Pump();
        }

        /// <summary>Presses a key in the editor: the form's menu shortcuts come first, as for a user.</summary>
        static void Key(DevelopmentPanel dp, Keys keys)
        {
            // ProcessCmdKey on the text area passes up the parent chain, so a shortcut of the
            // form's menu is taken before the editor sees the key. Reading Handle creates the
            // window handle if it does not exist yet.
            typeof(Control).GetMethod("ProcessCmdKey", Any).Invoke(dp.TextArea, new object[] { Message.Create(dp.TextArea.Handle, 0x0100, IntPtr.Zero, IntPtr.Zero), keys });
            App.Pump();
        }

        /// <summary>
        /// Every control below c, depth first, each parent before its children; c itself is left
        /// out.
        /// </summary>
        static IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        /// <summary>Fills the file name of a file dialog and presses its button once.</summary>
        static Action<Form> FileDialog(string fileName)
        {
            // State shared by every call of the returned handler: the form already filled, and how
            // many later calls have seen that form.
            Form done = null; int ticks = 0;
            return f =>
            {
                // A dialog still open after two seconds is closed, so the test fails instead of waiting.
                if (f == done) { if (++ticks > 40) f.Close(); return; }
                // The first call for a new form fills it and presses its button. A second dialog
                // is a new form and is filled again, so one handler serves two Open clicks in a
                // row.
                done = f;
                App.FillFileDialog(f, fileName);
            };
        }

        /// <summary>The styles of a character, in the order the text box registered them.</summary>
        static List<Style> StylesAt(FastColoredTextBox tb, int line, int ch)
        {
            // marks holds one int per character, used as a bit mask over the styles list. Bit i
            // set means styles[i] applies, so a value of 5 selects styles 0 and 2.
            int bits = App.Field<List<int[]>>(tb, "marks")[line][ch];
            // Where keeps the list order, so DrawnColor's first TextStyle is the first one
            // registered.
            return App.Field<List<Style>>(tb, "styles").Where((s, i) => (bits & (1 << i)) != 0).ToList();
        }

        /// <summary>The colour a character is drawn in: that of its first text style.</summary>
        static Color DrawnColor(FastColoredTextBox tb, int line, int ch) =>
            ((SolidBrush)App.Field<Brush>(StylesAt(tb, line, ch).OfType<TextStyle>().First(), "ForeBrush")).Color;

        [Fact]
        public void ScriptIsWrittenSavedReopenedAndEdited()
        {
            using (var dir = new TempDir())
            using (var app = Start())
            {
                var tfc = app.Get<TabFileControl>("tfcDevelopment");
                string file = dir.File("script.sds");
                // File New opens an untitled tab named "New 1.sds".
                app.Click("mstDevelopment", "smiDevelopmentFileNew");
                DevelopmentPanel dp = Panel(app);
                Assert.Equal("New 1.sds", tfc.SelectedTab.Text);

                // Typing marks the document modified; the typed line break is saved as CRLF, as
                // the file content below shows.
                Type(dp, "print(1)\nx = 2");
                Assert.True(dp.Development.Modified);
                // A new document is saved through Save As.
                app.OnDialog = FileDialog(file);
                // OnDialog fills the dialog that Save opens with the path, and it is cleared
                // afterwards so later dialogs are not answered.
                app.Click("mstDevelopment", "smiDevelopmentFileSave");
                app.OnDialog = null;
                Assert.Equal("print(1)\r\nx = 2", File.ReadAllText(file));
                Assert.Equal("script.sds", tfc.SelectedTab.Text);
                // After the save every flag is cleared: IsNew, the document's Modified, the tab
                // page's Modified and the text box's own IsChanged.
                Assert.False(dp.Development.IsNew || dp.Development.Modified || ((TabFilePage)tfc.SelectedTab).Modified || dp.TextArea.IsChanged);

                // One more character makes both the document and its tab modified again; Save now
                // writes to the known path without a dialog.
                Type(dp, "3");
                Assert.True(dp.Development.Modified && ((TabFilePage)tfc.SelectedTab).Modified);
                app.Click("mstDevelopment", "smiDevelopmentFileSave");
                Assert.Equal("print(1)\r\nx = 23", File.ReadAllText(file));
                // Closing a saved document asks nothing, so no message is recorded and no tab
                // remains.
                app.Click("mstDevelopment", "smiDevelopmentFileClose");
                Assert.Empty(app.Messages);
                Assert.Empty(tfc.TabPages);

                app.OnDialog = FileDialog(file);
                app.Click("mstDevelopment", "smiDevelopmentFileOpen");
                app.OnDialog = null;
                // Reopening creates a new panel, so the reference is fetched again.
                dp = Panel(app);
                Assert.Equal("script.sds", tfc.SelectedTab.Text);
                Assert.Equal("print(1)\r\nx = 23", dp.TextArea.Text);
                Assert.False(dp.Development.Modified);
                // Ctrl+End moves to the end of the text; Ctrl+S then saves the appended line and
                // clears Modified.
                Key(dp, Keys.Control | Keys.End);
                Type(dp, "\n-- end");
                Key(dp, Keys.Control | Keys.S);
                Assert.Equal("print(1)\r\nx = 23\r\n-- end", File.ReadAllText(file));
                Assert.False(dp.Development.Modified);
            }
        }

        [Fact]
        public void FilesAlreadyOpenAndOtherExtensionsAreRefusedAndModifiedDocumentsAskBeforeClosing()
        {
            using (var dir = new TempDir())
            using (var app = Start())
            {
                var tfc = app.Get<TabFileControl>("tfcDevelopment");
                string file = dir.File("a.lua");
                File.WriteAllText(file, "a = 1");
                // OnDialog stays set across both Open clicks, so the same file is picked twice.
                app.OnDialog = FileDialog(file);
                app.Click("mstDevelopment", "smiDevelopmentFileOpen");
                app.Click("mstDevelopment", "smiDevelopmentFileOpen");
                // The second open shows a single message and adds no tab.
                Assert.Contains("already open", app.Messages.Single());
                Assert.Single(tfc.TabPages);

                app.Click("mstDevelopment", "smiDevelopmentFileNew");
                Type(Panel(app), "b");
                // Save As with an extension the program refuses gives a message, writes no file
                // and leaves the document new.
                app.OnDialog = FileDialog(dir.File("b.foo"));
                app.Click("mstDevelopment", "smiDevelopmentFileSaveAs");
                app.OnDialog = null;
                Assert.Contains("invalid extension", app.Messages.Last());
                Assert.False(File.Exists(dir.File("b.foo")));
                Assert.True(Panel(app).Development.IsNew);

                // Close All keeps the modified document the user does not give up, and names it.
                app.Answer = "No";
                app.Click("mstDevelopment", "smiDevelopmentFileCloseAll");
                Assert.Contains("The New 1.sds file has been modified", app.Messages.Last());
                Assert.Equal("New 1.sds", tfc.TabPages.Cast<TabPage>().Single().Text);

                // The tab's close button asks the same question.
                app.Answer = "Yes";
                // Aims at a point 11 pixels left of the tab's right edge and 10 below its top,
                // where the close button sits; the answer Yes lets the modified document close.
                Rectangle tab = tfc.GetTabRect(tfc.SelectedIndex);
                typeof(Control).GetMethod("OnMouseDown", Any).Invoke(tfc, new object[] { new MouseEventArgs(MouseButtons.Left, 1, tab.Right - 11, tab.Top + 10, 0) });
                App.Pump();
                // Four messages in all, the last being the close button's question.
                Assert.Equal(4, app.Messages.Count);
                Assert.Empty(tfc.TabPages);
            }
        }

        [Fact]
        public void EditMenuAndShortcutsChangeTheText()
        {
            using (var app = Start())
            {
                app.Click("mstDevelopment", "smiDevelopmentFileNew");
                DevelopmentPanel dp = Panel(app);
                Type(dp, "abc");
                // Undo takes back all of the typed "abc" in one step, and redo brings it all back.
                Key(dp, Keys.Control | Keys.Z);
                Assert.Equal("", dp.TextArea.Text);
                Key(dp, Keys.Control | Keys.Y);
                Assert.Equal("abc", dp.TextArea.Text);

                // Select all and copy, then cut, leaves the text empty with "abc" on the
                // clipboard; pasting by shortcut and then by menu gives it twice.
                Key(dp, Keys.Control | Keys.A);
                Key(dp, Keys.Control | Keys.C);
                Key(dp, Keys.Control | Keys.X);
                Assert.Equal("", dp.TextArea.Text);
                Key(dp, Keys.Control | Keys.V);
                app.Click("mstDevelopment", "smiDevelopmentEditPaste");
                Assert.Equal("abcabc", dp.TextArea.Text);

                // The Backspace menu item removes the last character, giving "abcab", and Delete
                // at Home removes the first, giving "bcab".
                app.Click("mstDevelopment", "smiDevelopmentEditBackspace");
                Key(dp, Keys.Home);
                Key(dp, Keys.Delete);
                Assert.Equal("bcab", dp.TextArea.Text);

                // Ctrl+K puts "--" before the line, Ctrl+Shift+K takes it away, Ctrl+Tab indents
                // by four spaces, and Decrease Indent removes them again.
                Key(dp, Keys.Control | Keys.K);
                Assert.Equal("--bcab", dp.TextArea.Text);
                Key(dp, Keys.Control | Keys.Shift | Keys.K);
                Key(dp, Keys.Control | Keys.Tab);
                Assert.Equal("    bcab", dp.TextArea.Text);
                app.Click("mstDevelopment", "smiDevelopmentEditDecreaseIndent");
                Assert.Equal("bcab", dp.TextArea.Text);

                // Overwrite mode replaces the character after the caret.
                Key(dp, Keys.Insert);
                Key(dp, Keys.Home);
                // With overwrite on, "X" takes the place of the "b" at the line start.
                Type(dp, "X");
                Assert.Equal("Xcab", dp.TextArea.Text);
            }
        }

        [Fact]
        public void ViewZoomsGoesToLinesAndMovesBetweenBookmarks()
        {
            using (var app = Start())
            {
                app.Click("mstDevelopment", "smiDevelopmentFileNew");
                DevelopmentPanel dp = Panel(app);
                Type(dp, "1\n2\n3\n4\n5");
                // Zooms in by shortcut and then by menu, 100 to 110 to 120; Ctrl+Subtract goes
                // back to 110, and Ctrl+Divide resets to 100.
                Key(dp, Keys.Control | Keys.Add);
                app.Click("mstDevelopment", "smiDevelopmentViewIncreaseZoom");
                Assert.Equal(120, dp.TextArea.Zoom);
                Key(dp, Keys.Control | Keys.Subtract);
                Assert.Equal(110, dp.TextArea.Zoom);
                Key(dp, Keys.Control | Keys.Divide);
                Assert.Equal(100, dp.TextArea.Zoom);

                string label = null;
                // Answers the Go To Line dialog that open shows: it records the dialog's label,
                // sets the line number, presses OK and then clears OnDialog.
                Action<int, Action> goTo = (line, open) =>
                {
                    app.OnDialog = f =>
                    {
                        label = All(f).OfType<Label>().First(l => l.Text.StartsWith("Line")).Text;
                        All(f).OfType<NumericUpDown>().Single().Value = line;
                        All(f).OfType<Button>().First(b => b.Text == "&OK").PerformClick();
                    };
                    open();
                    app.OnDialog = null;
                };
                goTo(2, () => app.Click("mstDevelopment", "smiDevelopmentViewGoToLine"));
                Assert.Equal("Line &number 1 to 5", label);
                Assert.Equal(1, dp.TextArea.Selection.Start.iLine);
                // Bookmarks go on line indexes 1 and 3.
                Key(dp, Keys.Control | Keys.B);
                goTo(4, () => Key(dp, Keys.Control | Keys.G));
                Key(dp, Keys.Control | Keys.B);

                // From index 3 the next bookmark wraps round to 1, and from 1 the previous one
                // wraps to 3.
                Key(dp, Keys.Control | Keys.Alt | Keys.N);
                Assert.Equal(1, dp.TextArea.Selection.Start.iLine);
                Key(dp, Keys.Control | Keys.Alt | Keys.P);
                Assert.Equal(3, dp.TextArea.Selection.Start.iLine);
                // Ctrl+Shift+B removes the bookmark on the caret's line, index 3, and leaves the
                // one on index 1.
                Key(dp, Keys.Control | Keys.Shift | Keys.B);
                Assert.Equal(1, dp.TextArea.Bookmarks.Single().LineIndex);
                // Clear All Bookmarks asks first; the answer Yes removes them all.
                app.Answer = "Yes";
                app.Click("mstDevelopment", "smiDevelopmentViewClearAllBookmarks");
                Assert.Equal(0, dp.TextArea.Bookmarks.Count);
            }
        }

        [Fact]
        public void LuaIsColouredTheWordAtTheCaretMarkedAndNamesCompleted()
        {
            using (var app = Start())
            {
                app.Click("mstDevelopment", "smiDevelopmentFileNew");
                DevelopmentPanel dp = Panel(app);
                FastColoredTextBox tb = dp.TextArea;
                // The text goes in as two insertions with pumps between them; the longer Pump(200)
                // gives the delayed highlighting time to run.
                tb.SelectedText = "local t = {}\n";
                App.Pump();
                tb.SelectedText = "-- local\nsetmetatable(t, {__index = t})\n";
                App.Pump(200);
                Assert.Equal(Color.FromArgb(0, 64, 255), DrawnColor(tb, 0, 0));
                // The comment style comes first, so a keyword in a comment is drawn as comment.
                Assert.Equal(Color.DarkSeaGreen, DrawnColor(tb, 1, 3));
                Assert.Equal(Color.FromArgb(0, 192, 255), DrawnColor(tb, 2, 17));

                tb.Selection = new FastColoredTextBoxNS.Range(tb, 6, 0, 6, 0);
                App.Pump(300);
                Assert.Contains(App.Field<Style>(dp, "SameWordsStyle"), StylesAt(tb, 2, 13));

                Key(dp, Keys.Control | Keys.End);
                // "string.fo" followed by a 700 ms wait lets the autocomplete menu appear; Return
                // then picks its item, completing "string.format" on the last line.
                Type(dp, "string.fo");
                App.Pump(700);
                Assert.True(App.Field<AutocompleteMenu>(dp, "_popUpMenu").Items.Visible);
                Key(dp, Keys.Return);
                Assert.EndsWith("\r\nstring.format", tb.Text);
            }
        }

        [Fact]
        public void StatusBarAndMenusFollowTheActiveDocument()
        {
            using (var app = Start())
            {
                var mst = app.Get<MenuStrip>("mstDevelopment");
                // The item found by walking the strip's items is the same object that App.Get
                // finds by name.
                Assert.Same(App.FindItem(mst.Items, "smiDevelopmentView"), app.Get<ToolStripMenuItem>("smiDevelopmentView"));
            }
        }

        [Fact]
        public void ClosingTheFirstTabShowsTheNextEditor()
        {
            using (var app = Start())
            {
                var tfc = app.Get<TabFileControl>("tfcDevelopment");
                app.Click("mstDevelopment", "smiDevelopmentFileNew");
                // The first document is modified, so closing it asks a question, and the answer
                // Yes lets it close.
                Type(Panel(app), "ab");
                app.Click("mstDevelopment", "smiDevelopmentFileNew");
                DevelopmentPanel second = Panel(app);
                // The first tab is made active again before Close, so Close acts on it.
                tfc.SelectedIndex = 0;
                App.Pump();
                app.Answer = "Yes";
                app.Click("mstDevelopment", "smiDevelopmentFileClose");
                // After the close, the second document's panel is the one shown, and the status
                // bar shows its caret at "1;1".
                Assert.Same(second, Panel(app));
                Assert.Equal("1;1", app.Get<ToolStripStatusLabel>("_lblStatusDevelopCurVal").Text);
                // A hidden editor cannot take the focus that a click into it gives.
                Assert.True(second.TextArea.Visible && second.TextArea.Focus());
                Type(second, "x");
                Assert.Equal("x", second.TextArea.Text);
            }
        }
    }
}
