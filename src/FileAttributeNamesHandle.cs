/*
 * Owns a native FileAttributesNames object, and Dispose(true) frees it through release. The
 * pointer is cleared afterwards, so disposing again has no effect.
 */
using System;

internal partial class FileAttributeNamesHandle : IDisposable
{
    private unsafe FileAttributesNames* m_ptr;

    /// <summary>
    /// Only the disposing path frees memory; Dispose(false) leaves the native object alone.
    /// </summary>
    protected virtual void Dispose(bool disposing) { if (disposing) { release(); } }
    public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    public unsafe FileAttributeNamesHandle(FileAttributesNames* ptr) => m_ptr = ptr;
    public unsafe FileAttributesNames* op_MemberSelection() => m_ptr;
}

internal partial class FileAttributeNamesHandle
{
    /// <summary>No core function tears the names down, so the object is only deleted.</summary>
    private unsafe void release()
    {
        if (null != m_ptr)
        {
            Module1.delete(m_ptr);
            m_ptr = null;
        }
    }
}
