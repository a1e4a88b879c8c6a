internal partial class Module1
{
    /// <summary>
    /// Builds a cursor from a slice whose start offset is at byte 24 and length at byte 28; the
    /// cursor gets the slice's owner word and the end position, start plus length, not the start.
    /// Example: offset 5 and length 3 give a cursor at position 8.
    /// </summary>
    internal static unsafe global::std.SliceCursor* CreateSlice(global::std.SliceRange* a, global::std.SliceCursor* b)
    {
        uint _Offset = (uint)(*(int*)((byte*)a + 24));
        uint _End = (uint)(*(int*)((byte*)a + 28)) + _Offset;
        *(int*)b = 0;
        // The end is computed in unsigned 32-bit math, so a length that wraps past 2^32 leaves the
        // end below the offset, and that case goes to _invalid_parameter_noinfo; the owner word is
        // zeroed beforehand so the cursor stays blank during the check.
        if (_Offset > _End)
            _invalid_parameter_noinfo();
        *(int*)b = *(int*)a;
        *(int*)((byte*)b + 4) = (int)_End;
        return b;
    }

    /// <summary>
    /// Forwards to InsertSliceRange with a default input_iterator_tag; the tag carries no data and
    /// only selects which overload is called.
    /// </summary>
    internal static unsafe void AssignRange(global::std.SliceRange* a, global::std.SliceCursor _Where, global::std.SliceCursor _First, global::std.SliceCursor _Last) { global::std.input_iterator_tag _Itag = default(global::std.input_iterator_tag); InsertSliceRange(a, _Where, _First, _Last, _Itag); }

    /// <summary>
    /// Checks that both cursors share one non-null owner word at offset 0, then returns true when
    /// their positions at offset 4 differ, so a true result means the cursors point to different
    /// places.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSameNode(global::std.SliceCursor* a, global::std.SliceCursor* _Right)
    {
        uint _Owner = (uint)(*(int*)a);
        if (_Owner == 0u || (int)_Owner != *(int*)_Right)
            _invalid_parameter_noinfo();
        return *(int*)((byte*)a + 4) != *(int*)((byte*)_Right + 4);
    }

    /// <summary>
    /// Same forwarding pattern as AssignRange, but passes a forward_iterator_tag to InsertBlocks.
    /// </summary>
    internal static unsafe void InsertRangeAt(global::std.PrefixImageVector* a, global::std.BlockPosition _Where, global::std.BlockCursor _First, global::std.BlockCursor _Last) { global::std.forward_iterator_tag _Itag = default(global::std.forward_iterator_tag); InsertBlocks(a, _Where, _First, _Last, _Itag); }

    /// <summary>
    /// Reverses the 8-byte entries in [First, Last) in place by swapping from both ends toward the
    /// middle; only the local pointer copies move, and the vector argument is never read. Example:
    /// with A B C, Last steps back to C and A swaps with C, then both pointers reach B and the loop
    /// stops.
    /// </summary>
    internal static unsafe void DestroyRange(global::std.PrefixImageVector* a, global::BlockEntry* _First, global::BlockEntry* _Last)
    {
        if (_First != _Last)
        {
            do
            {
                // Last is exclusive, so it steps back before each swap; the break right after
                // catches an odd count, where both pointers meet on the middle entry.
                _Last = (global::BlockEntry*)((byte*)_Last - 8);
                if (_First == _Last)
                    break;
                SwapBlocks(_First, _Last);
                _First = (global::BlockEntry*)((byte*)_First + 8);
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// Hands the allocator stored 8 bytes into the vector to UninitializedMoveBlocks, which moves
    /// [First, Last) into raw storage starting at Ptr; its result is returned unchanged.
    /// </summary>
    internal static unsafe global::BlockEntry* LowerBoundFor(global::std.PrefixImageVector* a, global::std.BlockCursor _First, global::std.BlockCursor _Last, global::BlockEntry* _Ptr) => UninitializedMoveBlocks(_First, _Last, _Ptr, (global::std.BlockAllocator*)((byte*)a + 8));

    /// <summary>
    /// Compares only the positions at offset 4 and returns true when they differ; unlike IsSameNode
    /// it does no owner check.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsDifferentEnd(global::std.BlockEndCursor* a, global::std.BlockEndCursor* _Right) => *(int*)((byte*)a + 4) != *(int*)((byte*)_Right + 4);

    /// <summary>
    /// Copy-assigns one block vector to another; first, last and capacity-end pointers sit at
    /// offsets 12, 16 and 20, and each entry is 8 bytes. The new size either fits in the current
    /// size, fits in capacity, or needs a fresh buffer. Self-assignment does nothing, and a is
    /// returned for chaining.
    /// </summary>
    internal static unsafe global::std.PrefixImageVector* CopyFromVector(global::std.PrefixImageVector* a, global::std.PrefixImageVector* _Right)
    {
        if (a != _Right)
        {
            global::BlockEntry* _Right_last = (global::BlockEntry*)*(uint*)((byte*)_Right + 16);
            global::BlockEntry* _Right_first = (global::BlockEntry*)*(uint*)((byte*)_Right + 12);
            // Size in entries is the byte span shifted right by 3. Example: first at 0x1000 and
            // last at 0x1018 give 3 entries.
            int _Newsize = (int)((byte*)_Right_last - (byte*)_Right_first) >> 3;
            if (_Newsize == 0)
                TidyBlocks(a);
            else
            {
                global::BlockEntry* _Mylast = (global::BlockEntry*)*(uint*)((byte*)a + 16);
                global::BlockEntry* _Myfirst = (global::BlockEntry*)*(uint*)((byte*)a + 12);
                int _Mysize = (int)((byte*)_Mylast - (byte*)_Myfirst) >> 3;
                // Shrinking or equal size overwrites the leading entries, destroys the surplus
                // tail and moves last back. Example: 3 new over 5 old copies 3, destroys entries 3
                // and 4, and sets last to first plus 24 bytes.
                if ((uint)_Newsize <= (uint)_Mysize)
                {
                    global::BlockEntry* _Copied = CopyBlocks(_Right_first, _Right_last, _Myfirst);
                    DestroyBlocks(a, _Copied, (global::BlockEntry*)*(uint*)((byte*)a + 16));
                    *(uint*)((byte*)a + 16) = *(uint*)((byte*)a + 12) + (uint)_Newsize * 8u;
                }
                else
                {
                    // Capacity comes from the end-of-storage pointer at offset 20 and counts as 0
                    // when no buffer exists yet.
                    int _Capacity = _Myfirst == null ? 0 : (int)((byte*)*(uint*)((byte*)a + 20) - (byte*)_Myfirst) >> 3;
                    if ((uint)_Newsize <= (uint)_Capacity)
                    {
                        global::BlockEntry* _Source = (global::BlockEntry*)*(uint*)((byte*)_Right + 12);
                        // Mid splits the source at the current size: the first Mysize entries are
                        // assigned over live ones and the rest are constructed into the space
                        // after the old last. Example: size 2, new size 5, capacity 8 assigns 2
                        // and constructs 3.
                        global::BlockEntry* _Mid = (global::BlockEntry*)((byte*)_Source + (uint)_Mysize * 8u);
                        CopyBlocks(_Source, _Mid, _Myfirst);
                        *(uint*)((byte*)a + 16) = (uint)UninitializedCopyBlocks(a, _Mid, (global::BlockEntry*)*(uint*)((byte*)_Right + 16), (global::BlockEntry*)*(uint*)((byte*)a + 16));
                    }
                    else
                    {
                        // Without enough capacity, the old entries are destroyed and the buffer
                        // freed before a new buffer sized to the source is requested, so the old
                        // contents are gone even if that request throws.
                        if (_Myfirst != null)
                        {
                            DestroyBlocks(a, _Myfirst, _Mylast);
                            delete(*(uint*)((byte*)a + 12));
                        }
                        uint _Count = (uint)((int)((byte*)*(uint*)((byte*)_Right + 16) - (byte*)*(uint*)((byte*)_Right + 12)) >> 3);
                        // Last is set to the end of the constructed copies only when AllocateDeque
                        // reports success.
                        if (AllocateDeque(a, _Count))
                            *(uint*)((byte*)a + 16) = (uint)UninitializedCopyBlocks(a, (global::BlockEntry*)*(uint*)((byte*)_Right + 12), (global::BlockEntry*)*(uint*)((byte*)_Right + 16), (global::BlockEntry*)*(uint*)((byte*)a + 12));
                    }
                }
            }
        }

        return a;
    }

    /// <summary>
    /// Same rule as IsSameNode for server path cursors: both must share a non-null owner word, and
    /// the result is true when the positions differ.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSameCursor(global::std.ServerPathRange.Cursor* a, global::std.ServerPathRange.Cursor* _Right)
    {
        uint _Owner = (uint)(*(int*)a);
        if (_Owner == 0u || (int)_Owner != *(int*)_Right)
            _invalid_parameter_noinfo();
        return *(int*)((byte*)a + 4) != *(int*)((byte*)_Right + 4);
    }

    /// <summary>
    /// Frees the buffer whose address is stored at offset 0 of the holder; the holder slot itself
    /// keeps its old value.
    /// </summary>
    internal static unsafe void ReleaseBuffer(global::std.ProxyHolder* a) => delete(*(uint*)a);

    internal static unsafe global::std.ProxyHolder* AllocateControlBlock(global::std.ProxyHolder* a, global::std.ServerPathAllocator* _Al)
    {
        void* _Ptr = @new(4u);
        global::std._Aux_cont* _Result = null;
        bool __finished = false;
        try
        {
            if (_Ptr != null)
            {
                *(uint*)_Ptr = (uint)a;
                _Result = (global::std._Aux_cont*)_Ptr;
            }

            __finished = true;
        }
        finally
        {
            if (!__finished)
                delete(_Ptr, _Ptr);
        }

        *(uint*)a = (uint)_Result;
        return a;
    }

    /// <summary>
    /// Frees the node with delete; the count argument is ignored.
    /// </summary>
    internal static unsafe void DeallocateNode(global::std.NodeAllocator* a, global::std.NodeList._Node* _Ptr, uint __unnamed001) => delete(_Ptr);

    /// <summary>
    /// Despite the name, returns true when the positions at offset 4 differ, and does no owner
    /// check.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreEndsEqual(global::std.ServerPathRange.EndCursor* a, global::std.ServerPathRange.EndCursor* _Right) => *(int*)((byte*)a + 4) != *(int*)((byte*)_Right + 4);

    /// <summary>
    /// Returns the address 8 bytes past the node pointer held at offset 4 of the cursor, where the
    /// element follows the node's first 8 bytes.
    /// </summary>
    internal static unsafe AbsoluteServerPath* GetSentinel(global::std.ServerPathRange.EndCursor* a) => (AbsoluteServerPath*)((byte*)*(uint*)((byte*)a + 4) + 8);

    /// <summary>
    /// Forwards to InsertServerPaths with a default forward_iterator_tag.
    /// </summary>
    internal static unsafe void EraseRange(global::std.ServerPathDeque* a, global::std.ServerPathPosition _Where, global::std.ServerPathRange.Cursor _First, global::std.ServerPathRange.Cursor _Last) { global::std.forward_iterator_tag _Itag = default(global::std.forward_iterator_tag); InsertServerPaths(a, _Where, _First, _Last, _Itag); }

    /// <summary>
    /// Orders pivot candidates in a range of 60-byte server paths with Pred; Last is itself an
    /// element here, since it is passed to MedianOfThree. Up to 40 elements use one median of three
    /// over First, Mid and Last; above that, three spread-out triples are ordered and then their
    /// middles, a median of nine.
    /// </summary>
    internal static unsafe void MergeSortRange(global::AbsoluteServerPath* _First, global::AbsoluteServerPath* _Mid, global::AbsoluteServerPath* _Last, global::ServerPathLess _Pred)
    {
        int _Count;
        AbsoluteServerPath* _Mid12;
        int _Incr3, _Incr;
        uint _Factor;
        _Count = (int)(((byte*)_Last - (byte*)_First) / 60);
        if (40 < _Count)
        {
            // Example: 41 elements give Factor (41+1)/8 = 5, so Incr spans 5 elements (300 bytes)
            // and Incr3 spans 10 (600 bytes); the triples are First, +5, +10; Mid-5, Mid, Mid+5;
            // Last-10, Last-5, Last; then First+5, Mid, Last-5.
            _Factor = (uint)((_Count + 1) / 8);
            _Incr3 = (int)_Factor * 120;
            _Incr = (int)_Factor * 60;
            MedianOfThree(_First, (AbsoluteServerPath*)((byte*)_First + _Incr), (AbsoluteServerPath*)((byte*)_First + _Incr3), _Pred);
            MedianOfThree((AbsoluteServerPath*)((byte*)_Mid - _Incr), _Mid, (AbsoluteServerPath*)((byte*)_Mid + _Incr), _Pred);
            _Mid12 = (AbsoluteServerPath*)((byte*)_Last - _Incr);
            MedianOfThree((AbsoluteServerPath*)((byte*)_Last - _Incr3), _Mid12, _Last, _Pred);
            MedianOfThree((AbsoluteServerPath*)((byte*)_First + _Incr), _Mid, _Mid12, _Pred);
        }
        else
            MedianOfThree(_First, _Mid, _Last, _Pred);
    }

    /// <summary>
    /// Calls PopHeap on [First, Last) of 60-byte elements, shrinking Last by one element after each
    /// call until one element remains. Example: 4 elements run PopHeap on sizes 4, 3 and 2. Pred is
    /// copied for each call.
    /// </summary>
    internal static unsafe void IntrosortLoop(global::AbsoluteServerPath* _First, global::AbsoluteServerPath* _Last, global::ServerPathLess _Pred)
    {
        // The byte span is kept separately and reduced by 60 each pass, and the size is recomputed
        // from it by division rather than by decrementing a counter.
        long _Bytes = (byte*)_Last - (byte*)_First;
        int _Size = (int)(_Bytes / 60);
        if (1 < _Size)
        {
            do
            {
                ServerPathLess _My_pred = _Pred;
                if (1 < _Size)
                    PopHeap(_First, _Last, _My_pred, 0);
                _Last = (AbsoluteServerPath*)((byte*)_Last - 60);
                _Bytes -= 60;
                _Size = (int)(_Bytes / 60);
            }
            while (1 < _Size);
        }
    }

    /// <summary>
    /// Reverses [First, Last) of 60-byte server paths in place by swapping outer pairs inward,
    /// stepping the same way as DestroyRange; the deque argument is not read.
    /// </summary>
    internal static unsafe void ReverseRange(global::std.ServerPathDeque* a, global::AbsoluteServerPath* _First, global::AbsoluteServerPath* _Last)
    {
        if (_First != _Last)
        {
            do
            {
                _Last = (AbsoluteServerPath*)((byte*)_Last - 60);
                if (_First == _Last)
                    break;
                SwapServerPaths(_First, _Last);
                _First = (AbsoluteServerPath*)((byte*)_First + 60);
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// Copies [First, Last) into raw storage at Ptr with UninitializedCopyServerPaths, using the
    /// allocator 8 bytes into the deque, and returns its result.
    /// </summary>
    internal static unsafe global::AbsoluteServerPath* LowerBoundOf(global::std.ServerPathDeque* a, global::std.ServerPathRange.Cursor _First, global::std.ServerPathRange.Cursor _Last, global::AbsoluteServerPath* _Ptr) => UninitializedCopyServerPaths(_First, _Last, _Ptr, (global::std.ServerPathAllocator*)((byte*)a + 8));

    internal static unsafe void ClearTree(global::boost.FinderHolder* a) => DestroyFinder((global::boost.FinderStorage*)a);

    /// <summary>
    /// Assigns b to a by treating both holders as SplitIterator objects, then returns a for
    /// chaining.
    /// </summary>
    internal static unsafe global::boost.FinderHolder* CopyAssignOperator(global::boost.FinderHolder* a, global::boost.FinderHolder* b)
    {
        AssignSplitIterator((global::boost.algorithm.SplitIterator*)a, (global::boost.algorithm.SplitIterator*)b);
        return a;
    }

    /// <summary>
    /// Passes the function buffer, a and both input iterators to AssignFunctor, then returns a.
    /// </summary>
    internal static unsafe global::boost.FinderFunction* AssignFunction(global::boost.FinderFunction* a, global::boost.detail.function.function_buffer* function_obj_ptr, global::std.InputIter a0, global::std.InputIter a1)
    {
        AssignFunctor((global::boost.algorithm.detail.FunctionBuffer*)function_obj_ptr, a, a0, a1);
        return a;
    }

    /// <summary>
    /// An iterator counts as exhausted when its word at offset 0 is zero or its byte at 64 is set;
    /// two exhausted iterators are equal and an exhausted one never equals a live one. Live
    /// iterators are equal only if the finder functions at 32 and both cursors at 48 and 56 match,
    /// checked in that order with short-circuiting.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AreEquivalent(global::boost.algorithm.SplitIterator* a, global::boost.algorithm.SplitIterator* Other)
    {
        bool _Left_empty = *(int*)a == 0 || *((byte*)a + 64) != 0;
        bool _Right_empty = *(int*)Other == 0 || *((byte*)Other + 64) != 0;
        if (_Left_empty)
            return _Right_empty;
        if (_Right_empty)
            return false;
        return AreFunctionsEqual((global::boost.FinderFunction*)((byte*)a + 32), (global::boost.FinderFunction*)((byte*)Other + 32))
            && AreCursorsEqual((global::std.IterCursor*)((byte*)a + 48), (global::std.IterCursor*)((byte*)Other + 48))
            && AreCursorsEqual((global::std.IterCursor*)((byte*)a + 56), (global::std.IterCursor*)((byte*)Other + 56));
    }

    /// <summary>
    /// ChangedFiles holds a file vector at offset 0, another at 32 and a file set at 64; these
    /// three accessors return those addresses retyped without copying anything.
    /// </summary>
    internal static unsafe global::std.FileNameVector* AsFileList(global::ChangedFiles* a) => (global::std.FileNameVector*)a;

    internal static unsafe global::std.FileNameSet* GetSecondaryList(global::ChangedFiles* a) => (global::std.FileNameSet*)((byte*)a + 64);

    internal static unsafe global::std.FileNameVector* GetPrimaryList(global::ChangedFiles* a) => (global::std.FileNameVector*)((byte*)a + 32);

    /// <summary>
    /// Orders two find records by the file names stored 40 bytes into each, using FileNameLess; the
    /// comparer object is not read.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CompareByName(global::CompareFindFileData* a, global::FindFileData* lhs, global::FindFileData* rhs) => FileNameLess((FileName*)((byte*)lhs + 40), (FileName*)((byte*)rhs + 40));

    /// <summary>
    /// Initialises the entry vector at the start of DirectoryContents and returns the same pointer.
    /// </summary>
    internal static unsafe global::DirectoryContents* ClearContents(global::DirectoryContents* a)
    {
        ConstructEntryVector((global::std.FindRangeHolder*)a);
        return a;
    }

    /// <summary>
    /// Same, but ConstructEntryVector also receives contents as its source.
    /// </summary>
    internal static unsafe global::DirectoryContents* ClearContents(global::DirectoryContents* a, global::std.FindRangeHolder* contents)
    {
        ConstructEntryVector((global::std.FindRangeHolder*)a, contents);
        return a;
    }

    /// <summary>
    /// Prepares a fresh buffer for 104-byte find records. First, last and end at 12, 16 and 20 are
    /// zeroed first, so the holder is empty when the capacity is 0 or the length check throws. On
    /// success first and last both point at the new buffer and end lies Capacity records later.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocateEntries(global::std.FindRangeHolder* a, uint _Capacity)
    {
        *(int*)((byte*)a + 12) = 0;
        *(int*)((byte*)a + 16) = 0;
        *(int*)((byte*)a + 20) = 0;
        if (_Capacity == 0)
            return false;
        // 41297762 × 104 = 4,294,967,248, just below 2^32, so a larger count would overflow the
        // 32-bit byte size computed below.
        if (41297762 < _Capacity)
            ThrowEntriesTooLong();
        FindFileData* _Result = AllocateFindData((global::std.FindFileAllocator*)((byte*)a + 8), _Capacity);
        *(uint*)((byte*)a + 12) = (uint)_Result;
        *(uint*)((byte*)a + 16) = (uint)_Result;
        *(uint*)((byte*)a + 20) = (uint)_Result + _Capacity * 104u;
        return true;
    }

    /// <summary>
    /// Copy-constructs one find record into storage at Ptr when Ptr is non-null; if
    /// CopyConstructFindData does not complete, the finally block calls the two-argument delete on
    /// that same address.
    /// </summary>
    internal static unsafe void ConstructEntry(global::std.FindFileAllocator* a, global::FindFileData* _Ptr, global::FindFileData* _Val)
    {
        void* __previous = _Ptr;
        bool __finished = false;
        try
        {
            if (_Ptr != null)
                CopyConstructFindData(_Ptr, _Val);
            __finished = true;
        }
        finally
        {
            if (!__finished)
                delete(__previous, __previous);
        }
    }

    /// <summary>
    /// Deletes the path's mount-point reparse point, of the tag that IsMountPointData accepts.
    /// </summary>
    internal static unsafe void MarkAsDefault(global::AbsolutePath* path) => SetReparseTag(path, 0xA0000003u);

    internal static unsafe void CreateLink(global::AbsolutePath* link, global::AbsolutePath* source)
    {
        CreateJunction(link, source);
    }

    /// <summary>
    /// Destroys the held value only when the engaged flag byte at offset 0 is nonzero; the flag
    /// byte is not written here.
    /// </summary>
    internal static unsafe void ResetOptional(global::boost.OptionalAdjustment* a)
    {
        if (*(byte*)a != 0)
        {
            global::boost.mpl.ObjectTag some = default(global::boost.mpl.ObjectTag);
            DestroyOptionalValue((global::boost.optional_detail.OptionalBase*)a, some);
        }
    }

    /// <summary>
    /// The watcher lives behind a GCHandle whose integer value is stored at offset 244; the handle
    /// is rebuilt from that integer and its Target cast to FileSystemWatcher, so the slot must hold
    /// a live handle to such an object.
    /// </summary>
    internal static unsafe void SetIncludeSubdirectories(global::DirectoryWatcher* a, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool include_subdirectories)
    {
        global::System.Runtime.InteropServices.GCHandle gc_handle = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(int*)((byte*)a + 244));
        ((global::System.IO.FileSystemWatcher)gc_handle.Target).IncludeSubdirectories = include_subdirectories;
    }

    /// <summary>
    /// Copy-assigns one vector of 104-byte find records to another with the same three cases as
    /// CopyFromVector, except surplus or old records are destroyed one by one in loops. Sizes are
    /// byte spans divided by 104. Example: 2 new over 4 old assigns 2, destroys records 2 and 3,
    /// and sets last to first plus 208 bytes.
    /// </summary>
    internal static unsafe global::std.FindRangeHolder* AssignEntries(global::std.FindRangeHolder* a, global::std.FindRangeHolder* _Right)
    {
        if (a != _Right)
        {
            FindFileData* _Right_last = (FindFileData*)*(uint*)((byte*)_Right + 16);
            FindFileData* _Right_first = (FindFileData*)*(uint*)((byte*)_Right + 12);
            int _Newsize = (int)(((byte*)_Right_last - (byte*)_Right_first) / 104);
            if (_Newsize == 0)
                TidyEntries(a);
            else
            {
                FindFileData* _Mylast = (FindFileData*)*(uint*)((byte*)a + 16);
                FindFileData* _Myfirst = (FindFileData*)*(uint*)((byte*)a + 12);
                int _Mysize = (int)(((byte*)_Mylast - (byte*)_Myfirst) / 104);
                if ((uint)_Newsize <= (uint)_Mysize)
                {
                    FindFileData* _Copied = CopyEntries(_Right_first, _Right_last, _Myfirst);
                    FindFileData* _Old_last = (FindFileData*)*(uint*)((byte*)a + 16);
                    for (FindFileData* _Entry = _Copied; _Entry != _Old_last; _Entry = (FindFileData*)((byte*)_Entry + 104))
                        DestroyFindData(_Entry);

                    *(uint*)((byte*)a + 16) = *(uint*)((byte*)a + 12) + (uint)_Newsize * 104u;
                }
                else
                {
                    int _Capacity = _Myfirst == null ? 0 : (int)(((byte*)*(uint*)((byte*)a + 20) - (byte*)_Myfirst) / 104);
                    // Within capacity, the first Mysize records are assigned over live ones and
                    // the remainder is constructed after the old last. Example: size 1, new size
                    // 3, capacity 4 assigns 1 and constructs 2.
                    if ((uint)_Newsize <= (uint)_Capacity)
                    {
                        FindFileData* _Source = (FindFileData*)*(uint*)((byte*)_Right + 12);
                        FindFileData* _Mid = (FindFileData*)((byte*)_Source + (uint)_Mysize * 104u);
                        CopyEntries(_Source, _Mid, _Myfirst);
                        *(uint*)((byte*)a + 16) = (uint)UninitializedCopyEntries(a, _Mid, (FindFileData*)*(uint*)((byte*)_Right + 16), (FindFileData*)*(uint*)((byte*)a + 16));
                    }
                    else
                    {
                        // Old records are destroyed and the buffer freed before AllocateEntries
                        // runs, and AllocateEntries zeroes the pointers first, so a throw there
                        // leaves a with null pointers.
                        if (_Myfirst != null)
                        {
                            for (FindFileData* _Entry = _Myfirst; _Entry != _Mylast; _Entry = (FindFileData*)((byte*)_Entry + 104))
                                DestroyFindData(_Entry);

                            delete(*(uint*)((byte*)a + 12));
                        }
                        uint _Count = (uint)(((byte*)*(uint*)((byte*)_Right + 16) - (byte*)*(uint*)((byte*)_Right + 12)) / 104);
                        if (AllocateEntries(a, _Count))
                            *(uint*)((byte*)a + 16) = (uint)UninitializedCopyEntries(a, (FindFileData*)*(uint*)((byte*)_Right + 12), (FindFileData*)*(uint*)((byte*)_Right + 16), (FindFileData*)*(uint*)((byte*)a + 12));
                    }
                }
            }
        }

        return a;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the integer at offset 0, frees it and zeroes the slot so it no
    /// longer holds the freed handle's value; ReleaseHandle and DisposeHandle below do the same for
    /// their root types.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeHandle(global::WatcherRoot* a) { global::System.Runtime.InteropServices.GCHandle gch = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(int*)a); gch.Free(); *(int*)a = 0; }

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseHandle(global::HandlerRoot* a) { global::System.Runtime.InteropServices.GCHandle gch = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(int*)a); gch.Free(); *(int*)a = 0; }

    /// <summary>
    /// Reads the FileSystemWatcher behind the GCHandle stored at offset 0 without freeing the
    /// handle.
    /// </summary>
    internal static unsafe global::System.IO.FileSystemWatcher GetWatcher(global::msclr.WatcherReference* a) { global::System.Runtime.InteropServices.GCHandle gch = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(int*)a); return (global::System.IO.FileSystemWatcher)gch.Target; }

    /// <summary>
    /// When the engaged byte is set, destroys the event info stored 4 bytes in and clears the byte,
    /// so a second call does nothing.
    /// </summary>
    internal static unsafe void DisposeEventInfo(global::boost.OptionalEventInfo* a)
    {
        if (*(byte*)a != 0)
        {
            DestroyEventInfo((global::DirectoryWatcher.EventFileInfo*)((byte*)a + 4));
            *(sbyte*)a = 0;
        }
    }

    internal static unsafe void ReleaseNodeBuffer(global::boost.multi_index.detail.NodeBuffer* a) => delete(*(uint*)a);

    [global::System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void DisposeHandle(global::ExceptionRoot* a) { global::System.Runtime.InteropServices.GCHandle gch = (global::System.Runtime.InteropServices.GCHandle)new global::System.IntPtr(*(int*)a); gch.Free(); *(int*)a = 0; }

    /// <summary>
    /// Offsets x by 9 bytes for SwapHeaders, which subtracts those 9 bytes again, so the exchange
    /// runs between x and y themselves.
    /// </summary>
    internal static unsafe void LinkHeaderNodes(global::boost.multi_index.FileIndex* x, global::boost.multi_index.FileIndex* y) => SwapHeaders((global::boost.multi_index.detail.IndexHeader*)((byte*)x + 9), y);

    /// <summary>
    /// Exchanges the 32-bit words at offsets 4 and 16 of the two containers; each exchange is
    /// skipped when both addresses are equal, so swapping a container with itself changes nothing.
    /// </summary>
    internal static unsafe void SwapHeaders(global::boost.multi_index.detail.IndexHeader* a, global::boost.multi_index.FileIndex* x)
    {
        byte* _Other = a != null ? (byte*)a - 9 : null;
        uint* _Root_x = (uint*)((byte*)x + 4);
        uint* _Root_other = (uint*)(_Other + 4);
        if (_Root_other != _Root_x)
        {
            uint std___swap_tmp___ = *_Root_other;
            *_Root_other = *_Root_x;
            *_Root_x = std___swap_tmp___;
        }

        uint* _Count_x = (uint*)((byte*)x + 16);
        uint* _Count_other = (uint*)(_Other + 16);
        if (_Count_other != _Count_x)
        {
            uint _Temp = *_Count_other;
            *_Count_other = *_Count_x;
            *_Count_x = _Temp;
        }
    }

    /// <summary>
    /// Finds the node whose file name is equivalent to x in a binary tree rooted at top, with y as
    /// the result on a miss. Each node not less than x becomes the candidate and the search turns
    /// left, otherwise right. Links at offsets 72 and 76 point 68 bytes into the child node, so 68
    /// is subtracted to reach the node.
    /// </summary>
    internal static unsafe global::boost.multi_index.detail.NameNode* FindLowerBoundNode(global::boost.multi_index.detail.NameNode* top, global::boost.multi_index.detail.NameNode* y, global::boost.multi_index.NameKey* key, global::FileName* x, global::std.NameComparer* comp)
    {
        global::boost.multi_index.detail.NameNode* py = y;
        if (top != null)
        {
            do
            {
                if (!FileNameLess((FileName*)top, x))
                {
                    y = top;
                    global::boost.multi_index.detail.IndexLink* left = (global::boost.multi_index.detail.IndexLink*)*(uint*)((byte*)top + 72);
                    if (left == null)
                        break;
                    top = (global::boost.multi_index.detail.NameNode*)((byte*)left - 68);
                }
                else
                {
                    global::boost.multi_index.detail.IndexLink* right = (global::boost.multi_index.detail.IndexLink*)*(uint*)((byte*)top + 76);
                    if (right == null)
                        break;
                    top = (global::boost.multi_index.detail.NameNode*)((byte*)right - 68);
                }
            }
            while (top != null);
            // After the descent y is the first node not less than x; it matches only if x is also
            // not less than it. Example: names B, D, F and x = C end with y = D, and since C < D
            // the original y is returned.
            if (y != py && !FileNameLess(x, (FileName*)y))
                return y;
        }

        return py;
    }

    /// <summary>
    /// Same search as FindLowerBoundNode for entry nodes, whose names sit 28 bytes in, whose left
    /// and right links are at 60 and 64, and whose links point 56 bytes into the child node.
    /// </summary>
    internal static unsafe global::boost.multi_index.detail.EntryNode* FindLowerBoundEntry(global::boost.multi_index.detail.EntryNode* top, global::boost.multi_index.detail.EntryNode* y, global::boost.multi_index.EntryKey* key, global::FileName* x, global::std.NameComparer* comp)
    {
        global::boost.multi_index.detail.EntryNode* py = y;
        if (top != null)
        {
            do
            {
                if (!FileNameLess((FileName*)((byte*)top + 28), x))
                {
                    y = top;
                    global::boost.multi_index.detail.IndexLink* left = (global::boost.multi_index.detail.IndexLink*)*(uint*)((byte*)top + 60);
                    if (left == null)
                        break;
                    top = (global::boost.multi_index.detail.EntryNode*)((byte*)left - 56);
                }
                else
                {
                    global::boost.multi_index.detail.IndexLink* right = (global::boost.multi_index.detail.IndexLink*)*(uint*)((byte*)top + 64);
                    if (right == null)
                        break;
                    top = (global::boost.multi_index.detail.EntryNode*)((byte*)right - 56);
                }
            }
            while (top != null);
            if (y != py && !FileNameLess(x, (FileName*)((byte*)y + 28)))
                return y;
        }

        return py;
    }

    /// <summary>
    /// Returns the CRT's pointer from _localtime64, which refers to CRT-owned storage that a later
    /// call can overwrite, so callers should copy the tm before calling again.
    /// </summary>
    internal static unsafe global::tm* ConvertToLocalTime2(long* _Time) => global::Module1._localtime64(_Time);

    /// <summary>
    /// Same as ConvertToLocalTime2 but through _gmtime64, with the same shared-storage rule for the
    /// returned tm.
    /// </summary>
    internal static unsafe global::tm* ConvertToUniversalTime(long* _Time) => global::Module1._gmtime64(_Time);

    /// <summary>
    /// Picks a display color from attribute bits with the first match winning: bit 2 gives
    /// GrayText, else bit 16384 gives Green, else bit 2048 gives Blue, otherwise WindowText.
    /// Example: bits 2 and 2048 both set give GrayText.
    /// </summary>
    internal static unsafe global::System.Drawing.Color file_color(global::FileAttributes* attributes)
    {
        System.Drawing.Color result = System.Drawing.SystemColors.WindowText;
        if (HasAttribute(attributes, 2u))
        {
            result = System.Drawing.SystemColors.GrayText;
        }
        else
            if (HasAttribute(attributes, 16384u))
        {
            result = System.Drawing.Color.Green;
        }
        else
            if (HasAttribute(attributes, 2048u))
            result = System.Drawing.Color.Blue;
        return result;
    }

    internal static System.Drawing.Color default_file_color() => System.Drawing.SystemColors.WindowText;

    /// <summary>
    /// When DoesNotStartWithBackslash accepts the path, the result is the compressed size rounded
    /// by file_size_rounded_to_cluster to the cluster size; otherwise pure_file_size is returned as
    /// is. Both sizes pass through signed 64-bit casts on the way.
    /// </summary>
    internal static unsafe ulong on_disk_file_size(AbsolutePath* @file, ulong pure_file_size, ulong cluster_size)
    {
        return DoesNotStartWithBackslash(@file) ? (ulong)file_size_rounded_to_cluster((long)compressed_file_size(@file, pure_file_size), (long)cluster_size) : pure_file_size;
    }

    /// <summary>
    /// Compares only with Path.DirectorySeparatorChar, so Path.AltDirectorySeparatorChar does not
    /// count as a separator here.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool is_directory_separator([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U2)] char c) => c == System.IO.Path.DirectorySeparatorChar;

    internal static unsafe void ClearBuffer(global::boost.BufferOwner* a) => ClearBufferStorage((global::boost.BufferStorage*)a);

    internal static unsafe void FreeStorage(global::std.StoragePointer* a) => delete(*(uint*)a);

    /// <summary>
    /// Builds an iterator at the first element, copying the vector's owner word and the first
    /// pointer from offset 12, after checking that first does not lie past last at offset 16.
    /// </summary>
    internal static unsafe global::std.RelativePathIterator* CreateBeginIterator(global::std.RelativePathVector* a, global::std.RelativePathIterator* b)
    {
        RelativePath* _Ptr = (RelativePath*)*(uint*)((byte*)a + 12);
        *(int*)b = 0;
        if (_Ptr > (RelativePath*)*(uint*)((byte*)a + 16))
            _invalid_parameter_noinfo();
        *(int*)b = *(int*)a;
        *(uint*)((byte*)b + 4) = (uint)_Ptr;
        return b;
    }

    /// <summary>
    /// Builds the end iterator the same way from the last pointer at offset 16, with the same order
    /// check between first and last.
    /// </summary>
    internal static unsafe global::std.RelativePathIterator* CreateEndIterator(global::std.RelativePathVector* a, global::std.RelativePathIterator* b)
    {
        RelativePath* _Ptr = (RelativePath*)*(uint*)((byte*)a + 16);
        *(int*)b = 0;
        if ((RelativePath*)*(uint*)((byte*)a + 12) > _Ptr)
            _invalid_parameter_noinfo();
        *(int*)b = *(int*)a;
        *(uint*)((byte*)b + 4) = (uint)_Ptr;
        return b;
    }

    /// <summary>
    /// Same scheme as AllocateEntries for 24-byte relative paths; 178956970 × 24 = 4,294,967,280,
    /// just below 2^32, which bounds the byte size of the buffer.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocateRelativePaths(global::std.RelativePathVector* a, uint _Capacity)
    {
        *(int*)((byte*)a + 12) = 0;
        *(int*)((byte*)a + 16) = 0;
        *(int*)((byte*)a + 20) = 0;
        if (_Capacity == 0)
            return false;
        if (178956970 < _Capacity)
            ThrowPathsTooLong();
        RelativePath* _Result = AllocateRelativePathBuffer((global::std.RelativePathAllocator*)((byte*)a + 8), _Capacity);
        *(uint*)((byte*)a + 12) = (uint)_Result;
        *(uint*)((byte*)a + 16) = (uint)_Result;
        *(uint*)((byte*)a + 20) = (uint)_Result + _Capacity * 24u;
        return true;
    }

    /// <summary>
    /// Destroys all elements and frees the buffer when one exists, then zeroes first, last and end
    /// in every case, leaving an empty vector ready for reuse.
    /// </summary>
    internal static unsafe void DeallocateAll(global::std.RelativePathVector* a)
    {
        RelativePath* _First = (RelativePath*)*(uint*)((byte*)a + 12);
        if (_First != null)
        {
            global::std._Nonscalar_ptr_iterator_tag __unused = default(global::std._Nonscalar_ptr_iterator_tag);
            DestroyRelativePaths(_First, (RelativePath*)*(uint*)((byte*)a + 16), (global::std.RelativePathAllocator*)((byte*)a + 8), __unused);
            delete(*(uint*)((byte*)a + 12));
        }

        *(int*)((byte*)a + 12) = 0;
        *(int*)((byte*)a + 16) = 0;
        *(int*)((byte*)a + 20) = 0;
    }

    /// <summary>
    /// Destroys the relative paths in [First, Last) with the allocator 8 bytes into the vector; no
    /// memory is freed and the vector's pointers stay unchanged.
    /// </summary>
    internal static unsafe void RemoveRange(global::std.RelativePathVector* a, global::RelativePath* _First, global::RelativePath* _Last) { global::std._Nonscalar_ptr_iterator_tag _Unchecked_end_tag = default(global::std._Nonscalar_ptr_iterator_tag); DestroyRelativePaths(_First, _Last, (global::std.RelativePathAllocator*)((byte*)a + 8), _Unchecked_end_tag); }

    internal static unsafe void DeallocateBuffer(global::std.RelativePathAllocator* a, global::RelativePath* _Ptr, uint __unnamed001) => delete(_Ptr);

    /// <summary>
    /// Copies [First, Last) of 24-byte relative paths so they end at Dest, walking from the back,
    /// which keeps overlapping moves to higher addresses correct; the result is the start of the
    /// destination. Example: two elements with Dest at 0x2030 assign element 1 to 0x2018 and
    /// element 0 to 0x2000, returning 0x2000.
    /// </summary>
    internal static unsafe global::RelativePath* MoveBackward(global::RelativePath* _First, global::RelativePath* _Last, global::RelativePath* _Dest)
    {
        RelativePath* _Result = (RelativePath*)((byte*)_Dest - ((byte*)_Last - (byte*)_First) / 24 * 24);
        RelativePath* _Ptr = _Last;
        if (_First != _Last)
        {
            // Next is the fixed byte distance from each source element to its destination, so
            // adding it to Ptr gives the target slot.
            long _Next = (byte*)_Dest - (byte*)_Last;
            do
            {
                _Ptr = (RelativePath*)((byte*)_Ptr - 24);
                AssignFileList((global::std.FileList*)((byte*)_Ptr + _Next), (global::std.FileList*)_Ptr);
            }
            while (_Ptr != _First);
        }

        return _Result;
    }

    internal static unsafe void ReleaseStorage(global::std.StringStorage* a) => delete(*(uint*)a);

    /// <summary>
    /// Destroys and frees the tree node held at offset 0 when it is non-null; the slot itself is
    /// not cleared.
    /// </summary>
    internal static unsafe void DestroyAndFree(global::boost.NodeOwner* a)
    {
        global::boost.TreeNode* _Node = (global::boost.TreeNode*)*(uint*)a;
        if (_Node != null)
        {
            DestroyTreeNode(_Node);
            delete(_Node);
        }
    }

    /// <summary>
    /// Same placement pattern as ConstructEntry, copy-constructing a relative path by treating both
    /// pointers as FileList objects.
    /// </summary>
    internal static unsafe void ConstructRelativePath(global::std.RelativePathAllocator* a, global::RelativePath* _Ptr, global::RelativePath* _Val)
    {
        void* __previous = _Ptr;
        bool __finished = false;
        try
        {
            if (_Ptr != null)
                CopyConstructFileList((global::std.FileList*)_Ptr, (global::std.FileList*)_Val);
            __finished = true;
        }
        finally
        {
            if (!__finished)
                delete(__previous, __previous);
        }
    }

    internal static unsafe global::std.ShortcutFileList* AsIterable(global::boost.foreach_detail_.ShortcutRange* a) => (global::std.ShortcutFileList*)a;

    /// <summary>
    /// Allocates a normal GCHandle for t, which keeps the exception reachable until the handle is
    /// freed, and stores the handle as a 32-bit integer at offset 0.
    /// </summary>
    internal static unsafe global::ExceptionHandle* AllocateHandle(global::ExceptionHandle* a, global::System.Exception t)
    {
        global::System.IntPtr handlePtr = (global::System.IntPtr)global::System.Runtime.InteropServices.GCHandle.Alloc(t);
        *(int*)a = (int)handlePtr;
        return a;
    }

    /// <summary>
    /// Returns null without reading the argument; the other Create helpers below do the same, so
    /// their results carry only their declared pointer type.
    /// </summary>
    internal static unsafe global::boost.CollectionState* CreateCollectionState(global::std.ShortcutFileList* a)
    {
        return null;
    }

    internal static unsafe global::boost.mpl.IteratorState* CreateIteratorState(global::boost.CollectionState* a)
    {
        return null;
    }

    internal static unsafe global::boost.mpl.ObjectTag* CreateRangeState(global::std.ShortcutFileList* a, int b)
    {
        return null;
    }

    internal static unsafe global::boost.mpl.TransitionState* CreateStateTransition(global::boost.mpl.IteratorState* a, global::boost.mpl.ObjectTag* b)
    {
        return null;
    }

    internal static unsafe global::boost.@foreach.EnumerableTag* CreateEnumerable(global::std.ShortcutFileList** a, global::boost_foreach_argument_dependent_lookup_hack b)
    {
        return null;
    }

    internal static unsafe global::boost.mpl.EnumeratorState* CreateEnumeratorState(global::boost.@foreach.EnumerableTag* a)
    {
        return null;
    }

    internal static unsafe global::boost.@foreach.CountedTag* CreateCountedEnumerable(global::std.ShortcutFileList** a, global::boost_foreach_argument_dependent_lookup_hack b)
    {
        return null;
    }

    internal static unsafe global::boost.mpl.CombinedState* CreateStateCombination(global::boost.mpl.EnumeratorState* a, global::boost.@foreach.CountedTag* b)
    {
        return null;
    }

    internal static unsafe global::boost.mpl.SequenceState* CreateStateSequence(global::boost.mpl.TransitionState* a, global::boost.mpl.CombinedState* b)
    {
        return null;
    }

    /// <summary>
    /// Stores the list pointer as a 32-bit word at offset 0; the tag argument is ignored.
    /// </summary>
    internal static unsafe global::boost.foreach_detail_.ForeachState* InitializeForeachState(global::boost.foreach_detail_.ForeachState* a, global::std.ShortcutFileList* t, global::boost.mpl.ObjectTag* __unnamed001)
    {
        *(uint*)a = (uint)t;
        return a;
    }

    internal static unsafe global::boost.mpl.EmptyTag* CreateForeachEnumerator(global::std.ShortcutFileList* a)
    {
        return null;
    }

    internal static unsafe global::boost.foreach_detail_.EnumeratorPair* CreateEnumeratorPair(global::std.ShortcutFileList* a, global::boost.mpl.EmptyTag* b)
    {
        return null;
    }

    /// <summary>
    /// Verifies that both cursors share one non-null owner word, then reports the end reached when
    /// the positions at offset 4 are equal; the pair argument is not used.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsAtEnd(global::boost.foreach_detail_.auto_any_base* cur, global::boost.foreach_detail_.auto_any_base* end, global::boost.foreach_detail_.EnumeratorPair* __unnamed002)
    {
        uint _Owner = (uint)(*(int*)cur);
        if (_Owner == 0u || (int)_Owner != *(int*)end)
        {
            _invalid_parameter_noinfo();
        }

        return *(int*)((byte*)cur + 4) == *(int*)((byte*)end + 4);
    }

    /// <summary>
    /// Overwrites the whole attribute word with 128 rather than setting one bit among the existing
    /// ones.
    /// </summary>
    internal static unsafe FileAttributes* SetNormalAttributes(FileAttributes* a)
    {
        *(int*)a = 128;
        return a;
    }

    internal static unsafe FileAttributes* SetAttributes(FileAttributes* a, uint attributes)
    {
        *(int*)a = (int)attributes;
        return a;
    }

    /// <summary>
    /// True only when every bit of the mask is set. Example: attributes 0x12 with mask 0x10 give
    /// true, with mask 0x30 give false.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasAttribute(FileAttributes* a, uint attribute)
    {
        return (*(int*)a & (int)attribute) == (int)attribute;
    }

    /// <summary>
    /// Tests bit 0x10 alone; IsFile below returns the exact opposite, so every attribute value
    /// counts as one or the other.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsDirectory(FileAttributes* a)
    {
        return (*(int*)a & 0x10) == 0x10;
    }

    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsFile(FileAttributes* a) => (*(int*)a & 0x10) != 0x10;

    /// <summary>
    /// Clears the flag byte without destroying any stored value; the test only skips writing a byte
    /// that is already zero.
    /// </summary>
    internal static unsafe void ClearOptionalFlag(global::boost.OptionalFlag* a)
    {
        if (*(byte*)a != 0)
            *(sbyte*)a = 0;
    }

    /// <summary>
    /// Checks that a reparse buffer holds a well-formed record whose tag equals the one
    /// MarkAsDefault passes. The byte vector's first and last pointers sit at 12 and 16, and an
    /// empty vector is reported before the buffer is read.
    /// </summary>
    [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]

    internal static unsafe bool IsMountPointData(global::ReparseData* a)
    {
        if ((uint)(*(int*)((byte*)a + 16) - *(int*)((byte*)a + 12)) == 0u)
        {
            _invalid_parameter_noinfo();
        }

        _REPARSE_DATA_BUFFER* _Rdata = (_REPARSE_DATA_BUFFER*)*(uint*)((byte*)a + 12);
        if (*(uint*)_Rdata != 0xA0000003u)
            return false;
        // The data length at offset 4 must cover the 8 bytes of name offsets and lengths at 8 to
        // 15, and each name's offset plus length must fit in the rest. Example: length 40 leaves
        // 32, so names at offset 0 length 16 and offset 18 length 14 both fit.
        ushort _Size = *(ushort*)((byte*)_Rdata + 4);
        if (_Size < 8u)
            return false;
        uint _Available = _Size - 8u;
        if ((uint)(*(ushort*)((byte*)_Rdata + 14) + *(ushort*)((byte*)_Rdata + 12)) > _Available)
            return false;
        return (uint)(*(ushort*)((byte*)_Rdata + 10) + *(ushort*)((byte*)_Rdata + 8)) <= _Available;
    }
}
