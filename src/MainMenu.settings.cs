/*
 * Each handler allocates a native copy, fills it from custom_settings, lets its dialog edit that
 * copy and frees the copy in finally, so Cancel or an exception leaves the stored settings as they
 * were.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// The settings dialogs: each edits a copy of its part of the settings and hands it to the setter,
/// which saves all settings, when the dialog ends with OK.
/// </summary>
internal partial class MainMenu
{
    private unsafe void on_menu_favorites_dialog(object a, EventArgs b)
    {
        FavoriteList* favorites = (FavoriteList*)Module1.@new(24);
        try
        {
            // The copy is taken fresh from the stored favorites at each opening, so an earlier
            // cancelled edit leaves no trace.
            Module1.AssignFavoriteList(favorites, (FavoriteList*)((nint)custom_settings + 36));
            using (var dialog = new FavoritesDialog((Favorites*)favorites, (GeneralSettings*)custom_settings, ui_strings))
                if (dialog.ShowDialog(main_form) == DialogResult.OK)
                    Module1.SetFavorites(custom_settings, (Favorites*)favorites);
        }
        finally
        {
            // The elements are freed with their destroyer before the list itself is deleted.
            Module1.vector_free(favorites, 60, Module1.destroy_server_path);
            Module1.delete(favorites);
        }
    }

    private unsafe void on_menu_startup_dialog(object a, EventArgs b)
    {
        std.ShortcutFileList* startup = (std.ShortcutFileList*)Module1.@new(24);
        try
        {
            Module1.AssignPathVector(startup, (std.ShortcutFileList*)((nint)custom_settings + 60));
            using (var dialog = new StartupDialog((Startup*)startup, (GeneralSettings*)custom_settings, ui_strings))
                if (dialog.ShowDialog(main_form) == DialogResult.OK)
                    Module1.SetStartup(custom_settings, (Startup*)startup);
        }
        finally
        {
            Module1.vector_free(startup, 56, Module1.destroy_absolute_path);
            Module1.delete(startup);
        }
    }

    private unsafe void on_menu_general_settings(object a, EventArgs b)
    {
        GeneralSettings* settings = (GeneralSettings*)Module1.@new(36);
        try
        {
            Module1.CopyGeneralSettings(settings, (GeneralSettings*)custom_settings);
            using (var dialog = new GeneralSettingsDialog(settings, ui_strings))
            {
                // After OK the new values are stored first and then applied, so the window and the
                // toolbar read the stored values.
                if (dialog.ShowDialog(main_form) == DialogResult.OK)
                {
                    Module1.SetGeneralSettings(custom_settings, settings);
                    apply_general_settings();
                }
            }
        }
        finally
        {
            Module1.delete(settings);
        }
    }

    /// <summary>The parts of the main menu that follow the general settings: the toolbar.</summary>
    internal unsafe void apply_general_settings()
    {
        // The form's icon, hotkey and hiding are applied first, then the toolbar's visibility
        // follows use_toolbar.
        main_form.apply_general_settings();
        toolbar.Visible = *Module1.general_flag((GeneralSettings*)custom_settings, GeneralFlag.use_toolbar);
    }
}
