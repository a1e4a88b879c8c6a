using System;
using System.Runtime.InteropServices;

/// <summary>
/// The file records of Module1.icon_jobs.cs and Module1.file_index.cs and the trees that hold them:
/// - InitialFileInfo (112 bytes, 8-aligned): the name (a FileName) at +0, the attributes at +28,
///   then plain values to +112 that own no memory. A DelayedIconJob (120) is one, followed by the
///   GCHandles of its start and completion times (boxed DateTime) at +112 and +116.
/// - DirectorySize (72): the name at +0, its FileParameters.Size (36 bytes) at +32.
/// - The FileListIndex (a boost::multi_index of InitialFileInfo): its header node at +4, the index
///   by name at +12, the node count at +176. A node (140 bytes) is the InitialFileInfo, the links
///   of the index by name at +112 and those of the index sorted by FileSorter at +128; a word of
///   links is the parent with the colour in bit 0 (1 black), then the left and right links, all
///   pointing at the links of the same index. The header's parent link is the root, its left the
///   first node and its right the last.
/// - FileInfoLoader.Thread (172): the GCHandle of its event (an EventWaitHandle) at +8, its job
///   (an optional DelayedIconJob) at +32, its boost::thread at +168. A boost::thread is the
///   GCHandle of the System.Threading.Thread it runs (0 for none); a boost::mutex is a lock word,
///   1 while held.
/// - BaseColumnInfo: a virtual table at +0, two wide strings (name and title) at +4 and +32, the
///   alignment at +60, the resizable flag at +64.
/// - ListIconsCache (28): a vector of BitmapWithChecksum (8 bytes: the GCHandle of the Bitmap,
///   then its checksum) at +0, one for each image of the ImageCollection whose GCHandle is at +24.
/// </summary>
internal partial class Module1
{
    private const int index_by_name = 112, index_sorted = 128;

    internal static unsafe void initial_file_info_copy(InitialFileInfo* target, InitialFileInfo* source)
    {
        ConstructWideString((std.NativeWideString*)target, (std.NativeWideString*)source);
        Buffer.MemoryCopy((byte*)source + 28, (byte*)target + 28, 84, 84);
    }

    internal static unsafe void initial_file_info_destroy(InitialFileInfo* info) => DestroyWideString((std.NativeWideString*)info);

    internal static unsafe void directory_size_copy(DirectorySize* target, DirectorySize* source)
    {
        ConstructWideString((std.NativeWideString*)target, (std.NativeWideString*)source);
        Buffer.MemoryCopy((byte*)source + 28, (byte*)target + 28, 44, 44);
    }

