using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// DynamicColumns' destructor: the GCHandle of the list's header collection at +0 is let go (the
    /// headers stay the list's), and the set of column numbers at +4 is emptied and its head node
    /// (at +28) freed.
    /// </summary>
    internal static unsafe void DestroyDynamicColumns(DynamicColumns* m_ptr)
    {
        if (*(int*)m_ptr != 0)
            ((GCHandle)new IntPtr(*(int*)m_ptr)).Free();
        *(int*)m_ptr = 0;
        ClearColumnList((std.ConstIteratorBase*)((byte*)m_ptr + 4));
        delete(*(int*)((byte*)m_ptr + 28));
    }
}
