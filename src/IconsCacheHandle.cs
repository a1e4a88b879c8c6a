/*
 * Owns a native list icon cache. Dispose(true) destroys the cache, frees its block and clears the
 * pointer, so a repeated Dispose does nothing.
 */
using System;

internal class IconsCacheHandle : IDisposable
{
    private unsafe ListIconsCache* m_ptr;

    private unsafe void release() { if (null != m_ptr) { Module1.DestroyListIconsCache(m_ptr); Module1.delete(m_ptr); m_ptr = null; } }
    /// <summary>
    /// Destroy comes before delete, because the cache's contents must be torn down while the block
    /// still exists.
    /// </summary>
    protected virtual unsafe void Dispose(bool disposing) { if (disposing) {  if (null != m_ptr) { Module1.DestroyListIconsCache(m_ptr); Module1.delete(m_ptr); m_ptr = null; } } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe IconsCacheHandle(ListIconsCache* ptr) => m_ptr = ptr;
    public unsafe ListIconsCache* op_MemberSelection() => m_ptr;
}
