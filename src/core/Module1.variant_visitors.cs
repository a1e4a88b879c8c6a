using System;
using System.Runtime.InteropServices;

/// <summary>
/// The path variant (boost.sv, 60 bytes): which at +0, then alternative 0, an AbsolutePath, or
/// alternative 1, an ItemIdList (the address of a shell item id list), at +4. A negative which
/// (-1 - which) marks a backup: the storage then holds the address of a copy on the heap.
/// Its visitors: btw and btx assign a new AbsolutePath or ItemIdList over the content (boost's
/// backup_assigner: +0 the variant, +4 the new which, +8 the new content), bty swaps the content
/// with that of another variant of the same alternative (+0 the other variant), btz finds the
/// content (+0 the AbsolutePath found, +4 the ItemIdList found).
/// </summary>
internal partial class Module1
{
    /// <summary>The visit of an alternative the variant does not have.</summary>
    internal static unsafe void DoNothing()
    {
    }

    internal static unsafe void myp(FindFileData* arg0) => DestroyFindData(arg0);

    /// <summary>The filter's bounds are plain values: only the mask has storage to free.</summary>
    internal static unsafe void npa(SearchFilter* arg0) => DestroyWideString((std.NativeWideString*)arg0);

    /// <summary>AtlThrow: the failure code as an exception.</summary>
    internal static unsafe void oim(int result)
    {
        throw Marshal.GetExceptionForHR(result);
    }

    internal static unsafe void oyp(FindFileData* arg0, FindFileData* val) => CopyConstructFindData(arg0, val);

    /// <summary>The vector's length_error: more elements than it can hold.</summary>
    internal static unsafe void vas()
    {
        throw new InvalidOperationException("vector<T> too long");
    }

    internal static unsafe boost.sv* vat(std.vs* arg0, uint _Capacity) => (boost.sv*)@new(_Capacity * 60u);

    private static uint path_content_size(int type) => type == 0 ? 56u : 4u;

    private static unsafe void copy_path_content(int type, void* target, void* source)
    {
        if (type == 0)
            ConstructAbsolutePath((AbsolutePath*)target, (AbsolutePath*)source);
        else
            wli((ItemIdList*)target, (ItemIdList*)source);
    }

    private static unsafe void destroy_path_content(int type, void* content)
    {
        if (type == 0)
            mkj((AbsolutePath*)content);
        else
            FreeItemId((ItemIdList*)content);
    }

    private static int logical_which(int which) => which < 0 ? -1 - which : which;

    /// <summary>
    /// The variant's assigner (+0 the variant assigned to, +4 the new which) met the new content,
    /// of alternative rhs_type: a backup assigner puts it over the variant's content.
    /// </summary>
    private static unsafe void assign_path_content(int internal_which, boost.sv.assigner* visitor, void* storage, boost.sv.has_fallback_type_ flag, int rhs_type)
    {
        int* assigner = stackalloc int[3];
        assigner[0] = *(int*)visitor;
        assigner[1] = *((int*)visitor + 1);
        assigner[2] = internal_which >= 0 ? (int)storage : *(int*)storage;
        int* lhs = (int*)*(uint*)visitor;
        if (rhs_type == 0)
            DispatchBtwVisitor(*lhs, logical_which(*lhs), (boost.detail.variant.btw*)assigner, lhs + 1, default, flag, null, null);
        else
            DispatchBtxVisitor(*lhs, logical_which(*lhs), (boost.detail.variant.btx*)assigner, lhs + 1, default, flag, null, null);
    }

    internal static unsafe void vbu(int internal_which, boost.sv.assigner* visitor, void* storage, void* arg3, boost.sv.has_fallback_type_ no_backup_flag, int arg5) => assign_path_content(internal_which, visitor, storage, no_backup_flag, 0);

    internal static unsafe void vbv(int internal_which, boost.sv.assigner* visitor, void* storage, void* arg3, boost.sv.has_fallback_type_ no_backup_flag, int arg5) => assign_path_content(internal_which, visitor, storage, no_backup_flag, 1);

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

