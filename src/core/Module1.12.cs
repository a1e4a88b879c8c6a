using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void DoNothing()
    {
        throw new NotImplementedException();
    }

    internal static unsafe void myp(FindFileData* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void npa(SearchFilter* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void oim(int result)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void oyp(FindFileData* arg0, FindFileData* val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vas()
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.sv* vat(std.vs* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vbu(int internal_which, boost.sv.assigner* visitor, void* storage, void* arg3, boost.sv.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vbv(int internal_which, boost.sv.assigner* visitor, void* storage, void* arg3, boost.sv.has_fallback_type_ no_backup_flag, int arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vcw(boost.detail.variant.btw* arg0, AbsolutePath* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vcx(boost.detail.variant.btw* arg0, boost.detail.variant.AbsolutePathStorage* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vcy(boost.detail.variant.btw* arg0, ItemIdList* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vcz(boost.detail.variant.btw* arg0, boost.detail.variant.wa* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vda(boost.detail.variant.btx* arg0, AbsolutePath* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vdb(boost.detail.variant.btx* arg0, boost.detail.variant.AbsolutePathStorage* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vdc(boost.detail.variant.btx* arg0, ItemIdList* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vdd(boost.detail.variant.btx* arg0, boost.detail.variant.wa* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vde(boost.detail.variant.bty* arg0, AbsolutePath* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vdf(boost.detail.variant.bty* arg0, boost.detail.variant.AbsolutePathStorage* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vdg(boost.detail.variant.bty* arg0, ItemIdList* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vdh(boost.detail.variant.bty* arg0, boost.detail.variant.wa* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vdi(boost.detail.variant.btz* arg0, AbsolutePath* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vdj(boost.detail.variant.btz* arg0, boost.detail.variant.AbsolutePathStorage* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vdk(boost.detail.variant.btz* arg0, ItemIdList* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vdl(boost.detail.variant.btz* arg0, boost.detail.variant.wa* arg1, boost.mpl.ObjectTag pos)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wli(ItemIdList* _Ptr, ItemIdList* _Val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe AbsolutePath* xqp(boost.sv* arg0)
    {
        throw new NotImplementedException();
    }
}
