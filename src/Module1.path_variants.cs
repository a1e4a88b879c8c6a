/*
 * Low-level helpers read and write native structures at fixed byte offsets. They cover a lazily
 * resolved pointer into a segmented concurrent vector and the teardown of its segment table. They
 * also cover optional and variant layouts, where a tag at offset 0 says whether and which payload
 * sits at offset 4, and a vector of 152-byte vertex records. Small accessors handle task
 * partitioning, spin locks, text view flags, points, sizes and 64-bit splitting. Construction
 * routines place the payload first and write the tag only afterwards, and comparers check tags
 * before touching payloads. Every vertex routine keeps the vector's first, last and
 * end-of-capacity pointers, at offsets 12, 16 and 20, consistent with each other.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

internal unsafe partial class Module1
{
	/// <summary>
	/// Returns the element pointer cached at offset 8, computing and caching it on first use from
	/// the vector pointer at offset 0 and the element index at offset 4.
	/// </summary>
	internal static unsafe RelativePath* ResolveLazyPointer(tbb.@internal.VectorSegmentHeader* header)
	{
		// A zero at offset 8 means the pointer has not been resolved yet, so later calls skip the
		// segment arithmetic.
		RelativePath* result = (RelativePath*)(*(int*)((nint)header + 8));
		if (result == null)
		{
			int vector = *(int*)header;
			uint index = (uint)(*(int*)((nint)header + 4));
			// ORing in 1 keeps the Log2 argument nonzero, so index 0 falls into segment 0 together
			// with index 1.
			uint segment = (uint)Log2(index | 1u);
			tbb.@internal.concurrent_vector_base_v3.segment_t* table = GetSegmentBase((tbb.@internal.concurrent_vector_base_v3*)(vector + 16));
			// Segment k starts at index 1<<k, except segment 0, which the & -2 maps to base 0;
			// elements are 24 bytes apart. If Log2 takes the floor, index 5 gives segment 2 and
			// base 4, so the address is table[2] + 1*24, and index 1 gives table[0] + 24. The
			// result is also written back to offset 8.
			int address = *(int*)((int)(segment * 4u) + (nint)table) + ((int)index - (1 << (int)segment & -2)) * 24;
			*(int*)((nint)header + 8) = address;
			result = (RelativePath*)address;
		}
		return result;
	}

	/// <summary>
	/// Copies val into the optional, whose engaged byte is at offset 0 and whose FileList payload
	/// is at offset 4.
	/// </summary>
	internal static unsafe void AssignOptional(boost.optional_detail.OptionalPath* optional, RelativePath* val)
	{
		// When the optional is already engaged, the payload is assigned in place rather than
		// constructed a second time.
		if (*(byte*)optional != 0)
		{
			AssignFileList((std.FileList*)((nint)optional + 4), (std.FileList*)val);
		}
		else
		{
			void* storage = (void*)((nint)optional + 4);
			if (storage != null)
			{
				// The engaged byte is set only after construction returns, so an exception here
				// leaves the optional empty; the finally block then calls the paired delete on the
				// storage.
				bool constructed = false;
				try
				{
					ConstructFileList((std.FileList*)storage, (std.FileList*)val);
					constructed = true;
				}
				finally
				{
					if (!constructed)
					{
						delete(storage, storage);
					}
				}
			}
			*(sbyte*)optional = 1;
		}
	}

	/// <summary>
	/// Asks the handler for k elements of 24 bytes, the same element stride that ResolveLazyPointer
	/// uses.
	/// </summary>
	internal static unsafe void* AllocateVectorBlock(tbb.@internal.concurrent_vector_base_v3* vb, uint k)
	{
		return AllocateViaHandler(k, 24u, 0);
	}

	internal static unsafe void ReleaseEmptyHandle(boost.EmptyHandle*** handle)
	{
	}

	/// <summary>
	/// Clears table slots from k-1 down to first_block, freeing each segment on the way, and then
	/// handles the block that starts in slot 0.
	/// </summary>
	internal static unsafe void FreeSegmentTable(tbb.SegmentTableOwner* owner, void** table, uint k, uint first_block)
	{
		RelativePath* firstSegment;
		if (k > first_block)
		{
			do
			{
				k = k - 1u;
				RelativePath* segment = (RelativePath*)(*(int*)((int)(k * 4u) + (nint)table));
				*(int*)((int)(k * 4u) + (nint)table) = 0;
				// Slot values from 0 to 63 are zeroed but never passed to DeallocateViaHandler.
				if (!((nuint)(nint)segment <= unchecked((nuint)(nint)63)))
				{
					DeallocateViaHandler(segment);
				}
			}
			while (k > first_block);
		}
		// If k did not exceed first_block, the loop above did not run, and k still counts the
		// slots that are cleared below.
		firstSegment = (RelativePath*)(*(int*)table);
		if (!((nuint)(nint)firstSegment <= unchecked((nuint)(nint)63)))
		{
			// Slots below first_block are only zeroed, and only the pointer taken from slot 0 is
			// freed. If slot 0 holds 63 or less, those slots are left as they are.
			if (k > 0u)
			{
				do
				{
					k = k - 1u;
					*(int*)((int)(k * 4u) + (nint)table) = 0;
				}
				while (k > 0u);
			}
			DeallocateViaHandler(firstSegment);
		}
	}

	internal static unsafe void ResetTag(tbb.@internal.TaggedItem* item, ushort id)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool OptionalEquals(boost.OptionalRelativePath* x, boost.OptionalRelativePath* y)
	{
		return CompareOptionals(x, y);
	}

	internal static unsafe void DisposeFirstHandle(boost.detail.FirstThreadData* data)
	{
		DisposeNestedBindingOuter((boost._bi.NestedBindingOuter*)((nint)data + 32));
	}

	internal static unsafe void DisposeSecondHandle(boost.detail.SecondThreadData* data)
	{
		DisposeNestedBindingSecond((boost._bi.NestedBindingSecond*)((nint)data + 32));
	}

	/// <summary>
	/// Two empty optionals compare equal, an empty one never equals an engaged one, and only two
	/// engaged optionals reach the payload comparison at offset 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareOptionals(boost.OptionalRelativePath* x, boost.OptionalRelativePath* y)
	{
		bool xEmpty = *(byte*)x == 0;
		bool yEmpty = *(byte*)y == 0;
		if (xEmpty != yEmpty)
		{
			return false;
		}
		if (xEmpty)
		{
			return true;
		}
		return RelativePathEquals((RelativePath*)((nint)x + 4), (RelativePath*)((nint)y + 4));
	}

	/// <summary>
	/// Returns the payload address without checking the engaged byte, so callers test
	/// IsOptionalEmpty first.
	/// </summary>
	internal static unsafe RelativePath* GetOptionalValue(boost.OptionalRelativePath* optional)
	{
		return (RelativePath*)((nint)optional + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsOptionalEmpty(boost.OptionalRelativePath* optional)
	{
		return *(byte*)optional == 0;
	}

	/// <summary>
	/// The thread object pointer is kept at offset 12; when it is non-null it is destroyed before
	/// its memory is deleted.
	/// </summary>
	internal static unsafe void ReleaseThread(boost.detail.ThreadData* data)
	{
		boost.thread* thread = (boost.thread*)(*(int*)((nint)data + 12));
		if (thread != null)
		{
			DestroyThread(thread);
			delete(thread);
		}
	}

	/// <summary>
	/// Returns null for every requested type.
	/// </summary>
	internal static unsafe void* TryGetTypeInfo(boost.detail.ThreadData* data, type_info* type)
	{
		return null;
	}

	internal static unsafe void DeleteThread(boost.thread* x)
	{
		if (x != null)
		{
			DestroyThread(x);
			delete(x);
		}
	}

	internal static unsafe tbb.task* GetNextTask(tbb.empty_task* task)
	{
		return null;
	}

	internal static unsafe void ResetPartitionTask(tbb.@internal.partition_type_base* partition, tbb.task* t)
	{
	}

	/// <summary>
	/// Halves pt's divisor with an unsigned shift and gives the new partition the same halved
	/// value, so both halves continue with equal counts: 8 becomes 4 and 4, and 1 becomes 0 and 0.
	/// </summary>
	internal static unsafe tbb.auto_partitioner.partition_type* SplitPartition(tbb.auto_partitioner.partition_type* partition, tbb.auto_partitioner.partition_type* pt, tbb.split split)
	{
		*(int*)pt = (int)((uint)(*(int*)pt) >> 1);
		uint chunks = (uint)(*(int*)pt);
		*(int*)partition = (int)chunks;
		return partition;
	}

	internal static unsafe void delete(void* task, tbb.@internal.allocate_child_proxy* p)
	{
		FreeChildTask(p, (tbb.task*)task);
	}

	internal static unsafe void delete(void* task, tbb.@internal.allocate_continuation_proxy* p)
	{
		FreeContinuationTask(p, (tbb.task*)task);
	}

	internal static unsafe tbb.auto_partitioner.partition_type* InitPartition(tbb.auto_partitioner.partition_type* partition, tbb.auto_partitioner* ap)
	{
		*(int*)partition = (int)GetInitialPartitionDivisor();
		return partition;
	}

	/// <summary>
	/// The task prefix lies directly before the task, 32 bytes below its address.
	/// </summary>
	internal static unsafe tbb.@internal.task_prefix* GetTaskPrefix(tbb.task* task, tbb.@internal.version_tag_v3* tag)
	{
		return (tbb.@internal.task_prefix*)((nint)task - 32);
	}

	internal static unsafe void delete(void* task, tbb.@internal.allocate_root_with_context_proxy* p)
	{
		FreeRootTask(p, (tbb.task*)task);
	}

	internal static unsafe tbb.@internal.allocate_root_with_context_proxy* SetRootContext(tbb.@internal.allocate_root_with_context_proxy* proxy, tbb.task_group_context* ctx)
	{
		*(int*)proxy = (int)ctx;
		return proxy;
	}

	internal static unsafe void* AllocateRootTask(uint bytes, tbb.@internal.allocate_root_with_context_proxy* p)
	{
		return AllocateRootWithContext(p, bytes);
	}

	/// <summary>
	/// Stores the parent relation at offset 0 and clears offset 128 before InitializeTaskGroup
	/// runs, so that call sees both fields set.
	/// </summary>
	internal static unsafe tbb.task_group_context* InitTaskGroupContext(tbb.task_group_context* context, tbb.task_group_context.kind_type relation_with_parent)
	{
		*(int*)context = (int)relation_with_parent;
		*(int*)((nint)context + 128) = 0;
		InitializeTaskGroup(context);
		return context;
	}

	internal static unsafe uint LoadAtomicCounter(tbb.@internal.AtomicCounter* counter)
	{
		return LoadWithAcquire((uint*)counter);
	}

	/// <summary>
	/// Stores with release semantics and returns rhs itself rather than reloading the stored value.
	/// </summary>
	internal static unsafe uint StoreValue(tbb.AtomicValue* value, uint rhs)
	{
		StoreWithRelease((uint*)value, rhs);
		return rhs;
	}

	internal static unsafe tbb.auto_partitioner* GetPartitioner(tbb.auto_partitioner* partitioner)
	{
		return partitioner;
	}

	internal static unsafe tbb.spin_mutex* InitSpinMutex(tbb.spin_mutex* mutex)
	{
		*(sbyte*)mutex = 0;
		return mutex;
	}

	/// <summary>
	/// The mutex pointer is at offset 0 and the byte saved when the lock was taken is at offset 4.
	/// A zero mutex pointer means there is nothing to release; otherwise the saved byte is written
	/// back with release semantics.
	/// </summary>
	internal static unsafe void ReleaseScopedLock(tbb.spin_mutex.scoped_lock* scopedLock)
	{
		uint mutex = (uint)(*(int*)scopedLock);
		if (mutex != 0u)
		{
			StoreByteWithRelease(mutex, (byte)(*(int*)((nint)scopedLock + 4)));
		}
	}

	/// <summary>
	/// The lock byte is taken before the mutex pointer is recorded, so ReleaseScopedLock finds a
	/// mutex only after __TBB_LockByte has returned.
	/// </summary>
	internal static unsafe tbb.spin_mutex.scoped_lock* AcquireScopedLock(tbb.spin_mutex.scoped_lock* scopedLock, tbb.spin_mutex* m)
	{
		*(int*)((nint)scopedLock + 4) = (int)__TBB_LockByte((byte*)m);
		*(int*)scopedLock = (int)m;
		return scopedLock;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsAtomicFlagSet(tbb.AtomicFlag* flag)
	{
		return LoadBoolWithAcquire((bool*)flag);
	}

	/// <summary>
	/// Runs the six comparison steps in order against the same error collector.
	/// </summary>
	internal static unsafe void test_path_search_compare(TestErrors* errors)
	{
		TestPathSearchCompareStep1(errors);
		TestPathSearchCompareStep2(errors);
		TestPathSearchCompareStep3(errors);
		TestPathSearchCompareStep4(errors);
		TestPathSearchCompareStep5(errors);
		TestPathSearchCompareStep6(errors);
	}

	/// <summary>
	/// Builds a range view from source: the view takes its owner from source offset 0 and its start
	/// position from source offset 24, and then moves forward by the count held at source offset 8.
	/// </summary>
	internal static unsafe std.RangeView* CopyBigNumber(std.BufferSource* source, std.RangeView* range)
	{
		uint offset;
		uint* position = (uint*)(*(int*)((nint)source + 12 + 12));
		// The start position must not lie beyond the bound stored at source offset 28; otherwise
		// the invalid-parameter handler is called.
		if (!((nuint)(nint)position <= (uint)(*(int*)((nint)source + 12 + 16))))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)range = 0;
		*(int*)((nint)range + 4) = (int)position;
		*(int*)((nint)range + 8) = 0;
		if (source == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)range = *(int*)source;
		offset = (uint)(*(int*)((nint)source + 8));
		// A zero count leaves the view at the start position without calling AdvanceBuffer.
		if (0u < offset)
		{
			AdvanceBuffer((std.StringBufferView*)range, (int)offset);
		}
		return range;
	}

	/// <summary>
	/// Copies the 4-byte elements of [_First, _Last) to _Ptr and returns the end of the written
	/// range. For 3 elements that is 12 bytes, and the result is _Ptr + 12; an empty range returns
	/// _Ptr unchanged.
	/// </summary>
	internal static unsafe uint* CopyRangeTo(std.BufferStorage* storage, uint* _First, uint* _Last, uint* _Ptr)
	{
		uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
		int bytes = (int)count * 4;
		nint end = bytes + (nint)_Ptr;
		if (count > 0u)
		{
			// memmove_s allows the source and destination ranges to overlap.
			memmove_s(_Ptr, (uint)bytes, _First, (uint)bytes);
		}
		return (uint*)end;
	}

	internal static unsafe void Increment(int* i)
	{
		*i = *i + 1;
	}

	internal static unsafe void WriteCharacter(std.OutStream* os, j.NarrowText* x)
	{
		StreamInsert(os, (char*)x);
	}

	/// <summary>
	/// The view's wide-string text lives at offset 12; SetText, ClearText and ResetText all act on
	/// that one field.
	/// </summary>
	internal static unsafe void SetText(TextTransitions.TextTransitionsView* view, std.NativeWideString* text)
	{
		AssignWideString((std.NativeWideString*)((nint)view + 12), text);
	}

	internal static unsafe void ClearText(TextTransitions.TextTransitionsView* view)
	{
		ClearWideString((std.NativeWideString*)((nint)view + 12));
	}

	internal static unsafe void ResetText(TextTransitions.TextTransitionsView* view)
	{
		ClearWideString((std.NativeWideString*)((nint)view + 12));
	}

	/// <summary>
	/// The layout and numbered flags are single bytes at offsets 6, 7 and 8, written as 1 or 0;
	/// offsets 4 and 5 are read-only here.
	/// </summary>
	internal static unsafe void EnableLayoutFlag(TextTransitions.TextTransitionsView* view)
	{
		*(sbyte*)((nint)view + 6) = 1;
	}

	internal static unsafe void DisableLayoutFlag(TextTransitions.TextTransitionsView* view)
	{
		*(sbyte*)((nint)view + 6) = 0;
	}

	internal static unsafe void OnTextViewDetached(TextTransitions.TextTransitionsView* view)
	{
	}

	internal static unsafe void OnTextViewAttached(TextTransitions.TextTransitionsView* view)
	{
	}

	internal static unsafe void EnableFlagEight(TextTransitions.TextTransitionsView* view)
	{
		*(sbyte*)((nint)view + 8) = 1;
	}

	internal static unsafe void DisableFlagEight(TextTransitions.TextTransitionsView* view)
	{
		*(sbyte*)((nint)view + 8) = 0;
	}

	internal static unsafe void OnTextDetachedHook(TextTransitions.TextTransitionsView* view)
	{
	}

	internal static unsafe void OnTextAttachedHook(TextTransitions.TextTransitionsView* view)
	{
	}

	internal static unsafe void EnableFlagSeven(TextTransitions.TextTransitionsView* view)
	{
		*(sbyte*)((nint)view + 7) = 1;
	}

	internal static unsafe void DisableFlagSeven(TextTransitions.TextTransitionsView* view)
	{
		*(sbyte*)((nint)view + 7) = 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFlagFour(TextTransitions.TextTransitionsView* view)
	{
		return *(byte*)((nint)view + 4) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasFlagFive(TextTransitions.TextTransitionsView* view)
	{
		return *(byte*)((nint)view + 5) != 0;
	}

	/// <summary>
	/// Raises the change notification only when bytes 0 and 1 are both zero. Otherwise it sets byte
	/// 2, which records that a change happened while notification was held back.
	/// </summary>
	internal static unsafe void NotifyModelChanged(TextTransitionsModel* model)
	{
		if (*(byte*)model == 0 && *(byte*)((nint)model + 1) == 0)
		{
			RaiseModelChanged(model);
		}
		else
		{
			*(sbyte*)((nint)model + 2) = 1;
		}
	}

	/// <summary>
	/// Follows the same tag-first rules as CompareOptionals but compares wide-string payloads at
	/// offset 4.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareTextOptionals(boost.TransitionsPath* x, boost.TransitionsPath* y)
	{
		bool xEmpty = *(byte*)x == 0;
		bool yEmpty = *(byte*)y == 0;
		if (xEmpty != yEmpty)
		{
			return false;
		}
		if (xEmpty)
		{
			return true;
		}
		return WideStringEquals((std.NativeWideString*)((nint)x + 4), (std.NativeWideString*)((nint)y + 4));
	}

	/// <summary>
	/// CoInitialize runs when the object is constructed and CoUninitialize in UninitializeCom, so
	/// each object makes one balanced pair of calls on its thread.
	/// </summary>
	internal static unsafe AutoCoInitialize* InitializeCom(AutoCoInitialize* self)
	{
		CoInitialize(null);
		return self;
	}

	internal static unsafe void UninitializeCom(AutoCoInitialize* self)
	{
		CoUninitialize();
	}

	/// <summary>
	/// Clears both bytes, although IsIncrementalSet reads only the second one.
	/// </summary>
	internal static unsafe IncrementalBool* ResetIncrementalBool(IncrementalBool* value)
	{
		*(sbyte*)value = 0;
		*(sbyte*)((nint)value + 1) = 0;
		return value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsIncrementalSet(IncrementalBool* value)
	{
		return *(byte*)((nint)value + 1) != 0;
	}

	internal static unsafe SurfException.CODE GetSurfExceptionCode(SurfException* exception)
	{
		return (SurfException.CODE)(*(int*)((nint)exception + 4));
	}

	internal static unsafe void ReleaseHandleOwner(HandleOwner* owner)
	{
		ReleaseSharedHandle((boost.SharedHandle*)owner);
	}

	/// <summary>
	/// The holder stores a GCHandle as an int at offset 0. It is converted back and freed, and the
	/// field is then zeroed. On a second call the explicit conversion of a zero IntPtr throws
	/// InvalidOperationException.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeGcHandle(GcHandleHolder* holder)
	{
		IntPtr pointer = new IntPtr(*(int*)holder);
		GCHandle handle = (GCHandle)pointer;
		handle.Free();
		*(int*)holder = 0;
	}

	/// <summary>
	/// The payload pointer at offset 12 is destroyed and then deleted, and only when it is
	/// non-null.
	/// </summary>
	internal static unsafe void ReleasePayloadHandle(boost.detail.PayloadData* data)
	{
		HandleOwner.Payload* payload = (HandleOwner.Payload*)(*(int*)((nint)data + 12));
		if (payload != null)
		{
			DestroyPayload(payload);
			delete(payload);
		}
	}

	internal static unsafe void* TryGetPayloadTypeInfo(boost.detail.PayloadData* data, type_info* type)
	{
		return null;
	}

	internal static unsafe void DeletePayload(HandleOwner.Payload* x)
	{
		if (x != null)
		{
			DestroyPayload(x);
			delete(x);
		}
	}

	/// <summary>
	/// Reads one 16-bit code unit and writes it as a single char.
	/// </summary>
	internal static unsafe void WriteWideCharacter(std.OutStream* os, char* x)
	{
		StreamInsert(os, (char)(*(ushort*)x));
	}

	/// <summary>
	/// Stores the high 32 bits at offset 0 and the low 32 bits at offset 4; 0x0000000100000002
	/// gives high 1 and low 2.
	/// </summary>
	internal static unsafe boost.tuples.UIntPair* split_64bit_value(boost.tuples.UIntPair* pair, ulong value)
	{
		uint high = ToUInt32(value >> 32);
		uint low = ToUInt32(value & 4294967295ul);
		*(int*)pair = (int)high;
		*(int*)((nint)pair + 4) = (int)low;
		return pair;
	}

	/// <summary>
	/// high is widened to ulong by the multiplication, so nothing is lost. high 1 and low 2 give
	/// 4294967298, which reverses split_64bit_value.
	/// </summary>
	internal static ulong make_64bit_value(uint high, uint low)
	{
		return high * 4294967296ul + low;
	}

	internal static unsafe tm* GetLocalTime(long* _Time)
	{
		return _localtime64(_Time);
	}

	internal static unsafe tm* GetUtcTime(long* _Time)
	{
		return _gmtime64(_Time);
	}

	/// <summary>
	/// X is stored at offset 0 and Y at offset 4.
	/// </summary>
	internal static unsafe Point* ResetPoint(Point* point)
	{
		*(int*)point = 0;
		*(int*)((nint)point + 4) = 0;
		return point;
	}

	internal static unsafe Point* SetPoint(Point* point, int x, int y)
	{
		*(int*)point = x;
		*(int*)((nint)point + 4) = y;
		return point;
	}

	/// <summary>
	/// True when either coordinate differs, and false only when both match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool PointsDiffer(Point* lhs, Point* rhs)
	{
		return !(*(int*)lhs == *(int*)rhs && *(int*)((nint)lhs + 4) == *(int*)((nint)rhs + 4));
	}

	internal static unsafe Size* ResetSize(Size* size)
	{
		*(int*)size = 0;
		*(int*)((nint)size + 4) = 0;
		return size;
	}

	/// <summary>
	/// The unsigned width and height are stored as int, so values above int.MaxValue read back as
	/// negative.
	/// </summary>
	internal static unsafe Size* SetSize(Size* size, uint width, uint height)
	{
		*(int*)size = (int)width;
		*(int*)((nint)size + 4) = (int)height;
		return size;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RawBlocksDiffer(boost.RawBlock* lhs, boost.RawBlock* rhs)
	{
		return !RawBlockEquals(lhs, rhs);
	}

	internal static unsafe void ReleaseVariantBase(boost.VariantBase* variant)
	{
	}

	/// <summary>
	/// A negative tag marks a payload held through a heap backup pointer; -1 - which maps -1 to 0,
	/// -2 to 1 and -3 to 2, so callers get the same logical index for both storage forms.
	/// </summary>
	internal static unsafe int GetRawBlockWhich(boost.RawBlock* block)
	{
		int which = *(int*)block;
		if (which < 0)
		{
			return -1 - which;
		}
		return which;
	}

	internal static unsafe boost.VariantBase* IdentityVariantBase(boost.VariantBase* variant)
	{
		return variant;
	}

	/// <summary>
	/// Logical index 0 selects the absolute path, 1 the relative path and 2 the server name, and
	/// any other index returns false. internal_which is passed on so each visitor can tell direct
	/// storage from backup storage.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DispatchVariantVisit(int internal_which, int logical_which, boost.detail.variant.VariantVisitor* visitor, void* storage, boost.mpl.ObjectTag tag, boost.RawBlock.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* unusedTag, boost.detail.variant.VisitorTag* visitorTag)
	{
		switch (logical_which)
		{
		case 0:
			return VisitAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
		case 1:
			return VisitRelativePath(internal_which, visitor, storage, null, no_backup_flag, 1);
		case 2:
			return VisitServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AlwaysFalse()
	{
		return false;
	}

	internal static unsafe boost.detail.variant.AbsolutePathComparer* GetAbsolutePathComparerRef(boost.detail.variant.AbsolutePathComparer* comparer)
	{
		return comparer;
	}

	internal static unsafe void ReleaseAbsolutePathComparer(boost.detail.variant.AbsolutePathComparer* comparer)
	{
	}

	internal static unsafe boost.detail.variant.ServerNameComparer* GetServerNameComparerRef(boost.detail.variant.ServerNameComparer* comparer)
	{
		return comparer;
	}

	internal static unsafe void ReleaseServerNameComparer(boost.detail.variant.ServerNameComparer* comparer)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareAbsolutePaths(boost.detail.variant.equal_comp* comparer, AbsolutePath* lhs, AbsolutePath* rhs)
	{
		return AbsolutePathEquals(lhs, rhs);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareServerNames(boost.detail.variant.equal_comp* comparer, ServerName* lhs, ServerName* rhs)
	{
		return ServerNameEquals(lhs, rhs);
	}

	internal static unsafe boost.detail.variant.AbsolutePathGetter* AssignVisitorToAbsolutePathGetter(boost.detail.variant.AbsolutePathGetter* getter, boost.detail.variant.AbsolutePathComparer* visitor)
	{
		*(int*)getter = (int)visitor;
		return getter;
	}

	internal static unsafe boost.detail.variant.ServerNameGetter* AssignVisitorToServerNameGetter(boost.detail.variant.ServerNameGetter* getter, boost.detail.variant.ServerNameComparer* visitor)
	{
		*(int*)getter = (int)visitor;
		return getter;
	}

	/// <summary>
	/// These unrolled getters return null whatever index they receive.
	/// </summary>
	internal static unsafe AbsolutePath* ApplyAbsoluteUnrolled(int which, boost.detail.variant.AbsolutePathGetter* getter, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.RawBlock.has_fallback_type_ fallback, int unused)
	{
		return null;
	}

	internal static unsafe AbsolutePath* ApplyAbsoluteUnrolledIndexed(int internalWhich, int logicalWhich, boost.detail.variant.AbsolutePathGetter* getter, void* storage, boost.mpl.EmptyTag tag, boost.RawBlock.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
	{
		return null;
	}

	internal static unsafe RelativePath* ApplyRelativeUnrolled(int which, boost.detail.variant.RelativePathGetter* getter, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.RawBlock.has_fallback_type_ fallback, int unused)
	{
		return null;
	}

	internal static unsafe RelativePath* ApplyRelativeUnrolledIndexed(int internalWhich, int logicalWhich, boost.detail.variant.RelativePathGetter* getter, void* storage, boost.mpl.EmptyTag tag, boost.RawBlock.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
	{
		return null;
	}

	internal static unsafe ServerName* ApplyServerNameUnrolled(int which, boost.detail.variant.ServerNameGetter* getter, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.RawBlock.has_fallback_type_ fallback, int unused)
	{
		return null;
	}

	internal static unsafe ServerName* ApplyServerNameUnrolledIndexed(int internalWhich, int logicalWhich, boost.detail.variant.ServerNameGetter* getter, void* storage, boost.mpl.EmptyTag tag, boost.RawBlock.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
	{
		return null;
	}

	/// <summary>
	/// A non-negative internal index means the value sits in the storage itself; a negative one
	/// means the storage holds a pointer to it.
	/// </summary>
	internal static unsafe AbsolutePath* GetAbsolutePathStorage(int internal_which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage, AbsolutePath* typeTag, boost.mpl.ObjectTag tag)
	{
		if (internal_which >= 0)
		{
			return (AbsolutePath*)storage;
		}
		return (AbsolutePath*)(*(int*)storage);
	}

	/// <summary>
	/// A getter asked for a different alternative than the one stored returns null.
	/// </summary>
	internal static unsafe AbsolutePath* GetAbsolutePathFallback(int internal_which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage, ServerName* typeTag, boost.mpl.ObjectTag tag)
	{
		return null;
	}

	internal static unsafe AbsolutePath* NullAbsolutePath()
	{
		return null;
	}

	internal static unsafe ServerName* GetServerNameFallback(int internal_which, boost.detail.variant.ServerNameGetter* visitor, void* storage, AbsolutePath* typeTag, boost.mpl.ObjectTag tag)
	{
		return null;
	}

	internal static unsafe ServerName* GetServerNameStorage(int internal_which, boost.detail.variant.ServerNameGetter* visitor, void* storage, ServerName* typeTag, boost.mpl.ObjectTag tag)
	{
		if (internal_which >= 0)
		{
			return (ServerName*)storage;
		}
		return (ServerName*)(*(int*)storage);
	}

	internal static unsafe ServerName* NullServerName()
	{
		return null;
	}

	/// <summary>
	/// The size is the byte distance from first (offset 12) to last (offset 16) divided by the
	/// 152-byte record size, so 304 bytes give 2.
	/// </summary>
	internal static unsafe uint GetVectorSize(std.VertexVector* vector)
	{
		return (uint)((*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12)) / 152);
	}

	/// <summary>
	/// Positions at or past the size call the invalid-parameter handler before the address is
	/// computed; position 2 resolves to first + 304.
	/// </summary>
	internal static unsafe TreeTabPageTitleVertex* GetVertexAt(std.VertexVector* vector, uint _Pos)
	{
		if (_Pos >= (uint)((*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12)) / 152))
		{
			_invalid_parameter_noinfo();
		}
		return (TreeTabPageTitleVertex*)((int)(_Pos * 152u) + *(int*)((nint)vector + 12));
	}

	internal static unsafe void DeleteVectorBuffer(std.VectorBuffer* buffer)
	{
		delete((void*)(*(int*)buffer));
	}

	/// <summary>
	/// The three pointers are cleared first, so a zero capacity leaves a valid empty vector and
	/// returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AllocateVertices(std.VertexVector* vector, uint _Capacity)
	{
		*(int*)((nint)vector + 12) = 0;
		*(int*)((nint)vector + 16) = 0;
		*(int*)((nint)vector + 20) = 0;
		if (_Capacity == 0u)
		{
			return false;
		}
		// Capacities above this limit go to ThrowLengthError before any allocation is made.
		if (28256363u < _Capacity)
		{
			ThrowLengthError();
		}
		// After allocation, first and last both point to the new storage and the end pointer is
		// capacity*152 bytes further, so the vector is empty but has room reserved.
		TreeTabPageTitleVertex* storage = AllocateVertexStorage((std.VertexAllocator*)((nint)vector + 8), _Capacity);
		*(int*)((nint)vector + 12) = (int)storage;
		*(int*)((nint)vector + 16) = (int)storage;
		*(int*)((nint)vector + 20) = (int)((int)_Capacity * 152 + (nint)storage);
		return true;
	}

	/// <summary>
	/// Destroys every record in [first, last), frees the block and zeroes all three pointers; a
	/// vector whose first pointer is zero skips straight to the zeroing.
	/// </summary>
	internal static unsafe void ClearVertices(std.VertexVector* vector)
	{
		uint first = (uint)(*(int*)((nint)vector + 12));
		if (first != 0u)
		{
			TreeTabPageTitleVertex* last = (TreeTabPageTitleVertex*)(*(int*)((nint)vector + 16));
			TreeTabPageTitleVertex* current = (TreeTabPageTitleVertex*)first;
			while ((nint)current != (nint)last)
			{
				DestroyVertex(current);
				current = (TreeTabPageTitleVertex*)((nint)current + 152);
			}
			delete((void*)(*(int*)((nint)vector + 12)));
		}
		*(int*)((nint)vector + 12) = 0;
		*(int*)((nint)vector + 16) = 0;
		*(int*)((nint)vector + 20) = 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasValue(boost.optional_detail.OptionalStorage* optional)
	{
		return *(byte*)optional != 0;
	}

	/// <summary>
	/// Destroys the records in [_First, _Last) without freeing their memory.
	/// </summary>
	internal static unsafe void DestroyVertexRange(std.VertexVector* vector, TreeTabPageTitleVertex* _First, TreeTabPageTitleVertex* _Last)
	{
		TreeTabPageTitleVertex* current = _First;
		while ((nint)current != (nint)_Last)
		{
			DestroyVertex(current);
			current = (TreeTabPageTitleVertex*)((nint)current + 152);
		}
	}

	/// <summary>
	/// Frees the block without using count.
	/// </summary>
	internal static unsafe void DeallocateVertices(std.VertexAllocator* allocator, TreeTabPageTitleVertex* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// The iterator stores the vector's offset-0 field at its offset 0 and the record pointer at
	/// offset 4; first must not lie past last.
	/// </summary>
	internal static unsafe std.VertexIterator* BeginIterator(std.VertexVector* vector, std.VertexIterator* iterator)
	{
		TreeTabPageTitleVertex* first = (TreeTabPageTitleVertex*)(*(int*)((nint)vector + 12));
		*(int*)iterator = 0;
		if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 16))))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)vector;
		*(int*)((nint)iterator + 4) = (int)first;
		return iterator;
	}

	/// <summary>
	/// Builds the end iterator under the same rule, requiring first not to lie past last.
	/// </summary>
	internal static unsafe std.VertexIterator* EndIterator(std.VertexVector* vector, std.VertexIterator* iterator)
	{
		TreeTabPageTitleVertex* last = (TreeTabPageTitleVertex*)(*(int*)((nint)vector + 16));
		*(int*)iterator = 0;
		if (!((uint)(*(int*)((nint)vector + 12)) <= (nuint)(nint)last))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)vector;
		*(int*)((nint)iterator + 4) = (int)last;
		return iterator;
	}

	/// <summary>
	/// Copy-constructs the FileList at offset 4 and only then sets tag 1, the index
	/// DispatchVariantVisit uses for relative paths; a throw leaves the tag unchanged.
	/// </summary>
	internal static unsafe boost.RawBlock* AssignRelativePath(boost.RawBlock* block, RelativePath* operand)
	{
		void* storage = (void*)((nint)block + 4);
		if (storage != null)
		{
			bool constructed = false;
			try
			{
				ConstructFileList((std.FileList*)storage, (std.FileList*)operand);
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete(storage, storage);
				}
			}
		}
		*(int*)block = 1;
		return block;
	}

	/// <summary>
	/// Copy-constructs the wide string at offset 4 and then sets tag 2, the server-name index.
	/// </summary>
	internal static unsafe boost.RawBlock* AssignServerName(boost.RawBlock* block, ServerName* operand)
	{
		void* storage = (void*)((nint)block + 4);
		if (storage != null)
		{
			bool constructed = false;
			try
			{
				ConstructWideString((std.NativeWideString*)storage, (std.NativeWideString*)operand);
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete(storage, storage);
				}
			}
		}
		*(int*)block = 2;
		return block;
	}

	/// <summary>
	/// Copies the record field by field: the int at offset 0 and the byte at offset 4 directly,
	/// then the nested vertex vector at 8, the raw block at 32 and the path variant at 92 through
	/// their own assignment routines.
	/// </summary>
	internal static unsafe TreeTabPageTitleVertex* MoveVertex(TreeTabPageTitleVertex* target, TreeTabPageTitleVertex* source)
	{
		*(int*)target = *(int*)source;
		*(byte*)((nint)target + 4) = *(byte*)((nint)source + 4);
		AssignVertices((std.VertexVector*)((nint)target + 8), (std.VertexVector*)((nint)source + 8));
		AssignRawBlock((boost.RawBlock*)((nint)target + 32), (boost.RawBlock*)((nint)source + 32));
		AssignPathVariant((boost.PathVariant*)((nint)target + 92), (boost.PathVariant*)((nint)source + 92));
		return target;
	}

	/// <summary>
	/// Self-assignment is skipped. Otherwise there are four cases: an empty source erases
	/// everything; a source no larger than the current size is assigned over the front of the
	/// vector and the surplus tail is destroyed; a source that fits the current capacity has the
	/// existing records assigned and the rest constructed; anything larger reallocates.
	/// </summary>
	internal static unsafe std.VertexVector* AssignVertices(std.VertexVector* vector, std.VertexVector* _Right)
	{
		if ((nint)vector != (nint)_Right)
		{
			int rightLast = *(int*)((nint)_Right + 16);
			int rightFirst = *(int*)((nint)_Right + 12);
			int newSize = (rightLast - rightFirst) / 152;
			if (newSize == 0)
			{
				EraseAllVertices(vector);
			}
			else
			{
				int myLast = *(int*)((nint)vector + 16);
				int myFirst = *(int*)((nint)vector + 12);
				int oldSize = (myLast - myFirst) / 152;
				// Case where the source is no larger: with 5 old and 3 new records, 3 are
				// assigned, records 3 and 4 are destroyed, and last becomes first + 456.
				if ((uint)newSize <= (uint)oldSize)
				{
					TreeTabPageTitleVertex* copiedEnd = MoveVertexRange((TreeTabPageTitleVertex*)rightFirst, (TreeTabPageTitleVertex*)rightLast, (TreeTabPageTitleVertex*)myFirst);
					TreeTabPageTitleVertex* oldEnd = (TreeTabPageTitleVertex*)(*(int*)((nint)vector + 16));
					TreeTabPageTitleVertex* current = copiedEnd;
					while ((nint)current != (nint)oldEnd)
					{
						DestroyVertex(current);
						current = (TreeTabPageTitleVertex*)((nint)current + 152);
					}
					*(int*)((nint)vector + 16) = (*(int*)((nint)_Right + 16) - *(int*)((nint)_Right + 12)) / 152 * 152 + *(int*)((nint)vector + 12);
				}
				else
				{
					int capacity;
					// A vector with no storage has capacity 0 and always falls through to
					// reallocation.
					if (myFirst == 0)
					{
						capacity = 0;
					}
					else
					{
						capacity = (*(int*)((nint)vector + 20) - myFirst) / 152;
					}
					// Case where the source fits the capacity: with 2 old records, capacity 6 and
					// 4 new, 2 are assigned in place and the other 2 are copy-constructed in the
					// raw space after the old last.
					if ((uint)newSize <= (uint)capacity)
					{
						int sourceFirst = *(int*)((nint)_Right + 12);
						TreeTabPageTitleVertex* sourceMiddle = (TreeTabPageTitleVertex*)(oldSize * 152 + sourceFirst);
						MoveVertexRange((TreeTabPageTitleVertex*)sourceFirst, sourceMiddle, (TreeTabPageTitleVertex*)myFirst);
						*(int*)((nint)vector + 16) = (int)UninitializedCopyVertices(vector, sourceMiddle, (TreeTabPageTitleVertex*)(*(int*)((nint)_Right + 16)), (TreeTabPageTitleVertex*)(*(int*)((nint)vector + 16)));
					}
					else
					{
						// Case needing reallocation: existing records are destroyed and their
						// block freed before AllocateVertices reserves exactly the source count
						// and the records are copy-constructed.
						if (myFirst != 0)
						{
							TreeTabPageTitleVertex* end = (TreeTabPageTitleVertex*)myLast;
							TreeTabPageTitleVertex* current = (TreeTabPageTitleVertex*)myFirst;
							while ((nint)current != (nint)end)
							{
								DestroyVertex(current);
								current = (TreeTabPageTitleVertex*)((nint)current + 152);
							}
							delete((void*)(*(int*)((nint)vector + 12)));
						}
						uint count = (uint)((*(int*)((nint)_Right + 16) - *(int*)((nint)_Right + 12)) / 152);
						if (AllocateVertices(vector, count))
						{
							*(int*)((nint)vector + 16) = (int)UninitializedCopyVertices(vector, (TreeTabPageTitleVertex*)(*(int*)((nint)_Right + 12)), (TreeTabPageTitleVertex*)(*(int*)((nint)_Right + 16)), (TreeTabPageTitleVertex*)(*(int*)((nint)vector + 12)));
						}
					}
				}
			}
		}
		return vector;
	}

	/// <summary>
	/// A null target is skipped. If copy construction throws, the paired delete runs before the
	/// exception propagates.
	/// </summary>
	internal static unsafe void ConstructVertexAt(std.VertexAllocator* allocator, TreeTabPageTitleVertex* _Ptr, TreeTabPageTitleVertex* _Val)
	{
		if (_Ptr != null)
		{
			bool constructed = false;
			try
			{
				CopyConstructVertex(_Ptr, _Val);
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete(_Ptr, _Ptr);
				}
			}
		}
	}

	/// <summary>
	/// The returned end, dest + count*152, is computed before the loop. Records are assigned front
	/// to back through a fixed dest-minus-first offset, so a destination starting inside the source
	/// range would read records that were already overwritten.
	/// </summary>
	internal static unsafe TreeTabPageTitleVertex* MoveVertexRange(TreeTabPageTitleVertex* _First, TreeTabPageTitleVertex* _Last, TreeTabPageTitleVertex* _Dest)
	{
		TreeTabPageTitleVertex* end = (TreeTabPageTitleVertex*)(((nint)_Last - (nint)_First) / 152 * 152 + (nint)_Dest);
		TreeTabPageTitleVertex* current = _First;
		if ((nint)_First != (nint)_Last)
		{
			nint offset = (nint)_Dest - (nint)_First;
			do
			{
				MoveVertex((TreeTabPageTitleVertex*)(offset + (nint)current), current);
				current = (TreeTabPageTitleVertex*)((nint)current + 152);
			}
			while ((nint)current != (nint)_Last);
		}
		return end;
	}

	/// <summary>
	/// Direct storage destroys the string in place. Backup storage destroys the string the pointer
	/// refers to and then frees it, and a null backup pointer is skipped.
	/// </summary>
	internal static unsafe void DestroyVariantValue(int internal_which, boost.detail.variant.destroyer* visitor, void* storage, ServerName* t, boost.RawBlock.has_fallback_type_ fallback, int unused)
	{
		if (internal_which >= 0)
		{
			DestroyWideString((std.NativeWideString*)storage);
		}
		else
		{
			ServerName* backup = (ServerName*)(*(int*)storage);
			if (backup != null)
			{
				DestroyWideString((std.NativeWideString*)backup);
				delete(backup);
			}
		}
	}

	/// <summary>
	/// The destroyer and copy visitors in this unrolled form do nothing for any index.
	/// </summary>
	internal static unsafe void ApplyDestroyerUnrolled(int which, boost.detail.variant.destroyer* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.RawBlock.has_fallback_type_ fallback, int unused)
	{
		DoNothing();
	}

	internal static unsafe void ApplyDestroyerUnrolledIndexed(int internalWhich, int logicalWhich, boost.detail.variant.destroyer* visitor, void* storage, boost.mpl.EmptyTag tag, boost.RawBlock.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
	{
		DoNothing();
	}

	internal static unsafe void ApplyCopyIntoUnrolled(int which, boost.detail.variant.copy_into* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.RawBlock.has_fallback_type_ fallback, int unused)
	{
		DoNothing();
	}

	internal static unsafe void ApplyCopyIntoUnrolledIndexed(int internalWhich, int logicalWhich, boost.detail.variant.copy_into* visitor, void* storage, boost.mpl.EmptyTag tag, boost.RawBlock.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
	{
		DoNothing();
	}
}
