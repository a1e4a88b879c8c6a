using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

/// <summary>
/// The containers behind Module1.find_data.cs:
/// - a folder's contents (DirectoryContents, std.FindRangeHolder): a vector of 104-byte FindFileData
///   (see directory.cs) whose names at +40 and +68 are wide strings;
/// - vectors of RelativePath (24 bytes, a vector of FileName);
/// - the prefix images of a title (std.PrefixImageVector): a vector of 8-byte boost::shared_ptr (BlockEntry,
///   the object at +0, its counter at +4);
/// - vectors of AbsoluteServerPath (60 bytes): the variant's which at +0 (0 an AbsolutePath, 1 a
///   ServerName, -1 - which for a copy kept behind a pointer) and its storage at +4, copied from a
///   std::list whose nodes hold the value at +8 (_Next at +0);
/// - boost::algorithm::split_iterator (68 bytes): the finder, a boost::function, at +0, the match
///   (an iterator_range) at +32, the next and end positions at +48 and +56, the end flag at +64.
/// Checked iterators hold their container's proxy at +0 and the position at +4.
/// </summary>
internal partial class Module1
{
    private static unsafe void swap_block(byte* left, byte* right, int size)
    {
        byte* temporary = stackalloc byte[size];
        Buffer.MemoryCopy(left, temporary, size, size);
        Buffer.MemoryCopy(right, left, size, size);
        Buffer.MemoryCopy(temporary, right, size, size);
    }

    internal static unsafe FindFileData* AllocateFindData(std.FindFileAllocator* allocator, uint _Capacity) => (FindFileData*)allocate_elements(_Capacity, find_data_size);

    internal static unsafe RelativePath* AllocateRelativePathBuffer(std.RelativePathAllocator* allocator, uint _Capacity) => (RelativePath*)allocate_elements(_Capacity, 24u);

    internal static unsafe bool AreCursorsEqual(std.IterCursor* left, std.IterCursor* right) => IsEqualPosition(left, right);

    /// <summary>The two matches (iterator_range) hold the same characters.</summary>
    internal static unsafe bool AreFunctionsEqual(boost.FinderFunction* left, boost.FinderFunction* right) => RangesHoldSameChars((boost.BoundStorage*)left, (boost.BoundStorage*)right);

    /// <summary>The finder held in the function's buffer finds its match in [a0, a1) into a.</summary>
    internal static unsafe void AssignFunctor(boost.algorithm.detail.FunctionBuffer* buffer, boost.FinderFunction* a, std.InputIter a0, std.InputIter a1)
    {
        FindAnyOfToken(buffer, (boost.BoundStorage*)a, *(std.IterCursor*)&a0, *(std.IterCursor*)&a1);
    }

    /// <summary>split_iterator's assignment: the finder, then the match, positions and end flag.</summary>
    internal static unsafe void AssignSplitIterator(boost.algorithm.SplitIterator* target, boost.algorithm.SplitIterator* source)
    {
        AssignBoostFunction((boost.algorithm.StringState*)target, (boost.algorithm.StringState*)source);
        Buffer.MemoryCopy((byte*)source + 32, (byte*)target + 32, 36, 36);
    }

    /// <summary>The owner's vector of words is freed and left empty.</summary>
    internal static unsafe void ClearBufferStorage(boost.BufferStorage* storage) => ReleaseBuffer((std.BufferStorage*)storage);

    internal static unsafe void ConstructEntryVector(std.FindRangeHolder* vector)
    {
        file_list_init((std.FileList*)vector);
    }

    /// <summary>Copy construction of a folder's contents.</summary>
    internal static unsafe void ConstructEntryVector(std.FindRangeHolder* vector, std.FindRangeHolder* contents)
    {
        file_list_init((std.FileList*)vector);
        FindFileData* first = (FindFileData*)*(uint*)((byte*)contents + 12), last = (FindFileData*)*(uint*)((byte*)contents + 16);
        if (AllocateEntries(vector, (uint)((byte*)last - (byte*)first) / find_data_size))
            *(uint*)((byte*)vector + 16) = (uint)UninitializedCopyEntries(vector, first, last, (FindFileData*)*(uint*)((byte*)vector + 12));
    }

    /// <summary>Assigns [_Right_first, _Right_last) over the live handles at _Myfirst; returns the end of the copy.</summary>
    internal static unsafe BlockEntry* CopyBlocks(BlockEntry* _Right_first, BlockEntry* _Right_last, BlockEntry* _Myfirst)
    {
        return (BlockEntry*)CopyElementHandles((boost.ElementHandle*)_Right_first, (boost.ElementHandle*)_Right_last, (boost.ElementHandle*)_Myfirst);
    }

