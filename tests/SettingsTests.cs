/*
 * Tests the settings dialogs and the settings store. Each dialog gets the native settings from
 * StartTests.new_settings and has its private controls filled through reflection. It is then
 * accepted with its AcceptButton, and its output goes to the matching Module1 setter before being
 * read back. The constructor turns fading off, and only the fade test switches it on again. The
 * last tests hand settings to SetFile, load them back, and check ParseUIntSetting's key and number
 * rules.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class SettingsTests : IDisposable
{
    private readonly UIStrings ui = new UIStrings();
    /// <summary>
    /// Native settings made for each test; xUnit builds a new instance of the class for every test,
    /// so no test sees another test's changes.
    /// </summary>
    private readonly unsafe CustomSettings* custom;

    public unsafe SettingsTests()
    {
        custom = StartTests.new_settings();
        *Module1.general_flag((GeneralSettings*)custom, GeneralFlag.use_fading) = false;
    }

    public void Dispose() => ui.Dispose();

    /// <summary>
    /// Reads a private instance field by name from the owner's actual type; a name that is not such
    /// a field makes GetField return null, and GetValue then throws.
    /// </summary>
    private static T field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

    /// <summary>
    /// The dialog is shown modelessly before its accept button is clicked, so the click runs
    /// without blocking the test; the outcome is read from DialogResult.
    /// </summary>
    private static void click_ok(Form dialog)
    {
        dialog.Show();
        ((Button)dialog.AcceptButton).PerformClick();
    }

    /// <summary>
    /// The favorite at index, from the vector at byte offset 36 of the settings with elements 60
    /// bytes apart, converted to a managed path string.
    /// </summary>
    private static unsafe string favorite(CustomSettings* custom, uint index) => Module1.server_path_to_cli((AbsoluteServerPath*)Module1.vector_at((byte*)custom + 36, 60, index));

    [Fact]
    public unsafe void favorites_dialog_hands_its_rows_to_SetFavorites_and_the_menu_opens_one()
    {
        // An empty native Favorites block, which the dialog fills with its rows once it is
        // accepted.
        var favorites = (Favorites*)Module1.@new(24);
        using (var dialog = new FavoritesDialog(favorites, (GeneralSettings*)custom, ui))
        {
            field<DataGridView>(dialog, "grid").Rows.Add("/tmp");
            field<DataGridView>(dialog, "grid").Rows.Add("/usr/share");
            click_ok(dialog);
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
        }
        // SetFavorites puts the rows into the settings in grid order, so index 1 is the second
        // row.
        Module1.SetFavorites(custom, favorites);
        Assert.Equal("/usr/share", favorite(custom, 1));
        string opened = null;
        // The menu lists the favorites in the same order, and clicking item 1 passes its path to
        // the callback.
        using (ContextMenuStrip menu = Module1.create_favorites_menu(custom, path => opened = path))
            menu.Items[1].PerformClick();
        Assert.Equal("/usr/share", opened);
    }

    [Fact]
    public unsafe void an_empty_favorite_path_is_refused()
    {
        var favorites = (Favorites*)Module1.@new(24);
        using (var dialog = new FavoritesDialog(favorites, (GeneralSettings*)custom, ui))
        {
            field<DataGridView>(dialog, "grid").Rows.Add("/tmp");
            // The second row is left empty.
            field<DataGridView>(dialog, "grid").Rows.Add("");
            click_ok(dialog);
            // The empty row stops the dialog from accepting and moves the current cell to that
            // row, index 1. No favorite is written.
            Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
            Assert.Equal(1, field<DataGridView>(dialog, "grid").CurrentCell.RowIndex);
        }
        Assert.Equal(0u, Module1.vector_count(favorites, 60));
    }

    [Fact]
    public void a_row_dropped_on_another_row_moves_there()
    {
        using (var form = new Form())
        {
            // One column and three rows; GridDragHelper then attaches its drag handling to the
            // grid.
            var grid = new DataGridView { Dock = DockStyle.Fill, ColumnCount = 1 };
            foreach (string path in new[] { "/a", "/b", "/c" })
                grid.Rows.Add(path);
            form.Controls.Add(grid);
            new GridDragHelper(grid);
            form.Show();
            // The drop point is the centre of the third row's cell, turned into screen coordinates
            // as DragEventArgs carries them.
            Rectangle cell = grid.GetCellDisplayRectangle(0, 2, false);
            Point target = grid.PointToScreen(new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
            // The data object names row 0 as the row being dragged.
            var drop = new DragEventArgs(new DataObject(new GridDragDrop.GridDragHelperData(0)), 0, target.X, target.Y, DragDropEffects.Move, DragDropEffects.Move);
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { drop });
            // Row /a has taken the drop row's place, and the rows after it have moved up.
            Assert.Equal(new[] { "/b", "/c", "/a" }, new[] { grid.Rows[0].Cells[0].Value, grid.Rows[1].Cells[0].Value, grid.Rows[2].Cells[0].Value });
        }
    }

    [Fact]
    public unsafe void startup_dialog_hands_its_folders_to_SetStartup()
    {
        var startup = (Startup*)Module1.@new(24);
        using (var dialog = new StartupDialog(startup, (GeneralSettings*)custom, ui))
        {
            field<DataGridView>(dialog, "grid").Rows.Add("/var");
            click_ok(dialog);
        }
        // SetStartup puts the dialog's row into the list at byte offset 60 of the settings.
        Module1.SetStartup(custom, startup);
        Assert.Equal("/var", Module1.absolute_path_to_cli(Module1.GetItemAt((std.ShortcutFileList*)((byte*)custom + 60), 0)));
    }

    [Fact]
    public unsafe void general_settings_dialog_writes_its_controls_back_and_refuses_a_bad_duration()
    {
        var settings = (GeneralSettings*)custom;
        using (var dialog = new GeneralSettingsDialog(settings, ui))
        {
            // The checkbox is cleared and the information duration is left empty, a value the
            // dialog refuses.
            field<CheckBox>(dialog, "useToolbar").Checked = false;
            field<MaskedTextBox>(dialog, "warning_tooltip_ms").Text = "1234";
            field<MaskedTextBox>(dialog, "information_tooltip_ms").Text = "";
            click_ok(dialog);
            // The refused dialog has written nothing back, as the use_toolbar flag that is still
            // set shows.
            Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
            Assert.True(*Module1.general_flag(settings, GeneralFlag.use_toolbar));
            // With a valid duration, the same dialog accepts and writes every control back.
            field<MaskedTextBox>(dialog, "information_tooltip_ms").Text = "50";
            ((Button)dialog.AcceptButton).PerformClick();
            Assert.Equal(DialogResult.OK, dialog.DialogResult);
        }
        Assert.False(*Module1.general_flag(settings, GeneralFlag.use_toolbar));
        Assert.Equal(1234u, *Module1.general_value(settings, GeneralValue.warning_tooltip_ms));
        Assert.Equal(50u, *Module1.general_value(settings, GeneralValue.information_tooltip_ms));
    }

    [Fact]
    public unsafe void a_dialog_fades_out_before_it_closes_with_its_result()
    {
        var settings = (GeneralSettings*)custom;
        *Module1.general_flag(settings, GeneralFlag.use_fading) = true;
        *Module1.general_value(settings, GeneralValue.fade_duration_ms) = 300;
        // Runs once for each way of closing: setting DialogResult and calling Close.
        foreach (DialogResult result in new[] { DialogResult.OK, DialogResult.Cancel })
        {
            using (var dialog = new Form())
            {
                // With fading on and 300 ms set, init_sizable_dialog makes the form fade out
                // before it closes.
                new DialogHelper(dialog).init_sizable_dialog(settings);
                // A WinForms timer ticks on the UI thread inside the modal loop and closes the
                // dialog 400 ms after it is shown.
                var close = new Timer { Interval = 400 };
                close.Tick += (s, e) =>
                {
                    close.Stop();
                    if (result == DialogResult.OK)
                        dialog.DialogResult = result;
                    else
                        dialog.Close();
                };
                dialog.Shown += (s, e) => close.Start();
                var watch = Stopwatch.StartNew();
                Assert.Equal(result, dialog.ShowDialog());
                // The 400 ms wait plus the 300 ms fade give 700 ms; the 650 ms bound leaves 50 ms
                // of slack.
                Assert.True(watch.ElapsedMilliseconds >= 650, watch.ElapsedMilliseconds.ToString());
            }
        }
    }

    [Fact]
    public unsafe void settings_are_read_back_after_a_save()
    {
        *Module1.general_value((GeneralSettings*)custom, GeneralValue.hotkey) = 'K';
        *Module1.general_flag((GeneralSettings*)custom, GeneralFlag.hide_when_minimized) = true;
        // Appends one favorite into a new 60-byte slot of the vector at offset 36.
        Module1.server_path_from_cli((AbsoluteServerPath*)Module1.vector_append_slot((byte*)custom + 36, 60), "/srv/files");
        AbsolutePath* folder = Module1.new_absolute_path("/home");
        Module1.SetStartupPath((Startup*)((byte*)custom + 60), folder);
        // Picture entry 2 gets a 3 by 2 bitmap.
        Module1.set_view_picture(Module1.GetPicturesManager(custom), 2, new Bitmap(3, 2));
        var views = (std.SharedPresentationParametersVector*)Module1.GetPresentationParameters(custom);
        *Module1.view_flag(Module1.shared_view(Module1.GetSharedPresentationParametersAt(views, 1)), Module1.view_hidden_files) = true;
        *(uint*)((byte*)views + 24) = 1;
        string file = System.IO.Path.GetTempFileName();
        System.IO.File.WriteAllText(file, "<settings><top_groups><group name='Documents'><extension>txt</extension></group></top_groups>"
            + "<pictures><setting name='*.png' value='48'/><setting name='*.jpg' value='96'/></pictures></settings>");
        // The file is deleted right after SetFile, yet the loaded settings show its group and
        // masks, so SetFile has taken them in by then.
        Module1.SetFile(custom, Module1.new_absolute_path(file));
        System.IO.File.Delete(file);

        // Loads a new settings object, which must show each value set above.
        CustomSettings* loaded = Module1.load_custom_settings();
        Assert.Equal((uint)'K', *Module1.general_value((GeneralSettings*)loaded, GeneralValue.hotkey));
        Assert.True(*Module1.general_flag((GeneralSettings*)loaded, GeneralFlag.hide_when_minimized));
        // use_fading, turned off in the constructor, comes back off.
        Assert.False(*Module1.general_flag((GeneralSettings*)loaded, GeneralFlag.use_fading));
        Assert.Equal("/srv/files", favorite(loaded, 0));
        Assert.Equal("/home", Module1.absolute_path_to_cli(Module1.GetItemAt((std.ShortcutFileList*)((byte*)loaded + 60), 0)));
        // The groups vector is at offset 116 with 52-byte elements; a group's name is at its
        // start, and its extensions vector is 28 bytes in.
        byte* loaded_group = Module1.vector_at((byte*)loaded + 116, 52, 0);
        Assert.Equal("Documents", Module1.wstring_to_cli((std.NativeWideString*)loaded_group));
        Assert.Equal("txt", Module1.wstring_to_cli((std.NativeWideString*)Module1.vector_at(loaded_group + 28, 28, 0)));
        views = (std.SharedPresentationParametersVector*)Module1.GetPresentationParameters(loaded);
        Assert.Equal(1u, *(uint*)((byte*)views + 24));
        PresentationParameters* view = Module1.shared_view(Module1.GetSharedPresentationParametersAt(views, 1));
        Assert.True(*Module1.view_flag(view, Module1.view_hidden_files));
        // View 1 loads with the columns modified, created and accessed, though the test set no
        // columns.
        Assert.Equal(new[] { Module1.column_modified, Module1.column_created, Module1.column_accessed }, Module1.view_column_ids(view));
        byte* mask = Module1.tree_first((byte*)loaded + 164);
        // The masks are ordered, so *.jpg comes first, and the node after it holds 48, the value
        // of *.png.
        Assert.Equal("*.jpg", Module1.wstring_to_cli((std.NativeWideString*)(mask + 12)));
        Assert.Equal(48u, *(uint*)(Module1.map_next(mask, 32) + 40));
        byte* picture = Module1.tree_first((byte*)Module1.GetPicturesManager(loaded));
        Assert.Equal(2u, *(uint*)(picture + 12));
        // The picture node holds a GCHandle to its image, whose target is the 3-pixel-wide bitmap.
        Assert.Equal(3, ((Image)((System.Runtime.InteropServices.GCHandle)(IntPtr)(*(int*)(picture + 16))).Target).Width);
    }

    [Fact]
    public unsafe void ParseUIntSetting_takes_only_a_number_under_exactly_its_key()
    {
        uint target = 7;
        std.NativeWideString* key = Module1.new_wstring("fade_duration_ms");
        // The key must match exactly, case included, so Fade_duration_ms leaves target at 7.
        Module1.ParseUIntSetting(&target, key, Module1.new_wstring("Fade_duration_ms"), Module1.new_wstring("250"));
        Assert.Equal(7u, target);
        // -3 is not an unsigned number and is refused.
        Module1.ParseUIntSetting(&target, key, Module1.new_wstring("fade_duration_ms"), Module1.new_wstring("-3"));
        Assert.Equal(7u, target);
        // Only the exact key together with a valid number writes 250.
        Module1.ParseUIntSetting(&target, key, Module1.new_wstring("fade_duration_ms"), Module1.new_wstring("250"));
        Assert.Equal(250u, target);
    }
}
