using System;
using System.Runtime.InteropServices;

/// <summary>
/// The path variant (boost.PathOrItemIdVariant, 60 bytes): which at +0, then alternative 0, an AbsolutePath, or
/// alternative 1, an ItemIdList (the address of a shell item id list), at +4. A negative which
/// (-1 - which) marks a backup: the storage then holds the address of a copy on the heap.
/// Its visitors: PathBackupAssigner and ItemIdBackupAssigner assign a new AbsolutePath or ItemIdList over the content (boost's
/// backup_assigner: +0 the variant, +4 the new which, +8 the new content), PathOrItemIdSwapper swaps the content
/// with that of another variant of the same alternative (+0 the other variant), PathOrItemIdGetter finds the
/// content (+0 the AbsolutePath found, +4 the ItemIdList found).
/// </summary>
internal partial class Module1
{
    /// <summary>The visit of an alternative the variant does not have.</summary>
    internal static unsafe void DoNothing()
    {
    }

    internal static unsafe void DestroyFindDataValue(FindFileData* data) => DestroyFindData(data);

    /// <summary>The filter's bounds are plain values: only the mask has storage to free.</summary>
    internal static unsafe void DestroySearchFilter(SearchFilter* filter) => DestroyWideString((std.NativeWideString*)filter);

    /// <summary>AtlThrow: the failure code as an exception.</summary>
    internal static unsafe void ThrowHResult(int result)
    {
        throw Marshal.GetExceptionForHR(result);
    }

    internal static unsafe void ConstructFindDataFrom(FindFileData* target, FindFileData* val) => CopyConstructFindData(target, val);

    /// <summary>The vector's length_error: more elements than it can hold.</summary>
    internal static unsafe void ThrowVectorTooLong()
    {
        throw new InvalidOperationException("vector<T> too long");
    }

    internal static unsafe boost.PathOrItemIdVariant* AllocatePathVariants(std.PathOrItemIdVariantAllocator* allocator, uint _Capacity) => (boost.PathOrItemIdVariant*)@new(_Capacity * 60u);

    private static uint path_content_size(int type) => type == 0 ? 56u : 4u;

    private static unsafe void copy_path_content(int type, void* target, void* source)
    {
        if (type == 0)
            ConstructAbsolutePath((AbsolutePath*)target, (AbsolutePath*)source);
        else
            ConstructClonedItemIdList((ItemIdList*)target, (ItemIdList*)source);
    }

    private static unsafe void destroy_path_content(int type, void* content)
    {
        if (type == 0)
            DestroyAbsolutePath((AbsolutePath*)content);
        else
            FreeItemId((ItemIdList*)content);
    }

    private static int logical_which(int which) => which < 0 ? -1 - which : which;

    /// <summary>
    /// The variant's assigner (+0 the variant assigned to, +4 the new which) met the new content,
    /// of alternative rhs_type: a backup assigner puts it over the variant's content.
    /// </summary>
    private static unsafe void assign_path_content(int internal_which, boost.PathOrItemIdVariant.assigner* visitor, void* storage, boost.PathOrItemIdVariant.has_fallback_type_ flag, int rhs_type)
    {
        int* assigner = stackalloc int[3];
        assigner[0] = *(int*)visitor;
        assigner[1] = *((int*)visitor + 1);
        assigner[2] = internal_which >= 0 ? (int)storage : *(int*)storage;
        int* lhs = (int*)*(uint*)visitor;
        if (rhs_type == 0)
            DispatchPathBackupAssignerVisitor(*lhs, logical_which(*lhs), (boost.detail.variant.PathBackupAssigner*)assigner, lhs + 1, default, flag, null, null);
        else
            DispatchItemIdBackupAssignerVisitor(*lhs, logical_which(*lhs), (boost.detail.variant.ItemIdBackupAssigner*)assigner, lhs + 1, default, flag, null, null);
    }

    internal static unsafe void AssignAbsolutePathAlternative(int internal_which, boost.PathOrItemIdVariant.assigner* visitor, void* storage, void* typeTag, boost.PathOrItemIdVariant.has_fallback_type_ no_backup_flag, int tag) => assign_path_content(internal_which, visitor, storage, no_backup_flag, 0);

    internal static unsafe void AssignItemIdListAlternative(int internal_which, boost.PathOrItemIdVariant.assigner* visitor, void* storage, void* typeTag, boost.PathOrItemIdVariant.has_fallback_type_ no_backup_flag, int tag) => assign_path_content(internal_which, visitor, storage, no_backup_flag, 1);

    /// <summary>
    /// Backup assignment over content of alternative lhs_type (held in place, or through a backup
    /// when lhs_backup): the old content is kept on the heap until the new one is copied in, and
    /// comes back as the variant's backup if the copy throws.
    /// </summary>
    private static unsafe void backup_assign(void* visitor, int lhs_type, void* storage, bool lhs_backup, int rhs_type)
    {
        int* lhs = (int*)*(uint*)visitor;
        void* backup;
        if (lhs_backup)
            backup = (void*)*(uint*)storage;
        else
        {
            backup = @new(path_content_size(lhs_type));
            copy_path_content(lhs_type, backup, storage);
            destroy_path_content(lhs_type, storage);
        }
        try
        {
            copy_path_content(rhs_type, storage, (void*)*((uint*)visitor + 2));
        }
        catch
        {
            *(int*)storage = (int)backup;
            *lhs = -1 - lhs_type;
            throw;
        }
        *lhs = *((int*)visitor + 1);
        destroy_path_content(lhs_type, backup);
        delete(backup);
    }

