/*
 * Opens the main form and checks its six tab captions, the start tab, the menu item counts, and
 * tab switching by Ctrl+digit and by mouse click.
 */
using System.Windows.Forms;
using BriveRa.CTRL;
using Xunit;

namespace BriveRa.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainFormOpensWithSixTabsAndMenus()
        {
            using (var app = new App())
            {
                var tabs = app.Get<TabControlBase>("tabMain");
                Assert.Equal(new[] { "Help (1)", "Development (2)", "Dashboard Configurator (3)", "Compiler (4)", "CAN Log Parser (5)", "Settings (6)" },
                             new[] { tabs.TabPages[0].Text, tabs.TabPages[1].Text, tabs.TabPages[2].Text, tabs.TabPages[3].Text, tabs.TabPages[4].Text, tabs.TabPages[5].Text });
                // The start tab is Help.
                Assert.Equal(0, tabs.SelectedIndex);
                Assert.Equal(3, app.Get<MenuStrip>("mstDevelopment").Items.Count);
                Assert.Equal(2, app.Get<MenuStrip>("mstDashboardConfigurator").Items.Count);

                // Ctrl+4 switches to the Compiler tab.
                app.Call("_frmMain_KeyDown", app.Form, new KeyEventArgs(Keys.Control | Keys.D4));
                // Tab indexes count from zero while the captions count from one, so Ctrl+4 selects
                // index 3.
                Assert.Equal(3, tabs.SelectedIndex);
                // A click on a tab selects it.
                var r = tabs.GetTabRect(2);
                // OnMouseDown is protected, so reflection sends a left click at the centre of tab
                // 2's rectangle.
                typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(tabs, new object[] { new MouseEventArgs(MouseButtons.Left, 1, r.X + r.Width / 2, r.Y + r.Height / 2, 0) });
                Assert.Equal(2, tabs.SelectedIndex);
            }
        }
    }
}
