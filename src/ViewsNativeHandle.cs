/*
 * Owns a native list of views. Dispose(true) destroys the list's contents, frees its block and
 * clears the pointer, so a second Dispose does nothing.
 */
using System;

internal class ViewsNativeHandle : IDisposable
{
    private unsafe std.NativeViewList* m_ptr;

    private unsafe void release() { if (null != m_ptr) { Module1.DestroyViewList(m_ptr); Module1.delete(m_ptr); m_ptr = null; } }
    /// <summary>
    /// With disposing false the native list is left alone.
    /// </summary>
    protected virtual unsafe void Dispose(bool disposing) { if (disposing) {  if (null != m_ptr) { Module1.DestroyViewList(m_ptr); Module1.delete(m_ptr); m_ptr = null; } } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe ViewsNativeHandle(std.NativeViewList* ptr) => m_ptr = ptr;
    /// <summary>
    /// Returns the same pointer as op_MemberSelection.
    /// </summary>
    public unsafe std.NativeViewList* op_PointerDereference() => m_ptr;
    public unsafe std.NativeViewList* op_MemberSelection() => m_ptr;
}
