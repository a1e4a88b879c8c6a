using System;
using System.Runtime.InteropServices;

/// <summary>
/// The views of the file lists. PresentationParameters (64 bytes): +0 the view's name, +28 the
/// ids of the columns shown after the name (a vector of ints), +52 the id of the column sorted by,
/// +56 ascending, +57 folders first, +58 sorted by the file groups, +59 hidden files shown, +60 the
/// icon size. The views are kept as shared pointers (8 bytes: the object at +0, its counted block
/// at +4: a GCHandle of the dispose action, the use and weak counts, the object) in vectors such
/// as the settings' PresentationParametersList (the default view's index at +24).
/// </summary>
internal partial class Module1
{
    internal const int column_name = 0, column_size = 1, column_on_disk = 2, column_modified = 3, column_created = 4, column_accessed = 5, column_attributes = 6;
    internal static readonly string[] column_titles = { "Name", "Size", "On disk", "Modified", "Created", "Accessed", "Attributes" };

    internal static unsafe std.IntVector* view_columns(PresentationParameters* view) => (std.IntVector*)((byte*)view + 28);

    internal static unsafe int* view_sort_column(PresentationParameters* view) => (int*)((byte*)view + 52);

    internal static unsafe bool* view_flag(PresentationParameters* view, int flag) => (bool*)((byte*)view + 56 + flag);

    internal const int view_ascending = 0, view_folders_first = 1, view_sort_groups = 2, view_hidden_files = 3;

    internal static unsafe int* view_icons_size(PresentationParameters* view) => (int*)((byte*)view + 60);

    internal static unsafe int[] view_column_ids(PresentationParameters* view)
    {
        int* fields = (int*)view_columns(view);
        int[] ids = new int[(fields[4] - fields[3]) / 4];
        for (int i = 0; i < ids.Length; i++)
            ids[i] = ((int*)fields[3])[i];
        return ids;
    }

    internal static unsafe void set_view_column_ids(PresentationParameters* view, int[] ids)
    {
        ClearIntVector(view_columns(view));
        foreach (int id in ids)
            *(int*)vector_append_slot(view_columns(view), 4) = id;
    }

    internal static unsafe PresentationParameters* new_view(string name, int[] columns, int sort_column, bool ascending, int icons_size)
    {
        PresentationParameters* view = (PresentationParameters*)@new(64);
        cli_to_wstring((std.NativeWideString*)view, name);
        set_view_column_ids(view, columns);
        *view_sort_column(view) = sort_column;
        *view_flag(view, view_ascending) = ascending;
        *view_flag(view, view_folders_first) = true;
        *view_icons_size(view) = icons_size;
        return view;
    }

    /// <summary>Copy construction into raw storage.</summary>
    internal static unsafe void copy_view(PresentationParameters* target, PresentationParameters* source)
    {
        ConstructWideString((std.NativeWideString*)target, (std.NativeWideString*)source);
        for (int i = 28; i < 52; i++)
            *((byte*)target + i) = 0;
        set_view_column_ids(target, view_column_ids(source));
        Buffer.MemoryCopy((byte*)source + 52, (byte*)target + 52, 12, 12);
    }

    /// <summary>PresentationParameters' destructor: the name and the columns.</summary>
    internal static unsafe void DestroyViewParameters(PresentationParameters* ptr)
    {
        DestroyWideString((std.NativeWideString*)ptr);
        int* columns = (int*)view_columns(ptr);
        if (columns[3] != 0)
            delete(columns[3]);
        columns[3] = columns[4] = columns[5] = 0;
    }

    /// <summary>A shared pointer's destructor.</summary>
    internal static unsafe void ReleaseSharedView(boost.SharedPresentationParameters* ptr) => ReleaseElementHandle((boost.ElementHandle*)ptr);

    /// <summary>Makes slot (8 bytes) the only shared pointer to view.</summary>
    internal static unsafe void share_view(boost.SharedPresentationParameters* slot, PresentationParameters* view)
    {
        byte* counted = (byte*)@new(16);
        Action<IntPtr> dispose = p => DestroyPresentationParameters((boost.detail.PresentationParametersHolder*)p);
        *(int*)counted = (int)GCHandle.ToIntPtr(GCHandle.Alloc(dispose));
        *(int*)(counted + 4) = 1;
        *(int*)(counted + 8) = 1;
        *(int*)(counted + 12) = (int)view;
        *(int*)slot = (int)view;
        *(int*)((byte*)slot + 4) = (int)counted;
    }

