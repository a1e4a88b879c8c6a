/*
 * Converts native narrow and wide strings into .NET strings, and compares wide strings ignoring
 * case. It also reads and writes raw native structures at fixed byte offsets: single-pointer
 * holders, a byte vector whose data pointers sit at offsets 12, 16 and 20 with its allocator at 8,
 * and checked iterators. It orders and compares path values and dispatches visitors over a path
 * variant whose index is at offset 0 and whose storage is at offset 4. ReserveVector must run
 * before a vector's pointers are used, and ClearVector sets them back to the empty state. Defining
 * DEBUG here keeps the Debug.Fail call in ReportFailure compiled in, because Debug methods are
 * conditional on that symbol.
 */
#define DEBUG
using System;
using System.Diagnostics;


unsafe internal partial class Module1
{
    /// <summary>
    /// Converts _count narrow bytes from _src into the _size-character buffer _dest and always
    /// null-terminates the result. The caller owns _dest, and _dest must hold at least _size
    /// characters.
    /// </summary>
    internal static unsafe void CopyMultiByteToWide(char* _dest, uint _size, sbyte* _src, uint _count)
    {
        uint num;
        // Both sizes are cast to int for the Win32 call, so values above int.MaxValue are rejected
        // first; otherwise the cast would turn them negative.
        if ((_size > 2147483647u) || (_count > 2147483647u))
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        // The return value is the number of wide characters written, or 0 when MultiByteToWideChar
        // fails.
        num = (uint)MultiByteToWideChar(3u, 0u, _src, (int)_count, _dest, (int)_size);
        // A count equal to _size leaves no room for the terminator. For example, _size 10 and num
        // 10 would need index 10, one past the buffer, so it throws. A zero result is accepted
        // only when the buffer holds a single character, which can only be an empty string.
        if ((num >= _size) || ((num == 0) && (_size != 1)))
        {
            throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
        }
        // num is below _size at this point, so the terminator index is inside the buffer.
        _dest[num] = '\0';
        return;
    }
    /// <summary>
    /// Builds a managed string from exactly _count characters, with no need for a terminator. A
    /// _count of 0 gives an empty string.
    /// </summary>
    internal static unsafe string MakeStringFromChars(char* _src, uint _count)
    {
        string @string;
        if (_count > 2147483647u)
        {
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        }
        // The string constructor copies the characters, so _src may be released after this
        // returns.
        @string = new string(_src, 0, (int)_count);
        return @string;
    }


    /// <summary>
    /// Uses the explicit data pointer and length of the native narrow string instead of scanning
    /// for a terminator.
    /// </summary>
    internal static unsafe string NarrowStringToCli(std.NarrowStdString* _from_obj)
    {
        return NarrowCharsToCli(GetNarrowStringData(_from_obj), GetNarrowStringLength(_from_obj));
    }


    /// <summary>
    /// Uses the wide string's length, so the result covers the stored length rather than stopping
    /// at a null.
    /// </summary>
    internal static unsafe string WideStringPtrToCli(std.NativeWideString* _from_obj)
    {
        return MakeStringFromChars(GetWideStringData(_from_obj), GetWideStringLength(_from_obj));
    }
    internal static unsafe string wstring_to_cli(std.NativeWideString* s)
    {
        return WideStringPtrToCli(s);
    }
    internal static unsafe string string_to_cli(std.NarrowStdString* s)
    {
        return NarrowStringToCli(s);
    }
    /// <summary>
    /// StrCmpIW compares the two buffers as null-terminated strings, ignoring case. A negative
    /// result means s1 sorts first, so "abc" is less than "ABD".
    /// </summary>
    internal static unsafe bool case_insensitive_less(std.NativeWideString* s1, std.NativeWideString* s2)
    {
        return StrCmpIW(GetWideStringData(s1), GetWideStringData(s2)) < 0;
    }
    /// <summary>
    /// Same comparison as case_insensitive_less. Strings that differ only in case, such as "Path"
    /// and "PATH", give 0 and count as equal.
    /// </summary>
    internal static unsafe bool case_insensitive_equal(std.NativeWideString* s1, std.NativeWideString* s2)
    {
        return StrCmpIW(GetWideStringData(s1), GetWideStringData(s2)) == 0;
    }
    /// <summary>
    /// The holder's first four bytes keep the pointer as a 32-bit value, and AssignWidePointer
    /// returns the holder so calls can be chained.
    /// </summary>
    internal static unsafe std.WideCharHolder* AssignWidePointer(std.WideCharHolder* a, char* _Ptr)
    {
        *(uint*)a = (uint)_Ptr;
        return a;
    }
    /// <summary>
    /// Frees the held pointer through delete. The slot itself is left unchanged here.
    /// </summary>
    internal static unsafe void ReleaseWidePointer(std.WideCharHolder* a)
    {
        delete((char*)*(uint*)a);
    }
    /// <summary>
    /// Reads the pointer back from the holder's first four bytes without changing ownership.
    /// </summary>
    internal static unsafe char* GetWidePointer(std.WideCharHolder* a)
    {
        char* ptr;
        ptr = (char*)*(uint*)a;
        return ptr;
    }
    /// <summary>
    /// Byte-character twin of AssignWidePointer, using the same first four bytes of the holder.
    /// </summary>
    internal static unsafe std.ByteCharHolder* AssignBytePointer(std.ByteCharHolder* a, sbyte* _Ptr)
    {
        *(uint*)a = (uint)_Ptr;
        return a;
    }
    /// <summary>
    /// Frees whatever pointer the holder stores. After DetachBytePointer the slot is zero, so this
    /// receives null.
    /// </summary>
    internal static unsafe void ReleaseBytePointer(std.ByteCharHolder* a)
    {
        delete((sbyte*)*(uint*)a);
    }
    internal static unsafe sbyte* GetBytePointer(std.ByteCharHolder* a)
    {
        sbyte* ptr;
        ptr = (sbyte*)*(uint*)a;
        return ptr;
    }
    /// <summary>
    /// Hands ownership to the caller. The old pointer is read first, then the slot is zeroed, so a
    /// later ReleaseBytePointer on this holder no longer frees that memory.
    /// </summary>
    internal static unsafe sbyte* DetachBytePointer(std.ByteCharHolder* a)
    {
        sbyte* ptr;
        sbyte* ptr2;
        ptr2 = (sbyte*)*(uint*)a;
        *(uint*)a = 0u;
        ptr = ptr2;
        return ptr;
    }
    /// <summary>
    /// Number of used bytes, computed as the pointer at offset 16 minus the pointer at offset 12.
    /// For example, first at 0x1000 and last at 0x1005 gives 5.
    /// </summary>
    internal static unsafe uint GetVectorSize(std.ByteVector* a)
    {
        return (uint)((sbyte*)*(uint*)((byte*)a + 16) - (sbyte*)*(uint*)((byte*)a + 12));
    }

