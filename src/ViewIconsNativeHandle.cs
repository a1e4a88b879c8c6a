/*
 * Owns a native vector of 8-byte icon entries, each holding a GCHandle to an Image in its first
 * int. Dispose(true) frees every handle, then the element storage, then the vector block.
 */
using System;

internal partial class ViewIconsNativeHandle : IDisposable
{
    private unsafe std.NativeViewIconList* m_ptr;

    protected virtual void Dispose(bool disposing) { if (disposing) { release(); } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe ViewIconsNativeHandle(std.NativeViewIconList* ptr) => m_ptr = ptr;
    public unsafe std.NativeViewIconList* op_PointerDereference() => m_ptr;
    public unsafe std.NativeViewIconList* op_MemberSelection() => m_ptr;
}

internal partial class ViewIconsNativeHandle
{
    /// <summary>Frees each icon's GCHandle, then the vector.</summary>
    private unsafe void release()
    {
        if (m_ptr == null)
            return;
        int* fields = (int*)m_ptr;
        // A zero int at +12 means no element storage was ever allocated, and then only the vector
        // block is freed.
        if (fields[3] != 0)
        {
            for (int icon = fields[3]; icon != fields[4]; icon += 8)
                ((System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)icon)).Free();
            Module1.delete(fields[3]);
        }
        Module1.delete(m_ptr);
        m_ptr = null;
    }
}