    internal static unsafe void CopyConstructFileList(std.FileList* target, std.FileList* source) => file_list_copy(target, source);

    /// <summary>FindFileData's copy construction into raw storage.</summary>
    internal static unsafe void CopyConstructFindData(FindFileData* _Ptr, FindFileData* _Val)
    {
        Buffer.MemoryCopy(_Val, _Ptr, find_data_size, find_data_size);
        ConstructWideString((std.NativeWideString*)((byte*)_Ptr + 40), (std.NativeWideString*)((byte*)_Val + 40));
        ConstructWideString((std.NativeWideString*)((byte*)_Ptr + 68), (std.NativeWideString*)((byte*)_Val + 68));
    }

    /// <summary>Assigns [_Right_first, _Right_last) over the entries at _Myfirst; returns the end of the copy.</summary>
    internal static unsafe FindFileData* CopyEntries(FindFileData* _Right_first, FindFileData* _Right_last, FindFileData* _Myfirst)
    {
        for (; _Right_first != _Right_last; _Right_first = (FindFileData*)((byte*)_Right_first + find_data_size), _Myfirst = (FindFileData*)((byte*)_Myfirst + find_data_size))
        {
            Buffer.MemoryCopy(_Right_first, _Myfirst, 40, 40);
            *(ulong*)((byte*)_Myfirst + 96) = *(ulong*)((byte*)_Right_first + 96);
            AssignWideString((std.NativeWideString*)((byte*)_Myfirst + 40), (std.NativeWideString*)((byte*)_Right_first + 40));
            AssignWideString((std.NativeWideString*)((byte*)_Myfirst + 68), (std.NativeWideString*)((byte*)_Right_first + 68));
        }
        return _Myfirst;
    }

    /// <summary>
    /// Makes link a junction to the folder source. On Linux a junction is a symbolic link to the
    /// folder; a link that exists already, or a missing parent folder, fails with a Win32Exception.
    /// </summary>
    internal static unsafe void CreateJunction(AbsolutePath* link, AbsolutePath* source)
    {
        fixed (char* link_name = absolute_path_to_cli(link), target = absolute_path_to_cli(source))
            if (CreateSymbolicLinkW(link_name, target, SYMBOLIC_LINK_FLAG_DIRECTORY) == 0)
                throw new Win32Exception((int)GetLastError());
    }

    internal static unsafe void DestroyBlocks(std.PrefixImageVector* a, BlockEntry* _Copied, BlockEntry* _Mylast) => DestroyHandleRange(a, (KkItem*)_Copied, (KkItem*)_Mylast);

    /// <summary>A watcher event's file: its name at +0 and, for a rename, the old name at +32.</summary>
    internal static unsafe void DestroyEventInfo(DirectoryWatcher.EventFileInfo* info)
    {
        DestroyWideString((std.NativeWideString*)info);
        DestroyWideString((std.NativeWideString*)((byte*)info + 32));
    }

    /// <summary>split_iterator's destructor: its finder function is cleared.</summary>
    internal static unsafe void DestroyFinder(boost.FinderStorage* iterator) => DestroyBoostFunction((boost.FunctionBase*)iterator);

    internal static unsafe void DestroyRelativePaths(RelativePath* _First, RelativePath* _Last, std.RelativePathAllocator* allocator, std._Nonscalar_ptr_iterator_tag __unused)
    {
        for (; _First != _Last; _First = (RelativePath*)((byte*)_First + 24))
            DestroyFileList((std.FileList*)_First);
    }

    /// <summary>A file set's node: the name it holds at +12.</summary>
    internal static unsafe void DestroyTreeNode(boost.TreeNode* _Node) => DestroyWideString((std.NativeWideString*)((byte*)_Node + 12));

    /// <summary>Inserts copies of the handles [_First, _Last) before _Where; each copy adds a use.</summary>
    internal static unsafe void InsertBlocks(std.PrefixImageVector* a, std.BlockPosition _Where, std.BlockCursor _First, std.BlockCursor _Last, std.forward_iterator_tag _Itag)
    {
        uint offset = (uint)cursor_position(&_Where) - *(uint*)((byte*)a + 12);
        byte* first = cursor_position(&_First), last = cursor_position(&_Last);
        insert_elements(a, cursor_position(&_Where), first, last, 8u);
        byte* inserted = (byte*)*(uint*)((byte*)a + 12) + offset;
        for (byte* item = inserted; item != inserted + (last - first); item += 8)
            ConstructElementHandle((boost.ElementHandle*)item, (boost.ElementHandle*)item);
    }

