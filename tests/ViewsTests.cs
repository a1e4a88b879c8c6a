/*
 * Drives the main window's dialogs against a temporary folder and checks both the list it shows
 * and the native settings the dialogs write back. Each test gets a fresh instance: the constructor
 * makes settings, adds three files to the folder, opens the form and waits for the list, and
 * Dispose closes the form and deletes the folder. Dialogs are modal, so through_dialog arms a
 * timer before clicking the menu item, and the test's work on the dialog runs on a tick inside the
 * dialog's message loop. Private controls and handlers are reached by reflection on their names.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

/// <summary>The views, the file groups and the pictures shown as icons.</summary>
public class ViewsTests : IDisposable
{
    private readonly UIStrings ui = new UIStrings();
    /// <summary>
    /// Made by new_settings from an emptied isolated store; the form is built on them and the tests
    /// read them back after a dialog closes.
    /// </summary>
    private readonly unsafe CustomSettings* custom;
    private readonly string folder = StartTests.make_folder();
    private readonly MainForm form;

    public unsafe ViewsTests()
    {
        // Fading is switched off here, before the form that reads these settings exists.
        custom = StartTests.new_settings();
        *Module1.general_flag((GeneralSettings*)custom, GeneralFlag.use_fading) = false;
        // Not one of the five names the constructor waits for; it appears only once hidden files
        // are shown.
        File.WriteAllText(Path.Combine(folder, ".hidden"), "");
        File.WriteAllText(Path.Combine(folder, "b.log"), "");
        // A blank 40 by 20 bitmap saved as PNG gives the pictures test a real image file.
        using (var bitmap = new System.Drawing.Bitmap(40, 20))
            bitmap.Save(Path.Combine(folder, "red.png"));
        form = new MainForm(ui, custom, new[] { folder }, FormWindowState.Normal);
        form.Show();
        // The five are sub, file2.txt, file10.txt, b.log and red.png, so every test starts from a
        // filled list.
        StartTests.wait_for(() => names().Length == 5);
    }

    public void Dispose()
    {
        form.Close();
        form.Dispose();
        ui.Dispose();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Looked up on each use, so it follows the tab that is active at that moment.
    /// </summary>
    private BaseFileListView list => form.get_tab_manager().get_active_tab().get_list();

    private string[] names() => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

    private string[] columns() => list.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray();

    /// <summary>
    /// GetField returns null for an unknown name, and GetValue then throws, so a renamed field
    /// fails the test here.
    /// </summary>
    private static T field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

    /// <summary>Clicks the menu item; the modal dialog it opens is driven by drive, on a timer tick.</summary>
    private void through_dialog<T>(string menu, string item, Action<T> drive) where T : Form
    {
        // Started before the click, because PerformClick does not return while the modal dialog is
        // open; the ticks still run in that dialog's message loop.
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
            // Ticks before the dialog opens do nothing; stopping before drive keeps a later tick
            // from driving it again.
            if (dialog == null)
                return;
            timer.Stop();
            drive(dialog);
        };
        timer.Start();
        ToolStripMenuItem top = form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(i => i.Text == menu);
        top.DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == item).PerformClick();
        // Reached only after the dialog has closed.
        timer.Dispose();
    }

    private static void click(Form dialog, string button) => field<Button>(dialog, button).PerformClick();

    [Fact]
    public unsafe void views_manager_makes_a_view_the_default_and_the_lists_show_with_it()
    {
        // Making Sizes the default disables its Delete button; Times is then deleted, leaving
        // Details and Sizes.
        through_dialog<ViewsManagerDialog>("T&ools", "&Views manager...", dialog =>
        {
            ViewsListView views = field<ViewsListView>(dialog, "views_list");
            Assert.Equal(new[] { "Details", "Times", "Sizes" }, views.Items.Cast<ListViewItem>().Select(i => i.Text));
            views.Items[2].Selected = true;
            Assert.True(field<Button>(dialog, "delete_view").Enabled);
            click(dialog, "make_default");
            Assert.False(field<Button>(dialog, "delete_view").Enabled);
            views.Items[1].Selected = true;
            click(dialog, "delete_view");
            ((Button)dialog.AcceptButton).PerformClick();
        });
        std.SharedPresentationParametersVector* views_list = (std.SharedPresentationParametersVector*)Module1.GetPresentationParameters(custom);
        Assert.Equal(2u, Module1.views_count(views_list));
        Assert.Equal(1u, *(uint*)((byte*)views_list + 24));
        // The list now shows the columns of the Sizes view.
        Assert.Equal(new[] { "Name", "Size", "On disk" }, columns());
        // The Sizes view still puts the folders first.
        Assert.Equal("sub", names()[0]);
    }

    [Fact]
    public unsafe void an_empty_view_name_is_refused()
    {
        through_dialog<ViewsManagerDialog>("T&ools", "&Views manager...", dialog =>
        {
            // The handler is called directly: a label of one space is cancelled, and "Mine" then
            // renames the view at index 0.
            var handler = typeof(ViewsManagerDialog).GetMethod("on_after_label_edit", BindingFlags.NonPublic | BindingFlags.Instance);
            var empty = new LabelEditEventArgs(0, " ");
            handler.Invoke(dialog, new object[] { null, empty });
            Assert.True(empty.CancelEdit);
            handler.Invoke(dialog, new object[] { null, new LabelEditEventArgs(0, "Mine") });
            ((Button)dialog.AcceptButton).PerformClick();
        });
        Assert.Equal("Mine", Module1.wstring_to_cli((std.NativeWideString*)Module1.shared_view(Module1.GetSharedPresentationParametersAt((std.SharedPresentationParametersVector*)Module1.GetPresentationParameters(custom), 0))));
    }

    [Fact]
    public unsafe void view_settings_change_the_columns_and_hidden_files_and_save_keeps_them()
    {
        through_dialog<ViewSettingsDialog>("&View", "View &settings...", dialog =>
        {
            // Only Modified stays checked, hidden files are shown and folders stop coming first;
            // on_save is invoked without its button.
            CheckedListBox details = field<DoubleBufferedCheckedListBox>(dialog, "details_list");
            for (int i = 0; i < details.Items.Count; i++)
                details.SetItemChecked(i, (string)details.Items[i] == "Modified");
            field<CheckBox>(dialog, "show_hidden_files_checkbox").Checked = true;
            field<CheckBox>(dialog, "group_directories_first_checkbox").Checked = false;
            typeof(ViewSettingsDialog).GetMethod("on_save", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { null, null });
        });
        Assert.Equal(new[] { "Name", "Modified" }, columns());
        // With folders no longer first, sub sorts among the files, and file2.txt still comes
        // before file10.txt.
        Assert.Equal(new[] { ".hidden", "b.log", "file2.txt", "file10.txt", "red.png", "sub" }, names());
        PresentationParameters* saved = Module1.shared_view(Module1.GetSharedPresentationParametersAt((std.SharedPresentationParametersVector*)Module1.GetPresentationParameters(custom), 0));
        // The saved ids hold only Modified, while the list also shows Name.
        Assert.Equal(new[] { Module1.column_modified }, Module1.view_column_ids(saved));
        Assert.True(*Module1.view_flag(saved, Module1.view_hidden_files));
    }

    [Fact]
    public unsafe void file_groups_put_their_files_first_when_the_view_sorts_by_groups()
    {
        through_dialog<FileGroupsDialog>("T&ools", "File &groups...", dialog =>
        {
            TreeNode top = field<TreeNode>(dialog, "top_groups");
            // The upper-case pattern still matches b.log, as the wait below shows.
            top.Nodes.Add("Logs").Nodes.Add("*.LOG");
            ((Button)dialog.AcceptButton).PerformClick();
        });
        *Module1.view_flag(list.get_view_parameters(), Module1.view_sort_groups) = true;
        *Module1.view_flag(list.get_view_parameters(), Module1.view_folders_first) = false;
        // The flags are set on the live view, so refresh_tab is needed before the list is sorted
        // again.
        list.refresh_tab();
        StartTests.wait_for(() => names()[0] == "b.log");
        Assert.Equal("Logs", Module1.wstring_to_cli((std.NativeWideString*)Module1.vector_at((byte*)custom + 116, 52, 0)));
    }

    [Fact]
    public unsafe void pictures_show_as_their_own_icons_and_a_bad_size_is_refused()
    {
        through_dialog<PicturesIconsDialog>("T&ools", "&Pictures as icons...", dialog =>
        {
            DataGridView grid = field<DataGridView>(dialog, "grid");
            // A size of 4 is refused and the dialog stays open without an OK result; 32 is then
            // accepted.
            grid.Rows.Add("*.png", "4");
            ((Button)dialog.AcceptButton).PerformClick();
            Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
            grid.Rows[0].Cells[1].Value = "32";
            ((Button)dialog.AcceptButton).PerformClick();
        });
        // Only red.png matches *.png, so it gets its own image index above 0 while b.log keeps 0.
        StartTests.wait_for(() => list.Items.Cast<ListViewItem>().Any(i => i.Text == "red.png" && i.ImageIndex > 0));
        Assert.Equal(0, list.Items.Cast<ListViewItem>().First(i => i.Text == "b.log").ImageIndex);
    }
}
