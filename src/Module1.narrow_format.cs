internal partial class Module1
{
    /// <summary>
    /// Sets up an empty vector of 12-byte elements with room for _Capacity of them. The first, last
    /// and end pointers at offsets 12, 16 and 20 are zeroed before anything else, so on a false
    /// return or a throw the storage is left in the empty, unallocated state.
    /// </summary>
    internal static unsafe bool ReserveVectorStorage(std.VectorStorage* storage, uint _Capacity)
    {
        *(int*)((nint)storage + 12) = 0;
        *(int*)((nint)storage + 16) = 0;
        *(int*)((nint)storage + 20) = 0;
        // A zero capacity allocates nothing and reports false, so callers must not copy into the
        // buffer when this returns false.
        if (_Capacity == 0u)
        {
            return false;
        }

        // 357913941 * 12 = 4294967292, so any count that passes this check keeps the capacity * 12
        // byte size below 2^32.
        if (357913941u < _Capacity)
        {
            ThrowIconVectorTooLong();
        }

        // The element allocator sits at offset 8. First and last both start at the buffer, so the
        // vector is empty, and end is buffer + capacity * 12. For example, capacity 4 at 0x1000
        // gives end 0x1030.
        DeletableIcon* buffer = AllocateIcons((std.ElementAllocator*)((nint)storage + 8), _Capacity);
        *(int*)((nint)storage + 12) = (int)buffer;
        *(int*)((nint)storage + 16) = (int)buffer;
        *(int*)((nint)storage + 20) = (int)((int)_Capacity * 12 + (nint)buffer);
        return true;
    }

    /// <summary>
    /// Releases the handle at offset 4 of each 12-byte element in the half-open range [_First,
    /// _Last) but frees no memory. The storage argument is not read, and equal pointers do nothing.
    /// </summary>
    internal static unsafe void DestroyIconRange(std.VectorStorage* storage, DeletableIcon* _First, DeletableIcon* _Last)
    {
        DeletableIcon* current = _First;
        if (_First != _Last)
        {
            do
            {
                ReleaseElementHandle((boost.ElementHandle*)((nint)current + 4));
                current = (DeletableIcon*)((nint)current + 12);
            }
            while ((nint)current != (nint)_Last);
        }
    }

    /// <summary>
    /// Tears down the whole vector. Only the constructed elements from first to last are released,
    /// not the spare room up to end. The block is then freed and all three pointers are zeroed, so
    /// a second call finds first null and only zeroes again.
    /// </summary>
    internal static unsafe void ReleaseVectorStorage(std.VectorStorage* storage)
    {
        uint first = (uint)(*(int*)((nint)storage + 12));
        if (first != 0u)
        {
            DeletableIcon* last = (DeletableIcon*)(*(int*)((nint)storage + 16));
            DeletableIcon* current = (DeletableIcon*)first;
            if (current != last)
            {
                do
                {
                    ReleaseElementHandle((boost.ElementHandle*)((nint)current + 4));
                    current = (DeletableIcon*)((nint)current + 12);
                }
                while (current != last);
            }

            // The block start is read again from offset 12, which the loop above left unchanged.
            // It is the same address as first.
            delete((void*)(*(int*)((nint)storage + 12)));
        }

        *(int*)((nint)storage + 12) = 0;
        *(int*)((nint)storage + 16) = 0;
        *(int*)((nint)storage + 20) = 0;
    }

    /// <summary>
    /// Builds an iterator from the container word at offset 0 of the list and its first pointer.
    /// The result is zeroed first, and first must not lie past last or _invalid_parameter_noinfo is
    /// called.
    /// </summary>
    internal static unsafe std.PointerIterator2* MakeFirstIterator(std.NativeViewIconList* list, std.PointerIterator2* result)
    {
        boost.ElementHandle* first = (boost.ElementHandle*)(*(int*)((nint)list + 12));
        *(int*)result = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)list + 16))))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)result = *(int*)list;
        *(int*)((nint)result + 4) = (int)first;
        return result;
    }

    /// <summary>
    /// Same as MakeFirstIterator but positioned at last, with the check that first does not lie
    /// past last.
    /// </summary>
    internal static unsafe std.PointerIterator2* MakeLastIterator(std.NativeViewIconList* list, std.PointerIterator2* result)
    {
        boost.ElementHandle* last = (boost.ElementHandle*)(*(int*)((nint)list + 16));
        *(int*)result = 0;
        if (!((uint)(*(int*)((nint)list + 12)) <= (nuint)(nint)last))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)result = *(int*)list;
        *(int*)((nint)result + 4) = (int)last;
        return result;
    }

    /// <summary>
    /// Same pattern as ReserveVectorStorage but for 8-byte handles: 536870911 * 8 = 4294967288
    /// keeps the byte size within 32 bits. AssignPointerVector relies on the pointers being zeroed
    /// at entry after it has freed the old block.
    /// </summary>
    internal static unsafe bool ReservePointerStorage(std.NativeViewIconList* list, uint _Capacity)
    {
        *(int*)((nint)list + 12) = 0;
        *(int*)((nint)list + 16) = 0;
        *(int*)((nint)list + 20) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }

        if (536870911u < _Capacity)
        {
            ThrowPointerVectorTooLong();
        }

        boost.ElementHandle* buffer = AllocateElementHandles((std.ByteAllocator*)((nint)list + 8), _Capacity);
        *(int*)((nint)list + 12) = (int)buffer;
        *(int*)((nint)list + 16) = (int)buffer;
        *(int*)((nint)list + 20) = (int)((int)_Capacity * 8 + (nint)buffer);
        return true;
    }

    /// <summary>
    /// Frees the block with delete. The allocator and count are not used.
    /// </summary>
    internal static unsafe void FreeIconBlock(std.ElementAllocator* allocator, DeletableIcon* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Returns GetMaxStreamSize(), the same value InitializeRecord stores at offset 92 of a record.
    /// </summary>
    internal static int QueryCounter()
    {
        return GetMaxStreamSize();
    }

    /// <summary>
    /// Copy-constructs an icon in place from _Val. A null _Ptr is a no-op. The flag stays false
    /// only if InitDeletableIcon throws, and in that case delete(_Ptr, _Ptr) runs before the
    /// exception carries on.
    /// </summary>
    internal static unsafe void ConstructIconAt(std.ElementAllocator* allocator, DeletableIcon* _Ptr, DeletableIcon* _Val)
    {
        if (_Ptr == null)
        {
            return;
        }

        bool constructed = false;
        try
        {
            InitDeletableIcon(_Ptr, _Val);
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

    /// <summary>
    /// Destroys one 12-byte element the same way as each step of DestroyIconRange: only the handle
    /// at offset 4 is released, and no memory is freed.
    /// </summary>
    internal static unsafe void DestroyIconElement(std.ElementAllocator* allocator, DeletableIcon* _Ptr)
    {
        ReleaseElementHandle((boost.ElementHandle*)((nint)_Ptr + 4));
    }

    /// <summary>
    /// The owned item pointer lives at offset 12 of the holder. When it is non-null, its base part
    /// is destroyed and then its memory is freed, in that order. A null pointer does nothing.
    /// </summary>
    internal static unsafe void ReleaseHandleHolder(boost.detail.HandleHolder* holder)
    {
        KkItem* item = (KkItem*)(*(int*)((nint)holder + 12));
        if (item != null)
        {
            DestroyObjectBase((boost.ObjectBase*)item);
            delete(item);
        }
    }

    /// <summary>
    /// Returns null for every type query; the holder and type are not read.
    /// </summary>
    internal static unsafe void* NullTypeInfo(boost.detail.HandleHolder* holder, type_info* type)
    {
        return null;
    }

    /// <summary>
    /// Same two-step teardown as ReleaseHandleHolder, applied to a direct pointer; null is ignored.
    /// </summary>
    internal static unsafe void DeleteOwnedObject(KkItem* x)
    {
        if (x != null)
        {
            DestroyObjectBase((boost.ObjectBase*)x);
            delete(x);
        }
    }

    /// <summary>
    /// Passes the error to DestroyBadCast as a bad_cast. Nothing is thrown here.
    /// </summary>
    internal static unsafe void ThrowNegativeOverflow(boost.numeric.negative_overflow* error)
    {
        DestroyBadCast((std.bad_cast*)error);
    }

    /// <summary>
    /// Same as ThrowNegativeOverflow: the error is handed to DestroyBadCast and nothing is thrown.
    /// </summary>
    internal static unsafe void ThrowPositiveOverflow(boost.numeric.positive_overflow* error)
    {
        DestroyBadCast((std.bad_cast*)error);
    }

    /// <summary>
    /// Same as ThrowNegativeOverflow: the error is handed to DestroyBadCast and nothing is thrown.
    /// </summary>
    internal static unsafe void ThrowBadNumericCast(boost.numeric.bad_numeric_cast* error)
    {
        DestroyBadCast((std.bad_cast*)error);
    }

    internal static unsafe void ClearPointerSlot(boost.RangePointer*** slot)
    {

    }

    /// <summary>
    /// Builds a RangeVector iterator at its first element, with the same first-not-past-last check
    /// as MakeFirstIterator.
    /// </summary>
    internal static unsafe std.RangeIterator* MakeFirstRange(std.RangeVector* vector, std.RangeIterator* result)
    {
        boost.RangePointer* first = (boost.RangePointer*)(*(int*)((nint)vector + 12));
        *(int*)result = 0;
        if (!((nuint)(nint)first <= (uint)(*(int*)((nint)vector + 16))))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)result = *(int*)vector;
        *(int*)((nint)result + 4) = (int)first;
        return result;
    }

    /// <summary>
    /// Builds a RangeVector iterator at its last pointer, with the same first-not-past-last check
    /// as MakeLastIterator.
    /// </summary>
    internal static unsafe std.RangeIterator* MakeLastRange(std.RangeVector* vector, std.RangeIterator* result)
    {
        boost.RangePointer* last = (boost.RangePointer*)(*(int*)((nint)vector + 16));
        *(int*)result = 0;
        if (!((uint)(*(int*)((nint)vector + 12)) <= (nuint)(nint)last))
        {
            _invalid_parameter_noinfo();
        }

        *(int*)result = *(int*)vector;
        *(int*)((nint)result + 4) = (int)last;
        return result;
    }

    /// <summary>
    /// Copy-assigns one vector of 8-byte handles into another. Self-assignment does nothing. An
    /// empty source clears the target. Otherwise one of three cases applies: reuse the elements,
    /// reuse the capacity, or reallocate. Counts come from the byte distance shifted right by 3.
    /// </summary>
    internal static unsafe std.NativeViewIconList* AssignPointerVector(std.NativeViewIconList* target, std.NativeViewIconList* _Right)
    {
        if (target != _Right)
        {
            int sourceLast = *(int*)((nint)_Right + 16);
            int sourceFirst = *(int*)((nint)_Right + 12);
            // The shift divides the byte span by 8. For example, pointers 0x1000 and 0x1018 give 3
            // elements.
            int sourceCount = sourceLast - sourceFirst >> 3;
            if (sourceCount == 0)
            {
                ClearPointerVector(target);
            }
            else
            {
                int targetLast = *(int*)((nint)target + 16);
                int targetFirst = *(int*)((nint)target + 12);
                int targetCount = targetLast - targetFirst >> 3;
                // Case one: the source fits in the elements that are already constructed. For
                // example, target 5 and source 3 copy-assigns 3 handles, releases the 2 left over,
                // and sets last to first + 24.
                if ((uint)sourceCount <= (uint)targetCount)
                {
                    // CopyElementHandles returns the end of what it wrote in the target.
                    // Everything from there up to the old last is now surplus.
                    boost.ElementHandle* copyEnd = CopyElementHandles((boost.ElementHandle*)sourceFirst, (boost.ElementHandle*)sourceLast, (boost.ElementHandle*)targetFirst);
                    // The old end is read again from the target after the copy.
                    boost.ElementHandle* oldEnd = (boost.ElementHandle*)(*(int*)((nint)target + 16));
                    boost.ElementHandle* current = copyEnd;
                    if (copyEnd != oldEnd)
                    {
                        do
                        {
                            ReleaseElementHandle(current);
                            current = (boost.ElementHandle*)((nint)current + 8);
                        }
                        while (current != oldEnd);
                    }

                    *(int*)((nint)target + 16) = (*(int*)((nint)_Right + 16) - *(int*)((nint)_Right + 12) >> 3) * 8 + *(int*)((nint)target + 12);
                }
                else
                {
                    int capacity;
                    // A null first means the target never allocated, so its capacity counts as 0
                    // rather than end minus null.
                    if (targetFirst == 0)
                    {
                        capacity = 0;
                    }
                    else
                    {
                        // Capacity in elements is end minus first, shifted right by 3.
                        capacity = *(int*)((nint)target + 20) - targetFirst >> 3;
                    }

                    // Case two: the source fits in the allocated room. For example, target 5,
                    // capacity 8 and source 6 assign over the 5 existing handles, then construct 1
                    // more.
                    if ((uint)sourceCount <= (uint)capacity)
                    {
                        int copyFirst = *(int*)((nint)_Right + 12);
                        // The middle point splits the source: the part up to it copies onto
                        // constructed target slots.
                        boost.ElementHandle* middle = (boost.ElementHandle*)(targetCount * 8 + copyFirst);
                        // The part after middle is copy-constructed starting at the target's
                        // current last, and last is moved to the returned end.
                        CopyElementHandles((boost.ElementHandle*)copyFirst, middle, (boost.ElementHandle*)targetFirst);
                        *(int*)((nint)target + 16) = (int)CopyConstructElementHandles(target, middle, (boost.ElementHandle*)(*(int*)((nint)_Right + 16)), (boost.ElementHandle*)(*(int*)((nint)target + 16)));
                    }
                    else
                    {
                        // Case three: the source is larger than the capacity. Every constructed
                        // handle is released and the old block freed before new storage is
                        // reserved.
                        if (targetFirst != 0)
                        {
                            boost.ElementHandle* end = (boost.ElementHandle*)targetLast;
                            boost.ElementHandle* current = (boost.ElementHandle*)targetFirst;
                            if (current != end)
                            {
                                do
                                {
                                    ReleaseElementHandle(current);
                                    current = (boost.ElementHandle*)((nint)current + 8);
                                }
                                while (current != end);
                            }

                            delete((void*)(*(int*)((nint)target + 12)));
                        }

                        // The required count is taken again from the source; it is non-zero here
                        // because an empty source took the earlier branch.
                        uint required = (uint)(*(int*)((nint)_Right + 16) - *(int*)((nint)_Right + 12) >> 3);
                        // ReservePointerStorage zeroes the target pointers before allocating,
                        // which replaces the freed address. A block sized exactly to the source is
                        // then filled by copy construction.
                        if (ReservePointerStorage(target, required))
                        {
                            *(int*)((nint)target + 16) = (int)CopyConstructElementHandles(target, (boost.ElementHandle*)(*(int*)((nint)_Right + 12)), (boost.ElementHandle*)(*(int*)((nint)_Right + 16)), (boost.ElementHandle*)(*(int*)((nint)target + 12)));
                        }
                    }
                }
            }
        }

        return target;
    }

    /// <summary>
    /// Clears the flag byte only when it is set; a clear byte is left untouched.
    /// </summary>
    internal static unsafe void ResetFlag(boost.FlagByte2* flag)
    {
        if (*(byte*)flag != 0)
        {
            *(sbyte*)flag = 0;
        }
    }

    /// <summary>
    /// Any non-zero flag byte counts as set.
    /// </summary>
    internal static unsafe bool HasValue(boost.optional_detail.OptionalFlag3* flag)
    {
        return *(byte*)flag != 0;
    }

    /// <summary>
    /// Same guarded in-place copy as ConstructIconAt, using CopyReferenceValue. A null target is a
    /// no-op, and delete runs only if the copy throws.
    /// </summary>
    internal static unsafe void ConstructReferenceAt(std.ReferenceValueAllocator* allocator, PresentationParametersList.ReferenceValue* _Ptr, PresentationParametersList.ReferenceValue* _Val)
    {
        if (_Ptr == null)
        {
            return;
        }

        bool constructed = false;
        try
        {
            CopyReferenceValue(_Ptr, _Val);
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

    /// <summary>
    /// Resets a column: the byte at offset 0 and the ints at offsets 4 and 8 become 0. The same
    /// pointer is returned so the call can be chained.
    /// </summary>
    internal static unsafe DynamicColumns.Column* InitializeColumn(DynamicColumns.Column* column)
    {
        *(sbyte*)column = 0;
        *(int*)((nint)column + 4) = 0;
        *(int*)((nint)column + 8) = 0;
        return column;
    }

    /// <summary>
    /// The first int is a GCHandle to the ListView column header collection. The managed headers
    /// are cleared first, then the native column list at offset 4.
    /// </summary>
    internal static unsafe void ClearColumnHeaders(DynamicColumns* columns)
    {
        nint handlePointer = new System.IntPtr(*(int*)columns);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        ((System.Windows.Forms.ListView.ColumnHeaderCollection)handle.Target).Clear();
        ClearColumnList((std.ConstIteratorBase*)((nint)columns + 4));
    }

    /// <summary>
    /// The tree node stores its unsigned value at offset 12.
    /// </summary>
    internal static unsafe uint* GetNodeValue3(std.UIntSetTree._Node* _Pnode)
    {
        return (uint*)((nint)_Pnode + 12);
    }

    /// <summary>
    /// Compares as unsigned, so 0xFFFFFFFF sorts above 1 rather than below it.
    /// </summary>
    internal static unsafe bool IsLessThan(std.NodeComparer* comparer, uint* _Left, uint* _Right)
    {
        return (byte)((uint)(*(int*)_Left) < (uint)(*(int*)_Right) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Reinterprets the wrapper as a pointer to its first unsigned value, with no copy.
    /// </summary>
    internal static unsafe uint* AsPointer(std.ValueWrapper* _Val)
    {
        return (uint*)_Val;
    }

    /// <summary>
    /// Adjusts the iterator in place through AdjustConstIterator and returns the same pointer.
    /// </summary>
    internal static unsafe std.ConstIteratorBase.const_iterator* NormalizeConstIterator(std.ConstIteratorBase.const_iterator* iterator)
    {
        AdjustConstIterator(iterator);
        return iterator;
    }

    /// <summary>
    /// Only the wide string at offset 4 is destroyed; the other locale fields are left as they are.
    /// </summary>
    internal static unsafe void ResetLocale(std.LocaleData* locale)
    {
        DestroyWideString((std.NativeWideString*)((nint)locale + 4));
    }

    /// <summary>
    /// Moves a range of 32-byte elements to the block ending at _Dest, walking from the back. This
    /// order keeps overlapping ranges correct when the destination lies above the source. Elements
    /// are swapped rather than copied, so the source slots end up holding the former destination
    /// contents. For example, first 0x100, last 0x160 and dest 0x180 return 0x120.
    /// </summary>
    internal static unsafe std.ElementIterator* MoveBackward(std.ElementIterator* _First, std.ElementIterator* _Last, std.ElementIterator* _Dest, std.random_access_iterator_tag category, std._Swap_move_tag _Move_cat, std._Range_checked_iterator_tag checkedTag)
    {
        // The destination start is _Dest minus the element count times 32.
        std.ElementIterator* destFirst = (std.ElementIterator*)((nint)_Dest - ((nint)_Last - (nint)_First >> 5) * 32);
        std.ElementIterator* current = _Last;
        if (_First != _Last)
        {
            nint offset = (nint)_Dest - (nint)_Last;
            do
            {
                current = (std.ElementIterator*)((nint)current - 32);
                std.ElementIterator* target = (std.ElementIterator*)((nint)current + offset);
                // A zero offset would swap an element with itself, so that case is skipped.
                if (target != current)
                {
                    uint key = (uint)(*(int*)target);
                    *(int*)target = *(int*)current;
                    *(int*)current = (int)key;
                    std.NativeWideString* text = (std.NativeWideString*)((nint)current + 4);
                    // Adding the offset to the source string address gives the wide string at
                    // offset 4 of the destination element.
                    SwapWideStrings((std.NativeWideString*)(offset + (nint)text), text);
                }
            }
            while (current != _First);
        }

        return destFirst;
    }

    /// <summary>
    /// Copy-constructs a key and wide string pair in place: the int at offset 0 is copied, then the
    /// wide string at offset 4. A null target is a no-op, and delete runs only if CopyWideString
    /// throws.
    /// </summary>
    internal static unsafe void ConstructPairAt(std.PairAllocator* allocator, std.ElementIterator* _Ptr, std.ElementIterator* _Val)
    {
        if (_Ptr == null)
        {
            return;
        }

        bool constructed = false;
        try
        {
            *(int*)_Ptr = *(int*)_Val;
            CopyWideString((std.NativeWideString*)((nint)_Ptr + 4), (std.NativeWideString*)((nint)_Val + 4));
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

    /// <summary>
    /// Swaps the key at offset 0 and the wide string at offset 4 of two elements. Passing the same
    /// element twice does nothing.
    /// </summary>
    internal static unsafe void SwapElements(std.ElementIterator* _Left, std.ElementIterator* _Right)
    {
        if (_Left != _Right)
        {
            uint key = (uint)(*(int*)_Left);
            *(int*)_Left = *(int*)_Right;
            *(int*)_Right = (int)key;
            SwapWideStrings((std.NativeWideString*)((nint)_Left + 4), (std.NativeWideString*)((nint)_Right + 4));
        }
    }

    /// <summary>
    /// Adds the Control modifier with a bitwise OR, so a key that already has Control is returned
    /// unchanged.
    /// </summary>
    internal static System.Windows.Forms.Keys control_key(System.Windows.Forms.Keys key)
    {
        return key | System.Windows.Forms.Keys.Control;
    }

    internal static System.Windows.Forms.Keys shift_key(System.Windows.Forms.Keys key)
    {
        return key | System.Windows.Forms.Keys.Shift;
    }

    internal static System.Windows.Forms.Keys alt_key(System.Windows.Forms.Keys key)
    {
        return key | System.Windows.Forms.Keys.Alt;
    }

    /// <summary>
    /// ORs in both modifiers. For example, Keys.S becomes S with Shift and Control.
    /// </summary>
    internal static System.Windows.Forms.Keys control_shift_key(System.Windows.Forms.Keys key)
    {
        return key | (System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control);
    }

    internal static System.Windows.Forms.Keys control_alt_key(System.Windows.Forms.Keys key)
    {
        return key | (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt);
    }

    /// <summary>
    /// Sets only the text shown for the shortcut, not the keys that trigger it. The item is
    /// returned for chaining.
    /// </summary>
    internal static System.Windows.Forms.ToolStripMenuItem add_shortcut_string(System.Windows.Forms.ToolStripMenuItem item, string s)
    {
        item.ShortcutKeyDisplayString = s;
        return item;
    }

    /// <summary>
    /// Both path infos are compared as wide strings starting at offset 0.
    /// </summary>
    internal static unsafe bool AreEqual(SearchProgressControlPathInfo* pathInfo, SearchProgressControlPathInfo* other)
    {
        return WideStringsEqual((std.NativeWideString*)pathInfo, (std.NativeWideString*)other);
    }

    /// <summary>
    /// The first int holds a GCHandle to a Windows Forms Timer, and the timer is switched on
    /// through that handle.
    /// </summary>
    internal static unsafe void EnableTimer(TimerDelay* delay)
    {
        nint handlePointer = new System.IntPtr(*(int*)delay);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        ((System.Windows.Forms.Timer)handle.Target).Enabled = true;
    }

    /// <summary>
    /// Frees the GCHandle stored in the first int, then zeroes the slot. The slot must hold a live
    /// handle on entry.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]

    internal static unsafe void FreeGcHandleW(GcHandleHolderW* holder)
    {
        nint handlePointer = new System.IntPtr(*(int*)holder);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)handlePointer;
        handle.Free();
        *(int*)holder = 0;
    }

    /// <summary>
    /// True when the stored pointer word is zero.
    /// </summary>
    internal static unsafe bool IsNull(boost.RangePointer* pointer)
    {
        return (byte)(*(int*)pointer == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Returns the address of element _Pos in a vector of 8-byte entries. The index is checked
    /// against (last - first) / 8. For example, _Pos 2 yields first + 16.
    /// </summary>
    internal static unsafe boost.RangePointer* GetAtIndex(std.RangeVector* vector, uint _Pos)
    {
        if (_Pos >= (uint)(*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12) >> 3))
        {
            _invalid_parameter_noinfo();
        }

        return (boost.RangePointer*)((int)(_Pos * 8u) + *(int*)((nint)vector + 12));
    }

    /// <summary>
    /// Registers OnProcessExit3 to run at process exit through _atexit_m.
    /// </summary>
    internal static unsafe void RegisterExitHandler3()
    {
        _atexit_m(&OnProcessExit3);
    }

    /// <summary>
    /// Same as ResetFlag for the FlagByteB type.
    /// </summary>
    internal static unsafe void ResetFlagB(boost.FlagByteB* flag)
    {
        if (*(byte*)flag != 0)
        {
            *(sbyte*)flag = 0;
        }
    }

    /// <summary>
    /// Byte vector indexing: the size is last minus first in bytes, and _Pos must be below it or
    /// _invalid_parameter_noinfo is called.
    /// </summary>
    internal static unsafe byte* GetByteAt(std.Adjustment* bytes, uint _Pos)
    {
        if (_Pos >= (uint)(*(int*)((nint)bytes + 16) - *(int*)((nint)bytes + 12)))
        {
            _invalid_parameter_noinfo();
        }

        return (byte*)(*(int*)((nint)bytes + 12) + (int)_Pos);
    }

    /// <summary>
    /// Frees the block whose address is the first word of the owner; the word itself is left as it
    /// is.
    /// </summary>
    internal static unsafe void FreeBuffer(std.BufferOwner* owner)
    {
        delete((void*)(*(int*)owner));
    }

    internal static unsafe void FreeBufferB(std.BufferOwnerB* owner)
    {
        delete((void*)(*(int*)owner));
    }

    /// <summary>
    /// The byte count of the vector: last minus first.
    /// </summary>
    internal static unsafe uint GetSize(std.Adjustment* bytes)
    {
        return (uint)(*(int*)((nint)bytes + 16) - *(int*)((nint)bytes + 12));
    }

    /// <summary>
    /// Frees the byte block with no per-element step and zeroes first, last and end, so the call
    /// can be repeated.
    /// </summary>
    internal static unsafe void ReleaseBuffer(std.Adjustment* bytes)
    {
        uint first = (uint)(*(int*)((nint)bytes + 12));
        if (first != 0u)
        {
            delete((void*)first);
        }

        *(int*)((nint)bytes + 12) = 0;
        *(int*)((nint)bytes + 16) = 0;
        *(int*)((nint)bytes + 20) = 0;
    }

    /// <summary>
    /// Tears down a vector of 100-byte records. DestroyRecord runs on each constructed record from
    /// first to last, then the block is freed and the three pointers are zeroed.
    /// </summary>
    internal static unsafe void ReleaseRecords(std.RecordVector* records)
    {
        uint first = (uint)(*(int*)((nint)records + 12));
        if (first != 0u)
        {
            boost.io.detail.RecordEntry* last = (boost.io.detail.RecordEntry*)(*(int*)((nint)records + 16));
            boost.io.detail.RecordEntry* current = (boost.io.detail.RecordEntry*)first;
            if (current != last)
            {
                do
                {
                    DestroyRecord(current);
                    current = (boost.io.detail.RecordEntry*)((nint)current + 100);
                }
                while (current != last);
            }

            delete((void*)(*(int*)((nint)records + 12)));
        }

        *(int*)((nint)records + 12) = 0;
        *(int*)((nint)records + 16) = 0;
        *(int*)((nint)records + 20) = 0;
    }

    /// <summary>
    /// Allocates an empty byte vector with room for _Capacity bytes. The pointers are zeroed first,
    /// and zero capacity returns false without allocating. End is buffer + _Capacity.
    /// </summary>
    internal static unsafe bool ReserveBytes(std.Adjustment* bytes, uint _Capacity)
    {
        *(int*)((nint)bytes + 12) = 0;
        *(int*)((nint)bytes + 16) = 0;
        *(int*)((nint)bytes + 20) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }

        byte* buffer = AllocateBytes((std.ByteAllocatorB*)((nint)bytes + 8), _Capacity);
        *(int*)((nint)bytes + 12) = (int)buffer;
        *(int*)((nint)bytes + 16) = (int)buffer;
        *(int*)((nint)bytes + 20) = (int)((nint)buffer + (int)_Capacity);
        return true;
    }

    /// <summary>
    /// Writes the byte at _Val into _Count bytes starting at _Ptr and returns _Ptr + _Count. A zero
    /// count writes nothing and returns _Ptr, and the bytes container is not read.
    /// </summary>
    internal static unsafe byte* FillBytes(std.Adjustment* bytes, byte* _Ptr, uint _Count, byte* _Val)
    {
        byte* current;
        uint remaining = _Count;
        current = _Ptr;
        if (0u < _Count)
        {
            do
            {
                *current = *_Val;
                remaining = remaining - 1u;
                current += 1;
            }
            while (remaining > 0u);
        }

        return _Ptr + (int)_Count;
    }

    internal static unsafe void FreeBytes(std.ByteAllocatorB* allocator, byte* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Runs DestroyRecord on each 100-byte record in [_First, _Last) without freeing memory.
    /// </summary>
    internal static unsafe void DestroyRecords(std.RecordVector* records, boost.io.detail.RecordEntry* _First, boost.io.detail.RecordEntry* _Last)
    {
        boost.io.detail.RecordEntry* current = _First;
        if (_First != _Last)
        {
            do
            {
                DestroyRecord(current);
                current = (boost.io.detail.RecordEntry*)((nint)current + 100);
            }
            while ((nint)current != (nint)_Last);
        }
    }

    /// <summary>
    /// Frees the record block with delete; the allocator and count are ignored.
    /// </summary>
    internal static unsafe void FreeRecords(std.RecordAllocator* allocator, boost.io.detail.RecordEntry* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Repositions the get or put pointer of the stream buffer. The int at offset 60 is a
    /// high-water mark of written data, and it is raised to the put pointer first so that seeking
    /// can reach everything written. Bit 1 of which selects the get side and bit 2 the put side.
    /// The result stores the applied offset, or -1 on failure, with its other fields zeroed.
    /// </summary>
    internal static unsafe std.SeekResult* SeekStream(boost.io.StreamBuffer* buffer, std.SeekResult* result, int off, int way, int which)
    {
        std.StreamBufferBase* streamBase = (std.StreamBufferBase*)buffer;
        if (GetPutPointer(streamBase) != null && !((uint)(*(int*)((nint)buffer + 60)) >= (nuint)(nint)GetPutPointer(streamBase)))
        {
            *(int*)((nint)buffer + 60) = (int)GetPutPointer(streamBase);
        }

        // Get side: way 2 is relative to the high-water mark, way 0 to the buffer start, and way 1
        // to the get pointer. Each is first converted into an offset from the get pointer.
        if ((which & 1) != 0 && GetGetPointer(streamBase) != null)
        {
            if (way == 2)
            {
                // For example, a get pointer at 0x1004, a mark at 0x1010 and off -4 give off 8, so
                // the get pointer moves to 0x100C.
                off = (int)(*(int*)((nint)buffer + 60) - (nint)GetGetPointer(streamBase) + off);
            }
            else if (way == 0)
            {
                // Absolute seek: off minus the get pointer plus the buffer start gives the offset
                // from the get pointer.
                int distance = (int)(off - (nint)GetGetPointer(streamBase));
                off = (int)((nint)GetBufferStart(streamBase) + distance);
            }
            else if (way != 1 || (which & 2) != 0)
            {
                *(int*)result = -1;
                *(long*)((nint)result + 8) = 0L;
                *(int*)((nint)result + 16) = 0;
                return result;
            }

            // The new position must lie between the buffer start and the high-water mark,
            // inclusive; otherwise nothing moves and off becomes -1.
            uint position = (uint)(int)(off + (nint)GetGetPointer(streamBase));
            if (!((nuint)(nint)GetBufferStart(streamBase) > position) && !((nuint)((nint)GetGetPointer(streamBase) + off) > (uint)(*(int*)((nint)buffer + 60))))
            {
                AdvanceGetPointer(streamBase, off);
                // When both sides were requested, the put pointer is moved by the gap so that it
                // lands on the new get pointer.
                if ((which & 2) != 0 && GetPutPointer(streamBase) != null)
                {
                    AdvancePutPointer(streamBase, (int)((nint)GetGetPointer(streamBase) - (nint)GetPutPointer(streamBase)));
                }
            }
            else
            {
                off = -1;
            }
        }
        else if ((which & 2) != 0 && GetPutPointer(streamBase) != null)
        {
            // Put side only: way 2 and way 0 are converted as on the get side, but relative to the
            // put pointer and put base. Any other way fails.
            if (way == 2)
            {
                off = (int)(*(int*)((nint)buffer + 60) - (nint)GetPutPointer(streamBase) + off);
            }
            else if (way == 0)
            {
                int distance = (int)(off - (nint)GetPutPointer(streamBase));
                off = (int)((nint)GetPutBase(streamBase) + distance);
            }
            else
            {
                *(int*)result = -1;
                *(long*)((nint)result + 8) = 0L;
                *(int*)((nint)result + 16) = 0;
                return result;
            }

            // The new put position must lie between the put base and the high-water mark.
            uint position = (uint)(int)(off + (nint)GetPutPointer(streamBase));
            if (!((nuint)(nint)GetPutBase(streamBase) > position) && !((nuint)((nint)GetPutPointer(streamBase) + off) > (uint)(*(int*)((nint)buffer + 60))))
            {
                AdvancePutPointer(streamBase, off);
            }
            else
            {
                off = -1;
            }
        }
        else
        {
            off = -1;
        }

        *(int*)result = off;
        *(long*)((nint)result + 8) = 0L;
        *(int*)((nint)result + 16) = 0;
        return result;
    }

    /// <summary>
    /// Returns the character at the get pointer, growing the readable area when more has been
    /// written. A null get pointer or nothing left to read gives end of file.
    /// </summary>
    internal static unsafe int PeekChar(boost.io.StreamBuffer* buffer)
    {
        std.StreamBufferBase* streamBase = (std.StreamBufferBase*)buffer;
        if (GetGetPointer(streamBase) == null)
        {
            return GetEndOfFile();
        }

        if ((nuint)(nint)GetGetPointer(streamBase) < (nuint)(nint)GetGetEnd(streamBase))
        {
            return ToIntType(GetGetPointer(streamBase));
        }

        // Bit 1 of the int at offset 68 must be set and a put area must exist before data written
        // past the get area end can be read.
        if ((*(int*)((nint)buffer + 68) & 1) != 0 && GetPutPointer(streamBase) != null)
        {
            // More data is readable when the get pointer is behind the put pointer or behind the
            // high-water mark.
            if ((nuint)(nint)GetGetPointer(streamBase) < (nuint)(nint)GetPutPointer(streamBase) || (!((nuint)(nint)GetGetPointer(streamBase) >= (uint)(*(int*)((nint)buffer + 60)))))
            {
                if (!((uint)(*(int*)((nint)buffer + 60)) >= (nuint)(nint)GetPutPointer(streamBase)))
                {
                    *(int*)((nint)buffer + 60) = (int)GetPutPointer(streamBase);
                }

                // The get area end is stretched to the high-water mark, raised just before to the
                // put pointer if needed, while keeping the current get position.
                SetGetArea(streamBase, GetBufferStart(streamBase), GetGetPointer(streamBase), (sbyte*)(*(int*)((nint)buffer + 60)));
                return ToIntType(GetGetPointer(streamBase));
            }
        }

        return GetEndOfFile();
    }

    /// <summary>
    /// If the byte at offset 64 is set, the buffer from its start to the put end, or to the get end
    /// when there is no put area, is returned to the allocator at offset 72. The size is computed
    /// before the areas are cleared.
    /// </summary>
    internal static unsafe void FlushStream(boost.io.StreamBuffer* buffer)
    {
        std.StreamBufferBase* streamBase = (std.StreamBufferBase*)buffer;
        if (*(byte*)((nint)buffer + 64) != 0)
        {
            sbyte* end;
            if (GetPutPointer(streamBase) != null)
            {
                end = GetPutEnd(streamBase);
            }
            else
            {
                end = GetGetEnd(streamBase);
            }

            DeallocateChars((std.VectorAllocator*)((nint)buffer + 72), GetBufferStart(streamBase), (uint)(int)((nint)end - (nint)GetBufferStart(streamBase)));
        }

        *(sbyte*)((nint)buffer + 64) = 0;
        // Afterwards both areas are null, the byte at offset 64 is clear, and the high-water mark
        // is 0, whether or not anything was freed.
        SetGetArea(streamBase, null, null, null);
        SetPutArea(streamBase, null, null);
        *(int*)((nint)buffer + 60) = 0;
    }

    /// <summary>
    /// The optional locale at offset 24 is a flag byte with the locale at +4. The locale is
    /// destroyed only when the flag is set, and the flag is then cleared, so a second call does
    /// nothing.
    /// </summary>
    internal static unsafe void ReleaseLocaleState(boost.io.detail.StreamState* state)
    {
        boost.LocaleHolder* holder = (boost.LocaleHolder*)((nint)state + 24);
        if (*(byte*)holder != 0)
        {
            DestroyLocale((std.locale*)((nint)holder + 4));
            *(sbyte*)holder = 0;
        }
    }

    /// <summary>
    /// Copies the six scalar fields, then rebuilds the optional locale. The target flag is cleared,
    /// and if the source holds a locale it is copied into the target slot and the flag set to 1.
    /// </summary>
    internal static unsafe boost.io.detail.StreamState* AssignState(boost.io.detail.StreamState* target, boost.io.detail.StreamState* source)
    {
        *(int*)target = *(int*)source;
        *(int*)((nint)target + 4) = *(int*)((nint)source + 4);
        *(sbyte*)((nint)target + 8) = *(sbyte*)((nint)source + 8);
        *(int*)((nint)target + 12) = *(int*)((nint)source + 12);
        *(int*)((nint)target + 16) = *(int*)((nint)source + 16);
        *(int*)((nint)target + 20) = *(int*)((nint)source + 20);
        boost.LocaleHolder* sourceHolder = (boost.LocaleHolder*)((nint)source + 24);
        boost.LocaleHolder* targetHolder = (boost.LocaleHolder*)((nint)target + 24);
        *(sbyte*)targetHolder = 0;
        if (*(byte*)sourceHolder != 0)
        {
            std.locale* locale = (std.locale*)((nint)targetHolder + 4);
            if (locale != null)
            {
                CopyLocale(locale, (std.locale*)((nint)sourceHolder + 4));
            }

            *(sbyte*)targetHolder = 1;
        }

        return target;
    }

    /// <summary>
    /// Record count is the byte span divided by 100. For example, 300 bytes give 3.
    /// </summary>
    internal static unsafe uint CountRecords(std.RecordVector* records)
    {
        return (uint)((*(int*)((nint)records + 16) - *(int*)((nint)records + 12)) / 100);
    }

    /// <summary>
    /// Bounds-checked access to record _Pos at first + _Pos * 100.
    /// </summary>
    internal static unsafe boost.io.detail.RecordEntry* GetRecordAt(std.RecordVector* records, uint _Pos)
    {
        if (_Pos >= (uint)((*(int*)((nint)records + 16) - *(int*)((nint)records + 12)) / 100))
        {
            _invalid_parameter_noinfo();
        }

        return (boost.io.detail.RecordEntry*)((int)(_Pos * 100u) + *(int*)((nint)records + 12));
    }

    /// <summary>
    /// Returns the byte at offset 104 of the builder.
    /// </summary>
    internal static unsafe byte GetFlagByte(boost.BoostPathBuilder* builder)
    {
        return *(byte*)((nint)builder + 104);
    }

    /// <summary>
    /// Adjusts a record's padding bits at offset 96 against its format flags at offset 72.
    /// </summary>
    internal static unsafe void NormalizeFlags(boost.io.detail.RecordEntry* record)
    {
        uint padScheme = (uint)(*(int*)((nint)record + 96));
        uint updatedScheme;
        // Bit 1 of the scheme is set. With ios_left in the flags, that bit is dropped. Otherwise
        // bit 2 is dropped, the fill at offset 68 becomes 48 (the character '0'), and the flag
        // bits 64 and 128 are cleared and 256 set. For example, scheme 3 without ios_left ends as
        // 1.
        if ((padScheme & 1u) != 0u)
        {
            int flags = *(int*)((nint)record + 72);
            if ((flags & ios_left) != 0)
            {
                *(int*)((nint)record + 96) = (int)padScheme & -2;
            }
            else
            {
                *(int*)((nint)record + 96) = (int)padScheme & -3;
                *(sbyte*)((nint)record + 68) = 48;
                *(int*)((nint)record + 72) = flags & -193 | 256;
            }
        }

        updatedScheme = (uint)(*(int*)((nint)record + 96));
        // The scheme is read again because the step above may have changed it. Bit 2 is then
        // dropped if flag bit 32 is set.
        if ((updatedScheme & 2u) != 0u && ((*(int*)((nint)record + 72) & 32) != 0))
        {
            *(int*)((nint)record + 96) = (int)updatedScheme & -3;
        }
    }

    /// <summary>
    /// Copy-assigns records front to back into the block starting at _Dest and returns the end of
    /// that block. Forward order is correct for overlap only when the destination lies at or below
    /// the source.
    /// </summary>
    internal static unsafe boost.io.detail.RecordEntry* MoveRecordsForward(boost.io.detail.RecordEntry* _First, boost.io.detail.RecordEntry* _Last, boost.io.detail.RecordEntry* _Dest)
    {
        boost.io.detail.RecordEntry* destEnd = (boost.io.detail.RecordEntry*)(((nint)_Last - (nint)_First) / 100 * 100 + (nint)_Dest);
        boost.io.detail.RecordEntry* current = _First;
        if (_First != _Last)
        {
            nint offset = (nint)_Dest - (nint)_First;
            do
            {
                CopyRecord((boost.io.detail.RecordEntry*)(offset + (nint)current), current);
                current = (boost.io.detail.RecordEntry*)((nint)current + 100);
            }
            while (current != _Last);
        }

        return destEnd;
    }

    /// <summary>
    /// Copy-assigns records back to front into the block ending at _Dest and returns its start.
    /// This is the order to use when the destination lies above an overlapping source. For example,
    /// 2 records and _Dest 0x1200 return 0x1138.
    /// </summary>
    internal static unsafe boost.io.detail.RecordEntry* MoveRecordsBackward(boost.io.detail.RecordEntry* _First, boost.io.detail.RecordEntry* _Last, boost.io.detail.RecordEntry* _Dest)
    {
        boost.io.detail.RecordEntry* destFirst = (boost.io.detail.RecordEntry*)((nint)_Dest - ((nint)_Last - (nint)_First) / 100 * 100);
        boost.io.detail.RecordEntry* current = _Last;
        if (_First != _Last)
        {
            nint offset = (nint)_Dest - (nint)_Last;
            do
            {
                current = (boost.io.detail.RecordEntry*)((nint)current - 100);
                CopyRecord((boost.io.detail.RecordEntry*)(offset + (nint)current), current);
            }
            while (current != _First);
        }

        return destFirst;
    }

    /// <summary>
    /// Unless left's container word equals the value tested here, left must have a non-null
    /// container equal to right's, or _invalid_parameter_noinfo is called. The result is true when
    /// left's position at offset 4 is not below right's, compared unsigned.
    /// </summary>
    internal static unsafe bool CompareState(std.ByteIterator* left, std.ByteIterator* _Right)
    {
        uint container = (uint)(*(int*)left);
        if (container != 4294967292u)
        {
            int hasContainer;
            if (container == 0u)
            {
                hasContainer = 0;
            }
            else
            {
                hasContainer = 1;
            }

            if ((byte)hasContainer == 0 || (byte)((int)container == (*(int*)_Right) ? 1 : 0) == 0)
            {
                _invalid_parameter_noinfo();
            }
        }

        return (byte)((byte)((uint)(*(int*)((nint)left + 4)) < (uint)(*(int*)((nint)_Right + 4)) ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Sets up a 100-byte record: the int at offset 0 becomes -1, offset 92 gets
    /// GetMaxStreamSize(), the scheme at offset 96 starts at 0, and the two strings at offsets 4
    /// and 32 start empty.
    /// </summary>
    internal static unsafe void InitializeRecord(boost.io.detail.RecordEntry* record, sbyte fill)
    {
        *(int*)record = -1;
        *(int*)((nint)record + 92) = GetMaxStreamSize();
        *(int*)((nint)record + 96) = 0;
        InitNarrowString((std.NarrowStdString*)((nint)record + 4), 0u);
        InitNarrowString((std.NarrowStdString*)((nint)record + 32), 0u);
        *(int*)((nint)record + 60) = 0;
        *(int*)((nint)record + 60 + 4) = 6;
        *(sbyte*)((nint)record + 60 + 8) = fill;
        *(int*)((nint)record + 60 + 12) = 513;
        *(int*)((nint)record + 60 + 20) = 0;
        *(int*)((nint)record + 60 + 16) = 0;
    }

    /// <summary>
    /// Asks the facet whether c belongs to the class given by mask 4.
    /// </summary>
    internal static unsafe bool HasCharacter(std.CharacterFacet* fac, sbyte c)
    {
        return IsCharacterClass(fac, 4, c);
    }

    internal static unsafe sbyte ConvertCharacter(std.CharacterFacet* fac, sbyte c, sbyte deflt)
    {
        return NarrowCharacter(fac, c, deflt);
    }

    /// <summary>
    /// Copy-assigns a whole record field by field: the header int, both strings, the six state
    /// scalars, the optional locale through CopyOptionalLocale, and the ints at offsets 92 and 96.
    /// MoveRecordsForward and MoveRecordsBackward use it for each element.
    /// </summary>
    internal static unsafe boost.io.detail.RecordEntry* CopyRecord(boost.io.detail.RecordEntry* target, boost.io.detail.RecordEntry* source)
    {
        *(int*)target = *(int*)source;
        CopyNarrowString((std.NarrowStdString*)((nint)target + 4), (std.NarrowStdString*)((nint)source + 4));
        CopyNarrowString((std.NarrowStdString*)((nint)target + 32), (std.NarrowStdString*)((nint)source + 32));
        boost.io.detail.StreamState* targetState;
        boost.io.detail.StreamState* sourceState = (boost.io.detail.StreamState*)((nint)source + 60);
        targetState = (boost.io.detail.StreamState*)((nint)target + 60);
        *(int*)targetState = *(int*)sourceState;
        *(int*)((nint)targetState + 4) = *(int*)((nint)sourceState + 4);
        *(sbyte*)((nint)targetState + 8) = *(sbyte*)((nint)sourceState + 8);
        *(int*)((nint)targetState + 12) = *(int*)((nint)sourceState + 12);
        *(int*)((nint)targetState + 16) = *(int*)((nint)sourceState + 16);
        *(int*)((nint)targetState + 20) = *(int*)((nint)sourceState + 20);
        CopyOptionalLocale((boost.optional_detail.OptionalLocale*)((nint)targetState + 24), (boost.LocaleHolder*)((nint)sourceState + 24));
        *(int*)((nint)target + 92) = *(int*)((nint)source + 92);
        *(int*)((nint)target + 96) = *(int*)((nint)source + 96);
        return target;
    }

    internal static unsafe void ResetStream(boost.StreamAdapter* adapter)
    {
        ResetStreamImpl((boost.StreamImpl*)adapter);
    }

    /// <summary>
    /// Same guarded in-place copy as ConstructIconAt, using CopyConstructRecord. A null target is a
    /// no-op, and delete runs only if the copy throws.
    /// </summary>
    internal static unsafe void ConstructRecordAt(std.RecordAllocator* allocator, boost.io.detail.RecordEntry* _Ptr, boost.io.detail.RecordEntry* _Val)
    {
        if (_Ptr == null)
        {
            return;
        }

        bool constructed = false;
        try
        {
            CopyConstructRecord(_Ptr, _Val);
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

    /// <summary>
    /// The number of characters in the put area so far: the put pointer minus the put base.
    /// </summary>
    internal static unsafe uint GetBufferDistance(boost.io.StreamBuffer* buffer)
    {
        return (uint)(int)((nint)GetPutPointer((std.StreamBufferBase*)buffer) - (nint)GetPutBase((std.StreamBufferBase*)buffer));
    }

    /// <summary>
    /// Passes the 16-bit value at x to WriteUnsignedShort on the stream.
    /// </summary>
    internal static unsafe void PutCharacter(std.OutputStream* os, ushort* x)
    {
        WriteUnsignedShort(os, *x);
    }
}
