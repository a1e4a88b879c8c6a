using System;

internal partial class ViewIconsNativeHandle : IDisposable
{
    private unsafe std.NativeViewIconList* m_ptr;

    /// <summary>
    /// The icon list is released only through an explicit Dispose.
    /// </summary>
    protected virtual void Dispose(bool disposing) { if (disposing) { release(); } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe ViewIconsNativeHandle(std.NativeViewIconList* ptr) => m_ptr = ptr;
    public unsafe std.NativeViewIconList* op_PointerDereference() => m_ptr;
    public unsafe std.NativeViewIconList* op_MemberSelection() => m_ptr;
}

internal partial class ViewIconsNativeHandle
{
    /// <summary>The 8-byte shared pointers are released and their block freed, then the vector itself.</summary>
    private unsafe void release()
    {
        if (null != m_ptr)
        {
            Module1.ReleaseHandleVector((std.NativeKm*)m_ptr);
            Module1.delete(m_ptr);
            m_ptr = null;
        }
    }
}
