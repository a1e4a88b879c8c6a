/*
 * Loads, holds and saves the program's settings in a native CustomSettings block that the code
 * reaches only by byte offsets. load_custom_settings writes defaults, then read_settings
 * overwrites each section the XML in the isolated store holds, and the pictures come back
 * separately from a SOAP file; SaveSettings rebuilds the whole XML from the block on every call.
 * Under these sit helpers that work on the core's vectors and trees directly (append, clear, free,
 * assign, insert, erase), each steered by ValueCopy, ValueDestroy and ValueLess delegates chosen
 * for the element kind. Favorites are AbsoluteServerPath values tagged 0 for a path and 1 for a
 * bare server name, and create_favorites_menu turns them into a context menu that frees its own
 * handles when disposed.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.InteropServices;
using System.Xml;

/// <summary>The plain flags of GeneralSettings: one byte each at the offset of their value.</summary>
internal enum GeneralFlag
{
    /// <summary>
    /// Each member's value is its byte offset: use_custom_color is byte 0 and use_fading byte 5,
    /// which general_flag adds as it is. The member names are also the XML setting names, written
    /// by SaveSettings and matched by read_general_setting, so renaming a member changes the saved
    /// key and loses the old value.
    /// </summary>
    use_custom_color,
    use_hotkey,
    use_notify_icon,
    use_toolbar,
    hide_when_minimized,
    use_fading
}

/// <summary>The 4-byte values of GeneralSettings, from offset 8 on.</summary>
internal enum GeneralValue
{
    /// <summary>
    /// The index picks the word at 8 + 4 * index: hotkey is 12 and information_tooltip_ms is
    /// 32..35, the last word of the 36-byte GeneralSettings. As with the flags, the member names
    /// are the XML keys.
    /// </summary>
    custom_color,       // ARGB
    hotkey,             // a letter key (Keys), pressed with Ctrl+Alt
    start_window_state, // a show-window code: 1 normal, 3 maximized, 7 minimized (ToWindowState)
    fade_duration_ms,
    files_highlighting_ms,
    warning_tooltip_ms,
    information_tooltip_ms
}

/// <summary>
/// Element operations for the vector and tree helpers: copy constructs into raw storage at target,
/// destroy releases what a value holds but not the slot itself, and less is a strict ordering that
/// tree_insert calls both ways to detect equal keys.
/// </summary>
internal unsafe delegate void ValueCopy(byte* target, byte* source);
internal unsafe delegate void ValueDestroy(byte* value);
internal unsafe delegate bool ValueLess(byte* left, byte* right);

/// <summary>
/// The settings as the core lays them out. CustomSettings (260 bytes): GeneralSettings at 0,
/// Favorites at 36, Startup at 60, PriorityGroups at 84, PicturesToIconInfo at 164, the
/// ColumnsManager pointer at 196, ViewsPicturesManager at 200, PresentationParametersList at 232.
/// - GeneralSettings (36): the GeneralFlag bytes at 0..5, the GeneralValue words at 8..35.
/// - Favorites: vector of AbsoluteServerPath (60: which at 0, 0 an AbsolutePath at 4, 1 a ServerName
///   at 4). Startup: vector of AbsolutePath (56).
/// - PriorityGroups (80): a map of wide string to int at 0 (std.PriorityGroupsTree), the top groups at 32 and the
///   bottom groups at 56 (std.PriorityGroupVector: vectors of 52-byte groups, a name at 0 and a vector of extension
///   strings at 28).
/// - PicturesToIconInfo (std.PicturesToIconInfoTree): map of file mask to icon size, its value a PictureIconInfo.
/// - ViewsPicturesManager (std.ViewsPicturesTree): map of view index to the view's picture, a GCHandle of an Image.
///   A NativeViewIconList element (8 bytes) holds such a GCHandle at 0.
/// - PresentationParametersList: vector of shared pointers to views (views.cs), the default view's
///   index at 24.
/// Maps are MSVC trees: head node at 24, size at 28; a node holds left 0, parent 4, right 8, the
/// value at 12, then a colour byte and the nil byte. Iterators hold the container word and the node.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// Both files live in the isolated store; pictures_file is also the name handed to
    /// SavePictures.
    /// </summary>
    private const string settings_file = "settings.xml", pictures_file = "pictures.soap";

    /// <summary>
    /// No range check: the flag's enum value is its offset into the block.
    /// </summary>
    internal static unsafe bool* general_flag(GeneralSettings* settings, GeneralFlag flag) => (bool*)((byte*)settings + (int)flag);

    /// <summary>
    /// For example fade_duration_ms (3) gives 8 + 4 * 3 = 20.
    /// </summary>
    internal static unsafe uint* general_value(GeneralSettings* settings, GeneralValue value) => (uint*)((byte*)settings + 8 + 4 * (int)value);

    /// <summary>A new CustomSettings with what was saved, defaults where nothing was.</summary>
    internal static unsafe CustomSettings* load_custom_settings()
    {
        // Defaults are written before anything is read, so a missing file, section or setting
        // leaves these values: hotkey F (pressed with Ctrl+Alt), window state 1 (normal), fading
        // 200 ms, and the toolbar and fading flags on.
        CustomSettings* custom = (CustomSettings*)@new(260);
        GeneralSettings* general = (GeneralSettings*)custom;
        *general_flag(general, GeneralFlag.use_toolbar) = true;
        *general_flag(general, GeneralFlag.use_fading) = true;
        *general_value(general, GeneralValue.custom_color) = (uint)System.Drawing.Color.LightYellow.ToArgb();
        *general_value(general, GeneralValue.hotkey) = (uint)System.Windows.Forms.Keys.F;
        *general_value(general, GeneralValue.start_window_state) = 1;
        *general_value(general, GeneralValue.fade_duration_ms) = 200;
        *general_value(general, GeneralValue.files_highlighting_ms) = 3000;
        *general_value(general, GeneralValue.warning_tooltip_ms) = 5000;
        *general_value(general, GeneralValue.information_tooltip_ms) = 3000;
        using (IsolatedStorageFile store = GetIsolatedStore())
        {
            // read_settings takes the stream and disposes it through its own using, so no using is
            // needed here.
            if (store.FileExists(settings_file))
                read_settings(custom, new IsolatedStorageFileStream(settings_file, FileMode.Open, FileAccess.Read, store));
            // The pictures are deserialized as a SerializableViewsPicturesManager and then
            // restored into the manager inside custom.
            if (store.FileExists(pictures_file))
                using (Stream stream = new IsolatedStorageFileStream(pictures_file, FileMode.Open, FileAccess.Read, store))
                    ((SerializableViewsPicturesManager)new System.Runtime.Serialization.Formatters.Soap.SoapFormatter().Deserialize(stream)).restore(GetPicturesManager(custom));
        }
        // Default views are added when the list still has none after loading, whether the views
        // section was missing or empty.
        if (views_count((std.SharedPresentationParametersVector*)GetPresentationParameters(custom)) == 0)
            add_default_views(GetPresentationParameters(custom));
        // The caller owns the returned 260-byte block.
        return custom;
    }

    /// <summary>Reads the sections the stream holds into custom; the sections it lacks stay.</summary>
    private static unsafe void read_settings(CustomSettings* custom, Stream stream)
    {
        XmlDocument xml = new XmlDocument();
        using (stream)
            xml.Load(stream);
        // Sections may come in any order, and an unknown section name matches no case and is
        // ignored.
        foreach (XmlNode section in xml.DocumentElement.ChildNodes)
        {
            switch (section.Name)
            {
                case "general":
                    foreach (XmlNode setting in section.ChildNodes)
                        read_general_setting((GeneralSettings*)custom, setting);
                    break;
                case "favorites":
                    // A present section replaces its whole list: the old elements are destroyed
                    // first, then each child's value attribute becomes a 60-byte server path; the
                    // element names are not looked at.
                    vector_clear((byte*)custom + 36, 60, destroy_server_path);
                    foreach (XmlNode setting in section.ChildNodes)
                        server_path_from_cli((AbsoluteServerPath*)vector_append_slot((byte*)custom + 36, 60), setting.Attributes["value"].Value);
                    break;
                case "startup":
                    vector_clear((byte*)custom + 60, 56, destroy_absolute_path);
                    foreach (XmlNode setting in section.ChildNodes)
                        absolute_path_from_cli((AbsolutePath*)vector_append_slot((byte*)custom + 60, 56), setting.Attributes["value"].Value);
                    break;
                case "top_groups":
                case "bottom_groups":
                    // The group vectors sit inside PriorityGroups at 84: 84 + 32 = 116 for the top
                    // groups and 84 + 56 = 140 for the bottom ones.
                    byte* groups = (byte*)custom + (section.Name == "top_groups" ? 116 : 140);
                    vector_clear(groups, 52, destroy_group);
                    foreach (XmlNode group in section.ChildNodes)
                    {
                        // A 52-byte group: its name from the name attribute at +0, then each
                        // child's inner text appended as a 28-byte wide string to the extension
                        // vector at +28.
                        byte* slot = vector_append_slot(groups, 52);
                        cli_to_wstring((std.NativeWideString*)slot, group.Attributes["name"].Value);
                        foreach (XmlNode extension in group.ChildNodes)
                            cli_to_wstring((std.NativeWideString*)vector_append_slot(slot + 28, 28), extension.InnerText);
                    }
                    break;
                case "views":
                    // Every view is dropped first; each "view" child becomes a new view and every
                    // other child is offered to the default_view key, whose value is the word at
                    // +24.
                    PresentationParametersList* views = GetPresentationParameters(custom);
                    ClearSharedPointerVector((std.SharedPresentationParametersVector*)views);
                    foreach (XmlNode node in section.ChildNodes)
                    {
                        if (node.Name == "view")
                            read_view(views, node);
                        else
                            read_uint_setting((uint*)((byte*)views + 24), "default_view", node);
                    }
                    break;
                case "pictures":
                    // Pictures entries are 32 bytes: a 28-byte wide string key (the file mask) and
                    // the 4-byte number at +28.
                    tree_clear((byte*)custom + 164, 32, destroy_string_pair);
                    byte* pair = stackalloc byte[32];
                    foreach (XmlNode setting in section.ChildNodes)
                    {
                        cli_to_wstring((std.NativeWideString*)pair, setting.Attributes["name"].Value);
                        *(uint*)(pair + 28) = 0;
                        // The key passed is the element's own name attribute, so the match always
                        // succeeds and the value is parsed into the pair's number, which starts at
                        // 0.
                        read_uint_setting((uint*)(pair + 28), setting.Attributes["name"].Value, setting);
                        // tree_insert copies the stack pair, so its string is destroyed right
                        // after; a repeated name overwrites the earlier entry.
                        tree_insert((byte*)custom + 164, 32, pair, string_pair_less, copy_string_pair, destroy_string_pair);
                        DestroyWideString((std.NativeWideString*)pair);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// One setting element is offered to every value and flag key; only the key equal to its name
    /// attribute changes anything.
    /// </summary>
    private static unsafe void read_general_setting(GeneralSettings* general, XmlNode setting)
    {
        foreach (GeneralValue value in Enum.GetValues(typeof(GeneralValue)))
            read_uint_setting(general_value(general, value), value.ToString(), setting);
        foreach (GeneralFlag flag in Enum.GetValues(typeof(GeneralFlag)))
        {
            // Flags go through a uint that starts at the current state, so an unmatched key leaves
            // the flag as it was and any nonzero number parsed turns it on.
            uint number = *general_flag(general, flag) ? 1u : 0u;
            read_uint_setting(&number, flag.ToString(), setting);
            *general_flag(general, flag) = number != 0;
        }
    }

    /// <summary>
    /// Index order matters: entry n is the XML key for view_flag(view, n), and entry 0 (ascending)
    /// is also the flag passed to new_view.
    /// </summary>
    private static readonly string[] view_flag_names = { "ascending", "folders_first", "sort_groups", "hidden_files" };

    /// <summary>Adds the view the element describes: its settings, then its columns.</summary>
    private static unsafe void read_view(PresentationParametersList* views, XmlNode node)
    {
        System.Collections.Generic.List<int> columns = new System.Collections.Generic.List<int>();
        // Defaults for a view element lacking these settings: sort column 0, icon size 16,
        // ascending and folders_first on, sort_groups and hidden_files off.
        uint sort_column = 0, icons_size = 16;
        uint* flags = stackalloc uint[4];
        flags[0] = flags[1] = 1;
        foreach (XmlNode setting in node.ChildNodes)
        {
            if (setting.Name == "column")
            {
                // Column ids come from the inner text through int.Parse, which throws on text that
                // is not a number.
                columns.Add(int.Parse(setting.InnerText));
                continue;
            }
            read_uint_setting(&sort_column, "sort_column", setting);
            read_uint_setting(&icons_size, "icons_size", setting);
            for (int flag = 0; flag < 4; flag++)
                read_uint_setting(flags + flag, view_flag_names[flag], setting);
        }
        // new_view takes only the ascending flag, so all four flags are written afterwards through
        // view_flag.
        PresentationParameters* view = new_view(node.Attributes["name"].Value, columns.ToArray(), (int)sort_column, flags[0] != 0, (int)icons_size);
        for (int flag = 0; flag < 4; flag++)
            *view_flag(view, flag) = flags[flag] != 0;
        // The view is appended to the list as an 8-byte shared pointer.
        share_view((boost.SharedPresentationParameters*)vector_append_slot(views, 8), view);
    }

    /// <summary>ParseUIntSetting on a setting element: target changes only when key is its name.</summary>
    private static unsafe void read_uint_setting(uint* target, string key, XmlNode setting)
    {
        // All three strings are native copies, freed right after the parse; the setting element
        // must have both a name and a value attribute.
        std.NativeWideString* target_key = new_wstring(key);
        std.NativeWideString* actual_key = new_wstring(setting.Attributes["name"].Value);
        std.NativeWideString* value = new_wstring(setting.Attributes["value"].Value);
        ParseUIntSetting(target, target_key, actual_key, value);
        delete_wstring(target_key);
        delete_wstring(actual_key);
        delete_wstring(value);
    }

    private static unsafe void delete_wstring(std.NativeWideString* text)
    {
        DestroyWideString(text);
        delete(text);
    }

    /// <summary>
    /// Saves every setting to the isolated store, the pictures with SOAP and the rest as XML; each
    /// setter calls it after its change.
    /// </summary>
    internal static unsafe void SaveSettings(CustomSettings* custom)
    {
        // The document is rebuilt from scratch on every save, with the section names read_settings
        // recognizes.
        XmlDocument xml = new XmlDocument();
        XmlNode root = xml.AppendChild(xml.CreateElement("settings"));
        XmlNode general = root.AppendChild(xml.CreateElement("general"));
        foreach (GeneralFlag flag in Enum.GetValues(typeof(GeneralFlag)))
            AppendSettingElement(xml, general, flag.ToString(), stream_text(os => WriteBool(os, general_flag((GeneralSettings*)custom, flag))));
        foreach (GeneralValue value in Enum.GetValues(typeof(GeneralValue)))
            AppendSettingElement(xml, general, value.ToString(), stream_text(os => WriteUInt32(os, general_value((GeneralSettings*)custom, value))));
        XmlNode favorites = root.AppendChild(xml.CreateElement("favorites"));
        // Favorites are saved under the name "favorite", but reading uses only their value
        // attribute.
        for (uint i = 0; i < vector_count((byte*)custom + 36, 60); i++)
            AppendSettingElement(xml, favorites, "favorite", server_path_to_cli((AbsoluteServerPath*)vector_at((byte*)custom + 36, 60, i)));
        XmlNode startup = root.AppendChild(xml.CreateElement("startup"));
        // Same for startup folders, written as "folder".
        for (uint i = 0; i < vector_count((byte*)custom + 60, 56); i++)
            AppendSettingElement(xml, startup, "folder", absolute_path_to_cli(GetItemAt((std.ShortcutFileList*)((byte*)custom + 60), i)));
        foreach (string name in new string[] { "top_groups", "bottom_groups" })
        {
            XmlNode section = root.AppendChild(xml.CreateElement(name));
            // Same offsets as in read_settings: 116 for the top groups, 140 for the bottom ones.
            byte* groups = (byte*)custom + (name == "top_groups" ? 116 : 140);
            for (uint i = 0; i < vector_count(groups, 52); i++)
            {
                byte* group = vector_at(groups, 52, i);
                XmlNode node = section.AppendChild(CreateGroupNode(xml, (std.NativeWideString*)group));
                for (uint j = 0; j < vector_count(group + 28, 28); j++)
                    AppendExtensionNode(xml, node, (std.NativeWideString*)vector_at(group + 28, 28, j));
            }
        }
        XmlNode views = root.AppendChild(xml.CreateElement("views"));
        std.SharedPresentationParametersVector* list = (std.SharedPresentationParametersVector*)GetPresentationParameters(custom);
        // default_view comes before the view elements; reading accepts it anywhere, since any
        // non-"view" child is tried as default_view.
        AppendSettingElement(xml, views, "default_view", stream_text(os => WriteUInt32(os, (uint*)((byte*)list + 24))));
        for (uint i = 0; i < views_count(list); i++)
        {
            PresentationParameters* view = shared_view(GetSharedPresentationParametersAt(list, i));
            XmlElement node = (XmlElement)views.AppendChild(xml.CreateElement("view"));
            node.SetAttribute("name", wstring_to_cli((std.NativeWideString*)view));
            AppendSettingElement(xml, node, "sort_column", stream_text(os => WriteIntFromPointer(os, (uint*)view_sort_column(view))));
            AppendSettingElement(xml, node, "icons_size", stream_text(os => WriteIntFromPointer(os, (uint*)view_icons_size(view))));
            for (int flag = 0; flag < 4; flag++)
                AppendSettingElement(xml, node, view_flag_names[flag], stream_text(os => WriteBool(os, view_flag(view, flag))));
            foreach (int id in view_column_ids(view))
                node.AppendChild(xml.CreateElement("column")).InnerText = id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        XmlNode pictures = root.AppendChild(xml.CreateElement("pictures"));
        // An in-order walk of the pictures tree, from the leftmost node until the head comes back.
        // A tree without a head gives null for both first and end, so the loop does not run. The
        // number is at node + 40: the value starts at 12 and its wide string takes 28 bytes.
        for (byte* node = tree_first((byte*)custom + 164); node != tree_end((byte*)custom + 164); node = map_next(node, 32))
            AppendSettingElement(xml, pictures, wstring_to_cli((std.NativeWideString*)(node + 12)), stream_text(os => WriteUInt32(os, (uint*)(node + 40))));
        // A 4-byte slot that holds the stream for the native writer; it is filled by
        // StoreStreamHandle and read back with GetStreamHandle.
        int holder;
        using (IsolatedStorageFile store = GetIsolatedStore())
            StoreStreamHandle((IsolatedStreamHandle*)&holder, new IsolatedStorageFileStream(settings_file, FileMode.Create, FileAccess.Write, store));
        try
        {
            xml.Save(GetStreamHandle((IsolatedStreamHandle*)&holder));
        }
        finally
        {
            // The stream is closed and its slot freed even when Save throws.
            GetStreamHandle((IsolatedStreamHandle*)&holder).Close();
            FreeStreamHandle((StreamHandleSlot*)&holder);
        }
        std.NativeWideString* title = new_wstring("Settings");
        std.NativeWideString* file = new_wstring(pictures_file);
        SavePictures(GetPicturesManager(custom), title, file);
        delete_wstring(title);
        delete_wstring(file);
    }

    // std::ostream as the core's writers use it: a GCHandle of a StringWriter at 0.

    internal unsafe delegate void StreamWrite(std.OutStream* os);

    /// <summary>What write puts on a new stream, as text.</summary>
    internal static unsafe string stream_text(StreamWrite write)
    {
        // Invariant culture keeps numbers out of the user's locale format. The GCHandle is kept in
        // an int whose address serves as the std.OutStream, matching the layout of a GCHandle at
        // offset 0.
        int handle = (int)(IntPtr)GCHandle.Alloc(new StringWriter(System.Globalization.CultureInfo.InvariantCulture));
        try
        {
            write((std.OutStream*)&handle);
            // The text is read before the finally block frees the handle.
            return ((GCHandle)(IntPtr)handle).Target.ToString();
        }
        finally
        {
            ((GCHandle)(IntPtr)handle).Free();
        }
    }

    /// <summary>
    /// Writes to the TextWriter behind the GCHandle that stream_text put in the stream.
    /// </summary>
    private static unsafe void stream_write(std.OutStream* os, string text) => ((TextWriter)((GCHandle)(IntPtr)(*(int*)os)).Target).Write(text);

    // Vectors (first at 12, last at 16, end of storage at 20) of element_size-byte elements; see paths.cs.

    /// <summary>Destroys the elements and keeps the storage.</summary>
    internal static unsafe void vector_clear(void* vector, uint element_size, ValueDestroy destroy)
    {
        // fields[3] is first and fields[4] is last; the walk steps element_size bytes from first
        // to last, and setting last = first keeps the storage for reuse. With first equal to last,
        // nothing is destroyed.
        uint* fields = (uint*)vector;
        for (uint p = fields[3]; p != fields[4]; p += element_size)
            destroy((byte*)p);
        fields[4] = fields[3];
    }

    /// <summary>Destroys the elements and frees the storage.</summary>
    internal static unsafe void vector_free(void* vector, uint element_size, ValueDestroy destroy)
    {
        vector_clear(vector, element_size, destroy);
        // After the clear, the storage is freed and all three words are zeroed, so the vector
        // reads as empty again.
        delete((void*)((uint*)vector)[3]);
        ((uint*)vector)[3] = ((uint*)vector)[4] = ((uint*)vector)[5] = 0;
    }

    internal static unsafe void vector_assign(void* target, void* source, uint element_size, ValueCopy copy, ValueDestroy destroy)
    {
        // Without this guard, clearing the target would also destroy the source before it is
        // copied.
        if (target == source)
            return;
        // The target vector must already be in a state vector_clear can handle, since its old
        // elements are destroyed first; each source element is then copied into a newly appended
        // slot.
        vector_clear(target, element_size, destroy);
        for (uint i = 0; i < vector_count(source, element_size); i++)
            copy(vector_append_slot(target, element_size), vector_at(source, element_size, i));
    }

    // Trees (see the layout above); a zeroed tree is empty and gets its head node when first used.

    private static uint tree_node_size(uint value_size) => (value_size + 14 + 3) & ~3u;

    /// <summary>
    /// A node is three 4-byte links, the value at 12, the colour byte at 12 + value_size, and then
    /// this nil byte.
    /// </summary>
    private static unsafe bool tree_nil(byte* node, uint value_size) => node[13 + value_size] != 0;

    private static unsafe byte* tree_head(byte* tree, uint value_size)
    {
        // A headless tree gets its head here: its three links point to itself and its nil byte is
        // set, so an empty tree's root is the head and every walk stops at once.
        if (*(uint*)(tree + 24) == 0)
        {
            uint* head = (uint*)@new(tree_node_size(value_size));
            head[0] = head[1] = head[2] = (uint)head;
            ((byte*)head)[13 + value_size] = 1;
            *(uint*)(tree + 24) = (uint)head;
        }
        return pointer_at(tree + 24);
    }

    /// <summary>The tree's end: its head node, or null while it has none.</summary>
    internal static unsafe byte* tree_end(byte* tree) => pointer_at(tree + 24);

    /// <summary>
    /// head[0] holds the leftmost node; for an empty tree with a head it is the head itself, equal
    /// to tree_end.
    /// </summary>
    internal static unsafe byte* tree_first(byte* tree) => tree_end(tree) == null ? null : pointer_at(tree_end(tree));

    /// <summary>The in-order successor (file_info.cs); after the last node comes the head.</summary>
    internal static unsafe byte* map_next(byte* node, uint value_size) => tree_next(node, (int)value_size + 13);

    /// <summary>Inserts a copy of value, or assigns it over the value with the same key.</summary>
    internal static unsafe void tree_insert(byte* tree, uint value_size, byte* value, ValueLess less, ValueCopy copy, ValueDestroy destroy)
    {
        // The walk starts at the root, head[1], and ends at the first nil link, the head sentinel.
        uint* head = (uint*)tree_head(tree, value_size);
        uint* parent = head;
        byte* node = (byte*)head[1];
        bool left = true;
        while (!tree_nil(node, value_size))
        {
            parent = (uint*)node;
            // left is value < key. When neither value < key nor key < value holds, the keys are
            // equal and the value is replaced in place, so the size stays the same.
            left = less(value, node + 12);
            if (!left && !less(node + 12, value))
            {
                destroy(node + 12);
                copy(node + 12, value);
                return;
            }
            node = pointer_at(node + (left ? 0 : 8));
        }
        // The new node's left and right point to the head sentinel and its parent is the last node
        // visited.
        uint* added = (uint*)@new(tree_node_size(value_size));
        added[0] = added[2] = (uint)head;
        added[1] = (uint)parent;
        copy((byte*)(added + 3), value);
        // In an empty tree, the first node becomes the leftmost, the root and the rightmost at
        // once.
        if (parent == head)
            head[0] = head[1] = head[2] = (uint)added;
        else
        {
            parent[left ? 0 : 2] = (uint)added;
            // head[0] and head[2] track the leftmost and rightmost nodes: a left child of the
            // leftmost node becomes the new leftmost, and a right child of the rightmost becomes
            // the new rightmost.
            if (left && (uint)parent == head[0])
                head[0] = (uint)added;
            if (!left && (uint)parent == head[2])
                head[2] = (uint)added;
        }
        (*(uint*)(tree + 28))++;
    }

    /// <summary>
    /// The head is kept, and its links are reset to itself after the erase, so the tree stays
    /// usable.
    /// </summary>
    internal static unsafe void tree_clear(byte* tree, uint value_size, ValueDestroy destroy)
    {
        uint* head = (uint*)tree_end(tree);
        if (head == null)
            return;
        tree_erase((byte*)head[1], value_size, destroy);
        head[0] = head[1] = head[2] = (uint)head;
        *(uint*)(tree + 28) = 0;
    }

    /// <summary>
    /// Post-order: both subtrees go before the node's value is destroyed and its node freed. The
    /// recursion stops at the nil head, and its depth is the tree's height.
    /// </summary>
    private static unsafe void tree_erase(byte* node, uint value_size, ValueDestroy destroy)
    {
        if (tree_nil(node, value_size))
            return;
        tree_erase(pointer_at(node), value_size, destroy);
        tree_erase(pointer_at(node + 8), value_size, destroy);
        destroy(node + 12);
        delete(node);
    }

    /// <summary>
    /// The head is freed and its word zeroed, so the tree is headless again and tree_head would
    /// make a new one.
    /// </summary>
    internal static unsafe void tree_free(byte* tree, uint value_size, ValueDestroy destroy)
    {
        tree_clear(tree, value_size, destroy);
        delete(tree_end(tree));
        *(uint*)(tree + 24) = 0;
    }

    /// <summary>
    /// Assignment re-inserts every source value in key order with the given less; the
    /// self-assignment guard stops the clear from emptying the source.
    /// </summary>
    internal static unsafe void tree_assign(byte* target, byte* source, uint value_size, ValueLess less, ValueCopy copy, ValueDestroy destroy)
    {
        if (target == source)
            return;
        tree_clear(target, value_size, destroy);
        for (byte* node = tree_first(source); node != tree_end(source); node = map_next(node, value_size))
            tree_insert(target, value_size, node + 12, less, copy, destroy);
    }

    // The elements the settings hold.

    private static readonly unsafe ValueCopy copy_wstring = (t, s) => ConstructWideString((std.NativeWideString*)t, (std.NativeWideString*)s);
    private static readonly unsafe ValueDestroy destroy_wstring = v => DestroyWideString((std.NativeWideString*)v);
    internal static readonly unsafe ValueDestroy destroy_absolute_path = v => DestroyAbsolutePath((AbsolutePath*)v);

    /// <summary>A wide string with a 4-byte number after it (PictureIconInfo).</summary>
    private static readonly unsafe ValueCopy copy_string_pair = (t, s) =>
    {
        // The number at +28 is copied as it is; only the string needs a constructor.
        ConstructWideString((std.NativeWideString*)t, (std.NativeWideString*)s);
        *(uint*)(t + 28) = *(uint*)(s + 28);
    };
    private static readonly unsafe ValueDestroy destroy_string_pair = v => DestroyWideString((std.NativeWideString*)v);
    /// <summary>
    /// Only the string is compared, so two pairs with the same mask count as one key whatever their
    /// numbers.
    /// </summary>
    private static readonly unsafe ValueLess string_pair_less = (l, r) => WideStringOrdinalLess((std.NativeWideString*)l, (std.NativeWideString*)r);

    private static readonly unsafe ValueCopy copy_group = (t, s) =>
    {
        ConstructWideString((std.NativeWideString*)t, (std.NativeWideString*)s);
        // The target's extension vector at +28 must be clearable, since vector_assign destroys its
        // old contents first.
        vector_assign(t + 28, s + 28, 28, copy_wstring, destroy_wstring);
    };
    private static readonly unsafe ValueDestroy destroy_group = v =>
    {
        DestroyWideString((std.NativeWideString*)v);
        // Unlike a clear, this also frees the group's extension storage.
        vector_free(v + 28, 28, destroy_wstring);
    };

    /// <summary>A view's picture: its index, then a GCHandle of the Image.</summary>
    private static readonly unsafe ValueCopy copy_picture = (t, s) =>
    {
        *(uint*)t = *(uint*)s;
        *(int*)(t + 4) = (int)(IntPtr)GCHandle.Alloc(((GCHandle)(IntPtr)(*(int*)(s + 4))).Target);
    };
    /// <summary>
    /// Each tree entry owns its own GCHandle: copy_picture allocates a new one to the same Image,
    /// and this frees it.
    /// </summary>
    private static readonly unsafe ValueDestroy destroy_picture = v => ((GCHandle)(IntPtr)(*(int*)(v + 4))).Free();
    private static readonly unsafe ValueLess picture_less = (l, r) => *(uint*)l < *(uint*)r;

    internal static unsafe void set_view_picture(ViewsPicturesManager* pictures, uint view, object image)
    {
        // The handle only lives for this call. The tree keeps its own copy, which replaces and
        // frees any earlier picture of the same view.
        GCHandle handle = GCHandle.Alloc(image);
        uint* picture = stackalloc uint[2];
        picture[0] = view;
        picture[1] = (uint)(int)(IntPtr)handle;
        tree_insert((byte*)pictures, 8, (byte*)picture, picture_less, copy_picture, destroy_picture);
        handle.Free();
    }

    private static readonly unsafe ValueCopy copy_shared_pointer = (t, s) => ConstructElementHandle((boost.ElementHandle*)t, (boost.ElementHandle*)s);
    private static readonly unsafe ValueDestroy destroy_shared_pointer = v => ReleaseSharedView((boost.SharedPresentationParameters*)v);

    internal static unsafe void server_path_from_cli(AbsoluteServerPath* path, string text)
    {
        // For example "\\host" gives server "host" with no backslash, so tag 1; "\\host\share"
        // leaves "host\share", so it is stored as a path with tag 0. TrimStart removes every
        // leading backslash, so "\\\host" also becomes server "host".
        string server = text.TrimStart('\\');
        if (text.StartsWith("\\\\") && server.IndexOf('\\') < 0)
        {
            *(int*)path = 1;
            cli_to_wstring((std.NativeWideString*)((byte*)path + 4), server);
        }
        else
        {
            *(int*)path = 0;
            absolute_path_from_cli((AbsolutePath*)((byte*)path + 4), text);
        }
    }

    internal static unsafe string server_path_to_cli(AbsoluteServerPath* path)
    {
        // Tag 1 gets its two leading backslashes back, so reading the text again gives the same
        // tag.
        return *(int*)path == 0 ? absolute_path_to_cli((AbsolutePath*)((byte*)path + 4)) : "\\\\" + wstring_to_cli((std.NativeWideString*)((byte*)path + 4));
    }

    private static readonly unsafe ValueCopy copy_server_path = (t, s) =>
    {
        *(int*)t = *(int*)s;
        // Tag 0 is a path and any other tag is a wide string, the same split as in
        // destroy_server_path.
        if (*(int*)s == 0)
            ConstructAbsolutePath((AbsolutePath*)(t + 4), (AbsolutePath*)(s + 4));
        else
            ConstructWideString((std.NativeWideString*)(t + 4), (std.NativeWideString*)(s + 4));
    };
    internal static readonly unsafe ValueDestroy destroy_server_path = v =>
    {
        if (*(int*)v == 0)
            DestroyAbsolutePath((AbsolutePath*)(v + 4));
        else
            DestroyWideString((std.NativeWideString*)(v + 4));
    };

    internal static unsafe AbsoluteServerPath* new_server_path_copy(AbsoluteServerPath* source)
    {
        // The caller owns the 60-byte copy.
        AbsoluteServerPath* path = (AbsoluteServerPath*)@new(60);
        copy_server_path((byte*)path, (byte*)source);
        return path;
    }

    // The favorites menu: a FavoritesMenu holds a GCHandle of the Action<string> that opens a path.

    /// <summary>
    /// A menu of the favorites; choosing one hands its path to open. The menu frees what it holds
    /// once it has closed.
    /// </summary>
    internal static unsafe System.Windows.Forms.ContextMenuStrip create_favorites_menu(CustomSettings* custom, Action<string> open)
    {
        // The block holds a GCHandle of open, so the delegate lives as long as the menu.
        FavoritesMenu* menu = (FavoritesMenu*)@new(4);
        *(int*)menu = (int)(IntPtr)GCHandle.Alloc(open);
        System.Windows.Forms.ContextMenuStrip strip = new System.Windows.Forms.ContextMenuStrip();
        // The handlers are kept only so that Disposed can dispose each one.
        System.Collections.Generic.List<FavoritesMenuHandler> handlers = new System.Collections.Generic.List<FavoritesMenuHandler>();
        for (uint i = 0; i < vector_count((byte*)custom + 36, 60); i++)
        {
            AbsoluteServerPath* path = (AbsoluteServerPath*)vector_at((byte*)custom + 36, 60, i);
            FavoritesMenuHandler handler = new FavoritesMenuHandler(menu, open_favorite, path);
            handlers.Add(handler);
            strip.Items.Add(server_path_to_cli(path), null, handler.invoke);
        }
        // Dispose is posted with BeginInvoke rather than called inside the Closed handler, so it
        // runs only after that event has returned.
        strip.Closed += (s, e) => strip.BeginInvoke((System.Windows.Forms.MethodInvoker)strip.Dispose);
        // Once this runs, the handlers, the handle and the block are gone, so nothing may use menu
        // afterwards.
        strip.Disposed += (s, e) =>
        {
            handlers.ForEach(handler => handler.Dispose());
            ((GCHandle)(IntPtr)(*(int*)menu)).Free();
            delete(menu);
        };
        return strip;
    }

    /// <summary>
    /// Looks up the Action behind the menu's handle and calls it with the path in text form: a
    /// path, or "\\" followed by a server name.
    /// </summary>
    private static unsafe void open_favorite(FavoritesMenu* menu, AbsoluteServerPath* path)
    {
        ((Action<string>)((GCHandle)(IntPtr)(*(int*)menu)).Target)(server_path_to_cli(path));
    }
}
