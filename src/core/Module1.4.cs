using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>Destroys an AbsolutePath: its root and its optional relative part.</summary>
    internal static unsafe void mkj(AbsolutePath* ptr) => absolute_path_destroy(ptr);

    internal static unsafe void mri(std.OutStream* os, char* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ows(boost._bi.agx* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ozz()
    {
        throw new NotImplementedException();
    }

    internal static unsafe ItemIdList* pab(std.ain* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pam(boost.tuples.aiu* arg0, boost.tuples.aie* k)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pbm(std.aik* self)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.4.cs:551, Module1.4.cs:570 ret:num:int
    internal static unsafe int pbq(std.aik* self, ItemIdList* middle, ItemIdList* arg2, ItemIdList* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pco(boost.tuples.ajh* arg0, boost.tuples.ajb* k)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pdw(std.abs* self)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void peg()
    {
        throw new NotImplementedException();
    }

    internal static unsafe kk* peh(std.kw* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pey(std.ajv* deque, std.ajq _Where, std.ajq _First, std.ajq _Last, std.input_iterator_tag arg4)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void pfk(std.abs* vector, std.ajo _Where, std.ajr _First, std.ajr _Last, std.forward_iterator_tag arg4)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int* pfo(std.ajr _First, std.ajr _Last, int* _Ptr, std.acf* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wlj(ItemIdList* dest, ItemIdList* source)
    {
        throw new NotImplementedException();
    }
}
