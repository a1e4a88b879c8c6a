using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void AssignFavoriteList(FavoriteList* arg0, FavoriteList* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void AssignGroupVector(std.ee* arg0, std.ee* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mei(GeneralSettings* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void mel(PriorityGroups* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void men(ViewsPicturesManager* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ndl(std.dl* arg0, std.dl* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void nmc(std.dm* arg0, std.dm* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void npr(std.ShortcutFileList* arg0, AbsolutePath* absolute_path)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pfs()
    {
        throw new NotImplementedException();
    }

    internal static unsafe int* pft(std.acf* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pmy(CustomSettings* custom)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pmz(CustomSettings* custom, AbsolutePath* file)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pnc(std.dm* arg0, std.dm* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pne(std.dn* arg0, std.dn* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pnx(std.eb* target)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pob()
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.dg* poc(std.ez* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe boost.dg* ppa(int sourceBegin, int sourceEnd, int targetBegin)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ppa(int rightBegin, boost.dg* sourceMiddle, int targetBegin)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int ppb(std.eb* target, boost.dg* sourceMiddle, int arg2, int arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int ppb(std.eb* target, int arg1, int arg2, int arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ppj(std.dn* arg0, std.dn* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ppw(SerializableViewsPicturesManager arg0, std.NativeWideString* title, std.NativeWideString* file)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void prn(GeneralSettings* arg0, GeneralSettings* settings)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ptg(std.dm.const_iterator* iterator)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ptp(PresentationParametersList* arg0, std.NativeViewList* new_parameters, uint default_parameters_index)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pvi(std.dl.const_iterator* iterator)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pwk(std.amg* container, std.amc _Where, std.amc _First, std.amc _Last, std.input_iterator_tag category)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pwu(AbsolutePath* _First, AbsolutePath* _Last)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pww(std.ShortcutFileList* list, std.oh _Where, std.amd _First, std.amd _Last, std.forward_iterator_tag category)
    {
        throw new NotImplementedException();
    }

    internal static unsafe AbsolutePath* pwz(std.amd _First, std.amd _Last, AbsolutePath* _Ptr, std.fb* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pyl(ViewsPicturesManager* arg0, std.NativeViewIconList* new_bitmaps)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pyv(std.dn.const_iterator* iterator)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pzh(boost.optional_detail.alh* arg0, PresentationParametersList* val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void vxt(std.exception* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wuv(std.OutStream* os, int arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wuv(std.OutStream* os, uint arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wuv(std.OutStream* os, long arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wuv(std.OutStream* os, ulong arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wuv(std.OutStream* os, bool arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool wxk(std.NativeWideString* actualKey, std.NativeWideString* targetKey)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void xrb(std.OutStream* os, uint arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe std.VectorBase* AssignVector(std.VectorBase* self, std.VectorBase* _Right)
    {
        throw new NotImplementedException();
    }
}