    internal static unsafe void AssignPathOverPath(boost.detail.variant.PathBackupAssigner* assigner, AbsolutePath* content, boost.mpl.ObjectTag pos) => backup_assign(assigner, 0, content, false, 0);

    internal static unsafe void AssignPathOverBackupPath(boost.detail.variant.PathBackupAssigner* assigner, boost.detail.variant.AbsolutePathStorage* backup, boost.mpl.ObjectTag pos) => backup_assign(assigner, 0, backup, true, 0);

    internal static unsafe void AssignPathOverItemIdList(boost.detail.variant.PathBackupAssigner* assigner, ItemIdList* content, boost.mpl.ObjectTag pos) => backup_assign(assigner, 1, content, false, 0);

    internal static unsafe void AssignPathOverBackupItemIdList(boost.detail.variant.PathBackupAssigner* assigner, boost.detail.variant.ItemIdListStorage* backup, boost.mpl.ObjectTag pos) => backup_assign(assigner, 1, backup, true, 0);

    internal static unsafe void AssignItemIdListOverPath(boost.detail.variant.ItemIdBackupAssigner* assigner, AbsolutePath* content, boost.mpl.ObjectTag pos) => backup_assign(assigner, 0, content, false, 1);

    internal static unsafe void AssignItemIdListOverBackupPath(boost.detail.variant.ItemIdBackupAssigner* assigner, boost.detail.variant.AbsolutePathStorage* backup, boost.mpl.ObjectTag pos) => backup_assign(assigner, 0, backup, true, 1);

    internal static unsafe void AssignItemIdListOverItemIdList(boost.detail.variant.ItemIdBackupAssigner* assigner, ItemIdList* content, boost.mpl.ObjectTag pos) => backup_assign(assigner, 1, content, false, 1);

    internal static unsafe void AssignItemIdListOverBackupItemIdList(boost.detail.variant.ItemIdBackupAssigner* assigner, boost.detail.variant.ItemIdListStorage* backup, boost.mpl.ObjectTag pos) => backup_assign(assigner, 1, backup, true, 1);

    /// <summary>Swaps content with the other variant's; both contents move bitwise.</summary>
    private static unsafe void swap_path_content(void* visitor, int type, void* content)
    {
        int* other = (int*)*(uint*)visitor;
        void* theirs = *other < 0 ? (void*)*(uint*)(other + 1) : other + 1;
        uint size = path_content_size(type);
        byte* buffer = stackalloc byte[56];
        Buffer.MemoryCopy(content, buffer, 56, size);
        Buffer.MemoryCopy(theirs, content, size, size);
        Buffer.MemoryCopy(buffer, theirs, size, size);
    }

    internal static unsafe void SwapAbsolutePathContent(boost.detail.variant.PathOrItemIdSwapper* swapper, AbsolutePath* content, boost.mpl.ObjectTag pos) => swap_path_content(swapper, 0, content);

    internal static unsafe void SwapBackupAbsolutePathContent(boost.detail.variant.PathOrItemIdSwapper* swapper, boost.detail.variant.AbsolutePathStorage* backup, boost.mpl.ObjectTag pos) => swap_path_content(swapper, 0, (void*)*(uint*)backup);

    internal static unsafe void SwapItemIdListContent(boost.detail.variant.PathOrItemIdSwapper* swapper, ItemIdList* content, boost.mpl.ObjectTag pos) => swap_path_content(swapper, 1, content);

    internal static unsafe void SwapBackupItemIdListContent(boost.detail.variant.PathOrItemIdSwapper* swapper, boost.detail.variant.ItemIdListStorage* backup, boost.mpl.ObjectTag pos) => swap_path_content(swapper, 1, (void*)*(uint*)backup);

    internal static unsafe void StoreFoundAbsolutePath(boost.detail.variant.PathOrItemIdGetter* getter, AbsolutePath* content, boost.mpl.ObjectTag pos) => *(int*)getter = (int)content;

    internal static unsafe void StoreFoundBackupAbsolutePath(boost.detail.variant.PathOrItemIdGetter* getter, boost.detail.variant.AbsolutePathStorage* backup, boost.mpl.ObjectTag pos) => *(int*)getter = *(int*)backup;

    internal static unsafe void StoreFoundItemIdList(boost.detail.variant.PathOrItemIdGetter* getter, ItemIdList* content, boost.mpl.ObjectTag pos) => *((int*)getter + 1) = (int)content;

    internal static unsafe void StoreFoundBackupItemIdList(boost.detail.variant.PathOrItemIdGetter* getter, boost.detail.variant.ItemIdListStorage* backup, boost.mpl.ObjectTag pos) => *((int*)getter + 1) = *(int*)backup;

    /// <summary>ItemIdList's copy construction: the copy owns a clone of the id list.</summary>
    internal static unsafe void ConstructClonedItemIdList(ItemIdList* _Ptr, ItemIdList* _Val)
    {
        *(int*)_Ptr = (int)ILClone((_ITEMIDLIST*)*(uint*)_Val);
    }

    /// <summary>get&lt;AbsolutePath&gt;: the variant's path, or null when it holds an item id list.</summary>
    internal static unsafe AbsolutePath* GetVariantAbsolutePath(boost.PathOrItemIdVariant* variant)
    {
        int* found = stackalloc int[2];
        found[0] = found[1] = 0;
        int which = *(int*)variant;
        DispatchPathOrItemIdGetterVisitor(which, logical_which(which), (boost.detail.variant.PathOrItemIdGetter*)found, (byte*)variant + 4, default, default, null, null);
        return (AbsolutePath*)found[0];
    }
}
