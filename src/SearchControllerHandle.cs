/*
 * Owns a native SearchController. Dispose(true) destroys it, frees its block and clears the
 * pointer, so disposing again does nothing.
 */
using System;

internal class SearchControllerHandle : IDisposable
{
    private unsafe SearchController* m_ptr;

    private unsafe void release() { if (null != m_ptr) { Module1.DestroySearchController(m_ptr); Module1.delete(m_ptr); m_ptr = null; } }
    /// <summary>
    /// Destroy runs before delete; with disposing false nothing is freed.
    /// </summary>
    protected virtual unsafe void Dispose(bool disposing) { if (disposing) {  if (null != m_ptr) { Module1.DestroySearchController(m_ptr); Module1.delete(m_ptr); m_ptr = null; } } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe SearchControllerHandle(SearchController* ptr) => m_ptr = ptr;
    public unsafe SearchController* op_MemberSelection() => m_ptr;
}
