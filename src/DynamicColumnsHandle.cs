/*
 * Owns a native DynamicColumns object. Dispose(true) destroys its contents, frees its block and
 * then clears the pointer.
 */
using System;

internal class DynamicColumnsHandle : IDisposable
{
    private unsafe DynamicColumns* m_ptr;

    private unsafe void release() { if (null != m_ptr) { Module1.DestroyDynamicColumns(m_ptr); Module1.delete(m_ptr); m_ptr = null; } }
    /// <summary>
    /// Contents are destroyed before the block is deleted. With disposing false nothing is freed,
    /// and a second Dispose finds null and does nothing.
    /// </summary>
    protected virtual unsafe void Dispose(bool disposing) { if (disposing) {  if (null != m_ptr) { Module1.DestroyDynamicColumns(m_ptr); Module1.delete(m_ptr); m_ptr = null; } } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe DynamicColumnsHandle(DynamicColumns* ptr) => m_ptr = ptr;
    public unsafe DynamicColumns* op_MemberSelection() => m_ptr;
}
