using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void nxn(int arg0, ShareInfo* arg1, std.DequeAllocator* allocator)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void nxn(ShareInfo* arg0, ShareInfo* arg1, std.DequeAllocator* allocator)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rsf(msclr.EventHandleHolder* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void sul(AbsolutePath* path, uint arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void svl(std.ChangedFileSetContainer* arg0, std.ChangedFileSetContainer* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void sxd(std.FileList* list, std.ArrayIterator _Where, std.ChangedFileSetContainer.const_iterator _First, std.ChangedFileSetContainer.const_iterator _Last, std.forward_iterator_tag tag)
    {
        throw new NotImplementedException();
    }

    internal static unsafe FileName* sxi(std.ChangedFileSetContainer.const_iterator _First, std.ChangedFileSetContainer.const_iterator _Last, FileName* _Ptr, std.AllocatorRef* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void szs(std.BufferHeader* header, std.BufferRange _Where, std.BufferRange _First, std.BufferRange _Last, std.input_iterator_tag tag)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tah(std.FileList* list, std.ArrayIterator _Where, std.PointerRange _First, std.PointerRange _Last, std.forward_iterator_tag tag)
    {
        throw new NotImplementedException();
    }

    internal static unsafe FileName* taj(std.PointerRange _First, std.PointerRange _Last, FileName* _Ptr, std.AllocatorRef* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tbf(std.FileIconSetContainer* arg0, std.FileIconSetContainer* arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tbq(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tbr(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tbs(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tbt(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tbu(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tbv(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tbw(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tbx(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tby(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tbz(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tca(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tcb(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tcc(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tcd(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tce(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tcf(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tcg(TestErrors* errors)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tdt()
    {
        throw new NotImplementedException();
    }

    internal static unsafe ShareInfo* tdu(std.DequeAllocator* arg0, uint _Capacity)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tdy(std.DequeStorage* storage)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.9.cs:418, Module1.9.cs:441 ret:void
    internal static unsafe ShareInfo* teg(ShareInfo* first, ShareInfo* last, ShareInfo* dest)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.9.cs:442, Module1.9.cs:456 ret:num:int
    internal static unsafe int teh(std.DequeStorage* storage, ShareInfo* middle, ShareInfo* arg2, ShareInfo* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ter(boost.optional_detail.ServerIpOptionalStore* arg0, ServerIP* val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe int tes(PathMatchCharacteristics* best)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tfo(std.StringBufferView* view, int arg1)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tgb()
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tiz(SearchPathControllerImpl* controller)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void too(TextTransitionsModel* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tos(TextTransitionsModel* arg0, boost.TransitionsPath* path)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tow(TextTransitionsModel* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void tox(TextTransitionsModel* arg0)
    {
        throw new NotImplementedException();
    }

}
