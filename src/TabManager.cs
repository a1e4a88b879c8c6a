using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Creates, selects, detaches and closes the tabs of the main window, keeps the history of the
/// folders visited and shows the tabs' tooltips.
/// </summary>
internal partial class TabManager
{
    private const int history_length = 20;
    private readonly TreeTabControl tab_control;
    private readonly UIStrings ui_strings;
    private readonly Form main_form;
    private unsafe CustomSettings* custom_settings;
    private readonly List<string> history = new List<string>();
    private ControllableContextMenuStrip background_menu;

    public unsafe TabManager(TreeTabControl tab_control, UIStrings ui_strings, CustomSettings* custom_settings, Form main_form)
    {
        this.tab_control = tab_control;
        this.ui_strings = ui_strings;
        this.custom_settings = custom_settings;
        this.main_form = main_form;
        this.tab_control.MouseDownOnPage += new MouseDownOnPageEventHandler(this.on_mouse_down_on_page);
        this.tab_control.DoubleClickVirtualTab += new DoubleClickVirtualTabEventHandler(this.on_double_click_virtual_tab);
        this.accept_file_drops();
    }

    public TreeTabControl get_tab_control()
    {
        return this.tab_control;
    }

    /// <summary>Opens a tab on the folder, after the others, and selects it.</summary>
    public unsafe BaseFileTabPage create_tab(string directory)
    {
        BaseFileTabPage page = new BaseFileTabPage(this, this.ui_strings, this.custom_settings, directory);
        page.get_list().set_background_menu(this.background_menu);
        page.browse += new TabBrowseEventHandler(this.add_to_history);
        // The window's title names the selected tab's folder as the tab browses.
        page.browse += path => { if (this.get_active_tab() == page) this.main_form.Text = path; };
        this.tab_control.add_page(page);
        this.tab_control.set_selected_page(page);
        this.add_to_history(page.get_list().get_path());
        return page;
    }

    /// <summary>
    /// The menu a right click on the empty area of a list opens, for the tabs opened from now on;
    /// its items act on the active tab.
    /// </summary>
    public void set_background_menu(ControllableContextMenuStrip menu)
    {
        this.background_menu = menu;
    }

    /// <summary>The file lists of the tabs, in the tabs' order.</summary>
    public IEnumerable<BaseFileListView> get_lists()
    {
        for (uint i = 0; i < this.tab_control.get_count(); i++)
        {
            BaseFileTabPage page = this.tab_control.get_page(i) as BaseFileTabPage;
            if (page != null)
                yield return page.get_list();
        }
    }

    public BaseFileTabPage get_active_tab()
    {
        return this.tab_control.get_selected_page() as BaseFileTabPage;
    }

    private void on_mouse_down_on_page(object sender, MouseOnPageEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
            this.tab_control.set_selected_page(e.Page);
        else if (e.Button == MouseButtons.Middle)
            this.close_tab(e.Page);
    }

    /// <summary>A virtual tab stands for the folder of the tabs after it: it opens a tab of its own.</summary>
    private unsafe void on_double_click_virtual_tab(object sender, DoubleClickVirtualTabEventArgs e)
    {
        this.create_tab(Module1.server_path_to_cli(e.path.op_PointerDereference()));
    }

    /// <summary>The most recent folder first; a folder visited again moves to the front.</summary>
    private void add_to_history(string path)
    {
        this.history.Remove(path);
        this.history.Insert(0, path);
        if (this.history.Count > history_length)
            this.history.RemoveAt(history_length);
    }

    public IList<string> get_history()
    {
        return this.history;
    }

    public void browse_for_new_tab()
    {
        using (FolderBrowserDialog dialog = new FolderBrowserDialog())
        {
            BaseFileTabPage active_tab = this.get_active_tab();
            if (active_tab != null)
                dialog.SelectedPath = active_tab.get_list().get_path();
            if (dialog.ShowDialog(this.main_form) == DialogResult.OK)
                this.create_tab(dialog.SelectedPath);
        }
    }

    /// <summary>Opens a tab on the folder whose path is on the clipboard; anything else is warned.</summary>
    public unsafe void create_tab_from_clipboard()
    {
        string path = Clipboard.ContainsText() ? Clipboard.GetText().Trim().Trim('"') : "";
        if (path.Length != 0 && Directory.Exists(path))
        {
            this.create_tab(path);
            return;
        }
        this.show_warning_tooltip(this.ui_strings.text("No folder on the clipboard"), this.ui_strings.text(path.Length == 0 ? "The clipboard holds no path." : path + " is not a folder."));
    }

