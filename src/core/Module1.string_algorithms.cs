using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>The pointer of a checked iterator: +0 its container, +4 the position.</summary>
    private static unsafe byte* cursor_position(void* iterator) => (byte*)*(uint*)((byte*)iterator + 4);

    internal static unsafe bool IsSameCursorPosition(std.IterCursor* left, std.IterCursor* right)
    {
        return IsEqualPosition(left, right);
    }

    /// <summary>
    /// Assigns a 96-byte new-file type record: the wide strings at +0, +28 and +56, then the plain
    /// values at +84..+95.
    /// </summary>
    internal static unsafe void AssignFileTypeCreateInfo(FileTypeCreateInfo* target, FileTypeCreateInfo* current)
    {
        for (int offset = 0; offset < 84; offset += 28)
            AssignWideString((std.NativeWideString*)((byte*)target + offset), (std.NativeWideString*)((byte*)current + offset));
        Buffer.MemoryCopy((byte*)current + 84, (byte*)target + 84, 12, 12);
    }

    /// <summary>Copy-constructs the held value: 8 bytes, as the 8-byte aligned storage shows.</summary>
    internal static unsafe void CopyConstructHeldValue(boost.HeldValueType* target, boost.HeldValueType* val)
    {
        *(long*)target = *(long*)val;
    }

    /// <summary>Copy-constructs a byte vector in raw storage.</summary>
    internal static unsafe void CopyConstructByteVector(std.Adjustment* target, std.Adjustment* val)
    {
        byte* first = (byte*)*(uint*)((byte*)val + 12);
        if (ReserveBytes(target, GetSize(val)))
            *(int*)((byte*)target + 16) = (int)CopyBytesTo(target, first, first + GetSize(val), (byte*)*(uint*)((byte*)target + 12));
    }

    /// <summary>Destroys a range of 32-byte boost::function objects.</summary>
    internal static unsafe void DestroyBoostFunctionRange(boost.ElementPtr* _First, boost.ElementPtr* _Last, std.Allocator* allocator, std._Nonscalar_ptr_iterator_tag tag)
    {
        for (byte* function = (byte*)_First; function != (byte*)_Last; function += 32)
            ClearFunctionBase((boost.FunctionHolder*)function);
    }

    internal static unsafe void DestroyBoostFunction(boost.FunctionBase* function)
    {
        ClearFunctionBase((boost.FunctionHolder*)function);
    }

    /// <summary>boost::function's assignment; assigning a function to itself leaves it as it is.</summary>
    internal static unsafe void AssignBoostFunction(boost.algorithm.StringState* target, boost.algorithm.StringState* source)
    {
        if (target != source)
            AssignFunctionBase((boost.FunctionHolder*)target, (boost.FunctionHolder*)source);
    }

    /// <summary>
    /// std::sort's loop: quicksort partitions while more than 32 chars remain and the allowance
    /// _Ideal (1.5 log2 N halvings) lasts, then heap sort for what is still large, insertion sort for
    /// the small rest.
    /// </summary>
    internal static unsafe void IntroSortChars(char* _First, char* _Last, int _Ideal)
    {
        byte* middle = stackalloc byte[16];
        while (_Last - _First > 32 && _Ideal > 0)
        {
            StablePartitionChars((std.CharRangeResult*)middle, _First, _Last);
            // The run of chars equal to the pivot: its first pointer is read as the 4-byte field it is.
            char* equal_first = (char*)*(uint*)middle, equal_last = (char*)*(uint*)(middle + 4);
            _Ideal /= 2;
            _Ideal += _Ideal / 2;
            if (equal_first - _First < _Last - equal_last)
            {
                IntroSortChars(_First, equal_first, _Ideal);
                _First = equal_last;
            }
            else
            {
                IntroSortChars(equal_last, _Last, _Ideal);
                _Last = equal_first;
            }
        }
        if (_Last - _First > 32)
        {
            MakeCharHeap(_First, _Last);
            for (; _Last - _First > 1; _Last--)
            {
                char value = _Last[-1];
                _Last[-1] = *_First;
                AdjustCharHeap(_First, 0, (int)(_Last - 1 - _First), value);
            }
        }
        else if (_Last - _First > 1)
            InsertionSortChars(_First, _Last, null);
    }

    /// <summary>
    /// The token finder: finds in [a0, a1) the first char of the is_any_of set (sorted chars, up to 8
    /// inline at +0, else in a block whose address is at +0; their number at +16) and returns the
    /// range of that token; with token_compress_on (0 at +20) the range runs over every following
    /// char of the set. Without one, the range is empty at a1.
    /// </summary>
    internal static unsafe void FindAnyOfToken(boost.algorithm.detail.FunctionBuffer* finder, boost.BoundStorage* result, std.IterCursor a0, std.IterCursor a1)
    {
        uint count = *(uint*)((byte*)finder + 16);
        char* set = count <= 8u ? (char*)finder : (char*)*(uint*)finder;
        char* end = (char*)cursor_position(&a1), first = (char*)cursor_position(&a0);
        while (first != end && !is_in_set(set, count, *first))
            first++;
        char* last = first == end ? end : first + 1;
        while (*(int*)((byte*)finder + 20) == 0 && last != end && is_in_set(set, count, *last))
            last++;
        int* range = (int*)result;
        range[0] = range[2] = *(int*)&a0;
        range[1] = (int)first;
        range[3] = (int)last;
    }

    private static unsafe bool is_in_set(char* set, uint count, char c)
    {
        char* found = LowerBoundChars(set, set + count, &c, null);
        return found != set + count && *found == c;
    }

    /// <summary>iterator_range equality: the two ranges hold the same chars.</summary>
    internal static unsafe bool RangesHoldSameChars(boost.BoundStorage* left, boost.BoundStorage* right)
    {
        char* a = (char*)cursor_position(left), a_end = (char*)cursor_position((byte*)left + 8);
        char* b = (char*)cursor_position(right), b_end = (char*)cursor_position((byte*)right + 8);
        if (a_end - a != b_end - b)
            return false;
        for (; a != a_end; a++, b++)
            if (*a != *b)
                return false;
        return true;
    }

    internal static unsafe void ReleaseBoundByteVector(boost._bi.BoundRef* vector)
    {
        ReleaseBuffer((std.Adjustment*)vector);
    }

    /// <summary>
    /// Inserts the plain elements [first, last) before where in a vector (first element at +12, last
    /// at +16, end of storage at +20). The source may lie in the vector. Storage grows by half, or
    /// to what is needed.
    /// </summary>
    private static unsafe void insert_elements(void* vector, byte* where, byte* first, byte* last, uint element_size)
    {
        uint* fields = (uint*)((byte*)vector + 12);
        uint bytes = (uint)(last - first), size = fields[1] - fields[0], capacity = fields[2] - fields[0], offset = (uint)where - fields[0];
        if (bytes == 0)
            return;
        byte* copy = (byte*)@new(bytes);
        Buffer.MemoryCopy(first, copy, bytes, bytes);
        if (size + bytes > capacity)
        {
            uint grown = Math.Max(size + bytes, capacity + capacity / element_size / 2 * element_size);
            byte* buffer = (byte*)@new(grown);
            Buffer.MemoryCopy((void*)fields[0], buffer, grown, size);
            delete(fields[0]);
            fields[0] = (uint)buffer;
            fields[2] = fields[0] + grown;
        }
        byte* at = (byte*)fields[0] + offset;
        memmove(at + bytes, at, size - offset);
        Buffer.MemoryCopy(copy, at, bytes, bytes);
        fields[1] = fields[0] + size + bytes;
        delete(copy);
    }

    /// <summary>Inserts the chars [_First, _Last) into a vector of chars before _Where.</summary>
    internal static unsafe void InsertChars(std.CharSequence* sequence, std.InsertPos _Where, std.InputIter _First, std.InputIter _Last, std.forward_iterator_tag tag)
    {
        insert_elements(sequence, cursor_position(&_Where), cursor_position(&_First), cursor_position(&_Last), 2);
    }

    /// <summary>Inserts the bytes [_First, _Last) into a byte vector before _Where.</summary>
    internal static unsafe void InsertBytes(std.Adjustment* sequence, std.SequenceCursor _Where, std.InsertIter _First, std.InsertIter _Last, std.forward_iterator_tag tag)
    {
        insert_elements(sequence, cursor_position(&_Where), cursor_position(&_First), cursor_position(&_Last), 1);
    }

    /// <summary>Replaces the chars [_Where, _Where2) of text with the chars [_First, _Last).</summary>
    internal static unsafe void ReplaceChars(std.NativeWideString* text, std.IterCursor _Where, std.IterCursor _Where2, std.InputRange _First, std.InputRange _Last, std.input_iterator_tag tag)
    {
        char* first = (char*)cursor_position(&_First), where = (char*)cursor_position(&_Where);
        int offset = (int)(where - wide_data(text));
        string replaced = wstring_to_cli(text).Remove(offset, (int)((char*)cursor_position(&_Where2) - where))
            .Insert(offset, new string(first, 0, (int)((char*)cursor_position(&_Last) - first)));
        fixed (char* chars = replaced)
            wide_assign(text, chars, (uint)replaced.Length);
    }

    /// <summary>Frees a block from NewHeapBlock (operator delete[]).</summary>
    internal static unsafe void DeleteHeapBlock(uint heap)
    {
        delete(heap);
    }

    // std::string as std::wstring, with 16 narrow chars inline: +4 the chars or their block, +20
    // the length, +24 the capacity.

    /// <summary>Appends count chars from text, or count times fill when text is null; text may lie in s.</summary>
    private static unsafe void narrow_append(std.NarrowStdString* s, sbyte* text, uint count, sbyte fill)
    {
        uint size = GetNarrowStringLength(s);
        long inside = text != null && text >= GetNarrowStringData(s) && text <= GetNarrowStringData(s) + size ? text - GetNarrowStringData(s) : -1;
        narrow_reserve(s, size + count);
        sbyte* data = GetNarrowStringData(s);
        if (inside >= 0)
            text = data + inside;
        for (uint i = 0; i < count; i++)
            data[size + i] = text == null ? fill : text[i];
        *(uint*)((byte*)s + 20) = size + count;
        data[size + count] = 0;
    }

    /// <summary>append(count, fill_char).</summary>
    internal static unsafe void AppendNarrowChars(std.NarrowStdString* res, uint count, sbyte fill_char)
    {
        narrow_append(res, null, count, fill_char);
    }

    /// <summary>append(beg, size).</summary>
    internal static unsafe void AppendNarrowChars(std.NarrowStdString* res, sbyte* beg, uint size)
    {
        narrow_append(res, beg, size, 0);
    }

    /// <summary>resize(count): truncates, or pads with zero chars.</summary>
    internal static unsafe void ResizeNarrowString(std.NarrowStdString* res, uint count)
    {
        if (count > GetNarrowStringLength(res))
            narrow_append(res, null, count - GetNarrowStringLength(res), 0);
        *(uint*)((byte*)res + 20) = count;
        GetNarrowStringData(res)[count] = 0;
    }

    /// <summary>reserve(count).</summary>
    internal static unsafe void ReserveNarrowString(std.NarrowStdString* res, uint count)
    {
        narrow_reserve(res, count);
    }

    /// <summary>operator new[].</summary>
    internal static unsafe void* NewHeapBlock(uint byteCount)
    {
        return @new(byteCount);
    }
}
