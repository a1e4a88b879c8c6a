using System;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{
    /// <summary>
    /// Storage for count elements of size bytes through operator new; a count whose size does not
    /// fit in 32 bits is refused before anything is allocated (the allocator's bad_alloc).
    /// </summary>
    private static unsafe void* allocate_elements(uint count, uint size)
    {
        if (count != 0u && uint.MaxValue / size < count)
            throw new OutOfMemoryException();
        return @new(count * size);
    }

    /// <summary>
    /// set&lt;unsigned&gt; const_iterator ++ (the checked library's _Inc). Nodes: left at +0, parent
    /// at +4, right at +8, value at +12, the nil flag at +17. The iterator holds its container at
    /// +0 and the node at +4; incrementing end() or an iterator without container is refused.
    /// </summary>
    internal static unsafe void AdjustConstIterator(std.ConstIteratorBase.const_iterator* iterator)
    {
        byte* node = (byte*)*(int*)((byte*)iterator + 4);
        if (*(int*)iterator == 0 || node[17] != 0)
            _invalid_parameter_noinfo();
        byte* next = (byte*)*(int*)(node + 8);
        if (next[17] == 0)
        {
            // The leftmost node of the right subtree.
            while (((byte*)*(int*)next)[17] == 0)
                next = (byte*)*(int*)next;
        }
        else
        {
            // Up while coming from a right child; the parent reached last is the next node.
            while ((next = (byte*)*(int*)(node + 4))[17] == 0 && node == (byte*)*(int*)(next + 8))
                node = next;
        }
        *(int*)((byte*)iterator + 4) = (int)next;
    }

    // The stream buffer's pointers, kept in its first 60 bytes (std::basic_streambuf): the get area
    // begins at +8, its next character at +24 and its end at +40; the put area begins at +12, its
    // next position at +28 and its end at +44. They are byte addresses whatever the character type.

    internal static unsafe void AdvanceGetPointer(std.StreamBufferBase* streamBase, int off) => *(int*)((byte*)streamBase + 24) += off;

    internal static unsafe void AdvancePutPointer(std.StreamBufferBase* streamBase, int off) => *(int*)((byte*)streamBase + 28) += off;

    internal static unsafe sbyte* GetBufferStart(std.StreamBufferBase* streamBase) => (sbyte*)*(int*)((byte*)streamBase + 8);

    internal static unsafe sbyte* GetGetPointer(std.StreamBufferBase* streamBase) => (sbyte*)*(int*)((byte*)streamBase + 24);

    internal static unsafe sbyte* GetGetEnd(std.StreamBufferBase* streamBase) => (sbyte*)*(int*)((byte*)streamBase + 40);

    internal static unsafe sbyte* GetPutBase(std.StreamBufferBase* streamBase) => (sbyte*)*(int*)((byte*)streamBase + 12);

    internal static unsafe sbyte* GetPutPointer(std.StreamBufferBase* streamBase) => (sbyte*)*(int*)((byte*)streamBase + 28);

    internal static unsafe sbyte* GetPutEnd(std.StreamBufferBase* streamBase) => (sbyte*)*(int*)((byte*)streamBase + 44);

    /// <summary>setg: the get area runs from first to last, the next character at next.</summary>
    internal static unsafe void SetGetArea(std.StreamBufferBase* streamBase, sbyte* first, sbyte* next, sbyte* last)
    {
        *(int*)((byte*)streamBase + 8) = (int)first;
        *(int*)((byte*)streamBase + 24) = (int)next;
        *(int*)((byte*)streamBase + 40) = (int)last;
    }

    /// <summary>setp: an empty put area from first to last.</summary>
    internal static unsafe void SetPutArea(std.StreamBufferBase* streamBase, sbyte* first, sbyte* last)
    {
        *(int*)((byte*)streamBase + 12) = (int)first;
        *(int*)((byte*)streamBase + 28) = (int)first;
        *(int*)((byte*)streamBase + 44) = (int)last;
    }

    /// <summary>char_traits&lt;char&gt;::eof().</summary>
    internal static int GetEndOfFile() => -1;

    /// <summary>char_traits&lt;char&gt;::to_int_type: the character as unsigned.</summary>
    internal static unsafe int ToIntType(sbyte* c) => *(byte*)c;

    /// <summary>The largest streamsize (32 bits here), the "no truncation" value.</summary>
    internal static int GetMaxStreamSize() => int.MaxValue;

    internal static unsafe void DeallocateChars(std.VectorAllocator* allocator, sbyte* ptr, uint count) => delete(ptr);

    internal static unsafe byte* AllocateBytes(std.ByteAllocatorB* allocator, uint _Capacity) => (byte*)allocate_elements(_Capacity, 1u);

    internal static unsafe boost.ElementHandle* AllocateElementHandles(std.ByteAllocator* allocator, uint _Capacity) => (boost.ElementHandle*)allocate_elements(_Capacity, 8u);

    internal static unsafe DeletableIcon* AllocateIcons(std.ElementAllocator* allocator, uint _Capacity) => (DeletableIcon*)allocate_elements(_Capacity, 12u);

    /// <summary>The vector's length_error: more elements than it can hold.</summary>
    internal static void ThrowIconVectorTooLong()
    {
        throw new InvalidOperationException("vector<T> too long");
    }

    internal static void ThrowPointerVectorTooLong() => ThrowIconVectorTooLong();

    /// <summary>
    /// set&lt;unsigned&gt;::clear: every node is freed and the head (at +24, its parent link is the
    /// root) points at itself again; the size at +28 becomes 0.
    /// </summary>
    internal static unsafe void ClearColumnList(std.ConstIteratorBase* list)
    {
        byte* head = (byte*)*(int*)((byte*)list + 24);
        free_uint_nodes((byte*)*(int*)(head + 4));
        *(int*)head = (int)head;
        *(int*)(head + 4) = (int)head;
        *(int*)(head + 8) = (int)head;
        *(int*)((byte*)list + 28) = 0;
    }

    private static unsafe void free_uint_nodes(byte* node)
    {
        while (node[17] == 0)
        {
            free_uint_nodes((byte*)*(int*)(node + 8));
            byte* left = (byte*)*(int*)node;
            delete(node);
            node = left;
        }
    }

    // boost::shared_ptr (8 bytes): the object at +0 and its counter block at +4, whose use count
    // sits at +4 (vtable, use count, weak count, as in sp_counted_base).

    internal static unsafe void ConstructElementHandle(boost.ElementHandle* target, boost.ElementHandle* source)
    {
        int counter = *(int*)((byte*)source + 4);
        *(int*)target = *(int*)source;
        *(int*)((byte*)target + 4) = counter;
        if (counter != 0)
            Interlocked.Increment(ref *(int*)(counter + 4));
    }

    /// <summary>Assignment: the source's counter gains a use before the target's old one loses it.</summary>
    internal static unsafe void AssignElementHandle(boost.ElementHandle* target, boost.ElementHandle* source)
    {
        byte* old = stackalloc byte[8];
        *(long*)old = *(long*)target;
        ConstructElementHandle(target, source);
        ReleaseElementHandle((boost.ElementHandle*)old);
    }

    /// <summary>The destructor: the counter block (if any) loses one use.</summary>
    internal static unsafe void ReleaseElementHandle(boost.ElementHandle* current)
    {
        // The shared count at +4 is released as ReleaseSharedCount releases one: by its address.
        if (*(int*)((byte*)current + 4) != 0)
            ReleaseCount((boost.detail.sp_counted_base*)((byte*)current + 4));
    }

    /// <summary>The stream's base holds the shared buffer: releasing it is the shared_ptr's.</summary>
    internal static unsafe void ResetStreamImpl(boost.StreamImpl* impl) => ReleaseElementHandle((boost.ElementHandle*)impl);

    /// <summary>The 8-byte owned object is a shared handle (null while its first word is 0).</summary>
    internal static unsafe void DestroyObjectBase(boost.ObjectBase* item) => ReleaseElementHandle((boost.ElementHandle*)item);

    internal static unsafe void CopyReferenceValue(PresentationParametersList.ReferenceValue* _Ptr, PresentationParametersList.ReferenceValue* _Val)
    {
        ConstructElementHandle((boost.ElementHandle*)_Ptr, (boost.ElementHandle*)_Val);
    }

    /// <summary>An icon is 12 bytes: a plain word, then its shared handle at +4.</summary>
    internal static unsafe void InitDeletableIcon(DeletableIcon* _Ptr, DeletableIcon* _Val)
    {
        *(int*)_Ptr = *(int*)_Val;
        ConstructElementHandle((boost.ElementHandle*)((byte*)_Ptr + 4), (boost.ElementHandle*)((byte*)_Val + 4));
    }

    /// <summary>vector&lt;handle&gt;::clear: the handles are released, the storage is kept.</summary>
    internal static unsafe void ClearPointerVector(std.NativeViewIconList* target)
    {
        for (byte* current = (byte*)*(int*)((byte*)target + 12); current != (byte*)*(int*)((byte*)target + 16); current += 8)
            ReleaseElementHandle((boost.ElementHandle*)current);
        *(int*)((byte*)target + 16) = *(int*)((byte*)target + 12);
    }

    /// <summary>Copies [first, last) over the live handles at dest; returns the end of the copy.</summary>
    internal static unsafe boost.ElementHandle* CopyElementHandles(boost.ElementHandle* first, boost.ElementHandle* last, boost.ElementHandle* dest)
    {
        for (; first != last; first = (boost.ElementHandle*)((byte*)first + 8), dest = (boost.ElementHandle*)((byte*)dest + 8))
            AssignElementHandle(dest, first);
        return dest;
    }

    /// <summary>Copy-constructs [first, last) into the raw slots at dest; returns the end.</summary>
    internal static unsafe boost.ElementHandle* CopyConstructElementHandles(std.NativeViewIconList* target, boost.ElementHandle* first, boost.ElementHandle* last, boost.ElementHandle* dest)
    {
        for (; first != last; first = (boost.ElementHandle*)((byte*)first + 8), dest = (boost.ElementHandle*)((byte*)dest + 8))
            ConstructElementHandle(dest, first);
        return dest;
    }

    // std::locale: one word, the address of its reference-counted implementation, whose count is
    // at +4 (the facet layout). A count of -1 marks an implementation that is never freed.

    internal static unsafe void CopyLocale(std.locale* locale, std.locale* other)
    {
        int implementation = *(int*)other;
        *(int*)locale = implementation;
        if (implementation != 0 && *(int*)(implementation + 4) != -1)
            Interlocked.Increment(ref *(int*)(implementation + 4));
    }

    internal static unsafe void DestroyLocale(std.locale* locale)
    {
        int implementation = *(int*)locale;
        if (implementation != 0 && *(int*)(implementation + 4) > 0 && Interlocked.Decrement(ref *(int*)(implementation + 4)) == 0)
            delete(implementation);
    }

    /// <summary>
    /// optional&lt;locale&gt; assignment (flag byte, locale at +4): a set source is copied in, an
    /// empty one empties the target.
    /// </summary>
    internal static unsafe void CopyOptionalLocale(boost.optional_detail.OptionalLocale* target, boost.LocaleHolder* source)
    {
        std.locale* value = (std.locale*)((byte*)target + 4);
        if (*(byte*)target != 0)
        {
            if (*(byte*)source != 0 && *(int*)value == *(int*)((byte*)source + 4))
                return;
            DestroyLocale(value);
            *(byte*)target = 0;
        }
        if (*(byte*)source != 0)
        {
            CopyLocale(value, (std.locale*)((byte*)source + 4));
            *(byte*)target = 1;
        }
    }

    // std::string (see wstring.cs): 16 characters inline while the capacity at +24 is below 16.

    private static unsafe void narrow_init(std.NarrowStdString* s)
    {
        *(int*)s = 0;
        *(uint*)((byte*)s + 20) = 0;
        *(uint*)((byte*)s + 24) = 15;
        *((byte*)s + 4) = 0;
    }

    /// <summary>Grows the capacity to hold at least count characters, keeping the text.</summary>
    private static unsafe void narrow_reserve(std.NarrowStdString* s, uint count)
    {
        uint capacity = *(uint*)((byte*)s + 24);
        if (count <= capacity)
            return;
        uint new_capacity = Math.Max(count | 15u, capacity + capacity / 2);
        sbyte* buffer = (sbyte*)@new(new_capacity + 1);
        Buffer.MemoryCopy(GetNarrowStringData(s), buffer, new_capacity + 1, GetNarrowStringLength(s) + 1);
        if (capacity > 15)
            delete(GetNarrowStringData(s));
        *(int*)((byte*)s + 4) = (int)buffer;
        *(uint*)((byte*)s + 24) = new_capacity;
    }

    /// <summary>Assignment from another string.</summary>
    internal static unsafe void CopyNarrowString(std.NarrowStdString* target, std.NarrowStdString* source)
    {
        if (target == source)
            return;
        uint size = GetNarrowStringLength(source);
        narrow_reserve(target, size);
        Buffer.MemoryCopy(GetNarrowStringData(source), GetNarrowStringData(target), size + 1, size);
        *(uint*)((byte*)target + 20) = size;
        GetNarrowStringData(target)[size] = 0;
    }

    /// <summary>resize: truncates, or pads with zero characters.</summary>
    internal static unsafe void InitNarrowString(std.NarrowStdString* s, uint size)
    {
        uint old_size = GetNarrowStringLength(s);
        narrow_reserve(s, size);
        for (uint i = old_size; i < size; i++)
            GetNarrowStringData(s)[i] = 0;
        *(uint*)((byte*)s + 20) = size;
        GetNarrowStringData(s)[size] = 0;
    }

    /// <summary>Frees the heap buffer and leaves an empty inline string.</summary>
    internal static unsafe void DestroyNarrowString(std.NarrowStdString* s)
    {
        if (*(uint*)((byte*)s + 24) > 15)
            delete(GetNarrowStringData(s));
        narrow_init(s);
    }

    // The format's items (100 bytes): argument number at +0, the text at +4 and the appendix at +32
    // (strings), the stream state at +60 with its optional locale at +84, truncation at +92 and the
    // padding scheme at +96.

    internal static unsafe void CopyConstructRecord(boost.io.detail.RecordEntry* _Ptr, boost.io.detail.RecordEntry* _Val)
    {
        *(int*)_Ptr = *(int*)_Val;
        narrow_init((std.NarrowStdString*)((byte*)_Ptr + 4));
        CopyNarrowString((std.NarrowStdString*)((byte*)_Ptr + 4), (std.NarrowStdString*)((byte*)_Val + 4));
        narrow_init((std.NarrowStdString*)((byte*)_Ptr + 32));
        CopyNarrowString((std.NarrowStdString*)((byte*)_Ptr + 32), (std.NarrowStdString*)((byte*)_Val + 32));
        AssignState((boost.io.detail.StreamState*)((byte*)_Ptr + 60), (boost.io.detail.StreamState*)((byte*)_Val + 60));
        *(int*)((byte*)_Ptr + 92) = *(int*)((byte*)_Val + 92);
        *(int*)((byte*)_Ptr + 96) = *(int*)((byte*)_Val + 96);
    }

    internal static unsafe void DestroyRecord(boost.io.detail.RecordEntry* current)
    {
        ReleaseLocaleState((boost.io.detail.StreamState*)((byte*)current + 60));
        DestroyNarrowString((std.NarrowStdString*)((byte*)current + 32));
        DestroyNarrowString((std.NarrowStdString*)((byte*)current + 4));
    }

    /// <summary>
    /// std::exception's teardown (vtable, message at +4, a flag at +8 saying the message is
    /// owned): an owned message is freed.
    /// </summary>
    internal static unsafe void DestroyBadCast(std.bad_cast* error)
    {
        if (*(int*)((byte*)error + 8) != 0)
            delete(*(int*)((byte*)error + 4));
    }

    /// <summary>
    /// ctype&lt;char&gt;::is on the classic table, with the library's masks: 1 upper, 2 lower, 4 digit,
    /// 8 space, 16 punctuation, 32 control, 64 blank, 128 hex digit, 256 alphabetic. Characters
    /// above 127 belong to no class.
    /// </summary>
    internal static unsafe bool IsCharacterClass(std.CharacterFacet* fac, int mask, sbyte c)
    {
        int ch = c, classes = 0;
        if (ch >= 'A' && ch <= 'Z')
            classes = 1 | 256;
        else if (ch >= 'a' && ch <= 'z')
            classes = 2 | 256;
        else if (ch >= '0' && ch <= '9')
            classes = 4 | 128;
        else if (ch == ' ')
            classes = 8 | 64;
        else if (ch >= 9 && ch <= 13)
            classes = 8 | 32;
        else if ((ch >= 0 && ch < 32) || ch == 127)
            classes = 32;
        else if (ch > 32 && ch < 127)
            classes = 16;
        if ((ch >= 'A' && ch <= 'F') || (ch >= 'a' && ch <= 'f'))
            classes |= 128;
        return (classes & mask) != 0;
    }

    /// <summary>ctype&lt;char&gt;::narrow: a narrow character is its own narrow form.</summary>
    internal static unsafe sbyte NarrowCharacter(std.CharacterFacet* fac, sbyte c, sbyte deflt) => c;

    /// <summary>operator&lt;&lt;(unsigned short): written as the number it is.</summary>
    internal static unsafe void WriteUnsignedShort(std.OutputStream* os, ushort value) => StreamInsertInt(os, value);

    /// <summary>The exit handler RegisterExitHandler3 registers: no static object of the program needs tearing down.</summary>
    internal static void OnProcessExit3()
    {
    }
}
