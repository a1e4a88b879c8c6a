/*
 * Lets the user create, configure, rename, re-icon and delete views and pick the default, all on
 * its own copies. views and views_icons stay parallel: index i in each is the same view and row i
 * of views_list, which update_views_list rebuilds from both after every change. After OK the
 * caller reads get_views, get_views_icons and get_default_view_index.
 */
using System;
using System.Runtime.InteropServices;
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
    /// <summary>
    /// Index of the default view, shown in bold. It moves down when a view before it is deleted.
    /// </summary>
    private uint default_view_index;
    private readonly DialogHelper helper;

    /// <summary>
    /// The pointer stays owned by the handle and is valid only until the dialog is disposed.
    /// </summary>
    public unsafe std.NativeViewList* get_views() => views.op_PointerDereference();
    public unsafe uint get_default_view_index() => default_view_index;
    public unsafe std.NativeViewIconList* get_views_icons() => views_icons.op_PointerDereference();
    private unsafe void on_OK(object a, EventArgs b) => DialogResult = DialogResult.OK;

    private unsafe void on_selected_index_changed(object a, EventArgs b) => update_buttons_state();

    private unsafe void on_make_default(object a, EventArgs b)
    {
        if (0 < views_list.SelectedIndices.Count)
        {
            // The button states are updated first, then the list is rebuilt so the bold name moves
            // to the new default.
            default_view_index = (uint)views_list.SelectedIndices[0];
            update_buttons_state();
            update_views_list();
        }
    }
    private unsafe void on_change_name(object a, EventArgs b)
    {
        if (0 < views_list.SelectedItems.Count)
        {
            // Label editing is turned on only for this edit; on_after_label_edit turns it off
            // again.
            views_list.Focus();
            views_list.LabelEdit = true;
            views_list.SelectedItems[0].BeginEdit();
        }
    }
    private unsafe void update_buttons_state()
    {
        // With no selection every button is off, including New, which copies the selected view.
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
            // The default view can neither be deleted nor made default a second time.
            var is_not_default = views_list.SelectedIndices[0] != (int)default_view_index;
            helper.change_enable_status(make_default, is_not_default);
            helper.change_enable_status(delete_view, is_not_default);
        }
    }

    public void Reset()
    {
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                // The form is disposed first; the finally block still disposes the members.
                base.Dispose(true);
            }
            finally
            {
                // The icons are listed before the views, so their GCHandles are freed first.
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

/// <summary>
/// Edits copies of the views (shared pointers to copies of their parameters) and of their icons
/// (8-byte elements, a GCHandle of the Image at +0). OK leaves them for the caller to hand to
/// SetPresentationParameters and SetBitmaps.
/// </summary>
internal partial class ViewsManagerDialog
{
    private uint warning_tooltip_display_time_ms;

    public unsafe ViewsManagerDialog(UIStrings ui_strings, GeneralSettings* settings, std.SharedPresentationParametersVector* current_views, object[] pictures, uint default_view_index, uint warning_tooltip_display_time_ms)
    {
        this.ui_strings = ui_strings;
        this.settings = settings;
        this.default_view_index = default_view_index;
        this.warning_tooltip_display_time_ms = warning_tooltip_display_time_ms;
        this.views = new ViewsNativeHandle((std.NativeViewList*)Module1.@new(24));
        this.views_icons = new ViewIconsNativeHandle((std.NativeViewIconList*)Module1.@new(24));
        uint count = Module1.views_count(current_views);
        for (uint i = 0; i < count; i++)
        {
            // Each current view's parameters are copied into the dialog's own vector.
            Module1.append_view_copy((std.SharedPresentationParametersVector*)this.views.op_MemberSelection(), Module1.shared_view(Module1.GetSharedPresentationParametersAt(current_views, i)));
            // A missing or null picture becomes a blank 32x32 bitmap, so the icon vector stays the
            // same length as the views.
            this.append_icon(i < pictures.Length && pictures[i] != null ? pictures[i] : new System.Drawing.Bitmap(32, 32));
        }
        this.helper = new DialogHelper(this);
        this.helper.autoscale();
        this.helper.init_sizable_dialog(settings);
        this.Text = Module1.wstring_to_cli(ui_strings.text("Views"));
        this.ClientSize = new System.Drawing.Size(460, 340);
        this.views_list = new ViewsListView();
        this.views_list.SelectedIndexChanged += new EventHandler(this.on_selected_index_changed);
        this.views_list.AfterLabelEdit += new LabelEditEventHandler(this.on_after_label_edit);
        this.create = this.helper.create_button(ui_strings.text("New"), this.on_create);
        this.view_settings = this.helper.create_button(ui_strings.text("Settings..."), this.on_view_settings);
        this.change_name = this.helper.create_button(ui_strings.text("Rename"), this.on_change_name);
        this.change_icon = this.helper.create_button(ui_strings.text("Icon..."), this.on_change_icon);
        this.make_default = this.helper.create_button(ui_strings.text("Make default"), this.on_make_default);
        this.delete_view = this.helper.create_button(ui_strings.text("Delete"), this.on_delete);
        TableLayoutPanel table = this.helper.create_side_buttons_panel(this.views_list, new Button[] { this.create, this.view_settings, this.change_name, this.change_icon, this.make_default, this.delete_view });
        this.helper.combine_panels(table, this.helper.create_bottom_panel(this.helper.create_ok_button(ui_strings.text("OK"), new EventHandler(this.on_OK)), this.helper.create_cancel_button(ui_strings.text("Cancel"))));
        this.update_views_list();
        // When there are any views, the default view's row starts selected.
        if (this.views_list.Items.Count != 0)
            this.views_list.Items[(int)this.default_view_index].Selected = true;
        this.update_buttons_state();
    }

    private unsafe void append_icon(object image)
    {
        int* icon = (int*)Module1.vector_append_slot(this.views_icons.op_MemberSelection(), 8);
        // The GCHandle's pointer is stored in the entry's first int and its second int is zeroed.
        // The handle keeps the image alive until it is freed.
        icon[0] = (int)(IntPtr)GCHandle.Alloc(image);
        icon[1] = 0;
    }

    private unsafe System.Drawing.Image icon(uint index)
    {
        // Follows the stored GCHandle back to its Image.
        return (System.Drawing.Image)((GCHandle)new IntPtr(*(int*)Module1.vector_at(this.views_icons.op_MemberSelection(), 8, index))).Target;
    }

    private unsafe PresentationParameters* view(uint index)
    {
        // Gives the parameters behind the shared pointer at index.
        return Module1.shared_view(Module1.GetSharedPresentationParametersAt((std.SharedPresentationParametersVector*)this.views.op_MemberSelection(), index));
    }

    /// <summary>The views with their icons; the default view's name in bold.</summary>
    private unsafe void update_views_list()
    {
        // Saves the selected index, since Items.Clear drops the selection.
        int selected = this.views_list.SelectedIndices.Count != 0 ? this.views_list.SelectedIndices[0] : -1;
        uint count = Module1.views_count((std.SharedPresentationParametersVector*)this.views.op_MemberSelection());
        // A fresh 32x32, 32-bit ImageList is built for each rebuild, and image i belongs to view
        // i.
        ImageList images = new ImageList();
        images.ImageSize = new System.Drawing.Size(32, 32);
        images.ColorDepth = ColorDepth.Depth32Bit;
        this.views_list.BeginUpdate();
        this.views_list.Items.Clear();
        for (uint i = 0; i < count; i++)
        {
            images.Images.Add(this.icon(i));
            ListViewItem item = new ListViewItem(Module1.wstring_to_cli((std.NativeWideString*)this.view(i)), (int)i);
            if (i == this.default_view_index)
                item.Font = new System.Drawing.Font(this.views_list.Font, System.Drawing.FontStyle.Bold);
            this.views_list.Items.Add(item);
        }
        // The old ImageList is disposed only after the view holds the new one.
        ImageList old = this.views_list.LargeImageList;
        this.views_list.LargeImageList = images;
        old?.Dispose();
        // The old selection comes back only if that row still exists.
        if (selected >= 0 && selected < this.views_list.Items.Count)
            this.views_list.Items[selected].Selected = true;
        this.views_list.EndUpdate();
    }

    /// <summary>A copy of the selected view joins the views, ready to be renamed.</summary>
    private unsafe void on_create(object a, EventArgs b)
    {
        if (this.views_list.SelectedIndices.Count == 0)
            return;
        uint index = (uint)this.views_list.SelectedIndices[0];
        // The copy goes to the end of views, its icon to the end of views_icons, so both stay
        // parallel.
        Module1.append_view_copy((std.SharedPresentationParametersVector*)this.views.op_MemberSelection(), this.view(index));
        this.append_icon(this.icon(index));
        this.update_views_list();
        // Selects the new last row so on_change_name edits it.
        this.views_list.Items[this.views_list.Items.Count - 1].Selected = true;
        this.on_change_name(a, b);
    }

    private unsafe void on_view_settings(object a, EventArgs b)
    {
        if (this.views_list.SelectedIndices.Count == 0)
            return;
        PresentationParameters* parameters = this.view((uint)this.views_list.SelectedIndices[0]);
        // The settings dialog edits its own copy. On OK this view's parameters are destroyed and
        // refilled from the dialog's copy; any other result changes nothing.
        using (ViewSettingsDialog dialog = new ViewSettingsDialog(this.ui_strings, parameters, this.settings))
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                Module1.DestroyViewParameters(parameters);
                Module1.copy_view(parameters, dialog.get_parameters());
            }
    }

    /// <summary>A view needs a name: an empty one is refused with a warning.</summary>
    private unsafe void on_after_label_edit(object sender, LabelEditEventArgs e)
    {
        // Editing is turned off whichever way the edit ended.
        this.views_list.LabelEdit = false;
        // A null label means the edit was cancelled or the text was left unchanged.
        if (e.Label == null)
            return;
        if (e.Label.Trim().Length == 0)
        {
            // CancelEdit puts the old name back on the row.
            e.CancelEdit = true;
            ToolTipHelper.show_warning_tooltip(this.ui_strings.text("A view needs a name"), this.views_list, this.warning_tooltip_display_time_ms);
            return;
        }
        PresentationParameters* parameters = this.view((uint)e.Item);
        // The old name string is destroyed before the trimmed text is written in its place.
        Module1.DestroyWideString((std.NativeWideString*)parameters);
        Module1.cli_to_wstring((std.NativeWideString*)parameters, e.Label.Trim());
    }

    private unsafe void on_change_icon(object a, EventArgs b)
    {
        if (this.views_list.SelectedIndices.Count == 0)
            return;
        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            dialog.Filter = "Pictures|*.png;*.bmp;*.gif;*.jpg;*.jpeg;*.ico|All files|*.*";
            if (dialog.ShowDialog(this) != DialogResult.OK)
                return;
            System.Drawing.Image image;
            try
            {
                // The picture is scaled into a new 32x32 bitmap and the file image is disposed.
                // Any failure to load shows the warning and keeps the old icon.
                using (System.Drawing.Image file = System.Drawing.Image.FromFile(dialog.FileName))
                    image = new System.Drawing.Bitmap(file, 32, 32);
            }
            catch (Exception)
            {
                ToolTipHelper.show_warning_tooltip(this.ui_strings.text("Not a picture"), this.views_list, this.warning_tooltip_display_time_ms);
                return;
            }
            // The existing handle gets the new image as its Target, so the entry's handle value
            // never changes.
            GCHandle handle = (GCHandle)new IntPtr(*(int*)Module1.vector_at(this.views_icons.op_MemberSelection(), 8, (uint)this.views_list.SelectedIndices[0]));
            handle.Target = image;
        }
        this.update_views_list();
    }

    /// <summary>The selected view goes, with its icon; the default view cannot.</summary>
    private unsafe void on_delete(object a, EventArgs b)
    {
        // Does nothing without a selection or when the default view is selected.
        if (this.views_list.SelectedIndices.Count == 0 || this.views_list.SelectedIndices[0] == (int)this.default_view_index)
            return;
        uint index = (uint)this.views_list.SelectedIndices[0];
        // The same index is removed from both vectors, which keeps them parallel.
        remove_element(this.views.op_MemberSelection(), index, slot => Module1.ReleaseSharedView((boost.SharedPresentationParameters*)slot));
        remove_element(this.views_icons.op_MemberSelection(), index, slot => ((GCHandle)new IntPtr(*(int*)slot)).Free());
        // Deleting view 1 while view 3 is default makes view 2 the default; deleting a view after
        // the default leaves the index as it is.
        if (index < this.default_view_index)
            this.default_view_index--;
        this.update_views_list();
        this.update_buttons_state();
    }

    private unsafe delegate void ElementDestroy(byte* slot);

    /// <summary>Destroys the 8-byte element at index and closes the gap.</summary>
    private static unsafe void remove_element(void* vector, uint index, ElementDestroy destroy)
    {
        // Count and slot both assume 8-byte elements.
        uint count = Module1.vector_count(vector, 8);
        byte* slot = Module1.vector_at(vector, 8, index);
        // The element is destroyed before its bytes are overwritten.
        destroy(slot);
        // Shifts the later elements down one slot and then moves the end pointer at +16 back by 8.
        // With 5 elements and index 1, 3 elements (24 bytes) move; removing the last element moves
        // 0 bytes.
        Buffer.MemoryCopy(slot + 8, slot, (count - index - 1) * 8, (count - index - 1) * 8);
        *(int*)((byte*)vector + 16) -= 8;
    }
}
