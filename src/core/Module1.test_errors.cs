/*
 * Keeps a TestErrors record in raw memory: an error text, an informational text and a doubly
 * linked list of prefixes built around a self-linked sentinel node. InitTestErrors builds the
 * empty record. PushBackPrefix and RemoveErrorPrefix add and remove prefixes at the tail. AddError
 * walks the list from front to back and writes each prefix before the error line.
 * DestroyTestErrors tears the record down in the reverse of the order InitTestErrors built it. The
 * remaining helpers serve the AbsolutePath/ServerName variant, file-list comparison, checked
 * iterator access, and the format and numeric-conversion hooks.
 */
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
        // The error text lives at offset 0. The informational text at +28 is set up the same way
        // next.
        cli_to_wstring((std.NativeWideString*)errors, "");
        cli_to_wstring((std.NativeWideString*)((nint)errors + 28), "");
        // The prefix list begins at +56. Its fields are reached by offsets from this pointer: +8
        // and +12 are the allocators, +20 is the sentinel and +24 is the count.
        std.NodeList* prefixes = (std.NodeList*)((nint)errors + 56);
        AllocateControlBlock((std.ProxyHolder*)prefixes, null);
        // Only the sentinel node is allocated. It holds no prefix and marks both the start and the
        // end of the list.
        std.ListNodeBase._Node* head = AllocateNodes((std.NodeAllocator*)((nint)prefixes + 8), 1);
        // The sentinel's next link and then its previous link both point at the sentinel itself. A
        // self-linked sentinel plus a count of 0 is the empty-list state that AddError and
        // RemoveErrorPrefix depend on.
        ConstructNodeLinks((std.NodeLinkAllocator*)((nint)prefixes + 12), GetNextNodeLink(head), &head);
        ConstructNodeLinks((std.NodeLinkAllocator*)((nint)prefixes + 12), GetPreviousNodeLink(head), &head);
        *(int*)((nint)prefixes + 20) = (int)head;
        *(int*)((nint)prefixes + 24) = 0;
        return errors;
    }

    internal static unsafe void DestroyTestErrors(TestErrors* errors)
    {
        // The prefix nodes are cleared first. After that, the list base at the same offset is
        // destroyed, and then both strings.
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
        // One heap string serves as the separator, first holding ": " and later the line break.
        // Because new_wstring created it, it needs both DestroyWideString and delete at the end.
        std.NativeWideString* separator = new_wstring(": ");
        // Reads the sentinel pointer at +76, which is the list at +56 plus its field at +20.
        std.ListNodeBase._Node* head = (std.ListNodeBase._Node*)*(int*)((nint)errors + 56 + 20);
        // Walks from the sentinel's next node until it returns to the sentinel, so prefixes appear
        // in insertion order. With no prefixes the loop does nothing and the line is just the
        // error.
        for (std.ListNodeBase._Node* node = (std.ListNodeBase._Node*)*(uint*)GetNextNodeLink(head); node != head; node = (std.ListNodeBase._Node*)*(uint*)GetNextNodeLink(node))
        {
            AppendWideString(text, GetListNodeValue(node));
            AppendWideString(text, separator);
        }
        AppendWideString(text, error);
        // The separator buffer is reused to hold Environment.NewLine, so every error ends its own
        // line.
        cli_to_wstring(separator, Environment.NewLine);
        AppendWideString(text, separator);
        DestroyWideString(separator);
        delete(separator);
    }

    /// <summary>Allocates count list nodes of 36 bytes; hint is the unused locality hint.</summary>
    internal static unsafe std.ListNodeBase._Node* AllocateNodeArray(uint _Count, int hint)
    {
        // Guards the multiplication. uint.MaxValue / 36 is 119304647, and a count of 119304648
        // times 36 is 4294967328, which would wrap past uint.MaxValue.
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
        // The getter pulls the AbsolutePath out of the left variant. It is then compared with the
        // right operand.
        return CompareAbsolutePaths(null, GetAbsolutePathFromVariant((boost.PathVariant*)lhs, &getter), operand);
    }

    /// <summary>
    /// This is the ServerName counterpart of CompareAbsolutePath and has the same same-type
    /// precondition.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareServerName(int lhs, ServerName* operand)
    {
        boost.detail.variant.ServerNameGetter getter;
        return CompareServerNames(null, GetServerNameFromVariant((boost.PathVariant*)lhs, &getter), operand);
    }

    /// <summary>format % x on a narrow format.</summary>
    internal static unsafe boost.BoostPathBuilder* FeedFormatDoubleValue(boost.BoostPathBuilder* builder, double* x)
    {
        // false selects the narrow stream. The lambda writes the double into whatever stream
        // format_feed supplies.
        format_feed(builder, false, os => WriteDouble((std.OutputStream*)os, x));
        return builder;
    }

    /// <summary>wformat % x.</summary>
    internal static unsafe boost.DoubleConverter* FeedWideFormatDoubleValue(boost.DoubleConverter* converter, double* x)
    {
        // true selects the wide stream, which is paired with WriteDoubleWide.
        format_feed(converter, true, os => WriteDoubleWide((std.OutStream*)os, x));
        return converter;
    }

    /// <summary>
    /// A checked vector iterator: it must belong to a vector and point before its last element.
    /// </summary>
    internal static unsafe FileName* DereferenceArrayIterator(std.ArrayIterator* iterator)
    {
        // The current element pointer sits at +4 in the iterator.
        FileName* current = (FileName*)*(uint*)((nint)iterator + 4);
        // Rejects an iterator that is not attached to a container, or one whose pointer is at or
        // past the container's end at +16. The end position itself therefore counts as invalid.
        if (!IsIteratorBaseValid((std._Iterator_base_aux*)iterator) || current >= (FileName*)*(uint*)((nint)GetIteratorContainer((std._Iterator_base_aux*)iterator) + 16))
            _invalid_parameter_noinfo();
        return current;
    }

    /// <summary>The container base's destructor frees the iterator proxy.</summary>
    internal static unsafe void FreeContainerProxy(std.ContainerBase* container)
    {
        ReleaseBuffer((std.ProxyHolder*)container);
    }

    /// <summary>Same size and equal names, position by position.</summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FileListEquals(std.FileList* _Left, std.FileList* _Right)
    {
        // Begin is at +12 and end is at +16 in both lists.
        FileName* first = (FileName*)*(uint*)((nint)_Left + 12);
        FileName* last = (FileName*)*(uint*)((nint)_Left + 16);
        // Compares byte spans first. Lists of different length return false here without looking
        // at any element.
        if ((byte*)last - (byte*)first != (byte*)*(uint*)((nint)_Right + 16) - (byte*)*(uint*)((nint)_Right + 12))
            return false;
        // Only the right list's begin is passed, which is enough because the sizes were just shown
        // to be equal.
        return FileNameRangesEqual(first, last, (FileName*)*(uint*)((nint)_Right + 12), default(std.forward_iterator_tag), default(std._Range_checked_iterator_tag));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FileListLess(std.FileList* _Left, std.FileList* _Right)
    {
        // Compares the two full begin/end ranges, so lists of different lengths can still be
        // ordered.
        return CompareFileNameRanges((FileName*)*(uint*)((nint)_Left + 12), (FileName*)*(uint*)((nint)_Left + 16), (FileName*)*(uint*)((nint)_Right + 12), (FileName*)*(uint*)((nint)_Right + 16));
    }

    /// <summary>
    /// The storage is treated as the AbsolutePath object itself. ReadAbsolutePath instead reads a
    /// pointer stored in it.
    /// </summary>
    internal static unsafe AbsolutePath* GetAbsolutePath(void* storage) => (AbsolutePath*)storage;

    internal static unsafe boost.detail.variant.AbsolutePathStorage* GetGcStorage(void* storage) => (boost.detail.variant.AbsolutePathStorage*)storage;

    /// <summary>max_size of a list of wide strings: the count of 28-byte strings in 4 GB.</summary>
    internal static unsafe uint GetMaxElementCount(std.ValueAllocator* allocator)
    {
        // uint.MaxValue / 28 is 153391689. The conditional only keeps the result at least 1.
        uint count = uint.MaxValue / 28u;
        return 0u < count ? count : 1u;
    }

    internal static unsafe ServerName* GetServerName(void* storage) => (ServerName*)storage;

    /// <summary>Placement new: the object goes where the caller says.</summary>
    internal static unsafe void* PlacementAllocate(uint size, void* _Ptr2) => _Ptr2;

    /// <summary>push_back of a copy of prefix.</summary>
    internal static unsafe void PushBackPrefix(std.NodeList* list, std.NativeWideString* prefix)
    {
        // Throws when the stored count at +24 is greater than GetListSize minus one. If
        // GetListSize returns 0, the uint subtraction wraps to uint.MaxValue and this check cannot
        // fire.
        if (GetListSize(list) - 1u < (uint)*(int*)((nint)list + 24))
            ThrowLengthError();
        std.ListNodeBase._Node* head = (std.ListNodeBase._Node*)*(int*)((nint)list + 20);
        // The current tail is the sentinel's previous node. It is the same as the sentinel when
        // the list is empty.
        std.ListNodeBase._Node* last = (std.ListNodeBase._Node*)*(uint*)GetPreviousNodeLink(head);
        std.ListNodeBase._Node* node = AllocateNodes((std.NodeAllocator*)((nint)list + 8), 1);
        // The new node's next link is set to the sentinel and its previous link to the old tail.
        // After the count is raised, the sentinel's previous link and the old tail's next link are
        // pointed at the new node, which splices it in at the end.
        ConstructNodeLinks((std.NodeLinkAllocator*)((nint)list + 12), GetNextNodeLink(node), &head);
        ConstructNodeLinks((std.NodeLinkAllocator*)((nint)list + 12), GetPreviousNodeLink(node), &last);
        // The node stores its own copy of prefix, so the caller keeps ownership of its argument.
        ConstructWideString(GetListNodeValue(node), prefix);
        *(int*)((nint)list + 24) += 1;
        *(int*)GetPreviousNodeLink(head) = (int)node;
        *(int*)GetNextNodeLink(last) = (int)node;
    }

    /// <summary>
    /// Here the storage holds a pointer to the AbsolutePath, read as its first 4 bytes, rather than
    /// the object itself.
    /// </summary>
    internal static unsafe AbsolutePath* ReadAbsolutePath(boost.detail.variant.AbsolutePathStorage* operand) => (AbsolutePath*)*(uint*)operand;

    internal static unsafe ServerName* ReadServerName(boost.detail.variant.ServerNameStorage* operand) => (ServerName*)*(uint*)operand;

    /// <summary>pop_back on the prefix list of the TestErrors at address errors.</summary>
    internal static unsafe void RemoveErrorPrefix(int errors)
    {
        // errors is a raw address, so the list is found at errors + 56 using int arithmetic.
        std.NodeList* list = (std.NodeList*)(errors + 56);
        // Popping from an empty list goes to the invalid-parameter handler instead of unlinking
        // the sentinel.
        if (IsListEmpty(list))
            _invalid_parameter_noinfo();
        std.ListNodeBase._Node* head = (std.ListNodeBase._Node*)*(int*)((nint)list + 20);
        // The node to remove is the tail, the sentinel's previous node. Its predecessor becomes
        // the new tail.
        std.ListNodeBase._Node* node = (std.ListNodeBase._Node*)*(uint*)GetPreviousNodeLink(head);
        std.ListNodeBase._Node* previous = (std.ListNodeBase._Node*)*(uint*)GetPreviousNodeLink(node);
        *(int*)GetNextNodeLink(previous) = (int)head;
        *(int*)GetPreviousNodeLink(head) = (int)previous;
        // The tail is unlinked by joining its predecessor to the sentinel. The two calls then
        // release the node, and the count is lowered by one.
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
        // Any result other than the two overflow cases returns without throwing.
        boost.numeric.range_check_result result = CheckDoubleRange(s);
        if (result == boost.numeric.range_check_result.cNegOverflow)
            throw new OverflowException("bad numeric conversion: negative overflow");
        if (result == boost.numeric.range_check_result.cPosOverflow)
            throw new OverflowException("bad numeric conversion: positive overflow");
    }

    // PathVariant is variant<AbsolutePath, ServerName>: the getters below answer slot 0 and slot 1.

    internal static unsafe AbsolutePath* VisitAbsolutePathFirst(int internal_which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage, void* typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        // AbsolutePath is slot 0, so the first-slot visit goes to GetAbsolutePathStorage. typeTag,
        // no_backup_flag and overloadTag are not used.
        return GetAbsolutePathStorage(internal_which, visitor, storage, null, default(boost.mpl.ObjectTag));
    }

    /// <summary>
    /// For the second slot, the AbsolutePath getter goes to GetAbsolutePathFallback instead.
    /// </summary>
    internal static unsafe AbsolutePath* VisitAbsolutePathSecond(int internal_which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage, void* typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        return GetAbsolutePathFallback(internal_which, visitor, storage, null, default(boost.mpl.ObjectTag));
    }

    internal static unsafe AbsolutePath* VisitAbsolutePathVariant(int internal_which, int logical_which, boost.detail.variant.AbsolutePathGetter* visitor, void* storage)
    {
        // Dispatches on the stored index to the per-slot functions above.
        return VisitAbsolutePathByIndex(internal_which, logical_which, visitor, storage, default(boost.mpl.ObjectTag), default(boost.PathVariant.has_fallback_type_), null, null);
    }

    internal static unsafe ServerName* VisitServerNameFirst(int internal_which, boost.detail.variant.ServerVisitor* visitor, void* storage, void* typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        // The visitor pointer is recast from ServerVisitor to ServerNameGetter, and every other
        // argument is passed on unchanged.
        return VisitServerNameFirstWithFallback(internal_which, (boost.detail.variant.ServerNameGetter*)visitor, storage, typeTag, no_backup_flag, overloadTag);
    }

    internal static unsafe ServerName* VisitServerNameFirstWithFallback(int internal_which, boost.detail.variant.ServerNameGetter* visitor, void* storage, void* typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        // The first-slot visit for ServerName goes to GetServerNameFallback, mirroring the
        // AbsolutePath second-slot case.
        return GetServerNameFallback(internal_which, visitor, storage, null, default(boost.mpl.ObjectTag));
    }

    internal static unsafe ServerName* VisitServerNameSecond(int internal_which, boost.detail.variant.ServerVisitor* visitor, void* storage, void* typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        return VisitServerNameSecondWithFallback(internal_which, (boost.detail.variant.ServerNameGetter*)visitor, storage, typeTag, no_backup_flag, overloadTag);
    }

    internal static unsafe ServerName* VisitServerNameSecondWithFallback(int internal_which, boost.detail.variant.ServerNameGetter* visitor, void* storage, void* typeTag, boost.PathVariant.has_fallback_type_ no_backup_flag, int overloadTag)
    {
        // ServerName is slot 1, so the second-slot visit reaches GetServerNameStorage.
        return GetServerNameStorage(internal_which, visitor, storage, null, default(boost.mpl.ObjectTag));
    }

    internal static unsafe ServerName* VisitServerNameVariant(int internal_which, int logical_which, boost.detail.variant.ServerNameGetter* visitor, void* storage)
    {
        // This is the ServerName counterpart of VisitAbsolutePathVariant.
        return VisitServerNameByIndexWithFallback(internal_which, logical_which, visitor, storage, default(boost.mpl.ObjectTag), default(boost.PathVariant.has_fallback_type_), null, null);
    }

    internal static unsafe boost.detail.variant.ServerNameStorage* GetServerNameStorage(void* storage) => (boost.detail.variant.ServerNameStorage*)storage;

    internal static unsafe std.IteratorBase* InitIteratorBase(std.IteratorBase* iterator)
    {
        // Resets the iterator base in place and returns the same pointer so calls can be chained.
        ResetIteratorBase((std._Iterator_base_aux*)iterator);
        return iterator;
    }
}
