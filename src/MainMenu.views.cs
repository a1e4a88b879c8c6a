using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// The views, the file groups and the pictures shown as icons: the View
/// menu's list of views, the view settings of the active list and the dialogs that edit the
/// settings' views, groups and picture masks.
/// </summary>
internal partial class MainMenu
{
    /// <summary>The Views submenu lists the settings' views, the active list's one checked.</summary>
    private unsafe void on_view_menu_opening(ToolStripMenuItem views_menu)
    {
        views_menu.DropDownItems.Clear();
        BaseFileTabPage tab = this.tab_manager.get_active_tab();
        std.SharedPresentationParametersVector* views = (std.SharedPresentationParametersVector*)Module1.GetPresentationParameters(this.custom_settings);
        for (uint i = 0; i < Module1.views_count(views); i++)
        {
            boost.SharedPresentationParameters* view = Module1.GetSharedPresentationParametersAt(views, i);
            ToolStripMenuItem item = new ToolStripMenuItem(Module1.wstring_to_cli((std.NativeWideString*)Module1.shared_view(view)));
            item.Checked = tab != null && tab.get_list().get_view() == Module1.shared_view(view);
            uint index = i;
            item.Click += (o, a) => this.switch_to_view(index);
            views_menu.DropDownItems.Add(item);
        }
    }

    /// <summary>The active list shows by the settings' view at index.</summary>
    private unsafe void switch_to_view(uint index)
    {
        BaseFileTabPage tab = this.tab_manager.get_active_tab();
        std.SharedPresentationParametersVector* views = (std.SharedPresentationParametersVector*)Module1.GetPresentationParameters(this.custom_settings);
        if (tab != null && index < Module1.views_count(views))
            tab.get_list().set_view(Module1.GetSharedPresentationParametersAt(views, index));
    }

    /// <summary>
    /// The active list's view settings: OK applies them to the list; Save also keeps them for the
    /// view in the settings.
    /// </summary>
    private unsafe void on_menu_view_settings(object a, EventArgs b)
    {
        BaseFileTabPage tab = this.tab_manager.get_active_tab();
        if (tab == null)
            return;
        BaseFileListView list = tab.get_list();
        using (ViewSettingsDialog dialog = new ViewSettingsDialog(this.ui_strings, list.get_view_parameters(), (GeneralSettings*)this.custom_settings))
        {
            if (dialog.ShowDialog(this.main_form) != DialogResult.OK)
                return;
            list.set_view_parameters(dialog.get_parameters());
            if (!dialog.should_save_settings())
                return;
            std.SharedPresentationParametersVector* views = (std.SharedPresentationParametersVector*)Module1.GetPresentationParameters(this.custom_settings);
            for (uint i = 0; i < Module1.views_count(views); i++)
                if (Module1.shared_view(Module1.GetSharedPresentationParametersAt(views, i)) == list.get_view())
                {
                    this.replace_view(i, dialog.get_parameters());
                    list.set_view(Module1.GetSharedPresentationParametersAt(views, i));
                }
        }
    }

    /// <summary>The settings' view at index becomes a copy of parameters; the settings are saved.</summary>
    private unsafe void replace_view(uint index, PresentationParameters* parameters)
    {
        std.SharedPresentationParametersVector* views = (std.SharedPresentationParametersVector*)Module1.GetPresentationParameters(this.custom_settings);
        std.NativeViewList* copy = (std.NativeViewList*)Module1.@new(24);
        try
        {
            for (uint i = 0; i < Module1.views_count(views); i++)
                if (i == index)
                    Module1.append_view_copy((std.SharedPresentationParametersVector*)copy, parameters);
                else
                    Module1.ConstructElementHandle((boost.ElementHandle*)Module1.vector_append_slot(copy, 8), (boost.ElementHandle*)Module1.GetSharedPresentationParametersAt(views, i));
            Module1.SetPresentationParameters(this.custom_settings, copy, *(uint*)((byte*)views + 24));
        }
        finally
        {
            Module1.DestroyViewList(copy);
            Module1.delete(copy);
        }
    }

