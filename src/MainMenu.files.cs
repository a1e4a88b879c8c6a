/*
 * Builds the File menu and the Edit menu's clipboard items. Each acts on the active tab's list
 * through active_list, so every command is ignored when no tab is active. Run and paste go through
 * the list's selected_files_operations, and copy and cut differ only in the move flag. New file
 * and paste shortcuts build native paths, hand them on and free them in finally.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// The menu items that work on files: the File menu (new file, run) and the Edit menu's
/// clipboard items.
/// </summary>
internal partial class MainMenu
{
    private ToolStripMenuItem files_menu;

    private void add_files_menu()
    {
        files_menu = new ToolStripMenuItem("&File");
        // Inserting at 0 puts File ahead of the menus already in the strip; edit_menu must already
        // exist, since the clipboard items are appended to it.
        menu.Items.Insert(0, files_menu);
        add_item(files_menu, "&New file...", Module1.control_key(Keys.N), null, on_menu_new_file);
        files_menu.DropDownItems.Add(new ToolStripSeparator());
        add_item(files_menu, "&Run", Keys.None, "Enter", on_menu_run);
        add_item(files_menu, "Run with &parameters...", Keys.None, null, on_menu_run_with_parameters);
        add_item(files_menu, "Run in &console", Keys.None, null, on_menu_run_in_console);
        add_item(files_menu, "Run in console &with parameters...", Keys.None, null, on_menu_run_in_console_with_parameters);

        edit_menu.DropDownItems.Add(new ToolStripSeparator());
        add_item(edit_menu, "&Copy", Keys.None, "Ctrl+C", on_menu_copy);
        add_item(edit_menu, "Cu&t", Keys.None, "Ctrl+X", on_menu_cut);
        add_item(edit_menu, "&Paste", Keys.None, "Shift+Insert", on_menu_paste);
        add_item(edit_menu, "Paste &shortcuts", Keys.None, null, on_menu_paste_shortcuts);
    }

    private BaseFileListView active_list()
    {
        BaseFileTabPage tab = tab_manager.get_active_tab();
        return null == tab ? null : tab.get_list();
    }

    private void on_menu_run(object a, EventArgs b) => active_list()?.selected_files_operations().Run();
    private void on_menu_run_with_parameters(object a, EventArgs b) => active_list()?.selected_files_operations().run_with_parameters();
    private void on_menu_run_in_console(object a, EventArgs b) => active_list()?.selected_files_operations().run_in_console();
    private void on_menu_run_in_console_with_parameters(object a, EventArgs b) => active_list()?.selected_files_operations().run_in_console_with_parameters();
    /// <summary>
    /// Cut marks the clipboard data as a move, so the paste moves the files; Copy leaves them in
    /// place.
    /// </summary>
    private void on_menu_copy(object a, EventArgs b) => active_list()?.copy_to_clipboard(false);
    private void on_menu_cut(object a, EventArgs b) => active_list()?.copy_to_clipboard(true);
    private void on_menu_paste(object a, EventArgs b) => active_list()?.selected_files_operations().paste_files_simple();

    /// <summary>The new file is made in the active tab's folder and selected there.</summary>
    private unsafe void on_menu_new_file(object a, EventArgs b)
    {
        BaseFileListView list = active_list();
        if (null == list)
            return;
        // The native path is destroyed and then deleted in finally, so it is freed even when the
        // dialog throws.
        AbsolutePath* directory = Module1.new_absolute_path(list.get_path());
        try
        {
            // After OK the folder is read again, and the created file is selected once it is
            // listed.
            using (NewFileDialog dialog = new NewFileDialog(ui_strings, directory, (GeneralSettings*)custom_settings))
                if (DialogResult.OK == dialog.ShowDialog(main_form))
                    list.refresh_and_reveal(dialog.get_new_file_path());
        }
        finally
        {
            Module1.DestroyAbsolutePath(directory);
            Module1.delete(directory);
        }
    }

    /// <summary>Links to the files on the clipboard are made in the active tab's folder.</summary>
    private unsafe void on_menu_paste_shortcuts(object a, EventArgs b)
    {
        BaseFileListView list = active_list();
        IDataObject data = Clipboard.GetDataObject();
        // Nothing happens without an active list or without file paths on the clipboard, as after
        // copying plain text.
        if (null == list || null == data || !data.GetDataPresent(DataFormats.FileDrop))
            return;
        std.ShortcutFileList* files = (std.ShortcutFileList*)Module1.@new(24);
        try
        {
            // Each clipboard path is converted in place into a new slot appended to the native
            // list.
            foreach (string file in (string[])data.GetData(DataFormats.FileDrop))
                Module1.absolute_path_from_cli((AbsolutePath*)Module1.vector_append_slot(files, 56), file);
            list.paste_shortcuts(files);
        }
        finally
        {
            // Each path converted above is destroyed, then the storage holding them and the list
            // itself are freed, even if the paste throws.
            for (uint path = *(uint*)((byte*)files + 12); path != *(uint*)((byte*)files + 16); path += 56)
                Module1.DestroyAbsolutePath((AbsolutePath*)path);
            Module1.delete((void*)*(uint*)((byte*)files + 12));
            Module1.delete(files);
        }
    }
}