    /// <summary>
    /// Valid positions run from 0 to size-1, so with size 5 a _Pos of 5 reaches
    /// _invalid_parameter_noinfo.
    /// </summary>
    internal static unsafe sbyte* GetVectorElementAt(std.ByteVector* a, uint _Pos)
    {
        sbyte* ptr;
        if (_Pos >= GetVectorSize(a))
        {
            _invalid_parameter_noinfo();
        }
        // The element address is the first-element pointer plus _Pos, since elements are single
        // bytes.
        ptr = (sbyte*)*(uint*)((byte*)a + 12) + _Pos;
        return ptr;
    }
    internal static unsafe void ReleaseByteBuffer(std.ByteBufferBase* a)
    {
        // Reinterprets the buffer base as the alternate vector type and hands it to
        // DestroyByteVector.
        DestroyByteVector((std.ByteVectorAlt*)a);
    }
    internal static unsafe void ClearVector(std.ByteVector* a)
    {
        // Only a vector that owns storage has anything to release. An already cleared vector skips
        // straight to the resets below.
        if ((sbyte*)*(uint*)((byte*)a + 12) != null)
        {
            // Destroys the used range [first, last) before the memory is returned.
            DeallocateRange(a, (sbyte*)*(uint*)((byte*)a + 12), (sbyte*)*(uint*)((byte*)a + 16));
            // Returns the whole block to the allocator at offset 8. The size passed is end minus
            // first, which is the full reserved capacity rather than the used size.
            DeallocateByteStorage((std.VectorAllocator*)((byte*)a + 8), (sbyte*)*(uint*)((byte*)a + 12), (uint)((sbyte*)*(uint*)((byte*)a + 20) - (sbyte*)*(uint*)((byte*)a + 12)));
        } 
        *(uint*)((byte*)a + 12) = 0u;
        *(uint*)((byte*)a + 16) = 0u;
        *(uint*)((byte*)a + 20) = 0u;
    }
    /// <summary>
    /// Sets up fresh storage for _Capacity bytes and returns whether anything was requested. The
    /// pointers are zeroed first, so the vector starts empty whatever it held before. Any old block
    /// is not freed here, so existing storage must be cleared beforehand.
    /// </summary>
    internal static unsafe bool ReserveVector(std.ByteVector* a, uint _Capacity)
    {
        bool flag;
        *(uint*)((byte*)a + 12) = 0u;
        *(uint*)((byte*)a + 16) = 0u;
        *(uint*)((byte*)a + 20) = 0u;
        // A zero request allocates nothing and reports false, leaving all three pointers null.
        if (_Capacity == 0)
        {
            flag = false;
        }
        else
        {
            // Storage is allocated only when the allocator capacity is not below the request.
            // Otherwise ThrowByteVectorLengthError is called and no storage is assigned, yet the method still returns
            // true.
            if (GetVectorCapacity(a) < _Capacity)
            {
                // This fires when _Capacity is above the allocator's maximum size as reported by
                // GetVectorCapacity.
                ThrowByteVectorLengthError();
            }
            else
            {
                *(uint*)((byte*)a + 12) = (uint)AllocateByteStorage((std.VectorAllocator*)((byte*)a + 8), _Capacity);
                *(uint*)((byte*)a + 16) = *(uint*)((byte*)a + 12);
                *(uint*)((byte*)a + 20) = (uint)((sbyte*)*(uint*)((byte*)a + 12) + _Capacity);
            }
            // After a successful request of 16 bytes, first and last both point to the new block
            // and end is first+16. The size is then 0 and GetVectorLength gives 16.
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// Destroys the elements in [_First, _Last) using the allocator at offset 8, without freeing
    /// their memory.
    /// </summary>
    internal static unsafe void DeallocateRange(std.ByteVector* a, sbyte* _First, sbyte* _Last)
    {
        DestroyByteRange(_First, _Last, (std.VectorAllocator*)((byte*)a + 8));
    }
    /// <summary>
    /// Fills _Count uninitialized bytes starting at _Ptr with the value at _Val, then returns the
    /// address just past them so callers can keep filling from there.
    /// </summary>
    internal static unsafe sbyte* FillCountAndAdvance(std.ByteVector* a, sbyte* _Ptr, uint _Count, sbyte* _Val)
    {
        sbyte* ptr;
        UninitializedFillBytes(_Ptr, _Count, _Val, (std.VectorAllocator*)((byte*)a + 8));
        ptr = _Ptr + _Count;
        return ptr;
    }

    /// <summary>
    /// Returns the allocator's maximum size, which ReserveVector uses as the upper limit for a
    /// request. It is not the reserved capacity; GetVectorLength gives that.
    /// </summary>
    internal static unsafe uint GetVectorCapacity(std.ByteVector* a)
    {
        return ByteAllocatorMaxSize((std.VectorAllocator*)((byte*)a + 8));
    }
    /// <summary>
    /// Binds the holder to a character sequence. PushCharValue reads that binding back, so this
    /// must run before any push.
    /// </summary>
    internal static unsafe std.IteratorHolder* ConstructWithContainer(std.IteratorHolder* a, std.CharSequence* _Cont)
    {
        SetContainerOwner(a, _Cont);
        return a;
    }
    /// <summary>
    /// Returns the iterator base unchanged. The allocator argument plays no part.
    /// </summary>
    internal static unsafe std.IteratorBaseAlt* InitIteratorBase(std.IteratorBaseAlt* a, std.VectorAllocator* b)
    {
        return a;
    }
    /// <summary>
    /// Stores the container address as a 32-bit value in the holder's first four bytes.
    /// </summary>
    internal static unsafe std.IteratorHolder* SetContainerOwner(std.IteratorHolder* a, std.CharSequence* _Cont)
    {
        *(uint*)a = (uint)_Cont;
        return a;
    }
    /// <summary>
    /// Tag selectors such as this one carry no data. They only let the right overload be chosen,
    /// and this one returns the tag it was given.
    /// </summary>
    internal static unsafe std.forward_iterator_tag* SelectForwardTag(std.forward_iterator_tag* a, std.IterCursor* b, std.IteratorHolder* c)
    {
        std.forward_iterator_tag* tag;
        tag = a;
        return tag;
    }
    /// <summary>
    /// Chooses the nonscalar-pointer path for cursor and holder iterators by returning an empty tag
    /// value.
    /// </summary>
    internal static unsafe std._Nonscalar_ptr_iterator_tag SelectNonscalarPtrTag(std.IterCursor* a, std.IteratorHolder* b)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }
    /// <summary>
    /// Raw byte pointers take the scalar path, which DestroyRange and the Forward copy routines
    /// accept.
    /// </summary>
    internal static unsafe std._Scalar_ptr_iterator_tag SelectScalarPtrTag(sbyte** a, sbyte** b)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }
    /// <summary>
    /// Scalar bytes need no destruction, so for the scalar tag this body is empty.
    /// </summary>
    internal static unsafe void DestroyRange(sbyte* _First, sbyte* _Last, std.VectorAllocator* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
    {
    }
    /// <summary>
    /// The allocator and tag arguments only choose this overload. The fill itself is done by
    /// FillByteCount.
    /// </summary>
    internal static unsafe void FillRangeChecked(sbyte* _First, uint _Count, sbyte* _Val, std.VectorAllocator* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
        FillByteCount(_First, _Count, _Val);
    }
    /// <summary>
    /// Appends the character at _Val to the sequence whose address SetContainerOwner stored, then
    /// returns the holder so further pushes can follow.
    /// </summary>
    internal static unsafe std.IteratorHolder* PushCharValue(std.IteratorHolder* a, char* _Val)
    {
        PushBackChar((std.CharSequence*)*(uint*)a, _Val);
        return a;
    }
    /// <summary>
    /// Dereferencing or incrementing an inserting iterator leaves it as it is, so this returns the
    /// same holder.
    /// </summary>
    internal static unsafe std.IteratorHolder* IdentityIterator(std.IteratorHolder* a)
    {
        return a;
    }

    internal static unsafe std.IteratorHolder* IdentityRandomIterator(std.IteratorHolder* a)
    {
        return a;
    }
    /// <summary>
    /// Creates an iterator in b that points at the vector's first element, stored at offset 12,
    /// with the vector itself as the owner used for range checks.
    /// </summary>
    internal static unsafe std.VectorIteratorHolder* MakeIteratorFromVector(std.ByteVector* a, std.VectorIteratorHolder* b)
    {
        InitIteratorFromPointer(b, (sbyte*)*(uint*)((byte*)a + 12), (std._Container_base_aux*)a);
        return b;
    }
    internal static unsafe std.VectorIteratorHolder* InitIteratorFromPointer(std.VectorIteratorHolder* a, sbyte* _Ptr, std._Container_base_aux* _Pvector)
    {
        InitCheckedIterator((std.CheckedIterator*)a, _Ptr, _Pvector);
        return a;
    }
    /// <summary>
    /// Checks that _Ptr lies in [first, last] of the owning container and records both the owner
    /// and the position.
    /// </summary>
    internal static unsafe std.CheckedIterator* InitCheckedIterator(std.CheckedIterator* a, sbyte* _Ptr, std._Container_base_aux* _Pvector)
    {
        ResetIteratorWrapper((std.CheckedIteratorWrapper*)a);
        // The range includes the end position. With first at 0x100 and last at 0x105, 0x105 is
        // accepted as an end iterator, while 0x106, 0xFF or a null owner reach
        // _invalid_parameter_noinfo.
        if ((_Pvector == null) || ((sbyte*)*(uint*)((byte*)_Pvector + 12) > _Ptr) || !(_Ptr <= (sbyte*)*(uint*)((byte*)_Pvector + 16)))
        {
            _invalid_parameter_noinfo();
        }
        // The owner is recorded in the iterator base first, and the raw position is then stored at
        // offset 4.
        CopyIteratorBaseFrom((std._Iterator_base_aux*)a, _Pvector);
        *(uint*)((byte*)a + 4) = (uint)_Ptr;
        return a;
    }

    /// <summary>
    /// Resets the wrapper by resetting its iterator base, then returns the same pointer.
    /// </summary>
    internal static unsafe std.CheckedIteratorWrapper* ResetIteratorWrapper(std.CheckedIteratorWrapper* a)
    {
        ResetIteratorBase((std.IteratorBaseWrapper*)a);
        return a;
    }
    internal static unsafe std.IteratorBaseWrapper* ResetIteratorBase(std.IteratorBaseWrapper* a)
    {
        ResetIteratorBase((std._Iterator_base_aux*)a);
        return a;
    }
    internal static unsafe std.random_access_iterator_tag* SelectRandomAccessTag(std.random_access_iterator_tag* a, sbyte** b)
    {
        std.random_access_iterator_tag* tag;
        tag = a;
        return tag;
    }
    /// <summary>
    /// Returns the reserved capacity, computed as end at offset 20 minus first at offset 12, or 0
    /// when no storage exists. This differs from GetVectorSize, which measures last minus first.
    /// </summary>
    internal static unsafe uint GetVectorLength(std.ByteVector* a)
    {
        int num;
        if ((sbyte*)*(uint*)((byte*)a + 12) == null)
        {
            num = 0;
        }
        else
        {
            num = (int)((sbyte*)*(uint*)((byte*)a + 20) - (sbyte*)*(uint*)((byte*)a + 12));
        }
        return (uint)num;
    }

    /// <summary>
    /// Reverses the bytes in [_First, _Last) in place by swapping pairs from both ends toward the
    /// middle.
    /// </summary>
    internal static unsafe void ReverseRange(std.ByteVector* a, sbyte* _First, sbyte* _Last)
    {
        // _Last is decremented before each swap because it starts one past the range. For ABCD,
        // bytes 0 and 3 are swapped, then 1 and 2, and the loop stops when the pointers meet,
        // giving DCBA. For ABC, only bytes 0 and 2 are swapped, since the middle pointer then
        // meets itself.
        while ((_First != _Last) && (_First != (_Last = (_Last - 1))))
        {
            SwapBytes2(_First, _Last);
            _First = (_First + 1);
        }
        return;
    }
    /// <summary>
    /// Copies wide characters from _First up to _Last into uninitialized memory at _Ptr, using the
    /// sequence's allocator at offset 8, and returns the end of the copied run.
    /// </summary>
    internal static unsafe char* CopyWideRange(std.CharSequence* a, std.IterCursor _First, std.IterCursor _Last, char* _Ptr)
    {
        char* ptr;
        ptr = UninitializedCopyWideChars(_First, _Last, _Ptr, (std.CharacterAllocator*)((byte*)a + 8));
        return ptr;
    }
    /// <summary>
    /// Byte counterpart of CopyWideRange. It copies [_First, _Last) to _Ptr with the vector's
    /// allocator and returns the address after the last copied byte.
    /// </summary>
    internal static unsafe sbyte* CopyByteRange(std.ByteVector* a, sbyte* _First, sbyte* _Last, sbyte* _Ptr)
    {
        sbyte* ptr;
        ptr = UninitializedCopyBytes(_First, _Last, _Ptr, (std.VectorAllocator*)((byte*)a + 8));
        return ptr;
    }
    /// <summary>
    /// Same as CopyByteRange, except that the source range is given as byte iterators instead of
    /// raw pointers.
    /// </summary>
    internal static unsafe sbyte* CopyIteratorRange(std.ByteVector* a, std.ByteIterator _First, std.ByteIterator _Last, sbyte* _Ptr)
    {
        sbyte* ptr;
        ptr = UninitializedCopyIteratorBytes(_First, _Last, _Ptr, (std.VectorAllocator*)((byte*)a + 8));
        return ptr;
    }
    /// <summary>
    /// Turns a pointer-to-pointer into the raw pointer it holds, since plain pointers need no
    /// unwrapping.
    /// </summary>
    internal static unsafe sbyte* GetUncheckedIterator(sbyte** _It)
    {
        sbyte* ptr;
        std._Unchanged_checked_iterator_base_type_tag tag = default(std._Unchanged_checked_iterator_base_type_tag);
        ptr = GetUncheckedIteratorWithTag(_It, tag);
        return ptr;
    }
    /// <summary>
    /// Writes *_Val into _Count consecutive bytes. The post-decrement test runs the body exactly
    /// _Count times, so a count of 3 writes three bytes and 0 writes none.
    /// </summary>
    internal static unsafe void FillRangeUnchecked(sbyte* _First, uint _Count, sbyte* _Val, std._Range_checked_iterator_tag __unnamed003)
    {
        while (0 < ((_Count--)))
        {
            _First[0] = _Val[0];
            _First = (_First + 1);
        }
        return;
    }
    /// <summary>
    /// Swaps the bytes at the two addresses through SwapBytes.
    /// </summary>
    internal static unsafe void SwapBytes2(sbyte* _Left, sbyte* _Right)
    {
        SwapBytes(_Left, _Right);
    }
    internal static unsafe sbyte* GetUncheckedIteratorWithTag(sbyte** _It, std._Unchanged_checked_iterator_base_type_tag __unnamed001)
    {
        return _It[0];
    }
    internal static unsafe std._Scalar_ptr_iterator_tag SelectScalarCharTag(std.IterCursor* a, char** b)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }
    /// <summary>
    /// Byte pointers get the undefined-move tag, which leads to MoveRangeChecked.
    /// </summary>
    internal static unsafe std._Undefined_move_tag SelectUndefinedMoveTag(sbyte** a)
    {
        return default(std._Undefined_move_tag);
    }
    /// <summary>
    /// Moves [_First, _Last) into uninitialized memory at _Dest with the given allocator and
    /// returns the end of the destination.
    /// </summary>
    internal static unsafe sbyte* MoveRangeChecked(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.VectorAllocator* _Al, std._Undefined_move_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
        sbyte* ptr;
        ptr = UninitializedMoveBytes(_First, _Last, _Dest, _Al);
        return ptr;
    }
    internal static unsafe std._Scalar_ptr_iterator_tag SelectScalarTagIterator(std.ByteIterator* a, sbyte** b)
    {
        return default(std._Scalar_ptr_iterator_tag);
    }
    /// <summary>
    /// Copies the bytes in [_First, _Last) to _Dest and returns _Dest plus the count. For example,
    /// a 5-byte range copied to 0x200 returns 0x205.
    /// </summary>
    internal static unsafe sbyte* CopyBytesForward(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.VectorAllocator* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
        uint count;
        sbyte* ptr;
        sbyte* ptr2;
        count = (uint)(_Last - _First);
        ptr = _Dest + count;
        if (count > 0)
        {
            // memmove_s handles overlapping ranges. The destination size passed equals the count,
            // so _Dest must already have room for count bytes.
            memmove_s(_Dest, count, _First, count);
        }
        ptr2 = ptr;
        return ptr2;
    }
    /// <summary>
    /// Same steps as CopyBytesForward. Because memmove_s is used, a source and destination that
    /// overlap are also handled.
    /// </summary>
    internal static unsafe sbyte* MoveBytesForward(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.VectorAllocator* __unnamed003, std._Scalar_ptr_iterator_tag __unnamed004, std._Range_checked_iterator_tag __unnamed005)
    {
        uint count;
        sbyte* ptr;
        sbyte* ptr2;
        count = (uint)(_Last - _First);
        ptr = _Dest + count;
        if (count > 0)
        {
            memmove_s(_Dest, count, _First, count);
        }
        ptr2 = ptr;
        return ptr2;
    }

