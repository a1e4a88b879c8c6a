using System;
using System.Runtime.InteropServices;

/// <summary>
/// PathEntry (168 bytes): +0 an optional FindFileData (laid out as boost.OptionalFindFileData: flag byte, the data
/// at +8), +112 a wide string, +140 an optional RelativePath (flag byte, the vector at +144).
/// SearchController.AbsolutePathData: a path variant (boost.PathOrItemIdVariant) at +0 and, at +180, the name that
/// orders the entries that hold no path.
/// Vectors of GCHandle slots (plugins, callbacks): a 4-byte handle per element.
/// The boost thread pieces: thread_data_base keeps the thread's handle at +8 and its interruption
/// event at +12; the function bound to a thread follows the 32-byte base and is a single pointer,
/// with nothing to destroy; a ThreadState (boost::thread) is a shared pointer to the thread's data;
/// a WorkerThread.ExecutionInfo is the AutoResetEvent signalled when the execution ends.
/// </summary>
internal partial class Module1
{
    internal static unsafe std.PathEntry* AllocatePathEntries(std.PathEntryAllocator* allocator, uint _Capacity) => (std.PathEntry*)allocate_elements(_Capacity, 168u);

    internal static unsafe GcHandleSlot* AllocatePluginHandles(std.PluginHandleAllocator* allocator, uint _Capacity) => (GcHandleSlot*)allocate_elements(_Capacity, 4u);

    /// <summary>The callbacks' assignment: the target lets go of its handles and gets new ones to the source's objects.</summary>
    internal static unsafe void AssignCallbackList(std.CallbackList* callbacks, std.CallbackList* t)
    {
        if (callbacks == t)
            return;
        ClearGcHandleVector((std.InvokeProxyHandleVector*)callbacks);
        uint* target = (uint*)callbacks, source = (uint*)t;
        if (source[3] == source[4])
            return;
        target[3] = target[4] = (uint)allocate_elements((source[4] - source[3]) / 4u, 4u);
        target[5] = target[3] + (source[4] - source[3]);
        for (uint slot = source[3]; slot != source[4]; slot += 4u, target[4] += 4u)
            ConstructHandleFrom(null, (InvokeProxyHandle*)target[4], (InvokeProxyHandle*)slot);
    }

    internal static unsafe void AssignOptionalEntryHeader(boost.optional_detail.OptionalEntryHeaderBase* target, boost.OptionalEntryHeader* source)
    {
        if (target == source)
            return;
        ResetFindResult((boost.OptionalFindFileData*)target);
        if (!IsFindResultEmpty((boost.OptionalFindFileData*)source))
            InitFindResult((boost.OptionalFindFileData*)target, GetFoundFileData((boost.OptionalFindFileData*)source));
    }

    /// <summary>optional&lt;RelativePath&gt;'s assignment (flag byte, the vector of names at +4).</summary>
    internal static unsafe void AssignOptionalPath(boost.optional_detail.OptionalPath* target, boost.OptionalRelativePath* source)
    {
        if (target == source)
            return;
        if (*(byte*)target != 0)
        {
            DestroyFileList((std.FileList*)((byte*)target + 4));
            *(byte*)target = 0;
        }
        if (*(byte*)source != 0)
        {
            file_list_copy((std.FileList*)((byte*)target + 4), (std.FileList*)((byte*)source + 4));
            *(byte*)target = 1;
        }
    }

    /// <summary>The assignment of a vector of AbsolutePath.</summary>
    internal static unsafe void AssignPathVector(std.ShortcutFileList* target, std.ShortcutFileList* sourceVector)
    {
        if (target == sourceVector)
            return;
        destroy_vector(target, 56, &destroy_path);
        uint* source = (uint*)sourceVector;
        for (uint path = source[3]; path != source[4]; path += 56)
            ConstructAbsolutePath((AbsolutePath*)vector_append_slot(target, 56), (AbsolutePath*)path);
    }

    internal static unsafe void ClearPluginVector(std.PluginHandleVector* target) => ClearGcHandleVector((std.InvokeProxyHandleVector*)target);

