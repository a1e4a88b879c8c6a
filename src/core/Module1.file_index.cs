using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void DestroyBaseColumnInfo(BaseColumnInfo* info)
    {
        DestroyWideString((std.NativeWideString*)((nint)info + 32));
        DestroyWideString((std.NativeWideString*)((nint)info + 4));
    }

    /// <summary>-- over the tree's 52-byte nodes, whose nil flag is at 49 (AyvTree).</summary>
    internal static unsafe void DecrementAyrTreeIterator(std.AyrTree.const_iterator* iterator)
    {
        tree_iterator_step(iterator, 49, false);
    }

    internal static unsafe void IncrementAyrTreeIterator(std.AyrTree.const_iterator* iterator)
    {
        tree_iterator_step(iterator, 49, true);
    }

    /// <summary>The wait handle's gcroot of its event lets go.</summary>
    internal static unsafe void FreeWaitHandleRoot(boost.WaitHandleRoot* handle)
    {
        FreeGcHandle((GcHandleHolder2*)handle);
    }

    /// <summary>The loader thread's destructor: its thread, its job, then its event.</summary>
    internal static unsafe void DestroyLoaderThread(FileInfoLoader.Thread* thread)
    {
        DisposeThreadLock(thread);
        ResetDelayedJob((boost.OptionalDelayedIconJob*)GetThreadJob(thread));
        ReleaseWaitHandleBase((WaitHandleBase*)((nint)thread + 8));
    }

    /// <summary>The loader's threads are shared pointers.</summary>
    internal static unsafe void ReleaseLoaderThreadPointer(boost.BoostElement* element)
    {
        ReleaseElementHandle((boost.ElementHandle*)element);
    }

    internal static unsafe System.Threading.EventWaitHandle GetWaitHandleEvent(WaitHandleBase* handle)
    {
        return (System.Threading.EventWaitHandle)((GCHandle)new IntPtr(*(int*)handle)).Target;
    }

    /// <summary>The thread's function holds a gcroot.</summary>
    internal static unsafe void FreeThreadFunctionRoot(boost._bi.ThreadFunctionBinder* binder)
    {
        FreeHandleValue((boost._bi.GcRootHandle*)binder);
    }

    internal static unsafe void ReleaseSharedEvent(WaitHandleBase.SharedEvent* handle)
    {
        ReleaseWaitHandleBase((WaitHandleBase*)handle);
    }

    /// <summary>
    /// vector&lt;DirectorySize&gt;::insert(where, first, last) from a set's range. Without room the
    /// vector moves to a block half as large again (or just large enough); with room the copies are
    /// appended and rotated into place.
    /// </summary>
    internal static unsafe void InsertDirectorySizesFromSet(std.DirectorySizeVector* vector, std.AskPosition _Where, std.VectorTree.iterator _First, std.VectorTree.iterator _Last, std.forward_iterator_tag tag)
    {
        uint* fields = (uint*)vector;
        byte* position = (byte*)((uint*)&_Where)[1];
        uint count = 0, size = (fields[4] - fields[3]) / 72u, capacity = (fields[5] - fields[3]) / 72u;
        for (byte* node = (byte*)((uint*)&_First)[1]; node != (byte*)((uint*)&_Last)[1]; node = tree_next(node, 89))
            count++;
        if (count == 0u)
            return;
        if (59652323u - size < count)
            ThrowIconVectorTooLong();
        if (capacity < size + count)
        {
            // Half as large again, unless that passes the largest size or is still too small.
            capacity = Math.Max(59652323u - capacity / 2u < capacity ? 0u : capacity + capacity / 2u, size + count);
            byte* buffer = (byte*)allocate_elements(capacity, 72u);
            // A DirectorySize points nowhere into itself, so the old elements move as bytes.
            uint before = (uint)position - fields[3], after = fields[4] - (uint)position;
            Buffer.MemoryCopy((void*)fields[3], buffer, before, before);
            byte* next = (byte*)FindDirectorySizeInRange(vector, _First, _Last, (DirectorySize*)(buffer + before));
            Buffer.MemoryCopy(position, next, after, after);
            delete(fields[3]);
            fields[3] = (uint)buffer;
            fields[5] = (uint)buffer + capacity * 72u;
        }
        else
        {
            DirectorySize* last = (DirectorySize*)fields[4];
            DirectorySize* end = FindDirectorySizeInRange(vector, _First, _Last, last);
            DestroyDirectorySizeRange2(vector, (DirectorySize*)position, last);
            DestroyDirectorySizeRange2(vector, last, end);
            DestroyDirectorySizeRange2(vector, (DirectorySize*)position, end);
        }
        fields[4] = fields[3] + (size + count) * 72u;
    }

    /// <summary>Copies the set's range into the raw storage at _Ptr; returns the end.</summary>
    internal static unsafe DirectorySize* CopyDirectorySizesFromSet(std.VectorTree.iterator _First, std.VectorTree.iterator _Last, DirectorySize* _Ptr, std.DirectorySizeAllocator* allocator)
    {
        for (byte* node = (byte*)((uint*)&_First)[1]; node != (byte*)((uint*)&_Last)[1]; node = tree_next(node, 89))
        {
            directory_size_copy(_Ptr, (DirectorySize*)(node + 16));
            _Ptr = (DirectorySize*)((nint)_Ptr + 72);
        }
        return _Ptr;
    }

    /// <summary>iter_swap: the two records trade their bytes.</summary>
    internal static unsafe void SwapDirectorySizes(DirectorySize* _First, DirectorySize* _Last)
    {
        for (int i = 0; i < 18; i++)
        {
            int value = ((int*)_First)[i];
            ((int*)_First)[i] = ((int*)_Last)[i];
            ((int*)_Last)[i] = value;
        }
    }

    /// <summary>The list's order: folders before files, then names in natural order.</summary>
    internal static unsafe bool FileSorterLess(FileListIndex.FileSorter* comp, InitialFileInfo* left, InitialFileInfo* right)
    {
        bool folder = IsDirectory((FileAttributes*)((nint)left + 28));
        if (folder != IsDirectory((FileAttributes*)((nint)right + 28)))
            return folder;
        return FileNameLess((FileName*)left, (FileName*)right);
    }

    /// <summary>
    /// The sorted index's construction arguments: its key (the record itself) and its FileSorter,
    /// neither of which owns anything to release.
    /// </summary>
    internal static unsafe void DestroySortedIndexArgs(boost.tuples.SortedIndexArgsTuple* tuple)
    {
    }

    /// <summary>
    /// erase(i) by the index by name: the node leaves both indices and is freed; the result is the
    /// node after it by name.
    /// </summary>
    internal static unsafe void EraseFromNameIndex(boost.multi_index.detail.NameIndex* index, boost.multi_index.detail.NameIndexIterator* result, boost.multi_index.detail.NameIndexIterator i)
    {
        byte* list = (byte*)index - 12, header = pointer_at(list + 4), node = pointer_at(&i);
        *(int*)result = (int)(link_next(node + index_by_name) - index_by_name);
        link_erase(node + index_by_name, header + index_by_name);
        link_erase(node + index_sorted, header + index_sorted);
        initial_file_info_destroy((InitialFileInfo*)node);
        delete(node);
        (*(int*)(list + 176))--;
    }

    /// <summary>clear(): every node is freed and both indices' header links point at themselves.</summary>
    internal static unsafe void ClearFileIndexNodes(boost.multi_index.FileIndexContainer* list)
    {
        byte* header = pointer_at((byte*)list + 4);
        delete_index_nodes(link_parent(header + index_by_name));
        foreach (int offset in new[] { index_by_name, index_sorted })
        {
            int* links = (int*)(header + offset);
            links[0] = 0;
            links[1] = links[2] = (int)links;
        }
        *(int*)((nint)list + 176) = 0;
    }

    /// <summary>find(name) in the index by name: the node, or the header (end) when none has it.</summary>
    internal static unsafe void FindInNameIndex(boost.multi_index.detail.NameIndex* index, boost.multi_index.detail.NameIndexIterator* result, FileName* name)
    {
        byte* header = pointer_at((byte*)index - 12 + 4), root = link_parent(header + index_by_name);
        *(int*)result = (int)FindFileNameInsertPoint(root == null ? null : (boost.multi_index.detail.NameIndexNode*)(root - index_by_name), (boost.multi_index.detail.NameIndexNode*)header, null, name, null);
    }

    /// <summary>
    /// std::set&lt;FileName&gt;::insert. The set: +0 itself (what its iterators name as their
    /// container), +24 the head node, +28 the count. A node: +0 left, +4 parent, +8 right, the name
    /// at +12, +44 colour, +45 set on the head only; the head's left is the first node, its parent
    /// the root, its right the last. The tree is kept in order (FileNameLess), not rebalanced.
    /// </summary>
    internal static unsafe void InsertIntoFileSet(std.FileSet* set, FileName* name) => tree_insert((byte*)set, 32, (byte*)name, (l, r) => FileNameLess((FileName*)l, (FileName*)r), copy_wstring, destroy_wstring);

    /// <summary>++ on a set iterator (+0 the set, +4 the node): the next node in order.</summary>
    internal static unsafe void IncrementFileSetIterator(std.FileSet.const_iterator* iterator)
    {
        byte* node = node_link((byte*)iterator, 4);
        if (node[45] != 0)
            _invalid_parameter_noinfo();
        byte* next = node_link(node, 8);
        if (next[45] == 0)
            while (node_link(next, 0)[45] == 0)
                next = node_link(next, 0);
        else
            while ((next = node_link(node, 4))[45] == 0 && node == node_link(next, 8))
                node = next;
        *(uint*)((byte*)iterator + 4) = (uint)next;
    }

    internal static unsafe void IncrementFileSetConstIterator(std.FileSet.const_iterator* iterator) => IncrementFileSetIterator(iterator);

    private static unsafe byte* node_link(byte* node, int offset) => (byte*)*(uint*)(node + offset);

    private static unsafe void set_node_links(byte* node, byte* left, byte* parent, byte* right)
    {
        *(uint*)node = (uint)left;
        *(uint*)(node + 4) = (uint)parent;
        *(uint*)(node + 8) = (uint)right;
    }

    /// <summary>An empty set of names: its head node alone.</summary>
    internal static unsafe void file_set_init(std.FileSet* set)
    {
        byte* head = (byte*)@new(48);
        set_node_links(head, head, head, head);
        head[44] = head[45] = 1;
        *(uint*)set = (uint)set;
        *(uint*)((byte*)set + 24) = (uint)head;
        *(int*)((byte*)set + 28) = 0;
    }

    internal static unsafe bool file_set_contains(std.FileSet* set, FileName* name)
    {
        for (byte* node = node_link(node_link((byte*)set, 24), 4); node[45] == 0; )
        {
            bool less = FileNameLess(name, (FileName*)(node + 12));
            if (!less && !FileNameLess((FileName*)(node + 12), name))
                return true;
            node = node_link(node, less ? 0 : 8);
        }
        return false;
    }

    internal static unsafe void file_set_clear(std.FileSet* set)
    {
        byte* head = node_link((byte*)set, 24);
        DestroyFileTree(set, (std.FileNameTree._Node*)node_link(head, 4));
        set_node_links(head, head, head, head);
        *(int*)((byte*)set + 28) = 0;
    }

    internal static unsafe void file_set_free(std.FileSet* set)
    {
        file_set_clear(set);
        delete(node_link((byte*)set, 24));
    }

    internal static unsafe void CopyConstructBitmapWithChecksum(ListIconsCache.BitmapWithChecksum* _Ptr, ListIconsCache.BitmapWithChecksum* _Val)
    {
        CloneHandle((boost._bi.anj*)_Ptr, (boost._bi.anj*)_Val);
        *(uint*)((nint)_Ptr + 4) = *(uint*)((nint)_Val + 4);
    }

    /// <summary>The cache's rule: one bitmap for each image of the collection, at the same index.</summary>
    internal static unsafe void CheckIconCacheInvariant(ListIconsCache* cache)
    {
        uint bitmaps = (uint)(*(int*)((nint)cache + 16) - *(int*)((nint)cache + 12)) / 8u;
        if (bitmaps != (uint)GetIconImages((ImageCollectionHolder*)((nint)cache + 24)).Count)
            throw new InvalidOperationException();
    }

    /// <summary>Empties the cache's bitmaps: each entry's GCHandle is freed; the storage stays.</summary>
    internal static unsafe void FreeCachedBitmaps(std.CachedBitmapVector* bitmaps)
    {
        uint first = *(uint*)((byte*)bitmaps + 12), last = *(uint*)((byte*)bitmaps + 16);
        for (uint entry = first; entry != last; entry += 8)
            if (*(int*)entry != 0)
                ((GCHandle)new IntPtr(*(int*)entry)).Free();
        *(uint*)((byte*)bitmaps + 16) = first;
    }

    /// <summary>The range is a deque of pointers, laid out as the deque of ints.</summary>
    internal static unsafe void InsertPointerDequeRange(std.PointerDeque* range, std.PointerDequeIterator _Where, std.PointerDequeIterator _First, std.PointerDequeIterator _Last, std.input_iterator_tag tag)
    {
        InsertDequeRange((std.IntDeque*)range, *(std.IntDequeIterator*)&_Where, *(std.IntDequeIterator*)&_First, *(std.IntDequeIterator*)&_Last, tag);
    }

    /// <summary>~thread(): detaches; the thread runs on, unreferenced.</summary>
    internal static unsafe void DetachBoostThread(boost.thread* thread)
    {
        int handle = *(int*)thread;
        if (handle != 0)
        {
            ((GCHandle)new IntPtr(handle)).Free();
            *(int*)thread = 0;
        }
    }
}
