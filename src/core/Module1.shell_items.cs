using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{
    // TBB tasks run on the thread pool. Each task has the 32-byte prefix GetTaskPrefix reads: +0 the
    // group (a GCHandle to a task_group), +4 and +8 the allocating and the executing thread, +12
    // the parent, +16 the reference count, +20 the depth, +24 the state. The task's own first word
    // is its execute function: a GCHandle to a Func taking the task and returning the task to run
    // next, or 0 for a task with nothing to do (empty_task).

    private sealed class task_group
    {
        internal Exception failure;
        internal readonly ManualResetEventSlim done = new ManualResetEventSlim();
    }

    private static unsafe tbb.task* task_allocate(uint bytes, tbb.task* parent, int depth, int group)
    {
        byte* prefix = (byte*)@new(32 + bytes);
        *(int*)prefix = group;
        *(int*)(prefix + 4) = Thread.CurrentThread.ManagedThreadId;
        *(int*)(prefix + 8) = Thread.CurrentThread.ManagedThreadId;
        *(uint*)(prefix + 12) = (uint)parent;
        *(int*)(prefix + 20) = depth;
        *(prefix + 24) = 3;
        return (tbb.task*)(prefix + 32);
    }

    private static unsafe int task_execute_handle(Func<IntPtr, IntPtr> execute)
    {
        return (int)GCHandle.ToIntPtr(GCHandle.Alloc(execute));
    }

    private static unsafe void task_free(tbb.task* t)
    {
        if (*(int*)t != 0)
        {
            GCHandle.FromIntPtr((IntPtr)(*(int*)t)).Free();
        }
        delete(GetTaskPrefix(t, null));
    }

    /// <summary>
    /// The scheduler loop of one thread: runs t, again while it returns itself (recycled), and
    /// when it is done frees it and runs its parent once the parent's last child has finished. A
    /// failure is kept in the task's group and the task counts as done.
    /// </summary>
    private static unsafe void task_run(tbb.task* t)
    {
        while (t != null)
        {
            byte* prefix = (byte*)GetTaskPrefix(t, null);
            *(int*)(prefix + 8) = Thread.CurrentThread.ManagedThreadId;
            *(prefix + 24) = 0;
            tbb.task* next = null;
            try
            {
                if (*(int*)t != 0)
                {
                    next = (tbb.task*)((Func<IntPtr, IntPtr>)GCHandle.FromIntPtr((IntPtr)(*(int*)t)).Target)((IntPtr)t);
                }
            }
            catch (Exception e) when (*(int*)prefix != 0)
            {
                Interlocked.CompareExchange(ref ((task_group)GCHandle.FromIntPtr((IntPtr)(*(int*)prefix)).Target).failure, e, null);
            }
            if (next == t)
            {
                continue;
            }
            tbb.task* parent = (tbb.task*)*(uint*)(prefix + 12);
            task_free(t);
            t = next;
            if (parent != null && Interlocked.Decrement(ref *(int*)((byte*)GetTaskPrefix(parent, null) + 16)) == 0)
            {
                if (t == null)
                {
                    t = parent;
                }
                else
                {
                    SpawnTask(t, parent);
                }
            }
        }
    }

    /// <summary>
    /// start_for::execute: runs the body on a range it should not split further, else splits the
    /// range in half under a new continuation, spawns the upper half and runs the lower half again.
    /// </summary>
    private static unsafe IntPtr start_for_execute(IntPtr task)
    {
        tbb.task* t = (tbb.task*)task;
        tbb.BlockedRange* range = (tbb.BlockedRange*)((byte*)t + 4);
        tbb.auto_partitioner.partition_type* partition = (tbb.auto_partitioner.partition_type*)((byte*)t + 28);
        if (!HasRemaining(range) || IsPartitionSplitting(partition, t))
        {
            apply_tests((TestRunner.Apply*)((byte*)t + 24), range);
            return IntPtr.Zero;
        }
        // blocked_range's split (end at +0, begin at +8, grain at +16): the new range takes the
        // upper half. The middle is found first, so a bad range fails before anything changes.
        std.VectorConstIterator middle = *(std.VectorConstIterator*)((byte*)range + 8);
        AdvanceIteratorBy(&middle, (int)(GetRemainingCount(range) / 2u));
        tbb.task* c = (tbb.task*)Allocate(4u, AsContinuationProxy(t));
        SetTaskParent(t, c);
        SetRefCount(c, 2);
        tbb.task* b = (tbb.task*)Allocate(32u, AsChildProxy(c));
        *(int*)b = task_execute_handle(start_for_execute);
        tbb.BlockedRange* upper = (tbb.BlockedRange*)((byte*)b + 4);
        *(std.VectorConstIterator*)upper = *(std.VectorConstIterator*)range;
        *(std.VectorConstIterator*)((byte*)upper + 8) = middle;
        *(std.VectorConstIterator*)range = middle;
        *(uint*)((byte*)upper + 16) = *(uint*)((byte*)range + 16);
        *(int*)((byte*)b + 24) = *(int*)((byte*)t + 24);
        SplitPartition((tbb.auto_partitioner.partition_type*)((byte*)b + 28), partition, default(tbb.split));
        ForwardPartitionTasks((tbb.@internal.partition_type_base*)partition, false, t, b);
        return task;
    }

    /// <summary>TestRunner::Apply on a range: calls each test from begin (+8) to end (+0).</summary>
    private static unsafe void apply_tests(TestRunner.Apply* body, tbb.BlockedRange* range)
    {
        std.VectorConstIterator it = *(std.VectorConstIterator*)((byte*)range + 8);
        for (; IsNotEqualIterator(&it, (std.VectorConstIterator*)range); AdvanceIterator(&it))
        {
            InvokeFunction(GetCurrentValue(&it));
        }
    }

    /// <summary>boost::function0&lt;void&gt;::operator().</summary>
    internal static unsafe void InvokeFunction(boost.ElementPtr* function)
    {
        if (*(int*)function == 0)
        {
            throw new InvalidOperationException("call to empty boost::function");
        }
        ((Action)GCHandle.FromIntPtr((IntPtr)(*(int*)function)).Target)();
    }

    /// <summary>A child of the task p stands for: one level deeper, in the same group.</summary>
    internal static unsafe void* AllocateChild(tbb.@internal.allocate_child_proxy* p, uint bytes)
    {
        byte* parent = (byte*)GetTaskPrefix((tbb.task*)p, null);
        return task_allocate(bytes, (tbb.task*)p, *(int*)(parent + 20) + 1, *(int*)parent);
    }

    /// <summary>A continuation of the task p stands for: it takes over that task's parent.</summary>
    internal static unsafe void* AllocateContinuation(tbb.@internal.allocate_continuation_proxy* p, uint bytes)
    {
        byte* prefix = (byte*)GetTaskPrefix((tbb.task*)p, null);
        tbb.task* parent = (tbb.task*)*(uint*)(prefix + 12);
        *(uint*)(prefix + 12) = 0u;
        return task_allocate(bytes, parent, *(int*)(prefix + 20), *(int*)prefix);
    }

    /// <summary>allocator&lt;boost::function&gt;::allocate: 32-byte elements.</summary>
    internal static unsafe boost.ElementPtr* AllocateElements(uint _Count, void* hint)
    {
        if (_Count > GetMaxAllocationCount(null))
        {
            throw new OutOfMemoryException("bad allocation");
        }
        return (boost.ElementPtr*)@new(_Count * 32u);
    }

    /// <summary>vector&lt;boost::function&gt;::push_back.</summary>
    internal static unsafe void AppendElement(std.StringStorage* vector, boost.ElementPtr* test)
    {
        void* old;
        boost.ElementPtr* slot = (boost.ElementPtr*)vector_append_slot(vector, 32u, GetAllocatorMax(vector), out old);
        FillUninitialized(vector, slot, 1u, test);
        delete(old);
        *(uint*)((byte*)vector + 16) += 32;
    }

    internal static unsafe void AssignElement(boost.ElementPtr* _First, boost.ElementPtr* _Val)
    {
        AssignFunction(_First, _Val);
    }

    /// <summary>
    /// assign_to_own: a function's first word is a GCHandle to its delegate (0 when empty); the
    /// copy holds its own handle to the same delegate.
    /// </summary>
    internal static unsafe void AssignFunctionTarget(boost.FunctionHolder* target, boost.FunctionHolder* source)
    {
        if (*(int*)source != 0)
        {
            GcHandleWrapper.CopyAssign((GcHandleWrapper*)target, (GcHandleWrapper*)source);
        }
    }

    /// <summary>Assignment of an ItemIdList: a copy of the list replaces the one held.</summary>
    internal static unsafe void AssignItemId(ItemIdList* _First, ItemIdList* _Val)
    {
        if (_First != _Val)
        {
            int copy;
            ConstructItemId((ItemIdList*)&copy, _Val);
            SwapItemIds(_First, (ItemIdList*)&copy);
            FreeItemId((ItemIdList*)&copy);
        }
    }

    /// <summary>
    /// shared_ptr assignment (+0 the pointer, +4 the count): the right side's count gains a
    /// reference before the left side's gives one up.
    /// </summary>
    internal static unsafe void AssignPidl(boost.PidlHandle* target, boost.PidlHandle* source)
    {
        int* count = (int*)*(uint*)((byte*)source + 4);
        if (count != null)
        {
            Interlocked.Increment(ref count[1]);
        }
        int old = *(int*)((byte*)target + 4);
        *(int*)target = *(int*)source;
        *(uint*)((byte*)target + 4) = (uint)count;
        ReleaseCount((boost.detail.sp_counted_base*)&old);
    }

    /// <summary>InterlockedExchangeAdd: returns the value from before the add.</summary>
    internal static unsafe int AtomicFetchAdd(void* location, int addend)
    {
        return Interlocked.Add(ref *(int*)location, addend) - addend;
    }

    /// <summary>Copy construction of a boost::function into raw storage.</summary>
    internal static unsafe void ConstructElement(boost.ElementPtr* _Ptr, boost.ElementPtr* _Val)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = 0;
            AssignFunctionTarget((boost.FunctionHolder*)_Ptr, (boost.FunctionHolder*)_Val);
        }
    }

    /// <summary>wformat % tbb::atomic&lt;unsigned&gt;.</summary>
    internal static unsafe boost.ValueHolder* ConstructHandle(boost.ValueHolder* holder, tbb.AtomicCount* x)
    {
        format_feed(holder, true, os => WriteHandle((std.OutStream*)os, x));
        return holder;
    }

    /// <summary>Copy construction of an ItemIdList: it owns a copy of the list.</summary>
    internal static unsafe void ConstructItemId(ItemIdList* target, ItemIdList* t1)
    {
        *(uint*)target = (uint)ILClone(GetItemIdPointer(t1));
    }

    internal static unsafe void ConstructOptional(boost.optional_detail.OptionalBase* optional, ItemIdList* val)
    {
        ConstructItemId(GetOptionalStorage(optional), val);
        *(byte*)optional = 1;
    }

    /// <summary>tie(t1, t2, t3): a tuple of three references.</summary>
    internal static unsafe void ConstructTuple(boost.tuples.TieTuple* tuple, boost.PidlHandle* t1, ItemIdList* t2, ItemIdList* t3)
    {
        MakeTuple3((boost.tuples.FolderItemsTie*)tuple, (boost.SharedShellFolder*)t1, t2, (std.ItemIdVectorAlt*)t3);
    }

    internal static unsafe ItemIdList* CopyItems(ItemIdList* _First, ItemIdList* _Last, ItemIdList* _Dest, std.ItemIdAllocator* _Al)
    {
        return CopyItemsTo(_First, _Last, _Dest);
    }

    /// <summary>Copy construction of a vector&lt;ItemIdList&gt;.</summary>
    internal static unsafe void CopyItemSequence(std.ItemIdVector* target, std.ItemIdVector* t1)
    {
        std.ItemIdConstIterator first, last;
        *(int*)target = 0;
        if (AllocateItems((std.ItemIdVectorAlt*)target, (uint)(*(int*)((byte*)t1 + 16) - *(int*)((byte*)t1 + 12)) / 4u))
        {
            *(uint*)((byte*)target + 16) = (uint)FindInItems(target, *InitSequence(t1, &first), *InitSequenceEnd(t1, &last), (ItemIdList*)*(uint*)((byte*)target + 12));
        }
    }

    /// <summary>task::destroy: frees the task and takes it off its parent's count.</summary>
    internal static unsafe void DestroyTask(tbb.task* task)
    {
        tbb.task* parent = (tbb.task*)*(uint*)((byte*)GetTaskPrefix(task, null) + 12);
        task_free(task);
        if (parent != null)
        {
            Interlocked.Decrement(ref *(int*)((byte*)GetTaskPrefix(parent, null) + 16));
        }
    }

    /// <summary>~tuple&lt;shared_ptr, ItemIdList, ItemIdList&gt;: the last element first.</summary>
    internal static unsafe void DestroyTupleElements(boost.tuples.ItemTupleCons* tuple)
    {
        FreeItemId((ItemIdList*)((byte*)tuple + 12));
        FreeItemId((ItemIdList*)((byte*)tuple + 8));
        ReleaseSharedCount((boost.detail.SharedCount*)((byte*)tuple + 4));
    }

    /// <summary>~tuple&lt;vector&lt;ItemIdList&gt;&gt;.</summary>
    internal static unsafe void DestroyTupleHolderElements(boost.tuples.ItemTupleHolderCons* tuple)
    {
        ReleaseItems((std.ItemIdVectorAlt*)tuple);
    }

    internal static unsafe _ITEMIDLIST* GetItemIdPointer(ItemIdList* item)
    {
        return (_ITEMIDLIST*)*(uint*)item;
    }

    /// <summary>The container of an iterator: its auxiliary object points back at it.</summary>
    internal static unsafe std._Container_base_aux* GetIteratorContainer(std._Iterator_base_aux* iterator)
    {
        int* aux = (int*)*(uint*)iterator;
        return aux == null ? null : (std._Container_base_aux*)*aux;
    }

    /// <summary>bounds&lt;int&gt;::highest().</summary>
    internal static unsafe int GetRangeMaximum()
    {
        return int.MaxValue;
    }

    internal static unsafe bool IsIteratorBaseValid(std._Iterator_base_aux* iterator)
    {
        return GetIteratorContainer(iterator) != null;
    }

    /// <summary>A task runs on another thread than the one its parent belongs to.</summary>
    internal static unsafe bool IsTaskStolen(tbb.task* t)
    {
        byte* prefix = (byte*)GetTaskPrefix(t, null);
        tbb.task* parent = (tbb.task*)*(uint*)(prefix + 12);
        return parent != null && *(int*)(prefix + 8) != *(int*)((byte*)GetTaskPrefix(parent, null) + 8);
    }

    internal static unsafe bool IteratorBaseEquals(std._Iterator_base_aux* left, std._Iterator_base_aux* right)
    {
        return *(int*)left == *(int*)right;
    }

    /// <summary>bounds&lt;int&gt;::lowest().</summary>
    internal static unsafe int QueryCurrentSize()
    {
        return int.MinValue;
    }

    /// <summary>
    /// ~shared_count: the counted object (+0 a GCHandle to its dispose Action, called with the
    /// object's address; +4 the use count; +8 the weak count) is disposed with the last use and
    /// freed with the last weak reference.
    /// </summary>
    internal static unsafe void ReleaseCount(boost.detail.sp_counted_base* sharedCount)
    {
        byte* counted = (byte*)*(uint*)sharedCount;
        if (counted == null || Interlocked.Decrement(ref *(int*)(counted + 4)) != 0)
        {
            return;
        }
        GCHandle dispose = GCHandle.FromIntPtr((IntPtr)(*(int*)counted));
        ((Action<IntPtr>)dispose.Target)((IntPtr)counted);
        if (Interlocked.Decrement(ref *(int*)(counted + 8)) == 0)
        {
            dispose.Free();
            delete(counted);
        }
    }

    internal static unsafe void ReleaseEnumInterface(ATL.EnumIDListPtrBase* enumIdList)
    {
        if ((void*)*(uint*)enumIdList != null)
        {
            IUnknown_Release((void*)*(uint*)enumIdList);
        }
    }

    internal static unsafe void ReleaseInterface(ATL.ShellFolderPtrBase* shellFolder)
    {
        if ((void*)*(uint*)shellFolder != null)
        {
            IUnknown_Release((void*)*(uint*)shellFolder);
        }
    }

    /// <summary>
    /// ~task_scheduler_init (the runner's +24): the thread pool stays, so only the runner's hold
    /// on it goes.
    /// </summary>
    internal static unsafe void ResetRunnerState(TestRunner* runner)
    {
        *(int*)((byte*)runner + 24) = 0;
    }

    /// <summary>~vector of the tests.</summary>
    internal static unsafe void ResetRunnerTests(TestRunner* runner)
    {
        ResetStringStorage((std.StringStorage*)runner);
    }

    /// <summary>
    /// parallel_for: the range runs as a root task under a waiting task, split across the thread
    /// pool; returns when all of it has run, rethrowing the first failure.
    /// </summary>
    internal static unsafe void RunParallelFor(tbb.BlockedRange* range, TestRunner.Apply* body, tbb.auto_partitioner* partitioner)
    {
        if (IsNotEqualRange(range))
        {
            return;
        }
        var group = new task_group();
        GCHandle handle = GCHandle.Alloc(group);
        tbb.task* waiter = task_allocate(4u, null, 0, (int)GCHandle.ToIntPtr(handle));
        *(int*)waiter = task_execute_handle(t => { group.done.Set(); return IntPtr.Zero; });
        SetRefCount(waiter, 1);
        tbb.task* root = (tbb.task*)Allocate(32u, AsChildProxy(waiter));
        *(int*)root = task_execute_handle(start_for_execute);
        *(tbb.BlockedRange*)((byte*)root + 4) = *range;
        *(int*)((byte*)root + 24) = *(int*)body;
        InitPartition((tbb.auto_partitioner.partition_type*)((byte*)root + 28), partitioner);
        task_run(root);
        group.done.Wait();
        handle.Free();
        if (group.failure != null)
        {
            ExceptionDispatchInfo.Capture(group.failure).Throw();
        }
    }

    /// <summary>first.spawn(second): second goes to the thread pool.</summary>
    internal static unsafe void SpawnTask(tbb.task* first, tbb.task* second)
    {
        *(int*)((byte*)GetTaskPrefix(second, null) + 8) = Thread.CurrentThread.ManagedThreadId;
        *((byte*)GetTaskPrefix(second, null) + 24) = 2;
        ThreadPool.QueueUserWorkItem(task => task_run((tbb.task*)(IntPtr)task), (IntPtr)second);
    }

    internal static unsafe boost.ElementPtr* UninitializedCopy(boost.ElementPtr* _First, boost.ElementPtr* _Last, boost.ElementPtr* _Ptr, std.Allocator* allocator)
    {
        for (; _First != _Last; _First = (boost.ElementPtr*)((byte*)_First + 32), _Ptr = (boost.ElementPtr*)((byte*)_Ptr + 32))
        {
            ConstructAt(allocator, _Ptr, _First);
        }
        return _Ptr;
    }

    internal static unsafe ItemIdList* UninitializedCopyItemRange(ItemIdList* _First, ItemIdList* _Last, ItemIdList* _Ptr, std.ItemIdAllocator* allocator)
    {
        for (; _First != _Last; _First = (ItemIdList*)((byte*)_First + 4), _Ptr = (ItemIdList*)((byte*)_Ptr + 4))
        {
            ConstructItemId(_Ptr, _First);
        }
        return _Ptr;
    }

    internal static unsafe ItemIdList* UninitializedCopyItems(std.ItemIdConstIterator _First, std.ItemIdConstIterator _Last, ItemIdList* _Ptr, std.ItemIdAllocator* allocator)
    {
        return UninitializedCopyItemRange(GetItemFromIterator(&_First), GetItemFromIterator(&_Last), _Ptr, allocator);
    }

    internal static unsafe void UninitializedFill(boost.ElementPtr* _Ptr, uint _Count, boost.ElementPtr* _Val, std.Allocator* allocator)
    {
        for (; _Count > 0u; _Count--, _Ptr = (boost.ElementPtr*)((byte*)_Ptr + 32))
        {
            ConstructAt(allocator, _Ptr, _Val);
        }
    }

    internal static unsafe void UninitializedFillItems(ItemIdList* _Ptr, uint _Count, ItemIdList* _Val, std.ItemIdAllocator* allocator)
    {
        for (; _Count > 0u; _Count--, _Ptr = (ItemIdList*)((byte*)_Ptr + 4))
        {
            ConstructItemId(_Ptr, _Val);
        }
    }

    /// <summary>wostream &lt;&lt; double.</summary>
    internal static unsafe void WriteDoubleToStream(std.OutStream* os, double value)
    {
        stream_double(os, value);
    }

    /// <summary>ostream &lt;&lt; double.</summary>
    internal static unsafe void WriteDoubleValue(std.OutputStream* os, double value)
    {
        stream_double(os, value);
    }

    /// <summary>wostream &lt;&lt; unsigned.</summary>
    internal static unsafe void WriteToStream(std.OutStream* os, uint value)
    {
        stream_integer(os, value, false);
    }

    /// <summary>function_base::clear: drops the delegate's handle.</summary>
    internal static unsafe void ClearFunctionBase(boost.function_base* function)
    {
        if (*(int*)function != 0)
        {
            GcHandleWrapper.Destroy((GcHandleWrapper*)function);
        }
    }

    internal static unsafe boost.ElementPtr* CopyElements(boost.ElementPtr* _First, boost.ElementPtr* _Last, boost.ElementPtr* _Dest, std.Allocator* _Al)
    {
        for (; _First != _Last; _First = (boost.ElementPtr*)((byte*)_First + 32), _Dest = (boost.ElementPtr*)((byte*)_Dest + 32))
        {
            AssignElement(_Dest, _First);
        }
        return _Dest;
    }
}