    /// <summary>
    /// Shows a debug failure whose title comes from title and whose text is msg followed by a
    /// newline and the current call stack.
    /// </summary>
    internal static unsafe void ReportFailure(std.NarrowStdString* msg, std.NarrowStdString* title)
    {
        string dialogText;
        StackTrace stackTrace = null;
        dialogText = null;
        // The stack trace is taken here, so its first frame is ReportFailure itself.
        stackTrace = new StackTrace();
        dialogText = (((string_to_cli(msg) + Environment.NewLine) + stackTrace.ToString()));
        // Both native strings go through string_to_cli, so their stored lengths decide the text.
        Debug.Fail(string_to_cli(title), dialogText);
    }
    /// <summary>
    /// Feeds a narrow string to the format builder and returns the builder, so appends can be
    /// chained.
    /// </summary>
    internal static unsafe boost.BoostPathBuilder* AppendBoostPathString(boost.BoostPathBuilder* a, sbyte** x)
    {
        boost.BoostPathBuilder* adi;
        adi = FeedFormatNarrowText(a, x);
        return adi;
    }
    /// <summary>
    /// Integer version of AppendBoostPathString. It passes *x through FeedFormatInt.
    /// </summary>
    internal static unsafe boost.BoostPathBuilder* AppendBoostPathInt(boost.BoostPathBuilder* a, int* x)
    {
        boost.BoostPathBuilder* adi;
        adi = FeedFormatInt(a, x);
        return adi;
    }
    /// <summary>
    /// Intentionally writes nothing, for the case where the value should not reach the stream.
    /// </summary>
    internal static unsafe void WriteNothingString(std.OutputStream* a, sbyte** b)
    {
    }

