internal partial class Module1
{
    /// <summary>
    /// Only the positive side is tested. A value at or above GetRangeMaximum() + 1 reports
    /// cPosOverflow, and every smaller value, negatives included, reports cInRange. With a maximum
    /// of 255, 255.5 is in range and 256.0 overflows.
    /// </summary>
    internal static boost.numeric.range_check_result CheckRange(double value)
    {
        boost.numeric.range_check_result result;
        if(value >= GetRangeMaximum() + 1d) {
            result = boost.numeric.range_check_result.cPosOverflow;
        } else {
            result = boost.numeric.range_check_result.cInRange;
        }
        return result;
    }

    internal static int GetCurrentSize()
    {
        return QueryCurrentSize();
    }

    internal static unsafe void ResetDoubleSink(std.OutputStream* os, double* x)
    {
    }

    /// <summary>
    /// Dereferences x and passes the double by value to WriteDoubleValue, so x must point at a
    /// readable double; WriteDoubleWide does the same through WriteDoubleToStream.
    /// </summary>
    internal static unsafe void WriteDouble(std.OutputStream* os, double* x)
    {
        WriteDoubleValue(os, *x);
    }

    internal static unsafe void ResetDoubleSinkWide(std.OutStream* os, double* x)
    {
    }

    internal static unsafe void WriteDoubleWide(std.OutStream* os, double* x)
    {
        WriteDoubleToStream(os, *x);
    }

    /// <summary>
    /// This is a plain pointer reinterpretation: the proxy pointer has the task's own address with
    /// no offset applied. AsChildProxy does the same for the child proxy type.
    /// </summary>
    internal static unsafe tbb.@internal.allocate_continuation_proxy* AsContinuationProxy(tbb.task* t)
    {
        return (tbb.@internal.allocate_continuation_proxy*)t;
    }

    internal static unsafe tbb.@internal.allocate_child_proxy* AsChildProxy(tbb.task* t)
    {
        return (tbb.@internal.allocate_child_proxy*)t;
    }

    /// <summary>
    /// Rewrites the prefix block that GetTaskPrefix returns for t, using fields of new_parent's
    /// prefix. The byte at 24 is set to 3 and the word at 12 receives the new parent's address. The
    /// int at 20 becomes the parent's int at 20 plus one, so a parent holding 2 gives 3. The first
    /// word is copied from the parent's first word. The address is stored as a 32-bit uint, so this
    /// layout only holds where pointers are 32 bits.
    /// </summary>
    internal static unsafe void SetTaskParent(tbb.task* t, tbb.task* new_parent)
    {
        byte* prefix = (byte*)GetTaskPrefix(t, null);
        *(sbyte*)(prefix + 24) = 3;
        *(uint*)(prefix + 12) = (uint)new_parent;
        *(int*)(prefix + 20) = *(int*)((byte*)GetTaskPrefix(new_parent, null) + 20) + 1;
        *(uint*)prefix = *(uint*)GetTaskPrefix(new_parent, null);
    }

    /// <summary>
    /// Stores count into the int at offset 16 of t's prefix with a plain, non-atomic write.
    /// </summary>
    internal static unsafe void SetRefCount(tbb.task* t, int count)
    {
        *(int*)((byte*)GetTaskPrefix(t, null) + 16) = count;
    }

    /// <summary>
    /// The overload is chosen by proxy type. The continuation proxy goes to AllocateContinuation
    /// and the child proxy to AllocateChild, and both receive the byte count as their second
    /// argument.
    /// </summary>
    internal static unsafe void* Allocate(uint bytes, tbb.@internal.allocate_continuation_proxy* p)
    {
        return AllocateContinuation(p, bytes);
    }

    internal static unsafe void* Allocate(uint bytes, tbb.@internal.allocate_child_proxy* p)
    {
        return AllocateChild(p, bytes);
    }

    internal static unsafe void SetPartitionId(tbb.@internal.partition_type_base* partition, ushort id)
    {
    }

    internal static unsafe tbb.task* GetPartitionTask(tbb.@internal.partition_type_base* partition, tbb.task* t)
    {
        return null;
    }

    internal static unsafe bool HasPendingWork(tbb.@internal.partition_type_base* partition)
    {
        return false;
    }

    /// <summary>
    /// first and second go straight to SpawnTask; neither partition nor delay is read here.
    /// </summary>
    internal static unsafe void ForwardPartitionTasks(tbb.@internal.partition_type_base* partition, bool delay, tbb.task* first, tbb.task* second)
    {
        SpawnTask(first, second);
    }

    /// <summary>
    /// The first uint of the partition is treated as a chunk counter. If it is below 4 and
    /// IsTaskStolen(t) reports true, it is raised to 4 before the test, and the method returns true
    /// only when the counter then equals 1. Traces: counter 1 and not stolen returns true; counter
    /// 1 and stolen becomes 4 and returns false; counter 2 and not stolen returns false.
    /// </summary>
    internal static unsafe bool IsPartitionSplitting(tbb.auto_partitioner.partition_type* partition, tbb.task* t)
    {
        uint* chunks = (uint*)partition;
        if(*chunks < 4u && IsTaskStolen(t)) {
            *chunks = 4;
        }
        return *chunks == 1u;
    }

    /// <summary>
    /// The runner's memory is read as a StringStorage, so the test is appended to the
    /// 32-byte-element sequence whose first, last and end pointers sit at offsets 12, 16 and 20.
    /// </summary>
    internal static unsafe void RunTest(TestRunner* runner, boost.ElementPtr* test)
    {
        AppendElement((std.StringStorage*)runner, test);
    }

    internal static unsafe void ResetRunner(TestRunner* runner)
    {
        // Runner state is reset before the test list, and both calls run on every reset.
        ResetRunnerState(runner);
        ResetRunnerTests(runner);
    }

