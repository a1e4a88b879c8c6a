/*
 * Low-level helpers that work on native structures through fixed byte offsets, mostly on 32-bit
 * pointer-sized fields. Optional wrappers keep an engaged flag byte at offset 0 and their payload
 * at +4, and the construct, assign and compare helpers all rely on that layout. Vector-like
 * storages keep begin, end and end-of-capacity pointers at +12, +16 and +20, and iterators are
 * (owner, pointer) pairs whose range checks call _invalid_parameter_noinfo. The transitions
 * helpers turn GCHandle values stored in a QuickPathTextTransitions block back into WinForms
 * objects (text box, handler, fonts, timers) and forward timer events to the model at +64.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;

internal partial class Module1
{
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSymbolicLinkBufferValid(ReparseData* data)
	{
		// An empty range (end equal to begin) is reported through _invalid_parameter_noinfo before
		// the begin pointer is read as the buffer.
		if ((uint)(*(int*)((byte*)data + 16) - *(int*)((byte*)data + 12)) == 0u)
		{
			_invalid_parameter_noinfo();
		}
		_REPARSE_DATA_BUFFER* buffer = (_REPARSE_DATA_BUFFER*)*(int*)((byte*)data + 12);
		if (*(int*)buffer != -1610612724)
		{
			return false;
		}
		ushort dataLength = *(ushort*)((byte*)buffer + 4);
		// A length below 12 cannot hold the fixed fields, and the subtraction below would wrap, so
		// such buffers are rejected first.
		if (dataLength < 12u)
		{
			return false;
		}
		uint pathBufferLength = dataLength - 12u;
		if ((uint)(*(ushort*)((byte*)buffer + 14) + *(ushort*)((byte*)buffer + 12)) > pathBufferLength)
		{
			return false;
		}
		return (uint)(*(ushort*)((byte*)buffer + 10) + *(ushort*)((byte*)buffer + 8)) <= pathBufferLength;
	}
	
	/// <summary>
	/// Puts a copy of val into the optional's payload at +4. The flag is cleared first and set to 1
	/// only after the copy succeeds, so if CopyConstructByteVector throws, the finally block
	/// releases the storage and the optional stays empty.
	/// </summary>
	internal unsafe static boost.OptionalAdjustment* InitializeOptionalFromValue(boost.OptionalAdjustment* optional, std.Adjustment* val)
	{
		*(sbyte*)optional = 0;
		void* storage = (byte*)optional + 4;
		std.Adjustment* target = (std.Adjustment*)storage;
		bool constructed = false;
		try
		{
			if (storage == null)
			{
				constructed = true;
			}
			else
			{
				CopyConstructByteVector(target, val);
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete(target, storage);
			}
		}
		*(sbyte*)optional = 1;
		return optional;
	}
	
	
	/// <summary>
	/// The byte at +12 records whether the lock is held, and only then is the handle at offset 0
	/// passed to SHChangeNotification_Unlock. Calling this when the byte is zero does nothing.
	/// </summary>
	internal unsafe static void UnlockChangeNotification(ShellNotifications.ChangeNotificationLock* changeLock)
	{
		if (*((byte*)changeLock + 12) != 0)
		{
			SHChangeNotification_Unlock(*(int*)changeLock);
		}
	}
	
	/// <summary>
	/// A zero module word at offset 0 means no library is loaded, so FreeLibrary is skipped.
	/// </summary>
	internal unsafe static void ReleaseLibraryHandle(SymbolicLink* link)
	{
		uint module = (uint)*(int*)link;
		if (module != 0u)
		{
			FreeLibrary(module);
		}
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasLibraryHandle(SymbolicLink* link)
	{
		return *(int*)((byte*)link + 4) != 0;
	}
	
	internal unsafe static void ClearAbsolutePath(AbsolutePath* path)
	{
		// The value passed is the unsigned form of the same 32-bit pattern that
		// IsSymbolicLinkBufferValid compares as -1610612724.
		RemoveReparsePoint(path, 2684354572u);
	}
	
	/// <summary>
	/// Moves the bytes of [_First, _Last) to _Ptr and returns the address just past the copy.
	/// memmove_s allows the ranges to overlap, and an empty range returns _Ptr unchanged.
	/// </summary>
	internal unsafe static byte* CopyBytesToEnd(std.Adjustment* allocator, byte* _First, byte* _Last, byte* _Ptr)
	{
		uint count = (uint)(_Last - _First);
		byte* result = _Ptr + count;
		if (count > 0u)
		{
			memmove_s(_Ptr, count, _First, count);
		}
		return result;
	}
	
	/// <summary>
	/// The default forward_iterator_tag only selects the overload of InsertNamesFromSet; it carries
	/// no data.
	/// </summary>
	internal unsafe static void InsertRangeAt(std.FileList* list, std.ArrayIterator _Where, std.ChangedFileSetContainer.const_iterator _First, std.ChangedFileSetContainer.const_iterator _Last)
	{
		std.forward_iterator_tag tag = default(std.forward_iterator_tag);
		InsertNamesFromSet(list, _Where, _First, _Last, tag);
	}
	
	internal unsafe static FileName* CopyRangeToPointer(std.FileList* list, std.ChangedFileSetContainer.const_iterator _First, std.ChangedFileSetContainer.const_iterator _Last, FileName* _Ptr)
	{
		// The allocator reference sits at +8 inside the FileList and is passed on so the copied
		// names are built with the list's own allocator.
		return CopyNamesFromSet(_First, _Last, _Ptr, (std.AllocatorRef*)((byte*)list + 8));
	}
	
	internal unsafe static void IncrementCounter(int* i)
	{
		*i = *i + 1;
	}
	
	internal unsafe static void DisposeAutoResetEvent(AutoResetEvent* evt)
	{
		DisposeEventHandleHolder((msclr.EventHandleHolder*)evt);
	}
	
	internal unsafe static void DeleteHandleBlock(std.HandleBlock* block)
	{
		delete(*(int*)block);
	}
	
	/// <summary>
	/// Works like CopyBytesToEnd but in 4-byte pointer units. For example, _Last 12 bytes past
	/// _First gives a count of 3, moves 12 bytes and returns _Dest + 12.
	/// </summary>
	internal unsafe static FileName** CopyPointerRange(FileName** _First, FileName** _Last, FileName** _Dest, std.AllocatorHolder* _Al)
	{
		uint count = (uint)(((byte*)_Last - (byte*)_First) >> 2);
		int byteCount = (int)count * 4;
		FileName** result = (FileName**)((byte*)_Dest + byteCount);
		if (count > 0u)
		{
			memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
		}
		return result;
	}
	
	/// <summary>
	/// Builds an iterator from the header's owner word (offset 0) and the start pointer at +24. The
	/// check only fails when start plus the size at +28 wraps past 32 bits. The range is zeroed
	/// first, so its owner is 0 if the invalid-parameter handler returns.
	/// </summary>
	internal unsafe static std.PointerRange* CopyFromBufferHeader(std.BufferHeader* header, std.PointerRange* range)
	{
		uint start = (uint)*(int*)((byte*)header + 24);
		*(int*)range = 0;
		if (start > (uint)(*(int*)((byte*)header + 28) + (int)start))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)range = *(int*)header;
		*(int*)((byte*)range + 4) = (int)start;
		return range;
	}
	
	internal unsafe static std.BufferRange* CopyFromBufferHeaderAlt(std.BufferHeader* header, std.BufferRange* range)
	{
		uint start = (uint)*(int*)((byte*)header + 24);
		*(int*)range = 0;
		if (start > (uint)(*(int*)((byte*)header + 28) + (int)start))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)range = *(int*)header;
		*(int*)((byte*)range + 4) = (int)start;
		return range;
	}
	
	/// <summary>
	/// Same as CopyFromBufferHeaderAlt but the position is the end, start + size. For example,
	/// start 0x1000 with size 0x20 gives 0x1020, and a sum that wraps below start triggers the
	/// invalid-parameter handler.
	/// </summary>
	internal unsafe static std.BufferRange* CopyFromBufferEnd(std.BufferHeader* header, std.BufferRange* range)
	{
		uint start = (uint)*(int*)((byte*)header + 24);
		uint end = (uint)*(int*)((byte*)header + 28) + start;
		*(int*)range = 0;
		if (start > end)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)range = *(int*)header;
		*(int*)((byte*)range + 4) = (int)end;
		return range;
	}
	
	internal unsafe static void AssignRange(std.BufferHeader* header, std.BufferRange _Where, std.BufferRange _First, std.BufferRange _Last)
	{
		std.input_iterator_tag tag = default(std.input_iterator_tag);
		InsertNameDequeRange(header, _Where, _First, _Last, tag);
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSameRange(std.BufferRange* range, std.BufferRange* _Right)
	{
		uint owner = (uint)*(int*)range;
		if (owner == 0u || (int)owner != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((byte*)range + 4) != *(int*)((byte*)_Right + 4);
	}
	
	internal unsafe static void AppendRange(std.FileList* list, std.ArrayIterator _Where, std.PointerRange _First, std.PointerRange _Last)
	{
		std.forward_iterator_tag tag = default(std.forward_iterator_tag);
		InsertNamesFromDeque(list, _Where, _First, _Last, tag);
	}
	
	internal unsafe static FileName* ToPointerRange(std.FileList* list, std.PointerRange _First, std.PointerRange _Last, FileName* _Ptr)
	{
		return CopyNamesFromDeque(_First, _Last, _Ptr, (std.AllocatorRef*)((byte*)list + 8));
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsSameHandle(std.HandleWrapper* handle, std.HandleWrapper* _Right)
	{
		// Returns true when the words at +4 differ. Unlike IsSameRange, the owners are not
		// checked.
		return *(int*)((byte*)handle + 4) != *(int*)((byte*)_Right + 4);
	}
	
	internal unsafe static void IncrementRefCount(int* i)
	{
		*i = *i + 1;
	}
	
	/// <summary>
	/// Assigns each of the three containers in turn, at offsets 0, 32 and 64. If one assignment
	/// throws, the earlier members of target already hold their new values.
	/// </summary>
	internal unsafe static ChangedFiles* CopyChangedFiles(ChangedFiles* target, ChangedFiles* source)
	{
		AssignFileIconSet((std.FileIconSetContainer*)target, (std.FileIconSetContainer*)source);
		AssignFileIconSet((std.FileIconSetContainer*)((byte*)target + 32), (std.FileIconSetContainer*)((byte*)source + 32));
		AssignChangedFileSet((std.ChangedFileSetContainer*)((byte*)target + 64), (std.ChangedFileSetContainer*)((byte*)source + 64));
		return target;
	}
	
	/// <summary>
	/// Runs the file-helper checks in a fixed sequence. Every check records failures into the same
	/// errors object rather than stopping the run.
	/// </summary>
	internal unsafe static void test_file_helper(TestErrors* errors)
	{
		TestDirectorySeparatorCheck(errors);
		TestPartClusterRoundsUp(errors);
		TestWholeClustersNotRounded(errors);
		TestNetworkFileSizeNotRounded(errors);
		TestLocalFileSizeRoundedToClusters(errors);
		TestCompressedSizeReadFromDisk(errors);
		TestCompressedSizeOfMissingFile(errors);
		TestCompareFilesSameBytes(errors);
		TestCompareFilesDifferentBytes(errors);
		TestCompareFilesDifferentSizes(errors);
		TestCompareEmptyFiles(errors);
		TestSplitAndMake64BitValue(errors);
		TestFileAttributeMasks(errors);
		TestFileColors(errors);
		TestMountPointDataBounds(errors);
		TestSymbolicLinkBufferBounds(errors);
		TestCompareMissingFile(errors);
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEqualOptionalPath(boost.OptionalPath* x, boost.OptionalPath* y)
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
		return ServerPathEquals((AbsoluteServerPath*)((byte*)x + 4), (AbsoluteServerPath*)((byte*)y + 4));
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEqualOptionalFileName(boost.FileFlagBox* x, boost.FileFlagBox* y)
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
		return FileNameEquals((FileName*)((byte*)x + 4), (FileName*)((byte*)y + 4));
	}
	
	internal static System.Deployment.Application.ApplicationDeployment get_application_deployment()
	{
		// CurrentDeployment throws InvalidDeploymentException when the application was not
		// deployed with ClickOnce, so callers need to handle that case.
		return System.Deployment.Application.ApplicationDeployment.CurrentDeployment;
	}
	
	/// <summary>
	/// If the optional is already filled, the existing string is copy-assigned in place. Otherwise
	/// a new string is copy-constructed at +4 and the flag is set only after that succeeds, with
	/// the finally block releasing the storage on a throw.
	/// </summary>
	internal unsafe static void AssignOptionalValue(boost.optional_detail.OptionalValueStore* store, std.NativeWideString* val)
	{
		if (*(byte*)store != 0)
		{
			CopyAssignWideString((std.NativeWideString*)((byte*)store + 4), val);
		}
		else
		{
			void* storage = (byte*)store + 4;
			std.NativeWideString* target = (std.NativeWideString*)storage;
			bool constructed = false;
			try
			{
				if (storage == null)
				{
					constructed = true;
				}
				else
				{
					CopyConstructWideString(target, val);
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					delete(target, storage);
				}
			}
			*(sbyte*)store = 1;
		}
	}
	
	/// <summary>
	/// Returns an iterator at the sequence's first element (+12). It calls
	/// _invalid_parameter_noinfo if that pointer lies past the last one at +16, and it takes its
	/// owner from the sequence's word at offset 0.
	/// </summary>
	internal unsafe static std.InsertPos* MakeIteratorFromStart(std.CharSequence* sequence, std.InsertPos* position)
	{
		char* first = (char*)*(int*)((byte*)sequence + 12);
		*(int*)position = 0;
		if ((uint)first > (uint)*(int*)((byte*)sequence + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)position = *(int*)sequence;
		*(int*)((byte*)position + 4) = (int)first;
		return position;
	}
	
	internal unsafe static std.InsertPos* MakeIteratorFromEnd(std.CharSequence* sequence, std.InsertPos* position)
	{
		char* last = (char*)*(int*)((byte*)sequence + 16);
		*(int*)position = 0;
		if ((uint)*(int*)((byte*)sequence + 12) > (uint)last)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)position = *(int*)sequence;
		*(int*)((byte*)position + 4) = (int)last;
		return position;
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AllocateCapacity(std.DequeStorage* storage, uint _Capacity)
	{
		*(int*)((byte*)storage + 12) = 0;
		*(int*)((byte*)storage + 16) = 0;
		*(int*)((byte*)storage + 20) = 0;
		if (_Capacity == 0u)
		{
			return false;
		}
		// 71582788 is the largest count whose size times 60 still fits in 32 bits, so a larger
		// request would overflow the byte count.
		if (71582788u < _Capacity)
		{
			ThrowShareVectorLengthError();
		}
		ShareInfo* elements = AllocateShareInfos((std.DequeAllocator*)((byte*)storage + 8), _Capacity);
		*(int*)((byte*)storage + 12) = (int)elements;
		*(int*)((byte*)storage + 16) = (int)elements;
		*(int*)((byte*)storage + 20) = (int)_Capacity * 60 + (int)elements;
		return true;
	}
	
	/// <summary>
	/// Copy-assigns _Right's 60-byte elements, picking one of three paths. If the new size fits in
	/// the current size, elements are assigned over a prefix and the surplus tail is destroyed. If
	/// it fits in the capacity, the existing slots are assigned and the rest copy-constructed.
	/// Otherwise the old block is destroyed and freed and a new one is allocated. Self-assignment
	/// does nothing. For example, with size 2 and capacity 5, a source of 4 assigns 2 elements and
	/// constructs 2.
	/// </summary>
	internal unsafe static std.DequeStorage* AssignDeque(std.DequeStorage* storage, std.DequeStorage* _Right)
	{
		if (storage != _Right)
		{
			int rightEnd = *(int*)((byte*)_Right + 16);
			int rightBegin = *(int*)((byte*)_Right + 12);
			int rightCount = (rightEnd - rightBegin) / 60;
			if (rightCount == 0)
			{
				ClearShareInfos(storage);
			}
			else
			{
				std.DequeAllocator* allocator = (std.DequeAllocator*)((byte*)storage + 8);
				int end = *(int*)((byte*)storage + 16);
				int begin = *(int*)((byte*)storage + 12);
				int count = (end - begin) / 60;
				if ((uint)rightCount <= (uint)count)
				{
					// AssignShareInfos returns the end of the assigned prefix, and everything from
					// there to the old end is destroyed before the end pointer is reset to the new
					// size.
					DestroyShareRange(AssignShareInfos((ShareInfo*)rightBegin, (ShareInfo*)rightEnd, (ShareInfo*)begin), (ShareInfo*)*(int*)((byte*)storage + 16), allocator);
					*(int*)((byte*)storage + 16) = (*(int*)((byte*)_Right + 16) - *(int*)((byte*)_Right + 12)) / 60 * 60 + *(int*)((byte*)storage + 12);
				}
				else
				{
					int capacity;
					if (begin == 0)
					{
						capacity = 0;
					}
					else
					{
						capacity = (*(int*)((byte*)storage + 20) - begin) / 60;
					}
					if ((uint)rightCount <= (uint)capacity)
					{
						int source = *(int*)((byte*)_Right + 12);
						// middle marks how many source elements already have live targets: the
						// first count are assigned, and the rest are built in raw memory past the
						// old end.
						ShareInfo* middle = (ShareInfo*)(count * 60 + source);
						AssignShareInfos((ShareInfo*)source, middle, (ShareInfo*)begin);
						*(int*)((byte*)storage + 16) = (int)UninitializedCopyShareInfos(storage, middle, (ShareInfo*)*(int*)((byte*)_Right + 16), (ShareInfo*)*(int*)((byte*)storage + 16));
					}
					else
					{
						if (begin != 0)
						{
							DestroyShareRange((ShareInfo*)begin, (ShareInfo*)end, allocator);
							// The freed pointer is not cleared here, but AllocateCapacity zeroes
							// all three fields before it can throw, so no dangling pointer is left
							// behind.
							delete(*(int*)((byte*)storage + 12));
						}
						uint newCount = (uint)((*(int*)((byte*)_Right + 16) - *(int*)((byte*)_Right + 12)) / 60);
						// rightCount is nonzero on this path, so AllocateCapacity allocates and
						// returns true unless it throws.
						if (AllocateCapacity(storage, newCount))
						{
							*(int*)((byte*)storage + 16) = (int)UninitializedCopyShareInfos(storage, (ShareInfo*)*(int*)((byte*)_Right + 12), (ShareInfo*)*(int*)((byte*)_Right + 16), (ShareInfo*)*(int*)((byte*)storage + 12));
						}
					}
				}
			}
		}
		return storage;
	}
	
	/// <summary>
	/// Same checks as MakeIteratorFromStart, applied to the begin and end pointers of the 60-byte
	/// element storage.
	/// </summary>
	internal unsafe static std.DequeIterator* GetBeginIterator(std.DequeStorage* storage, std.DequeIterator* iterator)
	{
		ShareInfo* first = (ShareInfo*)*(int*)((byte*)storage + 12);
		*(int*)iterator = 0;
		if ((uint)first > (uint)*(int*)((byte*)storage + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)storage;
		*(int*)((byte*)iterator + 4) = (int)first;
		return iterator;
	}
	
	internal unsafe static std.DequeIterator* GetEndIterator(std.DequeStorage* storage, std.DequeIterator* iterator)
	{
		ShareInfo* last = (ShareInfo*)*(int*)((byte*)storage + 16);
		*(int*)iterator = 0;
		if ((uint)*(int*)((byte*)storage + 12) > (uint)last)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)storage;
		*(int*)((byte*)iterator + 4) = (int)last;
		return iterator;
	}
	
	/// <summary>
	/// Fills [_First, _Last) with copies of _Val, one 60-byte element at a time. Each element
	/// copies a leading byte and two strings, at +4 and +32. The do-while loop assumes _Last is
	/// reached in whole 60-byte steps.
	/// </summary>
	internal unsafe static void CopyElements(ShareInfo* _First, ShareInfo* _Last, ShareInfo* _Val)
	{
		byte* current = (byte*)_First;
		if (_First != _Last)
		{
			std.NativeWideString* firstText = (std.NativeWideString*)((byte*)_Val + 4);
			std.NativeWideString* secondText = (std.NativeWideString*)((byte*)_Val + 32);
			do
			{
				*current = *(byte*)_Val;
				CopyAssignWideString((std.NativeWideString*)(current + 4), firstText);
				CopyAssignWideString((std.NativeWideString*)(current + 32), secondText);
				current += 60;
			}
			while (current != (byte*)_Last);
		}
	}
	
	internal unsafe static ShareInfo* MoveElements(ShareInfo* _First, ShareInfo* _Last, ShareInfo* _Dest, std.random_access_iterator_tag iteratorCategory, std._Nonscalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		// The end of the destination is computed up front from the whole-element count. Copying
		// runs front to back by copy-assignment, so the targets must already hold constructed
		// elements.
		ShareInfo* result = (ShareInfo*)((byte*)_Dest + ((byte*)_Last - (byte*)_First) / 60 * 60);
		if (_First != _Last)
		{
			byte* source = (byte*)_First;
			byte* target = (byte*)_Dest;
			do
			{
				*target = *source;
				CopyAssignWideString((std.NativeWideString*)(target + 4), (std.NativeWideString*)(source + 4));
				CopyAssignWideString((std.NativeWideString*)(target + 32), (std.NativeWideString*)(source + 32));
				source += 60;
				target += 60;
			}
			while (source != (byte*)_Last);
		}
		return result;
	}
	
	internal unsafe static char* CopyCharacters(char* _First, char* _Last, char* _Dest, std.CharacterAllocator* allocator, std._Scalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeChecked)
	{
		// The count is in 2-byte characters. For example, 10 bytes between the pointers gives 5
		// characters, 10 bytes moved and a result of _Dest + 10.
		uint count = (uint)(((byte*)_Last - (byte*)_First) >> 1);
		int byteCount = (int)count * 2;
		char* result = (char*)((byte*)_Dest + byteCount);
		if (count > 0u)
		{
			memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
		}
		return result;
	}
	
	internal unsafe static boost.OptionalServerIp* AssignServerIp(boost.OptionalServerIp* optional, ServerIP* val)
	{
		StoreServerIpValue((boost.optional_detail.ServerIpOptionalStore*)optional, val);
		return optional;
	}
	
	/// <summary>
	/// Zeroes all 16 bytes of the record, which is also the stride that FindBestMatch steps by.
	/// </summary>
	internal unsafe static PathMatchCharacteristics* ResetMatchCharacteristics(PathMatchCharacteristics* characteristics)
	{
		*(int*)characteristics = 0;
		*(int*)((byte*)characteristics + 4) = 0;
		*(sbyte*)((byte*)characteristics + 8) = 0;
		*(sbyte*)((byte*)characteristics + 9) = 0;
		*(sbyte*)((byte*)characteristics + 10) = 0;
		*(sbyte*)((byte*)characteristics + 11) = 0;
		*(int*)((byte*)characteristics + 12) = 0;
		return characteristics;
	}
	
	internal unsafe static FirstSearchWordInfo* SetMatchScore(FirstSearchWordInfo* info, uint search_string_length, uint path_length, double score)
	{
		*(int*)info = (int)search_string_length;
		*(int*)((byte*)info + 4) = (int)path_length;
		*(double*)((byte*)info + 8) = score;
		return info;
	}
	
	internal unsafe static std.StringBufferView* CopyStringBuffer(std.BufferSource* source, std.StringBufferView* view)
	{
		// The first and last pointers come from a block at +12 inside the source (+24 and +28).
		// The view's owner is taken from the source's word at offset 0, and the view is then
		// advanced by the offset stored at +8.
		uint* first = (uint*)*(int*)((byte*)source + 12 + 12);
		if ((uint)first > (uint)*(int*)((byte*)source + 12 + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)view = 0;
		*(int*)((byte*)view + 4) = (int)first;
		*(int*)((byte*)view + 8) = 0;
		if (source == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)view = *(int*)source;
		uint offset = (uint)*(int*)((byte*)source + 8);
		if (0u < offset)
		{
			AdvanceBufferView(view, (int)offset);
		}
		return view;
	}
	
	internal unsafe static void ClearFlag(boost.FlagByte* flag)
	{
		if (*(byte*)flag != 0)
		{
			*(sbyte*)flag = 0;
		}
	}
	
	internal unsafe static void FreeBuffer(std.BufferBlock* block)
	{
		scalable_free((void*)*(int*)block);
	}
	
	/// <summary>
	/// Same as CopyStringBuffer but without the final advance, so the view stays at the first
	/// element.
	/// </summary>
	internal unsafe static std.RangeView* CreateRangeView(std.BufferSource* source, std.RangeView* view)
	{
		uint* first = (uint*)*(int*)((byte*)source + 12 + 12);
		if ((uint)first > (uint)*(int*)((byte*)source + 12 + 16))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)view = 0;
		*(int*)((byte*)view + 4) = (int)first;
		*(int*)((byte*)view + 8) = 0;
		if (source == null)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)view = *(int*)source;
		return view;
	}
	
	internal unsafe static void FreeOwnedBlock(std.OwnedBlock* block)
	{
		scalable_free((void*)*(int*)block);
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HasOptionalValue(boost.optional_detail.OptionalFlag2* optional)
	{
		return *(byte*)optional != 0;
	}
	
	internal unsafe static void FreeWrappedBlock(std.WrappedBlock* block)
	{
		scalable_free((void*)*(int*)block);
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AllocateBuffer(std.BufferStorage* storage, uint _Capacity)
	{
		*(int*)((byte*)storage + 12) = 0;
		*(int*)((byte*)storage + 16) = 0;
		*(int*)((byte*)storage + 20) = 0;
		if (_Capacity == 0u)
		{
			return false;
		}
		if (1073741823u < _Capacity)
		{
			ThrowBufferStorageLengthError();
		}
		uint byteCount = _Capacity * 4u;
		void* memory = scalable_malloc(byteCount);
		*(int*)((byte*)storage + 12) = (int)memory;
		*(int*)((byte*)storage + 16) = (int)memory;
		*(int*)((byte*)storage + 20) = (int)byteCount + (int)memory;
		return true;
	}
	
	/// <summary>
	/// All three pointers are zeroed after freeing, so a second call finds a null begin and frees
	/// nothing.
	/// </summary>
	internal unsafe static void ReleaseBuffer(std.BufferStorage* storage)
	{
		uint memory = (uint)*(int*)((byte*)storage + 12);
		if (memory != 0u)
		{
			scalable_free((void*)memory);
		}
		*(int*)((byte*)storage + 12) = 0;
		*(int*)((byte*)storage + 16) = 0;
		*(int*)((byte*)storage + 20) = 0;
	}
	
	internal unsafe static void FreeSearchBlock(tbb.SearchBlock* block, PathMatchCharacteristics* p, uint count)
	{
		scalable_free(p);
	}
	
	/// <summary>
	/// Writes *_Val into _Count consecutive slots and returns _Ptr + _Count. For example, a count
	/// of 3 writes three values and returns _Ptr + 3, and a count of 0 returns _Ptr.
	/// </summary>
	internal unsafe static uint* FillUnsignedRange(std.BufferStorage* storage, uint* _Ptr, uint _Count, uint* _Val)
	{
		uint remaining = _Count;
		uint* current = _Ptr;
		if (0u < _Count)
		{
			do
			{
				*current = *_Val;
				remaining -= 1u;
				current++;
			}
			while (remaining > 0u);
		}
		return (uint*)((byte*)_Ptr + _Count * 4u);
	}
	
	internal unsafe static void FreeUnsignedBlock(tbb.UnsignedBlock* block, uint* p, uint count)
	{
		scalable_free(p);
	}
	
	/// <summary>
	/// Scans the 16-byte records for the highest ScoreMatchCharacteristics value. The comparison is
	/// strict, so the earliest of equal scores wins, and an empty range returns _First, which
	/// equals _Last.
	/// </summary>
	internal unsafe static PathMatchCharacteristics* FindBestMatch(PathMatchCharacteristics* _First, PathMatchCharacteristics* _Last, PathMatching.MatchScoreCompare _Pred)
	{
		PathMatchCharacteristics* best = _First;
		if (_First != _Last)
		{
			_First = (PathMatchCharacteristics*)((byte*)_First + 16);
			if (_First != _Last)
			{
				do
				{
					if (ScoreMatchCharacteristics(best) < ScoreMatchCharacteristics(_First))
					{
						best = _First;
					}
					_First = (PathMatchCharacteristics*)((byte*)_First + 16);
				}
				while (_First != _Last);
			}
		}
		return best;
	}
	
	/// <summary>
	/// Moves linearly from foreground toward background and clamps the result to 0..255. For
	/// example, foreground 200, background 100 and progress 0.5 gives -50 truncated plus 200, which
	/// is 150. Progress outside 0..1 can overshoot, and the clamp catches that.
	/// </summary>
	internal static int InterpolateChannel(int foreground, int background, double progress)
	{
		int num = (int)((background - foreground) * progress) + foreground;
		if (num < 0)
		{
			num = 0;
		}
		else if (num > 255)
		{
			num = 255;
		}
		return num;
	}
	
	/// <summary>
	/// The transitions model lives at +64 in the block, and these wrappers forward to it without
	/// touching the controls themselves.
	/// </summary>
	internal unsafe static void ResetTransitionsModel(QuickPathTextTransitions* transitions)
	{
		ClearTransitionsModelFlags((TextTransitionsModel*)((byte*)transitions + 64));
	}
	
	internal unsafe static void StopTransitions(QuickPathTextTransitions* transitions)
	{
		NotifyModelChanged((TextTransitionsModel*)((byte*)transitions + 64));
	}
	
	internal unsafe static void SetTransitionsPath(QuickPathTextTransitions* transitions, boost.TransitionsPath* path)
	{
		OnTransitionsModelPathSet((TextTransitionsModel*)((byte*)transitions + 64), path);
	}
	
	/// <summary>
	/// Timer event handlers: a step begins a model step and completion ends it, with sender and the
	/// event args unused.
	/// </summary>
	internal unsafe static void OnTransitionStepped(QuickPathTextTransitions* transitions, object sender, EventArgs e)
	{
		BeginTransitionsModelStep((TextTransitionsModel*)((byte*)transitions + 64));
	}
	
	internal unsafe static void OnTransitionCompleted(QuickPathTextTransitions* transitions, object sender, EventArgs e)
	{
		EndTransitionsModelStep((TextTransitionsModel*)((byte*)transitions + 64));
	}
	
	/// <summary>
	/// The GCHandle at +4 holds the text box, and the native wide string is converted to a managed
	/// string before AppendText.
	/// </summary>
	internal unsafe static void AppendTextToBox(QuickPathTextTransitions* transitions, std.NativeWideString* text)
	{
		GCHandle textBox = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 4)));
		((TextBoxBase)textBox.Target).AppendText(wstring_to_cli(text));
	}
	
	/// <summary>
	/// Clears the text box with the handler at +8 detached, so the clear does not raise
	/// TextChanged. The handler is then attached again. Keep the remove before the clear, or the
	/// handler would run for the reset.
	/// </summary>
	internal unsafe static void RebindTextChanged(QuickPathTextTransitions* transitions)
	{
		EventHandler removed = (EventHandler)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 8))).Target;
		((Control)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 4))).Target).TextChanged -= removed;
		((TextBox)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 4))).Target).Text = "";
		EventHandler added = (EventHandler)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 8))).Target;
		((Control)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 4))).Target).TextChanged += added;
	}
	
	internal unsafe static void ClearTextBox(QuickPathTextTransitions* transitions)
	{
		((TextBox)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 4))).Target).Text = "";
	}
	
	/// <summary>
	/// Two fonts are held, at +16 and +12, and each of these methods puts one of them on the same
	/// control at +4.
	/// </summary>
	internal unsafe static void ApplyFontToControl(QuickPathTextTransitions* transitions)
	{
		Font font = (Font)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 16))).Target;
		((Control)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 4))).Target).Font = font;
	}
	
	internal unsafe static void ApplyFontToSecondaryControl(QuickPathTextTransitions* transitions)
	{
		Font font = (Font)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 12))).Target;
		((Control)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 4))).Target).Font = font;
	}
	
	/// <summary>
	/// Two separate timers are held, at +48 and +20, and each has its own start and stop pair.
	/// </summary>
	internal unsafe static void StartTimer(QuickPathTextTransitions* transitions)
	{
		((System.Windows.Forms.Timer)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 48))).Target).Start();
	}
	
	internal unsafe static void StopTimer(QuickPathTextTransitions* transitions)
	{
		((System.Windows.Forms.Timer)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 48))).Target).Stop();
	}
	
	internal unsafe static void StartSecondTimer(QuickPathTextTransitions* transitions)
	{
		((System.Windows.Forms.Timer)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 20))).Target).Start();
	}
	
	internal unsafe static void StopSecondTimer(QuickPathTextTransitions* transitions)
	{
		((System.Windows.Forms.Timer)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)transitions + 20))).Target).Stop();
	}
	
	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandleOwned(GcHandleOwner* owner)
	{
		IntPtr handle = new IntPtr(*(int*)owner);
		GCHandle gcHandle = GCHandle.FromIntPtr(handle);
		gcHandle.Free();
		*(int*)owner = 0;
	}
	
	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandleShared(GcHandleSharer* sharer)
	{
		IntPtr handle = new IntPtr(*(int*)sharer);
		GCHandle gcHandle = GCHandle.FromIntPtr(handle);
		gcHandle.Free();
		*(int*)sharer = 0;
	}
	
	/// <summary>
	/// Only the flag byte is cleared, so the optional reads as empty, but no payload destructor is
	/// run here.
	/// </summary>
	internal unsafe static boost.OptionalRelativePath* ResetFlag(boost.OptionalRelativePath* optional)
	{
		*(sbyte*)optional = 0;
		return optional;
	}
	
	internal unsafe static void ResetEmptyHandle(boost.HandleSlot*** slot)
	{
	}
	
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEqualAbsolutePath(boost.BoostNativeObject* x, boost.BoostNativeObject* y)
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
		return AbsolutePathEquals((AbsolutePath*)((byte*)x + 4), (AbsolutePath*)((byte*)y + 4));
	}
	
	internal unsafe static void DisposeController(boost.detail.ControllerHolder* holder)
	{
		SearchPathControllerImpl* controller = (SearchPathControllerImpl*)*(int*)((byte*)holder + 12);
		// The controller is torn down with DestroySearchPathController and then its memory freed. A null controller is
		// skipped.
		if (controller != null)
		{
			DestroySearchPathController(controller);
			delete(controller);
		}
	}
	
	/// <summary>
	/// Always returns null, whatever type is asked for.
	/// </summary>
	internal unsafe static void* GetNullTypeInfo(boost.detail.ControllerHolder* holder, type_info* type)
	{
		return null;
	}
	
	/// <summary>
	/// Same teardown as DisposeController, applied to a controller pointer passed in directly.
	/// </summary>
	internal unsafe static void DestroyController(SearchPathControllerImpl* x)
	{
		if (x != null)
		{
			DestroySearchPathController(x);
			delete(x);
		}
	}
	
	/// <summary>
	/// Stores the score pointer, its guard and the controller as plain pointers at 0, +4 and +8,
	/// and copies the search string into +12. ReleaseScoreText frees only that copied string.
	/// </summary>
	internal unsafe static SearchPathControllerImpl.ApplyScore* InitializeApplyScore(SearchPathControllerImpl.ApplyScore* applyScore, SearchPathControllerImpl* controller, std.NativeWideString* lower_search_string, double* upper_score, tbb.spin_mutex* upper_score_guard)
	{
		*(int*)applyScore = (int)upper_score;
		*(int*)((byte*)applyScore + 4) = (int)upper_score_guard;
		*(int*)((byte*)applyScore + 8) = (int)controller;
		CopyConstructWideString((std.NativeWideString*)((byte*)applyScore + 12), lower_search_string);
		return applyScore;
	}
	
	/// <summary>
	/// The path lies two bindings deep, at +4 in the outer and +4 in the inner, so +8 in all.
	/// ReleaseNestedAbsolute handles the inner binding alone.
	/// </summary>
	internal unsafe static void ReleaseFirstNested(boost._bi.NestedBindingOuter* binding)
	{
		boost._bi.NestedBindingFirst* inner = (boost._bi.NestedBindingFirst*)((byte*)binding + 4);
		boost._bi.BindTarget* target = (boost._bi.BindTarget*)((byte*)inner + 4);
		DestroyAbsolutePath((AbsolutePath*)target);
	}
	
	/// <summary>
	/// Mirrors ReleaseFirstNested, but frees the wide string held two levels in.
	/// </summary>
	internal unsafe static void ReleaseSecondNested(boost._bi.NestedBindingSecond* binding)
	{
		boost._bi.NestedBindingText* inner = (boost._bi.NestedBindingText*)((byte*)binding + 4);
		boost._bi.NestedTextBuffer* text = (boost._bi.NestedTextBuffer*)((byte*)inner + 4);
		FreeWideString((std.NativeWideString*)text);
	}
	
	internal unsafe static void ReleaseNestedAbsolute(boost._bi.NestedBindingFirst* binding)
	{
		boost._bi.BindTarget* target = (boost._bi.BindTarget*)((byte*)binding + 4);
		DestroyAbsolutePath((AbsolutePath*)target);
	}
	
	internal unsafe static void ReleaseNestedText(boost._bi.NestedBindingText* binding)
	{
		boost._bi.NestedTextBuffer* text = (boost._bi.NestedTextBuffer*)((byte*)binding + 4);
		FreeWideString((std.NativeWideString*)text);
	}
	
	internal unsafe static void ReleaseScoreText(SearchPathControllerImpl.ApplyScore* applyScore)
	{
		FreeWideString((std.NativeWideString*)((byte*)applyScore + 12));
	}
	
	/// <summary>
	/// Follows the same flag-then-construct pattern as InitializeOptionalFromValue, copying the
	/// relative path as a FileList.
	/// </summary>
	internal unsafe static boost.OptionalRelativePath* InitializeFromRelativePath(boost.OptionalRelativePath* optional, RelativePath* val)
	{
		*(sbyte*)optional = 0;
		void* storage = (byte*)optional + 4;
		RelativePath* target = (RelativePath*)storage;
		bool constructed = false;
		try
		{
			if (storage == null)
			{
				constructed = true;
			}
			else
			{
				ConstructFileListFrom((std.FileList*)storage, (std.FileList*)val);
				constructed = true;
			}
		}
		finally
		{
			if (!constructed)
			{
				delete(target, storage);
			}
		}
		*(sbyte*)optional = 1;
		return optional;
	}
	
	internal unsafe static boost.OptionalRelativePath* AssignRelativePath(boost.OptionalRelativePath* optional, RelativePath* val)
	{
		// AssignOptional decides between assigning and constructing, and the optional pointer
		// itself is returned for chaining.
		AssignOptional((boost.optional_detail.OptionalPath*)optional, val);
		return optional;
	}
}
