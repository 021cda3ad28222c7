/*
 * Runs the main window's start-up: it works out the application and tools folders and resets the
 * tab captions. It then builds the Development and Dashboard Configurator menus in code and sets
 * the file filters and option lists on the compiler and CAN log parser panels. Next it loads the
 * settings, uses them to restore the window and each panel's last choices, fills in the product
 * information labels, and binds the settings to the property grid. The order matters: the option
 * lists must exist before saved options are looked up in them, and _settings must be loaded before
 * anything reads it. Every created menu item is also stored in a form field named like the item's
 * Name, so other handlers can reach it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Text.Json;
using System.IO.Ports;

using System.Reflection;
using FastColoredTextBoxNS;
using System.Drawing.Drawing2D;

using BriveRa.BASE;
using BriveRa.SETS;
using BriveRa.CMP;
using BriveRa.CANL;

using Microsoft.Win32;

namespace BriveRa
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        #region Compiler

        #region Event Handlers
        /// <summary>
        /// Load handler for the form; everything runs once, top to bottom, before the user sees the
        /// window, and ends by selecting the Help tab.
        /// </summary>
        private void _frmMain_Load(object sender, EventArgs e)
        {
            // AppContext.BaseDirectory is expected to end with a directory separator, so cutting
            // the last character leaves the folder path itself and GetDirectoryName then returns
            // its parent. For example, "C:\App\bin\" becomes "C:\App\bin" and then "C:\App". The
            // application base directory is therefore one level above the folder holding the
            // executable.
            _applicationBaseDirectoryFullPath = Path.GetDirectoryName(AppContext.BaseDirectory.Substring(0, AppContext.BaseDirectory.Length - 1));
            // The tools folder sits directly under the directory computed above, for example
            // "C:\App" joined with TOOLS_DIRECTORY_NAME.
            _toolsDirectoryFullPath = Path.Combine(_applicationBaseDirectoryFullPath, TOOLS_DIRECTORY_NAME);

            // The support link starts hidden; nothing in this handler shows it again.
            llbSupport.Visible = false;

            // The caption is refreshed before _loadOrCreateSettings runs further down, so this
            // call happens while settings from this load are not yet in place.
            _UpdateMainFormTitle();

            // Restore tab names (+numbering) that might have been globalized...
            tabMain.TabPages[(int)TabPageString.Help].Text = "Help (1)";
            // Each page is addressed by casting a TabPageString value to an int index, so the
            // enum's order must match the order of pages in tabMain or the wrong page gets the
            // caption. The numbers in parentheses run 1 to 6 in that same order.
            tabMain.TabPages[(int)TabPageString.Development].Text = "Development (2)";
            tabMain.TabPages[(int)TabPageString.DashboardConfigurator].Text = "Dashboard Configurator (3)";
            tabMain.TabPages[(int)TabPageString.Compiler].Text = "Compiler (4)";
            tabMain.TabPages[(int)TabPageString.CANLogParser].Text = "CAN Log Parser (5)";
            tabMain.TabPages[(int)TabPageString.Settings].Text = "Settings (6)";

            // Create the Development Menu...
            mstDevelopment.Items.Clear();

            // Each ToolStripMenuItem here is built from its text (an ampersand marks the access
            // key), no image, a click handler and a Name. The top-level File item gets a handler
            // of its own in addition to its drop-down entries.
            ToolStripMenuItem fileItem = new ToolStripMenuItem("&File", null, new System.EventHandler(_smiDevelopmentFile_Click), "smiDevelopmentFile");
            // Holds the item in the form field of the same name, so code outside this method can
            // reach the runtime-built item.
            smiDevelopmentFile = (ToolStripMenuItem)fileItem;

            // File -> New
            ToolStripMenuItem fileItemNew = new ToolStripMenuItem("&New", null, new System.EventHandler(_smiDevelopmentFileNew_Click), "smiDevelopmentFileNew");
            // Ctrl+N belongs to the Development menu only; the Dashboard Configurator menu uses
            // display strings instead of real shortcuts for its New entries.
            fileItemNew.ShortcutKeys = ((Keys)((Keys.Control | Keys.N)));
            fileItem.DropDownItems.Add(fileItemNew);
            smiDevelopmentFileNew = (ToolStripMenuItem)fileItemNew;

            // File -> Open
            ToolStripMenuItem fileItemOpen = new ToolStripMenuItem("&Open...", null, new System.EventHandler(_smiDevelopmentFileOpen_Click), "smiDevelopmentFileOpen");
            fileItemOpen.ShortcutKeys = ((Keys)((Keys.Control | Keys.O)));
            fileItem.DropDownItems.Add(fileItemOpen);
            smiDevelopmentFileOpen = (ToolStripMenuItem)fileItemOpen;

            // Separator
            ToolStripSeparator fileSep1 = new ToolStripSeparator();
            // Separators only group entries visually and are not kept in fields, because nothing
            // changes them later.
            fileItem.DropDownItems.Add(fileSep1);

            // File -> Save
            ToolStripMenuItem fileItemSave = new ToolStripMenuItem("&Save", null, new System.EventHandler(_smiDevelopmentFileSave_Click), "smiDevelopmentFileSave");
            fileItemSave.ShortcutKeys = ((Keys)((Keys.Control | Keys.S)));
            fileItem.DropDownItems.Add(fileItemSave);
            smiDevelopmentFileSave = (ToolStripMenuItem)fileItemSave;

            // File -> Save As
            ToolStripMenuItem fileItemSaveAs = new ToolStripMenuItem("Save &As...", null, new System.EventHandler(_smiDevelopmentFileSaveAs_Click), "smiDevelopmentFileSaveAs");
            // Save As adds Shift to the Save combination, giving Ctrl+Shift+S.
            fileItemSaveAs.ShortcutKeys = ((Keys)(((Keys.Control | Keys.Shift) | Keys.S)));
            fileItem.DropDownItems.Add(fileItemSaveAs);
            smiDevelopmentFileSaveAs = (ToolStripMenuItem)fileItemSaveAs;

            // Separator
            ToolStripSeparator fileSep2 = new ToolStripSeparator();
            fileItem.DropDownItems.Add(fileSep2);

            // File -> Close
            ToolStripMenuItem fileItemClose = new ToolStripMenuItem("&Close", null, new System.EventHandler(_smiDevelopmentFileClose_Click), "smiDevelopmentFileClose");
            // Ctrl+W and, below, Ctrl+Shift+W repeat in the Dashboard Configurator File menu with
            // the same meaning of Close and Close All.
            fileItemClose.ShortcutKeys = ((Keys)((Keys.Control | Keys.W)));
            fileItem.DropDownItems.Add(fileItemClose);
            smiDevelopmentFileClose = (ToolStripMenuItem)fileItemClose;

            // File -> CloseAll
            ToolStripMenuItem fileItemCloseAll = new ToolStripMenuItem("C&lose All", null, new System.EventHandler(_smiDevelopmentFileCloseAll_Click), "smiDevelopmentFileCloseAll");
            fileItemCloseAll.ShortcutKeys = ((Keys)(((Keys.Control | Keys.Shift) | Keys.W)));
            fileItem.DropDownItems.Add(fileItemCloseAll);
            smiDevelopmentFileCloseAll = (ToolStripMenuItem)fileItemCloseAll;

            // The top-level item is added only after all its children are filled. The order of the
            // Items.Add calls (File, Edit, View) sets the left-to-right order on the strip.
            mstDevelopment.Items.Add(fileItem);

            // The Edit menu follows the same pattern as File: create the parent, add each child
            // with its handler and shortcut, store each in its field, then attach the parent to
            // the strip.
            ToolStripMenuItem editItem = new ToolStripMenuItem("&Edit", null, new System.EventHandler(_smiDevelopmentEdit_Click), "smiDevelopmentEdit");
            smiDevelopmentEdit = (ToolStripMenuItem)editItem;

            // Edit -> Find...
            ToolStripMenuItem editItemFind = new ToolStripMenuItem("&Find...", null, new System.EventHandler(_smiDevelopmentEditFind_Click), "smiDevelopmentEditFind");
            editItemFind.ShortcutKeys = ((Keys)((Keys.Control | Keys.F)));
            editItem.DropDownItems.Add(editItemFind);
            smiDevelopmentEditFind = (ToolStripMenuItem)editItemFind;

            // Edit -> Replace...
            ToolStripMenuItem editItemReplace = new ToolStripMenuItem("&Replace...", null, new System.EventHandler(_smiDevelopmentEditReplace_Click), "smiDevelopmentEditReplace");
            // Replace uses Ctrl+H rather than a letter in its name, and the Dashboard Configurator
            // Replace item repeats the same combination.
            editItemReplace.ShortcutKeys = ((Keys)((Keys.Control | Keys.H)));
            editItem.DropDownItems.Add(editItemReplace);
            smiDevelopmentEditReplace = (ToolStripMenuItem)editItemReplace;

            // Separator
            ToolStripSeparator editSep1 = new ToolStripSeparator();
            editItem.DropDownItems.Add(editSep1);

            // Edit -> Undo
            ToolStripMenuItem editItemUndo = new ToolStripMenuItem("&Undo", null, new System.EventHandler(_smiDevelopmentEditUndo_Click), "smiDevelopmentEditUndo");
            editItemUndo.ShortcutKeys = ((Keys)((Keys.Control | Keys.Z)));
            editItem.DropDownItems.Add(editItemUndo);
            smiDevelopmentEditUndo = (ToolStripMenuItem)editItemUndo;

            // Edit -> Redo
            ToolStripMenuItem editItemRedo = new ToolStripMenuItem("&Redo", null, new System.EventHandler(_smiDevelopmentEditRedo_Click), "smiDevelopmentEditRedo");
            editItemRedo.ShortcutKeys = ((Keys)((Keys.Control | Keys.Y)));
            editItem.DropDownItems.Add(editItemRedo);
            smiDevelopmentEditRedo = (ToolStripMenuItem)editItemRedo;

            // Separator
            ToolStripSeparator editSep2 = new ToolStripSeparator();
            editItem.DropDownItems.Add(editSep2);

            // Edit -> Insert/Replace Mode
            ToolStripMenuItem editItemInsertReplaceMode = new ToolStripMenuItem("Insert/Replace &Mode", null, new System.EventHandler(_smiDevelopmentEditToggleInsertReplaceMode_Click), "smiDevelopmentEditToggleInsertReplaceMode");
            // Insert on its own is accepted as a shortcut because Insert and Delete are among the
            // keys a menu shortcut may use without a modifier.
            editItemInsertReplaceMode.ShortcutKeys = (Keys.Insert);
            editItem.DropDownItems.Add(editItemInsertReplaceMode);
            smiDevelopmentEditToggleInsertReplaceMode = (ToolStripMenuItem)editItemInsertReplaceMode;

            // Separator
            ToolStripSeparator editSep3 = new ToolStripSeparator();
            editItem.DropDownItems.Add(editSep3);

            // Edit -> Backspace
            ToolStripMenuItem editItemBackspace = new ToolStripMenuItem("&Backspace", null, new System.EventHandler(_smiDevelopmentEditBackspace_Click), "smiDevelopmentEditBackspace");
            // Only a display string is set here and no ShortcutKeys value, so the menu shows
            // "Backspace" but does not capture that key. The key press goes on to the focused
            // control, and the menu entry works only by clicking it.
            editItemBackspace.ShortcutKeyDisplayString = "Backspace";
            editItem.DropDownItems.Add(editItemBackspace);
            smiDevelopmentEditBackspace = (ToolStripMenuItem)editItemBackspace;

            // Edit -> Delete
            ToolStripMenuItem editItemDelete = new ToolStripMenuItem("&Delete", null, new System.EventHandler(_smiDevelopmentEditDelete_Click), "smiDevelopmentEditDelete");
            // Unlike Backspace just above, Delete is registered as a real shortcut on this item.
            editItemDelete.ShortcutKeys = (Keys.Delete);
            editItem.DropDownItems.Add(editItemDelete);
            smiDevelopmentEditDelete = (ToolStripMenuItem)editItemDelete;

            // Edit -> Cut
            ToolStripMenuItem editItemCut = new ToolStripMenuItem("Cu&t", null, new System.EventHandler(_smiDevelopmentEditCut_Click), "smiDevelopmentEditCut");
            editItemCut.ShortcutKeys = ((Keys)((Keys.Control | Keys.X)));
            editItem.DropDownItems.Add(editItemCut);
            smiDevelopmentEditCut = (ToolStripMenuItem)editItemCut;

            // Edit -> Copy
            ToolStripMenuItem editItemCopy = new ToolStripMenuItem("&Copy", null, new System.EventHandler(_smiDevelopmentEditCopy_Click), "smiDevelopmentEditCopy");
            editItemCopy.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
            editItem.DropDownItems.Add(editItemCopy);
            smiDevelopmentEditCopy = (ToolStripMenuItem)editItemCopy;

            // Edit -> Paste
            ToolStripMenuItem editItemPaste = new ToolStripMenuItem("&Paste", null, new System.EventHandler(_smiDevelopmentEditPaste_Click), "smiDevelopmentEditPaste");
            editItemPaste.ShortcutKeys = ((Keys)((Keys.Control | Keys.V)));
            editItem.DropDownItems.Add(editItemPaste);
            smiDevelopmentEditPaste = (ToolStripMenuItem)editItemPaste;

            // Separator
            ToolStripSeparator editSep4 = new ToolStripSeparator();
            editItem.DropDownItems.Add(editSep4);

            // Edit -> Comment
            ToolStripMenuItem editItemComment = new ToolStripMenuItem("Co&mment", null, new System.EventHandler(_smiDevelopmentEditComment_Click), "smiDevelopmentEditComment");
            // Comment uses Ctrl+K, and Uncomment below adds Shift to the same key.
            editItemComment.ShortcutKeys = ((Keys)((Keys.Control | Keys.K)));
            editItem.DropDownItems.Add(editItemComment);
            smiDevelopmentEditComment = (ToolStripMenuItem)editItemComment;

            // Edit -> Uncomment
            ToolStripMenuItem editItemUncomment = new ToolStripMenuItem("Uncomme&nt", null, new System.EventHandler(_smiDevelopmentEditUncomment_Click), "smiDevelopmentEditUncomment");
            editItemUncomment.ShortcutKeys = ((Keys)(((Keys.Control | Keys.Shift) | Keys.K)));
            editItem.DropDownItems.Add(editItemUncomment);
            smiDevelopmentEditUncomment = (ToolStripMenuItem)editItemUncomment;

            // Separator
            ToolStripSeparator editSep5 = new ToolStripSeparator();
            editItem.DropDownItems.Add(editSep5);

            // Edit -> Increase Indent
            ToolStripMenuItem editItemIncreaseIndent = new ToolStripMenuItem("&Increase Indent", null, new System.EventHandler(_smiDevelopmentEditIncreaseIndent_Click), "smiDevelopmentEditIncreaseIndent");
            // Ctrl+Tab is a real shortcut for Increase Indent, while Decrease Indent below is text
            // only.
            editItemIncreaseIndent.ShortcutKeys = ((Keys)((Keys.Tab | Keys.Control)));
            editItem.DropDownItems.Add(editItemIncreaseIndent);
            smiDevelopmentEditIncreaseIndent = (ToolStripMenuItem)editItemIncreaseIndent;

            // Edit -> Decrease Indent
            ToolStripMenuItem editItemDecreaseIndent = new ToolStripMenuItem("&Decrease Indent", null, new System.EventHandler(_smiDevelopmentEditDecreaseIndent_Click), "smiDevelopmentEditDecreaseIndent");
            // Shift+Tab is shown but not registered, since a shortcut needs Ctrl or Alt with a
            // non-function key. The key press therefore reaches the editor directly.
            editItemDecreaseIndent.ShortcutKeyDisplayString = "Shift+Tab";
            editItem.DropDownItems.Add(editItemDecreaseIndent);
            smiDevelopmentEditDecreaseIndent = (ToolStripMenuItem)editItemDecreaseIndent;

            // Separator
            ToolStripSeparator editSep6 = new ToolStripSeparator();
            editItem.DropDownItems.Add(editSep6);

            // Edit -> Select All
            ToolStripMenuItem editItemSelectAll = new ToolStripMenuItem("&Select All", null, new System.EventHandler(_smiDevelopmentEditSelectAll_Click), "smiDevelopmentEditSelectAll");
            // Ctrl+A closes the Edit menu, and the strip then receives the View menu.
            editItemSelectAll.ShortcutKeys = ((Keys)((Keys.Control | Keys.A)));
            editItem.DropDownItems.Add(editItemSelectAll);
            smiDevelopmentEditSelectAll = (ToolStripMenuItem)editItemSelectAll;

            mstDevelopment.Items.Add(editItem);

            ToolStripMenuItem viewItem = new ToolStripMenuItem("&View", null, new System.EventHandler(_smiDevelopmentView_Click), "smiDevelopmentView");
            smiDevelopmentView = (ToolStripMenuItem)viewItem;

            // View -> Increase Zoom
            ToolStripMenuItem viewItemIncreaseZoom = new ToolStripMenuItem("&Increase Zoom", null, new System.EventHandler(_smiDevelopmentViewIncreaseZoom_Click), "smiDevelopmentViewIncreaseZoom");
            // Keys.Add is the numeric keypad plus key. The custom display string names it as
            // "Ctrl+Num +" so users know the main-keyboard plus is not meant.
            viewItemIncreaseZoom.ShortcutKeys = ((Keys)((Keys.Add | Keys.Control)));
            viewItemIncreaseZoom.ShortcutKeyDisplayString = "Ctrl+Num +";
            viewItem.DropDownItems.Add(viewItemIncreaseZoom);
            smiDevelopmentViewIncreaseZoom = (ToolStripMenuItem)viewItemIncreaseZoom;

            // View -> Decrease Zoom
            ToolStripMenuItem viewItemDecreaseZoom = new ToolStripMenuItem("&Decrease Zoom", null, new System.EventHandler(_smiDevelopmentViewDecreaseZoom_Click), "smiDevelopmentViewDecreaseZoom");
            // Keys.Subtract is the keypad minus, shown the same way as zoom-in.
            viewItemDecreaseZoom.ShortcutKeys = ((Keys)((Keys.Subtract | Keys.Control)));
            viewItemDecreaseZoom.ShortcutKeyDisplayString = "Ctrl+Num -";
            viewItem.DropDownItems.Add(viewItemDecreaseZoom);
            smiDevelopmentViewDecreaseZoom = (ToolStripMenuItem)viewItemDecreaseZoom;

            // View -> Default Zoom
            ToolStripMenuItem viewItemDefaultZoom = new ToolStripMenuItem("Default &Zoom", null, new System.EventHandler(_smiDevelopmentViewDefaultZoom_Click), "smiDevelopmentViewDefaultZoom");
            // Keys.Divide is the keypad slash, used here to reset zoom to its default.
            viewItemDefaultZoom.ShortcutKeys = ((Keys)((Keys.Divide | Keys.Control)));
            viewItemDefaultZoom.ShortcutKeyDisplayString = "Ctrl+Num /";
            viewItem.DropDownItems.Add(viewItemDefaultZoom);
            smiDevelopmentViewDefaultZoom = (ToolStripMenuItem)viewItemDefaultZoom;

            // Separator
            ToolStripSeparator viewSep1 = new ToolStripSeparator();
            viewItem.DropDownItems.Add(viewSep1);

            // View -> Goto Line
            ToolStripMenuItem viewItemGoToLine = new ToolStripMenuItem("&Go To Line...", null, new System.EventHandler(_smiDevelopmentViewGoToLine_Click), "smiDevelopmentViewGoToLine");
            // Go To Line uses Ctrl+G.
            viewItemGoToLine.ShortcutKeys = ((Keys)((Keys.G | Keys.Control)));
            viewItem.DropDownItems.Add(viewItemGoToLine);
            smiDevelopmentViewGoToLine = (ToolStripMenuItem)viewItemGoToLine;

            // Separator
            ToolStripSeparator viewSep2 = new ToolStripSeparator();
            viewItem.DropDownItems.Add(viewSep2);

            // View -> Set Bookmark
            ToolStripMenuItem viewItemSetBookmark = new ToolStripMenuItem("&Set Bookmark", null, new System.EventHandler(_smiDevelopmentViewSetBookmark_Click), "smiDevelopmentViewSetBookmark");
            viewItemSetBookmark.ShortcutKeys = ((Keys)((Keys.B | Keys.Control)));
            viewItem.DropDownItems.Add(viewItemSetBookmark);
            smiDevelopmentViewSetBookmark = (ToolStripMenuItem)viewItemSetBookmark;

            // View -> Remove Bookmark
            ToolStripMenuItem viewItemRemoveBookmark = new ToolStripMenuItem("&Remove Bookmark", null, new System.EventHandler(_smiDevelopmentViewRemoveBookmark_Click), "smiDevelopmentViewRemoveBookmark");
            viewItemRemoveBookmark.ShortcutKeys = ((Keys)(((Keys.B | Keys.Shift) | Keys.Control)));
            viewItem.DropDownItems.Add(viewItemRemoveBookmark);
            smiDevelopmentViewRemoveBookmark = (ToolStripMenuItem)viewItemRemoveBookmark;

            // View -> Next Bookmark
            ToolStripMenuItem viewItemNextBookmark = new ToolStripMenuItem("&Next Bookmark", null, new System.EventHandler(_smiDevelopmentViewNextBookmark_Click), "smiDevelopmentViewNextBookmark");
            viewItemNextBookmark.ShortcutKeys = ((Keys)(((Keys.N | Keys.Control) | Keys.Alt)));
            viewItem.DropDownItems.Add(viewItemNextBookmark);
            smiDevelopmentViewNextBookmark = (ToolStripMenuItem)viewItemNextBookmark;

            // View -> Previous Bookmark
            ToolStripMenuItem viewItemPreviousBookmark = new ToolStripMenuItem("&Previous Bookmark", null, new System.EventHandler(_smiDevelopmentViewPreviousBookmark_Click), "smiDevelopmentViewPreviousBookmark");
            // Ctrl+Alt+P steps back through bookmarks, mirroring Ctrl+Alt+N.
            viewItemPreviousBookmark.ShortcutKeys = ((Keys)(((Keys.P | Keys.Control) | Keys.Alt)));
            viewItem.DropDownItems.Add(viewItemPreviousBookmark);
            smiDevelopmentViewPreviousBookmark = (ToolStripMenuItem)viewItemPreviousBookmark;

            // View -> Clear All Bookmark
            ToolStripMenuItem viewItemClearAllBookmarks = new ToolStripMenuItem("&Clear All Bookmarks...", null, new System.EventHandler(_smiDevelopmentViewClearAllBookmarks_Click), "smiDevelopmentViewClearAllBookmarks");
            // The trailing "..." in the text marks that the clear-all command may prompt before
            // acting.
            viewItemClearAllBookmarks.ShortcutKeys = ((Keys)(((Keys.B | Keys.Control) | Keys.Alt)));
            viewItem.DropDownItems.Add(viewItemClearAllBookmarks);
            smiDevelopmentViewClearAllBookmarks = (ToolStripMenuItem)viewItemClearAllBookmarks;

            // View is added last, completing the Development strip as File, Edit, View.
            mstDevelopment.Items.Add(viewItem);

            // Create the Dashboard Configurator Menu...
            mstDashboardConfigurator.Items.Clear();

            // Second menu strip, for the Dashboard Configurator tab; its top-level File item also
            // has its own click handler.
            ToolStripMenuItem fileItemDCTop = new ToolStripMenuItem("&File", null, new System.EventHandler(smiDashboardConfiguratorFile_Click), "smiDashboardConfiguratorFile");
            smiDashboardConfiguratorFile = (ToolStripMenuItem)fileItemDCTop;

            // File -> New Dashboard Project Config File...
            ToolStripMenuItem fileItemNewDashboardProjectUDSDC = new ToolStripMenuItem("&New Dashboard Project", null, null, "smiDashboardConfiguratorFileNewDashboardProject");
            // Parent entry created with a null handler, so clicking it only opens its UDS and
            // J1939 submenu.
            smiDashboardConfiguratorFileNewDashboardProject = (ToolStripMenuItem)fileItemNewDashboardProjectUDSDC;

			// The UDS variant of a new dashboard project. Its parent variable also carries "UDS"
			// in its name, but it holds both the UDS and J1939 children.
			ToolStripMenuItem fileItemNewDashboardProjectUDSDC1 = new ToolStripMenuItem("&UDS", null, new System.EventHandler(_smiDashboardConfiguratorFileNewDashboardProjectUDS_Click), "smiDashboardConfiguratorFileNewDashboardProjectUDS");
            // "Ctrl+N+U" is display text only; no ShortcutKeys value is set, so the menu registers
            // nothing for this chord. Ctrl+N is registered on the Development menu instead.
            fileItemNewDashboardProjectUDSDC1.ShortcutKeyDisplayString = "Ctrl+N+U";
            fileItemNewDashboardProjectUDSDC.DropDownItems.Add(fileItemNewDashboardProjectUDSDC1);
            smiDashboardConfiguratorFileNewDashboardProjectUDS = (ToolStripMenuItem)fileItemNewDashboardProjectUDSDC1;

			// J1939 sibling of the entry above, added to the same parent variable.
			ToolStripMenuItem fileItemNewDashboardProjectJ1939DC = new ToolStripMenuItem("&J1939", null, new System.EventHandler(_smiDashboardConfiguratorFileNewDashboardProjectJ1939_Click), "smiDashboardConfiguratorFileNewDashboardProjectJ1939");
            fileItemNewDashboardProjectJ1939DC.ShortcutKeyDisplayString = "Ctrl+N+J";
            fileItemNewDashboardProjectUDSDC.DropDownItems.Add(fileItemNewDashboardProjectJ1939DC);
            smiDashboardConfiguratorFileNewDashboardProjectJ1939 = (ToolStripMenuItem)fileItemNewDashboardProjectJ1939DC;
            
            // The parent goes into File only after both children are attached.
            fileItemDCTop.DropDownItems.Add(fileItemNewDashboardProjectUDSDC);

			// File -> Open Dashboard Project Config File...
			ToolStripMenuItem fileItemOpenDashboardProjectUDSDC = new ToolStripMenuItem("&Open Dashboard Project", null, null, "smiDashboardConfiguratorFileOpenDashboardProject");
			// Same two-level pattern for opening a dashboard project: a handler-less parent with
			// UDS and J1939 children.
			smiDashboardConfiguratorFileOpenDashboardProject = (ToolStripMenuItem)fileItemOpenDashboardProjectUDSDC;

            ToolStripMenuItem fileItemOpenDashboardProjectUDSDC1 = new ToolStripMenuItem("&UDS...", null, new System.EventHandler(_smiDashboardConfiguratorFileOpenDashboardProjectUDS_Click), "smiDashboardConfiguratorFileOpenDashboardProjectUDS");
            // The Open chords follow the same naming as New with O in place of N, and they are
            // display text only.
            fileItemOpenDashboardProjectUDSDC1.ShortcutKeyDisplayString = "Ctrl+O+U";
			fileItemOpenDashboardProjectUDSDC.DropDownItems.Add(fileItemOpenDashboardProjectUDSDC1);
            smiDashboardConfiguratorFileOpenDashboardProjectUDS = (ToolStripMenuItem)fileItemOpenDashboardProjectUDSDC1;

            ToolStripMenuItem fileItemOpenDashboardProjectJ1939DC = new ToolStripMenuItem("&J1939...", null, new System.EventHandler(_smiDashboardConfiguratorFileOpenDashboardProjectJ1939_Click), "smiDashboardConfiguratorFileOpenDashboardProjectJ1939");
            fileItemOpenDashboardProjectJ1939DC.ShortcutKeyDisplayString = "Ctrl+O+J";
            fileItemOpenDashboardProjectUDSDC.DropDownItems.Add(fileItemOpenDashboardProjectJ1939DC);
            smiDashboardConfiguratorFileOpenDashboardProjectJ1939 = (ToolStripMenuItem)fileItemOpenDashboardProjectJ1939DC;

            // Adding this parent places Open Dashboard Project directly under New Dashboard
            // Project in File.
            fileItemDCTop.DropDownItems.Add(fileItemOpenDashboardProjectUDSDC);

            // Separator
            ToolStripSeparator fileDCSep1 = new ToolStripSeparator();
            // The separator splits dashboard project entries from library entries.
            fileItemDCTop.DropDownItems.Add(fileDCSep1);

            // File -> New PIDs Library Config File...
            ToolStripMenuItem fileItemNewPIDsLibraryUDSDC = new ToolStripMenuItem("&New PIDs Library", null, null, "smiDashboardConfiguratorFileNewPIDsLibrary");
            // The PIDs library entries repeat the New/Open pattern with UDS and J1939 children.
            smiDashboardConfiguratorFileNewPIDsLibrary = (ToolStripMenuItem)fileItemNewPIDsLibraryUDSDC;

            ToolStripMenuItem fileItemNewPIDsLibraryUDSDC1 = new ToolStripMenuItem("&UDS", null, new System.EventHandler(_smiDashboardConfiguratorFileNewPIDsLibraryUDS_Click), "smiDashboardConfiguratorFileNewPIDsLibraryUDS");
            // The library chords add Shift to the project chords, for example Ctrl+Shift+N+U
            // against Ctrl+N+U, and are likewise not registered.
            fileItemNewPIDsLibraryUDSDC1.ShortcutKeyDisplayString = "Ctrl+Shift+N+U";
            fileItemNewPIDsLibraryUDSDC.DropDownItems.Add(fileItemNewPIDsLibraryUDSDC1);
            smiDashboardConfiguratorFileNewPIDsLibraryUDS = (ToolStripMenuItem)fileItemNewPIDsLibraryUDSDC1;

            ToolStripMenuItem fileItemNewPIDsLibraryJ1939DC = new ToolStripMenuItem("&J1939", null, new System.EventHandler(_smiDashboardConfiguratorFileNewPIDsLibraryJ1939_Click), "smiDashboardConfiguratorFileNewPIDsLibraryJ1939");
            fileItemNewPIDsLibraryJ1939DC.ShortcutKeyDisplayString = "Ctrl+Shift+N+J";
            fileItemNewPIDsLibraryUDSDC.DropDownItems.Add(fileItemNewPIDsLibraryJ1939DC);
            smiDashboardConfiguratorFileNewPIDsLibraryJ1939 = (ToolStripMenuItem)fileItemNewPIDsLibraryJ1939DC;

            // With this parent added, File has New and Open for projects, then New for PIDs
            // libraries.
            fileItemDCTop.DropDownItems.Add(fileItemNewPIDsLibraryUDSDC);

			// File -> Open PIDs Library Config File...
			ToolStripMenuItem fileItemOpenPIDsLibraryUDSDC = new ToolStripMenuItem("&Open PIDs Library", null, null, "smiDashboardConfiguratorFileOpenPIDsLibrary");
            // Handler-less parent for opening a PIDs library.
            smiDashboardConfiguratorFileOpenPIDsLibrary = (ToolStripMenuItem)fileItemOpenPIDsLibraryUDSDC;

            ToolStripMenuItem fileItemOpenPIDsLibraryUDSDC1 = new ToolStripMenuItem("&UDS...", null, new System.EventHandler(_smiDashboardConfiguratorFileOpenPIDsLibraryUDS_Click), "smiDashboardConfiguratorFileOpenPIDsLibraryUDS");
            fileItemOpenPIDsLibraryUDSDC1.ShortcutKeyDisplayString = "Ctrl+Shift+O+U";
            fileItemOpenPIDsLibraryUDSDC.DropDownItems.Add(fileItemOpenPIDsLibraryUDSDC1);
            smiDashboardConfiguratorFileOpenPIDsLibraryUDS = (ToolStripMenuItem)fileItemOpenPIDsLibraryUDSDC1;

            ToolStripMenuItem fileItemOpenPIDsLibraryJ1939DC = new ToolStripMenuItem("&J1939...", null, new System.EventHandler(_smiDashboardConfiguratorFileOpenPIDsLibraryJ1939_Click), "smiDashboardConfiguratorFileOpenPIDsLibraryJ1939");
            fileItemOpenPIDsLibraryJ1939DC.ShortcutKeyDisplayString = "Ctrl+Shift+O+J";
            fileItemOpenPIDsLibraryUDSDC.DropDownItems.Add(fileItemOpenPIDsLibraryJ1939DC);
            smiDashboardConfiguratorFileOpenPIDsLibraryJ1939 = (ToolStripMenuItem)fileItemOpenPIDsLibraryJ1939DC;

			// Unlike the project and PIDs entries, the gauges library items below are single
			// entries without UDS or J1939 children.
			fileItemDCTop.DropDownItems.Add(fileItemOpenPIDsLibraryUDSDC);

            // File -> New Gauges Library XML File...
            ToolStripMenuItem fileItemNewGaugesLibraryDC = new ToolStripMenuItem("&New Gauges Library", null, new System.EventHandler(_smiDashboardConfiguratorFileNewGaugesLibrary_Click), "smiDashboardConfiguratorFileNewGaugesLibrary");
            fileItemNewGaugesLibraryDC.ShortcutKeys = ((Keys)(((Keys.N | Keys.Control) | Keys.Alt)));
            fileItemDCTop.DropDownItems.Add(fileItemNewGaugesLibraryDC);
            smiDashboardConfiguratorFileNewGaugesLibrary = (ToolStripMenuItem)fileItemNewGaugesLibraryDC;

            // File -> Open Gauges Library XML File...
            ToolStripMenuItem fileItemOpenGaugesLibraryDC = new ToolStripMenuItem("&Open Gauges Library...", null, new System.EventHandler(_smiDashboardConfiguratorFileOpenGaugesLibraryClick), "smiDashboardConfiguratorFileOpenGaugesLibrary");
            // Ctrl+Alt+O opens a gauges library, and it is the only real Open shortcut in this
            // menu.
            fileItemOpenGaugesLibraryDC.ShortcutKeys = ((Keys)(((Keys.O | Keys.Control) | Keys.Alt)));
            fileItemDCTop.DropDownItems.Add(fileItemOpenGaugesLibraryDC);
            smiDashboardConfiguratorFileOpenGaugesLibrary = (ToolStripMenuItem)fileItemOpenGaugesLibraryDC;

            // Separator
            ToolStripSeparator fileDCSep2 = new ToolStripSeparator();
            fileItemDCTop.DropDownItems.Add(fileDCSep2);

            // File -> Save
            ToolStripMenuItem fileItemSaveDC = new ToolStripMenuItem("&Save", null, new System.EventHandler(_smiDashboardConfiguratorFileSave_Click), "smiDashboardConfiguratorFileSave");
            fileItemSaveDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.S)));
            fileItemDCTop.DropDownItems.Add(fileItemSaveDC);
            smiDashboardConfiguratorFileSave = (ToolStripMenuItem)fileItemSaveDC;

            // File -> Save As
            ToolStripMenuItem fileItemSaveAsDC = new ToolStripMenuItem("Save &As...", null, new System.EventHandler(_smiDashboardConfiguratorFileSaveAs_Click), "smiDashboardConfiguratorFileSaveAs");
            fileItemSaveAsDC.ShortcutKeys = ((Keys)(((Keys.Control | Keys.Shift) | Keys.S)));
            fileItemDCTop.DropDownItems.Add(fileItemSaveAsDC);
            smiDashboardConfiguratorFileSaveAs = (ToolStripMenuItem)fileItemSaveAsDC;

            // Separator
            ToolStripSeparator fileDCSep3 = new ToolStripSeparator();
            fileItemDCTop.DropDownItems.Add(fileDCSep3);

            // File -> Export Dashboard Project...
            ToolStripMenuItem fileItemExportDashboardProjectDC = new ToolStripMenuItem("&Export Dashboard Project...", null, new System.EventHandler(_smiDashboardConfiguratorFileExportDashboardProject_Click), "smiDashboardConfiguratorFileExportDashboardProject");
            // Export Dashboard Project is reached with Ctrl+E, and no other item here uses that
            // combination.
            fileItemExportDashboardProjectDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.E)));
            fileItemDCTop.DropDownItems.Add(fileItemExportDashboardProjectDC);
            smiDashboardConfiguratorFileExportDashboardProject = (ToolStripMenuItem)fileItemExportDashboardProjectDC;

            // Separator
            ToolStripSeparator fileDCSep4 = new ToolStripSeparator();
            fileItemDCTop.DropDownItems.Add(fileDCSep4);

            // File -> Close
            ToolStripMenuItem fileItemCloseDC = new ToolStripMenuItem("&Close", null, new System.EventHandler(_smiDashboardConfiguratorFileClose_Click), "smiDashboardConfiguratorFileClose");
            // Close and Close All reuse the Ctrl+W pair from the Development menu.
            fileItemCloseDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.W)));
            fileItemDCTop.DropDownItems.Add(fileItemCloseDC);
            smiDashboardConfiguratorFileClose = (ToolStripMenuItem)fileItemCloseDC;

            // File -> CloseAll
            ToolStripMenuItem fileItemCloseAllDC = new ToolStripMenuItem("C&lose All", null, new System.EventHandler(_smiDashboardConfiguratorFileCloseAll_Click), "smiDashboardConfiguratorFileCloseAll");
            fileItemCloseAllDC.ShortcutKeys = ((Keys)(((Keys.Control | Keys.Shift) | Keys.W)));
            fileItemDCTop.DropDownItems.Add(fileItemCloseAllDC);
            smiDashboardConfiguratorFileCloseAll = (ToolStripMenuItem)fileItemCloseAllDC;

            // File is complete and now goes onto the Dashboard Configurator strip.
            mstDashboardConfigurator.Items.Add(fileItemDCTop);

            // Edit menu for the Dashboard Configurator; it differs from the Development Edit menu
            // with reference searching and Send To, and it has no indent, comment or zoom entries.
            ToolStripMenuItem editItemDCTop = new ToolStripMenuItem("&Edit", null, new System.EventHandler(smiDashboardConfiguratorEdit_Click), "smiDashboardConfiguratorEdit");
            smiDashboardConfiguratorEdit = (ToolStripMenuItem)editItemDCTop;

            // Edit -> Find...
            ToolStripMenuItem editItemFindDC = new ToolStripMenuItem("&Find...", null, new System.EventHandler(_smiDashboardConfiguratorEditFind_Click), "smiDashboardConfiguratorEditFind");
            editItemFindDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.F)));
            editItemDCTop.DropDownItems.Add(editItemFindDC);
            smiDashboardConfiguratorEditFind = (ToolStripMenuItem)editItemFindDC;

            // Edit -> Replace...
            ToolStripMenuItem editItemReplaceDC = new ToolStripMenuItem("&Replace...", null, new System.EventHandler(_smiDashboardConfiguratorEditReplace_Click), "smiDashboardConfiguratorEditReplace");
            editItemReplaceDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.H)));
            editItemDCTop.DropDownItems.Add(editItemReplaceDC);
            smiDashboardConfiguratorEditReplace = (ToolStripMenuItem)editItemReplaceDC;

            // Separator
            ToolStripSeparator editDCSep1 = new ToolStripSeparator();
            editItemDCTop.DropDownItems.Add(editDCSep1);

            // Edit -> Find References
            ToolStripMenuItem editItemFindReferencesDC = new ToolStripMenuItem("Find &References", null, new System.EventHandler(_smiDashboardConfiguratorEditFindReferences_Click), "smiDashboardConfiguratorEditFindReferences");
            // Ctrl+R finds references, and the entry below adds "and Uses" under Ctrl+U.
            editItemFindReferencesDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.R)));
            editItemDCTop.DropDownItems.Add(editItemFindReferencesDC);
            smiDashboardConfiguratorEditFindReferences = (ToolStripMenuItem)editItemFindReferencesDC;

            // Edit -> Find References and Uses
            ToolStripMenuItem editItemFindReferencesAndUsesDC = new ToolStripMenuItem("Find References and &Uses", null, new System.EventHandler(_smiDashboardConfiguratorEditFindReferencesAndUses_Click), "smiDashboardConfiguratorEditFindReferencesAndUses");
            editItemFindReferencesAndUsesDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.U)));
            editItemDCTop.DropDownItems.Add(editItemFindReferencesAndUsesDC);
            smiDashboardConfiguratorEditFindReferencesAndUses = (ToolStripMenuItem)editItemFindReferencesAndUsesDC;

            // Separator
            ToolStripSeparator editDCSep2 = new ToolStripSeparator();
            editItemDCTop.DropDownItems.Add(editDCSep2);
            // Unlike the other separators, this one is kept in a field so it can be hidden
            // together with Undo and Redo further down. A separator left visible on its own would
            // produce a double divider.
            smiDashboardConfiguratorEditSeparatorPreUndoRedo = editDCSep2;

            // Edit -> Undo
            ToolStripMenuItem editItemUndoDC = new ToolStripMenuItem("&Undo", null, new System.EventHandler(_smiDashboardConfiguratorEditUndo_Click), "smiDashboardConfiguratorEditUndo");
            // Undo and Redo are created with shortcuts like the Development ones but are hidden
            // just below.
            editItemUndoDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.Z)));
            editItemDCTop.DropDownItems.Add(editItemUndoDC);
            smiDashboardConfiguratorEditUndo = (ToolStripMenuItem)editItemUndoDC;

            // Edit -> Redo
            ToolStripMenuItem editItemRedoDC = new ToolStripMenuItem("&Redo", null, new System.EventHandler(_smiDashboardConfiguratorEditRedo_Click), "smiDashboardConfiguratorEditRedo");
            editItemRedoDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.Y)));
            editItemDCTop.DropDownItems.Add(editItemRedoDC);
            smiDashboardConfiguratorEditRedo = (ToolStripMenuItem)editItemRedoDC;

            // Separator
            ToolStripSeparator editDCSep3 = new ToolStripSeparator();
            editItemDCTop.DropDownItems.Add(editDCSep3);

            // Edit -> Delete
            ToolStripMenuItem editItemDeleteDC = new ToolStripMenuItem("&Delete", null, new System.EventHandler(_smiDashboardConfiguratorEditDelete_Click), "smiDashboardConfiguratorEditDelete");
            editItemDeleteDC.ShortcutKeys = (Keys.Delete);
            editItemDCTop.DropDownItems.Add(editItemDeleteDC);
            smiDashboardConfiguratorEditDelete = (ToolStripMenuItem)editItemDeleteDC;

            // Edit -> Cut
            ToolStripMenuItem editItemCutDC = new ToolStripMenuItem("Cu&t", null, new System.EventHandler(_smiDashboardConfiguratorEditCut_Click), "smiDashboardConfiguratorEditCut");
            editItemCutDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.X)));
            editItemDCTop.DropDownItems.Add(editItemCutDC);
            smiDashboardConfiguratorEditCut = (ToolStripMenuItem)editItemCutDC;

            // Edit -> Copy
            ToolStripMenuItem editItemCopyDC = new ToolStripMenuItem("&Copy", null, new System.EventHandler(_smiDashboardConfiguratorEditCopy_Click), "smiDashboardConfiguratorEditCopy");
            editItemCopyDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.C)));
            editItemDCTop.DropDownItems.Add(editItemCopyDC);
            smiDashboardConfiguratorEditCopy = (ToolStripMenuItem)editItemCopyDC;

            // Edit -> Paste
            ToolStripMenuItem editItemPasteDC = new ToolStripMenuItem("&Paste", null, new System.EventHandler(_smiDashboardConfiguratorEditPaste_Click), "smiDashboardConfiguratorEditPaste");
            editItemPasteDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.V)));
            editItemDCTop.DropDownItems.Add(editItemPasteDC);
            smiDashboardConfiguratorEditPaste = (ToolStripMenuItem)editItemPasteDC;

            // Separator
            ToolStripSeparator editDCSep4 = new ToolStripSeparator();
            editItemDCTop.DropDownItems.Add(editDCSep4);

            // Edit -> Select All
            ToolStripMenuItem editItemSelectAllDC = new ToolStripMenuItem("&Select All", null, new System.EventHandler(_smiDashboardConfiguratorEditSelectAll_Click), "smiDashboardConfiguratorEditSelectAll");
            // Select All uses Ctrl+A, as in the Development menu.
            editItemSelectAllDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.A)));
            editItemDCTop.DropDownItems.Add(editItemSelectAllDC);
            smiDashboardConfiguratorEditSelectAll = (ToolStripMenuItem)editItemSelectAllDC;

            // Separator
            ToolStripSeparator editDCSep5 = new ToolStripSeparator();
            editItemDCTop.DropDownItems.Add(editDCSep5);

            // Edit -> Send To...
            ToolStripMenuItem editItemSendToDC = new ToolStripMenuItem("Send &To...", null, new System.EventHandler(_smiDashboardConfiguratorEditSendTo_Click), "smiDashboardConfiguratorEditSendTo");
            // Send To uses Ctrl+T, and it is the last entry in this Edit menu.
            editItemSendToDC.ShortcutKeys = ((Keys)((Keys.Control | Keys.T)));
            editItemDCTop.DropDownItems.Add(editItemSendToDC);
            smiDashboardConfiguratorEditSendTo = (ToolStripMenuItem)editItemSendToDC;

            // Edit completes the Dashboard Configurator strip as File, Edit.
            mstDashboardConfigurator.Items.Add(editItemDCTop);

            // Hide the Undo/Redo sub menu items and their separator...
            smiDashboardConfiguratorEditSeparatorPreUndoRedo.Visible = false;
            // After the separator, both Undo and Redo are hidden; setting Visible again on these
            // three fields would bring the group back.
            smiDashboardConfiguratorEditUndo.Visible = false;
            smiDashboardConfiguratorEditRedo.Visible = false;

            // Initial Compiler Settings...
            fppCompiler.SetOptionsList("Name", "Value", (new CMP_OptionList()).ToList());

            // Each filter holds a single description|pattern pair, so the default index of 1 names
            // that one entry in the one-based counting file dialogs use.
            fppCompiler.DeviceInfoFileFilter = "ElroLin Device Info file (*.txt)|*.txt";
            fppCompiler.DeviceInfoFileFilterDefaultIndex = 1;
            fppCompiler.InputFileFilter = "ElroLin Script file (*.sds)|*.sds";
            fppCompiler.InputFileFilterDefaultIndex = 1;
            // The output filter uses the same *.sds extension as the input filter, with only the
            // description differing.
            fppCompiler.OutputFileFilter = "ElroLin Encrypted Script file (*.sds)|*.sds";
            fppCompiler.OutputFileFilterDefaultIndex = 1;
            fppCompiler.OutputFileSuffix = @"_OUTPUT";

            fppCANLogParser.SetOptionsList("Name", "Value", (new CANL_OptionList()).ToList());

            // Unlike the compiler, the parser panel gets no device info filter, only input and
            // output.
            fppCANLogParser.InputFileFilter = "ElroLin CAN Log file (*.log)|*.log";
            fppCANLogParser.InputFileFilterDefaultIndex = 1;
            fppCANLogParser.OutputFileFilter = "ElroLin Parsed CAN Log file (*.plog)|*.plog";
            fppCANLogParser.OutputFileFilterDefaultIndex = 1;

            // Set component versions in the Product page tab...
            lblLUAVersion.Text = LUA_VERSION;

            // Component version labels come from the constants LUA_VERSION and
            // FASTCOLOREDTEXTBOX_VERSION, not from reading the loaded assemblies.
            lblDevelopmentTextBoxVersion.Text = FASTCOLOREDTEXTBOX_VERSION;

            // Hide optional items in the product info tab...
            tlpProductAndComponents.Controls.Remove(pbxOther);
            // Both optional controls are removed from the table layout. Removing controls does not
            // shrink the table, so the next line drops the last row, which is expected to be the
            // row these two occupied.
            tlpProductAndComponents.Controls.Remove(tlpOtherInfo);
            // Decrementing RowCount removes the final row. If rows are reordered in the designer,
            // a different row would be lost.
            --tlpProductAndComponents.RowCount;

            // This must precede everything below, since the window restore, both panels and the
            // property grid all read _settings.
            _loadOrCreateSettings();

            // Restore main form position and size...
            Globals.RestoreWindowPosition(this, _settings.MainFormDialogSettings.Location, _settings.MainFormDialogSettings.Size, _settings.MainFormDialogSettings.WindowState);

            // Compiler...
            JsonElement jsonElementCompilerOption;
            // When settings come from a JSON file, an object-typed Value is deserialized by
            // System.Text.Json as a JsonElement. When they are freshly created, it holds its plain
            // value. Value must not be null here, because GetType on null throws.
            if (_settings.CompilerSettings.CompilerOption.Value.GetType() == typeof(JsonElement))
            {
                jsonElementCompilerOption = (JsonElement)_settings.CompilerSettings.CompilerOption.Value;
            }
            else
            {
                // The plain value is turned into a JsonElement so that the list lookup below
                // always compares values of the same kind.
                jsonElementCompilerOption = BriveRaSettings.GetUInt32OptionAsJsonElement(_settings.CompilerSettings.CompilerOption.Value);
            }
            object option = Option.GetOptionFromListByValue(fppCompiler.OptionsList, jsonElementCompilerOption);

            // The serial number, option and the three last-used paths are pushed into the compiler
            // panel, so it reopens with the previous session's choices.
            fppCompiler.ControllerSN = _settings.CompilerSettings.ControllerSN;
            fppCompiler.SelectedOption = option;
            fppCompiler.FullFileNameDeviceInfo = _settings.CompilerSettings.LastDeviceInfoFilePath;
            fppCompiler.FullFileNameSource = _settings.CompilerSettings.LastCompilerSourcePath;
            fppCompiler.FullFileNameDestination = _settings.CompilerSettings.LastCompilerDestinationPath;

            // CAN Log Parser...
            JsonElement jsonElementCANLogParserOption;
            // Same JsonElement check as for the compiler option, applied to the saved parser
            // option.
            if (_settings.CANLogParserSettings.CANLogParserOption.Value.GetType() == typeof(JsonElement))
            {
                jsonElementCANLogParserOption = (JsonElement)_settings.CANLogParserSettings.CANLogParserOption.Value;
            }
            else
            {
                jsonElementCANLogParserOption = BriveRaSettings.GetUInt32OptionAsJsonElement(_settings.CANLogParserSettings.CANLogParserOption.Value);
            }
            option = Option.GetOptionFromListByValue(fppCANLogParser.OptionsList, jsonElementCANLogParserOption);

            // The parser panel receives the option and its two last-used paths, with no device
            // info or serial number.
            fppCANLogParser.SelectedOption = option;
            fppCANLogParser.FullFileNameSource = _settings.CANLogParserSettings.LastCANLogParserSourcePath;
            fppCANLogParser.FullFileNameDestination = _settings.CANLogParserSettings.LastCANLogParserDestinationPath;

            // Application.ProductName is read from the product attribute of the entry assembly.
            lblProductName.Text = Application.ProductName;
            AssemblyDescriptionAttribute assemblyDescriptionAttribute;
            assemblyDescriptionAttribute = (AssemblyDescriptionAttribute)Assembly.GetExecutingAssembly().GetCustomAttribute(typeof(AssemblyDescriptionAttribute));
            // GetCustomAttribute returns null when the assembly has no description attribute, and
            // in that case the label is cleared rather than left with its designer text.
            if (assemblyDescriptionAttribute != null)
            {
                lblProductDescription.Text = assemblyDescriptionAttribute.Description;
            }
            else
            {
                lblProductDescription.Text = string.Empty;
            }

            AssemblyCopyrightAttribute assemblyCopyrightAttribute;
            assemblyCopyrightAttribute = (AssemblyCopyrightAttribute)Assembly.GetExecutingAssembly().GetCustomAttribute(typeof(AssemblyCopyrightAttribute));
            if (assemblyCopyrightAttribute != null)
            {
                lblProductCopyright.Text = assemblyCopyrightAttribute.Copyright;
            }
            else
            {
                lblProductCopyright.Text = string.Empty;
            }
            // The placeholder is swapped for Application.ProductVersion, so a version of "1.2.3"
            // shows as "Version: 1.2.3".
            lblProductVersion.Text = @"Version: <VERSION>".Replace(@"<VERSION>", Application.ProductVersion);


            // Settings tab...
            setBriveRaSettings.SettingsPropertyGrid.SelectedObject = _settings;
            // ExpandAllGridItems must follow SelectedObject, because the grid has no items to
            // expand until an object is assigned.
            setBriveRaSettings.SettingsPropertyGrid.ExpandAllGridItems();

            // Init done, activate Help page ...
            tabMain.SelectedIndex = ((int)TabPageString.Help);
        }
        #endregion Event Handlers
        #endregion Compiler
    }
}