    /// <summary>gcroot assignment: the target keeps its own handle, now to the source's object.</summary>
    internal static unsafe void gcroot_assign(void* target, void* source)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)target);
        handle.Target = ((GCHandle)new IntPtr(*(int*)source)).Target;
    }

    // MSVC tree nodes: left at +0, parent at +4, right at +8, the nil flag byte at nil. The head is
    // nil; its left is the first node, its parent the root and its right the last node.

    /// <summary>The pointer held in the 4-byte field at p.</summary>
    internal static unsafe byte* pointer_at(void* p) => (byte*)*(uint*)p;

    internal static unsafe byte* tree_next(byte* node, int nil)
    {
        byte* next = pointer_at(node + 8);
        if (next[nil] == 0)
        {
            while (pointer_at(next)[nil] == 0)
                next = pointer_at(next);
        }
        else
        {
            while ((next = pointer_at(node + 4))[nil] == 0 && node == pointer_at(next + 8))
                node = next;
        }
        return next;
    }

    /// <summary>The node before node; before end() is the last node. Before the first is refused.</summary>
    internal static unsafe byte* tree_previous(byte* node, int nil)
    {
        if (node[nil] != 0)
            return pointer_at(node + 8);
        byte* previous = pointer_at(node);
        if (previous[nil] == 0)
        {
            while (pointer_at(previous + 8)[nil] == 0)
                previous = pointer_at(previous + 8);
            return previous;
        }
        while ((previous = pointer_at(node + 4))[nil] == 0 && node == pointer_at(previous))
            node = previous;
        if (previous[nil] != 0)
            _invalid_parameter_noinfo();
        return previous;
    }

    /// <summary>++ or -- of a checked tree iterator (its container at +0, its node at +4).</summary>
    internal static unsafe void tree_iterator_step(void* iterator, int nil, bool forward)
    {
        byte* node = pointer_at((byte*)iterator + 4);
        if (*(int*)iterator == 0 || forward && node[nil] != 0)
            _invalid_parameter_noinfo();
        *(uint*)((byte*)iterator + 4) = (uint)(forward ? tree_next(node, nil) : tree_previous(node, nil));
    }

    // The links of the FileListIndex's red-black trees (boost's ordered index nodes).

    private static unsafe byte* link_parent(byte* x) => (byte*)(*(uint*)x & ~1u);

    private static unsafe void set_link_parent(byte* x, byte* parent) => *(uint*)x = (uint)parent | *(uint*)x & 1u;

    private static unsafe bool link_black(byte* x) => (*(uint*)x & 1u) != 0;

    private static unsafe void set_link_black(byte* x, bool black) => *(uint*)x = *(uint*)x & ~1u | (black ? 1u : 0u);

    /// <summary>The left (side 0) or right (side 1) link.</summary>
    private static unsafe byte* link_child(byte* x, int side) => pointer_at(x + 4 + 4 * side);

    private static unsafe void set_link_child(byte* x, int side, byte* child) => *(uint*)(x + 4 + 4 * side) = (uint)child;

    private static unsafe bool null_or_black(byte* x) => x == null || link_black(x);

    internal static unsafe byte* link_next(byte* x)
    {
        if (link_child(x, 1) != null)
        {
            x = link_child(x, 1);
            while (link_child(x, 0) != null)
                x = link_child(x, 0);
            return x;
        }
        byte* y = link_parent(x);
        while (x == link_child(y, 1))
        {
            x = y;
            y = link_parent(y);
        }
        return link_child(x, 1) != y ? y : x;
    }

    private static unsafe byte* link_extreme(byte* x, int side)
    {
        while (link_child(x, side) != null)
            x = link_child(x, side);
        return x;
    }

    /// <summary>Puts replacement where x hangs: under x's parent, or at the root.</summary>
    private static unsafe void link_replace(byte* x, byte* replacement, byte* header)
    {
        if (x == link_parent(header))
            set_link_parent(header, replacement);
        else
            set_link_child(link_parent(x), link_child(link_parent(x), 0) == x ? 0 : 1, replacement);
    }

    /// <summary>Rotates x down to the given side; its child on the other side takes its place.</summary>
    private static unsafe void link_rotate(byte* x, int side, byte* header)
    {
        byte* y = link_child(x, 1 - side);
        set_link_child(x, 1 - side, link_child(y, side));
        if (link_child(y, side) != null)
            set_link_parent(link_child(y, side), x);
        link_replace(x, y, header);
        set_link_parent(y, link_parent(x));
        set_link_child(y, side, x);
        set_link_parent(x, y);
    }

    /// <summary>Unlinks z from the tree under header and restores the red-black rules.</summary>
    internal static unsafe void link_erase(byte* z, byte* header)
    {
        byte* y = z;
        byte* x;
        byte* x_parent;
        if (link_child(y, 0) == null)
            x = link_child(y, 1);
        else if (link_child(y, 1) == null)
            x = link_child(y, 0);
        else
        {
            // Two children: z's successor y takes z's place and colour.
            y = link_extreme(link_child(y, 1), 0);
            x = link_child(y, 1);
        }
        if (y != z)
        {
            set_link_parent(link_child(z, 0), y);
            set_link_child(y, 0, link_child(z, 0));
            if (y != link_child(z, 1))
            {
                x_parent = link_parent(y);
                if (x != null)
                    set_link_parent(x, x_parent);
                set_link_child(x_parent, 0, x);
                set_link_child(y, 1, link_child(z, 1));
                set_link_parent(link_child(z, 1), y);
            }
            else
                x_parent = y;
            link_replace(z, y, header);
            set_link_parent(y, link_parent(z));
            bool black = link_black(y);
            set_link_black(y, link_black(z));
            set_link_black(z, black);
        }
        else
        {
            x_parent = link_parent(z);
            if (x != null)
                set_link_parent(x, x_parent);
            link_replace(z, x, header);
            for (int side = 0; side < 2; side++)
                if (link_child(header, side) == z)
                    set_link_child(header, side, link_child(z, 1 - side) == null ? link_parent(z) : link_extreme(x, side));
        }
        if (!link_black(z))
            return;
        while (x != link_parent(header) && null_or_black(x))
        {
            int side = x == link_child(x_parent, 0) ? 0 : 1;
            byte* w = link_child(x_parent, 1 - side);
            if (!link_black(w))
            {
                set_link_black(w, true);
                set_link_black(x_parent, false);
                link_rotate(x_parent, side, header);
                w = link_child(x_parent, 1 - side);
            }
            if (null_or_black(link_child(w, 0)) && null_or_black(link_child(w, 1)))
            {
                set_link_black(w, false);
                x = x_parent;
                x_parent = link_parent(x_parent);
                continue;
            }
            if (null_or_black(link_child(w, 1 - side)))
            {
                set_link_black(link_child(w, side), true);
                set_link_black(w, false);
                link_rotate(w, 1 - side, header);
                w = link_child(x_parent, 1 - side);
            }
            set_link_black(w, link_black(x_parent));
            set_link_black(x_parent, true);
            if (link_child(w, 1 - side) != null)
                set_link_black(link_child(w, 1 - side), true);
            link_rotate(x_parent, side, header);
            break;
        }
        if (x != null)
            set_link_black(x, true);
    }

    /// <summary>Destroys and frees the nodes below the links x of the index by name.</summary>
    internal static unsafe void delete_index_nodes(byte* x)
    {
        while (x != null)
        {
            delete_index_nodes(link_child(x, 1));
            byte* left = link_child(x, 0);
            initial_file_info_destroy((InitialFileInfo*)(x - index_by_name));
            delete(x - index_by_name);
            x = left;
        }
    }
}