    internal static unsafe void CopyConstructFoundFile(FoundFile* _Ptr, FoundFile* _Val)
    {
        ConstructFindDataFrom((FindFileData*)_Ptr, (FindFileData*)_Val);
        ConstructAbsolutePath((AbsolutePath*)((byte*)_Ptr + 104), (AbsolutePath*)((byte*)_Val + 104));
    }

    internal static unsafe void CopyConstructItemIdList(ItemIdList* target, ItemIdList* source) => ConstructClonedItemIdList(target, source);

    internal static unsafe void CopyConstructPathEntry(std.PathEntry* _Ptr, std.PathEntry* _Val)
    {
        if (IsFindResultEmpty((boost.OptionalFindFileData*)_Val))
            InitEmptyFindResult((boost.OptionalFindFileData*)_Ptr);
        else
            InitFindResult((boost.OptionalFindFileData*)_Ptr, GetFoundFileData((boost.OptionalFindFileData*)_Val));
        ConstructWideString((std.NativeWideString*)((byte*)_Ptr + 112), (std.NativeWideString*)((byte*)_Val + 112));
        *((byte*)_Ptr + 140) = 0;
        AssignOptionalPath((boost.optional_detail.OptionalPath*)((byte*)_Ptr + 140), (boost.OptionalRelativePath*)((byte*)_Val + 140));
    }

    internal static unsafe void CopyConstructSearchProgress(SearchProgress* _Ptr, SearchProgress* _Val)
    {
        for (int i = 0; i < 96; i += 24)
        {
            file_list_init((std.FileList*)((byte*)_Ptr + i));
            AssignPathVector((std.ShortcutFileList*)((byte*)_Ptr + i), (std.ShortcutFileList*)((byte*)_Val + i));
        }
    }

    internal static unsafe GcHandleSlot* CopyPluginRange(GcHandleSlot* first, GcHandleSlot* middle, GcHandleSlot* destination) => CopyPluginTargetsForward(first, middle, destination, default, default, default);

    internal static unsafe void DestroyAbsolutePathData(SearchController.AbsolutePathData* data)
    {
        int which = *(int*)data;
        void* content = which >= 0 ? (byte*)data + 4 : (void*)*(uint*)((byte*)data + 4);
        destroy_path_content(logical_which(which), content);
        if (which < 0)
            delete(content);
        DestroyWideString((std.NativeWideString*)((byte*)data + 180));
    }

    internal static unsafe void DestroyExecutionInfo(WorkerThread.ExecutionInfo* info) => DisposeAutoResetEvent((AutoResetEvent*)info);

    internal static unsafe void DestroyPathEntryRange(std.PathEntry* _First, std.PathEntry* _Last, std.PathEntryAllocator* allocator, std._Nonscalar_ptr_iterator_tag tag)
    {
        for (byte* entry = (byte*)_First; entry != _Last; entry += 168)
        {
            ResetFindResult((boost.OptionalFindFileData*)entry);
            DestroyWideString((std.NativeWideString*)(entry + 112));
            if (entry[140] != 0)
                DestroyFileList((std.FileList*)(entry + 144));
        }
    }

    /// <summary>Closes the thread's handle and its interruption event, where they are open.</summary>
    internal static unsafe void DestroyThreadDataBase(boost.detail.thread_data_base* threadData)
    {
        for (int offset = 8; offset <= 12; offset += 4)
        {
            uint handle = *(uint*)((byte*)threadData + offset);
            if (handle != 0 && handle != uint.MaxValue)
                CloseHandle(handle);
        }
    }

    internal static unsafe void DisposeBoundArguments(boost._bi.BoundArguments* boundArguments)
    {
    }

    internal static unsafe void DisposeBoundWorker(boost._bi.BoundWorker* boundWorker)
    {
    }

    internal static unsafe void DisposeThreadState(boost.ThreadState* thread) => ReleaseElementHandle((boost.ElementHandle*)thread);

    /// <summary>
    /// The write time and size against the filter's bounds (see search.cs); a bound that is not
    /// set lets everything through, and a set one is inclusive.
    /// </summary>
    internal static unsafe bool MatchesDataFilter(FindFileDataFilter* filter, FindFileData* data)
    {
        for (int i = 0; i < 4; i++)
        {
            byte* bound = (byte*)filter + 16 * i;
            ulong value = i < 2 ? find_data_size_of(data) : *(ulong*)((byte*)data + 20);
            if (*bound != 0 && (i % 2 == 0 ? value < *(ulong*)(bound + 8) : value > *(ulong*)(bound + 8)))
                return false;
        }
        return true;
    }