    internal static unsafe void vcw(boost.detail.variant.btw* arg0, AbsolutePath* arg1, boost.mpl.ObjectTag pos) => backup_assign(arg0, 0, arg1, false, 0);

    internal static unsafe void vcx(boost.detail.variant.btw* arg0, boost.detail.variant.AbsolutePathStorage* arg1, boost.mpl.ObjectTag pos) => backup_assign(arg0, 0, arg1, true, 0);

    internal static unsafe void vcy(boost.detail.variant.btw* arg0, ItemIdList* arg1, boost.mpl.ObjectTag pos) => backup_assign(arg0, 1, arg1, false, 0);

    internal static unsafe void vcz(boost.detail.variant.btw* arg0, boost.detail.variant.wa* arg1, boost.mpl.ObjectTag pos) => backup_assign(arg0, 1, arg1, true, 0);

    internal static unsafe void vda(boost.detail.variant.btx* arg0, AbsolutePath* arg1, boost.mpl.ObjectTag pos) => backup_assign(arg0, 0, arg1, false, 1);

    internal static unsafe void vdb(boost.detail.variant.btx* arg0, boost.detail.variant.AbsolutePathStorage* arg1, boost.mpl.ObjectTag pos) => backup_assign(arg0, 0, arg1, true, 1);

    internal static unsafe void vdc(boost.detail.variant.btx* arg0, ItemIdList* arg1, boost.mpl.ObjectTag pos) => backup_assign(arg0, 1, arg1, false, 1);

    internal static unsafe void vdd(boost.detail.variant.btx* arg0, boost.detail.variant.wa* arg1, boost.mpl.ObjectTag pos) => backup_assign(arg0, 1, arg1, true, 1);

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

    internal static unsafe void vde(boost.detail.variant.bty* arg0, AbsolutePath* arg1, boost.mpl.ObjectTag pos) => swap_path_content(arg0, 0, arg1);

    internal static unsafe void vdf(boost.detail.variant.bty* arg0, boost.detail.variant.AbsolutePathStorage* arg1, boost.mpl.ObjectTag pos) => swap_path_content(arg0, 0, (void*)*(uint*)arg1);

    internal static unsafe void vdg(boost.detail.variant.bty* arg0, ItemIdList* arg1, boost.mpl.ObjectTag pos) => swap_path_content(arg0, 1, arg1);

    internal static unsafe void vdh(boost.detail.variant.bty* arg0, boost.detail.variant.wa* arg1, boost.mpl.ObjectTag pos) => swap_path_content(arg0, 1, (void*)*(uint*)arg1);

    internal static unsafe void vdi(boost.detail.variant.btz* arg0, AbsolutePath* arg1, boost.mpl.ObjectTag pos) => *(int*)arg0 = (int)arg1;

    internal static unsafe void vdj(boost.detail.variant.btz* arg0, boost.detail.variant.AbsolutePathStorage* arg1, boost.mpl.ObjectTag pos) => *(int*)arg0 = *(int*)arg1;

    internal static unsafe void vdk(boost.detail.variant.btz* arg0, ItemIdList* arg1, boost.mpl.ObjectTag pos) => *((int*)arg0 + 1) = (int)arg1;

    internal static unsafe void vdl(boost.detail.variant.btz* arg0, boost.detail.variant.wa* arg1, boost.mpl.ObjectTag pos) => *((int*)arg0 + 1) = *(int*)arg1;

    /// <summary>ItemIdList's copy construction: the copy owns a clone of the id list.</summary>
    internal static unsafe void wli(ItemIdList* _Ptr, ItemIdList* _Val)
    {
        *(int*)_Ptr = (int)ILClone((_ITEMIDLIST*)*(uint*)_Val);
    }

    /// <summary>get&lt;AbsolutePath&gt;: the variant's path, or null when it holds an item id list.</summary>
    internal static unsafe AbsolutePath* xqp(boost.sv* arg0)
    {
        int* found = stackalloc int[2];
        found[0] = found[1] = 0;
        int which = *(int*)arg0;
        DispatchBtzVisitor(which, logical_which(which), (boost.detail.variant.btz*)found, (byte*)arg0 + 4, default, default, null, null);
        return (AbsolutePath*)found[0];
    }
}