    /// <summary>
    /// Writes the narrow string that *x points to into the stream.
    /// </summary>
    internal static unsafe void WriteStringOrdinal(std.OutputStream* os, sbyte** x)
    {
        StreamInsertNarrowText(os, *x);
        return;
    }
    /// <summary>
    /// Integer no-op twin of WriteNothingString.
    /// </summary>
    internal static unsafe void WriteNothingInt(std.OutputStream* a, int* b)
    {
    }
    /// <summary>
    /// Writes the integer value *x into the stream.
    /// </summary>
    internal static unsafe void WriteIntOrdinal(std.OutputStream* os, int* x)
    {
        StreamInsertInt(os, *x);
        return;
    }

    /// <summary>
    /// Short-circuits, so IsShareRootPath runs only when IsLocalRootPath is false.
    /// </summary>
    internal static unsafe bool IsRootOrUncPath(std.NativeWideString* path)
    {
        return IsLocalRootPath(path) || IsShareRootPath(path);
    }
    /// <summary>
    /// An AbsolutePath holds its wide string at offset 0 and an optional relative path at offset
    /// 28, and this tests whether that optional is empty.
    /// </summary>
    internal static unsafe bool HasEmptyServer(AbsolutePath* a)
    {
        return IsOptionalEmpty((boost.OptionalRelativePath*)((byte*)a + 28));
    }
    /// <summary>
    /// Reads the first character of the path's wide string at index 0.
    /// </summary>
    internal static unsafe bool StartsWithBackslash(AbsolutePath* a)
    {
        return *WideStringCharAt((std.NativeWideString*)a, 0u) == '\\';
    }
    internal static unsafe bool DoesNotStartWithBackslash(AbsolutePath* a)
    {
        return !(StartsWithBackslash(a));
    }
    /// <summary>
    /// StrCmpLogicalW compares text case-insensitively and compares runs of digits by their numeric
    /// value. The paths are equal only when that comparison gives 0 and the optionals at offset 28
    /// are also equal.
    /// </summary>
    internal static unsafe bool AbsolutePathEquals(AbsolutePath* a, AbsolutePath* rhs)
    {
        return (StrCmpLogicalW(GetWideStringData((std.NativeWideString*)a), GetWideStringData((std.NativeWideString*)rhs)) == 0) && OptionalEquals((boost.OptionalRelativePath*)((byte*)a + 28), (boost.OptionalRelativePath*)((byte*)rhs + 28));
    }
    internal static unsafe bool AbsolutePathNotEquals(AbsolutePath* a, AbsolutePath* rhs)
    {
        return !(AbsolutePathEquals(a, rhs));
    }
    /// <summary>
    /// Orders paths in three steps. Paths not starting with a backslash come before those that do.
    /// Then StrCmpLogicalW decides, and when the text ties, the optional at offset 28 breaks the
    /// tie.
    /// </summary>
    internal static unsafe bool AbsolutePathLess(AbsolutePath* a, AbsolutePath* rhs)
    {
        bool flag;
        int num;
        // When only one path lacks the leading backslash, that one is the smaller, so "a" sorts
        // before a path such as "\\x".
        if ((DoesNotStartWithBackslash(a) != DoesNotStartWithBackslash(rhs)))
        {
            flag = DoesNotStartWithBackslash(a);
        }
        else
        {
            // Only a result of exactly -1 counts as less here. For example, "file2" against
            // "file10" gives -1 because 2 is below 10, so the result is true. A result of 0 defers
            // to ServerNameLess, and any other value returns false.
            if (((num = StrCmpLogicalW(GetWideStringData((std.NativeWideString*)a), GetWideStringData((std.NativeWideString*)rhs))) != -1) && ((num != 0) || !(ServerNameLess((boost.OptionalRelativePath*)((byte*)a + 28), (boost.OptionalRelativePath*)((byte*)rhs + 28)))))
            {
                return false;
            }
            flag = true;
        }
        return flag;
    }
    /// <summary>
    /// Returns a pointer to the relative path held inside the optional. Emptiness is not checked on
    /// this path, so the caller must know a value is present.
    /// </summary>
    internal static unsafe RelativePath* GetRelativePath2(boost.OptionalRelativePath* a)
    {
        RelativePath* path;
        path = GetRelativePathFrom((boost.optional_detail.OptionalPath*)a);
        return path;
    }
    /// <summary>
    /// Fetches the stored value pointer and passes it through ReturnRelativePath, which returns it
    /// unchanged.
    /// </summary>
    internal static unsafe RelativePath* GetRelativePathFrom(boost.optional_detail.OptionalPath* a)
    {
        RelativePath* path;
        boost.mpl.ObjectTag dr = default(boost.mpl.ObjectTag);
        path = ReturnRelativePath(a, GetOptionalPath(a), dr);
        return path;
    }
    internal static unsafe RelativePath* ReturnRelativePath(boost.optional_detail.OptionalPath* a, RelativePath* p, boost.mpl.ObjectTag __unnamed001)
    {
        return p;
    }
    /// <summary>
    /// Negates _Off before advancing, so an offset of 3 moves the iterator three places back.
    /// </summary>
    internal static unsafe std.BaseIterator* OffsetIterator(std.BaseIterator* a, int _Off)
    {
        std.BaseIterator* ptr;
        ptr = AdvanceIterator(a, -(_Off));
        return ptr;
    }
    internal static unsafe bool ServerNameLess(boost.OptionalRelativePath* x, boost.OptionalRelativePath* y)
    {
        return ServerNameLessImpl(x, y);
    }
    /// <summary>
    /// An empty right side is never exceeded, so the result is false. An empty left side against a
    /// non-empty right side is true. Two empty values count as not less, so they compare as equal.
    /// Otherwise the two relative paths decide.
    /// </summary>
    internal static unsafe bool ServerNameLessImpl(boost.OptionalRelativePath* x, boost.OptionalRelativePath* y)
    {
        return IsOptionalEmpty(y) ? false : (IsOptionalEmpty(x) ? (true) : RelativePathLess(GetOptionalValue(x), GetOptionalValue(y)));
    }
    internal static unsafe bool IsRootLikePath(std.NativeWideString* path)
    {
        // True when either of the first two checks holds or when IsServerRootPath holds. The checks are tried
        // in that order and stop at the first true result.
        return IsRootOrUncPath(path) || IsServerRootPath(path);
    }
    /// <summary>
    /// Stores an AbsolutePath into the variant and returns the same object for chaining.
    /// </summary>
    internal static unsafe AbsoluteServerPath* AssignPath(AbsoluteServerPath* a, AbsolutePath* path)
    {
        AssignServerVariantAbsolutePath((boost.PathVariant*)a, path);
        return a;
    }
    /// <summary>
    /// Stores a ServerName into the variant.
    /// </summary>
    internal static unsafe AbsoluteServerPath* AssignPath(AbsoluteServerPath* a, ServerName* path)
    {
        AssignServerVariantServerName((boost.PathVariant*)a, path);
        return a;
    }

