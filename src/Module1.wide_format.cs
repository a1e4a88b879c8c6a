/*
 * Low-level helpers that work on raw 32-bit native memory by byte offset: they tear down, copy and
 * move vectors of fixed-size elements, run a wide-char stream buffer, check iterators, and manage
 * optional-value holders and GCHandle slots. The vector routines share one layout, with element
 * begin, end and capacity end at +12, +16 and +20; the teardowns walk begin to end, destroying
 * each element or handing the range to one destroyer, then delete the block and zero all three
 * fields. SeekStreamBuffer, UnderflowChar and ResetStreamBuffer share a high-water mark at +60 of
 * the stream buffer that records the furthest written char. SeekStreamBuffer raises that mark to
 * GetOutputNext before using it, and UnderflowChar raises it before handing it to SetInputArea.
 * The optional holders keep a presence flag byte at offset 0 and the value 4 bytes later, and
 * their reset and copy routines test or set that flag around the payload.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// The layout assumes 4-byte pointers: begin at +12, end at +16, capacity end at +20. Every
    /// 100-byte item is torn down with DestroyFormatItem before the block is freed. All three fields are then
    /// zeroed, so a repeat call does nothing.
    /// </summary>
    internal static unsafe void ReleaseFormatItems(std.ItemBuffer* self)
    {
        boost.io.detail.MoveOperations* hmPtr = null;
        // A zero begin means no block was ever allocated, so nothing is destroyed or deleted, but
        // the three fields are still zeroed below.
        uint result = (uint)(*(int*)((IntPtr)self + 12));
        if (result != 0u)
        {
            boost.io.detail.MoveOperations* hmPtr2 = (boost.io.detail.MoveOperations*)(*(int*)((IntPtr)self + 16));
            boost.io.detail.MoveOperations* hmPtr3 = (boost.io.detail.MoveOperations*)result;
            // Example: begin 1000 and end 1300 destroy items at 1000, 1100 and 1200. The loop
            // stops only on exact equality with end, so the span must be a whole multiple of 100
            // bytes.
            if (hmPtr3 != hmPtr2)
            {
                do
                {
                    DestroyFormatItem(hmPtr3);
                    hmPtr = (boost.io.detail.MoveOperations*)((IntPtr)hmPtr3 + 100);
                    hmPtr3 = hmPtr;
                }
                while (hmPtr3 != hmPtr2);
            }

            // The block is deleted only after every item in it has been torn down, and it is
            // addressed by begin; capacity end is never read.
            delete((void*)result);
        }

        *(int*)((IntPtr)self + 12) = 0;
        *(int*)((IntPtr)self + 16) = 0;
        *(int*)((IntPtr)self + 20) = 0;
    }

    /// <summary>
    /// Deletes the block whose address sits in self's first 4-byte field; the field keeps its old
    /// value afterwards.
    /// </summary>
    internal static unsafe void ReleaseBufferOwner(std.BufferOwner* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Runs DestroyFormatItem on each 100-byte item from _First up to, not including, _Last. self
    /// is not read and no memory is freed, so the block stays with the caller. Equal pointers do
    /// nothing.
    /// </summary>
    internal static unsafe void DestroyItemRange(std.ItemBuffer* self, boost.io.detail.MoveOperations* _First, boost.io.detail.MoveOperations* _Last)
    {
        boost.io.detail.MoveOperations* hmPtr = null;
        boost.io.detail.MoveOperations* hmPtr2 = _First;
        if (hmPtr2 != _Last)
        {
            do
            {
                DestroyFormatItem(hmPtr2);
                hmPtr = (boost.io.detail.MoveOperations*)((IntPtr)hmPtr2 + 100);
                hmPtr2 = hmPtr;
            }
            while (hmPtr2 != _Last);
        }
    }

    /// <summary>
    /// Frees _Ptr with delete; self and count are never read.
    /// </summary>
    internal static unsafe void DeallocateItem(std.MoveAssignTag* self, boost.io.detail.MoveOperations* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Frees _Ptr with delete; self and count are never read.
    /// </summary>
    internal static unsafe void DeallocateUint(std.CopyAssignTag* self, uint* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Offsets are in chars. Pointer differences are bytes and get halved, so a 20-byte span is 10
    /// chars. way 0 measures from GetInputBegin (or GetOutputBegin for an output-only seek), 1 from the current
    /// position, and 2 from the high-water mark at +60. Bit 1 of which selects input and bit 2
    /// output. Failure puts -1 in the first field.
    /// </summary>
    internal static unsafe std.SeekResult* SeekStreamBuffer(
      boost.io.StreamBuffer2* self,
      std.SeekResult* result,
      int off,
      int way,
      int which)
    {
        // Raise the high-water mark at +60 to GetOutputNext first, so end-relative seeks and the bound
        // checks include text written since the last update.
        if (GetOutputNext((std.CharBuffer*)self) != null && (uint)*(int*)((IntPtr)self + 60) < (uint)GetOutputNext((std.CharBuffer*)self))
            *(int*)((IntPtr)self + 60) = (int)GetOutputNext((std.CharBuffer*)self);
        if ((which & 1) != 0 && GetInputNext((std.CharBuffer*)self) != null)
        {
            // Example for way 2: a mark 40 bytes past GetInputNext and off -5 give (40 >> 1) - 5 =
            // 15, a displacement of 15 chars forward from the current input position.
            if (way == 2)
                off = ((*(int*)((IntPtr)self + 60) - (int)GetInputNext((std.CharBuffer*)self)) >> 1) + off;
            else if (way == 0)
                off = (((int)GetInputBegin((std.CharBuffer*)self) - (int)GetInputNext((std.CharBuffer*)self)) >> 1) + off;
            else if (way != 1 || (which & 2) != 0)
            {
                *(int*)result = -1;
                *(long*)((IntPtr)result + 8) = 0L;
                *(int*)((IntPtr)result + 16) = 0;
                // Reached for any way other than 0, 1 or 2, and for way 1 when bit 2 of which is
                // also set, so a current-relative seek of both areas is rejected.
                return result;
            }
            // ptr is the candidate target in bytes: GetInputNext at 2000 and off 3 give 2006.
            char* ptr = (char*)(off * 2 + (int)GetInputNext((std.CharBuffer*)self));
            // The target must lie from GetInputBegin up to the high-water mark, both ends included. For
            // example, 10 chars of text allow targets 0 through 10.
            if ((uint)GetInputBegin((std.CharBuffer*)self) <= (uint)ptr && (uint)((int)GetInputNext((std.CharBuffer*)self) + off * 2) <= (uint)*(int*)((IntPtr)self + 60))
            {
                // Here off is a displacement from the position GetInputNext returns; the way 0 and way 2
                // cases were converted to it above.
                AdvanceInputNext((std.CharBuffer*)self, off);
                // When output is also sought, it is moved by the distance from GetOutputNext to the new
                // input position, so both end on the same char.
                if ((which & 2) != 0)
                {
                    std.CharBuffer* hpPtr = (std.CharBuffer*)self;
                    if (GetOutputNext(hpPtr) != null)
                        AdvanceOutputNext(hpPtr, ((int)GetInputNext(hpPtr) - (int)GetOutputNext(hpPtr)) >> 1);
                }
            }
            else
                off = -1;
        }
        else if ((which & 2) != 0 && GetOutputNext((std.CharBuffer*)self) != null)
        {
            // Output-only seek: relative seeks always fail here, and targets must lie from GetOutputBegin up
            // to the high-water mark.
            if (way == 2)
                off = ((*(int*)((IntPtr)self + 60) - (int)GetOutputNext((std.CharBuffer*)self)) >> 1) + off;
            else if (way == 0)
                off = (((int)GetOutputBegin((std.CharBuffer*)self) - (int)GetOutputNext((std.CharBuffer*)self)) >> 1) + off;
            else
            {
                *(int*)result = -1;
                *(long*)((IntPtr)result + 8) = 0L;
                *(int*)((IntPtr)result + 16) = 0;
                return result;
            }
            // The same bounds rule as the input branch, but against GetOutputBegin. Example: begin
            // 500, next 520, mark 540, way 0 and off 15 give off = -10 + 15 = 5 and a target of
            // 530, which lies inside, so output advances 5 chars.
            char* ptr = (char*)(off * 2 + (int)GetOutputNext((std.CharBuffer*)self));
            if ((uint)GetOutputBegin((std.CharBuffer*)self) <= (uint)ptr && (uint)((int)GetOutputNext((std.CharBuffer*)self) + off * 2) <= (uint)*(int*)((IntPtr)self + 60))
                AdvanceOutputNext((std.CharBuffer*)self, off);
            else
                off = -1;
        }
        else
            off = -1;
        *(int*)result = off;
        *(long*)((IntPtr)result + 8) = 0L;
        *(int*)((IntPtr)result + 16) = 0;
        // The first field carries the final displacement off rather than an absolute position, or
        // -1. Every return path zeroes the long at +8 and the int at +16.
        return result;
    }

    /// <summary>
    /// Returns WideCharToIntType of the current input char. It returns WideCharEof() when there is no input area, or when
    /// nothing is left and no written text can be exposed.
    /// </summary>
    internal static unsafe ushort UnderflowChar(boost.io.StreamBuffer2* self)
    {
        if (GetInputNext((std.CharBuffer*)self) == null)
            return WideCharEof();
        // Normal case: a char remains before GetInputEnd and is returned without moving the input
        // position.
        if ((uint)GetInputNext((std.CharBuffer*)self) < (uint)GetInputEnd((std.CharBuffer*)self))
            return WideCharToIntType(GetInputNext((std.CharBuffer*)self));
        // Bit 1 of the int at +68 gates extending the input area over written text. Without it, or
        // without an output area, an exhausted input area yields WideCharEof even if text has been
        // written.
        if ((*(int*)((IntPtr)self + 68) & 1) != 0 && GetOutputNext((std.CharBuffer*)self) != null)
        {
            char* charPtr1 = GetInputNext((std.CharBuffer*)self);
            char* charPtr2 = GetOutputNext((std.CharBuffer*)self);
            // There is more to expose only if the input position lags either the output position
            // or the high-water mark.
            if (charPtr1 < charPtr2 || (uint)charPtr1 < (uint)*(int*)((IntPtr)self + 60))
            {
                std.CharBuffer* hpPtr1 = (std.CharBuffer*)self;
                std.CharBuffer* hpPtr2 = hpPtr1;
                // The mark must be raised before it is passed to SetInputArea; otherwise the newest written
                // chars would stay out of reach.
                if ((uint)*(int*)((IntPtr)self + 60) < (uint)GetOutputNext(hpPtr1))
                    *(int*)((IntPtr)self + 60) = (int)GetOutputNext(hpPtr2);
                // SetInputArea keeps begin and the current position and moves the end up to the
                // mark. Example: next at 1010 and mark 1030 make 10 more chars readable.
                SetInputArea(hpPtr2, GetInputBegin(hpPtr1), GetInputNext(hpPtr1), *(int*)((IntPtr)self + 60));
                // The same position as before is read, now inside the widened area, so the first
                // newly exposed char comes back.
                return WideCharToIntType(GetInputNext(hpPtr2));
            }
        }

        return WideCharEof();
    }

    /// <summary>
    /// The char array is freed only when the byte at +64 is set. It goes through the allocator at
    /// +72, with a char count running up to GetOutputEnd if output exists, or up to GetInputEnd otherwise.
    /// </summary>
    internal static unsafe void ResetStreamBuffer(boost.io.StreamBuffer2* self)
    {
        if (*(sbyte*)((IntPtr)self + 64) != 0)
        {
            // Example: begin 1000 and GetOutputEnd 1040 give 40 >> 1 = 20 chars passed to
            // DeallocateWideChars.
            char* charPtr = GetOutputNext((std.CharBuffer*)self) == null ? GetInputEnd((std.CharBuffer*)self) : GetOutputEnd((std.CharBuffer*)self);
            DeallocateWideChars((std.CharacterAllocator*)((IntPtr)self + 72), GetInputBegin((std.CharBuffer*)self), (uint)(((int)charPtr - (int)GetInputBegin((std.CharBuffer*)self)) >> 1));
        }

        *(sbyte*)((IntPtr)self + 64) = 0;
        // Both areas, the ownership flag and the mark are cleared whether or not anything was
        // freed, so a second call frees nothing.
        SetInputArea((std.CharBuffer*)self, null, null, 0);
        SetOutputArea((std.CharBuffer*)self, null, null);
        *(int*)((IntPtr)self + 60) = 0;
    }

    /// <summary>
    /// The byte at +24 says whether the locale at +28 is present. ReleaseLocale runs only then, and the flag
    /// is cleared afterwards.
    /// </summary>
    internal static unsafe void ReleaseLocaleHolder(boost.io.detail.FormatState* self)
    {
        boost.LocaleHolder* a1 = (boost.LocaleHolder*)((IntPtr)self + 24);
        if (*(sbyte*)a1 == 0)
            return;
        ReleaseLocale((std.locale*)((IntPtr)a1 + 4));
        *(sbyte*)a1 = 0;
    }

    /// <summary>
    /// Copies the six plain fields from +0 to +20 (the one at +8 is 2 bytes) and then rebuilds the
    /// locale holder at +24. The target flag is cleared and the locale is copy-constructed in
    /// place; ReleaseLocale is not called on any locale the target already held.
    /// </summary>
    internal static unsafe boost.io.detail.FormatState* AssignFormatState(
      boost.io.detail.FormatState* self,
      boost.io.detail.FormatState* source)
    {
        *(int*)self = *(int*)source;
        *(int*)((IntPtr)self + 4) = *(int*)((IntPtr)source + 4);
        *(ushort*)((IntPtr)self + 8) = *(ushort*)((IntPtr)source + 8);
        *(int*)((IntPtr)self + 12) = *(int*)((IntPtr)source + 12);
        *(int*)((IntPtr)self + 16) = *(int*)((IntPtr)source + 16);
        *(int*)((IntPtr)self + 20) = *(int*)((IntPtr)source + 20);
        boost.LocaleHolder* sourceHolder = (boost.LocaleHolder*)((IntPtr)source + 24);
        boost.LocaleHolder* targetHolder = (boost.LocaleHolder*)((IntPtr)self + 24);
        *(sbyte*)targetHolder = 0;
        if (*(byte*)sourceHolder != 0)
        {
            std.locale* locale = (std.locale*)((IntPtr)targetHolder + 4);
            // The null test guards the in-place construction. The flag becomes 1 whenever the
            // source had a locale, even if the construction was skipped.
            if (locale != null)
                CopyConstructLocale(locale, (std.locale*)((IntPtr)sourceHolder + 4));
            *(sbyte*)targetHolder = 1;
        }

        return self;
    }

    /// <summary>
    /// Returns the uint at +8 as the count; nothing is computed.
    /// </summary>
    internal static unsafe uint CountItems(std.ItemContainer* self)
    {
        return *(uint*)((IntPtr)self + 8);
    }

    /// <summary>
    /// Each cursor holds a container tag in its first field and a char address at +4. Unless self's
    /// tag is 4294967292u, a zero tag or a tag differing from _Right's reports an invalid
    /// parameter.
    /// </summary>
    internal static unsafe int SubtractIterators(std.IterCursor* self, std.IterCursor* _Right)
    {
        uint num = *(uint*)self;
        if (num != 4294967292u)
        {
            if (num == 0U || num != *(uint*)_Right)
                _invalid_parameter_noinfo();
        }

        // The byte difference is halved into chars: addresses 1020 and 1000 give 10.
        return (*(int*)((IntPtr)self + 4) - *(int*)((IntPtr)_Right + 4)) >> 1;
    }

    internal static unsafe uint GetItemCount(std.ItemBuffer* self)
    {
        // Example: begin 1000 and end 1300 give 300 / 100 = 3 items; the division truncates.
        return (uint)((*(int*)((IntPtr)self + 16) - *(int*)((IntPtr)self + 12)) / 100);
    }

    internal static unsafe boost.io.detail.MoveOperations* GetItemAt(std.ItemBuffer* self, uint _Pos)
    {
        // A position equal to or above the count reports an invalid parameter.
        if (_Pos >= (uint)((*(int*)((IntPtr)self + 16) - *(int*)((IntPtr)self + 12)) / 100))
            _invalid_parameter_noinfo();
        // Example: _Pos 2 with begin 1000 gives 1200.
        return (boost.io.detail.MoveOperations*)((int)(_Pos * 100U) + *(int*)((IntPtr)self + 12));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TestFlagBit(std.FlagSet* self)
    {
        // The int at +8 is a bit index into the word GetBitReferenceWord returns. Index 3 tests
        // mask 8.
        return ((int)(*GetBitReferenceWord(self)) & (1 << *(int*)((IntPtr)self + 8))) != 0;
    }

    /// <summary>
    /// Builds an iterator whose first field comes from self's first int, whose second is the
    /// pointer at +24 (the +12 sub-object's +12), and whose third is zero. That pointer is first
    /// checked against the one at +28.
    /// </summary>
    internal static unsafe std.ItemRange* BeginIterator(std.ItemContainer* self, std.ItemRange* result)
    {
        uint begin = *(uint*)((IntPtr)self + 12 + 12);
        if (begin > (uint)*(int*)((IntPtr)self + 12 + 16))
            _invalid_parameter_noinfo();
        *(int*)result = 0;
        *(uint*)((IntPtr)result + 4) = begin;
        *(int*)((IntPtr)result + 8) = 0;
        if (self == null)
            _invalid_parameter_noinfo();
        *(int*)result = *(int*)self;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasOptionalValue(boost.optional_detail.OptionalFlag4* self)
    {
        // The flag byte at offset 0 is nonzero when a value is present, the same convention as the
        // other optional holders here.
        return *(sbyte*)self != 0;
    }

    /// <summary>
    /// Pairs self's first int with the pointer at +12, after checking that it does not lie past the
    /// pointer at +16.
    /// </summary>
    internal static unsafe std.UintRange* EndIterator(std.UintBuffer* self, std.UintRange* result)
    {
        uint num = *(uint*)((IntPtr)self + 12);
        *(int*)result = 0;
        if (num > (uint)*(int*)((IntPtr)self + 16))
            _invalid_parameter_noinfo();
        *(int*)result = *(int*)self;
        *(uint*)((IntPtr)result + 4) = num;
        return result;
    }

    internal static unsafe byte GetFlagByte(boost.StreamState* self)
    {
        return *(byte*)((IntPtr)self + 104);
    }

    /// <summary>
    /// Reconciles request bits in the int at +96 with the formatting flags at +72. If value 1 is
    /// set and ios_left is present, value 1 is cleared. If ios_left is absent, value 2 is cleared,
    /// 48 goes into the short at +68, bits 64 and 128 at +72 are cleared and 256 is set.
    /// </summary>
    internal static unsafe void NormalizeStreamFlags(boost.io.detail.MoveOperations* self)
    {
        if ((*(int*)((IntPtr)self + 96) & 1) != 0)
        {
            if ((*(int*)((IntPtr)self + 72) & ios_left) != 0)
                *(int*)((IntPtr)self + 96) = *(int*)((IntPtr)self + 96) & -2;
            else
            {
                *(int*)((IntPtr)self + 96) = *(int*)((IntPtr)self + 96) & -3;
                *(short*)((IntPtr)self + 68) = 48;
                *(int*)((IntPtr)self + 72) = *(int*)((IntPtr)self + 72) & -193 | 256;
            }
        }

        // Value 2 at +96 survives only while flag 32 at +72 is clear. Example: +96 = 3 with
        // neither ios_left nor 32 set ends as 1, because the first block already cleared value 2.
        if ((*(int*)((IntPtr)self + 96) & 2) == 0 || (*(int*)((IntPtr)self + 72) & 32) == 0)
            return;
        *(int*)((IntPtr)self + 96) = *(int*)((IntPtr)self + 96) & -3;
    }

    /// <summary>
    /// Copy-assigns each item in [_First, _Last) onto the destination in ascending order with
    /// CopyFormatItem. With overlapping ranges, this order suits only a destination that starts
    /// before the source.
    /// </summary>
    internal static unsafe boost.io.detail.MoveOperations* CopyItemsForward(
      boost.io.detail.MoveOperations* _First,
      boost.io.detail.MoveOperations* _Last,
      boost.io.detail.MoveOperations* _Dest)
    {
        boost.io.detail.MoveOperations* hmPtr = null;
        // The return value is _Dest plus the whole-item span: 300 bytes and _Dest 5000 give 5300.
        // The / 100 * 100 drops any partial item.
        boost.io.detail.MoveOperations* hmPtr1 = (boost.io.detail.MoveOperations*)(((int)_Last - (int)_First) / 100 * 100 + (int)_Dest);
        boost.io.detail.MoveOperations* hmPtr2 = _First;
        if (hmPtr2 != _Last)
        {
            // hmPtr3 is the fixed byte offset from source to destination, so each target is its
            // source address plus that offset.
            int hmPtr3 = (int)_Dest - (int)_First;
            do
            {
                CopyFormatItem((boost.io.detail.MoveOperations*)(hmPtr3 + (int)hmPtr2), hmPtr2);
                hmPtr = (boost.io.detail.MoveOperations*)((IntPtr)hmPtr2 + 100);
                hmPtr2 = hmPtr;
            }
            while (hmPtr2 != _Last);
        }

        return hmPtr1;
    }

    /// <summary>
    /// _Dest is the end of the destination. Items are copied from last to first, which suits an
    /// overlapping destination that lies after the source. Returns the destination start: _Dest
    /// 6000 with a 300-byte span gives 5700.
    /// </summary>
    internal static unsafe boost.io.detail.MoveOperations* CopyItemsBackward(
      boost.io.detail.MoveOperations* _First,
      boost.io.detail.MoveOperations* _Last,
      boost.io.detail.MoveOperations* _Dest)
    {
        boost.io.detail.MoveOperations* hmPtr = (boost.io.detail.MoveOperations*)((int)_Dest - ((int)_Last - (int)_First) / 100 * 100);
        boost.io.detail.MoveOperations* hmPtr2 = _Last;
        if (_First != _Last)
        {
            int hmPtr3 = (int)_Dest - (int)_Last;
            do
            {
                // The pointer steps back before each copy because _Last is one past the final
                // item.
                boost.io.detail.MoveOperations* hmPtr4 = (boost.io.detail.MoveOperations*)((IntPtr)hmPtr2 - 100);
                hmPtr2 = hmPtr4;
                CopyFormatItem((boost.io.detail.MoveOperations*)(hmPtr3 + (int)hmPtr4), hmPtr4);
            }
            while (hmPtr2 != _First);
        }

        return hmPtr;
    }

    /// <summary>
    /// Uses the same tag check as SubtractIterators, then compares the addresses at +4 as unsigned
    /// values.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLessThan(std.IterCursor* self, std.IterCursor* _Right)
    {
        uint num = *(uint*)self;
        if (num != 4294967292u)
        {
            if (num == 0U || num != *(uint*)_Right)
                _invalid_parameter_noinfo();
        }

        return *(uint*)((IntPtr)self + 4) < *(uint*)((IntPtr)_Right + 4);
    }

    /// <summary>
    /// Builds the same iterator as BeginIterator, then moves it forward with AdvanceBitIterator by
    /// the count at +8 when that count is above zero.
    /// </summary>
    internal static unsafe std.ItemRange* CloneItemRange(std.ItemContainer* self, std.ItemRange* result)
    {
        uint* numPtr = (uint*)(*(int*)((IntPtr)self + 12 + 12));
        if ((uint)numPtr > (uint)*(int*)((IntPtr)self + 12 + 16))
            _invalid_parameter_noinfo();
        *(int*)result = 0;
        *(int*)((IntPtr)result + 4) = (int)numPtr;
        *(int*)((IntPtr)result + 8) = 0;
        if (self == null)
            _invalid_parameter_noinfo();
        *(int*)result = *(int*)self;
        uint num = *(uint*)((IntPtr)self + 8);
        if (0U < num)
            AdvanceBitIterator((std.CharRange*)result, (int)num);
        return result;
    }

    /// <summary>
    /// Pairs self's first int with the pointer at +16, after checking that the pointer at +12 does
    /// not exceed it.
    /// </summary>
    internal static unsafe std.UintRange* GetLimitIterator(std.UintBuffer* self, std.UintRange* result)
    {
        uint* numPtr = (uint*)(*(int*)((IntPtr)self + 16));
        *(int*)result = 0;
        if (*(uint*)((IntPtr)self + 12) > (uint)numPtr)
            _invalid_parameter_noinfo();
        *(int*)result = *(int*)self;
        *(int*)((IntPtr)result + 4) = (int)numPtr;
        return result;
    }

    /// <summary>
    /// Stores *_Val into _Count consecutive uints starting at _Ptr. A zero count writes nothing and
    /// returns _Ptr.
    /// </summary>
    internal static unsafe uint* FillUintRange(std.UintBuffer* self, uint* _Ptr, uint _Count, uint* _Val)
    {
        uint num = _Count;
        uint* numPtr = _Ptr;
        if (0U < _Count)
        {
            do
            {
                *(int*)numPtr = *(int*)_Val;
                --num;
                numPtr = (uint*)((IntPtr)numPtr + 4);
            }
            while (num > 0U);
        }

        // The return value is the address just past the filled range: _Count 3 and _Ptr 800 give
        // 812.
        return (uint*)((int)(_Count * 4U) + (int)_Ptr);
    }

    /// <summary>
    /// Sets up a 100-byte item: first field -1, +92 from MaxStreamSize, +96 cleared, both wide
    /// strings emptied, and the state block at +60 given 0, 6, fill, 513 and two zeros. The locale
    /// holder at +84 is not written here.
    /// </summary>
    internal static unsafe void InitializeFormatItem(
      boost.io.detail.MoveOperations* self,
      [MarshalAs(UnmanagedType.U2)] char fill)
    {
        *(int*)self = -1;
        *(int*)((IntPtr)self + 92) = MaxStreamSize();
        *(int*)((IntPtr)self + 96) = 0;
        // Resizing to 0 empties each string; WritePaddedText uses the same call to clear its
        // result.
        ResizeWideString((std.NativeWideString*)((IntPtr)self + 4), 0U);
        ResizeWideString((std.NativeWideString*)((IntPtr)self + 32), 0U);
        *(int*)((IntPtr)self + 60) = 0;
        *(int*)((IntPtr)self + 60 + 4) = 6;
        *(char*)((IntPtr)self + 60 + 8) = fill;
        *(int*)((IntPtr)self + 60 + 12) = 513;
        *(int*)((IntPtr)self + 60 + 20) = 0;
        *(int*)((IntPtr)self + 60 + 16) = 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsCharClass(
      std.CharFacet* fac,
      [MarshalAs(UnmanagedType.U2)] char c)
    {
        // Forwards c to CharHasClass with the fixed mask 4.
        return CharHasClass(fac, 4, c);
    }

    internal static unsafe sbyte NarrowChar(
      std.CharFacet* fac,
      [MarshalAs(UnmanagedType.U2)] char c,
      sbyte deflt)
    {
        // Forwards all three arguments unchanged to NarrowWideChar.
        return NarrowWideChar(fac, c, deflt);
    }

    internal static unsafe std.locale* GetOptionalLocale(boost.LocaleHolder* opt)
    {
        // Returns the locale stored 4 bytes past the flag, or null when the flag byte is zero, so
        // the result must be tested before use.
        return *(sbyte*)opt == 0 ? (std.locale*)null : (std.locale*)((IntPtr)opt + 4);
    }

    /// <summary>
    /// Moves the uints in [_First, _Last) to _Ptr with memmove_s, which allows overlap, and returns
    /// the destination end. Example: 3 uints are 12 bytes, so _Ptr 400 returns 412. self is unused.
    /// </summary>
    internal static unsafe uint* MoveUintRangeForward(
      std.UintBuffer* self,
      uint* _First,
      uint* _Last,
      uint* _Ptr)
    {
        uint num = (uint)(((int)_Last - (int)_First) >> 2);
        int byteCount = (int)num * 4;
        uint* end = (uint*)(byteCount + (int)_Ptr);
        if (num > 0U)
            memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
        return end;
    }

    internal static unsafe uint* MoveUintRangeBackward(uint* _First, uint* _Last, uint* _Dest)
    {
        int num = ((int)_Last - (int)_First) >> 2;
        int byteCount = num * 4;
        // _Dest is the end, so the block lands just before it: 12 bytes with _Dest 900 start at
        // 888, which is also returned.
        uint* destination = (uint*)((int)_Dest - byteCount);
        if (num > 0)
            memmove_s(destination, (uint)byteCount, _First, (uint)byteCount);
        return destination;
    }

    /// <summary>
    /// A field-by-field copy that mirrors AssignFormatState, except that the locale holder at +84
    /// goes through AssignOptionalLocale.
    /// </summary>
    internal static unsafe boost.io.detail.MoveOperations* CopyFormatItem(
      boost.io.detail.MoveOperations* self,
      boost.io.detail.MoveOperations* source)
    {
        *(int*)self = *(int*)source;
        // The strings at +4 and +32 are assigned with CopyAssignWideString rather than copied as
        // raw bytes.
        CopyAssignWideString((std.NativeWideString*)((IntPtr)self + 4), (std.NativeWideString*)((IntPtr)source + 4));
        CopyAssignWideString((std.NativeWideString*)((IntPtr)self + 32), (std.NativeWideString*)((IntPtr)source + 32));
        boost.io.detail.FormatState* sourceState = (boost.io.detail.FormatState*)((IntPtr)source + 60);
        boost.io.detail.FormatState* targetState = (boost.io.detail.FormatState*)((IntPtr)self + 60);
        *(int*)targetState = *(int*)sourceState;
        *(int*)((IntPtr)targetState + 4) = *(int*)((IntPtr)sourceState + 4);
        *(ushort*)((IntPtr)targetState + 8) = *(ushort*)((IntPtr)sourceState + 8);
        *(int*)((IntPtr)targetState + 12) = *(int*)((IntPtr)sourceState + 12);
        *(int*)((IntPtr)targetState + 16) = *(int*)((IntPtr)sourceState + 16);
        *(int*)((IntPtr)targetState + 20) = *(int*)((IntPtr)sourceState + 20);
        AssignOptionalLocale((boost.optional_detail.OptionalFlag4*)((IntPtr)targetState + 24), (boost.LocaleHolder*)((IntPtr)sourceState + 24));
        *(int*)((IntPtr)self + 92) = *(int*)((IntPtr)source + 92);
        *(int*)((IntPtr)self + 96) = *(int*)((IntPtr)source + 96);
        return self;
    }

    /// <summary>
    /// Forwards self, cast, to ReleaseStateBufferPointer.
    /// </summary>
    internal static unsafe void DisposeStateBuffer(boost.ic* self)
    {
        ReleaseStateBufferPointer((boost.ie*)self);
    }

    /// <summary>
    /// A null _Ptr builds nothing. If CopyConstructFormatItem throws, flag stays false, and the finally block passes
    /// the slot to the two-argument delete before the exception moves on.
    /// </summary>
    internal static unsafe void ConstructItemAt(std.MoveAssignTag* self, boost.io.detail.MoveOperations* _Ptr, boost.io.detail.MoveOperations* _Val)
    {
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
            }
            else
            {
                // The item is built in place at _Ptr from _Val; no memory is allocated here.
                CopyConstructFormatItem(_Ptr, _Val);
                flag = true;
            }
        }
        finally
        {
            if (!flag)
                delete(_Ptr, _Ptr);
        }
    }

    internal static unsafe uint GetBufferLength(boost.io.StreamBuffer2* self)
    {
        // Counts chars written so far from GetOutputBegin to GetOutputNext, halved: 30 bytes give
        // 15. The high-water mark is not used.
        return (uint)(((int)GetOutputNext((std.CharBuffer*)self) - (int)GetOutputBegin((std.CharBuffer*)self)) >> 1);
    }

    internal static unsafe uint* SelectSmallerValue(uint* _Left, uint* _Right)
    {
        // Equal values return _Left, so ties keep the first argument.
        return *_Right < *_Left ? _Right : _Left;
    }

    /// <summary>
    /// Rebuilds res as size chars from beg, optionally preceded by prefix_space, and padded with
    /// fill_char out to width w.
    /// </summary>
    internal static unsafe void WritePaddedText(
      std.NativeWideString* res,
      char* beg,
      uint size,
      int w,
      [MarshalAs(UnmanagedType.U2)] char fill_char,
      int f,
      [MarshalAs(UnmanagedType.U2)] char prefix_space,
      [MarshalAs(UnmanagedType.U1)] bool center)
    {
        ResizeWideString(res, 0U);
        // Padding needs a positive w above size. The prefix is not counted in this test, so size
        // 5, w 6 and a prefix give no padding and 6 chars in total.
        if (w > 0 && (uint)w > size)
        {
            int num = (prefix_space == 0 ? 0 : 1) + (int)size;
            // i is the pad count: w 10, size 5 and a prefix give 10 - 6 = 4.
            int i = w - num;
            int after = 0;
            ReserveWideString(res, (uint)w);
            if (center)
            {
                // Centering puts the smaller half after the text: 5 pads give 3 before and 2
                // after.
                after = i / 2;
                i -= after;
            }
            else if ((f & ios_left) != 0)
            {
                // The left flag in f moves all padding after the text. Without it, and without
                // centering, all padding goes before.
                after = i;
                i = 0;
            }
            if (i != 0)
                AppendWideChars(res, (uint)i, fill_char);
            if (prefix_space != 0)
                AppendWideChars(res, 1U, prefix_space);
            if (size != 0U)
                AppendWideChars(res, beg, size);
            if (after == 0)
                return;
            AppendWideChars(res, (uint)after, fill_char);
        }
        else
        {
            // No padding applies, so room is reserved only for the prefix and the text.
            ReserveWideString(res, (uint)((prefix_space == 0 ? 0 : 1) + (int)size));
            if (prefix_space != 0)
                AppendWideChars(res, 1U, prefix_space);
            if (size == 0U)
                return;
            AppendWideChars(res, beg, size);
        }
    }

    internal static unsafe void ResetCounter(boost.detail.ii* self)
    {
    }

    internal static unsafe void ReleaseSharedCount(
      boost.detail.shared_count* self,
      boost.detail.sp_any_pointer first,
      boost.detail.sp_any_pointer second)
    {
    }

    /// <summary>
    /// Runs DestroyStdException on self viewed as its base; nothing is thrown here.
    /// </summary>
    internal static unsafe void ThrowTooManyArgs(boost.io.too_many_args* self)
    {
        DestroyStdException((std.exception*)self);
    }

    /// <summary>
    /// Uses the same tag check as SubtractIterators, then compares only the addresses at +4.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualPosition(std.IterCursor* self, std.IterCursor* _Right)
    {
        uint num = *(uint*)self;
        if (num != 4294967292u)
        {
            if (num == 0U || num != *(uint*)_Right)
                _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) == *(int*)((IntPtr)_Right + 4);
    }

    /// <summary>
    /// Uses the same tag check as SubtractIterators, then reports whether the addresses at +4
    /// differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualPosition(std.IterCursor* self, std.IterCursor* _Right)
    {
        uint num = *(uint*)self;
        if (num != 4294967292u)
        {
            if (num == 0U || num != *(uint*)_Right)
                _invalid_parameter_noinfo();
        }

        return *(int*)((IntPtr)self + 4) != *(int*)((IntPtr)_Right + 4);
    }

    /// <summary>
    /// Runs DestroyStdException on self, as ThrowTooManyArgs does.
    /// </summary>
    internal static unsafe void ThrowTooFewArgs(boost.io.too_few_args* self)
    {
        DestroyStdException((std.exception*)self);
    }

    /// <summary>
    /// Runs DestroyStdException on self, as ThrowTooManyArgs does.
    /// </summary>
    internal static unsafe void ThrowBadFormatString(boost.io.bad_format_string* self)
    {
        DestroyStdException((std.exception*)self);
    }

    /// <summary>
    /// Runs DestroyStdException on self, as ThrowTooManyArgs does.
    /// </summary>
    internal static unsafe void ThrowFormatError(boost.io.format_error* self)
    {
        DestroyStdException((std.exception*)self);
    }

    internal static unsafe void ReleaseFacet(std.locale.facet* self)
    {
        DestroyLocaleFacet(self);
    }

    /// <summary>
    /// Releases the 8-byte item as a shared pointer, the same call ReleaseHandleVector makes for
    /// each element.
    /// </summary>
    internal static unsafe void DisposeHandle(KkItem* self)
    {
        ReleaseSharedPointer((boost.ObjectBase*)self);
    }

    /// <summary>
    /// The first field holds a GCHandle stored as an int; it is freed and then zeroed, so the slot
    /// must hold an allocated handle when this runs.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeGCHandle(kn* self)
    {
        ((GCHandle)new IntPtr(*(int*)self)).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, as FreeGCHandle does.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeHandleReference(ko* self)
    {
        ((GCHandle)new IntPtr(*(int*)self)).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Clears the flag byte at offset 0; no payload is destroyed.
    /// </summary>
    internal static unsafe void ClearBoolFlag(boost.NativeOptionalIndex* self)
    {
        if (*(sbyte*)self == 0)
            return;
        *(sbyte*)self = 0;
    }

    /// <summary>
    /// Deletes the block addressed by the first field; the field is not cleared.
    /// </summary>
    internal static unsafe void ReleaseHandleStorage(std.HandleStorage* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Deletes the block addressed by the first field; the field is not cleared.
    /// </summary>
    internal static unsafe void ReleaseIndexStorage(std.IndexStorage* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Deletes the block addressed by the first field; the field is not cleared.
    /// </summary>
    internal static unsafe void ReleaseSlotStorage(std.SlotStorage* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Deletes the block addressed by the first field; the field is not cleared.
    /// </summary>
    internal static unsafe void ReleaseTableStorage(std.TableStorage* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// Same teardown as ReleaseFormatItems, but with 8-byte items passed to ReleaseSharedPointer.
    /// </summary>
    internal static unsafe void ReleaseHandleVector(std.PrefixImageVector* self)
    {
        KkItem* kkPtr1 = null;
        uint result = (uint)(*(int*)((IntPtr)self + 12));
        if (result != 0U)
        {
            KkItem* kkPtr2 = (KkItem*)(*(int*)((IntPtr)self + 16));
            KkItem* kkPtr3 = (KkItem*)result;
            if (kkPtr3 != kkPtr2)
            {
                do
                {
                    ReleaseSharedPointer((boost.ObjectBase*)kkPtr3);
                    kkPtr1 = (KkItem*)((IntPtr)kkPtr3 + 8);
                    kkPtr3 = kkPtr1;
                }
                while (kkPtr3 != kkPtr2);
            }

            delete((void*)result);
        }

        *(int*)((IntPtr)self + 12) = 0;
        *(int*)((IntPtr)self + 16) = 0;
        *(int*)((IntPtr)self + 20) = 0;
    }

    /// <summary>
    /// Same teardown, with 140-byte vertices passed to DestroyTitlePositionVertex.
    /// </summary>
    internal static unsafe void ReleaseTitleVertexVector(std.NativePositionVector* self)
    {
        TreeTabPageTitlePositionVertex* pageTitlePositionVertexPtr1 = null;
        uint result = (uint)(*(int*)((IntPtr)self + 12));
        if (result != 0U)
        {
            TreeTabPageTitlePositionVertex* pageTitlePositionVertexPtr2 = (TreeTabPageTitlePositionVertex*)(*(int*)((IntPtr)self + 16));
            TreeTabPageTitlePositionVertex* pageTitlePositionVertexPtr3 = (TreeTabPageTitlePositionVertex*)result;
            if (pageTitlePositionVertexPtr3 != pageTitlePositionVertexPtr2)
            {
                do
                {
                    DestroyTitlePositionVertex(pageTitlePositionVertexPtr3);
                    pageTitlePositionVertexPtr1 = (TreeTabPageTitlePositionVertex*)((IntPtr)pageTitlePositionVertexPtr3 + 140);
                    pageTitlePositionVertexPtr3 = pageTitlePositionVertexPtr1;
                }
                while (pageTitlePositionVertexPtr3 != pageTitlePositionVertexPtr2);
            }

            delete((void*)result);
        }

        *(int*)((IntPtr)self + 12) = 0;
        *(int*)((IntPtr)self + 16) = 0;
        *(int*)((IntPtr)self + 20) = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeHandleSlot(ku* self)
    {
        ((GCHandle)new IntPtr(*(int*)self)).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Uses the same vector layout as ReleaseFormatItems, and the three fields are zeroed even when
    /// no block existed.
    /// </summary>
    internal static unsafe void ReleaseAllocatedBuffer(std.NativeTitleVector* self)
    {
        uint num = (uint)(*(int*)((IntPtr)self + 12));
        if (num != 0U)
        {
            std._Nonscalar_ptr_iterator_tag forData = default(std._Nonscalar_ptr_iterator_tag);
            // DestroyTitleInfos tears down the whole range, using the allocator at +8, before the block is
            // freed.
            DestroyTitleInfos((TreeTabPageTitleInfo*)num, (TreeTabPageTitleInfo*)(*(int*)((IntPtr)self + 16)), (std.TitleInfoAllocator*)((IntPtr)self + 8), forData);
            delete((void*)num);
        }

        *(int*)((IntPtr)self + 12) = 0;
        *(int*)((IntPtr)self + 16) = 0;
        *(int*)((IntPtr)self + 20) = 0;
    }

    /// <summary>
    /// Each 4-byte slot holds a GCHandle that is freed and zeroed before the block is deleted.
    /// Example: begin 2000 and end 2012 free three handles.
    /// </summary>
    internal static unsafe void ReleaseGCHandleVector(std.NativePageVector* self)
    {
        NativePageSlot* kzPtr1 = null;
        uint result = (uint)(*(int*)((IntPtr)self + 12));
        if (result != 0U)
        {
            NativePageSlot* kzPtr2 = (NativePageSlot*)(*(int*)((IntPtr)self + 16));
            NativePageSlot* kzPtr3 = (NativePageSlot*)result;
            if (kzPtr3 != kzPtr2)
            {
                do
                {
                    ((GCHandle)new IntPtr(*(int*)kzPtr3)).Free();
                    *(int*)kzPtr3 = 0;
                    kzPtr1 = (NativePageSlot*)((IntPtr)kzPtr3 + 4);
                    kzPtr3 = kzPtr1;
                }
                while (kzPtr3 != kzPtr2);
            }

            delete((void*)result);
        }

        *(int*)((IntPtr)self + 12) = 0;
        *(int*)((IntPtr)self + 16) = 0;
        *(int*)((IntPtr)self + 20) = 0;
    }

    /// <summary>
    /// Releases each 8-byte shared pointer in [_First, _Last) without freeing storage; equal
    /// pointers return at once.
    /// </summary>
    internal static unsafe void DestroyHandleRange(
      std.PrefixImageVector* self,
      KkItem* _First,
      KkItem* _Last)
    {
        KkItem* kkPtr = _First;
        if (kkPtr == _Last)
            return;
        do
        {
            ReleaseSharedPointer((boost.ObjectBase*)kkPtr);
            kkPtr = (KkItem*)((IntPtr)kkPtr + 8);
        }
        while (kkPtr != _Last);
    }

    /// <summary>
    /// Frees _Ptr; self and count are never read.
    /// </summary>
    internal static unsafe void DeallocateHandleBlock(
      std.HandleAllocator* self,
      KkItem* _Ptr,
      uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Destroys each 140-byte vertex in [_First, _Last) without freeing storage; equal pointers
    /// return at once.
    /// </summary>
    internal static unsafe void DestroyVertexRange(
      std.NativePositionVector* self,
      TreeTabPageTitlePositionVertex* _First,
      TreeTabPageTitlePositionVertex* _Last)
    {
        TreeTabPageTitlePositionVertex* pageTitlePositionVertexPtr = _First;
        if (pageTitlePositionVertexPtr == _Last)
            return;
        do
        {
            DestroyTitlePositionVertex(pageTitlePositionVertexPtr);
            pageTitlePositionVertexPtr = (TreeTabPageTitlePositionVertex*)((IntPtr)pageTitlePositionVertexPtr + 140);
        }
        while (pageTitlePositionVertexPtr != _Last);
    }

    /// <summary>
    /// Frees _Ptr; self and count are never read.
    /// </summary>
    internal static unsafe void DeallocateVertexBlock(
      std.TitleVertexAllocator* self,
      TreeTabPageTitlePositionVertex* _Ptr,
      uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Hands the range to DestroyTitleInfos with the allocator at +8 of the vector and a default
    /// tag, as ReleaseAllocatedBuffer does.
    /// </summary>
    internal static unsafe void DestroyTitleInfoRange(
      std.NativeTitleVector* self,
      TreeTabPageTitleInfo* _First,
      TreeTabPageTitleInfo* _Last)
    {
        std._Nonscalar_ptr_iterator_tag forData = default(std._Nonscalar_ptr_iterator_tag);
        DestroyTitleInfos(_First, _Last, (std.TitleInfoAllocator*)((IntPtr)self + 8), forData);
    }

    /// <summary>
    /// Frees _Ptr; self and count are never read.
    /// </summary>
    internal static unsafe void DeallocateTitleInfoBlock(
      std.TitleInfoAllocator* self,
      TreeTabPageTitleInfo* _Ptr,
      uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Frees and zeroes the GCHandle in each 4-byte slot from _First up to _Last; storage stays
    /// allocated.
    /// </summary>
    internal static unsafe void FreeGCHandleRange(std.NativePageVector* self, NativePageSlot* _First, NativePageSlot* _Last)
    {
        NativePageSlot* kzPtr = _First;
        if (kzPtr == _Last)
            return;
        do
        {
            ((GCHandle)new IntPtr(*(int*)kzPtr)).Free();
            *(int*)kzPtr = 0;
            kzPtr = (NativePageSlot*)((IntPtr)kzPtr + 4);
        }
        while (kzPtr != _Last);
    }

    /// <summary>
    /// Frees _Ptr; self and count are never read.
    /// </summary>
    internal static unsafe void DeallocateGCHandleBlock(std.GCHandleAllocator* self, NativePageSlot* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Frees the handle in the one slot at _Ptr and zeroes it; self is unused.
    /// </summary>
    internal static unsafe void FreeGCHandleAt(std.GCHandleAllocator* self, NativePageSlot* _Ptr)
    {
        ((GCHandle)new IntPtr(*(int*)_Ptr)).Free();
        *(int*)_Ptr = 0;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot, as FreeGCHandle does.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeGCHandleSlotValue(NativePageSlot* self)
    {
        ((GCHandle)new IntPtr(*(int*)self)).Free();
        *(int*)self = 0;
    }

    /// <summary>
    /// Reads the 64-bit value at x and inserts it into os through StreamInsertNumber.
    /// </summary>
    internal static unsafe void WriteInt64(std.OutStream* os, long* x)
    {
        StreamInsertNumber(os, *x);
    }

    /// <summary>
    /// self reads as empty until ConstructFileListFrom has copied the path. The flag is set only after that, so a
    /// throwing copy leaves self empty.
    /// </summary>
    internal static unsafe boost.OptionalRelativePath* CopyOptionalPath(
      boost.OptionalRelativePath* self,
      boost.OptionalRelativePath* rhs)
    {
        *(sbyte*)self = 0;
        // An empty rhs leaves self empty and copies nothing.
        if (*(byte*)rhs != 0)
        {
            void* storage = (void*)((IntPtr)self + 4);
            RelativePath* path = (RelativePath*)storage;
            bool constructed = false;
            try
            {
                if (storage == null)
                {
                    constructed = true;
                }
                else
                {
                    // The payload at rhs + 4 is copied into self + 4.
                    ConstructFileListFrom((std.FileList*)storage, (std.FileList*)((IntPtr)rhs + 4));
                    constructed = true;
                }
            }
            finally
            {
                if (!constructed)
                    delete(path, storage);
            }

            *(sbyte*)self = 1;
        }

        return self;
    }

    /// <summary>
    /// The shared pointer at +4 is released and the flag cleared only when a value is present, so a
    /// repeat call does nothing.
    /// </summary>
    internal static unsafe void ResetOptionalBuffer(boost.OptionalBuffer* self)
    {
        if (*(sbyte*)self == 0)
            return;
        ReleaseOptionalSharedPointer((boost.PointerElement*)((IntPtr)self + 4));
        *(sbyte*)self = 0;
    }

    /// <summary>
    /// Returns the pointer held in self's first field; nothing is copied.
    /// </summary>
    internal static unsafe PresentationParameters* GetPresentationParameters(boost.RangePointer* self)
    {
        return (PresentationParameters*)(*(int*)self);
    }

    /// <summary>
    /// Forwards to ConstructOptionalPath with self viewed as its optional base, then returns self.
    /// </summary>
    internal static unsafe boost.BoostNativeObject* InitializeFromAbsolutePath(boost.BoostNativeObject* self, AbsolutePath* val)
    {
        ConstructOptionalPath((boost.optional_detail.OptionalAbsolutePathBase*)self, val);
        return self;
    }

    /// <summary>
    /// The flag is cleared first, so a throwing CopyConstructOptionalPath leaves self empty.
    /// </summary>
    internal static unsafe boost.BoostNativeObject* CopyOptionalAbsolutePath(
      boost.BoostNativeObject* self,
      boost.BoostNativeObject* rhs)
    {
        *(sbyte*)self = 0;
        // The payload sits 4 bytes past rhs's flag byte.
        if (*(byte*)rhs != 0)
            CopyConstructOptionalPath((boost.optional_detail.OptionalAbsolutePathBase*)self, (AbsolutePath*)((IntPtr)rhs + 4));
        return self;
    }

    /// <summary>
    /// Destroys the path at +4 only if the flag byte is set, then clears the flag, so a repeat call
    /// does nothing.
    /// </summary>
    internal static unsafe void ResetAbsolutePath(boost.BoostNativeObject* self)
    {
        if (*(sbyte*)self == 0)
            return;
        DestroyAbsolutePath((AbsolutePath*)((IntPtr)self + 4));
        *(sbyte*)self = 0;
    }

    /// <summary>
    /// Destroys the parameters at +4 with DestroyViewParameters only if the flag byte is set, then
    /// clears the flag.
    /// </summary>
    internal static unsafe void ResetPresentationSettings(boost.OptionalPresentationParameters* self)
    {
        if (*(sbyte*)self == 0)
            return;
        DestroyViewParameters((PresentationParameters*)((IntPtr)self + 4));
        *(sbyte*)self = 0;
    }

    /// <summary>
    /// Deletes the block addressed by the first field; the field is not cleared.
    /// </summary>
    internal static unsafe void ReleaseMarkerBuffer(std.MarkerBuffer* self)
    {
        delete((void*)(*(int*)self));
    }

    /// <summary>
    /// True when the first 4-byte field is zero; the rest of the 8-byte item is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNullHandle(KkItem* self)
    {
        return *(int*)self == 0;
    }
}
