using System;
using System.Windows.Forms;

/// <summary>
/// Menu handlers that act on the tab manager's active tab; handlers that need a tab do nothing when
/// none is active.
/// </summary>
internal partial class MainMenu : ISwitchToView, IDisposable
{
    private UIStrings ui_strings;
    private TabManager tab_manager;
    private MainForm main_form;
    private ToolStripMenuItem monitor_normal;
    private ToolStripMenuItem check_subdirectories;
    private ToolStripMenuItem view_file;
    private ToolStripMenuItem view_time;
    private ToolStripMenuItem view_size;
    private ToolStripMenuItem view_menu;
    private readonly ContextMenuHelper view_menu_helper;
    private ContextMenuStrip background_context_menu;
    private readonly ContextMenuHelper background_context_menu_helper;
    private unsafe ColumnsManager* columns_manager;
    private MenuStrip menu;
    private ToolStrip toolbar;

    private unsafe void on_menu_tab_new_browse(object a, EventArgs b) => tab_manager.browse_for_new_tab();
    private unsafe void on_menu_tab_new_network_server(object a, EventArgs b) => tab_manager.network_server_for_new_tab();
    private unsafe void on_menu_tab_new_from_clipboard(object a, EventArgs b) => tab_manager.create_tab_from_clipboard();
    private unsafe void on_menu_tab_detach(object a, EventArgs b) => tab_manager.detach_selected_tab();
    private unsafe void on_menu_tab_close(object a, EventArgs b) => tab_manager.close_selected_tab();
    private unsafe void on_menu_favorites(object a, EventArgs b) => tab_manager.favorites_menu();

    private unsafe void on_menu_view_increase_icons_size(object a, EventArgs b)
    {
        // With no active tab the command is ignored rather than failing.
        var active_tab = tab_manager.get_active_tab();
        if (null != active_tab)
            active_tab.get_list().increase_icons_size();
    }

    private unsafe void on_menu_view_decrease_icons_size(object a, EventArgs b)
    {
        var active_tab = tab_manager.get_active_tab();
        if (null != active_tab)
            active_tab.get_list().decrease_icons_size();
    }

    private unsafe void on_menu_monitor(object a, EventArgs b)
    {
        var tab = tab_manager.get_active_tab();
        if (null != tab)
        {
            // Toggles monitoring of the active tab's list, then resyncs the check marks so the
            // menu matches the new state.
            tab.get_list().set_monitoring(!tab.get_list().get_monitoring());
            update_monitor_menu();
        }
    }

    private unsafe void on_menu_check_subdirectories(object a, EventArgs b)
    {
        var tab = tab_manager.get_active_tab();
        if (null != tab)
        {
            // Toggles subdirectory monitoring independently of plain monitoring; the menu is
            // refreshed afterwards for the same reason.
            tab.get_list().set_monitoring_subdirectories(!tab.get_list().get_monitoring_subdirectories());
            update_monitor_menu();
        }
    }

    private unsafe void on_menu_refresh_tab(object a, EventArgs b)
    {
        var tab = tab_manager.get_active_tab();
        if (null != tab)
            tab.get_list().refresh_tab();
    }

    private unsafe void on_menu_previous_tab(object a, EventArgs b) => tab_manager.activate_previous_tab();

    private unsafe void on_menu_browse_to_parent(object a, EventArgs b)
    {
        var tab = tab_manager.get_active_tab();
        if (null != tab)
            tab.get_list().browse_to_parent();
    }

    private unsafe void on_menu_browse_history(object a, EventArgs b) => tab_manager.history_menu();

    /// <summary>
    /// Clears both check marks first so that, with no active tab, the menu never shows stale state
    /// from a previous tab.
    /// </summary>
    private unsafe void update_monitor_menu()
    {
        monitor_normal.Checked = false;
        check_subdirectories.Checked = false;
        var active_tab = tab_manager.get_active_tab();
        if (null != active_tab)
        {
            monitor_normal.Checked = active_tab.get_list().get_monitoring();
            check_subdirectories.Checked = active_tab.get_list().get_monitoring_subdirectories();
        }
    }

    public void Reset()
    {
    }

    /// <summary>
    /// Both helpers are released even if the first Dispose throws, because the second runs in the
    /// finally block.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                background_context_menu_helper.Dispose();
            }
            finally
            {
                view_menu_helper.Dispose();
            }
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

internal partial class MainMenu
{
    private unsafe CustomSettings* custom_settings;
}
