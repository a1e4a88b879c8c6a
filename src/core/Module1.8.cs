using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe FindFileData* AllocateFindData(std.FindFileAllocator* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe RelativePath* AllocateRelativePathBuffer(std.RelativePathAllocator* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool AreCursorsEqual(std.IterCursor* arg0, std.IterCursor* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool AreFunctionsEqual(boost.FinderFunction* arg0, boost.FinderFunction* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AssignFunctor(boost.algorithm.detail.FunctionBuffer* arg0, boost.FinderFunction* a, std.InputIter a0, std.InputIter a1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AssignSplitIterator(boost.algorithm.SplitIterator* arg0, boost.algorithm.SplitIterator* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ClearBufferStorage(boost.BufferStorage* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ConstructEntryVector(std.FindRangeHolder* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ConstructEntryVector(std.FindRangeHolder* arg0, std.FindRangeHolder* contents)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.8.cs:75, Module1.8.cs:88 ret:void
    internal static unsafe BlockEntry* CopyBlocks(BlockEntry* _Right_first, BlockEntry* _Right_last, BlockEntry* _Myfirst)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CopyConstructFileList(std.FileList* arg0, std.FileList* arg1)
    {
        throw new NotImplementedException();
    }

    /// <summary>FindFileData's copy construction into raw storage.</summary>
    internal static unsafe void CopyConstructFindData(FindFileData* _Ptr, FindFileData* _Val)
    {
        Buffer.MemoryCopy(_Val, _Ptr, find_data_size, find_data_size);
        ConstructWideString((std.NativeWideString*)((byte*)_Ptr + 40), (std.NativeWideString*)((byte*)_Val + 40));
        ConstructWideString((std.NativeWideString*)((byte*)_Ptr + 68), (std.NativeWideString*)((byte*)_Val + 68));
    }

    // FIXME Module1.8.cs:366, Module1.8.cs:383 ret:void
    internal static unsafe FindFileData* CopyEntries(FindFileData* _Right_first, FindFileData* _Right_last, FindFileData* _Myfirst)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CreateJunction(AbsolutePath* link, AbsolutePath* source)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyBlocks(std.NativeKm* a, BlockEntry* _Copied, BlockEntry* _Mylast)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyEventInfo(DirectoryWatcher.EventFileInfo* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyFinder(boost.FinderStorage* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyRelativePaths(RelativePath* _First, RelativePath* _Last, std.RelativePathAllocator* arg2, std._Nonscalar_ptr_iterator_tag __unused)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyTreeNode(boost.TreeNode* _Node)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void InsertBlocks(std.NativeKm* a, std.BlockPosition _Where, std.BlockCursor _First, std.BlockCursor _Last, std.forward_iterator_tag _Itag)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void InsertServerPaths(std.ServerPathDeque* a, std.ServerPathPosition _Where, std.ServerPathRange.Cursor _First, std.ServerPathRange.Cursor _Last, std.forward_iterator_tag _Itag)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void InsertSliceRange(std.SliceRange* a, std.SliceCursor _Where, std.SliceCursor _First, std.SliceCursor _Last, std.input_iterator_tag _Itag)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void MedianOfThree(AbsoluteServerPath* _First, AbsoluteServerPath* _Mid, AbsoluteServerPath* _Last, ServerPathLess _Pred)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void PopHeap(AbsoluteServerPath* _First, AbsoluteServerPath* _Last, ServerPathLess _My_pred, int arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SetReparseTag(AbsolutePath* path, uint arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SwapBlocks(BlockEntry* _First, BlockEntry* _Last)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SwapServerPaths(AbsoluteServerPath* _First, AbsoluteServerPath* _Last)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ThrowEntriesTooLong()
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ThrowPathsTooLong()
    {
        throw new NotImplementedException();
    }

    internal static unsafe void TidyBlocks(std.NativeKm* a)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void TidyEntries(std.FindRangeHolder* a)
    {
        throw new NotImplementedException();
    }

    internal static unsafe BlockEntry* UninitializedCopyBlocks(std.NativeKm* a, BlockEntry* _Mid, BlockEntry* arg2, BlockEntry* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe FindFileData* UninitializedCopyEntries(std.FindRangeHolder* a, FindFileData* _Mid, FindFileData* arg2, FindFileData* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe AbsoluteServerPath* UninitializedCopyServerPaths(std.ServerPathRange.Cursor _First, std.ServerPathRange.Cursor _Last, AbsoluteServerPath* _Ptr, std.ServerPathAllocator* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe BlockEntry* UninitializedMoveBlocks(std.BlockCursor _First, std.BlockCursor _Last, BlockEntry* _Ptr, std.BlockAllocator* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyOptionalValue(boost.optional_detail.OptionalBase* optional, boost.mpl.ObjectTag tag)
    {
        throw new NotImplementedException();
    }
}
