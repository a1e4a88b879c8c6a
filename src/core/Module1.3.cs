using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe bool mss(std.IterCursor* arg0, std.IterCursor* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void nki(FileTypeCreateInfo* arg0, FileTypeCreateInfo* current)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void nkm(boost.HeldValueType* arg0, boost.HeldValueType* val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void oix(std.Adjustment* target, std.Adjustment* val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void onv(boost.ElementPtr* _First, boost.ElementPtr* _Last, std.Allocator* arg2, std._Nonscalar_ptr_iterator_tag arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void onz(boost.FunctionBase* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ooc(boost.algorithm.StringState* arg0, boost.algorithm.StringState* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void oop(char* buffer, char* end, int arg2)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void oos(boost.algorithm.detail.FunctionBuffer* arg0, boost.BoundStorage* result, std.IterCursor a0, std.IterCursor a1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool oqa(boost.BoundStorage* arg0, boost.BoundStorage* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void orh(boost._bi.BoundRef* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ouc(std.CharSequence* sequence, std.InsertPos _Where, std.InputIter _First, std.InputIter _Last, std.forward_iterator_tag arg4)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void oue(std.Adjustment* sequence, std.SequenceCursor _Where, std.InsertIter _First, std.InsertIter _Last, std.forward_iterator_tag arg4)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ovq(std.NativeWideString* text, std.IterCursor _Where, std.IterCursor _Where2, std.InputRange _First, std.InputRange _Last, std.input_iterator_tag arg5)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wrx(uint heap)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wvj(std.NarrowStdString* res, uint arg1, sbyte fill_char)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wvj(std.NarrowStdString* res, sbyte* beg, uint size)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wwe(std.NarrowStdString* res, uint arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wwg(std.NarrowStdString* res, uint arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void* wxh(uint byteCount)
    {
        throw new NotImplementedException();
    }
}