    /// <summary>
    /// Copies another variant's content into this one.
    /// </summary>
    internal static unsafe AbsoluteServerPath* AssignPath(AbsoluteServerPath* a, boost.PathVariant* path)
    {
        AssignServerPathVariant((boost.PathVariant*)a, path);
        return a;
    }
    /// <summary>
    /// Equality is decided by the variant comparison. ServerPathNotEquals negates the same call.
    /// </summary>
    internal static unsafe bool ServerPathEquals(AbsoluteServerPath* a, AbsoluteServerPath* other)
    {
        return ServerPathVariantEquals((boost.PathVariant*)a, (boost.PathVariant*)other);
    }
    internal static unsafe bool ServerPathNotEquals(AbsoluteServerPath* a, AbsoluteServerPath* other)
    {
        return !(ServerPathVariantEquals((boost.PathVariant*)a, (boost.PathVariant*)other));
    }
    /// <summary>
    /// True for logical index 0, which DispatchPathVisitor maps to the AbsolutePath alternative.
    /// </summary>
    internal static unsafe bool IsServerPathEmpty(AbsoluteServerPath* a)
    {
        return ToOrdinal((boost.PathVariant*)a) == 0;
    }
    /// <summary>
    /// True for logical index 1, the ServerName alternative in the dispatch tables.
    /// </summary>
    internal static unsafe bool IsServerPathRoot(AbsoluteServerPath* a)
    {
        return ToOrdinal((boost.PathVariant*)a) == 1;
    }
    internal static unsafe void ReleaseVisitor(boost.detail.variant.VariantVisitor* a)
    {
        ReleaseVariantBase((boost.VariantBase*)a);
    }
    /// <summary>
    /// Stores the visitor's address as a 32-bit value in the first four bytes of the const visitor.
    /// </summary>
    internal static unsafe boost.detail.variant.ConstVisitor* SetVisitor(boost.detail.variant.ConstVisitor* a, boost.detail.variant.VariantVisitor* visitor)
    {
        *(uint*)a = (uint)visitor;
        return a;
    }
    /// <summary>
    /// Builds the AbsolutePath in the storage first, then records the index value that constructor
    /// returns.
    /// </summary>
    internal static unsafe void AssignAbsoluteOperand(boost.PathVariant* a, AbsolutePath* operand, int __unnamed001, boost.mpl.ObjectTag __unnamed002)
    {
        // The storage is at offset 4 and the index at offset 0. The index is set from ConstructServerVariantAbsolutePath's result
        // after the value has been placed into the storage.
        SetWhichIndex(a, ConstructServerVariantAbsolutePath(AsVoidPointer((boost.VariantStorage*)((byte*)a + 4)), operand));
    }
    /// <summary>
    /// Same two-step assignment as AssignAbsoluteOperand, but for a ServerName operand.
    /// </summary>
    internal static unsafe void AssignServerOperand(boost.PathVariant* a, ServerName* operand, int __unnamed001, boost.mpl.ObjectTag __unnamed002)
    {
        SetWhichIndex(a, ConstructServerVariantServerName(AsVoidPointer((boost.VariantStorage*)((byte*)a + 4)), operand));
    }
    /// <summary>
    /// Passes the raw index at offset 0, the logical index from ToOrdinal and the storage address
    /// at offset 4 to the const visitation.
    /// </summary>
    internal static unsafe bool ApplyConstVisitor(boost.PathVariant* a, boost.detail.variant.ConstVisitor* visitor)
    {
        return ServerVariantConstVisitation(*(int*)a, ToOrdinal(a), visitor, GetStoragePointer((boost.VariantStorage*)((byte*)a + 4)));
    }
    /// <summary>
    /// Same arguments as ApplyConstVisitor, but the visitor may change or destroy the stored value.
    /// </summary>
    internal static unsafe void ApplyMutableVisitor(boost.PathVariant* a, boost.detail.variant.MutableVisitor* visitor)
    {
        ServerVariantMutableVisitation(*(int*)a, ToOrdinal(a), visitor, GetStoragePointer((boost.VariantStorage*)((byte*)a + 4)));
    }
    /// <summary>
    /// Returns the AbsolutePath pointer produced by visiting the variant's current alternative.
    /// </summary>
    internal static unsafe AbsolutePath* ApplyPathVisitor(boost.PathVariant* a, boost.detail.variant.PathVisitor* visitor)
    {
        AbsolutePath* path;
        path = ServerVariantPathVisitation(*(int*)a, ToOrdinal(a), visitor, GetStoragePointer((boost.VariantStorage*)((byte*)a + 4)));
        return path;
    }
    /// <summary>
    /// Returns the ServerName pointer produced by visiting the variant's current alternative.
    /// </summary>
    internal static unsafe ServerName* ApplyServerVisitor(boost.PathVariant* a, boost.detail.variant.ServerVisitor* visitor)
    {
        ServerName* name;
        name = ServerVariantNameVisitation(*(int*)a, ToOrdinal(a), visitor, GetStoragePointer((boost.VariantStorage*)((byte*)a + 4)));
        return name;
    }
    /// <summary>
    /// Only logical indexes 0 and 1 reach real comparisons. Indexes 2 to 19 and any other value go
    /// to fallbacks that return false.
    /// </summary>
    internal static unsafe bool DispatchConstVisitor(int internal_which, int logical_which, boost.detail.variant.ConstVisitor* visitor, void* storage, boost.mpl.ObjectTag __unnamed004, boost.PathVariant.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* __unnamed006, boost.detail.variant.UnusedTagC* __unnamed007)
    {
        bool flag;
        switch (logical_which)
        {
            case 0:
                // Index 0 holds an AbsolutePath, which is compared through
                // CompareServerVariantAbsolutePath.
                flag = CompareServerVariantAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 1:
                // Index 1 holds a ServerName, which is compared through
                // CompareServerVariantServerName.
                flag = CompareServerVariantServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 2:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 3:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 4:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 5:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 6:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 7:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 8:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 9:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 10:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 11:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 12:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 13:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 14:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 15:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 16:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 17:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 18:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 19:
                flag = VisitFallbackBool(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            default:
                {
                    boost.mpl.EmptyTag du = default(boost.mpl.EmptyTag);
                    // Indexes beyond 19 go to the generic fallback, which also yields false.
                    flag = VisitGenericFallbackBool(internal_which, logical_which, visitor, storage, du, no_backup_flag, null, null);
                    break;
                }
        }
        return flag;
    }

    /// <summary>
    /// Indexes 0 and 1 destroy the stored AbsolutePath or ServerName. Every other index, including
    /// the default, is forwarded to the unused-visitor path.
    /// </summary>
    internal static unsafe void DispatchMutableVisitor(int internal_which, int logical_which, boost.detail.variant.MutableVisitor* visitor, void* storage, boost.mpl.ObjectTag __unnamed004, boost.PathVariant.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* __unnamed006, boost.detail.variant.UnusedTagC* __unnamed007)
    {
        switch (logical_which)
        {
            case 0:
                DestroyServerVariantAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 1:
                DestroyServerVariantServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 2:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 3:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 4:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 5:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 6:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 7:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 8:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 9:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 10:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 11:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 12:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 13:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 14:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 15:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 16:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 17:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 18:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 19:
                ForwardUnusedVisitor(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            default:
                {
                    boost.mpl.EmptyTag du = default(boost.mpl.EmptyTag);
                    ForwardUnusedVisitorByIndex(internal_which, logical_which, visitor, storage, du, no_backup_flag, null, null);
                    break;
                }
        }
        return;
    }
    /// <summary>
    /// Fallback for alternatives without a real handler. It returns false through AlwaysFalse.
    /// </summary>
    internal static unsafe bool VisitFallbackBool(int a, boost.detail.variant.ConstVisitor* b, void* c, boost.detail.variant.apply_visitor_unrolled* d, boost.PathVariant.has_fallback_type_ e, int f)
    {
        return AlwaysFalse();
    }
    internal static unsafe bool VisitGenericFallbackBool(int a, int b, boost.detail.variant.ConstVisitor* c, void* d, boost.mpl.EmptyTag e, boost.PathVariant.has_fallback_type_ f, boost.mpl.ReturnTag* g, boost.detail.variant.VariantResultTag* h)
    {
        return AlwaysFalse();
    }
    /// <summary>
    /// Index 0 returns the stored AbsolutePath. Index 1, the ServerName alternative, goes to
    /// GetNullPathForServerName. Indexes 2 to 19 and the default create an empty AbsolutePath.
    /// </summary>
    internal static unsafe AbsolutePath* DispatchPathVisitor(int internal_which, int logical_which, boost.detail.variant.PathVisitor* visitor, void* storage, boost.mpl.ObjectTag __unnamed004, boost.PathVariant.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* __unnamed006, boost.detail.variant.UnusedTagC* __unnamed007)
    {
        AbsolutePath* path;
        switch (logical_which)
        {
            case 0:
                path = GetServerVariantAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 1:
                path = GetNullPathForServerName(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 2:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 3:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 4:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 5:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 6:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 7:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 8:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 9:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 10:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 11:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 12:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 13:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 14:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 15:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 16:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 17:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 18:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            case 19:
                path = CreateEmptyAbsolutePath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;

            default:
                {
                    boost.mpl.EmptyTag du = default(boost.mpl.EmptyTag);
                    path = CreateEmptyAbsolutePathByIndex(internal_which, logical_which, visitor, storage, du, no_backup_flag, null, null);
                    break;
                }
        }
        return path;
    }
}
