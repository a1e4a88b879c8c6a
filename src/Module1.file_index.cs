/*
 * Helpers over native structures whose pointer fields are 32-bit words at fixed byte offsets. They
 * cover tree node accessors and recursive teardown, clearing and moving element ranges, building
 * and comparing checked iterators, lookups in a multi-index file list, driving a Windows Forms
 * timer for file highlighting, and reaching an icon cache's image collection through GCHandles.
 * Teardown always releases an element's contents first, through FreeWideString or a destroy
 * helper, and only then calls delete on its block. Checked iterators keep a container word at
 * offset 0 and a position word at offset 4. Comparing two of them calls _invalid_parameter_noinfo
 * when the first container word is zero or the two container words differ.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Reinterprets the handle as a wide string at the same address. Nothing is copied or checked.
	/// </summary>
	internal static unsafe std.NativeWideString* ViewAsWideString(std.ViewHandle* _Val)
	{
		return (std.NativeWideString*)_Val;
	}

	/// <summary>
	/// Releases only the node block with delete. Nothing stored inside the node is destroyed here.
	/// </summary>
	internal static unsafe void FreeNode(std.AyxAllocator* allocator, std.AyvTree._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Advances in place through IncrementAyrTreeIterator and returns the same pointer, so the call
	/// can be chained like a prefix ++.
	/// </summary>
	internal static unsafe std.AyrTree.const_iterator* PreIncrementConstIterator(std.AyrTree.const_iterator* iterator)
	{
		IncrementAyrTreeIterator(iterator);
		return iterator;
	}

	/// <summary>
	/// Steps back in place through DecrementAyrTreeIterator and returns the same pointer, like a
	/// prefix --.
	/// </summary>
	internal static unsafe std.AyrTree.const_iterator* PreDecrementConstIterator(std.AyrTree.const_iterator* iterator)
	{
		DecrementAyrTreeIterator(iterator);
		return iterator;
	}

	/// <summary>
	/// The node's stored value begins 48 bytes past the node start, and the returned pointer
	/// addresses it there.
	/// </summary>
	internal static unsafe sbyte* GetNodeValueAddress(std.AyvTree._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 48);
	}

	internal static unsafe void ReleaseEmptyLoHandle(boost.SmartPointerStruct*** handle)
	{
	}

	/// <summary>
	/// The comparer object is never read. Each record's start is treated as a FileName, and the two
	/// records are ordered by FileNameLess.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareDirectorySizes(FileInfoLoader.DirectorySizeCompare* compare, DirectorySize* lhs, DirectorySize* rhs)
	{
		return FileNameLess((FileName*)lhs, (FileName*)rhs);
	}

	/// <summary>
	/// The same address is handed to FreeWaitHandleRoot as a WaitHandleRoot.
	/// </summary>
	internal static unsafe void ReleaseWaitHandleBase(WaitHandleBase* handle)
	{
		FreeWaitHandleRoot((boost.WaitHandleRoot*)handle);
	}

	/// <summary>
	/// The loader thread embeds its boost thread object 168 bytes in, and DetachBoostThread acts on
	/// that embedded object.
	/// </summary>
	internal static unsafe void DisposeThreadLock(FileInfoLoader.Thread* thread)
	{
		DetachBoostThread((boost.thread*)((nint)thread + 168));
	}

	/// <summary>
	/// The wait handle base sits at offset 8 of the thread. The event that GetWaitHandleEvent
	/// returns for it is set, which releases anything waiting on it.
	/// </summary>
	internal static unsafe void SignalThreadEvent(FileInfoLoader.Thread* thread)
	{
		GetWaitHandleEvent((WaitHandleBase*)((nint)thread + 8)).Set();
	}

	/// <summary>
	/// Returns the address of the job embedded at offset 32, not a copy, so writes through it
	/// change the thread's own job.
	/// </summary>
	internal static unsafe FileInfoLoader.Job* GetThreadJob(FileInfoLoader.Thread* thread)
	{
		return (FileInfoLoader.Job*)((nint)thread + 32);
	}

	/// <summary>
	/// The buffer's first word holds the address of its storage. That block is deleted, and the
	/// word itself is left as it was.
	/// </summary>
	internal static unsafe void FreeBacBuffer(std.BacBuffer* buffer)
	{
		delete(*(int*)buffer);
	}

	/// <summary>
	/// Same steps as FreeBacBuffer: deletes the block whose address is in the first word.
	/// </summary>
	internal static unsafe void FreeBadBuffer(std.BadBuffer* buffer)
	{
		delete(*(int*)buffer);
	}

	/// <summary>
	/// Same steps as FreeBacBuffer: deletes the block whose address is in the first word.
	/// </summary>
	internal static unsafe void FreeBafBuffer(std.BafBuffer* buffer)
	{
		delete(*(int*)buffer);
	}

	/// <summary>
	/// Jobs are 120 bytes apart and each goes through DestroyDelayedIconJob before the buffer is freed. The three
	/// words at 12, 16 and 20 are zeroed whether or not a buffer existed, so a repeat call finds an
	/// empty queue.
	/// </summary>
	internal static unsafe void ClearDelayedIconJobs(std.IconJobQueue* queue)
	{
		DelayedIconJobs.DelayedIconJob* end;
		// The word at 12 is the address of the first job. Zero means no storage was ever
		// allocated, so only the reset below runs.
		uint first = (uint)(*(int*)((nint)queue + 12));
		if (first != 0)
		{
			// The word at 16 is one past the last job, so the loop stops before touching it.
			end = (DelayedIconJobs.DelayedIconJob*)(*(int*)((nint)queue + 16));
			for (DelayedIconJobs.DelayedIconJob* job = (DelayedIconJobs.DelayedIconJob*)first; job != end; job = (DelayedIconJobs.DelayedIconJob*)((nint)job + 120))
			{
				DestroyDelayedIconJob(job);
			}
			// The storage is deleted only after every job in it has been destroyed.
			delete(*(int*)((nint)queue + 12));
		}
		*(int*)((nint)queue + 12) = 0;
		*(int*)((nint)queue + 16) = 0;
		*(int*)((nint)queue + 20) = 0;
	}

	/// <summary>
	/// The holder's first word stores a GCHandle value. It is freed and then zeroed, so a later
	/// read of this holder finds no handle.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeGcHandle(GcHandleHolder2* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		handle.Free();
		*(int*)holder = 0;
	}

	/// <summary>
	/// DestroyTreeNodes stops at any node whose byte at this offset is nonzero.
	/// </summary>
	internal static unsafe sbyte* GetNodeColorAddress(std.DirectorySizeTree._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 89);
	}

	/// <summary>
	/// The link at offset 0 is the one DestroyTreeNodes follows after it has finished the subtree
	/// reached through offset 8.
	/// </summary>
	internal static unsafe std.DirectorySizeTree._Node** CastToNodePointer(std.DirectorySizeTree._Node* _Pnode)
	{
		return (std.DirectorySizeTree._Node**)_Pnode;
	}

	/// <summary>
	/// Link stored at offset 8 of a directory size node. DestroyTreeNodes recurses through it.
	/// </summary>
	internal static unsafe std.DirectorySizeTree._Node** GetNodeRightLink2(std.DirectorySizeTree._Node* _Pnode)
	{
		return (std.DirectorySizeTree._Node**)((nint)_Pnode + 8);
	}

	/// <summary>
	/// Recurses down the offset-8 link and loops along the offset-0 link, so recursion depth grows
	/// only with offset-8 chains. For root R with A at 8 and B at 0, A's whole subtree is freed
	/// first, then R, then the loop moves on to B. Each node's DirectorySize at 16 is released with
	/// FreeWideString before the node is deleted. A root whose byte at 89 is nonzero is left
	/// untouched.
	/// </summary>
	internal static unsafe void DestroyTreeNodes(std.VectorTree* tree, std.DirectorySizeTree._Node* _Rootnode)
	{
		std.DirectorySizeTree._Node* node = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 89) == 0)
		{
			do
			{
				// Finishes everything reachable through offset 8 before this node is released.
				DestroyTreeNodes(tree, (std.DirectorySizeTree._Node*)(*(int*)((nint)node + 8)));
				// The next node is read before the delete below, because this node's memory is
				// gone afterwards.
				node = (std.DirectorySizeTree._Node*)(*(int*)node);
				// The DirectorySize value is stored 16 bytes into the node.
				DirectorySize* value = (DirectorySize*)((nint)_Rootnode + 16);
				FreeWideString((std.NativeWideString*)value);
				delete(_Rootnode);
				_Rootnode = node;
			}
			while (*(sbyte*)((nint)node + 89) == 0);
		}
	}

	/// <summary>
	/// The word at 24 is the header node's address, and the returned pointer is the link at offset
	/// 4 of that header.
	/// </summary>
	internal static unsafe std.DirectorySizeTree._Node** GetTreeHeadLink(std.VectorTree* tree)
	{
		return (std.DirectorySizeTree._Node**)(*(int*)((nint)tree + 24) + 4);
	}

	/// <summary>
	/// Same clear-and-reset pattern as ClearDelayedIconJobs, with 8-byte elements each passed to
	/// ReleaseLoaderThreadPointer. The words at 12, 16 and 20 always end up zero, so a second call
	/// does nothing but the reset.
	/// </summary>
	internal static unsafe void ClearBoostVector(std.BoostVector* vector)
	{
		boost.BoostElement* end;
		uint first = (uint)(*(int*)((nint)vector + 12));
		if (first != 0)
		{
			end = (boost.BoostElement*)(*(int*)((nint)vector + 16));
			for (boost.BoostElement* element = (boost.BoostElement*)first; element != end; element = (boost.BoostElement*)((nint)element + 8))
			{
				ReleaseLoaderThreadPointer(element);
			}
			delete(*(int*)((nint)vector + 12));
		}
		*(int*)((nint)vector + 12) = 0;
		*(int*)((nint)vector + 16) = 0;
		*(int*)((nint)vector + 20) = 0;
	}

	/// <summary>
	/// The iterator is zeroed first. _Ptr must lie between the vector's begin word at 12 and end
	/// word at 16, end included. With begin 0x1000 and end 0x1010, a _Ptr of 0x1010 is accepted as
	/// an end position, while 0x1018 triggers _invalid_parameter_noinfo. The container word is then
	/// taken from the vector's first word, and the position from _Ptr.
	/// </summary>
	internal static unsafe std.VectorIterator* InitVectorIterator(std.VectorIterator* iterator, boost.BoostElement* _Ptr, std._Container_base_aux* _Pvector)
	{
		*(int*)iterator = 0;
		if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (uint)(nint)_Ptr || (uint)(nint)_Ptr > (uint)(*(int*)((nint)_Pvector + 16)))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)iterator = *(int*)_Pvector;
		*(int*)((nint)iterator + 4) = (int)_Ptr;
		return iterator;
	}

	/// <summary>
	/// Both iterators must name the same nonzero container. Only then are the position words
	/// compared.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreConstIteratorsEqual(std.VectorTree.const_iterator* iterator, std.VectorTree.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)iterator);
		if (container == 0 || (int)container != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4);
	}

	internal static unsafe void ReleaseDummy(boost.SjHolder.dummy* dummy)
	{
	}

	/// <summary>
	/// Byte at offset 88 of a directory size node.
	/// </summary>
	internal static unsafe sbyte* GetNodeIsNilAddress(std.DirectorySizeTree._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 88);
	}

	/// <summary>
	/// Link stored at offset 4 of a directory size node.
	/// </summary>
	internal static unsafe std.DirectorySizeTree._Node** GetNodeLeftLink2(std.DirectorySizeTree._Node* _Pnode)
	{
		return (std.DirectorySizeTree._Node**)((nint)_Pnode + 4);
	}

	/// <summary>
	/// Deletes the node block only. Its value must be released separately, for example with
	/// DestroyTreeValue.
	/// </summary>
	internal static unsafe void FreeTreeNode(std.DirectorySizeTreeAllocator* allocator, std.DirectorySizeTree._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Releases the DirectorySize at offset 16 but leaves the node block allocated, which
	/// FreeTreeNode then releases.
	/// </summary>
	internal static unsafe void DestroyTreeValue(std.DirectorySizeTreeAllocator* allocator, std.DirectorySizeTree._Node* _Ptr)
	{
		DirectorySize* value = (DirectorySize*)((nint)_Ptr + 16);
		FreeWideString((std.NativeWideString*)value);
	}

	/// <summary>
	/// An empty range does nothing. _Last itself is never passed to ReleaseLoaderThreadPointer.
	/// </summary>
	internal static unsafe void DestroyBoostRange(std.BoostVector* vector, boost.BoostElement* _First, boost.BoostElement* _Last)
	{
		boost.BoostElement* element = _First;
		if ((nint)_First != (nint)_Last)
		{
			do
			{
				ReleaseLoaderThreadPointer(element);
				// The stride is 8 bytes per element, the same as in ClearBoostVector.
				element = (boost.BoostElement*)((nint)element + 8);
			}
			while ((nint)element != (nint)_Last);
		}
	}

	/// <summary>
	/// Deletes the whole block in one call. The count is not consulted.
	/// </summary>
	internal static unsafe void FreeBoostBlock(std.LoaderThreadPointerAllocator* allocator, boost.BoostElement* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Applies the same container checks as AreConstIteratorsEqual and returns the opposite result.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreConstIteratorsNotEqual(std.VectorTree.const_iterator* iterator, std.VectorTree.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)iterator);
		if (container == 0 || (int)container != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)iterator + 4) != *(int*)((nint)_Right + 4);
	}

	/// <summary>
	/// The bound thread function object at offset 32 is released through FreeThreadFunctionRoot.
	/// </summary>
	internal static unsafe void DisposeThreadFunctionData(boost.detail.ThreadFunctionData* holder)
	{
		FreeThreadFunctionRoot((boost._bi.ThreadFunctionBinder*)((nint)holder + 32));
	}

	/// <summary>
	/// The owned pointer sits at 12. DestroyLoaderThread runs on it before its memory is released, and a null
	/// pointer is left alone.
	/// </summary>
	internal static unsafe void DisposeHeldLoaderThread(boost.detail.ThreadHolder* holder)
	{
		FileInfoLoader.Thread* thread = (FileInfoLoader.Thread*)(*(int*)((nint)holder + 12));
		if (thread != null)
		{
			DestroyLoaderThread(thread);
			delete(thread);
		}
	}

	/// <summary>
	/// Returns null whatever type is asked for.
	/// </summary>
	internal static unsafe void* GetThreadHolderTypeInfo(boost.detail.ThreadHolder* holder, type_info* type)
	{
		return null;
	}

	/// <summary>
	/// Same pattern as the thread holder, with ReleaseSharedEvent run before the delete.
	/// </summary>
	internal static unsafe void DisposeHeldEvent(boost.detail.EventHolder* holder)
	{
		WaitHandleBase.SharedEvent* handle = (WaitHandleBase.SharedEvent*)(*(int*)((nint)holder + 12));
		if (handle != null)
		{
			ReleaseSharedEvent(handle);
			delete(handle);
		}
	}

	/// <summary>
	/// Returns null whatever type is asked for, like GetThreadHolderTypeInfo.
	/// </summary>
	internal static unsafe void* GetEventHolderTypeInfo(boost.detail.EventHolder* holder, type_info* type)
	{
		return null;
	}

	/// <summary>
	/// The same destroy-then-delete as DisposeHeldLoaderThread, taking the pointer directly. Null
	/// is ignored.
	/// </summary>
	internal static unsafe void DisposeThreadIfAlive(FileInfoLoader.Thread* x)
	{
		if (x != null)
		{
			DestroyLoaderThread(x);
			delete(x);
		}
	}

	/// <summary>
	/// Passing a forward_iterator_tag selects the forward-iterator overload of
	/// InsertDirectorySizesFromSet.
	/// </summary>
	internal static unsafe void InsertRangeAtPosition(std.DirectorySizeVector* vector, std.AskPosition _Where, std.VectorTree.iterator _First, std.VectorTree.iterator _Last)
	{
		InsertDirectorySizesFromSet(vector, _Where, _First, _Last, default(std.forward_iterator_tag));
	}

	/// <summary>
	/// The shared-event counterpart of DisposeThreadIfAlive: ReleaseSharedEvent runs, then delete.
	/// Null is ignored.
	/// </summary>
	internal static unsafe void DisposeSharedEventIfAlive(WaitHandleBase.SharedEvent* x)
	{
		if (x != null)
		{
			ReleaseSharedEvent(x);
			delete(x);
		}
	}

	/// <summary>
	/// This walks inward from both ends in 72-byte steps and passes each mirrored pair to SwapDirectorySizes. With
	/// 4 elements the pairs are (0,3) and (1,2). With 3 elements only (0,2) is passed and the
	/// middle one is skipped.
	/// </summary>
	internal static unsafe void DestroyDirectorySizeRange2(std.DirectorySizeVector* vector, DirectorySize* _First, DirectorySize* _Last)
	{
		if ((nint)_First != (nint)_Last)
		{
			do
			{
				// _Last is stepped back before the comparison, so it always points at the last
				// element not yet paired.
				_Last = (DirectorySize*)((nint)_Last - 72);
				if ((nint)_First == (nint)_Last)
				{
					// Reached when the count is odd: both ends meet on the middle element, which
					// is not passed anywhere.
					break;
				}
				SwapDirectorySizes(_First, _Last);
				_First = (DirectorySize*)((nint)_First + 72);
			}
			while ((nint)_First != (nint)_Last);
		}
	}

	/// <summary>
	/// Copies the set range [_First, _Last) into storage starting at _Ptr, using the allocator at
	/// offset 8 of the vector, and returns whatever CopyDirectorySizesFromSet returns.
	/// </summary>
	internal static unsafe DirectorySize* FindDirectorySizeInRange(std.DirectorySizeVector* vector, std.VectorTree.iterator _First, std.VectorTree.iterator _Last, DirectorySize* _Ptr)
	{
		return CopyDirectorySizesFromSet(_First, _Last, _Ptr, (std.DirectorySizeAllocator*)((nint)vector + 8));
	}

	internal static unsafe void CloseOwnedHandle(boost.detail.win32.handle_manager* manager)
	{
		// Zero and all-ones (the Win32 INVALID_HANDLE_VALUE read as unsigned) are not passed to
		// CloseHandle. The stored word is not cleared afterwards.
		uint handle = (uint)(*(int*)manager);
		if (handle != 0 && handle != uint.MaxValue)
		{
			CloseHandle(handle);
		}
	}

	/// <summary>
	/// _localtime64 returns a pointer into storage the CRT reuses, so the next call can overwrite
	/// the tm this returns.
	/// </summary>
	internal static unsafe tm* ConvertToLocalTime(long* _Time)
	{
		return _localtime64(_Time);
	}

	/// <summary>
	/// UTC counterpart of ConvertToLocalTime. The same reused-storage behaviour of the CRT applies
	/// to the result.
	/// </summary>
	internal static unsafe tm* ConvertToUtcTime(long* _Time)
	{
		return _gmtime64(_Time);
	}

	internal static unsafe void DestroyFileIndexArgs(boost.tuples.FileIndexArgsTuple* tuple)
	{
		// The tuple is handed over at the same address as a SortedIndexArgsTuple.
		DestroySortedIndexArgs((boost.tuples.SortedIndexArgsTuple*)tuple);
	}

	internal static unsafe boost.multi_index.detail.SortedIndexIterator* GetFirstIndexEntry(FileListIndex* list, boost.multi_index.detail.SortedIndexIterator* result)
	{
		boost.multi_index.detail.IndexHeader* header;
		boost.multi_index.detail.IndexHeader* index = (boost.multi_index.detail.IndexHeader*)((nint)list + 12);
		// Subtracting 12 again gives back the list's own address. The null branch is reached only
		// when list + 12 is itself null.
		if (index != null)
		{
			header = (boost.multi_index.detail.IndexHeader*)((nint)index - 12);
		}
		else
		{
			header = null;
		}
		*(int*)result = *(int*)((nint)header + 4);
		return result;
	}

	/// <summary>
	/// FindInNameIndex receives the index embedded at offset 12, or null when list is null, and
	/// fills result with what it finds for name.
	/// </summary>
	internal static unsafe boost.multi_index.detail.NameIndexIterator* InsertFileNameIndex(FileListIndex* list, boost.multi_index.detail.NameIndexIterator* result, FileName* name)
	{
		nint index;
		if (list != null)
		{
			index = (nint)list + 12;
		}
		else
		{
			index = 0;
		}
		FindInNameIndex((boost.multi_index.detail.NameIndex*)index, result, name);
		return result;
	}

	/// <summary>
	/// Same steps as InsertFileNameIndex: the embedded index at offset 12 goes to FindInNameIndex,
	/// and result is filled.
	/// </summary>
	internal static unsafe boost.multi_index.detail.NameIndexIterator* InsertFileNameIndexCopy(FileListIndex* list, boost.multi_index.detail.NameIndexIterator* result, FileName* name)
	{
		nint index;
		if (list != null)
		{
			index = (nint)list + 12;
		}
		else
		{
			index = 0;
		}
		FindInNameIndex((boost.multi_index.detail.NameIndex*)index, result, name);
		return result;
	}

	/// <summary>
	/// The header resolves back to the list itself, and the word at offset 4 is copied into the
	/// result, as in GetFirstIndexEntry.
	/// </summary>
	internal static unsafe boost.multi_index.detail.NameIndexIterator* GetIndexSuccessorEntry(FileListIndex* list, boost.multi_index.detail.NameIndexIterator* result)
	{
		FileListIndex* header = null;
		if (list != null)
		{
			FileListIndex* index = (FileListIndex*)((nint)list + 12);
			if (index != null)
			{
				header = (FileListIndex*)((nint)index - 12);
			}
		}
		*(int*)result = *(int*)((nint)header + 4);
		return result;
	}

	/// <summary>
	/// Same steps as GetIndexSuccessorEntry, so both produce the word at offset 4 of the list.
	/// </summary>
	internal static unsafe boost.multi_index.detail.NameIndexIterator* GetIndexPredecessorEntry(FileListIndex* list, boost.multi_index.detail.NameIndexIterator* result)
	{
		FileListIndex* header = null;
		if (list != null)
		{
			FileListIndex* index = (FileListIndex*)((nint)list + 12);
			if (index != null)
			{
				header = (FileListIndex*)((nint)index - 12);
			}
		}
		*(int*)result = *(int*)((nint)header + 4);
		return result;
	}

	/// <summary>
	/// EraseFromNameIndex removes i from the embedded index and writes the iterator it produces
	/// into result.
	/// </summary>
	internal static unsafe boost.multi_index.detail.NameIndexIterator* EraseIndexEntry(FileListIndex* list, boost.multi_index.detail.NameIndexIterator* result, boost.multi_index.detail.NameIndexIterator i)
	{
		nint index;
		if (list != null)
		{
			index = (nint)list + 12;
		}
		else
		{
			index = 0;
		}
		EraseFromNameIndex((boost.multi_index.detail.NameIndex*)index, result, i);
		return result;
	}

	/// <summary>
	/// The container is resolved back to the list's own address before the nodes are cleared.
	/// </summary>
	internal static unsafe void ClearFileListIndex(FileListIndex* list)
	{
		boost.multi_index.detail.IndexHeader* index = (boost.multi_index.detail.IndexHeader*)((nint)list + 12);
		nint container;
		if (index != null)
		{
			container = (nint)index - 12;
		}
		else
		{
			container = 0;
		}
		ClearFileIndexNodes((boost.multi_index.FileIndexContainer*)container);
	}

	internal static unsafe uint GetIndexNodeCount(FileListIndex* list)
	{
		boost.multi_index.detail.IndexHeader* index = (boost.multi_index.detail.IndexHeader*)((nint)list + 12);
		nint container;
		if (index != null)
		{
			container = (nint)index - 12;
		}
		else
		{
			container = 0;
		}
		// The node count is stored at offset 176 of the container.
		return (uint)(*(int*)(container + 176));
	}

	/// <summary>
	/// A nonzero byte at 219 skips every file. Otherwise the answer is the negation of HasFileAttribute applied
	/// with 2 to the attributes at offset 28.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ShouldSkipInitialFile(FileListIndex* list, InitialFileInfo* file)
	{
		if (*(byte*)((nint)list + 219) != 0)
		{
			return true;
		}
		return !HasFileAttribute((FileAttributes*)((nint)file + 28), 2u);
	}

	/// <summary>
	/// Follows the left links at offset 4 until one is zero. A node without a left link returns
	/// itself.
	/// </summary>
	internal static unsafe boost.multi_index.detail.IndexLink* FindLeftmostNode(boost.multi_index.detail.IndexLink* x)
	{
		uint left = (uint)(*(int*)((nint)x + 4));
		if (left != 0)
		{
			do
			{
				x = (boost.multi_index.detail.IndexLink*)left;
				left = (uint)(*(int*)((nint)x + 4));
			}
			while (left != 0);
		}
		return x;
	}

	/// <summary>
	/// Follows the right links at offset 8 until one is zero. A node without a right link returns
	/// itself.
	/// </summary>
	internal static unsafe boost.multi_index.detail.IndexLink* FindRightmostNode(boost.multi_index.detail.IndexLink* x)
	{
		uint right = (uint)(*(int*)((nint)x + 8));
		if (right != 0)
		{
			do
			{
				x = (boost.multi_index.detail.IndexLink*)right;
				right = (uint)(*(int*)((nint)x + 8));
			}
			while (right != 0);
		}
		return x;
	}

	/// <summary>
	/// The comparer is not read; the result is FileNameLess of the two names.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareFileNames(std.FileNameComparer* comparer, FileName* _Left, FileName* _Right)
	{
		return FileNameLess(_Left, _Right);
	}

	/// <summary>
	/// This is a lower-bound descent. y ends at the last node visited for which FileSorterLess is false, or
	/// stays as passed when top is null. The links at 132 and 136 point 128 bytes into a node, so
	/// 128 is subtracted to reach its start.
	/// </summary>
	internal static unsafe boost.multi_index.detail.IndexNode* FindInsertionPointForFile(boost.multi_index.detail.IndexNode* top, boost.multi_index.detail.IndexNode* y, boost.multi_index.SortedIndexKey* key, InitialFileInfo* x, FileListIndex.FileSorter* comp)
	{
		if (top != null)
		{
			do
			{
				// A node that does not sort before x becomes the candidate, and the search goes
				// left. Otherwise it goes right. With keys 10, 20, 30 under root 20 and x = 15, y
				// becomes 20, the search moves to 10, finds no right link there, and returns 20.
				if (!FileSorterLess(comp, (InitialFileInfo*)top, x))
				{
					y = top;
					boost.multi_index.detail.IndexLink* left = (boost.multi_index.detail.IndexLink*)(*(int*)((nint)top + 132));
					if (left == null)
					{
						break;
					}
					top = (boost.multi_index.detail.IndexNode*)((nint)left - 128);
				}
				else
				{
					boost.multi_index.detail.IndexLink* right = (boost.multi_index.detail.IndexLink*)(*(int*)((nint)top + 136));
					if (right == null)
					{
						break;
					}
					top = (boost.multi_index.detail.IndexNode*)((nint)right - 128);
				}
			}
			while (top != null);
		}
		return y;
	}

	/// <summary>
	/// Runs the same lower-bound descent as FindInsertionPointForFile, with links at 116 and 120
	/// and a node start 112 bytes before each link. It then returns the found node only if the
	/// node's name equals x; otherwise it returns the y passed in. With names a, c and e, looking
	/// up c returns the c node, and looking up d returns the passed-in y.
	/// </summary>
	internal static unsafe boost.multi_index.detail.NameIndexNode* FindFileNameInsertPoint(boost.multi_index.detail.NameIndexNode* top, boost.multi_index.detail.NameIndexNode* y, boost.multi_index.NameIndexKey* key, FileName* x, std.FileNameComparer* comp)
	{
		boost.multi_index.detail.NameIndexNode* end = y;
		if (top != null)
		{
			do
			{
				if (!FileNameLess((FileName*)top, x))
				{
					y = top;
					boost.multi_index.detail.IndexLink* left = (boost.multi_index.detail.IndexLink*)(*(int*)((nint)top + 116));
					if (left == null)
					{
						break;
					}
					top = (boost.multi_index.detail.NameIndexNode*)((nint)left - 112);
				}
				else
				{
					boost.multi_index.detail.IndexLink* right = (boost.multi_index.detail.IndexLink*)(*(int*)((nint)top + 120));
					if (right == null)
					{
						break;
					}
					top = (boost.multi_index.detail.NameIndexNode*)((nint)right - 112);
				}
			}
			while (top != null);
			// The lower bound y already satisfies "not y < x", so also checking "not x < y" means
			// the two names are equal.
			if ((nint)y != (nint)end && !FileNameLess(x, (FileName*)y))
			{
				return y;
			}
		}
		return end;
	}

	/// <summary>
	/// Zeroes four 64-bit counters and the 32-bit word at 32, then returns the same pointer so the
	/// call can be chained.
	/// </summary>
	internal static unsafe FileParameters.Size* ResetFileSizeCounters(FileParameters.Size* size)
	{
		*(long*)size = 0L;
		*(long*)((nint)size + 8) = 0L;
		*(long*)((nint)size + 16) = 0L;
		*(long*)((nint)size + 24) = 0L;
		*(int*)((nint)size + 32) = 0;
		return size;
	}

	/// <summary>
	/// The stored value is the duration in 400 ms steps, rounded down by integer division. 1000 ms
	/// stores 2, and anything below 400 ms stores 0.
	/// </summary>
	internal static unsafe void SetHighlightDuration(HighlightedFilesTimer* highlightTimer, uint files_highlighting_duration_ms)
	{
		*(int*)((nint)highlightTimer + 104) = (int)(files_highlighting_duration_ms / 400u);
	}

	/// <summary>
	/// The name goes into both sets, at 32 and at 64. Afterwards at least one set is non-empty, so
	/// UpdateHighlightTimerState turns the timer on if it was off.
	/// </summary>
	internal static unsafe void AddHighlightedFile(HighlightedFilesTimer* highlightTimer, FileName* name)
	{
		InsertIntoFileSet((std.FileSet*)((nint)highlightTimer + 32), name);
		InsertIntoFileSet((std.FileSet*)((nint)highlightTimer + 64), name);
		UpdateHighlightTimerState(highlightTimer);
	}

	/// <summary>
	/// While the timer at offset 100 is enabled, one extra step is counted. With 2 stored, the
	/// result is 3 when running and 2 when stopped.
	/// </summary>
	internal static unsafe uint GetHighlightTickCount(HighlightedFilesTimer* highlightTimer)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((nint)highlightTimer + 100));
		int ticks;
		if (((System.Windows.Forms.Timer)handle.Target).Enabled)
		{
			ticks = *(int*)((nint)highlightTimer + 104) + 1;
		}
		else
		{
			ticks = *(int*)((nint)highlightTimer + 104);
		}
		return (uint)ticks;
	}

	/// <summary>
	/// The words at 60 and 92 lie 28 bytes into each of the two sets. When both are zero a running
	/// timer is stopped, and when either is nonzero a stopped timer is started. In any other case
	/// the timer is left as it is.
	/// </summary>
	internal static unsafe void UpdateHighlightTimerState(HighlightedFilesTimer* highlightTimer)
	{
		if (*(int*)((nint)highlightTimer + 60) == 0 && *(int*)((nint)highlightTimer + 92) == 0 && ((System.Windows.Forms.Timer)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)highlightTimer + 100))).Target).Enabled)
		{
			((System.Windows.Forms.Timer)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)highlightTimer + 100))).Target).Enabled = false;
		}
		if ((*(int*)((nint)highlightTimer + 60) != 0 || *(int*)((nint)highlightTimer + 92) != 0) && !((System.Windows.Forms.Timer)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)highlightTimer + 100))).Target).Enabled)
		{
			((System.Windows.Forms.Timer)GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)highlightTimer + 100))).Target).Enabled = true;
		}
	}

	/// <summary>
	/// The position comes from the word at 24 of the set and the container word from the set's
	/// first word.
	/// </summary>
	internal static unsafe std.FileSet.iterator* BeginIteratorFrom(std.FileSet* set, std.FileSet.iterator* result)
	{
		*(int*)((nint)result + 4) = *(int*)((nint)set + 24);
		*(int*)result = *(int*)set;
		return result;
	}

	/// <summary>
	/// Equal only when both iterators name the same nonzero container and share a position word. A
	/// zero or differing container first triggers _invalid_parameter_noinfo.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreFileIteratorsEqual(std.FileSet.const_iterator* iterator, std.FileSet.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)iterator);
		if (container == 0 || (int)container != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4);
	}

	/// <summary>
	/// The holder's start is the wide string that gets released.
	/// </summary>
	internal static unsafe void DisposeFileNameHolder(std.FileNameHolder* holder)
	{
		FreeWideString((std.NativeWideString*)holder);
	}

	/// <summary>
	/// Same steps as FreeBacBuffer: deletes the block whose address is in the first word.
	/// </summary>
	internal static unsafe void FreeBbsBuffer(std.BbsBuffer* buffer)
	{
		delete(*(int*)buffer);
	}

	/// <summary>
	/// Byte at offset 44 of a file name node.
	/// </summary>
	internal static unsafe sbyte* GetNodeIsNilFlag(std.FileNameTree._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 44);
	}

	/// <summary>
	/// DestroyFileTree stops at any node whose byte at offset 45 is nonzero.
	/// </summary>
	internal static unsafe sbyte* GetNodeIsRedFlag(std.FileNameTree._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 45);
	}

	/// <summary>
	/// The FileName value is stored 12 bytes into the node.
	/// </summary>
	internal static unsafe FileName* GetNodeFileName(std.FileNameTree._Node* _Pnode)
	{
		return (FileName*)((nint)_Pnode + 12);
	}

	internal static unsafe std.FileNameTree._Node** CastToTreeNodeRef(std.FileNameTree._Node* _Pnode)
	{
		return (std.FileNameTree._Node**)_Pnode;
	}

	internal static unsafe std.FileNameTree._Node** GetNodeLeftChild(std.FileNameTree._Node* _Pnode)
	{
		return (std.FileNameTree._Node**)((nint)_Pnode + 4);
	}

	internal static unsafe std.FileNameTree._Node** GetNodeRightChild(std.FileNameTree._Node* _Pnode)
	{
		return (std.FileNameTree._Node**)((nint)_Pnode + 8);
	}

	/// <summary>
	/// Same teardown order as DestroyTreeNodes: recursion through offset 8, a loop along offset 0,
	/// and the name at 12 released before each delete. Here the stop byte is at 45.
	/// </summary>
	internal static unsafe void DestroyFileTree(std.FileSet* set, std.FileNameTree._Node* _Rootnode)
	{
		std.FileNameTree._Node* node = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 45) == 0)
		{
			do
			{
				DestroyFileTree(set, (std.FileNameTree._Node*)(*(int*)((nint)node + 8)));
				node = (std.FileNameTree._Node*)(*(int*)node);
				std.FileNameHolder* value = (std.FileNameHolder*)((nint)_Rootnode + 12);
				FreeWideString((std.NativeWideString*)value);
				delete(_Rootnode);
				_Rootnode = node;
			}
			while (*(sbyte*)((nint)node + 45) == 0);
		}
	}

	/// <summary>
	/// The header address is the word at 24 of the set, and its link at offset 8 is returned.
	/// </summary>
	internal static unsafe std.FileNameTree._Node** GetTreeRightLink(std.FileSet* set)
	{
		return (std.FileNameTree._Node**)(*(int*)((nint)set + 24) + 8);
	}

	/// <summary>
	/// The header address is the word at 24 of the set, and its link at offset 4 is returned.
	/// </summary>
	internal static unsafe std.FileNameTree._Node** GetTreeLeftLink(std.FileSet* set)
	{
		return (std.FileNameTree._Node**)(*(int*)((nint)set + 24) + 4);
	}

	internal static unsafe void FreeFileTreeNode(std.FileNameTreeNodeAllocator* allocator, std.FileNameTree._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Releases the name at offset 12 but not the node block.
	/// </summary>
	internal static unsafe void DestroyFileTreeValue(std.FileNameTreeNodeAllocator* allocator, std.FileNameTree._Node* _Ptr)
	{
		std.FileNameHolder* value = (std.FileNameHolder*)((nint)_Ptr + 12);
		FreeWideString((std.NativeWideString*)value);
	}

	/// <summary>
	/// Advances in place through IncrementFileSetIterator and returns the same pointer.
	/// </summary>
	internal static unsafe std.FileSet.const_iterator* AdvanceFileIterator(std.FileSet.const_iterator* iterator)
	{
		IncrementFileSetIterator(iterator);
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreFileConstIteratorsEqual(std.FileSet.const_iterator* iterator, std.FileSet.const_iterator* _Right)
	{
		uint container = (uint)(*(int*)iterator);
		if (container == 0 || (int)container != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4);
	}

	/// <summary>
	/// The node pointer is the iterator's position word at offset 4.
	/// </summary>
	internal static unsafe std.FileNameTree._Node* GetIteratorNode(std.FileSet.const_iterator* iterator)
	{
		return (std.FileNameTree._Node*)(*(int*)((nint)iterator + 4));
	}

	internal static unsafe FileName* CastToFileName(std.FileNameHolder* _Val)
	{
		return (FileName*)_Val;
	}

	/// <summary>
	/// Advances in place through IncrementFileSetConstIterator and returns the same pointer.
	/// </summary>
	internal static unsafe std.FileSet.const_iterator* AdvanceFileConstIterator(std.FileSet.const_iterator* iterator)
	{
		IncrementFileSetConstIterator(iterator);
		return iterator;
	}

	internal static unsafe void SetIconImages(ListIconsCache* cache, System.Windows.Forms.ImageList.ImageCollection images)
	{
		// The GCHandle at offset 24 of the cache is pointed at the new collection, then
		// CheckIconCacheInvariant runs.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((nint)cache + 24));
		handle.Target = images;
		CheckIconCacheInvariant(cache);
	}

	/// <summary>
	/// CheckIconCacheInvariant runs both before and after the collection is cleared and FreeCachedBitmaps is applied.
	/// </summary>
	internal static unsafe void ClearIconImages(ListIconsCache* cache)
	{
		CheckIconCacheInvariant(cache);
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((nint)cache + 24));
		((System.Windows.Forms.ImageList.ImageCollection)handle.Target).Clear();
		// The cache's start is treated as its vector of cached bitmaps.
		FreeCachedBitmaps((std.CachedBitmapVector*)cache);
		CheckIconCacheInvariant(cache);
	}

	internal static unsafe System.Windows.Forms.ImageList.ImageCollection GetIconImages(ImageCollectionHolder* holder)
	{
		// The holder's first word is a GCHandle whose target is the image collection.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		return (System.Windows.Forms.ImageList.ImageCollection)handle.Target;
	}

	internal static unsafe int* MoveIntRangeBackward(int* _First, int* _Last, int* _Dest)
	{
		// Shifting the byte distance right by 2 gives the count of 4-byte ints.
		int count = (int)(((nint)_Last - (nint)_First) >> 2);
		int byteCount = count * 4;
		int* destination = (int*)((nint)_Dest - byteCount);
		if (count > 0)
		{
			// memmove_s copies correctly even when the two ranges overlap. The ints end just
			// before _Dest: 3 ints with _Dest at 0x100 land at 0xF4 through 0xFF, and 0xF4 is
			// returned. An empty range copies nothing and returns _Dest.
			memmove_s(destination, (uint)byteCount, _First, (uint)byteCount);
		}
		return destination;
	}

	/// <summary>
	/// A null target does nothing. If CopyConstructBitmapWithChecksum throws, the finally block frees the memory, so no
	/// half-built object is left behind. On success the memory is kept.
	/// </summary>
	internal static unsafe void ConstructBitmapWithChecksum(std.CachedBitmapAllocator* guard, ListIconsCache.BitmapWithChecksum* _Ptr, ListIconsCache.BitmapWithChecksum* _Val)
	{
		ListIconsCache.BitmapWithChecksum* target = _Ptr;
		void* memory = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				// The null case counts as constructed, so the finally block does not delete
				// anything.
				constructed = true;
				return;
			}
			CopyConstructBitmapWithChecksum(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(target, memory);
			}
		}
	}

	internal static unsafe int* FillIntRange(std.IntVectorAlt* filler, int* _Ptr, uint _Count, int* _Val)
	{
		int* current = _Ptr;
		// *_Val is read again on every step and written into each of the _Count slots.
		for (uint remaining = _Count; remaining > 0; remaining--)
		{
			*current = *_Val;
			current = (int*)((nint)current + 4);
		}
		// Returns one past the last slot written: 3 ints from 0x200 return 0x20C. A zero count
		// writes nothing and returns _Ptr.
		return (int*)((int)(_Count * 4u) + (nint)_Ptr);
	}

	internal static unsafe void FreeBccBuffer(std.BccBuffer* buffer)
	{
		delete(*(int*)buffer);
	}

	/// <summary>
	/// Byte at offset 40 of a wide string node. DestroyWideStringTree tests the byte at 41.
	/// </summary>
	internal static unsafe sbyte* GetWideStringNodeFlag(std.WideStringTree._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 40);
	}

	internal static unsafe void FreeWideStringNode(std.WideStringTreeNodeAllocator* allocator, std.WideStringTree._Node* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Same teardown order as DestroyFileTree: recursion through offset 8, a loop along offset 0,
	/// and the string at 12 released before each delete. The stop byte is at 41.
	/// </summary>
	internal static unsafe void DestroyWideStringTree(std.WideStringSet* tree, std.WideStringTree._Node* _Rootnode)
	{
		std.WideStringTree._Node* node = _Rootnode;
		if (*(sbyte*)((nint)_Rootnode + 41) == 0)
		{
			do
			{
				DestroyWideStringTree(tree, (std.WideStringTree._Node*)(*(int*)((nint)node + 8)));
				node = (std.WideStringTree._Node*)(*(int*)node);
				FreeWideString((std.NativeWideString*)((nint)_Rootnode + 12));
				delete(_Rootnode);
				_Rootnode = node;
			}
			while (*(sbyte*)((nint)node + 41) == 0);
		}
	}

	internal static unsafe void DestroyWideStringNodeValue(std.WideStringTreeNodeAllocator* allocator, std.WideStringTree._Node* _Ptr)
	{
		FreeWideString((std.NativeWideString*)((nint)_Ptr + 12));
	}

	internal static unsafe void ReleaseSizeColumnInfo(SizeColumnInfo* info)
	{
		// The column info is torn down as its BaseColumnInfo.
		DestroyBaseColumnInfo((BaseColumnInfo*)info);
	}

	internal static Enum ToEnumFileAttributes(System.IO.FileAttributes attributes)
	{
		// The attributes value is returned boxed as an Enum.
		return attributes;
	}

	internal static unsafe void FreeBcjBuffer(std.BcjBuffer* buffer)
	{
		delete(*(int*)buffer);
	}

	internal static unsafe std.PointerDequeConstIterator* GetPointerDequeConstBegin(std.PointerDeque* range, std.PointerDequeConstIterator* result)
	{
		// The word at 24 is the start index and the word at 28 the element count. The check fires
		// only when start + count wraps past the unsigned range.
		uint start = (uint)(*(int*)((nint)range + 24));
		*(int*)result = 0;
		if (start > (uint)(*(int*)((nint)range + 28) + (int)start))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)result = *(int*)range;
		*(int*)((nint)result + 4) = (int)start;
		return result;
	}

	internal static unsafe std.PointerDequeIterator* GetPointerDequeBegin(std.PointerDeque* range, std.PointerDequeIterator* result)
	{
		// Same layout and check as GetPointerDequeConstBegin, producing a non-const iterator.
		uint start = (uint)(*(int*)((nint)range + 24));
		*(int*)result = 0;
		if (start > (uint)(*(int*)((nint)range + 28) + (int)start))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)result = *(int*)range;
		*(int*)((nint)result + 4) = (int)start;
		return result;
	}

	internal static unsafe std.PointerDequeIterator* GetPointerDequeEnd(std.PointerDeque* range, std.PointerDequeIterator* result)
	{
		uint start = (uint)(*(int*)((nint)range + 24));
		// The end position is start plus count, computed in unsigned arithmetic.
		uint end = (uint)(*(int*)((nint)range + 28)) + start;
		*(int*)result = 0;
		if (start > end)
		{
			_invalid_parameter_noinfo();
		}
		*(int*)result = *(int*)range;
		*(int*)((nint)result + 4) = (int)end;
		return result;
	}

	internal static unsafe void InsertIntoPointerDeque(std.PointerDeque* range, std.PointerDequeIterator _Where, std.PointerDequeIterator _First, std.PointerDequeIterator _Last)
	{
		// Passing an input_iterator_tag selects the input-iterator overload of
		// InsertPointerDequeRange.
		InsertPointerDequeRange(range, _Where, _First, _Last, default(std.input_iterator_tag));
	}

	internal static unsafe std.NativeWideString** MoveWideStringPointersForward(std.NativeWideString** _First, std.NativeWideString** _Last, std.NativeWideString** _Dest, std.WideStringPointerAllocator* _Al)
	{
		// The pointers are 4 bytes each, so shifting the byte distance by 2 gives their count.
		uint count = (uint)(int)(((nint)_Last - (nint)_First) >> 2);
		int byteCount = (int)count * 4;
		nint end = byteCount + (nint)_Dest;
		if (count > 0)
		{
			memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
		}
		// Returns one past the last copied slot: 4 pointers copied to _Dest return _Dest + 16.
		return (std.NativeWideString**)end;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ArePointerDequeIteratorsEqual(std.PointerDequeIterator* view, std.PointerDequeIterator* _Right)
	{
		// Same container checks as the other iterator comparisons, followed by a position compare.
		uint container = (uint)(*(int*)view);
		if (container == 0 || (int)container != *(int*)_Right)
		{
			_invalid_parameter_noinfo();
		}
		return *(int*)((nint)view + 4) == *(int*)((nint)_Right + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreOptionalIndexesEqual(boost.NativeOptionalIndex* x, boost.NativeOptionalIndex* y)
	{
		bool result;
		byte initialized = *(byte*)x;
		// An initialized and an uninitialized index are never equal. Two uninitialized ones are
		// always equal, whatever their value words hold.
		if ((initialized == 0) != (*(byte*)y == 0))
		{
			result = false;
		}
		else if (initialized == 0)
		{
			result = true;
		}
		else
		{
			// Both are initialized, so the int values at offset 4 decide the result.
			result = *(int*)((nint)x + 4) == *(int*)((nint)y + 4);
		}
		return result;
	}

	internal static unsafe void FreeBcsBuffer(std.BcsBuffer* buffer)
	{
		// Same steps as FreeBacBuffer: deletes the block whose address is in the first word.
		delete(*(int*)buffer);
	}

	/// <summary>
	/// This is the same byte arithmetic as MoveWideStringPointersForward, with 4 bytes per element.
	/// </summary>
	internal static unsafe KkItem** MoveKkRangeForward(KkItem** _First, KkItem** _Last, KkItem** _Dest, std.BctAllocator* _Al)
	{
		uint count = (uint)(int)(((nint)_Last - (nint)_First) >> 2);
		int byteCount = (int)count * 4;
		nint end = byteCount + (nint)_Dest;
		if (count > 0)
		{
			memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
		}
		return (KkItem**)end;
	}

	internal static unsafe std.BcoView* BuildBcoSpan(std.BcrRange* range, std.BcoView* result)
	{
		// The same start-and-count layout and wraparound check as GetPointerDequeBegin, applied to
		// this range type.
		uint start = (uint)(*(int*)((nint)range + 24));
		*(int*)result = 0;
		if (start > (uint)(*(int*)((nint)range + 28) + (int)start))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)result = *(int*)range;
		*(int*)((nint)result + 4) = (int)start;
		return result;
	}

	internal static unsafe std.BcnView* BuildBcnSpan(std.BcrRange* range, std.BcnView* result)
	{
		// Identical steps to BuildBcoSpan, writing the result into the other view type.
		uint start = (uint)(*(int*)((nint)range + 24));
		*(int*)result = 0;
		if (start > (uint)(*(int*)((nint)range + 28) + (int)start))
		{
			_invalid_parameter_noinfo();
		}
		*(int*)result = *(int*)range;
		*(int*)((nint)result + 4) = (int)start;
		return result;
	}
}