    /// <summary>Inserts copies of the list's paths [_First, _Last) before _Where.</summary>
    internal static unsafe void InsertServerPaths(std.ServerPathDeque* a, std.ServerPathPosition _Where, std.ServerPathRange.Cursor _First, std.ServerPathRange.Cursor _Last, std.forward_iterator_tag _Itag)
    {
        uint count = 0;
        for (byte* node = cursor_position(&_First); node != cursor_position(&_Last); node = (byte*)*(uint*)node)
            count++;
        if (count == 0)
            return;
        byte* copies = (byte*)allocate_elements(count, server_path_size);
        UninitializedCopyServerPaths(_First, _Last, (AbsoluteServerPath*)copies, null);
        insert_elements(a, cursor_position(&_Where), copies, copies + count * server_path_size, server_path_size);
        delete(copies);
    }

    /// <summary>deque::insert(_Where, _First, _Last) of 4-byte elements, as for std.IntDeque.</summary>
    internal static unsafe void InsertSliceRange(std.SliceRange* a, std.SliceCursor _Where, std.SliceCursor _First, std.SliceCursor _Last, std.input_iterator_tag _Itag)
    {
        InsertDequeRange((std.IntDeque*)a, *(std.IntDequeIterator*)&_Where, *(std.IntDequeIterator*)&_First, *(std.IntDequeIterator*)&_Last, _Itag);
    }

    /// <summary>Orders *_First, *_Mid, *_Last so that the median ends at _Mid.</summary>
    internal static unsafe void MedianOfThree(AbsoluteServerPath* _First, AbsoluteServerPath* _Mid, AbsoluteServerPath* _Last, ServerPathLess _Pred)
    {
        if (server_path_less(_Mid, _First))
            SwapServerPaths(_Mid, _First);
        if (server_path_less(_Last, _Mid))
            SwapServerPaths(_Last, _Mid);
        if (server_path_less(_Mid, _First))
            SwapServerPaths(_Mid, _First);
    }

    /// <summary>
    /// pop_heap over the max-heap [_First, _Last): the largest path goes to the last slot, and the
    /// hole left at the top sinks to a leaf (taking the larger child each step) before the old last
    /// value rises from there to its place.
    /// </summary>
    internal static unsafe void PopHeap(AbsoluteServerPath* _First, AbsoluteServerPath* _Last, ServerPathLess _My_pred, int valueTag)
    {
        byte* first = (byte*)_First, value = stackalloc byte[(int)server_path_size];
        int bottom = (int)(((byte*)_Last - first) / server_path_size) - 1, hole = 0, child = 2;
        Buffer.MemoryCopy(first + bottom * server_path_size, value, server_path_size, server_path_size);
        Buffer.MemoryCopy(first, first + bottom * server_path_size, server_path_size, server_path_size);
        for (; child < bottom; child = 2 * child + 2)
        {
            if (server_path_less((AbsoluteServerPath*)(first + child * server_path_size), (AbsoluteServerPath*)(first + (child - 1) * server_path_size)))
                child--;
            Buffer.MemoryCopy(first + child * server_path_size, first + hole * server_path_size, server_path_size, server_path_size);
            hole = child;
        }
        if (child == bottom)
        {
            Buffer.MemoryCopy(first + (bottom - 1) * server_path_size, first + hole * server_path_size, server_path_size, server_path_size);
            hole = bottom - 1;
        }
        for (int parent = (hole - 1) / 2; 0 < hole && server_path_less((AbsoluteServerPath*)(first + parent * server_path_size), (AbsoluteServerPath*)value); parent = (hole - 1) / 2)
        {
            Buffer.MemoryCopy(first + parent * server_path_size, first + hole * server_path_size, server_path_size, server_path_size);
            hole = parent;
        }
        Buffer.MemoryCopy(value, first + hole * server_path_size, server_path_size, server_path_size);
    }

    /// <summary>
    /// Deletes the reparse point of the given tag (0xA0000003 a junction, 0xA000000C a symbolic
    /// link) from path: the folder (or file) stays, empty. A path that is no reparse point fails with
    /// a Win32Exception.
    /// </summary>
    internal static unsafe void SetReparseTag(AbsolutePath* path, uint tag)
    {
        fixed (char* name = absolute_path_to_cli(path))
            if (delete_reparse_point(name, tag) == 0)
                throw new Win32Exception((int)GetLastError());
    }

    internal static unsafe void SwapBlocks(BlockEntry* _First, BlockEntry* _Last) => swap_block((byte*)_First, (byte*)_Last, 8);

