/*
 * Drives the main window end to end. Each test makes a folder with StartTests.make_folder and
 * opens a MainForm on it through open. It then acts through menu clicks, key presses and mouse
 * events, the latter fed to non-public handlers by reflection. Because the lists load
 * asynchronously, it waits with StartTests.wait_for before checking paths, item names, selection
 * and the window title. The helpers mouse_click, command_key and type_in_box reach into ListView's
 * private row control. Each test closes the form inside its using blocks and deletes the folder
 * recursively afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

/// <summary>The main window's jobs: browsing, tabs, icon size, selection, the lists' background menu and rename in place.</summary>
public class MainWindowTests
{
    /// <summary>
    /// Builds the window with fresh settings from StartTests.new_settings, the given folders and a
    /// normal window state, and shows it so the lists start loading; the caller owns the form and
    /// disposes it. SearchTests reuses this helper.
    /// </summary>
    internal static unsafe MainForm open(UIStrings ui_strings, params string[] folders)
    {
        MainForm form = new MainForm(ui_strings, StartTests.new_settings(), folders, FormWindowState.Normal);
        form.Show();
        return form;
    }

    /// <summary>
    /// Finds the top-level menu, then its item, by exact text with the ampersands included, and
    /// clicks it. First throws if either text is missing, so a renamed menu item fails the test at
    /// this point.
    /// </summary>
    internal static void click(MainForm form, string menu, string item)
    {
        ToolStripMenuItem top = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(i => i.Text == menu);
        top.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == item).PerformClick();
    }

    /// <summary>A key pressed in the list, as its KeyDown handler gets it.</summary>
    internal static void press(BaseFileListView list, Keys keys)
    {
        // Calls the private key_down_handler directly with the list as sender, so no focus or
        // message loop is needed. Modifiers are combined into keys, e.g. Keys.Control | Keys.A.
        typeof(BaseFileListView).GetMethod("key_down_handler", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { list, new KeyEventArgs(keys) });
    }

    /// <summary>The left button pressed and let go on the item, as the list's rows get them; 2 clicks make a double click.</summary>
    private static void mouse_click(BaseFileListView list, ListViewItem item, int clicks)
    {
        // ListView keeps its rows in the private item_control field, and the ItemsMouseDown and
        // ItemsMouseUp handlers are looked up on that object's own type.
        object rows = typeof(ListView).GetField("item_control", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
        // The point lies 4 pixels inside the item's top-left corner so it falls on the item;
        // clicks is passed as the click count, so 2 reads as a double click.
        MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, clicks, item.Bounds.X + 4, item.Bounds.Y + 4, 0);
        // Down is delivered before up, in the order a real click produces.
        foreach (string handler in new[] { "ItemsMouseDown", "ItemsMouseUp" })
            rows.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rows, new object[] { rows, e });
    }

    /// <summary>
    /// The list on the selected tab's page; it is read again after every tab change because each
    /// tab has its own list.
    /// </summary>
    private static BaseFileListView active_list(MainForm form) => form.get_tab_manager().get_active_tab().get_list();

    /// <summary>
    /// Item texts in display order.
    /// </summary>
    internal static string[] names(BaseFileListView list) => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

    [Fact]
    public void browse_opens_a_folder_goes_to_its_parent_refreshes_and_keeps_history()
    {
        string folder = StartTests.make_folder();
        string sub = Path.Combine(folder, "sub");
        using (UIStrings ui_strings = new UIStrings())
        using (MainForm form = open(ui_strings, folder))
        {
            BaseFileListView list = active_list(form);
            // The made folder holds three entries: the folder sub and the files file2.txt and
            // file10.txt. Loading is asynchronous, so the test polls until all three are listed.
            StartTests.wait_for(() => list.Items.Count == 3);
            // A double click on the folder already selected opens it.
            mouse_click(list, list.Items[0], 1);
            // The first single click selects sub and the second lands on it while it is selected;
            // only then comes the double click.
            mouse_click(list, list.Items[0], 1);
            mouse_click(list, list.Items[0], 2);
            // The open is done once the list's path is sub and the empty folder shows no items;
            // the window title follows the path.
            StartTests.wait_for(() => list.get_path() == sub && list.Items.Count == 0);
            Assert.Equal(sub, form.Text);
            // Backspace goes to the parent and selects the folder just left.
            press(list, Keys.Back);
            StartTests.wait_for(() => list.get_path() == folder && list.SelectedItems.Count == 1);
            Assert.Equal("sub", list.SelectedItems[0].Text);
            Assert.Equal(folder, form.Text);
            // A folder gone since the listing cannot be read: the list stays on its folder.
            Directory.Delete(sub);
            // Return opens the selected sub, which no longer exists. When is_waiting turns false
            // the load has ended, and DoEvents runs the queued UI work before the path and title
            // are checked.
            press(list, Keys.Return);
            StartTests.wait_for(() => !list.is_waiting());
            Application.DoEvents();
            Assert.Equal(folder, list.get_path());
            Assert.Equal(folder, form.Text);
            File.WriteAllText(Path.Combine(folder, "new.txt"), "");
            // Refresh lists the folder again: three items means sub is gone and new.txt has
            // arrived.
            click(form, "&View", "&Refresh");
            StartTests.wait_for(() => list.Items.Count == 3 && names(list).Contains("new.txt"));
            // Going back, the failed open of the deleted sub and the refresh add no history entry,
            // so only the two folders visited remain, in order.
            Assert.Equal(new[] { folder, sub }, form.get_tab_manager().get_history());
            // With watching on, too, and the list goes on watching its folder.
            list.Focus();
            // Monitor folder is switched on while the list has focus. browse_to the deleted sub
            // must then fail the same way without stopping the watching.
            click(form, "&View", "&Monitor folder");
            list.browse_to(sub);
            StartTests.wait_for(() => !list.is_waiting());
            Application.DoEvents();
            Assert.Equal(folder, list.get_path());
            File.WriteAllText(Path.Combine(folder, "new2.txt"), "");
            // No refresh is clicked here, so new2.txt can only appear through the watching.
            StartTests.wait_for(() => names(list).Contains("new2.txt"));
            form.Close();
        }
        Directory.Delete(folder, true);
    }

    [Fact]
    public unsafe void tabs_open_from_the_clipboard_cycle_select_detach_and_close()
    {
        string folder = StartTests.make_folder();
        string sub = Path.Combine(folder, "sub");
        using (UIStrings ui_strings = new UIStrings())
        using (MainForm form = open(ui_strings, folder))
        {
            TabManager tabs = form.get_tab_manager();
            TreeTabControl control = tabs.get_tab_control();
            // The clipboard names an existing folder, so a second tab opens on it and becomes the
            // active one.
            Clipboard.SetText(sub);
            click(form, "&Tab", "New tab from &clipboard");
            Assert.Equal(2u, control.get_count());
            Assert.Equal(sub, active_list(form).get_path());
            // Ctrl+Tab wraps round to the first tab; the previous tab goes back.
            control.get_selected_page().raise_key_down(new KeyEventArgs(Keys.Control | Keys.Tab));
            Assert.Equal(folder, active_list(form).get_path());
            click(form, "&Tab", "&Previous tab");
            Assert.Equal(sub, active_list(form).get_path());
            // Ctrl+Shift+Tab steps from the second tab back to the first.
            control.get_selected_page().raise_key_down(new KeyEventArgs(Keys.Control | Keys.Shift | Keys.Tab));
            Assert.Equal(folder, active_list(form).get_path());
            // Closing the first tab leaves sub's tab as the only one, and it becomes active.
            click(form, "&Tab", "&Close tab");
            Assert.Equal(1u, control.get_count());
            Assert.Equal(sub, active_list(form).get_path());
            // A path that is no folder leaves the tabs as they are.
            Clipboard.SetText(Path.Combine(folder, "file2.txt"));
            click(form, "&Tab", "New tab from &clipboard");
            Assert.Equal(1u, control.get_count());
            // A detached tab's folder goes on in a window of its own, with the tab's view.
            Clipboard.SetText(folder);
            // A second tab is opened on folder, and its view gets hidden files shown, so the
            // detached window can be checked for that view.
            click(form, "&Tab", "New tab from &clipboard");
            *Module1.view_flag(active_list(form).get_view_parameters(), Module1.view_hidden_files) = true;
            // Detaching removes the active tab from this window and leaves one tab.
            click(form, "&Tab", "&Detach tab");
            Assert.Equal(1u, control.get_count());
            // The new window is found among all open forms by its title, which is the folder path;
            // Single fails if no window or two windows match.
            Form window = Application.OpenForms.Cast<Form>().Single(f => f.Text == folder);
            // The detached window's tab control shows the list on its selected page.
            BaseFileListView detached = window.Controls.OfType<TreeTabControl>().Single().get_selected_page().Controls.OfType<BaseFileListView>().Single();
            // The hidden-files flag set before detaching has carried over to the detached list.
            Assert.True(*Module1.view_flag(detached.get_view_parameters(), Module1.view_hidden_files));
            window.Close();
            form.Close();
        }
        Directory.Delete(folder, true);
    }

    [Fact]
    public void icons_grow_and_shrink_and_selection_takes_all_or_only_files()
    {
        string folder = StartTests.make_folder();
        using (UIStrings ui_strings = new UIStrings())
        using (MainForm form = open(ui_strings, folder))
        {
            BaseFileListView list = active_list(form);
            StartTests.wait_for(() => list.Items.Count == 3);
            // One Larger icons click makes the small images 24 pixels wide.
            click(form, "&View", "&Larger icons");
            Assert.Equal(24, list.SmallImageList.ImageSize.Width);
            // Two Smaller icons clicks after that bring the width to 16.
            click(form, "&View", "S&maller icons");
            click(form, "&View", "S&maller icons");
            Assert.Equal(16, list.SmallImageList.ImageSize.Width);
            // The list's background menu holds the View menu's items, acting on the list; a right
            // button pressed on an item keeps it closed once.
            ContextMenuStrip background = list.ContextMenuStrip;
            // Looks items up in the background menu by the same texts as the View menu's items.
            Func<string, ToolStripMenuItem> item = text => background.Items.OfType<ToolStripMenuItem>().First(i => i.Text == text);
            // Clicked here, the item grows the icons of this list just as the main menu did.
            item("&Larger icons").PerformClick();
            Assert.Equal(24, list.SmallImageList.ImageSize.Width);
            // Monitor folder in the background menu turns watching on and shows as checked in that
            // menu.
            item("&Monitor folder").PerformClick();
            Assert.True(list.get_monitoring() && item("&Monitor folder").Checked);
            // A right-button press on the first item is sent to FileContextMenuListView's
            // protected OnMouseDown by reflection.
            typeof(FileContextMenuListView).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { new MouseEventArgs(MouseButtons.Right, 1, list.Items[0].Bounds.X + 4, list.Items[0].Bounds.Y + 4, 0) });
            // The first Show after that press stays closed; the next Show opens the menu.
            background.Show(list, System.Drawing.Point.Empty);
            Assert.False(background.Visible);
            background.Show(list, System.Drawing.Point.Empty);
            Assert.True(background.Visible);
            background.Close();
            // Ctrl+A selects all three entries, the folder included.
            press(list, Keys.Control | Keys.A);
            Assert.Equal(3, list.SelectedItems.Count);
            // Select all files keeps only the two files selected, in list order: file2.txt before
            // file10.txt.
            click(form, "&Edit", "Select all &files");
            Assert.Equal(new[] { "file2.txt", "file10.txt" }, list.SelectedItems.Cast<ListViewItem>().Select(i => i.Text));
            form.Close();
        }
        Directory.Delete(folder, true);
    }

    /// <summary>A key the list's edit box passes up to the list, as the list's ProcessCmdKey gets it.</summary>
    private static bool command_key(BaseFileListView list, Keys keys)
    {
        // The message is built for the list's handle and carries only the key-code part of keys,
        // while the full keys value, modifiers included, goes in as ProcessCmdKey's second
        // argument. A true result means the list took the key.
        object[] arguments = { Message.Create(list.Handle, 0x100, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero), keys };
        return (bool)typeof(BaseFileListView).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, arguments);
    }

    /// <summary>The name typed in the list's open edit box, and Enter pressed there.</summary>
    private static void type_in_box(BaseFileListView list, string name)
    {
        object rows = typeof(ListView).GetField("item_control", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
        // The edit box is the row control's private edit_text_box field, read while a label edit
        // is open.
        TextBox box = (TextBox)rows.GetType().GetField("edit_text_box", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rows);
        box.Text = name;
        // OnKeyDown with Return on the box commits the typed name, as pressing Enter there would.
        typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(Keys.Return) });
    }

    [Fact]
    public void rename_starts_with_F2_keeps_the_keys_in_the_box_refuses_a_taken_name_and_renames_while_watching()
    {
        string folder = StartTests.make_folder();
        using (UIStrings ui_strings = new UIStrings())
        using (MainForm form = open(ui_strings, folder))
        {
            BaseFileListView list = active_list(form);
            StartTests.wait_for(() => list.Items.Count == 3);
            list.Focus();
            click(form, "&View", "&Monitor folder");
            // Items[1] is file2.txt. It is selected and focused so that F2 opens the edit box on
            // it.
            list.Items[1].Selected = true;
            list.Items[1].Focused = true;
            press(list, Keys.F2);
            // Select all files (Ctrl+Shift+A) typed in the box stays in the box.
            Assert.False(command_key(list, Keys.Control | Keys.Shift | Keys.A));
            // Ctrl+Shift+A returned false and the single selection is unchanged.
            Assert.Single(list.SelectedItems);
            // file10.txt is already taken, so the rename is refused and the three entries on disk
            // stay as they were.
            type_in_box(list, "file10.txt");
            Assert.Equal(new[] { "file10.txt", "file2.txt", "sub" }, Directory.GetFileSystemEntries(folder).Select(Path.GetFileName).OrderBy(n => n));
            // F2 again on the same file, which is still selected.
            press(list, Keys.F2);
            type_in_box(list, "two.txt");
            // The list shows two.txt once the rename has gone through, and file2.txt no longer
            // exists on disk.
            StartTests.wait_for(() => names(list).Contains("two.txt"));
            Assert.False(File.Exists(Path.Combine(folder, "file2.txt")));
            // The renamed file stays selected when watching reloads the folder.
            File.WriteAllText(Path.Combine(folder, "new.txt"), "");
            // Watching relists the folder with new.txt. The wait needs both names so that it does
            // not pass on a list from before the reload.
            StartTests.wait_for(() => names(list).Contains("new.txt") && names(list).Contains("two.txt"));
            Assert.Equal("two.txt", list.SelectedItems.Cast<ListViewItem>().Single().Text);
            // Outside the edit box the list takes Ctrl+Shift+A and selects the three files
            // two.txt, file10.txt and new.txt, leaving out sub.
            Assert.True(command_key(list, Keys.Control | Keys.Shift | Keys.A));
            Assert.Equal(3, list.SelectedItems.Count);
            form.Close();
        }
        Directory.Delete(folder, true);
    }
}
