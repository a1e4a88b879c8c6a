using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal static unsafe void qbo(BaseColumnInfo* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rpv(std.AyrTree.const_iterator* iterator)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rpw(std.AyrTree.const_iterator* iterator)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rqg(boost.AzoHandle* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rrd(FileInfoLoader.Thread* thread)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rre(boost.BoostElement* element)
    {
        throw new NotImplementedException();
    }

    // FIXME Module1.7.cs:66 ret:ctx:SimpleMemberAccessExpression
    internal static unsafe System.Threading.EventWaitHandle rse(WaitHandleBase* handle)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rvo(boost._bi.AzqBinder* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rvv(WaitHandleBase.AznHandle* handle)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rwd(std.DirectorySizeVector* vector, std.AskPosition _Where, std.VectorTree.iterator _First, std.VectorTree.iterator _Last, std.forward_iterator_tag arg4)
    {
        throw new NotImplementedException();
    }

    internal static unsafe DirectorySize* rwo(std.VectorTree.iterator _First, std.VectorTree.iterator _Last, DirectorySize* _Ptr, std.DirectorySizeAllocator* arg3)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rwp(DirectorySize* _First, DirectorySize* _Last)
    {
        throw new NotImplementedException();
    }

    internal static unsafe bool rxb(FileListIndex.FileSorter* comp, InitialFileInfo* arg1, InitialFileInfo* x)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rxf(boost.tuples.BbaTuple* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rxv(boost.multi_index.detail.AtjIndexBase* arg0, boost.multi_index.detail.AxcIndexEntry* result, boost.multi_index.detail.AxcIndexEntry i)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rxx(boost.multi_index.ArzIndexNode* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void ryw(boost.multi_index.detail.AtjIndexBase* arg0, boost.multi_index.detail.AxcIndexEntry* result, FileName* name)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void rzw(std.FileSet* arg0, FileName* name)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void sba(std.FileSet.const_iterator* iterator)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void sbc(std.FileSet.const_iterator* iterator)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void sbj(ListIconsCache.BitmapWithChecksum* _Ptr, ListIconsCache.BitmapWithChecksum* _Val)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void sbq(ListIconsCache* cache)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void sbv(std.PmHolder* arg0)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void sge(std.BciRange* range, std.BcfView _Where, std.BcfView _First, std.BcfView _Last, std.input_iterator_tag arg4)
    {
        throw new NotImplementedException();
    }

    internal static unsafe void wyf(boost.thread* arg0)
    {
        throw new NotImplementedException();
    }
}
