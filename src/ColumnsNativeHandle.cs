using System;

internal partial class ColumnsNativeHandle : IDisposable
{
    private unsafe std.NativeColumnList* m_ptr;

    /// <summary>
    /// The native column list is released only on explicit Dispose, not during finalization.
    /// </summary>
    protected virtual void Dispose(bool disposing) { if (disposing) { release(); } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe ColumnsNativeHandle(std.NativeColumnList* ptr) => m_ptr = ptr;
    public unsafe std.NativeColumnList* op_MemberSelection() => m_ptr;
}

internal partial class ColumnsNativeHandle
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
