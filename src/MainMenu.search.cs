using System;
using System.Windows.Forms;

internal partial class MainMenu
{
    private void add_search_menu()
    {
        this.add_item(this.tools_menu, "&Search...", Module1.control_key(Keys.F), null, this.on_menu_search);
    }

    /// <summary>Opens the search on the active tab's folder; with no active tab the command is ignored.</summary>
    private unsafe void on_menu_search(object a, EventArgs b)
    {
        var tab = tab_manager.get_active_tab();
        if (null != tab)
            new SearchDialog(tab_manager, ui_strings, (GeneralSettings*)custom_settings, tab.get_list().get_path()).Show(main_form);
    }
}
