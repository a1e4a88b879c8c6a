/*
 * Builds the main window's menu bar and text toolbar and routes their clicks either to the tab
 * manager or to the list in the active tab. The View items are built twice, once into the View
 * menu and once into the lists' background context menu. Each copy has its own ContextMenuHelper,
 * which keeps the monitor items so that update_monitor_menu can set their check marks. The
 * constructor hooks the tab control's selection change, so those marks follow whichever tab
 * becomes active. Handlers that act on a list first ask for the active tab and do nothing when no
 * tab is open. Dispose releases both helpers.
 */
using System;
using System.Windows.Forms;

internal partial class MainMenu : ISwitchToView, IDisposable
{
    private UIStrings ui_strings;
    private TabManager tab_manager;
    private MainForm main_form;
    private ToolStripMenuItem view_file;
    private ToolStripMenuItem view_time;
    private ToolStripMenuItem view_size;
    private ToolStripMenuItem view_menu;
    /// <summary>
    /// Keeps the monitor and Views items of the View menu; built in the constructor before
    /// add_view_items fills it.
    /// </summary>
    private readonly ContextMenuHelper view_menu_helper;
    private ControllableContextMenuStrip background_context_menu;
    /// <summary>
    /// The same role for the background context menu, which is handed to the tab manager.
    /// </summary>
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

