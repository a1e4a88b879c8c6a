/*
 * Owns the native range of file types that NewFileDialog lists. Dispose(true) hands it to
 * destroy_file_types and clears the pointer, so any later Dispose does nothing.
 */
using System;

internal partial class FileTypesNativeHandle : IDisposable
{
    private unsafe std.FileTypeRange* m_ptr;

    protected virtual void Dispose(bool disposing) { if (disposing) { release(); } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe FileTypesNativeHandle(std.FileTypeRange* ptr) => m_ptr = ptr;
    /// <summary>
    /// Returns the same pointer as op_MemberSelection; both give null after release.
    /// </summary>
    public unsafe std.FileTypeRange* op_PointerDereference() => m_ptr;
    public unsafe std.FileTypeRange* op_MemberSelection() => m_ptr;
}

internal partial class FileTypesNativeHandle
{
    private unsafe void release()
    {
        if (null != m_ptr)
        {
            // destroy_file_types is the only call made here; no separate delete follows it.
            Module1.destroy_file_types(m_ptr);
            m_ptr = null;
        }
    }
}
