/*
 * Owns a native list of progress paths. Dispose(true) hands it to DestroyProgressPathList and
 * clears the pointer, so later calls do nothing.
 */
using System;

internal class SearchResultsHandle : IDisposable
{
    private unsafe std.NativeResultList* m_ptr;

    private unsafe void release() { if (null != m_ptr) { Module1.DestroyProgressPathList(m_ptr, 1u); m_ptr = null; } }
    /// <summary>
    /// With disposing false the list is left alone.
    /// </summary>
    protected virtual unsafe void Dispose(bool disposing) { if (disposing) {  if (null != m_ptr) { Module1.DestroyProgressPathList(m_ptr, 1u); m_ptr = null; } } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe SearchResultsHandle(std.NativeResultList* ptr) => m_ptr = ptr;
    public unsafe std.NativeResultList* op_MemberSelection() => m_ptr;
}
