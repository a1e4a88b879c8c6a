using System;

/// <summary>
/// std::wstring and std::string as the core lays them out (28 bytes, 32-bit MSVC): +0 a word the
/// library keeps for its iterators, +4 the characters inline (8 wide or 16 narrow, the terminator
/// included) or a pointer to them on the native heap, +20 the length, +24 the capacity. The
/// characters are inline while the capacity is below 8 (16 for narrow strings).
/// </summary>
internal partial class Module1
{
    private const uint wide_inline_capacity = 7;

    private static unsafe uint* wide_size(std.NativeWideString* s) => (uint*)((byte*)s + 20);

    private static unsafe uint* wide_capacity(std.NativeWideString* s) => (uint*)((byte*)s + 24);

    private static unsafe char* wide_data(std.NativeWideString* s)
    {
        return *wide_capacity(s) <= wide_inline_capacity ? (char*)((byte*)s + 4) : (char*)*(uint*)((byte*)s + 4);
    }

    /// <summary>Makes s an empty string with inline storage, whatever it held before.</summary>
    private static unsafe void wide_init(std.NativeWideString* s)
    {
        *(int*)s = 0;
        *wide_size(s) = 0;
        *wide_capacity(s) = wide_inline_capacity;
        *(char*)((byte*)s + 4) = '\0';
    }

    /// <summary>Grows the capacity to hold at least count characters, keeping the text.</summary>
    private static unsafe void wide_reserve(std.NativeWideString* s, uint count)
    {
        uint capacity = *wide_capacity(s);
        if (count <= capacity)
            return;
        uint new_capacity = Math.Max(count | 15u, capacity + capacity / 2);
        char* buffer = (char*)@new((new_capacity + 1) * 2);
        char* old = wide_data(s);
        uint size = *wide_size(s);
        Buffer.MemoryCopy(old, buffer, (long)(new_capacity + 1) * 2, (long)(size + 1) * 2);
        if (capacity > wide_inline_capacity)
            delete(old);
        *(uint*)((byte*)s + 4) = (uint)buffer;
        *wide_capacity(s) = new_capacity;
    }

    /// <summary>Replaces the text of a constructed string with count characters at text.</summary>
    internal static unsafe void wide_assign(std.NativeWideString* s, char* text, uint count)
    {
        if (count > *wide_capacity(s))
        {
            // text may lie inside s, so it is copied before the old buffer goes.
            char* buffer = (char*)@new((count + 1) * 2);
            Buffer.MemoryCopy(text, buffer, (long)(count + 1) * 2, (long)count * 2);
            DestroyWideString(s);
            wide_reserve(s, count);
            Buffer.MemoryCopy(buffer, wide_data(s), (long)(count + 1) * 2, (long)count * 2);
            delete(buffer);
        }
        else
            Buffer.MemoryCopy(text, wide_data(s), (long)(count + 1) * 2, (long)count * 2);
        *wide_size(s) = count;
        wide_data(s)[count] = '\0';
    }

    /// <summary>Appends count characters at text.</summary>
    internal static unsafe void wide_append(std.NativeWideString* s, char* text, uint count)
    {
        uint size = *wide_size(s);
        if (size + count > *wide_capacity(s))
        {
            char* copy = (char*)@new((count + 1) * 2);
            Buffer.MemoryCopy(text, copy, (long)(count + 1) * 2, (long)count * 2);
            wide_reserve(s, size + count);
            Buffer.MemoryCopy(copy, wide_data(s) + size, (long)(count + 1) * 2, (long)count * 2);
            delete(copy);
        }
        else
            Buffer.MemoryCopy(text, wide_data(s) + size, (long)(count + 1) * 2, (long)count * 2);
        *wide_size(s) = size + count;
        wide_data(s)[size + count] = '\0';
    }

    /// <summary>Constructs s from a managed string (marshal_as).</summary>
    internal static unsafe std.NativeWideString* cli_to_wstring(std.NativeWideString* s, string text)
    {
        wide_init(s);
        fixed (char* chars = text)
            wide_assign(s, chars, (uint)text.Length);
        return s;
    }

    /// <summary>A new string on the native heap holding text; the caller destroys and deletes it.</summary>
    internal static unsafe std.NativeWideString* new_wstring(string text)
    {
        return cli_to_wstring((std.NativeWideString*)@new(28), text);
    }

    internal static unsafe char* GetWideStringData(std.NativeWideString* _from_obj) => wide_data(_from_obj);

    internal static unsafe char* GetWideChars(std.NativeWideString* text) => wide_data(text);

    internal static unsafe uint GetWideStringLength(std.NativeWideString* _from_obj) => *wide_size(_from_obj);

    /// <summary>operator[]: past the end only the terminator position is allowed.</summary>
    internal static unsafe char* WideStringCharAt(std.NativeWideString* text, uint _Off)
    {
        if (_Off > *wide_size(text))
            _invalid_parameter_noinfo();
        return wide_data(text) + _Off;
    }

    /// <summary>Copy construction into uninitialized storage.</summary>
    internal static unsafe void ConstructWideString(std.NativeWideString* target, std.NativeWideString* source)
    {
        wide_init(target);
        wide_assign(target, wide_data(source), *wide_size(source));
    }

