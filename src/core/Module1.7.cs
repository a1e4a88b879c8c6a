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

    /// <summary>
    /// std::set&lt;FileName&gt;::insert. The set: +0 itself (what its iterators name as their
    /// container), +24 the head node, +28 the count. A node: +0 left, +4 parent, +8 right, the name
    /// at +12, +44 colour, +45 set on the head only; the head's left is the first node, its parent
    /// the root, its right the last. The tree is kept in order (FileNameLess), not rebalanced.
    /// </summary>
    internal static unsafe void rzw(std.FileSet* arg0, FileName* name)
    {
        byte* head = node_link((byte*)arg0, 24);
        byte* parent = head;
        bool less = true;
        for (byte* node = node_link(head, 4); node[45] == 0; node = node_link(node, less ? 0 : 8))
        {
            parent = node;
            less = FileNameLess(name, (FileName*)(node + 12));
            if (!less && !FileNameLess((FileName*)(node + 12), name))
                return;
        }
        byte* added = (byte*)@new(48);
        set_node_links(added, head, parent, head);
        ConstructWideString((std.NativeWideString*)(added + 12), (std.NativeWideString*)name);
        if (parent == head)
            set_node_links(head, added, added, added);
        else if (less)
        {
            *(uint*)parent = (uint)added;
            if (node_link(head, 0) == parent)
                *(uint*)head = (uint)added;
        }
        else
        {
            *(uint*)(parent + 8) = (uint)added;
            if (node_link(head, 8) == parent)
                *(uint*)(head + 8) = (uint)added;
        }
        *(int*)((byte*)arg0 + 28) += 1;
    }

    /// <summary>++ on a set iterator (+0 the set, +4 the node): the next node in order.</summary>
    internal static unsafe void sba(std.FileSet.const_iterator* iterator)
    {
        byte* node = node_link((byte*)iterator, 4);
        if (node[45] != 0)
            _invalid_parameter_noinfo();
        byte* next = node_link(node, 8);
        if (next[45] == 0)
            while (node_link(next, 0)[45] == 0)
                next = node_link(next, 0);
        else
            while ((next = node_link(node, 4))[45] == 0 && node == node_link(next, 8))
                node = next;
        *(uint*)((byte*)iterator + 4) = (uint)next;
    }

    internal static unsafe void sbc(std.FileSet.const_iterator* iterator) => sba(iterator);

    private static unsafe byte* node_link(byte* node, int offset) => (byte*)*(uint*)(node + offset);

    private static unsafe void set_node_links(byte* node, byte* left, byte* parent, byte* right)
    {
        *(uint*)node = (uint)left;
        *(uint*)(node + 4) = (uint)parent;
        *(uint*)(node + 8) = (uint)right;
    }

    /// <summary>An empty set of names: its head node alone.</summary>
    internal static unsafe void file_set_init(std.FileSet* set)
    {
        byte* head = (byte*)@new(48);
        set_node_links(head, head, head, head);
        head[44] = head[45] = 1;
        *(uint*)set = (uint)set;
        *(uint*)((byte*)set + 24) = (uint)head;
        *(int*)((byte*)set + 28) = 0;
    }

    internal static unsafe bool file_set_contains(std.FileSet* set, FileName* name)
    {
        for (byte* node = node_link(node_link((byte*)set, 24), 4); node[45] == 0; )
        {
            bool less = FileNameLess(name, (FileName*)(node + 12));
            if (!less && !FileNameLess((FileName*)(node + 12), name))
                return true;
            node = node_link(node, less ? 0 : 8);
        }
        return false;
    }

    internal static unsafe void file_set_clear(std.FileSet* set)
    {
        byte* head = node_link((byte*)set, 24);
        DestroyFileTree(set, (std.FileNameTree._Node*)node_link(head, 4));
        set_node_links(head, head, head, head);
        *(int*)((byte*)set + 28) = 0;
    }

    internal static unsafe void file_set_free(std.FileSet* set)
    {
        file_set_clear(set);
        delete(node_link((byte*)set, 24));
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
