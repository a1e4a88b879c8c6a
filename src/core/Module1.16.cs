using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    // FIXME Module1.16.cs:83 ret:ptr
    internal static unsafe void* AllocateChild(tbb.@internal.allocate_child_proxy* p, uint bytes)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.16.cs:78 ret:ptr
    internal static unsafe void* AllocateContinuation(tbb.@internal.allocate_continuation_proxy* p, uint bytes)
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.ElementPtr* AllocateElements(uint _Count, void* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AppendElement(std.StringStorage* arg0, boost.ElementPtr* test)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AssignElement(boost.ElementPtr* _First, boost.ElementPtr* _Val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AssignFunctionTarget(boost.FunctionHolder* target, boost.FunctionHolder* source)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AssignItemId(ItemIdList* _First, ItemIdList* _Val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AssignPidl(boost.PidlHandle* arg0, boost.PidlHandle* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int AtomicFetchAdd(void* location, int addend)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ConstructElement(boost.ElementPtr* _Ptr, boost.ElementPtr* _Val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.ValueHolder* ConstructHandle(boost.ValueHolder* holder, tbb.AtomicCount* x)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ConstructItemId(ItemIdList* arg0, ItemIdList* t1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ConstructOptional(boost.optional_detail.OptionalBase* optional, ItemIdList* val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ConstructTuple(boost.tuples.TieTuple* tuple, boost.PidlHandle* t1, ItemIdList* t2, ItemIdList* t3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ItemIdList* CopyItems(ItemIdList* _First, ItemIdList* _Last, ItemIdList* _Dest, std.ItemIdAllocator* _Al)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void CopyItemSequence(std.ItemIdVector* arg0, std.ItemIdVector* t1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyTask(tbb.task* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyTupleElements(boost.tuples.ItemTupleCons* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void DestroyTupleHolderElements(boost.tuples.ItemTupleHolderCons* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe _ITEMIDLIST* GetItemIdPointer(ItemIdList* item)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.15.cs:743, Module1.15.cs:759, Module1.15.cs:936, Module1.16.cs:175 ret:ptr
    internal static unsafe void* GetIteratorContainer(std._Iterator_base_aux* arg0)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.16.cs:10 ret:int
    internal static unsafe int GetRangeMaximum()
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool IsIteratorBaseValid(std._Iterator_base_aux* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool IsTaskStolen(tbb.task* t)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool IteratorBaseEquals(std._Iterator_base_aux* arg0, std._Iterator_base_aux* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int QueryCurrentSize()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// ~shared_count: the counted object (+0 a GCHandle to its dispose Action, called with the
    /// object's address; +4 the use count; +8 the weak count) is disposed with the last use and
    /// freed with the last weak reference.
    /// </summary>
    internal static unsafe void ReleaseCount(boost.detail.sp_counted_base* arg0)
    {
        byte* counted = (byte*)*(uint*)arg0;
        if (counted == null || System.Threading.Interlocked.Decrement(ref *(int*)(counted + 4)) != 0)
        {
            return;
        }
        GCHandle dispose = GCHandle.FromIntPtr((IntPtr)(*(int*)counted));
        ((Action<IntPtr>)dispose.Target)((IntPtr)counted);
        if (System.Threading.Interlocked.Decrement(ref *(int*)(counted + 8)) == 0)
        {
            dispose.Free();
            delete(counted);
        }
    }

    internal static unsafe void ReleaseEnumInterface(ATL.EnumIDListPtrBase* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ReleaseInterface(ATL.ShellFolderPtrBase* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ResetRunnerState(TestRunner* runner)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ResetRunnerTests(TestRunner* runner)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void RunParallelFor(tbb.BlockedRange* range, TestRunner.Apply* body, tbb.auto_partitioner* partitioner)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void SpawnTask(tbb.task* first, tbb.task* second)
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.ElementPtr* UninitializedCopy(boost.ElementPtr* _First, boost.ElementPtr* _Last, boost.ElementPtr* _Ptr, std.Allocator* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ItemIdList* UninitializedCopyItemRange(ItemIdList* _First, ItemIdList* _Last, ItemIdList* _Ptr, std.ItemIdAllocator* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe ItemIdList* UninitializedCopyItems(std.ItemIdConstIterator _First, std.ItemIdConstIterator _Last, ItemIdList* _Ptr, std.ItemIdAllocator* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void UninitializedFill(boost.ElementPtr* _Ptr, uint _Count, boost.ElementPtr* _Val, std.Allocator* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void UninitializedFillItems(ItemIdList* _Ptr, uint _Count, ItemIdList* _Val, std.ItemIdAllocator* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void WriteDoubleToStream(std.OutStream* os, double arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void WriteDoubleValue(std.OutputStream* os, double arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void WriteToStream(std.OutStream* os, uint arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ClearFunctionBase(boost.function_base* function)
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.ElementPtr* CopyElements(boost.ElementPtr* _First, boost.ElementPtr* _Last, boost.ElementPtr* _Dest, std.Allocator* _Al)
    {
        throw new NotImplementedException();
    }
}