    internal static unsafe PresentationParameters* shared_view(boost.SharedPresentationParameters* slot) => (PresentationParameters*)*(int*)slot;

    internal static unsafe uint views_count(std.SharedPresentationParametersVector* views) => (uint)((*(int*)((byte*)views + 16) - *(int*)((byte*)views + 12)) >> 3);

    /// <summary>Adds a shared pointer to a copy of view at the end of the views.</summary>
    internal static unsafe void append_view_copy(std.SharedPresentationParametersVector* views, PresentationParameters* view)
    {
        PresentationParameters* copy = (PresentationParameters*)@new(64);
        copy_view(copy, view);
        share_view((boost.SharedPresentationParameters*)vector_append_slot(views, 8), copy);
    }

    /// <summary>
    /// The views a new settings file starts with: every detail, the times, the sizes.
    /// </summary>
    internal static unsafe void add_default_views(PresentationParametersList* list)
    {
        share_view((boost.SharedPresentationParameters*)vector_append_slot(list, 8), new_view("Details", new[] { column_size, column_on_disk, column_modified, column_attributes }, column_name, true, 16));
        share_view((boost.SharedPresentationParameters*)vector_append_slot(list, 8), new_view("Times", new[] { column_modified, column_created, column_accessed }, column_modified, false, 16));
        share_view((boost.SharedPresentationParameters*)vector_append_slot(list, 8), new_view("Sizes", new[] { column_size, column_on_disk }, column_size, false, 16));
        *(uint*)((byte*)list + 24) = 0;
    }

    /// <summary>Makes slot a shared pointer to the settings' default view.</summary>
    internal static unsafe void default_view(CustomSettings* settings, boost.SharedPresentationParameters* slot)
    {
        std.SharedPresentationParametersVector* views = (std.SharedPresentationParametersVector*)GetPresentationParameters(settings);
        uint index = *(uint*)((byte*)views + 24);
        ConstructElementHandle((boost.ElementHandle*)slot, (boost.ElementHandle*)GetSharedPresentationParametersAt(views, index < views_count(views) ? index : 0));
    }

    /// <summary>The vector of views' destructor: each shared pointer is released, then the block.</summary>
    internal static unsafe void DestroyViewList(std.NativeViewList* views)
    {
        int* fields = (int*)views;
        if (fields[3] != 0)
        {
            for (int slot = fields[3]; slot != fields[4]; slot += 8)
                ReleaseSharedView((boost.SharedPresentationParameters*)slot);
            delete((void*)fields[3]);
        }
        fields[3] = fields[4] = fields[5] = 0;
    }

    /// <summary>The picture masks and their icon sizes (a map of mask to size).</summary>
    internal static unsafe System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, uint>> picture_masks(PicturesToIconInfo* info)
    {
        System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, uint>> masks = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, uint>>();
        byte* tree = (byte*)info;
        for (byte* node = tree_first(tree); node != null && node != tree_end(tree); node = map_next(node, 32))
            masks.Add(new System.Collections.Generic.KeyValuePair<string, uint>(wstring_to_cli((std.NativeWideString*)(node + 12)), *(uint*)(node + 40)));
        return masks;
    }

    internal static unsafe void set_picture_masks(PicturesToIconInfo* info, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, uint>> masks)
    {
        tree_clear((byte*)info, 32, destroy_string_pair);
        byte* pair = stackalloc byte[32];
        foreach (System.Collections.Generic.KeyValuePair<string, uint> mask in masks)
        {
            cli_to_wstring((std.NativeWideString*)pair, mask.Key);
            *(uint*)(pair + 28) = mask.Value;
            tree_insert((byte*)info, 32, pair, string_pair_less, copy_string_pair, destroy_string_pair);
            DestroyWideString((std.NativeWideString*)pair);
        }
    }
}