    /// <summary>
    /// The first 32-bit word of apply is set to the runner's address and apply itself is returned,
    /// so the caller supplies the memory.
    /// </summary>
    internal static unsafe TestRunner.Apply* CreateApply(TestRunner.Apply* apply, TestRunner* test_runner)
    {
        *(uint*)apply = (uint)test_runner;
        return apply;
    }

    /// <summary>
    /// AddReference passes the addend down through AtomicAdd and InterlockedAdd to AtomicFetchAdd.
    /// Adding 1 here gives the post-increment count when that call yields the value held before the
    /// add, so 4 before returns 5.
    /// </summary>
    internal static unsafe uint IncrementRefCount(tbb.@internal.AtomicCounter* counter)
    {
        return AddReference(counter, 1u) + 1u;
    }

    internal static unsafe std.VectorIterator* BeginFrom(std.StringStorage* storage, std.VectorIterator* iterator)
    {
        // Binds the iterator to the first-element pointer at offset 12 of storage; EndFrom does
        // the same with the last pointer at offset 16. Both go through SeekIteratorTo, which
        // checks that the pointer lies inside the container.
        BindIterator(iterator, (boost.ElementPtr*)*(uint*)((byte*)storage + 12), (std._Container_base_aux*)storage);
        return iterator;
    }

    internal static unsafe std.VectorIterator* EndFrom(std.StringStorage* storage, std.VectorIterator* iterator)
    {
        BindIterator(iterator, (boost.ElementPtr*)*(uint*)((byte*)storage + 16), (std._Container_base_aux*)storage);
        return iterator;
    }