    /// <summary>
    /// The views manager edits copies of the views and their icons; OK hands them to the settings,
    /// and the lists show with the default view.
    /// </summary>
    private unsafe void on_menu_views_manager(object a, EventArgs b)
    {
        std.SharedPresentationParametersVector* views = (std.SharedPresentationParametersVector*)Module1.GetPresentationParameters(this.custom_settings);
        object[] pictures = new object[Module1.views_count(views)];
        byte* tree = (byte*)Module1.GetPicturesManager(this.custom_settings);
        for (byte* node = Module1.tree_first(tree); node != null && node != Module1.tree_end(tree); node = Module1.map_next(node, 8))
            if (*(uint*)(node + 12) < pictures.Length)
                pictures[*(uint*)(node + 12)] = ((GCHandle)new IntPtr(*(int*)(node + 16))).Target;
        GeneralSettings* general = (GeneralSettings*)this.custom_settings;
        using (ViewsManagerDialog dialog = new ViewsManagerDialog(this.ui_strings, general, views, pictures, *(uint*)((byte*)views + 24), *Module1.general_value(general, GeneralValue.warning_tooltip_ms)))
        {
            if (dialog.ShowDialog(this.main_form) != DialogResult.OK)
                return;
            Module1.SetPresentationParameters(this.custom_settings, dialog.get_views(), dialog.get_default_view_index());
            Module1.SetBitmaps(this.custom_settings, dialog.get_views_icons());
        }
        boost.SharedPresentationParameters* default_view = Module1.GetSharedPresentationParametersAt(views, *(uint*)((byte*)views + 24));
        foreach (BaseFileListView list in this.tab_manager.get_lists())
            list.set_view(default_view);
    }

    /// <summary>The file groups dialog edits a copy of the groups; OK hands it to the settings and the lists.</summary>
    private unsafe void on_menu_file_groups(object a, EventArgs b)
    {
        PriorityGroups* groups = (PriorityGroups*)Module1.@new(80);
        try
        {
            Module1.AssignPriorityGroupMap((std.PriorityGroupsTree*)groups, (std.PriorityGroupsTree*)((byte*)this.custom_settings + 84));
            Module1.AssignGroupVector((std.PriorityGroupVector*)((byte*)groups + 32), (std.PriorityGroupVector*)((byte*)this.custom_settings + 116));
            Module1.AssignGroupVector((std.PriorityGroupVector*)((byte*)groups + 56), (std.PriorityGroupVector*)((byte*)this.custom_settings + 140));
            using (FileGroupsDialog dialog = new FileGroupsDialog(this.ui_strings, groups, (GeneralSettings*)this.custom_settings))
                if (dialog.ShowDialog(this.main_form) == DialogResult.OK)
                {
                    Module1.SetPriorityGroups(this.custom_settings, groups);
                    this.refresh_all_lists();
                }
        }
        finally
        {
            Module1.DestroyPriorityGroups(groups);
            Module1.delete(groups);
        }
    }

    /// <summary>The pictures dialog edits a copy of the masks; OK hands it to the settings and the lists.</summary>
    private unsafe void on_menu_pictures_icons(object a, EventArgs b)
    {
        PicturesToIconInfo* info = (PicturesToIconInfo*)Module1.@new(32);
        try
        {
            Module1.AssignPicturesToIconInfo((std.PicturesToIconInfoTree*)info, (std.PicturesToIconInfoTree*)((byte*)this.custom_settings + 164));
            GeneralSettings* general = (GeneralSettings*)this.custom_settings;
            using (PicturesIconsDialog dialog = new PicturesIconsDialog(this.ui_strings, info, general))
                if (dialog.ShowDialog(this.main_form) == DialogResult.OK)
                {
                    Module1.SetPictureIconInfo(this.custom_settings, info);
                    this.refresh_all_lists();
                }
        }
        finally
        {
            Module1.DestroyPicturesToIconInfo(info);
            Module1.delete(info);
        }
    }

    private void refresh_all_lists()
    {
        foreach (BaseFileListView list in this.tab_manager.get_lists())
            list.refresh_tab();
    }
}
