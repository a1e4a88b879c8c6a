/*
 * Helpers that work on native-layout objects by reading and writing fixed byte offsets, plus a few
 * managed helpers for the cursor and the registry. WritePadded builds a padded narrow string from
 * a width, a fill char, an optional prefix char and an alignment flag. The char-sorting pieces
 * work on raw char ranges: median-of-three selection, a three-way partition, heap building and
 * sifting, insertion sort and a lower-bound binary search. AssignSmallStringFromRange fills a
 * small buffer and hands it to IntroSortChars. Sequence types keep an owner word at offset 0 and
 * first and last pointers at offsets 12 and 16. The cursor-clone helpers check that first does not
 * pass last before they copy the owner and a position into a new cursor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

internal partial class Module1
{
    internal static unsafe void WritePadded(std.NarrowStdString* res, sbyte* beg, uint size, int w, sbyte fill_char, int f, sbyte prefix_space, [MarshalAs(UnmanagedType.U1)] bool center)
    {
        // The result is emptied first, so it holds only this call's output even if it held text
        // before.
        ResizeNarrowString(res, 0u);
        int prefixLength = prefix_space != 0 ? 1 : 0;
        // Padding is added only when the width is positive and larger than the text; checking w >
        // 0 first makes the uint cast safe. The prefix is not part of this test, so with w = size
        // + 1 and a prefix, the padding works out to zero.
        if (w > 0 && (uint)w > size)
        {
            // This is never negative here, because w is at least size + 1. For example, w = 10,
            // size = 4 and a prefix space give padding 5.
            int padding = w - prefixLength - (int)size;
            int after = 0;
            int before = 0;
            ReserveNarrowString(res, (uint)w);
            // When centred, an odd padding puts the extra fill char before the text: padding 5
            // gives before 3 and after 2.
            if (center)
            {
                after = padding / 2;
                before = padding - after;
            }
            else if ((f & 64) != 0)
            {
                // left aligned: all padding goes after the text
                after = padding;
            }
            else
            {
                // The default, with neither centring nor flag bit 64, is right alignment, so all
                // padding goes before the text.
                before = padding;
            }

            // The order is leading fill, prefix, text, trailing fill, so the prefix always sits
            // right next to the text and not out at the edge of the padding.
            if (before != 0)
            {
                AppendNarrowChars(res, (uint)before, fill_char);
            }
            if (prefix_space != 0)
            {
                AppendNarrowChars(res, 1u, prefix_space);
            }
            if (size != 0u)
            {
                AppendNarrowChars(res, beg, size);
            }
            if (after != 0)
            {
                AppendNarrowChars(res, (uint)after, fill_char);
            }
        }
        else
        {
            // With no width, or a width not larger than the text, only the prefix and the text are
            // written, and the text is never cut to fit.
            ReserveNarrowString(res, (uint)prefixLength + size);
            if (prefix_space != 0)
            {
                AppendNarrowChars(res, 1u, prefix_space);
            }
            if (size != 0u)
            {
                AppendNarrowChars(res, beg, size);
            }
        }
    }

    internal static unsafe void WriteIntFromPointer(std.OutStream* os, uint* x)
    {
        StreamInsertNumber(os, *x);
    }

    internal static unsafe void NoOpAdvance(boost.detail.DetailAdvancer* advancer)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSentryOk(std.OutputStream.sentry* sentry)
    {
        // The byte at offset 4 of the sentry is its ok flag; any nonzero value counts as ok.
        return *((byte*)sentry + 4) != 0;
    }

    // true when the two positions differ
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreIterEqualChecked(std.ByteIterator* left, std.ByteIterator* _Right)
    {
        // The first word is the owner of the iterator. Unless it is -4, both iterators must have
        // the same nonzero owner, or the invalid-parameter handler runs before the comparison.
        int owner = *(int*)left;
        if (owner != -4 && (owner == 0 || owner != *(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        // The positions are the words at offset 4.
        return *(int*)((byte*)left + 4) != *(int*)((byte*)_Right + 4);
    }

    internal static unsafe int CompareIterChecked(std.ByteIterator* left, std.ByteIterator* _Right)
    {
        int owner = *(int*)left;
        if (owner != -4 && (owner == 0 || owner != *(int*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        // The result is the difference of the raw position words: it is negative when left comes
        // before right and zero when they match.
        return *(int*)((byte*)left + 4) - *(int*)((byte*)_Right + 4);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsVectorEmpty(std.VectorBase* vector)
    {
        // The span between the words at offsets 12 and 16 is divided by the element size of 28
        // bytes. A span of 56 bytes gives 2 elements, so the result is false; a span under 28
        // bytes counts as empty.
        return (*(int*)((byte*)vector + 16) - *(int*)((byte*)vector + 12)) / 28 == 0;
    }

    internal static unsafe void ReleaseSmallBuffer(boost.algorithm.detail.SmallString* buffer)
    {
        // Offset 16 holds the char count. Up to 8 chars are stored inline in the object itself, so
        // only a larger count means the first word is a heap block that has to be freed.
        if ((uint)*(int*)((byte*)buffer + 16) > 8u)
        {
            uint heap = (uint)*(int*)buffer;
            if (heap != 0u)
            {
                DeleteHeapBlock(heap);
            }
        }
    }

    internal static unsafe void FreeArrayHolder(std.ArrayHolder* holder)
    {
        delete(*(uint*)holder);
    }

    internal static unsafe void ResetStringStorage(std.StringStorage* storage)
    {
        // Offsets 12, 16 and 20 hold the first, last and end pointers of the storage, and the
        // allocator is at offset 8.
        void* first = (void*)*(uint*)((byte*)storage + 12);
        if (first != null)
        {
            // First the elements in [first, last) are destroyed through the allocator, and then
            // the block is freed. This happens only when a block exists.
            DestroyBoostFunctionRange((boost.ElementPtr*)first, (boost.ElementPtr*)*(uint*)((byte*)storage + 16), (std.Allocator*)((byte*)storage + 8), default(std._Nonscalar_ptr_iterator_tag));
            delete(*(uint*)((byte*)storage + 12));
        }
        *(int*)((byte*)storage + 12) = 0;
        *(int*)((byte*)storage + 16) = 0;
        *(int*)((byte*)storage + 20) = 0;
    }

    internal static unsafe void FreeBufferHolder(std.BufferHolder* holder)
    {
        delete(*(uint*)holder);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool FitsInlineBuffer(uint size)
    {
        // This is the same limit of 8 chars that the small-buffer helpers use to choose inline or
        // heap storage.
        return size <= 8u;
    }

    internal static unsafe void DestroyStringRange(std.StringStorage* storage, boost.ElementPtr* _First, boost.ElementPtr* _Last)
    {
        DestroyBoostFunctionRange(_First, _Last, (std.Allocator*)((byte*)storage + 8), default(std._Nonscalar_ptr_iterator_tag));
    }

    internal static unsafe void DeallocateElements(std.Allocator* allocator, boost.ElementPtr* _Ptr, uint count)
    {
        // The count is ignored, because the whole block is freed at once.
        delete(_Ptr);
    }

    internal static unsafe void ReleaseInlineBuffer(boost.algorithm.detail.FunctionBuffer* buffer)
    {
        // This follows the same rule as ReleaseSmallBuffer: a count above 8 means the first word
        // points to a heap block.
        if ((uint)*(int*)((byte*)buffer + 16) > 8u)
        {
            uint heap = (uint)*(int*)buffer;
            if (heap != 0u)
            {
                DeleteHeapBlock(heap);
            }
        }
    }

    internal static unsafe boost.algorithm.detail.SmallString* AssignSmallStringFromRange(boost.algorithm.detail.SmallString* target, boost.RangeSource* Range)
    {
        *(int*)((byte*)target + 16) = 0;
        *(uint*)target = 0u;
        // The count is in chars: the end pointer at offset 4 of the range minus the begin pointer
        // at offset 0.
        int count = (int)((char*)*(uint*)((byte*)Range + 4) - (char*)*(uint*)Range);
        *(int*)((byte*)target + 16) = count;

        char* buffer;
        // Up to 8 chars (16 bytes) fit in the target's own bytes, ahead of the count at offset 16.
        // This inline space overlaps the pointer word that was zeroed above.
        if ((uint)count <= 8u)
        {
            buffer = (char*)target;
        }
        else
        {
            // Each char takes 2 bytes; a count too large to double becomes uint.MaxValue. For
            // example, 12 chars ask for a 24-byte block.
            uint byteCount = (uint)count <= 2147483647u ? (uint)count << 1 : uint.MaxValue;
            void* allocated = NewHeapBlock(byteCount);
            *(uint*)target = (uint)allocated;
            buffer = (char*)allocated;
        }

        char* source = (char*)*(uint*)Range;
        int length = (int)((char*)*(uint*)((byte*)Range + 4) - source);
        if (length > 0)
        {
            uint copyBytes = (uint)(length * 2);
            memmove_s(buffer, copyBytes, source, copyBytes);
        }

        // The end is worked out from the stored count, and the chars are then passed to
        // IntroSortChars with their count as its third argument.
        char* end = buffer + *(int*)((byte*)target + 16);
        IntroSortChars(buffer, end, (int)(end - buffer));
        return target;
    }

    internal static unsafe std._Nonscalar_ptr_iterator_tag MakeElementIterTag(boost.ElementPtr** first, boost.ElementPtr** second)
    {
        return default(std._Nonscalar_ptr_iterator_tag);
    }

    internal static unsafe void ConvertToFunctionBase(boost.FunctionHolder* holder)
    {
        DestroyBoostFunction((boost.FunctionBase*)holder);
    }

    [SpecialName]
    internal static unsafe boost.FunctionHolder* AssignFunctionHolder(boost.FunctionHolder* target, boost.FunctionHolder* source)
    {
        AssignBoostFunction((boost.algorithm.StringState*)target, (boost.algorithm.StringState*)source);
        return target;
    }

    internal static unsafe void HeapSortChars(char* _First, char* _Last)
    {
        // The sorting is passed on to IntroSortChars, with the element count as the depth
        // argument.
        IntroSortChars(_First, _Last, (int)(_Last - _First));
    }

    internal static unsafe char* CopyCharsForward(char* _First, char* _Last, char* _Dest, std.random_access_iterator_tag iteratorTag, std._Scalar_ptr_iterator_tag scalarTag, std._Range_checked_iterator_tag checkedTag)
    {
        // The tag parameters are not used. memmove_s allows the source and destination to overlap,
        // and the returned pointer is one past the last char written; for 3 chars it is _Dest + 3.
        int count = (int)(_Last - _First);
        int byteCount = count * 2;
        char* result = _Dest + count;
        if (count > 0)
        {
            memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
        }
        return result;
    }

    internal static unsafe std.CharRangeResult* StablePartitionChars(std.CharRangeResult* result, char* _First, char* _Last)
    {
        // The range is split three ways around a pivot taken by median-of-three at the middle. The
        // band [pivotFirst, pivotLast) holds the chars equal to the pivot, everything before it is
        // smaller, and everything after it is larger.
        char* mid = _First + (_Last - _First) / 2;
        MedianOfThreeChars(_First, mid, _Last - 1);
        char* pivotFirst = mid;
        char* pivotLast = mid + 1;

        // The equal band grows to the left over neighbours equal to the pivot, with equality
        // tested as neither being less than the other.
        while (_First < pivotFirst && !(pivotFirst[-1] < *pivotFirst) && !(*pivotFirst < pivotFirst[-1]))
        {
            pivotFirst--;
        }
        // The band then grows to the right in the same way.
        while (pivotLast < _Last && !(*pivotLast < *pivotFirst) && !(*pivotFirst < *pivotLast))
        {
            pivotLast++;
        }

        char* greaterFirst = pivotLast;
        char* lesserLast = pivotFirst;
        char temp;

        while (true)
        {
            // This scans right of the band. Greater chars are skipped, chars equal to the pivot
            // are swapped onto the band's end, and the scan stops at a smaller char that belongs
            // on the left.
            for (; greaterFirst < _Last; greaterFirst++)
            {
                if (*pivotFirst < *greaterFirst)
                {
                    continue;
                }
                if (*greaterFirst < *pivotFirst)
                {
                    break;
                }
                char* equalSlot = pivotLast++;
                if (equalSlot != greaterFirst)
                {
                    temp = *equalSlot;
                    *equalSlot = *greaterFirst;
                    *greaterFirst = temp;
                }
            }

            // This mirrors the scan on the left of the band. Smaller chars are skipped, equal
            // chars are swapped onto the band's front, and the scan stops at a greater char.
            for (; _First < lesserLast; lesserLast--)
            {
                char* previous = lesserLast - 1;
                if (*previous < *pivotFirst)
                {
                    continue;
                }
                if (*pivotFirst < *previous)
                {
                    break;
                }
                pivotFirst--;
                if (pivotFirst != previous)
                {
                    temp = *pivotFirst;
                    *pivotFirst = *previous;
                    *previous = temp;
                }
            }

            // When both scans have finished, every char is on the correct side and the loop ends.
            if (lesserLast == _First)
            {
                if (greaterFirst == _Last)
                {
                    break;
                }
                // The left side is done, but a smaller char was found on the right. The band
                // shifts one slot to the right, and the smaller char drops into the slot the band
                // left free.
                if (pivotLast != greaterFirst && pivotFirst != pivotLast)
                {
                    temp = *pivotFirst;
                    *pivotFirst = *pivotLast;
                    *pivotLast = temp;
                }
                pivotLast++;
                char* oldPivotFirst = pivotFirst++;
                char* oldGreaterFirst = greaterFirst++;
                if (oldPivotFirst != oldGreaterFirst)
                {
                    temp = *oldPivotFirst;
                    *oldPivotFirst = *oldGreaterFirst;
                    *oldGreaterFirst = temp;
                }
            }
            else if (greaterFirst == _Last)
            {
                // The right side is done, but a greater char was found on the left. The band
                // shifts one slot to the left, and the greater char lands just after it.
                lesserLast--;
                pivotFirst--;
                if (lesserLast != pivotFirst)
                {
                    temp = *lesserLast;
                    *lesserLast = *pivotFirst;
                    *pivotFirst = temp;
                }
                pivotLast--;
                if (pivotFirst != pivotLast)
                {
                    temp = *pivotFirst;
                    *pivotFirst = *pivotLast;
                    *pivotLast = temp;
                }
            }
            else
            {
                // A misplaced char was found on each side, so they are swapped, and both scans go
                // on.
                lesserLast--;
                if (greaterFirst != lesserLast)
                {
                    temp = *greaterFirst;
                    *greaterFirst = *lesserLast;
                    *lesserLast = temp;
                }
                greaterFirst++;
            }
        }

        *(uint*)result = (uint)pivotFirst;
        *(uint*)((byte*)result + 4) = (uint)pivotLast;
        return result;
    }

    internal static unsafe void MakeCharHeap(char* _First, char* _Last)
    {
        int count = (int)(_Last - _First);
        if (1 < count)
        {
            // The sift-down starts at the last parent and works toward the root. For 7 elements,
            // the holes are 2, 1 and then 0. Ranges of 0 or 1 elements are already heaps.
            int hole = count / 2;
            while (0 < hole)
            {
                hole--;
                AdjustCharHeap(_First, hole, count, _First[hole]);
            }
        }
    }

    internal static unsafe void MedianOfThreeChars(char* _First, char* _Mid, char* _Last)
    {
        int count = (int)(_Last - _First);
        // Here _Last points at the last element, not one past it. For more than 40 elements, the
        // median of three medians is taken instead. With count 47, the step is 6: the triples
        // (0,6,12), (mid-6,mid,mid+6) and (last-12,last-6,last) are sorted, and then
        // (6,mid,last-6), which leaves the chosen pivot at _Mid.
        if (40 < count)
        {
            int step = (count + 1) / 8;
            char* second = _First + step;
            SortThreeChars(_First, second, _First + 2 * step);
            SortThreeChars(_Mid - step, _Mid, _Mid + step);
            char* beforeLast = _Last - step;
            SortThreeChars(_Last - 2 * step, beforeLast, _Last);
            SortThreeChars(second, _Mid, beforeLast);
        }
        else
        {
            SortThreeChars(_First, _Mid, _Last);
        }
    }

    internal static unsafe void InsertionSortChars(char* _First, char* _Last, char* unused)
    {
        if (_First != _Last)
        {
            for (char* next = _First + 1; next != _Last; next++)
            {
                char value = *next;
                // A new minimum shifts the whole sorted prefix right by one. This also means the
                // inner loop below always meets a char no greater than the value, so it needs no
                // bounds check.
                if (value < *_First)
                {
                    // found new earliest element, move to front
                    int count = (int)(next - _First);
                    if (count > 0)
                    {
                        uint byteCount = (uint)(count * 2);
                        memmove_s(_First + 1, byteCount, _First, byteCount);
                    }
                    *_First = value;
                }
                else
                {
                    // look for insertion point
                    char* hole = next;
                    for (char* previous = next - 1; value < *previous; previous--)
                    {
                        *hole = *previous;
                        hole = previous;
                    }
                    *hole = value;
                }
            }
        }
    }

    internal static unsafe char* GetIterBase(std.IterCursor* _It)
    {
        // The position is the word at offset 4 of the cursor.
        return (char*)*(uint*)((byte*)_It + 4);
    }

    /// <summary>
    /// Pairs each 28-byte element from the front with its mirror from the back and passes both to
    /// IterSwapWideStrings, meeting in the middle. With an odd count, the middle element is left alone.
    /// </summary>
    internal static unsafe void DestroyRecordRange(std.VectorBase* vector, std.NativeWideString* _First, std.NativeWideString* _Last)
    {
        while (_First != _Last)
        {
            // _Last is exclusive, so it steps back one 28-byte element before the comparison.
            // Otherwise an odd count would pair the middle element with itself.
            _Last = (std.NativeWideString*)((byte*)_Last - 28);
            if (_First == _Last)
            {
                break;
            }
            IterSwapWideStrings(_First, _Last);
            _First = (std.NativeWideString*)((byte*)_First + 28);
        }
    }

    internal static unsafe boost.BoundStorage* InvokeFunctionBuffer(boost.BoundStorage* result, boost.detail.function.function_buffer* function_obj_ptr, std.IterCursor a0, std.IterCursor a1)
    {
        // FindAnyOfToken takes the stored buffer first and the result second, the reverse of this
        // method's parameter order.
        FindAnyOfToken((boost.algorithm.detail.FunctionBuffer*)function_obj_ptr, result, a0, a1);
        return result;
    }

    internal static unsafe void SortThreeChars(char* _First, char* _Mid, char* _Last)
    {
        char temp;
        // Three compare-and-swaps leave the three chars in ascending order. For 3, 1, 2: the first
        // swap gives 1, 3, 2, the second gives 1, 2, 3, and the third makes no change. The pointer
        // checks avoid swapping a slot with itself when callers pass the same pointer twice.
        if (*_Mid < *_First && _Mid != _First)
        {
            temp = *_Mid;
            *_Mid = *_First;
            *_First = temp;
        }
        if (*_Last < *_Mid && _Last != _Mid)
        {
            temp = *_Last;
            *_Last = *_Mid;
            *_Mid = temp;
        }
        if (*_Mid < *_First && _Mid != _First)
        {
            temp = *_Mid;
            *_Mid = *_First;
            *_First = temp;
        }
    }

    internal static unsafe void AdjustCharHeap(char* _First, int _Hole, int _Bottom, [MarshalAs(UnmanagedType.U2)] char _Val)
    {
        int top = _Hole;
        int index;

        // The heap is a max-heap. The index starts at the right child (2h+2), and the hole moves
        // down to the bottom, always following the larger child.
        for (index = 2 * _Hole + 2; index < _Bottom; index = 2 * index + 2)
        {
            // select larger child
            if (_First[index] < _First[index - 1])
            {
                // The left child is used only when it is strictly larger, so on a tie the right
                // child wins.
                index--;
            }

            // percolate _Hole down
            _First[_Hole] = _First[index];
            _Hole = index;
        }

        // An index equal to _Bottom means the last parent has only a left child, at _Bottom - 1,
        // and the hole moves into it.
        if (index == _Bottom)
        {
            // only child at bottom, percolate _Hole
            _First[_Hole] = _First[_Bottom - 1];
            _Hole = _Bottom - 1;
        }

        // The value is then pushed back up from the bottom hole, but never above the starting hole
        // `top`, so parents outside this subtree are left alone.
        for (int parent = (_Hole - 1) / 2; top < _Hole && _First[parent] < _Val; parent = (_Hole - 1) / 2)
        {
            // restore heap
            _First[_Hole] = _First[parent];
            _Hole = parent;
        }

        // drop _Val into final hole
        _First[_Hole] = _Val;
    }

    /// <summary>
    /// The fourth parameter is not used. This is a binary search on an ascending range for the
    /// first char that is not less than *_Val, returning _Last when every char is less. For [a,c,e]
    /// and d: half 1 finds c &lt; d, so the search moves to e with count 1; then half 0 finds e not
    /// less than d, and index 2 is returned.
    /// </summary>
    internal static unsafe char* LowerBoundChars(char* _First, char* _Last, char* _Val, int* unused)
    {
        int count = (int)(_Last - _First);
        if (0 < count)
        {
            char value = *_Val;
            do
            {
                int half = count / 2;
                char* mid = _First + half;
                if (*mid < value)
                {
                    _First = mid + 1;
                    count = count - half - 1;
                }
                else
                {
                    count = half;
                }
            } while (0 < count);
        }
        return _First;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSameStringState(boost.algorithm.StringState* state, boost.algorithm.StringState* Other)
    {
        // A state counts as empty when its first word is zero or its byte at offset 64 is set. Two
        // empty states are equal, and an empty state never equals a non-empty one.
        bool stateEmpty = *(int*)state == 0 || *((byte*)state + 64) != 0;
        bool otherEmpty = *(int*)Other == 0 || *((byte*)Other + 64) != 0;

        if (stateEmpty)
        {
            return stateEmpty == otherEmpty;
        }
        if (otherEmpty)
        {
            return false;
        }
        // Non-empty states are equal only when the ranges at offset 32 and the cursors at offsets
        // 48 and 56 all match; the checks stop at the first mismatch.
        return RangesHoldSameChars((boost.BoundStorage*)((byte*)state + 32), (boost.BoundStorage*)((byte*)Other + 32))
            && IsSameCursorPosition((std.IterCursor*)((byte*)state + 48), (std.IterCursor*)((byte*)Other + 48))
            && IsSameCursorPosition((std.IterCursor*)((byte*)state + 56), (std.IterCursor*)((byte*)Other + 56));
    }

    internal static unsafe std.random_access_iterator_tag* ToRandomAccessTag(std.random_access_iterator_tag* tag, std.IterCursor* cursor)
    {
        return tag;
    }

    internal static unsafe AutoFileHandle* SetFileHandleValue(AutoFileHandle* handle, void* h)
    {
        *(int*)handle = (int)h;
        return handle;
    }

    internal static unsafe void* GetFileHandleValue(AutoFileHandle* handle)
    {
        return (void*)*(int*)handle;
    }

    internal static unsafe void CloseFileHandle(AutoFileHandle* handle)
    {
        void* value = (void*)*(int*)handle;
        // The stored value -1, the Win32 invalid-handle value, is not passed to CloseHandle.
        if (value != (void*)(-1))
        {
            CloseHandle(value);
        }
    }

    internal static unsafe AutoHandle* SetHandleValue(AutoHandle* handle, void* h)
    {
        *(int*)handle = (int)h;
        return handle;
    }

    internal static unsafe void* GetHandleValue(AutoHandle* handle)
    {
        return (void*)*(int*)handle;
    }

    internal static unsafe void ReleaseHandle(AutoHandle* handle)
    {
        CloseHandle(*(uint*)handle);
    }

    internal static unsafe AutoWaitCursor* ShowWaitCursor(AutoWaitCursor* cursor)
    {
        // The pointer argument is not read; it is returned so that this call and
        // RestoreDefaultCursor can work as a paired set and reset around long work.
        Cursor.Current = Cursors.WaitCursor;
        return cursor;
    }

    internal static unsafe void RestoreDefaultCursor(AutoWaitCursor* cursor)
    {
        Cursor.Current = Cursors.Default;
    }

    internal static unsafe std.SequenceCursor* CloneSequenceCursorFirst(std.Adjustment* sequence, std.SequenceCursor* cursor)
    {
        // The cursor is zeroed before the check, so it is already cleared if the invalid-parameter
        // handler runs. The check requires first (offset 12) not to pass last (offset 16).
        byte* first = (byte*)*(uint*)((byte*)sequence + 12);
        *(uint*)cursor = 0u;
        if (!(first <= (byte*)*(uint*)((byte*)sequence + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(uint*)cursor = *(uint*)sequence;
        *(uint*)((byte*)cursor + 4) = (uint)first;
        return cursor;
    }

    internal static unsafe std.SequenceCursor* CloneSequenceCursorLast(std.Adjustment* sequence, std.SequenceCursor* cursor)
    {
        // This mirrors CloneSequenceCursorFirst, but the cursor's position is set to the last
        // pointer at offset 16.
        byte* last = (byte*)*(uint*)((byte*)sequence + 16);
        *(uint*)cursor = 0u;
        if (!((byte*)*(uint*)((byte*)sequence + 12) <= last))
        {
            _invalid_parameter_noinfo();
        }
        *(uint*)cursor = *(uint*)sequence;
        *(uint*)((byte*)cursor + 4) = (uint)last;
        return cursor;
    }

    internal static unsafe void ResetBoundFunction(boost._bi.BoundFunction* function)
    {
        ReleaseBoundByteVector((boost._bi.BoundRef*)((byte*)function + 4));
    }

    internal static unsafe void DestroyBoundBase(boost._bi.BoundFunctionAlt* function)
    {
        FreeWideString((std.NativeWideString*)((byte*)function + 4));
    }

    internal static unsafe void DestroyBoundState(boost._bi.BoundState* state)
    {
        FreeWideString((std.NativeWideString*)((byte*)state + 4));
    }

    internal static unsafe void ResetBoundAdapter(boost._bi.BoundAdapter* adapter)
    {
        ReleaseBoundByteVector((boost._bi.BoundRef*)adapter);
    }

    [SpecialName]
    internal static unsafe boost._bi.BoundFunction* AssignBoundFunction(boost._bi.BoundFunction* target, boost._bi.BoundFunction* source)
    {
        *(int*)target = *(int*)source;
        // The leading word is copied as is, and the byte vector at offset 4 is copy-constructed
        // instead of sharing the source's storage.
        CopyConstructByteVector((std.Adjustment*)((byte*)target + 4), (std.Adjustment*)((byte*)source + 4));
        return target;
    }

    internal static unsafe void DestroyBoundRef(boost._bi.BoundBase* bound)
    {
        FreeWideString((std.NativeWideString*)bound);
    }

    [SpecialName]
    internal static unsafe boost._bi.BoundFunctionAlt* AssignBoundRef(boost._bi.BoundFunctionAlt* target, boost._bi.BoundFunctionAlt* source)
    {
        *(int*)target = *(int*)source;
        // In the same way, the leading word is copied, and the wide string at offset 4 gets its
        // own copy.
        CopyConstructWideString((std.NativeWideString*)((byte*)target + 4), (std.NativeWideString*)((byte*)source + 4));
        return target;
    }

    internal static unsafe void DestroyBoundPart(boost._bi.BoundPart* part)
    {
        FreeWideString((std.NativeWideString*)part);
    }

    internal static unsafe void DestroyBoundHolder(boost._bi.BoundHolder* holder)
    {
        FreeWideString((std.NativeWideString*)holder);
    }

    internal static unsafe void DestroyBoundSlot(boost._bi.BoundSlot* slot)
    {
        FreeWideString((std.NativeWideString*)slot);
    }

    internal static void LoadShellNewKey(ref msclr.ManagedKeyHandle result, RegistryKey key)
    {
        try
        {
            // The key's default value names a class, and that class is opened as a subkey of this
            // same key. If the value is not a string, is null, or any registry call throws, the
            // catch falls through to an empty handle.
            string className = (string)key.GetValue(null);
            using (msclr.ManagedKeyHandle classKey = new msclr.ManagedKeyHandle(key.OpenSubKey(className)))
            {
                if (classKey.op_Implicit() != null)
                {
                    // Only the ShellNew subkey is handed back. The class key is disposed at the
                    // end of the using block either way.
                    result = new msclr.ManagedKeyHandle(classKey.op_MemberSelection().OpenSubKey("ShellNew"));
                    return;
                }
            }
        }
        catch (Exception)
        {
        }
        // An empty handle is returned when the class key is missing or any step threw.
        result = new msclr.ManagedKeyHandle();
    }

    internal static unsafe boost.HeldValue* ConstructHeldValue(boost.HeldValue* holder, boost.HeldValueType* val)
    {
        *(sbyte*)holder = 0;
        // The flag byte at offset 0 stays zero while the value is copied into offset 8. It is set
        // to 1 only after the copy succeeds.
        void* storage = (byte*)holder + 8;
        bool constructed = false;
        try
        {
            if (storage != null)
            {
                CopyConstructHeldValue((boost.HeldValueType*)storage, val);
            }
            constructed = true;
        }
        finally
        {
            // If the copy throws, the storage is released here and the exception carries on, so
            // the flag never reads as set.
            if (!constructed)
            {
                delete(storage, storage);
            }
        }
        *(sbyte*)holder = 1;
        return holder;
    }

    internal static unsafe uint GetElementCount(std.CharSequence* sequence)
    {
        // A null first pointer means no storage at all, so the count is 0. Otherwise the chars are
        // counted from offset 12 up to the pointer at offset 20.
        char* first = (char*)*(uint*)((byte*)sequence + 12);
        if (first == null)
        {
            return 0u;
        }
        return (uint)((char*)*(uint*)((byte*)sequence + 20) - first);
    }

    internal static unsafe std.FileTypeCursor* CloneFileTypeFirst(std.FileTypeRange* range, std.FileTypeCursor* cursor)
    {
        FileTypeCreateInfo* first = (FileTypeCreateInfo*)*(uint*)((byte*)range + 12);
        *(uint*)cursor = 0u;
        // This uses the same cursor pattern as the sequence helpers, applied to FileTypeCreateInfo
        // records: it checks that first does not pass last, then copies the owner word and first.
        if (!(first <= (FileTypeCreateInfo*)*(uint*)((byte*)range + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(uint*)cursor = *(uint*)range;
        *(uint*)((byte*)cursor + 4) = (uint)first;
        return cursor;
    }

    internal static unsafe std.FileTypeCursor* CloneFileTypeLast(std.FileTypeRange* range, std.FileTypeCursor* cursor)
    {
        FileTypeCreateInfo* last = (FileTypeCreateInfo*)*(uint*)((byte*)range + 16);
        *(uint*)cursor = 0u;
        if (!((FileTypeCreateInfo*)*(uint*)((byte*)range + 12) <= last))
        {
            _invalid_parameter_noinfo();
        }
        *(uint*)cursor = *(uint*)range;
        *(uint*)((byte*)cursor + 4) = (uint)last;
        return cursor;
    }

    internal static unsafe std.CharCursor* CloneCharCursorFirst(std.CharSequence* sequence, std.CharCursor* cursor)
    {
        char* first = (char*)*(uint*)((byte*)sequence + 12);
        *(uint*)cursor = 0u;
        if (!(first <= (char*)*(uint*)((byte*)sequence + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(uint*)cursor = *(uint*)sequence;
        *(uint*)((byte*)cursor + 4) = (uint)first;
        return cursor;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasOptionalValue(boost.optional_detail.OptionalFlag* flag)
    {
        return *(byte*)flag != 0;
    }

    internal static unsafe char* CopyCharsTo(std.CharSequence* sequence, char* _First, char* _Last, char* _Ptr)
    {
        // The sequence parameter is not used. The return value is one past the last char written,
        // for chaining copies.
        uint count = (uint)(_Last - _First);
        int byteCount = (int)count * 2;
        char* result = _Ptr + count;
        if (count > 0u)
        {
            memmove_s(_Ptr, (uint)byteCount, _First, (uint)byteCount);
        }
        return result;
    }

    internal static unsafe char* MoveCharsBack(char* _First, char* _Last, char* _Dest)
    {
        int count = (int)(_Last - _First);
        int byteCount = count * 2;
        // _Dest marks the end of the destination, and the block is written so that it finishes
        // there. For 3 chars, the copy fills _Dest-3 to _Dest and returns _Dest-3. memmove_s
        // handles overlap.
        char* result = _Dest - count;
        if (count > 0)
        {
            memmove_s(result, (uint)byteCount, _First, (uint)byteCount);
        }
        return result;
    }

    internal static unsafe FileTypeCreateInfo* MoveFileTypeRecordsBack(FileTypeCreateInfo* _First, FileTypeCreateInfo* _Last, FileTypeCreateInfo* _Dest)
    {
        // Records are 96 bytes each. Two records copied with _Dest = _Last + 96 give a result of
        // _First + 96.
        FileTypeCreateInfo* result = (FileTypeCreateInfo*)((byte*)_Dest - ((byte*)_Last - (byte*)_First) / 96 * 96);
        FileTypeCreateInfo* current = _Last;
        if (_First != _Last)
        {
            long offset = (byte*)_Dest - (byte*)_Last;
            // Records are assigned one at a time from the back, so a destination that overlaps the
            // source further right is not overwritten before it is read.
            do
            {
                current = (FileTypeCreateInfo*)((byte*)current - 96);
                AssignFileTypeCreateInfo((FileTypeCreateInfo*)((byte*)current + offset), current);
            } while (current != _First);
        }
        return result;
    }

    internal static unsafe std.SequenceCursorAlt* CloneSequenceCursorAltFirst(std.Adjustment* sequence, std.SequenceCursorAlt* cursor)
    {
        byte* first = (byte*)*(uint*)((byte*)sequence + 12);
        *(uint*)cursor = 0u;
        if (!(first <= (byte*)*(uint*)((byte*)sequence + 16)))
        {
            _invalid_parameter_noinfo();
        }
        *(uint*)cursor = *(uint*)sequence;
        *(uint*)((byte*)cursor + 4) = (uint)first;
        return cursor;
    }

    internal static unsafe void InsertCharRange(std.CharSequence* sequence, std.InsertPos _Where, std.InputIter _First, std.InputIter _Last)
    {
        InsertChars(sequence, _Where, _First, _Last, default(std.forward_iterator_tag));
    }

    internal static unsafe void InsertSequenceRange(std.Adjustment* sequence, std.SequenceCursor _Where, std.InsertIter _First, std.InsertIter _Last)
    {
        InsertBytes(sequence, _Where, _First, _Last, default(std.forward_iterator_tag));
    }

    internal static unsafe void* DestroyBoundFunctionAndFree(boost._bi.BoundFunctionAlt* function, uint flags)
    {
        FreeWideString((std.NativeWideString*)((byte*)function + 4));
        // Flag bit 1 asks for the object itself to be freed after its wide string; without it,
        // only the member is released. The pointer is returned either way.
        if ((flags & 1u) != 0u)
        {
            delete(function);
        }
        return function;
    }

    internal static unsafe void* DestroyBoundStateAndFree(boost._bi.BoundState* state, uint flags)
    {
        FreeWideString((std.NativeWideString*)((byte*)state + 4));
        // This follows the same flag rule as DestroyBoundFunctionAndFree, applied to the bound
        // state.
        if ((flags & 1u) != 0u)
        {
            delete(state);
        }
        return state;
    }

    internal static unsafe void ReverseChars(std.CharSequence* sequence, char* _First, char* _Last)
    {
        while (_First != _Last)
        {
            // _Last is exclusive, so it steps back before the swap. The loop stops when the ends
            // meet, which leaves the middle char of an odd-length range in place.
            _Last--;
            if (_First == _Last)
            {
                break;
            }
            char temp = *_First;
            *_First = *_Last;
            *_Last = temp;
            _First++;
        }
    }

    internal static unsafe void ReverseBytes(std.Adjustment* sequence, byte* _First, byte* _Last)
    {
        while (_First != _Last)
        {
            // This is the same two-ended reversal as ReverseChars, one byte at a time.
            _Last--;
            if (_First == _Last)
            {
                break;
            }
            byte temp = *_First;
            *_First = *_Last;
            *_Last = temp;
            _First++;
        }
    }

    internal static unsafe void FreeStorageHolder(std.StorageHolder* holder)
    {
        delete(*(uint*)holder);
    }

    internal static unsafe void FreeStorageHolderAlt(std.StorageHolderAlt* holder)
    {
        delete(*(uint*)holder);
    }

    internal static unsafe byte* CopyBytesTo(std.Adjustment* sequence, byte* _First, byte* _Last, byte* _Ptr)
    {
        uint count = (uint)(_Last - _First);
        // Bytes are one byte each, so the element count is also the byte count passed to
        // memmove_s.
        byte* result = _Ptr + count;
        if (count > 0u)
        {
            memmove_s(_Ptr, count, _First, count);
        }
        return result;
    }

    internal static unsafe void InsertInputRange(std.NativeWideString* text, std.IterCursor _Where, std.InputRange _First, std.InputRange _Last)
    {
        // The insertion is done as the replacement of the empty range [_Where, _Where) by the
        // input range.
        ReplaceChars(text, _Where, _Where, _First, _Last, default(std.input_iterator_tag));
    }

    internal static unsafe char** CopyPointersTo(char** _First, char** _Last, char** _Dest, std.PointerAllocator* _Al)
    {
        // Shifting the byte distance right by 2 turns it into a count of 4-byte pointers.
        uint count = (uint)(((byte*)_Last - (byte*)_First) >> 2);
        // Element size is the native pointer size, 4 bytes.
        int byteCount = (int)count * 4;
        char** result = (char**)((byte*)_Dest + byteCount);
        if (count > 0u)
        {
            // memmove_s allows the source and destination to overlap, and the returned pointer is
            // one past the last slot copied.
            memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
        }
        return result;
    }
}
