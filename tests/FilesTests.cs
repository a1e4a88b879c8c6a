/*
 * UI tests that drive the main window and its dialogs over folders from StartTests.make_folder:
 * monitoring, running a script, making a file from a template, pasting and dropping files. Most
 * wait by polling through StartTests.wait_for, or let the message loop run with pump, since
 * listing and file work finish later. Drags are raised by calling the list's protected handlers
 * directly, and Ctrl is pressed through the X server, so the list sees it as Mono's keyboard
 * state. Each test deletes its folders at its end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

/// <summary>Working on files: monitoring, run, new file, paste, drag and drop.</summary>
public class FilesTests
{
    /// <summary>
    /// Depth-first: each control comes before its own descendants.
    /// </summary>
    private static IEnumerable<Control> all(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(all(c)));

    /// <summary>
    /// tab is the page index, in the order of the folders passed to MainWindowTests.open.
    /// </summary>
    private static BaseFileListView list_of(MainForm form, uint tab) => ((BaseFileTabPage)form.get_tab_manager().get_tab_control().get_page(tab)).get_list();

    private static void select(BaseFileListView list, string name)
    {
        list.SelectedItems.Clear();
        // First throws when no item has the name, so callers wait for the listing before
        // selecting.
        ListViewItem item = list.Items.Cast<ListViewItem>().First(i => i.Text == name);
        item.Selected = true;
        // The item is both selected and focused, so commands working on either of them see it.
        item.Focused = true;
    }

    /// <summary>Pumps the window's messages for a while.</summary>
    private static void pump(int ms)
    {
        // Sleeping 20 ms between rounds lets timers and file events be handled while the test
        // thread waits.
        Stopwatch watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }

    [Fact]
    public void monitoring_lists_changes_with_a_highlight_and_without_it_nothing_changes()
    {
        string folder = StartTests.make_folder();
        using (UIStrings ui_strings = new UIStrings())
        using (MainForm form = MainWindowTests.open(ui_strings, folder))
        {
            BaseFileListView list = list_of(form, 0);
            // The folder from make_folder lists three entries: file2.txt, file10.txt and a sub
            // folder.
            StartTests.wait_for(() => list.Items.Count == 3);
            // The menu item toggles monitoring; this first click turns it on.
            MainWindowTests.click(form, "&View", "&Monitor folder");
            File.WriteAllText(Path.Combine(folder, "new.txt"), "");
            Func<ListViewItem> added = () => list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == "new.txt");
            StartTests.wait_for(() => added() != null && added().BackColor == SystemColors.Info);
            // The highlight ends once nothing has changed for its duration.
            StartTests.wait_for(() => added().BackColor != SystemColors.Info);
            File.Delete(Path.Combine(folder, "new.txt"));
            StartTests.wait_for(() => list.Items.Count == 3);
            // The second click turns monitoring off, so unseen.txt should not show during the 1.5
            // s pump.
            MainWindowTests.click(form, "&View", "&Monitor folder");
            File.WriteAllText(Path.Combine(folder, "unseen.txt"), "");
            pump(1500);
            Assert.Equal(3, list.Items.Count);
            // Watching again catches up with the changes made meanwhile.
            MainWindowTests.click(form, "&View", "&Monitor folder");
            StartTests.wait_for(() => list.Items.Count == 4);
            form.Close();
        }
        Directory.Delete(folder, true);
    }

    [Fact]
    public void run_with_parameters_and_in_a_console_runs_the_focused_script_in_its_folder()
    {
        string folder = StartTests.make_folder();
        string output = Path.Combine(folder, "out.txt");
        // The script writes its arguments, joined by spaces, to out.txt in its working directory,
        // so the file appears in the folder only when run there.
        File.WriteAllText(Path.Combine(folder, "run.sh"), "#!/bin/sh\necho \"$*\" > out.txt\n");
        // WaitForExit ensures the script is executable before it is run; the list then holds four
        // entries.
        Process.Start("chmod", "+x " + Path.Combine(folder, "run.sh")).WaitForExit();
        using (UIStrings ui_strings = new UIStrings())
        using (MainForm form = MainWindowTests.open(ui_strings, folder))
        {
            BaseFileListView list = list_of(form, 0);
            StartTests.wait_for(() => list.Items.Count == 4);
            select(list, "run.sh");
            // The parameters are typed once the dialog is up.
            Timer type = new Timer();
            type.Interval = 100;
            type.Tick += (o, e) =>
            {
                FileParametersDialog dialog = Application.OpenForms.OfType<FileParametersDialog>().FirstOrDefault();
                if (dialog == null)
                    return;
                type.Stop();
                all(dialog).OfType<TextBox>().Single().Text = "one two";
                ((Button)dialog.AcceptButton).PerformClick();
            };
            type.Start();
            MainWindowTests.click(form, "&File", "Run with &parameters...");
            // echo adds the newline after "one two".
            StartTests.wait_for(() => File.Exists(output) && File.ReadAllText(output) == "one two\n");
            File.Delete(output);
            MainWindowTests.click(form, "&File", "Run in &console");
            // With no parameters "$*" is empty, so only the newline is written.
            StartTests.wait_for(() => File.Exists(output) && File.ReadAllText(output) == "\n");
            form.Close();
        }
        Directory.Delete(folder, true);
    }

    [Fact]
    public unsafe void new_file_dialog_makes_the_file_of_a_registered_type_from_its_template()
    {
        string folder = StartTests.make_folder();
        // A random 8-hex-digit extension keeps the registry keys apart from real ones; the type
        // name is the extension without its dot plus "file".
        string extension = ".t" + Guid.NewGuid().ToString("N").Substring(0, 8), type = extension.Substring(1) + "file";
        File.WriteAllText(Path.Combine(folder, "template"), "from the template");
        using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(extension))
        {
            key.SetValue("", type);
            // ShellNew\FileName points the type at the template whose text the new file must get.
            key.CreateSubKey("ShellNew").SetValue("FileName", Path.Combine(folder, "template"));
        }
        Registry.ClassesRoot.CreateSubKey(type).SetValue("", "Tabs Test Document");
        // Native objects the dialog takes; they are freed in the finally block whatever the test's
        // outcome.
        AbsolutePath* directory = Module1.new_absolute_path(folder);
        GeneralSettings* settings = (GeneralSettings*)Module1.@new(36);
        try
        {
            using (UIStrings ui_strings = new UIStrings())
            using (NewFileDialog dialog = new NewFileDialog(ui_strings, directory, settings))
            {
                dialog.Show();
                TextBox name = all(dialog).OfType<TextBox>().Single();
                all(dialog).OfType<ViewsListView>().Single().Items.Cast<ListViewItem>().First(i => i.Text == "Tabs Test Document").Selected = true;
                // Choosing the type proposes "New ", its description and the extension as the
                // name.
                Assert.Equal("New Tabs Test Document" + extension, name.Text);
                // A blank name must not close the dialog: DialogResult stays None.
                name.Text = " ";
                ((Button)dialog.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                name.Text = "notes" + extension;
                ((Button)dialog.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal(Path.Combine(folder, "notes" + extension), dialog.get_new_file_path());
                Assert.Equal("from the template", File.ReadAllText(dialog.get_new_file_path()));
            }
        }
        finally
        {
            // The path's contents are destroyed before its memory is freed.
            Module1.DestroyAbsolutePath(directory);
            Module1.delete(directory);
            Module1.delete(settings);
            // Both class keys are removed so they do not remain in the registry after the test.
            Registry.ClassesRoot.DeleteSubKeyTree(extension);
            Registry.ClassesRoot.DeleteSubKeyTree(type);
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void copied_files_paste_into_another_tab_as_files_or_shortcuts_and_cut_files_move()
    {
        string from = StartTests.make_folder(), to = StartTests.make_folder();
        // The target folder keeps only its sub folder, so its list starts with one item.
        File.Delete(Path.Combine(to, "file2.txt"));
        File.Delete(Path.Combine(to, "file10.txt"));
        using (UIStrings ui_strings = new UIStrings())
        using (MainForm form = MainWindowTests.open(ui_strings, from, to))
        {
            TreeTabControl tabs = form.get_tab_manager().get_tab_control();
            BaseFileListView source = list_of(form, 0), target = list_of(form, 1);
            StartTests.wait_for(() => target.Items.Count == 1);
            // The first tab is selected before its list is counted and before the copy key is sent
            // to it.
            tabs.set_selected_page(tabs.get_page(0));
            StartTests.wait_for(() => source.Items.Count == 3);
            select(source, "file2.txt");
            MainWindowTests.press(source, Keys.Control | Keys.C);
            tabs.set_selected_page(tabs.get_page(1));
            // Shift+Insert pastes; after a copy the source file must still exist.
            MainWindowTests.press(target, Keys.Shift | Keys.Insert);
            StartTests.wait_for(() => MainWindowTests.names(target).Contains("file2.txt"));
            Assert.True(File.Exists(Path.Combine(from, "file2.txt")));
            // A pasted shortcut is a symbolic link to the source, made through ShellLink.Save and
            // CreateSymbolicLinkW, so writing the source shows through the link.
            MainWindowTests.click(form, "&Edit", "Paste &shortcuts");
            StartTests.wait_for(() => MainWindowTests.names(target).Contains("file2.txt.lnk"));
            File.WriteAllText(Path.Combine(from, "file2.txt"), "changed");
            Assert.Equal("changed", File.ReadAllText(Path.Combine(to, "file2.txt.lnk")));
            select(source, "file10.txt");
            // After Ctrl+X the paste moves the file: the wait ends only when it has left the
            // source folder too.
            MainWindowTests.press(source, Keys.Control | Keys.X);
            MainWindowTests.press(target, Keys.Shift | Keys.Insert);
            StartTests.wait_for(() => MainWindowTests.names(target).Contains("file10.txt") && !File.Exists(Path.Combine(from, "file10.txt")));
            form.Close();
        }
        Directory.Delete(from, true);
        Directory.Delete(to, true);
    }

    /// <summary>A drag over the list or a drop on it, as Mono raises them: with no key state.</summary>
    private static DragEventArgs drag(BaseFileListView list, string method, string file, int y)
    {
        // The point lies at the middle of the list's width and y pixels from its top, in the
        // screen coordinates DragEventArgs carry.
        Point point = list.PointToScreen(new Point(list.ClientSize.Width / 2, y));
        // The key state is 0 and both Copy and Move are allowed, so the list chooses the effect
        // itself.
        DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, point.X, point.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
        // The protected handler is called through reflection, without a real drag session.
        typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { e });
        return e;
    }

    [DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11.so.6")] private static extern int XKeysymToKeycode(IntPtr display, IntPtr keysym);
    [DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, byte[] xevent);
    [DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);

    /// <summary>The Ctrl key goes down or up on the X server, where Mono's keyboard state comes from.</summary>
    private static void ctrl(Control control, bool down)
    {
        IntPtr display = XOpenDisplay(IntPtr.Zero);
        // An XKeyEvent: KeyPress (2) or KeyRelease (3), the window at +32, the key code at +84.
        byte[] e = new byte[192];
        // Every field of the event left unset stays zero.
        e[0] = (byte)(down ? 2 : 3);
        BitConverter.GetBytes((long)control.Handle).CopyTo(e, 32);
        e[84] = (byte)XKeysymToKeycode(display, (IntPtr)0xffe3);
        // With an empty mask and no propagation, the event goes to the control's own window; the
        // pump below lets Mono read it.
        XSendEvent(display, control.Handle, false, IntPtr.Zero, e);
        XCloseDisplay(display);
        pump(100);
    }

    [Fact]
    public void dropped_files_move_or_with_ctrl_copy_and_the_list_scrolls_near_its_edge()
    {
        // The target is a new empty folder filled with 60 files, enough for its list to scroll.
        string from = StartTests.make_folder(), to = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        for (int i = 0; i < 60; i++)
            File.WriteAllText(Path.Combine(to, "many" + i), "");
        using (UIStrings ui_strings = new UIStrings())
        using (MainForm form = MainWindowTests.open(ui_strings, from, to))
        {
            BaseFileListView target = list_of(form, 1);
            StartTests.wait_for(() => target.Items.Count == 60);
            int middle = target.ClientSize.Height / 2;
            // A file already in the target folder gives no effect; one from elsewhere moves by
            // default, when no key is held.
            Assert.Equal(DragDropEffects.None, drag(target, "OnDragOver", Path.Combine(to, "many0"), middle).Effect);
            Assert.Equal(DragDropEffects.Move, drag(target, "OnDragOver", Path.Combine(from, "file2.txt"), middle).Effect);
            // The folder dropped without Ctrl is moved; file10.txt, dropped with Ctrl held, is
            // copied, so the list grows to 62.
            drag(target, "OnDragDrop", Path.Combine(from, "sub"), middle);
            ctrl(target, true);
            drag(target, "OnDragDrop", Path.Combine(from, "file10.txt"), middle);
            ctrl(target, false);
            StartTests.wait_for(() => target.Items.Count == 62);
            Assert.True(Directory.Exists(Path.Combine(to, "sub")) && !Directory.Exists(Path.Combine(from, "sub")));
            Assert.True(File.Exists(Path.Combine(from, "file10.txt")));
            // A file of the same name already there is kept.
            File.WriteAllText(Path.Combine(from, "file10.txt"), "changed");
            ctrl(target, true);
            drag(target, "OnDragDrop", Path.Combine(from, "file10.txt"), middle);
            ctrl(target, false);
            Assert.Equal("ten", File.ReadAllText(Path.Combine(to, "file10.txt")));
            int top = target.TopItem.Index;
            // Two drags near the bottom edge, 400 ms apart, must scroll the list so its top item
            // moves down.
            drag(target, "OnDragOver", Path.Combine(from, "file2.txt"), target.ClientSize.Height - 2);
            pump(400);
            drag(target, "OnDragOver", Path.Combine(from, "file2.txt"), target.ClientSize.Height - 2);
            pump(100);
            Assert.True(target.TopItem.Index > top);
            form.Close();
        }
        Directory.Delete(from, true);
        Directory.Delete(to, true);
    }
}
