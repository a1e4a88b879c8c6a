using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    // TestErrors (84 bytes): +0 the error text, +28 the informational text, +56 the list of error
    // prefixes (std::list<std::wstring>: +0 its iterator proxy, +20 the sentinel node, +24 the
    // count). A list node is 36 bytes: +0 next, +4 previous, +8 the string.

    /// <summary>The constructor: both texts empty and no prefix.</summary>
    internal static unsafe TestErrors* InitTestErrors(TestErrors* errors)
    {
        cli_to_wstring((std.NativeWideString*)errors, "");
        cli_to_wstring((std.NativeWideString*)((nint)errors + 28), "");
        std.NodeList* prefixes = (std.NodeList*)((nint)errors + 56);
        AllocateControlBlock((std.ProxyHolder*)prefixes, null);
        std.ListNodeBase._Node* head = AllocateNodes((std.NodeAllocator*)((nint)prefixes + 8), 1);
        ConstructNodeLinks((std.NodeLinkAllocator*)((nint)prefixes + 12), GetNodeLeftLink4(head), &head);
        ConstructNodeLinks((std.NodeLinkAllocator*)((nint)prefixes + 12), GetNodeRightLink4(head), &head);
        *(int*)((nint)prefixes + 20) = (int)head;
        *(int*)((nint)prefixes + 24) = 0;
        return errors;
    }

    internal static unsafe void DestroyTestErrors(TestErrors* errors)
    {
        ClearList((std.NodeList*)((nint)errors + 56));
        DestroyTreeRoot((std.ListValueBase*)((nint)errors + 56));
        DestroyWideString((std.NativeWideString*)((nint)errors + 28));
        DestroyWideString((std.NativeWideString*)errors);
    }

    /// <summary>
    /// Appends one line to the error text: each prefix in the order set, each followed by ": ",
    /// then the error. For example prefixes "files" and "size" and the error "wrong" give
    /// "files: size: wrong".
    /// </summary>
    internal static unsafe void AddError(TestErrors* errors, std.NativeWideString* error)
    {
        std.NativeWideString* text = (std.NativeWideString*)errors;
        std.NativeWideString* separator = new_wstring(": ");
        std.ListNodeBase._Node* head = (std.ListNodeBase._Node*)*(int*)((nint)errors + 56 + 20);
        for (std.ListNodeBase._Node* node = (std.ListNodeBase._Node*)*(uint*)GetNodeLeftLink4(head); node != head; node = (std.ListNodeBase._Node*)*(uint*)GetNodeLeftLink4(node))
        {
            AppendWideString(text, GetNodeValue2(node));
            AppendWideString(text, separator);
        }
        AppendWideString(text, error);
        cli_to_wstring(separator, Environment.NewLine);
        AppendWideString(text, separator);
        DestroyWideString(separator);
        delete(separator);
    }

    /// <summary>Allocates count list nodes of 36 bytes; hint is the unused locality hint.</summary>
    internal static unsafe std.ListNodeBase._Node* AllocateNodeArray(uint _Count, int hint)
    {
        if (_Count > uint.MaxValue / 36u)
            throw new OutOfMemoryException();
        return (std.ListNodeBase._Node*)@new(_Count * 36u);
    }

    /// <summary>
    /// The variant comparer's right operand: lhs is the address of the left PathVariant, which
    /// holds an AbsolutePath too, since the comparer runs only when both hold the same type.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareAbsolutePath(int lhs, AbsolutePath* operand)
    {
        boost.detail.variant.AbsolutePathGetter getter;
        return CompareAbsolutePaths(null, GetAbsolutePathFromVariant((boost.PathVariant*)lhs, &getter), operand);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareServerName(int lhs, ServerName* operand)
    {
        boost.detail.variant.ServerNameGetter getter;
        return CompareServerNames(null, GetServerNameFromVariant((boost.PathVariant*)lhs, &getter), operand);
    }

    // boost::format (basic_format, the same layout for narrow and wide characters): +0 the items
    // (vector of 100-byte format_items), +24 bound_ (vector<bool>: +32 its size, +48 its words),
    // +64 cur_arg_, +68 num_args_, +72 dumped_, +104 the exceptions mask. An item: +0 argN_, +4
    // res_, +60 width, +64 precision, +68 fill, +72 flags, +92 truncate_, +96 pad_scheme_.

    /// <summary>The double as the stream writes it: fixed, scientific or general by the flags.</summary>
    private static string format_double(double x, int flags, int precision)
    {
        System.Globalization.CultureInfo invariant = System.Globalization.CultureInfo.InvariantCulture;
        bool upper = (flags & 0x4) != 0, fixed_point = (flags & 0x2000) != 0, scientific = (flags & 0x1000) != 0;
        string text;
        if (double.IsInfinity(x) || double.IsNaN(x))
            text = (x < 0 ? "-" : "") + (double.IsNaN(x) ? "1.#QNAN" : "1.#INF");
        else if (fixed_point && !scientific)
            text = x.ToString("F" + Math.Max(precision, 0), invariant);
        else if (scientific && !fixed_point)
            text = x.ToString((upper ? "E" : "e") + Math.Max(precision, 0), invariant);
        else
        {
            // %g: scientific below 1e-4 or from 10 to the precision on, trailing zeros dropped.
            int digits = precision <= 0 ? 6 : precision;
            string exponent = x.ToString((upper ? "E" : "e") + (digits - 1), invariant);
            int power = x == 0 ? 0 : int.Parse(exponent.Substring(exponent.IndexOfAny(new char[] { 'e', 'E' }) + 1), invariant);
            text = power < -4 || power >= digits ? exponent : x.ToString("F" + (digits - 1 - power), invariant);
            if ((flags & 0x10) == 0 && text.Contains("."))
            {
                int mark = text.IndexOfAny(new char[] { 'e', 'E' });
                string mantissa = mark < 0 ? text : text.Substring(0, mark);
                text = mantissa.TrimEnd('0').TrimEnd('.') + (mark < 0 ? "" : text.Substring(mark));
            }
        }
        return (flags & 0x20) != 0 && text[0] != '-' ? "+" + text : text;
    }

    private static unsafe bool format_bound(byte* format, int argument)
    {
        return argument >= 0 && (uint)argument < *(uint*)(format + 32) && (((uint*)*(uint*)(format + 48))[argument / 32] >> argument % 32 & 1) != 0;
    }

    /// <summary>
    /// put: the text of x, padded by mk_str to the item's width with its fill (internal adjustment
    /// pads after the sign), with a space before it under spacepad and cut to truncate_.
    /// </summary>
    private static unsafe void format_put(byte* item, bool wide, double x)
    {
        int width = *(int*)(item + 60), flags = *(int*)(item + 72), truncate = *(int*)(item + 92), pad = *(int*)(item + 96);
        char fill = wide ? *(char*)(item + 68) : (char)*(byte*)(item + 68);
        string text = format_double(x, flags, *(int*)(item + 64));
        char prefix = (pad & 2) != 0 && (text.Length == 0 || (text[0] != '+' && text[0] != '-')) ? ' ' : '\0';
        if ((flags & 0x100) != 0 && width != 0)
        {
            int sign = text.Length != 0 && (text[0] == '+' || text[0] == '-') ? 1 : 0;
            text = (prefix != 0 ? " " : "") + text;
            text = text.Substring(0, Math.Min(Math.Max(truncate, 0), text.Length));
            if (width > text.Length)
                text = text.Insert(sign + (prefix != 0 ? 1 : 0), new string(fill, width - text.Length));
            prefix = '\0';
            width = 0;
        }
        int size = Math.Min(Math.Max(truncate - (prefix != 0 ? 1 : 0), 0), text.Length);
        if (wide)
        {
            fixed (char* chars = text)
                WritePaddedText((std.NativeWideString*)(item + 4), chars, (uint)size, width, fill, flags, prefix, (pad & 4) != 0);
        }
        else
        {
            sbyte* chars = stackalloc sbyte[text.Length + 1];
            for (int i = 0; i < text.Length; i++)
                chars[i] = (sbyte)text[i];
            WritePadded((std.NarrowStdString*)(item + 4), chars, (uint)size, width, (sbyte)fill, flags, (sbyte)prefix, (pad & 4) != 0);
        }
    }

    /// <summary>
    /// format % x (feed): after a dump the unbound results are cleared first; x is put into every
    /// item of the current argument, which then moves on past the bound arguments.
    /// </summary>
    private static unsafe void format_feed(byte* format, bool wide, double x)
    {
        byte* first = (byte*)*(uint*)(format + 12), last = (byte*)*(uint*)(format + 16);
        int* current = (int*)(format + 64);
        if (format[72] != 0)
        {
            for (byte* item = first; item != last; item += 100)
                if (!format_bound(format, *(int*)item))
                {
                    if (wide)
                        wti((std.NativeWideString*)(item + 4), 0);
                    else
                        wwe((std.NarrowStdString*)(item + 4), 0);
                }
            for (*current = 0; *current < *(int*)(format + 68) && format_bound(format, *current); ++*current) { }
            format[72] = 0;
        }
        if (*current >= *(int*)(format + 68))
        {
            if ((format[104] & 4) != 0)
                throw new FormatException("boost::too_many_args: format-string referred to less arguments than were passed");
            return;
        }
        for (byte* item = first; item != last; item += 100)
            if (*(int*)item == *current)
                format_put(item, wide, x);
        for (++*current; *current < *(int*)(format + 68) && format_bound(format, *current); ++*current) { }
    }

    /// <summary>format % x on a narrow format.</summary>
    internal static unsafe boost.BoostPathBuilder* ConvertAdiValue(boost.BoostPathBuilder* builder, double* x)
    {
        format_feed((byte*)builder, false, *x);
        return builder;
    }

    /// <summary>format % x on a wide format.</summary>
    internal static unsafe boost.DoubleConverter* ConvertHcValue(boost.DoubleConverter* converter, double* x)
    {
        format_feed((byte*)converter, true, *x);
        return converter;
    }

    /// <summary>
    /// A checked vector iterator: it must belong to a vector and point before its last element.
    /// </summary>
    internal static unsafe FileName* DereferenceArrayIterator(std.ArrayIterator* iterator)
    {
        FileName* current = (FileName*)*(uint*)((nint)iterator + 4);
        if (!IsIteratorBaseValid((std._Iterator_base_aux*)iterator) || current >= (FileName*)*(uint*)((nint)GetIteratorContainer((std._Iterator_base_aux*)iterator) + 16))
            _invalid_parameter_noinfo();
        return current;
    }

    /// <summary>The container base's destructor frees the iterator proxy.</summary>
    internal static unsafe void FreeEyStorage(std.ContainerBase* arg0)
    {
        ReleaseBuffer((std.ProxyHolder*)arg0);
    }

    /// <summary>Same size and equal names, position by position.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FvEquals(std.FileList* _Left, std.FileList* _Right)
    {
        FileName* first = (FileName*)*(uint*)((nint)_Left + 12);
        FileName* last = (FileName*)*(uint*)((nint)_Left + 16);
        if ((byte*)last - (byte*)first != (byte*)*(uint*)((nint)_Right + 16) - (byte*)*(uint*)((nint)_Right + 12))
            return false;
        return FileNameRangesEqual(first, last, (FileName*)*(uint*)((nint)_Right + 12), default(std.forward_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FvLess(std.FileList* _Left, std.FileList* _Right)
    {
        return CompareFileNameRanges((FileName*)*(uint*)((nint)_Left + 12), (FileName*)*(uint*)((nint)_Left + 16), (FileName*)*(uint*)((nint)_Right + 12), (FileName*)*(uint*)((nint)_Right + 16));
    }

    internal static unsafe AbsolutePath* GetAbsolutePath(void* storage) => (AbsolutePath*)storage;

    internal static unsafe boost.detail.variant.AbsolutePathStorage* GetGcStorage(void* storage) => (boost.detail.variant.AbsolutePathStorage*)storage;

    /// <summary>max_size of a list of wide strings: the count of 28-byte strings in 4 GB.</summary>
    internal static unsafe uint GetMaxElementCount(std.ValueAllocator* arg0)
    {
        uint count = uint.MaxValue / 28u;
        return 0u < count ? count : 1u;
    }

    internal static unsafe ServerName* GetServerName(void* storage) => (ServerName*)storage;

    /// <summary>Placement new: the object goes where the caller says.</summary>
    internal static unsafe void* PlacementAllocate(uint size, void* _Ptr2) => _Ptr2;

    /// <summary>push_back of a copy of prefix.</summary>
    internal static unsafe void PushBackPrefix(std.NodeList* list, std.NativeWideString* prefix)
    {
        if (GetListSize(list) - 1u < (uint)*(int*)((nint)list + 24))
            ThrowLengthError();
        std.ListNodeBase._Node* head = (std.ListNodeBase._Node*)*(int*)((nint)list + 20);
        std.ListNodeBase._Node* last = (std.ListNodeBase._Node*)*(uint*)GetNodeRightLink4(head);
        std.ListNodeBase._Node* node = AllocateNodes((std.NodeAllocator*)((nint)list + 8), 1);
        ConstructNodeLinks((std.NodeLinkAllocator*)((nint)list + 12), GetNodeLeftLink4(node), &head);
        ConstructNodeLinks((std.NodeLinkAllocator*)((nint)list + 12), GetNodeRightLink4(node), &last);
        ConstructWideString(GetNodeValue2(node), prefix);
        *(int*)((nint)list + 24) += 1;
        *(int*)GetNodeRightLink4(head) = (int)node;
        *(int*)GetNodeLeftLink4(last) = (int)node;
    }

    internal static unsafe AbsolutePath* ReadAbsolutePath(boost.detail.variant.AbsolutePathStorage* operand) => (AbsolutePath*)*(uint*)operand;

    internal static unsafe ServerName* ReadServerName(boost.detail.variant.ServerNameStorage* operand) => (ServerName*)*(uint*)operand;

    /// <summary>pop_back on the prefix list of the TestErrors at address errors.</summary>
    internal static unsafe void RemoveErrorPrefix(int errors)
    {
        std.NodeList* list = (std.NodeList*)(errors + 56);
        if (IsListEmpty(list))
            _invalid_parameter_noinfo();
        std.ListNodeBase._Node* head = (std.ListNodeBase._Node*)*(int*)((nint)list + 20);
        std.ListNodeBase._Node* node = (std.ListNodeBase._Node*)*(uint*)GetNodeRightLink4(head);
        std.ListNodeBase._Node* previous = (std.ListNodeBase._Node*)*(uint*)GetNodeRightLink4(node);
        *(int*)GetNodeLeftLink4(previous) = (int)head;
        *(int*)GetNodeRightLink4(head) = (int)previous;
        FreeNode((std.NodeAllocator*)((nint)list + 8), node);
        FreeNodeMemory((std.NodeAllocator*)((nint)list + 8), node, 1);
        *(int*)((nint)list + 24) -= 1;
    }

    internal static unsafe AbsolutePath* ReturnNullAbsolutePath() => NullAbsolutePath();

    internal static unsafe ServerName* ReturnNullServerName() => NullServerName();

    /// <summary>
    /// numeric_cast's overflow handler: a double below int's range is a negative overflow, one
    /// above it a positive overflow; both throw.
    /// </summary>
    internal static unsafe void ValidateConversion(double s)
    {
        boost.numeric.range_check_result result = CheckDoubleRange(s);
        if (result == boost.numeric.range_check_result.cNegOverflow)
            throw new OverflowException("bad numeric conversion: negative overflow");
        if (result == boost.numeric.range_check_result.cPosOverflow)
            throw new OverflowException("bad numeric conversion: positive overflow");
    }

    // PathVariant is variant<AbsolutePath, ServerName>: the getters below answer slot 0 and slot 1.

    internal static unsafe AbsolutePath* VisitAbsolutePathFirst(int internal_which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        return GetAbsolutePathStorage(internal_which, visitor, storage, null, default(boost.mpl.ObjectTag));
    }

    internal static unsafe AbsolutePath* VisitAbsolutePathSecond(int internal_which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        return GetAbsolutePathFallback(internal_which, visitor, storage, null, default(boost.mpl.ObjectTag));
    }

    internal static unsafe AbsolutePath* VisitAbsolutePathVariant(int internal_which, int logical_which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage)
    {
        return VisitAbsolutePathByIndex(internal_which, logical_which, visitor, storage, default(boost.mpl.ObjectTag), default(boost.PathVariant.has_fallback_type_), null, null);
    }

    internal static unsafe ServerName* VisitServerNameFirst(int internal_which, boost.detail.variant.ServerVisitor* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        return VisitServerNameFirstWithFallback(internal_which, (boost.detail.variant.ServerNameGetter*)visitor, storage, arg3, no_backup_flag, arg5);
    }

    internal static unsafe ServerName* VisitServerNameFirstWithFallback(int internal_which, boost.detail.variant.ServerNameGetter* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        return GetServerNameFallback(internal_which, visitor, storage, null, default(boost.mpl.ObjectTag));
    }

    internal static unsafe ServerName* VisitServerNameSecond(int internal_which, boost.detail.variant.ServerVisitor* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        return VisitServerNameSecondWithFallback(internal_which, (boost.detail.variant.ServerNameGetter*)visitor, storage, arg3, no_backup_flag, arg5);
    }

    internal static unsafe ServerName* VisitServerNameSecondWithFallback(int internal_which, boost.detail.variant.ServerNameGetter* visitor, void* storage, void* arg3, boost.PathVariant.has_fallback_type_ no_backup_flag, int arg5)
    {
        return GetServerNameStorage(internal_which, visitor, storage, null, default(boost.mpl.ObjectTag));
    }

    internal static unsafe ServerName* VisitServerNameVariant(int internal_which, int logical_which, boost.detail.variant.ServerNameGetter* visitor, void* storage)
    {
        return VisitServerNameByIndexWithFallback(internal_which, logical_which, visitor, storage, default(boost.mpl.ObjectTag), default(boost.PathVariant.has_fallback_type_), null, null);
    }

    internal static unsafe boost.detail.variant.ServerNameStorage* GetServerNameStorage(void* storage) => (boost.detail.variant.ServerNameStorage*)storage;

    internal static unsafe std.IteratorBase* InitIteratorBase(std.IteratorBase* iterator)
    {
        ResetIteratorBase((std._Iterator_base_aux*)iterator);
        return iterator;
    }
}
