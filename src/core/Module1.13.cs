using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe std.PathEntry* AllocatePathEntries(std.PathEntryAllocator* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe GcHandleSlot* AllocatePluginHandles(std.PluginHandleAllocator* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AssignCallbackList(std.CallbackList* arg0, std.CallbackList* t)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AssignOptionalEntryHeader(boost.optional_detail.OptionalEntryHeaderBase* arg0, boost.OptionalEntryHeader* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AssignOptionalPath(boost.optional_detail.OptionalPath* arg0, boost.OptionalRelativePath* arg1)
    {
        throw new NotImplementedException();
    }


    internal static unsafe void ClearPluginVector(std.PluginHandleVector* target)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CopyConstructFoundFile(FoundFile* _Ptr, FoundFile* _Val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CopyConstructItemIdList(ItemIdList* arg0, ItemIdList* source)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CopyConstructPathEntry(std.PathEntry* _Ptr, std.PathEntry* _Val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CopyConstructSearchProgress(SearchProgress* _Ptr, SearchProgress* _Val)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.13.cs:867, Module1.13.cs:886 ret:void
    internal static unsafe GcHandleSlot* CopyPluginRange(GcHandleSlot* arg0, GcHandleSlot* middle, GcHandleSlot* arg2)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyAbsolutePathData(SearchController.AbsolutePathData* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyExecutionInfo(WorkerThread.ExecutionInfo* info)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyPathEntryRange(std.PathEntry* _First, std.PathEntry* _Last, std.PathEntryAllocator* arg2, std._Nonscalar_ptr_iterator_tag tag)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyThreadDataBase(boost.detail.thread_data_base* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DisposeBoundArguments(boost._bi.BoundArguments* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DisposeBoundWorker(boost._bi.BoundWorker* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DisposeThreadState(boost.ThreadState* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool MatchesDataFilter(FindFileDataFilter* arg0, FindFileData* data)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool MatchesFileNameMask(FileNameMask* arg0, FileName* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void MoveAssignFoundFile(FoundFile* arg0, FoundFile* current)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ReleaseGcHandleRange(std.PluginHandleVector* target, GcHandleSlot* copiedEnd, GcHandleSlot* arg2)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ThrowPathEntryLengthError()
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ThrowPluginVectorLengthError()
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.13.cs:887, Module1.13.cs:898 ret:num:int
    internal static unsafe int UninitializedCopyPluginRange(std.PluginHandleVector* target, GcHandleSlot* middle, GcHandleSlot* arg2, GcHandleSlot* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int VisitFirstAlternative(int internal_which, boost.PathVariant.convert_copy_into* visitor, void* storage, int arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int VisitSecondAlternative(int internal_which, boost.PathVariant.convert_copy_into* visitor, void* storage, int arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void InsertRangeForward(std.Adjustment* container, std.SequenceCursor _Where, std.ByteIterator _First, std.ByteIterator _Last, std.forward_iterator_tag tag)
    {
        throw new NotImplementedException();
    }

    internal static void RunExitHandler2()
    {
        throw new NotImplementedException();
    }
}
