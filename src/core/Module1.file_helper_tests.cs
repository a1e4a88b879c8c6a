using System;
using System.IO;
using System.Runtime.InteropServices;

internal partial class Module1
{
    // ShareInfo, 60 bytes: +0 a flag byte, +4 and +32 two wide strings.

    /// <summary>Destroys the shares of [first, last).</summary>
    internal static unsafe void DestroyShareRange(ShareInfo* _First, ShareInfo* _Last, std.DequeAllocator* allocator)
    {
        for (; _First != _Last; _First = (ShareInfo*)((nint)_First + 60))
        {
            DestroyWideString((std.NativeWideString*)((nint)_First + 4));
            DestroyWideString((std.NativeWideString*)((nint)_First + 32));
        }
    }

    /// <summary>auto_gcroot's destructor: the event is disposed and its handle freed.</summary>
    internal static unsafe void DisposeEventHandleHolder(msclr.EventHandleHolder* holder)
    {
        if (*(int*)holder == 0)
            return;
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)holder));
        ((IDisposable)handle.Target)?.Dispose();
        handle.Free();
        *(int*)holder = 0;
    }

    internal static unsafe void RemoveReparsePoint(AbsolutePath* path, uint tag)
    {
        SetReparseTag(path, tag);
    }

    // std::set<FileName> (32 bytes): +0 the iterator proxy, +8 the comparer, +24 the head node, +28
    // the count. A node is 44 bytes: +0 left, +4 parent, +8 right, +12 the name, +40 the colour,
    // +41 set on the head, which stands for every missing child.

    private static unsafe byte* name_set_link(byte* node, int offset) => (byte*)*(uint*)(node + offset);

    private static unsafe void name_set_erase(byte* node)
    {
        while (node[41] == 0)
        {
            name_set_erase(name_set_link(node, 8));
            byte* left = name_set_link(node, 0);
            DestroyWideString((std.NativeWideString*)(node + 12));
            delete(node);
            node = left;
        }
    }

    private static unsafe byte* name_set_copy(byte* source, byte* parent, byte* head)
    {
        if (source[41] != 0)
            return head;
        byte* node = (byte*)@new(44);
        ConstructWideString((std.NativeWideString*)(node + 12), (std.NativeWideString*)(source + 12));
        node[40] = source[40];
        *(int*)(node + 4) = (int)parent;
        *(int*)node = (int)name_set_copy(name_set_link(source, 0), node, head);
        *(int*)(node + 8) = (int)name_set_copy(name_set_link(source, 8), node, head);
        return node;
    }

    /// <summary>The in-order successor: the head follows the last name.</summary>
    private static unsafe byte* name_set_next(byte* node)
    {
        byte* next = name_set_link(node, 8);
        if (next[41] == 0)
        {
            while (name_set_link(next, 0)[41] == 0)
                next = name_set_link(next, 0);
            return next;
        }
        while ((next = name_set_link(node, 4))[41] == 0 && node == name_set_link(next, 8))
            node = next;
        return next;
    }

    /// <summary>The names of a set iterator range, in order.</summary>
    private static unsafe IntPtr[] name_set_items(std.ChangedFileSetContainer.const_iterator* first, std.ChangedFileSetContainer.const_iterator* last)
    {
        System.Collections.Generic.List<IntPtr> items = new System.Collections.Generic.List<IntPtr>();
        for (byte* node = (byte*)*(uint*)((nint)first + 4); node != (byte*)*(uint*)((nint)last + 4); node = name_set_next(node))
            items.Add((IntPtr)(node + 12));
        return items.ToArray();
    }

    /// <summary>operator=: the names are dropped, then the source tree is copied node by node.</summary>
    internal static unsafe void AssignChangedFileSet(std.ChangedFileSetContainer* target, std.ChangedFileSetContainer* source)
    {
        if (target == source)
            return;
        byte* head = (byte*)*(uint*)((nint)target + 24);
        name_set_erase(name_set_link(head, 4));
        byte* root = name_set_copy(name_set_link((byte*)*(uint*)((nint)source + 24), 4), head, head);
        *(int*)(head + 4) = (int)root;
        byte* leftmost = root, rightmost = root;
        while (root[41] == 0 && name_set_link(leftmost, 0)[41] == 0)
            leftmost = name_set_link(leftmost, 0);
        while (root[41] == 0 && name_set_link(rightmost, 8)[41] == 0)
            rightmost = name_set_link(rightmost, 8);
        *(int*)head = (int)leftmost;
        *(int*)(head + 8) = (int)rightmost;
        *(byte*)((nint)target + 8) = *(byte*)((nint)source + 8);
        *(int*)((nint)target + 28) = *(int*)((nint)source + 28);
    }

    /// <summary>The names of list with items inserted before position where.</summary>
    private static unsafe IntPtr[] names_inserted(std.FileList* list, std.ArrayIterator* where, IntPtr[] items)
    {
        IntPtr[] names = names_of_list(list);
        int at = (int)(((byte*)*(uint*)((nint)where + 4) - (byte*)*(uint*)((nint)list + 12)) / 28);
        IntPtr[] result = new IntPtr[names.Length + items.Length];
        Array.Copy(names, result, at);
        Array.Copy(items, 0, result, at, items.Length);
        Array.Copy(names, at, result, at + items.Length, names.Length - at);
        return result;
    }

    /// <summary>insert(where, first, last) with the names of a set.</summary>
    internal static unsafe void InsertNamesFromSet(std.FileList* list, std.ArrayIterator _Where, std.ChangedFileSetContainer.const_iterator _First, std.ChangedFileSetContainer.const_iterator _Last, std.forward_iterator_tag tag)
    {
        replace_names(list, names_inserted(list, &_Where, name_set_items(&_First, &_Last)));
    }

    /// <summary>Copy-constructs names at raw storage; returns the end of the copies.</summary>
    private static unsafe FileName* copy_names_to(IntPtr[] items, FileName* _Ptr)
    {
        foreach (IntPtr item in items)
        {
            ConstructWideString((std.NativeWideString*)_Ptr, (std.NativeWideString*)item);
            _Ptr = (FileName*)((nint)_Ptr + 28);
        }
        return _Ptr;
    }

    internal static unsafe FileName* CopyNamesFromSet(std.ChangedFileSetContainer.const_iterator _First, std.ChangedFileSetContainer.const_iterator _Last, FileName* _Ptr, std.AllocatorRef* allocator)
    {
        return copy_names_to(name_set_items(&_First, &_Last), _Ptr);
    }

    // std::deque<FileName> (BufferHeader, 32 bytes): +0 the iterator proxy, +16 the map of blocks
    // (a name takes a block of its own), +20 the map size, +24 the offset of the first name, +28 the
    // count. Its iterators hold the proxy and an offset.

    private static unsafe IntPtr name_deque_at(byte* deque, uint offset)
    {
        uint size = *(uint*)(deque + 20);
        if (offset >= size)
            offset -= size;
        return (IntPtr)(void*)*(uint*)(*(uint*)(deque + 16) + offset * 4);
    }

    /// <summary>The names of a deque iterator range (a PointerRange or a BufferRange).</summary>
    private static unsafe IntPtr[] name_deque_items(void* first, void* last)
    {
        byte* deque = (byte*)GetIteratorContainer((std._Iterator_base_aux*)first);
        uint from = *(uint*)((byte*)first + 4);
        IntPtr[] items = new IntPtr[*(uint*)((byte*)last + 4) - from];
        for (uint i = 0; i < items.Length; i++)
            items[i] = name_deque_at(deque, from + i);
        return items;
    }

    /// <summary>insert(where, first, last): the deque is rebuilt with the new names in place.</summary>
    internal static unsafe void InsertNameDequeRange(std.BufferHeader* header, std.BufferRange _Where, std.BufferRange _First, std.BufferRange _Last, std.input_iterator_tag tag)
    {
        byte* deque = (byte*)header;
        uint start = *(uint*)(deque + 24), count = *(uint*)(deque + 28);
        IntPtr[] old = new IntPtr[count];
        for (uint i = 0; i < count; i++)
            old[i] = name_deque_at(deque, start + i);
        IntPtr[] added = name_deque_items(&_First, &_Last);
        int at = (int)(*(uint*)((byte*)&_Where + 4) - start);
        uint total = count + (uint)added.Length;
        uint map_size = Math.Max(8u, total);
        uint* map = (uint*)@new(map_size * 4);
        for (int i = 0; i < total; i++)
        {
            IntPtr name = i < at ? old[i] : i < at + added.Length ? added[i - at] : old[i - added.Length];
            map[i] = (uint)@new(28);
            ConstructWideString((std.NativeWideString*)map[i], (std.NativeWideString*)name);
        }
        for (uint i = 0; i < count; i++)
            DestroyWideString((std.NativeWideString*)old[i]);
        uint* old_map = (uint*)*(uint*)(deque + 16);
        for (uint i = 0; i < *(uint*)(deque + 20); i++)
            delete(old_map[i]);
        delete(old_map);
        *(int*)(deque + 16) = (int)map;
        *(uint*)(deque + 20) = map_size;
        *(uint*)(deque + 24) = 0;
        *(uint*)(deque + 28) = total;
    }

    /// <summary>insert(where, first, last) with the names of a deque.</summary>
    internal static unsafe void InsertNamesFromDeque(std.FileList* list, std.ArrayIterator _Where, std.PointerRange _First, std.PointerRange _Last, std.forward_iterator_tag tag)
    {
        replace_names(list, names_inserted(list, &_Where, name_deque_items(&_First, &_Last)));
    }

    internal static unsafe FileName* CopyNamesFromDeque(std.PointerRange _First, std.PointerRange _Last, FileName* _Ptr, std.AllocatorRef* allocator)
    {
        return copy_names_to(name_deque_items(&_First, &_Last), _Ptr);
    }

    internal static unsafe void AssignFileIconSet(std.FileIconSetContainer* target, std.FileIconSetContainer* source)
    {
        AssignChangedFileSet((std.ChangedFileSetContainer*)target, (std.ChangedFileSetContainer*)source);
    }

    // The file helper's self-tests. Each checks one rule and records a failure in errors under the
    // name of the helper it tests.

    private static unsafe void selftest_check(TestErrors* errors, string helper, bool ok, string error)
    {
        int scope;
        std.NativeWideString* text = new_wstring(helper);
        BeginAutoPrefix((TestErrors.AutoPrefix*)&scope, errors, text);
        cli_to_wstring(text, error);
        AddErrorIfFailed(errors, ok, text);
        EndAutoPrefix((TestErrors.AutoPrefix*)&scope);
        DestroyWideString(text);
        delete(text);
    }

    /// <summary>A new file in the temporary folder with the given bytes, deleted with the object.</summary>
    private static unsafe TestsAutoDeleteFile* selftest_file(byte[] content)
    {
        string path = Path.Combine(Path.GetTempPath(), "file_helper_" + Guid.NewGuid().ToString("N") + ".tmp");
        if (content != null)
            File.WriteAllBytes(path, content);
        std.NativeWideString* text = new_wstring(path);
        TestsAutoDeleteFile* file = InitAutoDeleteFile((TestsAutoDeleteFile*)@new(28), text);
        DestroyWideString(text);
        delete(text);
        return file;
    }

    /// <summary>TestsAutoDeleteFile's destructor: the file goes with it.</summary>
    internal static unsafe void DestroyAutoDeleteFile(TestsAutoDeleteFile* file)
    {
        DeleteFileW(GetWideChars((std.NativeWideString*)file));
        DestroyWideString((std.NativeWideString*)file);
    }

    private static unsafe void selftest_delete(TestsAutoDeleteFile* file)
    {
        DestroyAutoDeleteFile(file);
        delete(file);
    }

    /// <summary>A network path: the share as its root, then one name.</summary>
    private static unsafe AbsolutePath* selftest_path(string share, string name)
    {
        AbsolutePath* path = (AbsolutePath*)@new(56);
        cli_to_wstring((std.NativeWideString*)path, share);
        file_list_init((std.FileList*)((nint)path + 32));
        file_list_append((std.FileList*)((nint)path + 32), name);
        *(byte*)((nint)path + 28) = 1;
        return path;
    }

    private static unsafe AbsolutePath* selftest_path(TestsAutoDeleteFile* file)
    {
        return new_absolute_path(wstring_to_cli((std.NativeWideString*)file));
    }

    private static unsafe void selftest_delete(AbsolutePath* path)
    {
        DestroyAbsolutePath(path);
        delete(path);
    }

    private static unsafe bool selftest_compare_files(byte[] first, byte[] second)
    {
        TestsAutoDeleteFile* file1 = selftest_file(first), file2 = selftest_file(second);
        bool result = compareFiles((std.NativeWideString*)file1, (std.NativeWideString*)file2);
        selftest_delete(file1);
        selftest_delete(file2);
        return result;
    }

    /// <summary>A reparse buffer of the given tag and data length with two names of 8 bytes.</summary>
    private static unsafe ReparseData* selftest_reparse_data(uint tag, ushort length, ushort names_at, ushort second_at)
    {
        byte* buffer = (byte*)@new(64);
        *(uint*)buffer = tag;
        *(ushort*)(buffer + 4) = length;
        *(ushort*)(buffer + 8) = names_at;
        *(ushort*)(buffer + 10) = 8;
        *(ushort*)(buffer + 12) = second_at;
        *(ushort*)(buffer + 14) = 8;
        ReparseData* data = (ReparseData*)@new(20);
        *(int*)((nint)data + 12) = (int)buffer;
        *(int*)((nint)data + 16) = (int)(buffer + 64);
        return data;
    }

    private static unsafe void selftest_delete(ReparseData* data)
    {
        delete(*(int*)((nint)data + 12));
        delete(data);
    }

    /// <summary>The directory separator is one; other characters are not.</summary>
    internal static unsafe void TestDirectorySeparatorCheck(TestErrors* errors)
    {
        selftest_check(errors, "is_directory_separator", is_directory_separator(Path.DirectorySeparatorChar), "the directory separator is not taken as one");
        selftest_check(errors, "is_directory_separator", !is_directory_separator('a') && !is_directory_separator('.') && !is_directory_separator(':'), "a name character is taken as a separator");
    }

    /// <summary>A size past a cluster boundary takes the whole next cluster.</summary>
    internal static unsafe void TestPartClusterRoundsUp(TestErrors* errors)
    {
        selftest_check(errors, "file_size_rounded_to_cluster", file_size_rounded_to_cluster(1, 4096) == 4096 && file_size_rounded_to_cluster(4097, 4096) == 8192, "a part cluster is not rounded up");
    }

    /// <summary>Whole clusters, and nothing, stay as they are.</summary>
    internal static unsafe void TestWholeClustersNotRounded(TestErrors* errors)
    {
        selftest_check(errors, "file_size_rounded_to_cluster", file_size_rounded_to_cluster(8192, 4096) == 8192, "whole clusters are rounded");
        selftest_check(errors, "file_size_rounded_to_cluster", file_size_rounded_to_cluster(0, 4096) == 0, "an empty file takes a cluster");
    }

    /// <summary>A path starting with a backslash (a network share) reports its plain size.</summary>
    internal static unsafe void TestNetworkFileSizeNotRounded(TestErrors* errors)
    {
        AbsolutePath* path = selftest_path("\\\\server\\share", "file.txt");
        selftest_check(errors, "on_disk_file_size", on_disk_file_size(path, 1000, 4096) == 1000, "a network file is rounded to clusters");
        selftest_delete(path);
    }

    /// <summary>Bytes that no file system compresses.</summary>
    private static byte[] selftest_bytes(int count)
    {
        byte[] bytes = new byte[count];
        new Random(count).NextBytes(bytes);
        return bytes;
    }

    /// <summary>A local file takes whole clusters on the disk.</summary>
    internal static unsafe void TestLocalFileSizeRoundedToClusters(TestErrors* errors)
    {
        TestsAutoDeleteFile* file = selftest_file(selftest_bytes(5000));
        AbsolutePath* path = selftest_path(file);
        selftest_check(errors, "on_disk_file_size", on_disk_file_size(path, 5000, 4096) == 8192, "a local file is not rounded to whole clusters");
        selftest_delete(path);
        selftest_delete(file);
    }

    /// <summary>The space a file takes is read from the disk, not taken from the size given.</summary>
    internal static unsafe void TestCompressedSizeReadFromDisk(TestErrors* errors)
    {
        TestsAutoDeleteFile* file = selftest_file(selftest_bytes(5000));
        AbsolutePath* path = selftest_path(file);
        selftest_check(errors, "compressed_file_size", compressed_file_size(path, 1) >= 5000, "an existing file's space is not read from the disk");
        selftest_delete(path);
        selftest_delete(file);
    }

    /// <summary>When the size cannot be read, the size given is kept.</summary>
    internal static unsafe void TestCompressedSizeOfMissingFile(TestErrors* errors)
    {
        TestsAutoDeleteFile* file = selftest_file(null);
        AbsolutePath* path = selftest_path(file);
        selftest_check(errors, "compressed_file_size", compressed_file_size(path, 123) == 123, "a missing file does not keep the given size");
        selftest_delete(path);
        selftest_delete(file);
    }

    internal static unsafe void TestCompareFilesSameBytes(TestErrors* errors)
    {
        selftest_check(errors, "compareFiles", selftest_compare_files(new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 3 }), "files of the same bytes differ");
    }

    internal static unsafe void TestCompareFilesDifferentBytes(TestErrors* errors)
    {
        selftest_check(errors, "compareFiles", !selftest_compare_files(new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 4 }), "files of different bytes are equal");
    }

    internal static unsafe void TestCompareFilesDifferentSizes(TestErrors* errors)
    {
        selftest_check(errors, "compareFiles", !selftest_compare_files(new byte[] { 1, 2, 3 }, new byte[] { 1, 2, 3, 0 }), "files of different sizes are equal");
    }

    /// <summary>Empty files cannot be mapped and count as different.</summary>
    internal static unsafe void TestCompareEmptyFiles(TestErrors* errors)
    {
        selftest_check(errors, "compareFiles", !selftest_compare_files(new byte[0], new byte[0]), "empty files are equal");
    }

    /// <summary>Sizes split into high and low words and join back.</summary>
    internal static unsafe void TestSplitAndMake64BitValue(TestErrors* errors)
    {
        uint* pair = stackalloc uint[2];
        split_64bit_value((boost.tuples.UIntPair*)pair, 0x123456789aUL);
        selftest_check(errors, "split_64bit_value", pair[0] == 0x12u && pair[1] == 0x3456789au, "the high word is not first");
        selftest_check(errors, "make_64bit_value", make_64bit_value(pair[0], pair[1]) == 0x123456789aUL, "the words do not join back");
    }

    /// <summary>An attribute mask matches only when all its bits are set; folders are not files.</summary>
    internal static unsafe void TestFileAttributeMasks(TestErrors* errors)
    {
        uint attributes;
        SetAttributes((FileAttributes*)&attributes, 0x12u);
        selftest_check(errors, "FileAttributes", HasAttribute((FileAttributes*)&attributes, 0x10u) && !HasAttribute((FileAttributes*)&attributes, 0x11u), "a mask matches with some bits missing");
        selftest_check(errors, "FileAttributes", IsDirectory((FileAttributes*)&attributes) && !IsFile((FileAttributes*)&attributes), "a folder is taken as a file");
        SetNormalAttributes((FileAttributes*)&attributes);
        selftest_check(errors, "FileAttributes", IsFile((FileAttributes*)&attributes) && !IsDirectory((FileAttributes*)&attributes), "a normal file is taken as a folder");
    }

    /// <summary>Hidden wins over encrypted, which wins over compressed; others take the default.</summary>
    internal static unsafe void TestFileColors(TestErrors* errors)
    {
        uint attributes = 2u | 16384u | 2048u;
        selftest_check(errors, "file_color", file_color((FileAttributes*)&attributes) == System.Drawing.SystemColors.GrayText, "a hidden file is not grey");
        attributes = 16384u | 2048u;
        selftest_check(errors, "file_color", file_color((FileAttributes*)&attributes) == System.Drawing.Color.Green, "an encrypted file is not green");
        attributes = 2048u;
        selftest_check(errors, "file_color", file_color((FileAttributes*)&attributes) == System.Drawing.Color.Blue, "a compressed file is not blue");
        attributes = 128u;
        selftest_check(errors, "file_color", file_color((FileAttributes*)&attributes) == default_file_color(), "a normal file is not in the default colour");
    }

    /// <summary>A mount point's names must lie inside its path buffer.</summary>
    internal static unsafe void TestMountPointDataBounds(TestErrors* errors)
    {
        ReparseData* inside = selftest_reparse_data(0xA0000003u, 8 + 16, 0, 8), outside = selftest_reparse_data(0xA0000003u, 8 + 16, 0, 12), link = selftest_reparse_data(0xA000000Cu, 12 + 16, 0, 8);
        selftest_check(errors, "IsMountPointData", IsMountPointData(inside), "a valid mount point is refused");
        selftest_check(errors, "IsMountPointData", !IsMountPointData(outside), "a name past the buffer is accepted");
        selftest_check(errors, "IsMountPointData", !IsMountPointData(link), "a symbolic link is taken as a mount point");
        selftest_delete(inside);
        selftest_delete(outside);
        selftest_delete(link);
    }

    /// <summary>A symbolic link's names must lie inside its path buffer, after the flags.</summary>
    internal static unsafe void TestSymbolicLinkBufferBounds(TestErrors* errors)
    {
        ReparseData* inside = selftest_reparse_data(0xA000000Cu, 12 + 16, 0, 8), outside = selftest_reparse_data(0xA000000Cu, 8 + 16, 0, 8), mount = selftest_reparse_data(0xA0000003u, 12 + 16, 0, 8);
        selftest_check(errors, "IsSymbolicLinkBufferValid", IsSymbolicLinkBufferValid(inside), "a valid symbolic link is refused");
        selftest_check(errors, "IsSymbolicLinkBufferValid", !IsSymbolicLinkBufferValid(outside), "a name over the flags is accepted");
        selftest_check(errors, "IsSymbolicLinkBufferValid", !IsSymbolicLinkBufferValid(mount), "a mount point is taken as a symbolic link");
        selftest_delete(inside);
        selftest_delete(outside);
        selftest_delete(mount);
    }

    /// <summary>A file that cannot be opened compares different from any file.</summary>
    internal static unsafe void TestCompareMissingFile(TestErrors* errors)
    {
        TestsAutoDeleteFile* file = selftest_file(new byte[] { 1 }), missing = selftest_file(null);
        selftest_check(errors, "compareFiles", !compareFiles((std.NativeWideString*)file, (std.NativeWideString*)missing) && !compareFiles((std.NativeWideString*)missing, (std.NativeWideString*)missing), "a missing file compares equal");
        selftest_delete(file);
        selftest_delete(missing);
    }

    internal static unsafe void ThrowShareVectorLengthError()
    {
        ThrowLengthError();
    }

    internal static unsafe ShareInfo* AllocateShareInfos(std.DequeAllocator* allocator, uint _Capacity)
    {
        if (_Capacity > uint.MaxValue / 60u)
            throw new OutOfMemoryException();
        return (ShareInfo*)@new(_Capacity * 60u);
    }

    /// <summary>clear(): the shares are destroyed and the buffer kept.</summary>
    internal static unsafe void ClearShareInfos(std.DequeStorage* storage)
    {
        DestroyShareRange((ShareInfo*)*(uint*)((nint)storage + 12), (ShareInfo*)*(uint*)((nint)storage + 16), (std.DequeAllocator*)((nint)storage + 8));
        *(int*)((nint)storage + 16) = *(int*)((nint)storage + 12);
    }

    internal static unsafe ShareInfo* AssignShareInfos(ShareInfo* first, ShareInfo* last, ShareInfo* dest)
    {
        return MoveElements(first, last, dest, default(std.random_access_iterator_tag), default(std._Nonscalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    /// <summary>Copy-constructs the shares of [first, last) at raw storage; returns the end of the copies.</summary>
    internal static unsafe ShareInfo* UninitializedCopyShareInfos(std.DequeStorage* storage, ShareInfo* _First, ShareInfo* _Last, ShareInfo* _Dest)
    {
        for (; _First != _Last; _First = (ShareInfo*)((nint)_First + 60), _Dest = (ShareInfo*)((nint)_Dest + 60))
        {
            *(byte*)_Dest = *(byte*)_First;
            ConstructWideString((std.NativeWideString*)((nint)_Dest + 4), (std.NativeWideString*)((nint)_First + 4));
            ConstructWideString((std.NativeWideString*)((nint)_Dest + 32), (std.NativeWideString*)((nint)_First + 32));
        }
        return _Dest;
    }

    /// <summary>optional&lt;ServerIP&gt; = val: the 4-byte address is stored and the flag raised.</summary>
    internal static unsafe void StoreServerIpValue(boost.optional_detail.ServerIpOptionalStore* optional, ServerIP* val)
    {
        *(int*)((nint)optional + 4) = *(int*)val;
        *(sbyte*)optional = 1;
    }

    /// <summary>
    /// PathMatchCharacteristics (16 bytes): +0 the count of search words found in the path, +4 the
    /// count of path characters skipped between them, +8 a word starts a name, +9 a word is a whole
    /// name, +10 the last word lies in the path's last name, +11 the words come in the path's order,
    /// +12 the count of names in the path. Found words count most; then a whole name, a name start,
    /// the last name and the order, each above all the ones after it; the skipped characters and the
    /// names take one point each, at most 63, so a shorter and closer match wins the rest.
    /// </summary>
    internal static unsafe int ScoreMatchCharacteristics(PathMatchCharacteristics* best)
    {
        byte* c = (byte*)best;
        return *(int*)c * 1024 + c[9] * 512 + c[8] * 256 + c[10] * 128 + c[11] * 64 - Math.Min(*(int*)(c + 4) + *(int*)(c + 12), 63);
    }

    internal static unsafe void AdvanceBufferView(std.StringBufferView* view, int off)
    {
        AdvanceBuffer(view, off);
    }

    internal static unsafe void ThrowBufferStorageLengthError()
    {
        ThrowLengthError();
    }

    /// <summary>
    /// The destructor: the controller's paths, a concurrent vector of relative paths at +16 (read
    /// through ResolveLazyPointer), are destroyed segment by segment and the segments freed.
    /// </summary>
    internal static unsafe void DestroySearchPathController(SearchPathControllerImpl* controller)
    {
        tbb.@internal.concurrent_vector_base_v3* vector = (tbb.@internal.concurrent_vector_base_v3*)((nint)controller + 16);
        uint* table = (uint*)GetSegmentBase(vector);
        uint segments = 0, limit = table == (uint*)((nint)vector + 16) ? 3u : 32u;
        while (segments < limit && table[segments] > 63u)
            segments++;
        uint finish = *(uint*)((nint)vector + 8);
        *(uint*)((nint)vector + 8) = 0;
        while (finish > 0)
        {
            int segment = Log2((finish - 1) | 1u);
            uint start = (1u << segment) & ~1u;
            for (uint i = start; i < finish; i++)
                DestroyFileList((std.FileList*)(table[segment] + (i - start) * 24));
            finish = start;
        }
        FreeSegmentTable(null, (void**)table, segments, *(uint*)((nint)vector + 4));
        if (table != (uint*)((nint)vector + 16))
            delete(table);
    }

    // The text transitions model (see RaiseModelChanged).

    /// <summary>Back to rest: no step, no reset and no waiting change.</summary>
    internal static unsafe void ClearTransitionsModelFlags(TextTransitionsModel* model)
    {
        *(byte*)model = 0;
        *(byte*)((nint)model + 1) = 0;
        *(byte*)((nint)model + 2) = 0;
    }

    /// <summary>A new path is a change of the model.</summary>
    internal static unsafe void OnTransitionsModelPathSet(TextTransitionsModel* model, boost.TransitionsPath* path)
    {
        NotifyModelChanged(model);
    }

    /// <summary>A step runs: changes wait until it completes.</summary>
    internal static unsafe void BeginTransitionsModelStep(TextTransitionsModel* model)
    {
        *(byte*)model = 1;
    }

    /// <summary>The step is over; a change that waited is raised now.</summary>
    internal static unsafe void EndTransitionsModelStep(TextTransitionsModel* model)
    {
        *(byte*)model = 0;
        if (*(byte*)((nint)model + 2) != 0)
            NotifyModelChanged(model);
    }
}