    /// <summary>The selected tab's folder opens in a window of its own and the tab closes.</summary>
    public unsafe void detach_selected_tab()
    {
        BaseFileTabPage page = this.get_active_tab();
        if (page == null)
            return;
        // The list's folder and view go to the new window in a detached list's parameters.
        DetachedFileListListParams* parameters = (DetachedFileListListParams*)Module1.@new(204);
        page.get_list().get_detached_params(parameters);
        string path = Module1.absolute_path_to_cli((AbsolutePath*)parameters);
        Form window = new Form();
        window.Text = path;
        window.Size = new Size(640, 480);
        TabManager window_tabs = new TabManager(new TreeTabControl(), this.ui_strings, this.custom_settings, window);
        window_tabs.get_tab_control().Dock = DockStyle.Fill;
        window.Controls.Add(window_tabs.get_tab_control());
        BaseFileListView list = window_tabs.create_tab(path).get_list();
        list.set_view((boost.SharedPresentationParameters*)((byte*)parameters + 120));
        list.set_view_parameters((PresentationParameters*)((byte*)parameters + 56));
        DetachedFileListListParams.Destroy(parameters);
        Module1.delete(parameters);
        window.FormClosed += (o, e) => window_tabs.close_all_tabs();
        this.close_tab(page);
        window.Show(this.main_form);
    }

    public void close_selected_tab()
    {
        TreeTabPage page = this.tab_control.get_selected_page();
        if (page != null)
            this.close_tab(page);
    }

    private void close_tab(TreeTabPage page)
    {
        this.tab_control.remove_page(page);
        BaseFileTabPage file_page = page as BaseFileTabPage;
        if (file_page != null)
            file_page.remove_list();
        page.Dispose();
    }

    public void close_all_tabs()
    {
        while (this.tab_control.get_count() != 0)
            this.close_tab(this.tab_control.get_page(0));
    }

    public void activate_previous_tab()
    {
        this.tab_control.select_last_page();
    }

    /// <summary>The visited folders in a menu at the mouse; the one chosen opens in the active tab.</summary>
    public void history_menu()
    {
        BaseFileTabPage page = this.get_active_tab();
        if (page == null || this.history.Count == 0)
            return;
        ContextMenuStrip menu = new ContextMenuStrip();
        foreach (string path in this.history)
        {
            string target = path;
            menu.Items.Add(path, null, (o, e) => page.get_list().browse_to(target));
        }
        menu.Closed += (o, e) => menu.BeginInvoke((MethodInvoker)menu.Dispose);
        menu.Show(Cursor.Position);
    }

    public unsafe void show_warning_tooltip(std.NativeWideString* title, std.NativeWideString* text)
    {
        ToolTipHelper.show_warning_tooltip_at_bottom(title, text, this.tab_control, this.warning_tooltip_ms());
    }

    public unsafe void show_info_tooltip(std.NativeWideString* title, std.NativeWideString* text)
    {
        ToolTipHelper.show_info_tooltip_at_top(title, text, this.tab_control, this.information_tooltip_ms());
    }

    /// <summary>A folder that could not be read: the tab says why.</summary>
    public unsafe void tab_waiting_failed(TreeTabPage page, Exception e)
    {
        this.show_warning_tooltip(this.ui_strings.text("The folder could not be read"), this.ui_strings.text(e.Message));
    }

    /// <summary>
    /// Asks for one of the network's servers and opens a tab on it, its shares as folders.
    /// </summary>
    public unsafe void network_server_for_new_tab()
    {
        string[] servers = Module1.NetServerEnum();
        using (Form dialog = new Form())
        {
            DialogHelper helper = new DialogHelper(dialog);
            helper.autoscale();
            dialog.Text = Module1.wstring_to_cli(this.ui_strings.text("Network server"));
            dialog.ClientSize = new Size(320, 80);
            helper.init_sizable_dialog((GeneralSettings*)this.custom_settings);
            ComboBox server = new ComboBox();
            server.DropDownStyle = ComboBoxStyle.DropDownList;
            server.Dock = DockStyle.Top;
            server.Items.AddRange(servers);
            if (servers.Length != 0)
                server.SelectedIndex = 0;
            Panel top = new PanelHost();
            top.Dock = DockStyle.Fill;
            top.Controls.Add(server);
            helper.combine_panels(top, helper.create_bottom_panel(helper.create_ok_button(this.ui_strings.text("OK"), (o, e) => dialog.DialogResult = DialogResult.OK), helper.create_cancel_button(this.ui_strings.text("Cancel"))));
            if (dialog.ShowDialog(this.main_form) == DialogResult.OK && server.SelectedItem != null)
                this.create_tab(Module1.NetServerPath((string)server.SelectedItem));
        }
    }

    /// <summary>The favorites in a menu at the mouse; the one chosen opens in the active tab.</summary>
    public unsafe void favorites_menu()
    {
        ContextMenuStrip menu = Module1.create_favorites_menu(this.custom_settings, path =>
        {
            BaseFileTabPage page = this.get_active_tab();
            if (page != null)
                page.get_list().browse_to(path);
        });
        menu.Show(Cursor.Position);
    }

    private unsafe uint warning_tooltip_ms()
    {
        return *Module1.general_value((GeneralSettings*)this.custom_settings, GeneralValue.warning_tooltip_ms);
    }

    private unsafe uint information_tooltip_ms()
    {
        return *Module1.general_value((GeneralSettings*)this.custom_settings, GeneralValue.information_tooltip_ms);
    }
}
