/*
 * Helpers for a two-alternative variant that holds either an absolute path (logical index 0) or an
 * item id list (index 1). The same file also covers a 60-byte-element vector of such variants, an
 * optional find-file result, checked iterators and BSTR slots, all reached through fixed byte
 * offsets into raw memory. The Dispatch methods switch on the logical index, send indices 0 and 1
 * to per-alternative handlers, and send every other index to stubs that do nothing. Each handler
 * gets internal_which unchanged and reads storage as the value itself when it is non-negative, or
 * as a second storage form when it is negative. The constructors set their tag or flag only after
 * the value is built, so a copy that throws leaves the tag as it was.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#pragma warning disable 109

internal partial class Module1
{
    /// <summary>
    /// Passes the pointer word held in the slot to SysFreeString. The slot keeps its old value
    /// afterwards, so callers must overwrite it before it is freed or read again.
    /// </summary>
    internal unsafe static void FreeBstr(ATL.CComBSTR* bstr)
    {
        Module1.SysFreeString(*(int*)bstr);
    }

    /// <summary>
    /// Fills the slot with a fresh BSTR copy of pSrc and returns the same slot so calls can be
    /// chained.
    /// </summary>
    internal unsafe static ATL.CComBSTR* AssignBstr(ATL.CComBSTR* bstr, char* pSrc)
    {
        // A null source gives a null BSTR (word 0), and nothing is allocated.
        if (pSrc == null)
        {
            *(int*)bstr = 0;
        }
        else
        {
            // The result is stored before the null check, so the slot holds 0 when ThrowHResult
            // raises the given HRESULT.
            char* ptr = Module1.SysAllocString(pSrc);
            *(int*)bstr = (int)ptr;
            if (ptr == null)
            {
                Module1.ThrowHResult(-2147024882);
            }
        }
        return bstr;
    }

    /// <summary>
    /// Resets the first, last and end words (byte offsets 12, 16, 20) to zero and then reserves
    /// room for _Capacity elements of 60 bytes. It returns false for a zero request, with all three
    /// words still zero. For example, 3 elements at address A give first = last = A and end = A +
    /// 180.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ReserveStorage(std.PathOrItemIdVariantVector* vector, uint _Capacity)
    {
        *((int*)vector + 3) = 0;
        *((int*)vector + 4) = 0;
        *((int*)vector + 5) = 0;
        bool result;
        if (_Capacity == 0u)
        {
            result = false;
        }
        else
        {
            // The limit keeps the byte count within 32 bits: 71582788 × 60 = 4,294,967,280, which
            // is just below 2^32. Any larger count is rejected before allocation.
            if (71582788u < _Capacity)
            {
                Module1.ThrowVectorTooLong();
            }
            // The allocator lives at byte offset 8. The new block starts empty, so first and last
            // both point to it, and end is placed _Capacity × 60 bytes further on.
            boost.PathOrItemIdVariant* ptr = Module1.AllocatePathVariants((std.PathOrItemIdVariantAllocator*)((int)vector + 8), _Capacity);
            *((int*)vector + 3) = (int)ptr;
            *((int*)vector + 4) = (int)ptr;
            *((int*)vector + 5) = (int)(_Capacity * 60u + (uint)ptr);
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Builds an iterator of two words: the vector's first word, copied as the owner, followed by
    /// the first-element pointer.
    /// </summary>
    internal unsafe static std.PathOrItemIdVariantIterator* CreateBeginIterator(std.PathOrItemIdVariantVector* vector, std.PathOrItemIdVariantIterator* iterator)
    {
        boost.PathOrItemIdVariant* ptr = (boost.PathOrItemIdVariant*)(*((int*)vector + 3));
        *(int*)iterator = 0;
        // Calls the invalid-parameter handler when first lies past last, but still fills the
        // iterator afterwards.
        bool inRange = (uint)ptr <= *((uint*)vector + 4);
        if (!inRange)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)vector;
        *((int*)iterator + 1) = (int)ptr;
        return iterator;
    }

    /// <summary>
    /// Same layout as the begin iterator, but the position is the last pointer at byte offset 16,
    /// one past the final element.
    /// </summary>
    internal unsafe static std.PathOrItemIdVariantIterator* CreateEndIterator(std.PathOrItemIdVariantVector* vector, std.PathOrItemIdVariantIterator* iterator)
    {
        boost.PathOrItemIdVariant* ptr = (boost.PathOrItemIdVariant*)(*((int*)vector + 4));
        *(int*)iterator = 0;
        // The check is the same as for begin: first must not exceed last. An empty vector (first
        // == last) gives begin == end.
        bool inRange = *(uint*)((int)vector + 12) <= (uint)ptr;
        if (!inRange)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)vector;
        *((int*)iterator + 1) = (int)ptr;
        return iterator;
    }

    /// <summary>
    /// Copy-constructs the item id list into the payload at byte offset 4 of the variant and then
    /// sets the which word at offset 0 to 1.
    /// </summary>
    internal unsafe static boost.PathOrItemIdVariant* ConstructFromItemIdList(boost.PathOrItemIdVariant* variant, ItemIdList* operand)
    {
        void* ptr = (void*)((int)variant + 4);
        ItemIdList* item = (ItemIdList*)ptr;
        bool constructed = false;
        boost.PathOrItemIdVariant* result;
        try
        {
            bool isNull = (UIntPtr)ptr == (UIntPtr)0;
            if (isNull)
            {
                constructed = true;
            }
            else
            {
                Module1.ConstructClonedItemIdList((ItemIdList*)ptr, operand);
                constructed = true;
            }
        }
        finally
        {
            // If ConstructClonedItemIdList throws, constructed stays false and the slot is handed
            // to delete. The exception then propagates before the which word is written, so the
            // variant keeps its previous tag.
            if (!constructed)
            {
                Module1.delete(item, ptr);
            }
        }
        *(int*)variant = 1;
        result = variant;
        return result;
    }

    /// <summary>
    /// Copies an item id list into the target whose pointer the visitor holds in its first word. A
    /// null target counts as done and copies nothing.
    /// </summary>
    internal unsafe static void CopyVariantItemId(int internal_which, boost.detail.variant.copy_into* visitor, void* storage, ItemIdList* t, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        // A non-negative internal_which means storage holds the list in place, so storage itself
        // is the copy source.
        if (internal_which >= 0)
        {
            ItemIdList* target = (ItemIdList*)(*(int*)visitor);
            bool copied = false;
            try
            {
                bool isNull = (UIntPtr)((void*)target) == (UIntPtr)0;
                if (isNull)
                {
                    copied = true;
                }
                else
                {
                    Module1.ConstructClonedItemIdList(target, (ItemIdList*)storage);
                    copied = true;
                }
            }
            finally
            {
                if (!copied)
                {
                    Module1.delete(target, *(int*)visitor);
                }
            }
        }
        else
        {
            // A negative internal_which means storage holds a pointer to the list. That pointer is
            // read first and the list behind it is copied, with the same null-target and cleanup
            // rules as the in-place branch.
            ItemIdList* backupTarget = (ItemIdList*)(*(int*)visitor);
            bool backupCopied = false;
            try
            {
                bool isNull = (UIntPtr)((void*)backupTarget) == (UIntPtr)0;
                if (isNull)
                {
                    backupCopied = true;
                }
                else
                {
                    ItemIdList* rhs = (ItemIdList*)(*(int*)storage);
                    Module1.ConstructClonedItemIdList(backupTarget, rhs);
                    backupCopied = true;
                }
            }
            finally
            {
                if (!backupCopied)
                {
                    Module1.delete(backupTarget, *(int*)visitor);
                }
            }
        }
    }

    /// <summary>
    /// Visitor target for variant slots without an alternative. It does nothing, so visiting an
    /// unused index is a no-op.
    /// </summary>
    internal unsafe static void CopyVisitStub(int which, boost.detail.variant.copy_into* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        Module1.DoNothing();
    }

    /// <summary>
    /// Catch-all for indices beyond the unrolled range. Like the other stubs, it has no effect.
    /// </summary>
    internal unsafe static void CopyVisitStubPair(int internalWhich, int logicalWhich, boost.detail.variant.copy_into* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathOrItemIdVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
    {
        Module1.DoNothing();
    }

    /// <summary>
    /// Routes an assigner visit by logical_which: 0 goes to the absolute-path handler, 1 to the
    /// item id list handler, 2 through 19 to an empty stub, and anything else, including negative
    /// values, to an empty stub pair. For example, logical_which 1 with internal_which -2 reaches
    /// AssignItemIdListAlternative, which then reads the negative-index storage form.
    /// </summary>
    internal unsafe static void DispatchAssignVisitor(int internal_which, int logical_which, boost.PathOrItemIdVariant.assigner* visitor, void* storage, boost.mpl.ObjectTag objectTag, boost.PathOrItemIdVariant.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* unusedTag, boost.detail.variant.VisitationEndTag* endTag)
    {
        switch (logical_which)
        {
            case 0:
                Module1.AssignAbsolutePathAlternative(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            case 1:
                Module1.AssignItemIdListAlternative(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            // Indices 2 to 19 are unused slots of the variant's fixed alternative list. Each one
            // reaches AssignerVisitStub and has no effect.
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
                Module1.AssignerVisitStub(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            // The empty tag is never initialised; it only selects the overload and carries no
            // data.
            default:
                {
                    boost.mpl.EmptyTag emptyTag;
                    Module1.AssignerVisitStubPair(internal_which, logical_which, visitor, storage, emptyTag, no_backup_flag, null, null);
                    break;
                }
        }
    }

    /// <summary>
    /// Does nothing. It stands in for unused alternatives when an assign_storage visitor is used.
    /// </summary>
    internal unsafe static void AssignVisitStub(int which, boost.detail.variant.assign_storage* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        Module1.DoNothing();
    }

    internal unsafe static void AssignVisitStubPair(int internalWhich, int logicalWhich, boost.detail.variant.assign_storage* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathOrItemIdVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
    {
        Module1.DoNothing();
    }

    /// <summary>
    /// Empty handler for the unused assigner indices 2 to 19. Changing it would change every visit
    /// to those indices.
    /// </summary>
    internal unsafe static void AssignerVisitStub(int which, boost.PathOrItemIdVariant.assigner* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        Module1.DoNothing();
    }

    internal unsafe static void AssignerVisitStubPair(int internalWhich, int logicalWhich, boost.PathOrItemIdVariant.assigner* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathOrItemIdVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
    {
        Module1.DoNothing();
    }

    /// <summary>
    /// Same routing as the assigner dispatch, applied to the path backup assigner. Only indices 0
    /// and 1 do any work.
    /// </summary>
    internal unsafe static void DispatchPathBackupAssignerVisitor(int internal_which, int logical_which, boost.detail.variant.PathBackupAssigner* visitor, void* storage, boost.mpl.ObjectTag objectTag, boost.PathOrItemIdVariant.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* unusedTag, boost.detail.variant.VisitationEndTag* endTag)
    {
        switch (logical_which)
        {
            case 0:
                Module1.ApplyPathBackupAssignerToPath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            case 1:
                Module1.ApplyPathBackupAssignerToItemIdList(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
                Module1.PathBackupAssignerVisitStub(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            default:
                {
                    boost.mpl.EmptyTag emptyTag;
                    Module1.PathBackupAssignerVisitStubPair(internal_which, logical_which, visitor, storage, emptyTag, no_backup_flag, null, null);
                    break;
                }
        }
    }

    /// <summary>
    /// Routes an item-id backup assigner by logical index, with the same mapping as the other
    /// dispatchers: 0 to the path handler, 1 to the list handler, and the rest to empty stubs.
    /// </summary>
    internal unsafe static void DispatchItemIdBackupAssignerVisitor(int internal_which, int logical_which, boost.detail.variant.ItemIdBackupAssigner* visitor, void* storage, boost.mpl.ObjectTag objectTag, boost.PathOrItemIdVariant.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* unusedTag, boost.detail.variant.VisitationEndTag* endTag)
    {
        switch (logical_which)
        {
            case 0:
                Module1.ApplyItemIdBackupAssignerToPath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            case 1:
                Module1.ApplyItemIdBackupAssignerToItemIdList(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
                Module1.ItemIdBackupAssignerVisitStub(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            default:
                {
                    boost.mpl.EmptyTag emptyTag;
                    Module1.ItemIdBackupAssignerVisitStubPair(internal_which, logical_which, visitor, storage, emptyTag, no_backup_flag, null, null);
                    break;
                }
        }
    }

    /// <summary>
    /// Swap dispatch. Index 0 exchanges path content and index 1 exchanges item id list content.
    /// Every other index does nothing, so swapping a variant whose index is not 0 or 1 silently
    /// leaves it unchanged.
    /// </summary>
    internal unsafe static void DispatchPathOrItemIdSwapperVisitor(int internal_which, int logical_which, boost.detail.variant.PathOrItemIdSwapper* visitor, void* storage, boost.mpl.ObjectTag objectTag, boost.PathOrItemIdVariant.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* unusedTag, boost.detail.variant.VisitationEndTag* endTag)
    {
        switch (logical_which)
        {
            case 0:
                Module1.ApplyPathOrItemIdSwapperToPath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            case 1:
                Module1.ApplyPathOrItemIdSwapperToItemIdList(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
                Module1.PathOrItemIdSwapperVisitStub(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            default:
                {
                    boost.mpl.EmptyTag emptyTag;
                    Module1.PathOrItemIdSwapperVisitStubPair(internal_which, logical_which, visitor, storage, emptyTag, no_backup_flag, null, null);
                    break;
                }
        }
    }

    /// <summary>
    /// Getter dispatch. For indices 0 and 1 it stores what was found in the visitor, and for any
    /// other index the visitor is left untouched.
    /// </summary>
    internal unsafe static void DispatchPathOrItemIdGetterVisitor(int internal_which, int logical_which, boost.detail.variant.PathOrItemIdGetter* visitor, void* storage, boost.mpl.ObjectTag objectTag, boost.PathOrItemIdVariant.has_fallback_type_ no_backup_flag, boost.mpl.UnusedTagB* unusedTag, boost.detail.variant.VisitationEndTag* endTag)
    {
        switch (logical_which)
        {
            case 0:
                Module1.ApplyPathOrItemIdGetterToPath(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            case 1:
                Module1.ApplyPathOrItemIdGetterToItemIdList(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
                Module1.PathOrItemIdGetterVisitStub(internal_which, visitor, storage, null, no_backup_flag, 1);
                break;
            default:
                {
                    boost.mpl.EmptyTag emptyTag;
                    Module1.PathOrItemIdGetterVisitStubPair(internal_which, logical_which, visitor, storage, emptyTag, no_backup_flag, null, null);
                    break;
                }
        }
    }

    /// <summary>
    /// Assigns a path over a variant that currently holds a path. The sign of internal_which picks
    /// whether storage is read as an AbsolutePath or as AbsolutePathStorage.
    /// </summary>
    internal unsafe static void ApplyPathBackupAssignerToPath(int internal_which, boost.detail.variant.PathBackupAssigner* visitor, void* storage, AbsolutePath* t, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        if (internal_which >= 0)
        {
            boost.mpl.ObjectTag pos;
            Module1.AssignPathOverPath(visitor, (AbsolutePath*)storage, pos);
        }
        else
        {
            boost.mpl.ObjectTag pos;
            Module1.AssignPathOverBackupPath(visitor, (boost.detail.variant.AbsolutePathStorage*)storage, pos);
        }
    }

    /// <summary>
    /// Assigns a path over a variant that currently holds an item id list. The sign of
    /// internal_which chooses the storage form passed on.
    /// </summary>
    internal unsafe static void ApplyPathBackupAssignerToItemIdList(int internal_which, boost.detail.variant.PathBackupAssigner* visitor, void* storage, ItemIdList* t, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        if (internal_which >= 0)
        {
            boost.mpl.ObjectTag pos;
            Module1.AssignPathOverItemIdList(visitor, (ItemIdList*)storage, pos);
        }
        else
        {
            boost.mpl.ObjectTag pos;
            Module1.AssignPathOverBackupItemIdList(visitor, (boost.detail.variant.ItemIdListStorage*)storage, pos);
        }
    }

    /// <summary>
    /// No-op for unused indices under the path backup assigner.
    /// </summary>
    internal unsafe static void PathBackupAssignerVisitStub(int which, boost.detail.variant.PathBackupAssigner* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        Module1.DoNothing();
    }

    internal unsafe static void PathBackupAssignerVisitStubPair(int internalWhich, int logicalWhich, boost.detail.variant.PathBackupAssigner* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathOrItemIdVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
    {
        Module1.DoNothing();
    }

    /// <summary>
    /// Assigns an item id list over a current path. A negative internal_which passes the
    /// AbsolutePathStorage form instead of the plain path.
    /// </summary>
    internal unsafe static void ApplyItemIdBackupAssignerToPath(int internal_which, boost.detail.variant.ItemIdBackupAssigner* visitor, void* storage, AbsolutePath* t, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        if (internal_which >= 0)
        {
            boost.mpl.ObjectTag pos;
            Module1.AssignItemIdListOverPath(visitor, (AbsolutePath*)storage, pos);
        }
        else
        {
            boost.mpl.ObjectTag pos;
            Module1.AssignItemIdListOverBackupPath(visitor, (boost.detail.variant.AbsolutePathStorage*)storage, pos);
        }
    }

    /// <summary>
    /// Assigns an item id list over a current item id list, again choosing the storage form by the
    /// sign of internal_which.
    /// </summary>
    internal unsafe static void ApplyItemIdBackupAssignerToItemIdList(int internal_which, boost.detail.variant.ItemIdBackupAssigner* visitor, void* storage, ItemIdList* t, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        if (internal_which >= 0)
        {
            boost.mpl.ObjectTag pos;
            Module1.AssignItemIdListOverItemIdList(visitor, (ItemIdList*)storage, pos);
        }
        else
        {
            boost.mpl.ObjectTag pos;
            Module1.AssignItemIdListOverBackupItemIdList(visitor, (boost.detail.variant.ItemIdListStorage*)storage, pos);
        }
    }

    internal unsafe static void ItemIdBackupAssignerVisitStub(int which, boost.detail.variant.ItemIdBackupAssigner* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        Module1.DoNothing();
    }

    internal unsafe static void ItemIdBackupAssignerVisitStubPair(int internalWhich, int logicalWhich, boost.detail.variant.ItemIdBackupAssigner* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathOrItemIdVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
    {
        Module1.DoNothing();
    }

    /// <summary>
    /// Exchanges path content with the visitor. A negative index uses the storage-form overload of
    /// the swap.
    /// </summary>
    internal unsafe static void ApplyPathOrItemIdSwapperToPath(int internal_which, boost.detail.variant.PathOrItemIdSwapper* visitor, void* storage, AbsolutePath* t, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        if (internal_which >= 0)
        {
            boost.mpl.ObjectTag pos;
            Module1.SwapAbsolutePathContent(visitor, (AbsolutePath*)storage, pos);
        }
        else
        {
            boost.mpl.ObjectTag pos;
            Module1.SwapBackupAbsolutePathContent(visitor, (boost.detail.variant.AbsolutePathStorage*)storage, pos);
        }
    }

    /// <summary>
    /// Exchanges item id list content. The swap call is chosen by the sign of internal_which in the
    /// same way as for paths.
    /// </summary>
    internal unsafe static void ApplyPathOrItemIdSwapperToItemIdList(int internal_which, boost.detail.variant.PathOrItemIdSwapper* visitor, void* storage, ItemIdList* t, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        if (internal_which >= 0)
        {
            boost.mpl.ObjectTag pos;
            Module1.SwapItemIdListContent(visitor, (ItemIdList*)storage, pos);
        }
        else
        {
            boost.mpl.ObjectTag pos;
            Module1.SwapBackupItemIdListContent(visitor, (boost.detail.variant.ItemIdListStorage*)storage, pos);
        }
    }

    internal unsafe static void PathOrItemIdSwapperVisitStub(int which, boost.detail.variant.PathOrItemIdSwapper* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        Module1.DoNothing();
    }

    internal unsafe static void PathOrItemIdSwapperVisitStubPair(int internalWhich, int logicalWhich, boost.detail.variant.PathOrItemIdSwapper* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathOrItemIdVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
    {
        Module1.DoNothing();
    }

    /// <summary>
    /// Records the current path in the getter visitor. A negative index passes the storage form
    /// instead.
    /// </summary>
    internal unsafe static void ApplyPathOrItemIdGetterToPath(int internal_which, boost.detail.variant.PathOrItemIdGetter* visitor, void* storage, AbsolutePath* t, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        if (internal_which >= 0)
        {
            boost.mpl.ObjectTag pos;
            Module1.StoreFoundAbsolutePath(visitor, (AbsolutePath*)storage, pos);
        }
        else
        {
            boost.mpl.ObjectTag pos;
            Module1.StoreFoundBackupAbsolutePath(visitor, (boost.detail.variant.AbsolutePathStorage*)storage, pos);
        }
    }

    /// <summary>
    /// Records the current item id list in the getter visitor, choosing the plain or storage form
    /// by the sign of internal_which.
    /// </summary>
    internal unsafe static void ApplyPathOrItemIdGetterToItemIdList(int internal_which, boost.detail.variant.PathOrItemIdGetter* visitor, void* storage, ItemIdList* t, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        if (internal_which >= 0)
        {
            boost.mpl.ObjectTag pos;
            Module1.StoreFoundItemIdList(visitor, (ItemIdList*)storage, pos);
        }
        else
        {
            boost.mpl.ObjectTag pos;
            Module1.StoreFoundBackupItemIdList(visitor, (boost.detail.variant.ItemIdListStorage*)storage, pos);
        }
    }

    internal unsafe static void PathOrItemIdGetterVisitStub(int which, boost.detail.variant.PathOrItemIdGetter* visitor, void* storage, boost.detail.variant.apply_visitor_unrolled* unrolled, boost.PathOrItemIdVariant.has_fallback_type_ fallback, int unused)
    {
        Module1.DoNothing();
    }

    internal unsafe static void PathOrItemIdGetterVisitStubPair(int internalWhich, int logicalWhich, boost.detail.variant.PathOrItemIdGetter* visitor, void* storage, boost.mpl.EmptyTag emptyTag, boost.PathOrItemIdVariant.has_fallback_type_ fallback, boost.mpl.ReturnTag* returnTag, boost.detail.variant.VariantResultTag* resultTag)
    {
        Module1.DoNothing();
    }

    /// <summary>
    /// Gives an ordering, not equality: the result is true when first should sort before other. The
    /// first word of each value is a raw which, where a negative value r stands for index -1 - r
    /// (raw -1 gives 0, raw -2 gives 1). When both indices are 0, the paths are compared with
    /// AbsolutePathLess. When the indices differ, the lower index comes first. When both are 1, the
    /// wide strings at byte offset 180 are compared ordinally.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AbsolutePathDataEquals(SearchController.AbsolutePathData* first, SearchController.AbsolutePathData* other)
    {
        // The raw which is decoded again further down instead of reusing firstIndex; each decoding
        // gives the same value.
        int rawWhich = *(int*)first;
        int firstIndex = 0;
        if (rawWhich < 0)
        {
            firstIndex = -1 - rawWhich;
        }
        else
        {
            firstIndex = rawWhich;
        }
        int otherRaw;
        int index;
        // Shortcut: only when both sides are index 0 does the path comparison decide. Otherwise
        // control falls through to the general comparison below.
        if (firstIndex == 0)
        {
            otherRaw = *(int*)other;
            index = 0;
            if (otherRaw < 0)
            {
                index = -1 - otherRaw;
            }
            else
            {
                index = otherRaw;
            }
            if (index == 0)
            {
                return Module1.AbsolutePathLess(Module1.GetVariantAbsolutePath((boost.PathOrItemIdVariant*)first), Module1.GetVariantAbsolutePath((boost.PathOrItemIdVariant*)other));
            }
        }
        index = 0;
        if (rawWhich < 0)
        {
            index = -1 - rawWhich;
        }
        else
        {
            index = rawWhich;
        }
        otherRaw = *(int*)other;
        int otherIndex = 0;
        if (otherRaw < 0)
        {
            otherIndex = -1 - otherRaw;
        }
        else
        {
            otherIndex = otherRaw;
        }
        bool result;
        // When the kinds differ, the lower index sorts first, so index 0 values sort ahead of index
        // 1 values.
        if (index != otherIndex)
        {
            index = 0;
            if (rawWhich < 0)
            {
                index = -1 - rawWhich;
            }
            else
            {
                index = rawWhich;
            }
            result = (index < otherIndex);
        }
        else
        {
            // Reached only with equal indices other than the both-zero case already handled, in
            // practice both 1. For example, raw -2 and raw 1 both decode to 1 and land here.
            result = Module1.WideStringOrdinalLess((std.NativeWideString*)((nint)first + 180), (std.NativeWideString*)((nint)other + 180));
        }
        return result;
    }

    /// <summary>
    /// Hands the bound filter to DestroySearchFilter as a plain SearchFilter. This relies on the
    /// two types sharing the same start address.
    /// </summary>
    internal unsafe static void DisposeSearchFilter(boost._bi.BoundSearchFilter* filter)
    {
        Module1.DestroySearchFilter((SearchFilter*)filter);
    }

    /// <summary>
    /// Marks the optional as empty by clearing its flag byte at offset 0. The payload at offset 8
    /// is left as it is.
    /// </summary>
    internal unsafe static boost.OptionalFindFileData* InitEmptyFindResult(boost.OptionalFindFileData* findResult)
    {
        *(sbyte*)findResult = 0;
        return findResult;
    }

    /// <summary>
    /// Copy-constructs val into the payload at offset 8 and only then sets the flag byte to 1. The
    /// flag is cleared first, so a throw during the copy leaves the optional reading as empty.
    /// </summary>
    internal unsafe static boost.OptionalFindFileData* InitFindResult(boost.OptionalFindFileData* findResult, FindFileData* val)
    {
        *(sbyte*)findResult = 0;
        void* ptr = (void*)((nint)findResult + 8);
        FindFileData* data = (FindFileData*)ptr;
        bool constructed = false;
        boost.OptionalFindFileData* result;
        try
        {
            bool isNull = (UIntPtr)ptr == (UIntPtr)0;
            if (isNull)
            {
                constructed = true;
            }
            else
            {
                Module1.ConstructFindDataFrom((FindFileData*)ptr, val);
                constructed = true;
            }
        }
        finally
        {
            // Runs only when ConstructFindDataFrom throws. The slot is handed to delete and the
            // flag stays 0.
            if (!constructed)
            {
                Module1.delete(data, ptr);
            }
        }
        *(sbyte*)findResult = 1;
        result = findResult;
        return result;
    }

    /// <summary>
    /// Destroys the payload and clears the flag only when a value is present. Calling it on an
    /// empty optional does nothing, and calling it twice destroys the value once.
    /// </summary>
    internal unsafe static void ResetFindResult(boost.OptionalFindFileData* findResult)
    {
        bool hasValue = *(sbyte*)findResult != 0;
        if (hasValue)
        {
            Module1.DestroyFindDataValue((FindFileData*)((nint)findResult + 8));
            *(sbyte*)findResult = 0;
        }
    }

    /// <summary>
    /// Returns the payload address at offset 8 without checking the flag. Callers must first
    /// confirm a value is present with IsFindResultEmpty.
    /// </summary>
    internal unsafe static FindFileData* GetFoundFileData(boost.OptionalFindFileData* findResult)
    {
        return (FindFileData*)((nint)findResult + 8);
    }

    /// <summary>
    /// Same address as GetFoundFileData, with no flag check.
    /// </summary>
    internal unsafe static FindFileData* GetFoundFileDataRef(boost.OptionalFindFileData* findResult)
    {
        return (FindFileData*)((nint)findResult + 8);
    }

    /// <summary>
    /// A zero flag byte means no find data is held.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsFindResultEmpty(boost.OptionalFindFileData* findResult)
    {
        return *(sbyte*)findResult == 0;
    }

    /// <summary>
    /// The client object sits 4 bytes into its holder.
    /// </summary>
    internal unsafe static PhiSearchClient* GetPhiClient(boost.PhiSearchClientHolder* holder)
    {
        return (PhiSearchClient*)((nint)holder + 4);
    }

    /// <summary>
    /// Builds a checked begin iterator over the list: its owner word plus the pointer at byte
    /// offset 12. The handler is called when that pointer lies past the one at offset 16.
    /// </summary>
    internal unsafe static std.bvd* CreateBeginIteratorBvd(std.buo* list, std.bvd* iterator)
    {
        std.bun* ptr = (std.bun*)(*(int*)((nint)list + 12));
        *(int*)iterator = 0;
        bool inRange = (uint)ptr <= *((uint*)list + 4);
        if (!inRange)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)list;
        *((int*)iterator + 1) = (int)ptr;
        return iterator;
    }

    /// <summary>
    /// End counterpart: the position is the pointer at byte offset 16, with the same order check
    /// between offsets 12 and 16.
    /// </summary>
    internal unsafe static std.bvd* CreateEndIteratorBvd(std.buo* list, std.bvd* iterator)
    {
        std.bun* ptr = (std.bun*)(*((int*)list + 4));
        *(int*)iterator = 0;
        bool inRange = *(uint*)((int)list + 12) <= (uint)ptr;
        if (!inRange)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)list;
        *((int*)iterator + 1) = (int)ptr;
        return iterator;
    }

    /// <summary>
    /// The range counts as empty when the word at byte offset 28 is zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRangeEmpty(std.bud* range)
    {
        return *(int*)((int)range + 28) == 0;
    }

    /// <summary>
    /// Both iterators must carry the same non-null owner; otherwise the parameter handler is
    /// called. The result is true when both stand at the same position.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreIteratorsEqual(std.PathOrItemIdVariantIterator* left, std.PathOrItemIdVariantIterator* _Right)
    {
        uint container = (uint)(*(int*)left);
        int hasContainer;
        if (container == 0u)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        // A null owner on the left fails the check even when the right is also null. Both owners
        // must be the same non-zero word.
        bool compatible = (sbyte)hasContainer != 0 && container == *(uint*)_Right;
        if (!compatible)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *((int*)left + 1) == *((int*)_Right + 1);
    }

    /// <summary>
    /// Allocates a normal GCHandle for the exception and stores its pointer value in the slot. The
    /// handle keeps the exception reachable until the handle is freed with GCHandle.Free.
    /// </summary>
    internal unsafe static Win32ExceptionHandle* AllocateExceptionHandle(Win32ExceptionHandle* handleSlot, Win32Exception t)
    {
        IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(t));
        void* ptr = handle.ToPointer();
        *(int*)handleSlot = (int)ptr;
        return handleSlot;
    }

    /// <summary>
    /// Same owner check and result as the vector iterator comparison: true when the positions
    /// are the same.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AreHandlesEqual(std.buh* left, std.buh* _Right)
    {
        uint container = (uint)(*(int*)left);
        int hasContainer;
        if (container == 0u)
        {
            hasContainer = 0;
        }
        else
        {
            hasContainer = 1;
        }
        // The comparison only proceeds cleanly when both iterators share a non-null owner. If they
        // do not, the handler is called before the positions are compared.
        bool compatible = (sbyte)hasContainer != 0 && container == *(uint*)_Right;
        if (!compatible)
        {
            Module1._invalid_parameter_noinfo();
        }
        return *((int*)left + 1) == *((int*)_Right + 1);
    }

    /// <summary>
    /// Frees the object whose pointer is held in the first word of the holder. The holder itself is
    /// not cleared.
    /// </summary>
    internal unsafe static void ReleaseBvgHandle(std.bvg* holder)
    {
        Module1.delete(*(int*)holder);
    }

    internal unsafe static void ReleaseBvhHandle(std.bvh* holder)
    {
        Module1.delete(*(int*)holder);
    }

    /// <summary>
    /// The first byte of the optional is its has-value flag.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasOptionalValue(boost.optional_detail.bvc* optional)
    {
        return *(sbyte*)optional != 0;
    }

    /// <summary>
    /// Same begin-iterator construction as CreateBeginIteratorBvd, producing the buh iterator type
    /// from the same list layout.
    /// </summary>
    internal unsafe static std.buh* CreateBeginIteratorBuh(std.buo* list, std.buh* iterator)
    {
        std.bun* ptr = (std.bun*)(*(int*)((nint)list + 12));
        *(int*)iterator = 0;
        bool inRange = (uint)ptr <= *((uint*)list + 4);
        if (!inRange)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)list;
        *((int*)iterator + 1) = (int)ptr;
        return iterator;
    }

    /// <summary>
    /// End iterator for the buh type: the position word comes from byte offset 16 and is checked
    /// against offset 12.
    /// </summary>
    internal unsafe static std.buh* CreateEndIteratorBuh(std.buo* list, std.buh* iterator)
    {
        std.bun* ptr = (std.bun*)(*((int*)list + 4));
        *(int*)iterator = 0;
        bool inRange = *(uint*)((int)list + 12) <= (uint)ptr;
        if (!inRange)
        {
            Module1._invalid_parameter_noinfo();
        }
        *(int*)iterator = *(int*)list;
        *((int*)iterator + 1) = (int)ptr;
        return iterator;
    }
}
