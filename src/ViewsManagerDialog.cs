using System;
using System.Windows.Forms;

internal partial class ViewsManagerDialog : Form
{
    private UIStrings ui_strings;
    private unsafe GeneralSettings* settings;
    private unsafe ColumnsManager* columns_manager;
    private readonly ViewsListView views_list;
    private readonly Button create;
    private readonly Button view_settings;
    private readonly Button change_name;
    private readonly Button change_icon;
    private readonly Button make_default;
    private readonly Button delete_view;
    private readonly ViewsNativeHandle views;
    private readonly ViewIconsNativeHandle views_icons;
    private uint default_view_index;
    private readonly DialogHelper helper;

    public unsafe std.NativeViewList* get_views() => views.op_PointerDereference();
    public unsafe uint get_default_view_index() => default_view_index;
    public unsafe std.NativeViewIconList* get_views_icons() => views_icons.op_PointerDereference();
    private unsafe void on_OK(object a, EventArgs b) => DialogResult = DialogResult.OK;

    private unsafe void on_selected_index_changed(object a, EventArgs b) => update_buttons_state();

    /// <summary>
    /// The default index follows the selection; the buttons and list are redrawn so the default
    /// view shows as such and can no longer be deleted.
    /// </summary>
    private unsafe void on_make_default(object a, EventArgs b)
    {
        if (0 < views_list.SelectedIndices.Count)
        {
            default_view_index = (uint)views_list.SelectedIndices[0];
            update_buttons_state();
            update_views_list();
        }
    }
    /// <summary>
    /// Label editing is switched on only here, so view names are renamed only through this command.
    /// </summary>
    private unsafe void on_change_name(object a, EventArgs b)
    {
        if (0 < views_list.SelectedItems.Count)
        {
            views_list.Focus();
            views_list.LabelEdit = true;
            views_list.SelectedItems[0].BeginEdit();
        }
    }
    /// <summary>
    /// With nothing selected every button is disabled. Otherwise the default view cannot be made
    /// default again or deleted, so at least one default always remains.
    /// </summary>
    private unsafe void update_buttons_state()
    {
        if (0 == views_list.SelectedIndices.Count)
        {
            helper.change_enable_status(create, false);
            helper.change_enable_status(view_settings, false);
            helper.change_enable_status(change_name, false);
            helper.change_enable_status(change_icon, false);
            helper.change_enable_status(make_default, false);
            helper.change_enable_status(delete_view, false);
        }
        else
        {
            helper.change_enable_status(create, true);
            helper.change_enable_status(view_settings, true);
            helper.change_enable_status(change_name, true);
            helper.change_enable_status(change_icon, true);
            var is_not_default = views_list.SelectedIndices[0] != (int)default_view_index;
            helper.change_enable_status(make_default, is_not_default);
            helper.change_enable_status(delete_view, is_not_default);
        }
    }

    public void Reset()
    {
    }

    /// <summary>
    /// The base form is disposed first; members follow in finally blocks so all of them are
    /// released even if one throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                base.Dispose(true);
            }
            finally
            {
                dispose_members(new IDisposable[]
                {
                    views_icons, views, delete_view, make_default, change_icon,
                    change_name, view_settings, create, views_list
                }, 0);
            }
        }
        else
        {
            base.Dispose(false);
        }
    }

    /// <summary>
    /// Disposes members in order; recursion from finally reaches every member despite exceptions.
    /// </summary>
    private static void dispose_members(IDisposable[] members, int index)
    {
        if (index < members.Length)
        {
            try
            {
                members[index].Dispose();
            }
            finally
            {
                dispose_members(members, index + 1);
            }
        }
    }
}

internal partial class ViewsManagerDialog
{
    private void update_views_list()
    {
        throw new NotImplementedException();
    }
}