    /// <summary>
    /// get_active_tab can return null when no tab is open, and in that case the click does nothing.
    /// </summary>
    private unsafe void on_menu_view_increase_icons_size(object a, EventArgs b)
    {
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
            // Reads the list's current monitoring state and sets the opposite. Both menus then
            // refresh their check marks, since each one shows the same state.
            tab.get_list().set_monitoring(!tab.get_list().get_monitoring());
            update_monitor_menu();
        }
    }

    private unsafe void on_menu_check_subdirectories(object a, EventArgs b)
    {
        var tab = tab_manager.get_active_tab();
        if (null != tab)
        {
            // The subfolder flag is toggled the same way, independently of the monitoring flag
            // itself.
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
    /// The monitor check marks of the View menu and of the lists' background menu show the active
    /// list's state.
    /// </summary>
    private unsafe void update_monitor_menu()
    {
        // The tab, which may be null, is passed unchanged to both helpers so the two menus cannot
        // disagree.
        var active_tab = tab_manager.get_active_tab();
        view_menu_helper.update_monitor_items(active_tab);
        background_context_menu_helper.update_monitor_items(active_tab);
    }

    /// <summary>
    /// Has no effect; there is no state here to reset.
    /// </summary>
    public void Reset()
    {
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The finally block makes sure view_menu_helper is still disposed when disposing the
            // background helper throws.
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

/// <summary>
/// The main window's menu and toolbar; each item calls its on_menu_ handler.
/// </summary>
internal partial class MainMenu
{
    private unsafe CustomSettings* custom_settings;
    private ToolStripMenuItem tab_menu;
    private ToolStripMenuItem edit_menu;
    private ToolStripMenuItem go_menu;
    private ToolStripMenuItem tools_menu;

    /// <summary>
    /// Order matters here. The helpers, menu and toolbar must exist before add_menu, add_item,
    /// add_view_items and add_button use them, and update_monitor_menu runs only after the monitor
    /// items exist. Menus appear on the bar in the order add_menu is called.
    /// </summary>
    public unsafe MainMenu(UIStrings ui_strings, TabManager tab_manager, MainForm main_form, CustomSettings* custom_settings)
    {
        this.ui_strings = ui_strings;
        this.tab_manager = tab_manager;
        this.main_form = main_form;
        this.custom_settings = custom_settings;
        this.view_menu_helper = new ContextMenuHelper();
        this.background_context_menu_helper = new ContextMenuHelper();
        this.menu = new MenuStrip();
        this.toolbar = new ToolStrip();

        this.tab_menu = this.add_menu("&Tab");
        this.add_item(this.tab_menu, "&New tab...", Module1.control_key(Keys.T), null, this.on_menu_tab_new_browse);
        this.add_item(this.tab_menu, "New tab from &network server...", Keys.None, null, this.on_menu_tab_new_network_server);
        this.add_item(this.tab_menu, "New tab from &clipboard", Module1.control_shift_key(Keys.T), null, this.on_menu_tab_new_from_clipboard);
        this.add_item(this.tab_menu, "&Detach tab", Keys.None, null, this.on_menu_tab_detach);
        this.add_item(this.tab_menu, "&Close tab", Module1.control_key(Keys.W), null, this.on_menu_tab_close);
        this.tab_menu.DropDownItems.Add(new ToolStripSeparator());
        this.add_item(this.tab_menu, "&Previous tab", Module1.control_key(Keys.Q), null, this.on_menu_previous_tab);

        this.edit_menu = this.add_menu("&Edit");
        // Ctrl+A is given as display text only, with Keys.None, so no ShortcutKeys value is
        // registered for this item.
        this.add_item(this.edit_menu, "Select &all", Keys.None, "Ctrl+A", this.on_menu_select_all);
        this.add_item(this.edit_menu, "Select all &files", Module1.control_shift_key(Keys.A), null, this.on_menu_select_all_files);

        this.go_menu = this.add_menu("&Go");
        // Backspace is text only as well; the item registers no shortcut.
        this.add_item(this.go_menu, "&Parent folder", Keys.None, "Backspace", this.on_menu_browse_to_parent);
        this.add_item(this.go_menu, "&History...", Module1.control_key(Keys.H), null, this.on_menu_browse_history);

        this.view_menu = this.add_menu("&View");
        // add_view_items runs once per menu. A WinForms ToolStripItem belongs to a single
        // collection, so each menu needs its own items.
        this.add_view_items(this.view_menu.DropDown, this.view_menu_helper);
        this.background_context_menu = new ControllableContextMenuStrip();
        this.add_view_items(this.background_context_menu, this.background_context_menu_helper);
        // From here on the tab manager holds the background menu that was built just above.
        this.tab_manager.set_background_menu(this.background_context_menu);

        ToolStripMenuItem favorites = this.add_menu("F&avorites");
        this.add_item(favorites, "&Favorites...", Module1.control_key(Keys.D), null, this.on_menu_favorites);
        this.add_item(favorites, "&Edit favorites...", Keys.None, null, this.on_menu_favorites_dialog);
        this.tools_menu = this.add_menu("T&ools");
        this.add_item(this.tools_menu, "&General settings...", Keys.None, null, this.on_menu_general_settings);
        this.add_item(this.tools_menu, "&Startup folders...", Keys.None, null, this.on_menu_startup_dialog);
        this.add_item(this.tools_menu, "&Views manager...", Keys.None, null, this.on_menu_views_manager);
        this.add_item(this.tools_menu, "File &groups...", Keys.None, null, this.on_menu_file_groups);
        this.add_item(this.tools_menu, "&Pictures as icons...", Keys.None, null, this.on_menu_pictures_icons);
        this.tools_menu.DropDownItems.Add(new ToolStripSeparator());
        this.add_item(this.tools_menu, "Check for &updates...", Keys.None, null, this.on_menu_check_for_updates);

        // Toolbar buttons reuse the menu handlers, so a button and its matching menu item behave
        // the same way.
        this.add_button("Up", this.on_menu_browse_to_parent);
        this.add_button("Refresh", this.on_menu_refresh_tab);
        this.add_button("History", this.on_menu_browse_history);
        this.toolbar.Items.Add(new ToolStripSeparator());
        this.add_button("New tab", this.on_menu_tab_new_browse);
        this.add_button("Previous tab", this.on_menu_previous_tab);
        this.add_button("Close tab", this.on_menu_tab_close);
        this.toolbar.Items.Add(new ToolStripSeparator());
        this.add_button("Monitor", this.on_menu_monitor);
        this.add_button("Larger icons", this.on_menu_view_increase_icons_size);
        this.add_button("Smaller icons", this.on_menu_view_decrease_icons_size);

        // Switching tabs refreshes the monitor check marks to match the newly active list.
        this.tab_manager.get_tab_control().SelectedIndexChanged += new EventHandler(this.on_active_tab_changed);
        // Sets the initial check marks, now that both menus hold their monitor items.
        this.update_monitor_menu();
        this.add_search_menu();
        this.apply_general_settings();
        this.add_files_menu();
    }

    public MenuStrip get_menu()
    {
        return this.menu;
    }

    public ToolStrip get_toolbar()
    {
        return this.toolbar;
    }

    /// <summary>
    /// Adds the top-level item to the menu bar and returns it, so its drop-down can be filled.
    /// </summary>
    private ToolStripMenuItem add_menu(string text)
    {
        ToolStripMenuItem item = new ToolStripMenuItem(text);
        this.menu.Items.Add(item);
        return item;
    }

    /// <summary>
    /// The View menu's items, in the View menu or in the lists' background menu; the helper keeps
    /// those the menu updates.
    /// </summary>
    private void add_view_items(ToolStripDropDown menu, ContextMenuHelper helper)
    {
        // The helper keeps these two items so update_monitor_items can check or uncheck them
        // later.
        helper.monitor_normal = this.add_item(menu.Items, "&Monitor folder", Module1.control_key(Keys.M), null, this.on_menu_monitor);
        helper.check_subdirectories = this.add_item(menu.Items, "Monitor &subfolders", Module1.control_shift_key(Keys.M), null, this.on_menu_check_subdirectories);
        menu.Items.Add(new ToolStripSeparator());
        this.add_item(menu.Items, "&Larger icons", Module1.control_key(Keys.Oemplus), "Ctrl++", this.on_menu_view_increase_icons_size);
        this.add_item(menu.Items, "S&maller icons", Module1.control_key(Keys.OemMinus), "Ctrl+-", this.on_menu_view_decrease_icons_size);
        menu.Items.Add(new ToolStripSeparator());
        this.add_item(menu.Items, "&Refresh", Keys.F5, null, this.on_menu_refresh_tab);
        menu.Items.Add(new ToolStripSeparator());
        // The Views item has no click handler. It is the item passed to on_view_menu_opening
        // whenever the menu opens.
        helper.views_menu = this.add_item(menu.Items, "&Views", Keys.None, null, null);
        // The lambda captures helper, so each menu passes its own Views item and not the other
        // menu's.
        menu.Opening += (o, e) => this.on_view_menu_opening(helper.views_menu);
        this.add_item(menu.Items, "View &settings...", Keys.None, null, this.on_menu_view_settings);
    }

    /// <summary>
    /// Forwards to the collection overload using the parent's drop-down items.
    /// </summary>
    private ToolStripMenuItem add_item(ToolStripMenuItem parent, string text, Keys shortcut, string shortcut_text, EventHandler handler)
    {
        return this.add_item(parent.DropDownItems, text, shortcut, shortcut_text, handler);
    }

    /// <summary>
    /// An item with its shortcut, or with only the text of a key that the file list handles itself.
    /// </summary>
    private ToolStripMenuItem add_item(ToolStripItemCollection items, string text, Keys shortcut, string shortcut_text, EventHandler handler)
    {
        ToolStripMenuItem item = new ToolStripMenuItem(text);
        // Keys.None leaves ShortcutKeys unset, so the item has no key of its own.
        if (shortcut != Keys.None)
            item.ShortcutKeys = shortcut;
        // A null shortcut_text adds no extra key text to the item.
        if (shortcut_text != null)
            Module1.add_shortcut_string(item, shortcut_text);
        // A null handler gives an item without a click action, as the Views item has.
        if (handler != null)
            item.Click += handler;
        items.Add(item);
        return item;
    }

    /// <summary>
    /// The button shows text only, and no image.
    /// </summary>
    private void add_button(string text, EventHandler handler)
    {
        ToolStripButton button = new ToolStripButton(text);
        button.DisplayStyle = ToolStripItemDisplayStyle.Text;
        button.Click += handler;
        this.toolbar.Items.Add(button);
    }

    private void on_active_tab_changed(object sender, EventArgs e)
    {
        this.update_monitor_menu();
    }

    /// <summary>
    /// Does nothing when no tab is open; otherwise it selects everything in the active list.
    /// </summary>
    private void on_menu_select_all(object sender, EventArgs e)
    {
        BaseFileTabPage tab = this.tab_manager.get_active_tab();
        if (null != tab)
            tab.get_list().select_all();
    }

    /// <summary>
    /// Like on_menu_select_all, but calls select_all_files on the list.
    /// </summary>
    private void on_menu_select_all_files(object sender, EventArgs e)
    {
        BaseFileTabPage tab = this.tab_manager.get_active_tab();
        if (null != tab)
            tab.get_list().select_all_files();
    }
}
