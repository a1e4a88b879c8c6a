internal partial class Module1 {

    /// <summary>
    /// Sets up an empty vector with room for _Capacity entries of 168 bytes each. The words at
    /// offsets 12, 16 and 20 hold the first element, the end of the used range and the end of the
    /// reserved block. The U1 attribute returns the bool as a single byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TryReserveNodes(std.PathEntryVector* vector, uint _Capacity) {
        *(int*)((nint)vector + 12) = 0;
        *(int*)((nint)vector + 16) = 0;
        *(int*)((nint)vector + 20) = 0;
            // The three pointers are already zeroed, so a zero request leaves a valid empty vector
            // and reports false without allocating.
            if (_Capacity == 0u) {
                return false;
            }

            // 25565281 is the largest count whose byte size fits in 32 bits: 25565281 * 168 =
            // 4294967208, while one more entry gives 4294967376, which is past 4294967296.
            if (25565281u < _Capacity) {
                ThrowPathEntryLengthError();
            }

        // The allocator lives 8 bytes into the vector. Begin and used-end both start at the new
        // block, so the vector is empty. For example, a capacity of 3 puts the reserved end 504
        // bytes past first.
        std.PathEntry* first = AllocatePathEntries((std.PathEntryAllocator*)((nint)vector + 8), _Capacity);
        *(int*)((nint)vector + 12) = (int)first;
        *(int*)((nint)vector + 16) = (int)first;
        *(int*)((nint)vector + 20) = (int)((int)_Capacity * 168 + (nint)first);
        return true;
    }

    /// <summary>
    /// Destroys the live entries in [first, last), using the allocator at offset 8, then frees the
    /// block. Entries between last and the reserved end are not destroyed, since they were never
    /// constructed.
    /// </summary>
    internal static unsafe void ReleaseNodes(std.PathEntryVector* vector) {
        uint first = (uint)(*(int*)((nint)vector + 12));
            // A null first means nothing was reserved, so only the zeroing below runs. Because
            // that zeroing runs in both cases, calling this twice does not free the block a second
            // time.
            if (first != 0u) {
                std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
                DestroyPathEntryRange((std.PathEntry*)first, (std.PathEntry*)(*(int*)((nint)vector + 16)), (std.PathEntryAllocator*)((nint)vector + 8), tag);
                delete((void*)(*(int*)((nint)vector + 12)));
            }

        *(int*)((nint)vector + 12) = 0;
        *(int*)((nint)vector + 16) = 0;
        *(int*)((nint)vector + 20) = 0;
    }

    /// <summary>
    /// Returns the address of the byte at offset 224 of a tree node. Nothing here reads or writes
    /// it.
    /// </summary>
    internal static unsafe sbyte* GetNodeColorFlag2(std.PathTree._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 224);
    }

    /// <summary>
    /// The byte at offset 225 marks the sentinel node. EraseSubtree stops descending when this byte
    /// is nonzero.
    /// </summary>
    internal static unsafe sbyte* GetNodeIsNilFlag3(std.PathTree._Node* _Pnode) {
        return (sbyte*)((nint)_Pnode + 225);
    }

    /// <summary>
    /// A node begins with three link words: left at offset 0, parent at 4 and right at 8. These
    /// three accessors hand out their addresses so callers can rewrite a link in place.
    /// </summary>
    internal static unsafe std.PathTree._Node** GetLeftLink(std.PathTree._Node* _Pnode) {
        return (std.PathTree._Node**)_Pnode;
    }

    internal static unsafe std.PathTree._Node** GetParentLink(std.PathTree._Node* _Pnode) {
        return (std.PathTree._Node**)((nint)_Pnode + 4);
    }

    /// <summary>
    /// The right link is the word that EraseSubtree recurses into before it follows the left link.
    /// </summary>
    internal static unsafe std.PathTree._Node** GetRightLink(std.PathTree._Node* _Pnode) {
        return (std.PathTree._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// The tree keeps its head node pointer at offset 24. The result is the address of the
    /// parent-link slot, 4 bytes into that head node, which matches the layout that GetParentLink
    /// uses.
    /// </summary>
    internal static unsafe std.PathTree._Node** GetHeadLink(std.PathTreeMap* tree) {
        return (std.PathTree._Node**)(*(int*)((nint)tree + 24) + 4);
    }

    /// <summary>
    /// The allocator and the count are ignored, and the node's memory is released with a plain
    /// delete. Call DestroyNodePathData first if the node's payload needs destroying.
    /// </summary>
    internal static unsafe void DeallocateTreeNode(std.PathTreeNodeAllocator* allocator, std.PathTree._Node* _Ptr, uint __unnamed001) {
        delete(_Ptr);
    }

    /// <summary>
    /// The node's payload starts 16 bytes in, after the three links and padding. Only that payload
    /// is destroyed; the node's memory stays allocated.
    /// </summary>
    internal static unsafe void DestroyNodePathData(std.PathTreeNodeAllocator* allocator, std.PathTree._Node* _Ptr) {
        DestroyAbsolutePathData((SearchController.AbsolutePathData*)((nint)_Ptr + 16));
    }

    /// <summary>
    /// The first word of an iterator names its owning container. Both iterators must have a
    /// non-null owner and the same owner, or _invalid_parameter_noinfo is called. Equality is then
    /// decided only by the node pointer at offset 4.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals2(std.PathTreeMap.const_iterator* iterator, std.PathTreeMap.const_iterator* _Right) {
        uint container = (uint)(*(int*)iterator);
            int hasContainer;
            if (container == 0u) {
                hasContainer = 0;
            } else {
                hasContainer = 1;
            }

            if ((byte)hasContainer == 0 || (byte)((int)container == *(int*)_Right ? 1 : 0) == 0) {
                _invalid_parameter_noinfo();
            }

        // If the invalid-parameter handler returns, the node pointers are still compared and the
        // result is returned.
        return (byte)(*(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Despite its name, this only destroys the entries in [_First, _Last) with the vector's
    /// allocator. It neither frees memory nor moves the vector's pointers, so the caller must
    /// update last afterwards.
    /// </summary>
    internal static unsafe void AssignRangeIntoBuffer(std.PathEntryVector* vector, std.PathEntry* _First, std.PathEntry* _Last) {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        DestroyPathEntryRange(_First, _Last, (std.PathEntryAllocator*)((nint)vector + 8), tag);
    }

    /// <summary>
    /// Releases a raw buffer. The allocator argument and the element count are not used.
    /// </summary>
    internal static unsafe void DeallocateBuffer(std.PathEntryAllocator* allocator, std.PathEntry* _Ptr, uint __unnamed001) {
        delete(_Ptr);
    }

    /// <summary>
    /// Frees every node below _Rootnode, including _Rootnode itself. It recurses only into right
    /// children and walks left children in a loop, so recursion depth follows the right links
    /// rather than the whole height.
    /// </summary>
    internal static unsafe void EraseSubtree(std.PathTreeMap* tree, std.PathTree._Node* _Rootnode) {
            std.PathTree._Node* next = _Rootnode;
            // If the subtree is just the sentinel, nothing is freed.
            if (*(sbyte*)((nint)_Rootnode + 225) == 0) {
                do {
                    // The right subtree is erased before the node is freed, because its right link
                    // is read from the node's memory.
                    EraseSubtree(tree, (std.PathTree._Node*)(*(int*)((nint)next + 8)));
                    // The left child is saved before the delete below. After the delete, the
                    // node's links can no longer be read.
                    next = (std.PathTree._Node*)(*(int*)next);
                    // The payload is destroyed before the node memory is released. Links in
                    // surviving nodes that point into this subtree are left unchanged.
                    DestroyAbsolutePathData((SearchController.AbsolutePathData*)((nint)_Rootnode + 16));
                    delete(_Rootnode);
                    _Rootnode = next;
                } while (*(sbyte*)((nint)next + 225) == 0);
            }
        }

    /// <summary>
    /// Reinterprets the bound value as a callback list and assigns t into it. Returning target
    /// allows the call to be chained like an assignment operator.
    /// </summary>
    internal static unsafe boost._bi.CallbackListValue* CopyAssignTo(boost._bi.CallbackListValue* target, std.CallbackList* t) {
        AssignCallbackList((std.CallbackList*)target, t);
        return target;
    }

    /// <summary>
    /// Moves the FoundFile elements of [_First, _Last) to end at _Dest, working from the last
    /// element back. This order keeps overlapping moves to a higher address correct. Each element
    /// is 200 bytes.
    /// </summary>
    internal static unsafe FoundFile* MoveFoundFilesBackward(FoundFile* _First, FoundFile* _Last, FoundFile* _Dest) {
            FoundFile* current, offset;
            // The returned start is _Dest minus the whole-element byte length. For example, three
            // elements span 600 bytes, so _Dest = D returns D - 600.
            FoundFile* result = (FoundFile*)((nint)_Dest - ((nint)_Last - (nint)_First) / 200 * 200);
            current = _Last;
            if ((nint)_First != (nint)_Last) {
                // offset is the fixed distance from each source element to its destination. With
                // three elements, the writes land at D - 200, then D - 400, then D - 600.
                offset = (FoundFile*)((nint)_Dest - (nint)_Last);
                do {
                    current = (FoundFile*)((nint)current - 200);
                    MoveAssignFoundFile((FoundFile*)((nint)offset + (nint)current), current);
                } while ((nint)current != (nint)_First);
            }

            return result;
        }

    /// <summary>
    /// Copy-constructs *_Val into raw memory at _Ptr. A null _Ptr makes the call do nothing.
    /// </summary>
    internal static unsafe void ConstructWithRollback(std.PathEntryAllocator* allocator, std.PathEntry* _Ptr, std.PathEntry* _Val) {
            if (_Ptr == null) {
                return;
            }

            // constructed becomes true only if the copy returns normally. If the copy throws, the
            // finally block calls the two-argument delete that pairs with in-place construction,
            // and the exception continues to the caller.
            bool constructed = false;
            try {
                CopyConstructPathEntry(_Ptr, _Val);
                constructed = true;
            } finally {
                if (!constructed) {
                    delete(_Ptr, _Ptr);
                }
            }
        }

    /// <summary>
    /// The bound arguments sit 32 bytes into the thread data. Only they are disposed; the
    /// surrounding block is left as is.
    /// </summary>
    internal static unsafe void DisposeInnerBinding(boost.detail.BoundThreadData* binding) {
        DisposeBoundArguments((boost._bi.BoundArguments*)((nint)binding + 32));
    }

    /// <summary>
    /// Assigns *_Val to every element of [_First, _Last). An element is 96 bytes made of four
    /// 24-byte lists at offsets 0, 24, 48 and 72, and each list is assigned from the matching list
    /// of _Val.
    /// </summary>
    internal static unsafe void FillSearchProgressRange(SearchProgress* _First, SearchProgress* _Last, SearchProgress* _Val) {
            if ((nint)_First != (nint)_Last) {
                SearchProgress* fourth, third;
                // The addresses of _Val's second to fourth lists are worked out once, before the
                // loop, because the source does not move.
                SearchProgress* second = (SearchProgress*)((nint)_Val + 24);
                third = (SearchProgress*)((nint)_Val + 48);
                fourth = (SearchProgress*)((nint)_Val + 72);
                do {
                    AssignPathVector((std.ShortcutFileList*)_First, (std.ShortcutFileList*)_Val);
                    AssignPathVector((std.ShortcutFileList*)((nint)_First + 24), (std.ShortcutFileList*)second);
                    AssignPathVector((std.ShortcutFileList*)((nint)_First + 48), (std.ShortcutFileList*)third);
                    AssignPathVector((std.ShortcutFileList*)((nint)_First + 72), (std.ShortcutFileList*)fourth);
                    _First = (SearchProgress*)((nint)_First + 96);
                } while ((nint)_First != (nint)_Last);
            }
        }

    /// <summary>
    /// Works like ConstructWithRollback, but for a FoundFile. A null _Ptr returns at once, and a
    /// throwing copy triggers the paired delete before the exception continues.
    /// </summary>
    internal static unsafe void ConstructFoundFile(std.FoundFileAllocator* allocator, FoundFile* _Ptr, FoundFile* _Val) {
            if (_Ptr == null) {
                return;
            }

            bool constructed = false;
            try {
                CopyConstructFoundFile(_Ptr, _Val);
                constructed = true;
            } finally {
                if (!constructed) {
                    delete(_Ptr, _Ptr);
                }
            }
        }

    /// <summary>
    /// The same construct-or-roll-back pattern, applied to a 96-byte SearchProgress.
    /// </summary>
    internal static unsafe void ConstructSearchProgress(std.SearchProgressAllocator* allocator, SearchProgress* _Ptr, SearchProgress* _Val) {
            if (_Ptr == null) {
                return;
            }

            bool constructed = false;
            try {
                CopyConstructSearchProgress(_Ptr, _Val);
                constructed = true;
            } finally {
                if (!constructed) {
                    delete(_Ptr, _Ptr);
                }
            }
        }

    /// <summary>
    /// Copies 168-byte entries of [_First, _Last) into the range that ends at _Dest, last entry
    /// first, so a destination that overlaps the source at a higher address still reads each entry
    /// before it is overwritten. Returns the start of the written range; for example, two entries
    /// copied to end at D return D - 336.
    /// </summary>
    internal static unsafe std.PathEntry* CopyBackwardEntries(std.PathEntry* _First, std.PathEntry* _Last, std.PathEntry* _Dest, std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
            if ((nint)_First != (nint)_Last) {
                do {
                    _Last = (std.PathEntry*)((nint)_Last - 168);
                    _Dest = (std.PathEntry*)((nint)_Dest - 168);
                    // An entry is copied in three parts: the optional header at offset 0, the wide
                    // string at 112 and the optional path at 140. Any bytes between these parts
                    // are not copied.
                    AssignOptionalEntryHeader((boost.optional_detail.OptionalEntryHeaderBase*)_Dest, (boost.OptionalEntryHeader*)_Last);
                    AssignWideString((std.NativeWideString*)((nint)_Dest + 112), (std.NativeWideString*)((nint)_Last + 112));
                    AssignOptionalPath((boost.optional_detail.OptionalPath*)((nint)_Dest + 140), (boost.OptionalRelativePath*)((nint)_Last + 140));
                } while ((nint)_Last != (nint)_First);
            }

            return _Dest;
        }

    /// <summary>
    /// Copies 96-byte SearchProgress values backward, as CopyBackwardEntries does. Each element's
    /// four lists are assigned one by one, and the new start of the destination is returned.
    /// </summary>
    internal static unsafe SearchProgress* CopyBackwardSearchProgress(SearchProgress* _First, SearchProgress* _Last, SearchProgress* _Dest, std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
            if ((nint)_First != (nint)_Last) {
                do {
                    _Last = (SearchProgress*)((nint)_Last - 96);
                    _Dest = (SearchProgress*)((nint)_Dest - 96);
                    AssignPathVector((std.ShortcutFileList*)_Dest, (std.ShortcutFileList*)_Last);
                    AssignPathVector((std.ShortcutFileList*)((nint)_Dest + 24), (std.ShortcutFileList*)((nint)_Last + 24));
                    AssignPathVector((std.ShortcutFileList*)((nint)_Dest + 48), (std.ShortcutFileList*)((nint)_Last + 48));
                    AssignPathVector((std.ShortcutFileList*)((nint)_Dest + 72), (std.ShortcutFileList*)((nint)_Last + 72));
                } while ((nint)_Last != (nint)_First);
            }

            return _Dest;
        }

    /// <summary>
    /// This visitor branch returns null for every input, and all of its arguments are ignored.
    /// </summary>
    internal static unsafe AbsolutePath* VisitNullAbsolutePath(int which, boost.detail.variant.PathVisitor* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.PathVariant.has_fallback_type_ fallback, int tag) {
        return null;
    }

    /// <summary>
    /// The fallback form of the branch above. It also returns null whatever the indexes or storage
    /// are.
    /// </summary>
    internal static unsafe AbsolutePath* VisitNullAbsolutePathFallback(int internalWhich, int logicalWhich, boost.detail.variant.PathVisitor* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag) {
        return null;
    }

    /// <summary>
    /// Returns null for every input on the ItemIdList visitor path.
    /// </summary>
    internal static unsafe ItemIdList* VisitNullItemIdList(int which, boost.detail.variant.ItemIdListVisitor* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.PathVariant.has_fallback_type_ fallback, int tag) {
        return null;
    }

    /// <summary>
    /// The fallback form for the ItemIdList visitor. It returns null unconditionally.
    /// </summary>
    internal static unsafe ItemIdList* VisitNullItemIdListFallback(int internalWhich, int logicalWhich, boost.detail.variant.ItemIdListVisitor* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag) {
        return null;
    }

    /// <summary>
    /// Sends the visit to the handler for the active alternative. internal_which is passed through
    /// unchanged, so the handler can tell inline storage from indirect storage.
    /// </summary>
    internal static unsafe int DispatchVariantVisit(int internal_which, int logical_which, boost.PathVariant.convert_copy_into* visitor, void* storage, boost.mpl.ObjectTag __unnamed004, boost.PathVariant.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* __unnamed006, boost.detail.variant.VariantStepTag* __unnamed007) {
            switch (logical_which) {
                case 0:
                    return VisitFirstAlternative(internal_which, visitor, storage, 0, no_backup_flag, 1);

                case 1:
                    return VisitSecondAlternative(internal_which, visitor, storage, 0, no_backup_flag, 1);
                // An index other than 0 or 1 matches no alternative and yields 0. The successful
                // path of CopyVariantContent returns 1 instead.
                default:
                    break;
            }
            
            return 0;
        }

    /// <summary>
    /// Copy-constructs the ItemIdList held in the variant storage into the address kept in the
    /// visitor's first word.
    /// </summary>
    internal static unsafe int CopyVariantContent(int internal_which, boost.PathVariant.convert_copy_into* visitor, void* storage, ItemIdList* __unnamed003, boost.mpl.ObjectTag __unnamed004) {
            ItemIdList* source;
            // A non-negative index means the value sits directly in storage. A negative index
            // means storage's first word points to the value.
            if (internal_which >= 0) {
                source = (ItemIdList*)storage;
            } else {
                source = (ItemIdList*)(*(int*)storage);
            }

            void* target = (void*)(*(int*)visitor);
            // A null destination skips construction, but 1 is still returned. If the copy throws,
            // the paired delete runs and the exception continues.
            if (target != null) {
                bool constructed = false;
                try {
                    CopyConstructItemIdList((ItemIdList*)target, source);
                    constructed = true;
                } finally {
                    if (!constructed) {
                        delete(target, target);
                    }
                }
            }

            return 1;
        }

    /// <summary>
    /// Forwards to the CRT's _localtime64, which breaks the 64-bit time into local calendar time.
    /// The pointer is passed on without any check here.
    /// </summary>
    internal static unsafe tm* ToLocalTimeStruct(long* _Time) {
        return _localtime64(_Time);
    }

    /// <summary>
    /// Forwards to _gmtime64, which gives the UTC form of the same time value.
    /// </summary>
    internal static unsafe tm* ToUtcTimeStruct(long* _Time) {
        return _gmtime64(_Time);
    }

    /// <summary>
    /// A file matches only if both checks pass. The name mask at the start of the filter is tested
    /// against the file name 40 bytes into the find data. Only after that passes is the data filter
    /// at offset 28 consulted, so a name mismatch never reaches the second test.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool MatchesSearchFilter(SearchFilter* filter, FindFileData* data) {
        int matches;
        if (MatchesFileNameMask((FileNameMask*)filter, (FileName*)((nint)data + 40))) {
            if (MatchesDataFilter((FindFileDataFilter*)((nint)filter + 28), data)) {
                matches = 1;
            } else {
                matches = 0;
            }
        } else {
            matches = 0;
        }

        return (byte)matches != 0;
    }

    /// <summary>
    /// Tears down only the thread_data_base part of the worker's thread data, which starts at
    /// offset 0.
    /// </summary>
    internal static unsafe void ReleaseThreadData(boost.detail.WorkerThreadData* threadData) {
        DestroyThreadDataBase((boost.detail.thread_data_base*)threadData);
    }

    /// <summary>
    /// Passing a forward_iterator_tag selects the insert overload that walks the byte range from
    /// _First to _Last in order.
    /// </summary>
    internal static unsafe void InsertRangeAt(std.Adjustment* container, std.SequenceCursor _Where, std.ByteIterator _First, std.ByteIterator _Last) {
        std.forward_iterator_tag tag = default(std.forward_iterator_tag);
        InsertRangeForward(container, _Where, _First, _Last, tag);
    }

    /// <summary>
    /// Returns the element pointer held in the iterator's second word, without any range or
    /// ownership check.
    /// </summary>
    internal static unsafe sbyte* GetIteratorTarget(std.ByteIterator* _It) {
        return (sbyte*)(*(int*)((nint)_It + 4));
    }

    /// <summary>
    /// Returns the tag it was given; the iterator argument is not read.
    /// </summary>
    internal static unsafe std.random_access_iterator_tag* PassThroughIteratorTag(std.random_access_iterator_tag* tag, std.ByteIterator* iterator) {
        return tag;
    }

    /// <summary>
    /// Has no body, so calling it has no effect.
    /// </summary>
    internal static void NoOperationA() {

    }


    /// <summary>
    /// The holder's first word stores a GCHandle as a 32-bit integer. The handle is rebuilt from
    /// that value and freed, then the slot is zeroed. The path argument is not used. If the slot is
    /// already zero, GCHandle.Free throws InvalidOperationException.
    /// </summary>
    internal static unsafe void FreeGcHandleForPath(AbsolutePathHandle* holder, AbsolutePath* path) {
            nint pointer = new System.IntPtr(*(int*)holder);
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
                            handle.Free();
                            *(int*)holder = 0;
        }

    /// <summary>
    /// Has no body, so calling it has no effect.
    /// </summary>
    internal static void NoOperationB() {
    }

    /// <summary>
    /// Writes 1 into the flag's first byte. The flag is never reset here.
    /// </summary>
    internal static unsafe void MarkInvoked(bool* invoked) {
        *(sbyte*)invoked = 1;
    }

    /// <summary>
    /// Returns null for every input on the alternate ItemIdList visitor.
    /// </summary>
    internal static unsafe ItemIdList* VisitNullItemIdListAlt(int which, boost.detail.variant.ItemIdListAltVisitor* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.PathVariant.has_fallback_type_ fallback, int tag) {
        return null;
    }

    /// <summary>
    /// The fallback form of the alternate ItemIdList visitor. It returns null unconditionally.
    /// </summary>
    internal static unsafe ItemIdList* VisitNullItemIdListAltFallback(int internalWhich, int logicalWhich, boost.detail.variant.ItemIdListAltVisitor* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag) {
        return null;
    }

    /// <summary>
    /// Creates an auto-reset event that starts unsignaled and pins it behind a new GCHandle, whose
    /// value goes in the first word of *autoEvent. The event stays reachable until that handle is
    /// freed. SignalEvent and the two wait methods all rebuild the handle from this word.
    /// </summary>
    internal static unsafe AutoResetEvent* CreateAutoResetEvent(AutoResetEvent* autoEvent) {
            System.IntPtr handle = (nint)System.Runtime.InteropServices.GCHandle.Alloc(new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset));
            *(int*)autoEvent = (int)handle.ToPointer();
            return autoEvent;
        }

    /// <summary>
    /// Sets the event. With auto-reset, one waiting thread is released and the event resets itself.
    /// If no thread is waiting, the signal stays until the next wait consumes it.
    /// </summary>
    internal static unsafe void SignalEvent(AutoResetEvent* autoEvent) {
            nint pointer = new System.IntPtr(*(int*)autoEvent);
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
                ((System.Threading.EventWaitHandle)handle.Target).Set();
        }

    /// <summary>
    /// Waits up to ms milliseconds and returns true if the event was signaled in time, or false on
    /// timeout. A successful wait consumes the auto-reset signal.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool WaitForEventTimeout(AutoResetEvent* autoEvent, uint ms) {
            nint pointer;
            // A TimeSpan tick is 100 ns, so one millisecond is 10000 ticks. For example, 250 ms
            // becomes 2500000 ticks. The product is computed as a long, so the largest uint value
            // does not overflow.
            System.TimeSpan timeout = new System.TimeSpan(ms * 10000L);
            pointer = new System.IntPtr(*(int*)autoEvent);
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
                return ((System.Threading.WaitHandle)handle.Target).WaitOne(timeout, false);
        }

    /// <summary>
    /// Waits with no timeout, so it returns only after SignalEvent or some other Set call releases
    /// it.
    /// </summary>
    internal static unsafe void WaitForEvent(AutoResetEvent* autoEvent) {
            nint pointer = new System.IntPtr(*(int*)autoEvent);
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
                ((System.Threading.WaitHandle)handle.Target).WaitOne();
        }

    /// <summary>
    /// Acts as a copy assignment. It allocates a new GCHandle to the same object that r's handle
    /// targets, so target and r each own a separate handle that must be freed on its own. The value
    /// previously in target's slot is overwritten without being read.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe InvokeProxyHandle* CopyGcHandle(InvokeProxyHandle* target, InvokeProxyHandle* r) {
            nint sourcePointer = new System.IntPtr(*(int*)r);
            System.IntPtr copy;
            System.Runtime.InteropServices.GCHandle source = (System.Runtime.InteropServices.GCHandle)sourcePointer;
                copy = (nint)System.Runtime.InteropServices.GCHandle.Alloc(source.Target);
            *(int*)target = (int)copy.ToPointer();
            return target;
        }

    /// <summary>
    /// Frees the handle in the holder's slot and zeroes it. A slot that is already zero makes
    /// GCHandle.Free throw.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void ReleaseGcHandle(InvokeProxyHandle* holder) {
            nint pointer = new System.IntPtr(*(int*)holder);
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
                            handle.Free();
                            *(int*)holder = 0;
        }

    /// <summary>
    /// Deletes the block whose address is in the holder's first word. The word itself is left
    /// unchanged.
    /// </summary>
    internal static unsafe void DeleteHandleBuffer(std.HandleBufferHolder* holder) {
        delete((void*)(*(int*)holder));
    }

    /// <summary>
    /// Frees the GCHandle in each 4-byte slot of [_First, _Last) and zeroes the slot. The vector
    /// argument is not read, and the slots' memory is not released.
    /// </summary>
    internal static unsafe void FreeGcHandleRange(std.InvokeProxyHandleVector* vector, InvokeProxyHandle* _First, InvokeProxyHandle* _Last) {
            InvokeProxyHandle* current = _First;
            if ((nint)_First != (nint)_Last) {
                do {
                    nint pointer = new System.IntPtr(*(int*)current);
                    System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
                                    handle.Free();
                                    *(int*)current = 0;
                    current = (InvokeProxyHandle*)((nint)current + 4);
                } while ((nint)current != (nint)_Last);
            }
        }

    /// <summary>
    /// Frees the handles from first up to the used end only, because slots beyond last hold no
    /// handles. It then deletes the block and zeroes all three pointers.
    /// </summary>
    internal static unsafe void ClearGcHandleVector(std.InvokeProxyHandleVector* vector) {
        InvokeProxyHandle* current, last;
            uint first = (uint)(*(int*)((nint)vector + 12));
            // A null first skips freeing and deleting, and the pointers are still zeroed.
            if (first != 0u) {
                last = (InvokeProxyHandle*)(*(int*)((nint)vector + 16));
                current = (InvokeProxyHandle*)first;
                if ((nint)current != (nint)last) {
                    do {
                        nint pointer = new System.IntPtr(*(int*)current);
                        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
                                        handle.Free();
                                        *(int*)current = 0;
                        current = (InvokeProxyHandle*)((nint)current + 4);
                    } while ((nint)current != (nint)last);
                }

                delete((void*)(*(int*)((nint)vector + 12)));
            }

        *(int*)((nint)vector + 12) = 0;
        *(int*)((nint)vector + 16) = 0;
        *(int*)((nint)vector + 20) = 0;
    }

    /// <summary>
    /// Builds a checked iterator over the handle vector. _Ptr must lie between the container's
    /// first and last, and last itself is allowed so that an end iterator can be formed. A null
    /// container or an out-of-range _Ptr calls _invalid_parameter_noinfo. The container's first
    /// word is stored as the owner, and _Ptr is stored as the position.
    /// </summary>
    internal static unsafe std.InvokeProxyIterator* ConstructIteratorFrom(std.InvokeProxyIterator* iterator, InvokeProxyHandle* _Ptr, std._Container_base_aux* _Pvector) {
        *(int*)iterator = 0;
            if (_Pvector == null || (uint)(*(int*)((nint)_Pvector + 12)) > (nuint)(nint)_Ptr || !((nuint)(nint)_Ptr <= (uint)(*(int*)((nint)_Pvector + 16)))) {
                _invalid_parameter_noinfo();
            }

            *(int*)iterator = *(int*)_Pvector;
            *(int*)((nint)iterator + 4) = (int)_Ptr;
        return iterator;
    }

    /// <summary>
    /// Releases a slot block with delete. The allocator and count are ignored.
    /// </summary>
    internal static unsafe void DeallocateHandleSlot(std.InvokeProxyHandleAllocator* allocator, InvokeProxyHandle* _Ptr, uint __unnamed001) {
        delete(_Ptr);
    }

    /// <summary>
    /// Fills [_First, _Last) with _Val's target. No new handles are allocated; each slot's existing
    /// handle is pointed at the same object instead, so every slot must already hold a live handle.
    /// </summary>
    internal static unsafe void CopyHandleTargets(InvokeProxyHandle* _First, InvokeProxyHandle* _Last, InvokeProxyHandle* _Val) {
            if ((nint)_First != (nint)_Last) {
                do {
                    nint targetPointer;
                    InvokeProxyBase proxy;
                    nint sourcePointer = new System.IntPtr(*(int*)_Val);
                    System.Runtime.InteropServices.GCHandle target;
                    System.Runtime.InteropServices.GCHandle source = (System.Runtime.InteropServices.GCHandle)sourcePointer;
                            // The cast throws InvalidCastException if the source target is not an
                            // InvokeProxyBase.
                            proxy = (InvokeProxyBase)source.Target;
                    targetPointer = new System.IntPtr(*(int*)_First);
                            target = (System.Runtime.InteropServices.GCHandle)targetPointer;
                            target.Target = proxy;
                    _First = (InvokeProxyHandle*)((nint)_First + 4);
                } while ((nint)_First != (nint)_Last);
            }
        }

    /// <summary>
    /// Fills an empty slot with a new GCHandle to _Val's target, so the two slots do not share a
    /// handle. A null _Ptr does nothing. If the allocation throws, the paired delete runs and the
    /// exception continues.
    /// </summary>
    internal static unsafe void ConstructHandleFrom(std.InvokeProxyHandleAllocator* allocator, InvokeProxyHandle* _Ptr, InvokeProxyHandle* _Val) {
            if (_Ptr == null) {
                return;
            }

            bool constructed = false;
            try {
                nint sourcePointer = new System.IntPtr(*(int*)_Val);
                System.IntPtr copy;
                System.Runtime.InteropServices.GCHandle source = (System.Runtime.InteropServices.GCHandle)sourcePointer;
                                copy = (nint)System.Runtime.InteropServices.GCHandle.Alloc(source.Target);
                *(int*)_Ptr = (int)copy.ToPointer();
                constructed = true;
            } finally {
                if (!constructed) {
                    delete(_Ptr, _Ptr);
                }
            }
        }

    /// <summary>
    /// Frees the handle in one slot and zeroes the slot. The allocator is not used.
    /// </summary>
    internal static unsafe void FreeHandleAt(std.InvokeProxyHandleAllocator* allocator, InvokeProxyHandle* _Ptr) {
            nint pointer = new System.IntPtr(*(int*)_Ptr);
            System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)pointer;
                            handle.Free();
                            *(int*)_Ptr = 0;
        }

    /// <summary>
    /// Retargets each destination handle to the object held by the matching source handle, front to
    /// back. It returns the slot just past the last one written; for example, three slots return
    /// _Dest + 12.
    /// </summary>
    internal static unsafe InvokeProxyHandle* CopyHandleTargetsForward(InvokeProxyHandle* _First, InvokeProxyHandle* _Last, InvokeProxyHandle* _Dest, std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
            if ((nint)_First != (nint)_Last) {
                do {
                    nint targetPointer;
                    InvokeProxyBase proxy;
                    nint sourcePointer = new System.IntPtr(*(int*)_First);
                    System.Runtime.InteropServices.GCHandle target;
                    System.Runtime.InteropServices.GCHandle source = (System.Runtime.InteropServices.GCHandle)sourcePointer;
                            proxy = (InvokeProxyBase)source.Target;
                    targetPointer = new System.IntPtr(*(int*)_Dest);
                            target = (System.Runtime.InteropServices.GCHandle)targetPointer;
                            target.Target = proxy;
                    _Dest = (InvokeProxyHandle*)((nint)_Dest + 4);
                    _First = (InvokeProxyHandle*)((nint)_First + 4);
                } while ((nint)_First != (nint)_Last);
            }

            return _Dest;
        }

    /// <summary>
    /// The same retargeting, done from the last slot back, for destinations that overlap the source
    /// at a higher address. It returns the first destination slot written.
    /// </summary>
    internal static unsafe InvokeProxyHandle* CopyHandleTargetsBackward(InvokeProxyHandle* _First, InvokeProxyHandle* _Last, InvokeProxyHandle* _Dest, std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
            if ((nint)_First != (nint)_Last) {
                do {
                    _Last = (InvokeProxyHandle*)((nint)_Last - 4);
                    _Dest = (InvokeProxyHandle*)((nint)_Dest - 4);
                    nint targetPointer;
                    InvokeProxyBase proxy;
                    nint sourcePointer = new System.IntPtr(*(int*)_Last);
                    System.Runtime.InteropServices.GCHandle target;
                    System.Runtime.InteropServices.GCHandle source = (System.Runtime.InteropServices.GCHandle)sourcePointer;
                            proxy = (InvokeProxyBase)source.Target;
                    targetPointer = new System.IntPtr(*(int*)_Dest);
                            target = (System.Runtime.InteropServices.GCHandle)targetPointer;
                            target.Target = proxy;
                } while ((nint)_Last != (nint)_First);
            }

            return _Dest;
        }

    /// <summary>
    /// Same forwarding to _localtime64 as ToLocalTimeStruct.
    /// </summary>
    internal static unsafe tm* ToLocalTimeStructAlt(long* _Time) {
        return _localtime64(_Time);
    }

    /// <summary>
    /// Same forwarding to _gmtime64 as ToUtcTimeStruct.
    /// </summary>
    internal static unsafe tm* ToUtcTimeStructAlt(long* _Time) {
        return _gmtime64(_Time);
    }

    /// <summary>
    /// Registers RunExitHandler2 through _atexit_m, so that handler runs at exit rather than now.
    /// </summary>
    internal static unsafe void RegisterExitHandler2() {
        _atexit_m((delegate*<void>)(&RunExitHandler2));
    }

    /// <summary>
    /// Adds one through an int view of the counter, so 0xFFFFFFFF wraps to 0.
    /// </summary>
    internal static unsafe void IncrementCounter(uint* i) {
        *(int*)i = *(int*)i + 1;
    }

    /// <summary>
    /// Throws a bare System.Exception with no message, for callers to catch or let propagate.
    /// </summary>
    internal static void ThrowInvalidState() {
            throw new System.Exception();
        }

    /// <summary>
    /// The first byte records whether the state at offset 4 is live. The state is disposed only
    /// when the flag is set, and the flag is then cleared, so a second call does nothing.
    /// </summary>
    internal static unsafe void ResetThreadState(boost.ThreadStateHolder* holder) {
            if (*(byte*)holder != 0) {
                DisposeThreadState((boost.ThreadState*)((nint)holder + 4));
                *(sbyte*)holder = 0;
            }
        }

    /// <summary>
    /// Deletes the block whose address is in the holder's first word, without clearing that word.
    /// </summary>
    internal static unsafe void DeleteHolder(std.AuxContainerHolder* holder) {
        delete((void*)(*(int*)holder));
    }

    internal static unsafe std.AuxContainerHolder* AllocateAuxContainer(std.AuxContainerHolder* holder, std.AuxContainerAllocator* _Al) {
        void* memory = @new(4);
            std._Aux_cont* container = null;
            bool constructed = false;
            try {
                if (memory != null) {
                    *(int*)memory = (int)holder;
                    container = (std._Aux_cont*)memory;
                }

                constructed = true;
            } finally {
                if (!constructed) {
                    delete(memory, memory);
                }
            }
            *(int*)holder = (int)container;
            return holder;
        }

    /// <summary>
    /// Has no body; the pointer it receives is ignored.
    /// </summary>
    internal static unsafe void NoOperationC(boost.SafeBool.dummy* value) {

    }

    /// <summary>
    /// Releases a list node with delete. The allocator and count are ignored.
    /// </summary>
    internal static unsafe void DeallocateLinkNode(std.LinkNodeAllocator* allocator, std.LinkList._Node* _Ptr, uint __unnamed001) {
        delete(_Ptr);
    }

    /// <summary>
    /// The first byte of an optional is its set flag, and any nonzero value counts as set.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsOptionalSet(boost.optional_detail.OptionalFlag* optional) {
        return *(byte*)optional != 0;
    }

    /// <summary>
    /// Disposes the bound worker 32 bytes into the holder. Other parts of the holder are left
    /// alone.
    /// </summary>
    internal static unsafe void DisposeThreadDataHolder(boost.detail.WorkerThreadDataHolder* holder) {
        DisposeBoundWorker((boost._bi.BoundWorker*)((nint)holder + 32));
    }

    /// <summary>
    /// The execution info pointer is at offset 12. A non-null pointer is destroyed and then
    /// deleted, while the holder's word keeps the old address.
    /// </summary>
    internal static unsafe void ReleaseExecutionInfoHolder(boost.detail.ExecutionInfoHolder* holder) {
            WorkerThread.ExecutionInfo* info = (WorkerThread.ExecutionInfo*)(*(int*)((nint)holder + 12));
            if (info != null) {
                DestroyExecutionInfo(info);
                delete(info);
            }
        }

    /// <summary>
    /// Returns null for every type that is asked about.
    /// </summary>
    internal static unsafe void* GetTypeInfoStub(boost.detail.ExecutionInfoHolder* holder, type_info* type) {
        return null;
    }

    /// <summary>
    /// Destroys and deletes x. Passing null does nothing.
    /// </summary>
    internal static unsafe void ReleaseExecutionInfo(WorkerThread.ExecutionInfo* x) {
            if (x != null) {
                DestroyExecutionInfo(x);
                delete(x);
            }
        }

    /// <summary>
    /// Destroys only the thread_data_base part at the start of the holder.
    /// </summary>
    internal static unsafe void ReleaseThreadDataBase(boost.detail.WorkerThreadDataHolder* holder) {
        DestroyThreadDataBase((boost.detail.thread_data_base*)holder);
    }

    /// <summary>
    /// A third forwarding to _localtime64, identical to ToLocalTimeStruct.
    /// </summary>
    internal static unsafe tm* ToLocalTimeStructSecond(long* _Time) {
        return _localtime64(_Time);
    }

    /// <summary>
    /// A third forwarding to _gmtime64, identical to ToUtcTimeStruct.
    /// </summary>
    internal static unsafe tm* ToUtcTimeStructSecond(long* _Time) {
        return _gmtime64(_Time);
    }

    /// <summary>
    /// Works like TryReserveNodes but for 4-byte handle slots. The pointers are zeroed first, a
    /// zero capacity returns false, and otherwise first and last are set to the new block and the
    /// reserved end to first plus _Capacity * 4.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool TryReserveHandles(std.PluginHandleVector* vector, uint _Capacity) {
        *(int*)((nint)vector + 12) = 0;
        *(int*)((nint)vector + 16) = 0;
        *(int*)((nint)vector + 20) = 0;
            if (_Capacity == 0u) {
                return false;
            }

            // 1073741823 * 4 = 4294967292 still fits in 32 bits, but 1073741824 slots would need
            // exactly 4294967296 bytes.
            if (1073741823u < _Capacity) {
                ThrowPluginVectorLengthError();
            }

        GcHandleSlot* first = AllocatePluginHandles((std.PluginHandleAllocator*)((nint)vector + 8), _Capacity);
        *(int*)((nint)vector + 12) = (int)first;
        *(int*)((nint)vector + 16) = (int)first;
        *(int*)((nint)vector + 20) = (int)((int)_Capacity * 4 + (nint)first);
        return true;
    }

    /// <summary>
    /// Copy-assigns a plugin handle slot by allocating a new GCHandle to r's target, so the two
    /// slots own separate handles.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe GcHandleSlot* CopyHandleAssign(GcHandleSlot* target, GcHandleSlot* r) {
            nint sourcePointer = new System.IntPtr(*(int*)r);
            System.IntPtr copy;
            System.Runtime.InteropServices.GCHandle source = (System.Runtime.InteropServices.GCHandle)sourcePointer;
                copy = (nint)System.Runtime.InteropServices.GCHandle.Alloc(source.Target);
            *(int*)target = (int)copy.ToPointer();
            return target;
        }

    /// <summary>
    /// Fills [_First, _Last) with _Val's plugin by retargeting the handles already in those slots;
    /// no new handles are allocated.
    /// </summary>
    internal static unsafe void CopyPluginTargets(GcHandleSlot* _First, GcHandleSlot* _Last, GcHandleSlot* _Val) {
            if ((nint)_First != (nint)_Last) {
                do {
                    nint targetPointer;
                    SurfFileManagerExt.ISurfPlugin plugin;
                    nint sourcePointer = new System.IntPtr(*(int*)_Val);
                    System.Runtime.InteropServices.GCHandle target;
                    System.Runtime.InteropServices.GCHandle source = (System.Runtime.InteropServices.GCHandle)sourcePointer;
                            plugin = (SurfFileManagerExt.ISurfPlugin)source.Target;
                    targetPointer = new System.IntPtr(*(int*)_First);
                            target = (System.Runtime.InteropServices.GCHandle)targetPointer;
                            target.Target = plugin;
                    _First = (GcHandleSlot*)((nint)_First + 4);
                } while ((nint)_First != (nint)_Last);
            }
        }

    /// <summary>
    /// Builds a new handle to _Val's plugin in an empty slot. A null _Ptr is ignored, and a
    /// throwing allocation runs the paired delete before the exception continues.
    /// </summary>
    internal static unsafe void ConstructPluginHandle(std.PluginHandleAllocator* allocator, GcHandleSlot* _Ptr, GcHandleSlot* _Val) {
            if (_Ptr == null) {
                return;
            }

            bool constructed = false;
            try {
                nint sourcePointer = new System.IntPtr(*(int*)_Val);
                System.IntPtr copy;
                System.Runtime.InteropServices.GCHandle source = (System.Runtime.InteropServices.GCHandle)sourcePointer;
                                copy = (nint)System.Runtime.InteropServices.GCHandle.Alloc(source.Target);
                *(int*)_Ptr = (int)copy.ToPointer();
                constructed = true;
            } finally {
                if (!constructed) {
                    delete(_Ptr, _Ptr);
                }
            }
        }

    /// <summary>
    /// Retargets plugin handles from the last slot back and returns the first destination slot
    /// written.
    /// </summary>
    internal static unsafe GcHandleSlot* CopyPluginTargetsBackward(GcHandleSlot* _First, GcHandleSlot* _Last, GcHandleSlot* _Dest, std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
            if ((nint)_First != (nint)_Last) {
                do {
                    _Last = (GcHandleSlot*)((nint)_Last - 4);
                    _Dest = (GcHandleSlot*)((nint)_Dest - 4);
                    nint targetPointer;
                    SurfFileManagerExt.ISurfPlugin plugin;
                    nint sourcePointer = new System.IntPtr(*(int*)_Last);
                    System.Runtime.InteropServices.GCHandle target;
                    System.Runtime.InteropServices.GCHandle source = (System.Runtime.InteropServices.GCHandle)sourcePointer;
                            plugin = (SurfFileManagerExt.ISurfPlugin)source.Target;
                    targetPointer = new System.IntPtr(*(int*)_Dest);
                            target = (System.Runtime.InteropServices.GCHandle)targetPointer;
                            target.Target = plugin;
                } while ((nint)_Last != (nint)_First);
            }

            return _Dest;
        }

    /// <summary>
    /// Makes target hold handles to the same plugins as _Right. Self-assignment does nothing.
    /// Counts are byte distances shifted right by 2, one per 4-byte slot.
    /// </summary>
    internal static unsafe std.PluginHandleVector* AssignPluginVector(std.PluginHandleVector* target, std.PluginHandleVector* _Right) {
        if ((nint)target != (nint)_Right) {
            int targetFirst, rightCount;
            GcHandleSlot* middle;
            int rightFirst, capacity, targetCount, targetLast, sourceFirst;
            int sourceLast = *(int*)((nint)_Right + 16);
            sourceFirst = *(int*)((nint)_Right + 12);
            rightCount = sourceLast - sourceFirst >> 2;
            // An empty source clears target completely.
            if (rightCount == 0) {
                ClearPluginVector(target);
            } else {
                targetLast = *(int*)((nint)target + 16);
                targetFirst = *(int*)((nint)target + 12);
                targetCount = targetLast - targetFirst >> 2;
                uint newCount;
                // The case where target already has at least as many live slots as the source. The
                // first rightCount slots are retargeted, the surplus handles are freed, and last
                // is pulled back. For example, with 4 live slots and 2 in _Right, the handles in
                // slots 2 and 3 are freed and last becomes first + 8.
                if ((uint)rightCount <= (uint)targetCount) {
                    GcHandleSlot* copiedEnd = CopyPluginRange((GcHandleSlot*)sourceFirst, (GcHandleSlot*)sourceLast, (GcHandleSlot*)targetFirst);
                    ReleaseGcHandleRange(target, copiedEnd, (GcHandleSlot*)(*(int*)((nint)target + 16)));
                    *(int*)((nint)target + 16) = (*(int*)((nint)_Right + 16) - *(int*)((nint)_Right + 12) >> 2) * 4 + *(int*)((nint)target + 12);
                } else {
                    // A null first means nothing is reserved, so the capacity is taken as 0.
                    if (targetFirst == 0) {
                        capacity = 0;
                    } else {
                        capacity = *(int*)((nint)target + 20) - targetFirst >> 2;
                    }

                    // The source fits in the reserved block. The existing slots are retargeted
                    // from the source's prefix, and new handles are built in the unused slots
                    // after them. For example, with 2 live slots, capacity 4 and 3 in _Right,
                    // middle = right.first + 8, slots 0 and 1 are retargeted, slot 2 gets a new
                    // handle, and last becomes first + 12.
                    if ((uint)rightCount <= (uint)capacity) {
                        rightFirst = *(int*)((nint)_Right + 12);
                        middle = (GcHandleSlot*)(targetCount * 4 + rightFirst);
                        CopyPluginRange((GcHandleSlot*)rightFirst, middle, (GcHandleSlot*)targetFirst);
                        *(int*)((nint)target + 16) = (int)UninitializedCopyPluginRange(target, middle, (GcHandleSlot*)(*(int*)((nint)_Right + 16)), (GcHandleSlot*)(*(int*)((nint)target + 16)));
                    } else {
                        // Too little capacity: every old handle is freed and the block deleted
                        // before reserving exactly enough slots. TryReserveHandles zeroes the
                        // pointers first, so the deleted block is not left referenced.
                        if (targetFirst != 0) {
                            ReleaseGcHandleRange(target, (GcHandleSlot*)targetFirst, (GcHandleSlot*)targetLast);
                            delete((void*)(*(int*)((nint)target + 12)));
                        }

                        newCount = (uint)(*(int*)((nint)_Right + 16) - *(int*)((nint)_Right + 12) >> 2);
                        // newCount is nonzero here because the empty case was handled above. So
                        // the reserve either succeeds or throws its length error, and then every
                        // slot is built as a new handle.
                        if (TryReserveHandles(target, newCount)) {
                            *(int*)((nint)target + 16) = (int)UninitializedCopyPluginRange(target, (GcHandleSlot*)(*(int*)((nint)_Right + 12)), (GcHandleSlot*)(*(int*)((nint)_Right + 16)), (GcHandleSlot*)(*(int*)((nint)target + 12)));
                        }
                    }
                }
            }
        }

        return target;
    }

    /// <summary>
    /// Retargets plugin handles front to back and returns the slot just past the last one written.
    /// </summary>
    internal static unsafe GcHandleSlot* CopyPluginTargetsForward(GcHandleSlot* _First, GcHandleSlot* _Last, GcHandleSlot* _Dest, std.forward_iterator_tag __unnamed003, std._Nonscalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005) {
            if ((nint)_First != (nint)_Last) {
                do {
                    nint targetPointer;
                    SurfFileManagerExt.ISurfPlugin plugin;
                    nint sourcePointer = new System.IntPtr(*(int*)_First);
                    System.Runtime.InteropServices.GCHandle target;
                    System.Runtime.InteropServices.GCHandle source = (System.Runtime.InteropServices.GCHandle)sourcePointer;
                            plugin = (SurfFileManagerExt.ISurfPlugin)source.Target;
                    targetPointer = new System.IntPtr(*(int*)_Dest);
                            target = (System.Runtime.InteropServices.GCHandle)targetPointer;
                            target.Target = plugin;
                    _Dest = (GcHandleSlot*)((nint)_Dest + 4);
                    _First = (GcHandleSlot*)((nint)_First + 4);
                } while ((nint)_First != (nint)_Last);
            }

            return _Dest;
        }

    /// <summary>
    /// Asks MultiByteToWideChar for the number of wide characters needed to convert _count bytes,
    /// passing no output buffer, and returns that count plus one.
    /// </summary>
    internal static unsafe uint ConvertMultiByteToWide(sbyte* _str, uint _count) {
        uint length = 0;
            // The API takes the length as an int, so counts above 2147483647 are rejected before
            // the cast could make them negative.
            if (_count > 2147483647u) {
                throw new System.ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
            }

            length = (uint)MultiByteToWideChar(3u, 0, _str, (int)_count, 0, 0);
            // A zero result for non-empty input means the conversion failed. An empty input also
            // gives zero, but it is let through and yields 1.
            if (length == 0u && _count != 0u) {
                throw new System.ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
            }

        // For example, a 3-byte input that converts to 3 wide characters returns 4.
        length = length + 1u;
        return length;
    }

}