    internal static unsafe void CopyConstructWideString(std.NativeWideString* target, std.NativeWideString* val) => ConstructWideString(target, val);

    internal static unsafe void CopyWideString(std.NativeWideString* target, std.NativeWideString* source) => ConstructWideString(target, source);

    internal static unsafe void AssignWideString(std.NativeWideString* target, std.NativeWideString* text)
    {
        if (target != text)
            wide_assign(target, wide_data(text), *wide_size(text));
    }

    internal static unsafe void CopyAssignWideString(std.NativeWideString* target, std.NativeWideString* val) => AssignWideString(target, val);

    /// <summary>Frees the heap buffer and leaves an empty inline string.</summary>
    internal static unsafe void DestroyWideString(std.NativeWideString* text)
    {
        if (*wide_capacity(text) > wide_inline_capacity)
            delete((void*)*(uint*)((byte*)text + 4));
        wide_init(text);
    }

    internal static unsafe void FreeWideString(std.NativeWideString* text) => DestroyWideString(text);

    /// <summary>iter_swap of two strings, as the reversal in DestroyRecordRange uses it.</summary>
    internal static unsafe void IterSwapWideStrings(std.NativeWideString* _First, std.NativeWideString* _Last) => SwapWideStrings(_First, _Last);

    internal static unsafe void ClearWideString(std.NativeWideString* text)
    {
        *wide_size(text) = 0;
        *wide_data(text) = '\0';
    }

    /// <summary>resize: truncates, or pads with zero characters.</summary>
    internal static unsafe void ResizeWideString(std.NativeWideString* res, uint count)
    {
        uint size = *wide_size(res);
        if (count <= size)
        {
            *wide_size(res) = count;
            wide_data(res)[count] = '\0';
        }
        else
            AppendWideChars(res, count - size, '\0');
    }

    /// <summary>reserve.</summary>
    internal static unsafe void ReserveWideString(std.NativeWideString* res, uint count) => wide_reserve(res, count);

    /// <summary>append(count, c).</summary>
    internal static unsafe void AppendWideChars(std.NativeWideString* res, uint count, char fill_char)
    {
        uint size = *wide_size(res);
        wide_reserve(res, size + count);
        char* data = wide_data(res);
        for (uint i = 0; i < count; i++)
            data[size + i] = fill_char;
        *wide_size(res) = size + count;
        data[size + count] = '\0';
    }

    /// <summary>append(beg, size).</summary>
    internal static unsafe void AppendWideChars(std.NativeWideString* res, char* beg, uint size) => wide_append(res, beg, size);

    internal static unsafe void AppendWideString(std.NativeWideString* text, std.NativeWideString* other) => wide_append(text, wide_data(other), *wide_size(other));

    internal static unsafe void SwapWideStrings(std.NativeWideString* left, std.NativeWideString* right)
    {
        if (left == right)
            return;
        byte* buffer = stackalloc byte[28];
        Buffer.MemoryCopy(left, buffer, 28, 28);
        Buffer.MemoryCopy(right, left, 28, 28);
        Buffer.MemoryCopy(buffer, right, 28, 28);
    }

    internal static unsafe bool WideStringHasText(std.NativeWideString* text) => *wide_size(text) != 0;

    /// <summary>operator== on two strings: same length and the same characters.</summary>
    internal static unsafe bool WideStringEquals(std.NativeWideString* left, std.NativeWideString* right)
    {
        uint size = *wide_size(left);
        return size == *wide_size(right) && memcmp(wide_data(left), wide_data(right), size * 2) == 0;
    }

    internal static unsafe bool WideStringsEqual(std.NativeWideString* left, std.NativeWideString* right) => WideStringEquals(left, right);

    /// <summary>operator&lt;: ordinal comparison of the characters, then of the lengths.</summary>
    internal static unsafe bool WideStringOrdinalLess(std.NativeWideString* _Left, std.NativeWideString* _Right)
    {
        uint left_size = *wide_size(_Left), right_size = *wide_size(_Right);
        char* a = wide_data(_Left), b = wide_data(_Right);
        uint count = Math.Min(left_size, right_size);
        for (uint i = 0; i < count; i++)
            if (a[i] != b[i])
                return a[i] < b[i];
        return left_size < right_size;
    }

    // std::string: the same layout with 16 narrow characters inline.

    internal static unsafe sbyte* GetNarrowStringData(std.NarrowStdString* _from_obj)
    {
        return *(uint*)((byte*)_from_obj + 24) < 16 ? (sbyte*)((byte*)_from_obj + 4) : (sbyte*)*(uint*)((byte*)_from_obj + 4);
    }

    internal static unsafe uint GetNarrowStringLength(std.NarrowStdString* _from_obj) => *(uint*)((byte*)_from_obj + 20);

    /// <summary>marshal_as&lt;String^&gt; of count narrow characters in the system code page.</summary>
    internal static unsafe string NarrowCharsToCli(sbyte* data, uint count)
    {
        if (count > 2147483647u)
            throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
        return new string(data, 0, (int)count, System.Text.Encoding.Default);
    }
}