    internal static unsafe void SwapServerPaths(AbsoluteServerPath* _First, AbsoluteServerPath* _Last) => swap_block((byte*)_First, (byte*)_Last, (int)server_path_size);

    internal static void ThrowEntriesTooLong() => ThrowIconVectorTooLong();

    internal static void ThrowPathsTooLong() => ThrowIconVectorTooLong();

    internal static unsafe void TidyBlocks(std.PrefixImageVector* a) => ReleaseHandleVector(a);

    internal static unsafe void TidyEntries(std.FindRangeHolder* a) => destroy_contents((std.FileInfoVector*)a);

    internal static unsafe BlockEntry* UninitializedCopyBlocks(std.PrefixImageVector* a, BlockEntry* _Mid, BlockEntry* last, BlockEntry* dest)
    {
        return (BlockEntry*)CopyConstructElementHandles(null, (boost.ElementHandle*)_Mid, (boost.ElementHandle*)last, (boost.ElementHandle*)dest);
    }

    /// <summary>Copy-constructs the entries [_Mid, last) into the raw slots at dest; returns the end.</summary>
    internal static unsafe FindFileData* UninitializedCopyEntries(std.FindRangeHolder* a, FindFileData* _Mid, FindFileData* last, FindFileData* dest)
    {
        for (; _Mid != last; _Mid = (FindFileData*)((byte*)_Mid + find_data_size), dest = (FindFileData*)((byte*)dest + find_data_size))
            CopyConstructFindData(dest, _Mid);
        return dest;
    }

    /// <summary>Copy-constructs the list's paths [_First, _Last) into the raw slots at _Ptr; returns the end.</summary>
    internal static unsafe AbsoluteServerPath* UninitializedCopyServerPaths(std.ServerPathRange.Cursor _First, std.ServerPathRange.Cursor _Last, AbsoluteServerPath* _Ptr, std.ServerPathAllocator* allocator)
    {
        for (byte* node = cursor_position(&_First); node != cursor_position(&_Last); node = (byte*)*(uint*)node, _Ptr = (AbsoluteServerPath*)((byte*)_Ptr + server_path_size))
        {
            int which = server_path_which((AbsoluteServerPath*)(node + 8));
            *(int*)_Ptr = which;
            if (which == 0)
                ConstructAbsolutePath((AbsolutePath*)((byte*)_Ptr + 4), (AbsolutePath*)server_path_content((AbsoluteServerPath*)(node + 8)));
            else
                ConstructWideString((std.NativeWideString*)((byte*)_Ptr + 4), (std.NativeWideString*)server_path_content((AbsoluteServerPath*)(node + 8)));
        }
        return _Ptr;
    }

    internal static unsafe BlockEntry* UninitializedMoveBlocks(std.BlockCursor _First, std.BlockCursor _Last, BlockEntry* _Ptr, std.BlockAllocator* allocator)
    {
        return (BlockEntry*)CopyConstructElementHandles(null, (boost.ElementHandle*)cursor_position(&_First), (boost.ElementHandle*)cursor_position(&_Last), (boost.ElementHandle*)_Ptr);
    }

    /// <summary>Destroys the byte vector held at +4 of an optional and clears its flag.</summary>
    internal static unsafe void DestroyOptionalValue(boost.optional_detail.OptionalBase* optional, boost.mpl.ObjectTag tag)
    {
        ReleaseBuffer((std.Adjustment*)((byte*)optional + 4));
        *(byte*)optional = 0;
    }

    private const uint server_path_size = 60;

    /// <summary>The alternative a server path holds: 0 a folder, 1 a server.</summary>
    private static unsafe int server_path_which(AbsoluteServerPath* path)
    {
        int which = *(int*)path;
        return which < 0 ? -1 - which : which;
    }

    private static unsafe void* server_path_content(AbsoluteServerPath* path)
    {
        return *(int*)path >= 0 ? (byte*)path + 4 : (void*)*(uint*)((byte*)path + 4);
    }

    /// <summary>
    /// ServerPathLess: folders come before servers; folders compare as AbsolutePathLess does, server
    /// names in natural order, ignoring case.
    /// </summary>
    private static unsafe bool server_path_less(AbsoluteServerPath* left, AbsoluteServerPath* right)
    {
        int left_which = server_path_which(left), right_which = server_path_which(right);
        if (left_which != right_which)
            return left_which < right_which;
        if (left_which == 0)
            return AbsolutePathLess((AbsolutePath*)server_path_content(left), (AbsolutePath*)server_path_content(right));
        return StrCmpLogicalW(GetWideChars((std.NativeWideString*)server_path_content(left)), GetWideChars((std.NativeWideString*)server_path_content(right))) < 0;
    }
}