    /// <summary>
    /// The whole name against the mask (already in lower case), ignoring case: '*' stands for any
    /// run of characters, none included, and '?' for any one character.
    /// </summary>
    internal static unsafe bool MatchesFileNameMask(FileNameMask* fileNameMask, FileName* fileName)
    {
        char* mask = GetWideChars((std.NativeWideString*)fileNameMask), name = GetWideChars((std.NativeWideString*)fileName);
        uint mask_length = GetWideStringLength((std.NativeWideString*)fileNameMask), name_length = GetWideStringLength((std.NativeWideString*)fileName);
        uint m = 0, n = 0, star = uint.MaxValue, resume = 0;
        while (n < name_length)
        {
            if (m < mask_length && mask[m] == '*')
            {
                star = m++;
                resume = n;
            }
            else if (m < mask_length && (mask[m] == '?' || mask[m] == char.ToLowerInvariant(name[n])))
            {
                m++;
                n++;
            }
            else if (star != uint.MaxValue)
            {
                // The last star takes one more character and the rest is tried again.
                m = star + 1;
                n = ++resume;
            }
            else
                return false;
        }
        while (m < mask_length && mask[m] == '*')
            m++;
        return m == mask_length;
    }

    internal static unsafe void MoveAssignFoundFile(FoundFile* target, FoundFile* current)
    {
        if (target == current)
            return;
        destroy_found_file(target);
        CopyConstructFoundFile(target, current);
    }

    internal static unsafe void ReleaseGcHandleRange(std.PluginHandleVector* target, GcHandleSlot* copiedEnd, GcHandleSlot* last) => FreeGcHandleRange((std.InvokeProxyHandleVector*)target, (InvokeProxyHandle*)copiedEnd, (InvokeProxyHandle*)last);

    internal static unsafe void ThrowPathEntryLengthError() => ThrowVectorTooLong();

    internal static unsafe void ThrowPluginVectorLengthError() => ThrowVectorTooLong();

    /// <summary>New handles to the objects of [middle, last) in the raw slots from destination; returns the end of the slots built.</summary>
    internal static unsafe GcHandleSlot* UninitializedCopyPluginRange(std.PluginHandleVector* target, GcHandleSlot* middle, GcHandleSlot* last, GcHandleSlot* destination)
    {
        for (; middle != last; middle = (GcHandleSlot*)((byte*)middle + 4), destination = (GcHandleSlot*)((byte*)destination + 4))
            ConstructPluginHandle((std.PluginHandleAllocator*)((byte*)target + 8), destination, middle);
        return destination;
    }

    /// <summary>convert_copy_into met an AbsolutePath: a copy goes to the visitor's storage, as alternative 0.</summary>
    internal static unsafe int VisitFirstAlternative(int internal_which, boost.PathVariant.convert_copy_into* visitor, void* storage, int typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        AbsolutePath* target = (AbsolutePath*)*(uint*)visitor;
        if (target != null)
            ConstructAbsolutePath(target, internal_which >= 0 ? (AbsolutePath*)storage : (AbsolutePath*)*(uint*)storage);
        return 0;
    }

    internal static unsafe int VisitSecondAlternative(int internal_which, boost.PathVariant.convert_copy_into* visitor, void* storage, int typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        return CopyVariantContent(internal_which, visitor, storage, null, default);
    }

    /// <summary>vector&lt;unsigned char&gt;::insert of the bytes [_First, _Last) before _Where.</summary>
    internal static unsafe void InsertRangeForward(std.Adjustment* container, std.SequenceCursor _Where, std.ByteIterator _First, std.ByteIterator _Last, std.forward_iterator_tag tag)
    {
        insert_elements(container, cursor_position(&_Where), cursor_position(&_First), cursor_position(&_Last), 1);
    }

    /// <summary>The exit cleanup of this part's statics (RegisterExitHandler2): they hold no native storage, so nothing is left to free.</summary>
    internal static void RunExitHandler2()
    {
    }
}