    /// <summary>
    /// This is the dereference check. The iterator must pass IsIteratorBaseValid, and its current
    /// pointer at offset 4 must lie strictly before the container's last pointer at offset 16.
    /// Asking for the value at the end position therefore reaches _invalid_parameter_noinfo.
    /// </summary>
    internal static unsafe boost.ElementPtr* GetCurrentValue(std.VectorConstIterator* iterator)
    {
        if(!IsIteratorBaseValid((std._Iterator_base_aux*)iterator)) {
            _invalid_parameter_noinfo();
        }
        boost.ElementPtr* current = (boost.ElementPtr*)*(uint*)((byte*)iterator + 4);
        if(current >= (boost.ElementPtr*)*(uint*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)iterator) + 16)) {
            _invalid_parameter_noinfo();
        }
        return current;
    }

    /// <summary>
    /// Applies the same two checks as GetCurrentValue, so an end iterator cannot be advanced. It
    /// then moves the current pointer forward by one 32-byte element, so a position at byte 64
    /// moves to byte 96.
    /// </summary>
    internal static unsafe std.VectorConstIterator* AdvanceIterator(std.VectorConstIterator* iterator)
    {
        if(!IsIteratorBaseValid((std._Iterator_base_aux*)iterator)) {
            _invalid_parameter_noinfo();
        }
        uint* current = (uint*)((byte*)iterator + 4);
        if((byte*)*current >= (byte*)*(uint*)((byte*)GetIteratorContainer((std._Iterator_base_aux*)iterator) + 16)) {
            _invalid_parameter_noinfo();
        }
        *current = *current + 32;
        return iterator;
    }

    internal static unsafe bool IsNotEqualIterator(std.VectorConstIterator* iterator, std.VectorConstIterator* _Right)
    {
        return !AreIteratorsEqual(iterator, _Right);
    }

    internal static unsafe uint AddReference(tbb.@internal.AtomicCounter* counter, uint addend)
    {
        return AtomicAdd(counter, addend);
    }

    internal static unsafe uint GetSize(std.StringStorage* storage)
    {
        // A null first pointer marks storage with no buffer and is reported as size 0 without
        // reading the last pointer. Otherwise the byte span is shifted right by 5, one element per
        // 32 bytes, so a 96-byte span gives 3.
        byte* first = (byte*)*(uint*)((byte*)storage + 12);
        if(first == null) {
            return 0u;
        }
        // The count is measured from the pointer at offset 12 to the pointer at offset 16.
        return (uint)((int)((byte*)*(uint*)((byte*)storage + 16) - first) >> 5);
    }

    /// <summary>
    /// For example, a 256-byte span from first to end gives a capacity of 8.
    /// </summary>
    internal static unsafe uint GetCapacity(std.StringStorage* storage)
    {
        // Measures from offset 12 to offset 20 and divides by 32. There is no null check here.
        // When both pointers are null the span is 0, so the result is 0 as well.
        return (uint)((int)((byte*)*(uint*)((byte*)storage + 20) - (byte*)*(uint*)((byte*)storage + 12)) >> 5);
    }

    /// <summary>
    /// All three pointers are zeroed before any check, so a zero capacity leaves the storage empty
    /// and returns false. A capacity above GetAllocatorMax goes to ThrowLengthError with the
    /// pointers still null. Otherwise the buffer comes from AllocateBuffer, and last starts equal
    /// to first because nothing has been constructed yet. End is first plus _Capacity * 32 bytes,
    /// so 4 elements put end 128 bytes past first.
    /// </summary>
    internal static unsafe bool ReserveStorage(std.StringStorage* storage, uint _Capacity)
    {
        uint* first = (uint*)((byte*)storage + 12);
        uint* last = (uint*)((byte*)storage + 16);
        uint* end = (uint*)((byte*)storage + 20);
        *first = 0u;
        *last = 0u;
        *end = 0u;
        if(_Capacity == 0u) {
            return false;
        }
        if(GetAllocatorMax(storage) < _Capacity) {
            ThrowLengthError();
        } else {
            *first = (uint)AllocateBuffer((std.Allocator*)((byte*)storage + 8), _Capacity);
            *last = *first;
            *end = *first + _Capacity * 32;
        }
        return true;
    }

    /// <summary>
    /// UninitializedFill constructs _Count copies of _Val from _Ptr onward, using the allocator at
    /// offset 8. The return value points one past the last filled element, so 3 elements give _Ptr
    /// plus 96 bytes.
    /// </summary>
    internal static unsafe boost.ElementPtr* FillUninitialized(std.StringStorage* storage, boost.ElementPtr* _Ptr, uint _Count, boost.ElementPtr* _Val)
    {
        UninitializedFill(_Ptr, _Count, _Val, (std.Allocator*)((byte*)storage + 8));
        return (boost.ElementPtr*)((byte*)_Ptr + _Count * 32u);
    }

    internal static unsafe std.Allocator* GetAllocator(std.Allocator* allocator)
    {
        return allocator;
    }

    internal static unsafe std.Allocator* MoveAllocator(std.Allocator* allocator, std.Allocator* other)
    {
        return allocator;
    }

    /// <summary>
    /// Comparison is only permitted between a valid iterator and one of the same container, as
    /// judged by IteratorBaseEquals; any other pair reaches _invalid_parameter_noinfo. The result
    /// compares the current pointers at offset 4.
    /// </summary>
    internal static unsafe bool AreIteratorsEqual(std.VectorConstIterator* iterator, std.VectorConstIterator* _Right)
    {
        if(!IsIteratorBaseValid((std._Iterator_base_aux*)iterator) || !IteratorBaseEquals((std._Iterator_base_aux*)iterator, (std._Iterator_base_aux*)_Right)) {
            _invalid_parameter_noinfo();
        }
        return (byte*)*(uint*)((byte*)iterator + 4) == (byte*)*(uint*)((byte*)_Right + 4);
    }

    internal static unsafe std.VectorIterator* BindIterator(std.VectorIterator* iterator, boost.ElementPtr* _Ptr, std._Container_base_aux* _Pvector)
    {
        SeekIteratorTo((std.VectorConstIterator*)iterator, _Ptr, _Pvector);
        return iterator;
    }

    /// <summary>
    /// The allocator lives at offset 8 of the storage, the same place the fill and copy helpers
    /// pass along.
    /// </summary>
    internal static unsafe uint GetAllocatorMax(std.StringStorage* storage)
    {
        return GetMaxAllocationCount((std.Allocator*)((byte*)storage + 8));
    }

    /// <summary>
    /// AllocateElements receives only the count; the allocator argument is not forwarded.
    /// </summary>
    internal static unsafe boost.ElementPtr* AllocateBuffer(std.Allocator* allocator, uint _Count)
    {
        return AllocateElements(_Count, null);
    }

    /// <summary>
    /// Resets the iterator first. It then requires a non-null container and a target between the
    /// container's first pointer (offset 12) and last pointer (offset 16) inclusive, so the end
    /// position is accepted. Only after that check is the container recorded through
    /// CopyIteratorBaseFrom and the pointer stored at offset 4.
    /// </summary>
    internal static unsafe std.VectorConstIterator* SeekIteratorTo(std.VectorConstIterator* iterator, boost.ElementPtr* _Ptr, std._Container_base_aux* _Pvector)
    {
        ResetIterator((std.RandomIteratorBase*)iterator);
        if(_Pvector == null || (boost.ElementPtr*)*(uint*)((byte*)_Pvector + 12) > _Ptr || !(_Ptr <= (boost.ElementPtr*)*(uint*)((byte*)_Pvector + 16))) {
            _invalid_parameter_noinfo();
        }
        CopyIteratorBaseFrom((std._Iterator_base_aux*)iterator, _Pvector);
        *(uint*)((byte*)iterator + 4) = (uint)_Ptr;
        return iterator;
    }

    /// <summary>
    /// Uses the same same-container check as AreIteratorsEqual. The byte difference, this minus
    /// _Right, is taken as a signed int before the arithmetic shift by 5, so the sign survives: 160
    /// bytes gives 5 and -64 bytes gives -2.
    /// </summary>
    internal static unsafe int IteratorDistance(std.VectorConstIterator* iterator, std.VectorConstIterator* _Right)
    {
        if(!IsIteratorBaseValid((std._Iterator_base_aux*)iterator) || !IteratorBaseEquals((std._Iterator_base_aux*)iterator, (std._Iterator_base_aux*)_Right)) {
            _invalid_parameter_noinfo();
        }
        return (int)((byte*)*(uint*)((byte*)iterator + 4) - (byte*)*(uint*)((byte*)_Right + 4)) >> 5;
    }

    internal static unsafe std.RandomIteratorBase* ResetIterator(std.RandomIteratorBase* iterator)
    {
        ResetBaseIterator((std.IteratorBaseCore*)iterator);
        return iterator;
    }

    internal static unsafe std.IteratorBaseCore* ResetBaseIterator(std.IteratorBaseCore* iterator)
    {
        ResetIteratorBase((std._Iterator_base_aux*)iterator);
        return iterator;
    }

    /// <summary>
    /// Returns 134217727, because the comparison with 0 always holds. That cap times 32 bytes is
    /// still below 2^32, so the _Capacity * 32 product in ReserveStorage cannot overflow for any
    /// capacity that passes its check.
    /// </summary>
    internal static unsafe uint GetMaxAllocationCount(std.Allocator* allocator)
    {
        uint count = 134217727u;
        return 0u < count ? count : 1u;
    }

    internal static unsafe boost.ElementPtr* AssignFunction(boost.ElementPtr* target, boost.ElementPtr* source)
    {
        AssignFunctionBase((boost.FunctionHolder*)target, (boost.FunctionHolder*)source);
        return target;
    }

    internal static unsafe std.VectorIterator* OffsetIterator(std.VectorIterator* iterator, int _Off)
    {
        AdvanceIteratorBy((std.VectorConstIterator*)iterator, _Off);
        return iterator;
    }

    /// <summary>
    /// The target position is computed and checked against the container's first and last pointers
    /// before it is stored. A move that would leave [first, last] reaches
    /// _invalid_parameter_noinfo, while landing exactly on last is allowed. An offset of -2 moves
    /// back 64 bytes.
    /// </summary>
    internal static unsafe std.VectorConstIterator* AdvanceIteratorBy(std.VectorConstIterator* iterator, int _Off)
    {
        if(!IsIteratorBaseValid((std._Iterator_base_aux*)iterator)) {
            _invalid_parameter_noinfo();
        }
        uint* current = (uint*)((byte*)iterator + 4);
        byte* container = (byte*)GetIteratorContainer((std._Iterator_base_aux*)iterator);
        byte* target = (byte*)*current + _Off * 32;
        if(target > (byte*)*(uint*)(container + 16) || target < (byte*)*(uint*)(container + 12)) {
            _invalid_parameter_noinfo();
        }
        *current = (uint)((byte*)*current + _Off * 32);
        return iterator;
    }

    /// <summary>
    /// The target is cleared before the source's target is assigned, so whatever the target held is
    /// cleared first.
    /// </summary>
    internal static unsafe boost.FunctionHolder* AssignFunctionBase(boost.FunctionHolder* target, boost.FunctionHolder* source)
    {
        ClearFunctionBase((boost.function_base*)target);
        AssignFunctionTarget(target, source);
        return target;
    }

    internal static unsafe void ParallelApply(tbb.BlockedRange* range, TestRunner.Apply* body, tbb.auto_partitioner* partitioner)
    {
        RunParallelFor(range, body, partitioner);
    }

    internal static unsafe boost.ValueHolder* MakeHandle(boost.ValueHolder* holder, tbb.AtomicCount* x)
    {
        return ConstructHandle(holder, x);
    }

    /// <summary>
    /// The addend is cast to int for InterlockedAdd and the result cast back, under C#'s default
    /// unchecked conversion. An addend of 4294967295 therefore becomes -1 and acts as a decrement.
    /// </summary>
    internal static unsafe uint AtomicAdd(tbb.@internal.AtomicCounter* counter, uint addend)
    {
        return (uint)InterlockedAdd(counter, (int)addend);
    }

    /// <summary>
    /// Copies rather than searches. The range [_First, _Last) is copied into uninitialized memory
    /// at _Ptr with the allocator at offset 8, and UninitializedCopy's result is returned.
    /// </summary>
    internal static unsafe boost.ElementPtr* FindInRange(std.StringStorage* storage, boost.ElementPtr* _First, boost.ElementPtr* _Last, boost.ElementPtr* _Ptr)
    {
        return UninitializedCopy(_First, _Last, _Ptr, (std.Allocator*)((byte*)storage + 8));
    }

    internal static unsafe std.IteratorBaseAlt* GetAllocatorRef(std.IteratorBaseAlt* iterator, std.Allocator* allocator)
    {
        return iterator;
    }

    internal static unsafe int InterlockedAdd(void* location, int addend)
    {
        return AtomicFetchAdd(location, addend);
    }

    internal static unsafe void SetPartitionIdForTask(tbb.@internal.StartForTask* t, ushort id)
    {
        // The partition object sits at offset 28 inside the task, and the id is forwarded to it.
        SetPartitionId((tbb.@internal.partition_type_base*)((byte*)t + 28), id);
    }

    internal static unsafe bool IsNotEqualRange(tbb.BlockedRange* range)
    {
        // The range's begin iterator is at offset 0 and its end at offset 8. The result is true
        // unless end lies before begin, so an empty range, with begin equal to end, also yields
        // true.
        return !IsLessIterator((std.VectorConstIterator*)((byte*)range + 8), (std.VectorConstIterator*)range);
    }

    internal static unsafe void ReleaseTask(tbb.@internal.StartForTask* t)
    {
        DestroyTask((tbb.task*)t);
    }

    /// <summary>
    /// Has the same validity and same-container requirement as the other comparisons; ordering is
    /// by the raw current pointer at offset 4.
    /// </summary>
    internal static unsafe bool IsLessIterator(std.VectorConstIterator* iterator, std.VectorConstIterator* _Right)
    {
        if(!IsIteratorBaseValid((std._Iterator_base_aux*)iterator) || !IteratorBaseEquals((std._Iterator_base_aux*)iterator, (std._Iterator_base_aux*)_Right)) {
            _invalid_parameter_noinfo();
        }
        return (byte*)*(uint*)((byte*)iterator + 4) < (byte*)*(uint*)((byte*)_Right + 4);
    }

    /// <summary>
    /// Through UnwrapIteratorTagged this simply dereferences _It; the tag only selects the
    /// overload.
    /// </summary>
    internal static unsafe boost.ElementPtr* UnwrapIterator(boost.ElementPtr** _It)
    {
        return UnwrapIteratorTagged(_It, default(std._Unchanged_checked_iterator_base_type_tag));
    }

    /// <summary>
    /// Assigns *_Val to each 32-byte element in [_First, _Last), and equal pointers make it a
    /// no-op. _Last must be reachable from _First in 32-byte steps, or the loop does not stop.
    /// </summary>
    internal static unsafe void FillRange(boost.ElementPtr* _First, boost.ElementPtr* _Last, boost.ElementPtr* _Val)
    {
        for(; _First != _Last; _First = (boost.ElementPtr*)((byte*)_First + 32)) {
            AssignElement(_First, _Val);
        }
    }

    internal static unsafe std.random_access_iterator_tag* SelectRandomAccessTag(std.random_access_iterator_tag* tag, boost.ElementPtr** first, boost.ElementPtr** last)
    {
        return tag;
    }

    internal static unsafe std._Undefined_move_tag UndefinedMoveTag(boost.ElementPtr** iterator)
    {
        return default(std._Undefined_move_tag);
    }

    internal static unsafe void ConstructAt(std.Allocator* allocator, boost.ElementPtr* _Ptr, boost.ElementPtr* _Val)
    {
        ConstructElement(_Ptr, _Val);
    }

    /// <summary>
    /// Returns true when the uint at offset 16 of the range is below GetRemainingCount, which reads
    /// the iterators at offsets 0 and 8.
    /// </summary>
    internal static unsafe bool HasRemaining(tbb.BlockedRange* range)
    {
        return *(uint*)((byte*)range + 16) < GetRemainingCount(range);
    }

    /// <summary>
    /// IteratorDistance subtracts its second argument from its first. This is therefore the
    /// position at offset 0 minus the one at offset 8, counted in elements and reinterpreted as
    /// uint.
    /// </summary>
    internal static unsafe uint GetRemainingCount(tbb.BlockedRange* range)
    {
        return (uint)IteratorDistance((std.VectorConstIterator*)range, (std.VectorConstIterator*)((byte*)range + 8));
    }

    /// <summary>
    /// The argument is cast to function_base*, so this calls that overload rather than itself.
    /// </summary>
    internal static unsafe boost.FunctionHolder* ClearFunctionBase(boost.FunctionHolder* function)
    {
        ClearFunctionBase((boost.function_base*)function);
        return function;
    }

    /// <summary>
    /// The tag parameters only select this overload; the copy itself is done by CopyElements with
    /// the given allocator.
    /// </summary>
    internal static unsafe boost.ElementPtr* CopyRangeChecked(boost.ElementPtr* _First, boost.ElementPtr* _Last, boost.ElementPtr* _Dest, std.Allocator* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
    {
        return CopyElements(_First, _Last, _Dest, _Al);
    }

    internal static unsafe boost.ElementPtr* UnwrapIteratorTagged(boost.ElementPtr** _It, std._Unchanged_checked_iterator_base_type_tag tag)
    {
        return *_It;
    }

    /// <summary>
    /// Walks both ranges from their ends toward the front, stepping back 32 bytes before each
    /// assignment. When the destination overlaps the source further to the right, each source
    /// element is read before it is overwritten. Returns the new start of the destination, so
    /// copying 2 elements into a range ending at D returns D minus 64 bytes.
    /// </summary>
    internal static unsafe boost.ElementPtr* CopyBackward(boost.ElementPtr* _First, boost.ElementPtr* _Last, boost.ElementPtr* _Dest, std.forward_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        while(_First != _Last) {
            _Last = (boost.ElementPtr*)((byte*)_Last - 32);
            _Dest = (boost.ElementPtr*)((byte*)_Dest - 32);
            AssignElement(_Dest, _Last);
        }
        return _Dest;
    }

    internal static unsafe void ResetHandleSink(std.OutStream* os, tbb.AtomicCount* x)
    {
    }

    /// <summary>
    /// The counter is read through LoadAtomicCounter, and that value, not the pointer, is written
    /// to the stream.
    /// </summary>
    internal static unsafe void WriteHandle(std.OutStream* os, tbb.AtomicCount* x)
    {
        WriteToStream(os, LoadAtomicCounter((tbb.@internal.AtomicCounter*)x));
    }

    /// <summary>
    /// The error code is the int stored at offset 4 of the exception object.
    /// </summary>
    internal static unsafe ShellException.CODE GetShellErrorCode(ShellException* exception)
    {
        return (ShellException.CODE)(*(int*)((byte*)exception + 4));
    }

    /// <summary>
    /// Only the pointer word in each wrapper is exchanged; the item lists themselves are neither
    /// copied nor freed.
    /// </summary>
    internal static unsafe void SwapItemIds(ItemIdList* item, ItemIdList* other)
    {
        _ITEMIDLIST* temp = (_ITEMIDLIST*)*(uint*)other;
        *(uint*)other = *(uint*)item;
        *(uint*)item = (uint)temp;
    }

    /// <summary>
    /// ILFree runs only for a non-null pointer, and the wrapper's pointer is left unchanged
    /// afterward.
    /// </summary>
    internal static unsafe void FreeItemId(ItemIdList* item)
    {
        if((_ITEMIDLIST*)*(uint*)item != null) {
            ILFree((_ITEMIDLIST*)*(uint*)item);
        }
    }

    internal static unsafe bool IsNullItemId(ItemIdList* item)
    {
        return (_ITEMIDLIST*)*(uint*)item == null;
    }

    /// <summary>
    /// Two null lists compare equal, and a null list against a non-null one compares unequal, so
    /// ILIsEqual only ever sees two non-null pointers. Its BOOL result counts as equal only when it
    /// is exactly 1.
    /// </summary>
    internal static unsafe bool ItemIdsEqual(ItemIdList* item, ItemIdList* other)
    {
        if(IsNullItemId(item) && IsNullItemId(other)) {
            return true;
        }
        if(IsNullItemId(item) != IsNullItemId(other)) {
            return false;
        }
        return ILIsEqual(GetItemIdPointer(item), GetItemIdPointer(other)) == 1;
    }

    internal static unsafe bool ItemIdsNotEqual(ItemIdList* item, ItemIdList* other)
    {
        return !ItemIdsEqual(item, other);
    }

    internal static unsafe void DestroyTuple(boost.tuples.ItemTuple* tuple)
    {
        DestroyTupleElements((boost.tuples.ItemTupleCons*)tuple);
    }

    internal static unsafe void DestroyTupleHolder(boost.tuples.ItemTupleHolder* holder)
    {
        DestroyTupleHolderElements((boost.tuples.ItemTupleHolderCons*)holder);
    }

    internal static unsafe void ReleaseAtlHandle(ATL.ShellFolderPtr* handle)
    {
        ReleaseInterface((ATL.ShellFolderPtrBase*)handle);
    }

    internal static unsafe void ReleaseAtlEnum(ATL.EnumIDListPtr* handle)
    {
        ReleaseEnumInterface((ATL.EnumIDListPtrBase*)handle);
    }

    internal static unsafe bool IsNullPidl(boost.PidlHandle* pidl)
    {
        return (void*)*(uint*)pidl == null;
    }

    /// <summary>
    /// Binds the iterator to the vector's first pointer at offset 12, while InitSequenceEnd uses
    /// the last pointer at offset 16. The elements here are 4-byte item-list wrappers.
    /// </summary>
    internal static unsafe std.ItemIdConstIterator* InitSequence(std.ItemIdVector* vector, std.ItemIdConstIterator* iterator)
    {
        InitIterator((std.ItemIdConstIteratorAlt*)iterator, (ItemIdList*)*(uint*)((byte*)vector + 12), (std._Container_base_aux*)vector);
        return iterator;
    }

    internal static unsafe std.ItemIdConstIterator* InitSequenceEnd(std.ItemIdVector* vector, std.ItemIdConstIterator* iterator)
    {
        InitIterator((std.ItemIdConstIteratorAlt*)iterator, (ItemIdList*)*(uint*)((byte*)vector + 16), (std._Container_base_aux*)vector);
        return iterator;
    }

    internal static unsafe ATL.ShellFolderPtr* ResetAtlHandle(ATL.ShellFolderPtr* handle)
    {
        ClearAtlHandle((ATL.ShellFolderPtrBase*)handle);
        return handle;
    }

    /// <summary>
    /// Returns the stored interface pointer. GetInterfaceAddress instead returns the address of the
    /// slot itself, which a caller can pass as an out parameter to fill it.
    /// </summary>
    internal static unsafe IShellFolder* GetInterfacePointer(ATL.ShellFolderPtrBase* handle)
    {
        return (IShellFolder*)*(uint*)handle;
    }

    internal static unsafe IShellFolder** GetInterfaceAddress(ATL.ShellFolderPtrBase* handle)
    {
        return (IShellFolder**)handle;
    }

    internal static unsafe boost.OptionalItemId* ResetOptional(boost.OptionalItemId* optional)
    {
        ResetOptionalFlag((boost.optional_detail.OptionalBase*)optional);
        return optional;
    }

    /// <summary>
    /// Goes through SetOptional, which clears the flag before constructing the value.
    /// </summary>
    internal static unsafe boost.OptionalItemId* AssignOptional(boost.OptionalItemId* optional, ItemIdList* val)
    {
        SetOptional((boost.optional_detail.OptionalBase*)optional, val);
        return optional;
    }

    internal static unsafe void DisposeOptional(boost.OptionalItemId* optional)
    {
        DisposeOptionalValue((boost.optional_detail.OptionalBase*)optional);
    }

    /// <summary>
    /// Passes through GetOptionalPidl, GetOptionalPidlValue and ReturnPointer. Each of these hands
    /// back the address of the storage slot at offset 4 without consulting the flag.
    /// </summary>
    internal static unsafe ItemIdList* GetOptionalValue(boost.OptionalItemId* optional)
    {
        return GetOptionalPidl(optional);
    }

    internal static unsafe bool IsOptionalEmpty(boost.OptionalItemId* optional)
    {
        return !HasOptionalValue((boost.optional_detail.OptionalBase*)optional);
    }

    internal static unsafe ATL.EnumIDListPtr* ResetEnumHandle(ATL.EnumIDListPtr* handle)
    {
        ClearEnumHandle((ATL.EnumIDListPtrBase*)handle);
        return handle;
    }

    internal static unsafe IEnumIDList** GetEnumAddress(ATL.EnumIDListPtrBase* handle)
    {
        return (IEnumIDList**)handle;
    }

    internal static unsafe ATL.EnumIDListNoAddRef* GetEnumPointer(ATL.EnumIDListPtrBase* handle)
    {
        return (ATL.EnumIDListNoAddRef*)*(uint*)handle;
    }

    internal static unsafe bool IsSameEnum(ATL.EnumIDListPtrBase* handle, IEnumIDList* pT)
    {
        return (IEnumIDList*)*(uint*)handle == pT;
    }

    /// <summary>
    /// Fills _Count 4-byte wrappers from _Ptr onward using the allocator at offset 8, and returns
    /// the position just after them, so 5 items give _Ptr plus 20 bytes.
    /// </summary>
    internal static unsafe ItemIdList* CopyItemIds(std.ItemIdVector* vector, ItemIdList* _Ptr, uint _Count, ItemIdList* _Val)
    {
        UninitializedFillItems(_Ptr, _Count, _Val, (std.ItemIdAllocator*)((byte*)vector + 8));
        return (ItemIdList*)((byte*)_Ptr + _Count * 4u);
    }

    /// <summary>
    /// This is the 4-byte counterpart of IteratorDistance: a 12-byte difference gives 3, and a
    /// negative difference stays negative.
    /// </summary>
    internal static unsafe int IteratorDifference4(std.ItemIdConstIterator* iterator, std.ItemIdConstIterator* _Right)
    {
        if(!IsIteratorBaseValid((std._Iterator_base_aux*)iterator) || !IteratorBaseEquals((std._Iterator_base_aux*)iterator, (std._Iterator_base_aux*)_Right)) {
            _invalid_parameter_noinfo();
        }
        return (int)((byte*)*(uint*)((byte*)iterator + 4) - (byte*)*(uint*)((byte*)_Right + 4)) >> 2;
    }

    /// <summary>
    /// Writes zero into the interface slot without calling anything on what it held.
    /// </summary>
    internal static unsafe ATL.ShellFolderPtrBase* ClearAtlHandle(ATL.ShellFolderPtrBase* handle)
    {
        *(uint*)handle = 0u;
        return handle;
    }

    internal static unsafe ItemIdList* GetOptionalPidl(boost.OptionalItemId* optional)
    {
        return GetOptionalPidlValue((boost.optional_detail.OptionalBase*)optional);
    }

    /// <summary>
    /// The optional keeps a flag byte at offset 0, where nonzero means a value is present, and the
    /// stored item list at offset 4, as GetOptionalStorage reads it.
    /// </summary>
    internal static unsafe boost.optional_detail.OptionalBase* ResetOptionalFlag(boost.optional_detail.OptionalBase* optional)
    {
        *(byte*)optional = 0;
        return optional;
    }

    /// <summary>
    /// The flag is cleared before ConstructOptional runs, so the optional does not report a value
    /// while construction is under way.
    /// </summary>
    internal static unsafe boost.optional_detail.OptionalBase* SetOptional(boost.optional_detail.OptionalBase* optional, ItemIdList* val)
    {
        *(byte*)optional = 0;
        ConstructOptional(optional, val);
        return optional;
    }

    internal static unsafe void DisposeOptionalValue(boost.optional_detail.OptionalBase* optional)
    {
        DestroyOptionalValue(optional);
    }

    internal static unsafe bool HasOptionalValue(boost.optional_detail.OptionalBase* optional)
    {
        return *(byte*)optional != 0;
    }

    internal static unsafe ATL.EnumIDListPtrBase* ClearEnumHandle(ATL.EnumIDListPtrBase* handle)
    {
        *(uint*)handle = 0u;
        return handle;
    }

    internal static unsafe std.ItemIdIterator* AdvanceItemIterator(std.ItemIdIterator* iterator, int _Off)
    {
        AdvanceIteratorInt((std.ItemIdConstIterator*)iterator, _Off);
        return iterator;
    }

    /// <summary>
    /// Only an optional holding a value frees it. ReleaseOptionalPidl frees the item list through
    /// FreeItemId and then clears the flag, so a second call does nothing.
    /// </summary>
    internal static unsafe void DestroyOptionalValue(boost.optional_detail.OptionalBase* optional)
    {
        if(*(byte*)optional != 0) {
            ReleaseOptionalPidl(optional, default(boost.mpl.ObjectTag));
        }
    }

    internal static unsafe ItemIdList* GetOptionalPidlValue(boost.optional_detail.OptionalBase* optional)
    {
        return ReturnPointer(optional, GetOptionalStorage(optional), default(boost.mpl.ObjectTag));
    }

    /// <summary>
    /// Performs the same check as AdvanceIteratorBy, but with 4-byte elements. An offset of 3 moves
    /// 12 bytes, and a target outside [first, last] reaches _invalid_parameter_noinfo.
    /// </summary>
    internal static unsafe std.ItemIdConstIterator* AdvanceIteratorInt(std.ItemIdConstIterator* iterator, int _Off)
    {
        if(!IsIteratorBaseValid((std._Iterator_base_aux*)iterator)) {
            _invalid_parameter_noinfo();
        }
        uint* current = (uint*)((byte*)iterator + 4);
        byte* container = (byte*)GetIteratorContainer((std._Iterator_base_aux*)iterator);
        byte* target = (byte*)*current + _Off * 4;
        if(target > (byte*)*(uint*)(container + 16) || target < (byte*)*(uint*)(container + 12)) {
            _invalid_parameter_noinfo();
        }
        *current = (uint)((byte*)*current + _Off * 4);
        return iterator;
    }

    /// <summary>
    /// The value slot starts 4 bytes into the optional, past the flag byte.
    /// </summary>
    internal static unsafe ItemIdList* GetOptionalStorage(boost.optional_detail.OptionalBase* optional)
    {
        return (ItemIdList*)AsVoidStorage((boost.optional_detail.OptionalStorage*)((byte*)optional + 4));
    }

    internal static unsafe ItemIdList* ReturnPointer(boost.optional_detail.OptionalBase* optional, ItemIdList* p, boost.mpl.ObjectTag tag)
    {
        return p;
    }

    /// <summary>
    /// Frees through the wrapper at the storage slot; FreeItemId reads that wrapper's first word
    /// and skips null.
    /// </summary>
    internal static unsafe void ReleaseOptionalPidl(boost.optional_detail.OptionalBase* optional, boost.mpl.ObjectTag tag)
    {
        FreeItemId(GetStoredPidl(optional));
        *(byte*)optional = 0;
    }

    internal static unsafe void* AsVoidStorage(boost.optional_detail.OptionalStorage* storage)
    {
        return storage;
    }

    internal static unsafe ItemIdList* GetStoredPidl(boost.optional_detail.OptionalBase* optional)
    {
        return ReturnStoredPointer(optional, GetOptionalStorage(optional), default(boost.mpl.ObjectTag));
    }

    internal static unsafe ItemIdList* ReturnStoredPointer(boost.optional_detail.OptionalBase* optional, ItemIdList* p, boost.mpl.ObjectTag tag)
    {
        return p;
    }

    internal static unsafe boost.tuples.TieTuple* MakeTuple(boost.tuples.TieTuple* tuple, boost.PidlHandle* t1, ItemIdList* t2, ItemIdList* t3)
    {
        ConstructTuple(tuple, t1, t2, t3);
        return tuple;
    }

    internal static unsafe boost.tuples.TieTuple* AssignTuple(boost.tuples.TieTuple* tuple, boost.tuples.ItemTupleCons* source)
    {
        AssignTupleValues((boost.tuples.TieCons*)tuple, source);
        return tuple;
    }

    internal static unsafe ItemIdList* FindInItems(std.ItemIdVector* vector, std.ItemIdConstIterator _First, std.ItemIdConstIterator _Last, ItemIdList* _Ptr)
    {
        return UninitializedCopyItems(_First, _Last, _Ptr, (std.ItemIdAllocator*)((byte*)vector + 8));
    }

    internal static unsafe ItemIdList* FindInItemsRange(std.ItemIdVector* vector, ItemIdList* _First, ItemIdList* _Last, ItemIdList* _Ptr)
    {
        return UninitializedCopyItemRange(_First, _Last, _Ptr, (std.ItemIdAllocator*)((byte*)vector + 8));
    }

    internal static unsafe boost.detail.sp_any_pointer* WrapShellFolder(boost.detail.sp_any_pointer* pointer, IShellFolder* folder)
    {
        return pointer;
    }

    /// <summary>
    /// The target's first slot is read as a pointer and dereferenced to find the object to assign,
    /// while the source is cast and used directly as the value. That is why the source's tail
    /// starts 8 bytes in and the target's tail starts 4 bytes in.
    /// </summary>
    internal static unsafe boost.tuples.TieCons* AssignTupleValues(boost.tuples.TieCons* target, boost.tuples.ItemTupleCons* source)
    {
        AssignPidl((boost.PidlHandle*)*(uint*)target, (boost.PidlHandle*)source);
        AssignTupleItems((boost.tuples.TieTail*)((byte*)target + 4), (boost.tuples.ItemTupleTail*)((byte*)source + 8));
        return target;
    }

    /// <summary>
    /// This is the 4-byte counterpart of FillRange; equal pointers do nothing.
    /// </summary>
    internal static unsafe void FillItemIds(ItemIdList* _First, ItemIdList* _Last, ItemIdList* _Val)
    {
        for(; _First != _Last; _First = (ItemIdList*)((byte*)_First + 4)) {
            AssignItemId(_First, _Val);
        }
    }

    internal static unsafe std._Undefined_move_tag UndefinedMoveTagItem(ItemIdList** iterator)
    {
        return default(std._Undefined_move_tag);
    }

    internal static unsafe void ReleaseSharedCount(boost.detail.SharedCount* count)
    {
        ReleaseCount((boost.detail.sp_counted_base*)count);
    }

    /// <summary>
    /// Applies the same pattern one level down. The target's first slot is dereferenced as a
    /// pointer, both tails start 4 bytes further on, and the rest is handed to AssignTuple1.
    /// </summary>
    internal static unsafe boost.tuples.TieTail* AssignTupleItems(boost.tuples.TieTail* target, boost.tuples.ItemTupleTail* source)
    {
        AssignItemId((ItemIdList*)*(uint*)target, (ItemIdList*)source);
        AssignTuple1((boost.tuples.ItemIdTie*)((byte*)target + 4), (boost.tuples.ItemIdValueTuple*)((byte*)source + 4));
        return target;
    }

    internal static unsafe ItemIdList* GetIteratorItem(std.ItemIdConstIterator* _It)
    {
        return DereferenceItemIterator(_It, default(std._Different_checked_iterator_base_type_tag));
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag SelectNonscalarTag(std.ItemIdConstIterator* iterator, ItemIdList** destination)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe ItemIdList* CopyItemRange(ItemIdList* _First, ItemIdList* _Last, ItemIdList* _Dest, std.ItemIdAllocator* _Al, std._Undefined_move_tag moveTag, std._Range_checked_iterator_tag rangeTag)
    {
        return CopyItems(_First, _Last, _Dest, _Al);
    }

    /// <summary>
    /// Only t1 is used, and it is constructed in place at the tuple's address.
    /// </summary>
    internal static unsafe boost.tuples.ItemTupleLast* SetTupleItem(boost.tuples.ItemTupleLast* tuple, ItemIdList* t1, boost.tuples.null_type* unused1, boost.tuples.null_type* unused2, boost.tuples.null_type* unused3, boost.tuples.null_type* unused4, boost.tuples.null_type* unused5, boost.tuples.null_type* unused6, boost.tuples.null_type* unused7, boost.tuples.null_type* unused8, boost.tuples.null_type* unused9)
    {
        ConstructItemId((ItemIdList*)tuple, t1);
        return tuple;
    }

    /// <summary>
    /// The tuple's memory is treated as a vector, and t1's items are copied into it by
    /// CopyItemSequence.
    /// </summary>
    internal static unsafe boost.tuples.VectorTuple* SetTupleHolder(boost.tuples.VectorTuple* tuple, std.ItemIdVector* t1, boost.tuples.null_type* unused1, boost.tuples.null_type* unused2, boost.tuples.null_type* unused3, boost.tuples.null_type* unused4, boost.tuples.null_type* unused5, boost.tuples.null_type* unused6, boost.tuples.null_type* unused7, boost.tuples.null_type* unused8, boost.tuples.null_type* unused9)
    {
        CopyItemSequence((std.ItemIdVector*)tuple, t1);
        return tuple;
    }

    internal static unsafe ItemIdList* DereferenceItemIterator(std.ItemIdConstIterator* _It, std._Different_checked_iterator_base_type_tag tag)
    {
        return GetItemFromIterator(_It);
    }

    /// <summary>
    /// This is the 4-byte counterpart of CopyBackward: copying 3 items into a range ending at D
    /// returns D minus 12 bytes.
    /// </summary>
    internal static unsafe ItemIdList* CopyBackwardItems(ItemIdList* _First, ItemIdList* _Last, ItemIdList* _Dest, std.forward_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag rangeTag)
    {
        while(_First != _Last) {
            _Last = (ItemIdList*)((byte*)_Last - 4);
            _Dest = (ItemIdList*)((byte*)_Dest - 4);
            AssignItemId(_Dest, _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Reads the current pointer at offset 4 directly, without the validity and bounds checks that
    /// GetCurrentValue makes.
    /// </summary>
    internal static unsafe ItemIdList* GetItemFromIterator(std.ItemIdConstIterator* iterator)
    {
        return (ItemIdList*)*(uint*)((byte*)iterator + 4);
    }

    /// <summary>
    /// The result is false only when __native_vcclrit_reason equals uint.MaxValue and
    /// __native_dllmain_reason is 0 or 1; every other combination gives true. For example, a
    /// dllmain reason of 1 with a vcclrit reason of uint.MaxValue gives false, while a dllmain
    /// reason of 2 or of uint.MaxValue gives true.
    /// </summary>
    internal static bool IsRuntimeShuttingDown()
    {
        if(__native_dllmain_reason == uint.MaxValue) {
            return true;
        }
        if(__native_vcclrit_reason != uint.MaxValue) {
            return true;
        }
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }
}
