/*
 * Holds a pointer to a native column list and frees it when disposed. Dispose(true) goes through
 * release, which sets the pointer back to null.
 */
using System;

internal partial class ColumnsNativeHandle : IDisposable
{
    /// <summary>
    /// Null once released, so op_MemberSelection returns null after Dispose.
    /// </summary>
    private unsafe std.NativeColumnList* m_ptr;

    protected virtual void Dispose(bool disposing) { if (disposing) { release(); } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe ColumnsNativeHandle(std.NativeColumnList* ptr) => m_ptr = ptr;
    public unsafe std.NativeColumnList* op_MemberSelection() => m_ptr;
}
