using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

internal partial class Module1
{
    /// <summary>aligned_storage::address(), the same operation as for the optionals.</summary>
    internal static unsafe void* AsVoidPointer(boost.VariantStorage* storage)
    {
        return AsVoidStorage((boost.optional_detail.OptionalStorage*)storage);
    }

    /// <summary>
    /// _Set_container: the iterator takes the container's auxiliary object, the block at the
    /// container's first word that points back at the container (AllocateContainerAux). A container
    /// built with zeroed first words gets that block here, once, whichever thread comes first.
    /// </summary>
    internal static unsafe void CopyIteratorBaseFrom(std._Iterator_base_aux* iterator, std._Container_base_aux* _Pvector)
    {
        if (*(int*)_Pvector == 0)
        {
            lock (container_aux_lock)
            {
                if (*(int*)_Pvector == 0)
                {
                    AllocateContainerAux((std.ItemIdAuxContainerHolder*)_Pvector, null);
                }
            }
        }
        *(int*)iterator = *(int*)_Pvector;
    }

    private static readonly object container_aux_lock = new object();

    internal static unsafe RelativePath* GetOptionalPath(boost.optional_detail.OptionalPath* a)
    {
        return GetOptionalValue((boost.OptionalRelativePath*)a);
    }

    internal static unsafe void* GetStoragePointer(boost.VariantStorage* storage)
    {
        return AsVoidPointer(storage);
    }

    /// <summary>
    /// Variant assignment. The same alternative is assigned in place; another one is destroyed
    /// (the destroyer visitor) and the right side's value copied into the storage.
    /// </summary>
    internal static unsafe void AssignServerPathVariant(boost.PathVariant* target, boost.PathVariant* path)
    {
        if (target == path)
        {
            return;
        }
        void* content = path_variant_content(path);
        if (ToOrdinal(path) == 0)
        {
            AssignServerVariantAbsolutePath(target, (AbsolutePath*)content);
        }
        else
        {
            AssignServerVariantServerName(target, (ServerName*)content);
        }
    }

    /// <summary>ostream &lt;&lt; const char*: the bytes up to the terminator.</summary>
    internal static unsafe void StreamInsertNarrowText(std.OutputStream* os, sbyte* chars)
    {
        var text = new StringBuilder();
        for (; *chars != 0; chars++)
        {
            text.Append((char)(byte)*chars);
        }
        stream_put(os, "", text.ToString(), false);
    }

    /// <summary>vector&lt;wchar_t&gt;::push_back (the back_insert_iterator's container).</summary>
    internal static unsafe void PushBackChar(std.CharSequence* vector, char* _Val)
    {
        char value = *_Val;
        void* old;
        *(char*)vector_append_slot(vector, 2, 2147483647u, out old) = value;
        delete(old);
        *(uint*)((byte*)vector + 16) += 2;
    }

    internal static unsafe void SetWhichIndex(boost.PathVariant* a, int which)
    {
        *(int*)a = which;
    }

    internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        sbyte temp = *_Left;
        *_Left = *_Right;
        *_Right = temp;
    }

    /// <summary>which(): a negative index marks a backup copy, the same rule as GetRawBlockWhich.</summary>
    internal static unsafe int ToOrdinal(boost.PathVariant* a)
    {
        return GetRawBlockWhich((boost.RawBlock*)a);
    }

    /// <summary>~vector&lt;char&gt;.</summary>
    internal static unsafe void DestroyByteVector(std.ByteVectorAlt* vector)
    {
        ClearVector((std.ByteVector*)vector);
    }

    /// <summary>_Xlen: the vector cannot grow that far.</summary>
    internal static unsafe void ThrowByteVectorLengthError()
    {
        ThrowLengthError();
    }

    internal static unsafe void DestroyByteRange(sbyte* _First, sbyte* _Last, std.VectorAllocator* allocator)
    {
        DestroyRange(_First, _Last, allocator, default(std._Scalar_ptr_iterator_tag));
    }

    internal static unsafe void UninitializedFillBytes(sbyte* _Ptr, uint _Count, sbyte* _Val, std.VectorAllocator* allocator)
    {
        FillRangeChecked(_Ptr, _Count, _Val, allocator, default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    internal static unsafe void FillByteCount(sbyte* _First, uint _Count, sbyte* _Val)
    {
        FillRangeUnchecked(_First, _Count, _Val, default(std._Range_checked_iterator_tag));
    }

    /// <summary>Copies the characters between two string iterators (position at +4) to _Ptr.</summary>
    internal static unsafe char* UninitializedCopyWideChars(std.IterCursor _First, std.IterCursor _Last, char* _Ptr, std.CharacterAllocator* allocator)
    {
        return CopyCharsForward(GetIterBase(&_First), GetIterBase(&_Last), _Ptr, default(std.random_access_iterator_tag), default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    internal static unsafe sbyte* UninitializedCopyBytes(sbyte* _First, sbyte* _Last, sbyte* _Ptr, std.VectorAllocator* allocator)
    {
        return CopyBytesForward(_First, _Last, _Ptr, allocator, default(std._Scalar_ptr_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    /// <summary>Copies the bytes between two checked iterators (position at +4) to _Ptr.</summary>
    internal static unsafe sbyte* UninitializedCopyIteratorBytes(std.ByteIterator _First, std.ByteIterator _Last, sbyte* _Ptr, std.VectorAllocator* allocator)
    {
        return UninitializedCopyBytes((sbyte*)*(uint*)((byte*)&_First + 4), (sbyte*)*(uint*)((byte*)&_Last + 4), _Ptr, allocator);
    }

    internal static unsafe sbyte* UninitializedMoveBytes(sbyte* _First, sbyte* _Last, sbyte* _Dest, std.VectorAllocator* _Al)
    {
        return UninitializedCopyBytes(_First, _Last, _Dest, _Al);
    }

    /// <summary>format % const char*.</summary>
    internal static unsafe boost.BoostPathBuilder* FeedFormatNarrowText(boost.BoostPathBuilder* a, sbyte** x)
    {
        format_feed(a, false, os => WriteStringOrdinal((std.OutputStream*)os, x));
        return a;
    }

    /// <summary>format % int.</summary>
    internal static unsafe boost.BoostPathBuilder* FeedFormatInt(boost.BoostPathBuilder* a, int* x)
    {
        format_feed(a, false, os => WriteIntOrdinal((std.OutputStream*)os, x));
        return a;
    }

    /// <summary>A local root: a drive root such as C:\, or / on Linux.</summary>
    internal static unsafe bool IsLocalRootPath(std.NativeWideString* path)
    {
        char* text = GetWideStringData(path);
        uint length = GetWideStringLength(path);
        return length == 1 ? text[0] == '/' : length == 3 && char.IsLetter(text[0]) && text[0] < 128 && text[1] == ':' && text[2] == '\\';
    }

    /// <summary>A share root: \\server\share.</summary>
    internal static unsafe bool IsShareRootPath(std.NativeWideString* path)
    {
        char* text = GetWideStringData(path);
        uint length = GetWideStringLength(path);
        uint server = unc_name_end(text, length, 2);
        return server > 2 && server < length && text[server] == '\\' && unc_name_end(text, length, server + 1) == length && length > server + 1;
    }

    /// <summary>A server root: \\server.</summary>
    internal static unsafe bool IsServerRootPath(std.NativeWideString* path)
    {
        char* text = GetWideStringData(path);
        uint length = GetWideStringLength(path);
        return length > 2 && unc_name_end(text, length, 2) == length;
    }

    /// <summary>
    /// The end of the name starting at start, or 0 when the text does not start with two
    /// backslashes. A name runs to the next separator.
    /// </summary>
    private static unsafe uint unc_name_end(char* text, uint length, uint start)
    {
        if (length < 2 || text[0] != '\\' || text[1] != '\\')
        {
            return 0;
        }
        while (start < length && text[start] != '\\' && text[start] != '/')
        {
            start++;
        }
        return start;
    }

    /// <summary>
    /// Variant equality: the same alternative, then the comparer visitor, which holds the left
    /// variant, applied to the right one.
    /// </summary>
    internal static unsafe bool ServerPathVariantEquals(boost.PathVariant* lhs, boost.PathVariant* rhs)
    {
        if (ToOrdinal(lhs) != ToOrdinal(rhs))
        {
            return false;
        }
        int comparer;
        SetVisitor((boost.detail.variant.ConstVisitor*)&comparer, (boost.detail.variant.VariantVisitor*)lhs);
        return ApplyConstVisitor(rhs, (boost.detail.variant.ConstVisitor*)&comparer);
    }

    /// <summary>variant = AbsolutePath.</summary>
    internal static unsafe void AssignServerVariantAbsolutePath(boost.PathVariant* variant, AbsolutePath* path)
    {
        if (ToOrdinal(variant) == 0)
        {
            AssignAbsolutePath((AbsolutePath*)path_variant_content(variant), path);
        }
        else
        {
            path_variant_destroy(variant);
            AssignAbsoluteOperand(variant, path, 0, default(boost.mpl.ObjectTag));
        }
    }

    /// <summary>variant = ServerName.</summary>
    internal static unsafe void AssignServerVariantServerName(boost.PathVariant* variant, ServerName* path)
    {
        if (ToOrdinal(variant) == 1)
        {
            AssignWideString((std.NativeWideString*)path_variant_content(variant), (std.NativeWideString*)path);
        }
        else
        {
            path_variant_destroy(variant);
            AssignServerOperand(variant, path, 0, default(boost.mpl.ObjectTag));
        }
    }

    /// <summary>Copies a ServerName into the variant's storage; it is alternative 1.</summary>
    internal static unsafe int ConstructServerVariantServerName(void* storage, ServerName* operand)
    {
        ConstructWideString((std.NativeWideString*)storage, (std.NativeWideString*)operand);
        return 1;
    }

    /// <summary>Copies an AbsolutePath into the variant's storage; it is alternative 0.</summary>
    internal static unsafe int ConstructServerVariantAbsolutePath(void* storage, AbsolutePath* operand)
    {
        ConstructAbsolutePath((AbsolutePath*)storage, operand);
        return 0;
    }

    internal static unsafe bool ServerVariantConstVisitation(int internal_which, int logical_which, boost.detail.variant.ConstVisitor* visitor, void* storage)
    {
        return DispatchConstVisitor(internal_which, logical_which, visitor, storage, default(boost.mpl.ObjectTag), default(boost.PathVariant.has_fallback_type_), null, null);
    }

    internal static unsafe void ServerVariantMutableVisitation(int internal_which, int logical_which, boost.detail.variant.MutableVisitor* visitor, void* storage)
    {
        DispatchMutableVisitor(internal_which, logical_which, visitor, storage, default(boost.mpl.ObjectTag), default(boost.PathVariant.has_fallback_type_), null, null);
    }

    internal static unsafe AbsolutePath* ServerVariantPathVisitation(int internal_which, int logical_which, boost.detail.variant.PathVisitor* visitor, void* storage)
    {
        return DispatchPathVisitor(internal_which, logical_which, visitor, storage, default(boost.mpl.ObjectTag), default(boost.PathVariant.has_fallback_type_), null, null);
    }

    internal static unsafe ServerName* ServerVariantNameVisitation(int internal_which, int logical_which, boost.detail.variant.ServerVisitor* visitor, void* storage)
    {
        return VisitServerNameByIndex(internal_which, logical_which, visitor, storage, default(boost.mpl.ObjectTag), default(boost.PathVariant.has_fallback_type_), null, null);
    }

    internal static unsafe bool CompareServerVariantAbsolutePath(int internal_which, boost.detail.variant.ConstVisitor* visitor, void* storage, void* typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        return TryVisitAbsolutePath(internal_which, visitor, storage, null, default(boost.mpl.ObjectTag));
    }

    internal static unsafe bool CompareServerVariantServerName(int internal_which, boost.detail.variant.ConstVisitor* visitor, void* storage, void* typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        return TryVisitServerName(internal_which, visitor, storage, null, default(boost.mpl.ObjectTag));
    }

    /// <summary>The destroyer on an AbsolutePath; a backup copy (negative index) is also freed.</summary>
    internal static unsafe void DestroyServerVariantAbsolutePath(int internal_which, boost.detail.variant.MutableVisitor* visitor, void* storage, void* typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        if (internal_which >= 0)
        {
            DestroyAbsolutePath((AbsolutePath*)storage);
        }
        else if ((void*)*(uint*)storage != null)
        {
            DestroyAbsolutePath((AbsolutePath*)*(uint*)storage);
            delete((void*)*(uint*)storage);
        }
    }

    /// <summary>The destroyer on a ServerName; a backup copy (negative index) is also freed.</summary>
    internal static unsafe void DestroyServerVariantServerName(int internal_which, boost.detail.variant.MutableVisitor* visitor, void* storage, void* typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        if (internal_which >= 0)
        {
            DestroyWideString((std.NativeWideString*)storage);
        }
        else if ((void*)*(uint*)storage != null)
        {
            DestroyWideString((std.NativeWideString*)*(uint*)storage);
            delete((void*)*(uint*)storage);
        }
    }

    /// <summary>get&lt;AbsolutePath&gt; on alternative 0: the stored path.</summary>
    internal static unsafe AbsolutePath* GetServerVariantAbsolutePath(int internal_which, boost.detail.variant.PathVisitor* visitor, void* storage, void* typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        return GetAbsolutePathStorage(internal_which, (boost.detail.variant.AbsolutePathGetter*)visitor, storage, null, default(boost.mpl.ObjectTag));
    }

    /// <summary>get&lt;AbsolutePath&gt; on alternative 1, a ServerName: none.</summary>
    internal static unsafe AbsolutePath* GetNullPathForServerName(int internal_which, boost.detail.variant.PathVisitor* visitor, void* storage, void* typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        return GetAbsolutePathFallback(internal_which, (boost.detail.variant.AbsolutePathGetter*)visitor, storage, null, default(boost.mpl.ObjectTag));
    }

    /// <summary>allocator&lt;char&gt;::allocate.</summary>
    internal static unsafe sbyte* AllocateByteStorage(std.VectorAllocator* allocator, uint _Capacity)
    {
        return (sbyte*)@new(_Capacity);
    }

    /// <summary>ostream &lt;&lt; int.</summary>
    internal static unsafe void StreamInsertInt(std.OutputStream* os, int value)
    {
        stream_integer(os, value, true);
    }

    internal static unsafe void DeallocateByteStorage(std.VectorAllocator* allocator, sbyte* ptr, uint count)
    {
        delete(ptr);
    }

    /// <summary>allocator&lt;char&gt;::max_size.</summary>
    internal static unsafe uint ByteAllocatorMaxSize(std.VectorAllocator* allocator)
    {
        return uint.MaxValue;
    }

    /// <summary>
    /// += on an iterator over a RelativePath (28-byte FileName elements). The target may be any
    /// position from the first element to the end.
    /// </summary>
    internal static unsafe std.BaseIterator* AdvanceIterator(std.BaseIterator* iterator, int _Off)
    {
        if (!IsIteratorBaseValid((std._Iterator_base_aux*)iterator))
        {
            _invalid_parameter_noinfo();
        }
        uint* current = (uint*)((byte*)iterator + 4);
        byte* container = (byte*)GetIteratorContainer((std._Iterator_base_aux*)iterator);
        byte* target = (byte*)*current + _Off * 28;
        if (target > (byte*)*(uint*)(container + 16) || target < (byte*)*(uint*)(container + 12))
        {
            _invalid_parameter_noinfo();
        }
        *current = (uint)target;
        return iterator;
    }

    internal static unsafe void ResetIteratorBase(std._Iterator_base_aux* iterator)
    {
        *(int*)iterator = 0;
    }

    /// <summary>
    /// Copy construction of an AbsolutePath: the root string, then the optional relative path.
    /// </summary>
    internal static unsafe void ConstructAbsolutePath(AbsolutePath* target, AbsolutePath* source)
    {
        ConstructWideString((std.NativeWideString*)target, (std.NativeWideString*)source);
        boost.OptionalRelativePath* relative = (boost.OptionalRelativePath*)((byte*)source + 28);
        ResetFlag((boost.OptionalRelativePath*)((byte*)target + 28));
        if (!IsOptionalEmpty(relative))
        {
            InitializeFromRelativePath((boost.OptionalRelativePath*)((byte*)target + 28), GetOptionalValue(relative));
        }
    }

    internal static unsafe void AssignAbsolutePath(AbsolutePath* target, AbsolutePath* source)
    {
        AssignWideString((std.NativeWideString*)target, (std.NativeWideString*)source);
        AssignOptionalPath((boost.optional_detail.OptionalPath*)((byte*)target + 28), (boost.OptionalRelativePath*)((byte*)source + 28));
    }

    /// <summary>The value a PathVariant holds: in its storage, or behind it for a backup copy.</summary>
    private static unsafe void* path_variant_content(boost.PathVariant* variant)
    {
        void* storage = GetStoragePointer((boost.VariantStorage*)((byte*)variant + 4));
        return *(int*)variant >= 0 ? storage : (void*)*(uint*)storage;
    }

    private static unsafe void path_variant_destroy(boost.PathVariant* variant)
    {
        int destroyer = 0;
        ApplyMutableVisitor(variant, (boost.detail.variant.MutableVisitor*)&destroyer);
    }

    /// <summary>
    /// push_back's storage step for a vector (+12 first, +16 last, +20 end of storage) of elements
    /// of the given size: when the storage is full it grows by half, at least by one element, and
    /// the elements move bitwise (a pointer or a GCHandle keeps its meaning). Returns the slot past
    /// the last element; old is the storage to delete once the new element is built, since the
    /// value it is copied from may lie there.
    /// </summary>
    private static unsafe byte* vector_append_slot(void* vector, uint size, uint max_count, out void* old)
    {
        uint* first = (uint*)((byte*)vector + 12);
        uint* last = (uint*)((byte*)vector + 16);
        uint* end = (uint*)((byte*)vector + 20);
        old = null;
        if (*last != *end)
        {
            return (byte*)*last;
        }
        uint count = (*last - *first) / size;
        uint capacity = (*end - *first) / size;
        if (count >= max_count)
        {
            ThrowLengthError();
        }
        capacity = max_count - capacity / 2 < capacity ? 0 : capacity + capacity / 2;
        if (capacity < count + 1)
        {
            capacity = count + 1;
        }
        byte* storage = (byte*)@new(capacity * size);
        Buffer.MemoryCopy((void*)*first, storage, (long)capacity * size, (long)count * size);
        old = (void*)*first;
        *first = (uint)storage;
        *last = *first + count * size;
        *end = *first + capacity * size;
        return (byte*)*last;
    }

    // std::basic_ostream as the formatting code builds it (the stream in boost::io::detail::put):
    // +0 a GCHandle to the StringBuilder of the characters written (a narrow one by its byte
    // value), +4 the format flags, +8 the width, +12 the precision, +16 the fill character.
    private const int stream_size = 20;
    private const int ios_showpos = 0x20, ios_left = 0x40, ios_internal = 0x100, ios_adjustfield = 0x1C0;

    /// <summary>
    /// Writes prefix and body, padded with the fill to the width, which then goes back to 0:
    /// after them for left, between them for internal numbers, else before.
    /// </summary>
    private static unsafe void stream_put(void* os, string prefix, string body, bool number)
    {
        var text = (StringBuilder)GCHandle.FromIntPtr((IntPtr)(*(int*)os)).Target;
        int adjust = *(int*)((byte*)os + 4) & ios_adjustfield;
        int pad = *(int*)((byte*)os + 8) - prefix.Length - body.Length;
        string fill = pad > 0 ? new string(*(char*)((byte*)os + 16), pad) : "";
        *(int*)((byte*)os + 8) = 0;
        if (adjust == ios_left)
        {
            text.Append(prefix).Append(body).Append(fill);
        }
        else if (adjust == ios_internal && number)
        {
            text.Append(prefix).Append(fill).Append(body);
        }
        else
        {
            text.Append(fill).Append(prefix).Append(body);
        }
    }

    /// <summary>
    /// num_put for an int or unsigned: decimal with a sign, or the bits in octal or hex with
    /// showbase's 0 or 0x and uppercase's digits.
    /// </summary>
    private static unsafe void stream_integer(void* os, long value, bool signed)
    {
        int flags = *(int*)((byte*)os + 4);
        int radix = (flags & 0x800) != 0 ? 16 : (flags & 0x400) != 0 ? 8 : 10;
        if (radix == 10)
        {
            string sign = value < 0 ? "-" : signed && (flags & ios_showpos) != 0 ? "+" : "";
            stream_put(os, sign, Math.Abs(value).ToString(CultureInfo.InvariantCulture), true);
            return;
        }
        uint bits = (uint)value;
        string digits = Convert.ToString(bits, radix);
        string prefix = "";
        if ((flags & 8) != 0 && bits != 0)
        {
            prefix = radix == 16 ? "0x" : "0";
        }
        if ((flags & 4) != 0)
        {
            digits = digits.ToUpperInvariant();
            prefix = prefix.ToUpperInvariant();
        }
        stream_put(os, prefix, digits, true);
    }

    /// <summary>
    /// num_put for a double as the C library prints it: fixed (%f), scientific (%e, with a
    /// three-digit exponent) or else general (%g, trailing zeros dropped unless showpoint).
    /// </summary>
    private static unsafe void stream_double(void* os, double value)
    {
        int flags = *(int*)((byte*)os + 4);
        int precision = *(int*)((byte*)os + 12);
        bool point = (flags & 0x10) != 0;
        int floatfield = flags & 0x3000;
        if (precision < 0 || precision == 0 && floatfield != 0x2000)
        {
            precision = 6;
        }
        double magnitude = Math.Abs(value);
        string body;
        if (floatfield == 0x2000)
        {
            body = magnitude.ToString("F" + precision, CultureInfo.InvariantCulture);
        }
        else if (floatfield == 0x1000)
        {
            body = magnitude.ToString("E" + precision, CultureInfo.InvariantCulture);
        }
        else
        {
            string scientific = magnitude.ToString("E" + (precision - 1), CultureInfo.InvariantCulture);
            int exponent = int.Parse(scientific.Substring(scientific.IndexOf('E') + 1), CultureInfo.InvariantCulture);
            body = exponent < -4 || exponent >= precision ? scientific : magnitude.ToString("F" + (precision - 1 - exponent), CultureInfo.InvariantCulture);
            if (!point && body.IndexOf('.') >= 0)
            {
                int e = body.IndexOf('E');
                string mantissa = (e < 0 ? body : body.Substring(0, e)).TrimEnd('0').TrimEnd('.');
                body = mantissa + (e < 0 ? "" : body.Substring(e));
            }
        }
        if (point && body.IndexOf('.') < 0)
        {
            int e = body.IndexOf('E');
            body = e < 0 ? body + "." : body.Insert(e, ".");
        }
        if ((flags & 4) == 0)
        {
            body = body.ToLowerInvariant();
        }
        string sign = value < 0 ? "-" : (flags & ios_showpos) != 0 ? "+" : "";
        stream_put(os, sign, body, true);
    }

    // boost::basic_format (the same layout for char and wchar_t): +0 the items, a vector of
    // 100-byte format_items (+0 argument number, +4 result string, +60 the stream state: width,
    // precision, fill, flags; +92 truncation, +96 padding scheme), +24 bound_ (a vector<bool>: size
    // at +32, words from +48), +64 cur_arg_, +68 num_args_, +72 dumped_, +104 the exception bits.

    /// <summary>
    /// feed: after a dump the format is cleared first; then the argument is put into every item
    /// that refers to it, and the next unbound argument becomes current. An argument past the
    /// last throws only when the too_many_args bit (4) is set.
    /// </summary>
    private static unsafe void format_feed(void* format, bool wide, Action<IntPtr> put_last)
    {
        byte* self = (byte*)format;
        if (*(self + 72) != 0)
        {
            format_clear(self, wide);
        }
        int* cur_arg = (int*)(self + 64);
        int num_args = *(int*)(self + 68);
        if (*cur_arg >= num_args)
        {
            if ((*(self + 104) & 4) != 0)
            {
                throw new FormatException("boost::too_many_args: format-string referred to less arguments than were passed");
            }
        }
        else
        {
            for (byte* item = (byte*)*(uint*)(self + 12); item != (byte*)*(uint*)(self + 16); item += 100)
            {
                if (*(int*)item == *cur_arg)
                {
                    format_put(item, wide, put_last);
                }
            }
        }
        ++*cur_arg;
        while (*cur_arg < num_args && format_bound(self, *cur_arg))
        {
            ++*cur_arg;
        }
    }

    /// <summary>bound_[argument]; false while nothing is bound.</summary>
    private static unsafe bool format_bound(byte* self, int argument)
    {
        return *(uint*)(self + 32) != 0 && ((((uint*)*(uint*)(self + 48))[argument >> 5] >> (argument & 31)) & 1) != 0;
    }

    /// <summary>basic_format::clear: empties the results of the unbound arguments.</summary>
    private static unsafe void format_clear(byte* self, bool wide)
    {
        for (byte* item = (byte*)*(uint*)(self + 12); item != (byte*)*(uint*)(self + 16); item += 100)
        {
            if (*(int*)item < 0 || !format_bound(self, *(int*)item))
            {
                if (wide)
                {
                    ResizeWideString((std.NativeWideString*)(item + 4), 0);
                }
                else
                {
                    ResizeNarrowString((std.NarrowStdString*)(item + 4), 0);
                }
            }
        }
        int* cur_arg = (int*)(self + 64);
        *cur_arg = 0;
        *(self + 72) = 0;
        while (*cur_arg < *(int*)(self + 68) && format_bound(self, *cur_arg))
        {
            ++*cur_arg;
        }
    }

    /// <summary>
    /// boost::io::detail::put: writes the argument through a stream set up from the item's state
    /// and stores it, truncated and padded, as the item's result.
    /// </summary>
    private static unsafe void format_put(byte* item, bool wide, Action<IntPtr> put_last)
    {
        int flags = *(int*)(item + 72);
        int width = *(int*)(item + 60);
        int truncate = *(int*)(item + 92);
        int scheme = *(int*)(item + 96);
        char fill = wide ? *(char*)(item + 68) : (char)*(item + 68);
        fill = fill == '\0' ? ' ' : fill;
        width = width == -1 ? 0 : width;
        bool two_stepped = (flags & ios_internal) != 0 && width != 0;
        string text = format_write(item, fill, two_stepped ? width : 0, put_last, "");
        char prefix_space = (scheme & 2) != 0 && (text.Length == 0 || text[0] != '+' && text[0] != '-') ? ' ' : '\0';
        if (!two_stepped)
        {
            uint size = Math.Min((uint)(truncate - (prefix_space != 0 ? 1 : 0)), (uint)text.Length);
            format_store(item + 4, wide, text, size, width, fill, flags, prefix_space, (scheme & 4) != 0);
            return;
        }
        // Internal padding: padded once by the stream; when that does not give exactly the width,
        // written again unpadded, and the fill goes where the two writes first differ.
        if (text.Length != width || width > truncate || prefix_space != 0)
        {
            string minimal = format_write(item, fill, 0, put_last, prefix_space != 0 ? " " : "");
            if (minimal.Length == 0 && (scheme & 2) != 0)
            {
                prefix_space = ' ';
                minimal = " ";
            }
            minimal = minimal.Substring(0, Math.Min(Math.Max(truncate, 0), minimal.Length));
            if (width <= minimal.Length)
            {
                text = minimal;
            }
            else
            {
                int skip = prefix_space != 0 ? 1 : 0;
                int limit = Math.Min(text.Length + skip, minimal.Length);
                int i = skip;
                while (i < limit && minimal[i] == text[i - skip])
                {
                    i++;
                }
                if (i >= minimal.Length)
                {
                    i = skip;
                }
                text = minimal.Substring(0, i) + new string(fill, width - minimal.Length) + minimal.Substring(i);
            }
        }
        format_store(item + 4, wide, text, (uint)text.Length, 0, fill, flags, '\0', false);
    }

    /// <summary>The text put_last writes on a stream with the item's state and the given width.</summary>
    private static unsafe string format_write(byte* item, char fill, int width, Action<IntPtr> put_last, string start)
    {
        var text = new StringBuilder(start);
        GCHandle handle = GCHandle.Alloc(text);
        byte* os = stackalloc byte[stream_size];
        *(int*)os = (int)GCHandle.ToIntPtr(handle);
        *(int*)(os + 4) = *(int*)(item + 72);
        *(int*)(os + 8) = width;
        *(int*)(os + 12) = *(int*)(item + 64) == -1 ? 6 : *(int*)(item + 64);
        *(char*)(os + 16) = fill;
        try
        {
            put_last((IntPtr)os);
        }
        finally
        {
            handle.Free();
        }
        return text.ToString();
    }

    /// <summary>mk_str into the item's narrow or wide result string.</summary>
    private static unsafe void format_store(byte* res, bool wide, string text, uint size, int width, char fill, int flags, char prefix_space, bool center)
    {
        if (wide)
        {
            fixed (char* chars = text)
            {
                WritePaddedText((std.NativeWideString*)res, chars, size, width, fill, flags, prefix_space, center);
            }
            return;
        }
        sbyte* bytes = stackalloc sbyte[text.Length + 1];
        for (int i = 0; i < text.Length; i++)
        {
            bytes[i] = (sbyte)text[i];
        }
        WritePadded((std.NarrowStdString*)res, bytes, size, width, (sbyte)fill, flags, (sbyte)prefix_space, center);
    }
}
